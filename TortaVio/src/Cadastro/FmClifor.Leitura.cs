/*
 * Loads, fills and checks the client/supplier form when its fields lose focus. Leaving the code
 * field reads the record through the data layer and picks inclusion or edit mode. In edit mode the
 * controls are filled from the model and from secondary data read into the same instance. Each
 * field's Leave handler calls a data-layer consistency method, which returns empty text when the
 * value passes and a message when it fails, and shows that message on the error provider. Leaving
 * a valid CNPJ during inclusion can open the registry lookup dialog, which copies its result into
 * the controls and stores the postal code record. Search dialogs hand their selection back through
 * the static Comum.PesquisaColuna1, and the inclusao and clifor fields set here are read by the
 * other handlers.
 */
using System;
using System.Linq;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using TortaVio._Util;
using TortaVio.Comercial;
using TortaVio.Pesquisa;

namespace TortaVio.Cadastro;

public partial class FmClifor : Form
{

    #region gravar CEP caso necessário
    /// <summary>
    /// Stores a postal code record only when it is not stored yet and its required fields are
    /// filled. If any of those fields is missing, the CEP form opens with the record so the user
    /// can complete it there. Failures, whether returned as text by Incluir or thrown, are shown to
    /// the user and not rethrown, so the caller carries on either way.
    /// </summary>
    private void GravaCep(Modelo.Cadastro.CEP cep)
    {
        if (cep == null) return;

        try
        {
            // An Id that already exists returns early, so calling this again with the same code
            // inserts nothing.
            if (Persistencia.Cadastro.CEPDAL.Existe(cep.Id)) return;

            // Cidade is not among the required fields, so a record that lacks only the city name
            // is still inserted.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Logradouro)
                || Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Bairro)
                || Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Estado)
                || Modelo._Util.Util.StringVaziaNulaEmBranco(cep.CodMunicipio))
            {
                UtilTortaVio.ExibeErro("Os dados do CEP estão incompletos ou inválidos. Por favor, preencha-os na proxima tela.", "Erro!");
                using FmCEP f = new(cep);
                f.ShowDialog();
                // Nothing is inserted from this method once FmCEP has been shown, whatever the
                // user does in that form.
                return;
            }

            // Incluir reports a failure as non-empty text instead of throwing.
            var erro = Persistencia.Cadastro.CEPDAL.Incluir(cep);
            if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
                UtilTortaVio.ExibeErro($"Erro ao gravar o cep {cep.Id}.{Environment.NewLine}{erro}", "Erro!");

        }
        catch (Exception ex)
        {
            UtilTortaVio.ExibeErro($"ERro ao gravar o cep {cep.Id}.{Environment.NewLine}{ex.Message}", "Erro!");
        }
    }
    #endregion gravar CEP caso necessário

    #region abre a tela de consulta do clifor na SEFAZ
    /// <summary>
    /// Opens the registry lookup dialog and copies its result into the form's controls, then stores
    /// the matching postal code record. Although it is declared async, it contains no await. It
    /// therefore runs to the end before control returns to CmCNPJ_Leave, and every exception is
    /// caught inside.
    /// </summary>
    private async void AbreTelaConsultaCNPJ(string? cnpj = null, string? uf = null)
    {
        try
        {
            Modelo.Cadastro.CEP cep;
            using (FmConsultaCliFor f = new(cnpj, uf))
            {
                // The dialog's confirm button is relabelled because here it copies the looked-up
                // data into this form.
                f.CmEditar.Text = "Copiar";
                f.ShowDialog();
                // Cancelling leaves every control as it was.
                if (f.DialogResult == DialogResult.Cancel) { return; }
                // The extra confirmation is asked only when a CNPJ was passed in. With no CNPJ the
                // data is copied without asking.
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(cnpj)
                    && DialogResult.No == UtilTortaVio.Confirmacao("Confirma as alterações com os dados atualizados do Sintegra?", "Confirme", MessageBoxButtons.YesNo))
                    return;

                // The CEP object is filled at the same time as the controls by the chained
                // assignments below, so the stored record matches what the form shows.
                cep = new();

                TbNome.Text = f.retCadastro.Nome;
                // A blank trade name falls back to the legal name. For example, a trade name of "
                // " trims to "", so the reduced name becomes Nome.
                if (f.retCadastro.NomeFantasia.Trim().Equals(""))
                    CmNomeReduzido.Text = f.retCadastro.Nome;
                else
                    CmNomeReduzido.Text = f.retCadastro.NomeFantasia;
                CmCNPJ.Text = f.retCadastro.CnpjCpf;
                cmInscEst.Text = f.retCadastro.Ie;

                // This replaces any earlier text in the notes box, and the next line appends the
                // CNAE to it.
                cmTexto.Text = "Regime de Apuração:" + f.retCadastro.RegimeApuracao;
                cmTexto.Text += " CNAE" + f.retCadastro.Cnae;

                cmDataNascimento.Value = f.retCadastro.DataIniAtiv;

                CmEndereco.Text = cep.Logradouro = f.retCadastro.Logradouro;
                TbEnderecoNumero.Text = f.retCadastro.Numero.ToString();
                cmEnderecoComplemento.Text = f.retCadastro.Complemento;
                TbBairro.Text = cep.Bairro = f.retCadastro.Bairro;
                LbMunicipio.Text = cep.Cidade = f.retCadastro.Municipio;
                TbCodMunicipio.Text = cep.CodMunicipio = f.retCadastro.CodMunicipio;
                CmEstado.SelectedValue = cep.Estado = f.retCadastro.Uf;
                // The country is always set to BRASIL, whatever the lookup returned.
                CmPais.SelectedValue = cep.Pais = "BRASIL";
                TbCEP.Text = cep.Id = f.retCadastro.Cep.Trim();
            }
            // The call comes after the using block, so the lookup dialog is already disposed when
            // GravaCep may open FmCEP. Every path that reaches this line has assigned cep.
            GravaCep(cep);
        }
        catch (Exception ex)
        {
            var mensagemExibir = ex.Message;
            // The operating system's connection-refused message for the local service address is
            // swapped for a hint to check the internet connection and that the service is running.
            if (mensagemExibir.Contains("Nenhuma conexão pôde ser feita porque a máquina de destino as recusou ativamente. (localhost:9000)"))
                mensagemExibir = "Erro de comunicação com o serviço BradatroAPI. Verifique sua conexão com internet. Verifique a execução do serviço.";
            UtilTortaVio.ExibeErro($"{Name} - Falha ao abrir tela de consulta de clientes SEFAZ. {Environment.NewLine}{mensagemExibir}", "Erro!");
            BtSair.Focus();
        }
    }
    #endregion abre a tela de consulta do clifor na SEFAZ.

    #region Id Leave - carrega o cliente selecionado

    /// <summary>
    /// Decides between inclusion and edit mode for the typed code. A code that is not found may
    /// lead to a search whose selection replaces the code. Otherwise the form switches to inclusion
    /// with default codes, or to edit with the record loaded.
    /// </summary>
    private void TbId_Leave(object sender, EventArgs e)

    {
        CmErro.SetError(TbId, "");


        // With automatic coding the field only switches to inclusion buttons and no lookup is
        // made.
        if (cadastroAuto)
        { DefineBotoesIncluir(); }

        else if (TbId.Text == "")
        { BtSair.Focus(); }

        else
        {
            bool existe = false;
            Modelo.Cadastro.CliFor clifor = new();
            clifor.Codigo = TbId.Text.Trim(); ;
            // Ler fills clifor in place and returns "" on success. Any other text, whether not
            // found or a failure, is treated as a new record.
            string ret = Persistencia.Cadastro.CliforDAL.Ler(clifor);

            // inclusao is set to true first and turned off only on success. CmCNPJ_Leave reads it
            // later to decide whether to auto-fill.
            inclusao = true;
            if (ret == "")
            {
                existe = true;
                inclusao = false;
            }

            if (!existe)
            {
                if (TbId.Text.Trim() != "")
                {
                    // No search is offered when the typed code equals proximo.
                    if (TbId.Text.Trim() != proximo)
                    {
                        string xxx = @"Não existe clifor com este código." + Environment.NewLine + Environment.NewLine;
                        xxx = xxx + "Pesquisar por " + TbId.Text.Trim() + " no cadastro de clientes e fornecedores?";
                        // Button2 makes "No" the default, so pressing Enter skips the search.
                        DialogResult dr = MessageBox.Show(xxx, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes)
                        {
                            // The search opens filtered by the typed text, and its selection comes
                            // back in Comum.PesquisaColuna1.
                            FmCliforPesq fm = new(TbId.Text.Trim(), true, true);
                            fm.ShowDialog();
                            if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                            {
                                // Returning after refocusing the field means this handler runs
                                // again for the chosen code when the user leaves it.
                                TbId.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                                TbId.Focus();
                                return;
                            }
                        }
                    }
                }
            }

            // The form keeps this instance even when nothing was loaded, so later steps work on a
            // record that already holds the typed code; PreencheTela shows its images from it.
            this.clifor = clifor;
            if (!existe)  //Cadastro não existe
            {
                DefineBotoesIncluir();
                // A new record's accounting and centralizing codes both default to the typed code.
                clifor.CodContabil = TbId.Text;
                clifor.CodCentralizadora = TbId.Text;
                CmCentralizadora.Text = clifor.CodCentralizadora;
            }

            if (existe) //Cadastro existe
            {
                DefineBotoesEditar();
                PreencheTela(clifor);
            }
        }
    }
    #endregion

    #region PreencheTela
    /// <summary>
    /// Copies the model's properties into the controls. It then loads addresses, notes, contacts,
    /// images and edit data through data-layer calls that fill the same instance, and each load is
    /// followed by its display method. Financial totals are reset to zero here and are not
    /// computed.
    /// </summary>
    private void PreencheTela(Modelo.Cadastro.CliFor clifor)
    {
        TbNome.Text = clifor.Nome;
        CmNomeReduzido.Text = clifor.NomeReduzido;
        CmCNPJ.Text = clifor.CNPJ;
        cmInscEst.Text = clifor.InscricaoEstadual;
        CmInscricaoMunicipal.Text = clifor.InscMunicipal.Trim();
        CmEndereco.Text = clifor.Secundario.Logradouro;
        TbEnderecoNumero.Text = clifor.Secundario.Numero.ToString();
        cmEnderecoComplemento.Text = clifor.Secundario.Complemento;
        TbBairro.Text = clifor.Secundario.Bairro;
        TbCodMunicipio.Text = clifor.Secundario.CodigoMunicipio;
        LbMunicipio.Text = clifor.Secundario.Cidade;
        TbCEP.Text = clifor.Secundario.CEP.Trim();
        CmCentralizadora.Text = clifor.CodCentralizadora;
        TbCentralizadoraNome.Text = clifor.CentralizadoraNome;

        // N2 gives two decimals in the current culture, e.g. 1234.5 shows as "1.234,50" under a
        // Brazilian culture. TbRendaFinanceira below shows the same value unformatted.
        cmRenda.Text = clifor.Renda.ToString("N2");
        cmCompras.Text = clifor.Compras.ToString();
        TbMorAtrasoFinanceiro.Text = clifor.MorAtraso.ToString("N0");

        cmContato.Text = clifor.Secundario.Contato;

        TbTelefonePrincipal.Text = clifor.Secundario.TelefonePrincipal;
        TbTelefoneWhatsApp.Text = clifor.Secundario.TelefoneWhatsApp;
        TbTelefoneOutros.Text = clifor.Secundario.TelefoneOutros;
        CmEMail.Text = clifor.Secundario.EMail;

        CmDataInclusao.Value = clifor.DataInclusao;
        cmDataNascimento.Value = clifor.DataNascimento;
        cmTexto.Text = clifor.Texto;
        cmFiliacao.Text = clifor.Filiacao;
        cmFicha.Text = clifor.Ficha;
        cmReferencia.Text = clifor.Secundario.PontoReferencia;
        cmDistrito.Text = clifor.Secundario.Distrito;
        cmHorarioEntrega.Text = clifor.Secundario.HorarioEntrega;
        TbCodMunicipio.Text = clifor.Secundario.CodigoMunicipio;
        // The picker is checked before its value is assigned. It is then unchecked when the value
        // equals the fixed date the code compares against, so that date shows as empty.
        cmUltimaCompra.Checked = true;
        cmUltimaCompra.Value = clifor.UltimaCompra;
        if (DateTime.Compare(new DateTime(1900, 01, 01), clifor.UltimaCompra) == 0)
        {
            cmUltimaCompra.Checked = false;
        }
        cmHabilitacaoData.Checked = true;
        cmHabilitacaoData.Value = clifor.HabilitacaoData;
        if (DateTime.Compare(new DateTime(1900, 01, 01), clifor.HabilitacaoData) == 0)
        {
            cmHabilitacaoData.Checked = false;
        }

        cmEMailNFe.Text = clifor.EMailNFe;
        cmEMailFinanceiro.Text = clifor.EMailFinanceiro;
        cmQualidade.Text = clifor.Qualidade.ToString();

        CmEstado.SelectedValue = clifor.Secundario.Estado;
        CmPais.SelectedValue = clifor.Secundario.Pais;
        CmTerritorio.SelectedValue = clifor.CodTerritorio.Trim();
        CmGrupoImposto.SelectedValue = clifor.CodGrupoImposto;
        CmGrupoPrecos.SelectedValue = clifor.CodGrupoPreco;
        CmCategoriaCredito.SelectedValue = clifor.CodCatCredito.Trim();
        CmVendedor.SelectedValue = clifor.Vendedor.Codigo;
        CmVendedorLista.Text = clifor.VendedorLista.Trim();
        CmCarteira.SelectedValue = clifor.CodCarteira;
        CmStatus.SelectedValue = clifor.Status;
        CmPerfil.SelectedValue = clifor.CodPerfil;
        CmTipoContribuinte.SelectedValue = clifor.TipoContribuinte;
        CmEssencia.SelectedValue = clifor.Essencia;

        TbRendaFinanceira.Text = clifor.Renda.ToString();
        TbNumCompras.Text = clifor.Compras.ToString();
        CmAtrasoMedio.Text = (0).ToString();
        TbAtrasoMedioFinanceiro.Text = (0).ToString();

        // Checking for purchases avoids a division by zero, and with none both averages stay "0".
        // For example, 25 days of delay over 4 purchases shows as "6" with N0.
        if (clifor.Compras > 0)
        {
            CmAtrasoMedio.Text = (clifor.DiasAtraso / clifor.Compras).ToString("N0");
            TbAtrasoMedioFinanceiro.Text = (clifor.DiasAtraso / clifor.Compras).ToString("N0");
        }

        TbMorAtrasoFinanceiro.Text = clifor.MorAtraso.ToString();
        TbReceberAberto.Text = (0).ToString();
        TbReceberAtraso.Text = (0).ToString();
        TbPagarAberto.Text = (0).ToString();
        TbPagarAtraso.Text = (0).ToString();
        TbLimiteDisponivel.Text = (0).ToString();


        CmDescIncondicional.Text = clifor.DescIncondicional.ToString();
        CmPercRedBaseISS.Text = clifor.PercRedBaseISS.ToString();
        CmPercRedBasePIS.Text = clifor.PercRedBasePIS.ToString();
        CmPercRedBaseCOFINS.Text = clifor.PercRedBaseCOFINS.ToString();
        CmPercRedBaseCSLL.Text = clifor.PercRedBaseCSLL.ToString();
        CmPercRedBasePCC.Text = clifor.PercRedBasePCC.ToString();
        CmDeducaoPISCOFINS.Checked = false;
        if (clifor.FlagDeducaoPISCOFINS == "S") { CmDeducaoPISCOFINS.Checked = true; }
        CmDeducaoISS.Checked = false;
        if (clifor.FlagDeducaoISS == "S") { CmDeducaoISS.Checked = true; }

        // The financial grid is cleared so the previous record's rows are not shown for this one.
        GrFinanceiro.DataSource = null;

        // Each DAL call fills clifor before the display method that reads it, so this order must
        // be kept.
        Persistencia.Cadastro.CliforDAL.LerSecundario(clifor);
        MostragemEnderecos(clifor);
        Persistencia.Cadastro.CliforDAL.LerAnotacoes(clifor);
        MostragemAnotacoes(clifor);
        Persistencia.Cadastro.CliforDAL.LerContatos(clifor);
        MostragemContatos(clifor);
        clifor.Imagens = Persistencia.Cadastro.CliforImagemDAL.GetImagens(clifor.Codigo);
        MostraImagens();
        // GetEdicao fills DataEdicao and CodUsuarioEdicao, which the next line uses.
        Persistencia.Cadastro.CliforDAL.GetEdicao(clifor);

        CmUltimaEdicao.Text = "Última edição em " + clifor.DataEdicao.ToString() + " pelo usuário " + clifor.CodUsuarioEdicao;
    }
    #endregion PreencheTela

    #region procura clifor cid Id

    private void TbId_KeyDown(object sender, KeyEventArgs e)

    {
        // The shared search result is cleared on every key press, so an earlier selection is not
        // applied again.
        Modelo.Cadastro.Comum.PesquisaColuna1 = "";
        string comando = e.KeyCode.ToString().Trim();

        // The key's enum name is compared as text, so only F1 opens the unfiltered search.
        if (comando == "F1")
        {
            FmCliforPesq f = new FmCliforPesq();
            f.ShowDialog();
            if (Modelo.Cadastro.Comum.PesquisaColuna1 != "") TbId.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
        }
    }
    #endregion procura Clifor

    #region validação dos dados
    /// <summary>
    /// Each Leave handler below clears its own error first, then sets a message when its Consistir
    /// call returns non-empty text. This one also clears the two next-code labels.
    /// </summary>
    private void TbNome_Leave(object sender, EventArgs e)
    {
        LbProximoMaior.Text = "";
        LbProximoUltimo.Text = "";
        CmErro.SetError(TbNome, "");

        if (Persistencia.Cadastro.CliforDAL.ConsistirNome(TbNome.Text) != "")
        {
            CmErro.SetError(TbNome, "Nome Inválido. " + TbNome.Text);
        }
    }

    private void TbNomeReduzido_Leave(object sender, EventArgs e)
    {
        CmErro.SetError(CmNomeReduzido, "");
        string cr = Persistencia.Cadastro.CliforDAL.ConsistirNomeReduzido(CmNomeReduzido.Text);
        if (!cr.Equals(""))
        {
            CmErro.SetError(CmNomeReduzido, "Nome reduzido Inválido. " + CmNomeReduzido.Text);
        }
    }

    /// <summary>
    /// Validates the CNPJ/CPF, then checks it for duplicates. During inclusion it then fills in the
    /// state registration and contributor type, or starts the registry lookup.
    /// </summary>
    private void CmCNPJ_Leave(object sender, EventArgs e)
    {
        CmErro.SetError(CmCNPJ, "");
        string cr = string.Empty;
        cr = Persistencia.Cadastro.CliforDAL.ConsistirCNPJ(CmCNPJ.Text.Trim(), false);
        if (cr != "")
        {
            // When the field is blank and fails validation, the user can confirm a foreign party,
            // which leaves the field without an error.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(CmCNPJ.Text.Trim()) && DialogResult.Yes == UtilTortaVio.Confirmacao("O CNPJ/CPF é de um CliFor do exterior?", "Confirme", MessageBoxButtons.YesNo))
                return;

            CmErro.SetError(CmCNPJ, "CNPJ / CPF Inválido. " + CmCNPJ.Text + " " + cr);
        }

        else
        {
            // The duplicate check receives the current code together with the CNPJ.
            cr = Persistencia.Cadastro.CliforDAL.ConsistirCNPJDuplo(CmCNPJ.Text.Trim(), TbId.Text);
            // A blank CNPJ is never flagged as a duplicate.
            if (cr != "" && !Modelo._Util.Util.StringVaziaNulaEmBranco(CmCNPJ.Text.Trim()))
            {
                CmErro.SetError(CmCNPJ, "CNPJ / CPF Inválido - Duplicidade. " + CmCNPJ.Text);
            }

            else
            {
                if (inclusao)
                {
                    // Length is counted on the trimmed text as typed. 11 characters is treated as
                    // a CPF, so the state registration becomes ISENTO and the contributor type
                    // becomes "9".
                    if (CmCNPJ.Text.Trim().Length == 11)
                    {
                        cmInscEst.Text = "ISENTO";
                        CmTipoContribuinte.SelectedValue = "9";
                    }
                    else
                    {
                        // The lookup finishes before the next line runs, so the contributor type
                        // "1" set afterwards overrides whatever the lookup left.
                        AbreTelaConsultaCNPJ(CmCNPJ.Text, CmEstado.SelectedValue?.ToString());
                        CmTipoContribuinte.SelectedValue = "1";
                    }
                }
            }
        }
    }

    private void cmInscEst_Leave(object sender, EventArgs e)
    {
        CmErro.SetError(cmInscEst, "");
        // Both the state and the contributor type are passed along with the number. An empty
        // selection passes null through the ?. operator.
        string cr = Persistencia.Cadastro.CliforDAL.ConsistirInscricao(cmInscEst.Text, CmEstado.SelectedValue?.ToString(), CmTipoContribuinte.SelectedValue?.ToString());
        if (cr != "")
        {
            CmErro.SetError(cmInscEst, "Inscrição estadual inválida. " + cmInscEst.Text);
        }
    }

    private void CmInscricaoMunicipal_Leave(object sender, EventArgs e)
    {
        CmErro.SetError(CmInscricaoMunicipal, "");
        string cr = Persistencia.Cadastro.CliforDAL.ConsistirInscMunicipal(CmInscricaoMunicipal.Text);
        if (cr != "")
        {
            CmErro.SetError(CmInscricaoMunicipal, "Inscrição municipal inválida. " + CmInscricaoMunicipal.Text);
        }
    }

    private void TbEndereco_Leave(object sender, EventArgs e)
    {

        CmErro.SetError(CmEndereco, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirEndereco(CmEndereco.Text) != "")
        {
            CmErro.SetError(CmEndereco, "Endereço Inválido. " + CmEndereco.Text);
        }
        }

        private void cmEnderecoNumero_Leave(object sender, EventArgs e)
        {

        CmErro.SetError(TbEnderecoNumero, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirEnderecoNumero(TbEnderecoNumero.Text) != "")
        {
            CmErro.SetError(TbEnderecoNumero, "Endereço Número Inválido. " + TbEnderecoNumero.Text);
        }
    }

    private void cmEnderecoComplemento_Leave(object sender, EventArgs e)
    {
        CmErro.SetError(cmEnderecoComplemento, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirEnderecoComplemento(cmEnderecoComplemento.Text) != "")
        {
            CmErro.SetError(cmEnderecoComplemento, "Endereço Complemento Inválido. " + cmEnderecoComplemento.Text);
        }
    }

    private void cmBairro_Leave(object sender, EventArgs e)
    {
        CmErro.SetError(TbBairro, "");
        if (Persistencia.Cadastro.CliforDAL.ConsistirBairro(TbBairro.Text) != "")
        {
            CmErro.SetError(TbBairro, "Bairro Inválido. " + TbBairro.Text);
        }
    }
    #endregion validação dos dados

    #region métodos que facilitam a consulta dos endereços

    /// <summary>
    /// Returns null for a blank code, for any non-empty message from Ler, or for an exception,
    /// which is also shown. Otherwise it returns the record that Ler filled.
    /// </summary>
    private Modelo.Cadastro.CEP? LerCEPBancoDados(string cepCodigo)
    {
        if (Modelo._Util.Util.StringVaziaNulaEmBranco(cepCodigo)) return null;

        try
        {
            Modelo.Cadastro.CEP cep = new Modelo.Cadastro.CEP();
            cep.Id = cepCodigo;
            var ret = Persistencia.Cadastro.CEPDAL.Ler(cep);
            if (!Modelo._Util.Util.StringVaziaNulaEmBranco(ret)) return null;

            return cep;
        }
        catch (Exception ex)
        {
            TortaVio._Util.UtilTortaVio.ExibeErro($"{Name} - Erro ao consultar CEP {TbCEP.Text} no banco de dados.{Environment.NewLine}{ex.Message}", "Erro!");
            return null;
        }
    }

    /// <summary>
    /// Maps only the first address the API returns. The pattern "is not { Resultado: Ok }" also
    /// catches a null response, and a null or empty list gives null as well.
    /// </summary>
    private async Task<Modelo.Cadastro.CEP?> LerCEPAPIAsync(string cepCodigo)
    {
        if (Modelo._Util.Util.StringVaziaNulaEmBranco(cepCodigo)) 
            return null;

        try
        {
            DfeClient.CEP.CEPClient apiCep = new("");
            var retornoCep = await apiCep.ConsultaCEPAsync(cepCodigo);
            if (retornoCep is not { Resultado: DfeClient.BoletoClient.Result.Ok } || retornoCep.ListaEnderecos == null || retornoCep.ListaEnderecos.Count == 0) return null;

            Modelo.Cadastro.CEP cep = new();
            cep.Id = retornoCep!.ListaEnderecos[0].Cep;
            cep.Logradouro = retornoCep!.ListaEnderecos[0].Logradouro;
            cep.Bairro = retornoCep!.ListaEnderecos[0].Bairro;
            cep.Cidade = retornoCep!.ListaEnderecos[0].Municipio;
            // NomeMunicipio is copied from Cidade because PreencheCamposEndereco reads
            // NomeMunicipio for the municipality label.
            cep.NomeMunicipio = cep.Cidade;
            cep.Estado = retornoCep!.ListaEnderecos[0].Uf;
            cep.CodMunicipio = retornoCep!.ListaEnderecos[0].Ibge;

            return cep;
        }
        catch (Exception ex)
        {
            TortaVio._Util.UtilTortaVio.ExibeErro($"{Name} - Erro ao consultar CEP {TbCEP.Text} na API.{Environment.NewLine}{ex.Message}", "Erro!");
            return null;
        }
    }

    /// <summary>
    /// A null CEP clears the five address fields. Otherwise each field gets its trimmed value, or
    /// "" when it is null. The street number and complement are left alone in both cases.
    /// </summary>
    private void PreencheCamposEndereco(Modelo.Cadastro.CEP? cep)
    {
        if (cep == null)
        {
            CmEndereco.Text = string.Empty;
            CmEstado.SelectedValue = string.Empty;
            TbBairro.Text = string.Empty;
            LbMunicipio.Text = string.Empty;
            TbCodMunicipio.Text = string.Empty;
        }
        else
        {
            CmEndereco.Text = cep?.Logradouro?.Trim() ?? "";
            CmEstado.SelectedValue = cep?.Estado?.Trim() ?? "";
            TbBairro.Text = cep?.Bairro?.Trim() ?? "";
            LbMunicipio.Text = cep?.NomeMunicipio?.Trim() ?? "";
            TbCodMunicipio.Text = cep?.CodMunicipio?.Trim() ?? "";
        }

    }

    /// <summary>
    /// Toggles the same seven controls as HabilitaCamposEndereco, including the number and
    /// complement that PreencheCamposEndereco never fills.
    /// </summary>
    private void DesabilitaCamposEndereco()
    {
        CmEndereco.Enabled = false;
        CmEstado.Enabled = false;
        TbBairro.Enabled = false;
        LbMunicipio.Enabled = false;
        TbCodMunicipio.Enabled = false;
        cmEnderecoComplemento.Enabled = false;
        TbEnderecoNumero.Enabled = false;
    }
    private void HabilitaCamposEndereco()
    {
        CmEndereco.Enabled = true;
        CmEstado.Enabled = true;
        TbBairro.Enabled = true;
        LbMunicipio.Enabled = true;
        TbCodMunicipio.Enabled = true;
        cmEnderecoComplemento.Enabled = true;
        TbEnderecoNumero.Enabled = true;
    }

    #endregion métodos que facilitam a consulta dos endereços
}
