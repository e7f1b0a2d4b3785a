/*
 * Holds a supplier evaluation: supplier code, sequence number, one weighted qualification with its
 * score, and a date that defaults to today without time.
 */
using System;

namespace Modelo.Cadastro
{
    public class Avaliacao
    {
        public string CodFornecedor { get; set; }
        public int Seq { get; set; } = 0;
        public AvaliacaoQualificacao Qualificacao { get; set; } = new AvaliacaoQualificacao();
        public int Nota { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now.Date;
    }
    public class AvaliacaoQualificacao
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public int Peso { get; set; } = 1;
        public int Nota { get; set; } = 0;
    }
}
