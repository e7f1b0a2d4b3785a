/*
 * Edits the closing data of the order that the caller places in the public field pedido. fm_Load
 * copies the order into the fields. BtConfirmar_Click checks the numbers and any changed carrier
 * code, then writes the values back to the order in memory and marks the step confirmed.
 * fm_FormClosing copies that mark to Comum.Prosseguir on every close, whether by confirm, Voltar,
 * F12 or the window itself.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Closing step of an order: freight terms, carrier, volumes and weights, and the texts, set on
    /// the order set in pedido. Comum.Prosseguir tells the caller whether the step was confirmed.
    /// </summary>
    public partial class FmPedidosFechamento : Form
    {
        /// <summary>
        /// Must be set before Load, since fm_Load dereferences it and its Transportadora.
        /// </summary>
        public Pedido pedido;
        /// <summary>
        /// Only a successful confirm sets this; every other way of closing leaves it false.
        /// </summary>
        private bool confirmado = false;

        public FmPedidosFechamento()
        {
            InitializeComponent();
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmCifFob.DisplayMember = "C2";
            CmCifFob.ValueMember = "C1";
            CmCifFob.DataSource = MV.CifFobs;
            // The list shows C2 and selects the entry whose C1 equals the order's freight code.
            CmCifFob.SelectedValue = pedido.CifFob;
            CmTransportadora.Text = pedido.Transportadora.Codigo;
            CmPlaca.Text = pedido.Transportadora.Placa;
            CmVolumes.Text = pedido.Transportadora.Volumes.ToString();
            CmPesoLiquido.Text = pedido.Transportadora.PesoLiquido.ToString("N4");
            CmPesoBruto.Text = pedido.Transportadora.PesoBruto.ToString("N4");
            CmObservacao.Text = pedido.Observacao;
            CmTextoFiscal.Text = pedido.TextoFiscal;
            CmValor.Text = pedido.Valor.ToString("N2");
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            string erro = "";
            // All three numbers are checked before anything is shown, so every parse error is
            // listed in one message.
            if (!int.TryParse(CmVolumes.Text, out int volumes)) erro += "Volumes inválidos. " + Environment.NewLine;
            if (!decimal.TryParse(CmPesoLiquido.Text, out decimal pl)) erro += "Peso líquido inválido. " + Environment.NewLine;
            if (!decimal.TryParse(CmPesoBruto.Text, out decimal pb)) erro += "Peso bruto inválido. " + Environment.NewLine;
            // A carrier code typed differently from the order's is read from its register.
            if (erro == "" && CmTransportadora.Text.Trim() != pedido.Transportadora.Codigo.Trim())
            {
                // The register is read only if the numbers parsed; the order switches to the new
                // carrier only when Ler returns an empty message.
                Transportadora t = new Transportadora { Codigo = CmTransportadora.Text.Trim() };
                string msg = TransportadoraDAL.Ler(t);
                if (msg != "") erro += msg + Environment.NewLine;
                else pedido.Transportadora = t;
            }
            if (erro != "")
            {
                MessageBox.Show(Name + " - Erros no fechamento.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // With nothing selected in the list, the order keeps its freight code.
            pedido.CifFob = CmCifFob.SelectedValue?.ToString() ?? pedido.CifFob;
            // These values go onto pedido.Transportadora, which is the newly read carrier when the
            // code was changed.
            pedido.Transportadora.Placa = CmPlaca.Text.Trim();
            pedido.Transportadora.Volumes = volumes;
            pedido.Transportadora.PesoLiquido = pl;
            pedido.Transportadora.PesoBruto = pb;
            pedido.Observacao = CmObservacao.Text;
            pedido.TextoFiscal = CmTextoFiscal.Text;
            // The order is changed only in memory; nothing is saved here.
            confirmado = true;
            Close();
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            // F11 confirms and F12 goes back; KeyPreview lets the form receive these keys from any
            // field.
            if (e.KeyCode == Keys.F11) BtConfirmar_Click(sender, e);
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }

        private void fm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, so Comum.Prosseguir is false unless BtConfirmar_Click got past
            // its checks.
            Comum.Prosseguir = confirmado;
        }
    }
}
