/*
 * Holds one contact person linked to a customer, and converts an API contact into that shape.
 */
using System;

namespace Modelo.Cadastro
{
    public class CliForContato
    {
        public String Codigo { get; set; }
        public String Nome { get; set; }
        public String ClienteCodigo { get; set; }
        public String ClienteNome { get; set; }
        public String Setor { get; set; }
        public String Cargo { get; set; }
        public String Telefone { get; set; }
        public String Celular { get; set; }
        public String Fax { get; set; }
        public String EMail { get; set; }
        public String Texto { get; set; }
        public String Tipo { get; set; }
        public DateTime Data { get; set; }

        public CliForContato()
        {
            // A new contact starts with the generic customer code as its own Codigo and with empty
            // customer fields.
            this.Codigo = Modelo.Cadastro.Generico.Cliente;
            this.Nome = "";
            this.ClienteCodigo = "";
            this.ClienteNome = "";
            this.Setor = "";
            this.Cargo = "";
            this.Telefone = "";
            this.Celular = "";
            this.Fax = "";
            this.EMail = "";
            this.Texto = "";
            this.Tipo = "";
            this.Data = DateTime.Now;
        }

        /// <summary>
        /// Copies the API contact's fields and leaves ClienteCodigo and ClienteNome empty for the
        /// caller to fill; a null contatoAPI throws NullReferenceException.
        /// </summary>
        public static explicit operator CliForContato(Modelo.API.V1.ContatoAPI contatoAPI)
        {
            Modelo.Cadastro.CliForContato result = new CliForContato();
            result.Codigo = contatoAPI.Codigo;
            result.Nome = contatoAPI.Nome;
            // Setor gets the text form of contatoAPI.Tipo while Tipo, below, gets its Int32 value,
            // so the same value is kept both as text and as a number.
            result.Setor = contatoAPI.Tipo.ToString();
            result.Cargo = "";
            result.Telefone = contatoAPI.TelefoneFixo;
            result.Celular = contatoAPI.TelefoneCelular;
            result.Fax = "";
            result.EMail = contatoAPI.Email;
            result.Texto = contatoAPI.DadosAdicionais;
            result.Tipo = ((Int32)contatoAPI.Tipo).ToString();
            result.Data = DateTime.Now;
            return result;
        }
    }
}
