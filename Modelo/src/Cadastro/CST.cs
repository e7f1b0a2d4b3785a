/*
 * Plain data holder for a tax situation code record, with lookup tables for some of its coded
 * fields. The object arrays hold code/name pairs for display, and the string arrays hold only the
 * codes for validation, so each pair of tables must change together.
 */
using System;

namespace Modelo.Cadastro
{
    /// <summary>
    /// No initializers, so the strings are null until set.
    /// </summary>
    public class CST
    {
        public string CodImposto { get; set; }
        public string EntSai { get; set; }
        public string EntSaiNome { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string ContraPartida { get; set; }
        public string Tributado { get; set; }
        public string TributadoNome { get; set; }
        /// <summary>
        /// RegraFiscal starts as a new instance, so it is not null on a fresh object, while
        /// Validade starts at default(DateTime).
        /// </summary>
        public RegraFiscal RegraFiscal { get; set; } = new RegraFiscal();
        public DateTime Validade { get; set; }
        public static object EntSais = new[]
        {
            new { Codigo = "E", Nome = "Entrada" },
            new { Codigo = "S", Nome = "Saída" }
        };
        public static string[] EntSaisValidos = new[]
        {
            "E",
            "S"
        };
        public static object Tributados = new[]
        {
            new { Codigo = "S", Nome = "Sim" },
            new { Codigo = "N", Nome = "Não" }
        };
        public static string[] TributadosValidos = new[]
        {
            "S",
            "N"
        };
    }
}
