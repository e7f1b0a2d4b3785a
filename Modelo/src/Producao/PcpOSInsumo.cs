/*
 * Describes one input that a production phase consumes: the product, its cost center, whether it
 * comes from stock or from the order itself, and its planned, real, fixed and original quantities.
 * From the planned and original quantities it derives the adjustment loss, that loss as a
 * percentage, and its cost at the product's average cost. Costs, loss percentage and weight are
 * stored as given.
 */
using Modelo.Cadastro;

namespace Modelo.Producao
{
    public class PcpOSInsumo
    {
        /// <summary>
        /// Uses the same E and P codes, with the same names, as PcpOSFase.Destinos; Origem defaults
        /// to E.
        /// </summary>
        public static Tupla[] Origens = new Tupla[] { new Tupla("E", "Estoque"), new Tupla("P", "Própria OS") };
        public int SeqFase { get; set; } = 0;
        public string CodFase { get; set; } = "";
        public string NomeFase { get; set; } = "";
        public Produto Produto { get; set; } = new Produto();
        /// <summary>
        /// Property initializers run for each instance, so the cost center is read from Generico
        /// every time an input is created.
        /// </summary>
        public string CodCCusto { get; set; } = Generico.CCusto;
        public string Origem { get; set; } = "E";
        public string OrigemNome { get; set; } = "Estoque";
        public string Ordem { get; set; } = "";
        public string Texto { get; set; } = "";
        private decimal quantidadeConsumidaPrevista = 0;
        public decimal QuantidadeConsumidaPrevista
        {
            get { return quantidadeConsumidaPrevista; }
            set { quantidadeConsumidaPrevista = value; }
        }
        private decimal quantidadeConsumidaReal = 0;
        public decimal QuantidadeConsumidaReal
        {
            get { return quantidadeConsumidaReal; }
            set { quantidadeConsumidaReal = value; }
        }
        private decimal quantidadeFixada = 0;
        public decimal QuantidadeFixada
        {
            get { return quantidadeFixada; }
            set { quantidadeFixada = value; }
        }
        private decimal quantidadeOriginal = 0;
        public decimal QuantidadeOriginal
        {
            get { return quantidadeOriginal; }
            set { quantidadeOriginal = value; }
        }

        /// <summary>
        /// Planned minus original: planned 110 over original 100 gives 10, while planned 90 gives
        /// -10, which the percentage below treats as no loss.
        /// </summary>
        public decimal QuantidadePerdaAjuste
        {
            get
            {
                return this.QuantidadeConsumidaPrevista - this.QuantidadeOriginal;
            }
        }

        /// <summary>
        /// Returns the loss as a percentage of the original quantity; it is 0 when there is no
        /// positive loss. For example, original 100 and loss 10 give 10, and loss 150 on original
        /// 50 gives 300. When the original quantity is 0 the else branch runs, so there is no
        /// division by zero, and the whole planned quantity is loss: 100.
        /// </summary>
        public decimal PercentualPerdaAjuste
        {
            get
            {
                if (this.QuantidadePerdaAjuste > 0)
                {
                    if (this.QuantidadeOriginal > 0)
                    {
                        // This works out to loss / original * 100: with original 200 and loss 30,
                        // pp2 is (170 / 200) * 100 = 85, and 100 - 85 = 15.
                        decimal pp2 = (this.QuantidadeOriginal - this.QuantidadePerdaAjuste) / this.QuantidadeOriginal * 100;
                        pp2 = 100 - pp2;
                        return pp2;
                    }
                    else
                    {
                        decimal pp2 = (this.QuantidadePerdaAjuste - this.QuantidadeOriginal) / this.QuantidadePerdaAjuste * 100;
                        return pp2;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Uses the signed loss, so a negative loss gives a negative cost: a loss of 10 at average
        /// cost 2.5 is 25, and a loss of -4 is -10. Produto must be non-null.
        /// </summary>
        public decimal CustoPerdaAjuste
        {
            get
            {
                return this.QuantidadePerdaAjuste * this.Produto.CustoMedio;
            }
        }

        private decimal custoPrevisto = 0;
        public decimal CustoPrevisto
        {
            get { return custoPrevisto; }
            set { custoPrevisto = value; }
        }
        private decimal custoReal = 0;
        public decimal CustoReal
        {
            get { return custoReal; }
            set { custoReal = value; }
        }
        /// <summary>
        /// A stored value set by callers; it is not tied to PercentualPerdaAjuste.
        /// </summary>
        private decimal percPerda = 0;
        public decimal PercPerda
        {
            get { return percPerda; }
            set { percPerda = value; }
        }
        private decimal peso = 0;
        public decimal Peso
        {
            get { return peso; }
            set { peso = value; }
        }
    }
}
