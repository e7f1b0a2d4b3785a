/*
 * Turns orders read from the Wave channel into grid rows, with one row for each product line. Each
 * row repeats the order's client, payment, freight and delivery data. The list overload skips null
 * orders and joins the rows that the single-order overload returns. Each row's IdSistema comes
 * from the saved CanalPedido records, and the Importado, PedidoPago and PedidoCabecalho properties
 * are computed from the row's own fields.
 */
using Modelo.Canais.Wave.Pedido;
using Modelo.Comercial;
using System.Collections.Generic;
using System;
using System.Linq;
using Modelo._Util;

namespace Modelo.Canais
{
    public class CanalPedidoGrid
    {
        // ************************************************************************************************
        public int Id { get; set; } = 0;
        public int IdSistema { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now;
        public string ClienteNome { get; set; } = string.Empty;
        public string ClienteEmail { get; set; } = string.Empty;
        public string ClienteTelefone { get; set; } = string.Empty;
        public string PagamentoForma { get; set; } = string.Empty;
        public DateTime? PagamentoData { get; set; } = null;
        public int PagamentoParcelasQuantidade { get; set; } = 0;
        public decimal PagamentoParcelasValor { get; set; } = 0;
        public string FreteForma { get; set; } = string.Empty;
        public decimal FreteValor { get; set; } = 0;
        public DateTime? EntregaPrevisaoData { get; set; } = null;
        public int? EntregaDias { get; set; } = null;
        public string EntregaUF { get; set; } = string.Empty;
        public string EntregaCidade { get; set; } = string.Empty;
        public string EntregaBairro { get; set; } = string.Empty;
        public string EntregaObs { get; set; } = string.Empty;
        public decimal ValorTotal { get; set; } = 0;
        public decimal DescontoTotal { get; set; } = 0;
        public decimal PesoBruto { get; set; } = 0;
        public string ObsCliente { get; set; } = string.Empty;
        public string ProdutoCodigo { get; set; } = string.Empty;
        public string ProdutoNome { get; set; } = string.Empty;
        public decimal ProdutoQuantidade { get; set; } = 0;
        public decimal ProdutoValorUnitario { get; set; } = 0;
        public decimal ProdutoValorTotal { get; set; } = 0;

        // ************************************************************************************************

        public bool Importado => IdSistema != 0;

        /// <summary>
        /// True only when PagamentoData has a value that is neither DateTime.MinValue nor the value
        /// returned by Util.PadraoDataEmBrancoInf(), so any of those three leaves the order as
        /// unpaid.
        /// </summary>
        public bool PedidoPago => PagamentoData != null && PagamentoData != DateTime.MinValue && PagamentoData!=Util.PadraoDataEmBrancoInf();

        /// <summary>
        /// For example, Id 15, a paid order, "sedex", 5 days, SP, Campinas, Centro and 120.5 give
        /// "Id: 15 - PAGO - SEDEX (5 DIAS) - SP - Campinas - Centro - R$ 120,50" in a pt-BR
        /// culture, because N2 follows the current culture. A null EntregaDias prints as "( DIAS)".
        /// </summary>
        public string PedidoCabecalho => $"Id: {Id} - {(PedidoPago ? "PAGO" : "AGUARDANDO PAG.")} - {FreteForma.ToUpper()} ({EntregaDias} DIAS) - {EntregaUF} - {EntregaCidade} - {EntregaBairro} - R$ {ValorTotal.ToString("N2")}";


        // ************************************************************************************************

        public static List<CanalPedidoGrid> Converte(
            List<WavePedido> listaWavePedido, 
            List<CanalPedido> listaPedidosGravados
        ){

            // A null input list gives null, not an empty list, so callers must check for both.
            if (listaWavePedido is null)
            {
                return null;
            }

            List<CanalPedidoGrid> lista = new List<CanalPedidoGrid>();

            foreach (var item in listaWavePedido)
            {
                // Null orders are dropped, so every call below gets a non-null order and never
                // returns null to AddRange.
                if (item == null) continue;
                lista.AddRange(Converte(item, listaPedidosGravados));
            }

            return lista;
        }

        /// <summary>
        /// Gives one row per non-null product, and an order with no products gives an empty list.
        /// listaPedidosGravados must not be null, because FirstOrDefault runs on it for every
        /// product. Cliente and Entrega are read without null checks.
        /// </summary>
        public static List<CanalPedidoGrid> Converte(
            WavePedido wavePedido, 
            List<CanalPedido> listaPedidosGravados
        ){

            if (wavePedido is null)
            {
                return null;
            }

            List<CanalPedidoGrid> canalPedidoGrids = new List<CanalPedidoGrid>();

            foreach (var item in wavePedido.Produtos) // Produtos do pedido do Wave
            {
                if (item == null) continue;

                CanalPedidoGrid canalPedido = new CanalPedidoGrid();

                #region Pedido

                // Every row of the same order gets the same Id. The lookup below compares each
                // saved IdPedidoCanal string with CdPedido.ToString() and keeps the first match.
                // With no match it uses 0, which makes Importado false.
                canalPedido.Id = wavePedido.CdPedido;

                // Verifica na lista de pedidos importados o IdSistema k está sendo utilizado aquele Pedido
                canalPedido.IdSistema = listaPedidosGravados.FirstOrDefault(x=>x.IdPedidoCanal == wavePedido.CdPedido.ToString()
                )?.IdPedido ?? 0;

                // Data is set first because EntregaPrevisaoData is computed from it further down.
                canalPedido.Data = Util.ConverteParaData(wavePedido.DtPedido);
                canalPedido.ClienteNome = wavePedido.Cliente.RazaoSocial + " - " + wavePedido.Cliente.NomeFantasia;
                canalPedido.ClienteEmail = wavePedido.Cliente.Email;
                canalPedido.ClienteTelefone = wavePedido.Cliente.Telefone;

                canalPedido.PagamentoForma = wavePedido.FormaPag.ToString();
                canalPedido.PagamentoData = wavePedido.DtPagInformado;
                canalPedido.PagamentoParcelasQuantidade = wavePedido.NumParcelas;
                canalPedido.PagamentoParcelasValor = wavePedido.ValorParcelas;

                canalPedido.FreteForma = wavePedido.Entrega.TipoEnvio;
                canalPedido.FreteValor = wavePedido.Entrega.ValorFrete;
                // The forecast adds DiasEntrega to the order date, so an order on day 10 with 5
                // days gives day 15.
                canalPedido.EntregaPrevisaoData = canalPedido.Data.AddDays(wavePedido.Entrega.DiasEntrega);
                canalPedido.EntregaDias = wavePedido.Entrega.DiasEntrega;
                // Only Endereco is guarded here: a missing address gives empty UF, city and
                // district instead of null.
                canalPedido.EntregaUF =  wavePedido.Entrega?.Endereco?.Uf ?? "";
                canalPedido.EntregaCidade = wavePedido.Entrega?.Endereco?.Cidade ?? "";
                canalPedido.EntregaBairro = wavePedido.Entrega?.Endereco?.Bairro ?? "";
                canalPedido.EntregaObs = string.Empty;

                canalPedido.ValorTotal = wavePedido.TotalPedido;
                canalPedido.DescontoTotal = wavePedido.TotalDescontos;
                canalPedido.PesoBruto = wavePedido.TotalPeso;
                canalPedido.ObsCliente = wavePedido.ObsCliente;

                #endregion // Pedido

                #region Produtos do Pedido

                // CdProdutoCustom is the same code that WaveProduto.Converte fills from
                // CanalProduto.IdProduto.
                canalPedido.ProdutoCodigo = item.CdProdutoCustom;
                canalPedido.ProdutoNome = item.NomeCompleto;
                canalPedido.ProdutoQuantidade = item.Qtd;
                // The unit value is the line total divided by the quantity: Valor 30 and Qtd 3
                // give 10. A Qtd of zero throws DivideByZeroException.
                canalPedido.ProdutoValorUnitario = item.Valor / item.Qtd;
                canalPedido.ProdutoValorTotal = item.Valor;

                #endregion // Produtos do Pedido

                canalPedidoGrids.Add(canalPedido);
            }

            return canalPedidoGrids;
        }
    }
}
