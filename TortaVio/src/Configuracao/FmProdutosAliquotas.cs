/*
 * Keeps tax rates per NCM in an FmCadastroGrade grid through ProdutoAliquotaDAL. Unlike the
 * sibling forms, the filter typed is used both to load rows and to seed new ones.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Dialogos2;

namespace TortaVio.Configuracao
{
    /// <summary>
    /// Tax rates by NCM (ProdutosAliquotas), kept with ProdutoAliquotaDAL.
    /// </summary>
    public class FmProdutosAliquotas : FmCadastroGrade
    {
        public FmProdutosAliquotas()
        {
            Name = "FmProdutosAliquotas";
            Text = "Alíquotas de Produtos          [FmProdutosAliquotas]";
        }

        /// <summary>
        /// Names the grid's filter NCM; its text reaches Carregar and Novo.
        /// </summary>
        protected override string Filtro => "NCM";
        protected override IList Carregar(string filtro) => ProdutoAliquotaDAL.GetTable(filtro).ToList();
        /// <summary>
        /// A new rate starts with the filter as its NCM list, or "*" when the filter is empty.
        /// </summary>
        protected override object Novo(string filtro) => new ProdutoAliquota { NCNsLista = filtro == "" ? "*" : filtro };
        protected override bool Existe(object item) => ProdutoAliquotaDAL.Existe(((ProdutoAliquota)item).Id);
        protected override string Incluir(object item) => ProdutoAliquotaDAL.Incluir((ProdutoAliquota)item);
        protected override string Alterar(object item) => ProdutoAliquotaDAL.Alterar((ProdutoAliquota)item);
        protected override string Excluir(object item) => ProdutoAliquotaDAL.Excluir((ProdutoAliquota)item);
        /// <summary>
        /// The numeric Id, as text, is the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((ProdutoAliquota)item).Id.ToString();
    }
}
