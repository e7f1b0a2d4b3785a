/*
 * Client for movement records through two routes: a filtered grid listing and a print view by
 * code. Both routes are built directly in the methods rather than taken from the base's configured
 * routes. Each method sets up the HTTP client, sends its argument with HttpClientConsultaAsync and
 * deserializes the reply, recording exceptions instead of throwing.
 */
using Modelo.Cadastro;
using DfeClient.Canal.Base;
using Modelo.API.Bradatro;
using System.Text.Json;
using Modelo._Util;
using Modelo.API;
using Modelo.Pesquisa;
using Modelo.API.V1.Cadastro;

namespace DfeClient.BradatroApi.V1.Cadastro {
    public class BradatroApiMovimentacaoClient : BradatroApiBase<MvAPI,MvAPI, MvAPI, MvAPI, bool> {

        private readonly string endpointListarGrid = "api/v1/movimentacao/listarGrid";
        private readonly string endpointConsultaImpressao = "api/v1/movimentacao/lerImpressao";

        public BradatroApiMovimentacaoClient(ParametrosConfiguracaoClient configuracao) : base(configuracao, "MVBradatroApiClient") {}

        public async Task<List<MVGrid>?> ListarMVGrid(ParametrosPesquisaMVGrid parametros) {
            string idErro = "ListarMVGrid";
            try {
                this.ConfiguraClientHttp();
                string urlEndpoint = this.RetornaUrlEndpoint(this.endpointListarGrid) ?? "";
   
                var retornoHttp = await this.HttpClientConsultaAsync(parametros, urlEndpoint);

                var listaConverter = await this.DeserealizaRespostaApiAsync<List<MVGrid>>(retornoHttp);

                // A null body becomes an empty list, so callers get null only when an exception
                // was recorded.
                return listaConverter ?? new List<MVGrid>();
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }

        public async Task<MVImpressao?> ConsultarMVImpressao(string codigoMV) {
            string idErro = "ConsultarMVImpressao";
            try {
                this.ConfiguraClientHttp();
                string urlEndpoint = this.RetornaUrlEndpoint(this.endpointConsultaImpressao) ?? "";

                // The code is passed as the request argument to HttpClientConsultaAsync. A null
                // deserialized body is returned as null without an error being recorded.
                var retornoHttp = await this.HttpClientConsultaAsync(codigoMV, urlEndpoint);

                var mvImpressao = await this.DeserealizaRespostaApiAsync<MVImpressao>(retornoHttp);

                return mvImpressao;
            }
            catch (Exception ex)
            {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }
    }
}
