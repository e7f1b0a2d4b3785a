/*
 * Keeps one sales channel's products in step between the local database and a product API, using
 * generic type parameters for the API's product, category and brand shapes. Local products are
 * read through ProdutoServico, turned into CanalProduto rows and saved per channel, with any
 * missing brand and category saved first. Stored rows are then converted to API objects and sent,
 * and the Implantado flag decides between include and update. The channel's Categorias, Marcas and
 * Produtos lists serve as an in-memory cache that the database methods keep up to date, and for
 * channels of type WAVE the category Id is rebuilt from that cache plus the ccIdCategoriaApi
 * counter. Most methods report failures through AdicionaErro or AdicionaInformacao and return
 * false or null instead of throwing; DAL calls that return a string use a blank string to mean
 * success.
 */
using D = DfeClient.Canal.Base;
using M = Modelo;
using MC = Modelo.Cadastro;
using MCT = Modelo.Cadastro.ProdutoFilial;
using MP = Modelo.Pesquisa;
using P = Persistencia;
using S = Servico;
using SC = Servico.Cadastro;

namespace Servico.Canais.Base
{
    public partial class CanalProdutoServicoBase<TApi, TCategoriaApi, TMarcaApi> : CanalServicoBase
    {
        /// <summary>
        /// Cache of the categories that exist on the API side. It is filled by IniciaAsync or
        /// ListaCategoriasApiCodigoNomeAsync, and ConsisteProdutoApiConvertidoAsync adds each
        /// category it creates remotely. It must be non-null before products are sent.
        /// </summary>
        public List<TCategoriaApi> listaCategoriasApi;
        /// <summary>
        /// Cache of API brands, filled by IniciaAsync.
        /// </summary>
        public List<TMarcaApi> listaMarcasApi;
        /// <summary>
        /// Last numeric API category segment handed out for WAVE channels. It stays 0 until
        /// ConsisteIdCategoriaApi seeds it from Canal.Categorias, and it then grows by one for each
        /// new segment this instance assigns.
        /// </summary>
        private int ccIdCategoriaApi = 0;

        /// <summary>
        /// Binds the service to a single channel. Every DAL call below filters by Canal.Id, and the
        /// channel's lists act as the shared cache.
        /// </summary>
        public CanalProdutoServicoBase(M.Comercial.Canal canal)
            : base(canal, D.EnumCanalEntidadeSincronizacao.Produto, true, true, true)
        {
        }

        //MÉTODOS GENÉRICOS DE TUDO
        //TODOS OS MÉTODOS VIRTUAIS AQUI SÃO RELATIVOS AO CONSUMO DE APIS DE PRODUTOS

        public virtual async Task<bool> IniciaAsync()
        {
            // Categories are loaded first and brands second. Both caches are replaced on every
            // call, and the method returns true unless one of the awaited loads throws.
            listaCategoriasApi = await ListaCategoriasApiAsync();
            listaMarcasApi = await ListaMarcasApiAsync();

            return true;
        }

        /// <summary>
        /// Products not yet implanted on the API are included; all others are updated.
        /// </summary>
        public virtual async Task<bool> EnviaApiAsync(M.Comercial.CanalProduto canalProduto)
        {
            if (!canalProduto.Implantado)
                return await IncluiApiAsync(canalProduto);
            else
                return await AlteraApiAsync(canalProduto);
        }

        /// <summary>
        /// Splits the batch by Implantado so includes and updates go through their own list
        /// methods. An empty side is skipped and counts as success.
        /// </summary>
        public virtual async Task<bool> EnviaApiAsync(List<M.Comercial.CanalProduto> listaCanalProduto)
        {
            // Where never returns null, so the null-conditional has no effect. Each list is a new
            // List that holds the same CanalProduto instances.
            List<M.Comercial.CanalProduto> listaIncluir = listaCanalProduto.Where(x => !x.Implantado)?.Select(x => x).ToList();
            List<M.Comercial.CanalProduto> listaAlterar = listaCanalProduto.Where(x => x.Implantado)?.Select(x => x).ToList();

            bool sucessoIncluir = true;
            bool sucessoAlterar = true;

            if (listaIncluir.Count > 0)
                sucessoIncluir = await IncluiListaApiAsync(listaIncluir);

            if (listaAlterar.Count > 0)
                sucessoAlterar = await AlteraListaApiAsync(listaAlterar);

            // Both parts have already run, so the result is false if either the include batch or
            // the update batch had a failure. For example, 3 includes that succeed and 1 update
            // that fails give false.
            return sucessoIncluir & sucessoAlterar;
        }

        /// <summary>
        /// Include pipeline for a single product. It converts the product to TApi, makes sure its
        /// category exists on the API, includes the product, and then stores the id the API uses
        /// back into the local CanalProduto row.
        /// </summary>
        public virtual async Task<bool> IncluiApiAsync(M.Comercial.CanalProduto canalProduto)
        {
            string idErro = "IncluiApiAsync";

            try
            {
                //CONVERTE O PRODUTO INTERNO EM PRODUTO API
                string erros;

                // Conversion reports problems through the out string instead of an exception. Any
                // non-blank text stops the include before the API is touched.
                TApi produtoApi = ConverteProdutoEmProdutoAPI(canalProduto, out erros);

                if (!M._Util.Util.StringVaziaNulaEmBranco(erros))
                {
                    AdicionaErro($"Erro ao converter produto api {canalProduto.IdProduto}.{Environment.NewLine}{erros}");
                    return false;
                }

                //CONSISTE SE EXISTE A CATEGORIA
                if (!await ConsisteProdutoApiConvertidoAsync(produtoApi))
                    return false;

                //INCLUI O PRODUTO NA API
                bool sucesso = await IncluiApiAsync(produtoApi);

                if (!sucesso)
                    return false;

                //ALTERA O ID DA API NO BANCO DE DADOS
                bool gravado = AlteraIdProdutoNoCanalBancoDados(canalProduto.Produto.Codigo, RetornaIdProdutoNoCanal(produtoApi));

                // Returns true only when the remote include and the local id write both succeed. A
                // product included remotely whose id could not be stored still returns false. The
                // id is read from the same produtoApi object after the include call.
                return sucesso & gravado;
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null listaCategoriasApi during the category
                // check, is turned into an error message and false.
                AdicionaErro($"Erro ao incluir produto código {canalProduto.IdProduto} na api.{Environment.NewLine}{ex.Message}", idErro);
                return false;
            }
        }

        /// <summary>
        /// Sends products one at a time, in list order. A failed product is logged and marked, and
        /// the loop moves on to the rest.
        /// </summary>
        public virtual async Task<bool> IncluiListaApiAsync(List<M.Comercial.CanalProduto> listaCanalProduto)
        {
            string idErro = "IncluiListaApiAsync";

            if (listaCanalProduto.Count == 0)
                return true;

            try
            {
                bool temErros = false;

                // Each await completes before the next product starts, so API calls never overlap.
                for (int i = 0; i < listaCanalProduto.Count; i++)
                {
                    M.Comercial.CanalProduto produtoConverter = listaCanalProduto[i];

                    bool sucessoGravacao = await IncluiApiAsync(produtoConverter);

                    if (sucessoGravacao)
                        AdicionaInformacao("Produto cód " + produtoConverter.IdProduto + " enviado (adicionado) com sucesso.");
                    else
                    {
                        AdicionaInformacao("Erro ao incluir produto cód " + produtoConverter.IdProduto + ".");
                        temErros = true;
                    }
                }

                // False if at least one product failed, even when all the others were sent.
                return !temErros;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao incluir lista de produtos na api." + Environment.NewLine + ex.Message, idErro);
                return false;
            }
        }

        /// <summary>
        /// Update counterpart of IncluiListaApiAsync. The products are processed in sequence, and
        /// one failure does not stop the loop.
        /// </summary>
        public virtual async Task<bool> AlteraListaApiAsync(List<M.Comercial.CanalProduto> listaCanalProduto)
        {
            string idErro = "AlteraListaApiAsync";

            if (listaCanalProduto.Count == 0)
                return true;

            try
            {
                bool temErros = false;

                for (int i = 0; i < listaCanalProduto.Count; i++)
                {
                    M.Comercial.CanalProduto produtoConverter = listaCanalProduto[i];

                    bool sucessoGravacao = await AlteraApiAsync(produtoConverter);

                    // Only successes get an information message here. Failures rely on the error
                    // that AlteraApiAsync already recorded.
                    if (sucessoGravacao)
                        AdicionaInformacao("Produto cód " + produtoConverter.IdProduto + " enviado (alteração) com sucesso.");
                    else
                        temErros = true;
                }

                return !temErros;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar lista de produtos na api." + Environment.NewLine + ex.Message, idErro);
                return false;
            }
        }

        /// <summary>
        /// Update pipeline for a single product. It converts, makes sure the category exists, and
        /// updates the product on the API. Unlike the include path, it writes nothing back to the
        /// database.
        /// </summary>
        public virtual async Task<bool> AlteraApiAsync(M.Comercial.CanalProduto canalProduto)
        {
            string idErro = "AlteraListaApiAsync";

            try
            {
                //CONVERTE O PRODUTO INTERNO EM PRODUTO API
                string erros;

                // A conversion error aborts before any API call, just as on the include path.
                TApi produtoApi = ConverteProdutoEmProdutoAPI(canalProduto, out erros);

                if (!M._Util.Util.StringVaziaNulaEmBranco(erros))
                {
                    AdicionaErro($"Erro ao converter produto api {canalProduto.IdProduto}.{Environment.NewLine}{erros}");
                    return false;
                }

                //CONSISTE SE EXISTE A CATEGORIA
                if (!await ConsisteProdutoApiConvertidoAsync(produtoApi))
                    return false;

                //ALTERA O PRODUTO NA API
                bool sucesso = await AlteraApiAsync(produtoApi);

                if (!sucesso)
                    return false;

                // At this point sucesso is always true, because false already returned above.
                return sucesso;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao alterar produto código {canalProduto.IdProduto} na api.{Environment.NewLine}{ex.Message}", idErro);
                return false;
            }
        }

        /// <summary>
        /// Creates the product's category on the API when the API does not have it yet, and returns
        /// false only when that creation fails.
        /// </summary>
        public virtual async Task<bool> ConsisteProdutoApiConvertidoAsync(TApi produtoApi)
        {
            //CONSISTE SE A CATEGORIA EXISTE
            TCategoriaApi categoriaProduto = RetornaCategoriaApiProdutoApi(produtoApi);

            // The category is taken from the converted API product, so it reflects whatever
            // ConverteProdutoEmProdutoAPI assigned.
            bool existeCategoria = await ExisteCategoriaNaApiAsync(categoriaProduto);

            if (!existeCategoria)
            {
                bool categoriaGravada = await IncluiCategoriaApiAsync(categoriaProduto);

                if (!categoriaGravada)
                    return false;

                // Appends the newly created category to the cache so the cache matches what was
                // just created. The Add throws if listaCategoriasApi was never loaded.
                listaCategoriasApi.Add(categoriaProduto);
            }

            return true;
        }

        /// <summary>
        /// Reads the API categories, converts them to code/name pairs for display or selection, and
        /// refreshes the cache as a side effect.
        /// </summary>
        public virtual async Task<List<M.Configuracao.CodigoNomeModelo>> ListaCategoriasApiCodigoNomeAsync()
        {
            string idErro = "ListaCategoriasApiCodigoNomeAsync";

            try
            {
                var listaCategoriasApi = await ListaCategoriasApiAsync();

                var listaConvertida = ConverteListaCategoriaApiEmCodigoNomeModelo(listaCategoriasApi);

                // The local variable hides the field. The field is overwritten only after the
                // conversion succeeds, so a failure leaves the previous cache in place. The catch
                // returns null, not an empty list.
                this.listaCategoriasApi = listaCategoriasApi;

                return listaConvertida;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao ler e converter lista de categorias api em codigoNomeModelo." + Environment.NewLine + ex.Message, idErro);
                return null;
            }
        }

        /// <summary>
        /// Converts each CanalProduto separately. Items with conversion errors are left out of the
        /// result, and their messages are collected. For example, 5 items with 2 bad ones return 3
        /// API objects and 2 messages.
        /// </summary>
        public virtual List<TApi> ConverteListaProdutosEmProdutoAPI(List<M.Comercial.CanalProduto> listaItens, out string errosConversao)
        {
            var errosCalculo = new List<string>();
            errosConversao = "";

            List<TApi> listaApi = new List<TApi>();

            for (int i = 0; i < listaItens.Count; i++)
            {
                string erros = "";

                M.Comercial.CanalProduto item = listaItens[i];

                TApi produtoApi = ConverteProdutoEmProdutoAPI(item, out erros);

                // Blank means the item converted without problems.
                if (!M._Util.Util.StringVaziaNulaEmBranco(erros))
                {
                    errosCalculo.Add(erros);
                }
                else
                    listaApi.Add(produtoApi);
            }

            // The messages are joined with new lines. With no errors the result is an empty
            // string, which callers treat as success.
            errosConversao = string.Join(Environment.NewLine, errosCalculo);

            return listaApi;
        }

        /// <summary>
        /// Loads every product row of the channel and converts it to API objects. Null is returned
        /// both when the read fails and when there are no rows, and only the logged messages tell
        /// the two cases apart.
        /// </summary>
        public virtual List<TApi> ListaProdutosAPIsBancoDados()
        {
            string idErro = "ListaProdutosAPIsBancoDados";

            try
            {
                List<M.Comercial.CanalProduto> listaCanalProduto = ListaTodosProdutosBancoDados();

                // ListaTodosProdutosBancoDados returns null after it has already logged the
                // exception.
                if (listaCanalProduto == null)
                    return null;

                if (listaCanalProduto.Count == 0)
                {
                    AdicionaInformacao("Consulta produtos não retornou resultados.", idErro);
                    return null;
                }

                AdicionaInformacao($"Consulta produtos retornou {listaCanalProduto.Count} resultados.", idErro);

                string erros;

                List<TApi> listaConvertida = ConverteListaProdutosEmProdutoAPI(listaCanalProduto, out erros);

                if (!M._Util.Util.StringVaziaNulaEmBranco(erros))
                    AdicionaErro(erros);

                return listaConvertida;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Same as ListaProdutosAPIsBancoDados, but limited to rows after the given log number, for
        /// incremental sends.
        /// </summary>
        public virtual List<TApi> ListaProdutosAPIsBancoDadosPorNumeroLog(long ultimoNumeroLog)
        {
            string idErro = "ListaProdutosAPIsBancoDadosPorNumeroLog";

            try
            {
                List<
                    M.Comercial.CanalProduto
                > listaCanalProduto = ListaProdutosPorNumeroLogBancoDados(ultimoNumeroLog);

                if (listaCanalProduto == null)
                    return null;

                if (listaCanalProduto.Count == 0)
                {
                    AdicionaInformacao($"Consulta produtos por log {ultimoNumeroLog} não retornou resultados.", idErro);
                    return null;
                }

                AdicionaInformacao($"Consulta produtos por log {ultimoNumeroLog} retornou {listaCanalProduto.Count} resultados.", idErro);

                string erros;

                List<TApi> listaConvertida = ConverteListaProdutosEmProdutoAPI(listaCanalProduto, out erros);

                if (!M._Util.Util.StringVaziaNulaEmBranco(erros))
                    AdicionaErro(erros, idErro);

                return listaConvertida;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Raw DAL read of all CanalProduto rows for this channel. It returns null on exception.
        /// </summary>
        public virtual List<M.Comercial.CanalProduto> ListaTodosProdutosBancoDados()
        {
            string idErro = "ListaTodosProdutosBancoDados";

            try
            {
                List<M.Comercial.CanalProduto> listar =
                    P.CanalComercial.CanalProdutoDAL.ListarPorCanal(Canal.Id);

                return listar;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        public virtual List<M.Comercial.CanalProduto> ListaProdutosPorNumeroLogBancoDados(long ultimoNumeroLog)
        {
            string idErro = "ListaProdutosPorNumeroLogBancoDados";

            try
            {
                List<M.Comercial.CanalProduto> listar =
                    P.CanalComercial.CanalProdutoDAL.ListaPorCanalEPorLog(Canal.Id, ultimoNumeroLog);

                return listar;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Reloads the channel's category rows and replaces Canal.Categorias with them. That list
        /// is what ConsisteIdCategoriaApi seeds from and matches against.
        /// </summary>
        public virtual List<M.Comercial.CanalCategoria> ListaTodasCategoriasBancoDados()
        {
            string idErro = "ListaTodasCategoriasBancoDados";

            try
            {
                List<M.Comercial.CanalCategoria> listarCategorias =
                    P.CanalComercial.CanalCategoriaDAL.GetTable(Canal.Id);

                // The cache is swapped for the fresh list, so entries added earlier in memory but
                // not saved are dropped.
                Canal.Categorias = listarCategorias;

                return listarCategorias;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Checks the database by the channel-side category Id, not by the internal code. An
        /// exception counts as not found.
        /// </summary>
        public virtual bool ExisteCategoriaBancoDados(string codigoCategoriaCanal)
        {
            string idErro = "ExisteCategoriaBancoDados";

            try
            {
                bool existe = P.CanalComercial.CanalCategoriaDAL.Existe(Canal.Id, codigoCategoriaCanal);

                return existe;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Saves every category even after an earlier one fails, and returns false if any save
        /// failed.
        /// </summary>
        public virtual bool GravaListaCategoriasBancoDados(List<M.Comercial.CanalCategoria> listaCategorias)
        {
            bool sucessoTotal = true;

            foreach (var item in listaCategorias)
            {
                var sucessoGravar = GravaCategoriaBancoDados(item);
                if (!sucessoGravar)
                    sucessoTotal = false;
            }

            return sucessoTotal;
        }

        /// <summary>
        /// Upserts by channel Id. An existing Id is updated as given, while a new one goes through
        /// IncluiCategoriaBancoDados, where the Id may be rebuilt for WAVE channels.
        /// </summary>
        public virtual bool GravaCategoriaBancoDados(M.Comercial.CanalCategoria categoriaCanal)
        {
            bool sucessoGravar = false;

            if (ExisteCategoriaBancoDados(categoriaCanal.Id))
                sucessoGravar = AlteraCategoriaBancoDados(categoriaCanal);
            else
                sucessoGravar = IncluiCategoriaBancoDados(categoriaCanal);

            return sucessoGravar;
        }

        /// <summary>
        /// Inserts one category row and, on success, adds it to Canal.Categorias so later Id
        /// rebuilds can reuse its segments.
        /// </summary>
        public virtual bool IncluiCategoriaBancoDados(M.Comercial.CanalCategoria categoriaCanal)
        {
            string idErro = "IncluiCategoriaBancoDados";

            try
            {
                // For WAVE channels this rewrites categoriaCanal.Id before the insert, so the
                // stored Id is the rebuilt one.
                ConsisteIdCategoriaApi(categoriaCanal);

                string retorno = P.CanalComercial.CanalCategoriaDAL.Incluir(categoriaCanal);

                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao incluir marca no canal - Id interna: {categoriaCanal.CategoriaInterna}; Id canal: {categoriaCanal.Id}.{Environment.NewLine}{retorno}");
                    return false;
                }

                // Runs only after a successful insert. Canal.Categorias must already be a list,
                // because a null list throws and the catch turns that into false.
                Canal.Categorias.Add(categoriaCanal);

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Inserts each category even after a failure, and returns false if any insert failed. An
        /// empty list returns true.
        /// </summary>
        public virtual bool IncluiListaCategoriasBancoDados(List<M.Comercial.CanalCategoria> listaCategorias)
        {
            if (listaCategorias.Count == 0)
                return true;
            else
            {
                bool temErro = false;
                foreach (M.Comercial.CanalCategoria item in listaCategorias)
                {
                    bool incluiu = IncluiCategoriaBancoDados(item);
                    if (!incluiu)
                        temErro = true;
                }

                return !temErro;
            }
        }

        /// <summary>
        /// Builds CanalCategoria rows from internal code/name pairs and inserts them. The internal
        /// code serves as both CategoriaInterna and the starting channel Id.
        /// </summary>
        public virtual bool IncluiListaCategoriasBancoDados(List<M.Configuracao.CodigoNomeModelo> listaCodigoNomeCategorias)
        {
            string idErro = "IncluiListaCategoriasBancoDados";

            if (listaCodigoNomeCategorias.Count == 0)
                return true;
            else
            {
                try
                {
                    bool temErro = false;
                    foreach (M.Configuracao.CodigoNomeModelo item in listaCodigoNomeCategorias)
                    {
                        // The channel Id starts equal to the internal code. On WAVE channels
                        // IncluiCategoriaBancoDados replaces it with a rebuilt numeric path.
                        M.Comercial.CanalCategoria canalCategoria = new M.Comercial.CanalCategoria();
                        canalCategoria.IdCanal = Canal.Id;
                        canalCategoria.NomeCategoriaInterna = item.Nome;
                        canalCategoria.CategoriaInterna = item.Codigo;
                        canalCategoria.Id = item.Codigo;
                        canalCategoria.Nome = item.Nome;
                        bool incluiu = IncluiCategoriaBancoDados(canalCategoria);
                        if (!incluiu)
                            temErro = true;
                    }

                    return !temErro;
                }
                catch (Exception)
                {
                    AdicionaErro("Erro ao incluir lista categorias canais no banco de dados.");
                    return false;
                }
            }
        }

        /// <summary>
        /// Same mapping as above without any database write. Each converted category is still added
        /// to Canal.Categorias, so later items in the same list that share a prefix reuse the
        /// segments given to earlier ones.
        /// </summary>
        public virtual List<M.Comercial.CanalCategoria> ConverteCodigoNomeCategoriaEmCanalCategoria(List<M.Configuracao.CodigoNomeModelo> listaCodigoNomeCategorias)
        {
            if (listaCodigoNomeCategorias.Count == 0)
                return new List<M.Comercial.CanalCategoria>();
            else
            {
                List<M.Comercial.CanalCategoria> listaConvertida = new List<M.Comercial.CanalCategoria>();
                foreach (M.Configuracao.CodigoNomeModelo item in listaCodigoNomeCategorias)
                {
                    M.Comercial.CanalCategoria canalCategoria = new M.Comercial.CanalCategoria();
                    canalCategoria.IdCanal = Canal.Id;
                    canalCategoria.NomeCategoriaInterna = item.Nome;
                    canalCategoria.CategoriaInterna = item.Codigo;
                    canalCategoria.Id = item.Codigo;
                    canalCategoria.Nome = item.Nome;

                    // The Id is rebuilt before the item is cached, so the cache holds the final
                    // Id.
                    ConsisteIdCategoriaApi(canalCategoria);

                    Canal.Categorias.Add(canalCategoria);
                    listaConvertida.Add(canalCategoria);
                }

                return listaConvertida;
            }
        }

        /// <summary>
        /// Updates a category row exactly as given. No Id rebuild and no cache update happen here.
        /// </summary>
        public virtual bool AlteraCategoriaBancoDados(M.Comercial.CanalCategoria categoriaCanal)
        {
            string idErro = "AlteraCategoriaBancoDados";

            try
            {
                string retorno = P.CanalComercial.CanalCategoriaDAL.Alterar(categoriaCanal);

                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao alterar categoria no canal - Id interna: {categoriaCanal.CategoriaInterna}; Id canal: {categoriaCanal.Id}.{Environment.NewLine}{retorno}");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Updates each category even after a failure, and returns false if any update failed.
        /// </summary>
        public virtual bool AlteraListaCategoriasBancoDados(List<M.Comercial.CanalCategoria> listaCategorias)
        {
            if (listaCategorias.Count == 0)
                return true;
            else
            {
                bool temErro = false;
                foreach (M.Comercial.CanalCategoria item in listaCategorias)
                {
                    bool incluiu = AlteraCategoriaBancoDados(item);
                    if (!incluiu)
                        temErro = true;
                }

                return !temErro;
            }
        }

        /// <summary>
        /// For WAVE channels, rewrites categoriaCanal.Id as a dot-separated path of numbers built
        /// from CategoriaInterna. Each internal segment reuses the API segment of a cached category
        /// that shares its prefix, or else takes the next counter value. Other channel types leave
        /// the Id untouched.
        /// </summary>
        internal virtual void ConsisteIdCategoriaApi(M.Comercial.CanalCategoria categoriaCanal)
        {
            if (Canal.Tipo == "WAVE")
            {
                string codigosCategoriaSubCategoriaVerificar =
            string.Empty;

                // Seeding is tried only while the counter is 0. Once a number has been assigned
                // the counter stays above 0, so later calls on this instance continue from it
                // without reseeding.
                if (ccIdCategoriaApi == 0)
                {
                    // The Id picked as highest by its decimal value gives one candidate. Only its
                    // last dot segment is used, so an Id of "5.2" contributes 2.
                    string ultimoIdIncluido =
                        Canal.Categorias?.MaxBy(x => M._Util.Util.ConverteParaDecimal(x.Id, 8, null))?.Id ?? "";

                    // The Id of the last element in the list gives the second candidate, again
                    // using its last segment. An empty or null list gives "0".
                    string ultimoIdLidoBancoDados = Canal.Categorias == null || Canal.Categorias.Count == 0
                        ? "0"
                        : Canal.Categorias[(Canal.Categorias.Count - 1 == -1 ? 0 : Canal.Categorias.Count - 1)].Id;

                    int ultimoIdIncluidoNumero = 0;
                    int ultimoIdBanco = 0;

                    if (!M._Util.Util.StringVaziaNulaEmBranco(ultimoIdIncluido))
                    {
                        var listaPorPonto = ultimoIdIncluido.Split('.').ToList();
                        ultimoIdIncluidoNumero = M._Util.Util.ConverteParaInteiro(listaPorPonto.LastOrDefault());
                    }

                    if (!M._Util.Util.StringVaziaNulaEmBranco(ultimoIdLidoBancoDados))
                    {
                        var listaPorPonto = ultimoIdLidoBancoDados.Split('.').ToList();
                        ultimoIdBanco = M._Util.Util.ConverteParaInteiro(listaPorPonto.LastOrDefault());
                    }

                    // The counter takes the larger candidate. With candidates 2 and 9 it becomes
                    // 9, and the next new segment will be 10. If both are 0 it stays 0 and seeding
                    // is tried again on the next call.
                    if (ultimoIdIncluidoNumero != 0 || ultimoIdBanco != 0)
                    {
                        ccIdCategoriaApi = ultimoIdIncluidoNumero > ultimoIdBanco ? ultimoIdIncluidoNumero : ultimoIdBanco;
                    }
                }

                // Internal code "10.20.30" is processed as the growing prefixes "10", "10.20" and
                // "10.20.30".
                List<string> listaCategoriasSubcategoriasInternas = categoriaCanal.CategoriaInterna.Split('.').ToList();
                List<string> listaNomesNovosCategorias = new List<string>();
                int j = 0;
                string primeiroCategoria = "";

                foreach (var codigoCategoriaSubCategoria in listaCategoriasSubcategoriasInternas)
                {
                    // Holds the first segment, so the prefix can start without a leading dot.
                    primeiroCategoria = j == 0 ? codigoCategoriaSubCategoria : primeiroCategoria;

                    codigosCategoriaSubCategoriaVerificar = codigosCategoriaSubCategoriaVerificar + (j == 0 ? primeiroCategoria : "." + codigoCategoriaSubCategoria);

                    j++;

                    // Matches a stored internal code that equals the prefix or starts with the
                    // prefix followed by a dot. A prefix such as "1" does not match "10.20".
                    M.Comercial.CanalCategoria? parecido = Canal.Categorias.FirstOrDefault(x => x.CategoriaInterna == codigosCategoriaSubCategoriaVerificar || x.CategoriaInterna.StartsWith(codigosCategoriaSubCategoriaVerificar + "."));

                    // Example with the counter at 9 and a cached category whose CategoriaInterna
                    // is "10.20" and Id is "4.5". Prefix "10" matches it, index 0, giving "4".
                    // Prefix "10.20" matches, index 1, giving "5". Prefix "10.20.30" finds no
                    // match and takes "10". The result is "4.5.10" and the counter ends at 10.
                    if (parecido != null)
                    {
                        var subcategoriasInternas = parecido.CategoriaInterna.Split('.').ToList();
                        var subcategoriasApi = parecido.Id.Split('.').ToList();
                        // The match is by segment value, so the first equal segment in the cached
                        // internal code decides which API segment is reused.
                        var index = subcategoriasInternas.FindIndex(x => x == codigoCategoriaSubCategoria);
                        if (index > -1)
                        {
                            listaNomesNovosCategorias.Add(subcategoriasApi[index]);
                        }
                        else
                        {
                            // The prefix matched, but this segment value does not appear in the
                            // matched category, so a new number is taken from the counter.
                            listaNomesNovosCategorias.Add($"{ccIdCategoriaApi + 1}");
                            ccIdCategoriaApi++;
                        }
                    }
                    else
                    {
                        listaNomesNovosCategorias.Add($"{ccIdCategoriaApi + 1}");
                        ccIdCategoriaApi++;
                    }
                }

                // Overwrites the Id in place. Callers that check existence by Id must do so after
                // this call.
                categoriaCanal.Id = string.Join('.', listaNomesNovosCategorias);
            }
        }

        /// <summary>
        /// Reloads the channel's brand rows and replaces Canal.Marcas, which ExisteMarcaBancoDados
        /// searches.
        /// </summary>
        public virtual List<M.Comercial.CanalMarca> ListaTodasMarcasBancoDados()
        {
            string idErro = "ListaTodasMarcasBancoDados";

            try
            {
                List<M.Comercial.CanalMarca> listarMarcas =
                    P.CanalComercial.CanalMarcaDAL.GetTable(Canal.Id).ToList();

                Canal.Marcas = listarMarcas;

                return listarMarcas;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Checks only the in-memory Canal.Marcas list, by internal brand code, without querying
        /// the database. If Canal.Marcas is null, the exception is caught and the result is false.
        /// </summary>
        public virtual bool ExisteMarcaBancoDados(string codigoMarcaSistema)
        {
            string idErro = "ExisteMarcaBancoDados";

            try
            {
                bool existe = Canal.Marcas.FindLastIndex(x => x.MarcaInterna == codigoMarcaSistema) > -1;

                return existe;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Inserts a brand row and, on success, puts it at the front of Canal.Marcas so the next
        /// ExisteMarcaBancoDados call finds it.
        /// </summary>
        public virtual bool IncluiMarcaBancoDados(M.Comercial.CanalMarca marcaCanal)
        {
            string idErro = "IncluiMarcaBancoDados";

            try
            {
                string retorno = P.CanalComercial.CanalMarcaDAL.Incluir(marcaCanal);

                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao incluir marca no canal - Id interna: {marcaCanal.MarcaInterna}; Id canal: {marcaCanal.Id}.{Environment.NewLine}{retorno}");
                    return false;
                }

                Canal.Marcas.Insert(0, marcaCanal);

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Updates a brand row as given, without touching Canal.Marcas.
        /// </summary>
        public virtual bool AlteraMarcaBancoDados(M.Comercial.CanalMarca marcaCanal)
        {
            string idErro = "AlteraMarcaBancoDados";

            try
            {
                string retorno = P.CanalComercial.CanalMarcaDAL.Alterar(marcaCanal);

                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao alterar marca no canal - Id interna: {marcaCanal.MarcaInterna}; Id canal: {marcaCanal.Id}.{Environment.NewLine}{retorno}");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Reads one product row of this channel by product code. The object returned is the same
        /// instance passed to Ler, pre-built with the channel, code and empty Categoria and Marca
        /// objects.
        /// </summary>
        public virtual M.Comercial.CanalProduto LerProdutoBancoDados(string codigoProduto)
        {
            string idErro = "LerProdutoBancoDados";

            try
            {
                M.Comercial.CanalProduto canalProduto = new M.Comercial.CanalProduto { IdCanal = Canal.Id, Produto = new MC.Produto { Codigo = codigoProduto }, Categoria = new M.Comercial.CanalCategoria(), Marca = new M.Comercial.CanalMarca() };

                string retorno =
                    P.CanalComercial.CanalProdutoDAL.Ler(canalProduto);

                // Ler reports failure through its return string, and then null is returned instead
                // of the partly filled object.
                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao ler produto {codigoProduto}.{Environment.NewLine}{retorno}");
                    return null;
                }

                return canalProduto;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Database check by channel and product code. An exception counts as not found, which
        /// leads GravaProdutoBancoDados to insert.
        /// </summary>
        public virtual bool ExisteProdutoBancoDados(string codigoProduto)
        {
            string idErro = "ExisteProdutoBancoDados";

            try
            {
                return P.CanalComercial.CanalProdutoDAL.Existe(Canal.Id, codigoProduto);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Loads the given local products, applies the channel's price rule, converts each one to a
        /// CanalProduto and upserts it. Brand and category lists are read once for the whole batch.
        /// </summary>
        public virtual bool GravaListaProdutosBancoDados(List<string> listaCodigosProdutos)
        {
            string idErro = "GravaListaProdutosBancoDados";

            try
            {
                // A null or empty code list leaves the filter without product codes, so every
                // product matching the channel's filter is loaded.
                MP.ParametrosPesquisaProduto parametros = RetornaParametrosPesquisa(listaCodigosProdutos);

                SC.ProdutoServico produtoServico = new S.Cadastro.ProdutoServico("FmProdutos");

                List<MC.Produto> listaProduto = produtoServico.Listar(parametros);

                if (produtoServico.TemErros())
                {
                    AdicionaErro("Erro ao ler Produtos." + Environment.NewLine + produtoServico.ExibeErros());
                    return false;
                }

                // Either list can be null when its read fails, and null is then passed on to
                // CanalProduto.Converte.
                List<M.Configuracao.CodigoNomeModelo> listaMarcaSistema = LeListaMarcasSistema();

                List<M.Configuracao.CodigoNomeModelo> listaCategoriasSistema = LeListaCategoriasSistema();

                bool temErros = false;
                foreach (MC.Produto item in listaProduto)
                {
                    // A product whose price rule fails is reported and skipped, but it does not
                    // set temErros, so the method can still return true.
                    produtoServico.IntegrarRegraPreco(item, regra: Canal.RegraPreco);

                    if (produtoServico.TemErros())
                    {
                        AdicionaErro($"Erro ao integrar regra de preco do produto {item.Codigo}." + Environment.NewLine + produtoServico.ExibeErros(), idErro);
                    }
                    else
                    {
                        M.Comercial.CanalProduto canalProduto =
                        M.Comercial.CanalProduto.Converte(item, Canal, listaMarcaSistema, listaCategoriasSistema);

                        bool sucesso = GravaProdutoBancoDados(canalProduto);

                        if (!sucesso)
                            temErros = true;
                    }
                }

                // False only when at least one upsert failed.
                return !temErros;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Same load and conversion as GravaListaProdutosBancoDados, plus branch balances,
        /// returning the CanalProduto objects without saving them. Null means the product read
        /// failed or an exception occurred.
        /// </summary>
        public virtual List<M.Comercial.CanalProduto> ConverteProdutoEmCanalProduto(List<string> listaCodigosProdutos)
        {
            string idErro = "ConverteProdutoEmCanalProduto";

            try
            {
                MP.ParametrosPesquisaProduto parametros = RetornaParametrosPesquisa(listaCodigosProdutos);

                SC.ProdutoServico produtoServico = new S.Cadastro.ProdutoServico("FmProdutos");

                List<MC.Produto> listaProduto = produtoServico.Listar(parametros);

                if (produtoServico.TemErros())
                {
                    AdicionaErro("Erro ao ler Produtos." + Environment.NewLine + produtoServico.ExibeErros());
                    return null;
                }

                List<M.Configuracao.CodigoNomeModelo> listaMarcaSistema = LeListaMarcasSistema();

                List<M.Configuracao.CodigoNomeModelo> listaCategoriasSistema = LeListaCategoriasSistema();

                List<M.Comercial.CanalProduto> listaCanalProduto = new List<M.Comercial.CanalProduto>();
                foreach (MC.Produto item in listaProduto)
                {
                    produtoServico.IntegrarRegraPreco(item, regra: Canal.RegraPreco);
                    // Balances are added for the channel's branch before the error check, so a
                    // failure in either step skips the product.
                    produtoServico.AgregarSaldosFilial(item, Canal.FilialCodigo);

                    if (produtoServico.TemErros())
                    {
                        AdicionaErro($"Erro ao integrar regra de preco do produto {item.Codigo}." + Environment.NewLine + produtoServico.ExibeErros(), idErro);
                    }
                    else
                    {
                        M.Comercial.CanalProduto canalProduto = M.Comercial.CanalProduto.Converte(item, Canal, listaMarcaSistema, listaCategoriasSistema);

                        listaCanalProduto.Add(canalProduto);
                    }
                }

                return listaCanalProduto;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// Upserts already converted rows one by one and returns false if any failed.
        /// </summary>
        public virtual bool GravaListaProdutosBancoDados(List<M.Comercial.CanalProduto> listaCanalProdutos)
        {
            string idErro = "GravaListaProdutosBancoDados";

            try
            {
                bool temErros = false;

                foreach (M.Comercial.CanalProduto canalProduto in listaCanalProdutos)
                {
                    bool sucesso = GravaProdutoBancoDados(canalProduto);

                    if (!sucesso)
                        temErros = true;
                }

                return !temErros;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Upserts one product. It first rebuilds the category Id for WAVE channels, then saves any
        /// brand or category missing locally, then inserts or updates the product row.
        /// </summary>
        public virtual bool GravaProdutoBancoDados(M.Comercial.CanalProduto canalProduto)
        {
            string idErro = "GravaProdutoBancoDados";

            try
            {
                // This must run before the existence check below, because it can change
                // Categoria.Id.
                ConsisteIdCategoriaApi(canalProduto.Categoria);

                // Both checks run before any insert, so the flags reflect the state before this
                // product.
                var existeCategoria = ExisteCategoriaBancoDados(canalProduto.Categoria.Id);
                var existeMarca = ExisteMarcaBancoDados(canalProduto.Marca.MarcaInterna);

                // Inclusion failures for the brand or category are logged by those methods but do
                // not stop the product write.
                if (!existeMarca)
                    IncluiMarcaBancoDados(canalProduto.Marca);

                if (!existeCategoria)
                    IncluiCategoriaBancoDados(canalProduto.Categoria);

                // Chooses between insert and update by product code in the database.
                bool existe = ExisteProdutoBancoDados(canalProduto.Produto.Codigo);
                bool sucessoGravar = false;
                if (existe)
                    sucessoGravar = AlteraProdutoBancoDados(canalProduto);
                else
                    sucessoGravar = IncluiProdutoBancoDados(canalProduto);

                return sucessoGravar;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Inserts the product row and, on success, puts it at the front of Canal.Produtos.
        /// </summary>
        public virtual bool IncluiProdutoBancoDados(M.Comercial.CanalProduto canalProduto)
        {
            string idErro = "IncluiProdutoBancoDados";

            try
            {
                string retorno = P.CanalComercial.CanalProdutoDAL.Incluir(canalProduto);

                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao incluir produto {canalProduto.IdProduto} no canal.{Environment.NewLine}{retorno}");
                    return false;
                }

                // Canal.Produtos must be a list; a null list throws and the catch turns that into
                // false.
                Canal.Produtos.Insert(0, canalProduto);

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Updates the product row and refreshes the cached copy in Canal.Produtos.
        /// </summary>
        public virtual bool AlteraProdutoBancoDados(M.Comercial.CanalProduto canalProduto)
        {
            string idErro = "AlteraProdutoBancoDados";

            try
            {
                string retorno =
                    P.CanalComercial.CanalProdutoDAL.Alterar(canalProduto);

                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao alterar produto {canalProduto.IdProduto} no canal.{Environment.NewLine}{retorno}");
                    return false;
                }

                // The last cached entry with the same IdProduto is replaced. When none exists the
                // product is appended, so the cache ends up holding it either way.
                int indexProduto = Canal.Produtos.FindLastIndex(x => x.IdProduto == canalProduto.IdProduto);

                if (indexProduto == -1)
                    Canal.Produtos.Add(canalProduto);
                else
                    Canal.Produtos[indexProduto] = canalProduto;

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Stores the id the API assigned to a product, looked up by channel and local product
        /// code.
        /// </summary>
        public virtual bool AlteraIdProdutoNoCanalBancoDados(string codigoProduto, string codigoProdutoCanal)
        {
            string idErro = "AlteraIdProdutoNoCanalBancoDados";

            // A blank API id is rejected before the DAL is called.
            if (M._Util.Util.StringVaziaNulaEmBranco(codigoProdutoCanal))
            {
                AdicionaErro("O código do produto no canal não pode ser nulo ou em branco.", idErro);
                return false;
            }

            try
            {
                string retorno = P.CanalComercial.CanalProdutoDAL.AlterarIdProdutoNoCanal(
                    Canal.Id, codigoProduto, codigoProdutoCanal);

                if (!M._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao alterar id do produto {codigoProduto} no canal {Canal.Nome}.{Environment.NewLine}{retorno}");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Builds the product search filter from the channel's branch and export settings,
        /// optionally restricted to specific product codes.
        /// </summary>
        public MP.ParametrosPesquisaProduto RetornaParametrosPesquisa(List<string>? listaCodigos = null)
        {
            MP.ParametrosPesquisaProduto parametros = MP.ParametrosPesquisaProduto.FiltrarAtivosExportarTodasPlataformas(Canal.Filial.Codigo, true, true, true);
            // The channel flags are "S"/other strings. Only "S" turns an export target on.
            parametros.ExportaParaEcommerce = Canal.ExportaParaEcommerce == "S";
            parametros.ExportaParaMobile = Canal.ExportaParaMobile == "S";
            parametros.ExportaParaNFCE = Canal.ExportaParaNfce == "S";

            // The code filter is added only for a non-empty list. Null or empty means no code
            // restriction.
            if (listaCodigos != null && listaCodigos.Count > 0)
                parametros.InserirCodigoProduto(listaCodigos);

            return parametros;
        }

        /// <summary>
        /// Brands in use under the channel's filter, as code/name pairs. It returns null when
        /// ProdutoServico reports errors.
        /// </summary>
        public List<M.Configuracao.CodigoNomeModelo> LeListaMarcasSistema()
        {
            MP.ParametrosPesquisaProduto parametros = RetornaParametrosPesquisa();

            SC.ProdutoServico produtoServico = new S.Cadastro.ProdutoServico("FmProdutos");

            List<M.Configuracao.CodigoNomeModelo> listaMarca = produtoServico.ListarMarcasEmUso(parametros);

            if (produtoServico.TemErros())
            {
                AdicionaErro("Erro ao ler lista de marcas do sistema." + Environment.NewLine + produtoServico.ExibeErros(),
                    "LeListaMarcasSistema");
                return null;
            }
            else
                return listaMarca;
        }

        /// <summary>
        /// Categories in use under the channel's filter, as code/name pairs. It returns null when
        /// ProdutoServico reports errors.
        /// </summary>
        public List<M.Configuracao.CodigoNomeModelo> LeListaCategoriasSistema()
        {
            MP.ParametrosPesquisaProduto parametros = RetornaParametrosPesquisa();

            SC.ProdutoServico produtoServico = new S.Cadastro.ProdutoServico("FmProdutos");

            List<M.Configuracao.CodigoNomeModelo> listaCategoria = produtoServico.ListarCategoriasEmUso(parametros);

            if (produtoServico.TemErros())
            {
                AdicionaErro("Erro ao ler lista de categorias do sistema." + Environment.NewLine + produtoServico.ExibeErros(),
                    "LeListaCategoriasSistema");
                return null;
            }
            else
                return listaCategoria;
        }
    }
}
