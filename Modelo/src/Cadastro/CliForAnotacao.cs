/*
 * Holds one dated note for a person, keyed by CodPessoa and Numero; a new note has Numero 0, empty
 * text and the current time.
 */
using System;

namespace Modelo.Cadastro
{
    public class CliForAnotacao
    {
        public String CodPessoa { get; set; }
        public Int32 Numero { get; set; }
        public DateTime Data { get; set; }
        public String Observacao { get; set; }

        public CliForAnotacao()
        {
            this.Numero = 0;
            this.CodPessoa = "";
            this.Data = DateTime.Now;
            this.Observacao = "";
        }
    }
}
