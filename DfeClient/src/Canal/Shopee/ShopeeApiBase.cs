/*
 * Shopee-specific layer of the generic HTTP client, used by the Shopee order client. Each
 * configuration clears the headers and adds a Basic Authorization header built from the channel
 * token. An empty token records an error and sends without credentials. A 401 is recorded with a
 * short token prefix and never retried, because authentication always reports failure. Updates go
 * out as a JSON POST to the alteration endpoint.
 */
using Modelo.Canais.Shopee.Pedido;
using System.Net.Http.Json;
using Modelo;
using Modelo._Util;
using System.Net.Http.Headers;
using System.Text.Json;
using Modelo.Comercial;
using DfeClient.Canal.Base;
using Modelo.Configuracao;
using System.Net;


namespace DfeClient.Canal.Shopee
{
    public class ShopeeApiBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao> : BradatroHttpClienteBase<
         TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
    {
        public ShopeeApiBase(ParametrosConfiguracaoClient configuracao, string nomeServico) : base(configuracao, nomeServico) { }

        #region configura

        internal override void ConfiguraClientHttp(ParametrosConfiguracaoClient configuracao)
        {
            // The base clears all default headers first, so the Authorization header is added
            // exactly once per configuration.
            base.ConfiguraClientHttp(configuracao);

            // An empty token records an error and no Authorization header is added.
            if(Util.StringVaziaNulaEmBranco(configuracao.TokenChave))
            {
                AdicionaErro("Token / Chave não pode ser nulo ou em branco.", "ConfiguraClientHttp");
                return;
            }

            // Removes every "Basic" from the token (or "basic" when the capitalised form is
            // absent) so the prefix is not doubled in the header; the result is written back to
            // the shared settings object and kept for later calls.
            configuracao.TokenChave = configuracao.TokenChave.Contains("Basic") ? configuracao.TokenChave.Replace("Basic","") : configuracao.TokenChave.Contains("basic") ? configuracao.TokenChave.Replace("basic", "") : configuracao.TokenChave;          

            Client.DefaultRequestHeaders.Add("Authorization", "Basic " + configuracao.TokenChave);
        }

        #endregion configura

        #region WebApi funcoes

        internal async override Task<bool> VerificaComunicacaoApi()
        {
            return true;
        }

        internal async override Task<bool> ConsisteErroAutorizacaoApiEAutenticaApi(HttpResponseMessage retornoHttp)
        {
            // Returning false makes EnviaAsync hand the 401 response back to the caller without a
            // second attempt.
            if (retornoHttp.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Only a truncated start of the token goes into the message, keyed by an empty
                // identifier.
                AdicionaErro("Não é possível autenticar com o token iniciado com " + Util.Truncar(ConfiguracoesCanal.TokenChave, 0, 10), "");
                return false;
            }

            return false;
        }

        internal async override Task<TApiRetornoAlteracao> ApiAtualizaAsync(TApi item, string urlCompleta = null)
        {
            ConfiguraClientHttp();

            // Uses POST with a JSON body instead of the base's PUT, always targeting the
            // configured alteration endpoint.
            HttpResponseMessage retornoHttp = await HttpClientInsereAsync(item, UrlAlteracao());

            TApiRetornoAlteracao entidadeConverter = await DeserealizaRespostaAtualizacaoApiAsync(retornoHttp);

            return ConverteRespostaAlteracaoApi(entidadeConverter);
        }

        #endregion WebApi funcoes
    }
}
