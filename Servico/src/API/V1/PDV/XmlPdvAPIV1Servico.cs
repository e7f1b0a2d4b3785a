/*
 * Turns NF-e XML that the PDV app sends in XMLBase64 into stored records. A sale becomes an MV
 * plus its MVXML, a cancellation event cancels the matching MV and stores the event, and an
 * inutilização becomes an MVInutilizacao plus its MVXML. Each entry point (Importa, Cancela,
 * ImportaInut) clears the error list, checks the request, converts it through the injected
 * services and then saves, returning false as soon as a step fails. The converters and save
 * helpers copy errors from the injected service into this one, so its error list carries the full
 * cause. Importa and Cancela reload the default codes from the business rules first, so those
 * fields are shared state between calls.
 */
using Modelo;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.V1.Pdv;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Modelo.Fiscal;
using Modelo.Pesquisa;
using Persistencia.Fiscal;
using Servico.Base;
using Servico.Cadastro;
using Servico.Configuracao;
using Servico.Fiscal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servico.API.V1.PDV
{
    /// <summary>
    /// Servico para importar os xmlMV vindos do aplicativo de pdv.
    /// </summary>
    public class XmlPdvAPIV1Servico  : ServicoBradatroAPIBase<XmlPdvAPI, MVXML>, IXmlPdvAPIV1Servico
    {
        /// <summary>
        /// Injected services that do the actual conversion and persistence; their error lists are
        /// checked after each call made to them.
        /// </summary>
        private IMVServico mvServico;
        private IMVInutilizacaoServico mvInutServico;
        private IMVXMLServico mvxmlServico;
        private IRegraNegocioServico regraNegocioServico;
        private ParametrosPesquisaMVXML parametrosPesquisaMVXML;

        #region defaulst
        /// <summary>
        /// Fallback codes used until CarregaDefaults runs; each successful CarregaDefaults
        /// overwrites all of them from the business rules, and ConverteParaMV passes most of them
        /// into the MV.
        /// </summary>
        string codigoOperacao = "VendaRev";
        string codigoFato = "SAI";
        string codigoNatureza = "5101";
        string codigoCarteira = "";
        string codigoCCusto = "254";
        string codigotransportadora = "";
        string codigoCliente = "";
        string codigoTexto = "";
        string codigoCondicaoPagamento = "";
        #endregion

        /// <summary>
        /// Cria instancia da classe para estabelecer comunicação com a api.
        /// </summary>
        /// <param name="httpContextAccessor"></param> 
        public XmlPdvAPIV1Servico(IMVServico mvServico, IMVXMLServico mvxmlServico,
            IMVInutilizacaoServico mvInutServico, IRegraNegocioServico regraNegocioServico,
            IHttpContextAccessor httpContextAccessor, IConfiguration configuration, ILoggServico loggServico) : base("XMLPDVAPIV1", httpContextAccessor, configuration, loggServico, true,false,false)
        {
            this.mvServico = mvServico;
            this.mvxmlServico = mvxmlServico;
            this.mvInutServico = mvInutServico;
            this.regraNegocioServico = regraNegocioServico;
        }
        #region  Auxiliares e defauts
        /// <summary>
        /// Carrega os dados padrão do serviço.
        /// </summary>
        /// <returns> verdadeiro ou falso </returns>
        public bool CarregaDefaults()
        {
            string metodo = "CarregaDefaults";
            try
            {
                // Returns false without loading anything when the current context has no access.
                if (!PodeAcessar()) return false;

                // Each lookup below dereferences FirstOrDefault directly, so a rule code missing
                // from the list throws, lands in the catch and makes the method return false, with
                // the fields assigned before it already changed.
                List<Modelo.Configuracao.RegraNegocio> lista = regraNegocioServico.ListarDefautsMV();

                codigoFato = "SAI";
                codigoOperacao = lista.FirstOrDefault(x => x.Codigo == "InicialOperacaoSaida").Valor;
                codigoNatureza = lista.FirstOrDefault(x => x.Codigo == "InicialNaturezaSaida").Valor;
                codigoCarteira = lista.FirstOrDefault(x => x.Codigo == "InicialCarteira").Valor;
                codigoCCusto = lista.FirstOrDefault(x => x.Codigo == "InicialCCusto").Valor;
                codigotransportadora = lista.FirstOrDefault(x => x.Codigo == "InicialTransportadora").Valor;
                codigoCliente = lista.FirstOrDefault(x => x.Codigo == "InicialCliente").Valor;
                codigoTexto = lista.FirstOrDefault(x => x.Codigo == "InicialTexto").Valor;
                codigoCondicaoPagamento = lista.FirstOrDefault(x => x.Codigo == "InicialCPG").Valor;
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        /// <summary>
        /// idMV is 0 on any early failure, but it takes the MV's Seq as soon as the MV is saved,
        /// even if saving the XML then fails and the method returns false.
        /// </summary>
        public bool Importa(XmlPdvAPI xmlPdvAPI, out int idMV)
        {
            string metodo = "Importa";
            idMV = 0;
            try
            {
                // Clearing first stops errors from an earlier call on this instance from leaking
                // into this result.
                LimpaErros();
                if (!Valida(xmlPdvAPI)) return false;
                // The defaults must be loaded before ConverteParaMV, which passes them into the
                // MV.
                if (!CarregaDefaults()) return false;

                // Both conversions run even if the first fails, so the error list can hold
                // problems from each before the null check stops the import.
                MVXML mvXml = ConverteParaMVXML(xmlPdvAPI);
                MV mv = ConverteParaMV(xmlPdvAPI);
                if (mvXml == null || mv == null) return false;

                bool retorno = false;
                bool retornoxml = false;
                // The MV is saved first because its generated Seq is the link stored in
                // mvXml.IdNota; if the MV is not saved, the XML is never written.
                retorno = GravaMV(mv);
                if (retorno)
                {
                    idMV = mv.Seq;
                    mvXml.IdNota = mv.Seq;
                    retornoxml = GravaMVMXL(mvXml);
                }
                return retorno && retornoxml;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        /// <summary>
        /// Checks are cumulative: a null request stops at once, but a request that lacks both
        /// operator and vendor codes records two errors and then returns false.
        /// </summary>
        public override bool Valida(XmlPdvAPI entidade)
        {
            string metodo = "Valida";
            try
            {
                bool retorno = true;
                if (entidade == null)
                {
                    AdicionaErro("Objeto inválido - nulo.");
                    return false;
                }
                if (Util.StringVaziaNulaEmBranco(entidade.OperadorCodigo))
                {
                    AdicionaErro("Código do operador inválido - nulo ou em branco.");
                    retorno = false;
                }
                if (Util.StringVaziaNulaEmBranco(entidade.VendedorCodigo))
                {
                    AdicionaErro("Código do vendedor inválido - nulo ou em branco.");
                    retorno = false;
                }
                if (Util.StringVaziaNulaEmBranco(entidade.XMLBase64))
                {
                    AdicionaErro("Conteudo XML inválido - nulo ou em branco.");
                    retorno = false;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        #endregion
        #region mv e mvxml
        //Conversores
        public MVXML ConverteParaMVXML(XmlPdvAPI xmlPdvAPI)
        {
            string metodo = "ConverteParaMVXML";
            try
            {
                // The XML is tagged with the current branch code and the type "XML"; unlike the
                // event and inutilização converters, TextoXML is left as the service produced it.
                MVXML mvxml = mvxmlServico.ConverteXmlNfeParaMVXML(xmlPdvAPI.XMLBase64, EmpresaContexto.FilialCodigo, 0,0,"XML","","");
                if (mvxmlServico.TemErros())
                {
                    AdicionaErro(mvxmlServico.ExibeErros());
                    return null;
                }
                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }
        public MVXML ConverteEventoParaMVXML(XmlPdvAPI xmlPdvAPI)
        {
            string metodo = "ConverteEventoParaMVXML";
            try
            {
                MVXML mvxml = mvxmlServico.ConverteXmlEventoParaMVXML(xmlPdvAPI.XMLBase64);
                if (mvxmlServico.TemErros())
                {
                    AdicionaErro(mvxmlServico.ExibeErros());
                    return null;
                }
                // TextoXML is overwritten with the request's own string, so the stored record
                // holds exactly what was received whatever the converter produced.
                mvxml.TextoXML = xmlPdvAPI.XMLBase64; //garnate que o text xml é o mesmo que recebeu na requisicao
                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }
        public MVXML ConverteInutParaMVXML(XmlPdvAPI xmlPdvAPI)
        {
            string metodo = "ConverteInutParaMVXML";
            try
            {
                // No branch code is passed here, and the type is "INUT".
                MVXML mvxml = mvxmlServico.ConverteXMLParaMVXML(xmlPdvAPI.XMLBase64, "", 0, 0, "INUT", "", "");
                if (mvxmlServico.TemErros())
                {
                    AdicionaErro(mvxmlServico.ExibeErros());
                    return null;
                }
                mvxml.TextoXML = xmlPdvAPI.XMLBase64; //garnate que o text xml é o mesmo que recebeu na requisicao
                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }
        public MV ConverteParaMV(XmlPdvAPI xmlPdvAPI)
        {
            string metodo = "ConverteParaMV";
            try
            {
                // The request supplies vendor, operator and its own payment condition; the other
                // codes come from the defaults loaded by CarregaDefaults, along with the fixed
                // fact code "SAI".
                MV mv = mvServico.ConverteConteudoXMLParaMV(xmlPdvAPI.XMLBase64, xmlPdvAPI.VendedorCodigo, xmlPdvAPI.OperadorCodigo,
                    xmlPdvAPI.CondicaoPagamentoCodigo, codigoCondicaoPagamento, codigoCliente, codigoNatureza, codigoCarteira, codigoCCusto, codigotransportadora, codigoTexto, 
                    codigoOperacao, "SAI", true, true, true);
                // A service error overrides a non-null result: the MV is dropped and the service's
                // errors are copied here.
                if (mvServico.TemErros())
                {
                    AdicionaErro(mvServico.ExibeErros());
                    return null;
                }
                return mv;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }
        public bool GravaMVMXL(MVXML mvxml)
        {
            string metodo = "GravaMVMXL";
            try
            {
                // A true from Grava still becomes false if the service reported errors.
                bool gravou = mvxmlServico.Grava(mvxml, true);
                if (mvxmlServico.TemErros())
                {
                    AdicionaErro(mvxmlServico.ExibeErros());
                    return false;
                }
                return gravou;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        public bool GravaMV(MV mv)
        {
            string metodo = "GravaMV";
            try
            {
                // Same pattern as GravaMVMXL, but false is passed as Grava's second argument.
                bool gravou = mvServico.Grava(mv, false);
                if (mvServico.TemErros())
                {
                    AdicionaErro(mvServico.ExibeErros());
                    return false;
                }
                return gravou;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        #endregion
        #region  Cancela
        /// <summary>
        /// Unlike Importa, the event XML is saved even when the cancellation fails, and then its
        /// IdNota keeps whatever the converter set; the result is true only when both steps
        /// succeed.
        /// </summary>
        public bool Cancela(XmlPdvAPI xmlPdvAPI, out int idMV)
        {
            string metodo = "Cancela";
            idMV = 0;
            try
            {
                LimpaErros();
                if (!Valida(xmlPdvAPI)) return false;
                if (!CarregaDefaults()) return false;
                
                MVXML mvxml = ConverteEventoParaMVXML(xmlPdvAPI);
                if (mvxml == null) return false;

                string chaveNfeCancelada = mvxml.ChaveNFe;
                // An event without an NF-e key stops here with false and records no error of its
                // own.
                if (string.IsNullOrEmpty(chaveNfeCancelada)) return false;

                MV mv = CarregaMvPelaChave(chaveNfeCancelada);
                if (mv == null) return false;
                // The operator from the request becomes the user on the MV and on each of its
                // installments before cancelling; a null Parcelas list would throw and end in the
                // catch.
                mv.CodUsuario = xmlPdvAPI.OperadorCodigo;
                foreach (Modelo.Financeiro.Conta dbconta in mv.Parcelas) {
                    dbconta.CodUsuario = mv.CodUsuario;
                }

                bool retorno = false;
                bool retornoxml = false;
                retorno = CancelaMV(mv);
                if (retorno)
                {
                    idMV = mv.Seq;
                    mvxml.IdNota = mv.Seq; //salva a mv no mvxml
                }
                retornoxml = GravaMVMXL(mvxml);

                return retorno && retornoxml;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the service reports errors; if LePelaChave returns null because no MV
        /// has the key, Cancela also ends with false.
        /// </summary>
        private MV CarregaMvPelaChave(string chaveNfe)
        {
            string metodo = "CarregaMvPelaChave";
            try
            {
                MV mv = mvServico.LePelaChave(chaveNfe);
                if (mvServico.TemErros())
                {
                    AdicionaErro(mvServico.ExibeErros());
                    return null;
                }
                return mv;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as GravaMV: service errors override the returned flag.
        /// </summary>
        public bool CancelaMV(MV mv)
        {
            string metodo = "CancelaMV";
            try
            {
                bool cancelou = mvServico.Cancela(mv);
                if (mvServico.TemErros())
                {
                    AdicionaErro(mvServico.ExibeErros());
                    return false;
                }
                return cancelou;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        #endregion  Cancela
        #region Inutilizacoes   
        /// <summary>
        /// Skips Valida and CarregaDefaults, so operator and vendor codes are not required here.
        /// idMV receives the MVInutilizacao's NumeroIni rather than a Seq, and the XML record gets
        /// IdNota 0.
        /// </summary>
        public bool ImportaInut(XmlPdvAPI xmlPdvAPI, out int idMV)
        {
            string metodo = "ImportaInut";
            idMV = 0;
            try
            {
                LimpaErros();
                // A null request throws on this access and is reported through the catch.
                if (string.IsNullOrEmpty(xmlPdvAPI.XMLBase64))
                {
                    AdicionaErro("Conteudo XML inválido - nulo ou em branco.");
                    return false;
                }

                MVXML mvxml = ConverteInutParaMVXML(xmlPdvAPI);
                if (mvxml == null) return false;

                // Converter errors are copied but do not end the method by themselves; it returns
                // only when the result is null.
                MVInutilizacao mv = mvInutServico.ConverteXMLParaMVInutilizacao(xmlPdvAPI.XMLBase64);
                if (mvInutServico.TemErros()) 
                {
                    AdicionaErro(mvInutServico.ExibeErros());
                }
                if (mv == null) return false;

                bool retorno = mvInutServico.Grava(mv,true);
                if (mvInutServico.TemErros())
                {
                    AdicionaErro(mvInutServico.ExibeErros());
                    return false;
                }
                if (retorno)
                {
                    idMV = mv.NumeroIni;
                    mvxml.IdNota = 0;
                }
                // The XML record is saved whether or not the inutilização was saved; the method
                // returns true only when both were.
                bool retornoxml = GravaInutMVMXL(mvxml);

                return retorno && retornoxml;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        /// <summary>
        /// Does the same conversion as ImportaInut, but returns null as soon as the service reports
        /// errors.
        /// </summary>
        public MVInutilizacao ConverteParaMvInutilizacao(XmlPdvAPI xmlPdvAPI)
        {
            string metodo = "ConverteParaMvInutilizacao";
            try
            {
                MVInutilizacao mv = mvInutServico.ConverteXMLParaMVInutilizacao(xmlPdvAPI.XMLBase64);
                if (mvInutServico.TemErros())
                {
                    AdicionaErro(mvInutServico.ExibeErros());
                    return null;
                }
                return mv;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }
        
        /// <summary>
        /// Same logic as GravaMVMXL; the inutilização path calls it.
        /// </summary>
        public bool GravaInutMVMXL(MVXML mvxml)
        {
            string metodo = "GravaInutMVMXL";
            try
            {
                bool gravou = mvxmlServico.Grava(mvxml, true);
                if (mvxmlServico.TemErros())
                {
                    AdicionaErro(mvxmlServico.ExibeErros());
                    return false;
                }
                return gravou;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return false;
            }
        }
        #endregion  Inutilizacoes   
    }
}
