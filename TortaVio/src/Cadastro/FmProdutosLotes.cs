/*
 * Edits the lots of one product through FmCadastroGrade, filtered by the product code. A new row
 * gets the next lot code from ProdutoLoteDAL.GetProximo, moved past any code already on a grid
 * row. Each operation forwards to ProdutoLoteDAL, and existence is checked on the product and lot
 * codes together.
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
    /// Lots of one product, kept with ProdutoLoteDAL.
    /// </summary>
    public class FmProdutosLotes : FmCadastroGrade
    {
        public FmProdutosLotes()
        {
            Name = "FmProdutosLotes";
            Text = "Lotes de Produtos          [FmProdutosLotes]";
        }

        protected override string Filtro => "Produto";
        protected override IList Carregar(string filtro) => ProdutoLoteDAL.GetTable(filtro).ToList();
        protected override object Novo(string filtro)
        {
            // the rows added and not saved yet count as well: the next code is one no row has
            string lote = ProdutoLoteDAL.GetProximo(filtro);
            while (GridDados.Rows.Cast<DataGridViewRow>().Any(r => ((ProdutoLote)r.DataBoundItem).CodLote?.Trim() == lote)) lote = Modelo._Util.Util.Aproximar(lote);
            return new ProdutoLote { CodProduto = filtro, CodLote = lote };
        }
        /// <summary>
        /// Existence takes both the product code and the lot code.
        /// </summary>
        protected override bool Existe(object item) => ProdutoLoteDAL.Existe(((ProdutoLote)item).CodProduto, ((ProdutoLote)item).CodLote);
        protected override string Incluir(object item) => ProdutoLoteDAL.Incluir((ProdutoLote)item);
        protected override string Alterar(object item) => ProdutoLoteDAL.Alterar((ProdutoLote)item);
        protected override string Excluir(object item) => ProdutoLoteDAL.Excluir((ProdutoLote)item);
        /// <summary>
        /// The lot code, not the product, is the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((ProdutoLote)item).CodLote;
    }
}
