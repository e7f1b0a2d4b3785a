/*
 * Models an index with a code, a name and a note, plus its dated values; each IndiceData pairs a
 * code, a date and a decimal value.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Cadastro {
    public class Indice {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Datas is a public field, not a property, and the constructor creates it empty.
        /// </summary>
        public List<IndiceData> Datas;
        public Indice() {
            Codigo = "";
            Nome = "";
            Observacao = "";
            Datas = new List<IndiceData>();
        }
    }
    public class IndiceData {
        public string Codigo { get; set; }
        public DateTime Data { get; set; }
        public decimal Valor { get; set; }

        public IndiceData() {
            Codigo = "";
            // Data defaults to the moment of construction, including the time of day.
            Data = DateTime.Now;
            Valor = 0;
        }
    }
}
