/*
 * Builds the till's customer record from a registry CliFor in one of two ways, and can then flag
 * customers whose tax ID has an unusable length. Converter cuts each field to a fixed width. The
 * explicit cast copies the values as they are and trims only Codigo. Neither path calls
 * ConsiteInativaCliente, so a caller that wants the tax ID check must pass the result to it
 * afterwards.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.API.V1
{
    /// <summary>
    /// Customer record for the tills. The constructor defaults apply only to fields a converter
    /// doesn't set.
    /// </summary>
    public class ClientePdvAPI
    {
        public string Codigo { get; set; }
        public string CodigoImportado { get; set; }
        public string Nome { get; set; }
        public string Situacao { get; set; }
        public string CPF_CNPJ { get; set; }
        public string Inscricao { get; set; }
        public string Estado { get; set; }
        public string TipoEndereco { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string Pais { get; set; }
        public string NomeContato { get; set; }
        public string Telefone { get; set; }
        public string Fax { get; set; }
        public int TempoDeUsoDoEndereco { get; set; }
        public DateTime Edicao { get; set; }
        public string Operador { get; set; }
        public int CHECKSUM { get; set; }
        public int Numero { get; set; }

        /// <summary>
        /// Converter and the explicit cast both assign all 23 properties, so these defaults remain
        /// only on instances built directly with new.
        /// </summary>
        public ClientePdvAPI()
        {
            Codigo = "";
            CodigoImportado = "";
            Nome = "";
            Situacao = "A";
            CPF_CNPJ = "";
            Inscricao = "";
            Estado = "MG";
            TipoEndereco = "P";
            Endereco = "";
            Complemento = "";
            Bairro = "";
            CEP = "";
            Cidade = "";
            UF = "MG";
            Pais = "BRASIL";
            NomeContato = "";
            Telefone = "";
            Fax = "";
            TempoDeUsoDoEndereco = 999;
            // Uses local time, not UTC.
            Edicao = DateTime.Now;
            Operador = "";
            CHECKSUM = 0;
            Numero = 0;
        }

        /// <summary>
        /// Inactivates the customer and appends a note to the name when the trimmed CPF_CNPJ has
        /// fewer than 11 characters, or 12 or 13 characters. A null CPF_CNPJ throws at Trim.
        /// </summary>
        public static ClientePdvAPI ConsiteInativaCliente(ClientePdvAPI cliente)
        {
            // Trim is computed three times on the same value. For example, "1234567890" (10
            // characters) and "123456789012" (12) are inactivated, while 11 characters (a bare
            // CPF) and 14 or more (a bare CNPJ, or a punctuated CPF such as "123.456.789-01") are
            // kept.
            if (cliente.CPF_CNPJ.Trim().Length < 11 || (cliente.CPF_CNPJ.Trim().Length > 11 && cliente.CPF_CNPJ.Trim().Length < 14))
            {
                cliente.Situacao = "I";
                // The argument is changed in place. Calling this twice on the same instance
                // appends the note a second time.
                cliente.Nome += " - Cliente inativado cnpj/cpf inválido.";
            }

            return cliente;
        }

        /// <summary>
        /// Truncates each field to the till's column width; for example, a 60-character name is cut
        /// to 50. Pais is always "1058" and Operador is always "1313". Edicao takes the current
        /// time, so two conversions of the same customer differ.
        /// </summary>
        public static ClientePdvAPI Converter(CliFor v)
        {
            // Codigo is not trimmed before truncation, unlike in the cast. Numero is an int and is
            // copied unchanged. A null Secundario throws a NullReferenceException at its first
            // access.
            ClientePdvAPI output = new()
            {
                Codigo = _Util.Util.Truncar(v.Codigo, 14),
                CodigoImportado = _Util.Util.Truncar(v.Codigo, 14),
                Nome = _Util.Util.Truncar(v.Nome, 50),
                Situacao = _Util.Util.Truncar(v.Status, 1),
                CPF_CNPJ = _Util.Util.Truncar(v.CNPJ, 20),
                Inscricao = _Util.Util.Truncar(v.InscricaoEstadual, 18),
                Estado = _Util.Util.Truncar(v.Estado, 2),
                TipoEndereco = _Util.Util.Truncar(v.Secundario.Tipo, 1),
                Endereco = _Util.Util.Truncar(v.Secundario.Logradouro, 50),
                Complemento = _Util.Util.Truncar(v.Secundario.Complemento, 25),
                Bairro = _Util.Util.Truncar(v.Secundario.Bairro, 25),
                CEP = _Util.Util.Truncar(v.Secundario.CEP, 8),
                Cidade = _Util.Util.Truncar(v.Secundario.Cidade, 25),
                UF = _Util.Util.Truncar(v.Secundario.Estado, 2),
                Pais = "1058",
                NomeContato = _Util.Util.Truncar(v.Secundario.Contato, 25),
                Telefone = _Util.Util.Truncar(v.Secundario.TelefonePrincipal, 15),
                Fax = _Util.Util.Truncar(v.Secundario.TelefoneOutros, 15),
                TempoDeUsoDoEndereco = 999,
                Edicao = DateTime.Now,
                Operador = "1313",
                CHECKSUM = 0,
                Numero = v.Secundario.Numero
            };

            // Situacao comes straight from Status, and the tax ID is not checked here.
            return output;
        }
        /// <summary>
        /// Maps the same fields without truncation. Operador is left empty here, unlike in
        /// Converter.
        /// </summary>
        public static explicit operator ClientePdvAPI(CliFor v)
        {
            // Null source strings other than Codigo stay null instead of taking the constructor's
            // empty defaults. So a CliFor with a null CNPJ converted here makes a later
            // ConsiteInativaCliente call throw.
            return new ClientePdvAPI
            {
                Codigo = v.Codigo?.Trim() ?? "",
                CodigoImportado = v.Codigo?.Trim() ?? "",
                Nome = v.Nome,
                Situacao = v.Status,
                CPF_CNPJ = v.CNPJ,
                Inscricao = v.InscricaoEstadual,
                Estado = v.Estado,
                TipoEndereco = v.Secundario.Tipo,
                Endereco = v.Secundario.Logradouro,
                Complemento = v.Secundario.Complemento,
                Bairro = v.Secundario.Bairro,
                CEP = v.Secundario.CEP,
                Cidade = v.Secundario.Cidade,
                UF = v.Secundario.Estado,
                Pais = "1058",
                NomeContato = v.Secundario.Contato,
                Telefone = v.Secundario.TelefonePrincipal,
                Fax = v.Secundario.TelefoneOutros,
                TempoDeUsoDoEndereco = 999,
                Edicao = DateTime.Now,
                Operador = "",
                CHECKSUM = 0,
                Numero = v.Secundario.Numero
            };
        }
    }
}
