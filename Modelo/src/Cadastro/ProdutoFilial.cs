/*
 * Holds one product's data for one branch: costs, prices, stock balances, stock limits, purchase
 * and sale flags, storage addresses and service tax codes. Each instance starts with CodFilial
 * taken from Comum.CodFilial at construction time, not fixed when the class loads. Numeric fields
 * default to zero except PrecoVenda and QMaxima.
 */
using System;

namespace Modelo.Cadastro
{
    public class ProdutoFilial
    {
        public string CodProduto { get; set; } = "";
        public string CodFilial { get; set; } = Comum.CodFilial;
        public string FilialNome { get; set; } = "";
        public string FilialCNPJ { get; set; } = "";

        /// <summary>
        /// Convert.ToDateTime parses the text using the current culture. Because day and month are
        /// both 01, the result is 1 January 1900 whether the culture reads the day or the month
        /// first.
        /// </summary>
        public DateTime DataUltVenda { get; set; } = Convert.ToDateTime("01/01/1900").Date;
        public DateTime DataUltCompra { get; set; } = Convert.ToDateTime("01/01/1900").Date;
        public decimal Custo { get; set; } = 0;
        public decimal UltPrecoEntrada { get; set; } = 0;
        public decimal CustoVenda { get; set; } = 0;
        public decimal CustoMedio { get; set; } = 0;
        /// <summary>
        /// Defaults to 1 rather than 0.
        /// </summary>
        public decimal PrecoVenda { get; set; } = 1;
        public decimal Saldo { get; set; } = 0;
        public decimal Disponivel { get; set; } = 0;
        public decimal Reserva { get; set; } = 0;
        /// <summary>
        /// Flag fields hold single-letter codes; the suspension flags start as "N".
        /// </summary>
        public string FormaCompra { get; set; } = "NE";
        public string FlagSuspensoCompra { get; set; } = "N";
        public string FlagSuspensoVenda { get; set; } = "N";
        public decimal QIdealPrateleira { get; set; } = 0;
        public decimal QIdealDeposito { get; set; } = 0;
        public decimal QMinima { get; set; } = 0;
        /// <summary>
        /// Defaults to 9999999, while QMinima defaults to 0.
        /// </summary>
        public decimal QMaxima { get; set; } = 9999999;
        public decimal QPontoReposicao { get; set; } = 0;
        public decimal QDiasMinimo { get; set; } = 0;
        public decimal QDiasMaximo { get; set; } = 0;
        public decimal QExposicao { get; set; } = 0;
        public decimal Markup { get; set; } = 0;

        public string Endereco { get; set; } = "";
        public string EnderecoDeposito { get; set; } = "";
        public string CodServicoMunicipal { get; set; } = "";
        public string CodServicoNacional { get; set; } = "";
        public string CNAE { get; set; } = "";
    }
}
