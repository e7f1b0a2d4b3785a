/*
 * Client for the product label listing for printing, with an optional movement id appended to the
 * route path.
 */
using Modelo.Cadastro;
using DfeClient.Canal.Base;
using Modelo.API.Bradatro;
using System.Text.Json;
using Modelo._Util;
using Modelo.API;
using Modelo.Pesquisa;
using Modelo.API.V1;

namespace DfeClient.BradatroApi.V1.Cadastro {
    public class BradatroApiProdutoClient : BradatroApiBase<ProdutoAPI , ProdutoAPI, ProdutoAPI, ProdutoAPI, bool> {

        private readonly string endpointlistarEtiquetasImpressao = "api/v1/produto/listarEtiquetasImpressao";

        public BradatroApiProdutoClient(ParametrosConfiguracaoClient configuracao) : base(configuracao, "ProdutoBradatroApiClient") {}

        public async Task<List<ProdutoEtiquetaImpressao>?> ListarEtiquetasImpressao(string? idMV = null) {
            string idErro = "ListarEtiquetasImpressao";
            try {
                this.ConfiguraClientHttp();

                // A null or blank idMV adds nothing; otherwise it becomes one more path segment,
                // so "15" gives .../listarEtiquetasImpressao/15 while null gives the bare route.
                string idMVFormatado = Util.StringVaziaNulaEmBranco(idMV ) ? string.Empty : "/" + idMV;

                string urlEndpoint = this.RetornaUrlEndpoint(this.endpointlistarEtiquetasImpressao) + idMVFormatado;
                // The parameterless request helper is used because all of the input travels in the
                // URL.
                var retornoHttp = await this.HttpClientConsultaSemParametroAsync(urlEndpoint);

                var listaRetorno = await this.DeserealizaRespostaApiAsync<List<ProdutoEtiquetaImpressao>>(retornoHttp);

                return listaRetorno;
            }
            catch (Exception ex) {
                this.AdicionaErro(ex, idErro);
                return null;
            }
        }
    }
}
