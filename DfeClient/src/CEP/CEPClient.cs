/*
 * Queries a CEP lookup HTTP service and turns its JSON replies into RetornoCep or
 * RetornoTesteAPIBradatro objects. The constructor picks the base URL and builds one
 * JsonSerializerOptions instance that every deserialization here reuses. Each request method
 * appends a relative route to UrlBase, sends it with the inherited Client, and returns a failure
 * result instead of throwing when an exception occurs. ConsisteRetornoConsulta takes a response
 * that the caller has already received, so a caller can send the request itself and hand the
 * response in only for parsing.
 */
using DfeClient.CEP.Modelos;
using Modelo.API;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DfeClient.CEP
{
    /// <summary>
    /// UrlBase and Client come from DfeClient. Routes are appended to UrlBase with no separator, so
    /// UrlBase must end with a slash for the URLs to form correctly.
    /// </summary>
    public class CEPClient : DfeClient
    {
        /// <summary>
        /// Gives all three parsing methods the same rules: camel-case names, case-insensitive
        /// matching, numbers that arrive as JSON strings, and enums written as names.
        /// </summary>
        private readonly System.Text.Json.JsonSerializerOptions _jsonSerializeOptions;
        public CEPClient(string urlBase = "")
        {
            UrlBase = (Modelo._Util.Util.StringVaziaNulaEmBranco(urlBase) ? Modelo.Cadastro.Comum.UrlApiCEP : urlBase);

            _jsonSerializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase,
                PropertyNameCaseInsensitive = true,
                NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString
            };
            // Because allowIntegerValues is true, an enum such as Result can arrive either as its
            // camel-case name or as its numeric value.
            _jsonSerializeOptions.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter(System.Text.Json.JsonNamingPolicy.CamelCase, allowIntegerValues: true));
        }

        /// <summary>
        /// The HTTP status code is not inspected, so whatever body arrives is parsed as RetornoCep.
        /// The cep is placed into the route exactly as given, with no formatting or escaping.
        /// </summary>
        public async Task<RetornoCep> ConsultaCEPAsync(string cep)
        {
            try
            {
                string path = $"{UrlBase}api/consulta/cep/{cep}";
                var response = await Client.GetAsync(path);
                var json = await response.Content.ReadAsStringAsync();

                RetornoCep? retorno;
                // If the body is the JSON literal null, the method gets a null result and returns
                // it unchanged.
                using (var content = await response.Content.ReadAsStreamAsync()) retorno = await System.Text.Json.JsonSerializer.DeserializeAsync<RetornoCep>(content, _jsonSerializeOptions);

                return retorno;
            }
            catch (Exception e)
            {
                // Network, timeout and JSON errors all end up here. Each becomes a RetornoCep with
                // Resultado Falha and a null address list.
                return RetornoCep.RetornaErro($"Erro ao executar metodo ConsultaCEPAsync. {e.Message}");
            }
        }

        /// <summary>
        /// Calls the api/teste route and parses the reply with the same options used by the CEP
        /// lookup.
        /// </summary>
        public async Task<RetornoTesteAPIBradatro> Teste()
        {
            try
            {
                string path =  $"{UrlBase}api/teste";
                var response = await Client.GetAsync(path);
                var retorno = new RetornoTesteAPIBradatro();

                var json = await response.Content.ReadAsStringAsync();
                using (var content = await response.Content.ReadAsStreamAsync()) retorno = await System.Text.Json.JsonSerializer.DeserializeAsync<RetornoTesteAPIBradatro>(content, _jsonSerializeOptions);

                return retorno;
            }
            catch (Exception e)
            {
                // Any exception becomes a result with Resultado Falha, and its message carries the
                // exception text.
                return new RetornoTesteAPIBradatro { Resultado = Result.Falha, Mensagem = $"Erro ao executar metodo ConsultaCEPAsync. {e.Message}" };
            }
        }

        /// <summary>
        /// If the body does not fit RetornoCep, it is parsed a second time as generic JSON. That
        /// raw text is then folded into the error message, so the caller sees what the server
        /// actually sent.
        /// </summary>
        public async Task<RetornoCep> ConsisteRetornoConsulta(HttpResponseMessage response)
        {
            try
            {
                // This stays null on success only when the body is the JSON literal null.
                RetornoCep? retorno = null;

                // The reset in the inner catch needs a seekable stream. If the stream cannot seek,
                // setting Position throws, and the outer catch returns the generic error instead.
                using var content = await response.Content.ReadAsStreamAsync();
                // Uses the same options as ConsultaCEPAsync, so name matching is
                // case-insensitive.
                try { retorno = await System.Text.Json.JsonSerializer.DeserializeAsync<RetornoCep>(content, _jsonSerializeOptions); }
                catch (Exception e)
                {
                    // The second read starts again from the beginning of the stream.
                    content.Position = 0;
                    // This parse does not use the shared options. Deserializing to object yields a
                    // JsonElement, and its text is used below.
                    object objRetornoErro = await System.Text.Json.JsonSerializer.DeserializeAsync<Object>(content);
                    // Removes the literal prefix "ValueKind = Object : " wherever it appears in
                    // that text.
                    string strRetornoErro = objRetornoErro.ToString().Replace("ValueKind = Object : ", "");
                    retorno = RetornoCep.RetornaErro($"Erro ao desserializar o retorno da consulta. {strRetornoErro} - {e.Message}");
                }

                return retorno;
            }
            catch (Exception e)
            {
                // Reached when the stream cannot be read, when the stream reset throws, or when
                // the second parse fails.
                return RetornoCep.RetornaErro($"Erro ao consistir retorno de consulta. {e.Message}");
            }
        }
    }
}
