/*
 * Holds decimal figures for several order categories, most paired with a percentage field, plus
 * overall totals and three text fields that identify the record; all are plain settable properties
 * with no logic.
 */
namespace TortaVio.Estatisticas
{
    public class PedidosPromocoes
    {
        public decimal Normais { get; set; }
        public decimal NormaisPerc { get; set; }

        /// <summary>
        /// Unlike the other categories, this one has separate quantity and value figures besides
        /// its percentage.
        /// </summary>
        public decimal Orcamentos { get; set; }
        public decimal OrcamentosQuant { get; set; }
        public decimal OrcamentosValor { get; set; }
        public decimal OrcamentosPerc { get; set; }

        public decimal BackOrders { get; set; }
        public decimal BackOrdersPerc { get; set; }

        public decimal Promocoes { get; set; }
        public decimal PromocoesPerc { get; set; }


        public decimal TodosValor { get; set; }
        public decimal TodosQuant { get; set; }
        public decimal TodosSemOrcamentosValor { get; set; }
        public decimal TodosSemOrcamentosQuant { get; set; }

        public decimal Total { get; set; }
        public decimal TotalPerc { get; set; }

        public decimal Devolucoes { get; set; }
        public decimal Despesas { get; set; }
        /// <summary>
        /// These start as empty strings rather than null, so reading one before it is set returns
        /// "".
        /// </summary>
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Filial { get; set; } = "";
    }
}
