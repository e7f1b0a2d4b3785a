/*
 * Describes one expense line on a note: its value, code, inside or outside flag ('D' or 'F') with
 * a display name, supplier, base and rate. FlagsDentroFora pairs each label with its code, and
 * FlagsDentroForaValidos lists the accepted codes. FlagDentroForaNome must be set together with
 * the flag.
 */
namespace Modelo.Cadastro
{
    public class MVDespesa
    {
        public decimal Valor { get; set; } = 0;
        public string Codigo { get; set; } = "FRETE"; // ÚNICO
        public string FlagDentroFora { get; set; } = "D"; //Dentro = 'D' Fora = 'F'
        public string FlagDentroForaNome { get; set; } = "Dentro"; //Dentro = 'D' Fora = 'F'
        public string Texto { get; set; } = "";
        public string CodFornecedor { get; set; } = "";
        public string FlagComercial { get; set; } = "N";
        public decimal Base { get; set; } = 0;
        public decimal Aliquota { get; set; } = 0;
        public string TipoDespesa { get; set; } = "";

        public static object FlagsDentroFora = new Tupla[]
        {
        new Tupla("Dentro", "D"),
        new Tupla("Fora", "F"),
        };

        public static string[] FlagsDentroForaValidos = { "D", "F" };


    }


}
