/*
 * Describes a single boleto title: document and bank numbers, issue, due and event dates, amounts
 * and fees, payer (sacado) identity and address, printed messages and instructions, protest and
 * negativation settings, Pix QR code fields and a linked NFe. Unlike BoletoCedente, most string
 * properties start as null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Modelo._Util;

namespace DfeClient.BoletoClient.Modelos
{
    public class BoletoTitulo
    {
        public string NumeroDocumento { get; set; }
        public string NossoNumero { get; set; }
        public string SeuNumero { get; set; }
        public string Carteira { get; set; }
        /// <summary>
        /// Non-nullable dates hold DateTime.MinValue when never set, so the three required dates
        /// should always be filled.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        public DateTime DataDocumento { get; set; }
        public DateTime DataProcessamento { get; set; }
        /// <summary>
        /// Nullable dates let optional events such as discount, fine or write-off be absent; they
        /// serialize as null.
        /// </summary>
        public DateTime? DataAbatimento { get; set; }
        public DateTime? DataDesconto { get; set; }
        public DateTime? DataMoraJuros { get; set; }
        public DateTime? DataLimitePagto { get; set; }
        public DateTime? DataProtesto { get; set; }
        public DateTime? DataNegativacao { get; set; }
        public DateTime? DataMulta { get; set; }
        public DateTime? DataBaixa { get; set; }
        /// <summary>
        /// Day counts pair with the day-type codes in TipoDiasProtesto and TipoDiasNegativacao.
        /// </summary>
        public Int32 DiasDeProtesto { get; set; }
        public Int32 DiasDeNegativacao { get; set; }
        /// <summary>
        /// Money amounts use decimal so cents are kept exactly.
        /// </summary>
        public decimal ValorDocumento { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorMoraJuros { get; set; }
        public decimal ValorIOF { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        /// <summary>
        /// MultaValorFixo is a flag that goes with PercentualMulta; both are sent as given.
        /// </summary>
        public bool MultaValorFixo { get; set; }
        public decimal PercentualMulta { get; set; }
        public string LocalPagamento { get; set; }
        public string Especie { get; set; }
        public string EspecieMod { get; set; }
        public string SacadoNome { get; set; }
        public string SacadoCNPJ { get; set; }
        public Int32 SacadoTipoPessoa { get; set; }
        public string SacadoLogradouro { get; set; }
        public string SacadoNumero { get; set; }
        public string SacadoBairro { get; set; }
        public string SacadoComplemento { get; set; }
        public string SacadoCidade { get; set; }
        public string SacadoUF { get; set; }
        public string SacadoCEP { get; set; }
        public string SacadoEmail { get; set; }
        public string Mensagem { get; set; }
        /// <summary>
        /// The list is created up front, so callers can add messages without a null check.
        /// </summary>
        public List<string> ListaMensagensBoleto { get; set; } = new List<string>();
        public string Informativo { get; set; }
        public string Detalhamento { get; set; }
        public string Competencia { get; set; }
        public string ArquivoLogoEmp { get; set; }
        public bool Verso { get; set; }
        public string Instrucao1 { get; set; }
        public string Instrucao2 { get; set; }
        public string Instrucao3 { get; set; }
        public Int32 Aceite { get; set; }
        public Int32 TipoOcorrencia { get; set; }
        public Int32 Parcela { get; set; }
        public Int32 TotalParcelas { get; set; }
        public Int32 TipoImpressao { get; set; }
        public Int32 TipoDiasProtesto { get; set; }
        public Int32 CodigoNegativacao { get; set; }
        public Int32 TipoDiasNegativacao { get; set; }
        public Int32 CodigoMora { get; set; }
        public Int32 TipoDesconto { get; set; }
        public Int32 TipoDesconto2 { get; set; }
        public Int32 CarteiraEnvio { get; set; }
        public string QrCodeEmv { get; set; }
        public string QrCodeTxid { get; set; }
        public string QrCodeUrl { get; set; }
        public String NumNFe { get; set; }
        public decimal ValorNFe { get; set; }
        /// <summary>
        /// Non-nullable, so it holds DateTime.MinValue when the title has no linked NFe.
        /// </summary>
        public DateTime EmissaoNFe { get; set; }
        public String ChaveNFe { get; set; }
    }
}
