/*
 * Holds one row of sales-analysis figures as a plain mutable object: text fields for
 * identification and grouping, and decimal figures with no logic. Nothing here computes or checks
 * any value, so whoever fills a row must keep related figures consistent.
 */
namespace TortaVio.Estatisticas
{
    public class AnaliseVendaGride
    {
        /// <summary>
        /// Text properties start as empty strings rather than null, so a new row can be read
        /// without null checks unless a caller assigns null.
        /// </summary>
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Quebra { get; set; } = "";
        public string QuebraNome { get; set; } = "";
        public string Fato { get; set; } = "";
        public string Bonificacao { get; set; } = "";
        public string Operacao { get; set; } = "";

        /// <summary>
        /// Backing fields start at zero and the properties only pass values through, with no
        /// rounding or recalculation. For example, setting VrCusto and VrVenda leaves MargemBruta
        /// at 0 until it is assigned too.
        /// </summary>
        private decimal _quantidade = 0;
        private decimal _vrCusto = 0;
        private decimal _vrVenda = 0;
        private decimal _margemBruta = 0;
        private decimal _percMargemBruta = 0;
        private decimal _precoMargemZero = 0;
        private decimal _percMargemLiquida = 0;
        private decimal _liquido = 0;
        private decimal _qualidade = 0;

        public decimal Quantidade { get => _quantidade; set => _quantidade = value; }
        public decimal VrCusto { get => _vrCusto; set => _vrCusto = value; }
        public decimal VrVenda { get => _vrVenda; set => _vrVenda = value; }
        public decimal MargemBruta { get => _margemBruta; set => _margemBruta = value; }
        public decimal PercMargemBruta { get => _percMargemBruta; set => _percMargemBruta = value; }
        public decimal PrecoMargemZero { get => _precoMargemZero; set => _precoMargemZero = value; }
        public decimal PercMargemLiquida { get => _percMargemLiquida; set => _percMargemLiquida = value; }
        public decimal Liquido { get => _liquido; set => _liquido = value; }
        public decimal Qualidade { get => _qualidade; set => _qualidade = value; }

    }
}
