/*
 * Holds one note on a budget (sequence, timestamp, responsible, remark); the constructor sets Data
 * to the creation time and leaves no string null.
 */
using System;

namespace Modelo.Producao
{
    public class PcpOrcamentoApontamento
    {
        public int Seq { get; set; }
        public DateTime Data { get; set; }
        public string Responsavel { get; set; }
        public string Observacao { get; set; }
        public PcpOrcamentoApontamento() {
            Seq = 0;
            Data = DateTime.Now;
            Responsavel = "";
            Observacao = "";
        }

    }
}
