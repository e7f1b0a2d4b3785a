/*
 * Holds a stock count header: number, branch, date, a linked note sequence, an observation and its
 * item lines.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Comercial
{
    public class Contagem
    {
        public int Numero { get; set; } = 0;
        public string CodFilial { get; set; } = "";
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public int SeqNota { get; set; } = 0;
        public string Observacao { get; set; } = "";

        /// <summary>
        /// A public field that starts as an empty list.
        /// </summary>
        public List<ContagemItem> Itens = new();
    }
}
