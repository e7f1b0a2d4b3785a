/*
 * Edits the import declaration object held in nota.DI. fm_Load copies its fields into the
 * controls, and BtConfirmar_Click validates them and writes them back. fm_FormClosing then
 * publishes the outcome in Comum.Prosseguir. Because confirmado is set only after a successful
 * write, closing by Voltar, F12 or the window box leaves Prosseguir false and nota.DI unchanged.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Import declaration (DI) of an entry note with foreign CFOPs, set on nota.DI.
    /// Comum.Prosseguir tells the caller whether the step was confirmed.
    /// </summary>
    public partial class FmMVDI : Form
    {
        private readonly MV nota;
        /// <summary>
        /// Read by fm_FormClosing; it is true only once validated values have been copied into
        /// nota.DI.
        /// </summary>
        private bool confirmado = false;

        public FmMVDI(MV nota)
        {
            InitializeComponent();
            this.nota = nota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            MVDI di = nota.DI;
            CmNumeroDI.Text = di.NumeroDI.ToString();
            CmDataDI.Value = di.DataDI;
            CmLocal.Text = di.LocalDesembaraco;
            CmUF.Text = di.UfDesembaraco;
            CmDataDesembaraco.Value = di.DataDesembaraco;
            CmExportador.Text = di.CodigoExportador;
            CmVia.Text = di.ViaTransp;
            // Shown with N2 formatting, so it includes group separators; decimal.TryParse on
            // confirm accepts them under the current culture.
            CmAFRMM.Text = di.ValorAFRMM.ToString("N2");
            CmIntermediacao.Text = di.FormaIntermediacao;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            string erro = "";
            // All failed checks are gathered into one message before anything is written. For
            // example, a DI number of "0" together with a blank local gives two lines, and nota.DI
            // is left as loaded.
            if (!long.TryParse(CmNumeroDI.Text, out long numero) || numero <= 0) erro += "Número da DI inválido. " + Environment.NewLine;
            if (!decimal.TryParse(CmAFRMM.Text, out decimal afrmm)) erro += "Valor do AFRMM inválido. " + Environment.NewLine;
            if (CmLocal.Text.Trim() == "") erro += "Local de desembaraço não informado. " + Environment.NewLine;
            if (erro != "")
            {
                MessageBox.Show(Name + " - Erros na DI.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MVDI di = nota.DI;
            // Links the declaration to the note by its Seq; for a note not yet saved this is
            // whatever Seq currently holds.
            di.SeqNota = nota.Seq;
            di.NumeroDI = numero;
            // Dates are stored without their time part.
            di.DataDI = CmDataDI.Value.Date;
            di.LocalDesembaraco = CmLocal.Text.Trim();
            di.UfDesembaraco = CmUF.Text.Trim();
            di.DataDesembaraco = CmDataDesembaraco.Value.Date;
            di.CodigoExportador = CmExportador.Text.Trim();
            di.ViaTransp = CmVia.Text.Trim();
            di.ValorAFRMM = afrmm;
            di.FormaIntermediacao = CmIntermediacao.Text.Trim();
            confirmado = true;
            Close();
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11) BtConfirmar_Click(sender, e);
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }

        private void fm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, so the caller sees false unless confirmation succeeded.
            Comum.Prosseguir = confirmado;
        }
    }
}
