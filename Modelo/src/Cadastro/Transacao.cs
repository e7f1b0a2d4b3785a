/*
 * Defines an operation linked to a nature of operation, with one fact code from the six in
 * FatosValidos. A new Transacao starts as a SAI ("Saída") operation with the Generico.Operacao
 * code.
 */
namespace Modelo.Cadastro
{
    public class Transacao
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string CodNaturezaOperacao { get; set; }
        public string NomeNaturezaOperacao { get; set; }
        public string Fato { get; set; }
        public string FatoNome { get; set; }
        /// <summary>
        /// Typed as object over an anonymous array, so callers cannot read t and v statically.
        /// FatosValidos holds the same six v codes for checks.
        /// </summary>
        public static object Fatos = new[] { new { t = "Entrada", v = "ENT" }  ,
                                    new { t = "Saída", v = "SAI" },
                                    new { t = "Entrada Interna", v = "EIN" },
                                    new { t = "Saída Interna", v = "SIN" },
                                    new { t = "Entrada Transferência", v = "ETF" },
                                    new { t = "Saída Transferência", v = "STF" } };
        public static string[] FatosValidos = { "ENT", "SAI", "EIN", "SIN", "ETF", "STF" };
        public Transacao()
        {
            Codigo = Generico.Operacao;
            Nome = "";
            CodNaturezaOperacao = "";
            NomeNaturezaOperacao = "";
            Fato = "SAI";
            FatoNome = "Saída";
        }
    }
}
