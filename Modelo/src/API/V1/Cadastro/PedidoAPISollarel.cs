/*
 * Receives an order and its lines in the flat shape used by the Sollarel integration and maps them
 * onto the PedidoAPI and PedidoItemAPI models. PedidoAPISollarel.Converte copies header fields,
 * sets several fields to constants or null, stamps today's date and folds item serial numbers into
 * the order notes. It then calls PedidoItemAPISollarel.Converte for each line. Lookup objects such
 * as Emissor, Destinatario, Vendedor and CentroCusto are left null, so only their codes travel in
 * the result.
 */
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Modelo.API.V1.Cadastro
{
    /// <summary>
    /// Carrier data made of code, name, CNPJ and vehicle plate, all defaulting to empty strings.
    /// </summary>
    public class TransportadorSollarel
    {
        public string Codigo
        { get; set; } = string.Empty;
        public string Nome
        { get; set; } = string.Empty;
        public string TransportadoraCNPJ
        { get; set; } = string.Empty;
        public string Placa
        { get; set; } = string.Empty;
    }

    /// <summary>
    /// Order header in the Sollarel shape; decimal totals start at zero, strings start empty and
    /// Itens starts as an empty list.
    /// </summary>
    public class PedidoAPISollarel
    {
        public int Id
        { get; set; } = 0;
        public string NumeroInterno
        { get; set; } = string.Empty;
        public string Origem
        { get; set; } = string.Empty;
        public string Responsavel
        { get; set; } = string.Empty;
        public string CentroCustoCodigo
        { get; set; } = string.Empty;
        public string EmissorCNPJCPF
        { get; set; } = string.Empty;
        public string DestinatarioCNPJCPF
        { get; set; } = string.Empty;
        public string VendedorCodigo
        { get; set; } = string.Empty;
        public string Observacoes
        { get; set; } = string.Empty;
        public string TransportadorCodigo
        { get; set; } = string.Empty;
        /// <summary>
        /// Typed as TransportadorAPI; in Converte only whether it is null matters.
        /// </summary>
        public TransportadorAPI Transportador
        { get; set; } = null;
        public string CIFFOBCodigo
        { get; set; } = string.Empty;
        public decimal PesoLiquido
        { get => pesoLiquido; set => pesoLiquido = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pesoLiquido = decimal.Zero;
        public decimal PesoBruto
        { get => pesoBruto; set => pesoBruto = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pesoBruto = decimal.Zero;
        public decimal Volumes
        { get => volumes; set => volumes = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal volumes = decimal.Zero;
        public decimal ValorFrete
        { get => valorFrete; set => valorFrete = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorFrete = decimal.Zero;
        public decimal ValorDescontos
        { get => valorDescontos; set => valorDescontos = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorDescontos = decimal.Zero;
        public decimal ValorTotal
        { get => valorTotal; set => valorTotal = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTotal = decimal.Zero;
        /// <summary>
        /// Defaults to the moment the object is built, time included, unless it is set.
        /// </summary>
        public DateTime DataPrevEntrega
        { get; set; } = DateTime.Now;
        public string EntregaObservacoes
        { get; set; } = string.Empty;
        public List<PedidoItemAPISollarel> Itens
        { get; set; } = new List<PedidoItemAPISollarel>();

        /// <summary>
        /// Returns null for a null input. Itens must not be null, because both the series note and
        /// the item mapping enumerate it.
        /// </summary>
        public static PedidoAPI Converte(PedidoAPISollarel pedidoSollarel)
        {
            if (pedidoSollarel == null)
                return null;

            PedidoAPI pedido = new PedidoAPI();
            pedido.Id = pedidoSollarel.Id;
            pedido.NumeroInterno = pedidoSollarel.NumeroInterno;
            pedido.IndicadorPresencial = "1";
            pedido.EmissorCNPJCPF = pedidoSollarel.EmissorCNPJCPF;
            pedido.Emissor = null;
            pedido.CentroCustoCodigo = pedidoSollarel.CentroCustoCodigo;
            pedido.CentroCusto = null;
            pedido.DestinatarioCNPJCPF = pedidoSollarel.DestinatarioCNPJCPF;
            pedido.Destinatario = null;
            pedido.VendedorCodigo = pedidoSollarel.VendedorCodigo;
            pedido.Vendedor = null;
            // The incoming type carries no status or presence indicator, so both are set to fixed
            // values here.
            pedido.StatusCodigo = "A";
            pedido.Status = null;
            pedido.PagamentoCodigo = null;
            pedido.Pagamento = null;
            pedido.TransportadoraCodigo = pedidoSollarel.TransportadorCodigo;
            // When a Transportador object is present, the model is built with TransportadorCodigo
            // passed as all three arguments and the object's own fields are not read; otherwise
            // Transportadora is null.
            pedido.Transportadora = pedidoSollarel.Transportador == null 
                                    ? null 
                                    : new CodigoNomeDescricaoModelo(pedidoSollarel.TransportadorCodigo, pedidoSollarel.TransportadorCodigo, pedidoSollarel.TransportadorCodigo);
            pedido.CIFFOBCodigo = pedidoSollarel.CIFFOBCodigo;
            pedido.CIFFOB = null;
            pedido.RetiradaNoLocal = false;
            pedido.EnderecoEntrega = null;
            pedido.EnderecoEntregaCodigo = null;
            pedido.ValorFrete = pedidoSollarel.ValorFrete;
            pedido.PesoLiquido = pedidoSollarel.PesoLiquido;
            pedido.PesoBruto = pedidoSollarel.PesoBruto;
            pedido.Volume = pedidoSollarel.Volumes;
            pedido.Origem= pedidoSollarel.Origem;
            // Order date and release date are today's date at conversion time with no time part,
            // not values from the payload.
            pedido.Data = DateTime.Now.Date;
            pedido.DataLiberacao = DateTime.Now.Date;            
            pedido.DataPrevEntrega = pedidoSollarel.DataPrevEntrega;
            pedido.HorarioEntrega = string.Empty;
            // The whole total counts as merchandise value, and service value is zero.
            pedido.Valor = pedidoSollarel.ValorTotal;
            pedido.ValorMercadoria = pedidoSollarel.ValorTotal;
            pedido.ValorServico = decimal.Zero;
            pedido.DescontosProdutos = decimal.Zero;
            pedido.DescontoGeralPerc = decimal.Zero;
            // The order-level discount is carried only as an absolute amount, with the percentage
            // left at zero.
            pedido.DescontoGeralValor = pedidoSollarel.ValorDescontos;
            {
                // Builds one entry per item that has series. For example, item A with S1 and S2
                // and item C with S3 give "[A]: S1, S2" and "[C]: S3", which are joined as "[A]:
                // S1, S2 - [C]: S3".
                List<string> listaTmp = pedidoSollarel.Itens.Where(x => x.ListaSeries != null && x.ListaSeries.Count > 0)
                                                           .Select(x => $"[{x.Codigo}]: {string.Join(", ", x.ListaSeries)}")
                                                           .ToList();

                string observacoes = string.Join(" - ", listaTmp);

                // When series are present, the notes become "SÉRIES -> " plus that text, a line
                // break and the original Observacoes; when none are present, Observacoes passes
                // through unchanged.
                pedido.PedidoObservacoes = !Modelo._Util.Util.StringVaziaNulaEmBranco(observacoes)
                                         ? $"SÉRIES -> {observacoes}{Environment.NewLine}{pedidoSollarel.Observacoes}"
                                         : pedidoSollarel.Observacoes;
            }
            pedido.EntregaObservacoes = pedidoSollarel.EntregaObservacoes;            
            // DadosAdicionais gets the plain Observacoes without the series prefix.
            pedido.DadosAdicionais = pedidoSollarel.Observacoes; //Pode enviar como dados adicionais do pedido para ir pra DANFE
            // Item order is kept, and a null item maps to a null entry.
            pedido.Itens = pedidoSollarel.Itens.Select(item => PedidoItemAPISollarel.Converte(item)).ToList();
            // Apontamentos starts as an empty list rather than null.
            pedido.Apontamentos = new List<PedidoApontamentoAPI>();

            return pedido;
        }

    }

    /// <summary>
    /// One order line in the Sollarel shape; ListaSeries starts as an empty list and the numeric
    /// fields start at zero.
    /// </summary>
    public class PedidoItemAPISollarel
    {
        public int Id
        { get; set; } = 0;
        public int Ordem
        { get; set; } = 0;
        public string Codigo
        { get; set; } = string.Empty;
        public string Nome
        { get; set; } = string.Empty;
        public decimal Quantidade
        { get => quantidade; set => quantidade = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal quantidade = decimal.Zero;        
        public decimal ValorUnitario
        { get => valorUnitario; set => valorUnitario = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorUnitario = decimal.Zero;
        public decimal ValorDescontoTotal
        { get => valorDescontoTotal; set => valorDescontoTotal = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorDescontoTotal = decimal.Zero;
        public decimal ValorTotal
        { get => valorTotal; set => valorTotal = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTotal = decimal.Zero;
        public decimal PesoBrutoTotal
        { get => pesoBrutoTotal; set => pesoBrutoTotal = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pesoBrutoTotal = decimal.Zero;
        public decimal PesoLiquidoTotal
        { get => pesoLiquidoTotal; set => pesoLiquidoTotal = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pesoLiquidoTotal = decimal.Zero;
        public decimal Volumes
        { get => volumes; set => volumes = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal volumes = decimal.Zero;

        public List<string> ListaSeries
        { get; set; } = new List<string>();
        public string DadosAdicionais
        { get; set; } = string.Empty;

        /// <summary>
        /// Maps one line to PedidoItemAPI and returns null for a null input. Only the ordered
        /// quantity is taken over; QExpedida, QFaturada, QCancelada and QDisponivel start at zero.
        /// </summary>
        public static PedidoItemAPI Converte(PedidoItemAPISollarel itemSollarel)
        {
            if (itemSollarel == null)
                return null;

            PedidoItemAPI item = new PedidoItemAPI();

            item.Id = itemSollarel.Id;                  
            item.Ordem = itemSollarel.Ordem;            
            item.Codigo = itemSollarel.Codigo;          
            // Nome fills both Nome and NomeExtra, with null turned into an empty string.
            item.Nome = itemSollarel.Nome ?? "";                
            item.NomeExtra = itemSollarel.Nome ?? "";           
            item.Categoria = null;    
            item.Unidade = null;   
            item.QPedida = itemSollarel.Quantidade;
            item.QExpedida = decimal.Zero;
            item.QFaturada = decimal.Zero;
            item.QCancelada = decimal.Zero;
            item.QDisponivel = decimal.Zero;
            item.VrUnit = itemSollarel.ValorUnitario;
            // The table price equals the unit price. DescontoPerc stays zero while the discount
            // value comes from ValorDescontoTotal.
            item.VrUnitTabela = itemSollarel.ValorUnitario;
            item.DescontoPerc = decimal.Zero;
            item.Valor = itemSollarel.ValorTotal;
            item.Desconto = itemSollarel.ValorDescontoTotal;
            item.PesoBrutoTotal = itemSollarel.PesoBrutoTotal;
            item.PesoLiquidoTotal = itemSollarel.PesoLiquidoTotal;
            item.Volumes = itemSollarel.Volumes;
            item.Volumes = itemSollarel.Volumes;
            // A null series list is replaced by an empty one, so the result never carries null
            // here.
            item.ListaSeries = itemSollarel.ListaSeries ?? new List<string>();                 
            item.DadosAdicionais = itemSollarel.DadosAdicionais;                      

            return item;
        }
    }    
}
