/*
 * Turns fiscal XML (NF-e, NFC-e, service invoices, CT-e, NF-e events and number voids) into MVXML
 * records, and saves, reads and lists them through MVXMLDAL. Input may be XML text, a file path or
 * a RetornoDfe. RetornaConteudoXmlArquivoXML normalises it, a ConverteXML overload picks a
 * converter from tipoXML or from markers such as "<mod>55</mod>" and "cteProc", and Grava upserts
 * the result through Existe, Altera and Inclui. Whether a document belongs to the company is
 * checked against the branch lists in Comum. Most methods catch their own exceptions, record a
 * message with AdicionaErro and return false, null or -1, so callers must test results. The async
 * members use two DfeClient clients for validation, key queries and manifestations.
 */
using DfeClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Newtonsoft.Json;
using NFe.Classes;
using NFe.Classes.Protocolo;
using NFe.Utils;
using NFe.Utils.NFe;
using Persistencia.Cadastro;
using Servico.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Servico.Fiscal
{
    /// <summary>
    /// Most public methods report expected failures through a return value plus a message in this
    /// instance's error list rather than by throwing. Messages pile up across calls on the same
    /// instance until LimpaErros runs, and only the two manifestation methods clear the list
    /// themselves. The screen name given to the constructor is handed to ServicoPermissoesBase.
    /// </summary>
    public class MVXMLServico : ServicoPermissoesBase, IMVXMLServico
    {
        /// <summary>
        /// Client for the distribution and manifestation service. It is built once per instance
        /// with an empty string argument and is called by ConsultaPorChaveDfeAsync,
        /// ManifestaCienciaAsync and ManifestaRecebimentoAsync.
        /// </summary>
        private DfeClient.DistribuicaoDFe.DistribuicaoDFeClient apiManifestacao = new DfeClient.DistribuicaoDFe.DistribuicaoDFeClient("");
        /// <summary>
        /// Client used only by ValidaXMLAsync, built the same way as the manifestation client.
        /// </summary>
        private DfeClient.NfeClient.NfeClient apiNfe = new DfeClient.NfeClient.NfeClient("");


        public MVXMLServico(string tela = "MVXML") : base(tela) { }
        /// <summary>
        /// Entry point for raw XML or a path. The one-argument call binds to the seven-parameter
        /// ConverteXMLParaMVXML, so codigoFilial is empty, idMV and idMVXML are 0, and tipoXML is
        /// "XML" unless the content contains "cteProc". The record is saved with altera true, so a
        /// stored match is overwritten.
        /// </summary>
        public bool Grava(string conteudoXML)
        {
            string idMetodo = "Grava";

            if (Util.StringVaziaNulaEmBranco(conteudoXML))
            {
                AdicionaErro("Erro ao gravar MVXML. Conteúdo XML nulo ou inválido.", idMetodo);
                return false;
            }

            try
            {
                // A null here already has a message from the converter, so this adds a second,
                // more general one on top of it.
                MVXML MVXML = ConverteXMLParaMVXML(conteudoXML);
                if (MVXML == null)
                {
                    AdicionaErro("Erro ao gravar MVXML. Conversão de conteúdo XML para MVXML retornou nulo.", idMetodo);
                    return false;
                }

                // With altera true, importing the same document again replaces the stored row
                // instead of being skipped.
                return Grava(MVXML, true);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao gravar xml no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Upsert: Existe chooses between Altera and Inclui. With altera false an existing record
        /// is left untouched and the call still reports true, which lets a caller keep only the
        /// first stored version. Existe also returns false when it catches a data-layer exception.
        /// That failure therefore leads to an Inclui attempt and leaves Existe's message in the
        /// error list.
        /// </summary>
        public bool Grava(MVXML mvxml, bool altera = true)
        {
            string idMetodo = "Grava";

            if (mvxml == null)
            {
                AdicionaErro("Erro ao gravar MVXML. MVXML nulo ou inválido.", idMetodo);
                return false;
            }

            try
            {
                if (Existe(mvxml))
                {
                    if (altera) return Altera(mvxml);
                    else return true;
                }

                return Inclui(mvxml);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao gravar xml no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// MVXMLDAL.Incluir reports failure through its returned string. Null, empty or blank means
        /// success. Any other text is copied to the error list without a method id, and the call
        /// returns false.
        /// </summary>
        public bool Inclui(MVXML mvxml)
        {
            string idMetodo = "Inclui";

            if (mvxml == null)
            {
                AdicionaErro("Erro ao incluir MVXML. MVXML nulo ou inválido.", idMetodo);
                return false;
            }

            try
            {
                string mensagemErro = MVXMLDAL.Incluir(mvxml);
                if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                {
                    AdicionaErro(mensagemErro);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro incluir MVXML no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Same contract as Inclui, using MVXMLDAL.Alterar: a non-blank returned string is the
        /// failure message.
        /// </summary>
        public bool Altera(MVXML mvxml)
        {
            string idMetodo = "Altera";

            if (mvxml == null)
            {
                AdicionaErro("Erro ao alterar MVXML. MVXML nulo ou inválido.", idMetodo);
                return false;
            }

            try
            {
                string mensagemErro = MVXMLDAL.Alterar(mvxml);
                if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                {
                    AdicionaErro(mensagemErro);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar MVXML no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// The evento argument is a single string, and the default lists event codes separated by "
        /// | ". Only a value equal to the exact list compared below is collapsed to "XML"; any
        /// other value reaches MVXMLDAL.Existe unchanged. A blank key logs an error and returns
        /// false, and so does a data-layer exception. False alone therefore does not mean the
        /// record is absent.
        /// </summary>
        public bool Existe(string chaveNFE, string evento = "XML | INUT | 110110 | 110111 | 110130 | 110131 | 110150 | 111500 | 111501 | 111502 | 111503 | 210200 | 210210 | 210220 | 210240")
        {
            string idMetodo = "Existe";

            if (Util.StringVaziaNulaEmBranco(chaveNFE))
            {
                AdicionaErro("Erro ao verificar existencia MVXML. Chave NFE nulo ou inválido.", idMetodo);
                return false;
            }

            evento = evento == "XML | 110110 | 110111 | 110130 | 110131 | 110150 | 111500 | 111501 | 111502 | 111503 | 210200 | 210210 | 210220 | 210240" ? "XML" : evento;

            try
            {
                bool retorno = MVXMLDAL.Existe(chaveNFE, evento);
                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro verificar existência de MVXML no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Hands the whole object to MVXMLDAL.Existe, which chooses the fields to match on. Grava
        /// relies on this answer to pick insert or update.
        /// </summary>
        public bool Existe(MVXML mvxml)
        {
            string idMetodo = "Existe";

            if (mvxml == null)
            {
                AdicionaErro("Erro ao verificar existencia MVXML. MVXML nulo ou inválido.", idMetodo);
                return false;
            }

            try
            {
                return MVXMLDAL.Existe(mvxml);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro verificar existência de MVXML no banco - objeto mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Builds INI text for the movement through MVXMLDAL.GeraIniNfe, always passing true as its
        /// second argument. Null means a null movement or a caught exception.
        /// </summary>
        public string GeraIni(MV mv)
        {
            string idMetodo = "GeraIni";

             if (mv == null)
            {
                AdicionaErro("Erro ao gerar INI da movimentação. MV nulo ou inválido.", idMetodo);
                return null;
            }

            try
            {
                string retorno = MVXMLDAL.GeraIniNfe(mv, true);
                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao gerar INI da movimentação." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// A blank tipoEvento falls back to "XML", so LerPorChave(key) reads the record stored with
        /// event "XML", while (key, "INUT") or (key, "CTe") read other kinds under the same key. A
        /// non-blank string from the data layer means not found or failed. That text is dropped,
        /// not logged, so a miss leaves no message.
        /// </summary>
        public MVXML LerPorChave(string chaveNFE, string tipoEvento = "XML")
        {
            string idMetodo = "LerPorChave";

            if (Util.StringVaziaNulaEmBranco(chaveNFE))
            {
                AdicionaErro("Erro ao ler mvxml por chave. Chave não informada ou inválida.", idMetodo);
                return null;
            }

            if (Util.StringVaziaNulaEmBranco(tipoEvento)) tipoEvento = "XML";

            try
            {
                // This instance carries the search key into MVXMLDAL.LerPorChave and is the object
                // returned afterwards, so whatever the data layer loads comes back through it.
                MVXML mvxml = new MVXML(chaveNFE, tipoEvento);
                string retorno = MVXMLDAL.LerPorChave(mvxml);
                if (!Util.StringVaziaNulaEmBranco(retorno))
                {
                    return null;
                }

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao ler mvxml por chave nfe." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Looks the record up by the movement id idMV and the event type. It uses the same
        /// blank-to-"XML" default as LerPorChave and returns null just as silently on a non-blank
        /// data-layer result.
        /// </summary>
        public MVXML LerPorChaveEIdMV(int idMV, string tipoEvento = "XML")
        {
            string idMetodo = "LerPorChaveEIdMV";

            if (Util.StringVaziaNulaEmBranco(tipoEvento)) tipoEvento = "XML";

            try
            {
                MVXML mvxml = new MVXML(idMV, tipoEvento);
                string retorno = MVXMLDAL.LerPorIdMV(mvxml);
                if (!Util.StringVaziaNulaEmBranco(retorno))
                {
                    return null;
                }

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao ler mvxml por chave nfe." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Filters go to the data layer as given, with no null check here. naoCarregaXML is passed
        /// through so rows can be returned without their XML text. Null means a caught exception;
        /// any other result is whatever the data layer returned.
        /// </summary>
        public List<MVXML> Listar(ParametrosPesquisaMVXML filtrosPesquisa, bool naoCarregaXML = false)
        {
            string idMetodo = "Listar";

            try
            {
                List<MVXML> retorno = MVXMLDAL.Listar(filtrosPesquisa, naoCarregaXML);
                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao listar mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Validation stops at the first problem: first a null or empty branch code, then a start
        /// date after the end date. Equal dates pass. These two messages are logged without a
        /// method id. The data layer returns key, number and series for movements in the range that
        /// have no MVXML row.
        /// </summary>
        public List<MVChaveNumeroSerieModelo> ListarChavesMVSemMVXML(DateTime dataInicio, DateTime dataFim, string codigoFilial)
        {
            string idMetodo = "ListarChavesMVSemMVXML";

            if (string.IsNullOrEmpty(codigoFilial))
            {
                AdicionaErro("Código filial não pode ser em branco.");
                return null;
            }

            if (dataInicio > dataFim)
            {
                AdicionaErro("Data inicial não pode ser maior do que a data final.");
                return null;
            }

            try
            {
                List<MVChaveNumeroSerieModelo> resultado = MVXMLDAL.ListarChavesMVdeMVXMLInexistentes(dataInicio, dataFim, codigoFilial);
                return resultado;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao listar dados de nfe (chave serie numero) de existentes na tabela MV e inexistentes na tabela MVXML." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Saves the XML of a transmitted NF-e or NFC-e, and the guards run in a fixed order. When
        /// the unexpected-error check returns true (it has already handled the reply, usually by
        /// saving a placeholder), this returns false. An empty Xml returns false without a message,
        /// and Xml containing "ivo=" returns true without saving. Only after that is the stored
        /// "XML" record read, a new MVXML converted and the two merged by CStat before Grava
        /// overwrites.
        /// </summary>
        public bool GravaConsistindoRetornoDFEdeMV(RetornoDfe retornoDfe, MV nota, string tipoXML="XML", int idMVXML = 0)
        {
            string idMetodo = "GravaConsistindoRetornoDFEdeMV";

            if (retornoDfe == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Retorno DFE nulo ou inválido.", idMetodo);
                return false;
            }


            //consiste erro não previsto
            if (ConsisteErroRetornoDFEDeMVGravaMVXMLTemporario(retornoDfe, nota)) return false;

            //consiste erro não previsto
            if (Util.StringVaziaNulaEmBranco(retornoDfe.Xml)) return false;

            //consiste erro de certificado
            if (!Util.StringVaziaNulaEmBranco(retornoDfe.Xml) && retornoDfe.Xml.Contains("ivo=")) return true;

            try
            {
                // The stored record is read before conversion so that its Id, and for CStat "204"
                // the whole record, can be reused. A blank ChNFe skips the lookup.
                MVXML retornoMvxmlTemp = Util.StringVaziaNulaEmBranco(retornoDfe.ChNFe) ? null : LerPorChave(retornoDfe.ChNFe);
                if (Util.StringVaziaNulaEmBranco(retornoDfe.Xml) && retornoMvxmlTemp == null)
                {
                    AdicionaErro("Não foi possível gravar conteúdo xml. Conteúdo XML inválido.", idMetodo);
                    return false;
                }

                // tipoXML picks the converter. "INUT" yields null, so for that type this method
                // returns false without saving. The converter logs its own reason.
                MVXML mvxml = ConverteXMLParaMVXML(retornoDfe, nota, tipoXML, idMVXML);
                if (mvxml == null) return false;

                // Copying the stored Id keeps the new object tied to the existing row when Grava
                // runs.
                if (retornoMvxmlTemp != null && !Util.StringVaziaNulaEmBranco(retornoMvxmlTemp.Id))
                {
                    mvxml.Id = retornoMvxmlTemp.Id;
                }

                // CStat "100", "110", "301" and "302" keep the converted record as built. For
                // "204" a stored record is reused, and without one the converted record is saved
                // as is. Any other status adds an error event only when Resultado is not 0.
                // Because the earlier check returns true for a non-zero Resultado on most paths,
                // that happens only when it returned false, for example after refusing the
                // document as foreign to the branches or catching an exception.
                switch (retornoDfe.CStat)
                {
                    case "100": //Sucesso: NFe OK
                        break;
                    case "110": //Rejeição: NFe Denegada
                    case "301":
                    case "302":
                        break;
                    case "204": //Duplicidade: reaproveita o registro existente com o novo conteúdo xml
                        if (retornoMvxmlTemp != null)
                        {
                            string conteudoXml = mvxml.TextoXML;

                            // The stored record replaces the converted one but takes its XML text.
                            // Its status is forced to "OK" with code "100" and Evolucao "P".
                            // Example: a stored message "M" becomes "Autorizada - Retransmitida
                            // após: M".
                            mvxml = retornoMvxmlTemp;
                            mvxml.TextoXML = conteudoXml;
                            mvxml.StatusSEFAZ = "OK";
                            mvxml.CodigoSEFAZ = "100";
                            mvxml.MensagemSEFAZ = "Autorizada - Retransmitida após: " + retornoMvxmlTemp.MensagemSEFAZ;
                            mvxml.Evolucao = "P";
                        }
                        break;
                    default: //Rejeição: grava o erro junto com a mensagem do SEFAZ
                        if (retornoDfe.Resultado != 0)
                        {
                            // An Erro text not matched by ConsisteErrosNaoDefinidosCStat yields
                            // "", so the event text then starts with a line break followed by
                            // MensagemSEFAZ.
                            string mensagem = ConsisteErrosNaoDefinidosCStat(retornoDfe.Erro);
                            mvxml.AdicionaEventoErro(retornoDfe.CStat, mensagem + Environment.NewLine + mvxml.MensagemSEFAZ);
                        }
                        break;
                }

                bool flagRetorno = Grava(mvxml, true);

                return flagRetorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao consistir e gravar conteudo xml de nfe / nfce no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Builds the void-range record directly from the reply and the MVInutilizacao instead of
        /// going through a converter. The record is saved with altera false. When Existe finds a
        /// stored match, later replies are therefore not written and the call still returns true.
        /// </summary>
        public bool GravaConsistindoRetornoDFEdeInutilizacao(RetornoDfe retornoDfe, MVInutilizacao mvInutilizacao)
        {
            string idMetodo = "GravaConsistindoRetornoDFEdeInutilizacao";

            if (retornoDfe == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Retorno DFE nulo ou inválido.", idMetodo);
                return false;
            }

            if (mvInutilizacao == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. MV Inutilizacao nulo ou inválido.", idMetodo);
                return false;
            }

            if (Util.StringVaziaNulaEmBranco(retornoDfe.Xml))
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Conteúdo XML inválido.", idMetodo);
                return false;
            }

            try
            {
                string codigoFilial = mvInutilizacao.Filial;
                int idMVXML = 0;
                // DhRegEvento supplies both DataAceite and DataEmissao of the record.
                DateTime DataTransmissao = Util.ConverteParaData(retornoDfe.DhRegEvento);
                string Protocolo = retornoDfe.NProt;
                string TipoInutilizacao = retornoDfe.CStat;
                string Sucesso = retornoDfe.Resultado.ToString();
                // Example: NumeroIni 10 and NumeroFin 15 give "<XMotivo> - 10 a 15 - <Operacao> -
                // <Justificativa>".
                string Mensagem = $"{retornoDfe.XMotivo} - {mvInutilizacao.NumeroIni} a {mvInutilizacao.NumeroFin} - {mvInutilizacao.Operacao} - {mvInutilizacao.Justificativa}";

                // RetornaXmlDocument refuses a null string or one equal to "ivo=". OuterXml then
                // gives the serialised text that is stored.
                XmlDocument xmlDocument = RetornaXmlDocument(retornoDfe.Xml);
                if (xmlDocument == null) return false;
                string conteudoXml = xmlDocument.OuterXml;

                if (Util.StringVaziaNulaEmBranco(conteudoXml))
                {
                    AdicionaErro("Não foi possível gravar conteúdo xml. Conteúdo xml convertido inválido.", idMetodo);
                    return false;
                }

                // The key is the Id attribute of the first infInut element, or "" when there is no
                // such element. An infInut without an Id attribute throws and ends in the catch.
                // SubstituiNaString then receives "id", an empty replacement and IgnoreCase before
                // the key is used.
                string chave = xmlDocument.GetElementsByTagName("infInut")?.Item(0)?.Attributes["Id"].InnerText ?? "";
                chave = Util.SubstituiNaString(chave, "id", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                MVXML mvxml = new MVXML();
                mvxml.Id = 0;
                mvxml.ChaveNFe = chave;
                mvxml.Evento = "INUT";
                mvxml.IdNota = 0;
                // Code "102" is the only one treated as a successful void here. Evolucao "P" and
                // StatusSEFAZ "OK" follow it together, and every other code gives "F" and "ER".
                mvxml.Evolucao = TipoInutilizacao == "102" ? "P" : "F";
                mvxml.Emissao = "P";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = DataTransmissao;
                mvxml.StatusSEFAZ = TipoInutilizacao == "102" ? "OK" : "ER";
                mvxml.CodigoSEFAZ = TipoInutilizacao;
                mvxml.MensagemSEFAZ = Mensagem;
                mvxml.DataEmissao = DataTransmissao;
                mvxml.DataGravacao = DateTime.Now;
                // The emitter CNPJ is taken from the branch list by branch code. An unknown code
                // stores "".
                mvxml.CNPJEmitente = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.Codigo == codigoFilial)?.CNPJ ?? "";
                mvxml.TextoXML = conteudoXml;
                mvxml.CodFilial = mvInutilizacao.Filial;
                // A non-blank key is looked up with event "INUT", and the stored Id is copied onto
                // the new record.
                MVXML mvxmlExistente = Util.StringVaziaNulaEmBranco(chave) ? null : LerPorChave(chave, "INUT");
                if (mvxmlExistente != null && !Util.StringVaziaNulaEmBranco(mvxmlExistente.Id))
                {
                    mvxml.Id = mvxmlExistente.Id;
                }

                bool flagRetorno = Grava(mvxml, false);

                return flagRetorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao consistir e gravar conteudo xml de inutilização de numeração no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Stores a correction-letter reply as event "110110". CStat "135" becomes StatusSEFAZ "OK"
        /// and Evolucao "P", anything else "ER" and "F", and CodigoSEFAZ keeps the CStat itself.
        /// IdNota comes from cartaCorrecao.SeqNota, while CNPJ and branch code come from
        /// nota.Filial. No stored Id is looked up; Grava's object check decides update or insert,
        /// and altera true overwrites.
        /// </summary>
        public bool GravaConsistindoRetornoDFEdeCartaDeCorrecao(RetornoDfe retornoDfe, MVCce cartaCorrecao, MV nota)
        {
            string idMetodo = "GravaConsistindoRetornoDFEdeCartaDeCorrecao";

            if (retornoDfe == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Retorno DFE nulo ou inválido.", idMetodo);
                return false;
            }

            if (cartaCorrecao == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Conteúdo XML inválido.", idMetodo);
                return false;
            }

            if (nota == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. MV inválido.", idMetodo);
                return false;
            }

            if (Util.StringVaziaNulaEmBranco(retornoDfe.Xml))
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Conteúdo XML inválido.", idMetodo);
                return false;
            }

            try
            {
                // Xml may be text or a path. The normalised OuterXml is what gets stored, and null
                // means the helper has already logged why.
                string conteudoXml = RetornaConteudoXmlArquivoXML(retornoDfe.Xml);
                if (conteudoXml == null)
                {
                    AdicionaErro("Não foi possível gravar conteúdo xml. Conteúdo XML do retorno Dfe inválido.");
                    return false;
                }

                MVXML mvxml = new MVXML();
                mvxml.Id = 0;
                mvxml.ChaveNFe = retornoDfe.ChNFe;
                mvxml.Evento = "110110";
                mvxml.IdNota = cartaCorrecao.SeqNota;
                mvxml.Evolucao = retornoDfe.CStat == "135" ? "P" : "F";
                mvxml.Emissao = "P";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = Util.ConverteParaData(retornoDfe.DhRegEvento);
                mvxml.StatusSEFAZ = retornoDfe.CStat == "135" ? "OK" : "ER";
                mvxml.CodigoSEFAZ = retornoDfe.CStat;
                mvxml.MensagemSEFAZ = retornoDfe.XMotivo;
                mvxml.DataEmissao = Util.ConverteParaData(retornoDfe.DhRegEvento);
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = nota.Filial.CNPJ;
                mvxml.TextoXML = conteudoXml;
                mvxml.CodFilial = nota.Filial.Codigo;

                bool flagRetorno = Grava(mvxml, true);

                return flagRetorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao consistir e gravar conteudo xml de carta de correção no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Stores a cancellation reply as event "110111". The unexpected-error check runs first,
        /// and then CStat "573" returns false without saving. Success is judged here by Resultado
        /// being 0, and CodigoSEFAZ holds Resultado's enum name (for instance "Falha") rather than
        /// CStat. The raw Xml string is stored as received, without normalisation.
        /// </summary>
        public bool GravaConsistindoRetornoDFEdeCancelamento(RetornoDfe retornoDfe, MV nota)
        {
            string idMetodo = "GravaConsistindoRetornoDFEdeCancelamento";

            if (retornoDfe == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Retorno DFE nulo ou inválido.", idMetodo);
                return false;
            }

            if (nota == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. MV nulo ou inválido.", idMetodo);
                return false;
            }

            //consiste erro não previsto
            if (ConsisteErroRetornoDFEDeMVGravaMVXMLTemporario(retornoDfe, nota)) return false;

            //eliminar solicitação de cancelamento de nota não autorizada
            if (retornoDfe.CStat == "573") return false;

            try
            {
                DateTime dataRecebimento = Util.ConverteParaData(retornoDfe.DhRegEvento);
                // A registration date before 1 January 1900, such as DateTime.MinValue, is
                // replaced by the current time before it fills DataAceite and DataEmissao.
                if (dataRecebimento < new DateTime(1900, 1, 1)) dataRecebimento = DateTime.Now;

                MVXML mvxml = new MVXML();
                mvxml.Id = 0;
                mvxml.ChaveNFe = retornoDfe.ChNFe;
                mvxml.Evento = "110111";
                mvxml.IdNota = nota.Seq;
                // Resultado drives Evolucao, StatusSEFAZ and CodigoSEFAZ together. A reply with
                // Resultado 0 is therefore stored as "OK" whatever its CStat.
                mvxml.Evolucao = retornoDfe.Resultado == 0 ? "P" : "F";
                mvxml.Emissao = "P";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = dataRecebimento;
                mvxml.StatusSEFAZ = retornoDfe.Resultado == 0 ? "OK" : "ER";
                mvxml.CodigoSEFAZ = retornoDfe.Resultado.ToString();
                mvxml.MensagemSEFAZ = retornoDfe.XMotivo;
                mvxml.DataEmissao = dataRecebimento;
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = nota.Filial.CNPJ;
                mvxml.TextoXML = retornoDfe.Xml;
                mvxml.CodFilial = nota.Filial.Codigo;

                bool flagRetorno = Grava(mvxml, true);

                return flagRetorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao consistir e gravar conteudo xml de carta de correção no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Saves a service-invoice reply. The unexpected-error check runs before the Xml and key
        /// checks, so a failed transmission can be recorded even when those are missing. The stored
        /// "XML" record for the key is read, and its IdNota is passed as the converter's third
        /// argument (0 when there is none). When the stored record has an Id, that Id then replaces
        /// the new record's Id before Grava overwrites.
        /// </summary>
        public bool GravaConsistindoRetornoDFEdeMVServico(RetornoDfe retornoDfe, MV nota)
        {
            string idMetodo = "GravaConsistindoRetornoDFEdeMVServico";

            if (retornoDfe == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml de nota de serviço. Retorno DFE nulo ou inválido.", idMetodo);
                return false;
            }

            if (nota == null)
            {
                AdicionaErro("Não foi possível gravar conteúdo xml de nota de serviço. MV nulo ou inválido.", idMetodo);
                return false;
            }

            //consiste erro não previsto
            if (ConsisteErroRetornoDFEDeMVGravaMVXMLTemporario(retornoDfe, nota)) return false;

            if (Util.StringVaziaNulaEmBranco(retornoDfe.Xml))
            {
                AdicionaErro("Não foi possível gravar conteúdo xml de nota de serviço. Conteúdo XML inválido.", idMetodo);
                return false;
            }

            if (Util.StringVaziaNulaEmBranco(retornoDfe.ChNFe))
            {
                AdicionaErro("Não foi possível gravar conteúdo xml de nota de serviço. Chave inválida.", idMetodo);
                return false;
            }

            try
            {
                // The lookup uses the default "XML" event, so only a record stored under that type
                // is reused.
                MVXML mvxmlTemp = LerPorChave(retornoDfe.ChNFe);

                MVXML mvxml = ConverteXmlNfeServicoParaMVXML(retornoDfe, nota, mvxmlTemp != null ? mvxmlTemp.IdNota : 0);
                if (mvxml == null) return false;

                if (mvxmlTemp != null && !Util.StringVaziaNulaEmBranco(mvxmlTemp.Id)) mvxml.Id = mvxmlTemp.Id;

                bool flagRetorno = Grava(mvxml, true);
                return flagRetorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao consistir e gravar conteudo xml de nota serviço." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Handles a reply with a non-zero Resultado by storing a placeholder "XML" record. True
        /// tells the caller to stop. It is returned after the record is written, whatever Grava
        /// reports, and also when Resultado is (DfeResult)1 and Erro holds the fixed format
        /// message, with nothing written. False means nothing was handled: Resultado 0, CStat
        /// "204", a document not tied to the branches, or a caught exception.
        /// </summary>
        public bool ConsisteErroRetornoDFEDeMVGravaMVXMLTemporario(RetornoDfe retornoDfe, MV nota)
        {
            string idMetodo = "ConsisteErroRetornoDFEDeMVGravaMVXMLTemporario";

            try
            {
                // Resultado 0 means the transmission itself worked. CStat "204" is left to
                // GravaConsistindoRetornoDFEdeMV, which reuses the stored record.
                if (retornoDfe.Resultado == 0 || retornoDfe.CStat == "204") return false;

                string conteudoXml = RetornaConteudoXmlArquivoXML(retornoDfe.Xml) ?? "";
                // CStat falls back to Resultado's enum name, and the reason joins Erro (or that
                // name) with XMotivo. Example: CStat null, Resultado Falha, Erro "E" and XMotivo
                // "M" give CodigoSEFAZ "Falha" and MensagemSEFAZ "E. M".
                string cStat = !Util.StringVaziaNulaEmBranco(retornoDfe?.CStat?.ToString()) ? retornoDfe?.CStat?.ToString() : $"{retornoDfe.Resultado}";
                string xMotivo = (!Util.StringVaziaNulaEmBranco(retornoDfe.Erro) ? retornoDfe.Erro : retornoDfe.Resultado.ToString() );
                xMotivo = xMotivo + ". " + retornoDfe.XMotivo;

                if (retornoDfe.Resultado == (DfeResult)1 && retornoDfe.Erro.Contains("A cadeia de caracteres de entrada não estava em um formato correto.")) return true;

                // nota, its Filial and its Agente are dereferenced here, so a null among them ends
                // in the catch and returns false.
                string codigoFilial = nota.Filial.Codigo;
                string cnpjEmitente = nota.Filial.CNPJ;
                string nomeEmitente = nota.Filial.Nome;
                string cnpjDestinatario = nota.Agente.CNPJ;
                DateTime DataEmissao = nota.DataEmissao;
                // Without a key, the movement's Seq as text becomes the ChaveNFe, so the
                // placeholder can still be stored.
                string chave = !Util.StringVaziaNulaEmBranco(retornoDfe?.ChNFe) ? retornoDfe.ChNFe : $"{nota.Seq}";

                // OK is a case-insensitive search for "OK" anywhere in the code or the reason, not
                // a comparison with a status value.
                bool OK = cStat.ToUpper().Contains("OK") || xMotivo.ToUpper().Contains("OK");
                // ListaFiliaisCNPJ entries hold the CNPJ in Codigo. A document is refused only
                // when the emitter is not a branch, the recipient CNPJ is non-blank and the
                // recipient is not a branch either. A foreign emitter with a blank recipient is
                // accepted. The same rule appears in the NF-e and service converters.
                bool souEUmaFilial = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                bool euSouODestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;
                if (!souEUmaFilial && (!Util.StringVaziaNulaEmBranco(cnpjDestinatario) && !euSouODestinatario))
                {
                    AdicionaErro("O documento selecionado não foi emitido por/para sua lista de filiais.");
                    return false;
                }

                MVXML mvxml = new MVXML();
                mvxml.Id = 0;
                mvxml.ChaveNFe = chave;
                mvxml.Evento = "XML";
                mvxml.IdNota = nota.Seq;
                mvxml.Evolucao = OK ? "P" : "F";
                // Emissao is "P" when a branch emitted the document and "T" otherwise. StatusSEFAZ
                // is "" rather than "ER" when there is no code at all.
                mvxml.Emissao = souEUmaFilial ? "P" : "T";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = DateTime.Now.Date;
                mvxml.StatusSEFAZ = OK ? "OK" : (Util.StringVaziaNulaEmBranco(cStat) ? "" : "ER");
                mvxml.CodigoSEFAZ = cStat;
                mvxml.MensagemSEFAZ = xMotivo.Trim();
                mvxml.DataEmissao = DataEmissao;
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = cnpjEmitente;
                mvxml.TextoXML = conteudoXml;
                // The branch code falls back to parsing the XML as an NF-e. Text that does not
                // parse that way throws, and the catch returns false.
                mvxml.CodFilial = !Util.StringVaziaNulaEmBranco(codigoFilial) ? codigoFilial : RetornaCodigoFilialNFE(conteudoXml);
                // Only the "XML" record under the reply's key is looked up, and its Id is copied
                // without a blank check.
                MVXML mvxmlExistente = Util.StringVaziaNulaEmBranco(retornoDfe.ChNFe) ? null : LerPorChave(retornoDfe.ChNFe);
                if (mvxmlExistente != null)
                {
                    mvxml.Id = mvxmlExistente.Id;
                }
                Grava(mvxml, true);
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao consistir erro de um retornoDfe na transmissão de uma movimentação." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }

        }
        /// <summary>
        /// Dispatcher for transmission replies. "XML" goes to the RetornoDfe NF-e converter and
        /// "INUT" returns null. Any other value is treated as an event code, and the normalised Xml
        /// is parsed by the event converter, which logs and returns null when normalisation failed.
        /// </summary>
        public MVXML ConverteXMLParaMVXML(RetornoDfe retornoDfe, MV nota, string tipoXML = "XML", int idMVXML = 0)
        {
            string idMetodo = "ConverteXMLParaMVXML";

            if (retornoDfe == null)
            {
                AdicionaErro("Não foi possível conveter nfe serviço. Retorno DFE nulo ou inválido.", idMetodo);
                return null;
            }

            if (nota == null)
            {
                AdicionaErro("Não foi possível converter nfe serviço. MV nulo ou inválido.", idMetodo);
                return null;
            }

            try
            {
                MVXML retorno = null;
                switch (tipoXML)
                {
                    case "XML":
                        retorno = ConverteXmlNfeParaMVXML(retornoDfe, nota);
                        break;
                    case "INUT":
                        break;
                    default:
                        string conteudoXml = RetornaConteudoXmlArquivoXML(retornoDfe.Xml);
                        retorno = ConverteXmlEventoParaMVXML(conteudoXml);
                        break;
                }

                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml para mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Convenience overload that forwards with idMV and idMVXML set to 0.
        /// </summary>
        public MVXML ConverteXMLParaMVXML(string conteudoOuArquivoXML, string codigoFilial, string tipoXML, string codigoSefaz, string mensagemSefaz)
        {
            string idMetodo = "ConverteXMLParaMVXML";

            try
            {
                return ConverteXMLParaMVXML(conteudoOuArquivoXML, codigoFilial, 0, 0, tipoXML, codigoSefaz, mensagemSefaz);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml para mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Dispatcher for text or paths. Content containing "cteProc" anywhere is forced to "CTe"
        /// whatever tipoXML says. Otherwise "XML" goes to the NF-e converter, which also routes
        /// service invoices, "INUT" goes to the void converter, and any other value, for example
        /// "110111", goes to the event converter. Blank input logs an error, and a failed
        /// normalisation returns null with the helper's message.
        /// </summary>
        public MVXML ConverteXMLParaMVXML(string conteudoOuArquivoXML, string codigoFilial = "", int idMV = 0, int idMVXML = 0, string tipoXML = "XML", string codigoSefaz = "", string mensagemSefaz = "")
        {
            string idMetodo = "ConverteXMLParaMVXML";

            if (Util.StringVaziaNulaEmBranco(conteudoOuArquivoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml para MVXML. Conteúdo inválido.", idMetodo);
                return null;
            }

            string conteudoXml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
            if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;

            if (conteudoXml.Contains("cteProc")) tipoXML = "CTe";

            try
            {
                MVXML MVXML = null;
                switch (tipoXML)
                {
                    case "XML":
                        MVXML = ConverteXmlNfeParaMVXML(conteudoXml, codigoFilial, idMV, idMVXML, tipoXML, codigoSefaz, mensagemSefaz);
                        break;
                    case "INUT":
                        MVXML = ConverteXmlInutNfeParaMVXML(conteudoXml);
                        break;
                    case "CTe":
                        MVXML = ConverteXmlNfeParaCTe(conteudoXml);
                        break;
                    default:
                        MVXML = ConverteXmlEventoParaMVXML(conteudoXml);
                        break;
                }

                return MVXML;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml para mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Service invoices are not read into a library class. ExtractChildTags flattens the XML
        /// into "grandparent.parent.leaf=&gt;value" lines, and XmlToClass reads them back through
        /// substring keys. Codes come from the arguments, else from the first cStat and xMotivo
        /// elements, else "". CNPJs, name, date and the verification code used as ChaveNFe all come
        /// from the flattened lines, and the series defaults to "A".
        /// </summary>
        public MVXML ConverteXmlNfeServicoParaMVXML(string conteudoOuArquivoXML, string codigoFilial = "", int idMV = 0, int idMVXML = 0, string tipoXML = "XML", string codigoSefaz = "", string mensagemSefaz = "")
        {
            string idMetodo = "ConverteXmlNfeServicoParaMVXML";

            if (Util.StringVaziaNulaEmBranco(conteudoOuArquivoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml servico para MVXML. Conteúdo inválido.", idMetodo);
                return null;
            }
            try
            {
                string conteudoXml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
                if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;


                List<string> tags = ExtractChildTags(conteudoXml);
                var retornoServico = XmlToClass(tags);
                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(conteudoXml);


                codigoSefaz = !Util.StringVaziaNulaEmBranco(codigoSefaz) ? codigoSefaz : xmlDocument.GetElementsByTagName("cStat")?.Item(0)?.InnerText;
                codigoSefaz ??= "";
                mensagemSefaz = !Util.StringVaziaNulaEmBranco(mensagemSefaz) ? mensagemSefaz : xmlDocument.GetElementsByTagName("xMotivo")?.Item(0)?.InnerText;
                mensagemSefaz ??= "";

                // If XmlToClass found neither a number nor a verification code, these fields hold
                // its preview placeholders. The emitter CNPJ then cannot match a branch, so only a
                // blank or branch recipient lets the conversion go on.
                string cnpjEmitente = retornoServico.PrestadorServico.IdentificacaoPrestador.Cnpj;
                string nomeEmitente = retornoServico.PrestadorServico.RazaoSocial;
                string cnpjDestinatario = retornoServico.TomadorServico.IdentificacaoTomador.CpfCnpj;
                DateTime DataEmissao = retornoServico.DataEmissao;
                string chaveNFe = retornoServico.CodigoVerificacao;
                // GetTagInt64 yields 0 for a missing or unparsable number, so this text is "0" in
                // that case rather than blank. A 15-character number keeps its first four
                // characters and characters 11 to 14: "123456789012345" becomes "12342345".
                string numero = !Util.StringVaziaNulaEmBranco(retornoServico.Numero.ToString()) ? retornoServico.Numero.ToString() : "";

                if (numero.Length == 15)
                    numero = numero.Substring(0, 4) + numero.Substring(11, 4);

                string serie = !Util.StringVaziaNulaEmBranco(retornoServico.IdentificacaoRps.Serie) ? retornoServico.IdentificacaoRps.Serie : "A";

                bool OK = codigoSefaz.ToUpper().Contains("OK") || mensagemSefaz.ToUpper().Contains("OK");
                bool souEUmaFilial = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                bool euSouODestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;
                if (!souEUmaFilial && (!Util.StringVaziaNulaEmBranco(cnpjDestinatario) && !euSouODestinatario))
                {
                    AdicionaErro("O documento selecionado não foi emitido por/para sua lista de filiais.");
                    return null;
                }

                MVXML mvxml = new MVXML();
                mvxml.Id = idMVXML;
                mvxml.ChaveNFe = chaveNFe;
                mvxml.Evento = Util.StringVaziaNulaEmBranco(tipoXML) ? "XML" : tipoXML;
                mvxml.IdNota = idMV;
                mvxml.Evolucao = OK ? "P" : "F";
                mvxml.Emissao = souEUmaFilial ? "P" : "T";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = DateTime.Now.Date;
                mvxml.StatusSEFAZ = OK ? "OK" : (Util.StringVaziaNulaEmBranco(codigoSefaz) ? "" : "ER");
                mvxml.CodigoSEFAZ = codigoSefaz;
                mvxml.MensagemSEFAZ = mensagemSefaz.Trim();
                mvxml.DataEmissao = DataEmissao;
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = cnpjEmitente;
                mvxml.TextoXML = conteudoXml;
                mvxml.CodFilial = !Util.StringVaziaNulaEmBranco(codigoFilial) ? codigoFilial : RetornaCodigoFilialNFE(conteudoXml);
                mvxml.NumeroNota = numero;
                mvxml.SerieNota = serie;
                mvxml.NomeEmitente = nomeEmitente;

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml de nota de serviço para mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Overload for a transmission reply. Only the invoice number is read from the XML. CNPJs,
        /// names, date, series and branch come from nota, and the key comes from ChNFe. Both
        /// codigoSefaz and mensagemSefaz are Resultado's enum name, and OK tests that name for
        /// "OK". ExtractChildTags and XmlToClass still run over the XML, so structure they cannot
        /// walk makes the conversion fail.
        /// </summary>
        public MVXML ConverteXmlNfeServicoParaMVXML(RetornoDfe retornoDfe, MV nota, int idMVXML = 0)
        {
            string idMetodo = "ConverteXmlNfeServicoParaMVXML";

            if (retornoDfe == null)
            {
                AdicionaErro("Não foi possível conveter nfe serviço. Retorno DFE nulo ou inválido.", idMetodo);
                return null;
            }

            if (nota == null)
            {
                AdicionaErro("Não foi possível converter nfe serviço. MV nulo ou inválido.", idMetodo);
                return null;
            }

            if (Util.StringVaziaNulaEmBranco(retornoDfe.Xml))
            {
                AdicionaErro("Não foi possível gravar conteúdo xml. Conteúdo XML inválido.", idMetodo);
                return null;
            }

            try
            {
                string conteudoXml = RetornaConteudoXmlArquivoXML(retornoDfe.Xml);
                if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;

                List<string> tags = ExtractChildTags(conteudoXml);
                var retornoServico = XmlToClass(tags);

                string codigoSefaz = retornoDfe?.Resultado.ToString() ?? "";
                string mensagemSefaz = retornoDfe?.Resultado.ToString() ?? "";

                string codigoFilial = nota.Filial.Codigo;
                string cnpjEmitente = nota.Filial.CNPJ;
                string nomeEmitente = nota.Filial.Nome;
                string cnpjDestinatario = nota.Agente.CNPJ;
                DateTime DataEmissao = nota.DataEmissao;
                string chaveNFe = retornoDfe.ChNFe;
                // ExtraiTagXml returns the first leaf named "Numero" in document order, whatever
                // its parent. A 15-character value is shortened as in the text overload, and an
                // empty one falls back to "nNFSe".
                string numero = ExtraiTagXml(conteudoXml, "Numero");
                if (numero.Length == 15) numero = numero.Substring(0, 4) + numero.Substring(11, 4);
                if (numero == "") numero = ExtraiTagXml(conteudoXml, "nNFSe");

                string serie = nota.Serie.Codigo;

                bool OK = retornoDfe.Resultado.ToString().ToUpper().Contains("OK");
                bool souEUmaFilial = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                bool euSouODestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;
                if (!souEUmaFilial && (!Util.StringVaziaNulaEmBranco(cnpjDestinatario) && !euSouODestinatario))
                {
                    AdicionaErro("O documento selecionado não foi emitido por/para sua lista de filiais.");
                    return null;
                }

                MVXML mvxml = new MVXML();
                mvxml.Id = idMVXML;
                mvxml.ChaveNFe = chaveNFe;
                mvxml.Evento = "XML";
                mvxml.IdNota = nota.Seq;
                mvxml.Evolucao = OK ? "P" : "F";
                mvxml.Emissao = souEUmaFilial ? "P" : "T";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = DateTime.Now.Date;
                mvxml.StatusSEFAZ = OK ? "OK" : (Util.StringVaziaNulaEmBranco(codigoSefaz) ? "" : "ER");
                mvxml.CodigoSEFAZ = codigoSefaz;
                mvxml.MensagemSEFAZ = mensagemSefaz.Trim();
                mvxml.DataEmissao = DataEmissao;
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = cnpjEmitente;
                mvxml.TextoXML = conteudoXml;
                mvxml.CodFilial = !Util.StringVaziaNulaEmBranco(codigoFilial) ? codigoFilial : RetornaCodigoFilialNFE(conteudoXml);
                mvxml.NumeroNota = numero;
                mvxml.SerieNota = serie;
                mvxml.NomeEmitente = nomeEmitente;

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml de nota de serviço para mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Converter for a transmitted NF-e or NFC-e, with the model found by substring.
        /// "&lt;mod&gt;55&lt;/mod&gt;" loads an nfeProc or, failing that, a bare NFe with an empty
        /// protocol; "&lt;mod&gt;65&lt;/mod&gt;" does the same through FuncoesXml. Otherwise XML
        /// containing "&lt;NFSE" in any case goes to the service converter, and anything else is
        /// refused. retornoDfe is dereferenced before the try, so it must be non-null, as the
        /// dispatching overload ensures.
        /// </summary>
        public MVXML ConverteXmlNfeParaMVXML(RetornoDfe retornoDfe, MV nota, int idMVXML = 0)
        {
            string idMetodo = "ConverteXmlNfeParaMVXML";

            if (Util.StringVaziaNulaEmBranco(retornoDfe.Xml))
            {
                AdicionaErro($"Não foi possível retornar conteudo xml do retorno dfe - nota seq.: {nota.Seq}. {nota.Serie.Codigo} - {nota.Numero} (série - num)");
                return null;
            }

            try
            {
                string conteudoXml = RetornaConteudoXmlArquivoXML(retornoDfe.Xml);
                if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;

                NFe.Classes.nfeProc proc = null;
                // This is a substring test, not parsing: text containing "<mod>55</mod>" anywhere
                // is treated as model 55 even if it also contains "<mod>65</mod>".
                if (conteudoXml.Contains("<mod>55</mod>"))
                {
                    try
                    {
                        proc = ExtNfeProc.CarregarDeXmlString(new nfeProc(), conteudoXml);
                    }
                    catch
                    {
                        proc = new nfeProc { NFe = ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), conteudoXml, false), protNFe = new protNFe() };
                    }
                }
                else if (conteudoXml.Contains("<mod>65</mod>"))
                {
                    try
                    {
                        proc = DFe.Utils.FuncoesXml.XmlStringParaClasse<NFe.Classes.nfeProc>(conteudoXml, false);
                    }
                    catch
                    {
                        NFe.Classes.NFe nfe = DFe.Utils.FuncoesXml.XmlStringParaClasse<NFe.Classes.NFe>(conteudoXml, false);
                        proc = new NFe.Classes.nfeProc { NFe = nfe };
                    }
                }
                else
                {
                    // The upper-cased comparison accepts "<Nfse", "<NFSe" and any other casing of
                    // the tag.
                    if (conteudoXml.ToUpper().Contains("<NFSE"))
                    {
                        return ConverteXmlNfeServicoParaMVXML(retornoDfe, nota, idMVXML);
                    }
                    else
                    {
                        AdicionaErro("Erro ao converter xml para mvxml. Documento xml não é uma nfe ou nfce.");
                        return null;
                    }
                }

                // The parsed document is read here only for the model, and this throws if the load
                // produced no infNFe. Codes, names, number and series all come from retornoDfe and
                // nota.
                string mod = proc.NFe.infNFe.ide.mod.ToString();

                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(conteudoXml);

                string codigoSefaz = retornoDfe.CStat;
                string mensagemSefaz = retornoDfe.XMotivo ?? "";
                // Erro is appended after "- ": XMotivo "M" and Erro "E" give "M- E".
                mensagemSefaz += !Util.StringVaziaNulaEmBranco(retornoDfe.Erro) ? "- " + retornoDfe.Erro : "";

                string cnpjEmitente = nota.Filial.CNPJ;
                string nomeEmitente = nota.Filial.Nome;
                string cnpjDestinatario = nota.Agente.CNPJ; ;
                DateTime DataEmissao = nota.DataEmissao;
                DateTime horaAgora = DateTime.Now;
                DataEmissao.AddHours(horaAgora.Hour);
                DataEmissao.AddMinutes(horaAgora.Minute);

                string chave = retornoDfe.ChNFe;
                string numero = nota.Numero.ToString();
                string serie = nota.Serie.Codigo;

                // OK requires one of two fixed phrases in the reason text. Any other wording
                // stores "ER" when a code is present, or "" when it is not.
                bool OK = mensagemSefaz.Contains("Autorizado o uso da NF-e") || mensagemSefaz.Contains("Evento registrado e vinculado a NF-e");
                bool souEUmaFilial = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                bool euSouODestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;
                if (!souEUmaFilial && (!Util.StringVaziaNulaEmBranco(cnpjDestinatario) && !euSouODestinatario))
                {
                    AdicionaErro("O documento selecionado não foi emitido por/para sua lista de filiais.");
                    return null;
                }

                MVXML mvxml = new MVXML();
                mvxml.Id = idMVXML;
                mvxml.ChaveNFe = chave;
                mvxml.Evento = "XML";
                mvxml.IdNota = nota.Seq;
                mvxml.Evolucao = OK ? "P" : "F";
                mvxml.Emissao = souEUmaFilial ? "P" : "T";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = DateTime.Now.Date;
                mvxml.StatusSEFAZ = OK ? "OK" : (Util.StringVaziaNulaEmBranco(codigoSefaz) ? "" : "ER");
                mvxml.CodigoSEFAZ = codigoSefaz;
                mvxml.MensagemSEFAZ = mensagemSefaz.Trim();
                mvxml.DataEmissao = DataEmissao;
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = cnpjEmitente;
                mvxml.TextoXML = conteudoXml;
                mvxml.CodFilial = !Util.StringVaziaNulaEmBranco(nota.Filial.Codigo) ? nota.Filial.Codigo : RetornaCodigoFilialNFE(conteudoXml);
                mvxml.NumeroNota = numero;
                mvxml.SerieNota = serie;
                mvxml.NomeEmitente = nomeEmitente;

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml utilizando a biblioteca." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Converter for CT-e. A link to the branches is looser than for NF-e: the emitter, the
        /// sender (rem) or the recipient being a branch is enough. When a "CTe" record for the key
        /// is already stored, it is returned as read, so a following Grava rewrites it with its own
        /// data. Otherwise the branch code is chosen in the order emitter, sender, recipient. OK
        /// means cStat "100".
        /// </summary>
        public MVXML ConverteXmlNfeParaCTe(string conteudoOuArquivoXML)
        {
            string idMetodo = "ConverteXmlNfeParaCTe";

            if (Util.StringVaziaNulaEmBranco(conteudoOuArquivoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml CTe para MVXML. Conteúdo inválido.", idMetodo);
                return null;
            }

            try
            {
                string conteudoXml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
                if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;

                CTe.Classes.cteProc cteProc = ConverteXMLParaCTeProc(conteudoXml);


                // protCTe, rem and dest are read without null checks, so a CT-e lacking any of
                // those groups throws and the catch returns null.
                string codigoSefaz = cteProc.protCTe.infProt.cStat.ToString() ?? "";
                string mensagemSefaz = cteProc.protCTe.infProt.xMotivo ?? "";
                string cnpjEmitente = cteProc.CTe.infCte.emit.CNPJ ?? "";
                string nomeEmitente = cteProc.CTe.infCte.emit.xNome ?? "";
                string cnpjRemetente = cteProc.CTe.infCte.rem.CNPJ ?? "";
                string cnpjDestinatario = cteProc.CTe.infCte.dest.CNPJ ?? "";
                DateTime DataEmissao = Util.ConverteParaData(cteProc.CTe.infCte.ide.dhEmi);
                string chaveNFeDocTransportado = cteProc.CTe.infCte.infCTeNorm == null || cteProc.CTe.infCte.infCTeNorm.infDoc.infNFe.Count == 0 ? "" : cteProc.CTe.infCte.infCTeNorm.infDoc.infNFe[0].chave;
                string chaveNFe = cteProc.protCTe.infProt.chCTe;
                string numero = cteProc.CTe.infCte.ide.nCT.ToString();
                string serie = cteProc.CTe.infCte.ide.serie.ToString();

                bool OK = codigoSefaz == "100";
                bool souEUmaFilial = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                bool euSouORemetente = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjRemetente) > -1;
                bool euSouODestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;
                if (!souEUmaFilial && !euSouORemetente && !euSouODestinatario)
                {
                    AdicionaErro("O documento selecionado não tem relação com a sua lista de filiais.");
                    return null;
                }

                String filialCNPJ;
                MVXML mvxml = new MVXML();

                // The stored record, when present, is returned before any branch code or movement
                // id is worked out.
                if (Existe(chaveNFe, "CTe"))
                {
                    mvxml = LerPorChave(chaveNFe, "CTe");
                    return mvxml;
                }

                filialCNPJ = "";
                string codigoFilial = "";
                if (souEUmaFilial)
                {
                    filialCNPJ = cnpjEmitente;
                    // Both Comum lists must agree. A CNPJ present in ListaFiliaisCNPJ but missing
                    // from ListaCodigoCNPJNomeFiliais makes FirstOrDefault return null, so the
                    // .Codigo access throws and the method returns null through the catch.
                    codigoFilial = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == filialCNPJ).Codigo;
                }
                else if (euSouORemetente)
                {
                    filialCNPJ = cnpjRemetente;
                    codigoFilial = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == filialCNPJ).Codigo;
                }
                else if (euSouODestinatario)
                {
                    filialCNPJ = cnpjDestinatario;
                    codigoFilial = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == filialCNPJ).Codigo;
                }

                //---meus dados
                int idMV = LerIdNota(chaveNFe);
                // idMV, read just above, is the movement found for the CT-e key with "SAI" passed
                // to the data layer, or -1 when that lookup failed.
                mvxml.Id = 0;
                mvxml.ChaveNFe = chaveNFe;
                mvxml.Evento = "CTe";
                mvxml.IdNota = idMV;
                mvxml.Evolucao = OK ? "P" : "F";
                mvxml.Emissao = souEUmaFilial ? "P" : "T";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = DateTime.Now.Date;
                mvxml.StatusSEFAZ = OK ? "OK" : (Util.StringVaziaNulaEmBranco(codigoSefaz) ? "" : "ER");
                mvxml.CodigoSEFAZ = codigoSefaz;
                mvxml.MensagemSEFAZ = mensagemSefaz.Trim();
                mvxml.DataEmissao = DataEmissao;
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = cnpjEmitente;
                mvxml.TextoXML = conteudoXml;
                mvxml.CodFilial = codigoFilial;
                mvxml.NumeroNota = numero;
                mvxml.SerieNota = serie;
                mvxml.NomeEmitente = nomeEmitente;

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml CTe utilizando a biblioteca." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Converter for NF-e or NFC-e text or paths. Detection runs in the order
        /// "&lt;mod&gt;55&lt;/mod&gt;", "&lt;mod&gt;65&lt;/mod&gt;", "&lt;Nfse" (case-sensitive
        /// here) and "&lt;cteProc", with service invoices and CT-e handed to their own converters.
        /// Identity data comes from the parsed document: emitter CNPJ or CPF, name, dhEmi, number,
        /// series, and a key taken from infNFe.Id.
        /// </summary>
        public MVXML ConverteXmlNfeParaMVXML(string conteudoOuArquivoXML, string codigoFilial = "", int idMV = 0, int idMVXML = 0, string tipoXML = "XML", string codigoSefaz = "", string mensagemSefaz = "")
        {
            string idMetodo = "ConverteXmlNfeParaMVXML";

            if (Util.StringVaziaNulaEmBranco(conteudoOuArquivoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml nfe para MVXML. Conteúdo inválido.", idMetodo);
                return null;
            }

            try
            {
                string conteudoXml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
                if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;

                NFe.Classes.nfeProc proc = null;
                if (conteudoXml.Contains("<mod>55</mod>"))
                {
                    proc = ConverteXMLParaNFeProc(conteudoXml);
                }
                else if (conteudoXml.Contains("<mod>65</mod>"))
                {
                    try
                    {
                        proc = DFe.Utils.FuncoesXml.XmlStringParaClasse<NFe.Classes.nfeProc>(conteudoXml, false);
                    }
                    catch
                    {
                        NFe.Classes.NFe nfe = DFe.Utils.FuncoesXml.XmlStringParaClasse<NFe.Classes.NFe>(conteudoXml, false);
                        proc = new NFe.Classes.nfeProc { NFe = nfe };
                    }
                }
                else if (conteudoXml.Contains("<Nfse"))
                {
                    return ConverteXmlNfeServicoParaMVXML(conteudoXml, codigoFilial, idMV, idMVXML, "XML", codigoSefaz, mensagemSefaz);
                }
                else if (conteudoXml.Contains("<cteProc"))
                {
                    return ConverteXmlNfeParaCTe(conteudoXml);
                }
                else
                {
                    AdicionaErro("Erro ao converter xml para mvxml. Documento xml não é uma nfe ou nfce.");
                    return null;
                }

                string mod = proc.NFe.infNFe.ide.mod.ToString();

                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(conteudoXml);

                // Codes come from the arguments, then from the first cStat and xMotivo elements,
                // and then from the substring checks below, which run only while the value is
                // still blank.
                codigoSefaz = !Util.StringVaziaNulaEmBranco(codigoSefaz) ? codigoSefaz : xmlDocument.GetElementsByTagName("cStat")?.Item(0)?.InnerText;
                codigoSefaz ??= "";
                mensagemSefaz = !Util.StringVaziaNulaEmBranco(mensagemSefaz) ? mensagemSefaz : xmlDocument.GetElementsByTagName("xMotivo")?.Item(0)?.InnerText;
                mensagemSefaz ??= "";

                if (Util.StringVaziaNulaEmBranco(codigoSefaz))
                {
                    // Later checks win: content holding both "<cStat>100" and "<cStat>135</cStat>"
                    // ends with "135".
                    if (xmlDocument.InnerXml.Contains("<cStat>100")) codigoSefaz = "100";
                    if (xmlDocument.InnerXml.Contains("<cStat>135</cStat>")) codigoSefaz = "135";
                    if (xmlDocument.InnerXml.Contains("<cStat>136</cStat>")) codigoSefaz = "136";
                }

                if (Util.StringVaziaNulaEmBranco(mensagemSefaz))
                {
                    if (xmlDocument.InnerXml.Contains("<xMotivo>Autorizado o us")) mensagemSefaz = "Autorizado o uso da NF-e";
                    if (xmlDocument.InnerXml.Contains("<xMotivo>Evento registrado")) mensagemSefaz = "Evento registrado e vinculado a NF-e";
                }

                // A note issued under a CPF uses the CPF as emitter. A missing dest leaves the
                // recipient "", so it cannot cause a refusal.
                string cnpjEmitente = proc.NFe.infNFe.emit.CNPJ ?? proc.NFe.infNFe.emit.CPF;
                string nomeEmitente = proc.NFe.infNFe.emit.xNome;
                string cnpjDestinatario = proc.NFe.infNFe?.dest?.CNPJ ?? "";
                DateTime dataEmissao = proc.NFe.infNFe.ide.dhEmi.DateTime;

                // SubstituiNaString is given "nfe", an empty replacement and IgnoreCase to derive
                // the stored key from infNFe.Id.
                string chaveNFe = Util.SubstituiNaString(proc.NFe.infNFe.Id, "nfe", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string numero = proc.NFe.infNFe.ide.nNF.ToString();
                string serie = proc.NFe.infNFe.ide.serie.ToString();

                bool OK = mensagemSefaz.Contains("Autorizado o uso da NF-e") || mensagemSefaz.Contains("Evento registrado e vinculado a NF-e");
                bool souEUmaFilial = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                bool euSouODestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;
                if (!souEUmaFilial && (!Util.StringVaziaNulaEmBranco(cnpjDestinatario) && !euSouODestinatario))
                {
                    AdicionaErro("O documento selecionado não foi emitido por/para sua lista de filiais.");
                    return null;
                }

                string filialCNPJ = souEUmaFilial ? cnpjEmitente : cnpjDestinatario;
                // The codigoFilial argument is always replaced here by the code for the emitter,
                // or for the recipient when the emitter is not a branch. When no entry is found,
                // the .Codigo access throws and the catch returns null. The RetornaCodigoFilialNFE
                // fallback below runs only when the entry found has a blank Codigo.
                codigoFilial = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == filialCNPJ).Codigo;

                MVXML mvxml = new MVXML();
                mvxml.Id = idMVXML;
                mvxml.ChaveNFe = chaveNFe;
                mvxml.Evento = tipoXML;
                mvxml.IdNota = idMV;
                mvxml.Evolucao = OK ? "P" : "F";
                mvxml.Emissao = souEUmaFilial ? "P" : "T";
                mvxml.AceiteDestinatario = "N";
                mvxml.DataAceite = DateTime.Now.Date;
                mvxml.StatusSEFAZ = OK ? "OK" : (Util.StringVaziaNulaEmBranco(codigoSefaz) ? "" : "ER");
                mvxml.CodigoSEFAZ = codigoSefaz;
                mvxml.MensagemSEFAZ = mensagemSefaz.Trim();
                mvxml.DataEmissao = dataEmissao;
                mvxml.DataGravacao = DateTime.Now;
                mvxml.CNPJEmitente = cnpjEmitente;
                mvxml.TextoXML = conteudoXml;
                mvxml.CodFilial = !Util.StringVaziaNulaEmBranco(codigoFilial) ? codigoFilial : RetornaCodigoFilialNFE(conteudoXml);
                mvxml.NumeroNota = numero;
                mvxml.SerieNota = serie;
                mvxml.NomeEmitente = nomeEmitente;

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml utilizando a biblioteca." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Converter for a processed NF-e event. The root must carry an xmlns attribute, or the
        /// read throws and null is returned. The first infEvento Id must be non-blank. Success
        /// means the first cStat parses below 200: "135" succeeds and "573" does not. The MVXML
        /// constructor receives tpEvento as the event code and the serialised document as the text.
        /// </summary>
        public MVXML ConverteXmlEventoParaMVXML(string conteudoOuArquivoXML)
        {
            string idMetodo = "ConverteXmlEventoParaMVXML";

            if (Util.StringVaziaNulaEmBranco(conteudoOuArquivoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml evento para MVXML. Conteúdo inválido.", idMetodo);
                return null;
            }

            try
            {
                string conteudoXml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
                if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;

                XmlDocument xmlDoc = Util.Arquivo.LeXML(conteudoXml);
                if (xmlDoc == null)
                {
                    AdicionaErro("Erro ao converter conteúdo xml para MVXML. Conversão para xmldoc retornou nulo.", idMetodo);
                    return null;
                }

                string nomeClasse = "procEventoNFe";
                string nameSpace = xmlDoc.DocumentElement.Attributes["xmlns"].Value;

                XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
                manager.AddNamespace("nspc", nameSpace);

                // Only the first infEvento, tpEvento and descEvento are read, and a missing
                // tpEvento gives "XML".
                string chave = xmlDoc.GetElementsByTagName("infEvento")?.Item(0)?.Attributes["Id"].InnerText ?? "";
                string tipoEvento = xmlDoc.GetElementsByTagName("tpEvento")?.Item(0)?.InnerText ?? "XML";
                string descricaoEvento = xmlDoc.GetElementsByTagName("descEvento")?.Item(0)?.InnerText ?? "XML";

                if (Util.StringVaziaNulaEmBranco(chave))
                {
                    AdicionaErro("Erro ao converter conteúdo xml para MVXML. Conteúdo xml não é de um evento.", idMetodo);
                    return null;
                }

                string cnpjEmitente = xmlDoc.SelectSingleNode($"/nspc:{nomeClasse}/nspc:evento/nspc:infEvento/nspc:CNPJ", manager)?.InnerText ?? "";
                // The emitter CNPJ is read by the path procEventoNFe/evento/infEvento/CNPJ in the
                // root namespace, so any other root name leaves it "". The CNPJ must also have an
                // entry in ListaCodigoCNPJNomeFiliais; without one, .Nome throws and the catch
                // returns null.
                string nomeFilial = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjEmitente).Nome;

                string cnpjFilial = "";
                string codigoFilial = "";
                // dhEvento supplies the emission date. A missing cStat becomes "ERR", and a
                // missing xMotivo or chNFe becomes "".
                DateTime dataEmissao = Util.ConverteParaData(xmlDoc.GetElementsByTagName("dhEvento")?.Item(0)?.InnerText ?? "");
                string sStatus = xmlDoc.GetElementsByTagName("cStat")?.Item(0)?.InnerText ?? "ERR";
                string mensagemMotivo = xmlDoc.GetElementsByTagName("xMotivo")?.Item(0)?.InnerText ?? "";
                string chaveNFe = xmlDoc.GetElementsByTagName("chNFe")?.Item(0)?.InnerText ?? "";
                codigoFilial = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjEmitente).Codigo;
                bool sucesso = Util.ConverteParaInteiro(sStatus) < 200;

                MVXML mvxml = new MVXML(tipoEvento, cnpjEmitente, chaveNFe, dataEmissao, codigoFilial, sucesso, sStatus, mensagemMotivo, xmlDoc.OuterXml);

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml de evento para mvxml." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Builds a record with no XML text for events known only from a service reply, as
        /// GravaEventoManifestacao does. Every value goes straight to the MVXML constructor.
        /// </summary>
        public MVXML ConverteXmlEventoSemConteudoXMLParaMVXML(string codigoEvento, string cnpjFilial, string chaveDFE, DateTime dataEmissao, string codigoFilial, bool sucesso, string codigoSefaz, string mensagemSefaz)
        {
            return new MVXML(codigoEvento, cnpjFilial, chaveDFE, dataEmissao, codigoFilial, sucesso, codigoSefaz, mensagemSefaz);
        }
        /// <summary>
        /// Converter for a processed number void. The root must carry xmlns and be ProcInutNFe for
        /// the CNPJ path to match. The event is always "INUT", the date comes from dhRecbto, and
        /// success is a first cStat below 200, as for events. The record is built without text and
        /// then given the normalised XML.
        /// </summary>
        public MVXML ConverteXmlInutNfeParaMVXML(string conteudoOuArquivoXML)
        {
            string idMetodo = "ConverteXmlEventoParaMVXML";

            if (Util.StringVaziaNulaEmBranco(conteudoOuArquivoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml inutilização para MVXML. Conteúdo inválido.", idMetodo);
                return null;
            }

            try
            {
                string conteudoXml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
                if (Util.StringVaziaNulaEmBranco(conteudoXml)) return null;

                XmlDocument xmlDoc = Util.Arquivo.LeXML(conteudoXml);
                if (xmlDoc == null)
                {
                    AdicionaErro("Erro ao converter conteúdo xml para MVXML. Conversão para xmldoc retornou nulo.", idMetodo);
                    return null;
                }

                string nomeClasse = "ProcInutNFe";
                string nameSpace = xmlDoc.DocumentElement.Attributes["xmlns"].Value;

                XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
                manager.AddNamespace("nspc", nameSpace);

                string chave = xmlDoc.GetElementsByTagName("infInut")?.Item(0)?.Attributes["Id"].InnerText ?? "";
                string tipoEvento = "INUT";
                string descricaoEvento = xmlDoc.GetElementsByTagName("xJust")?.Item(0)?.InnerText ?? "";

                if (Util.StringVaziaNulaEmBranco(chave))
                {
                    AdicionaErro("Erro ao converter conteúdo xml para MVXML. Conteúdo xml não é de uma inutilização.", idMetodo);
                    return null;
                }

                string cnpjEmitente = xmlDoc.SelectSingleNode($"/nspc:{nomeClasse}/nspc:inutNFe/nspc:infInut/nspc:CNPJ", manager)?.InnerText ?? "";
                DateTime dataEmissao = Util.ConverteParaData(xmlDoc.GetElementsByTagName("dhRecbto")?.Item(0)?.InnerText ?? "");
                string sStatus = xmlDoc.GetElementsByTagName("cStat")?.Item(0)?.InnerText ?? "ERR";
                string mensagemMotivo = xmlDoc.GetElementsByTagName("xMotivo")?.Item(0)?.InnerText ?? "";
                string chaveNFe = "";

                // Only an uppercase "ID" prefix is stripped: "ID123" gives "123", and any other Id
                // leaves the key "".
                if (chave.StartsWith("ID")) chaveNFe = chave.Substring(2, chave.Length - 2);

                string codigoFilial = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjEmitente).Codigo;
                bool sucesso = Util.ConverteParaInteiro(sStatus) < 200;

                MVXML mvxml = new MVXML(tipoEvento, cnpjEmitente, chaveNFe, dataEmissao, codigoFilial, sucesso, sStatus, mensagemMotivo);
                mvxml.TextoXML = conteudoXml;

                return mvxml;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml de inutilizacao Nfe para mvxml." + Environment.NewLine + ex.Message , idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Builds a movement from XML. Text with "&lt;mod&gt;55&lt;/mod&gt;" goes through
        /// ConverteXMLParaNFeProc and ConverteNFeProcParaMV, and text with "&lt;cteProc" goes
        /// through the CT-e pair. Anything else, NFC-e included, logs a refusal and returns null.
        /// </summary>
        public MV ConverteXMLParaMV(string conteudoOuArquivoXML)
        {
            string idMetodo = "ConverteXMLParaMV";

            try
            {
                conteudoOuArquivoXML = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
                if (Util.StringVaziaNulaEmBranco(conteudoOuArquivoXML)) return null;

                // The model-55 test runs first, so text containing both markers is handled as an
                // NF-e.
                if (conteudoOuArquivoXML.Contains("<mod>55</mod>"))
                {
                    nfeProc proc = ConverteXMLParaNFeProc(conteudoOuArquivoXML);
                    return ConverteNFeProcParaMV(proc);
                }
                else if (conteudoOuArquivoXML.Contains("<cteProc"))
                {
                    CTe.Classes.cteProc proc = ConverteXMLParaCTeProc(conteudoOuArquivoXML);
                    return ConverteCTeProcParaMV(proc);
                }

                AdicionaErro("Erro ao converter xml para mv. Documento xml não é uma nfe ou nfce.");
                return null;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml em MV." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        public MV ConverteCTeProcParaMV(CTe.Classes.cteProc cteProc)
        {
            string idMetodo = "ConverteCTeProcParaMV";

            try
            {
                MV retorno = new MV();

                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter CteProc para MV." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Copies series, number, emission date, key, notes and three ICMS totals, and uses today's
        /// date for DataEntSai. Each of freight, insurance and other charges above zero becomes an
        /// MVDespesa flagged "D" and "N". Example: vFrete 10, vSeg 0 and vOutro 2.5 give FRETE 10
        /// and OUTROS 2.5. Emitter, recipient and transport fields are read too, so an NFe without
        /// a dest or transp group throws and the method returns null.
        /// </summary>
        public MV ConverteNFeProcParaMV(nfeProc nfe)
        {
            string idMetodo = "ConverteNFeProcParaMV";

            try
            {
                MV retorno = new MV();

                retorno.Serie.Codigo = (nfe.NFe.infNFe.ide.serie.ToString() ?? "");
                retorno.Numero = Util.ConverteParaInteiro(nfe.NFe.infNFe.ide.nNF.ToString());
                retorno.DataEmissao = Util.ConverteParaData(nfe.NFe.infNFe.ide.dhEmi.ToString());
                retorno.DataEntSai = Util.DataAtual();
                // Only the exact text "NFe" is removed: Id "NFe123" becomes "123".
                retorno.ChaveNFE = nfe.NFe.infNFe.Id.ToString().Replace("NFe", "");
                retorno.Observacao = nfe?.NFe?.infNFe?.infAdic?.infCpl?.ToString() ?? "";
                retorno.Desconto = nfe.NFe.infNFe.total.ICMSTot.vDesc;
                retorno.Valor = nfe.NFe.infNFe.total.ICMSTot.vNF;
                retorno.VrMercadoria = nfe.NFe.infNFe.total.ICMSTot.vProd;

                if (nfe.NFe.infNFe.total.ICMSTot.vFrete > 0)
                {
                    MVDespesa despesa = new MVDespesa();
                    despesa.Codigo = "FRETE";
                    despesa.FlagDentroFora = "D";
                    despesa.Valor = nfe.NFe.infNFe.total.ICMSTot.vFrete;
                    despesa.FlagComercial = "N";
                    retorno.Despesas.Add(despesa);
                }
                if (nfe.NFe.infNFe.total.ICMSTot.vSeg > 0)
                {
                    MVDespesa despesa = new MVDespesa();
                    despesa.Codigo = "SEGURO";
                    despesa.FlagDentroFora = "D";
                    despesa.Valor = nfe.NFe.infNFe.total.ICMSTot.vSeg;
                    despesa.FlagComercial = "N";
                    retorno.Despesas.Add(despesa);
                }
                if (nfe.NFe.infNFe.total.ICMSTot.vOutro > 0)
                {
                    MVDespesa despesa = new MVDespesa();
                    despesa.Codigo = "OUTROS";
                    despesa.FlagDentroFora = "D";
                    despesa.Valor = nfe.NFe.infNFe.total.ICMSTot.vOutro;
                    despesa.FlagComercial = "N";
                    retorno.Despesas.Add(despesa);
                }

                string retornoEmitente_Razao = nfe.NFe.infNFe.emit.xNome.ToString() ?? "";
                string retornoEmitente_Fantasia = nfe.NFe.infNFe.emit?.xFant?.ToString() ?? "";
                string retornoEmitente_CNPJCPF = !Util.StringVaziaNulaEmBranco(nfe.NFe.infNFe.emit.CPF) ? nfe.NFe.infNFe.emit.CPF : nfe.NFe.infNFe.emit.CNPJ;
                string retornoEmitente_INSC = nfe.NFe.infNFe.emit.IE.ToString() ?? "";
                string retornoEmitente_End = nfe.NFe.infNFe.emit.enderEmit.xLgr.ToString() ?? "";
                int retornoEmitente_Numero = Util.ConverteParaInteiro(nfe.NFe.infNFe.emit.enderEmit.nro.ToString());
                string retornoEmitente_Bairro = nfe.NFe.infNFe.emit.enderEmit.xBairro.ToString() ?? "";
                string retornoEmitente_CodigoMunicipio = (nfe.NFe.infNFe.emit.enderEmit.cMun.ToString() ?? "");
                string retornoEmitente_Municipio = nfe.NFe.infNFe.emit.enderEmit.xMun.ToString() ?? "";
                string retornoEmitente_UF = nfe.NFe.infNFe.emit.enderEmit.UF.ToString() ?? "";
                string retornoEmitente_CEP = nfe.NFe.infNFe.emit.enderEmit.CEP.ToString() ?? "";
                string retornoEmitente_CodigoPais = nfe.NFe.infNFe.emit.enderEmit.cPais.ToString() ?? "";
                string retornoEmitente_Fone = nfe.NFe.infNFe.emit.enderEmit.fone?.ToString() ?? "";


                string retornoRemetente_CnpjCpf = !Util.StringVaziaNulaEmBranco(nfe.NFe.infNFe.dest.CPF) ? nfe.NFe.infNFe.dest.CPF : nfe.NFe.infNFe.dest.CNPJ;
                string retornoRemetente_Razao = nfe.NFe.infNFe.dest.xNome.ToString() ?? "";
                string retornoDestinatario_CnpjCpf = !Util.StringVaziaNulaEmBranco(nfe.NFe.infNFe.dest.CPF) ? nfe.NFe.infNFe.dest.CPF : nfe.NFe.infNFe.dest.CNPJ;
                string retornoDestinatario_INSC = nfe.NFe.infNFe.dest.IE.ToString() ?? "";
                string retornoDestinatario_Endereco = nfe.NFe.infNFe.dest.enderDest.xLgr.ToString() ?? "";
                int retornoDestinatario_Numero = Util.ConverteParaInteiro(nfe.NFe.infNFe.dest.enderDest.nro.ToString());
                string retornoDestinatario_Bairro = nfe.NFe.infNFe.dest.enderDest.xBairro.ToString() ?? "";
                string retornoDestinatario_CodigoMunicipio = nfe.NFe.infNFe.dest.enderDest.cMun.ToString() ?? "";
                string retornoDestinatario_Municipio = nfe.NFe.infNFe.dest.enderDest.xMun.ToString() ?? "";
                string retornoDestinatario_UF = nfe.NFe.infNFe.dest.enderDest.UF.ToString() ?? "";
                string retornoDestinatario_CEP = nfe.NFe.infNFe.dest.enderDest.CEP.ToString() ?? "";
                string retornoDestinatario_CodigoPais = nfe.NFe.infNFe.dest.enderDest.cPais.ToString() ?? "";
                string retornoDestinatario_Fone = nfe.NFe.infNFe.dest.enderDest.fone?.ToString() ?? "";

                string retornoTransportadora_ModFrete = nfe.NFe.infNFe.transp.modFrete.ToString();
                int retornoTransportadora_Qtd = nfe.NFe.infNFe.transp.vol.Count > 0 ? Util.ConverteParaInteiro((nfe.NFe.infNFe.transp.vol[0].qVol).ToString()) : 0;
                decimal retornoTransportadora_Peso = nfe.NFe.infNFe.transp.vol.Count > 0 ? Util.ConverteParaDecimal((nfe.NFe.infNFe.transp.vol[0].pesoB).ToString()) : 0;
                decimal retornoTransportadora_PesoLiq = nfe.NFe.infNFe.transp.vol.Count > 0 ? Util.ConverteParaDecimal((nfe.NFe.infNFe.transp.vol[0].pesoL).ToString()) : 0;

                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter NFeProc para MV." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Parses text containing "&lt;mod&gt;55&lt;/mod&gt;" into an nfeProc. It tries the full
        /// processed form first, then a bare NFe wrapped with an empty protNFe. When the second
        /// attempt fails, its message includes the inner exception's text. An exception without an
        /// inner one makes that line throw, and the outer catch logs its generic message instead.
        /// </summary>
        public nfeProc ConverteXMLParaNFeProc(string conteudoXML)
        {
            string idMetodo = "ConverteXMLParaNFeProc";

            try
            {
                nfeProc proc;

                if (Util.StringVaziaNulaEmBranco(conteudoXML))
                {
                    AdicionaErro("Conteudo XML inválido - nulo ou em branco.");
                    return null;
                }

                if (!conteudoXML.Contains("<mod>55</mod>"))
                {
                    AdicionaErro("XML não é de uma NFE.");
                    return null;
                }

                try
                {
                    proc = ExtNfeProc.CarregarDeXmlString(new nfeProc(), conteudoXML);
                }
                catch
                {
                    try
                    {
                        proc = new nfeProc
                        {
                            NFe = ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), conteudoXML, false),
                            protNFe = new protNFe()
                        };
                    }
                    catch (Exception ex)
                    {
                        AdicionaErro($"Erro ao converter conteudo xml em objeto NfeProc.{Environment.NewLine}" 
                            + ex.InnerException.Message + " " 
                            + ex.Message, idMetodo);
                        return null;
                    }
                }

                return proc;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml em objeto NfeProc." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Parses CT-e text into a cteProc after a plain "&lt;cteProc" substring check. Library
        /// errors end in the catch and return null.
        /// </summary>
        public CTe.Classes.cteProc ConverteXMLParaCTeProc(string conteudoXML)
        {
            string idMetodo = "ConverteXMLParaCTeProc";

            try
            {
                CTe.Classes.cteProc proc;

                if (Util.StringVaziaNulaEmBranco(conteudoXML))
                {
                    AdicionaErro("Conteudo XML inválido - nulo ou em branco.");
                    return null;
                }

                if (!conteudoXML.Contains("<cteProc"))
                {
                    AdicionaErro("XML não é de uma CTE.");
                    return null;
                }

                proc = CTe.Classes.cteProc.LoadXmlString(conteudoXML);

                return proc;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteudo xml em objeto CteProc." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Loads a document through Util.Arquivo.LeXML. Null input and the exact string "ivo=" are
        /// refused first, and a null load is logged as a failure.
        /// </summary>
        public XmlDocument RetornaXmlDocument(string caminhoOuConteudoXML)
        {
            string idMetodo = "RetornaXmlDocument";

            try
            {
                if (caminhoOuConteudoXML == null || caminhoOuConteudoXML == "ivo=")
                {
                    AdicionaErro("Caminho ou conteúdo xml nulo ou inválido = " + caminhoOuConteudoXML);
                    return null;
                }

                var xmlDocument = Util.Arquivo.LeXML(caminhoOuConteudoXML);
                if (xmlDocument == null)
                {
                    AdicionaErro("Erro ao retornar XmlDocument.");
                    return null;
                }

                return xmlDocument;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao retornar XmlDocument de arquivo xml {caminhoOuConteudoXML}.{Environment.NewLine}{ex.Message}", idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Normaliser used by most converters. The input goes through Util.Arquivo.LeXML and comes
        /// back as OuterXml, so later substring tests such as "&lt;mod&gt;55&lt;/mod&gt;" run on
        /// this serialised form. Blank input, a null document or an empty OuterXml give null with a
        /// message. An exception's message names the file through RetornaNomeArquivo.
        /// </summary>
        public string RetornaConteudoXmlArquivoXML(string caminhoArquivoOuConteudoXML)
        {
            string idMetodo = "RetornaConteudoXmlArquivoXML";

            if (Util.StringVaziaNulaEmBranco(caminhoArquivoOuConteudoXML))
            {
                AdicionaErro("Erro ao retornar conteudo xml. Caminho ou conteúdo do arquivo xml nulo ou em branco.");
                return null;
            }

            try
            {
                XmlDocument xmlDoc = Util.Arquivo.LeXML(caminhoArquivoOuConteudoXML);
                if (xmlDoc == null || Util.StringVaziaNulaEmBranco(xmlDoc.OuterXml))
                {
                    AdicionaErro("Erro ao retornar conteudo xml. Conversão para xmldoc retornou nulo.", idMetodo);
                    return null;
                }

                return xmlDoc.OuterXml;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao retornar XmlDocument do arquivo xml {Util.Arquivo.RetornaNomeArquivo(caminhoArquivoOuConteudoXML)}. Verifique o conteúdo do arquivo." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Returns the emitter CNPJ when it is a branch, else the recipient CNPJ when that is one,
        /// else null. There is no try block, so unparsable XML or an NFe without dest throws to the
        /// caller.
        /// </summary>
        public string RetornaCNPJFilialNFE(string conteudoXML)
        {
            var retornaNota = NFe.Utils.NFe.ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), conteudoXML, false);

            string cnpjEmitente = retornaNota.infNFe.emit.CNPJ;
            string cnpjDestinatario = retornaNota.infNFe.dest.CNPJ;

            bool souEUmaFilial = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
            bool euSouODestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;

            if (souEUmaFilial) return cnpjEmitente;
            else if (euSouODestinatario) return cnpjDestinatario;
            else return null;
        }
        /// <summary>
        /// Makes the same choice as RetornaCNPJFilialNFE but returns the branch code from
        /// ListaCodigoCNPJNomeFiliais. It throws to the caller on a parse failure, on a missing
        /// dest, or when the CNPJ is absent from the code list. The converters call it inside their
        /// own try blocks.
        /// </summary>
        public string RetornaCodigoFilialNFE(string conteudoXML)
        {
            var retornaNota = NFe.Utils.NFe.ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), conteudoXML, false);

            string cnpjEmitente = retornaNota.infNFe.emit.CNPJ;
            string cnpjDestinatario = retornaNota.infNFe.dest.CNPJ;
            int msgRetEvoEMI = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente);
            int msgRetEvoDest = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario);

            bool souEUmaFilial = msgRetEvoEMI > -1;
            bool euSouODestinatario = msgRetEvoDest > -1;

            if (souEUmaFilial)
            {
                var retorno = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjEmitente).Codigo;
                return retorno;
            }
            else if (euSouODestinatario)
            {
                var retorno = Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjDestinatario).Codigo;
                return retorno;
            }
            else return null;
        }
        /// <summary>
        /// Finds the movement id for a key, passing "SAI" to MVDAL.RetornaIdMVChaveNfe. -1 marks a
        /// blank key or a caught exception.
        /// </summary>
        public int LerIdNota(string chaveNFe)
        {
            string idMetodo = "LerIdNota";

            if (Util.StringVaziaNulaEmBranco(chaveNFe))
            {
                AdicionaErro("Chave NFe inválida - " + chaveNFe);
                return -1;
            }

            try
            {
                return MVDAL.RetornaIdMVChaveNfe(chaveNFe, "SAI");
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao ID da MV com a chave {chaveNFe}.{Environment.NewLine}{ex.Message}", idMetodo);
                return -1;
            }
        }
        /// <summary>
        /// Writes only the movement link, through MVXMLDAL.AlterarIDNota, under the same
        /// returned-message contract as Inclui.
        /// </summary>
        public bool AlterarIdNota(MVXML mvxml)
        {
            string idMetodo = "AlterarIdNota";

            if (mvxml == null)
            {
                AdicionaErro("Erro ao alterar ID MV de MVXML. MVXML nulo ou inválido.", idMetodo);
                return false;
            }

            try
            {
                string mensagemErro = MVXMLDAL.AlterarIDNota(mvxml);
                if (!Util.StringVaziaNulaEmBranco(mensagemErro))
                {
                    AdicionaErro(mensagemErro);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar ID MV de MVXML no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Builds a minimal MVXML from the two ids with the MVXML(int, int) constructor and reuses
        /// the object overload.
        /// </summary>
        public bool AlterarIdNota(int idMVXML, int idMV)
        {
            string idMetodo = "AlterarIdNota";

            try
            {
                MVXML mvxml = new MVXML(idMVXML, idMV);
                return AlterarIdNota(mvxml);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar ID MV de MVXML no banco." + Environment.NewLine + ex.Message, idMetodo);
                return false;
            }
        }
        /// <summary>
        /// Adds a readable prefix to transport errors by looking for codes and phrases in a fixed
        /// order, and the first match wins: "Erro 12002 ... 10054" is tagged as a timeout, not as a
        /// reset. "TIMED OUT" is matched case-sensitively on the raw text, while the last two
        /// phrases are matched on an upper-cased copy. Unmatched or blank text returns "". A match
        /// returns the prefix, a line break and the original text.
        /// </summary>
        public string ConsisteErrosNaoDefinidosCStat(string mensagemVerificar)
        {
            if (Util.StringVaziaNulaEmBranco(mensagemVerificar)) return "";

            string mensagemRetorno = "";
            if (mensagemVerificar.Contains("12007"))
            {
                mensagemRetorno = "Erro de conexão." + Environment.NewLine + mensagemVerificar;
            }
            else if (mensagemVerificar.Contains("12002") || mensagemVerificar.Contains("12029") || mensagemVerificar.Contains("TIMED OUT"))
            {
                mensagemRetorno = "Erro de tempo de conexão (timeout)." + Environment.NewLine + mensagemVerificar;
            }
            else if (mensagemVerificar.Contains("12157"))
            {
                mensagemRetorno = "Erro no suporte a canais seguros." + Environment.NewLine + mensagemVerificar;
            }
            else if (mensagemVerificar.Contains("10091"))
            {
                mensagemRetorno = "Biblioteca vcredist não instalada ou corrompida." + Environment.NewLine + mensagemVerificar;
            }
            else if (mensagemVerificar.Contains("11001"))
            {
                mensagemRetorno = "Servidor SEFAZ não encontrado." + Environment.NewLine + mensagemVerificar;
            }
            else if (mensagemVerificar.Contains("10054"))
            {
                mensagemRetorno = "Servidor SEFAZ reiniciou a conexão." + Environment.NewLine + mensagemVerificar;
            }
            else if (mensagemVerificar.ToUpper().Contains("ERRO NAO CATALOGADO"))
            {
                mensagemRetorno = "Erro não catalogado pelo servidor SEFAZ." + Environment.NewLine + mensagemVerificar;
            }
            else if (mensagemVerificar.ToUpper().Contains("SERVICO PARALISADO"))
            {
                mensagemRetorno = "Servico paralisado momentaneamente." + Environment.NewLine + mensagemVerificar;
            }

            return mensagemRetorno; ;
        }
        /// <summary>
        /// Loads an NFe from a file path after checking that the file exists. Blank paths and
        /// missing files are refused before the library reads anything.
        /// </summary>
        public NFe.Classes.NFe ConverteCaminhoXMLParaZeusNFE(string caminhoXML)
        {
            string idMetodo = "ConverteCaminhoXMLParaZeusNFE";

            if (Util.StringVaziaNulaEmBranco(caminhoXML))
            {
                AdicionaErro("Erro ao converter arquivo xml para ZeusNfe. Caminho inválido.");
                return null;
            }

            if (!Modelo._Util.Util.Arquivo.Existe(caminhoXML))
            {
                AdicionaErro("Erro ao converter arquivo xml para ZeusNfe. Arquivo não localizado no caminho " + caminhoXML + ".");
                return null;
            }

            try
            {
                NFe.Classes.NFe RetornaNota = NFe.Utils.NFe.ExtNFe.CarregarDeArquivoXml(new NFe.Classes.NFe(), caminhoXML, false);
                return RetornaNota;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter arquivo xml para ZeusNfe." + Environment.NewLine + ex.Message, idMetodo);
                return null;
            }
        }
        /// <summary>
        /// Loads an NFe from XML text with the library after refusing blank text.
        /// </summary>
        public NFe.Classes.NFe ConverteConteudoXMLParaZeusNFE(string conteudoXML)
        {
            string idMetodo = "ConverteConteudoXMLParaZeusNFE";

            if (Util.StringVaziaNulaEmBranco(conteudoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml para zeus nfe - conteúdo nulo ou em branco.");
                return null;
            }

            try
            {
                NFe.Classes.NFe retornaNota = NFe.Utils.NFe.ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), conteudoXML, false);
                return retornaNota;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteúdo xml para zeus nfe." + Environment.NewLine + ex.Message, "ConsisteRetornaCaminhoXMLNota");
                return null;
            }
        }
        /// <summary>
        /// Any string containing ".xml" is treated as a path and returned unchanged. Other text is
        /// written with Util.Arquivo.GravaXML under the given key, and that call's result is
        /// returned. Example: "nota.xml" comes back as is, while XML content becomes whatever
        /// GravaXML returns. nota is used only in the error message.
        /// </summary>
        public string ConsisteRetornaCaminhoXMLNota(string caminhoOuConteudoXML, string chave, MV nota)
        {
            if (Util.StringVaziaNulaEmBranco(caminhoOuConteudoXML)) return null;

            try
            {
                string retorno = caminhoOuConteudoXML.Contains(".xml") ? caminhoOuConteudoXML : Modelo._Util.Util.Arquivo.GravaXML(caminhoOuConteudoXML, chave);
                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao consistir e retornar caminho do xml da nota {nota.Serie} {nota.Numero}.{Environment.NewLine}{ex.Message}", "ConsisteRetornaCaminhoXMLNota");
                return null;
            }
        }


        /// <summary>
        /// Sends the XML to apiNfe.ValidaXML, and a Resultado of 0 means valid. Erro is passed to
        /// AdicionaErro whatever the outcome, so callers read the boolean for validity and the
        /// error list for the service's text.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ValidaXMLAsync(string cnpjFilial, string conteudoXML)
        {
            string idErro = "ValidaXMLAsync";
            try
            {
                DfeClient.RetornoDfe retornoApi = await apiNfe.ValidaXML(cnpjFilial, conteudoXML);

                bool valido = retornoApi.Resultado == 0;
                AdicionaErro(retornoApi.Erro, idErro);
                return valido;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao validar XML." + Environment.NewLine + ex.Message, idErro);
                return false;
            }
        }
        /// <summary>
        /// Parses the XML and returns the value of the first element, in document order, that has
        /// no child elements and whose local name equals tag. Namespaces are ignored, "" means
        /// there is no such leaf, and parse errors propagate to the caller.
        /// </summary>
        public static string ExtraiTagXml(string xml, string tag)
        {
            var doc = System.Xml.Linq.XDocument.Parse(xml);
            var result = new List<string>();
            foreach (var element in doc.Descendants())
            {
                if (!element.HasElements)
                {
                    if (element.Name.LocalName == tag)
                        return element.Value.ToString();
                }
            }

            return "";
        }
        /// <summary>
        /// Flattens each leaf into "grandparent.parent.leaf=&gt;value", for example
        /// "infNfse.PrestadorServico.RazaoSocial=&gt;X". Every leaf needs a grandparent: a leaf
        /// directly under the root makes the access throw.
        /// </summary>
        List<string> ExtractChildTags(string xml)
        {
            var doc = System.Xml.Linq.XDocument.Parse(xml);
            var result = new List<string>();
            foreach (var element in doc.Descendants())
            {
                if (!element.HasElements)
                {
                    result.Add(element.Parent.Parent.Name.LocalName + "." + element.Parent.Name.LocalName + "." + element.Name.LocalName + "=>" + element.Value.ToString());
                }
            }
            return result;
        }
        /// <summary>
        /// Maps the flattened lines onto the service-invoice model. GetTagStr finds each key as a
        /// case-insensitive substring, so the key "infNfse.Numero" matches a line
        /// "Nfse.InfNfse.Numero=&gt;42", and the first matching line in document order wins.
        /// Unfound numbers become 0 and unfound dates DateTime.MinValue.
        /// </summary>
        private static TortaVio._Util.InfNfse XmlToClass(List<string> tags)
        {
            var infNfe = new TortaVio._Util.InfNfse();

            infNfe.Numero = GetTagInt64(tags, "infNfse.Numero");
            infNfe.CodigoVerificacao = GetTagStr(tags, "infNfse.CodigoVerificacao");
            infNfe.DataEmissao = GetTagDateTime(tags, "infNfse.DataEmissao");
            infNfe.IdentificacaoRps.Numero = GetTagInt(tags, "infNfse.IdentificacaoRps.Numero");
            infNfe.IdentificacaoRps.Serie = GetTagStr(tags, "infNfse.IdentificacaoRps.Serie");
            infNfe.IdentificacaoRps.Tipo = GetTagInt(tags, "infNfse.IdentificacaoRps.Tipo");
            infNfe.DataEmissaoRps = GetTagDateTime(tags, "infNfse.DataEmissaoRps");
            infNfe.NaturezaOperacao = GetTagInt(tags, "infNfse.NaturezaOperacao");
            infNfe.OptanteSimplesNacional = GetTagInt(tags, "infNfse.OptanteSimplesNacional");
            infNfe.IncentivadorCultural = GetTagInt(tags, "infNfse.IncentivadorCultural");
            infNfe.Competencia = GetTagDateTime(tags, "infNfse.Competencia");
            infNfe.OutrasInformacoes = GetTagStr(tags, "infNfse.OutrasInformacoes");


            infNfe.Servico.Valores.ValorServicos = GetTagDouble(tags, "Servico.Valores.ValorServicos");
            infNfe.Servico.Valores.ValorPis = GetTagDouble(tags, "Servico.Valores.ValorPis");
            infNfe.Servico.Valores.ValorCofins = GetTagDouble(tags, "Servico.Valores.ValorCofins");
            infNfe.Servico.Valores.ValorIr = GetTagDouble(tags, "Servico.Valores.ValorIr");
            infNfe.Servico.Valores.ValorInss = GetTagDouble(tags, "Servico.Valores.ValorInss");
            infNfe.Servico.Valores.ValorCsll = GetTagDouble(tags, "Servico.Valores.ValorCsll");
            infNfe.Servico.Valores.ValorDeducoes = GetTagDouble(tags, "Servico.Valores.ValorDeducoes");
            infNfe.Servico.Valores.DescontoIncondicionado = GetTagDouble(tags, "Servico.Valores.DescontoIncondicionado");
            infNfe.Servico.Valores.DescontoCondicionado = GetTagDouble(tags, "Servico.Valores.DescontoCondicionado");
            infNfe.Servico.Valores.ValorOutrasRetencoes = GetTagDouble(tags, "Servico.Valores.ValorOutrasRetencoes");
            infNfe.Servico.Valores.ValorIssRetido = GetTagDouble(tags, "Servico.Valores.ValorIssRetido");
            infNfe.Servico.Valores.IssRetido = GetTagInt(tags, "Servico.Valores.IssRetido");
            infNfe.Servico.Valores.ValorIss = GetTagDouble(tags, "Servico.Valores.ValorIss");
            infNfe.Servico.Valores.BaseCalculo = GetTagDouble(tags, "Servico.Valores.BaseCalculo");
            infNfe.Servico.Valores.Aliquota = GetTagDouble(tags, "Servico.Valores.Aliquota");
            infNfe.Servico.Valores.ValorLiquidoNfse = GetTagDouble(tags, "Servico.Valores.ValorLiquidoNfse");
            infNfe.Servico.ItemListaServico = GetTagStr(tags, "infNfse.Servico.ItemListaServico");
            infNfe.Servico.CodigoTributacaoMunicipio = GetTagStr(tags, "infNfse.Servico.CodigoTributacaoMunicipio");
            infNfe.Servico.Discriminacao = GetTagStr(tags, "infNfse.Servico.Discriminacao");
            infNfe.Servico.CodigoMunicipio = GetTagStr(tags, "infNfse.Servico.CodigoMunicipio");


            infNfe.PrestadorServico.IdentificacaoPrestador.Cnpj = GetTagStr(tags, "PrestadorServico.IdentificacaoPrestador.Cnpj");
            infNfe.PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal = GetTagStr(tags, "PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal");
            infNfe.PrestadorServico.RazaoSocial = GetTagStr(tags, "infNfse.PrestadorServico.RazaoSocial");
            infNfe.PrestadorServico.NomeFantasia = GetTagStr(tags, "infNfse.PrestadorServico.NomeFantasia");
            infNfe.PrestadorServico.Endereco.Logradouro = GetTagStr(tags, "PrestadorServico.Endereco.Endereco");
            infNfe.PrestadorServico.Endereco.Numero = GetTagInt(tags, "PrestadorServico.Endereco.Numero");
            infNfe.PrestadorServico.Endereco.Complemento = GetTagStr(tags, "PrestadorServico.Endereco.Complemento");
            infNfe.PrestadorServico.Endereco.Bairro = GetTagStr(tags, "PrestadorServico.Endereco.Bairro");
            infNfe.PrestadorServico.Endereco.CodigoMunicipio = GetTagStr(tags, "PrestadorServico.Endereco.CodigoMunicipio");
            infNfe.PrestadorServico.Endereco.Uf = GetTagStr(tags, "PrestadorServico.Endereco.Uf");
            infNfe.PrestadorServico.Endereco.Cep = GetTagStr(tags, "PrestadorServico.Endereco.Cep");
            infNfe.PrestadorServico.Contato.Telefone = GetTagStr(tags, "PrestadorServico.Contato.Telefone");
            infNfe.PrestadorServico.Contato.Email = GetTagStr(tags, "PrestadorServico.Contato.Email");


            infNfe.TomadorServico.IdentificacaoTomador.CpfCnpj = GetTagStr(tags, "IdentificacaoTomador.CpfCnpj.Cnpj"); ;
            infNfe.TomadorServico.IdentificacaoTomador.InscricaoMunicipal = GetTagStr(tags, "TomadorServico.IdentificacaoTomador.InscricaoMunicipal");
            infNfe.TomadorServico.RazaoSocial = GetTagStr(tags, "infNfse.TomadorServico.RazaoSocial");
            infNfe.TomadorServico.Endereco.Logradouro = GetTagStr(tags, "TomadorServico.Endereco.Endereco");
            infNfe.TomadorServico.Endereco.Numero = GetTagInt(tags, "TomadorServico.Endereco.Numero");
            infNfe.TomadorServico.Endereco.Complemento = GetTagStr(tags, "TomadorServico.Endereco.Complemento");
            infNfe.TomadorServico.Endereco.Bairro = GetTagStr(tags, "TomadorServico.Endereco.Bairro");
            infNfe.TomadorServico.Endereco.CodigoMunicipio = GetTagStr(tags, "TomadorServico.Endereco.CodigoMunicipio");
            infNfe.TomadorServico.Endereco.Uf = GetTagStr(tags, "TomadorServico.Endereco.Uf");
            infNfe.TomadorServico.Endereco.Cep = GetTagStr(tags, "TomadorServico.Endereco.Cep");
            infNfe.TomadorServico.Contato.Email = GetTagStr(tags, "TomadorServico.Contato.Email");
            infNfe.TomadorServico.Contato.Telefone = GetTagStr(tags, "TomadorServico.Contato.Telefone");


            infNfe.OrgaoGerador.CodigoMunicipio = GetTagStr(tags, "infNfse.OrgaoGerador.CodigoMunicipio");
            infNfe.OrgaoGerador.Uf = GetTagStr(tags, ".OrgaoGerador.Uf");

            // A number of 0 together with an empty verification code is treated as preview output.
            // OutrasInformacoes gets the notice appended, and the provider data is replaced with
            // asterisks.
            if (infNfe.Numero == 0 && infNfe.CodigoVerificacao == "")
            {
                infNfe.CodigoVerificacao = "SEM  VALOR  FISCAL";
                infNfe.OutrasInformacoes += "PRÉ  VISUALIZAÇÃO   -   S E M    V A L O R    F I S C A L";
                infNfe.PrestadorServico.IdentificacaoPrestador.Cnpj = "*************";
                infNfe.PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal = "*************";
                infNfe.PrestadorServico.RazaoSocial = "PRÉ VISUALIZAÇÃO - SEM VALOR FISCAL";
                infNfe.PrestadorServico.NomeFantasia = "*************";
                infNfe.PrestadorServico.Endereco.Logradouro = "*************";
                infNfe.PrestadorServico.Endereco.Complemento = "*************";
                infNfe.PrestadorServico.Endereco.Bairro = "*************";
                infNfe.PrestadorServico.Endereco.CodigoMunicipio = "*************";
                infNfe.PrestadorServico.Endereco.NomeMunicipio = "*************";
                infNfe.PrestadorServico.Endereco.Uf = "*************";
                infNfe.PrestadorServico.Endereco.Cep = "*************";
                infNfe.PrestadorServico.Contato.Telefone = "*************";
                infNfe.PrestadorServico.Contato.Email = "*************";
            }

            return infNfe;
        }
        /// <summary>
        /// Returns the text after the first "=&gt;" of the first line that contains tag anywhere,
        /// ignoring case. If nothing matches and the key contains TomadorServico, it retries with
        /// Tomador, so "TomadorServico.Endereco.Bairro" becomes "Tomador.Endereco.Bairro". No match
        /// gives "".
        /// </summary>
        private static string GetTagStr(List<string> tags, string tag)
        {
            foreach (var item in tags)
            {
                int index = item.IndexOf(tag, StringComparison.OrdinalIgnoreCase);

                if (index >= 0)
                {
                    // Everything after the first "=>" is the value, so a value that itself
                    // contains "=>" is kept whole.
                    string retorno = item.Substring(item.IndexOf("=>") + 2, item.Length - item.IndexOf("=>") - 2);
                    return retorno;
                }
            }

            if (tag.Contains("TomadorServico"))
            {
                tag = tag.Replace("TomadorServico", "Tomador");
                foreach (var item in tags)
                {
                    int index = item.IndexOf(tag, StringComparison.OrdinalIgnoreCase);

                    if (index >= 0)
                    {
                        string retorno = item.Substring(item.IndexOf("=>") + 2, item.Length - item.IndexOf("=>") - 2);
                        return retorno;
                    }
                }
            }

            return "";
        }
        /// <summary>
        /// Missing or unparsable text gives 0, because TryParse leaves the default in the out
        /// value.
        /// </summary>
        private static int GetTagInt(List<string> tags, string tag)
        {
            var result = GetTagStr(tags, tag);
            int.TryParse(result, out int intValue);
            return intValue;
        }
        private static Int64 GetTagInt64(List<string> tags, string tag)
        {
            var result = GetTagStr(tags, tag);
            Int64.TryParse(result, out Int64 intValue);
            return intValue;
        }
        /// <summary>
        /// Missing or unparsable text gives DateTime.MinValue, because TryParse leaves the default
        /// in the out value.
        /// </summary>
        private static DateTime GetTagDateTime(List<string> tags, string tag)
        {
            var result = GetTagStr(tags, tag);
            DateTime.TryParse(result, out DateTime dateTimeValue);
            return dateTimeValue;
        }
        /// <summary>
        /// Parsed with the invariant culture, so the decimal mark is '.': "1234.56" gives 1234.56,
        /// and unparsable text gives 0.
        /// </summary>
        private static double GetTagDouble(List<string> tags, string tag)
        {
            var result = GetTagStr(tags, tag);
            double.TryParse(result, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out double doubleValue);
            return doubleValue;
        }

        /// <summary>
        /// Trims the inputs, converts the branch UF to a numeric code through
        /// ConsisteCodigoUFFilial and queries the service by key. Null means a caught exception.
        /// </summary>
        public async System.Threading.Tasks.Task<DfeClient.DistribuicaoDFeClient.Modelos.RetornoDistribuicaoDFE> ConsultaPorChaveDfeAsync(string chaveDfe, string cnpjFilial, string ufFilial)
        {
            string idErro = "ConsultaPorChaveDfeAsync";
            try
            {
                var respostaAPI = await apiManifestacao.ConsultaPorChaveDfeAsync(cnpjFilial?.Trim(), ConsisteCodigoUFFilial(ufFilial?.Trim()), chaveDfe?.Trim());
                return respostaAPI;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao executar consulta por DFes por último NSU." + Environment.NewLine + ex.Message, idErro);
                return null;
            }
        }
        /// <summary>
        /// True when the call succeeded but the first returned item's schema is not 2. It indexes
        /// ResDFeResposta[0] without checks, so run ConsisteRetornoXMLErro first, which returns
        /// true for a null or empty list.
        /// </summary>
        public bool ConsisteRetornoXMLIncompleto(DfeClient.DistribuicaoDFeClient.Modelos.RetornoDistribuicaoDFE retornoDfe)
        {
            string idMetodo = "ConsisteRetornoXMLIncompleto";

            if (retornoDfe == null)
            {
                AdicionaErro("RetornoDfe não pode ser nulo.", idMetodo);
                return false;
            }

            if (retornoDfe.Resultado == 0 && !(retornoDfe.ResDFeResposta[0].schema == 2))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns true, with a message, when the reply has no items or Resultado is not 0. The
        /// message is Erro, or Resultado's text when Erro is blank.
        /// </summary>
        public bool ConsisteRetornoXMLErro(DfeClient.DistribuicaoDFeClient.Modelos.RetornoDistribuicaoDFE retornoDfe)
        {
            string idMetodo = "ConsisteRetornoXMLIncompleto";

            if (retornoDfe == null)
            {
                AdicionaErro("RetornoDfe não pode ser nulo.", idMetodo);
                return false;
            }

            if (retornoDfe.ResDFeResposta == null || retornoDfe.ResDFeResposta.Count == 0 || retornoDfe.Resultado != 0)
            {
                if (!Util.StringVaziaNulaEmBranco(retornoDfe.Erro)) AdicionaErro(retornoDfe.Erro, idMetodo);
                else AdicionaErro($"{retornoDfe.Resultado}", idMetodo);

                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Clears this instance's errors, asks the service for a ciência event and, when
        /// ConsisteRetornoManifestacao accepts the reply, stores it with GravaEventoManifestacao.
        /// The service reply is returned whether or not storing worked, so storage problems show
        /// only in the error list. An exception yields a reply object built with the message and
        /// DfeResult.Falha, never null.
        /// </summary>
        public async System.Threading.Tasks.Task<DfeClient.DistribuicaoDFeClient.Modelos.RetornoEventoManifestacaoDfe> ManifestaCienciaAsync(string chaveDfe, string cnpjFilial, string codigoFilial)
        {
            string idErro = "ManifestaCienciaAsync";
            try
            {
                LimpaErros();
                var retorno = await apiManifestacao.CienciaDFEAsync(cnpjFilial, chaveDfe);

                if (ConsisteRetornoManifestacao(retorno))
                    GravaEventoManifestacao(retorno, cnpjFilial, codigoFilial);

                return retorno;
            }
            catch (Exception ex)
            {
                string mensagemErro = $"Erro ao manifestar CIÊNCIA do documento {chaveDfe} da filial {cnpjFilial}. {Environment.NewLine}{ex.Message}";
                AdicionaErro(mensagemErro, idErro);
                return new DfeClient.DistribuicaoDFeClient.Modelos.RetornoEventoManifestacaoDfe(mensagemErro, DfeResult.Falha);
            }
        }
        /// <summary>
        /// Same flow as ManifestaCienciaAsync, but through ConfirmaDFEAsync.
        /// </summary>
        public async System.Threading.Tasks.Task<DfeClient.DistribuicaoDFeClient.Modelos.RetornoEventoManifestacaoDfe> ManifestaRecebimentoAsync(string chaveDfe, string cnpjFilial, string codigoFilial)
        {
            string idErro = "ManifestaRecebimentoAsync";
            try
            {
                LimpaErros();
                var retorno = await apiManifestacao.ConfirmaDFEAsync(cnpjFilial, chaveDfe);

                if (ConsisteRetornoManifestacao(retorno))
                    GravaEventoManifestacao(retorno, cnpjFilial, codigoFilial);

                return retorno;
            }
            catch (Exception ex)
            {
                string mensagemErro = $"Erro ao manifestar RECEBIMENTO do documento {chaveDfe} da filial {cnpjFilial}. {Environment.NewLine}{ex.Message}";
                AdicionaErro(mensagemErro, idErro);
                return new DfeClient.DistribuicaoDFeClient.Modelos.RetornoEventoManifestacaoDfe(mensagemErro, DfeResult.Falha);
            }
        }
        /// <summary>
        /// Records a manifestation event without XML text, always flagged as success. A stored
        /// match looked up by key and Util.PegaDescricaoENum(tpEvento) ends the call with true. The
        /// new record takes CodigoEventoSEFAZ as its event code, so both must yield the same text
        /// for a repeat to be found.
        /// </summary>
        public bool GravaEventoManifestacao(DfeClient.DistribuicaoDFeClient.Modelos.RetornoEventoManifestacaoDfe retorno, string cnpjFilial, string codigoFilial)
        {
            try
            {
                bool existe = MVXMLDAL.Existe(retorno.chNFe, Util.PegaDescricaoENum(retorno.tpEvento));
                if (existe) return true;

                //CStats de forma pacotada
                var mensagem = $"{retorno.tpEvento}. {retorno.Erro}. {retorno.dhEvento} - Nº {retorno.nSeqEvento} - Org.: {retorno.cOrgao}.";

                // A separate MVXMLServico does the conversion and saving so that its messages stay
                // apart from this instance's. They are copied here through ExibeErros only when
                // something fails.
                var consisteErros = new MVXMLServico();
                MVXML mvxml = consisteErros.ConverteXmlEventoSemConteudoXMLParaMVXML(retorno.CodigoEventoSEFAZ, cnpjFilial, retorno.chNFe, retorno.dhEvento, codigoFilial, true, retorno.CStat, mensagem);

                // Any message on the helper after conversion counts as failure, even when a record
                // came back.
                if (consisteErros.TemErros())
                {
                    AdicionaErro(consisteErros.ExibeErros(), "GravaEventoManifestacao");
                    return false;
                }

                if (mvxml == null)
                {
                    AdicionaErro("Ocorreu um erro ao converter o retorno do evento para gravação no banco de dados.", "GravaEventoManifestacao");
                    return false;
                }

                // Grava on the helper uses altera true. When it fails without leaving a message, a
                // generic one naming tpEvento is used.
                bool gravado = consisteErros.Grava(mvxml);
                if (!gravado)
                {
                    string mensagemErro = consisteErros.TemErros() ? consisteErros.ExibeErros() : $"Erro ao gravar manifestação {retorno.tpEvento} no banco de dados.";
                    AdicionaErro(mensagemErro, "GravaEventoManifestacao");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex.Message, "GravaEventoManifestacao");
                return false;
            }
        }
        /// <summary>
        /// Accepts a reply when Resultado is 0 or CStat is "573"; any other reply adds Erro, CStat
        /// and key to the error list. A reply whose Erro contains the no-connection text is refused
        /// first, without any message.
        /// </summary>
        public bool ConsisteRetornoManifestacao(DfeClient.DistribuicaoDFeClient.Modelos.RetornoEventoManifestacaoDfe retornoDfe)
        {
            if (retornoDfe == null)
            {
                AdicionaErro("RetornoDfe não pode ser nulo.", "ConsisteRetornoManifestacao");
                return false;
            }

            if (!ConsisteRetornoAPINaoConfigurada(retornoDfe.Erro)) return false;

            string retornoString = Util.SerializaObjeto(retornoDfe);
            bool manifestacaoOk = retornoDfe.Resultado == 0;
            bool foraPrazo = retornoDfe.CStat == "573";
            if (manifestacaoOk || foraPrazo)
            {
                return true;
            }
            else
            {
                AdicionaErro($"{retornoDfe.Erro} - {retornoDfe.CStat} - {retornoDfe.chNFe}.", "ConsisteRetornoManifestacao");
                return false;
            }
        }
        /// <summary>
        /// True only for CStat "596". A null reply logs under the ConsisteRetornoManifestacao id
        /// and returns false.
        /// </summary>
        public bool ConsisteRetornoManifestacaoForaPrazo(DfeClient.DistribuicaoDFeClient.Modelos.RetornoEventoManifestacaoDfe retornoDfe)
        {
            if (retornoDfe == null)
            {
                AdicionaErro("RetornoDfe não pode ser nulo.", "ConsisteRetornoManifestacao");
                return false;
            }

            if (retornoDfe.CStat == "596") return true;

            return false;
        }
        /// <summary>
        /// False when the message contains "Nenhuma conexão pôde ser feita", true otherwise. A null
        /// message throws.
        /// </summary>
        public bool ConsisteRetornoAPINaoConfigurada(string mensagem)
        {
            if (mensagem.Contains("Nenhuma conexão pôde ser feita")) return false;
            return true;
        }
        /// <summary>
        /// Returns the numeric code that Estado.CodigoEstado gives for the branch's UF.
        /// </summary>
        public int ConsisteCodigoUFFilial(string ufFilial)
        {
            return Estado.CodigoEstado(ufFilial);
        }
    }
}
