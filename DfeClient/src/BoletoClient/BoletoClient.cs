/*
 * Wraps an HTTP boleto service: each public method builds a URL from UrlBase, posts a boleto or
 * cedente configuration as JSON (or sends a GET for the test), and turns the response body into a
 * result object. The generation, remessa and bank-registration calls share
 * ConsisteRetornoConsulta, which reads the body as a RetornoBoleto and, if that parse fails,
 * rewinds the stream to build an error message from the raw JSON. The public methods catch
 * exceptions and return the failure form of their result with the message. Client and UrlBase are
 * inherited from DfeClient.
 */
using Modelo._Util;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.Text;
using System.IO;
using Modelo.Financeiro;
using System.Text.Json;
using Modelo.Cadastro;
using Modelo;
using Modelo.API;
using System.Xml.Serialization;
using System.Threading.Tasks;

namespace DfeClient.BoletoClient
{
    public class BoletoClient : DfeClient
    {

        public BoletoClient(string urlBase = "") : base()
        {
            // An empty, null or blank urlBase falls back to Comum.UrlApiBoleto. Paths are appended
            // directly, as in UrlBase + "api/boleto/GeraBoleto", so a custom base must end in '/'.
            this.UrlBase = Util.StringVaziaNulaEmBranco(urlBase) ? Comum.UrlApiBoleto : urlBase;
        }
        //Cria um Boleto e retorn aua imagem em stream e o path completo do arquivo.
        public async Task<RetornoBoleto> GeraBoletoAsync(ACBRBoleto boleto)
        {
            try
            {


                var path = $"{this.UrlBase}api/boleto/GeraBoleto";
                // Serialized with default System.Text.Json options, so property names keep their
                // C# casing.
                var content = new StringContent(
                  System.Text.Json.JsonSerializer.Serialize(boleto),
                  System.Text.Encoding.UTF8,
                  "application/json");
                // The status code is not inspected; ConsisteRetornoConsulta decides the result
                // from the body alone.
                var response = await Client.PostAsync(path, content);
                RetornoBoleto retorno = await ConsisteRetornoConsulta(response);

                return retorno;
            }
            catch (Exception ex)
            {
                // The returned failure form has Resultado Falha and null Base64 and
                // ListaRetornosPorConta, with the method name prefixed to the exception text.
                return new RetornoBoleto("Erro ao executar metodo GeraBoletoAsync. " + ex.Message);
            }
        }

        //Cria um Boleto ou mais. Se for mais de um retorno é um .zip com todos os boletos, se for um retorno uma imagem.
        public async Task<RetornoBoleto> GeraBoletosSeparadosAsync(ACBRBoleto boleto)
        {
            try
            {


                var path = $"{this.UrlBase}api/boleto/GeraBoletosSeparados";
                var content = new StringContent(System.Text.Json.JsonSerializer.Serialize(boleto), System.Text.Encoding.UTF8, "application/json");
                var response = await Client.PostAsync(path, content);
                RetornoBoleto retorno = await ConsisteRetornoConsulta(response);

                return retorno;
            }
            catch (Exception ex)
            {
                return new RetornoBoleto("Erro ao executar metodo GeraBoletosSeparadosAsync. " + ex.Message);
            }
        }
        //Gera remessa .rem a partir do Boleto.
        public async Task<RetornoBoleto> GeraRemessaAsync(ACBRBoleto boleto)
        {
            try
            {


                var path = $"{this.UrlBase}api/boleto/GeraRemessa";
                var content = new StringContent(System.Text.Json.JsonSerializer.Serialize(boleto), System.Text.Encoding.UTF8, "application/json");
                var response = await Client.PostAsync(path, content);

                RetornoBoleto retorno = await ConsisteRetornoConsulta(response);

                return retorno;
            }
            catch (Exception ex)
            {
                return new RetornoBoleto("Erro ao executar metodo GeraRemessaAsync. " + ex.Message);
            }
        }


        //Envia o Boleto para ser registrado no Banco via API dele.
        public async Task<RetornoBoleto> EnviarAPIBancoAsync(ACBRBoleto boleto)
        {
            try
            {
                var path = $"{this.UrlBase}api/boleto/EnviarAPIBanco";
                var boletoSerializado = System.Text.Json.JsonSerializer.Serialize(boleto);
                var content = new StringContent(boletoSerializado, Encoding.UTF8, "application/json");
                // PostAsJsonAsync serializes the boleto itself with web defaults (camelCase
                // names), unlike the StringContent posts in the other methods.
                var response = await Client.PostAsJsonAsync(path, boleto);

                RetornoBoleto retorno = await ConsisteRetornoConsulta(response);

                return retorno;
            }
            catch (Exception ex)
            {
                return new RetornoBoleto("Erro ao executar metodo EnviarAPIBancoAsync. " + ex.Message);
            }
        }

        //Grava na API a configuração de um Banco a partir dos dados do cedente.
        public async Task<RetornoBoleto> GravaConfiguracaoBancoAsync(ACBRBoletoCedente configuracoes)
        {
            try
            {


                var path = $"{this.UrlBase}api/boleto/GravaConfiguracao";
                // Also uses PostAsJsonAsync web defaults, so the configuration goes out with
                // camelCase property names.
                var response = await Client.PostAsJsonAsync(path, configuracoes);

                using (Stream content = await response.Content.ReadAsStreamAsync())
                {
                    try
                    {
                        // A JSON true yields Ok; false, the service's answer when it did not save
                        // the configuration, yields the failure form.
                        var retornoGrava = await JsonSerializer.DeserializeAsync<bool>(content);
                        // Only a parsed false reaches here; a body that is not a JSON boolean
                        // throws and goes to the catch below.
                        if (!retornoGrava)
                        {
                            return new RetornoBoleto("A configuração do banco não foi gravada pelo serviço de boletos.");
                        }
                        RetornoBoleto retorno = new RetornoBoleto();
                        retorno.Resultado = Result.Ok;
                        return retorno;
                    }
                    catch (Exception e1)
                    {
                        // Rewinding lets the same body be parsed a second time as a generic JSON
                        // value after the bool parse failed.
                        content.Position = 0;
                        var objRetornoErro = await JsonSerializer.DeserializeAsync<object>(content);
                        // The generic value's text is used as the error detail, with the
                        // "ValueKind = Object : " prefix removed if it appears.
                        var strRetornoErro = objRetornoErro.ToString().Replace("ValueKind = Object : ", "");


                        // Joins the parse exception message and the body text on separate lines.
                        RetornoBoleto retorno = new RetornoBoleto(e1.Message + Environment.NewLine + strRetornoErro);
                        return retorno;
                    }
                }
            }
            catch (Exception ex)
            {
                return new RetornoBoleto(ex.Message);
            }


        }

        public async Task<Modelo.API.RetornoTesteAPIBradatro> TesteAsync()

        {
            try
            {


                var path = $"{this.UrlBase}api/boleto/teste";
                var response = await Client.GetAsync(path);
                Modelo.API.RetornoTesteAPIBradatro retorno = new Modelo.API.RetornoTesteAPIBradatro();
                var json = await response.Content.ReadAsStringAsync();
                using (Stream content = await response.Content.ReadAsStreamAsync())
                {

                    // A body that does not match RetornoTesteAPIBradatro throws here and is turned
                    // into a Falha result by the catch.
                    retorno = await JsonSerializer.DeserializeAsync<RetornoTesteAPIBradatro>(content);
                }
                return retorno;
            }
            catch (Exception ex)
            {
                return new RetornoTesteAPIBradatro()
                { Resultado = Modelo.API.Result.Falha, Mensagem = "Erro ao executar metodo TesteAsync. " + ex.Message };
            }
        }


        /// <summary>
        /// Turns any service response into a RetornoBoleto. A body that parses as RetornoBoleto is
        /// returned as sent, including the service's own Resultado and Erro; otherwise an error
        /// result is built from the body text.
        /// </summary>
        public async Task<RetornoBoleto> ConsisteRetornoConsulta(HttpResponseMessage response)
        {
            try
            {
                
                RetornoBoleto retorno = null;

                using (Stream content = await response.Content.ReadAsStreamAsync())
                {
                    try
                    {
                        // A JSON null body gives a null retorno, which is returned to the caller
                        // unchanged.
                        retorno = await JsonSerializer.DeserializeAsync<RetornoBoleto>(content);
                    }
                    catch (Exception)
                    {
                        // Rewinds so the body can be parsed again as a generic JSON value for the
                        // error path.
                        content.Position = 0;
                        var objRetornoErro = await JsonSerializer.DeserializeAsync<object>(content);
                        var strRetornoErro = objRetornoErro.ToString().Replace("ValueKind = Object : ", "");
                        // Reads the same text as a problem-style error with status, title and
                        // errors fields.
                        var retornoErro = System.Text.Json.JsonSerializer.Deserialize<RetornoErroEx>(strRetornoErro);
                        // The compact message is used only when both title and errors are
                        // non-blank: status 400, title "A" and errors "B" give "Erro 400. A B.";
                        // anything else falls back to the raw JSON text.
                        if (retornoErro != null && !Util.StringVaziaNulaEmBranco(retornoErro.title) && !Util.StringVaziaNulaEmBranco(retornoErro.errors))
                            retorno = new RetornoBoleto($"Erro {retornoErro.status}. {retornoErro.title} {retornoErro.errors}.");
                        else
                            retorno = new RetornoBoleto(objRetornoErro.ToString());

                    }


                    return retorno;
                }

            }
            catch (Exception ex)
            {
                // Last fallback expects the body to be a JSON string; any other body makes this
                // throw, and the calling method's catch turns that into its own failure result.
                var json = await response.Content.ReadAsStringAsync();
                var retornoString = System.Text.Json.JsonSerializer.Deserialize<string>(json);
                RetornoBoleto retorno = new RetornoBoleto($"Erro ao consistir retorno da consulta.{Environment.NewLine}{ex.Message}{Environment.NewLine}{retornoString}");


                return retorno;
            }
        }
    }
}
