/*
 * Edits the serial numbers of one product through FmCadastroGrade, with the product code as the
 * filter. Each override forwards to ProdutoSerieDAL, and a serial is checked for existence by its
 * product code and serial code together.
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
    /// Serial numbers of one product, kept with ProdutoSerieDAL.
    /// </summary>
    public class FmProdutosSeries : FmCadastroGrade
    {
        public FmProdutosSeries()
        {
            Name = "FmProdutosSeries";
            Text = "Séries de Produtos          [FmProdutosSeries]";
        }

        protected override string Filtro => "Produto";
        protected override IList Carregar(string filtro) => ProdutoSerieDAL.GetTable(filtro).ToList();
        /// <summary>
        /// New rows are tied to the filtered product; the serial code is left for the user to type.
        /// </summary>
        protected override object Novo(string filtro) => new ProdutoSerie { CodProduto = filtro };
        protected override bool Existe(object item) => ProdutoSerieDAL.Existe(((ProdutoSerie)item).CodProduto, ((ProdutoSerie)item).CodSerie);
        protected override string Incluir(object item) => ProdutoSerieDAL.Incluir((ProdutoSerie)item);
        protected override string Alterar(object item) => ProdutoSerieDAL.Alterar((ProdutoSerie)item);
        protected override string Excluir(object item) => ProdutoSerieDAL.Excluir((ProdutoSerie)item);
        /// <summary>
        /// Returns the serial code, not the product, as the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((ProdutoSerie)item).CodSerie;
    }
}
