/*
 * Connects the product catalogue of one sales channel to the Wave API, using three clients:
 * products, categories and stock. The base class drives the work, and this class supplies
 * Wave-specific conversion, lookups and calls. A Wave request carries a batch: a WaveProdutoLista
 * whose Produto list can hold several products, so the list-of-batches overloads throw and callers
 * put several products in one batch instead. Category and brand lists are cached in base fields
 * and loaded lazily. Each API method records client or exception errors through AdicionaErro under
 * an id string, and reports failure as false or null instead of throwing.
 */
using DfeClient.Canal.Wave.Produto;
using Modelo;
using Modelo.Canais.Wave.Produto;
using Modelo.Comercial;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Servico.Canais.Wave
{
    /// <summary>
    /// Uses WaveProdutoLista as the product payload, WaveProdutoCategoria for categories and
    /// WaveProdutoMarca for brands. The brand payload only wraps the product's Marca value.
    /// </summary>
    public class CanalWaveProdutoServico : Base.CanalProdutoServicoBase<WaveProdutoLista, WaveProdutoCategoria, WaveProdutoMarca>
    {
        /// <summary>
        /// Sends product inserts, updates and reads. After each call its TemErros state is checked,
        /// and it may hold errors that the call did not throw.
        /// </summary>
        WaveProdutoClient waveApi;
        WaveCategoriaClient waveCategoriaApi;
        WaveEstoqueClient waveEstoqueClient;
        /// <summary>
        /// Builds all three clients from the same channel settings, converting the channel once per
        /// client, so they share one endpoint configuration.
        /// </summary>
        public CanalWaveProdutoServico(Canal canal)
            : base(canal)
        {
            waveApi = new WaveProdutoClient(DfeClient.Canal.Base.ParametrosConfiguracaoClient.Converte(canal));
            waveCategoriaApi = new WaveCategoriaClient(DfeClient.Canal.Base.ParametrosConfiguracaoClient.Converte(canal));
            waveEstoqueClient = new WaveEstoqueClient(DfeClient.Canal.Base.ParametrosConfiguracaoClient.Converte(canal));
        }
        /// <summary>
        /// Prefills the category cache so that later existence checks can skip the API. It returns
        /// true even when the load failed and left the cache null or empty.
        /// </summary>
        public override async Task<bool> IniciaAsync()
        {
            listaCategoriasApi = await ListaCategoriasApiAsync();
            return true;
        }
        /// <summary>
        /// This and the next five overrides pass straight through to the base implementation. They
        /// exist only as places to add Wave-specific steps.
        /// </summary>
        public override Task<bool> EnviaApiAsync(CanalProduto canalProduto)
        {
            return base.EnviaApiAsync(canalProduto);
        }
        public override Task<bool> EnviaApiAsync(List<CanalProduto> listaCanalProduto)
        {
            return base.EnviaApiAsync(listaCanalProduto);
        }
        public override async Task<bool> IncluiApiAsync(CanalProduto canalProduto)
        {
            return await base.IncluiApiAsync(canalProduto);
        }
        public override async Task<bool> IncluiListaApiAsync(List<CanalProduto> listaCanalProduto)
        {
            return await base.IncluiListaApiAsync(listaCanalProduto);
        }
        public override async Task<bool> AlteraListaApiAsync(List<CanalProduto> listaCanalProduto)
        {
            return await base.AlteraListaApiAsync(listaCanalProduto);
        }
        public override async Task<bool> AlteraApiAsync(CanalProduto canalProduto)
        {
            return await base.AlteraApiAsync(canalProduto);
        }
        /// <summary>
        /// Never reports conversion errors: errosConversao is always set to an empty string,
        /// whatever is in the item.
        /// </summary>
        public override WaveProdutoLista ConverteProdutoEmProdutoAPI(CanalProduto item, out string errosConversao)
        {
            errosConversao = string.Empty;
            WaveProdutoLista retorno = WaveProdutoLista.Converte(item);
            return retorno;
        }
        public override Task<bool> ConsisteProdutoApiConvertidoAsync(WaveProdutoLista produtoApi)
        {
            return base.ConsisteProdutoApiConvertidoAsync(produtoApi);
        }
        /// <summary>
        /// Reads only the first entry of the batch, so a multi-product batch is identified by its
        /// first product's CdProduto.
        /// </summary>
        public override string RetornaIdProdutoNoCanal(WaveProdutoLista produtoApi)
        {
            return produtoApi.Produto[0].CdProduto.ToString();
        }
        public override WaveProdutoLista InstanciaProdutoApi()
        {
            return new WaveProdutoLista();
        }
        /// <summary>
        /// Reads the first category of the first product, so any other categories on the product
        /// are not checked or created by the base flow.
        /// </summary>
        public override WaveProdutoCategoria RetornaCategoriaApiProdutoApi(WaveProdutoLista produtoApi)
        {
            return produtoApi.Produto[0].Categoria[0];
        }
        /// <summary>
        /// Wave carries only a brand code on the product. The brand object is built around that
        /// code so ExisteMarcaApiNaApiAsync can match it by CdCadastro.
        /// </summary>
        public override WaveProdutoMarca RetornaMarcaApiProdutoApi(WaveProdutoLista produtoApi)
        {
            return new WaveProdutoMarca { CdCadastro = produtoApi.Produto[0].Marca };
        }
        public override async Task<bool> ExisteCategoriaNaApiAsync(WaveProdutoCategoria categoriaApi)
        {
            // Reloads when the cache is null (the load threw) or empty (the API reported errors or
            // nothing came back). This gives one retry per check before the category is treated as
            // missing.
            if (listaCategoriasApi == null || listaCategoriasApi.Count == 0)
                listaCategoriasApi = await ListaCategoriasApiAsync();
            if (listaCategoriasApi == null || listaCategoriasApi.Count == 0)
                return false;
            // Category and subcategory are matched by name, and the subcategory must exist under
            // that same category; SubCategorias must hold at least one item.
            bool existeCategoria = listaCategoriasApi.Exists(x => x.NmCategoria == categoriaApi.NmCategoria);
            bool existeSubcategoria = listaCategoriasApi.Exists(x => x.NmCategoria == categoriaApi.NmCategoria && x.SubCategorias.Exists(z => z.NmSubCategoria == categoriaApi.SubCategorias[0].NmSubCategoria));
            return existeCategoria && existeSubcategoria;
        }
        /// <summary>
        /// Uses the same lazy-load and retry pattern as the category check, but matches brands by
        /// code alone.
        /// </summary>
        public override async Task<bool> ExisteMarcaApiNaApiAsync(WaveProdutoMarca marcaApi)
        {
            if (listaMarcasApi == null || listaMarcasApi.Count == 0)
                listaMarcasApi = await ListaMarcasApiAsync();
            if (listaMarcasApi == null || listaMarcasApi.Count == 0)
                return false;
            bool existeMarca = listaMarcasApi.Exists(x => x.CdCadastro == marcaApi.CdCadastro);
            return existeMarca;
        }
        /// <summary>
        /// Sends the whole batch in one update call. When the client reports errors they are
        /// recorded, but the client's own success flag is still returned, so true and logged errors
        /// can coexist.
        /// </summary>
        public override async Task<bool> AlteraApiAsync(WaveProdutoLista produtoApi)
        {
            string idErro = "AlteraApiAsync";
            try
            {
                bool sucesso = await waveApi.AtualizarAsync(produtoApi);
                if (waveApi.TemErros())
                    AdicionaErro(waveApi.ExibeErros(), idErro);
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar lista de produtos na api." + Environment.NewLine + ex.Message, idErro);
                return false;
            }
        }
        /// <summary>
        /// Rejects a list of batches. Callers should pass one WaveProdutoLista whose Produto list
        /// holds every product, through AlteraApiAsync or the overload below.
        /// </summary>
        public override async Task<bool> AlteraListaApiAsync(List<WaveProdutoLista> listaProdutoApi)
        {
            throw new Exception("Utilize o metodo AlteraApiAsync passando a lista de produtos na propriedade Produto (lista).");
        }
        /// <summary>
        /// A non-override overload that takes a whole batch and forwards it to AlteraApiAsync.
        /// </summary>
        public async Task<bool> AlteraListaApiAsync(WaveProdutoLista listaProdutosApi)
        {
            return await AlteraApiAsync(listaProdutosApi);
        }
        /// <summary>
        /// A status change is sent as a normal full product update, because AlteraApiAsync is
        /// reused.
        /// </summary>
        public override async Task<bool> AlteraStatusApiAsync(WaveProdutoLista produtoApi)
        {
            string idErro = "AlteraApiAsync";
            try
            {
                bool sucesso = await AlteraApiAsync(produtoApi);
                if (waveApi.TemErros())
                    AdicionaErro(waveApi.ExibeErros(), idErro);
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar status do produto na api." + Environment.NewLine + ex.Message, idErro);
                return false;
            }
        }
        /// <summary>
        /// Converts the channel product, then runs the erros text through StringSomenteNumeros.
        /// When that check fails, the errors are recorded with the product's Codigo and no API call
        /// is made.
        /// </summary>
        public override async Task<bool> AlteraStatusApiAsync(CanalProduto canalProduto)
        {
            string idErro = "AlteraApiAsync";
            try
            {
                string erros;
                WaveProdutoLista produtoApi = ConverteProdutoEmProdutoAPI(canalProduto, out erros);
                if (!Modelo._Util.Util.StringSomenteNumeros(erros))
                {
                    AdicionaErro($"Erro ao alterar status do produto {canalProduto.Produto.Codigo}.{Environment.NewLine}{erros}", idErro);
                    return false;
                }
                bool sucesso = await AlteraApiAsync(produtoApi);
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar status do produto na api." + Environment.NewLine + ex.Message, idErro);
                return false;
            }
        }
        public override async Task<bool> AlteraStatusApiAsync(List<WaveProdutoLista> produtoApi)
        {
            throw new Exception("Utilize o metodo AlteraStatusAsync passando a lista de produtos na propriedade Produto (lista).");
        }
        /// <summary>
        /// Changes status for a list by reusing the list update path (the CanalProduto overload),
        /// so the status is sent as a full update.
        /// </summary>
        public override async Task<bool> AlteraStatusApiAsync(List<CanalProduto> listaCanalProduto)
        {
            string idErro = "AlteraStatusApiAsync";
            return await AlteraListaApiAsync(listaCanalProduto);
        }
        /// <summary>
        /// Returns null both when the client reports errors and when the call throws, so callers
        /// cannot tell "not found" from "failed" by the result alone.
        /// </summary>
        public override async Task<WaveProdutoLista> ConsultaApiAsync(string codigoProduto)
        {
            string idErro = "ConsultaApiAsync";
            try
            {
                WaveProdutoLista produtoApi = await waveApi.LerAsync(codigoProduto);
                if (waveApi.TemErros())
                {
                    AdicionaErro(waveApi.ExibeErros(), idErro);
                    return null;
                }
                return produtoApi;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao consultar produto código {codigoProduto} na api.{Environment.NewLine}{ex.Message}", idErro);
                return null;
            }
        }
        /// <summary>
        /// Wave offers no product listing, so this always throws with the channel's name in the
        /// message.
        /// </summary>
        public override async Task<WaveProdutoLista> ConsultaListaApiAsync()
        {
            string idErro = nameof(ConsultaListaApiAsync);
            throw new Exception($"Método {idErro} de listar produtos não está disponível na api {this.Canal.Nome}.");
        }
        /// <summary>
        /// Unlike the update path, this returns false whenever the client reports errors, whatever
        /// the client's success flag says.
        /// </summary>
        public override async Task<bool> IncluiApiAsync(WaveProdutoLista produtoApi)
        {
            string idErro = nameof(ConsultaApiAsync);
            try
            {
                bool sucesso = await waveApi.InserirAsync(produtoApi);
                if (waveApi.TemErros())
                {
                    AdicionaErro(waveApi.ExibeErros(), idErro);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // The message lists every CdProduto in the batch joined by ", ". For products 12
                // and 15 it reads "Erro ao incluir produto(s) 12, 15 na api.".
                AdicionaErro($"Erro ao incluir produto(s) {string.Join(", ", produtoApi.Produto.Select(x => x.CdProduto).ToList())} na api.{Environment.NewLine}{ex.Message}", idErro);
                return false;
            }
        }
        /// <summary>
        /// Rejects a list of batches; several products go together in one WaveProdutoLista instead.
        /// </summary>
        public override async Task<bool> IncluiListaApiAsync(List<WaveProdutoLista> listaProdutoApi)
        {
            throw new Exception("Utilize o metodo IncluiApiAsync passando WaveProdutoLista");
        }
        /// <summary>
        /// Uses AddRange because one Wave category can turn into several code/name entries.
        /// </summary>
        public override List<Modelo.Configuracao.CodigoNomeModelo> ConverteListaCategoriaApiEmCodigoNomeModelo(List<WaveProdutoCategoria> listaCategoriasApi)
        {
            List<Modelo.Configuracao.CodigoNomeModelo> retorno = new List<Modelo.Configuracao.CodigoNomeModelo>();
            foreach (WaveProdutoCategoria item in listaCategoriasApi)
            {
                retorno.AddRange(WaveProdutoCategoria.Converte(item));
            }
            return retorno;
        }
        /// <summary>
        /// Returns an empty list when the client reports errors or returns null, and returns null
        /// only when the call throws. ExisteCategoriaNaApiAsync treats both as "no categories".
        /// </summary>
        public override async Task<List<WaveProdutoCategoria>> ListaCategoriasApiAsync()
        {
            string idErro = "ListaCategoriasApiAsync";
            try
            {
                List<WaveProdutoCategoria> listaCategorias = await waveCategoriaApi.ListarAsync();
                if (waveCategoriaApi.TemErros())
                {
                    AdicionaErro(waveCategoriaApi.ExibeErros(), idErro);
                    return new List<WaveProdutoCategoria>();
                }
                return listaCategorias ?? new List<WaveProdutoCategoria>();
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }
        /// <summary>
        /// Returns false whenever the client reports errors, even if the insert call returned true.
        /// </summary>
        public override async Task<bool> IncluiCategoriaApiAsync(WaveProdutoCategoria categoriaApi)
        {
            string idErro = "IncluiCategoriaApiAsync";
            try
            {
                bool sucesso = await waveCategoriaApi.InserirAsync(categoriaApi);
                if (waveCategoriaApi.TemErros())
                {
                    AdicionaErro(waveCategoriaApi.ExibeErros(), idErro);
                    return false;
                }
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }
        /// <summary>
        /// Uses the same error rule as the insert: client-reported errors force false.
        /// </summary>
        public override async Task<bool> AlteraCategoriaApiAsync(WaveProdutoCategoria categoriaApi)
        {
            string idErro = "AlteraCategoriaApiAsync";
            try
            {
                bool sucesso = await waveCategoriaApi.AtualizarAsync(categoriaApi);
                if (waveCategoriaApi.TemErros())
                {
                    AdicionaErro(waveCategoriaApi.ExibeErros(), idErro);
                    return false;
                }
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }
        public async Task<bool> IncluiCategoriaApiAsync(CanalCategoria canalCategoria)
        {
            // Dispatches to the WaveProdutoCategoria override above.
            WaveProdutoCategoria waveCategoria = WaveProdutoCategoria.Converte(canalCategoria);
            return await IncluiCategoriaApiAsync(waveCategoria);
        }
        /// <summary>
        /// Converts the channel category to the Wave shape and dispatches to the
        /// WaveProdutoCategoria override.
        /// </summary>
        public async Task<bool> AlteraCategoriaApiAsync(CanalCategoria canalCategoria)
        {
            WaveProdutoCategoria waveCategoria = WaveProdutoCategoria.Converte(canalCategoria);
            return await AlteraCategoriaApiAsync(waveCategoria);
        }
        /// <summary>
        /// Stock goes through the stock client directly from CanalProduto, with no conversion to
        /// WaveProdutoLista. Client-reported errors force false.
        /// </summary>
        public override async Task<bool> AlteraEstoque(CanalProduto produtoCanal)
        {
            string idErro = "AlteraEstoque";
            try
            {
                bool sucesso = await waveEstoqueClient.AtualizarAsync(produtoCanal);
                if (waveEstoqueClient.TemErros())
                {
                    AdicionaErro(waveEstoqueClient.ExibeErros(), idErro);
                    return false;
                }
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }
        /// <summary>
        /// Sends the whole list in one stock call, so one reported error fails the entire list,
        /// with no per-item result.
        /// </summary>
        public override async Task<bool> AlteraListaEstoque(List<CanalProduto> listaProdutoCanal)
        {
            string idErro = "AlteraListaEstoque";
            try
            {
                bool sucesso = await waveEstoqueClient.AtualizarAsync(listaProdutoCanal);
                if (waveEstoqueClient.TemErros())
                {
                    AdicionaErro(waveEstoqueClient.ExibeErros(), idErro);
                    return false;
                }
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }
    }
}
