/*
 * Shows, deletes and looks up outgoing orders on this form. CmExcluir_Click checks the typed id,
 * reads the order, confirms it is an outgoing one and asks the user before deleting it. The
 * Mostrar* methods fill the item and tax grids, the deductions, installments and annotations lists
 * from one Pedido object. Montagem defines the grid columns whose MappingName values match
 * properties of the objects later bound by MostrarItens and MostrarImpostos. The remaining
 * handlers save filter choices, open function dialogs and resolve client or carrier codes; the F1
 * searches hand their result back through the shared Modelo.Cadastro.Comum.PesquisaColuna1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosSaida : Form
    {
        /// <summary>
        /// Deletes the order whose id is in CmId after four gates: the id must be numeric, Ler must
        /// find it, its Fato must be "SAI", and the user must answer Yes; any failed gate marks
        /// CmId through CmErro and moves focus to BTVoltar.
        /// </summary>
        private void CmExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(CmId, "");
                // ConsistirNum returns empty text for an acceptable number and a message
                // otherwise, so int.Parse below only runs on text that passed this check.
                if (!Modelo._Util.Util.ConsistirNum(CmId.Text).Equals("")) { CmErro.SetError(CmId, "Pedido inválido. "); BTVoltar.Focus(); return; }
                Modelo.Cadastro.Pedido local = new Modelo.Cadastro.Pedido();
                string erros = string.Empty;
                local.Id = int.Parse(CmId.Text);
                // Ler receives both the id and the form's fato; the check on Fato below tests the
                // value as it stands after Ler returns.
                local.Fato = this.fato;
                CmErro.SetError(CmId, "");
                // Ler reports problems as returned text rather than by throwing; any non-empty
                // result is treated here as the order not existing.
                erros = Persistencia.Cadastro.PedidoDAL.Ler(local);
                if (!erros.Equals("")) { CmErro.SetError(CmId, "Pedido não existe. "); BTVoltar.Focus(); return; }
                // Only outgoing orders may be deleted from this form, even if the id exists with
                // another Fato.
                if (!local.Fato.Equals("SAI")) { CmErro.SetError(CmId, "Pedido não é de saída. "); BTVoltar.Focus(); return; }
                // If the user answers No, the method falls through and ends without any message or
                // focus change.
                DialogResult resultado = MessageBox.Show("Foi solicitada uma exclusão. Confirma?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (resultado == DialogResult.Yes)
                {
                    // Excluir follows the same convention as Ler: empty text means success,
                    // anything else is the error list shown below.
                    erros = Persistencia.Cadastro.PedidoDAL.Excluir(local);
                    if (erros.Equals(""))
                    {
                        // The summary is built from values Ler loaded into local before the
                        // delete, so it shows what was read, not a fresh query.
                        string info = "  - Pedido excluído: " + local.Id.ToString();
                        info = info + "\n" + "Fato: " + local.Fato + " Pedido de Saída.";
                        info = info + "\n" + "Filial: " + local.Filial.Codigo.Trim() + " " + local.Filial.Nome;
                        // N2 gives two decimals with group separators in the current culture, e.g.
                        // 1234.5 becomes 1,234.50 under en-US or 1.234,50 under pt-BR.
                        info = info + "\n" + "Valor: " + local.Valor.ToString("N2");
                        info = info + "\n" + "Clifor: " + local.Agente.Codigo.Trim() + " " + local.Agente.Nome;
                        MessageBox.Show(this.Name + info, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this.Name + " - Erros detectados na exclusão.\n" + erros, "Erros", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    BTVoltar.Focus();
                    return;
                }
            }
            catch (Exception erro)
            {
                // Catches parse, read and delete exceptions alike; focus is not moved here, unlike
                // the validation branches.
                MessageBox.Show(this.Name + " - Falha na exclusão de pedido.\n " + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Derives a net unit price and available quantity for each item, writing them into the
        /// order's own item objects, then binds the list to the items grid.
        /// </summary>
        private void MostrarItens(Modelo.Cadastro.Pedido pedido)
        {
            try
            {
                int i = 0;
                for (i = 0; i < pedido.Itens.Count; i++)
                {
                    // Reset first so an item with zero ordered quantity shows 0 instead of a stale
                    // value.
                    pedido.Itens[i].PrecoLiquido = 0;
                    // Guards against dividing by zero; e.g. Valor 150 and QPedida 4 give
                    // PrecoLiquido 37.5.
                    if (pedido.Itens[i].QPedida != 0)
                    {
                        pedido.Itens[i].PrecoLiquido = pedido.Itens[i].Valor / pedido.Itens[i].QPedida;
                    }
                    // One ProdutoDAL call per item, using the configured balance rule, the product
                    // code, the order's branch and its cost center.
                    pedido.Itens[i].QDisponivel = Persistencia.Cadastro.ProdutoDAL.GetDisponivel
                        (Modelo.Configuracao.RegraNegocio.SaldoVerificacao, pedido.Itens[i].Produto.Codigo,
                        pedido.Filial.Codigo, pedido.CodCCusto);
                }
                // Binding happens after the loop so the grid shows the computed values; if any
                // item throws, the catch below runs and this binding is skipped.
                CmItensSync.DataSource = pedido.Itens;
            }
            catch (Exception erro)
            {
                MessageBox.Show(this.Name + " - Falha na mostragem de itens.\n "
                    + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Flattens every item's taxes into one list for the tax grid; this method has no
        /// try/catch, so exceptions reach the caller.
        /// </summary>
        private void MostrarImpostos(Modelo.Cadastro.Pedido pedido)
        {
            IList<Modelo.Cadastro.MVImposto> impostos = new List<Modelo.Cadastro.MVImposto>();
            foreach (var item in pedido.Itens)
            {
                foreach (var imposto in item.Impostos)
                {
                    // Stamps each tax with its item number so rows from different items can be
                    // told apart, e.g. two taxes on item 2 both show Item 2; this changes the tax
                    // objects held by the items themselves.
                    imposto.Item = item.Item;
                    impostos.Add(imposto);
                }
            }
            CmImpostosSync.DataSource = impostos;
        }

        private void MostrarDeducoes(Modelo.Cadastro.Pedido pedido)
        {
            // ListView.Clear removes columns as well as rows, so the three columns are rebuilt
            // here, with the first one 300 wide instead of the 400 set in Montagem.
            CmDeducoes.Clear();
            CmDeducoes.Columns.Add("Deduções e Despesas", 300, HorizontalAlignment.Left);
            CmDeducoes.Columns.Add("Operação", 100, HorizontalAlignment.Left);
            CmDeducoes.Columns.Add("Valor", 100, HorizontalAlignment.Right);
            // Deductions are listed first, then expenses, in the same three columns; deduction
            // rows show Tipo and expense rows show Codigo in the first column.
            foreach (var item in pedido.Deducoes)
            {
                var linha = new ListViewItem(new[] {
                item.Tipo, item.OperacaoNome, item.Valor.ToString("N2")});
                CmDeducoes.Items.Add(linha);
            }
            foreach (var item in pedido.Despesas)
            {
                var linha = new ListViewItem(new[] {
                item.Codigo, item.FlagDentroForaNome, item.Valor.ToString("N2")});
                CmDeducoes.Items.Add(linha);
            }
        }

        /// <summary>
        /// Rebuilds the installments list with one row per entry in local.Parcelas; the loop
        /// variable is named imposto but holds an installment.
        /// </summary>
        private void MostrarFinanceiro(Modelo.Cadastro.Pedido local)
        {
            CmFinanceiro.Items.Clear();
            // Clear also removes the columns, which are added again below.
            CmFinanceiro.Clear();
            CmFinanceiro.Columns.Add("Parcela", 60, HorizontalAlignment.Left);
            CmFinanceiro.Columns.Add("Espécie", 80, HorizontalAlignment.Left);
            CmFinanceiro.Columns.Add("Data", 80, HorizontalAlignment.Left);
            CmFinanceiro.Columns.Add("Valor", 100, HorizontalAlignment.Right);
            CmFinanceiro.Columns.Add("Situação", 80, HorizontalAlignment.Left);
            CmFinanceiro.Columns.Add("Motivo", 80, HorizontalAlignment.Left);
            foreach (var imposto in local.Parcelas)
            {
                // Due dates use a two-digit day, month and year; amounts use two decimals.
                var linha = new ListViewItem(new[] {imposto.Parcela.ToString(), imposto.Especie.Codigo,
                imposto.DataVencimento.ToString("dd/MM/yy"),imposto.Valor.ToString("N2"),
                imposto.SituacaoNome,imposto.MotivoNome});
                CmFinanceiro.Items.Add(linha);
            }
        }

        private void MostrarApontamentos(Modelo.Cadastro.Pedido pedido)
        {
            // Rows and columns are removed so repeated calls do not stack duplicate columns.
            LvAnotacoes.Clear(); LvAnotacoes.Items.Clear(); LvAnotacoes.Columns.Clear();
            LvAnotacoes.Columns.Add("Número", 60, HorizontalAlignment.Left);
            LvAnotacoes.Columns.Add("Data", 90, HorizontalAlignment.Left);
            LvAnotacoes.Columns.Add("Tipo", 50, HorizontalAlignment.Left);
            LvAnotacoes.Columns.Add("Status", 60, HorizontalAlignment.Left);
            LvAnotacoes.Columns.Add("Evento", 60, HorizontalAlignment.Left);
            LvAnotacoes.Columns.Add("Posição", 90, HorizontalAlignment.Left);
            LvAnotacoes.Columns.Add("Usuário", 60, HorizontalAlignment.Left);
            // The wide last column leaves room for long observation text.
            LvAnotacoes.Columns.Add("Observação", 1600, HorizontalAlignment.Left);
            // Loads the annotations into pedido first; the loop below reads pedido.Apontamentos,
            // so this call must come before it.
            Persistencia.Cadastro.PedidoDAL.AgregarApontamentos(pedido);
            foreach (var apontamento in pedido.Apontamentos)
            {
                ListViewItem linha = new(new[] {apontamento.Numero.ToString(), apontamento.Data.ToString("dd/MM/yyyy"),
                apontamento.TipoNome, apontamento.StatusNome, apontamento.EventoNome, apontamento.PosicaoNome,
                apontamento.CodResponsavel, apontamento.Observacao});
                LvAnotacoes.Items.Add(linha);
            }

        }

        /// <summary>
        /// Defines the columns of both grids by adding them, so it must run only once; a second
        /// call would add duplicates. There are 22 read-only item columns and 15 tax columns, of
        /// which only the tax Item column allows editing.
        /// </summary>
        private void Montagem()
        {
            // Format codes set decimal places: N0 none, N2 two, N4 four.
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 50, AllowEditing = false, Format = "N0" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodAlternativo", HeaderText = "Produto", Width = 110, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 300, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QDisponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "StatusNome", HeaderText = "Status", Width = 50, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QPedida", HeaderText = "Q Pedida", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 50, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrUnit", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoParteValor", HeaderText = "Desc Valor", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoPartePerc", HeaderText = "Desc %", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QFaturada", HeaderText = "Q Fat", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QExpedida", HeaderText = "Q Exped", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QCancelada", HeaderText = "Q Cancel", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Qualidade", HeaderText = "Qualidade", Width = 100, AllowEditing = false, Format = "N4" });
            // A dotted MappingName binds to a property of a nested object, here the Codigo of the
            // item's CFOP.
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CFOP.Codigo", HeaderText = "CFOP", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CCT.Id", HeaderText = "CCT", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NumeroExterno", HeaderText = "Num Externo", Width = 100, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoLiquido", HeaderText = "Pr Líquido", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoUnitTabela", HeaderText = "Pr Tabela", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "TipoNome", HeaderText = "Tipo", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrNeutralizado", HeaderText = "Vr Neutro", Width = 100, AllowEditing = false, Format = "N4" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 60, AllowEditing = true, Format = "N0" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodImposto", HeaderText = "Imposto", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrBase", HeaderText = "Base", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PercRedBase", HeaderText = "% Reduz", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrRedBase", HeaderText = "$ Reduz", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "MVA", HeaderText = "% MVA", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrAgregado", HeaderText = "$ MVA", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagCredDebNome", HeaderText = "Déb/Créd", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagSomaNotaNome", HeaderText = "Soma Nota", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagSomaRedNome", HeaderText = "Soma Red", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCFOP", HeaderText = "CFOP", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCST", HeaderText = "CST", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodRegra", HeaderText = "Regra", Width = 80, AllowEditing = false });
            // Sets the deductions list columns at form setup; MostrarDeducoes later rebuilds them
            // with a narrower first column.
            CmDeducoes.Clear();
            CmDeducoes.Columns.Add("Deduções e Despesas", 400, HorizontalAlignment.Left);
            CmDeducoes.Columns.Add("Operação", 100, HorizontalAlignment.Left);
            CmDeducoes.Columns.Add("Valor", 100, HorizontalAlignment.Right);
        }

        private void BtSair_Click(object sender, EventArgs e) => Close();

        /// <summary>
        /// Saves the current filter selections for the logged-in user under this form's Name as
        /// name/value tuples.
        /// </summary>
        private void BtMemoria_Click(object sender, EventArgs e)
        {
            // The print checkbox is stored as "S" when checked and "N" otherwise.
            string imprimir = "N"; if (CmImprimir.Checked) { imprimir = "S"; }

            Modelo.Cadastro.Memoria memoria = new Modelo.Cadastro.Memoria(Modelo.Cadastro.Comum.CodUsuario, Name);
            // A combo with no selection is stored as empty text rather than null.
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Filial", C2 = CmFilialInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Tipo", C2 = CmTipoInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Operacao", C2 = CmOperacaoInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "CCusto", C2 = CmCCustoInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Natureza", C2 = CmNaturezaInicial.SelectedValue?.ToString() ?? "" });
            // Client and carrier are stored from the typed text, trimmed, since they are text
            // boxes rather than combos.
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Agente", C2 = CmClienteInicial.Text.Trim() });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Vendedor", C2 = CmVendedorInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Transportadora", C2 = CmTransportadoraInicial.Text.Trim() });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Intermediador", C2 = CmIntermediadorInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "CPG", C2 = CmCPGInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Origem", C2 = CmOrigemInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Imprimir", C2 = imprimir });
            Persistencia.Cadastro.MemoriaDAL.Gravar(memoria);
        }

        /// <summary>
        /// Opens the dialog matching the selected function's value; each form is disposed by using
        /// after ShowDialog returns.
        /// </summary>
        private void cmFuncoes_SelectedIndexChanged(object sender, EventArgs e)
        {
            string escolha = CmFuncoes.SelectedValue?.ToString() ?? "";
            if (escolha == "Anotações") { using FmPedidosApontamentos frm = new("SAI"); frm.ShowDialog(); }
            if (escolha == "Posições") { using FmPedidosPosicoes frm = new(); frm.ShowDialog(); }
            if (escolha == "Cancelar") { using FmPedidosCancelamento frm = new(); frm.ShowDialog(); }
            if (escolha == "Origens") { using Configuracao.FmOrigens frm = new(); frm.ShowDialog(); }
            if (escolha == "Copiar") { using FmPedidosCopia frm = new(); frm.ShowDialog(); }
            // Emitir is the one option that passes the form's current pedido to the dialog.
            if (escolha == "Emitir") { using FmPedidosEmissao frm = new(pedido); frm.ShowDialog(); }
            if (escolha == "Liberação") { using FmPedidosLiberacoes frm = new("SAI"); frm.ShowDialog(); }

            // Resetting to index 0 lets the same function be chosen again; if the index actually
            // changes, this handler runs again, and that pass opens nothing unless the first
            // entry's value matches one of the names above.
            CmFuncoes.SelectedIndex = 0;
        }

        /// <summary>
        /// Looks up the typed client code and shows its name beside it.
        /// </summary>
        private void CmClienteInicial_Leave(object sender, EventArgs e)
        {
            try
            {
                Modelo.Cadastro.CliFor local; local = new Modelo.Cadastro.CliFor();
                // The code is uppercased and trimmed for the lookup only; the text box keeps what
                // the user typed.
                local.Codigo = CmClienteInicial.Text.ToUpper().Trim();
                // Ler's return value is ignored, so the name box shows whatever Nome holds after
                // the call, whether or not the code was found.
                Persistencia.Cadastro.CliforDAL.Ler(local);
                CmClienteInicialNome.Text = local.Nome;
            }
            catch (Exception erro)
            {
                MessageBox.Show(this.Name + " - Falha na captura de clifor iniciante.\n" + erro.Message,
                    "Falha.", MessageBoxButtons.OK, MessageBoxIcon.Error); BTVoltar.Focus();
            }
        }

        /// <summary>
        /// F1 opens the client search and copies its first column into the code box.
        /// </summary>
        private void CmClienteInicial_KeyDown(object sender, KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla.Equals("F1"))
            {
                using var frm = new Pesquisa.FmCliforPesq();
                frm.ShowDialog();
                // Unlike the carrier handler, the shared value is neither cleared first nor
                // checked, so the box receives whatever PesquisaColuna1 holds when the dialog
                // closes.
                CmClienteInicial.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }

        /// <summary>
        /// Validates the carrier code and shows its name; clearing the error first drops any mark
        /// left by an earlier visit.
        /// </summary>
        private void CmTransportadora_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTransportadoraInicial, "");
            try
            {
                string erros = Persistencia.Cadastro.PedidoDAL.ConsistirTransportadora(CmTransportadoraInicial.Text.Trim());
                // An invalid carrier is only flagged; the name lookup below still runs.
                if (!erros.Equals("")) { CmErro.SetError(CmTransportadoraInicial, "Transportadora Inválida."); }
                Modelo.Cadastro.Transportadora local; local = new Modelo.Cadastro.Transportadora();
                local.Codigo = CmTransportadoraInicial.Text.ToUpper().Trim();
                Persistencia.Cadastro.TransportadoraDAL.Ler(local);
                CmTransportadoraInicialNome.Text = local.Nome;
            }
            catch (Exception erro)
            {
                MessageBox.Show(this.Name + " - Falha na captura de transportadora iniciante.\n" + erro.Message,
                    "Falha.", MessageBoxButtons.OK, MessageBoxIcon.Error); BTVoltar.Focus();
            }
        }

        /// <summary>
        /// F1 opens the carrier search and copies its first column into the code box.
        /// </summary>
        private void CmTransportadora_KeyDown(object sender, KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla.Equals("F1"))
            {
                // Cleared before the dialog so that closing it without choosing leaves the
                // existing code untouched, as the empty check below relies on.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                using var frm = new Pesquisa.FmTransportadorasPesq();
                frm.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    CmTransportadoraInicial.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }
    }
}
