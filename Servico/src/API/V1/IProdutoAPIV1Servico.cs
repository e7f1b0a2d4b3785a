/*
 * Declares the product services. They convert Produto and ProdutoFilial records into API and stock
 * forms and read products by code. They list products, stock, ProdutoAliquota, images, brands and
 * categories, and they write products, brands, categories and compositions. Most listings come as
 * a full form that returns a long through its out parameter and an APartir or APartirLogg form
 * that takes ultimoNumeroProcessado. Many reads and listings have a VerificandoTabelaPreco twin
 * with the same signature. Three read-write properties hold two filters and the InativaSemPreco
 * flag on the service instance.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
    public interface IProdutoAPIV1Servico : IServicoAPIBase<ProdutoAPI,Produto>
    {
        /// <summary>
        /// These settings are set on the service instance instead of being passed to each method,
        /// so a caller configures the instance before calling any method that reads them.
        /// </summary>
        ParametrosPesquisaProduto FiltrosProduto { get; set; }

		ParametrosPesquisaClifor FiltrosCliente { get; set; }

		bool InativaSemPreco { get; set; }

		bool Gravar(ProdutoAPI produtoAPI);

		ProdutoEstoqueAPI ConverteEstoque(ProdutoFilial estoqueConverter);

		/// <summary>
		/// ConverteProduto is overloaded. A List&lt;Produto&gt; yields ProdutoAPI items, a
		/// List&lt;ProdutoFilial&gt; yields ProdutoEstoqueAPI items, the same type ConverteEstoque
		/// returns, and a single Produto yields one ProdutoAPI.
		/// </summary>
		List<ProdutoAPI> ConverteProduto(List<Produto> listaProdutosConverter);

		List<ProdutoEstoqueAPI> ConverteProduto(List<ProdutoFilial> listaProdutosConverter);

		ProdutoAPI ConverteProduto(Produto produtoConverter);

		ProdutoEstoqueAPI LerEstoque(string codigoProduto);

		ProdutoEstoqueAPI LerEstoqueVerificandoTabelaPreco(string codigoProduto);

		ProdutoAPI LerPorCodigo(string codigoProduto);

		ProdutoAPI LerPorCodigoVerificandoTabelaPreco(string codigoProduto);

		List<ProdutoAPI> Listar(out long ultimoNumeroAtualizar);

		List<ProdutoAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

		List<Modelo.Configuracao.CodigoNomeModelo> ListarCodigoNome();

		List<Modelo.Configuracao.CodigoNomeModelo> ListarCodigoNomeVerificandoTabelaPreco();

		List<Modelo.Configuracao.CodigoNomeModelo> ListarCodigoNomeAtivos();

		List<Modelo.Configuracao.CodigoNomeModelo> ListarCodigoNomeAtivosVerificandoTabelaPreco();

		/// <summary>
		/// The four code listings take no arguments and return plain string lists, and they differ
		/// only by name.
		/// </summary>
		List<string> ListarCodigos();

		List<string> ListarCodigosAtivos();

		List<string> ListarCodigosEmTabelasPrecos();

		List<string> ListarCodigosAtivosEmTabelasPrecos();

		/// <summary>
		/// This and the next listing return only codes, not full records, and they follow the same
		/// ultimoNumero pattern as the other APartirLogg listings.
		/// </summary>
		List<string> ListarCodigosEstoqueProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

		List<string> ListarCodigosProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

		List<ProdutoEstoqueAPI> ListarEstoquesAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

		List<ProdutoEstoqueAPI> ListarEstoquesVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

		List<ProdutoAliquota> ListarProdutosAliquotas(out long ultimoNumeroAtualizar);

		List<ProdutoAliquota> ListarProdutosAliquotasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

		List<ProdutoResumido> ListarResumido();

		List<ProdutoResumido> ListarResumidoVerificandoTabelaPreco();

		/// <summary>
		/// Has the same shape as Listar and returns a long through its out parameter.
		/// </summary>
		List<ProdutoAPI> ListarVerificandoTabelaPreco(out long ultimoNumeroAtualizarsss);

		List<ProdutoAPI> ListarVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

        List<ProdutoImagemAPI> ListarImagensProdutos(out long ultimoNumeroAtualizar);

        List<ProdutoImagemAPI> ListarImagensProdutosAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
        /// <summary>
        /// Reads the images of one product code and, unlike the two image listings above it, has no
        /// out value.
        /// </summary>
        List<ProdutoImagemAPI> LerImagensProduto(string codigoProduto);
        bool GravarMarca(ProdutoMarca marca);

        bool GravarMarcas(List<ProdutoMarca> listaMarca);

        List<ProdutoMarca> ListarMarcas(out long ultimoNumeroAtualizar);

        /// <summary>
        /// Brands and categories each have two kinds of listing: ListarMarcas and ListarCategorias
        /// return the full records, while the EmUso forms return CodigoNomeModelo pairs and have an
        /// APartir variant.
        /// </summary>
        List<Modelo.Configuracao.CodigoNomeModelo> ListarMarcasEmUso(out long ultimoNumeroAtualizar);

        List<Modelo.Configuracao.CodigoNomeModelo> ListarMarcasEmUsoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

        bool GravarCategoria(ProdutoCategoria categoria);

        bool GravarCategorias(List<ProdutoCategoria> listaCategorias);

        List<ProdutoCategoria> ListarCategorias(out long ultimoNumeroAtualizar);

        List<Modelo.Configuracao.CodigoNomeModelo> ListarCategoriasEmUso(out long ultimoNumeroAtualizar);

        List<Modelo.Configuracao.CodigoNomeModelo> ListarCategoriasEmUsoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);

        bool GravarComposicao(ProdutoComposicaoAPI produtoComposicaoAPI);

        bool GravarComposicoes(List<ProdutoComposicaoAPI> listaComposicaoAPI);
		/// <summary>
		/// idMV is a string that defaults to null, so the method can be called with no argument.
		/// </summary>
		List<ProdutoEtiquetaImpressao> ListarEtiquetasImpressao(string idMV = null);
	}
}
