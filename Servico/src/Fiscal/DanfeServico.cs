/*
 * Updates an MV record's authorization protocol through the NFe client and stores what comes back.
 * The id overload loads the MV and passes it to the object overload. That overload builds an INI
 * text from the MV and sends it with the branch CNPJ. On success with a protocol number, it saves
 * the key and protocol, then fetches and records an XML preview. Failures are recorded through
 * AdicionaErro rather than thrown.
 */
using System;
using System.Threading.Tasks;
using DfeClient;
using Modelo;
using Modelo._Util;
using Persistencia;
using Servico.Cadastro;

namespace Servico.Fiscal {
    public class DanfeServico : Base.ServicoPermissoesBase {
        private MVMVServico servicoMV = null;
        private MVXMLServico servicoMVXML = null;
        private DfeClient.NfeClient.NfeClient servicoNfeClient = null;

        public DanfeServico(string tela = "DANFESERVICO") : base(tela, true, true, true) {
            servicoMV = new MVMVServico("MV");
            servicoMVXML = new MVXMLServico("MVXML");
            servicoNfeClient = new DfeClient.NfeClient.NfeClient("");
        }

        public async Task<bool> AtualizaProtocoloAsync(long idMV) {
            string idErro = "AtualizaProtocoloAsync";

            try {
                Modelo.Cadastro.MV mv = servicoMV.Le(idMV);

                // Le can return null or record errors. Either case stops here with the reader's
                // messages, so the object overload is never reached.
                if (mv == null || servicoMV.TemErros()) {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return false;
                }

                return await AtualizaProtocoloAsync(mv);
            } catch (Exception ex) {
                AdicionaErro($"Erro ao atualizar protocolo da MV {idMV}. {Environment.NewLine}{ex.Message}", idErro);
                return false;
            }
        }

        public async Task<bool> AtualizaProtocoloAsync(Modelo.Cadastro.MV mv) {
            string idErro = "AtualizaProtocoloAsync";

            try {
                if(mv == null) {
                    AdicionaErro("Objeto MV nulo.", idErro);
                    return false;
                }
                // Service notes, meaning a species starting with "NFS" in any letter case, are
                // rejected before any INI is built or the client is called.
                if (mv.EspecieNota.ToUpper().StartsWith("NFS")) {
                    AdicionaErro("Não é possível atualizar protocolo de uma nota de serviço.", idErro);
                    return false;
                }

                string arqIni = servicoMVXML.GeraIni(mv);

                if (servicoMVXML.TemErros()) {
                    AdicionaErro(servicoMVXML.ExibeErros(), idErro);
                    return false;
                }

                RetornoDfe retNfe = await servicoNfeClient.AtualizaProtocolo(mv.Filial.CNPJ, arqIni);

                if (retNfe.Resultado == DfeResult.Ok) {
                    // An Ok result with a blank protocol number changes nothing here, and the
                    // method then returns according to TemErros.
                    if (!Util.StringVaziaNulaEmBranco(retNfe.NProt)) {
                        mv.ChaveNFE = retNfe.ChNFe;
                        mv.ProtocoloNFe = retNfe.NProt;

                        servicoMV.AlteraProtocolo(mv);

                        if (servicoMV.TemErros()) {
                            // A failed protocol save is recorded without idErro and does not stop
                            // the preview step.
                            AdicionaErro(servicoMV.ExibeErros());
                        }

                        // The INI is rebuilt after the key and protocol are set, so the preview
                        // request carries the updated MV.
                        arqIni = servicoMVXML.GeraIni(mv);
                        RetornoDfe retornoConsultaXML = await servicoNfeClient.XmlPreview(mv.Filial.CNPJ, arqIni);

                        if (retornoConsultaXML.Resultado == DfeResult.Ok) {
                            retNfe.Xml = retornoConsultaXML.Xml;
                            servicoMVXML.GravaConsistindoRetornoDFEdeMV(retNfe, mv, "XML", 0);

                            if (servicoMVXML.TemErros()) {
                                AdicionaErro(servicoMVXML.ExibeErros(), idErro);
                            }
                        }
                    }
                }else {
                    // On failure, a missing key is taken from the response, or built by MontaChave
                    // if that is blank too, and saved before the error is recorded.
                    if (Util.StringVaziaNulaEmBranco(mv.ChaveNFE)) {
                        mv.ChaveNFE = Util.StringVaziaNulaEmBranco(retNfe.ChNFe) ? Persistencia.Cadastro.MVXMLDAL.MontaChave(mv) : retNfe.ChNFe;
                        servicoMV.AlteraChave(mv);
                    }

                    AdicionaErro($"Erro ao atualizar o protocolo da MV {mv.Seq}.{Environment.NewLine}{retNfe.XMotivo}. {retNfe.Erro}.", idErro);
                }

                // Non-fatal errors from the save and preview steps also make this return false.
                return !TemErros();
            }catch(Exception ex) {
                AdicionaErro($"Erro ao atualizar protocolo da MV {mv.Seq}. {Environment.NewLine}{ex.Message}", idErro);
                return false;
            }
        }
    }
}
