/*
 * Issues an order passed in by the caller on the report for its layout. fm_Load fills the header
 * line and sets one copy. Each of the three output buttons calls Emitir with its own mode, and
 * Emitir reports a failure from the report utility.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Configuracao.Enums;
using TortaVio._Util;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Printing of an order on the order layout configured for the user: shown on screen, sent
    /// to the printer with the number of copies given, or saved as PDF.
    /// </summary>
    public partial class FmPedidosEmissao : Form
    {
        /// <summary>
        /// Order to issue; fm_Load reads its Agente fields directly, so the order must be loaded
        /// before the dialog opens.
        /// </summary>
        private readonly Pedido pedido;

        public FmPedidosEmissao(Pedido pedido)
        {
            InitializeComponent();
            this.pedido = pedido;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmPedido.Text = "Pedido " + pedido.Id + "   " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome + "   Valor " + pedido.Valor.ToString("N2");
            CmCopias.Text = "1";
        }

        private void Emitir(EnumGeracaoFastReport modo)
        {
            // Text that fails to parse gives 0, and anything below 1 becomes 1; for example, "abc"
            // or "-2" print one copy and "3" prints three.
            int.TryParse(CmCopias.Text, out int copias);
            string resultado = UtilFastReport.GeraRelatorioModelo(pedido, null, modo, copias < 1 ? 1 : copias);
            // A null result marks a failure, and the error text is collected from
            // UtilFastReport.ExibeErros.
            if (resultado == null)
                MessageBox.Show(Name + " - Falha na emissão do pedido.\n" + UtilFastReport.ExibeErros(), "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void BtExibir_Click(object sender, EventArgs e) => Emitir(EnumGeracaoFastReport.EXIBICAO);

        private void BtImprimir_Click(object sender, EventArgs e) => Emitir(EnumGeracaoFastReport.IMPRESSAO);

        private void BtPdf_Click(object sender, EventArgs e) => Emitir(EnumGeracaoFastReport.PDF);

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
