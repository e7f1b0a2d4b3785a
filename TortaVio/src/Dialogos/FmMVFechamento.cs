/*
 * Edits the closing data of a note. On load, the fields are filled from the note, with the weights
 * at four decimals and the value at two. Confirm checks volumes and weights, and only if they
 * parse reads the typed carrier from its register; any error is shown and the note is left
 * unchanged. Otherwise the carrier that was read replaces the note's carrier, the remaining fields
 * are written onto it and onto the note, and confirmado is set before Close, so fm_FormClosing
 * hands true to Comum.Prosseguir.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Closing step of a note: freight terms, carrier, volumes and weights, and the texts, set on
    /// the note it is given. Comum.Prosseguir tells the caller whether the step was confirmed.
    /// </summary>
    public partial class FmMVFechamento : Form
    {
        private readonly MV nota;
        private bool confirmado = false;

        public FmMVFechamento(MV nota)
        {
            InitializeComponent();
            this.nota = nota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // DisplayMember and ValueMember are set before DataSource, so the list binds showing
            // C2 and selecting by C1.
            CmCifFob.DisplayMember = "C2";
            CmCifFob.ValueMember = "C1";
            CmCifFob.DataSource = MV.CifFobs;
            CmCifFob.SelectedValue = nota.CifFob;
            CmTransportadora.Text = nota.Transportadora.Codigo;
            CmPlaca.Text = nota.Transportadora.Placa;
            CmVolumes.Text = nota.Transportadora.Volumes.ToString();
            // "N4" follows the current culture, so in pt-BR 1234.5 shows as "1.234,5000", and
            // decimal.TryParse reads it back under the same culture, group separator included.
            CmPesoLiquido.Text = nota.Transportadora.PesoLiquido.ToString("N4");
            CmPesoBruto.Text = nota.Transportadora.PesoBruto.ToString("N4");
            CmObservacao.Text = nota.Observacao;
            CmTextoFiscal.Text = nota.TextoFiscal;
            CmValor.Text = nota.Valor.ToString("N2");
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            string erro = "";
            // Every check runs, so all invalid fields are reported together.
            if (!int.TryParse(CmVolumes.Text, out int volumes)) erro += "Volumes inválidos. " + Environment.NewLine;
            if (!decimal.TryParse(CmPesoLiquido.Text, out decimal pl)) erro += "Peso líquido inválido. " + Environment.NewLine;
            if (!decimal.TryParse(CmPesoBruto.Text, out decimal pb)) erro += "Peso bruto inválido. " + Environment.NewLine;
            // The carrier typed is read from its register (a new note holds only its code).
            if (erro == "")
            {
                Transportadora t = new Transportadora { Codigo = CmTransportadora.Text.Trim() };
                string msg = TransportadoraDAL.Ler(t);
                // Ler returns "" on success; only then does the carrier that was read replace the
                // note's.
                if (msg != "") erro += msg + Environment.NewLine;
                else nota.Transportadora = t;
            }
            if (erro != "")
            {
                MessageBox.Show(Name + " - Erros no fechamento.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // When nothing is selected, the note keeps its previous freight term.
            nota.CifFob = CmCifFob.SelectedValue?.ToString() ?? nota.CifFob;
            // These values go onto the carrier that was just read and assigned, not onto the one
            // the note had on load.
            nota.Transportadora.Placa = CmPlaca.Text.Trim();
            nota.Transportadora.Volumes = volumes;
            nota.Transportadora.PesoLiquido = pl;
            nota.Transportadora.PesoBruto = pb;
            nota.Observacao = CmObservacao.Text;
            nota.TextoFiscal = CmTextoFiscal.Text;
            // FormClosing reads confirmado, so it must be set before Close.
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
            // This runs on every close, including the window's close box, so any close other than
            // a successful confirm hands false.
            Comum.Prosseguir = confirmado;
        }
    }
}
