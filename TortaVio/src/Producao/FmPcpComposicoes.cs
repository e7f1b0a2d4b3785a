using System.Collections;
using System.Collections.Generic;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using TortaVio.Dialogos2;

namespace TortaVio.Producao
{
    /// <summary>
    /// The composition (components, quantities, batch and loss) of one product. ProdutoDAL keeps
    /// the composition as a whole, so every save or removal writes the full list.
    /// </summary>
    public class FmPcpComposicoes : FmCadastroGrade
    {
        private Produto produto = new Produto();

        public FmPcpComposicoes()
        {
            Name = "FmPcpComposicoes";
            Text = "Composições          [FmPcpComposicoes]";
        }

        protected override string Filtro => "Produto";
        protected override IList Carregar(string filtro)
        {
            produto = new Produto { Codigo = filtro };
            ProdutoDAL.AgregarComposicao(produto);
            return produto.Componentes;
        }
        protected override object Novo(string filtro) => new ProdutoComposicao { CodProduto = produto.Codigo };
        protected override bool Existe(object item) => true;
        protected override string Excluir(object item)
        {
            produto.Componentes.Remove((ProdutoComposicao)item);
            return ProdutoDAL.AtualizacaoComponentes(produto);
        }
        protected override string Gravar(IList lista, ICollection<object> alterados) => ProdutoDAL.AtualizacaoComponentes(produto);
        protected override string Codigo(object item) => ((ProdutoComposicao)item).CodComponente;
    }
}
