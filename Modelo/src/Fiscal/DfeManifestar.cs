/*
 * Holds one received fiscal document awaiting manifestation and validates it: its NSU, key, branch
 * and issuer data, dates, value, event kind and the four manifestation flags. The setters follow
 * one pattern: store the converted value, then return the static Consiste message, so invalid
 * values are kept and the caller must inspect the returned text. Consistir reruns the field checks
 * on the stored state and caches the result in ExibeErrosValidacoes, and TemErros goes through
 * Consistir. The explicit conversion from Cadastro.MVXML fills an instance from that record and
 * the branch list in Cadastro.Comum, ignoring the messages its setters return.
 */
using Modelo.Fiscal;
using Modelo._Util;
using System;
using System.Linq;

namespace Modelo.Fiscal
{
    public class DfeManifestar
    {
        #region [Propriedades]

        public Int64 NSU { get; private set; }
        public string Chave { get; private set; }
        public int Tipo { get; private set; }
        /// <summary>
        /// Starts as "XML"; it is set either from document text by InsereEvento(string) or copied
        /// unchecked by InsereEvento(object).
        /// </summary>
        public string Evento { get; private set; }
        public string FilialCNPJ { get; private set; }
        public string Emissor { get; private set; }
        public string EmissorCNPJ { get; private set; }
        public string EmissorIE { get; private set; }
        public DateTime Emissao { get; private set; }
        public decimal Valor { get; private set; }
        public DateTime DataConsulta { get; private set; }
        public bool ManifestadoCiencia { get; private set; }
        public bool ManifestadoRecebimento { get; private set; }
        public bool ManifestadoDesconhecimento { get; private set; }
        public bool ManifestadoNaoRealizada { get; private set; }
        /// <summary>
        /// XmlBaixado and IdXml have public setters, so they can change without passing through
        /// their Insere methods.
        /// </summary>
        public bool XmlBaixado { get; set; }
        public string ExibeErrosValidacoes { get; private set; }
        public int IdXml { get; set; }

        #endregion

        #region [ CONSTRUTORES ]

        public DfeManifestar()
        {
            NSU = 0;
            Chave = "";
            Tipo = 0;
            FilialCNPJ = "";
            Emissor = "";
            EmissorCNPJ = "";
            EmissorIE = "";
            Emissao = System.DateTime.MinValue;
            Valor = decimal.Zero;
            DataConsulta = System.DateTime.MinValue;
            Evento = "XML";
            ManifestadoCiencia = false;
            ManifestadoRecebimento = false;
            ManifestadoDesconhecimento = false;
            ManifestadoNaoRealizada = false;
            XmlBaixado = false;
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS CONSTRUTORES ]

        public string InsereNSU(Int64 nsu)
        {
            NSU = nsu;
            return ConsisteNSU(NSU);
        }

        public string InsereNSU(string nsu)
        {
            // A string NSU goes through ConverteParaInteiro64 and is then checked by
            // Util.ConsistirNSU, like the numeric overload.
            NSU = _Util.Util.ConverteParaInteiro64(nsu);
            return ConsisteNSU(NSU);
        }

        public string InsereNSU(object nsu)
        {
            NSU = _Util.Util.ConverteParaInteiro64(nsu);
            return ConsisteNSU(NSU);
        }

        public string InsereChave(string chave)
        {
            // A null key becomes blank before ConsisteChave sees it; the same
            // null-to-blank-then-trim rule is used for FilialCNPJ, Emissor, EmissorCNPJ and
            // EmissorIE.
            Chave = chave == null ? "" : chave.Trim();
            return ConsisteChave(Chave);
        }

        public string InsereChave(object chave)
        {
            Chave = _Util.Util.ConverteParaString(chave);
            return ConsisteChave(Chave);
        }

        public string InsereTipo(int tipo)
        {
            Tipo = tipo;
            return ConsisteTipo(Tipo);
        }

        public string InsereTipo(object tipo)
        {
            Tipo = _Util.Util.ConverteParaInteiro(tipo);
            return ConsisteTipo(Tipo);
        }

        public string InsereEvento(string xml)
        {
            // ToUpper makes the search case-insensitive, so text holding "cte" anywhere (for
            // example a "<cteProc" tag) gives "CTe" and anything else gives "XML"; a null argument
            // throws here before Evento changes. No message is ever returned.
            if (xml.ToUpper().Contains("CTE"))
                Evento = "CTe";
            else
                Evento = "XML";

            return "";

        }

        public string InsereEvento(object evento)
        {
            // The converted text is stored as is, with no check against "CTe" or "XML".
            var ev = _Util.Util.ConverteParaString(evento);
            Evento = ev;
            return "";
        }

        public string InsereFilialCNPJ(string filialCNPJ)
        {
            FilialCNPJ = filialCNPJ == null ? "" : filialCNPJ.Trim();
            return ConsisteFilialCNPJ(FilialCNPJ);
        }

        public string InsereFilialCNPJ(object filialCNPJ)
        {
            FilialCNPJ = _Util.Util.ConverteParaString(filialCNPJ);
            return ConsisteFilialCNPJ(FilialCNPJ);
        }

        public string InsereEmissor(string emissor)
        {
            Emissor = emissor == null ? "" : emissor.Trim();
            return ConsisteEmissor(Emissor);
        }

        public string InsereEmissor(object emissor)
        {
            Emissor = _Util.Util.ConverteParaString(emissor);
            return ConsisteEmissor(Emissor);
        }

        public string InsereEmissorCNPJ(string emissorCNPJ)
        {
            EmissorCNPJ = emissorCNPJ == null ? "" : emissorCNPJ.Trim();
            return ConsisteEmissorCNPJ(EmissorCNPJ);
        }

        public string InsereEmissorCNPJ(object emissorCNPJ)
        {
            EmissorCNPJ = _Util.Util.ConverteParaString(emissorCNPJ);
            return ConsisteEmissorCNPJ(EmissorCNPJ);
        }

        public string InsereEmissorIE(string emissorIE)
        {
            EmissorIE = emissorIE == null ? "" : emissorIE.Trim();
            return ConsisteEmissorIE(EmissorIE);
        }

        public string InsereEmissorIE(object emissorIE)
        {
            EmissorIE = _Util.Util.ConverteParaString(emissorIE);
            return ConsisteEmissorIE(EmissorIE);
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

        public string InsereValor(decimal valor)
        {
            Valor = valor;
            return ConsisteValor(Valor);
        }

        public string InsereValor(object valor)
        {
            Valor = _Util.Util.ConverteParaDecimal(valor, 8);
            return ConsisteValor(Valor);
        }

        public string InsereDataConsulta(DateTime dataConsulta)
        {
            DataConsulta = dataConsulta;
            return ConsisteDataConsulta(DataConsulta);
        }

        public string InsereDataConsulta(object dataConsulta)
        {
            DataConsulta = _Util.Util.ConverteParaData(dataConsulta);
            return ConsisteDataConsulta(DataConsulta);
        }

        /// <summary>
        /// The bool overloads for the four manifestation flags set the flag directly and never
        /// report a problem.
        /// </summary>
        public string InsereManifestadoRecebimento(bool manifestado)
        {
            ManifestadoRecebimento = manifestado;
            return "";
        }

        public string InsereManifestadoRecebimento(object manifestado)
        {

            // The object overload reads the argument as an event code.
            // ConsisteManifestadoRecebimento returns blank for "210200" or for null, and the flag
            // becomes true exactly when that message is blank. So "210200" sets true with no
            // message, while "210210" sets false and returns "Codigo de Recebimento deve ser
            // 210200."
            string msg = ConsisteManifestadoRecebimento(manifestado);
            ManifestadoRecebimento = _Util.Util.StringVaziaNulaEmBranco(msg);
            return msg;
        }

        public string InsereManifestadoCiencia(bool manifestado)
        {
            ManifestadoCiencia = manifestado;
            return "";
        }

        public string InsereManifestadoCiencia(object manifestado)
        {

            // Same rule with code "210210": a matching or null argument sets ManifestadoCiencia to
            // true, and any other value sets false and returns the message.
            string msg = ConsisteManifestadoCiencia(manifestado);
            ManifestadoCiencia = _Util.Util.StringVaziaNulaEmBranco(msg);
            return msg;
        }

        public string InsereManifestadoDesconhecimento(bool manifestado)
        {
            ManifestadoDesconhecimento = manifestado;
            return "";
        }

        public string InsereManifestadoDesconhecimento(object manifestado)
        {

            // Same rule with code "210220" for ManifestadoDesconhecimento.
            string msg = ConsisteManifestadoDesconhecimento(manifestado);
            ManifestadoDesconhecimento = _Util.Util.StringVaziaNulaEmBranco(msg);
            return msg;
        }

        public string InsereManifestadoNaoRealizada(bool manifestado)
        {
            ManifestadoNaoRealizada = manifestado;
            return "";
        }

        public string InsereManifestadoNaoRealizada(object manifestado)
        {

            // Same rule with code "210240" for ManifestadoNaoRealizada.
            string msg = ConsisteManifestadoNaoRealizada(manifestado);
            ManifestadoNaoRealizada = _Util.Util.StringVaziaNulaEmBranco(msg);
            return msg;
        }

        public string InsereXmlBaixado(bool xmlBaixado)
        {
            XmlBaixado = xmlBaixado;
            return "";
        }

        public string InsereXmlBaixado(object xmlBaixado)
        {
            // The flag follows only whether the argument's text is blank, not what that text says;
            // nothing is returned.
            string valor = xmlBaixado?.ToString() ?? "";
            XmlBaixado = !_Util.Util.StringVaziaNulaEmBranco(valor);
            return "";
        }

        public string InsereIdXml(int idXml)
        {
            IdXml = idXml;
            return "";
        }

        public string InsereIdXml(object idXml)
        {
            IdXml = _Util.Util.ConverteParaInteiro(idXml);
            return "";
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS OPERACIONAIS ]

        public string Consistir()
        {
            //campos condicionais e obrigatórios
            string msg = "";
            // Tipo, Evento, the manifestation flags, XmlBaixado and IdXml are not checked here;
            // Tipo is only checked when it passes through InsereTipo. Messages are joined in this
            // order with no separator added here.
            msg += ConsisteNSU(NSU);
            msg += ConsisteChave(Chave);
            msg += ConsisteFilialCNPJ(FilialCNPJ);
            msg += ConsisteEmissor(Emissor);
            msg += ConsisteEmissorCNPJ(EmissorCNPJ);
            msg += ConsisteEmissorIE(EmissorIE);
            msg += ConsisteDataEmissao(Emissao);
            msg += ConsisteValor(Valor);
            msg += ConsisteDataConsulta(DataConsulta);
            ExibeErrosValidacoes = msg;
            return msg;
        }

        public bool TemErros()
        {
            string s = Consistir();
            // True when the Consistir text is not empty, null or blank according to
            // StringVaziaNulaEmBranco; the call also refreshes ExibeErrosValidacoes.
            return !_Util.Util.StringVaziaNulaEmBranco(s);
        }

        public static explicit operator DfeManifestar(Cadastro.MVXML v)
        {
            // The Insere results are discarded, so an invalid key, CNPJ or date from the record is
            // stored without notice; call Consistir or TemErros on the result to see the messages.
            // Tipo, Evento and Valor keep the constructor defaults of 0, "XML" and zero. For the
            // branch CNPJ, FirstOrDefault takes the first branch whose Codigo equals CodFilial.
            var c = new DfeManifestar();
            c.InsereNSU(0);
            c.InsereChave(v.ChaveNFe);
            // DataConsulta gets whatever PadraoDataEmBrancoInf returns rather than a date from the
            // record.
            c.InsereDataConsulta(_Util.Util.PadraoDataEmBrancoInf());
            c.InsereEmissao(v.DataEmissao);
            c.InsereEmissor(v.NomeEmitente);
            c.InsereEmissorCNPJ(v.CNPJEmitente);
            c.InsereEmissorIE("");
            // If no branch matches CodFilial, or the branch found has a null CNPJ, the branch
            // CNPJ is stored as blank.
            c.InsereFilialCNPJ(Cadastro.Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.Codigo == v.CodFilial)?.CNPJ ?? "");
            // Passing false as a bool selects the bool overloads, so the four flags are simply
            // cleared with no code check.
            c.InsereManifestadoCiencia(false);
            c.InsereManifestadoDesconhecimento(false);
            c.InsereManifestadoNaoRealizada(false);
            c.InsereManifestadoRecebimento(false);
            return c;
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS ESTATICOS ]

        /// <summary>
        /// Unlike the other checks this one is an instance method, so it needs an object; it
        /// delegates the whole rule to Util.ConsistirNSU.
        /// </summary>
        public string ConsisteNSU(Int64 nsu)
        {
            return _Util.Util.ConsistirNSU(nsu);
        }

        public static string ConsisteChave(string chave)
        {
            return _Util.Util.ConsistirChaveDfe(chave, "");
        }

        public static string ConsisteTipo(int tipo)
        {
            // Only 1 and 2 pass; 0, which the constructor sets, fails, yet Consistir does not call
            // this check.
            if (tipo != 1 && tipo != 2) return "Tipo de nota fiscal inválido (1 ou 2).";
            else return "";
        }

        public static string ConsisteFilialCNPJ(string cnpj)
        {
            return _Util.Util.ConsistirCNPJ(cnpj, "Filial CNPJ");
        }

        public static string ConsisteEmissor(string razaoSocial)
        {
            return _Util.Util.ConsistirRazaoSocial(razaoSocial, "");
        }

        public static string ConsisteEmissorCNPJ(string cnpj)
        {
            return _Util.Util.ConsistirCNPJ(cnpj, "Emissor CNPJ");
        }

        public static string ConsisteEmissorIE(string ie)
        {
            return _Util.Util.ConsistirIE(ie);
        }

        public static string ConsisteDataEmissao(DateTime data)
        {
            return _Util.Util.ConsistirData(data, "Data Emissão");
        }

        public static string ConsisteValor(decimal valor)
        {
            return _Util.Util.ConsistirValor(valor, "");
        }

        /// <summary>
        /// Delegates to Util.ConsistirSN with no field label.
        /// </summary>
        public static string ConsisteXmlCompleto(string valor)
        {
            return _Util.Util.ConsistirSN(valor);
        }

        public static string ConsisteDataConsulta(DateTime data)
        {
            return _Util.Util.ConsistirData(data, "Data Consulta");
        }

        public static string ConsisteManifestadoCiencia(object manifestado)
        {
            string s = _Util.Util.ConverteParaString(manifestado);
            // A null argument skips the comparison and returns blank; otherwise the converted text
            // must equal "210210" exactly, so the result for a numeric argument depends on the
            // text ConverteParaString produces.
            return (manifestado != null && s != "210210") ? "Codigo de Ciencia deve ser 210210." : "";
        }
        public static string ConsisteManifestadoRecebimento(object manifestado)
        {
            string s = _Util.Util.ConverteParaString(manifestado);
            return (manifestado != null && s != "210200") ? "Codigo de Recebimento deve ser 210200." : "";
        }
        public static string ConsisteManifestadoDesconhecimento(object manifestado)
        {
            string s = _Util.Util.ConverteParaString(manifestado);
            return (manifestado != null && s != "210220") ? "Codigo de Desconhecimento deve ser 210220." : "";
        }
        public static string ConsisteManifestadoNaoRealizada(object manifestado)
        {
            string s = _Util.Util.ConverteParaString(manifestado);
            return (manifestado != null && s != "210240") ? "Codigo de NaoRealizada deve ser 210240." : "";
        }

        #endregion
    }
}
