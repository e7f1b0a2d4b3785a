/*
 * Fills the form's display controls from the nota field, which holds the movement being shown.
 * Totals go to text boxes, items and taxes go to Syncfusion grids, expenses and deductions go onto
 * rows pre-seeded from catalogs, and lots and serials go to ListViews. Montagem builds the columns
 * and seeds the expense and deduction rows, so it has to run before MostrarDespesas and
 * MostrarDeducoes, which only fill rows that already exist. The rest handles the composed-product
 * panel: an F1 search, validation when focus leaves a field, and CmBuscar_Click, which expands a
 * composition into items through the same field handlers used for manual entry.
 */
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace TortaVio.Movimentacao {
    public partial class FmMVItens : Form {

        /// <summary>
        /// Reads every value from the form's nota field and formats each one with the "N2" standard
        /// format, which gives two decimals and the current culture's group separator. Peso
        /// liquido, peso bruto and volumes come from nota.Transportadora, so that object must be
        /// set before this runs.
        /// </summary>
        private void MostrarTotais(Modelo.Cadastro.MV nota) {
            this.CmPesoLiquido.Text = this.nota.Transportadora.PesoLiquido.ToString("N2");
            this.CmPesoBruto.Text = this.nota.Transportadora.PesoBruto.ToString("N2");
            this.CmVolume.Text = this.nota.Transportadora.Volumes.ToString("N2");
            this.CmIPI.Text = this.nota.IPI.ToString("N2");
            this.CmICMS.Text = this.nota.ICMS.ToString("N2");
            this.CmST.Text = this.nota.ST.ToString("N2");
            this.CmISS.Text = this.nota.ISS.ToString("N2");
            this.CmMercadoria.Text = this.nota.VrMercadoria.ToString("N2");
            this.CmServico.Text = this.nota.VrServico.ToString("N2");
            this.CmImpostoACredito.Text = this.nota.ImpostoACredito.ToString("N2");
            this.CmImpostoADebito.Text = this.nota.ImpostoADebito.ToString("N2");
            this.CmDescontos.Text = this.nota.Desconto.ToString("N2");
            // Acréscimos is the sum of the inside and outside expense values, not a single field;
            // for example, 10.50 plus 4.25 shows as 14.75.
            this.CmAcrescimos.Text = (this.nota.VrDespesaDentro + this.nota.VrDespesaFora).ToString("N2");
            this.CmValorNota.Text = this.nota.Valor.ToString("N2");
        }

        /// <summary>
        /// Copies nota.Itens element by element into a new List and binds that list, so the grid
        /// always receives a list object distinct from nota.Itens.
        /// </summary>
        private void MostrarItens() {
            IList<Modelo.Cadastro.MVItem> itens = new List<Modelo.Cadastro.MVItem>();
            for (int iIt = 0; iIt < nota.Itens.Count; iIt++) {
                itens.Add(nota.Itens[iIt]);
            }
            GridItens.DataSource = itens;
        }

        /// <summary>
        /// Flattens the taxes of all items into one list, in item order and then in each item's tax
        /// order, and binds it to the taxes grid. An item without taxes contributes no rows, and
        /// every item's CFOP must be non-null.
        /// </summary>
        private void MostrarImpostos() {
            IList<Modelo.Cadastro.MVImposto> impostos = new List<Modelo.Cadastro.MVImposto>();
            foreach (Modelo.Cadastro.MVItem item in nota.Itens) {
                foreach (Modelo.Cadastro.MVImposto imposto in item.Impostos) {
                    // Writes the item's CFOP code into the tax object itself, so the model object
                    // is changed, not a copy; the taxes grid's CodCFOP column reads this value.
                    imposto.CodCFOP = item.CFOP.Codigo;
                    impostos.Add(imposto);
                }
            }
            this.CmImpostosSync.DataSource = impostos;
        }

        /// <summary>
        /// Only updates rows that Montagem already seeded from the expense catalog. A nota expense
        /// whose code matches no row is not shown, and rows with no matching expense keep their
        /// current values.
        /// </summary>
        private void MostrarDespesas() {
            foreach (Modelo.Cadastro.MVDespesa despesa in nota.Despesas) {
                for (int iDespesa = 0; iDespesa < CmDespesas.Rows.Count; iDespesa++) {
                    // Matching trims and upper-cases both sides, and a null cell compares as an
                    // empty string; for example, a nota code " ab1" matches a cell holding "AB1 ".
                    // Despesa.Codigo itself must not be null.
                    if (despesa.Codigo.Trim().ToUpper().Equals(CmDespesas.Rows[iDespesa].Cells["Codigo"].Value?.ToString()?.Trim().ToUpper() ?? "")) {
                        CmDespesas.Rows[iDespesa].Cells["Valor"].Value = despesa.Valor.ToString();
                        CmDespesas.Rows[iDespesa].Cells["DentroFora"].Value = despesa.FlagDentroFora.ToString();
                        CmDespesas.Rows[iDespesa].Cells["Texto"].Value = despesa.Texto.ToString();
                        // Stops at the first matching row, so if the grid held two rows with the
                        // same code, only the first would be filled.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Works like MostrarDespesas, but matches each deduction's Tipo against the Codigo cell,
        /// which Montagem filled from the C1 value of each Deducao.Tipos tuple. Unmatched
        /// deductions are not shown, and unmatched rows keep their seeded zeros.
        /// </summary>
        private void MostrarDeducoes() {
            foreach (Modelo.Cadastro.MVDeducao deducao in nota.Deducoes) {
                for (int iDeducao = 0; iDeducao < CmDeducoes.Rows.Count; iDeducao++) {
                    string Tipo = deducao.Tipo.Trim().ToUpper();
                    string Codigo = CmDeducoes.Rows[iDeducao].Cells["Codigo"].Value?.ToString()?.Trim().ToUpper() ?? "";
                    // Tipo is already trimmed and upper-cased on the line above, and Codigo is
                    // normalised the same way, with a null cell becoming an empty string.
                    if (Tipo.Trim().ToUpper().Equals(Codigo)) {
                        CmDeducoes.Rows[iDeducao].Cells["Operacao"].Value = deducao.Operacao;
                        CmDeducoes.Rows[iDeducao].Cells["Base"].Value = deducao.VrBase.ToString();
                        CmDeducoes.Rows[iDeducao].Cells["Aliquota"].Value = deducao.Aliquota.ToString();
                        CmDeducoes.Rows[iDeducao].Cells["Valor"].Value = deducao.Valor.ToString();
                        // The column named "Tipo" receives TipoReceita, not the deduction's Tipo;
                        // the Tipo value is only used for matching.
                        CmDeducoes.Rows[iDeducao].Cells["Tipo"].Value = deducao.TipoReceita;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the lots ListView from scratch on each call, with one row per lot of each item;
        /// an item with no lots produces no row.
        /// </summary>
        private void MostrarLotes() {
            // ListView.Clear removes the columns as well as the items, which is why all five
            // columns are added again right after.
            this.cmLotes.Clear();
            this.cmLotes.Columns.Add("Item", 50, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Produto", 90, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Nome", 240, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Lote", 100, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Quantidade", 80, HorizontalAlignment.Right);
            this.cmLotes.Items.Clear();
            foreach (Modelo.Cadastro.MVItem item in nota.Itens) {
                foreach (Modelo.Cadastro.MVLote lote in item.Lotes) {
                    // The values follow the column order above: item number, secondary code, name,
                    // lot code and quantity with four decimals.
                    string[] colunas = { item.Item.ToString(), item.CodSecundario, item.Nome, lote.CodLote, lote.Quantidade.ToString("N4") };
                    System.Windows.Forms.ListViewItem filaNova = new ListViewItem(colunas);
                    this.cmLotes.Items.Add(filaNova);
                }
            }
        }

        /// <summary>
        /// Same rebuild pattern as MostrarLotes, but each serial string of an item becomes its own
        /// row; an item with three serials gives three rows that repeat the item's number, code and
        /// name.
        /// </summary>
        private void MostrarSeries() {
            this.cmSeriesProdutos.Clear();
            this.cmSeriesProdutos.Columns.Add("Item", 50, HorizontalAlignment.Left);
            this.cmSeriesProdutos.Columns.Add("Produto", 100, HorizontalAlignment.Left);
            this.cmSeriesProdutos.Columns.Add("Nome", 250, HorizontalAlignment.Left);
            this.cmSeriesProdutos.Columns.Add("Série", 100, HorizontalAlignment.Left);
            this.cmSeriesProdutos.Items.Clear();
            foreach (Modelo.Cadastro.MVItem item in nota.Itens) {
                foreach (string series in item.Series) {
                    string[] colunas = { item.Item.ToString(), item.CodSecundario, item.Nome, series };
                    System.Windows.Forms.ListViewItem filaNova = new System.Windows.Forms.ListViewItem(colunas);
                    this.cmSeriesProdutos.Items.Add(filaNova);
                }
            }
        }

        /// <summary>
        /// Builds the columns of all four grids and seeds the expense and deduction rows. Columns
        /// are appended, not replaced, so a second call would add a second set. The Name given to
        /// each DataGridView column is the key that MostrarDespesas and MostrarDeducoes use to
        /// reach cells.
        /// </summary>
        private void Montagem() {
            //Montar Itens
            GridItens.Columns.Add(new GridNumericColumn {MappingName = "Item", HeaderText = "Item", Width = 50, AllowEditing = false, Format = "N0"});
            GridItens.Columns.Add(new GridTextColumn(){ MappingName = "CodSecundario", HeaderText = "Produto", Width = 110, AllowEditing = false});
            GridItens.Columns.Add(new GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 300, AllowEditing = false});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "Proporcao", HeaderText = "Mult", Width = 80, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 50, AllowEditing = false});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "VrUnit", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "Desconto", HeaderText = "Desconto", Width = 100, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2"});
            // "CFOP.Codigo" and "CCT.Id" are property paths, so the grid reads the Codigo and Id
            // of the item's nested CFOP and CCT objects.
            GridItens.Columns.Add(new GridTextColumn() { MappingName = "CFOP.Codigo", HeaderText = "CFOP", Width = 60, AllowEditing = false});
            GridItens.Columns.Add(new GridTextColumn() { MappingName =  "CCT.Id", HeaderText = "CCT", Width = 60, AllowEditing = false});
            GridItens.Columns.Add(new GridTextColumn() { MappingName = "NomeVendedor", HeaderText = "Vendedor", Width = 100, AllowEditing = false});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "SeqPedido", HeaderText = "Pedido", Width = 100, AllowEditing = false, Format = "N0"});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "DescontoPartePerc", HeaderText = "Desc em Perc", Width = 100, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "DescontoParteValor", HeaderText = "Desc em Valor", Width = 100, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "PrecoUnitTabela", HeaderText = "Preço Tab", Width = 100, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridNumericColumn() { MappingName = "Qualidade", HeaderText = "Qualidade", Width = 100, AllowEditing = false, Format = "N4"});
            GridItens.Columns.Add(new GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 300, AllowEditing = false});
            GridItens.Columns.Add(new GridTextColumn() { MappingName = "CodRegraPreco", HeaderText = "Regra Preço", Width = 100, AllowEditing = false});

            // Montar Impostos
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "Item", HeaderText = "It", Width = 40, AllowEditing = false, Format = "N0"});
            this.CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodImposto", HeaderText = "Imposto", Width = 70, AllowEditing = false});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "VrBase", HeaderText = "Vr Base", Width = 100, AllowEditing = false, Format = "N2"});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = false, Format = "N4"});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2"});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "PercRedBase", HeaderText = "% Red Base", Width = 80, AllowEditing = false, Format = "N2"});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "VrRedBase", HeaderText = "$ Red Base", Width = 80, AllowEditing = false, Format = "N2"});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "MVA", HeaderText = "$ MVA", Width = 80, AllowEditing = false, Format = "N2"});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "VrAgregado", HeaderText = "Vr MVA", Width = 100, AllowEditing = false, Format = "N2"});
            this.CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "FlagCredDebNome", HeaderText = "Déb/Créd", Width = 80, AllowEditing = false});
            this.CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "FlagSomaNotaNome", HeaderText = "Soma Nota", Width = 100, AllowEditing = false});
            this.CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "FlagSomaRedNome", HeaderText = "Soma Red", Width = 100, AllowEditing = false});
            this.CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodCST", HeaderText = "CST", Width = 50, AllowEditing = false});
            this.CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodRegra", HeaderText = "Regra", Width = 80, AllowEditing = false});
            // This column is only filled because MostrarImpostos copies the item's CFOP code into
            // each tax before binding.
            this.CmImpostosSync.Columns.Add(new GridTextColumn() { MappingName = "CodCFOP", HeaderText = "CFOP", Width = 80, AllowEditing = false});
            this.CmImpostosSync.Columns.Add(new GridNumericColumn() { MappingName = "VrICMSFicticio", HeaderText = "ICMS Fict", Width = 100, AllowEditing = false, Format = "N2"});

            //Montar despesas
            DataGridViewTextBoxColumn Codigo = new DataGridViewTextBoxColumn();
            // The name "Codigo" is the cell key that MostrarDespesas matches against, and "Valor",
            // "DentroFora" and "Texto" below are the cells it writes.
            Codigo.HeaderText = "Cód Despesa"; Codigo.Name = "Codigo"; Codigo.ValueType = typeof(System.String); Codigo.Width = 80; Codigo.ReadOnly = true;
            CmDespesas.Columns.Add(Codigo);
            DataGridViewTextBoxColumn Nome = new DataGridViewTextBoxColumn();
            Nome.HeaderText = "Nome da Despesa"; Nome.Name = "Nome"; Nome.ValueType = typeof(System.String); Nome.Width = 250; Nome.ReadOnly = true;
            CmDespesas.Columns.Add(Nome);
            DataGridViewTextBoxColumn Tipo = new DataGridViewTextBoxColumn();
            // This column is named "DespesasTipo", not "Tipo", and no code here reads it by name.
            Tipo.HeaderText = "Tipo de Despesa"; Tipo.Name = "DespesasTipo"; Tipo.ValueType = typeof(System.String); Tipo.Width = 120; Tipo.ReadOnly = true;
            CmDespesas.Columns.Add(Tipo);
            DataGridViewTextBoxColumn DentroFora = new DataGridViewTextBoxColumn();
            DentroFora.HeaderText = "Dentro / Fora"; DentroFora.Name = "DentroFora"; DentroFora.Width = 120; DentroFora.ReadOnly = true;
            CmDespesas.Columns.Add(DentroFora);
            DataGridViewTextBoxColumn Valor = new DataGridViewTextBoxColumn();
            Valor.HeaderText = "Valor"; Valor.Name = "Valor"; Valor.ValueType = typeof(System.Decimal); Valor.Width = 80; Valor.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; Valor.ReadOnly = true;
            CmDespesas.Columns.Add(Valor);
            DataGridViewTextBoxColumn Texto = new DataGridViewTextBoxColumn();
            Texto.HeaderText = "Texto"; Texto.Name = "Texto"; Texto.ValueType = typeof(System.String); Texto.Width = 400; Texto.ReadOnly = true;
            CmDespesas.Columns.Add(Texto);
            // Clears the rows first, then adds one row per catalog expense, so the grid lists
            // every known expense whether or not the nota uses it.
            try {
                CmDespesas.Rows.Clear();
                IList<Modelo.Cadastro.Despesa> Despesas = new List<Modelo.Cadastro.Despesa>();
                Despesas = Persistencia.Cadastro.DespesaDAL.GetTable();
                foreach (Modelo.Cadastro.Despesa despesa in Despesas) {
                    // The six values follow the column order: code, name, trimmed type, then the
                    // defaults "D", "0" and an empty text until MostrarDespesas fills them.
                    string[] Linha = { despesa.Codigo, despesa.Nome, despesa.Tipo.Trim(), "D", 0.ToString(), "" };
                    CmDespesas.Rows.Add(Linha);
                }
            }
            catch (Exception erro) {
                // A failure while loading the catalog is only reported. The form continues with
                // the rows added before the exception, possibly none.
                MessageBox.Show(Name + " - Falha na carga de despesas.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //Montar deduções
            DataGridViewTextBoxColumn CodigoDedu = new DataGridViewTextBoxColumn();
            // The deduction grid also names its key column "Codigo", which is the cell
            // MostrarDeducoes compares with each deduction's Tipo.
            CodigoDedu.HeaderText = "Cód Dedução"; CodigoDedu.Name = "Codigo"; CodigoDedu.ValueType = typeof(System.String); CodigoDedu.Width = 80; CodigoDedu.ReadOnly = true;
            CmDeducoes.Columns.Add(CodigoDedu);
            DataGridViewTextBoxColumn NomeDedu = new DataGridViewTextBoxColumn();
            NomeDedu.HeaderText = "Nome da Dedução"; NomeDedu.Name = "Nome"; NomeDedu.ValueType = typeof(System.String); NomeDedu.Width = 250; NomeDedu.ReadOnly = true;
            CmDeducoes.Columns.Add(NomeDedu);
            DataGridViewTextBoxColumn OperacaoDedu = new DataGridViewTextBoxColumn();
            OperacaoDedu.HeaderText = "Operação"; OperacaoDedu.Name = "Operacao"; OperacaoDedu.Width = 120; OperacaoDedu.ReadOnly = true;
            CmDeducoes.Columns.Add(OperacaoDedu);
            DataGridViewTextBoxColumn BaseDedu = new DataGridViewTextBoxColumn();
            BaseDedu.HeaderText = "Base de Cálculo"; BaseDedu.Name = "Base"; BaseDedu.ValueType = typeof(System.Decimal); BaseDedu.Width = 120; BaseDedu.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; BaseDedu.ReadOnly = true;
            CmDeducoes.Columns.Add(BaseDedu);
            DataGridViewTextBoxColumn AliquotaDedu = new DataGridViewTextBoxColumn();
            AliquotaDedu.HeaderText = "Alíquota"; AliquotaDedu.Name = "Aliquota"; AliquotaDedu.ValueType = typeof(System.Decimal); AliquotaDedu.Width = 100; AliquotaDedu.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; AliquotaDedu.ReadOnly = true;
            CmDeducoes.Columns.Add(AliquotaDedu);
            DataGridViewTextBoxColumn ValorDedu = new DataGridViewTextBoxColumn();
            ValorDedu.HeaderText = "Valor"; ValorDedu.Name = "Valor"; ValorDedu.ValueType = typeof(System.Decimal); ValorDedu.Width = 155; ValorDedu.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; ValorDedu.ReadOnly = true;
            CmDeducoes.Columns.Add(ValorDedu);
            DataGridViewTextBoxColumn TipoDedu = new DataGridViewTextBoxColumn();
            // The column named "Tipo" is the one MostrarDeducoes fills with TipoReceita.
            TipoDedu.HeaderText = "Tipo de Receita"; TipoDedu.Name = "Tipo"; TipoDedu.Width = 215; TipoDedu.ReadOnly = true;
            CmDeducoes.Columns.Add(TipoDedu);
            try {
                CmDeducoes.Rows.Clear();
                foreach (Modelo.Cadastro.Tupla tipo in Modelo.Cadastro.Deducao.Tipos) {
                    // Seven values for seven columns: the tuple's C1 as the code, C2 as the name,
                    // "N" as the operation, zeros for base, rate and value, and an empty revenue
                    // type.
                    string[] linha = { tipo.C1, tipo.C2, "N", 0.ToString(), 0.ToString(), 0.ToString(), "" };
                    CmDeducoes.Rows.Add(linha);
                }
            }
            catch (Exception erro) {
                // As with expenses, an error is shown and the deduction grid keeps whatever rows
                // were added before it.
                MessageBox.Show(Name + " - Falha na carga de deduções " + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// F1 opens the composition search modally; that form returns its choice through the static
        /// field Comum.PesquisaColuna1, which is shared across the program.
        /// </summary>
        private void CmProdutoComposto_KeyDown(object? sender, KeyEventArgs e) {
            string Operacao = e.KeyCode.ToString().Trim();
            if (Operacao.Equals("F1")) {
                // The shared result is emptied before the dialog opens, so a search closed without
                // a choice is not confused with a value left over from an earlier search.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                TortaVio.Producao.FmPcpComposicoesPesq PesquisaNatureza = new TortaVio.Producao.FmPcpComposicoesPesq();
                PesquisaNatureza.ShowDialog();
                // Only a non-empty result replaces the text, so cancelling the search keeps what
                // was typed.
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals("")) {
                    this.CmProdutoComposto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Clears any earlier error first, then looks up the typed code. An empty code skips the
        /// lookup and moves focus to CmVoltar without an error.
        /// </summary>
        private void CmProdutoComposto_Leave(object? sender, EventArgs e) {
            CmErro.SetError(CmProdutoComposto, "");
            Modelo.Cadastro.Produto Produto = new Modelo.Cadastro.Produto();
            Produto.Codigo = CmProdutoComposto.Text.Trim();
            if (Produto.Codigo.Equals("")) {
                CmVoltar.Focus();
                return;
            }
            // ProdutoDAL.Ler signals success with an empty string, and any other return is treated
            // as "not found".
            string Retorno = Persistencia.Cadastro.ProdutoDAL.Ler(Produto);
            // On success, the name shown is read from the same Produto object that was passed to
            // Ler and goes through Util.Truncar with 30 before display.
            if (!Retorno.Equals("")) {
                CmErro.SetError(CmProdutoComposto, "Não existe produto com este código.");
                CmVoltar.Focus();
                return;
            }
            else CmProdutoCompostoNome.Text = Modelo._Util.Util.Truncar(Produto.Nome.Trim(), 30);
        }

        /// <summary>
        /// Only marks the field with an error; focus is not held, so CmBuscar_Click checks the
        /// quantity again.
        /// </summary>
        private void CmQuantidadePComposta_Leave(object sender, EventArgs e) {
            CmErro.SetError(CmQuantidadeComposta, "");
            // ConsistirQuantidade follows the same convention as Ler: an empty string means the
            // text is acceptable.
            if (!Persistencia.Cadastro.MVDAL.ConsistirQuantidade(CmQuantidadeComposta.Text).Equals("")) {
                CmErro.SetError(CmQuantidadeComposta, "Quantidade inválida");
            }
        }

        /// <summary>
        /// Adds one item per component of the composed product, in the quantity the composition
        /// gives for the quantity typed (component quantity × quantity ÷ Batelada). Each item goes
        /// through the same fields and Editar as an item typed by hand.
        /// </summary>
        private void CmBuscar_Click(object sender, EventArgs e) {
            // Both fields are checked again here because the Leave handlers only flag errors and
            // do not stop the button from being clicked.
            CmErro.SetError(CmQuantidadeComposta, "");
            if (!Persistencia.Cadastro.MVDAL.ConsistirQuantidade(CmQuantidadeComposta.Text).Equals("")) {
                CmErro.SetError(CmQuantidadeComposta, "Quantidade inválida");
                return;
            }
            CmErro.SetError(CmProdutoComposto, "");
            Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
            produto.Codigo = CmProdutoComposto.Text.Trim();
            if (!Persistencia.Cadastro.ProdutoDAL.Ler(produto).Equals("")) {
                CmErro.SetError(CmProdutoComposto, "Não existe produto com este código.");
                return;
            }
            // Parsing comes after ConsistirQuantidade has accepted the text, and it uses the
            // current culture's decimal format.
            decimal quantidade = decimal.Parse(CmQuantidadeComposta.Text);
            // AgregarComposicao loads the product's components into produto.Componentes, which the
            // loop below walks in order.
            Persistencia.Cadastro.ProdutoDAL.AgregarComposicao(produto);
            foreach (Modelo.Cadastro.ProdutoComposicao componente in produto.Componentes) {
                // The item number is recomputed from nota.Itens.Count in each pass, so it reflects
                // any change Editar made to the item list in the pass before.
                CmItem.Text = (nota.Itens.Count + 1).ToString();
                // Each field is set and then its Leave handler is called directly, in the order a
                // user would go: item, product, then quantity.
                CmItem_Leave(sender, e);
                CmProduto.Text = componente.CodComponente;
                CmProduto_Leave(sender, e);
                // Scales the component to the typed quantity; for example, component quantity 2,
                // Batelada 10 and a typed 25 give 2 × 25 ÷ 10 = 5, which then goes through Truncar
                // with 8. A Batelada of zero makes the decimal division throw
                // DivideByZeroException.
                CmQuantidade.Text = Modelo._Util.Util.Truncar(componente.Quantidade * quantidade / componente.Batelada, 8).ToString();
                CmQuantidade_Leave(sender, e);
                // Editar receives the fields exactly as the Leave handlers left them, once per
                // component.
                Editar();
            }
        }
    }
}
