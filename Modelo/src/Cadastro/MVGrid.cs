/*
 * A flat, display-ready row for listing notes. Each code travels as a string next to its name, as
 * for Natureza, cost centre, Filial, Clifor and seller or buyer. Id and Numero are strings rather
 * than ints. It only holds values; nothing here reads an MV to fill it.
 */
using System;

namespace Modelo.Cadastro
{
    public class MVGrid
    {
        /// <summary>
        /// Id is a string, so a numeric sequence must be converted when a row is built.
        /// </summary>
        public string Id { get; set; }
        public string Fato { get; set; }
        public string Operacao { get; set; }        
        public string Serie { get; set; }
        public string Numero { get; set; }        
        public DateTime DataEmissao { get; set; }
        public DateTime DataPrevistaEntrega { get; set; }
        public string Status { get; set; }       
        public decimal Valor { get; set; }
        public decimal ValorMercadoria { get; set; }
        public decimal ValorServico { get; set; }
        public decimal DescontoValor { get; set; }       
        public string Tic { get; set; }
        public string Destinacao { get; set; } // Uso/Consumo,Material,Ativo Imbolizado       
        public string TipoNota { get; set; }
        public string NaturezaCodigo { get; set; }
        public string NaturezaNome { get; set; }
        public string CentroCustoCodigo { get; set; }
        public string CentroCustoNome { get; set; }        
        public string FilialNome { get; set; }
        public string FilialCodigo { get; set; }        
        public string CliforCodigo{ get; set; }
        public string CliforNome { get; set; }
        public string VendedorCompradorCodigo { get; set; }
        public string VendedorCompradorNome { get; set; }

    }
}
