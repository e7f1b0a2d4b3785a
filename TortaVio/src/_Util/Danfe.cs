/*
 * Renders fiscal document XML as an on-screen preview, a direct print or a PDF file, using
 * FastReport templates loaded from the application's Rpt folder. The public entry points accept
 * either XML text or a file path. PreparaDanfe picks a renderer by plain substring tests on the
 * XML: NF-e (model 55), NFC-e (model 65), MDF-e (model 58), NFS-e/DPS, or a processed CT-e. The
 * NFS-e path works differently from the others. ExtractChildTags flattens the XML into
 * "grandparent.parent.name=>value" strings, and XmlToClass or XmlToClassNacional fills an InfNfse
 * from them through the GetTag* substring lookups. Most failures are shown in a message box and
 * returned as "" or null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TortaVio._Util
{
    /// <summary>
    /// Holds no fields, so each call keeps its state in locals. Every method reached from the entry
    /// points is static.
    /// </summary>
    internal class Danfe
    {
        /// <summary>
        /// Preview entry point: it passes imprimeDireto false. The SALES summary flag is only read
        /// on the NF-e path. When nomeArquivo is given, the NF-e, NFC-e, CT-e, MDF-e and NFS-e
        /// renderers export instead of showing and return the file path.
        /// </summary>
        public static string MostraDanfe(string xmlConteudoOuPath, Modelo.Cadastro.MV nota = null, string nomeArquivo = "", bool impressaoSimplificada = false, bool impressaoResumoSTSALES = false)
        {
            return PreparaDanfe(xmlConteudoOuPath, false, nota, nomeArquivo, impressaoSimplificada, impressaoResumoSTSALES);
        }

        /// <summary>
        /// Print entry point: it passes imprimeDireto true. The SALES summary flag is not
        /// forwarded, so it keeps its false default.
        /// </summary>
        public static string ImprimeDanfe(string xmlConteudoOuPath, Modelo.Cadastro.MV nota = null, string nomeArquivo = "", bool impressaoSimplificada = false)
        {
            return PreparaDanfe(xmlConteudoOuPath, true, nota, nomeArquivo, impressaoSimplificada);
        }

        /// <summary>
        /// Gera a pré-visualização de um Damdfe (tela ou pdf).
        /// </summary>
        /// <param name="xmlConteudoOuPath">O caminho do xml ou a string com o conteúdo do xml.</param>
        /// <param name="manifesto">Obj Manifesto.</param>
        /// <param name="nomeArquivo">Nome do arquivo a ser salvo. Obs: Sem extensão.</param>
        /// <returns>Caso foi passado o <paramref name="nomeArquivo"/> retorna o caminho físico do arquivo, caso contrário retorna uma string vazia.</returns>
        public static string MostraDamdfe(string xmlConteudoOuPath, Modelo.Cadastro.Mdfe manifesto = null, string nomeArquivo = "")
        {
            // Returns "" on null or empty input before any file or database access.
            if (string.IsNullOrEmpty(xmlConteudoOuPath)) return "";

            string xmlConteudo = "";
            // Text whose very first character is "<" is taken as XML, and anything else as a path.
            // XML with leading whitespace is therefore treated as a path. A path to a missing file
            // leaves xmlConteudo as "", which fails the model test below and ends in the
            // exception.
            if (!xmlConteudoOuPath.StartsWith("<"))
            {
                if (File.Exists(xmlConteudoOuPath))
                {
                    xmlConteudo = File.ReadAllText(xmlConteudoOuPath);
                }
            }
            else xmlConteudo = xmlConteudoOuPath;


            // With no manifesto, both flags stay false and logo stays null, so the document is
            // drawn as active and without a logo.
            bool estaCancelada = false;
            bool estaEncerrada = false;
            byte[] logo = null;

            if (manifesto != null)
            {
                estaCancelada = manifesto.Status == "C";
                // Any value other than "" marks the manifest as closed. A null value also differs
                // from "" and so counts as closed.
                estaEncerrada = manifesto.MunicipioEncerra != "";
                // Loads the branch's logo record, decodes its base64 content and re-encodes it as
                // PNG bytes for the report. Any failure along the way, including a null Filial,
                // leaves logo null, and the document is still rendered.
                try
                {
                    var modelo = Persistencia.Cofiguracao.ImagemDAL.Ler(manifesto.Filial.CodLogomarca);
                    var imagem = Modelo._Util.Util.Arquivo.ConverteBase64ParaImagem(modelo.Conteudo);
                    using (var ms = new MemoryStream())
                    {
                        imagem.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        ms.Close();
                        // MemoryStream.ToArray still returns the written bytes after Close, so
                        // reading the buffer after closing still yields the PNG.
                        logo = ms.ToArray();
                    }
                }
                catch (System.Exception)
                {
                    logo = null;
                }
            }

            // Only model 58 is accepted here. The test is an exact substring, so a tag written
            // with inner whitespace, such as "<mod> 58</mod>", does not match. The exception
            // message carries the whole XML text.
            if (xmlConteudo.Contains("<mod>58</mod>"))
                return Damdfe(xmlConteudo, estaEncerrada, estaCancelada, nomeArquivo, logo);
            else
                throw new System.Exception($"O XML informado não é um DF-e:\n\n{xmlConteudo}");
        }

        /// <summary>
        /// Prepara a pré-visualização do Danfe.
        /// </summary>
        /// <param name="xmlConteudoOuPath">Xml ou o caminho do xml que será visualizado/impresso.</param>
        /// <param name="imprimeDireto">True: Imprime o xml direto para a impressora; False: Apenas exibe o Danfe visualizar()</param>
        private static string PreparaDanfe(string xmlConteudoOuPath, bool imprimeDireto, Modelo.Cadastro.MV nota = null, string nomeArquivo = "", bool impressaoSimplificada = false, bool impressaoResumoSTSALES = false)
        {
            // The input handling matches MostraDamdfe: empty input returns "", a leading "<" means
            // XML text, and a missing file leaves the content empty.
            if (string.IsNullOrEmpty(xmlConteudoOuPath)) return "";

            string xmlConteudo = "";
            if (!xmlConteudoOuPath.StartsWith("<"))
            {
                if (File.Exists(xmlConteudoOuPath))
                {
                    xmlConteudo = File.ReadAllText(xmlConteudoOuPath);
                }
            }
            else xmlConteudo = xmlConteudoOuPath;


            // No closed flag is computed here, so an MDF-e routed through this method is always
            // drawn as not closed.
            bool estaCancelada = false;
            byte[] logo = null;
            if (nota != null)
            {
                estaCancelada = nota.Status == "C";
                try
                {
                    // Same logo loading as in MostraDamdfe. Any exception yields a null logo
                    // instead of stopping the render.
                    var modelo = Persistencia.Cofiguracao.ImagemDAL.Ler(nota.Filial.CodLogomarca);
                    var imagem = Modelo._Util.Util.Arquivo.ConverteBase64ParaImagem(modelo.Conteudo);
                    using (var ms = new MemoryStream())
                    {
                        imagem.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        ms.Close();
                        logo = ms.ToArray();
                    }
                }
                catch (System.Exception)
                {
                    logo = null;
                }
            }

            // The tests run top to bottom and the first match wins. An XML containing
            // "<mod>55</mod>" goes to the NF-e renderer even if it also contains other markers.
            if (xmlConteudo.Contains("<mod>55</mod>"))
                return DanfeNfe(xmlConteudo, imprimeDireto, estaCancelada, nomeArquivo, logo, impressaoSimplificada, impressaoResumoSTSALES);
            else if (xmlConteudo.Contains("<mod>65</mod>"))
                return DanfeNfce(xmlConteudo, imprimeDireto, estaCancelada, nomeArquivo);
            else if (xmlConteudo.Contains("<mod>58</mod>"))
                return Damdfe(xmlConteudo, false, estaCancelada, nomeArquivo);
            else if (xmlConteudo.ToUpper().Contains("<NFSE") || xmlConteudo.ToUpper().Contains("<DPS"))
            {
                return DanfeNfse(xmlConteudo, imprimeDireto, estaCancelada, nomeArquivo, logo);
            }
            else if (xmlConteudo.Contains("<cteProc"))
                return DanfeCTe(xmlConteudo, imprimeDireto, estaCancelada, nomeArquivo, logo);
            else
                throw new System.Exception($"O XML informado não é um DF-e ou não tem um modelo de visualização configurado:\n\n{xmlConteudo}");
        }

        /// <summary>
        /// Renders a processed CT-e with the CteRetrato.frx template. It returns the PDF path when
        /// nomeArquivo is given, "" when shown or printed, null when the template is missing or the
        /// report fails, and "" when the XML cannot be loaded.
        /// </summary>
        private static string DanfeCTe(string conteudoXml, bool imprimeDireto, bool estaCancelada, string nomeArquivo = "", byte[] logo = null)
        {
            try
            {
                // Stays "" for the print and screen branches, and that "" is what those branches
                // return.
                string arquivoPdf = "";

                CTe.Classes.cteProc cteProc = null;
                // A parse failure here skips the inner try and is caught by the outer catch, which
                // shows a message and returns "".
                cteProc = CTe.Utils.CTe.ExtCteProc.CarregarDeXmlString(new CTe.Classes.cteProc(), conteudoXml);

                try
                {
                    var modeloReport = Modelo._Util.Util.CaminhoRPT("NFE", "CteRetrato.frx");
                    // A missing template is reported in a dialog and returns null, which differs
                    // from the "" returned for other outcomes.
                    if (!Modelo._Util.Util.Arquivo.Existe(modeloReport))
                    {
                        UtilTortaVio.ExibeErro("Caminho para arquivo " + modeloReport + " inexistente.", "Erro!");
                        return null;
                    }

                    using (FastReport.Report report = new FastReport.Report())
                    {
                        report.Load(modeloReport);
                        // Registers the single document as a one-row data source named "cteProc".
                        // The last argument sets how many levels of nested objects FastReport
                        // exposes to the template.
                        report.RegisterData(new[] { cteProc }, "cteProc", 20);
                        report.GetDataSource("cteProc").Enabled = true;
                        // The cancelled mark follows estaCancelada.
                        report.SetParameterValue("DoocumentoCancelado", estaCancelada);
                        report.SetParameterValue("Desenvolvedor", "Bradatro Sistemas");
                        report.SetParameterValue("QuebrarLinhasObservacao", false);
                        // Prepare must run before PrintPrepared, ShowPrepared or the PDF export,
                        // because those work on the prepared pages.
                        report.Prepare();

                        if (imprimeDireto)
                        {
                            // Turning off the dialog sends the prepared report straight to the
                            // printer set in PrintSettings.
                            report.PrintSettings.ShowDialog = false;
                            report.PrintPrepared();
                        }
                        else
                        {
                            if (!Modelo._Util.Util.StringVaziaNulaEmBranco(nomeArquivo))
                            {
                                // Uses UtilFastReport.GeraPDF to write the PDF and returns
                                // whatever path it reports.
                                arquivoPdf = UtilFastReport.GeraPDF(report, "cte", nomeArquivo, false);
                            }
                            else
                            {
                                report.ShowPrepared();
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // Errors from loading, preparing or outputting the report end here and return
                    // null, unlike the outer catch, which returns "".
                    UtilTortaVio.ExibeErro("Erro ao exibir CTE. " + e.Message, "Erro!");
                    return null;
                }

                return arquivoPdf;
            }
            catch (System.Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                    MessageBox.Show(ex.Message, "Erro");

                return "";
            }
        }

        /// <summary>
        /// Renders an NF-e with the FastReport NF-e DANFE class. It chooses between the full,
        /// simplified and SALES templates. It returns the PDF path when exporting and "" otherwise,
        /// and any failure becomes a message box and "".
        /// </summary>
        private static string DanfeNfe(string conteudoXml, bool imprimeDireto, bool estaCancelada, string nomeArquivo = "", byte[] logo = null, bool impressaoSimplificada = false, bool impressaoResumoSTSALES = false)
        {
            try
            {
                NFe.Classes.nfeProc nfeProc = null;
                // Tries to load the XML as an authorized nfeProc first. If that throws, the text
                // is loaded as a bare NFe and wrapped with an empty protNFe, so the code below
                // always has the same object shape.
                try
                {
                    nfeProc = global::ExtNfeProc.CarregarDeXmlString(new NFe.Classes.nfeProc(), conteudoXml);
                }
                catch
                {
                    nfeProc = new NFe.Classes.nfeProc
                    {
                        NFe = NFe.Utils.NFe.ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), conteudoXml, false),
                        protNFe = new NFe.Classes.Protocolo.protNFe()
                    };
                }

                string modeloReport = "";

                // Rejects any model other than NF-e. When impressaoSimplificada is set, the
                // simplified template is used instead of the portrait one.
                if (nfeProc.NFe.infNFe.ide.mod == DFe.Classes.Flags.ModeloDocumento.NFe)
                    modeloReport = impressaoSimplificada ? Modelo._Util.Util.CaminhoRPT("NFe", "NFeSimplificado.frx") : Modelo._Util.Util.CaminhoRPT("NFe", "NFeRetrato.frx");
                else
                    throw new System.Exception("O XML informado não é um NFe!");

                // Builds the stub summary: issue date as dd/MM/yyyy, recipient name, and total
                // formatted with "N" in the current culture. For example, a total of 1234.5
                // becomes "1.234,50" under pt-BR. An NF-e with no dest element throws here and
                // ends in the outer catch.
                var infoAdicionalResumo = "Emissão:" + nfeProc.NFe.infNFe.ide.dhEmi.ToString("dd/MM/yyyy") + " Dest/Remet.:" + nfeProc.NFe.infNFe.dest.xNome + " Valor Total:" + nfeProc.NFe.infNFe.total.ICMSTot.vNF.ToString("N");

                // Checked after the template choice above, so the SALES template overrides both
                // the simplified and the portrait one.
                if (impressaoResumoSTSALES)
                    modeloReport = Modelo._Util.Util.CaminhoRPT("NFe", "NFeRetratoSALES.frx");

                // Quantity and unit value print with four decimals. The stub shows the summary
                // built above, and the cancelled stamp follows estaCancelada. A null logo is
                // passed through as is.
                var danfe = new NFe.Danfe.Fast.NFe.DanfeFrNfe(nfeProc, new NFe.Danfe.Base.NFe.ConfiguracaoDanfeNfe()
                {
                    Logomarca = logo,
                    DuasLinhas = true,
                    DocumentoCancelado = estaCancelada,
                    QuebrarLinhasObservacao = false,
                    ExibirResumoCanhoto = true,
                    ResumoCanhoto = infoAdicionalResumo,
                    ChaveContingencia = "",
                    ExibeCampoFatura = false,
                    ImprimirISSQN = false,
                    ImprimirDescPorc = false,
                    ImprimirTotalLiquido = true,
                    ImprimirUnidQtdeValor = NFe.Danfe.Base.NFe.ImprimirUnidQtdeValor.Comercial,
                    ExibirTotalTributos = true,
                    DecimaisQuantidadeItem = 4,
                    DecimaisValorUnitario = 4
                }, "www.bradatro.com.br", modeloReport);
                // The report is prepared once here, before any of the three outputs below uses it.
                danfe.Relatorio.Prepare();
                danfe.Relatorio.Refresh();

                if (imprimeDireto)
                {
                    // A new PrinterSettings starts out pointing at the system default printer, so
                    // its PrinterName is the default printer's name.
                    string impressoraPadrao = (new System.Drawing.Printing.PrinterSettings()).PrinterName;
                    danfe.Imprimir(false, impressoraPadrao);
                }
                else
                {
                    if (!Modelo._Util.Util.StringVaziaNulaEmBranco(nomeArquivo))
                    {
                        // Makes sure the temporary folder exists, then writes the PDF there under
                        // nomeArquivo exactly as given and returns the full path.
                        var caminho = Modelo._Util.Util.Arquivo.VerificaCriaDiretorio(Modelo._Util.Util.Arquivo.caminhoTemporario);
                        var caminhoArquivo = Path.Combine(caminho, nomeArquivo);
                        danfe.ExportarPdf(caminhoArquivo);

                        return caminhoArquivo;
                    }
                    else
                    {
                        danfe.Visualizar(true);
                    }
                }

                return "";
            }
            catch (System.Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                    MessageBox.Show(ex.Message, "Erro");

                return "";
            }
        }

        /// <summary>
        /// Renders an NFC-e with the fixed NFCe.frx template under the executable's Rpt\NFCE
        /// folder. It follows the same print / PDF / screen branching and return values as
        /// DanfeNfe.
        /// </summary>
        private static string DanfeNfce(string conteudoXml, bool imprimeDireto, bool estaCancelada, string nomeArquivo = "")
        {
            try
            {
                if (string.IsNullOrEmpty(conteudoXml)) return "";

                NFe.Classes.nfeProc nfeProc = null;
                try
                {
                    // Loads the text as an nfeProc first. If that throws, the text is loaded as a
                    // bare NFe and wrapped in an nfeProc with no protocol object.
                    nfeProc = DFe.Utils.FuncoesXml.XmlStringParaClasse<NFe.Classes.nfeProc>(conteudoXml, false);
                }
                catch
                {
                    var r = DFe.Utils.FuncoesXml.XmlStringParaClasse<NFe.Classes.NFe>(conteudoXml, false);
                    nfeProc = new NFe.Classes.nfeProc
                    {
                        NFe = r
                    };
                }

                string modeloReport = "";

                // Only NFC-e passes. An NF-e XML routed here is rejected with an exception, which
                // the catch turns into a message box and "".
                if (nfeProc.NFe.infNFe.ide.mod == DFe.Classes.Flags.ModeloDocumento.NFCe)
                    modeloReport = Path.GetDirectoryName(Application.ExecutablePath) + "\\Rpt\\NFCE\\NFCe.frx";
                else
                    throw new System.Exception("O XML informado não é um NFCe!");

                // Uses QR code version 2, 3.5 margins on both sides, and the grouped summary item
                // layout for both normal and contingency issue.
                var danfe = new NFe.Danfe.Fast.NFCe.DanfeFrNfce(nfeProc,
                    new NFe.Danfe.Base.NFCe.ConfiguracaoDanfeNfce()
                    {
                        VersaoQrCode = NFe.Utils.VersaoQrCode.V2,
                        MargemEsquerda = 3.5f,
                        MargemDireita = 3.5f,
                        DocumentoCancelado = estaCancelada,
                        DetalheVendaContigencia = NFe.Danfe.Base.NfceDetalheVendaContigencia.Resumida_Agrupada,
                        DetalheVendaNormal = NFe.Danfe.Base.NfceDetalheVendaNormal.Resumida_Agrupada
                    }
                    , "",
                    "",
                    modeloReport,
                    "");

                if (imprimeDireto)
                {
                    string impressoraPadrao = (new System.Drawing.Printing.PrinterSettings()).PrinterName;
                    danfe.Imprimir(false, impressoraPadrao);
                }
                else
                {
                    if (!Modelo._Util.Util.StringVaziaNulaEmBranco(nomeArquivo))
                    {
                        var caminho = Modelo._Util.Util.Arquivo.VerificaCriaDiretorio(Modelo._Util.Util.Arquivo.caminhoTemporario);
                        var caminhoArquivo = Path.Combine(caminho, nomeArquivo);
                        danfe.ExportarPdf(caminhoArquivo);

                        return caminhoArquivo;
                    }
                    else
                    {
                        danfe.Visualizar(true);
                    }
                }

                return "";
            }
            catch (System.Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                    MessageBox.Show(ex.Message, "Erro");

                return "";
            }
        }

        /// <summary>
        /// Renders an NFS-e with the national layout. The XML is flattened by ExtractChildTags and
        /// mapped by XmlToClassNacional into a single-row "NotaServico" data source, and the logo
        /// goes into a report parameter. With nomeArquivo it prepares the report and returns the
        /// PDF path; otherwise it shows the report and returns "".
        /// </summary>
        public static string DanfeNfse(string xmlConteudo, bool imprimeDireto = false, bool estaCancelada = false, string nomeArquivo = "", byte[] logo = null)
        {
            string file = Path.GetDirectoryName(Application.ExecutablePath) + "\\Rpt\\NFE\\Danfse.frx";
            // The template check runs before the empty-XML check, so a missing template is
            // reported even for empty input.
            if (!File.Exists(file)) { MessageBox.Show("Arquivo de relatório não encontrado.\n" + file, "Erro"); return string.Empty; }
            if (string.IsNullOrEmpty(xmlConteudo)) return "";
            var tags = ExtractChildTags(xmlConteudo);
            var conteudo = string.Join("\n", tags);

            // If the XML failed to parse, tags is empty and every field keeps its default. The
            // preview masking in XmlToClassNacional then applies.
            InfNfse infNfse = XmlToClassNacional(tags);
            List<InfNfse> lstInfNfse = new List<InfNfse>();
            lstInfNfse.Add(infNfse);

            FastReport.Report report = new FastReport.Report();
            report.Load(file);
            report.RegisterData(lstInfNfse, "NotaServico");
            report.SetParameterValue("Logo", logo);
            if (!string.IsNullOrEmpty(nomeArquivo))
            {
                // Prepare is called explicitly only for the PDF branch. Show in the other branch
                // prepares the report itself before displaying it.
                report.Prepare();
                return UtilFastReport.GeraPDF(report, "NotaServico", nomeArquivo, false);
            }
            else
            {
                report.Show();
                return "";
            }
        }

        /// <summary>
        /// Renders an NFS-e in the older tag layout through XmlToClass and DanfseOld.frx. It then
        /// fills municipality names and the service list description from local data before using
        /// the same PDF-or-show output as DanfeNfse.
        /// </summary>
        public static string DanfeNfseOld(string xmlConteudo, bool imprimeDireto = false, bool estaCancelada = false, string nomeArquivo = "", byte[] logo = null)
        {
            string file = Path.GetDirectoryName(Application.ExecutablePath) + "\\Rpt\\NFE\\DanfseOld.frx";
            if (!File.Exists(file)) { MessageBox.Show("Arquivo de relatório não encontrado.\n" + file, "Erro"); return string.Empty; }
            if (string.IsNullOrEmpty(xmlConteudo)) return "";
            var tags = ExtractChildTags(xmlConteudo);
            var conteudo = string.Join("\n", tags);

            InfNfse infNfse = XmlToClass(tags);

            // One Municipio object is reused for the three lookups, and each lookup sets Codigo
            // again first. A name is copied only when MunicipioDAL.Ler returns "", which is
            // treated as success. Any other return leaves the field untouched.
            var mun = new Modelo.Cadastro.Municipio();
            mun.Codigo = infNfse.Servico.CodigoMunicipio;
            if (Persistencia.Cadastro.MunicipioDAL.Ler(mun) == "")
                infNfse.Servico.NomeMunicipio = mun.Nome;

            mun.Codigo = infNfse.PrestadorServico.Endereco.CodigoMunicipio;
            if (Persistencia.Cadastro.MunicipioDAL.Ler(mun) == "")
                infNfse.PrestadorServico.Endereco.NomeMunicipio = mun.Nome;

            mun.Codigo = infNfse.TomadorServico.Endereco.CodigoMunicipio;
            if (Persistencia.Cadastro.MunicipioDAL.Ler(mun) == "")
                infNfse.TomadorServico.Endereco.NomeMunicipio = mun.Nome;

            ListaServicos servicos = new ListaServicos();

            try
            {
                // Keeps only the digits of the service item and looks them up zero-padded to four
                // places in Lc116. For example, "14.01" becomes 1401 and key "1401", and "1.05"
                // becomes 105 and key "0105".
                var cnt = new string(infNfse.Servico.ItemListaServico.Where(char.IsDigit).ToArray());

                if (cnt != "")
                {
                    var number = int.Parse(cnt);
                    infNfse.Servico.DescricaoListaServico = servicos.Lc116[number.ToString("0000")];
                }
            }
            catch (System.Exception)
            {
                // A missing key or a digit string too long for int lands here, and the description
                // is left empty.
                infNfse.Servico.DescricaoListaServico = "";
            }

            List<InfNfse> lstInfNfse = new List<InfNfse>();
            lstInfNfse.Add(infNfse);

            FastReport.Report report = new FastReport.Report();
            report.Load(file);
            report.RegisterData(lstInfNfse, "NotaServico");
            report.SetParameterValue("Logo", logo);
            if (!string.IsNullOrEmpty(nomeArquivo))
            {
                report.Prepare();
                return UtilFastReport.GeraPDF(report, "NotaServico", nomeArquivo, false);
            }
            else
            {
                report.Show();
                return "";
            }
        }

        /// <summary>
        /// Builds the MDF-e report through GetReport and exports it to a PDF in the temporary
        /// folder when nomeArquivo is given, otherwise shows it. A null report returns "" without
        /// another message, because GetReport has already shown one.
        /// </summary>
        private static string Damdfe(string conteudoXml, bool estaEncerrada = false, bool estaCancelada = false, string nomeArquivo = "", byte[] logo = null)
        {
            try
            {
                var fastDamdfeReport = GetReport(conteudoXml, estaEncerrada, estaCancelada, logo);

                if (fastDamdfeReport != null)
                {
                    if (!string.IsNullOrEmpty(nomeArquivo))
                    {
                        var caminho = Modelo._Util.Util.Arquivo.caminhoTemporario;
                        var caminhoArquivo = Path.Combine(caminho, nomeArquivo);
                        fastDamdfeReport.ExportarPdf(caminhoArquivo);

                        return caminhoArquivo;
                    }
                    else
                    {
                        fastDamdfeReport.Visualizar(true);
                    }
                }

                return "";
            }
            catch (System.Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                    MessageBox.Show(ex.Message, "Erro na visualização do Damdfe");

                return "";
            }
        }

        /// <summary>
        /// Returns a ready DAMDFE report object, or null after showing a warning when the XML is
        /// empty or cannot be loaded, the template is missing, or the report cannot be built.
        /// </summary>
        private static MDFe.Damdfe.Fast.DamdfeFrMDFe GetReport(string xml, bool estaEncerrada = false, bool estaCancelada = false, byte[] logo = null)
        {
            MDFe.Classes.Retorno.MDFeProcMDFe mdfe = null;
            try
            {
                if (string.IsNullOrEmpty(xml)) return null;

                // XML without the mdfeProc wrapper is wrapped here. The wrapper's opening tag is
                // inserted only by replacing this exact UTF-8 declaration, while the protocol
                // block and closing tag are always appended. If the declaration differs, for
                // example with single quotes or none at all, the text is malformed and the load
                // below fails into the catch.
                if (!xml.Contains("<mdfeProc"))
                {
                    xml = xml.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><mdfeProc xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"3.00\">");
                    // Recebeu um manifesto emitido no TORTAVIO antigo, adiciona a tag de protocolo para a impressão do relatório.
                    xml += "<protMDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"3.00\"><infProt Id=\"MDFe000000000000000\"><tpAmb>2</tpAmb><verAplic>PRE-VISUALIZCAO</verAplic><chMDFe>00000000000000000000000000000000000000000000</chMDFe><dhRecbto>1900-01-01T00:00:00-00:00</dhRecbto><nProt>000000000000000</nProt><digVal>SEM VALOR FISCAL</digVal><cStat>000</cStat><xMotivo>Pré Visualizacao do MDF-e</xMotivo></infProt></protMDFe>";
                    // The appended protocol block is constant text. It gives the report a protocol
                    // section to draw when the input carries none.
                    xml += "</mdfeProc>";
                }

                mdfe = DFe.Utils.FuncoesXml.XmlStringParaClasse<MDFe.Classes.Retorno.MDFeProcMDFe>(xml, false);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Configurar impressão", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // The template path is fixed under the executable's Rpt\NFe folder. A missing file is
            // reported and returns null.
            string modeloReport = Path.GetDirectoryName(Application.ExecutablePath) + "\\Rpt\\NFe\\MDFeRetrato.frx";
            if (!File.Exists(modeloReport))
            {
                MessageBox.Show("Arquivo de relatório não encontrado.\n" + modeloReport, "Erro");
                return null;
            }

            try
            {
                // The closed and cancelled flags and the logo are passed into the report
                // configuration. Any exception while building the report is shown as a warning and
                // returns null.
                var danfe = new MDFe.Damdfe.Fast.DamdfeFrMDFe(mdfe, new MDFe.Damdfe.Base.ConfiguracaoDamdfe
                {
                    Logomarca = logo,
                    DocumentoEncerrado = estaEncerrada,
                    DocumentoCancelado = estaCancelada,
                    Desenvolvedor = "www.bradatro.com.br",
                    QuebrarLinhasObservacao = false
                }, modeloReport);

                return danfe;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Configurar impressão", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Returns null for a null image. Otherwise ImageConverter converts the image into a byte
        /// array.
        /// </summary>
        public byte[] ImageToByte(Image img)
        {
            if (img == null) return null;

            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        private static List<string> ExtractChildTags(string xml)
        {
            try
            {
                // Parsing first means malformed XML goes to the catch before any of the string
                // work below.
                XDocument xdoc = XDocument.Parse(xml);
                List<string> sendo = new List<string>();

                // For the national layout, stores the Id attribute as the entry "NFSe.infNFSe.Id
                // =>value", which XmlToClassNacional reads as the verification code. The start
                // offset is 7 past the first Id=" in the whole text: 4 characters for Id=" and 3
                // more, so the first three characters of the value are dropped. For example,
                // Id="ABC123" yields "123".
                if (xml.Contains("<infNFSe Id="))
                {
                    string InfNfse_Id = xml.Substring(xml.IndexOf("Id=\"") + 7, xml.IndexOf("\"", xml.IndexOf("Id=\"") + 7) - (xml.IndexOf("Id=\"") + 7));
                    if (InfNfse_Id.Length > 0)
                    {
                        sendo.Add("NFSe.infNFSe.Id =>" + InfNfse_Id);
                    }
                }

                // Descendants includes the root element. A root with no child elements is itself a
                // leaf, has no Parent, and throws into the catch. Attributes other than the Id
                // above are not captured.
                foreach (XElement element in xdoc.Descendants())
                {
                    if (!element.HasElements)
                    {
                        // Each leaf becomes "grandparent.parent.name=>value", for example
                        // "valores.vServPrest.vServ=>150.00". Lookups match any substring of this
                        // key, so only the last three levels of a path can ever be matched. A leaf
                        // directly under the root has no grandparent, so that level is left empty.
                        sendo.Add(element.Parent.Parent?.Name.LocalName + "." + element.Parent.Name.LocalName + "." + element.Name.LocalName + "=>" + element.Value.ToString());
                    }
                }

                return sendo;

            }
            catch (System.Exception ex)
            {
                // Any parse failure shows its message and yields an empty list, so bad XML
                // surfaces as an empty report from DanfeNfse or DanfeNfseOld.
                MessageBox.Show(ex.Message, "Erro");
                return new List<string>();
            }
        }

        /// <summary>
        /// Maps the older NFS-e layout from the flattened tags into InfNfse. Each key is matched as
        /// a substring of "grandparent.parent.name", so keys of one or two levels, such as
        /// "infNfse.Numero", match any entry that ends that way. The key ".OrgaoGerador.Uf" starts
        /// with a dot so that any grandparent matches.
        /// </summary>
        private static InfNfse XmlToClass(List<string> tags)
        {
            InfNfse nfse = new InfNfse();
            nfse.Numero = GetTagInt64(tags, "infNfse.Numero");
            nfse.CodigoVerificacao = GetTagStr(tags, "infNfse.CodigoVerificacao");
            nfse.DataEmissao = GetTagDateTime(tags, "infNfse.DataEmissao");
            nfse.IdentificacaoRps.Numero = GetTagInt(tags, "infNfse.IdentificacaoRps.Numero");
            nfse.IdentificacaoRps.Serie = GetTagStr(tags, "infNfse.IdentificacaoRps.Serie");
            nfse.IdentificacaoRps.Tipo = GetTagInt(tags, "infNfse.IdentificacaoRps.Tipo");
            nfse.DataEmissaoRps = GetTagDateTime(tags, "infNfse.DataEmissaoRps");
            nfse.NaturezaOperacao = GetTagInt(tags, "infNfse.NaturezaOperacao");
            nfse.OptanteSimplesNacional = GetTagInt(tags, "infNfse.OptanteSimplesNacional");
            nfse.IncentivadorCultural = GetTagInt(tags, "infNfse.IncentivadorCultural");
            nfse.Competencia = GetTagDateTime(tags, "infNfse.Competencia");
            nfse.OutrasInformacoes = GetTagStr(tags, "infNfse.OutrasInformacoes");
            nfse.Servico.Valores.ValorServicos = GetTagDouble(tags, "Servico.Valores.ValorServicos");
            nfse.Servico.Valores.ValorPis = GetTagDouble(tags, "Servico.Valores.ValorPis");
            nfse.Servico.Valores.ValorCofins = GetTagDouble(tags, "Servico.Valores.ValorCofins");
            nfse.Servico.Valores.ValorIr = GetTagDouble(tags, "Servico.Valores.ValorIr");
            nfse.Servico.Valores.ValorInss = GetTagDouble(tags, "Servico.Valores.ValorInss");
            nfse.Servico.Valores.ValorCsll = GetTagDouble(tags, "Servico.Valores.ValorCsll");
            nfse.Servico.Valores.ValorDeducoes = GetTagDouble(tags, "Servico.Valores.ValorDeducoes");
            nfse.Servico.Valores.DescontoIncondicionado = GetTagDouble(tags, "Servico.Valores.DescontoIncondicionado");
            nfse.Servico.Valores.DescontoCondicionado = GetTagDouble(tags, "Servico.Valores.DescontoCondicionado");
            nfse.Servico.Valores.ValorOutrasRetencoes = GetTagDouble(tags, "Servico.Valores.ValorOutrasRetencoes");
            nfse.Servico.Valores.ValorIssRetido = GetTagDouble(tags, "Servico.Valores.ValorIssRetido");
            nfse.Servico.Valores.IssRetido = GetTagInt(tags, "Servico.Valores.IssRetido");
            nfse.Servico.Valores.ValorIss = GetTagDouble(tags, "Servico.Valores.ValorIss");
            nfse.Servico.Valores.BaseCalculo = GetTagDouble(tags, "Servico.Valores.BaseCalculo");
            nfse.Servico.Valores.Aliquota = GetTagDouble(tags, "Servico.Valores.Aliquota");
            nfse.Servico.Valores.ValorLiquidoNfse = GetTagDouble(tags, "Servico.Valores.ValorLiquidoNfse");
            nfse.Servico.ItemListaServico = GetTagStr(tags, "infNfse.Servico.ItemListaServico");
            nfse.Servico.CodigoTributacaoMunicipio = GetTagStr(tags, "infNfse.Servico.CodigoTributacaoMunicipio");
            nfse.Servico.Discriminacao = GetTagStr(tags, "infNfse.Servico.Discriminacao");
            nfse.Servico.CodigoMunicipio = GetTagStr(tags, "infNfse.Servico.CodigoMunicipio");
            nfse.PrestadorServico.IdentificacaoPrestador.Cnpj = GetTagStr(tags, "PrestadorServico.IdentificacaoPrestador.Cnpj");
            nfse.PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal = GetTagStr(tags, "PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal");
            nfse.PrestadorServico.RazaoSocial = GetTagStr(tags, "infNfse.PrestadorServico.RazaoSocial");
            nfse.PrestadorServico.NomeFantasia = GetTagStr(tags, "infNfse.PrestadorServico.NomeFantasia");
            nfse.PrestadorServico.Endereco.Logradouro = GetTagStr(tags, "PrestadorServico.Endereco.Endereco");
            nfse.PrestadorServico.Endereco.Numero = GetTagInt(tags, "PrestadorServico.Endereco.Numero");
            nfse.PrestadorServico.Endereco.Complemento = GetTagStr(tags, "PrestadorServico.Endereco.Complemento");
            nfse.PrestadorServico.Endereco.Bairro = GetTagStr(tags, "PrestadorServico.Endereco.Bairro");
            nfse.PrestadorServico.Endereco.CodigoMunicipio = GetTagStr(tags, "PrestadorServico.Endereco.CodigoMunicipio");
            nfse.PrestadorServico.Endereco.Uf = GetTagStr(tags, "PrestadorServico.Endereco.Uf");
            nfse.PrestadorServico.Endereco.Cep = GetTagStr(tags, "PrestadorServico.Endereco.Cep");
            nfse.PrestadorServico.Contato.Telefone = GetTagStr(tags, "PrestadorServico.Contato.Telefone");
            nfse.PrestadorServico.Contato.Email = GetTagStr(tags, "PrestadorServico.Contato.Email");
            nfse.TomadorServico.IdentificacaoTomador.CpfCnpj = GetTagStr(tags, "IdentificacaoTomador.CpfCnpj.Cnpj");
            nfse.TomadorServico.IdentificacaoTomador.InscricaoMunicipal = GetTagStr(tags, "TomadorServico.IdentificacaoTomador.InscricaoMunicipal");
            nfse.TomadorServico.RazaoSocial = GetTagStr(tags, "infNfse.TomadorServico.RazaoSocial");
            nfse.TomadorServico.Endereco.Logradouro = GetTagStr(tags, "TomadorServico.Endereco.Endereco");
            nfse.TomadorServico.Endereco.Numero = GetTagInt(tags, "TomadorServico.Endereco.Numero");
            nfse.TomadorServico.Endereco.Complemento = GetTagStr(tags, "TomadorServico.Endereco.Complemento");
            nfse.TomadorServico.Endereco.Bairro = GetTagStr(tags, "TomadorServico.Endereco.Bairro");
            nfse.TomadorServico.Endereco.CodigoMunicipio = GetTagStr(tags, "TomadorServico.Endereco.CodigoMunicipio");
            nfse.TomadorServico.Endereco.Uf = GetTagStr(tags, "TomadorServico.Endereco.Uf");
            nfse.TomadorServico.Endereco.Cep = GetTagStr(tags, "TomadorServico.Endereco.Cep");
            nfse.TomadorServico.Contato.Email = GetTagStr(tags, "TomadorServico.Contato.Email");
            nfse.TomadorServico.Contato.Telefone = GetTagStr(tags, "TomadorServico.Contato.Telefone");
            nfse.OrgaoGerador.CodigoMunicipio = GetTagStr(tags, "infNfse.OrgaoGerador.CodigoMunicipio");
            nfse.OrgaoGerador.Uf = GetTagStr(tags, ".OrgaoGerador.Uf");

            // A note number of 0 together with an empty provider CNPJ is treated as a preview. A
            // number of 0 also results when the tag is missing or not numeric. The provider data
            // is masked and the company name line carries the no-fiscal-value notice.
            if (nfse.Numero == 0 && nfse.PrestadorServico.IdentificacaoPrestador.Cnpj == "")
            {
                nfse.PrestadorServico.IdentificacaoPrestador.Cnpj = "*************";
                nfse.PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal = "*************";
                nfse.PrestadorServico.RazaoSocial = "PRÉ VISUALIZAÇÃO - SEM VALOR FISCAL";
                nfse.PrestadorServico.NomeFantasia = "*************";
                nfse.PrestadorServico.Endereco.Logradouro = "*************";
                nfse.PrestadorServico.Endereco.Complemento = "*************";
                nfse.PrestadorServico.Endereco.Bairro = "*************";
                nfse.PrestadorServico.Endereco.CodigoMunicipio = "*************";
                nfse.PrestadorServico.Endereco.NomeMunicipio = "*************";
                nfse.PrestadorServico.Endereco.Uf = "*************";
                nfse.PrestadorServico.Endereco.Cep = "*************";
                nfse.PrestadorServico.Contato.Telefone = "*************";
                nfse.PrestadorServico.Contato.Email = "*************";
            }

            return nfse;
        }

        /// <summary>
        /// Maps the national NFS-e/DPS layout into the same InfNfse used by the older layout, so
        /// one report model serves both. Matching is case-insensitive, which lets keys such as
        /// "infNfse.valores.vISSQN" match entries written as "infNFSe.valores.vISSQN".
        /// </summary>
        private static InfNfse XmlToClassNacional(List<string> tags)
        {
            InfNfse nfse = new InfNfse();
            nfse.Numero = GetTagInt64(tags, "infNFSe.nNFSe");
            nfse.CodigoVerificacao = GetTagStr(tags, "NFSe.infNFSe.Id");
            nfse.DataEmissao = GetTagDateTime(tags, "DPS.infDPS.dhEmi");
            nfse.IdentificacaoRps.Numero = GetTagInt(tags, "DPS.infDPS.nDPS");
            nfse.IdentificacaoRps.Serie = GetTagStr(tags, "DPS.infDPS.Serie");
            nfse.IdentificacaoRps.Tipo = GetTagInt(tags, "DPS.infDPS.tpEmit");
            nfse.DataEmissaoRps = GetTagDateTime(tags, "DPS.infDPS.dhEmi");
            nfse.NaturezaOperacao = GetTagInt(tags, "infNfse.NaturezaOperacao");
            nfse.OptanteSimplesNacional = GetTagInt(tags, "prest.regTrib.opSimpNac");
            nfse.IncentivadorCultural = GetTagInt(tags, "infNfse.IncentivadorCultural");
            nfse.Competencia = GetTagDateTime(tags, "DPS.infDPS.dCompet");
            nfse.OutrasInformacoes = GetTagStr(tags, "infNfse.OutrasInformacoes");
            nfse.Servico.Valores.ValorServicos = GetTagDouble(tags, "valores.vServPrest.vServ");
            nfse.Servico.Valores.ValorPis = GetTagDouble(tags, "tribFed.piscofins.vPis");
            nfse.Servico.Valores.ValorCofins = GetTagDouble(tags, "tribFed.piscofins.vCofins");
            nfse.Servico.Valores.ValorIr = GetTagDouble(tags, "trib.tribFed.vRetIRRF");
            nfse.Servico.Valores.ValorInss = GetTagDouble(tags, "trib.tribFed.vRetCP");
            nfse.Servico.Valores.ValorCsll = GetTagDouble(tags, "trib.tribFed.vRetCSLL");
            nfse.Servico.Valores.ValorDeducoes = GetTagDouble(tags, "valores.vDedRed.vDR");
            nfse.Servico.Valores.DescontoIncondicionado = GetTagDouble(tags, "valores.vDescCondIncond.vDescIncond");
            nfse.Servico.Valores.DescontoCondicionado = GetTagDouble(tags, "valores.vDescCondIncond.vDescCond");
            nfse.Servico.Valores.ValorOutrasRetencoes = GetTagDouble(tags, "Servico.Valores.ValorOutrasRetencoes");
            nfse.Servico.Valores.ValorIssRetido = GetTagDouble(tags, "infNfse.valores.vISSQN");
            nfse.Servico.Valores.IssRetido = GetTagInt(tags, "infNfse.valores.pAliqAplic");
            nfse.Servico.Valores.IssRetido = GetTagInt(tags, "infNfse.valores.pAliqAplic");
            nfse.Servico.NomeMunicipio = GetTagStr(tags, "infNFSe.xLocPrestacao");
            // When tpRetISSQN is 1, the ISS amount is moved from the retained field into ValorIss
            // and the retained value is zeroed. For any other value, vISSQN stays as retained ISS
            // and ValorIss keeps its default.
            if (GetTagInt(tags, "trib.tribMun.tpRetISSQN") == 1)
            {
                nfse.Servico.Valores.ValorIss = GetTagDouble(tags, "infNfse.valores.vISSQN");
                nfse.Servico.Valores.ValorIssRetido = 0;
            }
            nfse.Servico.Valores.BaseCalculo = GetTagDouble(tags, "infNfse.valores.vBC");
            nfse.Servico.Valores.Aliquota = GetTagDouble(tags, "infNfse.valores.pAliqAplic");
            nfse.Servico.Valores.ValorLiquidoNfse = GetTagDouble(tags, "infNfse.valores.vLiq");
            nfse.Servico.ItemListaServico = GetTagStr(tags, "serv.cServ.cTribNac");
            nfse.Servico.DescricaoListaServico = GetTagStr(tags, "infNFSe.xTribNac");
            nfse.Servico.CodigoTributacaoMunicipio = GetTagStr(tags, "serv.cServ.cTribMun");
            nfse.Servico.DescricaoTributacaoMunicipio = GetTagStr(tags, "infNFSe.xTribMun");
            nfse.Servico.CodigoNBS = GetTagStr(tags, "serv.cServ.cNBS");
            nfse.Servico.DescricaoNBS = GetTagStr(tags, "infNFSe.xNBS");
            nfse.Servico.Discriminacao = GetTagStr(tags, "serv.cServ.xDescServ");
            nfse.Servico.CodigoMunicipio = GetTagStr(tags, "serv.cServ.cLocPrestacao");
            nfse.PrestadorServico.IdentificacaoPrestador.Cnpj = GetTagStr(tags, "infDPS.prest.CNPJ");
            nfse.PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal = GetTagStr(tags, "infDPS.prest.IM");
            nfse.PrestadorServico.RazaoSocial = GetTagStr(tags, "infNfse.emit.xNome");
            nfse.PrestadorServico.NomeFantasia = GetTagStr(tags, "infNfse.emit.xNome");
            nfse.PrestadorServico.Endereco.Logradouro = GetTagStr(tags, "emit.enderNac.xLgr");
            nfse.PrestadorServico.Endereco.Numero = GetTagInt(tags, "emit.enderNac.nro");
            nfse.PrestadorServico.Endereco.Complemento = GetTagStr(tags, "emit.enderNac.xCpl");
            nfse.PrestadorServico.Endereco.Bairro = GetTagStr(tags, "emit.enderNac.xBairro");
            nfse.PrestadorServico.Endereco.CodigoMunicipio = GetTagStr(tags, "emit.enderNac.cMun");
            nfse.PrestadorServico.Endereco.NomeMunicipio = GetTagStr(tags, "infNFSe.xLocEmi");
            nfse.PrestadorServico.Endereco.Uf = GetTagStr(tags, "emit.enderNac.UF");
            nfse.PrestadorServico.Endereco.Cep = GetTagStr(tags, "emit.enderNac.CEP");
            nfse.PrestadorServico.Contato.Telefone = GetTagStr(tags, "emit.enderNac.fone");
            nfse.PrestadorServico.Contato.Email = GetTagStr(tags, "emit.enderNac.email");
            nfse.TomadorServico.IdentificacaoTomador.CpfCnpj = GetTagStr(tags, "infDPS.toma.CNPJ");
            // A taker identified by CPF has no CNPJ entry, so the CPF is tried only when the CNPJ
            // lookup returns "".
            if (nfse.TomadorServico.IdentificacaoTomador.CpfCnpj == "")
                nfse.TomadorServico.IdentificacaoTomador.CpfCnpj = GetTagStr(tags, "infDPS.toma.CPF");
            nfse.TomadorServico.IdentificacaoTomador.InscricaoMunicipal = GetTagStr(tags, "infDPS.toma.IM");
            nfse.TomadorServico.RazaoSocial = GetTagStr(tags, "infDPS.toma.xNome");
            nfse.TomadorServico.Endereco.Logradouro = GetTagStr(tags, "toma.end.xLgr");
            nfse.TomadorServico.Endereco.Numero = GetTagInt(tags, "toma.end.nro");
            nfse.TomadorServico.Endereco.Complemento = GetTagStr(tags, "toma.end.xCpl");
            nfse.TomadorServico.Endereco.Bairro = GetTagStr(tags, "toma.end.xBairro");
            nfse.TomadorServico.Endereco.CodigoMunicipio = GetTagStr(tags, "end.endNac.cMun");
            nfse.TomadorServico.Endereco.Uf = GetTagStr(tags, "TomadorServico.Endereco.Uf");
            nfse.TomadorServico.Endereco.Cep = GetTagStr(tags, "end.endNac.CEP");
            nfse.TomadorServico.Contato.Email = GetTagStr(tags, "infDPS.toma.email");
            nfse.TomadorServico.Contato.Telefone = GetTagStr(tags, "infDPS.toma.fone");
            nfse.OrgaoGerador.CodigoMunicipio = GetTagStr(tags, "infNfse.OrgaoGerador.CodigoMunicipio");
            nfse.OrgaoGerador.Uf = GetTagStr(tags, ".OrgaoGerador.Uf");

            // A note number of 0 together with no Id entry is treated as a preview. The
            // verification code and notes show the no-fiscal-value notice, and the provider data
            // is masked.
            if (nfse.Numero == 0 && nfse.CodigoVerificacao == "")
            {
                nfse.CodigoVerificacao = "PRÉ VISUALIZAÇÃO - SEM VALOR FISCAL";
                nfse.OutrasInformacoes = "P R É    V I S U A L I Z A Ç Ã O    -    S E M    V A L O R   F I S C A L";
                nfse.PrestadorServico.IdentificacaoPrestador.Cnpj = "*************";
                nfse.PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal = "*************";
                nfse.PrestadorServico.RazaoSocial = "PRÉ VISUALIZAÇÃO - SEM VALOR FISCAL";
                nfse.PrestadorServico.NomeFantasia = "*************";
                nfse.PrestadorServico.Endereco.Logradouro = "*************";
                nfse.PrestadorServico.Endereco.Complemento = "*************";
                nfse.PrestadorServico.Endereco.Bairro = "*************";
                nfse.PrestadorServico.Endereco.CodigoMunicipio = "*************";
                nfse.PrestadorServico.Endereco.NomeMunicipio = "*************";
                nfse.PrestadorServico.Endereco.Uf = "*************";
                nfse.PrestadorServico.Endereco.Cep = "*************";
                nfse.PrestadorServico.Contato.Telefone = "*************";
                nfse.PrestadorServico.Contato.Email = "*************";
            }

            return nfse;
        }

        /// <summary>
        /// Returns the value part of the first entry, in document order, whose text contains the
        /// key anywhere, ignoring case. A key therefore also matches longer names that begin with
        /// it, and the earliest such entry wins. The value is everything after the first "=&gt;".
        /// If nothing matches, it returns "" and never null.
        /// </summary>
        private static string GetTagStr(List<string> tags, string tag)
        {
            foreach (string str in tags)
            {
                int count = str.IndexOf(tag, StringComparison.OrdinalIgnoreCase);
                if (count >= 0)
                {
                    return str.Substring(str.IndexOf("=>") + 2, str.Length - str.IndexOf("=>") - 2);
                }
            }

            // Keys naming "TomadorServico" are retried with "Tomador" when the first pass finds
            // nothing. For example, "TomadorServico.Endereco.Uf" is retried as
            // "Tomador.Endereco.Uf".
            if (tag.Contains("TomadorServico"))
            {
                tag = tag.Replace("TomadorServico", "Tomador");
                foreach (string str1 in tags)
                {
                    int count = str1.IndexOf(tag, StringComparison.OrdinalIgnoreCase);
                    if (count >= 0)
                    {
                        return str1.Substring(str1.IndexOf("=>") + 2, str1.Length - str1.IndexOf("=>") - 2);
                    }
                }
            }

            return "";
        }

        private static int GetTagInt(List<string> tags, string tag)
        {
            string strTag = GetTagStr(tags, tag);
            // A missing tag ("") or text that does not parse leaves the out value at 0. Parsing
            // uses the current culture.
            int.TryParse(strTag, out int ret);
            return ret;
        }

        private static long GetTagInt64(List<string> tags, string tag)
        {
            string strTag = GetTagStr(tags, tag);
            // A failed parse yields 0, the same as a missing tag, so a note number of 0 cannot be
            // told apart from an absent one.
            long.TryParse(strTag, out Int64 ret);
            return ret;
        }

        private static DateTime GetTagDateTime(List<string> tags, string tag)
        {
            string strTag = GetTagStr(tags, tag);
            // A failed parse yields DateTime.MinValue. Parsing uses the current culture, so
            // day/month order in plain dates depends on the machine settings.
            DateTime.TryParse(strTag, out DateTime ret);
            return ret;
        }

        private static double GetTagDouble(List<string> tags, string tag)
        {
            string strTag = GetTagStr(tags, tag);
            // Parses with the invariant culture so that "1,234.50" reads as 1234.5 regardless of
            // machine settings. Missing or unparsable text yields 0.
            double.TryParse(strTag, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out double ret);
            return ret;
        }
    }
}
