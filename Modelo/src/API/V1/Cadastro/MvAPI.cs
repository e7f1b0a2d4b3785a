/*
 * Flat data shape for an order or movement document: header data, parties, freight, dates, totals
 * and discounts, plus its item and note lists. Several references appear twice, once as an
 * identifying string and once as a richer object: Emissor, Destinatario, Vendedor, Status,
 * Pagamento, Transportadora, CIFFOB and EnderecoEntrega. Nothing here keeps each pair in step. The
 * parameterless constructor sets nothing, so strings, objects and both lists start null, decimals
 * start at zero and dates start at DateTime.MinValue.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;

namespace Modelo.API.V1.Cadastro
{
    public class MvAPI
    {
        public int Id { get; set; }

        public string NumeroInterno { get; set; }

        public string IndicadorPresencial { get; set; }

        public string Responsavel { get; set; }

        public string CodigoCentroCusto { get; set; }

        public string CodigoOperacao { get; set; }

        public string EmissorCNPJCPF { get; set; }

        public PessoaAPI Emissor { get; set; }

        public string DestinatarioCNPJCPF { get; set; }

        public PessoaAPI Destinatario { get; set; }

        public string VendedorCodigo { get; set; }

        public CodigoNomeDescricaoModelo Vendedor { get; set; }

        public string StatusCodigo { get; set; }

        public CodigoNomeDescricaoModelo Status { get; set; }

        public string PagamentoCodigo { get; set; }

        public CodigoNomeDescricaoModelo Pagamento { get; set; }

        public string TransportadoraCodigo { get; set; }

        public CodigoNomeDescricaoModelo Transportadora { get; set; }

        public string CIFFOBCodigo { get; set; }

        public CodigoNomeDescricaoModelo CIFFOB { get; set; }

        public bool RetiradaNoLocal { get; set; }

        public string EnderecoEntregaCodigo { get; set; }

        public EnderecoAPI EnderecoEntrega { get; set; }

        public decimal ValorFrete { get; set; }

        public decimal PesoLiquido { get; set; }

        public decimal PesoBruto { get; set; }

        public decimal Volume { get; set; }

        public string Origem { get; set; }

        public DateTime Data { get; set; }

        public DateTime DataLiberacao { get; set; }

        public DateTime DataPrevEntrega { get; set; }

        public string HorarioEntrega { get; set; }

        public decimal Valor { get; set; }

        public decimal ValorMercadoria { get; set; }

        public decimal ValorServico { get; set; }

        public decimal DescontosProdutos { get; set; }

        public decimal DescontoValorTotal { get; set; }

        public decimal PorcentagemDescontoValorTotal { get; set; }

        public decimal DescontoGeralPerc { get; set; }

        public decimal DescontoGeralValor { get; set; }

        public string DadosAdicionais { get; set; }

        public string PedidoObservacoes { get; set; }

        public string EntregaObservacoes { get; set; }

        /// <summary>
        /// Null until assigned, so callers must create the list before adding items; the same holds
        /// for Apontamentos.
        /// </summary>
        public List<MvItemAPI> Itens { get; set; }

        public List<PedidoApontamentoAPI> Apontamentos { get; set; }

        public MvAPI() { }
    }
}
