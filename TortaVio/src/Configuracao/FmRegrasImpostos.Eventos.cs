/*
 * Loads the tax list into the formula grid, lets the user build comma-separated filter lists for a
 * tax rule by pressing F1 on each filter field, and copies codes from clicked grid rows into the
 * rule editor. Every F1 handler follows one pattern: clear the shared static
 * Comum.PesquisaColuna1, open a modal search form, then read the chosen code back from that field
 * once the dialog closes. A blank or "*" field is replaced by the choice, and any other content is
 * extended with a comma and the choice. After copying a code, both grid handlers switch to the
 * rule tab and focus the field they filled.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Configuracao;
using System;
using System.Data;
using System.Windows.Forms;

namespace TortaVio.Configuracao
{
    public partial class FmRegrasImpostos : Form
    {
        /// <summary>
        /// Reads the tax list through ImpostoDAL and binds it to CmListaFormulas. Any exception
        /// along the way is caught and reported in an error box, whether it comes from a query, a
        /// missing column or a value that cannot be parsed. If the failure happens before the
        /// binding step, the grid keeps whatever it showed before.
        /// </summary>
        private void MostragemImposto()
        {
            try
            {

                DataSet lDataSet = ImpostoDAL.GetLista();
                // Only the first table of the returned set is read. If the set holds no table, the
                // indexer throws and the catch below shows the failure message.
                DataTable lTabela = lDataSet.Tables[0];

                for (int i = 0; i < lTabela.Rows.Count; i++)
                {
                    DataRow lLinha = lTabela.Rows[i];

                    string lMostraMVA = "";
                    // MVA is parsed from its text form using the current culture. A DBNull value
                    // becomes an empty string, which decimal.Parse rejects, so one null MVA in any
                    // row aborts the whole method through the catch.
                    decimal lMVA = decimal.Parse(lLinha["MVA"].ToString());
                    // A zero MVA is left as a blank text instead of a formatted zero. Any other
                    // value is formatted with N4 (four decimals with group separators), so 1234.5
                    // becomes 1,234.5000 under an en-US culture.
                    if (lMVA != 0)
                    {
                        lMostraMVA = lMVA.ToString("N4");
                    }

                    ListViewItem item = new ListViewItem(lLinha["Id"].ToString());
                    item.SubItems.Add(lLinha["Descricao"].ToString().Trim());
                    item.SubItems.Add(lLinha["Imposto"].ToString().Trim());
                    // Aliquota is copied as plain text and not reformatted like MVA, so its
                    // appearance follows the database value's ToString.
                    item.SubItems.Add(lLinha["Aliquota"].ToString().Trim());
                    item.SubItems.Add(lMostraMVA.Trim());
                    item.SubItems.Add(lLinha["DebCred"].ToString().Trim());
                    item.SubItems.Add(lLinha["CST"].ToString().Trim());
                }

                // The DataSet is released before the second query, which fetches the list again
                // through GetTable rather than reusing the rows read above.
                lDataSet.Dispose();
                // The form shows its tax lines in the formula grid, so it is loaded again here.
                listaImpostos = ImpostoDAL.GetTable();
                // Assigning DataSource replaces the grid's rows. CmImpostos_CellClick later casts
                // the grid's current item to Imposto, so what GetTable returns must hold Imposto
                // objects for that click to work.
                CmListaFormulas.DataSource = listaImpostos;
            }
            catch (Exception excecao)
            {
                // The message joins the form's Name, a fixed text and the exception message; the
                // method then returns without rethrowing.
                MessageBox.Show(Name + " - Falha na mostragem de impostos existentes.\n" + excecao.Message + System.Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clicking the tax list only moves focus to the TbImposto box. Copying a chosen tax's code
        /// is done by CmImpostos_CellClick.
        /// </summary>
        private void CmListaImposto_Click(object sender, EventArgs e)
        {
            TbImposto.Focus();
        }
        /// <summary>
        /// F1 on the fact field opens the generic entity search for "Fato" with origin "T". The
        /// search dialogs in this file report their choice only through the static
        /// Comum.PesquisaColuna1, so each handler clears it first. After the modal dialog closes,
        /// an empty value means nothing was picked and the field is left as it was.
        /// </summary>
        private void CmFatoLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "Fato";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    // An empty field or the wildcard "*" is replaced by the chosen code; anything
                    // else gets the code appended after a comma. For example, "*" plus 12 gives
                    // "12", and choosing 15 next gives "12,15". Duplicates are not checked, so
                    // picking 12 twice yields "12,12".
                    if (CmFatoLista.Text.Trim() == "" || CmFatoLista.Text.Trim() == "*")
                    {
                        CmFatoLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmFatoLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// F1 here opens the branch search form, and its result goes into CmFilialLista. The
        /// replace-or-append rule is the same as for the fact field.
        /// </summary>
        private void CmFiliaisLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmFiliaisPesq lForm = new Pesquisa.FmFiliaisPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmFilialLista.Text.Trim() == "" || CmFilialLista.Text.Trim() == "*")
                    {
                        CmFilialLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmFilialLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Same lookup flow for natures, using FmNaturezasPesq from the Pesquisa namespace instead
        /// of the generic entity search.
        /// </summary>
        private void CmNaturezaLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmNaturezasPesq lForm = new Pesquisa.FmNaturezasPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmNaturezaLista.Text.Trim() == "" || CmNaturezaLista.Text.Trim() == "*")
                    {
                        CmNaturezaLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmNaturezaLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Operation codes come from FmOperacoesPesq. As in every handler here, ShowDialog blocks
        /// until the search closes, which is what makes reading Comum.PesquisaColuna1 right after
        /// it valid.
        /// </summary>
        private void CmOperacaoLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                FmOperacoesPesq lForm = new FmOperacoesPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmOperacaoLista.Text.Trim() == "" || CmOperacaoLista.Text.Trim() == "*")
                    {
                        CmOperacaoLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmOperacaoLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Agents are chosen through FmCliforPesq and added to CmAgenteLista.
        /// </summary>
        private void CmAgenteLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmCliforPesq lForm = new Pesquisa.FmCliforPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmAgenteLista.Text.Trim() == "" || CmAgenteLista.Text.Trim() == "*")
                    {
                        CmAgenteLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmAgenteLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Agent profiles use the generic entity search with Entidade "PerfilClifor" and origin
        /// "L", the only handler here passing that origin value.
        /// </summary>
        private void CmPerfilAgenteLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "L";
                lPesq1.Entidade = "PerfilClifor";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmPerfilAgenteLista.Text.Trim() == "" || CmPerfilAgenteLista.Text.Trim() == "*")
                    {
                        CmPerfilAgenteLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmPerfilAgenteLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Products come from FmProdutosPesq. The selection is trimmed but the text already in the
        /// field is not, so trailing spaces there stay in front of the new comma.
        /// </summary>
        private void CmProdutoLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmProdutosPesq lForm = new Pesquisa.FmProdutosPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmProdutoLista.Text.Trim() == "" || CmProdutoLista.Text.Trim() == "*")
                    {
                        CmProdutoLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmProdutoLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Contributor types use the generic search with Entidade "TipoContribuinte".
        /// </summary>
        private void CmTipoContribuinteLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "TipoContribuinte";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmTipoContribuinteLista.Text.Trim() == "" || CmTipoContribuinteLista.Text.Trim() == "*")
                    {
                        CmTipoContribuinteLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmTipoContribuinteLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Tax groups use the generic search with Entidade "GrupoImposto".
        /// </summary>
        private void CmGrupoImpostoLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "GrupoImposto";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmGrupoImpostoLista.Text.Trim() == "" || CmGrupoImpostoLista.Text.Trim() == "*")
                    {
                        CmGrupoImpostoLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmGrupoImpostoLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Taxation codes use the generic search with Entidade "Tributacao", and the result fills
        /// CmCodTributacaoLista.
        /// </summary>
        private void CmCodTributacaoLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "Tributacao";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmCodTributacaoLista.Text.Trim() == "" || CmCodTributacaoLista.Text.Trim() == "*")
                    {
                        CmCodTributacaoLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmCodTributacaoLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// CFOP codes come from FmCFOPPesq.
        /// </summary>
        private void CmCFOPLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmCFOPPesq lForm = new Pesquisa.FmCFOPPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmCFOPLista.Text.Trim() == "" || CmCFOPLista.Text.Trim() == "*")
                    {
                        CmCFOPLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmCFOPLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// CEST codes come from FmCestsPesq.
        /// </summary>
        private void CmCESTLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmCestsPesq lForm = new Pesquisa.FmCestsPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmCESTLista.Text.Trim() == "" || CmCESTLista.Text.Trim() == "*")
                    {
                        CmCESTLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmCESTLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// NCM codes come from FmNCMPesq.
        /// </summary>
        private void CmNCMLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmNCMPesq lForm = new Pesquisa.FmNCMPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmNCMLista.Text.Trim() == "" || CmNCMLista.Text.Trim() == "*")
                    {
                        CmNCMLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmNCMLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Fiscal origins use the generic search with Entidade "OrigemFiscal".
        /// </summary>
        private void CmOrigemFiscalLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "OrigemFiscal";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmOrigemFiscalLista.Text.Trim() == "" || CmOrigemFiscalLista.Text.Trim() == "*")
                    {
                        CmOrigemFiscalLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmOrigemFiscalLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Destinations use the generic search with Entidade "Destinacao".
        /// </summary>
        private void CmDestinacaoLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "Destinacao";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmDestinacaoLista.Text.Trim() == "" || CmDestinacaoLista.Text.Trim() == "*")
                    {
                        CmDestinacaoLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmDestinacaoLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// The origin-state and destination-state handlers open the same "Estado" search and differ
        /// only in the field they fill, so both lists draw on one set of codes.
        /// </summary>
        private void CmEstadoOrigemLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "Estado";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmEstadoOrigemLista.Text.Trim() == "" || CmEstadoOrigemLista.Text.Trim() == "*")
                    {
                        CmEstadoOrigemLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmEstadoOrigemLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Fills CmEstadoDestinoLista from the same state search used for the origin state.
        /// </summary>
        private void CmEstadoDestinoLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "T";
                lPesq1.Entidade = "Estado";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmEstadoDestinoLista.Text.Trim() == "" || CmEstadoDestinoLista.Text.Trim() == "*")
                    {
                        CmEstadoDestinoLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmEstadoDestinoLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// The CmCSTPISCOFINSLista lookup uses origin "A" with Entidade "CST", unlike the "T"
        /// origin passed by most other generic searches here.
        /// </summary>
        private void CmCSTPISCOFINSLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "A";
                lPesq1.Entidade = "CST";
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (CmCSTPISCOFINSLista.Text.Trim() == "" || CmCSTPISCOFINSLista.Text.Trim() == "*")
                    {
                        CmCSTPISCOFINSLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else CmCSTPISCOFINSLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Instead of a stored entity, this search is given a fixed two-entry array of Tupla pairs,
        /// D with Dentro and F with Fora, passed with Entidade "Array". The value read back goes
        /// into TbDentroForaLista under the usual replace-or-append rule.
        /// </summary>
        private void TbDentroFora_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Tupla[] lTupla = new Tupla[2];
                lTupla[0] = new Tupla("D", "Dentro");
                lTupla[1] = new Tupla("F", "Fora");

                Comum.PesquisaColuna1 = "";
                Pesquisadora lPesq1 = new Pesquisadora();
                lPesq1.Origem = "A";
                lPesq1.Entidade = "Array";
                lPesq1.Array = lTupla;
                FmEntidadesPesq lForm = new FmEntidadesPesq(lPesq1);
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (TbDentroForaLista.Text.Trim() == "" || TbDentroForaLista.Text.Trim() == "*")
                    {
                        TbDentroForaLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else TbDentroForaLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Product categories come from FmProdutosCategoriasPesq.
        /// </summary>
        private void TbCategoriaLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmProdutosCategoriasPesq lForm = new Pesquisa.FmProdutosCategoriasPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (TbCategoriaLista.Text.Trim() == "" || TbCategoriaLista.Text.Trim() == "*")
                    {
                        TbCategoriaLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else TbCategoriaLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }

        /// <summary>
        /// Clicking a row of CmListaRegras copies the current rule's Codigo into CmCodigo. If the
        /// grid has rows but CurrentItem is null, a fresh RegraImposto is used, so CmCodigo takes
        /// whatever that new object's Codigo holds.
        /// </summary>
        private void CmListaSync_CellClick(object sender, Syncfusion.WinForms.DataGrid.Events.CellClickEventArgs e)
        {
            try
            {
                if (CmListaRegras.RowCount > 0)
                {
                    // The cast throws if the grid is bound to items that are not RegraImposto, and
                    // the catch turns that into an error box.
                    RegraImposto lRegra = (RegraImposto)CmListaRegras.CurrentItem;
                    if (lRegra == null)
                    {
                        lRegra = new RegraImposto();
                    }

                    CmCodigo.Text = lRegra.Codigo;
                }
            }
            catch (Exception excecao)
            {
                MessageBox.Show(Name + " - Falha na busca de regra clicada. \n" + excecao.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // These two steps run after the try in every case, including an empty grid or a failed
            // lookup, so a click always leads to the rule tab with focus on the code field.
            CmTab.SelectedTab = CmAbaRegra;
            CmCodigo.Focus();
        }

        /// <summary>
        /// Clicking a row of CmListaFormulas, which MostragemImposto binds to the reloaded tax
        /// list, copies the selected tax's Codigo into TbImposto. It uses the same null fallback
        /// and error handling as the rule grid.
        /// </summary>
        private void CmImpostos_CellClick(object sender, Syncfusion.WinForms.DataGrid.Events.CellClickEventArgs e)
        {
            try
            {
                if (CmListaFormulas.RowCount > 0)
                {
                    Imposto lImposto = (Imposto)CmListaFormulas.CurrentItem;
                    if (lImposto == null)
                    {
                        lImposto = new Imposto();
                    }

                    TbImposto.Text = lImposto.Codigo;
                }
            }
            catch (Exception excecao)
            {
                MessageBox.Show(Name + " - Falha na busca de fórmula clicada. \n" + excecao.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // As with the rule grid, the switch to the rule tab happens even when nothing was
            // copied, so TbImposto gets focus on the rule editing tab.
            CmTab.SelectedTab = CmAbaRegra;
            TbImposto.Focus();
        }

        /// <summary>
        /// F1 opens FmCCTPesq and fills TbCCTLista, following the same clear, show, read and
        /// replace-or-append steps as the other lookups.
        /// </summary>
        private void TbCCTPLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                FmCCTPesq lForm = new FmCCTPesq();
                lForm.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    if (TbCCTLista.Text.Trim() == "" || TbCCTLista.Text.Trim() == "*")
                    {
                        TbCCTLista.Text = Comum.PesquisaColuna1.Trim();
                    }
                    else TbCCTLista.Text += "," + Comum.PesquisaColuna1.Trim();
                }
            }
        }
    }
}
