/*
 * Describes one numbering sequence, identified by purpose, branch, series/kind, type and code,
 * with the current number as a decimal. The static Finalidades and Tipos lists pair display text
 * with codes, while FinalidadesValidas and TiposValidos repeat only the codes. The constructor
 * picks defaults drawn from those valid lists.
 */
namespace Modelo.Cadastro
{
    public class Numeracao
    {
        /// <summary>
        /// Valor codes here match FinalidadesValidas in the same order, so adding a purpose means
        /// updating both arrays.
        /// </summary>
        public static object Finalidades = new[]{
                new { Texto = "Sequencial", Valor = "SEQ" },
                new { Texto = "Transação", Valor = "TRANS" },
                new { Texto = "Entrada e Saída", Valor = "ES" },
                new { Texto = "C Receber", Valor = "CAR"},
                new { Texto = "C Pagar", Valor = "CAP"},
                new { Texto = "Remessao", Valor = "REM"},
                new { Texto = "Boleto", Valor = "BLT"},
                new { Texto = "NSU", Valor = "NSU"},
            };

        public static object Tipos = new[]{
                new { Texto = "Alfanumérico ", Valor = "A" },
                new { Texto = "Numérico  ", Valor = "N" }
            };

        public static string[] FinalidadesValidas = new string[] { "SEQ", "TRANS", "ES", "CAR", "CAP", "REM", "BLT", "NSU" };
        public static string[] TiposValidos = new string[] { "A", "N" };

        /// <summary>
        /// Defaults are "SEQ" and "A", both present in the valid lists, with the other strings set
        /// to "" rather than null and the number starting at 0.
        /// </summary>
        public Numeracao()
        {
            Finalidade = "SEQ";
            Filial = "";
            SerieEspecie = "";
            Tipo = "A";
            Codigo = "";
            Numero = 0;
        }

        public string Finalidade { get; set; }
        public string Filial { get; set; }
        public string SerieEspecie { get; set; }
        public string Tipo { get; set; }
        public string Codigo { get; set; }
        public decimal Numero { get; set; }
    }
}
