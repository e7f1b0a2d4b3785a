/*
 * Reads the order summary: eight 15-character amounts laid end to end from offset 2 to 121. Each
 * has two implied decimals and no validation, so a blank field simply yields 0.
 */
namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public class SumarioNeogrid : MetodosPesquisaConsistenciaStringBase
    {
        public SumarioNeogrid(string pedidoNeogridTxt) : base(pedidoNeogridTxt) { }
        public decimal ValorTotalItens { get => PesquisaDecimal(2, 15); }
        public decimal ValorTotalIPI { get => PesquisaDecimal(17, 15); }
        public decimal ValorTotalAbatimentos { get => PesquisaDecimal(32, 15); }
        public decimal ValorTotalEncargos { get => PesquisaDecimal(47, 15); }
        public decimal ValorTotalDescontosComerciais { get => PesquisaDecimal(62, 15); }
        public decimal ValorTotalDespesAcessoriasTributadas { get => PesquisaDecimal(77, 15); }
        public decimal ValorTotalDespesAcessoriasNaoTributadas { get => PesquisaDecimal(92, 15); } 
        public decimal ValorTotalPedido { get => PesquisaDecimal(107, 15); }
    }
}
