/*
 * Reads the discount and charge block as pairs of a 5-character percentage and a 15-character
 * value, laid end to end from offset 2, each with two implied decimals. A blank field gives 0.
 */
namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public class DescontosEncargosNeogrid : MetodosPesquisaConsistenciaStringBase
    {
        public DescontosEncargosNeogrid(string pedidoNeogridTxt) : base(pedidoNeogridTxt) { }
        /// <summary>
        /// Example: "01250" at offset 2 becomes "012.50", which is 12.50.
        /// </summary>
        public decimal PercentualDescontoFinanceiro { get => PesquisaDecimal(2, 5); }
        public decimal ValorDescontoFinanceiro { get => PesquisaDecimal(7, 15); }
        /// <summary>
        /// Zero counts as missing here, so a zero percentage adds an error message and sets Erro.
        /// The other percentages and values accept zero silently.
        /// </summary>
        public decimal PercentualDescontoComercial { get => ValidaDecimalObrigatorio(nameof(PercentualDescontoComercial), PesquisaDecimal(22, 5)); }
        public decimal ValorDescontoComercial { get => PesquisaDecimal(27, 15); }
        public decimal PercentualDescontoPromocional { get => PesquisaDecimal(42, 5); }
        public decimal ValorDescontoPromocional { get => PesquisaDecimal(47, 15); }
        public decimal PercentualEncargosFinanceiros { get => ValidaDecimalObrigatorio(nameof(PercentualEncargosFinanceiros), PesquisaDecimal(62, 5)); }
        public decimal ValorEncargosFinanceiros { get => PesquisaDecimal(67, 15); }
        public decimal PercentualEncargosFrete { get => PesquisaDecimal(82, 5); }
        public decimal ValorEncargosFrete { get => PesquisaDecimal(87, 15); }
        public decimal PercentualEncargosSeguro { get => PesquisaDecimal(102, 5); }
        public decimal ValorEncargosSeguro { get => PesquisaDecimal(107, 15); }

    }
}
