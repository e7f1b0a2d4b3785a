/*
 * Describes one timed operation within a phase, with a code, a description, minutes and a flag for
 * how its time varies.
 */
namespace Modelo.Producao
{
    public class PcpEngenhariaOperacao
    {




        public string CodFase { get; set; } = "";
        public string NomeFase { get; set; } = "";


   

        public string Codigo { get; set; } = "";
        public string Descricao { get; set; } = "";


   
        public string FlagTempoVariavel { get; set; } = "P"; // "P" = Proporcional, "F" = Fixa, "B" = Batelada
        public string FlagTempoVariavelNome { get; set; } = "Proporcional"; // "Proporcional" , "Fixa", "Batelada"

        public int Minutos { get; set; } = 0;


        public PcpEngenhariaOperacao()
        {

        }

        /// <summary>
        /// TemposVariaveis pairs names with the codes in TemposVariaveisValidos. The defaults above
        /// pick its first entry, and the name is not derived from the flag.
        /// </summary>
        public static object TemposVariaveis = new[]
        {
            new { Nome = "Proporcional", Codigo = "P"},
            new { Nome = "Fixa", Codigo = "F"},
            new { Nome = "Batelada", Codigo = "B"},
        };

        public static string[] TemposVariaveisValidos = { "P", "F", "B" };


    }
}
