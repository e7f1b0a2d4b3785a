/*
 * Reads one fixed-position payment-terms record, turning slices of the constructor's text into
 * strings, an int, a date and two decimals. Each getter extracts its slice by start and length
 * through the base's Pesquisa methods, then runs the matching Valida check on every access,
 * without caching. Every field is either mandatory-checked or date-checked, and the fields run
 * back to back from position 2 to 44.
 */
using System;

namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public class PagamentoNeogrid : MetodosPesquisaConsistenciaStringBase
    {
        public string CondicaoPagamento
        {
            get
            {
                var retorno = PesquisaString(2, 3);
                ValidaStringObrigatorio("CondicaoPagamento", retorno);
                return retorno;
            }
        }
        public string ReferenciaDataPagamento
        {
            get
            {
                var retorno = PesquisaString(5, 3);
                ValidaStringObrigatorio("ReferenciaDataPagamento", retorno);
                return retorno;
            }
        }
        public string ReferenciaTempoDataPagamento
        {
            get
            {
                var retorno = PesquisaString(8, 3);
                ValidaStringObrigatorio("ReferenciaTempoDataPagamento", retorno);
                return retorno;
            }
        }
        public string TipoPeriodoPagamento
        {
            get
            {
                var retorno = PesquisaString(11, 3);
                ValidaStringObrigatorio("TipoPeriodoPagamento", retorno);
                return retorno;
            }
        }
        public int NumeroPeriodoPagamento
        {
            get
            {
                // Reads 3 characters (14 to 16) as a short integer and checks them with
                // ValidaInteiroObrigatorio instead of the string check.
                var retorno = PesquisaInteiroCurto(14, 3);
                ValidaInteiroObrigatorio("NumeroPeriodoPagamento", retorno);
                return retorno;
            }
        }
        public DateTime DataVencimentoPagamento
        {
            get
            {
                // This date spans 8 characters, where the header dates span 12, so
                // PesquisaDataHora gets a shorter length here.
                var retorno = PesquisaDataHora(17, 8);
                return ValidaData("DataVencimentoPagamento", retorno);
            }
        }
        public decimal ValorPagamento
        {
            get
            {
                // 15 characters from 25 with 2 as the third argument. The percentage that follows
                // reuses 2 over only 5 characters (40 to 44).
                var retorno = PesquisaDecimal(25,15,2);
                ValidaDecimalObrigatorio("ValorPagamento", retorno);
                return retorno;
            }
        }
        public decimal PercentualPagarValorFaturado
        {
            get
            {
                var retorno = PesquisaDecimal(40, 5, 2);
                ValidaDecimalObrigatorio("PercentualPagarValorFaturado", retorno);
                return retorno;
            }
        }

        /// <summary>
        /// Only hands the record text to the base. No field is read until a property is accessed.
        /// </summary>
        public PagamentoNeogrid(string pedidoNeogridTxt) : base(pedidoNeogridTxt)
        {
        }
    }
}
