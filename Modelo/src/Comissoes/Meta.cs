/*
 * Stores, for one Vendedor and Categoria pair, a Valor and a MetaDesafio amount with their
 * percentages, Frete and Bonus percentages, and a DiasUteisMeta count; nothing is computed or
 * validated.
 */
using Modelo.Cadastro;

namespace Modelo.Comissoes
{
    public class Meta
    {
        public bool Existe { get; set; } = false;
        public Vendedor Vendedor { get; set; } = new Vendedor();
        public ProdutoCategoria Categoria { get; set; } = new ProdutoCategoria();
        /// <summary>
        /// Percentual and PercentualMeta are separate fields with no link between them; the class
        /// does not say which one applies to Valor.
        /// </summary>
        private decimal percentual = decimal.Zero;
        public decimal Percentual { get { return percentual; } set { percentual = value; } }
        private decimal valor = decimal.Zero;
        public decimal Valor { get { return valor; } set { valor = value; } }
        private decimal percentualMeta = decimal.Zero;
        public decimal PercentualMeta { get { return percentualMeta; } set { percentualMeta = value; } }
        private decimal metaDesafio = decimal.Zero;
        public decimal MetaDesafio { get { return metaDesafio; } set { metaDesafio = value; } }
        private decimal percentualDesafio = decimal.Zero;
        public decimal PercentualDesafio { get { return percentualDesafio; } set { percentualDesafio = value; } }
        private decimal percentualFrete = decimal.Zero;
        public decimal PercentualFrete { get { return percentualFrete; } set { percentualFrete = value; } }
        private decimal percentualBonus = decimal.Zero;
        public decimal PercentualBonus { get { return percentualBonus; } set { percentualBonus = value; } }
        /// <summary>
        /// Zero until set; nothing here requires a positive count.
        /// </summary>
        public int DiasUteisMeta { get; set; } = 0;
    }
}
