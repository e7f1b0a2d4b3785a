/*
 * Data holder for an asset group: a name, a lifespan in months and two decimal depreciation rates,
 * all zero or empty by default. Nothing here links the months to the rates.
 */
namespace Modelo.Patrimonio
{
    public class PatGrupo
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public int MesesVida { get; set; } = 0;
        private decimal taxaDepreciacaoAnual = 0;
        public decimal TaxaDepreciacaoAnual
        {
            get { return taxaDepreciacaoAnual; }
            set { taxaDepreciacaoAnual = value; }
        }
        private decimal taxaDepreciacaoAcelerada = 0;
        public decimal TaxaDepreciacaoAcelerada
        {
            get { return taxaDepreciacaoAcelerada; }
            set { taxaDepreciacaoAcelerada = value; }
        }
        public string Observacao { get; set; } = "";
        public PatGrupo()
        {
        }
    }
}
