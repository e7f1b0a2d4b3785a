/*
 * Edits the serial numbers of one note item as lines of text. fm_Load shows the current list, and
 * confirming replaces that list with the typed lines. Closing by any route reports through
 * Comum.Prosseguir whether confirmation happened.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Serial numbers of an item, one a line, handed back in item.Series. Comum.Prosseguir tells
    /// the caller whether they were confirmed.
    /// </summary>
    public partial class FmMVSeries : Form
    {
        private readonly MV nota;
        private readonly MVItem item;
        private bool confirmado = false;

        public FmMVSeries(MV nota, MVItem item)
        {
            InitializeComponent();
            this.nota = nota;
            this.item = item;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmProduto.Text = item.Produto.Codigo.Trim() + " - " + item.Produto.Nome + "   Quantidade: " + item.QuantidadeReal.ToString("N0");
            CmSeries.Lines = item.Series.ToArray();
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch, trimming each line and dropping blank ones; lines
            // "A1 ", "", " B2" give ["A1", "B2"].
            item.Series.Clear();
            foreach (string linha in CmSeries.Lines)
                if (linha.Trim() != "") item.Series.Add(linha.Trim());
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
            // confirmado is set only by BtConfirmar_Click, so Voltar, F12 or the window's close
            // box leave Comum.Prosseguir false.
            Comum.Prosseguir = confirmado;
        }
    }
}
