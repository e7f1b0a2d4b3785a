/*
 * Sets up the column layouts of the purchase-map form's five Syncfusion data grids and handles
 * several of its buttons and key events. Montagem adds fixed, mostly read-only columns whose
 * MappingName is a property path such as "Produto.Codigo", resolved against each bound row object.
 * The click handlers close the form, open a search and print view of the replenishment grid, show
 * a help document, and save the user's current filter and option choices. The two F1 handlers
 * share state with their lookup forms through Comum.PesquisaColuna1: they clear it, show the
 * lookup modally, then read back whatever code it left and add it to a comma-separated filter box.
 */
namespace TortaVio.Comercial
{
    using System;
    using System.Windows.Forms;
    using Modelo.Cadastro;
    using Modelo.Configuracao;
    using Persistencia;
    using Persistencia.Cadastro;
    using Persistencia.Documento;
    using TortaVio.Configuracao;
    using TortaVio.Pesquisa;

    public partial class FmMapaCompras : Form
    {
        /// <summary>
        /// Builds every grid column by hand. Each call appends to the Columns collections, so
        /// running it twice would show every column twice. Column order here is the left-to-right
        /// display order.
        /// </summary>
        private void Montagem()
        {
            // Grid Reposição
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Codigo",
                HeaderText = "Id",
                Width = 80,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Nome",
                HeaderText = "Nome",
                Width = 200,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Saldo",
                HeaderText = "Saldo",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "AChegar",
                HeaderText = "A Chegar",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "ASair",
                HeaderText = "A Sair",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Disponivel",
                HeaderText = "Disponível",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            // Both turnover columns use "N0", which rounds only for display: a bound value of 12.6
            // shows as "13", while the row object keeps 12.6 for sorting and filtering.
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Giro",
                HeaderText = "Giro Período",
                Width = 100,
                AllowEditing = false,
                Format = "N0"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "GiroPrazo",
                HeaderText = "Giro Prazo",
                Width = 100,
                AllowEditing = false,
                Format = "N0"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "ARepor",
                HeaderText = "A Repor",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Excesso",
                HeaderText = "Excesso",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Minimo",
                HeaderText = "Mínimo",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Unidade",
                HeaderText = "Und",
                Width = 50,
                AllowEditing = false,
            });
            // Average cost uses four decimals ("N4"), so 2.71828 displays as "2.7183"; the Valor
            // column beside it uses two.
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Custo",
                HeaderText = "C Médio",
                Width = 100,
                AllowEditing = false,
                Format = "N4"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Valor",
                HeaderText = "Valor",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            // Fornecedor.Nome is a nested path, so the cell is read from the row's Fornecedor
            // object rather than from Produto like the neighbouring columns.
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Fornecedor.Nome",
                HeaderText = "Fornecedor",
                Width = 150,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "PrazoEntrega",
                HeaderText = "Prazo",
                Width = 60,
                AllowEditing = false,
                Format = "N0"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Marca",
                HeaderText = "Marca",
                Width = 100,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Tipo",
                HeaderText = "Tipo",
                Width = 60,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Categoria",
                HeaderText = "Categoria",
                Width = 90,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Status",
                HeaderText = "Status",
                Width = 70,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.NomeExtra",
                HeaderText = "Nome Extra",
                Width = 200,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "CurvaABC",
                HeaderText = "Curva",
                Width = 60,
                AllowEditing = false,
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Similar",
                HeaderText = "Similar",
                Width = 100,
                AllowEditing = false,
            });
            // The weight columns from here to the end repeat the quantity columns above, labelled
            // in kilograms, next to the per-unit weight Produto.Peso.
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Produto.Peso",
                HeaderText = "Peso Un.",
                Width = 100,
                AllowEditing = false,
                Format = "N4"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "SaldoKg",
                HeaderText = "Saldo KG",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "AChegarKg",
                HeaderText = "A Chegar KG",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "ASairKg",
                HeaderText = "A Sair KG",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "DisponivelKg",
                HeaderText = "Disponível KG",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridReposicao.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "AReporKg",
                HeaderText = "A Repor KG",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            // Propriedades do Grid
            GridReposicao.AllowFiltering = true;
            // With auto-generation off, binding data adds no extra column for each public property
            // of the row type, so only the columns defined above appear. This file turns it off
            // only for GridReposicao.
            GridReposicao.AutoGenerateColumns = false;

            // Grid Solicitacoes
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Codigo",
                HeaderText = "Produto",
                Width = 100,
                AllowEditing = true,
            });
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Nome",
                HeaderText = "Nome",
                Width = 300,
                AllowEditing = true,
            });
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Unidade",
                HeaderText = "Und",
                Width = 60,
                AllowEditing = true,
            });
            // The same ARepor property that the replenishment grid shows as "A Repor" with two
            // decimals is labelled "Quantidade" here and shown with four decimals.
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "ARepor",
                HeaderText = "Quantidade",
                Width = 100,
                AllowEditing = true,
                Format = "N4"
            });
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "JaSolicitado",
                HeaderText = "Já Solicitado",
                Width = 100,
                AllowEditing = false,
                Format = "N4"
            });
            // AChegar, shown as "A Chegar" in the replenishment grid, is labelled "Já Pedido"
            // here.
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "AChegar",
                HeaderText = "Já Pedido",
                Width = 100,
                AllowEditing = false,
                Format = "N4"
            });
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.NomeExtra",
                HeaderText = "Nome Extra",
                Width = 300,
                AllowEditing = false,
            });
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Tipo",
                HeaderText = "Tipo",
                Width = 60,
                AllowEditing = false,
            });
            // Observacao gets the widest column (600) and is the only free-text field the user
            // edits in this grid.
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Observacao",
                HeaderText = "Observação",
                Width = 600,
                AllowEditing = true,
            });
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Produto.Peso",
                HeaderText = "Peso Un.",
                Width = 100,
                AllowEditing = false,
                Format = "N4"
            });
            // The kg total is read-only, so the user changes it only by editing the quantity, and
            // it updates only if the row object recalculates it.
            CmSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "AReporKg",
                HeaderText = "Quantidade KG",
                Width = 100,
                AllowEditing = false,
                Format = "N4"
            });

            // Grid Transferencia
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Codigo",
                HeaderText = "Produto",
                Width = 100,
                AllowEditing = false,
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Nome",
                HeaderText = "Nome",
                Width = 300,
                AllowEditing = false,
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.Unidade",
                HeaderText = "Und",
                Width = 60,
                AllowEditing = false,
            });
            // No Format is set, so the grid's default numeric formatting applies to this editable
            // quantity, unlike the fixed-decimal columns around it.
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "ARepor",
                HeaderText = "Quant a Pedir",
                Width = 100,
                AllowEditing = true,
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Saldo",
                HeaderText = "Saldo",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "SaldoCD",
                HeaderText = "Saldo CD",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Endereco",
                HeaderText = "Endereco",
                Width = 100,
                AllowEditing = false,
            });
            // AAbastecer is labelled "Já Pedido" and, like ARepor above, has no explicit Format.
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "AAbastecer",
                HeaderText = "Já Pedido",
                Width = 100,
                AllowEditing = false,
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "Produto.NomeExtra",
                HeaderText = "Nome Extra",
                Width = 200,
                AllowEditing = false,
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Minimo",
                HeaderText = "Mínimo",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            GridTransferencia.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "Maximo",
                HeaderText = "Máximo",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });

            // Grid Compras Mensais
            GridComprasMensais.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "C1",
                HeaderText = "Data",
                Width = 60,
                AllowEditing = false,
            });
            GridComprasMensais.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "C2",
                HeaderText = "Qte Comprada",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });

            // Grid Giro Mensal
            GridGiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
            {
                MappingName = "C1",
                HeaderText = "Data",
                Width = 60,
                AllowEditing = false,
            });
            GridGiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn()
            {
                MappingName = "C2",
                HeaderText = "Giro",
                Width = 100,
                AllowEditing = false,
                Format = "N2"
            });
            
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds a search and print configuration from the replenishment grid's current columns,
        /// titled "Mapa de Reposição" and keyed by the form's Name. It opens a modal window with
        /// that configuration, then moves focus to the exit button when the window closes.
        /// </summary>
        private void BtImprimir_Click_1(object sender, EventArgs e)
        {
            Pesquisadora Pesquisa = Pesquisadora.ConfiguraGrid(GridReposicao, "Mapa de Reposição", Name);
            FmPesquisar Pesquisar = new FmPesquisar(Pesquisa);
            Pesquisar.ShowDialog();
            BtSair.Focus();
        }

        /// <summary>
        /// F1 opens the branch lookup and adds the chosen code to TbFiliaisLista. Example: with the
        /// box blank or holding only "*", picking "03" sets it to "03"; with "01" already there it
        /// becomes "01,03". Codes are not checked for duplicates, so picking "01" twice gives
        /// "01,01". Other keys are ignored.
        /// </summary>
        private void CmFiliaisLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // Clearing the shared value first means a lookup closed without a choice leaves it
                // empty, so no earlier pick is added again.
                Comum.PesquisaColuna1 = "";
                FmFiliaisPesq FmFiliaisPesq = new FmFiliaisPesq();
                FmFiliaisPesq.ShowDialog();
                // The else pairs with the inner if: it appends only when something was picked and
                // the box already holds a real list.
                if (Comum.PesquisaColuna1 != "")
                    if (TbFiliaisLista.Text.Trim() == "" || TbFiliaisLista.Text.Trim() == "*")
                        TbFiliaisLista.Text = Comum.PesquisaColuna1.Trim();
                    else
                        TbFiliaisLista.Text += "," + Comum.PesquisaColuna1.Trim();
            }
        }

        /// <summary>
        /// Opens a modal window showing the document returned by DocMapaCompras.GetDoc().
        /// </summary>
        private void BtDoc_Click(object sender, EventArgs e)
        {
            FmDoc FmDoc = new FmDoc(DocMapaCompras.GetDoc());
            FmDoc.ShowDialog();
        }

        /// <summary>
        /// Saves the form's current settings for the logged-in user, keyed by Comum.CodUsuario and
        /// the form's Name, as name/value pairs. These are the three factor texts, the minimum
        /// method, the lead-time choice, the similar-products flag and the five filter lists.
        /// Factor texts are saved as typed, with no number check. MemoriaDAL.Gravar persists the
        /// whole set at the end, so nothing is written if any earlier step throws.
        /// </summary>
        private void BtMemoria_Click(object sender, EventArgs e)
        {
            Memoria Memoria = new Memoria(Comum.CodUsuario,Name);
            Memoria.Memorias.Add(new Tupla() { C1 = "FatorA", C2 = TbFatorA.Text });
            Memoria.Memorias.Add(new Tupla() { C1 = "FatorB", C2 = TbFatorB.Text });
            Memoria.Memorias.Add(new Tupla() { C1 = "FatorC", C2 = TbFatorC.Text });
            // "MM" is kept when none of the three options below is checked. Each later test
            // overwrites m, so if more than one were checked, QP would win over SM, and SM over
            // GP.
            string m = "MM";
            if (CmGiroPeriodo.Checked)
                m = "GP";
            if (CmSomatorioMix.Checked)
                m = "SM";
            if (CmQuantidadePedida.Checked)
                m = "QP";
            Memoria.Memorias.Add(new Tupla() { C1 = "Minimo", C2 = m });
            // m is reused. "PPA" is saved when CmPrazoPadrao is checked, otherwise "PPR".
            m = "PPR";
            if (CmPrazoPadrao.Checked)
                m = "PPA";
            Memoria.Memorias.Add(new Tupla() { C1 = "PrazoPadrao", C2 = m });
            // The similar-products checkbox is stored as "S" or "N".
            m = "N";
            if (CkSimilares.Checked)
                m = "S";
            Memoria.Memorias.Add(new Tupla() { C1 = "Similares",  C2 = m});
           
            // Only the branch list is trimmed before saving. The category, type, fact and address
            // lists are stored exactly as typed, surrounding spaces included.
            Memoria.Memorias.Add(new Tupla() { C1 = "Filiais", C2 = TbFiliaisLista.Text.Trim() });
            Memoria.Memorias.Add(new Tupla() { C1 = "Categorias", C2 = TbCategoriasLista.Text });
            Memoria.Memorias.Add(new Tupla() { C1 = "Tipos", C2 = TbTiposLista.Text });
            Memoria.Memorias.Add(new Tupla() { C1 = "Fatos", C2 = TbFatosLista.Text });
            Memoria.Memorias.Add(new Tupla() { C1 = "Enderecos", C2 = TbEnderecosLista.Text });
            MemoriaDAL.Gravar(Memoria);
        }

        /// <summary>
        /// F1 opens the product-category lookup and fills TbCategoriasLista using the same rules as
        /// the branch box: a blank box or a lone "*" is replaced by the pick, otherwise the pick is
        /// appended after a comma. Nothing changes if the lookup closes without a choice.
        /// </summary>
        private void TbCategoriasLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                FmProdutosCategoriasPesq FmProdutosCategoriasPesq = new FmProdutosCategoriasPesq();
                FmProdutosCategoriasPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                    if (TbCategoriasLista.Text.Trim() == "" || TbCategoriasLista.Text.Trim() == "*")
                        TbCategoriasLista.Text = Comum.PesquisaColuna1.Trim();
                    else
                        TbCategoriasLista.Text += "," + Comum.PesquisaColuna1.Trim();
            }
        }
    }
}
