/*
 * Checks the fields of this form's main tab one by one as the user leaves each control, and fills
 * the address from a CEP (postal code). Most Leave handlers clear the control's mark on the CmErro
 * error provider and pass the value to a CliforDAL check. When the check returns a non-empty
 * string they set an error message, which warns the user but does not keep focus in the field.
 * Pressing F1 in several controls opens a search dialog. Each F1 handler clears the shared static
 * Comum.PesquisaColuna1 before opening its dialog, and the dialog returns the chosen key through
 * it. The CEP lookup tries the database, then an online API, then a manual-entry dialog. It copies
 * the result into the address fields only when they are blank or the user agrees to replace them.
 */
using System;
using System.Windows.Forms;
using Modelo;
using Persistencia;
using Persistencia.Cadastro;
using TortaVio._Util;
using Servico;
using Modelo.Cadastro;
using TortaVio.Pesquisa;
using MouseButtons = System.Windows.Forms.MouseButtons;

namespace TortaVio.Cadastro
{
    public partial class FmClifor : Form
    {

        

        private async void TbCEP_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The old mark is cleared first so that a CEP fixed since the last check shows no
            // stale error. A blank CEP stops here, with the address fields left as they are.
            CmErro.SetError(TbCEP, "");
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(TbCEP.Text))
            {
                CmErro.SetError(TbCEP, "CEP em branco. Informe um valor.");
                return;   
            }
            string resp = CliforDAL.ConsistirCEP(TbCEP.Text);
            try
            {
                // The address controls are disabled while the lookup runs so they cannot be edited
                // halfway through. The finally block turns them back on on every path, including
                // after an exception.
                DesabilitaCamposEndereco();

                // The local database is asked first. A CEP found online is saved with GravaCep, so
                // looking up the same CEP again is answered from the database without calling the
                // API.
                CEP cep = LerCEPBancoDados(TbCEP.Text);
                if (cep == null)
                {
                    // This is the only await in the handler. Because the method is async void, if
                    // the lookup does not finish synchronously, control returns to WinForms here
                    // and the rest of the method runs later as a continuation.
                    cep = await LerCEPAPIAsync(TbCEP.Text);
                    if (cep == null)
                    {
                        // When neither source knows the CEP, an empty record for it is opened in
                        // the CEP dialog so the user can enter it by hand. The dialog edits the
                        // record in place, and the address is filled from it below.
                        cep = new CEP();
                        cep.Id = TbCEP.Text;

                        using (FmCEP telaCep = new FmCEP(cep))
                        {
                            telaCep.ShowDialog();
                        }
                    }
                    else
                    {
                        // The saved record is the complete API result. Records typed by hand in
                        // the dialog above are not saved here.
                        GravaCep(cep);
                    }
                }
                else if (Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Logradouro)
                    || Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Bairro)
                    || Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Estado)
                    || Modelo._Util.Util.StringVaziaNulaEmBranco(cep.CodMunicipio))
                {
                    // A database record counts as incomplete when any one of Logradouro, Bairro,
                    // Estado or CodMunicipio is blank. For example, a record with only Bairro
                    // missing still opens the edit dialog, after this message.
                    _Util.UtilTortaVio.ExibeErro("Os dados do CEP estão incompletos ou inválidos. Por favor, preencha-os na proxima tela.", "Erro!");
                    using (FmCEP telaCep = new FmCEP(cep))
                    {
                        telaCep.ShowDialog();
                    }
                }

                // This is true only when all three address fields (street, neighbourhood and
                // municipality code) are blank. A single filled field makes it false, and the user
                // is then asked before anything is overwritten.
                bool camposEmBranco = Modelo._Util.Util.StringVaziaNulaEmBranco(CmEndereco.Text.Trim())
                    && Modelo._Util.Util.StringVaziaNulaEmBranco(TbBairro.Text.Trim())
                    && Modelo._Util.Util.StringVaziaNulaEmBranco(TbCodMunicipio.Text.Trim());

                if (cep == null)
                {
                    if (!camposEmBranco
                        && _Util.UtilTortaVio.Confirmacao($"Nenhum endereço localizado com o CEP {TbCEP.Text}.{Environment.NewLine}Limpar campos?", "Confirme", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        PreencheCamposEndereco(null);
                    }
                }
                else
                {
                    // A difference is counted only when both the screen value and the CEP value
                    // are non-blank. The values are compared trimmed and upper-cased, so " rua a"
                    // and "RUA A" count as equal and cause no prompt. A blank screen field never
                    // counts as different.
                    bool logradouroDiferente = !Modelo._Util.Util.StringVaziaNulaEmBranco(CmEndereco.Text.Trim())
                        && !Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Logradouro)
                        && cep.Logradouro.Trim().ToUpper() != CmEndereco.Text.Trim().ToUpper();
                    bool bairroDiferente = !Modelo._Util.Util.StringVaziaNulaEmBranco(TbBairro.Text.Trim())
                        && !Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Bairro)
                        && cep.Bairro.Trim().ToUpper() != TbBairro.Text.Trim().ToUpper();
                    bool CodigoMunicipioDiferente = !Modelo._Util.Util.StringVaziaNulaEmBranco(TbCodMunicipio.Text.Trim())
                        && !Modelo._Util.Util.StringVaziaNulaEmBranco(cep.CodMunicipio)
                        && cep.CodMunicipio.Trim().ToUpper() != TbCodMunicipio.Text.Trim().ToUpper();

                    // The address is filled without asking when all fields are blank. When some
                    // field is filled, it is filled only if street, neighbourhood or municipality
                    // code differs and the user answers Yes. If nothing differs, the fields stay
                    // unchanged. The state is not part of this comparison.
                    if (camposEmBranco
                        || ((logradouroDiferente || bairroDiferente || CodigoMunicipioDiferente)
                            && _Util.UtilTortaVio.Confirmacao("Logradouro foi alterado. Deseja utilizar o CEP pesquisado na base de dados?", "Confirme", MessageBoxButtons.YesNo) == DialogResult.Yes))
                    {
                        PreencheCamposEndereco(cep);
                    }
                }
            }
            catch (Exception erro)
            {
                // The form name is put in front of the message so the user can tell which screen
                // failed. The exception is handled here, so the CEP box keeps its text.
                _Util.UtilTortaVio.ExibeErro(this.Name + " - Erro ao consultar CEP." + Environment.NewLine + erro.Message, "Erro!");
            }
            finally
            {
                HabilitaCamposEndereco();
                // Validation on the CEP box is switched off while focus is moved to the street
                // field and switched back on afterwards, so this move does not start another
                // validation round for the CEP box. Cancel ends as false, so the user's own focus
                // change is not blocked.
                TbCEP.CausesValidation = false;
                e.Cancel = true;
                CmEndereco.Focus();
                e.Cancel = false;
                TbCEP.CausesValidation = true;
            }
        }
        private async void TbCEP_TextChanged(object sender, EventArgs e)
        {

        }

        private async void TbCEP_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pressing F1 opens the CEP search. The static PesquisaColuna1 is cleared first, so a
        /// value left over from an earlier search is not taken as a new choice when the dialog is
        /// closed without picking. The key is matched by the name of its Keys value.
        /// </summary>
        private void CmCEP_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            var tecla = e.KeyCode.ToString().Trim();
            switch (tecla)
            {
                case "F1":
                    FmCEPPesq tela = new FmCEPPesq();
                    tela.ShowDialog();
                    if (Comum.PesquisaColuna1 != "")
                    {
                        // Only the text is set here. The address is filled when the CEP box is
                        // next validated.
                        TbCEP.Text = Comum.PesquisaColuna1;
                    }
                    break;
            }
        }

        /// <summary>
        /// Leaving the state control checks three fields. It checks the state itself, the state
        /// registration (which depends on both the state and the contributor type) and the CNPJ/CPF
        /// (checked against the state). Each of these is done with its own call and its own error
        /// mark.
        /// </summary>
        private void cmEstado_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmEstado, "");
            string resp = CliforDAL.ConsistirEstado(CmEstado.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmEstado, "Estado Inválido. " + CmEstado.SelectedValue?.ToString());
            }
            CmErro.SetError(cmInscEst, "");
            string resp2 = CliforDAL.ConsistirInscricao(cmInscEst.Text, CmEstado.SelectedValue?.ToString() ?? "", CmTipoContribuinte.SelectedValue?.ToString() ?? "");
            if (resp2 != "")
            {
                CmErro.SetError(cmInscEst, "Inscrição estadual Inválido. " + cmInscEst.Text);
            }
            // Unlike the other checks, which pass an empty string when no state is selected, this
            // call falls back to "MG". The mark on CmCNPJ is not cleared before this check, so a
            // mark set earlier stays until the check is run through another handler.
            string resp3 = CliforDAL.ConsistirCNPJImportacao(CmCNPJ.Text, CmEstado.SelectedValue?.ToString() ?? "MG");

            if (resp3 != "")
            {
                CmErro.SetError(CmCNPJ, "CNPJ / CPF Inválido. " + CmCNPJ.Text);
            }
        }

        private void CmPais_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPais, "");
            // The country is checked by whether it exists, not through a message string. A null
            // selection is passed as an empty string.
            bool ok = PaisDAL.Existe(CmPais.SelectedValue?.ToString() ?? "");
            if (ok == false)
            {
                CmErro.SetError(CmPais, "País inválido. " + CmPais.SelectedValue?.ToString());
            }
        }

        private void cmTerritorio_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTerritorio, "");
            string resp = CliforDAL.ConsistirTerritorio(CmTerritorio.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmTerritorio, "Território Inválido. " + CmTerritorio.SelectedValue?.ToString());
            }

        }

        /// <summary>
        /// Same F1 pattern as the CEP search. The territory combo is set through SelectedValue, so
        /// the returned key has to match one of the combo's values to be selected.
        /// </summary>
        private void CmTerritorio_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            var tecla = e.KeyCode.ToString().Trim();

            switch (tecla)
            {
                case "F1":
                    Comum.PesquisaColuna1 = "";
                    FmTerritoriosPesq tela = new FmTerritoriosPesq();
                    tela.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") CmTerritorio.SelectedValue = Comum.PesquisaColuna1;
                    break;
            }
        }

        private void CmGrupoImposto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmGrupoImposto, "");
            // Here the check uses the selected value, but the error text shows the combo's display
            // text.
            string resp = CliforDAL.ConsistirGrupoImposto(CmGrupoImposto.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmGrupoImposto, "Grupo de imposto inválido. " + CmGrupoImposto.Text);
            }

        }

        private void cmGrupoPrecos_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmGrupoPrecos, "");
            string resp = CliforDAL.ConsistirGrupoPrecos(CmGrupoPrecos.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmGrupoPrecos, "Grupo de Preços Inválido. " + CmGrupoPrecos.SelectedValue?.ToString());
            }
        }

        private void cmCategoriaCredito_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCategoriaCredito, "");
            string resp = CliforDAL.ConsistirCategoriaCredito(CmCategoriaCredito.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmCategoriaCredito, "Categoria de Crédito Inválida. " + CmCategoriaCredito.SelectedValue?.ToString());
            }
        }

        private void CmCategoriaCredito_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            var tecla = e.KeyCode.ToString().Trim();

            switch (tecla)
            {
                case "F1":
                    Comum.PesquisaColuna1 = "";
                    FmCategoriasCreditoPesq tela = new FmCategoriasCreditoPesq();
                    tela.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") CmCategoriaCredito.SelectedValue = Comum.PesquisaColuna1;
                    break;
            }
        }

        private void cmVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedor, "");
            // The selected value goes to the check without a fallback, so the check receives null
            // when nothing is selected.
            string resp = CliforDAL.ConsistirVendedor(CmVendedor.SelectedValue?.ToString());
            if (resp != "")
            {
                CmErro.SetError(CmVendedor, "Vendedor Inválido. " + CmVendedor.SelectedValue?.ToString());
            }
        }

        private void CmVendedorLista_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedorLista, "");
            // The seller list is checked as free text, not as a selected value.
            string resp = CliforDAL.ConsistirVendedorLista(CmVendedorLista.Text);
            if (resp != "")
            {
                CmErro.SetError(CmVendedorLista, "Lista de vendedores inválida. " + CmVendedorLista.Text);
            }

        }

        private void CmVendedor_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            var tecla = e.KeyCode.ToString().Trim();

            switch (tecla)
            {
                case "F1":
                    Comum.PesquisaColuna1 = "";
                    FmVendedoresPesq tela = new FmVendedoresPesq();
                    tela.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") CmVendedor.SelectedValue = Comum.PesquisaColuna1;
                    break;
            }

        }

        private void cmCarteira_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCarteira, "");
            string resp = CliforDAL.ConsistirCarteira(CmCarteira.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmCarteira, "Carteira Inválido. " + CmCarteira.SelectedValue?.ToString());
            }
        }

        private void CmCarteira_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            var tecla = e.KeyCode.ToString().Trim();

            switch (tecla)
            {
                case "F1":
                    Comum.PesquisaColuna1 = "";
                    FmCarteirasPesq tela = new FmCarteirasPesq();
                    tela.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") CmCarteira.SelectedValue = Comum.PesquisaColuna1;
                    break;
            }

        }

        /// <summary>
        /// On entry, a blank centralizer is filled with this record's own Id, so by default a
        /// record points to itself. Once the field is filled, it is left as it is.
        /// </summary>
        private void CmCentralizadora_Enter(object sender, EventArgs e)
        {
            if (CmCentralizadora.Text.Equals("")) CmCentralizadora.Text = TbId.Text;
        }

        private void cmCentralizadora_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCentralizadora, "");
            // The check gets both this record's Id and the centralizer code, so it can judge the
            // pair rather than the code alone.
            string resp = CliforDAL.ConsistirCentralizadora(TbId.Text, CmCentralizadora.Text);
            if (resp != "")
            {
                CmErro.SetError(CmCentralizadora, "Centralizadora Inválido. " + TbId.Text + " " + CmCentralizadora.Text);
            }
        }

        private void cmCentralizadora_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            var tecla = e.KeyCode.ToString().Trim();

            switch (tecla)
            {
                case "F1":
                    Comum.PesquisaColuna1 = "";
                    // The record search dialog writes its chosen key to PesquisaColuna1, which is
                    // placed in the centralizer as text.
                    FmCliforPesq tela = new FmCliforPesq();
                    tela.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") CmCentralizadora.Text = Comum.PesquisaColuna1;
                    break;
            }
        }

        private void cmRenda_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmRenda, "");
            string resp = CliforDAL.ConsistirRenda(cmRenda.Text);
            if (resp != "")
            {
                CmErro.SetError(cmRenda, "Renda Inválido.");
            }
        }

        private void cmCompras_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmCompras, "");
            string resp = CliforDAL.ConsistirCompras(cmCompras.Text);
            if (resp != "")
            {
                CmErro.SetError(cmCompras, "Número de Compras Inválido.");
            }
        }

        private void cmDiasAtraso_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The date is checked only when the picker's check box is ticked. An unticked picker means
        /// no date and never gets an error mark. Value.ToString() formats the date with the current
        /// culture.
        /// </summary>
        private void cmUltimaCompra_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmUltimaCompra, "");
            if (cmUltimaCompra.Checked)
            {
                string resp = CliforDAL.ConsistirUltimaCompra(cmUltimaCompra.Value.ToString());
                if (resp != "")
                {
                    CmErro.SetError(cmUltimaCompra, "Data da Última Compra Inválida. " + cmUltimaCompra.Value.ToString());
                }
            }

        }

        /// <summary>
        /// Same Leave pattern as the other fields: clear the mark, check the text and set a message
        /// when the check returns non-empty.
        /// </summary>
        private void cmMorAtraso_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmMorAtraso, "");
            string resp = CliforDAL.ConsistirMorAtraso(cmMorAtraso.Text);
            if (resp != "")
            {
                CmErro.SetError(cmMorAtraso, "Número de Dias do Maior Atraso Inválido.");
            }
        }

        private void CmNatureza_Leave(object sender, EventArgs e)
        {
        }

        private void cmStatus_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmStatus, "");
            // As with the seller, a null selection is passed to the check as it is.
            string resp = CliforDAL.ConsistirStatus(CmStatus.SelectedValue?.ToString());
            if (resp != "")
            {
                CmErro.SetError(CmStatus, "Status Inválido.");
            }
        }

        private void CmPerfil_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPerfil, "");
            string resp = CliforDAL.ConsistirPerfil(CmPerfil.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmPerfil, "Perfil inválido.");
            }
        }

        private void cmContato_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmContato, "");
            string resp = CliforDAL.ConsistirContato(cmContato.Text);
            if (resp != "")
            {
                CmErro.SetError(cmContato, "Contato Inválido.");
            }
        }

        /// <summary>
        /// Each of the three phone fields has its own check method, so the format rules can differ
        /// between them.
        /// </summary>
        private void TbTelefonePrincipal_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbTelefonePrincipal, "");
            string resp = CliforDAL.ConsistirTelefonePrincipal(TbTelefonePrincipal.Text);
            if (resp != "")
            {
                CmErro.SetError(TbTelefonePrincipal, "Telefone Inválido.");
            }
        }

        private void TbTelefoneWhatsApp_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbTelefoneWhatsApp, "");
            string resp = CliforDAL.ConsistirTelefoneWhatsApp(TbTelefoneWhatsApp.Text);
            if (resp != "")
            {
                CmErro.SetError(TbTelefoneWhatsApp, "Telefone  WhatsApp inválido.");
            }
        }

        private void TbTelefoneOutros_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbTelefoneOutros, "");
            string resp = CliforDAL.ConsistirTelefoneOutros(TbTelefoneOutros.Text);
            if (resp != "")
            {
                CmErro.SetError(TbTelefoneOutros, "Telefone outros inválido.");
            }
        }

        private void cmEMail_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmEMail, "");
            string resp = CliforDAL.ConsistirEMail(CmEMail.Text);
            if (resp != "")
            {
                CmErro.SetError(CmEMail, "EMail Inválido.");
            }
        }

        /// <summary>
        /// The inclusion and birth dates are passed to the checks as text formatted in the current
        /// culture.
        /// </summary>
        private void cmDataInclusao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataInclusao, "");
            string resp = CliforDAL.ConsistirDataInclusao(CmDataInclusao.Value.ToString());
            if (resp != "")
            {
                CmErro.SetError(CmDataInclusao, "Data da Inclusão Inválida.");
            }

        }

        private void cmDataNascimento_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmDataNascimento, "");
            string resp = CliforDAL.ConsistirDataNascimento(cmDataNascimento.Value.ToString());
            if (resp != "")
            {
                CmErro.SetError(cmDataNascimento, "Data de nascimento ou de fundação Inválida.");
            }

        }

        private void cmTexto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmTexto, "");
            string resp = CliforDAL.ConsistirTexto(cmTexto.Text);
            if (resp != "")
            {
                CmErro.SetError(cmTexto, "Texto Inválido.");
            }

        }

        private void cmArquivo_Leave(object sender, EventArgs e)
        {
        }
        private void cmFiliacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmFiliacao, "");
            string resp = CliforDAL.ConsistirFiliacao(cmFiliacao.Text);
            if (resp != "")
            {
                CmErro.SetError(cmFiliacao, "Filiação / Sócios Inválido.");
            }
        }

        private void cmFicha_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmFicha, "");
            string resp = CliforDAL.ConsistirFicha(cmFicha.Text);
            if (resp != "")
            {
                CmErro.SetError(cmFicha, "Ficha Inválido.");
            }
        }

        private void cmReferencia_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmReferencia, "");
            string resp = CliforDAL.ConsistirPontoReferencia(cmReferencia.Text);
            if (resp != "")
            {
                CmErro.SetError(cmReferencia, "Ponto de Referência Inválido.");
            }
        }

        private void cmDistrito_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmDistrito, "");
            string resp = CliforDAL.ConsistirDistrito(cmDistrito.Text);
            if (resp != "")
            {
                CmErro.SetError(cmDistrito, "Distrito Inválido.");
            }
        }

        private void cmHorarioEntrega_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmHorarioEntrega, "");
            string resp = CliforDAL.ConsistirHorarioEntrega(cmHorarioEntrega.Text);
            if (resp != "")
            {
                CmErro.SetError(cmHorarioEntrega, "Horário de Entrega Inválido.");
            }
        }

        private void cmCodigoMunicipio_Leave(object sender, EventArgs e)
        {
            // A valid code is used at once to read the municipality. MunicipioDAL.Ler fills the
            // object passed to it, and its name and state are copied to the label and the state
            // combo.
            CmErro.SetError(TbCodMunicipio, "");
            string resp = CliforDAL.ConsistirCodigoMunicipio(TbCodMunicipio.Text);
            if (resp != "")
            {
                CmErro.SetError(TbCodMunicipio, "Código de Município Inválido.");
            }
            else
            {
                Municipio municipio = new Municipio();
                municipio.Codigo = TbCodMunicipio.Text.Trim();
                MunicipioDAL.Ler(municipio);
                LbMunicipio.Text = municipio.Nome;
                CmEstado.SelectedValue = municipio.Estado;

            }
            // The code is checked a second time. When it is invalid but not blank, the user can
            // search for it, and No is the default button, so Enter does not open the search. A
            // blank invalid code keeps only its error mark.
            if (CliforDAL.ConsistirCodigoMunicipio(TbCodMunicipio.Text) != "")
            {
                if (TbCodMunicipio.Text.Trim() != "")
                {
                    string msg = "Não existe município com este código." + Environment.NewLine + Environment.NewLine;
                    msg = msg + "Pesquisar por " + TbCodMunicipio.Text.Trim() + " no cadastro de municípios?";
                    DialogResult resposta = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (resposta == DialogResult.Yes)
                    {
                        // The typed text is handed to the search dialog as its starting filter.
                        // This dialog returns the code in PesquisaColuna1 and the name in
                        // PesquisaColuna2.
                        FmMunicipiosPesq telaPesq = new FmMunicipiosPesq(TbCodMunicipio.Text.Trim());
                        telaPesq.ShowDialog();
                        if (Comum.PesquisaColuna1 != "")
                        {
                            TbCodMunicipio.Text = Comum.PesquisaColuna1;
                            LbMunicipio.Text = Comum.PesquisaColuna2;
                            // Focus goes back to the code box after a pick, so the new code is
                            // checked again the next time the box is left. At that point the state
                            // combo is also set from it.
                            TbCodMunicipio.Focus();
                            CmErro.SetError(TbCodMunicipio, "");
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }

                }
                else
                {
                }

            }
        }

        /// <summary>
        /// Only the code is filled on F1. The name label and the state are set by
        /// cmCodigoMunicipio_Leave when it next runs.
        /// </summary>
        private void CmCodigoMunicipio_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            var tecla = e.KeyCode.ToString().Trim();

            switch (tecla)
            {
                case "F1":
                    FmMunicipiosPesq tela = new FmMunicipiosPesq();
                    tela.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") TbCodMunicipio.Text = Comum.PesquisaColuna1;
                    break;
            }


        }

        private void cmHabilitacaoData_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmHabilitacaoData, "");
            // Like the other date checks, this one uses the picker's Value whether or not the
            // picker is ticked.
            string resp = CliforDAL.ConsistirHabilitacaoData(cmHabilitacaoData.Value.ToString());
            if (resp != "")
            {
                CmErro.SetError(cmHabilitacaoData, "Habilitacao Data Inválida.");
            }
        }

        private void cmEMailNFe_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmEMailNFe, "");
            string resp = CliforDAL.ConsistirEMailNFe(cmEMailNFe.Text);
            if (resp != "")
            {
                CmErro.SetError(cmEMailNFe, "EMail NFe Inválido.");
            }
        }

        private void cmEMailFinanceiro_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmEMailFinanceiro, "");
            string resp = CliforDAL.ConsistirEMailFinanceiro(cmEMailFinanceiro.Text);
            if (resp != "")
            {
                CmErro.SetError(cmEMailFinanceiro, "EMail Financeiro Inválido.");
            }
        }

        private void cmTipoContribuinte_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTipoContribuinte, "");
            // This type is also used by the state-registration check in cmEstado_Leave. After
            // changing it, the registration is re-checked only when the state control is left
            // again.
            string resp = CliforDAL.ConsistirTipoContribuinte(CmTipoContribuinte.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmTipoContribuinte, "Tipo Contribuinte Inválido.");
            }

        }

        private void cmQualidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(cmQualidade, "");
            string resp = CliforDAL.ConsistirQualidade(cmQualidade.Text);
            if (resp != "")
            {
                CmErro.SetError(cmQualidade, "Qualidade Inválida.");
            }
        }

        private void cmEssencia_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmEssencia, "");
            string resp = CliforDAL.ConsistirEssencia(CmEssencia.SelectedValue?.ToString() ?? "");
            if (resp != "")
            {
                CmErro.SetError(CmEssencia, "Essência Inválida.");
            }

        }

        private void CmDescIncondicional_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDescIncondicional, "");
            // The discount is checked as the raw text of the control. Any parsing or range rule
            // belongs to CliforDAL.ConsistirDescIncondicional.
            string resp = CliforDAL.ConsistirDescIncondicional(CmDescIncondicional.Text);
            if (resp != "")
            {
                CmErro.SetError(CmDescIncondicional, "Desconto incondicional inválido.");
            }

        }
    }
}
