/*
 * Field checks and secondary-code editing for the product registration form. Each Leave handler
 * first clears the error icon on its control. It then passes the control's text, or a combo's
 * selected value, to a matching Consistir method on ProdutoDAL, and shows a fixed message on
 * CmErro when that method returns anything other than an empty string. Key handlers open search
 * dialogs, which hand their choice back through the shared static
 * Modelo.Cadastro.Comum.PesquisaColuna1. The second region edits the form's in-memory secundarios
 * list: leaving the code box loads a matching entry, the edit button checks every field before
 * replacing or adding, and delete removes matching entries, with both buttons redrawing through
 * MostraCodigos.
 */
using Modelo.Cadastro;
using System;
using System.Windows.Forms;
using TortaVio.Pesquisa;

namespace TortaVio.Cadastro
{
    public partial class FmProdutos : Form
    {
        #region Código do programador
        /// <summary>
        /// Combo validation reads SelectedValue rather than the visible text. With no selection the
        /// value is null, which becomes an empty string before it reaches ConsistirNatureza, so an
        /// empty combo is judged by the same rule as an empty code.
        /// </summary>
        private void CmNatureza_Leave(object sender, EventArgs e)
        {
            // Clearing the error first means a value the user has corrected loses its old icon,
            // because ErrorProvider.SetError with an empty string removes the error. Every handler
            // below follows the same clear-then-check order.
            CmErro.SetError(CmNatureza, "");
            string irr = (CmNatureza.SelectedValue == null) ? "" : CmNatureza.SelectedValue.ToString();
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirNatureza(irr);
            // The Consistir methods return an empty string when the value passes and any other
            // text when it fails. Their text is not shown; the handler shows its own fixed message
            // instead.
            if (ok != "")
            {
                CmErro.SetError(CmNatureza, "Natureza Inválida. ");
            }

        }

        /// <summary>
        /// Same pattern as the nature combo: a null SelectedValue is sent to ConsistirTipo as an
        /// empty string.
        /// </summary>
        private void CmTipo_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTipo, "");
            string irr = (CmTipo.SelectedValue == null) ? "" : CmTipo.SelectedValue.ToString();
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirTipo(irr);
            if (ok != "")
            {
                CmErro.SetError(CmTipo, "Tipo Inválido. ");
            }
        }

        /// <summary>
        /// Price boxes pass their raw Text, spaces and separators included, so any parsing or range
        /// rule lives in ConsistirPrecoVenda1 and not here.
        /// </summary>
        private void CmPrecoVenda1_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPrecoVenda1, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirPrecoVenda1(CmPrecoVenda1.Text);
            if (ok != "")
            {
                CmErro.SetError(CmPrecoVenda1, "Preço 1 inválido. ");
            }
        }

        private void cmPrecoVenda2_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPrecoVenda2, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirPrecoVenda2(CmPrecoVenda2.Text);
            if (ok != "")
            {
                CmErro.SetError(CmPrecoVenda2, "Preço 2 inválido. ");
            }
        }

        private void cmPrecoVenda3_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPrecoVenda3, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirPrecoVenda3(CmPrecoVenda3.Text);
            if (ok != "")
            {
                CmErro.SetError(CmPrecoVenda3, "Preço 3 inválido. ");
            }
        }

        private void cmPrecoVenda4_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPrecoVenda4, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirPrecoVenda4(CmPrecoVenda4.Text);
            if (ok != "")
            {
                CmErro.SetError(CmPrecoVenda4, "Preço 4 inválido. ");
            }
        }

        /// <summary>
        /// Brand is checked by SelectedValue, so ConsistirMarca sees the key bound to the combo and
        /// not the name shown to the user.
        /// </summary>
        private void CmMarca_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmMarca, "");
            string irr = (CmMarca.SelectedValue == null) ? "" : CmMarca.SelectedValue.ToString();
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirMarca(irr);
            if (ok != "")
            {
                CmErro.SetError(CmMarca, "Marca Inválida. ");
            }
        }

        /// <summary>
        /// No key test is made here, so any key pressed in the brand combo opens the brand search
        /// dialog.
        /// </summary>
        private void CmMarca_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            FmProdutosMarcas f = new FmProdutosMarcas();
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            // The dialog is modal, so the check below runs only after it closes. A non-empty
            // PesquisaColuna1 means the user picked a row.
            f.ShowDialog();
            if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
            {
                // The chosen key is written to SelectedValue, so the combo selects the item bound
                // to that value.
                CmMarca.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }

        /// <summary>
        /// The control is named cmQPorEmbalagem while the handler uses the longer name; both the
        /// error and the check target cmQPorEmbalagem.
        /// </summary>
        private void cmQuantPorEmbalagem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmQPorEmbalagem, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirQuantPorEmbalagem(cmQPorEmbalagem.Text);
            if (ok != "")
            {
                CmErro.SetError(cmQPorEmbalagem, "Quantidade por Embalagem inválida. ");
            }
        }

        private void cmPeso_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmPeso, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirPeso(cmPeso.Text);
            if (ok != "")
            {
                CmErro.SetError(cmPeso, "Peço inválido. ");
            }
        }

        private void cmPesoBruto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmPesoBruto, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirPesoBruto(cmPesoBruto.Text);
            if (ok != "")
            {
                CmErro.SetError(cmPesoBruto, "Peso Bruto inválido. ");
            }
        }

        /// <summary>
        /// The error icon and the check both use TbVolume.
        /// </summary>
        private void cmVolume_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbVolume, "");
            {
                string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirVolume(TbVolume.Text);
                if (ok != "")
                {
                    CmErro.SetError(TbVolume, "Volume inválido. ");
                }
            }
        }

        private void cmFracao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFracao, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirFracao(CmFracao.Text);
            if (ok != "")
            {
                CmErro.SetError(CmFracao, "Fração inválida. ");
            }
        }

        private void cmPrazoEntrega_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPrazoEntrega, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirPrazoEntrega(CmPrazoEntrega.Text);
            if (ok != "")
            {
                CmErro.SetError(CmPrazoEntrega, "Prazo de entrega inválido. ");
            }
        }

        /// <summary>
        /// ConsistirCurvaABC receives the raw text, and any failure shows the same message naming
        /// A, B and C as the accepted codes.
        /// </summary>
        private void TbABC_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbABC, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirCurvaABC(TbABC.Text);
            if (ok != "")
            {
                CmErro.SetError(TbABC, "Código para curva ABC deve ser A, B ou C. ");
            }
        }

        private void cmDiasValidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDiasValidade, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirDiasValidade(CmDiasValidade.Text);
            if (ok != "")
            {
                CmErro.SetError(CmDiasValidade, "Dias de validde inválido. ");
            }
        }

        private void cmGTIN_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmGTIN, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirGTIN(CmGTIN.Text);
            if (ok != "")
            {
                CmErro.SetError(CmGTIN, "GTIN inválido. ");
            }
        }

        /// <summary>
        /// The CEST box treats seven zeros as the "no CEST" value.
        /// </summary>
        private void cmCest_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCest, "");

            // A blank or all-space entry is first rewritten to "0000000". For example, "   "
            // becomes "0000000", and the next test then skips validation, so a blank CEST never
            // shows an error.
            if (CmCest.Text.Trim().Equals(""))
            {
                CmCest.Text = "0000000";
            }
            
            // Only a CEST other than the seven-zero placeholder is sent to ConsistirCest. The
            // comparison trims, so " 0000000 " is also skipped.
            if (!CmCest.Text.Trim().Equals("0000000"))
            {
                string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirCest(CmCest.Text);
                if (ok != "")
                {
                    CmErro.SetError(CmCest, "Cest inválido. ");
                }
            }
        }

        private void CmCest_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F1 opens the CEST search; every other key falls through and does nothing.
            if (e.KeyCode == Keys.F1)
            {
                // The shared result is cleared before the dialog opens, so a value left by an
                // earlier search cannot be copied in when the user closes without choosing.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";

                FmCestsPesq f = new FmCestsPesq();

                // With no NCM typed, the search opens through the parameterless constructor.
                if (CmNCM.Text.Trim().Equals(""))
                {
                    f = new FmCestsPesq();
                    f.ShowDialog();
                }

                // With an NCM present, its trimmed text goes to the dialog constructor. For
                // example, " 12345678 " is passed as "12345678". The two conditions are exclusive,
                // so exactly one dialog is shown.
                if (CmNCM.Text.Trim() != "")
                {
                    f = new FmCestsPesq(CmNCM.Text.Trim());
                    f.ShowDialog();
                }

                

                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmCest.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }

                // Only the dialog held in f at this point is disposed, which is the one that was
                // shown.
                f.Dispose();

                return;

            }

        }

        private void cmNCM_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNCM, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirNCM(CmNCM.Text);
            if (ok != "")
            {
                CmErro.SetError(CmNCM, "NCM inválida. ");
            }
        }

        /// <summary>
        /// The key's enum name is compared with "F1", which matches the same key as testing
        /// e.KeyCode against Keys.F1.
        /// </summary>
        private void cmNCM_KeyDown(object sender, KeyEventArgs e)
        {
            string teclado = e.KeyCode.ToString().Trim();
            if (teclado.Equals("F1"))
            {
                // PesquisaColuna1 is reset before the modal NCM search, so an empty value
                // afterwards means nothing was chosen and CmNCM keeps its text.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                FmNCMPesq f = new FmNCMPesq();
                f.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmNCM.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void cmExtIPI_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodExcecaoIPI, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirEXTIPI(CmCodExcecaoIPI.Text);
            if (ok != "")
            {
                CmErro.SetError(CmCodExcecaoIPI, "Código de Exceção do IPI inválido. ");
            }
        }

        private void CmCSTPISCOFINSEntrada_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCSTPISCOFINSEntrada, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirCSTPisCofinsEntrada(CmCSTPISCOFINSEntrada.Text);
            if (ok != "")
            {
                CmErro.SetError(CmCSTPISCOFINSEntrada, "Código de CST para PIS/COFINS de entrada inválido. ");
            }
        }

        private void CmCSTPISCOFINSSaida_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCSTPISCOFINSSaida, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirCSTPisCofinsSaida(CmCSTPISCOFINSSaida.Text);
            if (ok != "")
            {
                CmErro.SetError(CmCSTPISCOFINSSaida, "Código de CST para PIS/COFINS de saída inválido. ");
            }
        }

        private void cmCodServico_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodFiscalServico, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirCodServico(CmCodFiscalServico.Text);
            if (ok != "")
            {
                CmErro.SetError(CmCodFiscalServico, "Código de serviço inválido. ");
            }
        }

        private void cmNatRecPISCOFINS_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNatRecPISCOFINS, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirNatRecPISCOFINS(CmNatRecPISCOFINS.Text);
            if (ok != "")
            {
                CmErro.SetError(CmNatRecPISCOFINS, "Natureza receita PIS COFINS inválida. ");
            }
        }

        /// <summary>
        /// Fiscal origin is a combo, so the null-to-empty conversion applies here as well.
        /// </summary>
        private void CmOrigemFiscal_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOrigemFiscal, "");
            string irr = (CmOrigemFiscal.SelectedValue == null) ? "" : CmOrigemFiscal.SelectedValue.ToString();
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirOrigemFiscal(irr);
            if (ok != "")
            {
                CmErro.SetError(CmOrigemFiscal, "Origem fiscal inválida. ");
            }
        }

        /// <summary>
        /// The message passed here also ends with a period. Any non-empty result from
        /// ConsistirOrgaoFiscalizador marks TbOrgaoFiscalizador.
        /// </summary>
        private void CmOrgaoFiscalizador_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbOrgaoFiscalizador, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirOrgaoFiscalizador(TbOrgaoFiscalizador.Text);
            if (ok != "")
            {
                CmErro.SetError(TbOrgaoFiscalizador, " Órgão Fiscalizador . ");
            }
        }

        /// <summary>
        /// Checks the selected value of the ST exemption combo, with null sent as an empty string.
        /// </summary>
        private void CmIsencaoST_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmIsencaoST, "");
            string irr = (CmIsencaoST.SelectedValue == null) ? "" : CmIsencaoST.SelectedValue.ToString();
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirIsencaoST(irr);
            if (ok != "")
            {
                CmErro.SetError(CmIsencaoST, "Código de Isenção de ST Inválido. ");
            }
        }

        private void CmFiliaisRestritasLista_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFiliaisRestritasLista, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirFiliaisRestritasLista(CmFiliaisRestritasLista.Text);
            if (ok != "")
            {
                CmErro.SetError(CmFiliaisRestritasLista, "Lista de filiais restritas Inválida. ");
            }
        }
        #endregion

        #region Código do programador

        /// <summary>
        /// Each visit to the secondary code box starts empty, so the Leave handler sees only what
        /// the user typed on this visit.
        /// </summary>
        private void CmCodigoSecundario_Enter(object sender, EventArgs e)
        {
            CmCodigoSecundario.Text = "";

        }


        private void CmCodigoSecundario_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodigoSecundario, "");
            CmErro.SetError(CmTipo, ""); // é do produto, mas vai ser usada aqui

            // An empty code leaves the editing controls as they are and moves focus to the save
            // button. No list lookup or mode change happens.
            if (CmCodigoSecundario.Text.Trim() == "")
            {
                CmGravar.Focus();
                return;

            }


            // The buttons start in "include" mode with delete disabled. A match in secundarios on
            // the trimmed code, compared exactly and case-sensitively, switches them to "edit"
            // mode with delete enabled.
            CmEditarSecundario.Text = "Incluir Código";

            CmExcluirSecundario.Enabled = false;
            ProdutoSecundario secundario = new ProdutoSecundario();
            secundario.CodigoSecundario = CmCodigoSecundario.Text.Trim();

            foreach (ProdutoSecundario se in secundarios)
            {
                if (secundario.CodigoSecundario == se.CodigoSecundario)
                {
                    CmEditarSecundario.Text = "Editar Código";
                    CmExcluirSecundario.Enabled = true;
                    // After a match, secundario refers to the list entry itself, and the first
                    // match wins because of the break.
                    secundario = se;
                    break;
                }
            }

            // For a code not in the list, these fields show the defaults of a fresh
            // ProdutoSecundario. For a match, they show the stored entry.
            CmNomeSecundario.Text = secundario.Nome.Trim();
            CmTipoSecundario.SelectedValue = secundario.Tipo;
            CmUnidadeSecundario.SelectedValue = secundario.Unidade;
            CmProporcaoSecundario.Text = secundario.Proporcao.ToString();
            CmAlturaSecundario.Text = secundario.Altura.ToString();
            CmLarguraSecundario.Text = secundario.Largura.ToString();
            CmProfundidadeSecundario.Text = secundario.Profundidade.ToString();
            // All three channel boxes are cleared before being set, so only a flag equal to
            // exactly "S" checks a box, and any other value leaves it unchecked.
            CmVaiParaPDV.Checked = false;
            CmVaiParaMobile.Checked = false;
            CmVaiParaEComm.Checked = false;
            if (secundario.VaiParaCupom == "S")
            {
                CmVaiParaPDV.Checked = true;
            }
            if (secundario.VaiParaMobile == "S")
            {
                CmVaiParaMobile.Checked = true;
            }
            if (secundario.VaiParaECommerce == "S")
            {
                CmVaiParaEComm.Checked = true;
            }
            
        }

        /// <summary>
        /// Runs the same name rule that the edit button applies before saving.
        /// </summary>
        private void CmNomeSecundario_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNomeSecundario, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.
                ConsistirNomeSecundario(CmNomeSecundario.Text);
            if (ok != "")
            {
                CmErro.SetError(CmNomeSecundario, "Nome de código secundário inválido.");
            }
        }

        /// <summary>
        /// Proportion, width, height and depth each call their own ConsistirAlternativo method and
        /// mark only their own control.
        /// </summary>
        private void CmProporcao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmProporcaoSecundario, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.
                ConsistirAlternativoProporcao(CmProporcaoSecundario.Text);

            if (!ok.Equals(""))
            {
                CmErro.SetError(CmProporcaoSecundario, "Proporção inválida.");
            }
        }
        private void CmLargura_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmLarguraSecundario, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.
                ConsistirAlternativoLargura(CmLarguraSecundario.Text);

            if (ok != "")
            {
                CmErro.SetError(CmLarguraSecundario, "Largura inválida");
            }
        }
        private void CmAltura_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmAlturaSecundario, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.
                ConsistirAlternativoAltura(CmAlturaSecundario.Text);


            if (ok != "")
            {
                CmErro.SetError(CmAlturaSecundario, "Altura inválida");
            }

        }
        private void CmProfundidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmProfundidadeSecundario, "");
            string ok = Persistencia.Cadastro.ProdutoDAL.
                ConsistirAlternativoProfundidade(CmProfundidadeSecundario.Text);

            if (ok != "")
            {
                CmErro.SetError(CmProfundidadeSecundario, "Profundidade inválida");
            }
        }

        /// <summary>
        /// Builds or updates a secondary code from the editing controls. Every check runs even
        /// after one fails, so all bad fields show icons at once, and gravar decides whether
        /// anything is written.
        /// </summary>
        private void CmEditarSecundario_Click(object sender, EventArgs e)
        {

            try
            {
                bool existe = false;
                CmErro.SetError(CmCodigoSecundario, "");

                ProdutoSecundario secundario = new ProdutoSecundario();
                secundario.CodigoSecundario = CmCodigoSecundario.Text.Trim();

                // Unlike the Leave lookup this loop has no break, so if several entries share the
                // code, the last one becomes secundario and existe is true.
                foreach (ProdutoSecundario se in secundarios)
                {
                    if (secundario.CodigoSecundario == se.CodigoSecundario)
                    {
                        secundario = se;
                        existe= true;
                    }
                }
                bool gravar = true;

                // The untrimmed text is checked here, while the trimmed text is used for matching
                // and storing.
                string ok = Persistencia.Cadastro.ProdutoDAL.ConsistirCodigoAlternativo(CmCodigoSecundario.Text);
                if (ok != "")
                {
                    CmErro.SetError(CmCodigoSecundario, "Código secundário inválido.");
                    gravar = false;
                }

                CmErro.SetError(CmNomeSecundario, "");
                ok = Persistencia.Cadastro.ProdutoDAL.
                    ConsistirNomeSecundario(CmNomeSecundario.Text);
                if (ok != "")
                {
                    CmErro.SetError(CmNomeSecundario, "Nome de código secundário inválido.");
                    gravar = false;
                }

                CmErro.SetError(CmAlturaSecundario, "");
                ok = Persistencia.Cadastro.ProdutoDAL.
                    ConsistirAlternativoAltura(CmAlturaSecundario.Text);

                if (ok != "")
                {
                    CmErro.SetError(CmAlturaSecundario, "Altura secundária inválida");
                    gravar = false;
                }
                CmErro.SetError(CmLarguraSecundario, "");
                ok = Persistencia.Cadastro.ProdutoDAL.
                    ConsistirAlternativoLargura(CmLarguraSecundario.Text);

                if (ok != "")
                {
                    CmErro.SetError(CmLarguraSecundario, "Largura secundária inválida");
                    gravar = false;
                }

                CmErro.SetError(CmProfundidadeSecundario, "");
                ok = Persistencia.Cadastro.ProdutoDAL.
                    ConsistirAlternativoProfundidade(CmProfundidadeSecundario.Text);

                if (ok != "")
                {
                    CmErro.SetError(CmProfundidadeSecundario, "Profundidade secundária inválida");
                    gravar = false;
                }

                CmErro.SetError(CmTipoSecundario, "");
                // A null type selection becomes an empty string, which goes through both PRC tests
                // below and then through ConsistirAlternativoTipo.
                string tipo = (CmTipoSecundario.SelectedValue == null) ? "" : CmTipoSecundario.SelectedValue.ToString();

                // The principal type must use the product's own code. For example, with CmCodigo
                // "100", a secondary "100" typed PRC passes this test, while "200" typed PRC is
                // refused.
                if (tipo == "PRC")
                {
                    if (CmCodigoSecundario.Text.Trim() != CmCodigo.Text.Trim())
                    {
                        CmErro.SetError(CmTipoSecundario, "Código para tipo principal deve ser o mesmo do produto.");
                        gravar = false;
                    }
                }

                // The reverse rule: a code equal to the product code must be PRC. For example,
                // "100" typed with any other type is refused.
                if (tipo != "PRC")
                {
                    if (CmCodigoSecundario.Text.Trim() == CmCodigo.Text.Trim())
                    {
                        CmErro.SetError(CmTipoSecundario, "Código diferente não pode ser o tipo principal.");
                        gravar = false;
                    }
                }

                // The message set by the two "PRC" checks just above stays on screen unless the
                // type check also fails.
                ok = Persistencia.Cadastro.ProdutoDAL.ConsistirAlternativoTipo(tipo);
                if (ok != "")
                {
                    CmErro.SetError(CmTipoSecundario, "Tipo de código secundário inválido");
                    gravar = false;
                }

                if (gravar)
                {
                    secundario.CodigoSecundario = CmCodigoSecundario.Text.Trim();
                    secundario.CodigoPrincipal = CmCodigo.Text.Trim();
                    secundario.Nome = CmNomeSecundario.Text.Trim();
                    secundario.Tipo = (CmTipoSecundario.SelectedValue == null) ? "" : CmTipoSecundario.SelectedValue.ToString();
                    secundario.Unidade = (CmUnidadeSecundario.SelectedValue == null) ? "" : CmUnidadeSecundario.SelectedValue.ToString();
                    // The proportion text is not checked in this method. Convert.ToDecimal uses
                    // the current culture, and text it cannot parse throws and lands in the catch
                    // block below.
                    secundario.Proporcao = Convert.ToDecimal(CmProporcaoSecundario.Text);
                    // GTIN is always set to "SEM GTIN". The three channel flags default to "N" and
                    // become "S" only for checked boxes.
                    secundario.GTIN = "SEM GTIN";
                    secundario.VaiParaCupom = "N";
                    secundario.VaiParaECommerce = "N";
                    secundario.VaiParaMobile = "N";
                    if (CmVaiParaPDV.Checked)
                    {
                        secundario.VaiParaCupom = "S";
                    }
                    if (CmVaiParaMobile.Checked)
                    {
                        secundario.VaiParaMobile = "S";
                    }
                    if (CmVaiParaEComm.Checked)
                    {
                        secundario.VaiParaECommerce = "S";
                    }

                    secundario.Altura = Convert.ToDecimal(CmAlturaSecundario.Text);
                    secundario.Largura = Convert.ToDecimal(CmLarguraSecundario.Text);
                    secundario.Profundidade = Convert.ToDecimal(CmProfundidadeSecundario.Text);

                    // For an existing code, every list slot with that code is replaced by
                    // secundario. A slot that was PRC keeps the PRC type whatever the combo shows,
                    // so the principal entry cannot lose its type here.
                    if (existe)
                    {
                        for (int a = 0; a < secundarios.Count; a++)
                        {
                            if (secundario.CodigoSecundario == secundarios[a].CodigoSecundario)
                            {
                                if (secundarios[a].Tipo == "PRC")
                                {
                                    secundario.Tipo = "PRC";
                                }
                                secundarios[a] = secundario;
                            }
                        }
                    }

                    // A new code is added only when its type is not PRC, so no new principal entry
                    // can be created through this button.
                    if (!existe)
                    {
                        if (secundario.Tipo != "PRC")
                        {
                            secundarios.Add(secundario);
                        }
                    }
                }
                // The list display is refreshed even when a check failed and nothing was written.
                MostraCodigos();

            }
            catch (Exception ex)
            {
                // The message combines the form's Name with the exception text. List changes made
                // before the exception stay in place.
                System.Windows.Forms.MessageBox.Show(
                    Name + " - Falha na gravação de código secundário\n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);


                CmSair.Focus();
            }
            // This runs after both the try block and the catch, on every path through the method.
            CmCodigoSecundario.Focus();
        }

        /// <summary>
        /// Removes secondary codes equal to the trimmed code in the box. Entries typed PRC are
        /// passed over, so the principal code is never removed by this button.
        /// </summary>
        private void CmExcluirSecundario_Click(object sender, EventArgs e)
        {

            try
            {
                CmErro.SetError(CmCodigoSecundario, "");

                ProdutoSecundario secundario = new ProdutoSecundario();
                secundario.CodigoSecundario = CmCodigoSecundario.Text.Trim();

                for (int a = 0; a < secundarios.Count; a++)
                {
                    if (secundarios[a].Tipo == "PRC")
                    {
                        continue;
                    }

                    if (secundario.CodigoSecundario == secundarios[a].CodigoSecundario)
                    {
                        secundarios.RemoveAt(a);
                    }
                }
                // Redraws the code list after the removal so the display matches secundarios.
                MostraCodigos();

            }
            catch
            {
                // This catch takes no exception object, so the message shows only the form name
                // and a fixed text.
                System.Windows.Forms.MessageBox.Show(
                    Name + " - Falha na exclusão de código secundário.",
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);

                CmSair.Focus();
            }
            CmCodigoSecundario.Focus();
        }
        #endregion
    }
}
