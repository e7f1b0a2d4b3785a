/*
 * Holds one correction entry for a note: its note sequence, entry number, correction text, date
 * and protocol.
 */
using System;

namespace Modelo.Cadastro
{
    public class MVCce
    {
        public int SeqNota { get; set; }
        public int Sequencia { get; set; }
        public string Correcao { get; set; }
        public DateTime Data { get; set; }
        public string Protocolo { get; set; }


    }
}
