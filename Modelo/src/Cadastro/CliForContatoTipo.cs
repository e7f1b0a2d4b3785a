/*
 * Holds a contact type code and name; a new type starts with empty strings and FlagPrincipal "S".
 */
using System;

namespace Modelo.Cadastro
{
    public class CliForContatoTipo
    {
        public String Codigo { get; set; }
        public String Nome { get; set; }
        public String FlagPrincipal { get; set; }

        public CliForContatoTipo()
        {
            this.Codigo = "";
            this.Nome = "";
            this.FlagPrincipal = "S";
        }
    }
}
