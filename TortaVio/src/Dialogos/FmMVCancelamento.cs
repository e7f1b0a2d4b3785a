/*
 * Shows a summary of a saved note and, on confirmation, either cancels it or deletes it through
 * MVDAL. The choice and the two return options are read from the controls only when Confirmar is
 * clicked. A non-empty string from MVDAL is treated as a failure message and keeps the dialog
 * open, as does any exception; only success closes it.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Cancels or deletes a saved note, optionally returning its items to the order it served
    /// and its instalments to the finance.
    /// </summary>
    public partial class FmMVCancelamento : Form
    {
        private readonly MV nota;

        public FmMVCancelamento(MV nota)
        {
            InitializeComponent();
            this.nota = nota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmNota.Text = "Id " + nota.Seq + "   Série " + nota.Serie.Codigo + "   Número " + nota.Numero + "   Situação " + nota.StatusNome + "   Valor " + nota.Valor.ToString("N2");
            CmCancelar.Checked = true;
            // The order option starts ticked only when the note is linked to an order (IdPedido
            // above zero).
            CmVoltarPedido.Checked = nota.IdPedido > 0;
            CmVoltarFinanceiro.Checked = true;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // Blocks a note that was never saved (Seq 0) or is already cancelled (status "C")
            // before any MVDAL call.
            if (nota.Seq == 0 || nota.Status == "C")
            {
                MessageBox.Show(Name + " - Nota inexistente ou já cancelada.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Deletion takes only the order flag, so the finance checkbox has no effect when
                // Excluir is chosen.
                string erro = CmCancelar.Checked
                    ? MVDAL.Cancelar(nota, CmVoltarPedido.Checked, CmVoltarFinanceiro.Checked)
                    : MVDAL.Excluir(nota, CmVoltarPedido.Checked);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro no cancelamento.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(Name + (CmCancelar.Checked ? " - Nota cancelada." : " - Nota excluída."), "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha no cancelamento da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }
    }
}
