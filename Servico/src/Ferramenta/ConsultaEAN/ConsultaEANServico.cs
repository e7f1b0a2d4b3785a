/*
 * Looks up product data by GTIN on a remote JSON API and maps the reply onto ConsultaEANProduto.
 * ConsultaAsync first calls ConfiguraClienteHTTP, which resets the default headers of the shared
 * static DfeClient.Client and adds the token header. It then issues a GET to the base URL with the
 * code appended. Every outcome, including HTTP errors and exceptions, comes back as a
 * ConsultaEANProduto; failures set only its Erro text, so callers check Erro instead of catching.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Servico.Ferramenta.ConsultaEAN.Modelo;

namespace Servico.Ferramenta.ConsultaEAN
{
    public class ConsultaEANServico : DfeClient.DfeClient
    {
        private string _urlConsulta = "https://api.cosmos.bluesoft.com.br/gtins/";
        private string _token = "";

        public ConsultaEANServico(string token)
        {
            _token = token;
        }

        public virtual void ConfiguraClienteHTTP()
        {
            try
            {
                if (global::Modelo._Util.Util.StringVaziaNulaEmBranco(_token)) throw new Exception("O Token da api de consulta de produtos não foi informado.");
                // Clearing affects the static client shared by every DfeClient user, so the
                // headers are rebuilt on each call. The ServicePointManager setting below applies
                // to the whole process.
                DfeClient.DfeClient.Client.DefaultRequestHeaders.Clear();
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls;
                DfeClient.DfeClient.Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                DfeClient.DfeClient.Client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application / json; charset=utf-8");
                DfeClient.DfeClient.Client.DefaultRequestHeaders.Add("X-Cosmos-Token", _token);
            }
            catch (Exception e)
            {
                throw new Exception($"Erro ao configurar a api de consulta de produto por GTIN.{Environment.NewLine}{e.Message}");
            }
        }

        public async Task<ConsultaEANProduto> ConsultaAsync(string codigoGTIN, string nomeItem)
        {
            try
            {
                // A null code throws into the catch below and comes back as an error product. An
                // empty string still reaches the request.
                if (codigoGTIN == null) throw new Exception("O valor do parametro códigoGTIN não foi informado.");
                ConfiguraClienteHTTP();

                using (var resposta = await DfeClient.DfeClient.Client.GetAsync(_urlConsulta + codigoGTIN))
                {
                    if (resposta.IsSuccessStatusCode)
                    {
                        string json = await resposta.Content.ReadAsStringAsync();
                        ConsultaEANProduto resultado = JsonConvert.DeserializeObject<ConsultaEANProduto>(json);
                        return resultado;
                    }
                    else
                    {
                        string jsonErro = await resposta.Content.ReadAsStringAsync();
                        ConsultaEANErroResponse resultadoErro = JsonConvert.DeserializeObject<ConsultaEANErroResponse>(jsonErro);

                        // A message containing the not-found text becomes a "no result" error
                        // naming the GTIN, and any other message is passed on as is. A body
                        // without a readable message throws and lands in the catch.
                        if (resultadoErro.Message.Contains("O recurso solicitado não existe"))
                            return new ConsultaEANProduto($"Nenhum resultado para o GTIN {codigoGTIN}.");
                        return new ConsultaEANProduto(resultadoErro.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                return new ConsultaEANProduto($"Erro ao consultar produto por GTIN.{Environment.NewLine}{ex.Message}");
            }
        }
    }
}
