/*
 * Collects the parsed answer of a distribution query: the outcome and error text, the service's
 * status fields and NSU markers, and lists of document summaries and events. The constructors
 * cover the empty, message-error and exception cases, and each one sets Resultado and Erro and
 * creates an empty ResDFeResposta.
 */
using DfeClient;
using System;
using System.Collections.Generic;

namespace DfeClient.DistribuicaoDFeClient.Modelos
{
    public class RetornoDistribuicaoDFE
    {
        public DfeResult Resultado { get; set; }
        public string Erro { get; set; }
        public string Msg { get; set; }
        public string Versao { get; set; }
        public TipoAmbiente tpAmb { get; set; }
        public string VerAplic { get; set; }
        public int? CStat { get; set; }
        public string XMotivo { get; set; }
        public int? CUF { get; set; }
        public DateTime? DhRecbto { get; set; }
        public DateTime? dhResp { get; set; }
        public string ultNSU { get; set; }
        public string maxNSU { get; set; }
        public string arquivo { get; set; }
        public string indCont { get; set; }
        public string Resposta { get; private set; }

        /// <summary>
        /// The constructors create only this list; the three event lists below stay null until
        /// assigned.
        /// </summary>
        public List<DistribuicaoDfeDfeResumoResposta> ResDFeResposta { get; set; }
        public List<DistribuicaoDfeEventoResposta> ResEveResposta { get; set; }
        public List<DistribuicaoDfeEventoResposta> ProEveResposta { get; set; }
        public List<DistribuicaoDfeEventoResposta> InfEventoResposta { get; set; }

        public RetornoDistribuicaoDFE()
        {
            Resultado = DfeResult.Indefinido;
            Erro = "";
            ResDFeResposta = new List<DistribuicaoDfeDfeResumoResposta>();
        }
        /// <summary>
        /// Defaults to DfeResult.Falha, so new RetornoDistribuicaoDFE("msg") marks a failure unless
        /// another result is passed.
        /// </summary>
        public RetornoDistribuicaoDFE(string mensagemErro, DfeResult result = DfeResult.Falha)
        {
            Resultado = result;
            Erro = mensagemErro;
            ResDFeResposta = new List<DistribuicaoDfeDfeResumoResposta>();
        }
        /// <summary>
        /// Keeps only ex.Message; the stack trace and inner exceptions are not stored.
        /// </summary>
        public RetornoDistribuicaoDFE(Exception ex)
        {
            Resultado = DfeResult.Falha;
            Erro = ex.Message;
            ResDFeResposta = new List<DistribuicaoDfeDfeResumoResposta>();
        }

    }
}
