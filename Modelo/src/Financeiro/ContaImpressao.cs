/*
 * Holds one account row for listings and print models as plain settable properties: every string
 * starts as "", every number at zero and every date at the value Util.PadraoDataEmBrancoInf()
 * returns, so a row never filled from a column still has no null text. FilialCodigo is the only
 * derived member; it reads EmissorCodigo and has no storage of its own.
 */
using System;
using Modelo._Util;

namespace Modelo.Financeiro
{
    /// <summary>
    /// One receivable or payable as the listing and the print models show it: the codes and
    /// names of its carteira, espécie, natureza, centro de custo, emissor and sacado flattened
    /// into plain fields, as ContaDAL.ContaListagem reads them.
    /// </summary>
    public class ContaImpressao
    {
        public int Numero { get; set; }
        public string Essencia { get; set; } = "";
        public string CarteiraCodigo { get; set; } = "";
        public string CarteiraNome { get; set; } = "";
        public string EspecieCodigo { get; set; } = "";
        public string EspecieNome { get; set; } = "";
        public string NaturezaCodigo { get; set; } = "";
        public string NaturezaNome { get; set; } = "";
        public string Parcela { get; set; } = "";
        public int MVSeq { get; set; }
        public decimal MVNumero { get; set; }
        public string MVSerie { get; set; } = "";
        /// <summary>
        /// Situacao, Motivo, Posicao, Liberacao and FormaReajuste each hold a code whose label sits
        /// in the matching ...Nome property; nothing here keeps a code and its label in step, so a
        /// row filled by hand needs both set.
        /// </summary>
        public string Situacao { get; set; } = "";
        public string SituacaoNome { get; set; } = "";
        public string Motivo { get; set; } = "";
        public string MotivoNome { get; set; } = "";
        public string Posicao { get; set; } = "";
        public string PosicaoNome { get; set; } = "";
        /// <summary>
        /// Each date starts at the value Util.PadraoDataEmBrancoInf returns rather than
        /// default(DateTime), so code that needs to tell an unread date must compare against that
        /// value.
        /// </summary>
        public DateTime DataEmissao { get; set; } = Util.PadraoDataEmBrancoInf();
        public DateTime DataVencOriginal { get; set; } = Util.PadraoDataEmBrancoInf();
        public DateTime DataVencimento { get; set; } = Util.PadraoDataEmBrancoInf();
        public int Prazo { get; set; }
        public DateTime DataPagamento { get; set; } = Util.PadraoDataEmBrancoInf();
        public decimal ValorOriginal { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorCancelado { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorAcrescimo { get; set; }
        public decimal ValorVariacao { get; set; }
        public decimal Comissao { get; set; }
        public string NumeroExterno { get; set; } = "";
        public string NumeroInterno { get; set; } = "";
        public string Documento { get; set; } = "";
        public decimal DescontoIncondicional { get; set; }
        public decimal TaxaPermanencia { get; set; }
        public decimal DiasPermanencia { get; set; }
        public decimal TaxaAdminist { get; set; }
        public string Tic { get; set; } = "";
        public string Bordero { get; set; } = "";
        public string Texto { get; set; } = "";
        public string Liberacao { get; set; } = "";
        public string LiberacaoNome { get; set; } = "";
        public string LiberacaoOperador { get; set; } = "";
        public DateTime DataEmissaoBoleto { get; set; } = Util.PadraoDataEmBrancoInf();
        public string FormaReajuste { get; set; } = "";
        public string FormaReajusteNome { get; set; } = "";
        public decimal ValorIndexado { get; set; }
        public decimal ValorDespesas { get; set; }
        public string CentroCustoCodigo { get; set; } = "";
        public string CentroCustoNome { get; set; } = "";
        public decimal PercentualMulta { get; set; }
        public string CodigoBarra { get; set; } = "";
        public string FlagEmitido { get; set; } = "";
        /// <summary>
        /// FilialCodigo returns this value, so whatever is stored here is also the row's branch
        /// code.
        /// </summary>
        public string EmissorCodigo { get; set; } = "";
        /// <summary>
        /// The issuing branch: the same code as EmissorCodigo.
        /// </summary>
        public string FilialCodigo => EmissorCodigo;
        public string SacadoCodigo { get; set; } = "";
        public string SacadoNome { get; set; } = "";
        public string SacadoNomeReduzido { get; set; } = "";
        public string SacadoCNPJ { get; set; } = "";
        public string SacadoContato { get; set; } = "";
        public string SacadoContatoEmail { get; set; } = "";
        public string VendedorCodigo { get; set; } = "";
        public string VendedorNome { get; set; } = "";
        public int Atraso { get; set; }
    }
}
