/*
 * Default, overridable operations of a sales channel's product API over its own product, category
 * and brand types. They cover converting a CanalProduto, reading and writing products, their
 * status and stock, and listing or writing categories and brands. Writes and existence checks
 * report false, single reads give the type's default, and list reads give a new empty list.
 */
using M = Modelo;

namespace Servico.Canais.Base
{
    /// <summary>
    /// The channel's own product API: each channel overrides what its API offers. An operation the
    /// channel does not override fails (false), and a read gives nothing.
    /// </summary>
    public partial class CanalProdutoServicoBase<TApi, TCategoriaApi, TMarcaApi>
    {
        /// <summary>
        /// This is the only default that reports a reason: errosConversao is always set to a fixed
        /// message, and the product comes back as the type's default, which is null for a class.
        /// </summary>
        public virtual TApi ConverteProdutoEmProdutoAPI(M.Comercial.CanalProduto item, out string errosConversao)
        {
            errosConversao = "Método obrigatório não implementado.";
            return default;
        }
        public virtual string RetornaIdProdutoNoCanal(TApi produtoApi) => default;
        /// <summary>
        /// Without an override there is no blank product to fill, because a reference TApi comes
        /// back null.
        /// </summary>
        public virtual TApi InstanciaProdutoApi() => default;
        public virtual TCategoriaApi RetornaCategoriaApiProdutoApi(TApi produtoApi) => default;
        public virtual TMarcaApi RetornaMarcaApiProdutoApi(TApi produtoApi) => default;
        /// <summary>
        /// False here reads the same as a category or brand that is absent from the API.
        /// </summary>
        public virtual Task<bool> ExisteCategoriaNaApiAsync(TCategoriaApi categoriaApi) => Task.FromResult(false);
        public virtual Task<bool> ExisteMarcaApiNaApiAsync(TMarcaApi marcaApi) => Task.FromResult(false);
        public virtual Task<bool> AlteraApiAsync(TApi produtoApi) => Task.FromResult(false);
        public virtual Task<bool> AlteraListaApiAsync(List<TApi> listaProdutoApi) => Task.FromResult(false);
        public virtual Task<bool> AlteraStatusApiAsync(TApi produtoApi) => Task.FromResult(false);
        public virtual Task<bool> AlteraStatusApiAsync(M.Comercial.CanalProduto canalProduto) => Task.FromResult(false);
        public virtual Task<bool> AlteraStatusApiAsync(List<TApi> produtoApi) => Task.FromResult(false);
        public virtual Task<bool> AlteraStatusApiAsync(List<M.Comercial.CanalProduto> listaCanalProduto) => Task.FromResult(false);
        public virtual Task<TApi> ConsultaApiAsync(string codigoProduto) => Task.FromResult<TApi>(default);
        /// <summary>
        /// Returns a single TApi, not a list; without an override it is the default one.
        /// </summary>
        public virtual Task<TApi> ConsultaListaApiAsync() => Task.FromResult<TApi>(default);
        public virtual Task<bool> IncluiApiAsync(TApi produtoApi) => Task.FromResult(false);
        public virtual Task<bool> IncluiListaApiAsync(List<TApi> listaProdutoApi) => Task.FromResult(false);
        /// <summary>
        /// The category and brand defaults are new empty lists, not null, so callers can iterate
        /// them without a check.
        /// </summary>
        public virtual List<M.Configuracao.CodigoNomeModelo> ConverteListaCategoriaApiEmCodigoNomeModelo(List<TCategoriaApi> listaCategoriasApi) => new List<M.Configuracao.CodigoNomeModelo>();
        public virtual Task<List<TCategoriaApi>> ListaCategoriasApiAsync() => Task.FromResult(new List<TCategoriaApi>());
        public virtual Task<List<TMarcaApi>> ListaMarcasApiAsync() => Task.FromResult(new List<TMarcaApi>());
        public virtual Task<bool> IncluiCategoriaApiAsync(TCategoriaApi categoriaApi) => Task.FromResult(false);
        public virtual Task<bool> AlteraCategoriaApiAsync(TCategoriaApi categoriaApi) => Task.FromResult(false);
        public virtual Task<bool> AlteraEstoque(M.Comercial.CanalProduto produtoCanal) => Task.FromResult(false);
        public virtual Task<bool> AlteraListaEstoque(List<M.Comercial.CanalProduto> listaProdutoCanal) => Task.FromResult(false);
    }
}
