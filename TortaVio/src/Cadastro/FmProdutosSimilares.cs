/*
 * Edits the similar products of one product through FmCadastroGrade, filtered by the product code.
 * Loading works differently from the sibling grids: ProdutoSimilarDAL.GetTable fills the Similares
 * list of a Produto built only for that purpose, and that list is what the grid gets. Every other
 * operation forwards to ProdutoSimilarDAL.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Dialogos2;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Similar products of one product, kept with ProdutoSimilarDAL.
    /// </summary>
    public class FmProdutosSimilares : FmCadastroGrade
    {
        public FmProdutosSimilares()
        {
            Name = "FmProdutosSimilares";
            Text = "Produtos Similares          [FmProdutosSimilares]";
        }

        protected override string Filtro => "Produto";
        protected override IList Carregar(string filtro)
        {
            // Only the code is set before the call, and the value GetTable returns is not used;
            // the result is read from produto.Similares.
            Produto produto = new Produto { Codigo = filtro };
            ProdutoSimilarDAL.GetTable(produto);
            return produto.Similares;
        }
        /// <summary>
        /// The filtered product is the original; the similar product's code is typed on the row.
        /// </summary>
        protected override object Novo(string filtro) => new ProdutoSimilar { CodOriginal = filtro };
        /// <summary>
        /// Existence is checked on the original and similar codes together.
        /// </summary>
        protected override bool Existe(object item) => ProdutoSimilarDAL.Existe(((ProdutoSimilar)item).CodOriginal, ((ProdutoSimilar)item).CodSimilar);
        protected override string Incluir(object item) => ProdutoSimilarDAL.Incluir((ProdutoSimilar)item);
        protected override string Alterar(object item) => ProdutoSimilarDAL.Alterar((ProdutoSimilar)item);
        protected override string Excluir(object item) => ProdutoSimilarDAL.Excluir((ProdutoSimilar)item);
        protected override string Codigo(object item) => ((ProdutoSimilar)item).CodSimilar;
    }
}
