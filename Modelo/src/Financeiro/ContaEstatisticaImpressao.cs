/*
 * Flat row of a printed account statistics report. It copies one account's codes, names, dates,
 * amounts and invoice data into plain properties, together with the grouping header and value the
 * row belongs to. No initializers or constructor are declared, so strings start as null, numbers
 * as zero and dates as DateTime.MinValue until the caller fills them.
 */
using System;

namespace Modelo.Financeiro
{
    public class ContaEstatisticaImpressao
    {
        /// <summary>
        /// The three Agrupamento fields describe the group this row falls under. They are stored on
        /// every row rather than in a separate group object.
        /// </summary>
        public string Agrupamento { get; set; }
        public string AgrupamentoCabecalho { get; set; }
        public string AgrupamentoValor { get; set; }
        public string Essencia { get; set; }
        /// <summary>
        /// Numero and NotaNumero are long, which is wider than the int used for Conta.Numero.
        /// </summary>
        public long Numero { get; set; }
        public string NumeroExterno { get; set; }
        public int Parcela { get; set; }
        public string PosicaoCodigo { get; set; }
        public string PosicaoNome { get; set; }
        public string SituacaoCodigo { get; set; }
        public string SituacaoNome { get; set; }
        public string MotivoCodigo { get; set; }
        public string MotivoNome { get; set; }
        /// <summary>
        /// SituacaoMotivo is a separate string from SituacaoCodigo and MotivoCodigo, and nothing
        /// here builds it from them.
        /// </summary>
        public string SituacaoMotivo { get; set; }
        public int DiasAtraso { get; set; }
        public decimal PercentualMulta { get; set; }
        public string EspecieCodigo { get; set; }
        public string EspecieNome { get; set; }
        public string NaturezaCodigo { get; set; }
        public string NaturezaNome { get; set; }
        public string CarteiraCodigo { get; set; }
        public string CarteiraNome { get; set; }
        public string ClienteCodigo { get; set; }
        public string ClienteNome { get; set; }
        public string ClienteNomeReduzido { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataVencimentoOriginal { get; set; }
        /// <summary>
        /// DataPagamento is not nullable, so a row without a payment still holds a date, by default
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataPagamento { get; set; }
        public decimal ValorOriginal { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorNota { get; set; }
        public string NotaSerie { get; set; }
        public long NotaNumero { get; set; }
        public DateTime NotaEntrada { get; set; }
        public string VendedorCodigo { get; set; }
        public string VendedorNome { get; set; }
        public string EquipeCodigo { get; set; }
        public string EquipeNome { get; set; }
        public string CentroCustoCodigo { get; set; }
        public string CentroCustoNome { get; set; }
        public string Bordero { get; set; }
        public string Centralizadora { get; set; }
        public string Observacao { get; set; }
        public string FilialCodigo { get; set; }
        public string FilialNome { get; set; }
    }
}
