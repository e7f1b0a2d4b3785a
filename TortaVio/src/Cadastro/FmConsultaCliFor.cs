/*
 * A modal lookup that starts with DialogResult Cancel. It turns to OK only through CmEditar, and
 * only after a consultation has stored a result in retCadastro. Consultar strips the document to
 * its digits and calls NfeClient.ConsultarCad with Comum.FilialCNPJ, the typed UF, the digits and
 * the document kind.
 */
using System;
using System.Windows.Forms;
using DfeClient.NfeClient;
using Modelo.Cadastro;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Asks the tax authority's register (through the DF-e service) for a CNPJ/CPF in a state and
    /// shows what it returns. CmEditar (the caller names it) accepts the data, handed back in
    /// retCadastro; leaving cancels.
    /// </summary>
    public partial class FmConsultaCliFor : Form
    {
        /// <summary>
        /// Null until a consultation succeeds. A later failed consultation keeps the earlier
        /// result.
        /// </summary>
        public RetornoCad retCadastro;

        public FmConsultaCliFor(string cnpj, string uf)
        {
            InitializeComponent();
            TbDocumento.Text = cnpj ?? "";
            TbUF.Text = uf ?? "";
            // Cancel is preset, so closing the window any other way reports no choice.
            DialogResult = DialogResult.Cancel;
        }

        private async void BtConsultar_Click(object sender, EventArgs e)
        {
            try
            {
                // Example: "12.345.678/0001-90" becomes "12345678000190", 14 digits, and is sent
                // as CNPJ. "123.456.789-09" gives 11 digits and is sent as CPF. Any other length,
                // including empty, is sent as CNPJ.
                string documento = new string(Array.FindAll(TbDocumento.Text.ToCharArray(), char.IsDigit));
                RespCadastro resp = await new NfeClient("").ConsultarCad(Comum.FilialCNPJ ?? "", TbUF.Text, documento, documento.Length == 11 ? "CPF" : "CNPJ");
                // A missing response, missing register data or any error text counts as not found.
                // The message shows the error first, else the reason text.
                if (resp?.retornoCad == null || !string.IsNullOrEmpty(resp.retornoDfe?.Erro))
                {
                    MessageBox.Show(Name + " - Cadastro não localizado.\n" + (resp?.retornoDfe?.Erro ?? resp?.retornoDfe?.XMotivo ?? ""), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                retCadastro = resp.retornoCad;
                PgCadastro.SelectedObject = retCadastro;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na consulta do cadastro.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CmEditar_Click(object sender, EventArgs e)
        {
            // Editar does nothing until a consultation has succeeded.
            if (retCadastro == null) return;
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
