/*
 * Shared HTTP plumbing for the sales-channel API clients, plus a hook chain for product conversion
 * and a result envelope. The generic client joins the channel's base URL with the endpoint names
 * each subclass sets in its constructor. Every send goes through one path: the request is built
 * from a factory, paced by the per-minute limit, and re-sent once if a 401 could be resolved by
 * the subclass. Responses are turned into typed results with lenient fallbacks for text, boolean
 * and empty bodies. Failures are collected in an identifier-keyed list that callers inspect with
 * TemErros and ExibeErros.
 */
using DfeClient.Canal.Shopee;
using Modelo;
using Modelo.Canais.Shopee;
using Modelo.Comercial;
using Modelo.Configuracao;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net;
using System.Text.Json;

namespace DfeClient.Canal.Base
{
    #region cliente http

    /// <summary>
    /// Generic HTTP client of the channel and API clients: builds the endpoint URLs from the channel
    /// settings, sends JSON, retries once after a 401 the subclass managed to authenticate, and keeps
    /// the errors and messages of its calls for TemErros/ExibeErros.
    /// </summary>
    public class BradatroHttpClienteBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
    {
        /// <summary>
        /// One static set of options shared by every client instance: property names match
        /// regardless of case, and numbers written as JSON strings are accepted.
        /// </summary>
        private static readonly JsonSerializerOptions opcoesJson = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
            Converters = { new InvalidUtf16Converter() }
        };

        /// <summary>
        /// Each entry pairs an identifier (a method name, a request URI or the service name) with a
        /// message; entries stay until ExibeErros is called with limpaErros.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> erros = new();
        private readonly List<KeyValuePair<string, string>> mensagens = new();
        /// <summary>
        /// Set only while ConsisteErroAutorizacaoApiEAutenticaApi runs, so requests the subclass
        /// sends during authentication return their own 401 instead of starting another
        /// authentication.
        /// </summary>
        private bool autenticando = false;
        /// <summary>
        /// Starts at MinValue, so the first request of an instance never waits; pacing is per
        /// instance, not shared between clients.
        /// </summary>
        private DateTime ultimaRequisicao = DateTime.MinValue;

        protected string NomeServico { get; }
        internal ParametrosConfiguracaoClient ConfiguracoesCanal { get; }
        /// <summary>
        /// One HttpClient per client instance; its default headers are rebuilt by every
        /// ConfiguraClientHttp call.
        /// </summary>
        internal HttpClient Client { get; } = new HttpClient();

        /// <summary>
        /// Subclasses assign these in their constructors; an empty value makes RetornaUrlEndpoint
        /// return null, and the operations then send to an empty URL.
        /// </summary>
        internal string EndPointConsulta { get; set; } = "";
        internal string EndPointConsultaLista { get; set; } = "";
        internal string EndPointCadastro { get; set; } = "";
        internal string EndPointAlteracao { get; set; } = "";
        internal string EndPointRemocao { get; set; } = "";

        public BradatroHttpClienteBase(ParametrosConfiguracaoClient configuracao, string nomeServico)
        {
            ConfiguracoesCanal = configuracao;
            NomeServico = nomeServico;
        }

        #region configuração

        /// <summary>
        /// Called at the start of each operation and again after a successful re-authentication, so
        /// headers always reflect the current settings.
        /// </summary>
        internal void ConfiguraClientHttp()
        {
            ConfiguraClientHttp(ConfiguracoesCanal);
        }

        /// <summary>
        /// Clears the default headers, so subclasses can add their Authorization header on every call.
        /// </summary>
        internal virtual void ConfiguraClientHttp(ParametrosConfiguracaoClient configuracao)
        {
            Client.DefaultRequestHeaders.Clear();
            // Only "XML", after trimming and ignoring case, asks for application/xml; a null or
            // any other value asks for JSON.
            string formato = configuracao.FormatoRespostaAPI?.Trim().ToUpper() == "XML" ? "application/xml" : "application/json";
            Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(formato));
        }

        internal virtual async Task<bool> VerificaComunicacaoApi()
        {
            return true;
        }

        /// <summary>
        /// True when the subclass authenticated again after the response, so the request may be sent once more.
        /// </summary>
        internal virtual async Task<bool> ConsisteErroAutorizacaoApiEAutenticaApi(HttpResponseMessage retornoHttp)
        {
            return false;
        }

        /// <summary>
        /// Channel address and endpoint joined by one "/"; null when either is blank.
        /// </summary>
        internal string? RetornaUrlEndpoint(string endPoint)
        {
            if (string.IsNullOrWhiteSpace(ConfiguracoesCanal.UrlApi) || string.IsNullOrWhiteSpace(endPoint))
                return null;

            // Slashes at the joint are collapsed, e.g. "api/" and "/produto" give "api/produto".
            return ConfiguracoesCanal.UrlApi.TrimEnd('/') + "/" + endPoint.TrimStart('/');
        }

        internal string UrlAlteracao()
        {
            return RetornaUrlEndpoint(EndPointAlteracao) ?? "";
        }

        #endregion configuração

        #region operações da api

        internal virtual async Task<TApiRetornoConsulta> ApiConsultaAsync(string id)
        {
            ConfiguraClientHttp();
            // The id is a string, so HttpClientConsultaAsync appends it to the path and sends a
            // GET.
            var retornoHttp = await HttpClientConsultaAsync(id, RetornaUrlEndpoint(EndPointConsulta) ?? "");
            return await DeserealizaRespostaApiAsync<TApiRetornoConsulta>(retornoHttp);
        }

        internal virtual async Task<List<TApiRetornoConsulta>> ApiConsultaListaAsync()
        {
            ConfiguraClientHttp();
            var retornoHttp = await HttpClientConsultaListaAsync(RetornaUrlEndpoint(EndPointConsultaLista) ?? "");
            return await DeserealizaRespostaApiAsync<List<TApiRetornoConsulta>>(retornoHttp);
        }

        internal virtual async Task<TApiRetornoInsercao> ApiInsereAsync(TApi item, string urlCompleta = null)
        {
            ConfiguraClientHttp();
            // A caller-supplied full URL takes precedence over the registration endpoint.
            var retornoHttp = await HttpClientInsereAsync(item, urlCompleta ?? RetornaUrlEndpoint(EndPointCadastro) ?? "");
            return await DeserealizaRespostaApiAsync<TApiRetornoInsercao>(retornoHttp);
        }

        internal virtual async Task<TApiRetornoInsercao> ApiInsereListaAsync(List<TApi> itens, string urlCompleta = null)
        {
            ConfiguraClientHttp();
            var retornoHttp = await HttpClientInsereAsync(itens, urlCompleta ?? RetornaUrlEndpoint(EndPointCadastro) ?? "");
            return await DeserealizaRespostaApiAsync<TApiRetornoInsercao>(retornoHttp);
        }

        internal virtual async Task<TApiRetornoAlteracao> ApiAtualizaAsync(TApi item, string urlCompleta = null)
        {
            ConfiguraClientHttp();
            string url = urlCompleta ?? UrlAlteracao();
            // The request is built inside a lambda because EnviaAsync may need a fresh message for
            // a second send.
            var retornoHttp = await EnviaAsync(() => new HttpRequestMessage(HttpMethod.Put, url) { Content = ConverteObjetoParaStringContentJson(item) });
            var entidadeConverter = await DeserealizaRespostaAtualizacaoApiAsync(retornoHttp);
            return ConverteRespostaAlteracaoApi(entidadeConverter);
        }

        /// <summary>
        /// Hook for subclasses to reshape the update result; the base passes it through unchanged.
        /// </summary>
        internal virtual TApiRetornoAlteracao ConverteRespostaAlteracaoApi(TApiRetornoAlteracao retorno)
        {
            return retorno;
        }

        #endregion operações da api

        #region requisições http

        internal Task<HttpResponseMessage> HttpClientConsultaSemParametroAsync(string url)
        {
            return EnviaAsync(() => new HttpRequestMessage(HttpMethod.Get, url));
        }

        internal Task<HttpResponseMessage> HttpClientConsultaListaAsync(string url)
        {
            return EnviaAsync(() => new HttpRequestMessage(HttpMethod.Get, url));
        }

        /// <summary>
        /// A code (text or number) goes as the last path segment of a GET; any other parameter goes
        /// as the JSON body of a POST.
        /// </summary>
        internal Task<HttpResponseMessage> HttpClientConsultaAsync<TParametro>(TParametro parametro, string url)
        {
            // Example: 42 or "ABC" gives a GET to "url/42" or "url/ABC"; an object, or null, goes
            // to HttpClientInsereAsync and is sent as a POST with a JSON body.
            if (parametro is string || (parametro != null && parametro.GetType().IsPrimitive))
                return EnviaAsync(() => new HttpRequestMessage(HttpMethod.Get, url.TrimEnd('/') + "/" + parametro));

            return HttpClientInsereAsync(parametro, url);
        }

        internal Task<HttpResponseMessage> HttpClientInsereAsync<T>(T item, string url)
        {
            return EnviaAsync(() => new HttpRequestMessage(HttpMethod.Post, url) { Content = ConverteObjetoParaStringContentJson(item) });
        }

        internal Task<HttpResponseMessage> HttpClientInsereSemCorpoAsync(string url)
        {
            return EnviaAsync(() => new HttpRequestMessage(HttpMethod.Post, url));
        }

        /// <summary>
        /// Sends the request; on a 401 the subclass may authenticate again, and then the request is
        /// sent once more with the client configured anew. A 401 met while authenticating is returned as is.
        /// </summary>
        private async Task<HttpResponseMessage> EnviaAsync(Func<HttpRequestMessage> criaRequisicao)
        {
            // The factory is called for each send because an HttpRequestMessage cannot be sent
            // twice by HttpClient.
            var retornoHttp = await EnviaNoLimiteAsync(criaRequisicao());
            // Any status other than 401, or a 401 received during authentication, is returned to
            // the caller unchanged.
            if (retornoHttp.StatusCode != HttpStatusCode.Unauthorized || autenticando)
                return retornoHttp;

            bool autenticado;
            autenticando = true;
            try
            {
                autenticado = await ConsisteErroAutorizacaoApiEAutenticaApi(retornoHttp);
            }
            finally
            {
                // Reset in finally so an exception during authentication does not leave later 401s
                // unhandled.
                autenticando = false;
            }
            if (!autenticado)
                return retornoHttp;

            // The rejected response is disposed before the retry; the client is then reconfigured
            // so a renewed token is placed in the headers.
            retornoHttp.Dispose();
            ConfiguraClientHttp();
            return await EnviaNoLimiteAsync(criaRequisicao());
        }

        /// <summary>
        /// With RequisicoesPorMinuto above zero, requests of this client are spaced so that no more
        /// than that many go out in a minute; zero sends at once.
        /// </summary>
        private async Task<HttpResponseMessage> EnviaNoLimiteAsync(HttpRequestMessage requisicao)
        {
            if (ConfiguracoesCanal.RequisicoesPorMinuto > 0)
            {
                // Spacing is 60000 ms divided by the limit: with 30 per minute it is 2000 ms, so a
                // request 500 ms after the previous one waits 1500 ms.
                var espera = ultimaRequisicao.AddMilliseconds(60000.0 / ConfiguracoesCanal.RequisicoesPorMinuto) - DateTime.Now;
                if (espera > TimeSpan.Zero)
                    await Task.Delay(espera);
            }
            // Recorded before sending, so the spacing is measured between send starts, not
            // completions.
            ultimaRequisicao = DateTime.Now;
            return await Client.SendAsync(requisicao);
        }

        #endregion requisições http

        #region conversões json

        internal StringContent ConverteObjetoParaStringContentJson(object objeto)
        {
            return new StringContent(JsonSerializer.Serialize(objeto, opcoesJson), System.Text.Encoding.UTF8, "application/json");
        }

        internal T Deserializa<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, opcoesJson)!;
        }

        /// <summary>
        /// A status other than 2xx is recorded as an error of the request, with the status and the
        /// error body (its title and errors when it has them), and gives default, or the body itself
        /// when a string is asked for. An empty body gives default (true for bool); a string result
        /// takes the body as text when it is not JSON; a bool result that is not JSON means success.
        /// </summary>
        internal async Task<T> DeserealizaRespostaApiAsync<T>(HttpResponseMessage retornoHttp)
        {
            // The body is read before the status is checked so it can appear in the error message
            // or be returned as text.
            string corpo = await retornoHttp.Content.ReadAsStringAsync();

            if (!retornoHttp.IsSuccessStatusCode)
            {
                // The error is keyed by the request URI, falling back to the service name when
                // there is none.
                AdicionaErro(RetornaMensagemErro(retornoHttp, corpo), retornoHttp.RequestMessage?.RequestUri?.ToString() ?? NomeServico);
                // A string result still gets the error body, so text-based callers can inspect it;
                // other types get null or their zero value.
                return typeof(T) == typeof(string) ? (T)(object)corpo : default!;
            }

            // An empty successful body counts as success for bool results.
            if (string.IsNullOrWhiteSpace(corpo))
                return typeof(T) == typeof(bool) ? (T)(object)true : default!;

            try
            {
                return Deserializa<T>(corpo);
            }
            catch (JsonException) when (typeof(T) == typeof(string))
            {
                // Plain-text replies are accepted for string results; for other types the
                // JsonException propagates to the caller.
                return (T)(object)corpo;
            }
            catch (JsonException) when (typeof(T) == typeof(bool))
            {
                return (T)(object)true;
            }
        }

        internal Task<TApiRetornoAlteracao> DeserealizaRespostaAtualizacaoApiAsync(HttpResponseMessage retornoHttp)
        {
            return DeserealizaRespostaApiAsync<TApiRetornoAlteracao>(retornoHttp);
        }

        /// <summary>
        /// Example: a 400 with a body whose title is "Invalid" gives "Erro 400 (Bad Request).
        /// Invalid" followed by the text of its errors; a body that is not JSON, or has no title,
        /// is appended as is.
        /// </summary>
        private static string RetornaMensagemErro(HttpResponseMessage retornoHttp, string corpo)
        {
            string detalhe = corpo;
            try
            {
                var erro = JsonSerializer.Deserialize<RetornoErroEx>(corpo, opcoesJson);
                if (erro != null && !string.IsNullOrWhiteSpace(erro.title))
                    detalhe = $"{erro.title} {erro.errors}".Trim();
            }
            catch (JsonException) { }

            return $"Erro {(int)retornoHttp.StatusCode} ({retornoHttp.ReasonPhrase}). {detalhe}".Trim();
        }

        #endregion conversões json

        #region erros e mensagens

        internal void AdicionaErro(string mensagem, string identificador)
        {
            // Null identifiers and messages are stored as empty strings, so filtering by
            // identifier never meets null.
            erros.Add(new KeyValuePair<string, string>(identificador ?? "", mensagem ?? ""));
        }

        internal void AdicionaErro(Exception ex, string identificador)
        {
            AdicionaErro(ex.Message, identificador);
        }

        internal void AdicionaMensagem(string mensagem, string identificador)
        {
            mensagens.Add(new KeyValuePair<string, string>(identificador ?? "", mensagem ?? ""));
        }

        /// <summary>
        /// With no identifier, any error of this client counts.
        /// </summary>
        public bool TemErros(string? identificador = null)
        {
            return erros.Exists(x => identificador == null || x.Key == identificador);
        }

        /// <summary>
        /// One error a line, as "identifier: message", ending with the service name; limpaErros drops
        /// the errors shown.
        /// </summary>
        public string ExibeErros(bool limpaErros = false, string? identificador = null)
        {
            // The matching errors are copied before removal, so the text returned still contains
            // the errors being cleared.
            var exibir = erros.FindAll(x => identificador == null || x.Key == identificador);
            if (limpaErros)
                erros.RemoveAll(x => identificador == null || x.Key == identificador);
            if (exibir.Count == 0)
                return "";

            // Example: two errors give "A: x" and "B: y" on separate lines followed by " - Servico
            // ProdutoClient".
            return string.Join(Environment.NewLine, exibir.Select(x => $"{x.Key}: {x.Value}")) + " - Servico " + NomeServico;
        }

        #endregion erros e mensagens
    }

    #endregion cliente http

    #region produto

    public partial class CanalProdutoClientBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
              : BradatroHttpClienteBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
    {
        /// <summary>
        /// Every product client of this family reports its errors under the fixed service name
        /// "CanalProdutoClient".
        /// </summary>
        public CanalProdutoClientBase(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "CanalProdutoClient") { }

        #region padrões de consistência para converter os produtos do Bradatro para os Produtos do Canal

        /// <summary>
        /// Runs the hooks in a fixed order (id, prices, categories, brands, images, dimensions,
        /// weights, freight) on the instance passed in, and returns that same value.
        /// </summary>
        public virtual TApi ConverteParaProdutoApi(CanalProduto produto, TApi produtoApi)
        {
            ConsisteCodigoId(produto, produtoApi);
            ConsistePrecos(produto, produtoApi);
            ConsisteCategorias(produto, produtoApi);
            ConsisteMarcas(produto, produtoApi);
            ConsisteImagens(produto, produtoApi);
            ConsisteDimensoes(produto, produtoApi);
            ConsistePesos(produto, produtoApi);
            ConsisteFrete(produto, produtoApi);

            return produtoApi;
        }

        // Each step is the channel's own: the base leaves the channel product as it is.
        internal virtual void ConsisteCodigoId(CanalProduto produto, TApi produtoApi) { }
        internal virtual void ConsistePrecos(CanalProduto produto, TApi produtoApi) { }
        internal virtual void ConsisteCategorias(CanalProduto produto, TApi produtoApi) { }
        internal virtual void ConsisteMarcas(CanalProduto produto, TApi produtoApi) { }
        internal virtual void ConsisteImagens(CanalProduto produto, TApi produtoApi) { }
        internal virtual void ConsisteDimensoes(CanalProduto produto, TApi produtoApi) { }
        internal virtual void ConsistePesos(CanalProduto produto, TApi produtoApi) { }
        internal virtual void ConsisteFrete(CanalProduto produto, TApi produtoApi) { }

        #endregion padrões de consistência para converter os produtos do Bradatro para os Produtos do Canal
    }

    #endregion produto

    #region returnApiMessage

    /// <summary>
    /// Result envelope carrying a message, an outcome, the source and an optional payload; a new
    /// instance starts as Indefinido with no content.
    /// </summary>
    public class RetornoBradatroApi
    {
        public RetornoBradatroApi() { }
        public string Mensagem { get; set; } = string.Empty;
        public DfeResult Resultado { get; set; } = DfeResult.Indefinido;
        public string Origem { get; set; } = string.Empty;
        public object? Conteudo { get; set; } = null;

        /// <summary>
        /// Success results are the only ones with a payload.
        /// </summary>
        public static RetornoBradatroApi AdicionaSucesso(string mensagem = "Sucesso!", string origem = "", object? objeto = null)
        {
            return new RetornoBradatroApi()
            {
                Mensagem = mensagem,
                Resultado = DfeResult.Ok,
                Origem = origem,
                Conteudo = objeto
            };
        }

        public static RetornoBradatroApi AdicionaErro(string mensagem = "Erro!", string origem = "")
        {
            return new RetornoBradatroApi()
            {
                Mensagem = mensagem,
                Resultado = DfeResult.Falha,
                Origem = origem,
                Conteudo = null
            };
        }

        /// <summary>
        /// Takes only the exception message, falling back to an empty string; inner exceptions and
        /// the stack trace are not kept.
        /// </summary>
        public static RetornoBradatroApi AdicionaErro(Exception ex, string origem = "")
        {
            return new RetornoBradatroApi()
            {
                Mensagem = ex.Message is not null ? ex.Message : "",
                Resultado = DfeResult.Falha,
                Origem = origem,
                Conteudo = null
            };
        }
    }

    #endregion returnApiMessage
}
