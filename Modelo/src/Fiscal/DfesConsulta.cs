/*
 * Holds the state of a document query for one CNPJ, made up of the last NSU, a date and an S/N
 * status, and validates it. Each Insere method stores the converted value before returning its
 * check message. Consistir reruns the four checks and caches the result in ExibeErrosValidacoes,
 * which TemErros refreshes as well. Every check message ends with Environment.NewLine, so the
 * joined text has one line per failed field.
 */
using System;

namespace Modelo.Fiscal
{
    public class DfesConsulta
    {
        #region [Propriedades]

        public Int64 NSU { get; private set; }
        public string CNPJ { get; private set; }
        public DateTime Data { get; private set; }
        public string StatusUltConsulta { get; private set; }
        public string ExibeErrosValidacoes { get; private set; }

        #endregion

        #region [ CONSTRUTORES ]

        public DfesConsulta()
        {
            NSU = 0;
            CNPJ = "";
            Data = DateTime.MinValue;
            // Starts as "S", which passes ConsisteStatusUltimaConsulta.
            StatusUltConsulta = "S";
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS CONSTRUTORES ]

        public string InsereNSU(string nsu)
        {
            NSU = _Util.Util.ConverteParaInteiro64(nsu);
            return ConsisteNSU(NSU);
        }

        public string InsereNSU(object nsu)
        {
            NSU = _Util.Util.ConverteParaInteiro64(nsu);
            return ConsisteNSU(NSU);
        }

        public string InsereCNPJ(string cnpj)
        {
            CNPJ = _Util.Util.ConverteParaString(cnpj);
            return ConsisteCNPJ(CNPJ);
        }

        public string InsereCNPJ(object cnpj)
        {
            CNPJ = _Util.Util.ConverteParaString(cnpj);
            return ConsisteCNPJ(CNPJ);
        }

        public string InsereData(DateTime data)
        {
            Data = data;
            return ConsisteData(Data);
        }

        public string InsereData(object data)
        {
            Data = _Util.Util.ConverteParaData(data);
            return ConsisteData(Data);
        }

        public string InsereStatusUltimaConsulta(bool status)
        {
            // true stores "S" and false stores "N", so this overload always passes the status
            // check.
            StatusUltConsulta = status ? "S" : "N";
            return ConsisteStatusUltimaConsulta(StatusUltConsulta);
        }

        public string InsereStatusUltimaConsulta(object status)
        {
            // The converted text is stored unchanged and compared case-sensitively, so "s" is
            // rejected with "O valor de status deve ser S ou N".
            StatusUltConsulta = _Util.Util.ConverteParaString(status);
            return ConsisteStatusUltimaConsulta(StatusUltConsulta);
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS OPERACIONAIS ]

        public bool TemErros()
        {
            string s = Consistir();
            return !_Util.Util.StringVaziaNulaEmBranco(s);
        }

        public string Consistir()
        {
            //campos condicionais e obrigatórios
            string msg = "";
            msg += ConsisteNSU(NSU);
            msg += ConsisteCNPJ(CNPJ);
            msg += ConsisteData(Data);
            msg += ConsisteStatusUltimaConsulta(StatusUltConsulta);
            ExibeErrosValidacoes = msg;
            return msg;
        }

        #endregion

        #region [ FUNCOES/PROCEDIMENTOS ESTATICOS ]

        public string ConsisteNSU(Int64 nsu)
        {
            // Zero, the constructor default, passes; only negative NSU values produce a message.
            if (nsu < 0) return "NSU não pode ser menor do que zero." + Environment.NewLine;
            else return "";
        }

        public static string ConsisteCNPJ(string cnpj)
        {
            // Only blank content is checked here; the CNPJ digits are not validated, unlike
            // DfeManifestar, which uses Util.ConsistirCNPJ.
            if (_Util.Util.StringVaziaNulaEmBranco(cnpj)) return "CNPJ não pode ser nulo ou em branco." + Environment.NewLine;
            else return "";
        }

        public static string ConsisteData(DateTime data)
        {
            // Only DateTime.MinValue, the constructor default, is rejected, so a newly built
            // object fails until InsereData is called with another date.
            if (data == DateTime.MinValue) return "Data inválida (valor minimo)." + Environment.NewLine;
            else return "";
        }

        public static string ConsisteStatusUltimaConsulta(string status)
        {
            // Blank is tested first, so an empty status gets the blank message and not the S/N
            // message.
            if (_Util.Util.StringVaziaNulaEmBranco(status)) return "Status não pode ser nulo ou em branco." + Environment.NewLine;
            else if (status != "S" && status != "N") return "O valor de status deve ser S ou N" + Environment.NewLine;
            else return "";
        }
        #endregion
    }
}
