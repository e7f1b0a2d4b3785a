/*
 * Holds a file's name and text content as strings, checking each value as it is set and collecting
 * failure messages in listaErros instead of throwing. Every constructor sets the name first and
 * then the content. The three constructors differ in how the extension is chosen: from an
 * EnumTipoArquivo description, from an event code mapped onto that enum, or not at all. The
 * Valida* methods both test a value and append a message, so any repeated check, such as the one
 * in TemErros, can add the same message again. ExibeErros puts the id in front of all collected
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using static Modelo._Util.Enums.EnumTipoArquivo;

namespace Modelo.Configuracao
{
    public class ArquivoEmString
    {
        public string? IdMV { get; private set; }
        public string? NomeArquivo { get; private set; }
        public string? NomeArquivoSemExtensao { get; private set; }
        /// <summary>
        /// Has no initializer, so it stays null when the content given to a constructor is blank.
        /// </summary>
        public string ConteudoArquivo { get; private set; }
        /// <summary>
        /// Only the event-code overload of InformaNomeArquivo sets this, so it stays null with the
        /// other constructors.
        /// </summary>
        public string CodigoEventoMVXML { get; private set; }
        /// <summary>
        /// Shared by every Valida* method and never cleared in this class, so messages pile up over
        /// the object's life.
        /// </summary>
        internal List<string> listaErros = new List<string>();
        string erroNomeInvalido = "Nome do arquivo não foi informado";
        string erroConteudoInvalido = "Conteúdo XML inválido";
        string erroCodigoEventoInvalido = "Codigo Evento inválido";
        public ArquivoEmString(string nomeArquivo, string conteudoArquivo)
        {
            InformaNomeArquivo(nomeArquivo);
            InformaConteudoArquivo(conteudoArquivo);
        }

        public ArquivoEmString(string nomeArquivo, string conteudoArquivo, EnumTipoArquivo tipoArquivo)
        {
            InformaNomeArquivo(nomeArquivo, tipoArquivo);
            InformaConteudoArquivo(conteudoArquivo);
        }

        /// <summary>
        /// The constructors ignore the strings returned by the Informa* calls, so a failure shows
        /// up only in listaErros.
        /// </summary>
        public ArquivoEmString(string nomeArquivo, string conteudoArquivo, string codigoEvento, string idMV)
        {
            InformaNomeArquivo(nomeArquivo, codigoEvento);
            InformaConteudoArquivo(conteudoArquivo);
            InformaIdMV(idMV);
        }

        /// <summary>
        /// A null id is stored as "", so ExibeErros never prints the word null.
        /// </summary>
        public string? InformaIdMV(string idMV)
        {
            IdMV = idMV ?? "";
            return IdMV;
        }

        /// <summary>
        /// Returns "" on success and the error text on failure. NomeArquivoSemExtensao gets the
        /// name exactly as passed, not derived from NomeArquivo, so an input that already has the
        /// extension keeps it here.
        /// </summary>
        public string InformaNomeArquivo(string nomeArquivo, EnumTipoArquivo tipoArquivo)
        {
            if (!ValidaNomeArquivo(nomeArquivo))
                return erroNomeInvalido;

            NomeArquivo = ConsisteNomeCompletoArquivo(nomeArquivo, tipoArquivo);
            NomeArquivoSemExtensao = nomeArquivo;
            return "";
        }

        /// <summary>
        /// Unlike the other overloads, this one returns the built name on success. An unknown code
        /// gives an empty extension, and the name then passes through unchanged.
        /// </summary>
        public string InformaNomeArquivo(string nomeArquivo, string codigoEvento)
        {
            if (!ValidaNomeArquivo(nomeArquivo))
                return erroNomeInvalido;

            NomeArquivo = ConsisteNomeCompletoArquivo(nomeArquivo, codigoEvento);
            // Path.GetFileNameWithoutExtension also drops any directory part and removes only the
            // last extension.
            NomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(NomeArquivo);
            CodigoEventoMVXML = codigoEvento;
            return NomeArquivo;
        }

        /// <summary>
        /// Sets only NomeArquivo and leaves NomeArquivoSemExtensao and CodigoEventoMVXML as they
        /// were.
        /// </summary>
        public string InformaNomeArquivo(string nomeArquivo)
        {
            if (!ValidaNomeArquivo(nomeArquivo))
                return erroNomeInvalido;

            NomeArquivo = nomeArquivo;
            return "";
        }

        /// <summary>
        /// The test is a case-insensitive substring search anywhere in the name, not a suffix
        /// check. A matching name comes back untrimmed. Otherwise the name is trimmed and the
        /// extension appended, so "  nota " with extension E becomes "nota" + E.
        /// </summary>
        public string ConsisteNomeCompletoArquivo(string nomeArquivo, EnumTipoArquivo tipoArquivo)
        {
            var ext = RetornaExtensaoTipoArquivo(tipoArquivo);
            if (nomeArquivo.Trim().ToUpper().Contains(ext.ToUpper()))
                return nomeArquivo;

            return nomeArquivo.Trim() + ext;
        }
        /// <summary>
        /// When the code fails validation the extension is "". Every string contains "", so the
        /// name comes back unchanged and gets no extension.
        /// </summary>
        public string ConsisteNomeCompletoArquivo(string nomeArquivo, string codigoEventoXML)
        {
            var ext = RetornaExtensaoTipoArquivo(codigoEventoXML);
            if (nomeArquivo.Trim().ToUpper().Contains(ext.ToUpper()))
                return nomeArquivo;

            return nomeArquivo.Trim() + ext;
        }

        public bool ValidaNomeArquivo(string nomeArquivo)
        {
            if (Util.StringVaziaNulaEmBranco(nomeArquivo))
            {
                listaErros.Add(erroNomeInvalido);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The code must be non-blank and also present in MVXML.EventosGeracaoArquivos. Otherwise a
        /// message is added.
        /// </summary>
        public bool ValidaCodigoEvento(string codigoEvento)
        {
            if (Util.StringVaziaNulaEmBranco(codigoEvento) || !MVXML.EventosGeracaoArquivos.Contains(codigoEvento))
            {
                listaErros.Add(erroCodigoEventoInvalido);
                return false;
            }

            return true;
        }

        public string RetornaExtensaoTipoArquivo(EnumTipoArquivo tipoArquivo)
        {
            return Util.PegaDescricaoENum(tipoArquivo);
        }
        /// <summary>
        /// Validates first, which records an error for an unknown code and returns "". Codes
        /// "110111" and "110112" both map to XMLCancelamento. A code that passes validation but has
        /// no case here gets the fixed fallback text, and that text is then appended as if it were
        /// an extension.
        /// </summary>
        public string RetornaExtensaoTipoArquivo(string codigoEventoXML)
        {
            if (!ValidaCodigoEvento(codigoEventoXML))
                return "";

            switch (codigoEventoXML)
            {
                case "XML":
                    return RetornaExtensaoTipoArquivo(EnumTipoArquivo.XMLNfe);
                case "INUT":
                    return RetornaExtensaoTipoArquivo(EnumTipoArquivo.XMLInutilizacao);
                case "110110":
                    return RetornaExtensaoTipoArquivo(EnumTipoArquivo.XMLCartaCorrecao);
                case "110111":
                    return RetornaExtensaoTipoArquivo(EnumTipoArquivo.XMLCancelamento);
                case "110112":
                    return RetornaExtensaoTipoArquivo(EnumTipoArquivo.XMLCancelamento);
                case "CTe":
                    return RetornaExtensaoTipoArquivo(EnumTipoArquivo.CTe);
            }
            return ".RetornaExtensaoTipoArquivo.semDefinicao";
        }

        public string InformaConteudoArquivo(string conteudoArquivo)
        {
            if (!ValidaConteudoArquivo(conteudoArquivo))
                return erroConteudoInvalido;

            ConteudoArquivo = conteudoArquivo;
            return "";
        }

        public bool ValidaConteudoArquivo(string conteudoArquivo)
        {
            if (Util.StringVaziaNulaEmBranco(conteudoArquivo))
            {
                listaErros.Add(erroConteudoInvalido);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the current name and content again instead of reading listaErros, so an earlier
        /// event-code failure does not make this return true. Each call on a blank name or content
        /// appends the message again.
        /// </summary>
        public bool TemErros()
        {
            if (!ValidaNomeArquivo(NomeArquivo) || !ValidaConteudoArquivo(ConteudoArquivo))
                return true;

            return false;
        }

        /// <summary>
        /// Messages are joined with "; " after the id, for example "Nota id 5: - Conteúdo XML
        /// inválido".
        /// </summary>
        public string ExibeErros()
        {
            return "Nota id " + IdMV + ": - " + string.Join("; ", listaErros);
        }
    }
}
