/*
 * Default, overridable readings of a sales channel's own order type TApi and item type TApiItem.
 * They cover fetching unpaid and paid orders, turning one order into a Pedido and a CliFor, and
 * reading each field of the order, its buyer, its delivery address and its items. Every member
 * here returns a fixed value without looking at its argument. A channel therefore derives the
 * class and overrides only what its API supplies.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Servico.Canais.Base
{
    /// <summary>
    /// The channel's reading of its own order format: each channel overrides what its API carries.
    /// Queries give no orders, conversions give null and accessors give the type's default for a
    /// channel that does not override them.
    /// </summary>
    public partial class CanalPedidoServicoBase<TApi, TApiItem>
    {
        /// <summary>
        /// Both queries complete at once with a null list, not an empty one, so a caller must test
        /// for null before iterating.
        /// </summary>
        public virtual Task<List<TApi>> ConsutalAPagarApi() => Task.FromResult<List<TApi>>(null);
        public virtual Task<List<TApi>> ConsultaPagosApiAsync() => Task.FromResult<List<TApi>>(null);
        /// <summary>
        /// The conversions give null for a channel that does not map its order into the system's
        /// Pedido or CliFor.
        /// </summary>
        public virtual Pedido ConvertePedidoApiEmPedido(TApi pedidoApi) => default;
        public virtual CliFor ConvertePedidoApiEmCliFor(TApi pedidoApi) => default;
        /// <summary>
        /// The order id defaults to null text, as do the payment method and the carrier.
        /// </summary>
        public virtual string RetornaIdPedidoApi(TApi pedidoApi) => default;
        /// <summary>
        /// Both flags default to false, so a channel that does not override them reports every
        /// order as neither paid nor cancelled.
        /// </summary>
        public virtual bool RetornaPedidoApiPago(TApi pedidoApi) => default;
        public virtual bool RetornaPedidoAPICancelado(TApi pedidoAPI) => default;
        public virtual string RetornaFormaPagamentoPedidoApi(TApi pedidoapi) => default;
        public virtual string RetornaTransportadoraPedidoApi(TApi pedidoapi) => default;
        /// <summary>
        /// The DateTime accessors give DateTime.MinValue, while the nullable payment date gives
        /// null, so only the payment date can tell a missing date apart from a real one.
        /// </summary>
        public virtual DateTime RetornaDataEntregaPedidoAPI(TApi pedidoAPI) => default;
        public virtual int RetornaDiasEntregaPedidoAPI(TApi pedidoAPI) => default;
        public virtual string RetornaObservacaoClientePedidoAPI(TApi pedidoAPI) => default;
        public virtual DateTime RetornaDataCriacaoPedidoAPI(TApi pedidoAPI) => default;
        public virtual DateTime? RetornaDataPagamentoPedidoAPI(TApi pedidoAPI) => default;
        /// <summary>
        /// The buyer fields, from code and name through document, address and contacts, each
        /// default to null text.
        /// </summary>
        public virtual string RetornaCodigoClientePedidoApi(TApi pedidoapi) => default;
        public virtual string RetornaNomeClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaNomeReduzidoClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaSexoClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaCNPJCPFClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaIERGClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaUFClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaPaisClientePedidoApi(TApi pedidoapi) => default;
        public virtual string RetornaCepClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaCidadeClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaDistritoClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaBairroClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaComplementoEnderecoClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaNumeroEnderecoClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaLogradouroClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaEmailNFEClientePedidoAPI(TApi pedidoAPI) => default;
        public virtual string RetornaEmailFinanceiroClientePedidoAPI(TApi pedidoAPI) => default;
        public virtual string RetornaCelularClientePedidoApi(TApi pedidoAPI) => default;
        public virtual string RetornaTelefoneClientePedidoApi(TApi pedidoAPI) => default;
        /// <summary>
        /// The delivery fields are read apart from the buyer's, so an order may ship to a contact
        /// and address other than the client's; all of them default to null.
        /// </summary>
        public virtual string RetornaNomeContatoEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaUFEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaCepEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaCidadeEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaBairroEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaPaisEntrega(TApi pedidoapi) => default;
        public virtual string RetornaDistritoEntrega(TApi pedidoapi) => default;
        public virtual string RetornaComplementoEnderecoEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaNumeroEnderecoEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaLogradouroEntrega(TApi pedidoAPI) => default;
        public virtual string RetonaEmailContatoEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaCelularEntrega(TApi pedidoAPI) => default;
        public virtual string RetornaTelefoneEntrega(TApi pedidoAPI) => default;
        /// <summary>
        /// The item list defaults to null, like the order queries; the item accessors below take a
        /// TApiItem, the element type of this list.
        /// </summary>
        public virtual List<TApiItem> RetornaListaItensPedidoAPI(TApi pedidoAPI) => default;
        public virtual string RetornaCodigoProdutoItemAPI(TApiItem pedidoItemAPI) => default;
        /// <summary>
        /// An item's quantity, prices, discount and weights default to zero.
        /// </summary>
        public virtual decimal RetornaQuantidadePedidaItemAPI(TApiItem pedidoItemAPI) => default;
        public virtual string RetornaNomeItemAPI(TApiItem pedidoItemAPI) => default;
        public virtual decimal RetornaValorDescontoTotalItemAPI(TApiItem pedidoItemAPI) => default;
        public virtual decimal RetornaValorTotalItemAPI(TApiItem pedidoItemAPI) => default;
        public virtual decimal RetornaValorUnitarioItemAPI(TApiItem pedidoItemAPI) => default;
        public virtual decimal RetornaPesoBrutoItemAPI(TApiItem pedidoItemapi) => default;
        public virtual decimal RetornaPesoLiquidoItemAPI(TApiItem pedidoItemapi) => default;
        /// <summary>
        /// The order's totals, weights and volume count default to zero, and the freight type and
        /// cancellation reason default to null text.
        /// </summary>
        public virtual decimal RetornaValorFretePedidoAPI(TApi pedidoAPI) => default;
        public virtual string RetornaTipoFretePedidoAPI(TApi pedidoAPI) => default;
        public virtual decimal RetornaValorTotalPagoPedidoAPI(TApi pedidoAPI) => default;
        public virtual decimal RetornaValorProdutosPedidoAPI(TApi pedidoAPI) => default;
        public virtual decimal RetornaValorDescontosPedidoAPI(TApi pedidoAPI) => default;
        public virtual decimal RetornaPesoBrutoPedidoAPI(TApi pedidoapi) => default;
        public virtual decimal RetornaPesoLiquidoPedidoAPI(TApi pedidoapi) => default;
        public virtual int RetornaVolumesPedidoAPI(TApi pedidoapi) => default;
        public virtual string RetornaMotivoCancelamentoPedidoAPI(TApi pedidoapi) => default;

    }
}
