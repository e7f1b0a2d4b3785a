/*
 * Address record that can be built empty, from a variant code, or converted from an Endereco or an
 * EnderecoAPI. Converte and the explicit cast copy fields one by one, turn most null strings into
 * empty strings, and set fields the source lacks to fixed values. ToString joins the parts into
 * one line with an uppercase name, leaving out blank optional pieces.
 */
using System;
using Modelo.API.V1;
using Modelo._Util;
using Modelo.Cadastro.Enums;

namespace Modelo.Cadastro
{
    public class CliforEndereco
    {
        public string CodClifor { get; set; } = "";
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        /// <summary>
        /// Tipo and Classe default to different codes, "C" and "E", but both converters below make
        /// Classe equal to Tipo.
        /// </summary>
        public string Tipo { get; set; } = "C";
        public string TipoNome { get; set; } = "";
        public string Classe { get; set; } = "E";
        public string ClasseNome { get; set; } = "Entrega";
        public string Logradouro { get; set; } = "";
        public Int32 Numero { get; set; } = 0;
        public string Complemento { get; set; } = "";
        public string Bairro { get; set; } = "";
        public string Cidade { get; set; } = "";
        public string CEP { get; set; } = "";
        public string Estado { get; set; } = "MG";
        public string Pais { get; set; } = "BRASIL";
        public string Contato { get; set; } = "";
        public string TelefonePrincipal { get; set; } = "";
        public string TelefoneWhatsApp { get; set; } = "";
        public string TelefoneOutros { get; set; } = "";
        public string EMail { get; set; } = "";
        public string PontoReferencia { get; set; } = "";
        public string Distrito { get; set; } = "";
        public string CodigoMunicipio { get; set; } = "3106200";
        public string HorarioEntrega { get; set; } = "";
        public string CNPJ { get; set; } = "";
        public string Personalidade { get; set; } = "F";
        public string Ficha { get; set; } = "";
        public CliforEndereco() { }
        /// <summary>
        /// Sets Id from the trimmed code, turning null into "". The other assignments repeat the
        /// initializer values; TipoNome, ClasseNome, CodClifor and Ficha are not touched, so
        /// ClasseNome stays "Entrega".
        /// </summary>
        public CliforEndereco(string codigoVariante)
        {
            Id = codigoVariante?.Trim() ?? "";
            Nome = "";
            Tipo = "C";
            Classe = "E";
            Logradouro = "";
            Numero = 0;
            Complemento = "";
            Bairro = "";
            Cidade = "";
            CEP = "";
            Estado = "MG";
            Pais = "BRASIL";
            Contato = "";
            TelefonePrincipal = "";
            TelefoneWhatsApp = "";
            TelefoneOutros = "";
            EMail = "";
            PontoReferencia = "";
            Distrito = "";
            CodigoMunicipio = "3106200";
            HorarioEntrega = "";
            CNPJ = "";
            Personalidade = "F";
        }
        /// <summary>
        /// Id and Nome are not copied and stay "". CodigoMunicipio becomes "" instead of its
        /// default code.
        /// </summary>
        public static CliforEndereco Converte(Endereco endereco)
        {
            CliforEndereco i = new CliforEndereco();
            // Tipo is copied as is, with no null fallback. Classe then takes the same value, or ""
            // when Tipo is null.
            i.Tipo = endereco.Tipo;
            i.Classe = i.Tipo ??"";
            i.Logradouro = endereco.Logradouro ?? "";
            i.Numero = endereco.Numero;
            i.Complemento = endereco.Complemento ?? "";
            i.Bairro = endereco.Bairro ?? "";
            i.Cidade = endereco.Cidade ?? "";
            i.CEP = endereco.CEP ?? "";
            i.Estado = endereco.Estado ?? "";
            i.Pais = endereco.Pais ?? "";
            i.Contato = endereco.Contato ?? "";
            // The single Telefone fills both the main and the WhatsApp numbers.
            i.TelefonePrincipal = endereco.Telefone ?? "";
            i.TelefoneWhatsApp = endereco.Telefone ?? "";
            i.TelefoneOutros = "";
            i.EMail = "";
            i.PontoReferencia = endereco.PontoReferencia ?? "";
            i.Distrito = endereco.Distrito ?? "";
            i.CodigoMunicipio = "";
            i.HorarioEntrega = "";
            i.CNPJ = "";
            i.Personalidade = "F";
            return i;
        }
        /// <summary>
        /// Being explicit, this runs only on a cast such as (CliforEndereco?)api. A null source
        /// yields null instead of an object.
        /// </summary>
        public static explicit operator CliforEndereco?(EnderecoAPI enderecoAPI)
        {
            if (enderecoAPI == null) return null;
            CliforEndereco i = new CliforEndereco();
            // Id and Nome are copied without a null fallback, so they can end up null.
            i.Id = enderecoAPI.Codigo;
            i.Nome = enderecoAPI.Titulo;
            // Only ENTREGA maps to "E"; COBRANCA, RETIRADA and any other value map to "C". Every
            // branch assigns Tipo, so the ?? fallback below is never used.
            switch (enderecoAPI.Tipo)
            {
                case EnumTipoEnderecoAPI.COBRANCA: i.Tipo = "C"; break;
                case EnumTipoEnderecoAPI.ENTREGA: i.Tipo = "E"; break;
                case EnumTipoEnderecoAPI.RETIRADA: i.Tipo = "C"; break;
                default: i.Tipo = "C"; break;
            }
            i.Classe = i.Tipo ?? "";
            i.Logradouro = enderecoAPI.Logradouro ?? "";
            i.Numero = enderecoAPI.Numero;
            i.Complemento = enderecoAPI.Complemento ?? "";
            i.Bairro = enderecoAPI.Bairro ?? "";
            i.Cidade = enderecoAPI.Cidade ?? "";
            i.CEP = enderecoAPI.CEP ?? "";
            i.Estado = enderecoAPI.Estado ?? "";
            i.Pais = enderecoAPI.Pais ?? "";
            // Contact name, phone, mobile and e-mail come from separate source fields, unlike
            // Converte, which reuses one phone.
            i.Contato = enderecoAPI.ContatoNome ?? "";
            i.TelefonePrincipal = enderecoAPI.ContatoTelefone ?? "";
            i.TelefoneWhatsApp = enderecoAPI.ContatoCelular ?? "";
            i.TelefoneOutros = "";
            i.EMail = enderecoAPI.ContatoEmail ?? "";
            i.PontoReferencia = enderecoAPI.PontoReferencia ?? "";
            i.Distrito = enderecoAPI.Distrito ?? "";
            i.CodigoMunicipio = "";
            i.HorarioEntrega = "";
            i.CNPJ = "";
            i.Personalidade = "F";
            return i;
        }
        /// <summary>
        /// An optional piece becomes "" when Util.StringVaziaNulaEmBranco returns true for it.
        /// Otherwise it gets its label or punctuation.
        /// </summary>
        public override string ToString()
        {
            string c = Util.StringVaziaNulaEmBranco(Complemento)
                             ? ""
                             : Complemento + ".";
            string p = Util.StringVaziaNulaEmBranco(PontoReferencia)
                             ? ""
                             : $"REFERÊNCIA: {PontoReferencia}.";
            string? ct = Util.StringVaziaNulaEmBranco(Contato)
                             ? ""
                             : Contato ?? "";
            string t1 = Util.StringVaziaNulaEmBranco(TelefonePrincipal)
                             ? ""
                             : $" {TelefonePrincipal}";
            string t2 = Util.StringVaziaNulaEmBranco(TelefoneWhatsApp)
                             ? ""
                             : $" {TelefoneWhatsApp}";
            string em = Util.StringVaziaNulaEmBranco(EMail)
                             ? ""
                             : $" {EMail}";
            // The CONTATO block appears only if at least one of name, main phone, WhatsApp or
            // e-mail is present. For example, Contato "Ana" with TelefonePrincipal "123" gives
            // "CONTATO: Ana 123.", since t1 carries its own leading space.
            string ct2 = Util.StringVaziaNulaEmBranco(ct) && Util.StringVaziaNulaEmBranco(t1) && Util.StringVaziaNulaEmBranco(t2) && Util.StringVaziaNulaEmBranco(em)
                             ? ""
                             : $"CONTATO: {ct}{t1}{t2}{em}.";
            // Trim is called directly on Nome, Logradouro, Bairro, Cidade and Estado, so these
            // must not be null here. An empty c or p leaves two spaces in its place. For example,
            // Nome "loja", Logradouro "Rua A" and Numero 5 start the line with "LOJA: Rua A, núm.
            // 5. ".
            return $"{Nome.Trim().ToUpper()}: {Logradouro.Trim()}, núm. {Numero}. {c} Bairro {Bairro.Trim()}. CEP.: {CEP}. {Cidade.Trim()} / {Estado.Trim()}. {p} {ct2}";
        }
    }
}
