using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Lets the user complete a postal code the lookups could not fill, and stores it: added when
    /// the CEP is new, changed when it is already registered. The record given is edited in place.
    /// </summary>
    public partial class FmCEP : Form
    {
        private readonly CEP cep;

        public FmCEP(CEP cep)
        {
            InitializeComponent();
            this.cep = cep;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            PgCEP.SelectedObject = cep;
        }

        private void BtGravar_Click(object sender, EventArgs e)
        {
            try
            {
                string erro = CEPDAL.Existe(cep.Id) ? CEPDAL.Alterar(cep) : CEPDAL.Incluir(cep);
                if (!string.IsNullOrEmpty(erro))
                {
                    MessageBox.Show(Name + " - Erro detectado na gravação.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação do CEP.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
