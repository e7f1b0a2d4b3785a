/*
 * Dialog that queries a GTIN through GtinClient with the branch CNPJ (empty when unset) and shows
 * the returned record in the property grid. Confirmar closes with OK and leaves the record in
 * retGtin. A failed lookup leaves retGtin unchanged, so Confirmar only closes once some lookup has
 * succeeded.
 */
using System;
using System.Windows.Forms;
using DfeClient.GtinClient;
using Modelo.Cadastro;

namespace TortaVio.Comercial
{
    /// <summary>
    /// Looks a GTIN up in the national barcode register (through the DF-e service) and, when
    /// confirmed, hands the name, NCM and CEST found back in retGtin.
    /// </summary>
    public partial class FmConsultaGtin : Form
    {
        /// <summary>
        /// Null until a lookup succeeds; afterwards it holds the last successful result.
        /// </summary>
        public RetornoGtin retGtin;

        public FmConsultaGtin()
        {
            InitializeComponent();
        }

        private async void BtConsultar_Click(object sender, EventArgs e)
        {
            try
            {
                RespGtin resp = await new GtinClient("").ConsultarGtin(Comum.FilialCNPJ ?? "", TbGtin.Text);
                // The GTIN counts as not found when no record came back or when the service
                // reported an error. The message shows that error, otherwise XMotivo.
                if (resp?.retornoGtin == null || !string.IsNullOrEmpty(resp.retornoDfe?.Erro))
                {
                    MessageBox.Show(Name + " - GTIN não localizado.\n" + (resp?.retornoDfe?.Erro ?? resp?.retornoDfe?.XMotivo ?? ""), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                retGtin = resp.retornoGtin;
                PgGtin.SelectedObject = retGtin;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na consulta do GTIN.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // Without a successful lookup, Confirmar does nothing and the dialog stays open.
            if (retGtin == null) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
