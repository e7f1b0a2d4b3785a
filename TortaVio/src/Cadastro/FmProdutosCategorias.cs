/*
 * Plugs the product category table into the grid editor FmCadastroGrade: each override forwards
 * one operation to ProdutoCategoriaDAL, casting the row object to ProdutoCategoria. No Filtro is
 * declared, so Carregar ignores its argument and loads the whole table, and a new row starts as an
 * empty category.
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
    /// Product categories, kept with ProdutoCategoriaDAL.
    /// </summary>
    public class FmProdutosCategorias : FmCadastroGrade
    {
        public FmProdutosCategorias()
        {
            Name = "FmProdutosCategorias";
            Text = "Categorias de Produtos          [FmProdutosCategorias]";
        }

        protected override IList Carregar(string filtro) => ProdutoCategoriaDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new ProdutoCategoria();
        protected override bool Existe(object item) => ProdutoCategoriaDAL.Existe(((ProdutoCategoria)item).Id);
        protected override string Incluir(object item) => ProdutoCategoriaDAL.Incluir((ProdutoCategoria)item);
        protected override string Alterar(object item) => ProdutoCategoriaDAL.Alterar((ProdutoCategoria)item);
        protected override string Excluir(object item) => ProdutoCategoriaDAL.Excluir((ProdutoCategoria)item);
        /// <summary>
        /// Returns the category Id as the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((ProdutoCategoria)item).Id;
    }
}
