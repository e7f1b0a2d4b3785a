/*
 * Adapts the Wave channel's order API to the shared channel order flow. The constructor builds a
 * WavePedidoClient from the channel settings. The two query methods fetch orders awaiting payment
 * and paid orders. The remaining overrides let the base class turn each WavePedido into a Pedido,
 * a CliFor and internal lookup values. API failures are recorded through AdicionaErro and an empty
 * list is returned instead of throwing. Payment condition and carrier codes are mapped through the
 * channel's own lists, falling back to the first entry with an informational message.
 */
using DfeClient.Canal.Base;
using DfeClient.Canal.Wave.Pedido;
using Modelo.Cadastro;
using Modelo.Canais.Wave.Cadastro;
using Modelo.Canais.Wave.Pedido;
using Modelo.Comercial;
using Servico.Canais.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Servico.Canais.Wave
{
    public class CanalWavePedidoServico : CanalPedidoServicoBase<WavePedido, WavePedidoItem>
    {
        /// <summary>
        /// Created once in the constructor and reused by both query methods, so its error state is
        /// checked with TemErros right after each call.
        /// </summary>
        private WavePedidoClient waveApi;

        public CanalWavePedidoServico(Canal canal) : base(canal)
        {
            //Inicia o client da Api Wave
            waveApi = new WavePedidoClient(ParametrosConfiguracaoClient.Converte(canal));
        }

        //Consulta a Api
        public async override Task<List<WavePedido>> ConsutalAPagarApi()
        {
            string idErro = "ConsutalAPagarApi";
            try
            {
                // Errors reported by the client are added under idErro, but whatever list it
                // returned is still passed on. A null result becomes an empty list, so callers can
                // iterate without checks.
                var pedidosAPagar = await waveApi.ListarAPagarAsync();
                if (waveApi.TemErros()) AdicionaErro(waveApi.ExibeErros(true), idErro);
                return pedidosAPagar ?? new List<WavePedido>();
            }
            catch (Exception ex) { AdicionaErro($"Erro ao consultar lista de pedidos a pagar na api {Canal.Nome}.{Environment.NewLine}{ex.Message}"); return new List<WavePedido>(); }
        }

        public async override Task<List<WavePedido>> ConsultaPagosApiAsync()
        {
            string idErro = "ConsultaPagosApiAsync";
            try
            {
                var pedidosAPagar = await waveApi.ListarPagosAsync();
                if (waveApi.TemErros()) AdicionaErro(waveApi.ExibeErros(true), idErro);

                return pedidosAPagar ?? new List<WavePedido>();
            }
            catch (Exception ex) { AdicionaErro($"Erro ao consultar lista de pedidos pagos na api {Canal.Nome}.{Environment.NewLine}{ex.Message}"); return new List<WavePedido>(); }
        }

        // ---------------------------------------
        // Converte Pedidos da Api em Pedido do MV
        // ---------------------------------------
        public override Pedido ConvertePedidoApiEmPedido(WavePedido pedidoApi)
        {
            return WavePedido.Converte(pedidoApi);
        }

        public override CliFor ConvertePedidoApiEmCliFor(WavePedido pedidoApi)
        {
            return WaveCliente.Converte(pedidoApi.Cliente);
        }

        // -------------------------------------------------
        // Converte informação contida no pedido para o MV
        // -------------------------------------------------
        public override bool RetornaPedidoApiPago(WavePedido pedidoApi)
        {
            // True only when StatusPed equals 2; every other status counts as not paid.
            return pedidoApi.StatusPed == 2;
        }

        public override string RetornaIdPedidoApi(WavePedido pedidoApi)
        {
            return pedidoApi.CdPedido.ToString();
        }

        public override string RetornaFormaPagamentoPedidoApi(WavePedido pedidoapi)
        {
            // Looks up the channel CPG whose IdCanal matches FormaPag as text. A missing match or
            // a blank CPGInterna yields "", which triggers the fallback below. If the channel's
            // CPG list is empty, indexing element 0 throws, and nothing here catches it.
            string condicaoPagamento = Canal.CPGs.FirstOrDefault(x => x.IdCanal == pedidoapi.FormaPag.ToString())?.CPGInterna ?? "";
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(condicaoPagamento))
            {
                condicaoPagamento = Canal.CPGs[0].CPGInterna;
                AdicionaInformacao($"Não foi possível ler a CPG a partido do codigo {pedidoapi.FormaPag.ToString()} vindo do canal. Utilizando a primeira da lista do canal.");
            }
            return condicaoPagamento;
        }

        public override string RetornaTransportadoraPedidoApi(WavePedido pedidoapi)
        {
            // Same mapping as the payment condition, keyed by Entrega.TipoEnvio against the
            // channel's carrier list. An empty carrier list makes the fallback index throw.
            string transpInterna = Canal.Transportadoras.FirstOrDefault(x => x.IdCanal == pedidoapi.Entrega.TipoEnvio)?.TransportadoraInterna ?? "";
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(transpInterna))
            {
                transpInterna = Canal.Transportadoras[0].TransportadoraInterna;
                AdicionaInformacao($"Não foi possível ler a transportadora a partido do codigo {pedidoapi.Entrega.TipoEnvio} vindo do canal. Utilizando a primeira da lista do canal.");
            }
            return transpInterna;
        }

        public override string RetornaCNPJCPFClientePedidoApi(WavePedido pedidoApi)
        {
            // Returns Cnpj and falls back to Cpf only when Cnpj is null, empty or blank, so a
            // client with both gets the Cnpj.
            return (Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoApi.Cliente.Cnpj)) ? pedidoApi.Cliente.Cpf : pedidoApi.Cliente.Cnpj;
        }
        public override string RetornaUFClientePedidoApi(WavePedido pedidoapi)
        {
            return pedidoapi.Cliente.Endereco.Uf;
        }
        public override string RetornaCidadeClientePedidoApi(WavePedido pedidoapi)
        {
            return pedidoapi.Cliente.Endereco.Cidade;
        }
        public override string RetornaBairroClientePedidoApi(WavePedido pedidoapi)
        {
            return pedidoapi.Cliente.Endereco.Bairro;
        }

    }
}
