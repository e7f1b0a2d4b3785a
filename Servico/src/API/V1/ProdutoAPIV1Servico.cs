/*
 * Exposes product operations to API callers on top of IProdutoServico. Most public methods first
 * check permission through the base (PodeAcessar for reads, PodeIncluir for writes), then call the
 * matching service method, copy any errors left in the service's Notificacoes into this object's
 * own Notificacoes, and map the domain result to an API model. The constructor builds the product
 * and client filters once, from the user, company and company-settings contexts, and most queries
 * reuse them. Incremental methods take the last processed log number and hand back the number to
 * resume from. Exceptions raised inside the try blocks are recorded and become null, false or an
 * empty list instead of reaching the caller.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia.Configuracao;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Servico.API.V1
{
    /// <summary>
    /// The base receives the screen name FmProdutos. PodeAcessar, PodeIncluir, Notificacoes,
    /// AdicionaErro, ServicoLogg and the user and company contexts used below are not declared in
    /// this class.
    /// </summary>
    public class ProdutoAPIV1Servico : Base.ServicoBradatroAPIBase<ProdutoAPI, Produto>, IProdutoAPIV1Servico
    {
        /// <summary>
        /// Serviço para operações referentes ao produto
        /// </summary>
        private readonly IProdutoServico servico;

        /// <summary>
        /// Filtros para localizar o produto
        /// </summary>
        public ParametrosPesquisaProduto FiltrosProduto { get; set; }

        /// <summary>
        /// Filtros para localizar o cliente
        /// </summary>
        public ParametrosPesquisaClifor FiltrosCliente { get; set; }

        /// <summary>
        /// Flag que indica se os produtos sem preços serão inativados para o usuario
        /// na busca
        /// </summary>
        public bool InativaSemPreco { get; set; }

        /// <summary>
        /// Flag que controla se vai ou não preencher o CUSTO.
        /// </summary>
        public bool ExibeCusto { get; set; }

        /// <summary>
        /// Read-only after construction. It is assigned once, from the company setting
        /// TabelaPrecoPadrao, and ConverteProduto passes it to ProdutoAPI.Converter for each
        /// product this class converts.
        /// </summary>
        public EnumTabelaPrecoProdutoAPIV1 TabelaPrecosPadrao { get; }

        /// <summary>
        ///     Construtor padrão para injeção de dependência
        /// </summary>
        public ProdutoAPIV1Servico(IProdutoServico servico,
                                    IHttpContextAccessor httpContextAccessor,
                                    IConfiguration configuration,
                                    ILoggServico loggServico) : base("FmProdutos",
                                                                     httpContextAccessor,
                                                                     configuration,
                                                                     loggServico,
                                                                     true,
                                                                     false,
                                                                     false)
        {
            // The constructor body runs after the base constructor, and it derives the filters and
            // flags from the contexts read through the base. Each instance therefore carries
            // filters for the calling user and company. For any role other than TecnicoCampo,
            // FiltrosCliente is restricted with FIltrarPorCodigoVendedor(UsuarioContexto.Codigo).
            // The test compares strings: the TecnicoCampo enum value is turned into text with
            // ToString and compared with UsuarioContexto.Funcao. A Funcao holding anything else,
            // including null, therefore gets the seller restriction.
            this.servico = servico;

            // O técnico de campo tem acesso a todos os produtos
            FiltrosCliente = UsuarioContexto.Funcao != ((int)Modelo.API.Bradatro.CalteTorAPI.Enums.EnumRegraAcesso.TecnicoCampo).ToString()
                    ? FiltrosCliente = Modelo.Pesquisa.ParametrosPesquisaClifor.FIltrarPorCodigoVendedor(UsuarioContexto.Codigo)
                    : FiltrosCliente = new ParametrosPesquisaClifor();

            // FiltrosProduto starts from FiltrarPorFilial with the company's branch code. Query
            // methods either pass this object as it is, or add the code or active-only filter to
            // the object that Util.DuplicaObjeto returns for it.
            FiltrosProduto = ParametrosPesquisaProduto.FiltrarPorFilial(EmpresaContexto.FilialCodigo);

            // mas pode estar habilitada nas configurações as exportações individuais
            FiltrosProduto.ExportaParaEcommerce = ConfiguracoesEmpresaContexto.ExportaParaEcommerce == "S";
            // Each export flag is true only when the setting is exactly the upper-case text S. N,
            // a lower-case s, blank or null all give false.
            FiltrosProduto.ExportaParaMobile = ConfiguracoesEmpresaContexto.ExportaParaMobile == "S";
            FiltrosProduto.ExportaParaNFCE = ConfiguracoesEmpresaContexto.ExportaParaNFCE == "S";
            // InativaSemPreco uses the same exact S test. It is not added to the query filters; it
            // is passed to ProdutoAPI.Converter for every product converted by this class.
            InativaSemPreco = ConfiguracoesEmpresaContexto.InativaProdutoSemPreco == "S";

            // Util.ConverteStringParaEnum turns the setting text into EnumTabelaPrecoProdutoAPIV1.
            // This line is outside any try block, so anything the conversion throws leaves the
            // constructor.
            TabelaPrecosPadrao = Util.ConverteStringParaEnum<EnumTabelaPrecoProdutoAPIV1>(ConfiguracoesEmpresaContexto.TabelaPrecoPadrao);
            // Cost is shown by default. The property has a public setter, so a caller can set it
            // to false before a read or list call, and the converters will use the new value.
            ExibeCusto = true;
        }

        /// <summary>
        /// Fills blank fields of the incoming model in place, using MemoriaApiDAL keyed by the
        /// group Produtos, a field name and produtoAPI.Origem, so the same blank field can get
        /// different defaults for different origins. A field counts as blank when
        /// Util.StringVaziaNulaEmBranco says so, and a filled field is never overwritten. Nothing
        /// is returned; problems, including a null produtoAPI, end in the catch and are recorded in
        /// Notificacoes.
        /// </summary>
        public void CarregaDefaults(ProdutoAPI produtoAPI)
        {
            string nomeMetodo = "CarregaDefaults";

            try
            {
                // Example: a product that arrives with CategoriaCodigo blank and MarcaCodigo
                // filled takes only its category from the stored defaults for its Origem, and
                // keeps the brand it brought.
                if (Util.StringVaziaNulaEmBranco(produtoAPI.CategoriaCodigo))
                    produtoAPI.CategoriaCodigo = MemoriaApiDAL.ObterConteudo("Produtos", "Categoria", produtoAPI.Origem);
                if (Util.StringVaziaNulaEmBranco(produtoAPI.MarcaCodigo))
                    produtoAPI.MarcaCodigo = MemoriaApiDAL.ObterConteudo("Produtos", "Marca", produtoAPI.Origem);
                if (Util.StringVaziaNulaEmBranco(produtoAPI.GTIN))
                    produtoAPI.GTIN = MemoriaApiDAL.ObterConteudo("Produtos", "GTIN", produtoAPI.Origem);
                if (Util.StringVaziaNulaEmBranco(produtoAPI.NCMCodigo))
                    produtoAPI.NCMCodigo = MemoriaApiDAL.ObterConteudo("Produtos", "NCM", produtoAPI.Origem);
                if (Util.StringVaziaNulaEmBranco(produtoAPI.CestCodigo))
                    produtoAPI.CestCodigo = MemoriaApiDAL.ObterConteudo("Produtos", "CEST", produtoAPI.Origem);
                if (Util.StringVaziaNulaEmBranco(produtoAPI.StatusCodigo))
                    produtoAPI.StatusCodigo = MemoriaApiDAL.ObterConteudo("Produtos", "Status", produtoAPI.Origem);

                // Tipo is the only field whose default goes through
                // ConverteStringParaEnum<EnumTipoProduto> before assignment; the other fields
                // store the text read from MemoriaApiDAL as it is.
                if (Util.StringVaziaNulaEmBranco(produtoAPI.Tipo))
                    produtoAPI.Tipo = Util.ConverteStringParaEnum<EnumTipoProduto>(MemoriaApiDAL.ObterConteudo("Produtos", "Tipo", produtoAPI.Origem));
            }
            catch (Exception e)
            {
                // The error is recorded under the name CarregaDefaults and the exception is
                // swallowed. Fields filled before the failure stay filled.
                Notificacoes.AdicionaErro(e, nomeMetodo);
            }
        }

        /// <summary>
        /// Inserts a new product in four steps: permission check, defaults, conversion to Produto,
        /// then servico.Incluir. Success is judged only by whether servico.Notificacoes holds
        /// errors after the call, because nothing returned by Incluir is read.
        /// </summary>
        public bool Gravar(ProdutoAPI produtoAPI)
        {
            string nomeMetodo = "Gravar";

            try
            {
                // Without insert permission the method returns false before produtoAPI is touched.
                if (!PodeIncluir()) return false;

                //Para nao passar campo vazio para o banco
                CarregaDefaults(produtoAPI);

                // Conversion must come after CarregaDefaults. ProdutoAPI.Converter works from the
                // model as it stands, so any field still blank at this point goes into Produto
                // blank.
                Produto produto = ProdutoAPI.Converter(produtoAPI);
                servico.Incluir(produto);

                // Service errors are copied into this object's Notificacoes under the method name,
                // so the caller only needs to read one error list.
                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // An exception from the defaults, the conversion or the insert becomes a recorded
                // error and false, not a thrown exception.
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return false;
            }
        }

        // Pesquisa

        public ProdutoAPI LerPorCodigo(string codigoProduto)
        {
            // Reads one product by code through the general list query, using the filters from
            // FiltrosProduto plus the code.
            string nomeMetodo = "LerPorCodigo";

            try
            {
                // Permission is checked before the argument, so a caller without read access gets
                // null even when the code is blank.
                if (!PodeAcessar()) return null;

                if (Util.StringVaziaNulaEmBranco(codigoProduto))
                {
                    Notificacoes.AdicionaErro("Parametro CodigoProduto deve ser informado.", nomeMetodo);
                    return null;
                }

                // InserirCodigoProduto is applied to the object returned by Util.DuplicaObjeto,
                // not to FiltrosProduto itself, which later calls in this class pass on unchanged.
                ParametrosPesquisaProduto filtrosPesquisa = Util.DuplicaObjeto(FiltrosProduto);
                filtrosPesquisa.InserirCodigoProduto(codigoProduto);

                List<Produto> listaProdutos = servico.Listar(filtrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // No match gives null with no error recorded. A caller can tell that apart from a
                // failure only by checking Notificacoes. If several rows match, only the first is
                // converted and the rest are ignored.
                if (listaProdutos == null || listaProdutos.Count == 0)
                    return null;

                return ConverteProduto(listaProdutos[0]);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Does the same lookup as LerPorCodigo, but through LerVerificandoTabelaPreco, which also
        /// receives FiltrosCliente. For any role except TecnicoCampo, that filter carries the
        /// seller code set in the constructor.
        /// </summary>
        public ProdutoAPI LerPorCodigoVerificandoTabelaPreco(string codigoProduto)
        {
            string nomeMetodo = "LerPorCodigoVerificandoTabelaPreco";

            try
            {
                if (!PodeAcessar()) return null;

                if (Util.StringVaziaNulaEmBranco(codigoProduto))
                {
                    Notificacoes.AdicionaErro("Parametro CodigoProduto deve ser informado.", nomeMetodo);
                    return null;
                }

                ParametrosPesquisaProduto filtrosPesquisa = Util.DuplicaObjeto(FiltrosProduto);
                filtrosPesquisa.InserirCodigoProduto(codigoProduto);

                Produto produto = servico.LerVerificandoTabelaPreco(filtrosPesquisa, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // ConverteProduto returns null for a null product, so both the not-found case and
                // the found case pass through this line.
                return ConverteProduto(produto);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Full product list, together with the log marker a caller can later pass to
        /// ListarAPartirLogg.
        /// </summary>
        public List<ProdutoAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "Listar";
            // The out value is set before the try so that it is defined on every return. A caller
            // receives 0 when access is refused, or when anything fails before the log is read.
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                // The marker is read before the products are listed. If log numbers only grow, an
                // entry written while the list is being built has a number above the returned
                // marker, and the next incremental call will pick it up.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                // FiltrosProduto is passed with no per-call additions.
                List<Produto> produtos = servico.Listar(FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // A null list from the service becomes an empty list in the list overload of
                // ConverteProduto. A null from this method therefore means refusal, service errors
                // or an exception.
                return ConverteProduto(produtos);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Incremental counterpart of Listar. The service receives the caller's marker and supplies
        /// the next one through the out argument.
        /// </summary>
        public List<ProdutoAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarAPartirLogg";
            // The out value starts at the caller's marker, so a caller whose access is refused
            // keeps its position. Example: called with 500 and no permission, it returns null and
            // leaves the marker at 500.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                // The new marker comes from the service through the same out variable, so it
                // overwrites the starting value only once the call is made.
                List<Produto> produtos = servico.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // Conversion applies TabelaPrecosPadrao, InativaSemPreco and ExibeCusto exactly as
                // in the full list.
                return ConverteProduto(produtos);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Full list like Listar, but the service also receives FiltrosCliente.
        /// </summary>
        public List<ProdutoAPI> ListarVerificandoTabelaPreco(out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarVerificandoTabelaPreco";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                // As in Listar, the marker is taken before the product list is built.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                List<Produto> produtos = servico.ListarVerificandoTabelaPreco(FiltrosProduto, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return ConverteProduto(produtos);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Incremental counterpart of ListarVerificandoTabelaPreco, which hands both filters and
        /// the caller's marker to the service.
        /// </summary>
        public List<ProdutoAPI> ListarVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarVerificandoTabelaPrecoAPartirLogg";
            // Keeps the caller's marker on the early returns before the service call.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                List<Produto> produtos = servico.ListarVerificandoTabelaPrecoAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, FiltrosProduto, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return ConverteProduto(produtos);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Returns the lighter ProdutoResumido projection without going through ConverteProduto, so
        /// TabelaPrecosPadrao, InativaSemPreco and ExibeCusto play no part here.
        /// </summary>
        public List<ProdutoResumido> ListarResumido()
        {
            string nomeMetodo = "ListarResumido";

            try
            {
                if (!PodeAcessar()) return null;

                List<ProdutoResumido> produtosResumido = servico.ListarResumido(FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // A null from the service becomes an empty list. A null from this method is kept
                // for refusal and failure.
                return produtosResumido ?? new List<ProdutoResumido>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Same projection as ListarResumido, with FiltrosCliente also sent to the service.
        /// </summary>
        public List<ProdutoResumido> ListarResumidoVerificandoTabelaPreco()
        {
            string nomeMetodo = "ListarResumidoVerificandoTabelaPreco";

            try
            {
                if (!PodeAcessar()) return null;

                List<ProdutoResumido> produtosResumido = servico.ListarResumidoVerificandoTabelaPreco(FiltrosProduto, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return produtosResumido ?? new List<ProdutoResumido>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Lists code and name pairs for the products that match FiltrosProduto.
        /// </summary>
        public List<CodigoNomeModelo> ListarCodigoNome()
        {
            string nomeMetodo = "ListarCodigoNome";

            try
            {
                if (!PodeAcessar()) return null;

                List<CodigoNomeModelo> codigoNomeModelo = servico.ListarCodigoNome(FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // An empty list here means success with no matches, never an error.
                return codigoNomeModelo ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Code and name pairs restricted by both FiltrosProduto and FiltrosCliente.
        /// </summary>
        public List<CodigoNomeModelo> ListarCodigoNomeVerificandoTabelaPreco()
        {
            string nomeMetodo = "ListarCodigoNomeVerificandoTabelaPreco";

            try
            {
                if (!PodeAcessar()) return null;

                List<CodigoNomeModelo> codigoNomeModelo = servico.ListarCodigoNomeVerificandoTabelaPreco(FiltrosProduto, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigoNomeModelo ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Same as ListarCodigoNome, but limited to active products.
        /// </summary>
        public List<CodigoNomeModelo> ListarCodigoNomeAtivos()
        {
            string nomeMetodo = "ListarCodigoNomeAtivos";

            try
            {
                if (!PodeAcessar()) return null;

                // FiltrarSomenteAtivos is applied to the object Util.DuplicaObjeto returns, so the
                // plain ListarCodigoNome does not inherit the active-only restriction through
                // FiltrosProduto.
                ParametrosPesquisaProduto filtrosPesquisa = Util.DuplicaObjeto(FiltrosProduto);
                filtrosPesquisa.FiltrarSomenteAtivos();

                List<CodigoNomeModelo> codigoNomeModelo = servico.ListarCodigoNome(filtrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigoNomeModelo ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Active-only version of ListarCodigoNomeVerificandoTabelaPreco, built the same way as
        /// ListarCodigoNomeAtivos.
        /// </summary>
        public List<CodigoNomeModelo> ListarCodigoNomeAtivosVerificandoTabelaPreco()
        {
            string nomeMetodo = "ListarCodigoNomeAtivosVerificandoTabelaPreco";

            try
            {
                if (!PodeAcessar()) return null;

                ParametrosPesquisaProduto filtrosPesquisa = Util.DuplicaObjeto(FiltrosProduto);
                filtrosPesquisa.FiltrarSomenteAtivos();

                List<CodigoNomeModelo> codigoNomeModelo = servico.ListarCodigoNomeVerificandoTabelaPreco(filtrosPesquisa, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigoNomeModelo ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Returns only product codes under FiltrosProduto. A null from the service becomes an
        /// empty list.
        /// </summary>
        public List<string> ListarCodigos()
        {
            string nomeMetodo = "ListarCodigos";

            try
            {
                if (!PodeAcessar()) return null;

                List<string> codigos = servico.ListarCodigos(FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Active-only list of codes, restricted on the object Util.DuplicaObjeto returns.
        /// </summary>
        public List<string> ListarCodigosAtivos()
        {
            string nomeMetodo = "ListarCodigosAtivos";

            try
            {
                if (!PodeAcessar()) return null;

                ParametrosPesquisaProduto filtrosPesquisa = Util.DuplicaObjeto(FiltrosProduto);
                filtrosPesquisa.FiltrarSomenteAtivos();

                List<string> codigos = servico.ListarCodigos(filtrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Codes selected by the service with both the product filters and the client filter.
        /// </summary>
        public List<string> ListarCodigosEmTabelasPrecos()
        {
            string nomeMetodo = "ListarCodigosEmTabelasPrecos";

            try
            {
                if (!PodeAcessar()) return null;

                List<string> codigos = servico.ListarCodigosEmTabelasPrecos(FiltrosProduto, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Combines the active-only restriction with the client filter.
        /// </summary>
        public List<string> ListarCodigosAtivosEmTabelasPrecos()
        {
            string nomeMetodo = "ListarCodigosAtivosEmTabelasPrecos";

            try
            {
                if (!PodeAcessar()) return null;

                ParametrosPesquisaProduto filtrosPesquisa = Util.DuplicaObjeto(FiltrosProduto);
                filtrosPesquisa.FiltrarSomenteAtivos();

                List<string> codigos = servico.ListarCodigosEmTabelasPrecos(filtrosPesquisa, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Codes from the service's log-based query since the caller's marker, with the new marker
        /// returned through the out argument.
        /// </summary>
        public List<string> ListarCodigosProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarCodigosProdutosAPartirLogg";
            // On refusal the caller's marker is returned unchanged, alongside null.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                List<string> codigos = servico.ListarCodigosProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as ListarCodigosProdutosAPartirLogg, but for the service's stock log query.
        /// </summary>
        public List<string> ListarCodigosEstoqueProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarCodigosEstoqueProdutosAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                List<string> codigos = servico.ListarCodigosEstoqueProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return codigos ?? new List<string>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        // Categorias

        public bool GravarCategorias(List<ProdutoCategoria> listaCategorias)
        {
            // Saves a list of categories in one service call, after the insert permission check.
            string nomeMetodo = "GravarCategorias";

            try
            {
                if (!PodeIncluir()) return false;

                bool gravou = servico.GravarCategorias(listaCategorias);

                if (servico.Notificacoes.TemErros())
                {
                    // The category and brand write methods report through AdicionaErro directly
                    // instead of Notificacoes.AdicionaErro, passing the service's ExibeErros and
                    // the method name.
                    AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return false;
                }

                // Returns the service's own answer, so it can return false with no error recorded.
                return gravou;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Saves a single category, with the same permission and error handling as
        /// GravarCategorias.
        /// </summary>
        public bool GravarCategoria(ProdutoCategoria categoria)
        {
            string nomeMetodo = "GravarCategoria";

            try
            {
                if (!PodeIncluir()) return false;

                bool gravou = servico.GravarCategoria(categoria);

                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return false;
                }

                return gravou;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Lists all categories with no product or client filter, and takes the log marker first,
        /// as Listar does.
        /// </summary>
        public List<ProdutoCategoria> ListarCategorias(out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarCategorias";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                List<ProdutoCategoria> categorias = servico.ListarCategorias();

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // A null from the service becomes an empty list.
                return categorias ?? new List<ProdutoCategoria>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Lists categories that the service finds in use under FiltrosProduto, and returns the
        /// current log marker.
        /// </summary>
        public List<CodigoNomeModelo> ListarCategoriasEmUso(out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarCategoriasEmUso";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                List<CodigoNomeModelo> categorias = servico.ListarCategoriasEmUso(FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return categorias ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Checks whether any log entry for the ProdutoCategoria screen lies after
        /// ultimoNumeroProcessado. If none does, it returns an empty list and keeps the caller's
        /// marker. If any does, it returns the whole in-use list from ListarCategoriasEmUso rather
        /// than only the changed categories, together with the current last log number. Example:
        /// called with 100 while entries 101 and 102 exist for ProdutoCategoria, it returns every
        /// category in use and the marker from LerUltimoNumeroLogg; with no such entries, it
        /// returns an empty list and 100.
        /// </summary>
        public List<CodigoNomeModelo> ListarCategoriasEmUsoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarCategoriasEmUsoAPartir";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                // The screen name passed here must match the one under which category changes are
                // logged, or this method will always answer with an empty list.
                List<Logg> loggs = ServicoLogg.ListarPorTela(new List<string>() { "ProdutoCategoria" }, ultimoNumeroProcessado);
                // A log read error is recorded, but an empty list is returned instead of null, so
                // the caller sees the same result as when nothing changed.
                if (ServicoLogg.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(ServicoLogg.Notificacoes.ExibeErros, nomeMetodo);
                    return new List<CodigoNomeModelo>();
                }

                if (loggs == null || loggs.Count == 0)
                    return new List<CodigoNomeModelo>();

                // The nested call runs its own permission check and reads a fresh marker, which
                // replaces ultimoNumeroProcessado in the out value.
                List<CodigoNomeModelo> categorias = ListarCategoriasEmUso(out ultimoNumeroAtualizar);

                return categorias ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        // Marcas

        public bool GravarMarca(ProdutoMarca marca)
        {
            // Saves a single brand. Permission, error copying and return value work as in
            // GravarCategoria.
            string nomeMetodo = "GravarMarca";

            try
            {
                if (!PodeIncluir()) return false;

                bool gravou = servico.GravarMarca(marca);

                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return false;
                }

                return gravou;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Saves a list of brands in one service call.
        /// </summary>
        public bool GravarMarcas(List<ProdutoMarca> listaMarca)
        {
            string nomeMetodo = "GravarMarca";

            try
            {
                if (!PodeIncluir()) return false;

                bool gravou = servico.GravarMarcas(listaMarca);

                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return false;
                }

                return gravou;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Lists all brands with no filter, and takes the log marker before reading them.
        /// </summary>
        public List<ProdutoMarca> ListarMarcas(out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarMarcas";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                List<ProdutoMarca> marcas = servico.ListarMarcas();

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return marcas ?? new List<ProdutoMarca>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Lists brands the service finds in use under FiltrosProduto, and returns the current log
        /// marker.
        /// </summary>
        public List<CodigoNomeModelo> ListarMarcasEmUso(out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarMarcasEmUso";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                List<CodigoNomeModelo> marcas = servico.ListarMarcasEmUso(FiltrosProduto);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return marcas ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Brand counterpart of ListarCategoriasEmUsoAPartir. It checks the ProdutoMarca screen in
        /// the log and, when there is any change, returns the full in-use list.
        /// </summary>
        public List<CodigoNomeModelo> ListarMarcasEmUsoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarMarcasEmUsoAPartir";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                List<Logg> loggs = ServicoLogg.ListarPorTela(new List<string>() { "ProdutoMarca" }, ultimoNumeroProcessado);
                if (ServicoLogg.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(ServicoLogg.Notificacoes.ExibeErros, nomeMetodo);
                    return new List<CodigoNomeModelo>();
                }

                // No brand change after the caller's marker gives an empty list, and the out value
                // stays at ultimoNumeroProcessado.
                if (loggs == null || loggs.Count == 0)
                    return new List<CodigoNomeModelo>();

                // The marker returned here is the one ListarMarcasEmUso reads, not the number of
                // the last ProdutoMarca entry found above.
                List<CodigoNomeModelo> marcas = ListarMarcasEmUso(out ultimoNumeroAtualizar);

                return marcas ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        // Estoques

        public ProdutoEstoqueAPI LerEstoque(string codigoProduto)
        {
            // Reads stock for one product in the branch held by FiltrosProduto.
            string nomeMetodo = "LerEstoque";

            try
            {
                if (!PodeAcessar()) return null;

                // Both the code and FiltrosProduto.Filial must be non-blank. FiltrosProduto is
                // built in the constructor with FiltrarPorFilial(EmpresaContexto.FilialCodigo).
                if (Util.StringVaziaNulaEmBranco(codigoProduto) || Util.StringVaziaNulaEmBranco(FiltrosProduto.Filial))
                {
                    Notificacoes.AdicionaErro("Parametro CodigoProduto e CodigoFilial devem ser informados.", nomeMetodo);
                    return null;
                }

                // Only the code and the branch are sent to the service here, not the full product
                // filter.
                ProdutoFilial produto = servico.LerEstoque(codigoProduto, FiltrosProduto.Filial);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // ConverteEstoque returns null for a null ProdutoFilial, so a missing row gives
                // null with no error recorded.
                return ConverteEstoque(produto);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        public ProdutoEstoqueAPI LerEstoqueVerificandoTabelaPreco(string codigoProduto)
        {
            string nomeMetodo = "LerEstoqueVerificandoTabelaPreco";

            try
            {
                if (!PodeAcessar()) return null;

                if (Util.StringVaziaNulaEmBranco(codigoProduto))
                {
                    Notificacoes.AdicionaErro("Parametro CodigoProduto deve ser informado.", nomeMetodo);
                    return null;
                }

                ParametrosPesquisaProduto filtrosPesquisa = Util.DuplicaObjeto(FiltrosProduto);
                filtrosPesquisa.InserirCodigoProduto(codigoProduto);

                // The code filter lives on the object returned by Util.DuplicaObjeto, as in
                // LerPorCodigo.
                ProdutoFilial produto = servico.LerEstoqueVerificandoTabelaPreco(filtrosPesquisa, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return ConverteEstoque(produto);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Stock changes since the caller's marker. The service receives both filters, and the new
        /// marker comes back through the out argument.
        /// </summary>
        public List<ProdutoEstoqueAPI> ListarEstoquesAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarEstoquesAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                List<ProdutoFilial> estoques = servico.ListarEstoquesAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, FiltrosProduto, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // ConverteProduto here is the overload for ProdutoFilial lists, which yields
                // ProdutoEstoqueAPI items, not ProdutoAPI.
                return ConverteProduto(estoques);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Same as ListarEstoquesAPartirLogg, but through the service's price-table variant.
        /// </summary>
        public List<ProdutoEstoqueAPI> ListarEstoquesVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarEstoquesVerificandoTabelaPrecoAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                List<ProdutoFilial> estoques = servico.ListarEstoquesVerificandoTabelaPrecoAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, FiltrosProduto, FiltrosCliente);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return ConverteProduto(estoques);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        // Aliquotas

        public List<ProdutoAliquota> ListarProdutosAliquotas(out long ultimoNumeroAtualizar)
        {
            // Lists product tax rates with a freshly created ParametrosPesquisaProdutoAliquota, so
            // none of the branch or export restrictions from FiltrosProduto are applied.
            string nomeMetodo = "ListarProdutosAliquotas";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                // The marker is read before the list is built, following the same order as the
                // other full lists.
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                ParametrosPesquisaProdutoAliquota filtrosPesquisa = new ParametrosPesquisaProdutoAliquota();

                List<ProdutoAliquota> aliquotas = servico.ListarProdutosAliquotas(filtrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                // Unlike most lists in this class, a null from the service is returned as null, so
                // a null here does not by itself mean failure.
                return aliquotas;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Incremental tax-rate list. It also uses a new, empty filter object and takes the new
        /// marker from the service.
        /// </summary>
        public List<ProdutoAliquota> ListarProdutosAliquotasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarProdutosAliquotasAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                ParametrosPesquisaProdutoAliquota filtrosPesquisa = new ParametrosPesquisaProdutoAliquota();

                List<ProdutoAliquota> aliquotas = servico.ListarProdutosAliquotasAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtrosPesquisa);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return null;
                }

                return aliquotas;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        // Composição

        public bool GravarComposicao(ProdutoComposicaoAPI produtoComposicaoAPI)
        {
            // Saves the composition of one product. It validates first, then splits the API model
            // into the product code and a list of ProdutoComposicao for the service.
            string nomeMetodo = "GravarComposicao";

            try
            {
                if (!PodeIncluir()) return false;

                // An invalid model is rejected before any conversion, and the error text comes
                // from ProdutoComposicaoAPI.ExibeErroInvalido.
                if (ProdutoComposicaoAPI.Invalida(produtoComposicaoAPI))
                {
                    Notificacoes.AdicionaErro(ProdutoComposicaoAPI.ExibeErroInvalido(), nomeMetodo);
                    return false;
                }

                // The code is read from the model before conversion and passed to the service
                // separately from the converted items.
                string codigoProduto = produtoComposicaoAPI.Codigo;
                List<ProdutoComposicao> composicao = ProdutoComposicaoAPI.Converte(produtoComposicaoAPI);

                bool gravou = servico.GravarComposicao(codigoProduto, composicao);

                if (servico.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servico.Notificacoes.ExibeErros, nomeMetodo);
                    return false;
                }

                // Success is decided by the absence of service errors.
                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// Saves each composition through GravarComposicao, so each item is validated, checked for
        /// permission and reported separately.
        /// </summary>
        public bool GravarComposicoes(List<ProdutoComposicaoAPI> listaComposicaoAPI)
        {
            string nomeMetodo = "GravarComposicoes";

            try
            {
                if (!PodeIncluir()) return false;

                bool retorno = true;

                // The loop keeps going after a failure, so later compositions are still saved.
                // Example: with three items where the second is invalid, the first and third are
                // saved, one error is recorded, and the method returns false.
                foreach (ProdutoComposicaoAPI produtoComposicaoAPI in listaComposicaoAPI)
                {
                    bool gravou = GravarComposicao(produtoComposicaoAPI);

                    if (!gravou)
                        retorno = false;
                }

                // An empty list returns true. A null list throws in the foreach and ends in the
                // catch with false.
                return retorno;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return false;
            }

        }

        #region Converters

        /// <summary>
        /// Maps one Produto using the instance's price table, the inactive-without-price flag and
        /// the cost flag. Changing InativaSemPreco or ExibeCusto therefore changes the output of
        /// every read and list method that converts products.
        /// </summary>
        public ProdutoAPI ConverteProduto(Produto produtoConverter)
        {
            if (produtoConverter == null) return null;

            return ProdutoAPI.Converter(produtoConverter, TabelaPrecosPadrao, InativaSemPreco, ExibeCusto);
        }

        /// <summary>
        /// Maps a list and keeps its order and count. A null input gives an empty list, and a null
        /// element becomes a null entry, because the single-item overload returns null for it.
        /// </summary>
        public List<ProdutoAPI> ConverteProduto(List<Produto> listaProdutosConverter)
        {
            if (listaProdutosConverter == null)
                return new List<ProdutoAPI>();

            List<ProdutoAPI> listaProdutosConvertida = new List<ProdutoAPI>();

            for (int i = 0; i < listaProdutosConverter.Count; i++)
            {
                ProdutoAPI produtoConvertido = ConverteProduto(listaProdutosConverter[i]);
                listaProdutosConvertida.Add(produtoConvertido);
            }

            return listaProdutosConvertida;
        }

        /// <summary>
        /// Maps one stock row with an explicit cast to ProdutoEstoqueAPI, and returns null for null
        /// input.
        /// </summary>
        public ProdutoEstoqueAPI ConverteEstoque(ProdutoFilial estoqueConverter)
        {
            if (estoqueConverter == null) return null;

            return (ProdutoEstoqueAPI)estoqueConverter;
        }

        /// <summary>
        /// Stock version of the list converter, with the same rules: null becomes an empty list,
        /// and order and count are kept.
        /// </summary>
        public List<ProdutoEstoqueAPI> ConverteProduto(List<ProdutoFilial> listaProdutosConverter)
        {
            if (listaProdutosConverter == null)
                return new List<ProdutoEstoqueAPI>();

            List<ProdutoEstoqueAPI> listaProdutosConvertida = new List<ProdutoEstoqueAPI>();

            for (int i = 0; i < listaProdutosConverter.Count; i++)
            {
                ProdutoEstoqueAPI produtoConvertido = ConverteEstoque(listaProdutosConverter[i]);

                listaProdutosConvertida.Add(produtoConvertido);
            }

            return listaProdutosConvertida;
        }
        #endregion

        /// <summary>
        /// Lists the images of all products and takes the log marker first.
        /// </summary>
        public List<ProdutoImagemAPI> ListarImagensProdutos(out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarImagensProdutos";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                // If the service returns null without errors, the Select below throws, and the
                // catch records the error and returns null.
                List<ProdutoImagem> produtosImagens = servico.ListarImagensProdutos(false);
                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro(servico.Notificacoes.ExibeErros);
                    return null;
                }

                // Each ProdutoImagem is mapped with an explicit cast to ProdutoImagemAPI, keeping
                // the service's order.
                List<ProdutoImagemAPI> lista = produtosImagens.Select(x => (ProdutoImagemAPI)x).ToList();
                return lista;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Incremental image list. It uses a new ParametrosPesquisaProdutoImagem, so nothing from
        /// FiltrosProduto restricts it, and the service supplies the new marker.
        /// </summary>
        public List<ProdutoImagemAPI> ListarImagensProdutosAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string nomeMetodo = "ListarImagensProdutos";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;

                ParametrosPesquisaProdutoImagem filtrosPesquisa = new ParametrosPesquisaProdutoImagem();

                // The errors recorded below go through AdicionaErro without a method name, as in
                // the other image methods.
                List<ProdutoImagem> produtosImagens = servico.ListarImagensProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtrosPesquisa);
                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro(servico.Notificacoes.ExibeErros);
                    return null;
                }

                List<ProdutoImagemAPI> lista = produtosImagens.Select(x => (ProdutoImagemAPI)x).ToList();
                return lista;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        public List<ProdutoImagemAPI> LerImagensProduto(string codigoProduto)
        {
            string nomeMetodo = "LerImagensProduto";
            // The code is checked before the try and before PodeAcessar, so a blank code gives an
            // error even to a caller without read access.
            if (Util.StringVaziaNulaEmBranco(codigoProduto))
            {
                AdicionaErro("Código do produto nulo ou em branco.", nomeMetodo);
                return null;
            }

            try
            {
                if (!PodeAcessar()) return null;

                ParametrosPesquisaProdutoImagem filtrosPesquisa = new ParametrosPesquisaProdutoImagem();
                filtrosPesquisa.CodigoProduto.DefineValor(codigoProduto);
                filtrosPesquisa.Ecommerce = FiltrosProduto.ExportaParaEcommerce;
                filtrosPesquisa.CampoOrdenacao = " ProdutosImagens.Ordem ";

                // The service receives the code and false directly.
                List<ProdutoImagem> produtosImagens = servico.ListarImagensProduto(codigoProduto, false);
                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro(servico.Notificacoes.ExibeErros);
                    return null;
                }

                // Same per-item cast as the other image lists. A null list from the service ends
                // in the catch.
                List<ProdutoImagemAPI> lista = produtosImagens.Select(x => (ProdutoImagemAPI)x).ToList();
                return lista;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Passes idMV, which defaults to null, straight to the service and returns the labels
        /// unchanged, including a null list.
        /// </summary>
        public List<ProdutoEtiquetaImpressao> ListarEtiquetasImpressao(string idMV = null)
        {
            string nomeMetodo = "ListarEtiquetasImpressao";

            try
            {
                if (!PodeAcessar()) return null;

                // No filter from this class is sent; only the permission check and the error
                // copying are added around the service call.
                List<ProdutoEtiquetaImpressao> etiquetas = servico.ListarEtiquetasImpressao(idMV);

                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro(servico.Notificacoes.ExibeErros);
                    return null;
                }

                return etiquetas;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, nomeMetodo);
                return null;
            }
        }
    }
}
