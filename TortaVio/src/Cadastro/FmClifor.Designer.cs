using System;
using System.Windows.Forms;

namespace TortaVio.Cadastro
{
    partial class FmClifor
    {
        private void CmPercRedBaseISS_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPercRedBaseISS, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirPercRedBaseISS(CmPercRedBaseISS.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmPercRedBaseISS, "Perc redução da base do ISS inválido.");
            }
        }

        private void CmPercRedBasePIS_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPercRedBasePIS, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirPercRedBasePIS(CmPercRedBasePIS.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmPercRedBasePIS, "Perc redução da base do PIS inválido.");
            }
        }

        private void CmPercRedBaseCOFINS_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPercRedBaseCOFINS, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirPercRedBaseCOFINS(CmPercRedBaseCOFINS.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmPercRedBaseCOFINS, "Perc redução da base do COFINS inválido.");
            }
        }

        private void CmPercRedBaseCSLL_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPercRedBaseCSLL, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirPercRedBaseCSLL(CmPercRedBaseCSLL.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmPercRedBaseCSLL, "Perc redução da base do CSLL inválido.");
            }
        }

        private void CmPercRedBasePCC_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPercRedBasePCC, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirPercRedBasePCC(CmPercRedBasePCC.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmPercRedBasePCC, "Perc redução da base do PCC inválido.");
            }
        }

        private void TbIdEndereco_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbIdEndereco, "");

            //validando a digitação do código do endereço
            if (Persistencia.Cadastro.CliforDAL.ConsistirCodigo(TbIdEndereco.Text) != "")
            {
                CmErro.SetError(TbIdEndereco, "Id endereçp inválido.");
            }
            else
            {
                bool encontrou = false;
                Modelo.Cadastro.CliforEndereco tempEndereco = new Modelo.Cadastro.CliforEndereco();
                tempEndereco.Id = TbIdEndereco.Text.Trim();
                for (int i = 0; i < clifor.Enderecos.Count; i++)
                {
                    if (tempEndereco.Id == clifor.Enderecos[i].Id)
                    {
                        tempEndereco = clifor.Enderecos[i];
                        encontrou = true;
                    }
                }
                TbExcluirEndereco.Enabled = false;
                if (encontrou)
                {
                    TbExcluirEndereco.Enabled = true;
                }
                if (!encontrou)
                {
                    tempEndereco.Nome = clifor.Nome;
                    tempEndereco.CNPJ = clifor.CNPJ;
                    tempEndereco.CEP = clifor.Endereco.CEP;
                }

                CmNomeSecundario.Text = tempEndereco.Nome;
                CmCNPJSecundario.Text = tempEndereco.CNPJ;
                CmEnderecoSecundario.Text = tempEndereco.Logradouro;
                CmNumeroSecundario.Text = tempEndereco.Numero.ToString();
                CmComplementoSecundario.Text = tempEndereco.Complemento;
                CmBairroSecundario.Text = tempEndereco.Bairro;
                CmMunicipioSecundario.Text = tempEndereco.CodigoMunicipio;
                CmMunicipioNomeSecundario.Text = tempEndereco.Cidade;
                TbCEPEndereco.Text = tempEndereco.CEP;
                CmContatoSecundario.Text = tempEndereco.Contato;
                CmTelefoneSecundario.Text = tempEndereco.TelefoneOutros;
                CmEMailSecundario.Text = tempEndereco.EMail;
                CmPontoReferenciaSecundario.Text = tempEndereco.PontoReferencia;
                CmHorarioEntregaSecundario.Text = tempEndereco.HorarioEntrega;
                CmEstadoSecundario.SelectedValue = tempEndereco.Estado;
                CbClasseEndereco.SelectedValue = tempEndereco.Classe;
            }
        }

        private void CmNomeVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNomeSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirNome(CmNomeSecundario.Text) != "")
            {
                CmErro.SetError(CmNomeSecundario, "Nome secundário inválido. " + TbNome.Text);
            }
        }

        private void CmCNPJVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCNPJSecundario, "");
            string retorno = Persistencia.Cadastro.CliforDAL.ConsistirCNPJ(CmCNPJSecundario.Text.Trim(), false);
            if (!retorno.Equals(""))
            {
                CmErro.SetError(CmCNPJSecundario, "CNPJ / CPF inválido. " + CmCNPJSecundario.Text + " " + retorno);
            }
        }

        private void CmEnderecoVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmEnderecoSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirEndereco(CmEnderecoSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmEnderecoSecundario, "Endereço secundário inválido. " + CmEnderecoSecundario.Text);
            }
        }

        private void CmNumeroVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNumeroSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirEnderecoNumero(CmNumeroSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmNumeroSecundario, "Endereço número scundário inválido. " + CmNumeroSecundario.Text);
            }
        }

        private void CmComplementoVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmComplementoSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirEnderecoComplemento(CmComplementoSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmComplementoSecundario, "Endereço complemento secundario inválido. " + CmComplementoSecundario.Text);
            }
        }

        private void CmBairroVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmBairroSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirBairro(CmBairroSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmBairroSecundario, "Bairro secundário inválido. " + CmBairroSecundario.Text);
            }
        }

        private void CmMunicipioNomeVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmMunicipioNomeSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirCidade(CmMunicipioNomeSecundario.Text.Trim()).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmMunicipioNomeSecundario, "Cidade secundário inválida. " + CmMunicipioNomeSecundario.Text);
            }
        }

        private void CmMunicipioVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmMunicipioSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirCodigoMunicipio(CmMunicipioSecundario.Text) == "")
            {
                Modelo.Cadastro.Municipio mun = new Modelo.Cadastro.Municipio();

                mun.Codigo = CmMunicipioSecundario.Text.Trim();
                Persistencia.Cadastro.MunicipioDAL.Ler(mun);

                CmMunicipioNomeSecundario.Text = mun.Nome;
                CmEstadoSecundario.SelectedValue = mun.Estado;
            }
            else
            {
                CmErro.SetError(CmMunicipioSecundario, "Código de Município secundário Inválido.");
            }
        }

        private void CmMunicipioVariante_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            string tecla = e.KeyCode.ToString().Trim();

            if (tecla.Equals("F1") == true)
            {
                TortaVio.Pesquisa.FmMunicipiosPesq fpesq = new TortaVio.Pesquisa.FmMunicipiosPesq();
                fpesq.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1.Equals("") == false)
                {
                    CmMunicipioSecundario.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                    CmMunicipioNomeSecundario.Text = Modelo.Cadastro.Comum.PesquisaColuna2;
                }
            }
        }

        private void CmCEPVariante_Leave(object sender, EventArgs e)
        {
        }

        private void PreencheCamposEnderecoSecundario(Modelo.Cadastro.CEP cep)
        {
            if (cep == null)
            {
                CmEnderecoSecundario.Text = string.Empty;
                CmEstadoSecundario.SelectedValue = string.Empty;
                CmBairroSecundario.Text = string.Empty;
                CmMunicipioNomeSecundario.Text = string.Empty;
                CmMunicipioSecundario.Text = string.Empty;
            }
            else
            {
                CmEnderecoSecundario.Text = cep?.Logradouro?.Trim() ?? "";
                CmEstadoSecundario.SelectedValue = cep?.Estado?.Trim() ?? "";
                CmBairroSecundario.Text = cep?.Bairro?.Trim() ?? "";
                CmMunicipioNomeSecundario.Text = cep?.NomeMunicipio?.Trim() ?? "";
                CmMunicipioSecundario.Text = cep?.CodMunicipio?.Trim() ?? "";
            }
        }

        private void DesabilitaCamposEnderecoSecundario()
        {
            CmEnderecoSecundario.Enabled = false;
            CmEstadoSecundario.Enabled = false;
            CmBairroSecundario.Enabled = false;
            CmMunicipioNomeSecundario.Enabled = false;
            CmMunicipioSecundario.Enabled = false;
            CmComplementoSecundario.Enabled = false;
            CmNumeroSecundario.Enabled = false;
        }

        private void HabilitaCamposEnderecoSecundario()
        {
            CmEnderecoSecundario.Enabled = true;
            CmEstadoSecundario.Enabled = true;
            CmBairroSecundario.Enabled = true;
            CmMunicipioNomeSecundario.Enabled = true;
            CmMunicipioSecundario.Enabled = true;
            CmComplementoSecundario.Enabled = true;
            CmNumeroSecundario.Enabled = true;
        }

        private void CmCEPSecundario_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla == "F1")
            {
                TortaVio.Pesquisa.FmCEPPesq fcep = new TortaVio.Pesquisa.FmCEPPesq();
                fcep.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    TbCEPEndereco.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private async void CmCEPEndereco_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CmErro.SetError(TbCEPEndereco, "");
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(TbCEPEndereco.Text))
            {
                CmErro.SetError(TbCEPEndereco, "CEP em branco. Informe um valor.");
                return;
            }

            string retorno = Persistencia.Cadastro.CliforDAL.ConsistirCEP(TbCEPEndereco.Text);
            try
            {
                DesabilitaCamposEnderecoSecundario();

                var cep = LerCEPBancoDados(TbCEPEndereco.Text);
                if (cep == null)
                {
                    cep = await LerCEPAPIAsync(TbCEPEndereco.Text);
                    if (cep == null)
                    {
                        cep = new Modelo.Cadastro.CEP();
                        cep.Id = TbCEPEndereco.Text;

                        using FmCEP telaCEP = new FmCEP(cep);
                        telaCEP.ShowDialog();
                    }
                    else
                    {
                        GravaCep(cep);
                    }
                }
                else
                {
                    var camposIncompletos = Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Logradouro) ||
                                     Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Bairro) ||
                                     Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Estado) ||
                                     Modelo._Util.Util.StringVaziaNulaEmBranco(cep.CodMunicipio);

                    if (camposIncompletos)
                    {
                        TortaVio._Util.UtilTortaVio.ExibeErro("Os dados do CEP estão incompletos ou inválidos. Por favor, preencha-os na proxima tela.", "Erro!");
                        using FmCEP telaCEP = new FmCEP(cep);
                        telaCEP.ShowDialog();
                    }
                }

                bool camposEmBranco = Modelo._Util.Util.StringVaziaNulaEmBranco(CmEnderecoSecundario.Text.Trim()) &&
                                      Modelo._Util.Util.StringVaziaNulaEmBranco(CmBairroSecundario.Text.Trim()) &&
                                      Modelo._Util.Util.StringVaziaNulaEmBranco(CmMunicipioSecundario.Text.Trim());

                if (cep == null)
                {
                    if (!Modelo._Util.Util.StringVaziaNulaEmBranco(CmEnderecoSecundario.Text.Trim()) ||
                    !Modelo._Util.Util.StringVaziaNulaEmBranco(CmBairroSecundario.Text.Trim()) ||
                    !Modelo._Util.Util.StringVaziaNulaEmBranco(CmMunicipioSecundario.Text.Trim()))
                    {
                        if (DialogResult.Yes == TortaVio._Util.UtilTortaVio.Confirmacao(
                        $"Nenhum endereço localizado com o CEP {TbCEPEndereco.Text}.{Environment.NewLine}Limpar campos?",
                        "Confirme",
                        MessageBoxButtons.YesNo))
                        {
                            PreencheCamposEnderecoSecundario(null);
                        }
                    }
                    return;
                }

                var logradouroDiferente = !Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Logradouro) &&
                                          cep.Logradouro.Trim().ToUpper() != CmEnderecoSecundario.Text.Trim().ToUpper();

                var bairroDiferente = !Modelo._Util.Util.StringVaziaNulaEmBranco(cep.Bairro) &&
                                      cep.Bairro.Trim().ToUpper() != CmBairroSecundario.Text.Trim().ToUpper();

                var CodigoMunicipioDiferente = !Modelo._Util.Util.StringVaziaNulaEmBranco(cep.CodMunicipio) &&
                                      cep.CodMunicipio.Trim().ToUpper() != CmMunicipioSecundario.Text.Trim().ToUpper();

                var atualizarCampos = camposEmBranco ||
                ((logradouroDiferente ||
                bairroDiferente ||
                CodigoMunicipioDiferente) &&
                DialogResult.Yes == TortaVio._Util.UtilTortaVio.Confirmacao(
                "Logradouro foi alterado. Deseja utilizar o CEP pesquisado na base de dados?",
                "Confirme",
                MessageBoxButtons.YesNo));

                if (atualizarCampos)
                {
                    PreencheCamposEnderecoSecundario(cep);
                }
            }
            catch (Exception ex)
            {
                TortaVio._Util.UtilTortaVio.ExibeErro(Name + " - Erro ao consultar CEP." + Environment.NewLine + ex.Message, "Erro!");
            }
            finally
            {
                HabilitaCamposEnderecoSecundario();
                TbCEPEndereco.CausesValidation = false;
                e.Cancel = true;
                CmEnderecoSecundario.Focus();
                e.Cancel = false;
                TbCEPEndereco.CausesValidation = true;
            }
        }

        private void CmEstadoVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmEstadoSecundario, "");
            string retorno = Persistencia.Cadastro.CliforDAL.ConsistirEstado(CmEstadoSecundario.SelectedValue?.ToString() ?? "MG");
            if (!retorno.Equals(""))
            {
                CmErro.SetError(CmEstadoSecundario, "Estado secundario inválido. " + CmEstadoSecundario.SelectedValue?.ToString());
            }
        }

        private void CmTelefoneVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTelefoneSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirTelefoneOutros(CmTelefoneSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmTelefoneSecundario, "Telefone secundário inválido.");
            }
        }

        private void CmEMailVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmEMailSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirEMail(CmEMailSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmEMailSecundario, "EMail secundário inválido.");
            }
        }

        private void CmPontoReferenciaVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPontoReferenciaSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirPontoReferencia(CmPontoReferenciaSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmPontoReferenciaSecundario, "Ponto de referência secundario inválido.");
            }
        }

        private void CmHorarioEntregaVariante_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmHorarioEntregaSecundario, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirHorarioEntrega(CmHorarioEntregaSecundario.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmHorarioEntregaSecundario, "Horário de entrega secundário inválido.");
            }
        }

        private void TbContatoEndereco_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmContatoSecundario, "");
            string retorno = Persistencia.Cadastro.CliforDAL.ConsistirContato(CmContatoSecundario.Text);

            if (!retorno.Equals(""))
            {
                CmErro.SetError(CmContatoSecundario, "Contato secundário inválido.");
            }
        }

        private void BtGravarEndereco_Click(object sender, EventArgs e)
        {
            bool encontrou = false;

            Modelo.Cadastro.CliforEndereco tempEndereco = new Modelo.Cadastro.CliforEndereco();
            tempEndereco.Id = TbIdEndereco.Text.Trim();
            int tempPosicaoEncontrada = 0;
            for (int i = 0; i < clifor.Enderecos.Count; i++)
            {
                if (tempEndereco.Id == clifor.Enderecos[i].Id)
                {
                    tempEndereco = clifor.Enderecos[i];
                    encontrou = true;
                    tempPosicaoEncontrada = i;
                    break;
                }
            }

            string retorno = "";
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirCodigo(TbIdEndereco.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirNome(CmNomeSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirEndereco(CmEnderecoSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirEnderecoNumero(CmNumeroSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirEnderecoComplemento(CmComplementoSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirBairro(CmBairroSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirCidade(CmMunicipioSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirCEP(TbCEP.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirCEP(TbCEPEndereco.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirEstado(CmEstadoSecundario.SelectedValue?.ToString() ?? "");
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirPontoReferencia(CmPontoReferenciaSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirHorarioEntrega(CmHorarioEntregaSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirContato(CmContatoSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirTelefoneOutros(CmTelefoneSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirEMail(CmEMailSecundario.Text);
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirCNPJ(CmCNPJSecundario.Text, CmEstadoSecundario.SelectedValue?.ToString() == "EX");
            retorno += Persistencia.Cadastro.CliforDAL.ConsistirCodigoMunicipio(CmMunicipioSecundario.Text);

            if (retorno != "")
            {
                MessageBox.Show(Name + " - Erros detectados." + "\n" + retorno, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                TbIdEndereco.Focus();
            }
            else
            {
                tempEndereco.Id = TbIdEndereco.Text.Trim();
                tempEndereco.Nome = CmNomeSecundario.Text.Trim();
                tempEndereco.Classe = CbClasseEndereco.SelectedValue?.ToString() ?? "";
                tempEndereco.Logradouro = CmEnderecoSecundario.Text.Trim();
                tempEndereco.Numero = Int32.Parse(CmNumeroSecundario.Text);
                tempEndereco.Complemento = CmComplementoSecundario.Text.Trim();
                tempEndereco.Bairro = CmBairroSecundario.Text.Trim();
                tempEndereco.Cidade = CmMunicipioNomeSecundario.Text.Trim();
                tempEndereco.CEP = TbCEPEndereco.Text.Trim();
                tempEndereco.Estado = CmEstadoSecundario.SelectedValue?.ToString() ?? "";
                tempEndereco.PontoReferencia = CmPontoReferenciaSecundario.Text.Trim();
                tempEndereco.HorarioEntrega = CmHorarioEntregaSecundario.Text.Trim();
                tempEndereco.TelefoneOutros = CmTelefoneSecundario.Text.Trim();
                tempEndereco.EMail = CmEMailSecundario.Text.Trim();
                tempEndereco.CNPJ = CmCNPJSecundario.Text.Trim();
                tempEndereco.CodigoMunicipio = CmMunicipioSecundario.Text.Trim();
                tempEndereco.Contato = CmContatoSecundario.Text.Trim();
                tempEndereco.Personalidade = "F";
                if (tempEndereco.CNPJ.Trim().Length > 11)
                {
                    tempEndereco.Personalidade = "J";
                }
                if (encontrou)
                {
                    clifor.Enderecos[tempPosicaoEncontrada] = tempEndereco;
                }
                if (!encontrou)
                {
                    clifor.Enderecos.Add(tempEndereco);
                }
                MostragemEnderecos(clifor);
                TbIdEndereco.Focus();
            }
        }

        private void BtExcluirEndereco_Click(object sender, EventArgs e)
        {
            Modelo.Cadastro.CliforEndereco tempEndereco = new Modelo.Cadastro.CliforEndereco();
            tempEndereco.Id = TbIdEndereco.Text.Trim();
            for (int i = 0; i < clifor.Enderecos.Count; i++)
            {
                if (tempEndereco.Id.Equals(clifor.Enderecos[i].Id))
                {
                    clifor.Enderecos.RemoveAt(i);
                    break;
                }
            }
            MostragemEnderecos(clifor);
            TbIdEndereco.Focus();
        }

        private void CmContatosLista_Click(object sender, EventArgs e)
        {
            CmContatoId.Text = CmContatosLista.SelectedItems[0].Text.Trim();
            CmContatoId.Focus();
        }

        private void CmContatoId_Leave(object sender, EventArgs e)
        {
            try
            {
                if (CmContatoId.Text.Trim() == "")
                {
                    BtSair.Focus();
                    return;
                }

                if (!Persistencia.Cadastro.CliforDAL.ConsistirContatoCodigo(CmContatoId.Text).Equals(""))
                {
                    CmErro.SetError(CmContatoId, "Id do contato inválido");
                }

                CmErro.SetError(TbIdEndereco, "");

                bool encontrou = false;

                Modelo.Cadastro.CliForContato tempContato = new Modelo.Cadastro.CliForContato();
                tempContato.Codigo = CmContatoId.Text.Trim();
                for (int i = 0; i < clifor.Contatos.Count; i++)
                {
                    if (tempContato.Codigo.Trim() == clifor.Contatos[i].Codigo.Trim())
                    {
                        tempContato = clifor.Contatos[i];
                        encontrou = true;
                    }
                }

                CmExcluirContato.Enabled = false;
                CmEditarContato.Text = "Incluir Contato";
                if (encontrou)
                {
                    CmExcluirContato.Enabled = true;
                    CmEditarContato.Text = "Alterar Contato";
                }

                CmContatoNome.Text = tempContato.Nome;
                CmContatoTelefone.Text = tempContato.Telefone;
                TbContatoCargo.Text = tempContato.Cargo;
                CmContatoEMail.Text = tempContato.EMail;
                CmContatoTipo.SelectedValue = tempContato.Tipo;
                CmContatoTexto.Text = tempContato.Texto.Trim();
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - Falha na captura de contatos.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                BtSair.Focus();
            }
        }

        private void CmContatoNome_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmContatoNome, "");
            if (Persistencia.Cadastro.CliforDAL.ConsistirContatoNome(CmContatoNome.Text).Equals(""))
            {
            }
            else
            {
                CmErro.SetError(CmContatoNome, "Nome do contato inválido");
            }
        }
    }
}
