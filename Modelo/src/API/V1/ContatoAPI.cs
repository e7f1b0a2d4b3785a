/*
 * Turns contact records into an API contact whose strings all start as empty text. Two explicit
 * casts build it, one from CliForContato and one from CliforEndereco; each trims the text it
 * copies and turns null into an empty string. Both casts set Tipo to COMERCIAL and use that same
 * text as the title when no title source is present.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Cadastro.Enums;
using System.Text.Json.Serialization;

namespace Modelo.API.V1
{
    public class ContatoAPI
    {

        #region "Props. API"
        public string Codigo { get; set; }
        public string Titulo { get; set; }
        /// <summary>
        /// System.Text.Json writes this as the enum member's name, such as "COMERCIAL", instead of
        /// its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumTipoContatoAPI Tipo { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public string TelefoneFixo { get; set; }
        public string TelefoneCelular { get; set; }
        public string DadosAdicionais { get; set; }
        #endregion

        public ContatoAPI()
        {
            Codigo = "";
            Titulo = "";
            Tipo = EnumTipoContatoAPI.COMERCIAL;
            Nome = "";
            Email = "";
            TelefoneFixo = "";
            TelefoneCelular = "";
            DadosAdicionais = "";
        }

        #region "Conversão Tabela-API"

        /// <summary>
        /// Titulo comes from Cargo when it is non-empty, then from Setor, then the text COMERCIAL.
        /// For example, Cargo "" and Setor " Vendas " give "Vendas". A Cargo of only spaces counts
        /// as non-empty, so it trims to "" and the Setor fallback is never reached.
        /// </summary>
        public static explicit operator ContatoAPI(CliForContato contato)
        {
            return new ContatoAPI() { 
                Codigo = contato.Codigo?.Trim() ?? "",
                Titulo = string.IsNullOrEmpty(contato.Cargo)? Util.StringVaziaNulaEmBranco(contato.Setor)? EnumTipoContatoAPI.COMERCIAL.ToString(): contato.Setor?.Trim() : contato.Cargo.Trim(),
                Tipo = EnumTipoContatoAPI.COMERCIAL,
                Nome = contato.Nome?.Trim() ?? "",
                Email = contato.EMail?.Trim() ?? "",
                TelefoneFixo= contato.Telefone?.Trim() ?? "",
                TelefoneCelular = contato.Celular?.Trim() ?? "",
                DadosAdicionais= contato.Texto?.Trim() ?? ""
            };
        }
        /// <summary>
        /// Titulo joins the untrimmed Contato, a space, and the trimmed Nome, or COMERCIAL when
        /// Nome is blank: Contato "Compras" with a blank Nome gives "Compras COMERCIAL".
        /// DadosAdicionais has no source here and stays empty.
        /// </summary>
        public static explicit operator ContatoAPI(CliforEndereco variante)
        {
            ContatoAPI contatoAPI = new ContatoAPI
            {
                Codigo = variante.Id?.Trim() ?? "",
                Titulo = variante.Contato + " " + (Util.StringVaziaNulaEmBranco(variante.Nome) ? EnumTipoContatoAPI.COMERCIAL.ToString() : variante.Nome?.Trim() ?? ""),
                Tipo = EnumTipoContatoAPI.COMERCIAL,
                Nome = variante.Nome?.Trim() ?? "",
                Email = variante.EMail?.Trim() ?? "",
                TelefoneFixo = variante.TelefonePrincipal?.Trim() ?? "",
                TelefoneCelular = variante.TelefoneWhatsApp?.Trim() ?? "",
                DadosAdicionais = ""
            };


            return contatoAPI;
        }


        #endregion
    }
}
