/*
 * Takes the products of an incoming note and shows one editable grid row for each, in list order.
 * On saving, it writes each row back into the product at the same index. Each product is added
 * when its code is new, then linked to its supplier code through ProdutoTerceiroDAL unless that
 * link already exists. Failures are collected line by line without stopping the other lines, and
 * the dialog closes with OK only when no line failed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Registers the products of an incoming XML note that have no internal code yet. Each line
    /// may be given its own code, name, unit, NCM, CEST, GTIN and the proportion of the supplier's
    /// unit; on saving, the product is added (unless the code already exists) and linked to the
    /// supplier's code, which is how the note screen finds it afterwards.
    /// </summary>
    public partial class FmProdutosAuto : Form
    {
        /// <summary>
        /// Held by reference: the edits made on save go straight into these same objects.
        /// </summary>
        private readonly List<Produto> produtos;

        public FmProdutosAuto(List<Produto> produtos)
        {
            InitializeComponent();
            this.produtos = produtos;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // Row order must match produtos, since BtGravar_Click pairs row i with produtos[i];
            // the NCM is read through produto.NCM, and the proportion starts at 1.
            GridProdutos.Rows.Clear();
            foreach (Produto produto in produtos)
                GridProdutos.Rows.Add(produto.CodNoFornecedor, produto.Codigo, produto.Nome, produto.Unidade, produto.NCM.Codigo, produto.CodCest, produto.GTIN, "1");
        }

        private void BtGravar_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, otherwise its typed value would not be read
            // below.
            GridProdutos.EndEdit();
            string erros = "";
            for (int i = 0; i < produtos.Count; i++)
            {
                DataGridViewCellCollection linha = GridProdutos.Rows[i].Cells;
                Produto produto = produtos[i];
                try
                {
                    produto.Codigo = linha["Codigo"].Value?.ToString().Trim() ?? "";
                    produto.Nome = linha["Nome"].Value?.ToString().Trim() ?? "";
                    produto.Unidade = linha["Unidade"].Value?.ToString().Trim() ?? "";
                    produto.NCM.Codigo = linha["NCM"].Value?.ToString().Trim() ?? "";
                    produto.CodCest = linha["Cest"].Value?.ToString().Trim() ?? "";
                    produto.GTIN = linha["GTIN"].Value?.ToString().Trim() ?? "";
                    // Text that is not a number leaves proporcao at 0, which falls back to 1 in
                    // the link.
                    decimal.TryParse(linha["Proporcao"].Value?.ToString(), out decimal proporcao);

                    // A code that already exists skips the insert but still goes on to the link,
                    // so such rows are only linked.
                    string erro = ProdutoDAL.Existe(produto.Codigo) ? "" : ProdutoDAL.Incluir(produto);
                    if (erro == "" && !ProdutoTerceiroDAL.Existe(produto.Codigo, produto.CodFornecedor))
                    {
                        // The link takes the product's first secondary unit when it has one, else
                        // its main unit.
                        erro = ProdutoTerceiroDAL.Incluir(new ProdutoTerceiro
                        {
                            CodProduto = produto.Codigo,
                            Nome = produto.Nome,
                            CodClifor = produto.CodFornecedor,
                            CodProdutoTerceiro = produto.CodNoFornecedor,
                            Unidade = produto.Secundarios.Count > 0 ? produto.Secundarios[0].Unidade : produto.Unidade,
                            Proporcao = proporcao > 0 ? proporcao : 1
                        });
                    }
                    if (erro != "") erros += produto.CodNoFornecedor + ": " + erro + Environment.NewLine;
                }
                catch (Exception ex)
                {
                    erros += produto.CodNoFornecedor + ": " + ex.Message + Environment.NewLine;
                }
            }
            // Any error keeps the dialog open; lines already saved stay saved, and saving again
            // skips the products and links that now exist.
            if (erros != "")
            {
                MessageBox.Show(Name + " - Erro detectado na gravação.\n" + erros, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
