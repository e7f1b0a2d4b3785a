/*
 * Stores a lower bound, an upper bound and a percentage; it does not check that Inferior is at
 * most Superior or say whether either bound is inclusive.
 */
namespace Modelo.Comissoes
{
    public class ComissaoFaixa
    {
        public bool Existe { get; set; } = false;
        private decimal inferior = decimal.Zero;
        public decimal Inferior { get { return inferior; } set { inferior = value; } }
        private decimal superior = decimal.Zero;
        public decimal Superior { get { return superior; } set { superior = value; } }
        private decimal percentual = decimal.Zero;
        public decimal Percentual { get { return percentual; } set { percentual = value; } }
    }
}
