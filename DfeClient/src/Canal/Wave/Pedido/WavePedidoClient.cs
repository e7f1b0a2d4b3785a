/*
 * Lists Wave orders by status and posts status changes through inherited HTTP helpers. Each list
 * method resolves its own status endpoint against UrlApi, sends a GET, deserializes a
 * WavePedidoLista and returns its Pedidos. AlterarStatusAsync posts a WavePedidoStatus as JSON.
 * Failures reach the caller in two ways. A thrown exception is recorded under the method's name
 * and turned into null or false, while a non-2xx reply is recorded by the deserializer under the
 * request URL. Calls on one instance share the error list and the request spacing, and the two
 * lookup tables are fixed lists built fresh on each call.
 */
using Modelo;
using Modelo._Util;
using Modelo.Canais.Wave.Pedido;
using System.Net.Http.Json;
using System.Text.Json;
using DfeClient.Canal.Base;
using Modelo.Configuracao;


namespace DfeClient.Canal.Wave.Pedido
{
    /// <summary>
    /// Order client for Wave; every status list follows the same configure, request, deserialize
    /// sequence.
    /// </summary>
    public class WavePedidoClient : WaveApiBase<WavePedidoLista, WavePedidoLista, string, string, string>
    {
        /// <summary>
        /// The constructor copies these into the base endpoint properties; the blank ones make
        /// RetornaUrlEndpoint return null, which the base operations turn into an empty URL.
        /// </summary>
        private readonly string endPointConsulta = "pedido";
        private readonly string endPointConsultaLista = "pedido/todos";
        private readonly string endPointCadastro = "";
        private readonly string endPointAlteracao = "estoqueposicao";
        private readonly string endPointRemocao = "";

        /// <summary>
        /// The status code is part of the path text itself, so with UrlApi "base/" the paid list is
        /// requested at "base/pedido/status=2", with RetornaUrlEndpoint trimming slashes so exactly
        /// one joins the two parts.
        /// </summary>
        private readonly string endPointConsultaPagosLista = "pedido/status=2";
        //pedidos pagos e aprovados

        private readonly string endPointConsultaAPagarLista = "pedido/status=1";
        //aguardando pagamento
        //pedidos feitos pelo cliente na loja virtual e que ainda não foram pagos

        private readonly string endPointConsultaInterrompidosLista = "pedido/status=0";

        private readonly string endPointConsultaPagamentoRecusadoLista = "pedido/status=-1";

        /// <summary>
        /// Only AlterarStatusAsync uses this, posting to it rather than to the EndPointAlteracao
        /// path.
        /// </summary>
        private readonly string endPointAlterarStatus = "pedido/alterar";

        /// <summary>
        /// The service name given to the base is appended to ExibeErros output as " - Servico
        /// PedidoClient".
        /// </summary>
        public WavePedidoClient(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "PedidoClient")
        {
            EndPointConsulta = endPointConsulta;
            EndPointConsultaLista = endPointConsultaLista;
            EndPointCadastro = endPointCadastro;
            EndPointAlteracao = endPointAlteracao;
            EndPointRemocao = endPointRemocao;
        }

        /// <summary>
        /// Several list calls in a row on one instance are paced by RequisicoesPorMinuto: at 30 per
        /// minute, each request waits until 2000 ms have passed since the previous one.
        /// </summary>
        public async Task<List<WavePedido>> ListarPagosAsync()
        {
            string idErro = "ListarPagosAsync";

            try
            {
                // Client is configured before each call so headers reflect the current channel
                // settings.
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(endPointConsultaPagosLista) ?? "";

                HttpResponseMessage retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);

                // A non-2xx reply is not an exception: the deserializer records it under the
                // request URL and yields null, so the caller gets an empty list and must check
                // TemErros to tell it apart from no orders. Malformed JSON throws and ends in the
                // catch below.
                WavePedidoLista listaConverter = await DeserealizaRespostaApiAsync<WavePedidoLista>(retornoHttp);

                // Null response or missing order list both become an empty list, so only an
                // exception produces null.
                return listaConverter?.Pedidos ?? new List<WavePedido>();
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                // Null, not an empty list, tells the caller the query failed rather than returned
                // no orders.
                return null!;
            }
        }

        /// <summary>
        /// Mirrors ListarPagosAsync with the status 1 endpoint, so a change to how one list is
        /// handled belongs in all four.
        /// </summary>
        public async Task<List<WavePedido>> ListarAPagarAsync()
        {
            string idErro = "ListarAPagarAsync";

            try
            {
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(endPointConsultaAPagarLista) ?? "";

                HttpResponseMessage retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);

                WavePedidoLista listaConverter = await DeserealizaRespostaApiAsync<WavePedidoLista>(retornoHttp);

                return listaConverter?.Pedidos ?? new List<WavePedido>();
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null!;
            }
        }

        public async Task<List<WavePedido>> ListarInterrompidosAsync()
        {
            string idErro = "ListarInterrompidosAsync";

            try
            {
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(endPointConsultaInterrompidosLista) ?? "";

                HttpResponseMessage retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);

                WavePedidoLista listaConverter = await DeserealizaRespostaApiAsync<WavePedidoLista>(retornoHttp);

                return listaConverter?.Pedidos ?? new List<WavePedido>();
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null!;
            }
        }

        public async Task<List<WavePedido>> ListarPagamentoRecusadoAsync()
        {
            string idErro = "ListarPagamentoRecusadoAsync";

            try
            {
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(endPointConsultaPagamentoRecusadoLista) ?? "";

                HttpResponseMessage retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);

                WavePedidoLista listaConverter = await DeserealizaRespostaApiAsync<WavePedidoLista>(retornoHttp);

                return listaConverter?.Pedidos ?? new List<WavePedido>();
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null!;
            }
        }

        /// <summary>
        /// Returns true whenever the update response deserializes to a non-null string; the content
        /// of that string is not inspected.
        /// </summary>
        public async Task<bool> AlterarStatusAsync(WavePedidoStatus pedidoStatus)
        {
            string idErro = "AlterarStatusAsync";

            try
            {
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(endPointAlterarStatus) ?? "";

                // Status change is posted with the insert call to the alter endpoint.
                HttpResponseMessage retornoHttp = await HttpClientInsereAsync(pedidoStatus, urlEndpoint);

                // The alteration result type is string for this client, so the reply is read as
                // text: a 2xx with a blank body gives null and so false, and a body that is not
                // JSON comes back as its raw text.
                string? retorno = await DeserealizaRespostaAtualizacaoApiAsync(retornoHttp);

                return retorno is not null;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                // Any exception is recorded under "AlterarStatusAsync" and reported as false.
                return false;
            }
        }

        /// <summary>
        /// Built anew on each call, so callers may change the returned list; the nine entries
        /// follow the codes "0" to "8" in order.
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
        /// Built anew on each call like the payment table, with four lowercase codes.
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
