/*
 * Holds the data of a manifestation event for an electronic fiscal document key and checks it
 * field by field. Each Insere method stores its value first and then returns the matching static
 * Consiste message, so the property keeps the value even when that message is not empty. Consistir
 * reruns the field checks against the stored values and caches the joined text in
 * ExibeErrosValidacoes. TemErros calls Consistir, so it refreshes that cache too. The static
 * checks can also be called on their own before any object exists.
 */
using Modelo.Fiscal.Enums;
using System;

namespace Modelo.Fiscal
{
    public class DfeEventoManifestacao
    {
        #region [Propriedades]

        public string Chave { get; private set; }
        public DateTime Emissao { get; private set; }
        public TipoEventoNFe TipoEvento { get; private set; }
        public Int64 NumEvento { get; private set; }
        public int CodRetorno { get; private set; }
        public string MsgRetorno { get; private set; }
        /// <summary>
        /// Holds the text built by the most recent Consistir call; the constructor does not set it.
        /// </summary>
        public string ExibeErrosValidacoes { get; private set; }

        #endregion

        #region [ CONSTRUTORES ]

        public DfeEventoManifestacao()
        {
            Chave = "";
            Emissao = DateTime.MinValue;
            TipoEvento = TipoEventoNFe.teNaoMapeado;
            NumEvento = 0;
            CodRetorno = 0;
            MsgRetorno = "";
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS CONSTRUTORES ]

        public string InsereChave(string chave)
        {
            // A null key is stored as blank before ConsisteChave sees it; any other input is
            // trimmed first.
            Chave = chave == null ? "" : chave.Trim();
            return ConsisteChave(Chave);
        }

        public string InsereChave(object chave)
        {
            Chave = _Util.Util.ConverteParaString(chave);
            return ConsisteChave(Chave);
        }

        public string InsereEmissao(DateTime emissao)
        {
            Emissao = emissao;
            return ConsisteDataEmissao(Emissao);
        }

        public string InsereEmissao(object emissao)
        {
            Emissao = _Util.Util.ConverteParaData(emissao);
            return ConsisteDataEmissao(Emissao);
        }

        public string InsereTipoEvento(TipoEventoNFe tipoEvento)
        {
            TipoEvento = tipoEvento;
            return ConsisteTipoEvento(tipoEvento);
        }

        public string InsereTipoEvento(object tipoEvento)
        {
            // The converted integer is cast straight to the enum, so any number is stored; only
            // ConsisteTipoEvento decides whether it is one of the four accepted events.
            TipoEvento = (TipoEventoNFe)_Util.Util.ConverteParaInteiro(tipoEvento);
            return ConsisteTipoEvento(TipoEvento);
        }

        public string InsereNumEvento(Int64 numEvento)
        {
            NumEvento = numEvento;
            return ConsisteNumEvento(NumEvento);
        }

        public string InsereNumEvento(object numEvento)
        {
            NumEvento = _Util.Util.ConverteParaInteiro64(numEvento);
            return ConsisteNumEvento(NumEvento);
        }

        public string InsereCodRetorno(int codRetorno)
        {
            CodRetorno = codRetorno;
            return ConsisteCodRetorno(CodRetorno);
        }

        public string InsereCodRetorno(object codRetorno)
        {
            CodRetorno = _Util.Util.ConverteParaInteiro(codRetorno);
            return ConsisteCodRetorno(CodRetorno);
        }

        public string InsereMsgRetorno(string msgRetorno)
        {
            // Unlike the key, a null message stays null, so the call returns "Mensagem retorno não
            // pode ser nula.", while " abc " is stored as "abc" with no message.
            MsgRetorno = msgRetorno?.Trim();
            return ConsisteMsgRetorno(MsgRetorno);
        }

        public string InsereMsgRetorno(object msgRetorno)
        {
            MsgRetorno = _Util.Util.ConverteParaString(msgRetorno);
            return ConsisteMsgRetorno(MsgRetorno);
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS OPERACIONAIS ]

        public string Consistir()
        {
            //campos condicionais e obrigatórios
            string msg = "";
            // Messages are appended in field order with no separator added here, so the result is
            // empty only when every check returns an empty string.
            msg += ConsisteChave(Chave);
            msg += ConsisteDataEmissao(Emissao);
            msg += ConsisteTipoEvento(TipoEvento);
            msg += ConsisteNumEvento(NumEvento);
            msg += ConsisteCodRetorno(CodRetorno);
            msg += ConsisteMsgRetorno(MsgRetorno);
            ExibeErrosValidacoes = msg;
            return msg;
        }

        public bool TemErros()
        {
            string s = Consistir();
            // True when the text from Consistir is not empty, null or blank according to
            // StringVaziaNulaEmBranco.
            return !_Util.Util.StringVaziaNulaEmBranco(s);
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS ESTATICOS ]

        public static string ConsisteChave(string chave)
        {
            return _Util.Util.ConsistirChaveDfe(chave, "");
        }

        public static string ConsisteDataEmissao(DateTime data)
        {
            return _Util.Util.ConsistirData(data, "Data Emissão");
        }

        public static string ConsisteTipoEvento(TipoEventoNFe tipoEvento)
        {
            // Only these four members pass; teNaoMapeado, which the constructor sets, and any
            // other value return the message below.
            if (tipoEvento == TipoEventoNFe.Ciencia ||
                tipoEvento == TipoEventoNFe.Confirmacao ||
                tipoEvento == TipoEventoNFe.Desconhecimento ||
                tipoEvento == TipoEventoNFe.OperNaoRealizada)
                return "";
            else return "Evento inválido p/ manifestacao. Utilize Ciencia, Confirmacao, Desconhecimento, OperNaoRealizada";
        }

        public static string ConsisteNumEvento(Int64 numEvento)
        {
            // Zero, the constructor default, passes; only negative numbers are rejected.
            if (numEvento < 0) return "Numero Evento não pode ser menor do que zero.";
            else return "";
        }

        public static string ConsisteCodRetorno(int codRetorno)
        {
            if (codRetorno < 0) return "Codigo Retorno não pode ser menor do que zero.";
            else return "";
        }

        public static string ConsisteMsgRetorno(string msgRetorno)
        {
            if (msgRetorno == null) return "Mensagem retorno não pode ser nula.";
            else return "";
        }
        #endregion
    }
}
