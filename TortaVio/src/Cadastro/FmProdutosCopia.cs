using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Registers a new product as a copy of an existing one under a new code (and name, when one
    /// is typed). What belongs to the original only - its own codes and its stock by branch and
    /// cost centre - is not copied; ProdutoDAL.Incluir builds the new main code.
    /// </summary>
    public partial class FmProdutosCopia : Form
    {
        public FmProdutosCopia()
        {
            InitializeComponent();
        }

        private void BtCopiar_Click(object sender, EventArgs e)
        {
            try
            {
                Produto produto = new Produto { Codigo = TbOrigem.Text.Trim() };
                string erro = ProdutoDAL.Ler(produto);
                if (erro == "" && ProdutoDAL.Existe(TbNovo.Text.Trim()))
                    erro = "Já existe o produto " + TbNovo.Text.Trim();
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro detectado.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                produto.Codigo = TbNovo.Text.Trim();
                if (TbNome.Text.Trim() != "") produto.Nome = TbNome.Text.Trim();
                produto.Secundarios = new List<ProdutoSecundario>();
                produto.ProdutosFiliais = new List<ProdutoFilial>();
                produto.ProdutosCCustos = new List<ProdutoCCusto>();
                foreach (ProdutoComposicao componente in produto.Componentes) componente.CodProduto = produto.Codigo;
                erro = ProdutoDAL.Incluir(produto);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro detectado na gravação.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show("Produto " + produto.Codigo + " incluído.", "Cópia de Produto");
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na cópia do produto.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
