/*
 * Converts a Wave order, with its customer, delivery and product lines, into the system's Pedido.
 * Converte maps the customer through WaveCliente.ConverteParaAgente, the delivery address through
 * WaveEndereco.Converte and each line through WavePedidoItem.Converte. It copies totals and
 * weights straight across. The notes are built from the customer's remark followed by the delivery
 * summary. WavePedidoDinamica carries an order number and status as strings.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Canais.Wave.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Canais.Wave.Pedido
{
    public class WavePedido
    {
        public int CdPedido { get; set; } = 0;

        /// <summary>
        /// Defaults to today's date as a short date string in the current culture, which Converte
        /// parses back with Util.ConverteParaData.
        /// </summary>
        public string DtPedido { get; set; } = DateTime.Now.ToShortDateString();

        public int StatusPed { get; set; } = -1;

        public int FormaPag { get; set; } = 0;

        public DateTime? DtPagInformado { get; set; } = DateTime.Now;

        public int NumParcelas { get; set; } = 0;

        public decimal ValorParcelas { get; set; } = 0;

        public DateTime? DtPrimeiraParcela { get; set; } = null;

        public string ObsCliente { get; set; } = string.Empty;

        public decimal TotalPedido { get; set; } = 0;

        public decimal TotalPeso { get; set; } = 0;

        public decimal TotalDescontos { get; set; } = 0;

        public decimal TotalProdutos { get; set; } = 0;

        public string Cupom { get; set; } = string.Empty;

        public WavePedidoEntrega Entrega { get; set; } = new WavePedidoEntrega();

        public WaveCliente Cliente { get; set; } = new WaveCliente();

        public List<WavePedidoItem> Produtos { get; set; } = new List<WavePedidoItem>();

        public WavePedido() { }

        public static Modelo.Cadastro.Pedido Converte(WavePedido wavePedido)
        {
            // A null order gives a null Pedido.
            if (wavePedido == null)
                return null;

            Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido();
            pedido.Id = 0;
            pedido.NumeroInterno = wavePedido.CdPedido.ToString()?.Trim() ?? "";
            pedido.NumeroExterno = "";
            pedido.Presencial = "2";
            pedido.Origem = "WAVE";
            pedido.DataPedido = Util.ConverteParaData(wavePedido.DtPedido);
            pedido.DataDigitacao = DateTime.Now;
            pedido.DataBase = pedido.DataPedido;
            pedido.Agente = WaveCliente.ConverteParaAgente(wavePedido.Cliente);
            pedido.Filial = null;
            pedido.CPG = null;
            pedido.Vendedor = null;
            pedido.Status = "A";
            pedido.StatusNome = "A";

            // Delivery is optional: without an Entrega, no freight expense, carrier code, forecast
            // date or delivery address is set here.
            if (wavePedido.Entrega != null)
            {
                pedido.Observacao += wavePedido.Entrega.ToString();
                pedido.Transportadora.Codigo = wavePedido.Entrega.TipoEnvio;
                pedido.Transportadora.Nome = string.Empty;
                pedido.VrDespesaDentro = wavePedido.Entrega.ValorFrete;
                // Freight goes into VrDespesaDentro and also into a single "FRETE" expense flagged
                // "D".
                pedido.Despesas = new List<MVDespesa> { new MVDespesa() { Valor = wavePedido.Entrega.ValorFrete, FlagDentroFora = "D", Codigo = "FRETE" } };
                // The forecast is the order date plus DiasEntrega, e.g. five days after DataPedido
                // when DiasEntrega is 5. With the default of 0 it equals the order date.
                pedido.DataPrevEntrega = pedido.DataPedido.AddDays(wavePedido.Entrega.DiasEntrega);
                pedido.HorarioEntrega = "";
                pedido.EnderecoEntrega = WaveEndereco.Converte(wavePedido.Entrega.Endereco);
                pedido.Variante = string.Empty;
            }

            pedido.CifFob = "1";
            pedido.Liberacao = "S";
            pedido.Valor = wavePedido.TotalPedido;
            pedido.VrMercadoria = wavePedido.TotalProdutos;
            pedido.VrServico = 0;
            pedido.Desconto = wavePedido.TotalDescontos;
            pedido.DescontoGeralPerc = 0;
            pedido.DescontoGeralValor = wavePedido.TotalDescontos;
            pedido.PesoLiquido = wavePedido.TotalPeso;
            // Only one weight is available, so net and gross weight both take TotalPeso.
            pedido.PesoBruto = wavePedido.TotalPeso;
            // A null entry in Produtos becomes a null item, since WavePedidoItem.Converte returns
            // null for it.
            pedido.Itens = wavePedido.Produtos.Select(x => WavePedidoItem.Converte(x)).ToList();
            // This runs after the Entrega block, so the customer's remark comes first, then a
            // newline, then the delivery summary appended earlier.
            pedido.Observacao = wavePedido.ObsCliente + Environment.NewLine + pedido.Observacao;


            return pedido;
        }
    }

    /// <summary>
    /// Holds the order number and status as strings, unlike the int fields of WavePedidoStatus.
    /// </summary>
    public class WavePedidoDinamica
    {
        public string CdPedido { get; set; }
        public string StatusPed { get; set; }
    }
}
