/*
 * Builds the PDV view of an order. Converter fills only the header from a Pedido.
 * ConverterComItens fills the header and then appends one PedidoItemPdvAPI per order item. Both
 * start from a fresh instance whose constructor supplies empty defaults and an empty Items list,
 * so Items stays empty when only the header is converted. Header text fields go through
 * Util.Truncar with fixed lengths.
 */
using Modelo._Util;
using Modelo.Cadastro;
using System;
using System.Collections.Generic;

namespace Modelo.API.V1
{
    public class PedidoPdvAPI
    {
        public string Id { get; set; }

        public string CodCliente { get; set; }

        public string NomeCliente { get; set; }

        public string CpfCnpjCliente { get; set; }

        public DateTime Data { get; set; }

        public DateTime? DataAtendimento { get; set; }

        public string CodVendedor { get; set; }

        public string NomeVendedor { get; set; }

        public string Status { get; set; }

        public string Liberacao { get; set; }

        public decimal VrAcrescimo { get; set; }

        public decimal VrDesconto { get; set; }

        public decimal Valor { get; set; }

        public string Cpg { get; set; }

        public string Observacao { get; set; }

        /// <summary>
        /// The constructor creates this list empty, and ConverterItens only appends to it.
        /// </summary>
        public List<PedidoItemPdvAPI> Items { get; set; }

        /// <summary>
        /// Data is set to the current time; ConverterPedido sets it to the order's own date.
        /// </summary>
        public PedidoPdvAPI()
        {
            Id = "";
            CodCliente = "";
            NomeCliente = "";
            CpfCnpjCliente = "";
            Data = DateTime.Now;
            DataAtendimento = null;
            Status = "";
            Liberacao = "";
            CodVendedor = "";
            NomeVendedor = "";
            VrAcrescimo = 0;
            VrDesconto = 0;
            Valor = 0;
            Cpg = "";
            Observacao = "";
            Items = new List<PedidoItemPdvAPI>();
        }

        public static PedidoPdvAPI Converter(Pedido ped)
        {
            var pedidoPdvAPI = new PedidoPdvAPI();
            ConverterPedido(pedidoPdvAPI, ped);
            return pedidoPdvAPI;
        }
        public static PedidoPdvAPI ConverterComItens(Pedido ped)
        {
            var pedidoPdvAPI = new PedidoPdvAPI();
            ConverterPedido(pedidoPdvAPI, ped);
            ConverterItens(pedidoPdvAPI, ped);
            return pedidoPdvAPI;
        }

        /// <summary>
        /// Reads Agente, Vendedor and CPG without null checks, so an order missing any of them
        /// throws NullReferenceException. Util.Truncar lengths are: Id 12, client code 9, client
        /// name 60, CNPJ/CPF 14, status and release 1, seller code 9, seller name 30. Cpg and
        /// Observacao are copied whole.
        /// </summary>
        private static void ConverterPedido(PedidoPdvAPI pedidoPdvAPI, Pedido ped)
        {
            pedidoPdvAPI.Id = Util.Truncar(ped.Id.ToString(), 12);
            pedidoPdvAPI.CodCliente = Util.Truncar(ped.Agente.Codigo, 9);
            pedidoPdvAPI.NomeCliente = Util.Truncar(ped.Agente.Nome, 60);
            pedidoPdvAPI.CpfCnpjCliente = Util.Truncar(ped.Agente.CNPJ, 14);
            pedidoPdvAPI.Data = ped.DataPedido;
            // DataAtendimento is null after every conversion.
            pedidoPdvAPI.DataAtendimento = null;
            pedidoPdvAPI.Status = Util.Truncar(ped.Status, 1);
            pedidoPdvAPI.Liberacao = Util.Truncar(ped.Liberacao, 1);
            pedidoPdvAPI.CodVendedor = Util.Truncar(ped.Vendedor.Codigo, 9);
            pedidoPdvAPI.NomeVendedor = Util.Truncar(ped.Vendedor.Nome, 30);
            // The order's VrDespesaDentro is exposed as the surcharge VrAcrescimo.
            pedidoPdvAPI.VrAcrescimo = ped.VrDespesaDentro;
            pedidoPdvAPI.VrDesconto = ped.Desconto;
            pedidoPdvAPI.Valor = ped.Valor;
            pedidoPdvAPI.Cpg = ped.CPG.Codigo;
            pedidoPdvAPI.Observacao = ped.Observacao;
        }
        /// <summary>
        /// Appends items in the order of ped.Itens. It uses CodAlternativo as the product code
        /// without truncation and reads v.Produto.GTIN, so a null Produto throws.
        /// </summary>
        private static void ConverterItens(PedidoPdvAPI pedidoPdvAPI, Pedido ped)
        {
            foreach (PedidoItem v in ped.Itens)
            {
                // Quantity is what is still outstanding: 10 ordered, 2 cancelled and 3 shipped
                // gives 5. PrecoTotal is copied from v.Valor as it is.
                var pedidoItemPdv = new PedidoItemPdvAPI
                {
                    CodProduto = v.CodAlternativo,
                    CodVendedor = v.CodVendedor,
                    NomeProduto = v.Nome,
                    VrAcrescimo = 0,
                    VrDesconto = v.Desconto,
                    Status = v.Status,
                    Item = v.Item,
                    Gtin = v.Produto.GTIN,
                    PrecoUnitario = v.VrUnit,
                    Quantidade = v.QPedida - v.QCancelada - v.QExpedida,
                    Unidade = v.Unidade,
                    PrecoTotal = v.Valor
                };

                pedidoPdvAPI.Items.Add(pedidoItemPdv);
            }
        }
    }
}
