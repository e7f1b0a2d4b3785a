using System;
using System.Windows.Forms;
using DfeClient;
using DfeClient.NfeClient;
using DfeClient.NfseClient;
using Modelo._Util;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Servico.Fiscal;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Emission of a saved note: its NF-e is sent to SEFAZ through the fiscal documents API, the
    /// key, protocol and status come back onto the note and are stored with the returned XML, and
    /// the DANFE can be printed. boletoExibido tells the caller whether the bank slips were
    /// already shown here (this dialog shows none).
    /// </summary>
    public partial class FmMVEmissao : Form
    {
        private readonly MV nota;
        private readonly string impressora;
        public bool boletoExibido = false;

        public FmMVEmissao(MV nota, string impressora = null)
        {
            InitializeComponent();
            this.nota = nota;
            this.impressora = impressora ?? "";
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmNota.Text = "Id " + nota.Seq + "   Série " + nota.Serie.Codigo + "   Número " + nota.Numero + "   Valor " + nota.Valor.ToString("N2");
            CmResultado.Text = nota.ProtocoloNFe.Trim() != "" ? "Protocolo: " + nota.ProtocoloNFe + Environment.NewLine + "Chave: " + nota.ChaveNFE : "";
        }

        private async void BtEmitir_Click(object sender, EventArgs e)
        {
            BtEmitir.Enabled = false;
            try
            {
                MVXMLServico servico = new MVXMLServico();
                var preValidacao = MVXMLDAL.PreValidaNfe(nota);
                if (preValidacao.Count > 0)
                {
                    CmResultado.Text = string.Join(Environment.NewLine, preValidacao);
                    return;
                }
                // A service note (NFSE) goes as an NFS-e: its own INI and client.
                bool nfse = nota.EspecieNota == "NFSE";
                string arqIni = nfse ? MVXMLDAL.GeraIniNfse(nota) : servico.GeraIni(nota);
                if (arqIni == null)
                {
                    CmResultado.Text = servico.ExibeErros();
                    return;
                }
                RetornoDfe ret = nfse ? await new NfseClient("").Enviar(nota.Filial.CNPJ, arqIni) : await new NfeClient("").Enviar(nota.Filial.CNPJ, impressora, arqIni);
                nota.ChaveNFE = ret.ChNFe ?? "";
                nota.NFeResultado = ret.CStat ?? "ERR";
                // Only status 100 is an authorisation, and only its protocol (nProt) is stored
                // with the key and result; a rejection's reason is shown below, not stored.
                if (ret.CStat == "100")
                {
                    nota.ProtocoloNFe = ret.NProt ?? "";
                    MVDAL.AlterarProtocolo(nota);
                }
                bool gravado = servico.GravaConsistindoRetornoDFEdeMV(ret, nota);
                CmResultado.Text = (ret.CStat ?? "") + " " + (ret.XMotivo ?? ret.Erro ?? "") + Environment.NewLine + "Chave: " + nota.ChaveNFE + Environment.NewLine + "Protocolo: " + nota.ProtocoloNFe;
                if (!gravado && servico.TemErros()) CmResultado.Text += Environment.NewLine + servico.ExibeErros();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na emissão da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                BtEmitir.Enabled = true;
            }
        }

        private async void BtImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                if (nota.ChaveNFE.Trim() == "")
                {
                    MessageBox.Show(Name + " - A nota ainda não foi emitida.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A service note prints as its NFS-e: the series and the NFS-e number, kept as its protocol.
                RetornoDfe ret = nota.EspecieNota == "NFSE" ? await new NfseClient("").Imprimir(nota.Filial.CNPJ, nota.Serie.Codigo, nota.ProtocoloNFe) : await new NfeClient("").Imprimir(nota.Filial.CNPJ, nota.ChaveNFE, impressora);
                CmResultado.Text = ret.Resultado == DfeResult.Ok ? "DANFE enviado para impressão." : ret.Erro ?? ret.XMotivo ?? "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na impressão da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) Close();
        }
    }
}
