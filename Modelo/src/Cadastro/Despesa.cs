/*
 * Extra expense entry with a type, an apportionment basis and an inside/outside flag, each coded
 * by one of the static Tupla arrays.
 */
namespace Modelo.Cadastro
{
    public class Despesa
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        /// <summary>
        /// The defaults FRETE, V and D each match an entry in Tipos, TipoRateios and
        /// FlagsDentroFora.
        /// </summary>
        public string Tipo { get; set; } = "FRETE";
        public string TipoRateio { get; set; } = "V";
        public string FlagDentroFora { get; set; } = "D";
        /// <summary>
        /// Valor is a stored amount; this class does not split it by the apportionment basis.
        /// </summary>
        public decimal Valor { get; set; } = 0;
        public string Texto { get; set; } = "";

        public static Tupla[] Tipos =
        [
            new Tupla("SEGURO", "Seguro"),
            new Tupla("FRETE", "Frete"),
            new Tupla("CHAPA", "Chapa"),
            new Tupla("ADUANA", "Aduana"),
            new Tupla("DESPAC", "Despachante"),
            new Tupla("HONOR", "Honorário"),
            new Tupla("MULTA", "Multa"),
            new Tupla("TAXA", "Taxa"),
            new Tupla("IMPOSTO", "Imposto"),
            new Tupla("CUSFIN", "Custo Financeiro"),
            new Tupla("CORRET", "Corretagem"),
            new Tupla("EMBAL", "Embalagem"),
            new Tupla("PEDAGIO", "Pedágio"),
            new Tupla("OUTROS", "Outros")
        ];
        public static Tupla[] TipoRateios =
        [
            new Tupla("V", "Valor"),
            new Tupla("P", "Peso"),
            new Tupla("C", "Cubagem")
        ];
        public static Tupla[] FlagsDentroFora =
        [
            new Tupla("D", "Dentro"),
            new Tupla("F", "Fora")
        ];
    }

}
