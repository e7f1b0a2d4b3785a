/*
 * Reads one order item record by fixed offsets, and reading a property can append to Mensagem and
 * set Erro. Mandatory fields pass through the Valida...Obrigatorio helpers and coded fields
 * through ValidaFaixaStrings. In the block getters the helper's result is discarded, so the
 * extracted value is returned even when it failed. Nothing is cached, so reading a property twice
 * logs its message twice.
 */
namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public class ItensNeogrid : MetodosPesquisaConsistenciaStringBase
    {
        public ItensNeogrid(string pedidoNeogridTxt) : base(pedidoNeogridTxt) { }
        /// <summary>
        /// The 4-digit field fits the Int16 conversion. A zero or blank value sets Erro, but 0 is
        /// still returned.
        /// </summary>
        public int NumeroSequencialLinhaItem { get { var valor = PesquisaInteiroCurto(2, 4); ValidaInteiroObrigatorio(nameof(NumeroSequencialLinhaItem), valor); return valor; } }
        public int NumeroItemPedido { get { var valor = PesquisaInteiro(6, 5); ValidaInteiroObrigatorio(nameof(NumeroItemPedido), valor); return valor; } }
        /// <summary>
        /// "" is accepted, so a blank qualifier returns "" with no message at all.
        /// </summary>
        public string QualificadorAlteracaoItem { get => ValidaFaixaStrings(nameof(QualificadorAlteracaoItem), PesquisaString(11, 3), new string[] { "1", "2", "3", "11", "" }); }
        /// <summary>
        /// A blank code fails twice. ValidaStringObrigatorio records one error, then "" is not in
        /// the list, so ValidaFaixaStrings records a second error and the property returns null.
        /// </summary>
        public string TipoCodigoItem { get { var valor = PesquisaString(14, 3); ValidaStringObrigatorio(nameof(TipoCodigoItem), valor); return ValidaFaixaStrings(nameof(TipoCodigoItem), valor, new string[] { "EN", "UP" }); } }
        public string CodigoItem { get { var valor = PesquisaString(17, 14); ValidaStringObrigatorio(nameof(CodigoItem), valor); return valor; } }
        public string DescricaoItem { get { var valor = PesquisaString(31, 40); ValidaStringObrigatorio(nameof(DescricaoItem), valor); return valor; } }
        public string ReferenciaItem { get => PesquisaString(71, 20); }
        public string UnidadeMedidaItem { get { var valor = PesquisaString(91, 3); ValidaStringObrigatorio(nameof(UnidadeMedidaItem), valor); return ValidaFaixaStrings(nameof(UnidadeMedidaItem), valor, new string[] { "EA", "GRM", "KGM", "LTR", "MTR", "MTK", "MTQ", "MGM", "MLT", "TNE", "PCE" }); } }
        public int NumeroUnidadesConsumoEmbalagemItem { get { var valor = PesquisaInteiro(94, 5); ValidaInteiroObrigatorio(nameof(NumeroUnidadesConsumoEmbalagemItem), valor); return valor; } }
        /// <summary>
        /// A zero quantity is treated as missing and flags an error.
        /// </summary>
        public decimal QuantidadeCompraItem { get => ValidaDecimalObrigatorio(nameof(QuantidadeCompraItem), PesquisaDecimal(99, 15)); }
        public decimal QuantidadeBonficacaoItem { get => PesquisaDecimal(114, 15); }
        public decimal QuantidadeTrocaItem { get => PesquisaDecimal(129, 15); }
        /// <summary>
        /// A code outside this list, including blank, sets Erro and gives null.
        /// </summary>
        public string TipoEmbalagemItem { get => ValidaFaixaStrings(nameof(TipoEmbalagemItem), PesquisaString(144, 3), new string[] {
            "AE","BJ","PU","BA","RL",
            "BX","STE","PK","APE","MPE",
            "CR","CS","BN","BL","BO",
            "CA","PC","JR","RO","SA",
            "SH","BG","DR","BU","TAE","TU"
        }); }
        public int NumeroEmbalagensItem { get => PesquisaInteiro(147, 5); }
        public decimal ValorTotalBrutoLinhaItem { get => ValidaDecimalObrigatorio(nameof(ValorTotalBrutoLinhaItem), PesquisaDecimal(152, 15)); }
        public decimal ValorTotalLiquidoLinhaItem { get => ValidaDecimalObrigatorio(nameof(ValorTotalLiquidoLinhaItem), PesquisaDecimal(167, 15)); }
        public decimal ValorBrutoUnitarioItem { get => ValidaDecimalObrigatorio(nameof(ValorBrutoUnitarioItem), PesquisaDecimal(182, 15)); }
        public decimal ValorLiquidoUnitarioItem { get => ValidaDecimalObrigatorio(nameof(ValorLiquidoUnitarioItem), PesquisaDecimal(197, 15)); }
        /// <summary>
        /// Parsed as a plain integer with no implied decimals, unlike the neighbouring amounts.
        /// </summary>
        public int ValorBaseUnitarioItem { get => PesquisaInteiro(212, 5); }
        public string UnidadeMedidaValorUnitarioItem { get => PesquisaString(217, 3); }
        public decimal ValorDescontoComercialUnitarioItem { get => ValidaDecimalObrigatorio(nameof(ValorDescontoComercialUnitarioItem), PesquisaDecimal(220, 15)); }
        public decimal PercentualDescontoComercialUnitarioItem { get => PesquisaDecimal(235, 5); }
        public decimal ValorIPIUnitarioItem { get => PesquisaDecimal(240, 15); }
        public decimal PercentualIPIItem { get => PesquisaDecimal(255, 5); }
        public decimal ValorDespesaAcessoriaTributariaUnitarioItem { get => PesquisaDecimal(260, 15); }
        public decimal ValorDespesaAcessoriaNaoTributariaUnitarioItem { get => PesquisaDecimal(275, 15); }
        public decimal ValorEncargoFreteItem { get => PesquisaDecimal(290, 15); }
        /// <summary>
        /// A 7-character field with two implied decimals, e.g. "0001050" becomes "00010.50", which
        /// is 10.50.
        /// </summary>
        public decimal ValorPautaItem { get => PesquisaDecimal(305, 7); }
        /// <summary>
        /// Parsed with Convert.ToInt32, so non-digit content throws FormatException.
        /// </summary>
        public int CodigoRMSItem { get => PesquisaInteiro(312, 8); }
        public string CodigoNCMItem { get => PesquisaString(320, 10); }
        /// <summary>
        /// True only when the trimmed three characters at offset 5 equal "002".
        /// </summary>
        public bool PedidoBonificacao { get => "002" == PesquisaString(5, 3); }
    }
}
