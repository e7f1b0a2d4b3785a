/*
 * Holds the print model chosen for one production phase, along with the phase's sequence, code and
 * name, a title and three text blocks. PcpOSFase keeps a list of these and exposes their Modelo
 * values through its Modelos property.
 */
namespace Modelo.Producao
{
    public class PcpOSFaseModelo
    {
        /// <summary>
        /// Object-typed Nome/Codigo pairs; two codes are shortened forms of their names, such as
        /// Req Materiais Embalagem for Requisição Materiais Embalagem.
        /// </summary>
        public static object Modelos = new[]
        {
            new { Nome = "Não Definido", Codigo = "" },
            new { Nome = "Fase Padrão", Codigo = "Fase Padrão" },
            new { Nome = "Orientação Ficha/Processo", Codigo = "Orientação Ficha/Processo" },
            new { Nome = "Pesagem Materiais", Codigo = "Pesagem Materiais" },
            new { Nome = "Sanitização", Codigo = "Sanitização" },
            new { Nome = "Manipulação", Codigo = "Manipulação" },
            new { Nome = "Controle Qualidade", Codigo = "Controle Qualidade" },
            new { Nome = "Requisição Materiais Embalagem", Codigo = "Req Materiais Embalagem" },
            new { Nome = "Rotulagem", Codigo = "Rotulagem" },
            new { Nome = "Gravação", Codigo = "Gravação" },
            new { Nome = "Envase", Codigo = "Envase" },
            new { Nome = "Análise, Controle e Amostra Produto Acabado", Codigo = "An, Controle e Amostra PAC" },
            new { Nome = "Encaixotamento", Codigo = "Encaixotamento" },
            new { Nome = "Laudo Fisico-químico", Codigo = "Laudo Fisico-químico" }
        };
        /// <summary>
        /// Holds the empty string and the two-digit codes 01 through 16.
        /// </summary>
        public static string[] ModelosValidos = new string[] { "", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13", "14", "15", "16" };
        
        /// <summary>
        /// Every string starts as string.Empty, so none is null after construction. SeqFase is a
        /// string here while PcpOSFase.Seq is an int, so copying between them needs a conversion.
        /// </summary>
        public string SeqFase { get; set; } = string.Empty;
        public string CodigoFase { get; set; } = string.Empty;
        public string NomeFase { get; set; } = string.Empty;
        public string Modelo { get; set; } = string.Empty;
        public string ModeloNome { get; set; } = string.Empty;
        public string Titulo { get; set; } = string.Empty;
        public string PrimeiroTexto { get; set; } = string.Empty;
        public string SegundoTexto { get; set; } = string.Empty;
        public string TerceiroTexto { get; set; } = string.Empty;

        public PcpOSFaseModelo()
        {

        }
    }
}
