namespace Servico.Base
{
    using Modelo;
    using Modelo._Util;
    using Servico.Ferramenta.Notificacao;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Policy;
    using System.Text;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;

    public partial class ClienteHTTPBase
    {
        /// <summary>
        /// Each instance holds one HttpClient, which a ConfiguraCliente overload creates. The send
        /// and read methods use Cliente with the null-forgiving operator, so one of those overloads
        /// must run first. NomeServico is added to error text and to the User-Agent header.
        /// </summary>
        protected readonly string NomeServico = "";

        protected System.Net.Http.HttpClient? Cliente;

        public NotificacaoServico? Notificacoes { get; set; }

        private readonly JsonSerializerOptions _jsonSerializeOptions;


        /// <param name="programaServico">nome-do-programa na tabela teadmin_qry.config, usada pelo serviço na hora de excluir o log de acordo com a antiguidade informada</param>
        public ClienteHTTPBase(string programaServico, bool gravaErrosEmLog = true, bool gravaAlertasEmLog = true, bool gravaSucessosEmLog = true)
        {
            // These options apply to responses and to SerializaObj. Property names are written in
            // camelCase and matched case-insensitively on input. Numbers may arrive quoted, so
            // "12" and 12 both read as 12, and enums accept either their name or their integer
            // value.
            _jsonSerializeOptions = new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,                
                NumberHandling = JsonNumberHandling.AllowReadingFromString,
                PropertyNameCaseInsensitive = true,
                Converters=
                {
                    // Serializa enum usando minúsculas e aceita entrada case-insensitive
                    new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, allowIntegerValues: true)
                },
            };
            // programaServico names the owner of the notification log and also becomes
            // NomeServico, so the same text appears in logged errors and in the User-Agent.
            Notificacoes = new(programaServico, gravaErrosEmLog, gravaAlertasEmLog, gravaSucessosEmLog);
            NomeServico = programaServico;

        }

        /// <summary>
        /// Converte a resposta da API para uma entidade.
        /// Se receber 401, significa que o token está vencido, solicita novo token e tenta executar o comando novamente; a partir daí ou é sucesso ou falha.
        /// O Método não mapeia código http 500 e fora das conexões consideradas como válidas e seguras (SSL 1.2, e 1.3 se tiver implementado). 
        /// </summary>
        /// <returns>
        /// A entidade retornada pela API; default em caso de falha.
        /// </returns>
        internal async Task<T> EnviaAPIAsync<T>(T entidade, string urlEndpoint)
        {
            string idErro = "EnviaAPIAsync";

            // InicializaVerifica clears earlier errors and probes internet access. When offline
            // the method returns default without sending, and the probe failure is the only error
            // recorded.
            if (!InicializaVerifica()) return default;

            // Porquê do uso do memoryStream
            // O StringContent aloca memória por chamada; em loops aumenta o uso de memória
            // Antes de cada uso, reposiciona-se com ms.Seek(0, SeekOrigin.Begin). 

            try
            {
                // Serializa o objeto em memórias e envia para o endpoint
                MemoryStream ms = new MemoryStream();
                await JsonSerializer.SerializeAsync(ms, entidade);
                // SerializeAsync leaves the position at the end of the stream; without rewinding,
                // StreamContent would send an empty body.
                ms.Seek(0, SeekOrigin.Begin);

                // Requisição de conteúdo
                var request = new HttpRequestMessage(HttpMethod.Post, urlEndpoint);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                using var requestContent = new StreamContent(ms);
                request.Content = requestContent;
                requestContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");


                // EFETUA A REQUISIÇÂO E RESPOSTA DO ENDPOINT
                using HttpResponseMessage response = await Cliente!.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                // With headers-only completion the body is still unread; the using on response
                // keeps it open until the stream below is consumed. A 401 reruns the whole method
                // only when ConsisteVerificaAutorizacaoAsync returns true. The rerun calls
                // InicializaVerifica again, so errors recorded before the retry are cleared, and
                // the entity is serialized again.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    bool resultado = await ConsisteVerificaAutorizacaoAsync();
                    if (resultado) return await EnviaAPIAsync<T>(entidade, urlEndpoint);
                    return default!;
                }

                // Any other non-2xx status, 500 included, passes the body to
                // ConsisteRespostaErroAsync and returns default. Nothing is thrown to the caller.
                if (!response.IsSuccessStatusCode)
                {
                    Stream contentErro = await response.Content.ReadAsStreamAsync();
                    await ConsisteRespostaErroAsync(contentErro);
                    return default!;
                }


                response.EnsureSuccessStatusCode();

                // Efetua a leitura da resposta
                Stream content = await response.Content.ReadAsStreamAsync();
                // A body that is empty or not valid JSON for T makes DeserializaJSONAsync record
                // an error and return default. A null result can therefore mean a JSON null or a
                // failure, and TemErros tells them apart.
                return await DeserializaJSONAsync<T>(content)!;
            }
            catch (System.Exception ex)
            {
                // Network failures, timeouts and serialization errors all end here, recorded with
                // the method name as identifier so ExibeErrosPorCampo can filter them. For a value
                // type T the caller gets its zero value.
                AdicionaErro(ex, idErro);
                return default!;
            }
        }

        /// <summary>
        /// Converte a resposta da API para uma entidade.
        /// Se receber 401, significa que o token está vencido, solicita novo token e tenta executar o comando novamente; a partir daí ou é sucesso ou falha.
        /// O Método não mapeia código http 500 e fora das conexões consideradas como válidas e seguras (SSL 1.2, e 1.3 se tiver implementado). 
        /// </summary>
        /// <returns>
        /// A entidade retornada pela API; default em caso de falha.
        /// </returns>
        internal async Task<T> AlteraAPIAsync<T>(T entidade, string urlEndpoint)
        {
            // This follows the same sequence as EnviaAPIAsync, using PUT instead of POST. The 401
            // retry and error handling should stay in step between both.
            string idErro = "AlteraAPIAsync";

            if (!InicializaVerifica()) return default;

            // Porquê do uso do memoryStream
            // O StringContent aloca memória por chamada; em loops aumenta o uso de memória
            // Antes de cada uso, reposiciona-se com ms.Seek(0, SeekOrigin.Begin). 

            try
            {
                // Serializa o objeto em memórias e envia para o endpoint
                MemoryStream ms = new MemoryStream();
                await JsonSerializer.SerializeAsync(ms, entidade);
                ms.Seek(0, SeekOrigin.Begin);

                // Requisição de conteúdo
                var request = new HttpRequestMessage(HttpMethod.Put, urlEndpoint);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                using var requestContent = new StreamContent(ms);
                request.Content = requestContent;
                requestContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                // EFETUA A REQUISIÇÂO E RESPOSTA DO ENDPOINT
                using var response = await Cliente!.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                // As in EnviaAPIAsync, the retry reruns everything, including InicializaVerifica
                // and serialization of the entity.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    bool resultado = await ConsisteVerificaAutorizacaoAsync();
                    if (resultado) return await AlteraAPIAsync(entidade, urlEndpoint);
                    return default!;
                }

                if (!response.IsSuccessStatusCode)
                {
                    Stream contentErro = await response.Content.ReadAsStreamAsync();
                    await ConsisteRespostaErroAsync(contentErro);
                    return default!;
                }

                response.EnsureSuccessStatusCode();

                // Efetua a leitura da resposta
                Stream content = await response.Content.ReadAsStreamAsync();
                return await DeserializaJSONAsync<T>(content)!;
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return default!;
            }
        }

        /// <summary>
        /// Converte a resposta da API para bool.
        /// Se receber 401, significa que o token está vencido, solicita novo token e tenta executar o comando novamente; a partir daí ou é sucesso ou falha.
        /// O Método não mapeia código http 500 e fora das conexões consideradas como válidas e seguras (SSL 1.2, e 1.3 se tiver implementado).
        /// </summary>
        /// <returns>True ou False</returns>        
        internal async Task<bool> EnviaAPIRetornaBoleanoAsync<T>(T entidade, string urlEndpoint)
        {
            string idErro = "EnviaAPIRetornaBoleanoAsync";

            if (!InicializaVerifica()) return false;

            try
            {
                MemoryStream ms = new MemoryStream();
                await JsonSerializer.SerializeAsync(ms, entidade);
                ms.Seek(0, SeekOrigin.Begin);
                var request = new HttpRequestMessage(HttpMethod.Post, urlEndpoint);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                using var requestContent = new StreamContent(ms);
                request.Content = requestContent;
                requestContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                using var response = await Cliente!.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);


                // A 401 reruns the whole method, which clears earlier errors before sending again.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    bool resultado = await ConsisteVerificaAutorizacaoAsync();
                    if (resultado) return await EnviaAPIRetornaBoleanoAsync<T>(entidade, urlEndpoint);
                    return false;
                }

                if (!response.IsSuccessStatusCode)
                {
                    System.IO.Stream contentErro = await response.Content.ReadAsStreamAsync();
                    await ConsisteRespostaErroAsync(contentErro);
                    return false;
                }

                response.EnsureSuccessStatusCode();

                // The response body is never read; any 2xx status counts as success.
                return true;
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Converte a resposta da API para uma entidade.
        /// Se receber 401, significa que o token está vencido, solicita novo token e tenta executar o comando novamente; a partir daí ou é sucesso ou falha.
        /// O Método não mapeia código http 500 e fora das conexões consideradas como válidas e seguras (SSL 1.2, e 1.3 se tiver implementado). 
        /// </summary>
        /// <returns>
        /// A entidade retornada pela API; default em caso de falha.
        /// </returns>
        internal async Task<T> LeAPIAsync<T>(string urlEndpoint)
        {
            string idErro = "LeAPIAsync";

            if (!InicializaVerifica()) return default;

            try
            {
                // Efetua leitura e chama o endpoint
                using var response = await Cliente!.GetAsync(urlEndpoint, HttpCompletionOption.ResponseHeadersRead);
                // A GET carries no body, so the retry only repeats the request with whatever
                // headers Cliente holds after ConsisteVerificaAutorizacaoAsync.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    bool resultado = await ConsisteVerificaAutorizacaoAsync();
                    if (resultado) return await LeAPIAsync<T>(urlEndpoint);
                    return default!;
                }

                if (!response.IsSuccessStatusCode)
                {
                    Stream contentErro = await response.Content.ReadAsStreamAsync();
                    await ConsisteRespostaErroAsync(contentErro);
                    return default!;
                }

                response.EnsureSuccessStatusCode();

                // Efetua a leitura da resposta                
                Stream content = await response.Content.ReadAsStreamAsync();
                return await DeserializaJSONAsync<T>(content)!;
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return default!;
            }
        }

        /// <summary>
        /// Converte a resposta da API para uma lista de entidades.
        /// Se receber 401, significa que o token está vencido, solicita novo token e tenta executar o comando novamente; a partir daí ou é sucesso ou falha.
        /// O Método não mapeia código http 500 e fora das conexões consideradas como válidas e seguras (SSL 1.2, e 1.3 se tiver implementado). 
        /// </summary>
        /// <returns>
        /// A lista de entidades retornada pela API; null em caso de falha.
        /// </returns>
        internal async Task<List<T>> ListaAPIAsync<T>(string urlEndpoint)
        {
            string idErro = "ListaAPIAsync";

            // Failure returns null rather than an empty list. An empty JSON array gives an empty
            // list, so callers can tell "no records" from "call failed".
            if (!InicializaVerifica()) return null;

            try
            {
                // Efetua leitura e chama o endpoint
                using var response = await Cliente!.GetAsync(urlEndpoint, HttpCompletionOption.ResponseHeadersRead);
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    bool resultado = await ConsisteVerificaAutorizacaoAsync();
                    if (resultado) return await ListaAPIAsync<T>(urlEndpoint);
                    return null;
                }

                if (!response.IsSuccessStatusCode)
                {
                    Stream contentErro = await response.Content.ReadAsStreamAsync();
                    await ConsisteRespostaErroAsync(contentErro);
                    return null;
                }

                response.EnsureSuccessStatusCode();

                // Efetua a leitura da resposta                
                Stream content = await response.Content.ReadAsStreamAsync();
                // The JSON must be a top-level array. An object wrapping the array fails to
                // deserialize and yields null with an error recorded.
                return await DeserializaJSONAsync<List<T>>(content);
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        internal async Task<T> DeserializaJSONAsync<T>(Stream stream)
        {
            string idErro = "DeserializaJSONAsync";

            try
            {
                var resultado = await System.Text.Json.JsonSerializer.DeserializeAsync<T>(stream, _jsonSerializeOptions);
                return resultado;
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return default!;
            }
        }

        /// <summary>
        /// This uses the same options as DeserializaJSONAsync, but failures reading an error body
        /// are recorded under their own identifier.
        /// </summary>
        internal async Task<T> DeserializaRespostaErroAsync<T>(Stream stream)
        {
            string idErro = "DeserializaRespostaErroAsync";

            try
            {
                var resultado = await System.Text.Json.JsonSerializer.DeserializeAsync<T>(stream, _jsonSerializeOptions);
                return resultado;
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return default!;
            }
        }

        /// <summary>
        /// The shared options apply, so the output is camelCase with enums as camelCase strings.
        /// When serialization throws, for example on a reference cycle, the error is recorded and
        /// null is returned.
        /// </summary>
        internal string? SerializaObj(object objeto)
        {
            string idErro = "SerializaObj";
            try
            {
                string jsonString = System.Text.Json.JsonSerializer.Serialize(objeto, _jsonSerializeOptions);
                return jsonString;
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        private StringContent? ConverteObjetoStringContent<T>(T objeto)
        {
            string idErro = "ConverteObjetoStringContent";
            try
            {
                string jsonString = System.Text.Json.JsonSerializer.Serialize(objeto, _jsonSerializeOptions);
                // Conversão
                StringContent conteudo = new StringContent(jsonString, Encoding.UTF8, "application/json");
                return conteudo;
            }
            catch (System.Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        /// <summary>
        /// The method is virtual so a subclass can replace the pre-call check. Clearing first makes
        /// TemErros after a call report only that call's errors.
        /// </summary>
        internal virtual bool InicializaVerifica()
        {
            LimpaErros();
            return TestaConexaoInternet();            
        }

        internal bool TestaConexaoInternet(int timeoutMs = 10000, string url = null)
        {
            string idErro = "TestaConexaoInternet";
            try
            {
                // The probe target depends on the installed UI culture, not the thread culture,
                // and an explicit url overrides it. Culture names starting with "fa" or "zh" use
                // the hosts given; any other culture uses the 204 endpoint.
                var lang = CultureInfo.InstalledUICulture;
                url = url ?? (lang.Name.StartsWith("fa") ?
                        "http://www.aparat.com" : // Iran
                        lang.Name.StartsWith("zh") ? // China
                        "http://www.baidu.com" :
                        "http://www.gstatic.com/generate_204");

                var webRequest = (HttpWebRequest)WebRequest.Create(url);
                // KeepAlive is off so the probe does not leave a connection open.
                webRequest.KeepAlive = false;
                webRequest.Timeout = timeoutMs;
                // GetResponse throws for 4xx and 5xx statuses as well as for timeouts, so only a
                // success status counts as online. The call blocks the calling thread for up to
                // timeoutMs, ten seconds by default.
                using (var response = (HttpWebResponse)webRequest.GetResponse())
                    return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }
        
        /// <summary>
        /// Configura o cliente http de acordo com a documentação técnica do banco santander para acesso a seus serviços.
        /// </summary>
        /// <param name="caminhoCertificado">Caminho do certificado</param>
        /// <param name="senhaCertificado">Senha do certificado</param>
        /// <param name="clientId">A chave de identificação da empresa para acesso a API</param>
        /// <param name="segurancaAtiva">habilita o TLS 1.2 e 1.3</param>
        /// <param name="tipoDocumento">xml ou json</param>
        /// <param name="charset">Charset</param>
        /// <param name="compressao">Pode ser Gzip ou Deflate, avaliar o que o banco trabalha</param>
        internal void ConfiguraSantander(string caminhoCertificado, string senhaCertificado, string clientId, bool segurancaAtiva = true, EnumTiposDocumentosAPI tipoDocumento = EnumTiposDocumentosAPI.Json, string charset = "utf-8", DecompressionMethods compressao = DecompressionMethods.None)
        {
            // ConfiguraCliente creates Cliente, so it must run before the key header is added.
            // Each call builds a new client, and the earlier default headers, including
            // Authorization, are dropped with it.
            ConfiguraCliente(caminhoCertificado, senhaCertificado, segurancaAtiva, tipoDocumento, charset, compressao);
            Cliente.DefaultRequestHeaders.Add("X-Application-Key", clientId);
        }

        /// <summary>
        /// Configura o cliente http, se necessite, desabilital a segurança e  defina o tipo de documento
        /// <remarks>Não seta certificado</remarks>
        /// Para xml devemos utilizar "text/xml" e "application/xml" é indicado. Para json devemos utilizar "application/json" em conteudo e content_Type
        /// </summary>
        /// <param name="segurancaAtiva">Indica se irá utiliziar a configuração para ativar TLS 1.2 e 1.3</param>
        /// <param name="tipoDocumento">Tipo de documento a ser utilizado na configuração do Header - Content-Type: xml ou json </param>
        /// <param name="charset">Charset a ser utilizado no Content-Type utf8 ou latin1</param>
        /// <param name="compressao">Faz a descompressão do pacote de retorno</param>
        /// <returns>Retorna o cliente configurado com os parâmetros passados, inclusive o Handler interno</returns>
        internal HttpClient ConfiguraCliente(bool segurancaAtiva = true, EnumTiposDocumentosAPI tipoDocumento = EnumTiposDocumentosAPI.Json, string charset = "utf-8", DecompressionMethods compressao = DecompressionMethods.None)
        {
            return ConfiguraCliente("", "", segurancaAtiva, tipoDocumento, charset, compressao);
        }

        /// <summary>
        /// Configura o cliente http, se necessite, desabilital a segurança e  defina o tipo de documento
        /// <remarks>Seta certificado</remarks>
        /// Para xml devemos utilizar "text/xml" e "application/xml" é indicado. Para json devemos utilizar "application/json" em conteudo e content_Type
        /// </summary>
        /// <param name="caminhoCertificado">Caminho do certificado</param>
        /// <param name="senhaCertificado">Senha do certificado</param>
        /// <param name="segurancaAtiva">Indica se irá utiliziar a configuração para ativar TLS 1.2 e 1.3</param>
        /// <param name="tipoDocumento">Tipo de documento a ser utilizado na configuração do Header - Content-Type: xml ou json </param>
        /// <param name="charset">Charset a ser utilizado no Content-Type utf8 ou latin1</param>
        /// <param name="compressao">Faz a descompressão do pacote de retorno</param>
        /// <returns>Retorna o cliente configurado com os parâmetros passados, inclusive o Handler interno</returns>
        internal HttpClient ConfiguraCliente(string caminhoCertificado, string senhaCertificado = "", bool segurancaAtiva = true, EnumTiposDocumentosAPI tipoDocumento = EnumTiposDocumentosAPI.Json, string charset = "utf-8", DecompressionMethods compressao = DecompressionMethods.None)
        {
            // This changes the process-wide ServicePointManager setting, which also applies to the
            // WebRequest probe in TestaConexaoInternet.
            DefineComoCriptografado(segurancaAtiva);
            var cliente = ConfiguraHandler(compressao, caminhoCertificado, senhaCertificado);

            // Any value other than XML selects JSON.
            string jsonXML = tipoDocumento == EnumTiposDocumentosAPI.XML ? "text/xml" : "application/json";
            MediaTypeWithQualityHeaderValue contentType = new MediaTypeWithQualityHeaderValue(jsonXML);
            cliente.DefaultRequestHeaders.Accept.Add(contentType);
            cliente.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", jsonXML + "; charset=" + charset);
            // The User-Agent is a fixed prefix plus NomeServico, so each service can be identified
            // on the server side.
            cliente.DefaultRequestHeaders.Add("User-Agent", "SolnoLio-" + NomeServico);
            // Cliente is replaced only after all default headers are set. Authentication has to be
            // configured again on the new client.
            Cliente = cliente;
            return cliente;
        }

        private HttpClient ConfiguraHandler(DecompressionMethods compressao = DecompressionMethods.None, string caminhoCertificado = "", string senhaCertificado = "")
        {
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.AutomaticDecompression = compressao;
            // With no path the client carries no certificate. A path to a missing file only
            // records an error and still returns a client without a certificate, so the failure
            // shows up later at the server. A wrong password makes X509Certificate2 throw, and
            // that exception is not caught here.
            if (!Util.StringVaziaNulaEmBranco(caminhoCertificado))
            {
                if (Util.Arquivo.Existe(caminhoCertificado))
                    httpClientHandler.ClientCertificates.Add(new X509Certificate2(caminhoCertificado, senhaCertificado));
                else
                    AdicionaErro("Certificado não localizado no caminho " + caminhoCertificado);
                return new System.Net.Http.HttpClient(httpClientHandler);
            }
            else
                return new System.Net.Http.HttpClient(httpClientHandler);
        }

        internal void ConfiguraAutenticacaoBasicBearer(string autorizacao, string tipo = "Basic | Bearer")
        {
            if (Util.StringVaziaNulaEmBranco(autorizacao))
            {
                AdicionaErro($"O valor de autorizacao {autorizacao} não pode ser nulo ou em branco. {Environment.NewLine}ConfiguraAutenticacaoBasicBearer");
                return;
            }

            // The "Basic | Bearer" placeholder default and null both become "Basic"; any other
            // value is used as given for the scheme.
            tipo = "Basic | Bearer" == tipo || tipo == null ? "Basic" : tipo;
            // The scheme prefix is stripped so a caller may pass "Bearer abc" or "abc" with tipo
            // "Bearer"; both give the header "Bearer abc". Only these four spellings are removed,
            // and every occurrence in the string is removed, not just a leading one.
            autorizacao = autorizacao.Replace("Basic ", "").Replace("basic ", "").Replace("Bearer ", "").Replace("bearer ", "");
            Cliente.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(tipo, autorizacao);
        }

        internal void ConfiguraAutenticacaoBasicUsuarioSenha64Bits(string usuario, string senha)
        {
            if (Util.StringVaziaNulaEmBranco(usuario))
            {
                AdicionaErro("O valor de usuario não pode ser nulo ou em branco. " + Environment.NewLine + "ConfiguraAutenticacaoBasicUsuarioSenha64Bits");
            }

            if (Util.StringVaziaNulaEmBranco(senha))
            {
                AdicionaErro("O valor de senha não pode ser nulo ou em branco. " + Environment.NewLine + "ConfiguraAutenticacaoBasicUsuarioSenha64Bits");
            }

            // The credentials are encoded as user:password in ASCII, so characters outside ASCII
            // become '?'. Example: "a" and "b" give "a:b", sent as "Basic YTpi".
            string encodedAuth = Convert.ToBase64String(Encoding.ASCII.GetBytes(usuario + ":" + senha));
            Cliente.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", encodedAuth);
        }

        internal async Task ConfiguraAutenticacaoJWTStringContentAsync(string urlLogin, object objetoUsuarioSenha, EnumTiposDocumentosAPI tipoDocumento = EnumTiposDocumentosAPI.Json, string charset = "UTF8")
        {

            // Only the exact text "UTF8" selects UTF-8; "utf-8" or any other value falls back to
            // ASCII.
            var charsetEncoding = charset == "UTF8" ? Encoding.UTF8 : Encoding.ASCII;

            string jsonXML = tipoDocumento == EnumTiposDocumentosAPI.Json ? "application/json" : "text/xml";
            // The login body is always JSON serialized with default options, so property names
            // keep their C# casing instead of the camelCase used by SerializaObj. tipoDocumento
            // only changes the declared media type.
            string stringData = JsonSerializer.Serialize(objetoUsuarioSenha, (JsonSerializerOptions?)null);

            var stringContent = new StringContent(stringData, charsetEncoding, jsonXML);
            var response = await Cliente.PostAsync(urlLogin, stringContent);
            var content = await response.Content.ReadAsStreamAsync();

            if (response.IsSuccessStatusCode)
            {
                // The token read from the body becomes Cliente's Bearer Authorization for every
                // later call.
                string token = await RetornaTokenAutenticacaoJWTAsync(content);
                ConfiguraAutenticacaoBasicBearer(token, "Bearer");
            }
            else
            {
                // The recorded text is the response's string form, which holds the status line and
                // headers but not the body.
                AdicionaErro($"Autenticação falhou.{Environment.NewLine}{response}");
            }
        }

        internal async Task ConfiguraAutenticacaoJWTFormUrlEncodedContentAsync(string urlLogin, Dictionary<string, string> objetoUsuarioSenha, EnumTiposDocumentosAPI tipoDocumento = EnumTiposDocumentosAPI.Json, string charset = "UTF8")
        {
            var charsetEncoding = charset == "UTF8" ? Encoding.UTF8 : Encoding.ASCII;

            string jsonXML = tipoDocumento == EnumTiposDocumentosAPI.Json ? "application/json" : "text/xml";

            // The dictionary keys become form field names, so their spelling must match what the
            // login endpoint expects.
            var response = await Cliente.PostAsync(urlLogin, new FormUrlEncodedContent(objetoUsuarioSenha));
            var content = await response.Content.ReadAsStreamAsync();

            if (response.IsSuccessStatusCode)
            {
                string token = await RetornaTokenAutenticacaoJWTAsync(content);
                ConfiguraAutenticacaoBasicBearer(token, "Bearer");
            }
            else
            {
                AdicionaErro($"Autenticação falhou.{Environment.NewLine}{response}");
            }
        }

        /// <summary>
        /// Define a segurança, caso true utiliza TLS 1.2 e TLS 1.3
        /// </summary>        
        private void DefineComoCriptografado(bool criptografia)
        {
            // False leaves whatever protocols the process already allows.
            if (criptografia) ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
        }

        public void LimpaErros()
        {
            Notificacoes.LimpaErros();
        }

        public bool TemErros()
        {
            return Notificacoes.TemErros();
        }

        public bool TemErros(string identificador)
        {
            return Notificacoes.TemErros(identificador);
        }

        /// <summary>
        /// Unlike ServicoBase.ExibeErros, this neither clears errors nor returns "" when there are
        /// none; the service suffix is always appended.
        /// </summary>
        public string ExibeErros()
        {
            return Notificacoes.ExibeErros + " - Servico " + NomeServico;
        }

        public string ExibeErrosPorCampo(string identificador)
        {
            return Notificacoes.ExibeErrosPorCampo(identificador) + " - Servico " + NomeServico;
        }

        internal void AdicionaErro(string mensagem)
        {
            Notificacoes.AdicionaErro(mensagem);
        }

        internal void AdicionaErro(string mensagem, string identificador)
        {
            Notificacoes.AdicionaErro(mensagem, identificador);
        }

        internal void AdicionaErro(Exception ex)
        {
            Notificacoes.AdicionaErro(ex);
        }

        internal void AdicionaErro(Exception ex, string identificador)
        {
            Notificacoes.AdicionaErro(ex, identificador);
        }

        internal void AdicionaInformacao(string mensagem)
        {
            Notificacoes.AdicionaInformacao(mensagem);
        }

        internal void AdicionaInformacao(string mensagem, string identificador)
        {
            Notificacoes.AdicionaInformacao(mensagem, identificador);
        }
    }
}
