/*
 * Builds one analysis row for each product that ProdutoDAL.Listar returns for the typed category
 * and supplier filters, then binds the list to the grid. The base is the average cost when it is
 * positive, else the plain cost. Each price gets a ratio over that base from Markup, and the
 * zero-margin price divides the base by the share left after the surcharges. Any exception ends in
 * one error box, and the grid is left as it was, because it is assigned only at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Persistencia.Cadastro;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Price analysis of the active products, optionally of one category or supplier: base cost
    /// (average cost, or cost when there is none), the four prices with their markup over the base,
    /// and the zero-margin price for the surcharges typed (base * 100 / (100 - surcharges)), as the
    /// price simulator of the product screen computes it.
    /// </summary>
    public partial class FmProdutosAnalisePrecos : Form
    {
        public FmProdutosAnalisePrecos()
        {
            InitializeComponent();
        }

        private void BtPesquisar_Click(object sender, EventArgs e)
        {
            try
            {
                // Text that is not a number leaves acrescimos at 0, so the zero-margin price then
                // equals the base.
                decimal.TryParse(TbAcrescimos.Text, out decimal acrescimos);
                // Keeps the divisor 100 - acrescimos above zero; a value of 100 or more counts as
                // no surcharge.
                if (acrescimos >= 100) acrescimos = 0;
                ParametrosPesquisaProduto parametros = new ParametrosPesquisaProduto();
                // An empty box adds no clause, so that field is not filtered; a typed value
                // becomes the only entry of an IN clause.
                if (TbCategoria.Text.Trim() != "")
                    parametros.Categorias = new ValorClausulaSQL(new List<string> { TbCategoria.Text.Trim() }, EnumSQLClausulaOperador.In);
                if (TbFornecedor.Text.Trim() != "")
                    parametros.Fornecedores = new ValorClausulaSQL(new List<string> { TbFornecedor.Text.Trim() }, EnumSQLClausulaOperador.In);
                List<ClProdutoAnalise> analise = new List<ClProdutoAnalise>();
                foreach (Produto produto in ProdutoDAL.Listar(parametros))
                {
                    // Example: CustoMedio 0 and Custo 12.50 give a base of 12.50, while a
                    // CustoMedio of 11.80 would win over Custo.
                    decimal custoBase = produto.CustoMedio > 0 ? produto.CustoMedio : produto.Custo;
                    // PMZ example: a base of 8 with 20 typed gives 8 * 100 / 80 = 10, rounded to
                    // four places.
                    analise.Add(new ClProdutoAnalise
                    {
                        Id = produto.Codigo,
                        Nome = produto.Nome,
                        Fornecedor = produto.CodFornecedor ?? "",
                        Categoria = produto.Categoria?.Id ?? "",
                        Tipo = produto.Tipo ?? "",
                        Saldo = produto.Saldo,
                        Base = custoBase,
                        Preco1 = produto.PrecoVenda1,
                        Preco2 = produto.PrecoVenda2,
                        Preco3 = produto.PrecoVenda3,
                        Preco4 = produto.PrecoVenda4,
                        Preco1Mark = Markup(produto.PrecoVenda1, custoBase),
                        Preco2Mark = Markup(produto.PrecoVenda2, custoBase),
                        Preco3Mark = Markup(produto.PrecoVenda3, custoBase),
                        Preco4Mark = Markup(produto.PrecoVenda4, custoBase),
                        PMZ = decimal.Round(custoBase * 100 / (100 - acrescimos), 4)
                    });
                }
                GridAnalise.DataSource = analise;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na análise de preços.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the price over the base as a ratio, not a percentage: 15 over 10 gives 1.5, and
        /// a zero base gives 0 instead of a division by zero.
        /// </summary>
        private static decimal Markup(decimal preco, decimal custoBase) => custoBase == 0 ? 0 : decimal.Round(preco / custoBase, 4);

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
