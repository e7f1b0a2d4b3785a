/*
 * Describes a versioned quality-control form with the people who drafted, reviewed and approved
 * it.
 */
namespace Modelo.Producao
{
    public class PcpCQFormularios
    {
        public PcpCQFormularios()
        {

        }
        /// <summary>
        /// Exibicao is rebuilt on each read. For example, Codigo "FQ1", Nome "Laudo" and Versao "2"
        /// give "FQ1 - Laudo - 2".
        /// </summary>
        public string Exibicao { get { return $"{Codigo} - {Nome} - {Versao}"; } }
        public string Codigo { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string Elaborado { get; set; } = string.Empty;
        public string Revisado { get; set; } = string.Empty;
        public string Aprovado { get; set; } = string.Empty;
        public string Versao { get; set; } = string.Empty;

    }

}
