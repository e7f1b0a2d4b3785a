/*
 * Shows an incoming goods document (the MV model) on this form and lets the user edit one of its
 * items at a time. Each Mostrar method clears one control and fills it again from the note: the
 * items grid, installments, taxes, deductions with expenses, lots and serials. MostrarItens also
 * matches each item against the det entries of the loaded nfe and raises
 * informacoesDivergentesCadastro when the fiscal codes differ from the registered product. A
 * double-click on the grid or leaving CmItem calls BuscaItem, which loads one item of this.nota
 * into the edit fields. The Leave handlers then check code, proportion, quantity, NCM, CEST and
 * GTIN through CmErro, and the F1 handlers open search dialogs that return the chosen value in the
 * shared Comum.PesquisaColuna1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TortaVio.Pesquisa;

using Persistencia.Cadastro;
using Modelo;
using Modelo.Cadastro;

using NFe.Classes;
using NFe.Classes.Informacoes.Detalhe;
using Modelo._Util;



namespace TortaVio.Movimentacao
{
    public partial class FmMVEntradaXML : Form
    {
        /// <summary>
        /// Reads nfe.infNFe.det directly for each item, so the nfe field must already hold the
        /// parsed XML of the same note before this is called.
        /// </summary>
        private void MostrarItens(Modelo.Cadastro.MV nota)
        {
            // Reset before the scan so the flag reflects only this note; inside the loop it can
            // only be set, so a single divergent item marks the whole note.
            informacoesDivergentesCadastro = false;
            GridItens.Rows.Clear();
            if (nota.Itens.Count > 0)
            {
                // Sizing RowCount to the item count after Clear is what lets the loop below
                // address Rows[i] directly; CmPedidos gets the same row count, and an empty note
                // leaves both untouched and the grid empty.
                this.GridItens.RowCount = nota.Itens.Count;
                this.CmPedidos.RowCount = nota.Itens.Count;
                // Validation stays off while cells are written one by one and is switched back on
                // after the loop.
                this.GridItens.CausesValidation = false;
            }
          

            for (int i = 0; i < nota.Itens.Count; i++)
            {
                // Every det is scanned for every item, matching the trimmed supplier product code
                // against cProd; if no det matches, the supplier columns of that row stay empty,
                // and if several match, the last one wins.
                foreach (det t in nfe.infNFe.det)
                {
                    if (nota.Itens[i].CodExternoProduto.Trim() == t.prod.cProd.ToString().Trim())
                    {
                        // Missing XML values are replaced by defaults: "SEM GTIN" for cEAN,
                        // "0000000" for CEST and empty for NCM. The comparison below uses these
                        // defaults, so an XML without CEST against an item whose Cest is "0000000"
                        // does not count as divergent.
                        string gtinNota = t.prod.cEAN != null ? t.prod.cEAN.ToString() : "SEM GTIN";
                        string cestNota = t.prod.CEST != null ? t.prod.CEST.ToString() : "0000000";
                        string ncmNota = t.prod.NCM != null ? t.prod.NCM.ToString() : "";

                        // The GTIN and NCM come from the registered product, but the CEST is
                        // compared with the item's own Cest field.
                        if (gtinNota != nota.Itens[i].Produto.GTIN || cestNota != nota.Itens[i].Cest || ncmNota != nota.Itens[i].Produto.NCM.Codigo)
                            informacoesDivergentesCadastro = true;

                        // The Item column shows the 1-based row position (i + 1), while BuscaItem
                        // searches by MVItem.Item.
                        GridItens.Rows[i].Cells["Item"].Value = (i + 1).ToString();
                        GridItens.Rows[i].Cells["CodFornec"].Value = t.prod.cProd.ToString();
                        GridItens.Rows[i].Cells["DescFornec"].Value = t.prod.xProd.ToString();
                        GridItens.Rows[i].Cells["UnidadeFornec"].Value = t.prod.uCom.ToString();
                        GridItens.Rows[i].Cells["EANGTINFornec"].Value = gtinNota;
                        GridItens.Rows[i].Cells["CESTFornec"].Value = cestNota;
                        GridItens.Rows[i].Cells["NCMFornec"].Value = ncmNota;
                    }
                }

                // The registered values and the internal item data are written for every row,
                // whether or not a det matched.
                GridItens.Rows[i].Cells["CEST"].Value = nota.Itens[i].Cest;
                GridItens.Rows[i].Cells["GTIN"].Value = nota.Itens[i].Produto.GTIN;
                GridItens.Rows[i].Cells["NCM"].Value = nota.Itens[i].Produto.NCM.Codigo;

                GridItens.Rows[i].Cells["CodInterno"].Value = nota.Itens[i].CodSecundario;
                GridItens.Rows[i].Cells["DescInterna"].Value = nota.Itens[i].Nome;
                GridItens.Rows[i].Cells["QuantFornec"].Value = nota.Itens[i].Quantidade.ToString();
                GridItens.Rows[i].Cells["UnidLancamento"].Value = nota.Itens[i].Unidade;
                GridItens.Rows[i].Cells["Proporcao"].Value = nota.Itens[i].Proporcao.ToString();
                GridItens.Rows[i].Cells["QteMovimentada"].Value = nota.Itens[i].QuantidadeReal.ToString();
                GridItens.Rows[i].Cells["UnidInterna"].Value = nota.Itens[i].Produto.Unidade;
                GridItens.Rows[i].Cells["PrecoUnitFornec"].Value = nota.Itens[i].VrUnit.ToString();
                GridItens.Rows[i].Cells["Desconto"].Value = nota.Itens[i].DescontoParteValor.ToString();
                GridItens.Rows[i].Cells["PrecoTotal"].Value = nota.Itens[i].Valor.ToString();
                GridItens.Rows[i].Cells["CFOP"].Value = nota.Itens[i].CFOP.Codigo.ToString();
                GridItens.Rows[i].Cells["PrecoUnitProp"].Value = nota.Itens[i].VrUnitCalc.ToString();
                GridItens.Rows[i].Cells["UltPrecoEntrada"].Value = nota.Itens[i].Produto.UltPrecoEntrada.ToString();
            }
            this.GridItens.CausesValidation = true;

        }

        /// <summary>
        /// Realiza preenchimento grid quando add CTe 
        /// </summary>
        /// <param name="nota"></param>
        private void MostrarItensCTE(Modelo.Cadastro.MV nota)
        {
            // Same grid layout as MostrarItens, but every column comes from the item model alone,
            // with no nfe lookup, and informacoesDivergentesCadastro is left unchanged.
            GridItens.Rows.Clear();
            if (nota.Itens.Count > 0)
            {
                this.GridItens.RowCount = nota.Itens.Count;
                this.CmPedidos.RowCount = nota.Itens.Count;
                this.GridItens.CausesValidation = false;
            }          

            for (int i = 0; i < nota.Itens.Count; i++)
            {
                GridItens.Rows[i].Cells["Item"].Value = (i + 1).ToString();
                GridItens.Rows[i].Cells["CodFornec"].Value = nota.Itens[i].CodExternoProduto.ToString();
                GridItens.Rows[i].Cells["DescFornec"].Value = nota.Itens[i].Nome;
                GridItens.Rows[i].Cells["UnidadeFornec"].Value = nota.Itens[i].Unidade.ToString();
                // No fiscal data is taken from the note here: CEST is fixed at "0000000", and GTIN
                // and NCM are left blank.
                GridItens.Rows[i].Cells["CEST"].Value = "0000000";
                GridItens.Rows[i].Cells["GTIN"].Value = string.Empty;
                GridItens.Rows[i].Cells["NCM"].Value = string.Empty;
                GridItens.Rows[i].Cells["CodInterno"].Value = nota.Itens[i].CodSecundario;
                GridItens.Rows[i].Cells["DescInterna"].Value = nota.Itens[i].Nome;
                GridItens.Rows[i].Cells["QuantFornec"].Value = nota.Itens[i].Quantidade.ToString();
                GridItens.Rows[i].Cells["UnidLancamento"].Value = nota.Itens[i].Unidade;
                GridItens.Rows[i].Cells["Proporcao"].Value = nota.Itens[i].Proporcao.ToString();
                GridItens.Rows[i].Cells["QteMovimentada"].Value = nota.Itens[i].QuantidadeReal.ToString();
                GridItens.Rows[i].Cells["UnidInterna"].Value = nota.Itens[i].Produto.Unidade;
                GridItens.Rows[i].Cells["PrecoUnitFornec"].Value = nota.Itens[i].VrUnit.ToString();
                GridItens.Rows[i].Cells["Desconto"].Value = nota.Itens[i].DescontoParteValor.ToString();
                GridItens.Rows[i].Cells["PrecoTotal"].Value = nota.Itens[i].Valor.ToString();
                GridItens.Rows[i].Cells["CFOP"].Value = nota.Itens[i].CFOP.Codigo.ToString();
                GridItens.Rows[i].Cells["PrecoUnitProp"].Value = nota.Itens[i].VrUnitCalc.ToString();
                GridItens.Rows[i].Cells["UltPrecoEntrada"].Value = nota.Itens[i].Produto.UltPrecoEntrada.ToString();
            }

            this.GridItens.CausesValidation = true;
        }

        private void MostrarFinanceiro(Modelo.Cadastro.MV nota)
        {
            // Each call rebuilds the list: one row per installment with parcel number, species
            // code, due date as dd/MM/yy, value with two decimals, situation and reason.
            this.CmFinanceiro.Items.Clear();

            foreach (Modelo.Financeiro.Conta c in nota.Parcelas)
            {
                ListViewItem l = new ListViewItem(new string[]{
                                                c.Parcela.ToString(),
                                                c.Especie.Codigo,
                                                c.DataVencimento.ToString("dd/MM/yy"),
                                                c.Valor.ToString("N2"),
                                                c.SituacaoNome,
                                                c.MotivoNome});
                this.CmFinanceiro.Items.Add(l);
            }
        }

        private void MostrarImpostos(Modelo.Cadastro.MV nota)
        {
            // Flattens the taxes of all items into one list for the general tax grid; items
            // without taxes add nothing.
            IList<Modelo.Cadastro.MVImposto> lista = new List<MVImposto>();

            foreach (Modelo.Cadastro.MVItem item in nota.Itens)
            {
                foreach (Modelo.Cadastro.MVImposto x in item.Impostos)
                {
                    // Writes the item's CFOP code into the tax object itself, so the same objects
                    // later bound per item in BuscaItem already carry it.
                    x.CodCFOP = item.CFOP.Codigo;
                    lista.Add(x);
                }

            }

            // DataSource is cleared first so the grid rebinds to the new list even when the
            // previous source was a list object.
            this.GridImpostosGeral.DataSource = null;
            this.GridImpostosGeral.DataSource = lista;
        }

        private void MostrarDeducoes(Modelo.Cadastro.MV nota)
        {
            // ListView.Clear removes the columns as well as the items, so the three columns are
            // added again on every call.
            this.CmDeducoes.Clear();
            this.CmDeducoes.Columns.Add("Deduções e Despesas", 150, HorizontalAlignment.Left);
            this.CmDeducoes.Columns.Add("Operação", 100, HorizontalAlignment.Left);
            this.CmDeducoes.Columns.Add("Valor", 100, HorizontalAlignment.Right);

            foreach (Modelo.Cadastro.MVDeducao d in nota.Deducoes)
            {
                ListViewItem d1 = new ListViewItem(new string[]{
                                        d.Tipo,
                                        d.OperacaoNome,
                                        d.Valor.ToString("N2")});
                this.CmDeducoes.Items.Add(d1);
            }

            // Expenses go into the same list after the deductions, with their Codigo in the first
            // column and a blank operation column.
            foreach (Modelo.Cadastro.MVDespesa x in nota.Despesas)
            {
                ListViewItem d2 = new ListViewItem(new string[]{
                                    x.Codigo,
                                    "",
                                    x.Valor.ToString("N2")});
                this.CmDeducoes.Items.Add(d2);
            }
        }

        private void MostrarLotes(Modelo.Cadastro.MV nota)
        {
            this.cmLotes.Clear();
            this.cmLotes.Columns.Add("Item", 50, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Produto", 90, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Nome", 200, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Lote", 80, HorizontalAlignment.Left);
            this.cmLotes.Columns.Add("Quantidade", 90, HorizontalAlignment.Right);

            // One row per lot of each item, repeating the item number, internal code and name;
            // items without lots produce no rows, and quantities are shown with four decimals.
            foreach (Modelo.Cadastro.MVItem i in nota.Itens)
            {
                foreach (Modelo.Cadastro.MVLote l in i.Lotes)
                {
                    ListViewItem l1 = new ListViewItem(new string[]{
                                        i.Item.ToString(),
                                        i.CodSecundario,
                                        i.Nome,
                                        l.CodLote,
                                        l.Quantidade.ToString("N4")});
                    this.cmLotes.Items.Add(l1);
                }
            }
        }


        private void MostrarSeries(Modelo.Cadastro.MV nota)
        {

            // Clear removes the columns too, so they are recreated before the rows are added.
            this.cmSeriesProdutos.Clear();
            this.cmSeriesProdutos.Columns.Add("Item", 60, HorizontalAlignment.Left);
            this.cmSeriesProdutos.Columns.Add("Produto", 10, HorizontalAlignment.Left);
            this.cmSeriesProdutos.Columns.Add("Nome", 200, HorizontalAlignment.Left);
            this.cmSeriesProdutos.Columns.Add("Série", 100, HorizontalAlignment.Left);

            // One row per serial string of each item; items with no serials add no rows.
            foreach (Modelo.Cadastro.MVItem i in nota.Itens)
            {
                foreach (string s in i.Series)
                {
                    ListViewItem l1 = new ListViewItem(new string[]{
                                        i.Item.ToString(),
                                        i.CodSecundario,
                                        i.Nome,
                                        s});
                    this.cmSeriesProdutos.Items.Add(l1);
                }
            }

        }


        /// <summary>
        /// Blanks the text of the item edit fields; CmUnidadeInterna, CmCFOP, CbCCT, CmItemPedido,
        /// CmUnidadeLanc and GridImpostos are not reset here.
        /// </summary>
        private void LimparCampos()
        {
            this.CmItem.Text = "";

            this.CmProduto.Text = "";
            this.CmProdutoNome.Text = "";

            this.CmCodigo.Text = "";
            this.CmNome.Text = "";

            this.CmQuantidade.Text = "";
            this.LbUnidade.Text = "";
            this.TbProporcao.Text = "";
            this.CmQuantidaMov.Text = "";
            this.CmVrUnitario.Text = "";
            
            this.CmNCM.Text = "";
            this.CmGTIN.Text = "";
            this.CmValor.Text = "";
            this.CmCEST.Text = "";
            
        }

        private void CmItens_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Takes the first cell of the current row, turning a null value into an empty
                // string; with no current cell, the RowIndex access throws and the catch below
                // handles it.
                string aux = (GridItens.Rows[GridItens.CurrentCell.RowIndex].Cells[0].Value?.ToString() ?? "").Trim();
                // Util.ConsistirNum returns an empty string when the text passes, here with bounds
                // 1 and 999999, so int.Parse below only runs on checked text.
                if (!Util.ConsistirNum(aux, 0, 1, 999999).Equals(""))
                {
                    CmErro.SetError(this.CmItem, "Item inválido");
                    this.CmSair.Focus();
                    return;
                }

                int aux2 = int.Parse(aux);
                // BuscaItem loads the item into the edit fields and returns false when the number
                // is not in the note or loading failed.
                bool aux3 = BuscaItem(aux2);

                if (!aux3)
                {
                    CmErro.SetError(this.CmItem, "Busca não concretizada");
                    this.CmSair.Focus();
                    return;
                }

            }
            catch (Exception x)
            {
                MessageBox.Show(this.Name + " - Falha na busca do número do item para edição.\n" + x.Message, "Falha",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.CmSair.Focus();
                return;
            }

            // On success, focus ends on CmItem, taking over the focus that BuscaItem had moved to
            // CmCodigo.
            this.CmItem.Focus();
        }

        private void CmItem_Leave(object sender, EventArgs e)
        {
            // The previous error is cleared first, so an error shown afterwards always comes from
            // this check.
            CmErro.SetError(this.CmItem, "");
            try
            {
                // Same check and lookup as the double-click handler, but applied to the number
                // typed in CmItem.
                if (Util.ConsistirNum(this.CmItem.Text, 0, 1, 999999) != "")
                {
                    CmErro.SetError(this.CmItem, "Item inválido");
                    this.CmSair.Focus();
                    return;
                }

                int aux2 = int.Parse(this.CmItem.Text);
                bool aux3 = BuscaItem(aux2);

                if (!aux3)
                {
                    CmErro.SetError(this.CmItem, "Busca não concretizada");
                    this.CmSair.Focus();
                    return;
                }

            }
            catch (Exception x)
            {
                MessageBox.Show(this.Name + " - Falha na busca do número do item para edição.\n" + x.Message, "Falha",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.CmSair.Focus();
            }
        }

        /// <summary>
        /// Searches this.nota.Itens in order for the first item whose Item equals itemNota, fills
        /// the edit fields from it and binds its taxes; the return value tells the callers whether
        /// an item was loaded.
        /// </summary>
        private bool BuscaItem(int itemNota)
        {
            bool encontrado = false;
            try
            {
                foreach (MVItem x in this.nota.Itens)
                {
                    if (x.Item == itemNota)
                    {
                        encontrado = true;

                        this.CmItem.Text = x.Item.ToString();
                        this.CmCodigo.Text = x.CodSecundario;
                        this.CmNome.Text = x.Nome;

                        this.CmQuantidaMov.Text = x.QuantidadeReal.ToString();
                        this.CmUnidadeInterna.Text = x.Unidade;
                        this.TbProporcao.Text = x.Proporcao.ToString();
                        this.CmVrUnitario.Text = x.VrUnit.ToString();
                        this.CmValor.Text = x.Valor.ToString();
                        this.CmCFOP.SelectedValue = x.CFOP.Codigo;
                        this.CbCCT.SelectedValue = x.CCT.Id;

                        this.CmItemPedido.Text = x.SeqPedidoItem.ToString();
                        this.CmUnidadeLanc.SelectedValue = x.Unidade;

                        // Without a parsed NF-e, the supplier fields come from the item model and
                        // the fiscal fields get the same defaults MostrarItens uses for missing
                        // XML values.
                        if (nfe?.infNFe == null)//NFE OBJETO VAZIO
                        {
                            //MOSTRAR CAMPOS COMO NULO
                            this.CmProduto.Text = x.CodExternoProduto.Trim();
                            this.CmProdutoNome.Text = x.Nome;
                            this.CmQuantidade.Text = x.Quantidade.ToString();
                            this.LbUnidade.Text = x.Unidade;

                            //FISCAL
                            this.CmNCM.Text = "";
                            this.CmCEST.Text = "0000000";
                            this.CmGTIN.Text = "SEM GTIN";

                        }
                        else
                        {
                            // With an NF-e, the first det whose cProd matches supplies the
                            // supplier name and unit. If none matches, these fields and the fiscal
                            // fields keep whatever they held before.
                            foreach (det y in nfe.infNFe.det)
                            {

                                if (x.CodExternoProduto.Trim() == y.prod.cProd.ToString().Trim())
                                {
                                    this.CmProduto.Text = x.CodExternoProduto.Trim();
                                    this.CmProdutoNome.Text = y.prod.xProd.ToString();
                                    this.CmQuantidade.Text = x.Quantidade.ToString();
                                    this.LbUnidade.Text = y.prod.uCom.ToString();

                                    //FISCAL
                                    this.CmNCM.Text = x.Produto.NCM.Codigo;
                                    this.CmCEST.Text = x.Produto.CodCest;
                                    this.CmGTIN.Text = x.Produto.GTIN;
                                    break;
                                }
                            }
                        }

                        // The CFOP code is copied into the taxes before binding, the same way as
                        // in MostrarImpostos.
                        foreach (MVImposto i in x.Impostos)
                        {
                            i.CodCFOP = x.CFOP.Codigo;
                        }

                        // The source is cleared first so the grid rebinds when another item's tax
                        // list is assigned.
                        this.GridImpostos.DataSource = null;
                        this.GridImpostos.DataSource = x.Impostos;

                        break;
                    }
                }
            }
            catch (Exception x)
            {
                // Any failure while loading reports the error and returns false, and the not-found
                // handling below is skipped.
                MessageBox.Show(this.Name + " - Falha na busca de item para edição.\n" + x.Message, "Falha",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.CmSair.Focus();
                return false;
            }

            // The item number is cleared and focus goes back to CmItem so the user can type
            // another one.
            if (!encontrado)
            {
                this.CmItem.Text = "";
                this.CmItem.Focus();
                return false;
            }

            //Ok
            this.CmCodigo.Focus();
            return true;
        }

        private void CmCodigo_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmCodigo, "");
           
            // An unknown code only offers a search when the field is not blank; a blank or unknown
            // code that is not replaced ends with the error set below.
            if (!ProdutoDAL.Existe(this.CmCodigo.Text))
            {
                if (this.CmCodigo.Text.Trim() != "")
                {
                    string msg = "Não existe produto com este código." + Environment.NewLine;
                    msg += "Pesquisar por " + this.CmCodigo.Text.Trim() + " no cadastro de produtos?";
                    DialogResult resp = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (resp == DialogResult.Yes)
                    {
                        // The search opens with the typed text and returns the chosen code through
                        // Comum.PesquisaColuna1.
                        FmProdutosPesq tela = new FmProdutosPesq(this.CmCodigo.Text.Trim(), true);
                        tela.ShowDialog();
                        if (!Comum.PesquisaColuna1.Equals(""))
                        {
                            this.CmCodigo.Text = Comum.PesquisaColuna1;
                            // Focus goes back to CmCodigo so that leaving it again runs this
                            // handler with the new code.
                            this.CmCodigo.Focus();
                            return;
                        }
                    }
                }
                CmErro.SetError(this.CmCodigo, "Produto Inválido.");
            }
            else
            {
                Modelo.Cadastro.Produto p = new Modelo.Cadastro.Produto();
                p.Codigo = this.CmCodigo.Text;
                // ProdutoDAL.Ler fills the Produto instance whose Codigo was set just before.
                ProdutoDAL.Ler(p);

                this.CmNome.Text = p.Secundario.Nome;
                this.CmUnidadeInterna.Text = p.Secundario.Unidade;
                this.CmUnidadeLanc.SelectedValue = p.Secundario.Unidade;
                this.TbProporcao.Text = this.TbProporcao.Text;
                // The moved quantity is recomputed as proportion times supplier quantity, e.g.
                // proportion 12 and quantity 2 give 24.
                this.CmQuantidaMov.Text = (Util.ConverteParaDecimal(this.TbProporcao.Text, 8, null) * Util.ConverteParaDecimal(this.CmQuantidade.Text, 8, null)).ToString();

               // FISCAL
                this.CmNCM.Text = p.NCM.Codigo;
                this.CmCEST.Text = p.CodCest;
            }

        }

        private void CmCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is identified by the name of its KeyCode, so only F1 opens the search.
            string aux = e.KeyCode.ToString().Trim();
            if (aux.Equals("F1"))
            {
                // The shared result is emptied first, so a value from an earlier search is not
                // taken as this dialog's choice.
                Comum.PesquisaColuna1 = "";
                FmProdutosPesq tela = new FmProdutosPesq(true,true,false,false);
                tela.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    this.CmCodigo.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmProporcao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.TbProporcao, "");
            // The proportion passes when ConsistirNum returns an empty string, with bounds 0.0001
            // and 999999.
            if (!Util.ConsistirNum(this.TbProporcao.Text, 14, 0.0001M, 999999).Equals(""))
            {
                CmErro.SetError(this.TbProporcao, "Proporção Inválida.");
            }
            else
            {
                decimal aux = decimal.Parse(this.TbProporcao.Text);

                if (aux != 0)
                {
                    // Moved quantity = supplier quantity × proportion, e.g. 10 × 0.5 = 5.
                    this.CmQuantidaMov.Text = (decimal.Parse(this.CmQuantidade.Text) * aux).ToString();
                }
            }
        }

        private void CmQuantidaMov_Leave(object sender, EventArgs e)
        {
            // The error goes on TbProporcao because this handler derives the proportion from the
            // typed moved quantity.
            CmErro.SetError(this.TbProporcao, "");

            decimal aux = Util.ConverteParaDecimal(this.CmQuantidade.Text, 8, null);
            decimal aux2 = Util.ConverteParaDecimal(this.CmQuantidaMov.Text, 8, null);
            decimal proporcao = 0;

            // A moved quantity of zero is rejected and the proportion is left unchanged.
            if (aux2 == 0)
            {
                CmErro.SetError(this.TbProporcao, "Quantidade movimentada deve ser maior que zero.");
            }
            else
            {
                // The proportion is the moved quantity divided by the supplier quantity, truncated
                // to 14 decimals, e.g. moved 5 against supplier 10 gives 0.5; this is the reverse
                // of CmProporcao_Leave.
                proporcao = Util.Truncar(aux2 * 1 / aux, 14);
                this.TbProporcao.Text = proporcao.ToString();
            }

        }

        private void CmNCM_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmNCM, "");

            // ProdutoDAL.ConsistirNCM returns an empty string for an accepted NCM; the text it
            // returns otherwise is not shown, only a fixed message.
            string aux = ProdutoDAL.ConsistirNCM(this.CmNCM.Text);
            if (!aux.Equals(""))
            {
                CmErro.SetError(this.CmNCM, "NCM inválida. ");
            }
        }

        private void CmNCM_KeyDown(object sender, KeyEventArgs e)
        {
            string aux = e.KeyCode.ToString().Trim();
            if (aux.Equals("F1"))
            {
                // The shared result is emptied before the NCM search so only a pick made in this
                // dialog fills the field.
                Comum.PesquisaColuna1 = "";
                FmNCMPesq tela = new FmNCMPesq();
                tela.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    this.CmNCM.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmCEST_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmCEST, "");
            // The CEST is checked alone first, and the CEST and NCM pair only when that passes.
            // The pair is checked only when CEST loses focus, so later changes to the NCM are not
            // checked against it.
            string aux = ProdutoDAL.ConsistirCest(this.CmCEST.Text);
            if (!aux.Equals(""))
            {
                CmErro.SetError(this.CmCEST, "Cest inválido. ");
            }
            else
            {
                aux = ProdutoDAL.ConsistirCest(this.CmCEST.Text, this.CmNCM.Text);
                if (!aux.Equals(""))
                {
                    CmErro.SetError(this.CmCEST, "Combinação Cest e NCM  inválida. ");
                }
            }
        }

        private void CmCEST_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // Same search pattern as the other F1 handlers; this one also disposes its dialog
                // once the result has been read.
                Comum.PesquisaColuna1 = "";
                FmCestsPesq tela = new FmCestsPesq();
                tela.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    this.CmCEST.Text = Comum.PesquisaColuna1;
                }
                tela.Dispose();
            }
        }

        private void CmGTIN_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(this.CmGTIN, "");

            // ProdutoDAL.ConsistirGTIN returns an empty string for an accepted GTIN; any other
            // result sets a fixed error message.
            string aux = ProdutoDAL.ConsistirGTIN(this.CmGTIN.Text);
            if (!aux.Equals(""))
            {
                CmErro.SetError(this.CmGTIN, "GTIN inválido. ");
            }
        }

        private void CmGTIN_KeyDown(object sender, KeyEventArgs e)
        {
           
        }
    }
}
