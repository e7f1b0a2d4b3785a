/*
 * Loads the products whose codes are typed, separated by semicolons, into a grid with a label
 * count on each row. It then prints that list through UtilFastReport with the typed layout. The
 * field etiquetas and the grid rows are kept in the same order, and printing reads the counts back
 * by index from the rows made by the last load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Persistencia.Cadastro;
using TortaVio._Util;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Product labels for the product codes typed (separated by ";"): one row a product with the
    /// number of labels, which may be changed, printed on the label layout (FRX) given.
    /// </summary>
    public partial class FmProdutosEtiquetaEmissao : Form
    {
        /// <summary>
        /// Starts empty, so printing before any load passes an empty list.
        /// </summary>
        private List<ProdutoEtiquetaImpressao> etiquetas = new List<ProdutoEtiquetaImpressao>();

        public FmProdutosEtiquetaEmissao()
        {
            InitializeComponent();
        }

        private void BtCarregar_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank pieces are dropped, so "A; ;B;" yields A and B; when none are left, the
                // previous list and grid stay.
                List<string> codigos = TbProdutos.Text.Split(';').Select(c => c.Trim()).Where(c => c != "").ToList();
                if (codigos.Count == 0) return;
                ParametrosPesquisaProduto parametros = new ParametrosPesquisaProduto();
                parametros.Codigo = new ValorClausulaSQL(codigos, EnumSQLClausulaOperador.In);
                // A null result becomes an empty list, which leaves the grid empty.
                etiquetas = ProdutoDAL.ListarEtiquetaImpressao(parametros) ?? new List<ProdutoEtiquetaImpressao>();
                GridEtiquetas.Rows.Clear();
                foreach (ProdutoEtiquetaImpressao et in etiquetas)
                {
                    // A count of zero or less is shown and printed as 1.
                    if (et.Quantidade <= 0) et.Quantidade = 1;
                    GridEtiquetas.Rows.Add(et.Codigo, et.Nome, et.Quantidade.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura das etiquetas.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtImprimir_Click(object sender, EventArgs e)
        {
            // Cells that do not parse as an integer keep the count from the load.
            for (int i = 0; i < etiquetas.Count; i++)
                if (int.TryParse(Convert.ToString(GridEtiquetas.Rows[i].Cells["Quantidade"].Value), out int q))
                    etiquetas[i].Quantidade = q;
            string resultado = UtilFastReport.GeraRelatorio(etiquetas, TbModelo.Text.Trim(), "EtiquetasProdutos", 0);
            // A null result marks a failure, and ExibeErros supplies the message.
            if (resultado == null)
                MessageBox.Show(Name + " - Falha na impressão das etiquetas.\n" + UtilFastReport.ExibeErros(), "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
