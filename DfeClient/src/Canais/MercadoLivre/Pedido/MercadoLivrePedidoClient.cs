/*
 * Builds, for a seller, a list of orders each joined with its full order detail, shipment, Mercado
 * Pago payments and billing info. Listar pages through the order search and skips orders with any
 * rejected payment or no shipping id, recording a message for each. For every remaining order it
 * makes one request for the detail, one for the shipment, one per approved or refunded payment and
 * one for billing info. Each private lookup catches its own exceptions, records an error and
 * returns null, so an order whose lookups come back incomplete is dropped without a message.
 */
using DfeClient.Canal.Base;
using Modelo.APIExternas.MercadoLivre;
using Modelo.APIExternas.MercadoLivre.Pedido;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DfeClient.Canais.MercadoLivre.Pedido;

public class MercadoLivrePedidoClient : MercadoLivreApiBase<MercadoLivrePedido, MercadoLivrePedido, string, string, string>
{
    /// <summary>
    /// Relative path of the shipment resource; the constructor assigns it again, which a readonly
    /// field allows.
    /// </summary>
    private readonly string endPointFrete = "shipments";
    public MercadoLivrePedidoClient(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "PedidoClient")
    {
        EndPointConsulta = "orders";
        // The seller filter is already a query parameter, so the paging code appends its offset
        // with "&".
        EndPointConsultaLista = "orders/search?seller=" + parametrosCanal.CodigoLoja;
        endPointFrete = "shipments";
    }

    public async Task<List<MercadoLivrePedidoPagamentoFrete>?> Listar()
    {
        var idErro = nameof(Listar);
        try
        {
            // A null list from a failed search makes the foreach throw, and the catch below turns
            // that into a null return.
            List<MercadoLivrePedido>? listaConsistir = await ConsultaListaPedidosAPIAsync();

            List<MercadoLivrePedidoPagamentoFrete> listaRetorno = new();

            foreach (var pedidoLista in listaConsistir)
            {
                var idPedido = pedidoLista.id.ToString();

                //Verifica se reprovado para não importar esse pedido pois o mercado pago devolve
                //o pedido se o pagamento for em duplicidade e reprovado
                bool pagamentoReprovado = RetornaPagamentoReprovadoPedidoAPI(pedidoLista);
                // Checked before the approved filter, so one rejected payment excludes the order
                // even when another payment is approved.
                if(pagamentoReprovado)
                {
                    AdicionaMensagem($"O pedido {idPedido} teve o pagamento REPROVADO e não será importado. " +
                        $"STATUS: {pedidoLista.status}. " +
                        $"TAGS: {string.Join(", ", pedidoLista.tags)}", idErro);
                    continue;
                }

                // Keeps approved and refunded payments. If none remain, the payment loop runs zero
                // times, and the order is dropped at the completeness check.
                List<MercadoLivrePagamentoPedido>? pagamentosAprovados = RetornaListaPagamentosAprovadosPedidoAPI(pedidoLista.payments);
                //Lista de consulta pagamento do mercado pago
                List<MercadoLivrePagamentoMercadoPagoV1> listaPagamentosMercadoPago = new();

                if (pagamentosAprovados == null)
                    AdicionaMensagem($"O pedido {pedidoLista.id} da lista não tem um pagamento aprovado e será importado como BLOQUEADO. " +
                        $"STATUS: {pedidoLista.status}. " +
                        $"TAGS: {string.Join(", ", pedidoLista.tags)}", idErro);


                // Tests the shipping id as a string: null, empty or blank ends processing of this
                // order.
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoLista.shipping.id))
                {
                    AdicionaMensagem($"O pedido {idPedido} da lista não tem frete definido e não será processado. " +
                        $"STATUS: {pedidoLista.status}. " +
                        $"TAGS: {string.Join(", ", pedidoLista.tags)}", idErro);
                    continue;
                }

                // The full order is read again by id because the search result is used only for
                // filtering.
                MercadoLivrePedido pedido = await ConsultaPedidoAPIAsync(idPedido);
                //Consulta informações de frete
                MercadoLivreEntregaPedido dadosEntrega = await ConsultaFretePedidoAPIAsync(pedidoLista.shipping.id.ToString());

                //Consulta os pagamentos
                //Caso exista vários pagamentos consulta todos e suas informações
                for (var ii = 0; ii < pagamentosAprovados.Count; ii++)
                {
                    //Busca as informações do pagamento mercado pago
                    var dadosPagamentoMercadoPago = await ConsultaPagamentoPedidoAPIAsync(pagamentosAprovados[ii].id.ToString());

                    // A payment whose lookup failed is left out; the order stays as long as at
                    // least one payment lookup succeeded.
                    if (dadosPagamentoMercadoPago != null)
                        listaPagamentosMercadoPago.Add(dadosPagamentoMercadoPago);
                }

                MercadoLivrePagamentoInfo dadosPagamentoInfo = await ConsultaPagamentoInfoPedidoAPIAsync(idPedido);

                // For example, an order with only in_process payments ends here with an empty
                // payment list and is skipped silently.
                if (pedido == null || dadosEntrega == null || listaPagamentosMercadoPago.Count == 0 || dadosPagamentoInfo == null)
                {// Não foi possivel consultar o pedido, os dados de entrega(frete), informações de pagamento ou pagamento mercado pago
                    continue;
                }

                var dadosPedidoCompleto = new MercadoLivrePedidoPagamentoFrete(pedido, listaPagamentosMercadoPago, dadosPagamentoInfo, dadosEntrega);

                listaRetorno.Add(dadosPedidoCompleto);
            }
            return listaRetorno;
        }
        catch (Exception ex)
        {
            // An exception anywhere discards every order gathered so far and returns null.
            AdicionaErro(ex, idErro);
            return null;
        }
    }

    /// <summary>
    /// Delegates to ApiConsultaAsync with the order id, using the "orders" endpoint set in the
    /// constructor. It returns null instead of throwing.
    /// </summary>
    private async Task<MercadoLivrePedido> ConsultaPedidoAPIAsync(string idPedido)
    {
        var idErro = $"{nameof(ConsultaPedidoAPIAsync)}";
        try
        {
            var pedido = await ApiConsultaAsync(idPedido);
            return pedido;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null!;
        }
    }
    /// <summary>
    /// Reads the search page by page, each from the orders already read, until the paging's
    /// total is reached or a page comes back empty. An empty search result becomes an empty list.
    /// Only an exception yields null.
    /// </summary>
    private async Task<List<MercadoLivrePedido>?> ConsultaListaPedidosAPIAsync()
    {
        var idErro = $"{nameof(ConsultaListaPedidosAPIAsync)}";
        try
        {
            // Reapplies the client configuration before the paged requests.
            ConfiguraClientHttp();
            List<MercadoLivrePedido> listaPedidos = new();
            MercadoLivreConsultaPedidos? listaConverter;
            do
            {
                // The offset is the number of orders already read; after a first page of 50 the
                // next request asks for offset=50.
                string urlEndpoint = RetornaUrlEndpoint(EndPointConsultaLista + "&offset=" + listaPedidos.Count) ?? "";
                var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
                listaConverter = await DeserealizaRespostaApiAsync<MercadoLivreConsultaPedidos>(retornoHttp);
                // A missing Results adds nothing. A missing Paging or Total makes the loop
                // condition false, so the search stops after that page.
                listaPedidos.AddRange(listaConverter?.Results ?? new List<MercadoLivrePedido>());
            } while (listaConverter?.Results?.Count > 0 && listaPedidos.Count < listaConverter.Paging?.Total);

            return listaPedidos;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null!;
        }
    }
    private async Task<MercadoLivreEntregaPedido?> ConsultaFretePedidoAPIAsync(string idEntrega)
    {
        var idErro = $"{nameof(ConsultaFretePedidoAPIAsync)}";
        try
        {
            ConfiguraClientHttp();
            // Builds base URL plus "shipments/" plus the shipment id.
            string urlEndpoint = RetornaUrlEndpoint(endPointFrete) + "/" + idEntrega;
            var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
            var entregaPedido = await DeserealizaRespostaApiAsync<MercadoLivreEntregaPedido>(retornoHttp);
            return entregaPedido;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null!;
        }
    }
    private async Task<MercadoLivrePagamentoMercadoPagoV1?> ConsultaPagamentoPedidoAPIAsync(string idPagamento)
    {
        var idErro = $"{nameof(ConsultaPagamentoPedidoAPIAsync)}";
        try
        {
            ConfiguraClientHttp();

            // Payment details come from the fixed Mercado Pago host rather than UrlApi, sent
            // through the same configured client.
            string urlEndpoint = "https://api.mercadopago.com/v1/payments/" + idPagamento;

            var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
            var entregaPedido = await DeserealizaRespostaApiAsync<MercadoLivrePagamentoMercadoPagoV1>(retornoHttp);
            return entregaPedido;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null!;
        }
    }
    private async Task<MercadoLivrePagamentoInfo?> ConsultaPagamentoInfoPedidoAPIAsync(string idPedido)
    {
        var idErro = $"{nameof(ConsultaPagamentoInfoPedidoAPIAsync)}";
        try
        {
            ConfiguraClientHttp();
            // Billing info is a sub-resource of the order; a null URL becomes an empty string.
            string urlEndpoint = RetornaUrlEndpoint("orders/" + idPedido + "/billing_info") ?? "";
            
            var retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);
            var entregaPedido = await DeserealizaRespostaApiAsync<MercadoLivrePagamentoInfo>(retornoHttp);
            return entregaPedido;
        }
        catch (Exception ex)
        {
            AdicionaErro(ex, idErro);
            return null!;
        }
    }

    
    /// <summary>
    /// Compares statuses after ToLower, so "Approved" and "approved" both match. For statuses
    /// [approved, in_process, refunded] two payments are returned.
    /// </summary>
    private List<MercadoLivrePagamentoPedido> RetornaListaPagamentosAprovadosPedidoAPI(List<MercadoLivrePagamentoPedido> listaPagamentos)
    {
        List<MercadoLivrePagamentoPedido> pagamentosAprovados = new();

        //No status do pagamento da API do MercadoLivre, temos : approved(aprovado), in_process(pendente) , rejected(recusado)	e Refunded(reembolsado)
        pagamentosAprovados = listaPagamentos.Where(x => x.status.ToLower() == "approved" || x.status.ToLower() == "refunded").ToList();

        return pagamentosAprovados;
    }
    private bool RetornaPagamentoReprovadoPedidoAPI(MercadoLivrePedido pedidoAPI)
    {
        // True when any payment status is "rejected" in any casing.
        var payReprovado = pedidoAPI.payments.FindIndex(x => x.status.ToLower() == "rejected") > -1;
        return payReprovado;
    }
    private bool RetornaPagamentoAprovadoPedidoAPI(MercadoLivrePedido pedidoAPI)
    {
        bool retorno = false;

        // The order status must be exactly "paid" (case-sensitive), and no payment may be
        // rejected.
        if (pedidoAPI.status == "paid" && RetornaPagamentoReprovadoPedidoAPI(pedidoAPI) == false)
            retorno = true;

        return retorno;
    }
}
