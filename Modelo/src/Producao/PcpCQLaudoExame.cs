/*
 * Holds one exam result within a quality-control report: the exam's data, a result code, and
 * separate numeric and descriptive results.
 */
namespace Modelo.Producao
{
    public class PcpCQLaudoExame
    {
        public int NumLaudo { get; set; }
        public string CodExame { get; set; } 
        public string NomeExame { get; set; }
        public string Metodologia { get; set; } 
        public string Descricao { get; set; }
        /// <summary>
        /// Resultado starts empty, which is none of the three codes in ResultadosValidos.
        /// </summary>
        public string Resultado { get; set; }
        public string Especificacao { get; set; }

        public decimal ResultadoNumerico { get; set; }
        public string ResultadoDescritivo { get; set; }


        public PcpCQLaudoExame()
        {
            NumLaudo = 0;
            CodExame = "";
            NomeExame = "";
            Metodologia = "";
            Descricao = "";
            Resultado = "";
            Especificacao = "";
            ResultadoNumerico = 0;
            ResultadoDescritivo = "";
        }

        /// <summary>
        /// These lists carry the same codes as Resultados and ResultadosValidos in PcpCQLaudo, so a
        /// report and its exams share one result vocabulary.
        /// </summary>
        public static object Resultados = new[]
        {
            new { Nome ="A Fazer", Codigo = "A FAZER"},
            new { Nome ="Reprovado", Codigo = "REPROVADO"},
            new { Nome ="Aprovado", Codigo = "APROVADO"},
        };
        public static string[] ResultadosValidos = { "A FAZER", "APROVADO", "REPROVADO" };
    }
}
