/*
 * Plugs the product brand table into FmCadastroGrade, with each override forwarding one operation
 * to ProdutoMarcaDAL after casting the row to ProdutoMarca. With no Filtro declared, Carregar
 * ignores its argument and loads every brand, and a new row starts as an empty brand.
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
    /// Product brands, kept with ProdutoMarcaDAL; a picked row hands its code back to the brand lookup.
    /// </summary>
    public class FmProdutosMarcas : FmCadastroGrade
    {
        public FmProdutosMarcas()
        {
            Name = "FmProdutosMarcas";
            Text = "Marcas de Produtos          [FmProdutosMarcas]";
        }

        protected override IList Carregar(string filtro) => ProdutoMarcaDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new ProdutoMarca();
        protected override bool Existe(object item) => ProdutoMarcaDAL.Existe(((ProdutoMarca)item).Id);
        protected override string Incluir(object item) => ProdutoMarcaDAL.Incluir((ProdutoMarca)item);
        protected override string Alterar(object item) => ProdutoMarcaDAL.Alterar((ProdutoMarca)item);
        protected override string Excluir(object item) => ProdutoMarcaDAL.Excluir((ProdutoMarca)item);
        /// <summary>
        /// Returns the brand Id as the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((ProdutoMarca)item).Id;
    }
}
