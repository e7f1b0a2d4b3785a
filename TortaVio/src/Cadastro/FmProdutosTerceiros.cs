/*
 * Edits the supplier codes of one product through FmCadastroGrade, filtered by the product code,
 * with each operation forwarded to ProdutoTerceiroDAL. A row's existence is checked by product and
 * supplier, while the code it reports is the supplier's own code for the product.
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
    /// Suppliers' codes of one product (ProdutosTerceiros), kept with ProdutoTerceiroDAL.
    /// </summary>
    public class FmProdutosTerceiros : FmCadastroGrade
    {
        public FmProdutosTerceiros()
        {
            Name = "FmProdutosTerceiros";
            Text = "Códigos de Terceiros          [FmProdutosTerceiros]";
        }

        protected override string Filtro => "Produto";
        protected override IList Carregar(string filtro) => ProdutoTerceiroDAL.GetTable(filtro).ToList();
        protected override object Novo(string filtro) => new ProdutoTerceiro { CodProduto = filtro };
        /// <summary>
        /// Keyed by product and CodClifor only, so the supplier's product code takes no part in the
        /// check.
        /// </summary>
        protected override bool Existe(object item) => ProdutoTerceiroDAL.Existe(((ProdutoTerceiro)item).CodProduto, ((ProdutoTerceiro)item).CodClifor);
        protected override string Incluir(object item) => ProdutoTerceiroDAL.Incluir((ProdutoTerceiro)item);
        protected override string Alterar(object item) => ProdutoTerceiroDAL.Alterar((ProdutoTerceiro)item);
        protected override string Excluir(object item) => ProdutoTerceiroDAL.Excluir((ProdutoTerceiro)item);
        /// <summary>
        /// Returns the supplier's code for the product, which FmProdutosAuto fills from the note's
        /// CodNoFornecedor.
        /// </summary>
        protected override string Codigo(object item) => ((ProdutoTerceiro)item).CodProdutoTerceiro;
    }
}
