/*
 * Three small record classes, each keyed by a string Id with a Nome. PatResponsavel and
 * PatSeguradora also carry an Observacao, and all strings start empty.
 */
using System.Windows;

namespace Modelo.Patrimonio
{
    public class PatMotivoBaixa
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
    }

    public class PatResponsavel
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Observacao { get; set; } = "";
    }

    public class PatSeguradora
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Observacao { get; set; } = "";
    }
}
