using System;
using System.Windows.Forms;
using DfeClient.GtinClient;
using Modelo.Cadastro;

namespace TortaVio.Ferramentas
{
    /// <summary>
    /// Shows what the national barcode register (through the DF-e service) holds for a GTIN. The
    /// caller copies Nome and NCM into the product when their "use" boxes are ticked.
    /// </summary>
    public partial class FmExibeConsultaEAN : Form
    {
        private readonly string gtin;

        public string Nome { get; private set; }
        public string NCM { get; private set; }

        public FmExibeConsultaEAN(string gtin)
        {
            InitializeComponent();
            this.gtin = gtin;
        }

        private async void fm_Load(object sender, EventArgs e)
        {
            LbGtin.Text = "GTIN " + gtin;
            try
            {
                RespGtin resp = await new GtinClient("").ConsultarGtin(Comum.FilialCNPJ ?? "", gtin);
                if (resp?.retornoGtin == null || !string.IsNullOrEmpty(resp.retornoDfe?.Erro))
                {
                    LbGtin.Text += " - não localizado. " + (resp?.retornoDfe?.Erro ?? resp?.retornoDfe?.XMotivo ?? "");
                    return;
                }
                TbNome.Text = Nome = resp.retornoGtin.Nome;
                TbNCM.Text = NCM = resp.retornoGtin.Ncm;
            }
            catch (Exception ex)
            {
                LbGtin.Text += " - falha na consulta. " + ex.Message;
            }
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
