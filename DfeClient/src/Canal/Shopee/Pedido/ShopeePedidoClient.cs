/*
 * Order client for Shopee, built on the Shopee base so every request carries the Basic token
 * header. The constructor places its endpoint names into the generic client, which later joins
 * them with the channel URL. ListarPagosAsync configures the client, sends a GET to the
 * paid-orders status endpoint, and unwraps the order list from the response. Failures are recorded
 * through the base's error list under the method name, and the method then returns null. Two
 * methods return fixed code-and-name lists for payment and shipping options.
 */
using Modelo;
using Modelo._Util;
using Modelo.Canais.Shopee.Pedido;
using System.Net.Http.Json;
using System.Text.Json;
using DfeClient.Canal.Base;
using Modelo.Configuracao;
using static Modelo.Canais.Shopee.Pedido.ShopeePedidoLista;
using System.Text.Json.Serialization;
using System.Net.Security;
using System.Security.Cryptography;


namespace DfeClient.Canal.Shopee.Pedido
{
    /// <summary>
    /// The listing type serves as both the request and the query result; insertion, alteration and
    /// removal results are handled as strings.
    /// </summary>
    public class ShopeePedidoClient : ShopeeApiBase<ShopeePedidoLista, ShopeePedidoLista, string, string, string>
    {
        private readonly string endPointConsulta = "pedido";
        private readonly string endPointConsultaLista = "pedido/todos";
        private readonly string endPointCadastro = "";
        private readonly string endPointAlteracao = "estoqueposicao";
        private readonly string endPointRemocao = "";

        private readonly string endPointConsultaPagosLista = "pedido/status=2";
        //pagamentos aprovados

        private readonly string endPointConsultaAPagarLista = "pedido/status=1";
        //aguardando pagamento
        //pedidos feitos pelo cliente na loja virtual e que ainda não foram pagos

        private readonly string endPointConsultaInterrompidosLista = "pedido/status=0";

        private readonly string endPointConsultaPagamentoRecusadoLista = "pedido/status=-1";

        private readonly string endPointAlterarStatus = "pedido/alterar";

        public ShopeePedidoClient(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "PedidoClient")
        {
            EndPointConsulta = endPointConsulta;
            EndPointConsultaLista = endPointConsultaLista;
            EndPointCadastro = endPointCadastro;
            // The Shopee base sends updates as a POST to this endpoint.
            EndPointAlteracao = endPointAlteracao;
            EndPointRemocao = endPointRemocao;
        }         

        public async Task<List<ShopeePedido>> ListarPagosAsync()
        {
            string idErro = "ListarPagosAsync";

            try
            {
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(endPointConsultaPagosLista) ?? "";

                HttpResponseMessage retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);

                // A non-2xx response, or an empty body, yields null here after the base has
                // recorded the error.
                ShopeePedidoLista listaConverter = await DeserealizaRespostaApiAsync<ShopeePedidoLista>(retornoHttp);


                // A null order_list becomes an empty list; a null listing or response makes this
                // line throw, and the catch then records the exception and returns null.
                return listaConverter.response.order_list is null ? new List<ShopeePedido>() : listaConverter.response.order_list;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null!;
            }
        }

        public async Task<List<ShopeePedido>> ListarAPagarAsync()
        {
            string idErro = "ListarAPagarAsync";

            return new List<ShopeePedido>();
        }

        public async Task<List<ShopeePedido>> ListarInterrompidosAsync()
        {
            string idErro = "ListarInterrompidosAsync";

            return new List<ShopeePedido>();
        }

        public async Task<List<ShopeePedido>> ListarPagamentoRecusadoAsync()
        {
            string idErro = "ListarPagamentoRecusadoAsync";

            return new List<ShopeePedido>();
        }

        /// <summary>
        /// A new list is built on each call, so callers may change it freely; codes run from "0" to
        /// "8", in the order shown.
        /// </summary>
        public List<CodigoNomeModelo> ListaFormasEntregaAPIModeloGenerico()
        {
            List<CodigoNomeModelo> formasEntrega = new();

            formasEntrega.Add(new CodigoNomeModelo("0","Não pago"));
            formasEntrega.Add(new CodigoNomeModelo("1", "Cartão de Crédito"));
            formasEntrega.Add(new CodigoNomeModelo("2", "Boleto"));
            formasEntrega.Add(new CodigoNomeModelo("3", "Débito Online"));
            formasEntrega.Add(new CodigoNomeModelo("4", "Transferência"));
            formasEntrega.Add(new CodigoNomeModelo("5", "Dinheiro"));
            formasEntrega.Add(new CodigoNomeModelo("6", "Cheque"));
            formasEntrega.Add(new CodigoNomeModelo("7", "À combinar"));
            formasEntrega.Add(new CodigoNomeModelo("8", "PIX"));

            return formasEntrega;
        }

        /// <summary>
        /// Codes are lowercase text keys rather than numbers; the list is built anew on each call.
        /// </summary>
        public List<CodigoNomeModelo> ListaFormasFreteAPIModeloGenerico()
        {
            List<CodigoNomeModelo> formasFrete = new();

            formasFrete.Add(new CodigoNomeModelo("pac", "PAC - CORREIOS"));
            formasFrete.Add(new CodigoNomeModelo("sedex", "SEDEX - CORREIOS"));
            formasFrete.Add(new CodigoNomeModelo("local", "Retirada no local"));
            formasFrete.Add(new CodigoNomeModelo("tabelacep", "Próprio"));

            return formasFrete;
        }
    }

}
