/*
 * Saves the CliFor record edited on this form, and handles its image links and the exit button.
 * BtGravar_Click looks up the typed code to choose between update and insert, and checks the
 * user's permission for that action. It then gathers every CliforDAL validation message and stops
 * if any came back. Otherwise it copies the controls into a new CliFor and calls Alterar or
 * Incluir. The image handlers only change the in-memory list clifor.Imagens, which reaches storage
 * when the save calls CliforImagemDAL.Editar. BtSair_Click stores the user's current combo
 * selections under the form's name before closing.
 */
using System;
using System.Windows.Forms;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;
using TortaVio._Util;
using Util = Modelo._Util.Util;

namespace TortaVio.Cadastro
{
    public partial class FmClifor : Form
    {
        /// <summary>
        /// Save button handler. It runs in a fixed order: existence lookup, optional code change,
        /// permission check, validation, building the record, persisting, then refreshing the
        /// next-code labels. Each early exit returns before anything is written. Any exception
        /// along the way, such as a failed Parse, ends in the catch at the bottom with a "Falha na
        /// gravação" message.
        /// </summary>
        private void BtGravar_Click(object sender, EventArgs e)
        {
            try
            {
                var txt       = "";
                var pessoa    = new CliFor();
                pessoa.Codigo = TbId.Text.Trim();
                // Only Codigo is filled before the lookup, so Ler searches by the trimmed code as
                // typed.
                txt           = CliforDAL.Ler(pessoa);
                var alteracao = false;
                // An empty string from Ler means a record with this code was read, so the save
                // becomes an update; any other text means the code is free and the save is an
                // insert.
                if (txt == "")
                {
                    alteracao = true;
                }

                if (alteracao)
                {
                    // The form is in insert mode but the code already exists. The user must choose
                    // between overwriting as an update and picking another code. Button2 (No) is
                    // the default, so pressing Enter does not silently turn an insert into an
                    // update.
                    if (inclusao)
                    {
                        var pergunta = "ATENÇÃO" + Environment.NewLine + Environment.NewLine;
                        pergunta = pergunta + "Já existe um CliFor com este código." + Environment.NewLine +
                                   Environment.NewLine;
                        pergunta = pergunta +
                                   "Se escolher a opção SIM de prosseguir, os dados serão tratados como alterações de cadastro." +
                                   Environment.NewLine;
                        pergunta = pergunta +
                                   "Se escolher a opção NÃO, um novo código será sugerido para inclusão." +
                                   Environment.NewLine + Environment.NewLine;
                        pergunta = pergunta + "Prosseguir como alteração?" + Environment.NewLine;
                        var result = MessageBox.Show(pergunta, "Confirmação", MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        // Answering Yes skips this block and continues as an update of the
                        // existing record.
                        if (result == DialogResult.No)
                        {
                            var box = new Box();
                            box.Mensagem         = "Digite um novo código para o CliFor que está sendo incluído";
                            box.LimiteCaracteres = 16;
                            box.TextoBotaoConfirmar = "OK";
                            box.NomeTela         = "Captura de Novo Código";
                            // GetProximo returns an array whose first element is offered, after
                            // Util.Aproximar, as the suggested new code; the box caps input at 16
                            // characters.
                            var proximos = CliforDAL.GetProximo(pessoa.Codigo.Trim());
                            box.Valor = Util.Aproximar(proximos[0].Trim()).Trim();
                            var f2 = new FmBox(box);
                            f2.ShowDialog();
                            f2.Dispose();
                            // On confirm, the new code goes into TbId and the method returns
                            // without saving; the user must press save again, and the lookup above
                            // then runs against the new code. If the box is cancelled, the method
                            // returns too, so the existing record is not overwritten.
                            if (box.Confirmacao)
                            {
                                TbId.Text = box.Valor;
                                BtGravar.Focus();
                                return;
                            }
                            return;
                        }
                    }
                }

                // Permission flags must be exactly "S"; any other value, including empty, blocks
                // the operation before validation runs.
                if (alteracao)
                {
                    if (permissao.Alterar != "S")
                    {
                        MessageBox.Show("Alteração não permitida.", "*", MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        BtSair.Focus();
                        return;
                    }
                }
                else
                {
                    if (permissao.Incluir != "S")
                    {
                        MessageBox.Show("Inclusão não permitida.", "*", MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        BtSair.Focus();
                        return;
                    }
                }

                // Each Consistir call returns an empty string when its field passes, so the
                // concatenated text is empty only if every check passed. Collecting them all lets
                // one dialog list every problem at once, in the order of these calls.
                txt =  "";
                txt += CliforDAL.ConsistirCodigo(TbId.Text);
                txt += CliforDAL.ConsistirNome(TbNome.Text);
                txt += CliforDAL.ConsistirNomeReduzido(CmNomeReduzido.Text);
                // The flag passed to the CNPJ check is true only when the selected state value is
                // "EX"; with no selection the null compares false.
                txt += CliforDAL.ConsistirCNPJ(CmCNPJ.Text,CmEstado.SelectedValue?.ToString()=="EX");
                txt += CliforDAL.ConsistirCNPJDuplo(CmCNPJ.Text, TbId.Text);
                txt += CliforDAL.ConsistirCNPJImportacao(CmCNPJ.Text,CmEstado.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirInscricao(cmInscEst.Text.Trim().ToUpper(), CmEstado.SelectedValue?.ToString(),CmTipoContribuinte.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirInscMunicipal(CmInscricaoMunicipal.Text);
                txt += CliforDAL.ConsistirEndereco(CmEndereco.Text);
                txt += CliforDAL.ConsistirEnderecoNumero(TbEnderecoNumero.Text);
                txt += CliforDAL.ConsistirEnderecoComplemento(cmEnderecoComplemento.Text);
                txt += CliforDAL.ConsistirBairro(TbBairro.Text.Trim());
                txt += CliforDAL.ConsistirCidade(TbCodMunicipio.Text.Trim());
                txt += CliforDAL.ConsistirEstado(CmEstado.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirPais(CmPais.SelectedValue?.ToString());
                txt += EstadoDAL.ConsistirEstadoPais(CmEstado.SelectedValue?.ToString()??"",CmPais.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirTerritorio(CmTerritorio.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirGrupoImposto(CmGrupoImposto.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirGrupoPrecos(CmGrupoPrecos.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirCategoriaCredito(CmCategoriaCredito.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirVendedor(CmVendedor.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirVendedorLista(CmVendedorLista.Text);
                txt += CliforDAL.ConsistirCarteira(CmCarteira.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirCentralizadora(TbId.Text, CmCentralizadora.Text);
                txt += CliforDAL.ConsistirCompras(cmCompras.Text);
                txt += CliforDAL.ConsistirUltimaCompra(cmUltimaCompra.Value.ToString());
                txt += CliforDAL.ConsistirMorAtraso(cmMorAtraso.Text);
                txt += CliforDAL.ConsistirStatus(CmStatus.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirPerfil(CmPerfil.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirContato(cmContato.Text);
                txt += CliforDAL.ConsistirTelefonePrincipal(TbTelefonePrincipal.Text);
                txt += CliforDAL.ConsistirTelefoneWhatsApp(TbTelefoneWhatsApp.Text);
                txt += CliforDAL.ConsistirTelefoneOutros(TbTelefoneOutros.Text);
                txt += CliforDAL.ConsistirEMail(CmEMail.Text.Trim());
                txt += CliforDAL.ConsistirDataNascimento(cmDataNascimento.Value.ToString());
                txt += CliforDAL.ConsistirTexto(cmTexto.Text);
                txt += CliforDAL.ConsistirFiliacao(cmFiliacao.Text);
                txt += CliforDAL.ConsistirFicha(cmFicha.Text);
                txt += CliforDAL.ConsistirPontoReferencia(cmReferencia.Text);
                txt += CliforDAL.ConsistirDistrito(cmDistrito.Text);
                txt += CliforDAL.ConsistirHorarioEntrega(cmHorarioEntrega.Text);
                txt += CliforDAL.ConsistirCodigoMunicipio(TbCodMunicipio.Text);
                txt += CliforDAL.ConsistirHabilitacaoData(cmHabilitacaoData.Value.ToString());
                txt += CliforDAL.ConsistirEMailNFe(cmEMailNFe.Text);
                txt += CliforDAL.ConsistirEMailFinanceiro(cmEMailFinanceiro.Text);
                txt += CliforDAL.ConsistirTipoContribuinte(CmTipoContribuinte.SelectedValue?.ToString()??"");
                txt += CliforDAL.ConsistirQualidade(cmQualidade.Text);
                txt += CliforDAL.ConsistirEssencia(CmEssencia.SelectedValue?.ToString());
                txt += CliforDAL.ConsistirDescIncondicional(CmDescIncondicional.Text);
                txt += CliforDAL.ConsistirPercRedBaseISS(CmPercRedBaseISS.Text);
                txt += CliforDAL.ConsistirPercRedBasePIS(CmPercRedBasePIS.Text);
                txt += CliforDAL.ConsistirPercRedBaseCOFINS(CmPercRedBaseCOFINS.Text);
                txt += CliforDAL.ConsistirPercRedBaseCSLL(CmPercRedBaseCSLL.Text);
                txt += CliforDAL.ConsistirPercRedBasePCC(CmPercRedBasePCC.Text);

                // Validation failure returns here, before any text is parsed or anything is
                // written.
                if (txt != "")
                {
                    MessageBox.Show(Name + "  -   Consistência \n" + txt, "Erro", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                // From here on the record is built from scratch. The code is stored trimmed and
                // upper-cased, independent of the form used for the lookup above.
                pessoa.Codigo   = TbId.Text.Trim().ToUpper();
                pessoa.Nome     = TbNome.Text.Trim();
                pessoa.NomeReduzido = CmNomeReduzido.Text.Trim();
                pessoa.CNPJ     = CmCNPJ.Text.Trim();
                pessoa.InscricaoEstadual = cmInscEst.Text.Trim().ToUpper();
                pessoa.InscMunicipal = CmInscricaoMunicipal.Text.Trim().ToUpper();
                
                pessoa.CodTerritorio   = CmTerritorio.SelectedValue?.ToString();
                pessoa.CodGrupoImposto = CmGrupoImposto.SelectedValue?.ToString();
                pessoa.CodGrupoPreco   = CmGrupoPrecos.SelectedValue?.ToString();
                pessoa.CodCarteira     = CmCarteira.SelectedValue?.ToString();
                pessoa.CodCentralizadora = CmCentralizadora.Text.Trim();
                // int.Parse and decimal.Parse throw on text that is empty or not numeric; such
                // input ends in the catch at the end of the method, and nothing is saved.
                pessoa.Renda           = decimal.Parse(cmRenda.Text);
                pessoa.Compras         = int.Parse(cmCompras.Text);

                // The date pickers use a check box. When it is unchecked, 1900-01-01 is written
                // instead of the picker's value.
                pessoa.DiasAtraso = 0;
                pessoa.UltimaCompra = new DateTime(1900, 1, 1);
                if (cmUltimaCompra.Checked)
                {
                    pessoa.UltimaCompra = cmUltimaCompra.Value;
                }

                pessoa.MorAtraso = int.Parse(cmMorAtraso.Text);

                // Person type follows the length of the trimmed CNPJ text. For example, 11
                // characters gives "F" and 14 characters gives "J"; the cut is anything over 11.
                pessoa.Pessoa = "F";
                if (pessoa.CNPJ.Trim().Length > 11)
                {
                    pessoa.Pessoa = "J";
                };

                pessoa.Status       = CmStatus.SelectedValue?.ToString();
                pessoa.CodPerfil    = CmPerfil.SelectedValue?.ToString();
                pessoa.DataNascimento = cmDataNascimento.Value;
                // Inclusion date is set to today on every save, updates included; how Alterar
                // treats it is up to CliforDAL.
                pessoa.DataInclusao = DateTime.Now.Date;
                pessoa.XComissao = 1;
                pessoa.Texto = cmTexto.Text.Trim();
                pessoa.Arquivo = "";
                pessoa.Filiacao = cmFiliacao.Text.Trim();
                pessoa.Ficha = cmFicha.Text.Trim();
                pessoa.XCusto = 1;

                // Secundario and Endereco receive the same values from the same controls. Endereco
                // has a single Telefone, taken from the principal phone, and no WhatsApp, other
                // phone or e-mail.
                pessoa.Secundario.Logradouro =  CmEndereco.Text.Trim();
                pessoa.Secundario.Numero = int.Parse(TbEnderecoNumero.Text);
                pessoa.Secundario.Complemento = cmEnderecoComplemento.Text.Trim();
                pessoa.Secundario.Bairro = TbBairro.Text.Trim();
                pessoa.Secundario.CodigoMunicipio = TbCodMunicipio.Text.Trim();
                pessoa.Secundario.Cidade = LbMunicipio.Text.Trim();
                pessoa.Secundario.CEP = TbCEP.Text.Trim();
                // With no state selected, "MG" is stored; validation above was given the null
                // instead.
                pessoa.Secundario.Estado = CmEstado.SelectedValue?.ToString()??"MG";
                pessoa.Secundario.Pais = CmPais.SelectedValue?.ToString();
                pessoa.Secundario.Contato = cmContato.Text.Trim();
                pessoa.Secundario.TelefonePrincipal = TbTelefonePrincipal.Text.Trim();
                pessoa.Secundario.TelefoneWhatsApp = TbTelefoneWhatsApp.Text.Trim();
                pessoa.Secundario.TelefoneOutros = TbTelefoneOutros.Text.Trim();
                pessoa.Secundario.EMail = CmEMail.Text.Trim();
                pessoa.Secundario.PontoReferencia = cmReferencia.Text.Trim();
                pessoa.Secundario.Distrito = cmDistrito.Text.Trim();
                pessoa.Secundario.HorarioEntrega = cmHorarioEntrega.Text.Trim();
                pessoa.Secundario.CodigoMunicipio = TbCodMunicipio.Text.Trim();

                pessoa.Endereco.Logradouro = CmEndereco.Text.Trim();
                pessoa.Endereco.Numero = int.Parse(TbEnderecoNumero.Text);
                pessoa.Endereco.Complemento = cmEnderecoComplemento.Text.Trim();
                pessoa.Endereco.Bairro = TbBairro.Text.Trim();
                pessoa.Endereco.CodigoMunicipio = TbCodMunicipio.Text.Trim();
                pessoa.Endereco.Cidade = LbMunicipio.Text.Trim();
                pessoa.Endereco.CEP = TbCEP.Text.Trim();
                pessoa.Endereco.Estado = CmEstado.SelectedValue?.ToString() ?? "MG";
                pessoa.Endereco.Pais = CmPais.SelectedValue?.ToString();
                pessoa.Endereco.Contato = cmContato.Text.Trim();
                pessoa.Endereco.Telefone = TbTelefonePrincipal.Text.Trim();
                pessoa.Endereco.PontoReferencia = cmReferencia.Text.Trim();
                pessoa.Endereco.Distrito = cmDistrito.Text.Trim();
                pessoa.Endereco.HorarioEntrega = cmHorarioEntrega.Text.Trim();
                pessoa.Endereco.CodigoMunicipio = TbCodMunicipio.Text.Trim();

                // Same rule as UltimaCompra: 1900-01-01 when the picker's check box is cleared.
                pessoa.HabilitacaoData = new DateTime(1900, 1, 1);
                if (cmHabilitacaoData.Checked)
                {
                    pessoa.HabilitacaoData = cmHabilitacaoData.Value;
                }

                pessoa.EMailNFe = cmEMailNFe.Text.Trim();
                pessoa.EMailFinanceiro = cmEMailFinanceiro.Text.Trim();
                pessoa.TipoContribuinte = CmTipoContribuinte.SelectedValue?.ToString() ?? "";
                pessoa.Qualidade = decimal.Parse(cmQualidade.Text);
                pessoa.Essencia = CmEssencia.SelectedValue?.ToString();
                pessoa.DescIncondicional = decimal.Parse(CmDescIncondicional.Text);
                pessoa.PercRedBaseISS = decimal.Parse(CmPercRedBaseISS.Text);
                pessoa.PercRedBasePIS = decimal.Parse(CmPercRedBasePIS.Text);
                pessoa.PercRedBaseCOFINS = decimal.Parse(CmPercRedBaseCOFINS.Text);
                pessoa.PercRedBaseCSLL = decimal.Parse(CmPercRedBaseCSLL.Text);
                pessoa.PercRedBasePCC = decimal.Parse(CmPercRedBasePCC.Text);
                // Check boxes become "S" or "N" flags, defaulting to "N".
                pessoa.FlagDeducaoPISCOFINS = "N";
                if (CmDeducaoPISCOFINS.Checked)
                {
                    pessoa.FlagDeducaoPISCOFINS = "S";
                }
                pessoa.FlagDeducaoISS = "N";
                if (CmDeducaoISS.Checked)
                {
                    pessoa.FlagDeducaoISS = "S";
                }

                // Credit category, seller and seller list are copied only when permissaoCredito is
                // set. Otherwise they keep whatever a new CliFor holds, although they were
                // validated above.
                if (permissaoCredito)
                {
                    pessoa.CodCatCredito = CmCategoriaCredito.SelectedValue?.ToString();
                    pessoa.Vendedor.Codigo = CmVendedor.SelectedValue?.ToString();
                    pessoa.VendedorLista = CmVendedorLista.Text.Trim();
                }

                // The address, contact and note lists are edited on other tabs and held in the
                // form field clifor; the saved record takes those same list instances.
                pessoa.Enderecos = clifor.Enderecos;
                pessoa.Contatos = clifor.Contatos;
                pessoa.Anotacoes = clifor.Anotacoes;

                // Alterar and Incluir return an empty string on success; any other text is the
                // error shown to the user.
                if (alteracao)
                {
                    txt = CliforDAL.Alterar(pessoa);
                    if (txt == "")
                    {
                        MessageBox.Show("Alterado", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(txt, "Erro na alteração", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    txt = CliforDAL.Incluir(pessoa);
                    if (txt == "")
                    {
                        MessageBox.Show("Incluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Name + " - Erro na inclusão.\n" + txt, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // The images linked on the Imagens tab are stored with the record.
                CliforImagemDAL.Editar(pessoa.Codigo, clifor.Imagens);

                // After saving, the code hints are refreshed from GetProximo for the current code.
                // The first element feeds the proximo field and the "Próximo Maior" label, the
                // second the "Próximo Último" label.
                var array = CliforDAL.GetProximo(TbId.Text);
                proximo         = Util.Aproximar(array[0].Trim()).Trim();
                LbProximoMaior.Text = "Próximo Maior:  " + proximo;
                // A null or empty second element becomes "" so the Trim below cannot throw on
                // null.
                if (string.IsNullOrEmpty(array[1]))
                    array[1] = "";
                LbProximoUltimo.Text = "Próximo Último: " + Util.Aproximar(array[1].Trim() ?? "").Trim();
                BtSair.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs when focus leaves the image id box. It clears the previous error mark, previews the
        /// image and sets the Include/Edit and Delete buttons according to whether the id is
        /// already linked to this record.
        /// </summary>
        private void CmIdImagem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmIdImagem, "");
            try
            {
                // Util.ConsistirNum returns an empty string for acceptable text; any message
                // rejects the id before int.Parse can throw.
                if (Util.ConsistirNum(CmIdImagem.Text, 0, 0M, 999999) != "")
                {
                    MessageBox.Show(Name + " - Id da imagem inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                var imagem = new Imagem();
                imagem.Id  = int.Parse(CmIdImagem.Text);
                var txt    = ImagemDAL.Ler(imagem);
                // A non-empty result from ImagemDAL.Ler means no image has this id. It is flagged
                // on the field through the error provider rather than with a dialog.
                if (!txt.Equals(""))
                {
                    CmErro.SetError(CmIdImagem, "Não existe imagem com este id.");
                    BtSair.Focus();
                    return;
                }
                
                // The preview is a 200 by 150 thumbnail stretched to fill the picture box.
                UtilTortaVio.CarregaImagemPictureBox(CmImagem,imagem.RenderizaMiniatura(200, 150), null, PictureBoxSizeMode.StretchImage);
                var ci         = new CliforImagem();
                var encontrado = false;
                // The first linked entry with the same id wins; the loop stops there.
                foreach (var item in clifor.Imagens)
                {
                    if (item.Imagem.Id == imagem.Id)
                    {
                        ci = item;
                        encontrado = true;
                        break;
                    }
                }
                
                // The button reads "Incluir" and Delete is disabled unless the id is already
                // linked. The shown name comes from the linked entry when found, otherwise from
                // the image just read.
                CmEditarImagem.Text = "Incluir";
                CmExcluirImagem.Enabled = false;
                if (encontrado)
                {
                    CmEditarImagem.Text     = "Editar";
                    CmExcluirImagem.Enabled = true;
                    CmNomeImagem.Text = ci.Imagem.Nome.Trim();
                }
                if (!encontrado)
                {
                    CmNomeImagem.Text = imagem.Nome.Trim();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura de imagem.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
                return;
            }
        }

        /// <summary>
        /// F1 on the image box opens the image search. The chosen id comes back through the shared
        /// static Comum.PesquisaColuna1.
        /// </summary>
        private void CmImagem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            var key=e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                // Clearing the shared value first makes an empty value after the dialog mean
                // nothing was chosen, so the current id is kept.
                Comum.PesquisaColuna1 = "";
                var t = new Configuracao.FmImagensPesq();
                t.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmIdImagem.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Include/Edit button. It validates the id and confirms the image exists with the same
        /// checks as the Leave handler, then links it to the record in memory.
        /// </summary>
        private void CmEditarImagem_Click(object sender, EventArgs e)
        {
            CmErro.SetError(CmIdImagem, "");
            try
            {
                if (Util.ConsistirNum(CmIdImagem.Text, 0, 0M, 999999) != "")
                {
                    MessageBox.Show(Name + " - Id da imagem inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                var imagem = new Imagem();
                imagem.Id  = int.Parse(CmIdImagem.Text);
                var txt    = ImagemDAL.Ler(imagem);
                if (txt != "")
                {
                    CmErro.SetError(CmIdImagem, "Não existe imagem com este id.");
                    BtSair.Focus();
                    return;
                }

                var ci         = new CliforImagem();
                var encontrado = false;
                foreach (var item in clifor.Imagens)
                {
                    if (item.Imagem.Id == imagem.Id)
                    {
                        encontrado = true;
                        break;
                    }
                }

                // A new link is added only when the id is not linked yet. For an id already in the
                // list, the list is left unchanged and only the grid is redrawn. The change
                // reaches storage only when the record is saved.
                if (!encontrado)
                {
                    ci.Imagem = imagem;
                    clifor.Imagens.Add(ci);
                }

                MostraImagens();
                CmIdImagem.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na edição de imagem.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
                return;
            }
        }

        /// <summary>
        /// Delete button. It unlinks the image from the in-memory list; storage is updated only on
        /// the next save.
        /// </summary>
        private void CmExcluirImagem_Click(object sender, EventArgs e)
        {
            CmErro.SetError(CmIdImagem, "");
            try
            {
                if (Util.ConsistirNum(CmIdImagem.Text, 0, 0M, 999999) != "")
                {
                    MessageBox.Show(Name + " - Id da imagem inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                var id = int.Parse(CmIdImagem.Text);
                // Only the first entry with the id is removed. The break right after Remove stops
                // the loop from going on over a collection it has just changed.
                foreach (var item in clifor.Imagens)
                {
                    if (item.Imagem.Id == id)
                    {
                        clifor.Imagens.Remove(item);
                        break;
                    }
                }

                MostraImagens();
                CmIdImagem.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na exclusão de imagem.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
                return;
            }
        }

        /// <summary>
        /// Exit button. It remembers the current lookup selections for this user and form, then
        /// closes.
        /// </summary>
        private void BtSair_Click(object sender, EventArgs e)
        {
            // The memory is keyed by the user code and the form's Name, and holds ten named
            // entries. A missing selection is stored as an empty string; the municipality code is
            // stored as the raw text.
            var memoria = new Memoria(Comum.CodUsuario, Name);
            memoria.Memorias.Add(new Tupla { C1 = "TipoContribuinte", C2 = CmTipoContribuinte.SelectedValue?.ToString()??""});
            memoria.Memorias.Add(new Tupla { C1 = "CategoriaCredito", C2 = CmCategoriaCredito.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Vendedor",         C2 = CmVendedor.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Carteira",         C2 = CmCarteira.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Territorio",       C2 = CmTerritorio.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "GrupoImpostos",    C2 = CmGrupoImposto.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "GrupoPrecos",      C2 = CmGrupoPrecos.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CodigoMunicipio",  C2 = TbCodMunicipio.Text });
            memoria.Memorias.Add(new Tupla { C1 = "Estado",           C2 = CmEstado.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Perfil",           C2 = CmPerfil.SelectedValue?.ToString() ?? "" });
            // The memory is written before Close, so the values are saved even though the form is
            // disposed right after.
            MemoriaDAL.Gravar(memoria);

            Close();
        }
    }
}
