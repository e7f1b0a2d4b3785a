/*
 * Reads one crossdocking record of an order text by fixed zero-based offsets. Each property slices
 * and converts its field again on every read, using the base class helpers.
 */
using System;

namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public class CrossdockingNeogrid : MetodosPesquisaConsistenciaStringBase
    {
        public CrossdockingNeogrid(string pedidoNeogridTxt) : base(pedidoNeogridTxt) { }
        public string EANLocalEntregaCD { get => PesquisaString(2, 13); }
        public string CNPJLocalEntregaCD { get => PesquisaString(15, 14); }
        /// <summary>
        /// The 12-character width makes PesquisaDataHora parse the field as yyyyMMddHHmm. A blank
        /// field yields the blank-date sentinel, which ValidaData records as an error and replaces
        /// with Util.DataAtual().
        /// </summary>
        public DateTime DataEntregaInicioCD { get => ValidaData(nameof(DataEntregaInicioCD), PesquisaDataHora(29, 12)); }
        public DateTime DataEntregaFimCD { get => ValidaData(nameof(DataEntregaFimCD), PesquisaDataHora(41, 12)); }
        public decimal QuantidadeItemCD { get => PesquisaDecimal(53, 15); }
        /// <summary>
        /// Blank is not in this list, so an empty unit sets Erro and the property returns null.
        /// </summary>
        public string UnidadeMedidaItemCD { get => ValidaFaixaStrings(nameof(UnidadeMedidaItemCD), PesquisaString(68, 3), new string[] { "EA", "GRM", "KGM", "LTR", "MTR", "MTK", "MTQ", "MGM", "MLT", "TNE", "PCE" }); }
    }
}
