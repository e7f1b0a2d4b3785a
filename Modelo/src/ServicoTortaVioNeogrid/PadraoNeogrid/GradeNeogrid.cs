/*
 * Reads one grid line: code type, item code, a quantity with two implied decimals, and a unit of
 * measure checked against a fixed list that rejects blank.
 */
namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public class GradeNeogrid : MetodosPesquisaConsistenciaStringBase
    {
        public GradeNeogrid(string pedidoNeogridTxt) : base(pedidoNeogridTxt) { }
        public string TipoCodigoItemGrade { get => PesquisaString(2, 3); }
        public string CodigoItemGrade { get => PesquisaString(5, 14); }
        public decimal QuantidadeItemGrade { get => PesquisaDecimal(19, 15); }
        public string UnidadeMedidaItemGrade { get => ValidaFaixaStrings(nameof(UnidadeMedidaItemGrade), PesquisaString(34, 3), new string[] { "EA", "GRM", "KGM", "LTR", "MTR", "MTK", "MTQ", "MGM", "MLT", "TNE", "PCE" }); }
    }
}
