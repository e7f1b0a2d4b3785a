using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Financeiro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Prepares a note read from the register to be saved again as a new one: what belongs only
    /// to the original (number, NF-e key and protocol, the accounts of its instalments) is
    /// cleared however the dialog is closed, and the items or the instalments are kept or
    /// dropped as chosen (both kept unless unticked).
    /// </summary>
    public partial class FmMVCopia : Form
    {
        private readonly MV nota;

        public FmMVCopia(MV nota)
        {
            InitializeComponent();
            this.nota = nota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmNota.Text = "Id " + nota.Seq + "   Série " + nota.Serie.Codigo + "   Número " + nota.Numero + "   " + nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome;
            CmItens.Checked = true;
            CmFinanceiro.Checked = true;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_FormClosing(object sender, FormClosingEventArgs e)
        {
            nota.Numero = 0;
            nota.ChaveNFE = "";
            nota.ProtocoloNFe = "";
            nota.NFeResultado = "";
            nota.NFeMotivo = "";
            nota.DataEmissao = DateTime.Now.Date;
            nota.DataDigitacao = DateTime.Now.Date;
            nota.Servico.NumeroRPS = 0;
            if (!CmItens.Checked)
            {
                nota.Itens.Clear();
                nota.Lotes.Clear();
            }
            if (CmFinanceiro.Checked)
            {
                foreach (Conta parc in nota.Parcelas)
                {
                    parc.Numero = 0;
                    parc.Situacao = "A";
                    parc.SituacaoNome = "Aberta";
                }
            }
            else
                nota.Parcelas.Clear();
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
    }
}
