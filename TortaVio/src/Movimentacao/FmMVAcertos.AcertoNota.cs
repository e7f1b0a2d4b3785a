/*
 * Corrects a note that is already recorded, working on the form's nota object. CmAcertarNota_Click
 * checks the id and reads the record. It then runs a long chain of MVDAL and CliforDAL consistency
 * checks, each returning "" when it accepts, and joins their messages together. If all pass, it
 * copies the screen fields onto nota and saves it through MVDAL.Acertar. Other buttons read the
 * note again by its id and open modal dialogs for service, tax, average-cost and cancellation
 * work. The delivery-address and carrier regions check fields on Leave and offer F1 searches that
 * return their choice in Comum.PesquisaColuna1, which the F1 key handlers clear first.
 */
using System;
using System.Windows.Forms;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using TortaVio._Util;
using Persistencia;
using Persistencia.Cadastro;
using Persistencia.Comercial;
using TortaVio.Pesquisa;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Formulário para acerto de notas.
    /// </summary>
    public partial class FmMVAcertos : Form
    {
        /// <summary>
        /// Checks and saves the note's editable header, transport and delivery fields. Each failed
        /// step shows its error, moves focus to BtSair and returns before anything is saved.
        /// </summary>
        private void CmAcertarNota_Click(object sender, EventArgs e)
        {
            // Parse failures or DAL exceptions in any later step land in the catch below, which
            // shows a failure box and leaves focus where it was.
            try
            {
                // Every DAL check used here returns an empty string on success, so mens stays ""
                // only while everything passes.
                string mens = "";
                //testar a consistência dos dados na própria nota!
                if (Util.ConsistirNum(CmId.Text) != "")
                {
                    // A non-empty result from Util.ConsistirNum puts the error icon on CmId and
                    // stops. The int.Parse of the id further down only runs once this check has
                    // passed.
                    CmErro.SetError(CmId, "Número de id inválido.");
                    BtSair.Focus();
                    return;
                }

                // A fresh MV with only Seq set is filled by MVDAL.Ler, which returns "" when the
                // note exists; any other text ends the handler with a message box.
                MV notaLida = new MV();

                notaLida.Seq = int.Parse(CmId.Text);
                mens = MVDAL.Ler(notaLida);
                if (mens != "")
                {
                    MessageBox.Show("Não existe a nota.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                // The branch (filial) comes from the form's nota. A rejection is shown on CmFilial
                // rather than in a message box.
                mens = MVDAL.ConsistirFilial(nota.Filial.Codigo);
                if (mens != "")
                {
                    CmErro.SetError(CmFilial, "Filial inválida ou restrita. ");
                    BtSair.Focus();
                    return;
                }

                // These three buttons are disabled before the field checks run, and nothing in
                // this handler enables them again, even when a later check fails.
                BtAjustarServico.Enabled = false;
                BtAjustarImpostos.Enabled = false;
                BtExcluir.Enabled = false;

                // All the checks run even after one has failed, so the user sees every complaint
                // at once in a single box. Example: a bad series and a bad number give two
                // messages joined into one string.
                mens = "";
                // SelectedValue?.ToString() ?? "" turns a combo with nothing selected into "", so
                // each check receives a string and never null.
                mens = mens + MVDAL.ConsistirSerie(nota.Filial.Codigo, CmSerie.SelectedValue?.ToString() ?? "", "");
                mens = mens + MVDAL.ConsistirSubserie(CmSubserie.Text);
                mens = mens + MVDAL.ConsistirNumero(CmNumero.Text);
                mens = mens + MVDAL.ConsistirEspecieNota(CmEspecie.SelectedValue?.ToString() ?? "");
                // Dates are passed as DateTime.ToString() text in the current culture. The
                // competence date and the entry/exit date are each checked against the emission
                // date.
                mens = mens + MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString());
                mens = mens + MVDAL.ConsistirDataCompetencia(CmDataEmissao.Value.ToString(), DtCompetencia.Value.ToString());
                mens = mens + MVDAL.ConsistirDataSaida(CmDataEmissao.Value.ToString(), CmDataEntrada.Value.ToString());
                mens = mens + MVDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirOperacao(nota.Fato, CmOperacao.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirTiposNota(CmTipoNota.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirEmissao(CmTipoEmissao.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirTextoFisco(CmTextoFisco.Text.Trim());
                mens = mens + MVDAL.ConsistirObservacao(CmTextoComplementar.Text.Trim());
                mens = mens + MVDAL.ConsistirTextoLivroFiscal(CmTextoLivroFiscal.Text.Trim());
                // A species starting with NFS, in any letter case, uses the service-note key
                // check; every other species uses the NFe key check. Example: "nfse" becomes
                // "NFSE" and goes to ConsistirChaveNFSe.
                string especie = CmEspecie.SelectedValue?.ToString();
                if (especie.ToUpper().StartsWith("NFS"))
                    mens = mens + MVDAL.ConsistirChaveNFSe(CmChaveNFe.Text.Trim());
                else
                    mens = mens + MVDAL.ConsistirChaveNFe(CmChaveNFe.Text.Trim());

                // The weight and volume-count texts are checked here, before they are parsed into
                // numbers further down.
                mens = mens + MVDAL.ConsistirTransportadoraPesoLiquido(CmPesoLiquido.Text);
                mens = mens + MVDAL.ConsistirTransportadoraPesoBruto(CmPesoBruto.Text);
                mens = mens + MVDAL.ConsistirTransportadora(CmTransportadora.Text);
                mens = mens + MVDAL.ConsistirTransportadoraNome(CmTranspNome.Text);
                mens = mens + MVDAL.ConsistirTransportadoraPlaca(CmTranspPlaca.Text);
                mens = mens + MVDAL.ConsistirTransportadoraEndereco(CmTranspEndereco.Text);
                mens = mens + MVDAL.ConsistirTransportadoraMunicipio(CmTranspMunicipio.Text);
                mens = mens + MVDAL.ConsistirTransportadoraEstado(CmTranspEstado.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirTransportadoraCNPJ(CmTranspCNPJ.Text);
                mens = mens + MVDAL.ConsistirTransportadoraInscricao(CmTranspInscricao.Text);
                mens = mens + MVDAL.ConsistirTransportadoraMarca(CmTranspMarcaVolume.Text);
                mens = mens + MVDAL.ConsistirTransportadoraNumeracao(CmTranspNumeracaoVolume.Text);
                mens = mens + MVDAL.ConsistirTransportadoraVia(CmTranspVia.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirTransportadoraTipo(CmTranspTipo.SelectedValue?.ToString() ?? "");
                mens = mens + MVDAL.ConsistirTransportadoraDataEntrega(CmTranspDataEntrega.Value.ToString());
                mens = mens + MVDAL.ConsistirTransportadoraVolumes(CmTranspNumeroVolumes.Text);
                mens = mens + MVDAL.ConsistirTransportadoraEspecieVolume(CmTranspEspecieVolumes.Text);
                // The delivery address is checked with CliforDAL's address rules. The CEP is not
                // part of this list; TbEntregaCEP_Leave handles it.
                mens = mens + CliforDAL.ConsistirEndereco(TbEntregaLogradouro.Text.Trim());
                mens = mens + CliforDAL.ConsistirEnderecoNumero(TbEntregaNumero.Text.Trim());
                mens = mens + CliforDAL.ConsistirEnderecoComplemento(TbEntregaComplemento.Text.Trim());
                mens = mens + CliforDAL.ConsistirBairro(TbEntregaBairro.Text.Trim());
                mens = mens + CliforDAL.ConsistirCidade(TbEntregaCidade.Text.Trim());
                mens = mens + CliforDAL.ConsistirEstado(TbEntregaEstado.SelectedValue?.ToString() ?? "");
                mens = mens + CliforDAL.ConsistirPontoReferencia(TbEntregaPontoReferencia.Text.Trim());
                mens = mens + CliforDAL.ConsistirDistrito(TbEntregaDistrito.Text.Trim());
                mens = mens + CliforDAL.ConsistirCodigoMunicipio(TbEntregaCodMunicipio.Text.Trim());
                mens = mens + CliforDAL.ConsistirHorarioEntrega(TbEntregaHorarioEntrega.Text.Trim());
                mens = mens + CliforDAL.ConsistirRota(CbRota.SelectedValue?.ToString() ?? "");


                // The lookups by id only run when every format check passed. NaturezaDAL.Ler
                // answers with a bool, while OperacaoDAL.Ler and VendedorDAL.Ler return message
                // text that is appended.
                if (mens == "")
                {
                    // These ids are written onto nota before the final check, so a failed lookup
                    // still leaves them changed on the in-memory note.
                    nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                    nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                    nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                    if (!NaturezaDAL.Ler(nota.Natureza)) mens = mens + "Não existe a natureza: " + nota.Natureza.Id;
                    mens = mens + OperacaoDAL.Ler(nota.Operacao);
                    mens = mens + VendedorDAL.Ler(nota.Vendedor);
                }

                // Every collected message goes into one box prefixed with "Consistência", and the
                // handler stops without saving.
                if (mens != "")
                {
                    MessageBox.Show("Consistência " + mens, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                // The number is parsed only after ConsistirNumero accepted the text.
                nota.Numero = int.Parse(CmNumero.Text);
                // The series is rebuilt from its code and read again, so nota.Serie is replaced by
                // a new object rather than edited in place.
                SerieNota serie = new SerieNota();
                serie.Codigo = CmSerie.SelectedValue?.ToString() ?? "";
                SerieNotaDAL.Ler(serie);

                nota.Serie = serie;
                nota.SubSerie = CmSubserie.Text.Trim();
                nota.EspecieNota = CmEspecie.SelectedValue?.ToString() ?? "";
                nota.DataEmissao = CmDataEmissao.Value;
                nota.DataCompetencia = DtCompetencia.Value;
                nota.DataEntSai = CmDataEntrada.Value;
                // When the entry/exit picker is unchecked, the fixed value on the next line is
                // stored instead of the picker's date.
                if (!CmDataEntrada.Checked)
                    nota.DataEntSai = new DateTime(1900, 01, 01);

                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                // The agent's vendor gets the same code as the note's vendor.
                nota.Agente.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.TipoNota = CmTipoNota.SelectedValue?.ToString() ?? "";
                nota.FlagEmissao = CmTipoEmissao.SelectedValue?.ToString() ?? "";
                nota.TextoFiscal = CmTextoFisco.Text.Trim();
                nota.Observacao = CmTextoComplementar.Text.Trim();
                nota.TextoLivroFiscal = CmTextoLivroFiscal.Text.Trim();
                nota.ChaveNFE = CmChaveNFe.Text.Trim();

                //truncamento dos campos decimais

                nota.Transportadora.PesoLiquido = decimal.Truncate(nota.Transportadora.PesoLiquido * 10000) / 10000;
                // Four decimal places are kept by cutting, not rounding. Example: 12.345678 ×
                // 10000 = 123456.78, truncated to 123456, then ÷ 10000 = 12.3456.
                nota.Transportadora.PesoBruto = decimal.Truncate(nota.Transportadora.PesoBruto * 10000) / 10000;
                nota.Transportadora.Cubagem = Util.Truncar(nota.Transportadora.Cubagem, 4);
                // Money fields keep two places the same way. Example: 10.239 → 1023.9 → 1023 →
                // 10.23. Truncate cuts toward zero, so -1.239 becomes -1.23.
                nota.IPI = decimal.Truncate(nota.IPI * 100) / 100;
                nota.ICMS = decimal.Truncate(nota.ICMS * 100) / 100;
                nota.ST = decimal.Truncate(nota.ST * 100) / 100;
                nota.ISS = decimal.Truncate(nota.ISS * 100) / 100;
                nota.VrMercadoria = decimal.Truncate(nota.VrMercadoria * 100) / 100;
                nota.VrServico = decimal.Truncate(nota.VrServico * 100) / 100;
                nota.VrDespesaDentro = decimal.Truncate(nota.VrDespesaDentro * 100) / 100;
                nota.Desconto = decimal.Truncate(nota.Desconto * 100) / 100;
                nota.Valor = decimal.Truncate(nota.Valor * 100) / 100;

                /*TRANSPORTE*/

                //pesos
                nota.Transportadora.PesoLiquido = decimal.Parse(CmPesoLiquido.Text);
                // decimal.Parse uses the current culture's decimal separator. Text it cannot read
                // throws into the catch block.
                nota.Transportadora.PesoBruto = decimal.Parse(CmPesoBruto.Text);
                //transportadora
                nota.Transportadora.Codigo = CmTransportadora.Text.Trim();
                nota.Transportadora.Nome = CmTranspNome.Text.Trim();
                nota.Transportadora.Placa = CmTranspPlaca.Text.Trim();
                nota.Transportadora.Variante.Logradouro = CmTranspEndereco.Text.Trim();
                // The carrier's municipality is stored as the code typed in CmTranspMunicipio, not
                // as a name.
                nota.Transportadora.Variante.CodigoMunicipio = CmTranspMunicipio.Text.Trim();
                nota.Transportadora.Variante.Estado = CmTranspEstado.SelectedValue?.ToString() ?? "";
                nota.Transportadora.CNPJ = CmTranspCNPJ.Text.Trim();
                nota.Transportadora.InscEst = CmTranspInscricao.Text.Trim();
                //volume
                nota.Transportadora.MarcaVolume = CmTranspMarcaVolume.Text.Trim();
                nota.Transportadora.NumeracaoVolume = CmTranspNumeracaoVolume.Text.Trim();
                nota.Transportadora.Via = CmTranspVia.SelectedValue?.ToString() ?? "";
                nota.Transportadora.TipoFrete = CmTranspTipo.SelectedValue?.ToString() ?? "";
                nota.Transportadora.PesoLiquido = decimal.Parse(CmPesoLiquido.Text);
                nota.Transportadora.PesoBruto = decimal.Parse(CmPesoBruto.Text);
                nota.Transportadora.DataPrevEntrega = CmTranspDataEntrega.Value;
                // int.Parse throws on empty or non-digit text, for example "" or "3,5".
                nota.Transportadora.Volumes = int.Parse(CmTranspNumeroVolumes.Text);
                nota.Transportadora.EspecieVolume = CmTranspEspecieVolumes.Text.Trim();

                //Endereco de Entrega
                nota.EnderecoEntrega.Logradouro = TbEntregaLogradouro.Text.Trim();
                // The delivery number is an int, so text such as "12A" throws a FormatException
                // here and ends in the catch block.
                nota.EnderecoEntrega.Numero = int.Parse(TbEntregaNumero.Text);
                nota.EnderecoEntrega.Complemento = TbEntregaComplemento.Text.Trim();
                nota.EnderecoEntrega.Bairro = TbEntregaBairro.Text.Trim();
                nota.EnderecoEntrega.Cidade = TbEntregaCidade.Text.Trim();
                // The CEP is copied as typed; only TbEntregaCEP_Leave looks it up.
                nota.EnderecoEntrega.CEP = TbEntregaCEP.Text.Trim();
                // By operator precedence, Trim applies only to the "" literal and not to the
                // selected value.
                nota.EnderecoEntrega.Estado = TbEntregaEstado.SelectedValue?.ToString() ?? "".Trim();
                nota.EnderecoEntrega.PontoReferencia = TbEntregaPontoReferencia.Text.Trim();
                nota.EnderecoEntrega.Distrito = TbEntregaDistrito.Text.Trim();
                nota.EnderecoEntrega.CodigoMunicipio = TbEntregaCodMunicipio.Text.Trim();
                nota.EnderecoEntrega.HorarioEntrega = TbEntregaHorarioEntrega.Text.Trim();
                nota.EnderecoEntrega.Rota.Id = CbRota.SelectedValue?.ToString() ?? "";

                // MVDAL.Acertar returns "" on success; otherwise its text is shown in the error
                // box below.
                mens = MVDAL.Acertar(nota);

                if (mens == "")
                {
                    string msg = "Nota Acertada.\n";
                    msg = msg + "\nFato: " + nota.Fato;
                    msg = msg + "\nFilial: " + nota.Filial.Codigo.Trim() + " " + nota.Filial.Nome;
                    msg = msg + "\nSérie: " + nota.Serie.Codigo;
                    msg = msg + "\nNúmero: " + nota.Numero.ToString();
                    // The value is formatted with N2, meaning two decimals and group separators in
                    // the current culture.
                    msg = msg + "\nValor: " + nota.Valor.ToString("N2");
                    msg = msg + "\nAgente: " + nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome;
                    MessageBox.Show(msg, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show(this.Name + " - Erro detectado no acerto.\n" + mens, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Focus moves to BtSair after both a success and a save error, but not after an
                // exception.
                BtSair.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na confirmação de nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the service editor on the form's nota, unless the note already has a protocol
        /// number.
        /// </summary>
        private void BtAjustarServico_Click(object sender, EventArgs e)
        {
            // A null protocol also blocks the edit, since null != "" is true in C#.
            if (nota.ProtocoloNFe != "")
            {
                MessageBox.Show("Esta nota já foi enviada para a prefeitura e não poe ser alterada.");
                return;
            }

            // The dialog receives the form's nota object itself, not a copy made here.
            FmMVServico form = new FmMVServico(nota);
            form.ShowDialog();
        }

        /// <summary>
        /// Shared handler that only forwards to UtilTortaVio.HabilitaPularCamposDataDateTimePicker;
        /// it ignores sender and e.
        /// </summary>
        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }

        /// <summary>
        /// Opens the average-cost recalculation only for a valid id whose note exists and is an
        /// entry note (Fato starting with "E").
        /// </summary>
        private void BtRecalculoCM_Click(object sender, EventArgs e)
        {
            try
            {
                string mens = "";
                //testar a consistência dos dados na própria nota!
                if (!Util.ConsistirNum(CmId.Text).Equals(""))
                {
                    CmErro.SetError(CmId, "Número de id inválido.");
                    BtSair.Focus();
                    return;
                }

                // This local nota hides the form's field of the same name for the rest of the
                // method.
                MV nota = new MV();

                nota.Seq = int.Parse(CmId.Text);
                mens = MVDAL.Ler(nota);
                if (!mens.Equals(""))
                {
                    MessageBox.Show("Não existe a nota.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                // StartsWith("E") is case-sensitive. Example: Fato "E" passes, while "S" is
                // rejected with a message.
                if (!nota.Fato.StartsWith("E"))
                {
                    MessageBox.Show("Esta nota não é de entrada.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                // The recalculation form is opened without the note; the read above serves only as
                // the gate.
                FmMVRecalculoCustoMedio form = new FmMVRecalculoCustoMedio();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha no recálculo do custo médio da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after both the normal path and the catch, but not after the early returns,
            // which set focus themselves.
            BtSair.Focus();
        }

        /// <summary>
        /// Reads the note into a local object, lets FmMVImpostos2 edit it, then saves its taxes
        /// through MVDAL.AlterarImposto.
        /// </summary>
        private void BtAjustes_Click(object sender, EventArgs e)
        {
            MV nota = new MV();
            nota.Seq = int.Parse(CmId.Text);
            string erro = MVDAL.Ler(nota);
            if (!erro.Equals(""))
            {
                CmErro.SetError(CmId, "Não existe a nota. ");
                BtSair.Focus();
                return;
            }
            // The save below uses the same object the dialog received, whatever state it holds
            // after the dialog closes. The dialog's result is not checked.
            FmMVImpostos2 form = new FmMVImpostos2(nota);
            form.ShowDialog();

            try
            {
                // An empty string from AlterarImposto means success; any other text is shown as a
                // failure.
                erro = MVDAL.AlterarImposto(nota);
                if (erro.Equals(""))
                    MessageBox.Show(this.Name + " - Ajuste de impostos realizado.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(this.Name + " - Falha na alteração de impostos de nota.\n" + erro, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na alteração de impostos de nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            BtSair.Focus();
        }

        /// <summary>
        /// Opens the average-cost recalculation directly, with no id check and no note passed in.
        /// </summary>
        private void BtAcertoCM_Click(object sender, EventArgs e)
        {
            FmMVRecalculoCustoMedio form = new FmMVRecalculoCustoMedio();
            form.ShowDialog();
            BtSair.Focus();
        }

        /// <summary>
        /// With a non-empty id, reads the note and opens the cancellation dialog on it.
        /// </summary>
        private void BtCancelar_Click(object sender, EventArgs e)
        {
            if (!CmId.Text.Equals(""))
            {
                MV nota = new MV();
                nota.Seq = int.Parse(CmId.Text);
                // The read result in mens is not checked before the dialog opens.
                string mens = MVDAL.Ler(nota);
                FmMVCancelamento form = new FmMVCancelamento(nota);
                form.ShowDialog();
                // Forms shown with ShowDialog are not disposed when they close, so Dispose is
                // called explicitly.
                form.Dispose();
            }
        }

        /// <summary>
        /// Follows the same steps as BtCancelar_Click and opens the same FmMVCancelamento dialog.
        /// </summary>
        private void BtExcluir_Click(object sender, EventArgs e)
        {
            if (!CmId.Text.Equals(""))
            {
                MV nota = new MV();
                nota.Seq = int.Parse(CmId.Text);
                string mens = MVDAL.Ler(nota);
                FmMVCancelamento form = new FmMVCancelamento(nota);
                form.ShowDialog();
                form.Dispose();
            }
        }

        #region "Endereco de Entrega"

        /// <summary>
        /// When the user leaves the delivery CEP field, looks up the CEP. On success it may offer
        /// to fill the rest of the address and pick a route; on failure it marks the field and may
        /// offer a search.
        /// </summary>
        private void TbEntregaCEP_Leave(object sender, EventArgs e)
        {
            // The error icon is cleared first, so a corrected CEP loses any earlier mark.
            this.CmErro.SetError(TbEntregaCEP, "");

            CEP cep = new CEP();
            cep.Id = this.TbEntregaCEP.Text.Trim();

            string erro = CEPDAL.Ler(cep);

            if (!erro.Equals(""))
            {
                this.CmErro.SetError(TbEntregaCEP, "CEP Inválido. " + TbEntregaCEP.Text);
                // The search offer depends on TbEntregaCodMunicipio having text, not on the CEP
                // text.
                if (!TbEntregaCodMunicipio.Text.Trim().Equals(""))
                {
                    string msg = "Não existe cep com este código." + Environment.NewLine + Environment.NewLine;
                    msg = msg + "Pesquisar por " + this.TbEntregaCEP.Text.Trim() + " no cadastro de cep?";

                    DialogResult exc = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (exc == System.Windows.Forms.DialogResult.Yes)
                    {
                        FmCEPPesq pesq = new FmCEPPesq(TbEntregaCEP.Text.Trim());
                        pesq.ShowDialog();
                        // Comum.PesquisaColuna1 is not cleared on this path; TbEntregaCEP_KeyDown
                        // clears it on every key pressed in this field.
                        if (!Comum.PesquisaColuna1.Equals(""))
                        {
                            TbEntregaCEP.Text = Comum.PesquisaColuna1;
                            TbEntregaCEP.Focus();
                            CmErro.SetError(TbEntregaCEP, "");
                            // Returning here skips the fill-in below. The new CEP is looked up
                            // when the field is left again, since focus returns to it.
                            return;
                        }
                    }
                }
            }

            if (erro.Equals(""))
            {
                // Compares with the agent's stored delivery CEP. Example: if the user retypes the
                // same CEP, nothing is asked and no route lookup happens.
                if (!nota.Agente.EnderecoEntrega.CEP.Trim().Equals(cep.Id.Trim()))
                {
                    DialogResult exc = MessageBox.Show("Atualizar o restante do endereço pelo CEP informado?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (exc == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.TbEntregaLogradouro.Text = cep.Logradouro.Trim();
                        this.TbEntregaBairro.Text = cep.Bairro.Trim();
                        this.TbEntregaCidade.Text = cep.NomeMunicipio.Trim();
                        this.TbEntregaEstado.SelectedValue = cep.Estado.Trim();
                        this.TbEntregaCodMunicipio.Text = cep.CodMunicipio.Trim();
                    }

                    // Whether or not the user accepts the fill-in, the CEP is stored on nota and a
                    // route is looked up for it.
                    nota.EnderecoEntrega.CEP = cep.Id.Trim();
                    string rota = RotaDAL.GetRotaCEP(nota.EnderecoEntrega.CEP).Trim();
                    if (!rota.Equals(""))
                    {
                        // A route is selected only when GetRotaCEP returns non-blank text;
                        // otherwise CbRota keeps its selection.
                        this.CbRota.SelectedValue = rota;
                    }
                }
            }
            // This runs whether or not the read succeeded, and fills a blank street from the cep
            // object without asking.
            if (this.TbEntregaLogradouro.Text.Trim().Equals(""))
            {
                this.TbEntregaLogradouro.Text = cep.Logradouro.Trim();
                this.TbEntregaEstado.SelectedValue = cep.Estado.Trim();
                this.TbEntregaBairro.Text = cep.Bairro.Trim();
                this.TbEntregaCidade.Text = cep.NomeMunicipio.Trim();
                this.TbEntregaCodMunicipio.Text = cep.CodMunicipio.Trim();
            }
        }

        /// <summary>
        /// Clears the search result on every key pressed in the field. F1 opens an unfiltered CEP
        /// search and copies the chosen code into the field.
        /// </summary>
        private void TbEntregaCEP_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            string tecla = e.KeyCode.ToString().Trim();
            // The key is matched by its enum name text, "F1".
            if (tecla == "F1")
            {
                FmCEPPesq form = new FmCEPPesq();
                form.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    this.TbEntregaCEP.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Works like the CEP search: clears on every key, and F1 opens the municipality search and
        /// copies the chosen code.
        /// </summary>
        private void TbEntregaCodMunicipio_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla.Equals("F1"))
            {
                FmMunicipiosPesq form = new FmMunicipiosPesq();
                form.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                    this.TbEntregaCodMunicipio.Text = Comum.PesquisaColuna1;
            }
        }

        /// <summary>
        /// Accepted codes fill the city and state from the municipality record. Rejected codes are
        /// marked and, when not blank, trigger an offer to search.
        /// </summary>
        private void TbEntregaCodMunicipio_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbEntregaCodMunicipio, "");
            if (!CliforDAL.ConsistirCodigoMunicipio(TbEntregaCodMunicipio.Text).Equals(""))
            {
                CmErro.SetError(TbEntregaCodMunicipio, "Código de Município Inválido.");
            }
            else
            {
                Municipio m = new Municipio();
                m.Codigo = TbEntregaCodMunicipio.Text.Trim();
                MunicipioDAL.Ler(m);
                TbEntregaCidade.Text = m.Nome;
                TbEntregaEstado.SelectedValue = m.Estado;
            }

            // Repeats the check above; for a rejected code, the search is offered only when the
            // text is not blank.
            if (!CliforDAL.ConsistirCodigoMunicipio(TbEntregaCodMunicipio.Text).Equals(""))
            {
                if (!this.TbEntregaCodMunicipio.Text.Trim().Equals(""))
                {
                    string msg = "Não existe município com este código." + Environment.NewLine + Environment.NewLine;
                    msg = msg + "Pesquisar por " + this.TbEntregaCodMunicipio.Text.Trim() + " no cadastro de municípios?";

                    DialogResult exc = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (exc == System.Windows.Forms.DialogResult.Yes)
                    {
                        FmMunicipiosPesq form = new FmMunicipiosPesq(TbEntregaCodMunicipio.Text.Trim());
                        form.ShowDialog();
                        if (!Comum.PesquisaColuna1.Equals(""))
                        {
                            TbEntregaCodMunicipio.Text = Comum.PesquisaColuna1;
                            // The second column of the chosen search row goes into the city field;
                            // the state combo is not changed on this path.
                            TbEntregaCidade.Text = Comum.PesquisaColuna2;
                            TbEntregaCodMunicipio.Focus();
                            CmErro.SetError(TbEntregaCodMunicipio, "");
                        }
                    }
                }
            }
        }
        #endregion
    

        #region Itens e Transportadora

        /// <summary>
        /// Builds the item grid's columns once, when the form loads. MostrarItens fills one row
        /// per item in this order.
        /// </summary>
        private void Montagem()
        {
            // The column order must match the argument order of Rows.Add in MostrarItens.
            // CmItens_DoubleClick reads Cells[0], so Item must stay first.
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Item", Name = "Item", ValueType = typeof(int), Width = 50, ReadOnly = true, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight, Format = "N0" } });
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Código", Name = "Codigo", ValueType = typeof(string), Width = 110, ReadOnly = true });
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Nome", Name = "Nome", ValueType = typeof(string), Width = 300, ReadOnly = true });
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Unid", Name = "Unidade", ValueType = typeof(string), Width = 50, ReadOnly = true });
            // Quantity and unit price show four decimals and the value shows two. Example: 1.5 is
            // shown with four decimal places under N4.
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Quant", Name = "Quantidade", ValueType = typeof(decimal), Width = 100, ReadOnly = true, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight, Format = "N4" } });
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Preço", Name = "VrUnit", ValueType = typeof(decimal), Width = 100, ReadOnly = true, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight, Format = "N4" } });
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Valor", Name = "Valor", ValueType = typeof(decimal), Width = 100, ReadOnly = true, DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight, Format = "N2" } });
            CmItens.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "CFOP", Name = "CFOP", ValueType = typeof(string), Width = 70, ReadOnly = true });
        }

        /// <summary>
        /// Rebuilds the grid from nota.Itens, so CFOP changes made in memory appear after each
        /// call. The quantity column shows QuantidadeReal.
        /// </summary>
        private void MostrarItens(MV nota)
        {
            CmItens.Rows.Clear();
            foreach (MVItem x in nota.Itens)
            {
                CmItens.Rows.Add(x.Item, x.CodSecundario, x.Nome, x.Unidade, x.QuantidadeReal, x.VrUnit, x.Valor, x.CFOP.Codigo);
            }
        }

        /// <summary>
        /// Loads the item whose Item number equals itemNota into the edit fields and returns
        /// whether one was found.
        /// </summary>
        private bool BuscaItem(int itemNota)
        {
            // The first item with a matching number wins, so with duplicate numbers later items
            // are never loaded.
            foreach (MVItem x in nota.Itens)
            {
                if (x.Item == itemNota)
                {
                    CmItem.Text = x.Item.ToString();
                    CmCodigo.Text = x.CodSecundario;
                    CmNome.Text = x.Nome;
                    // Unit and CFOP are chosen by SelectedValue, so they only show when the combos
                    // contain those values.
                    CmUnidade.SelectedValue = x.Unidade;
                    CmQuantidade.Text = x.QuantidadeReal.ToString();
                    CmVrUnitario.Text = x.VrUnit.ToString();
                    CmValor.Text = x.Valor.ToString();
                    CmCFOP.SelectedValue = x.CFOP.Codigo;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the double-clicked row's item as if its number had been typed, by reusing
        /// CmItem_Leave.
        /// </summary>
        private void CmItens_DoubleClick(object sender, EventArgs e)
        {
            // CurrentCell is null when the grid has no rows, and then nothing happens.
            if (CmItens.CurrentCell == null) return;
            CmItem.Text = (CmItens.Rows[CmItens.CurrentCell.RowIndex].Cells[0].Value?.ToString() ?? "").Trim();
            CmItem_Leave(sender, e);
        }

        private void CmItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmItem, "");
            // The || short-circuits, so int.Parse and BuscaItem only run once ConsistirNum has
            // accepted the text with these limits.
            if (Util.ConsistirNum(CmItem.Text, 0, 1, 999999) != "" || !BuscaItem(int.Parse(CmItem.Text)))
            {
                CmErro.SetError(CmItem, "Item inválido");
            }
        }

        /// <summary>
        /// Puts the CFOP chosen in CmCFOP on the item in CmItem. The change is recorded with the
        /// rest of the note by CmAcertarNota_Click.
        /// </summary>
        private void CmAlterarItem_Click(object sender, EventArgs e)
        {
            CmErro.SetError(CmItem, "");
            if (Util.ConsistirNum(CmItem.Text, 0, 1, 999999) != "")
            {
                CmErro.SetError(CmItem, "Item inválido");
                return;
            }
            // Find returns the first item with that number, or null when none matches.
            MVItem item = nota.Itens.Find(x => x.Item == int.Parse(CmItem.Text));
            if (item == null)
            {
                CmErro.SetError(CmItem, "Item inválido");
                return;
            }
            // The grid is refreshed only when the CFOP was accepted.
            if (AlterarCFOP(item)) MostrarItens(nota);
        }

        /// <summary>
        /// Puts the CFOP chosen in CmCFOP on every item of the note.
        /// </summary>
        private void CmCFOPEditar_Click(object sender, EventArgs e)
        {
            // The check inside AlterarCFOP gets the same three arguments for every item. The loop
            // stops at the first rejection, leaving the remaining items unchanged.
            foreach (MVItem item in nota.Itens)
            {
                if (!AlterarCFOP(item)) break;
            }
            MostrarItens(nota);
        }

        /// <summary>
        /// Checks the CFOP chosen in CmCFOP against the note's fato and type. On success it gives
        /// the item a new CFOP object filled by CFOPDAL.Ler. Only the in-memory item changes here.
        /// </summary>
        private bool AlterarCFOP(MVItem item)
        {
            CmErro.SetError(CmCFOP, "");
            string cfop = CmCFOP.SelectedValue?.ToString() ?? "";
            string mens = MVDAL.ConsistirCFOP(nota.Fato, cfop, nota.TipoNota);
            if (mens != "")
            {
                CmErro.SetError(CmCFOP, mens);
                return false;
            }
            // A new object replaces the old one instead of editing it, so any other reference to
            // the previous CFOP object keeps its values.
            item.CFOP = new CFOP();
            item.CFOP.Codigo = cfop;
            CFOPDAL.Ler(item.CFOP);
            return true;
        }

        /// <summary>
        /// F1 opens the carrier search and copies the chosen code into CmTransportadora.
        /// </summary>
        private void CmTransportadora_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                // With the using declaration, the search form is disposed when the method ends.
                using var frm = new FmTransportadorasPesq();
                frm.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                    CmTransportadora.Text = Comum.PesquisaColuna1;
            }
        }

        /// <summary>
        /// A valid carrier fills the carrier fields from its record; an invalid one is only marked.
        /// </summary>
        private void CmTransportadora_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTransportadora, "");
            try
            {
                if (MVDAL.ConsistirTransportadora(CmTransportadora.Text.Trim()) != "")
                {
                    CmErro.SetError(CmTransportadora, "Transportadora Inválida.");
                    return;
                }
                Transportadora local = new Transportadora();
                local.Codigo = CmTransportadora.Text.Trim();
                // Only the carrier's name, plate, address, state, CNPJ, state registration,
                // transport route and freight type are refreshed. The municipality and volume
                // fields keep what the user typed.
                TransportadoraDAL.Ler(local);
                CmTranspNome.Text = local.Nome;
                CmTranspPlaca.Text = local.Placa;
                CmTranspEndereco.Text = local.Variante.Logradouro;
                CmTranspEstado.SelectedValue = local.Variante.Estado;
                CmTranspCNPJ.Text = local.CNPJ;
                CmTranspInscricao.Text = local.InscEst;
                CmTranspVia.SelectedValue = local.Via;
                CmTranspTipo.SelectedValue = local.TipoFrete;
            }
            catch (Exception erro)
            {
                // Exceptions from the check or the read are shown here; the fields may already be
                // partly filled.
                MessageBox.Show(this.Name + " - Falha na leitura de transportadora.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// F1 opens the municipality search and copies the chosen code into CmTranspMunicipio.
        /// </summary>
        private void CmTranspMunicipio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                FmMunicipiosPesq form = new FmMunicipiosPesq();
                form.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                    CmTranspMunicipio.Text = Comum.PesquisaColuna1;
            }
        }

        /// <summary>
        /// An accepted non-blank code sets the carrier's state from the municipality record. Blank
        /// text that the check accepts leaves the state as it is.
        /// </summary>
        private void CmTranspMunicipio_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTranspMunicipio, "");
            if (MVDAL.ConsistirTransportadoraMunicipio(CmTranspMunicipio.Text) != "")
            {
                CmErro.SetError(CmTranspMunicipio, "Código de Município Inválido.");
                return;
            }
            if (CmTranspMunicipio.Text.Trim() != "")
            {
                Municipio m = new Municipio();
                m.Codigo = CmTranspMunicipio.Text.Trim();
                MunicipioDAL.Ler(m);
                CmTranspEstado.SelectedValue = m.Estado;
            }
        }
        #endregion
    }
}
