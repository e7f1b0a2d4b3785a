using System;
using Modelo.Configuracao;

namespace TortaVio._Util
{
    /// <summary>
    /// Asks the user for one value: the box given supplies the title, the message, the value
    /// offered, its length limit and the button texts, and gets back the value typed and whether
    /// it was confirmed.
    /// </summary>
    public partial class FmBox : Form
    {
        private readonly Box box;

        public FmBox(Box box)
        {
            InitializeComponent();
            this.box = box;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            Text = box.NomeTela;
            CmMensagem.Text = box.Mensagem;
            CmValor.MaxLength = box.LimiteCaracteres;
            CmValor.Text = box.Valor;
            BtConfirmar.Text = box.TextoBotaoConfirmar;
            BtRecusar.Text = box.TextoBotaoRecusar;
            box.Confirmacao = false;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            box.Valor = CmValor.Text.Trim();
            box.Confirmacao = true;
            Close();
        }

        private void BtRecusar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
