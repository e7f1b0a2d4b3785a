/*
 * Describes a financial nature with a group, name, type code and decimal value; Tipos lists six
 * type codes with their names, where GRP marks a group. Tipo and TipoNome are separate properties,
 * so setting one does not update the other. Both start at the ROP entry.
 */
namespace Modelo.Cadastro
{
    public class Natureza
    {
        public static Tupla[] Tipos = new Tupla[]
            {
                new Tupla("ROP","Receita Operacional"),
                new Tupla("DOP","Despesa Operacional"),
                new Tupla("RNO","Receita Não Operacional"),
                new Tupla("DNO","Despesa Não Operacional"),
                new Tupla("NEU","Neutra"),
                new Tupla("GRP","Grupo")
            };

        public string Id { get; set; } = Generico.Natureza;
        public string Grupo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Tipo { get; set; } = "ROP";
        public string TipoNome { get; set; } = "Receita Operacional";

        public decimal Valor { get => valor; set => valor = value; }

        public int Nivel { get; set; } = 0;
        public bool Existe { get; set; } = false;

        private decimal valor = 0;

        public Natureza()
        {
        }
    }
}
