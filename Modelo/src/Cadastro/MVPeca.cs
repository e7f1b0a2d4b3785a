/*
 * Holds one piece line: three decimal measures and a quantity, all starting at zero, plus an item
 * sequence string that starts empty. No member computes anything from these values.
 */
namespace Modelo.Cadastro
{
    public class MVPeca
    {
        public MVPeca()
        {
        }

        public decimal Medida1 { get => medida1; set => medida1 = value; }
        public decimal Medida2 { get => medida2; set => medida2 = value; }
        public decimal Medida3 { get => medida3; set => medida3 = value; }
        public decimal Quantidade { get => quantidade; set => quantidade = value; }

        public string SeqItem { get; set; } = "";
        private decimal medida1 = 0;
        private decimal medida2 = 0;
        private decimal medida3 = 0;
        private decimal quantidade = 0;
    }
}
