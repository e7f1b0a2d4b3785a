/*
 * Builds FastReport reports from print objects and configurable templates (Modelum), then shows
 * them on screen, prints them, or exports them as PDF, JPG or ZPL files in a temporary folder and
 * returns the file path. Most entry points end up in GeraRelatorioModelo(List<object>, Modelum,
 * ...). For each object and copy, that method reloads the template layout, registers the object as
 * data, builds the item grid columns and the totals, sets the logo and texts, and appends prepared
 * pages to one report before CarregaModoExibicao produces the output. Failures do not propagate as
 * exceptions: messages accumulate in the static listaErros, each one is logged, and the caller
 * gets null. TemErros and ExibeErros read that list, and ExibeErros also empties it. Because
 * listaErros, listaInfos and identificadorImpressao are static, every call shares them, and the
 * LimpaErros at the start of the entry points discards errors left by earlier calls.
 */
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Configuracao.Enums;
using Modelo.Financeiro;
using Modelo.Producao;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;
using Servico.Cadastro;
using Servico.Ferramentas.LogMensagens;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static Modelo._Util.Util;

namespace TortaVio._Util
{
    /// <summary>
    /// Every member is static, so no instance is needed and all state lives in the shared static
    /// fields below.
    /// </summary>
    public class UtilFastReport
    {
        /// <summary>
        /// Static and shared by every call. It is set per printed object in
        /// ConsisteDadosColunasEIdentificadorImpressao and read in the error message and the file
        /// name of GeraRelatorioModelo, so it holds the last object processed.
        /// </summary>
        public static string identificadorImpressao = "";
        /// <summary>
        /// Shared error buffer. It is filled by AdicionaErro, replaced by LimpaErros and
        /// ExibeErros, and read by TemErros, which also treats a null list as a state with errors.
        /// </summary>
        public static List<string> listaErros = new List<string>();
        /// <summary>
        /// Notes added through AdicionaInformacao land here. Unlike errors, they are not logged,
        /// and no method in this class resets the list.
        /// </summary>
        public static List<string> listaInfos = new List<string>();

        #region Gerais
        /// <summary>
        /// Limpa os erros acumulados.
        /// </summary>
        public static void LimpaErros()
        {
            // A new list is assigned instead of calling Clear, so any reference to the old list
            // taken earlier keeps its old messages.
            listaErros = new List<string>();
        }

        /// <summary>
        /// Adiciona o erro em uma variável de controle.
        /// </summary>
        /// <param name="mensagem"></param>
        /// <param name="idErro"></param>
        public static void AdicionaErro(string mensagem, string idErro)
        {
            // Blank messages are dropped. They neither count for TemErros nor reach the log, so
            // re-adding an empty ExibeErros result changes nothing.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(mensagem)) { return; }

            // Recreates the list if it was set to null, so Add below has a target.
            listaErros = listaErros == null ? new List<string>() : listaErros;
            listaErros.Add(mensagem);

            // Every accepted message is also written to the log service under the class name, with
            // idErro as the caller name.
            LogMensagemServico.GravaErro(mensagem, "UtilFastReport", idErro);
        }

        /// <summary>
        /// Adiciona informações em uma variável de controle.
        /// </summary>
        /// <param name="mensagem"></param>
        /// <param name="idErro"></param>
        public static void AdicionaInformacao(string mensagem, string idErro)
        {
            // Uses the same blank filter as AdicionaErro, but the message is only stored and never
            // logged.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(mensagem)) { return; }

            listaInfos = listaInfos == null ? new List<string>() : listaInfos;
            listaInfos.Add(mensagem);
        }

        /// <summary>
        /// Retorna os erros acumulados e limpa a lista.
        /// </summary>
        public static string ExibeErros()
        {
            // A null list yields an empty string instead of throwing.
            if (listaErros == null) return "";

            string retorno;

            // Joins the messages one per line. For example, errors "A" and "B" become "A", a line
            // break, then "B".
            retorno = string.Join(Environment.NewLine, listaErros);

            // Reading consumes the errors, so TemErros returns false afterwards until a new error
            // is added.
            listaErros = new List<string>();

            return retorno;
        }

        /// <summary>
        /// Consiste se existem erros acumulados.
        /// </summary>
        public static bool TemErros()
        {
            // Returns true both for a non-empty list and for a null list.
            return listaErros == null || listaErros.Count > 0;
        }
        #endregion



        #region Imagem
        /// <summary>
        /// Gera a imagem do pedido em um endereço físico e retorna o caminho para acesso à mesma.
        /// </summary>
        /// <param name="pedido"></param>
        public static string GeraImagemPedido(Pedido pedido, Modelum modeloImpressao = null)
        {
            string nomeFuncao = "GeraImagemPedido";

            try
            {
                // Renders a single copy as JPG with PrintOnPreviousPage off. The result is the
                // path written by GeraJPG, or null when the Pedido overload found errors.
                return GeraRelatorioModelo(pedido, modeloImpressao, EnumGeracaoFastReport.JPG, 1, false);
            }
            catch (Exception e)
            {
                // The exception text is appended to the message so that the log keeps the cause.
                AdicionaErro($"Erro ao gerar imagem do pedido número {pedido.Id}.{Environment.NewLine}{e.Message}", nomeFuncao);
                return null;
            }
        }
        #endregion

        #region PDF

        /// <summary>
        /// Gera o PDF do pedido a partir do ID.
        /// </summary>
        /// <param name="pedido"></param>
        public static string GeraPDF(string idPedido, Modelum modeloImpressao = null)
        {
            string nomeFuncao = "GeraPDF";

            // Only null, empty or whitespace ids are rejected here, with an error and a null
            // result.
            if (StringVaziaNulaEmBranco(idPedido))
            {
                AdicionaErro("ID do pedido inválida. Deve ser numérico, sem pontos.", nomeFuncao);
                return null;
            }

            try
            {
                // The order service is created with the form name "FmPedidos" and reads the order
                // by the given id.
                PedidoServico servico = new PedidoServico("FmPedidos");
                Pedido pedido = servico.Ler(idPedido);

                // A missing order returns null here without adding any error of its own.
                if (pedido == null)
                    return null;

                // Delegates to the Pedido overload, which performs the actual rendering.
                return GeraPDF(pedido, modeloImpressao);
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gerar PDF do pedido número {idPedido}.{Environment.NewLine}{e.Message}", nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Gera o PDF do pedido em um endereço físico e retorna o caminho para acesso ao mesmo.
        /// </summary>
        /// <param name="pedido"></param>
        public static string GeraPDF(Pedido pedido, Modelum modeloImpressao = null)
        {
            string nomeFuncao = "GeraPDF";

            if (pedido == null)
            {
                AdicionaErro("Objeto pedido inválido, nulo.", nomeFuncao);
                return null;
            }

            try
            {
                // Uses the default single copy and no stacking. The path comes from
                // CarregaModoExibicao, which names the file from the template origin,
                // identificadorImpressao and the current date.
                return GeraRelatorioModelo(pedido, modeloImpressao, EnumGeracaoFastReport.PDF);
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gerar PDF do pedido número {pedido.Id}.{Environment.NewLine}{e.Message}", nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Gera o PDF do pedido em um endereço físico e retorna o arquivo convertido em Base64.
        /// </summary>
        /// <param name="pedido"></param>
        public static string GeraPDFBase64(string idPedido, Modelum modeloImpressao = null)
        {
            string nomeFuncao = "GeraPDFBase64";

            // Same blank-id guard as GeraPDF(string): an error is recorded and null is returned.
            if (StringVaziaNulaEmBranco(idPedido))
            {
                AdicionaErro("ID do pedido inválida. Deve ser numérico, sem pontos.", nomeFuncao);
                return null;
            }

            try
            {
                PedidoServico servico = new PedidoServico("FmPedidos");
                Pedido pedido = servico.Ler(idPedido);

                // A missing order gives null without an error of its own.
                if (pedido == null)
                    return null;

                // The PDF file must exist on disk before it can be encoded.
                string pdfPath = GeraPDF(pedido, modeloImpressao);

                // A null or blank path means the PDF chain already recorded the reason, so null is
                // returned without adding another message.
                if (StringVaziaNulaEmBranco(pdfPath))
                    return null;

                // The generated file is read back from its path and returned as a Base64 string.
                string pdfBase64 = Arquivo.ConvertePDFParaBase64(pdfPath);

                return pdfBase64;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gerar PDF base 64 do pedido número {idPedido}.{Environment.NewLine}{e.Message}", nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Gera o PDF do pedido em um endereço físico e retorna o arquivo convertido em Base64.
        /// </summary>
        /// <param name="pedido"></param>
        public static string GeraPDFBase64(Pedido pedido, Modelum modeloImpressao = null)
        {
            string nomeFuncao = "GeraPDFBase64";

            if (pedido == null)
            {
                AdicionaErro("Objeto pedido inválido, nulo.", nomeFuncao);
                return null;
            }

            try
            {
                // Generates the file through the Pedido overload of GeraPDF, which also handles
                // the default template.
                string pdfPath = GeraPDF(pedido, modeloImpressao);

                // An empty path means generation failed and the cause is already in listaErros.
                if (StringVaziaNulaEmBranco(pdfPath))
                    return null;

                // Encodes the file just written; only the Base64 text is returned to the caller.
                string pdfBase64 = Arquivo.ConvertePDFParaBase64(pdfPath);

                return pdfBase64;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gerar PDF base 64 do pedido número {pedido.Id}.{Environment.NewLine}{e.Message}", nomeFuncao);
                return null;
            }
        }
        #endregion


        #region Rotinas gerais da FR

        /// <summary>
        /// Gera o relatório configurável para o pedido. Exibe na tela ou arquivo conforme parâmetro 'modoExibicao'.
        /// </summary>
        public static string GeraRelatorioModelo(List<Pedido> listaPedidos, Modelum modeloImpressao = null, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, int numeroCopias = 1, bool imprimeNaPaginaAnterior = false)
        {
            string nomeFuncao = "GeraRelatorioModelo";
            List<PedidoImpressao> pedidosConvertidos;
            
            try
            {
                // Each order goes through the explicit conversion to PedidoImpressao. A conversion
                // that throws lands in the catch below and aborts the whole list.
                pedidosConvertidos = listaPedidos.Select(x => (PedidoImpressao)x).ToList();
                // The list is now typed as List<PedidoImpressao>, so this call resolves to the
                // overload below, not to the List<object> one.
                return GeraRelatorioModelo(pedidosConvertidos, modeloImpressao, modoExibicao, numeroCopias, imprimeNaPaginaAnterior);
            }
            catch (Exception e)
            {
                // Origem is read with ?. because the template may still be null at this point.
                AdicionaErro($"Erro ao gerar relatorio do modelo {modeloImpressao?.Origem}, a partir de uma lista de pedidos. {Environment.NewLine}{e.Message}", "GeraRelatorioModelo");
                return null;
            }
        }


        /// <summary>
        /// Gera o relatório configurável para o pedido. Exibe na tela ou arquivo conforme parâmetro 'modoExibicao'.
        /// </summary>
        public static string GeraRelatorioModelo(List<PedidoImpressao> listaPedidoImpressao, Modelum modeloImpressao = null, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, int numeroCopias = 1, bool imprimeNaPaginaAnterior = false)
        {
            string nomeFuncao = "GeraRelatorioModelo";
            List<object> objetoImpressao;

            try
            {
                // Consiste layout vazio
                modeloImpressao = modeloImpressao == null ? CarregaModeloPadraoConfigurado(EnumModelumOrigem.PEDIDO) : modeloImpressao;

                // Item images and barcodes must be attached before the objects are boxed, because
                // the column builder later reads ImagemByteArray and CodigoBarrasByteArray from
                // the items.
                foreach (PedidoImpressao itens in listaPedidoImpressao)
                {
                    itens.Itens = AgregarImagensItensImpressao(itens, modeloImpressao);
                }

                // Boxing into List<object> sends the call to the core GeraRelatorioModelo, which
                // accepts any print object.
                objetoImpressao = listaPedidoImpressao.Select(x => (object)x).ToList();

                string resultado = GeraRelatorioModelo(objetoImpressao, modeloImpressao, modoExibicao, numeroCopias, imprimeNaPaginaAnterior);

                // The core method clears listaErros only when it has a template. Errors from a
                // missing default template therefore survive to this point, while errors from the
                // image step are wiped once a template exists. Surviving errors are joined,
                // cleared by ExibeErros and recorded again as one message under this function
                // name.
                if (TemErros())
                {
                    AdicionaErro(ExibeErros(), nomeFuncao);
                    return null;
                }

                return resultado;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gerar relatorio do modelo {modeloImpressao?.Origem}, a partir de uma lista de pedidos. {Environment.NewLine}{e.Message}", "GeraRelatorioModelo");
                return null;
            }
        }


        public static string GeraRelatorioModelo(Pedido pedido, Modelum modeloImpressao = null, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, int numeroCopias = 1, bool imprimeNaPaginaAnterior = false)
        {
            string nomeFuncao = "GeraRelatorioModelo";

            try
            {
                // Consiste layout vazio
                modeloImpressao = modeloImpressao == null ? CarregaModeloPadraoConfigurado(EnumModelumOrigem.PEDIDO) : modeloImpressao;

                // Uses the conversion from Pedido to the print model; an exception here goes to
                // the catch below.
                PedidoImpressao pedidoImpressao = (PedidoImpressao)pedido;
                // The item list comes back with images and barcodes filled. It is null if the
                // lookup threw, and an empty list when the order has no items.
                pedidoImpressao.Itens = AgregarImagensItensImpressao(pedidoImpressao, modeloImpressao);

                // The core renderer takes a list, so the single order becomes a one-element list.
                List<object> objetoImpressao = new List<object> { pedidoImpressao };

                string resultado = GeraRelatorioModelo(objetoImpressao, modeloImpressao, modoExibicao, numeroCopias, imprimeNaPaginaAnterior);

                // A non-empty error list after rendering turns the result into null, even if a
                // path was produced.
                if (TemErros())
                {
                    
                    AdicionaErro(ExibeErros(), nomeFuncao);
                    return null;
                }

                return resultado;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gerar relatorio do modelo {modeloImpressao?.Origem}, do pedido {pedido.Id}. {Environment.NewLine}{e.Message}", "GeraRelatorioModelo");
                return null;
            }
        }

        /// <summary>
        /// Fills ImagemByteArray and CodigoBarrasByteArray on each item, but only when the template
        /// has a column with that exact name. It returns the same item list so callers can assign
        /// it back.
        /// </summary>
        public static List<PedidoItemImpressao> AgregarImagensItensImpressao(PedidoImpressao pedidoImpressao, Modelum modeloImpressao)
        {
            string nomeFuncao = "AgregarImagensItensImpressao";

            try
            {
                // An order with no items records an error and returns a new empty list. A null
                // Itens throws and ends in the catch, which returns null.
                if (pedidoImpressao.Itens.Count == 0)
                {
                    AdicionaErro($"Pedido sem ítens.", nomeFuncao);
                    return new List<PedidoItemImpressao>();
                }

                bool trazerImagemItem;
                bool trazerCBITemImagem;

                // FindLastIndex is used only as an existence test on the template columns.
                trazerImagemItem = modeloImpressao.Colunas.FindLastIndex(x => x.Coluna == "ImagemByteArray") > -1;
                trazerCBITemImagem = modeloImpressao.Colunas.FindLastIndex(x => x.Coluna == "CodigoBarrasByteArray") > -1;


                for (int i = 0; i < pedidoImpressao.Itens.Count; i++)
                {
                    if (trazerImagemItem)
                    {
                        string codProduto = pedidoImpressao.Itens[i].Codigo;

                        try
                        {
                            // Reads the main image of each product by its code. A failure on one
                            // item is swallowed so the other items still get their images, and
                            // that item's image stays unset.
                            ProdutoImagem produtoImageLeitura = ProdutoImagemDAL.LerImagePrincipalProduto(codProduto);

                            if (produtoImageLeitura != null && !Modelo._Util.Util.StringVaziaNulaEmBranco(produtoImageLeitura.Imagem.Conteudo))
                            {
                                byte[] imagemArray = produtoImageLeitura.Imagem.ConverteBase64ParaByteArray();
                                pedidoImpressao.Itens[i].ImagemByteArray = imagemArray;
                            }
                        }
                        catch
                        {
                        }
                    }

                    if (trazerCBITemImagem)
                    {
                        // The GTIN is trimmed with null checks. Blank values and the literal "SEM
                        // GTIN" produce no barcode.
                        string gtin = pedidoImpressao.Itens[i]?.GTIN?.Trim();

                        if (!Modelo._Util.Util.StringVaziaNulaEmBranco(gtin) && "SEM GTIN" != gtin)
                        {
                            // The barcode size follows the template column. For example, width 120
                            // gives height 120 × 0.333 = 39.96.
                            float largura = modeloImpressao.Colunas.FirstOrDefault(x => x.Coluna == "CodigoBarrasByteArray").Largura;
                            float altura = largura * 0.333F;

                            try
                            {
                                // Gerar o código de barras
                                Spire.Barcode.BarcodeSettings setting = new Spire.Barcode.BarcodeSettings();
                                // Exactly 13 characters selects EAN13. Every other length, not
                                // just 8, is configured as EAN8.
                                setting.Type = gtin.Length == 13 ? Spire.Barcode.BarCodeType.EAN13 : Spire.Barcode.BarCodeType.EAN8;
                                setting.Data = gtin;
                                // The generator computes the check digit and prints the digits
                                // centred under the bars.
                                setting.UseChecksum = Spire.Barcode.CheckSumMode.Yes;
                                setting.ShowTextOnBottom = true;
                                setting.TextAlignment = StringAlignment.Center;
                                setting.ImageWidth = largura;
                                setting.ImageHeight = altura;

                                Spire.Barcode.BarCodeGenerator generator = new Spire.Barcode.BarCodeGenerator(setting);

                                Image image = generator.GenerateImage();

                                using (MemoryStream memStream = new MemoryStream())
                                {
                                    // The image is stored as PNG bytes, which is what the
                                    // PictureObject bound to this column reads.
                                    image.Save(memStream, System.Drawing.Imaging.ImageFormat.Png);

                                    pedidoImpressao.Itens[i].CodigoBarrasByteArray = memStream.ToArray();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // This is the same list instance as pedidoImpressao.Itens, now enriched in place.
                return pedidoImpressao.Itens;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao buscar as imagens principais dos ítens do pedido número {pedidoImpressao.Numero}.{Environment.NewLine}{e.Message}", nomeFuncao);
                return null;
            }
        }
        #endregion

        #region Relatórios
        /// <summary>
        /// Gera o relatório com base no objeto recebido e no caminho do relatório.
        /// </summary>
        /// <param name="objetoImprimir">Objeto com os dados para ser buscado no relatório.</param>
        /// <param name="caminhoRelatorio">Caminho do arquivo FRX físico.</param>
        /// <param name="idRelatorio">Identificador do relatório - Usado para salvar o arquivo gerado.</param>
        /// <param name="idImagemLogo">Id da imagem de logotipo da impressão.</param>
        /// <param name="modoExibicao">Objeto de exibição - Tela, PDF, Impressao</param>
        /// <param name="pdfEditavel">Caso o modo de exibição seja PDF, se torna um arquivo PDF editável</param>
        public static string GeraRelatorio(object objetoImprimir, string caminhoRelatorio, string idRelatorio, int idImagemLogo, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, bool pdfEditavel = false, string nomeDados = "DadosImpressao")
        {
            string nomeFuncao = "GeraRelatorio";

            // Clears earlier errors so the TemErros check below reflects only this call's
            // validation.
            LimpaErros();

            // Both checks run before returning, so a null object and a missing file are reported
            // together.
            if (objetoImprimir == null)
                AdicionaErro("O objeto a ser impresso / exibido não pode ser nulo.", nomeFuncao);

            if (!Arquivo.Existe(caminhoRelatorio))
                AdicionaErro("Não foi possível localizar o modelo de relatório especificado.", nomeFuncao);

            if (TemErros())
                return null;

            try
            {
                // The report is disposed when the block ends, after the output has been produced.
                using (FastReport.Report relatorio = new FastReport.Report())
                {
                    relatorio.Load(caminhoRelatorio);

                    // Wrapping the single object in a list gives the data source exactly one row.
                    // The name in nomeDados must match the data source used in the .frx file.
                    relatorio.RegisterData(new List<object>() { objetoImprimir }, nomeDados);

                    // Fills the picture named "Logotipo" if the layout has one; a missing
                    // component is ignored.
                    CarregaImagem(relatorio, idImagemLogo, "Logotipo");

                    // Prepare must come after data and images are set, because it renders the
                    // pages from them.
                    relatorio.Prepare();

                    // Returns the file path for the PDF, JPG and ZPL modes, and an empty string
                    // for screen and print.
                    string resultado = CarregaModoExibicao(relatorio, idRelatorio, modoExibicao, pdfEditavel);

                    return resultado;
                }
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao gerar relatório objetoImprimir. " + e.Message, nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Gera o relatório com base na lista recebida e no caminho do relatório.
        /// </summary>
        /// <param name="listaObjetoImprimir">Lista de objetos com os dados para serem buscados no relatório.</param>
        /// <param name="caminhoRelatorio">Caminho do arquivo FRX físico.</param>
        /// <param name="idRelatorio">Identificador do relatório - Usado para salvar o arquivo gerado.</param>
        /// <param name="idImagemLogo">Id da imagem de logotipo da impressão.</param>
        /// <param name="listaParametros">Parametros a serem passados para o relatório FRX, se houver.</param>
        /// <param name="modoExibicao">Objeto de exibição - Tela, PDF, Impressao</param>
        /// <param name="pdfEditavel">Caso o modo de exibição seja PDF, se torna um arquivo PDF editável</param>
        public static string GeraRelatorio<T>(List<T> listaObjetoImprimir, string caminhoRelatorio, string idRelatorio, int idImagemLogo, List<CodigoNomeModelo> listaParametros = null, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, bool pdfEditavel = false, string nomeDados = "DadosImpressao")
        {
            // Clears errors left by earlier calls before validating.
            LimpaErros();

            if (listaObjetoImprimir == null)
                AdicionaErro("O objeto a ser impresso / exibido não pode ser nulo.", "GeraRelatorio");

            if (!Arquivo.Existe(caminhoRelatorio))
                AdicionaErro("Não foi possível localizar o modelo de relatório especificado.", "GeraRelatorio");

            if (TemErros())
                return null;

            try
            {
                using (FastReport.Report relatorio = new FastReport.Report())
                {
                    relatorio.Load(caminhoRelatorio);

                    // Each list element becomes one row of the data source named by nomeDados.
                    relatorio.RegisterData(listaObjetoImprimir, nomeDados);

                    CarregaImagem(relatorio, idImagemLogo, "Logotipo");

                    // Parameters are set after the data is registered and before Prepare, so the
                    // rendered pages see them.
                    DefineParametros(relatorio, listaParametros);

                    // Renders the pages once, with data, logo and parameters in place.
                    relatorio.Prepare();

                    string resultado = CarregaModoExibicao(relatorio, idRelatorio, modoExibicao, pdfEditavel);

                    return resultado;
                }
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao gerar relatório T. " + e.Message, "GeraRelatorio");
                return null;
            }
        }

        public static string GeraRelatorioModeloExibicao(Modelum modeloImpressao, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, int numeroCopias = 1, bool imprimeNaPaginaAnterior = false)
        {
            // Clears earlier errors before building the preview.
            LimpaErros();

            // An empty instance of the template's origin type is used, so the preview shows the
            // layout with blank data.
            object objetoImpressao = CarregaObjetoOrigemModelo(modeloImpressao.Origem);
            List<object> lista = new List<object> { objetoImpressao };

            // Goes through the same core renderer as real documents, using the one blank object.
            return GeraRelatorioModelo(lista, modeloImpressao, modoExibicao, numeroCopias, imprimeNaPaginaAnterior);
        }

        public static string GeraRelatorioModeloPadrao(List<object> listaObjeto, EnumModelumOrigem tipoDocumento, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, int numeroCopias = 1, bool imprimeNaPaginaAnterior = false)
        {
            string nomeFuncao = "GeraRelatorioModeloPadrao";

            try
            {
                // Looks up the user's default template for this document type; it is null when
                // none is configured.
                Modelum modeloImpressao = CarregaModeloPadraoConfigurado(tipoDocumento);
                // Passes the objects unchanged to the core renderer with the loaded template.
                return GeraRelatorioModelo(listaObjeto, modeloImpressao, modoExibicao, numeroCopias, imprimeNaPaginaAnterior);
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao gerar modelo padrão do tipo {tipoDocumento}.{Environment.NewLine}{e.Message}", "GeraRelatorioModelo");
                return null;
            }
        }

        /// <summary>
        /// Gera o relatório de impressão com base na lista de objetos e no modelo carregado.
        /// </summary>
        /// <param name="listaObjetos">Obojetos utilizados para impressão, no caso, uma lista deles</param>
        /// <param name="modeloImpressao">Modelo de impressão carregado</param>
        /// <param name="modoExibicao">Objeto de exibição - Tela, PDF, Impressao</param>
        public static string GeraRelatorioModelo(List<object> listaObjetos, Modelum modeloImpressao, EnumGeracaoFastReport modoExibicao = EnumGeracaoFastReport.EXIBICAO, int numeroCopias = 1, bool imprimeNaPaginaAnterior = false)
        {
            // Clears only when a template exists. A null template returns below with the loader's
            // errors still in place.
            if (modeloImpressao != null) LimpaErros();

            // Rejects a null template, an empty layout, or a null or empty list of objects.
            if (!ConsisteImpressao(listaObjetos, modeloImpressao))
                return null;

            try
            {
                // The template layout is held as a string and is loaded with LoadFromString on
                // each pass.
                string conteudoModelo = modeloImpressao.Layout.Conteudo;

                if (StringVaziaNulaEmBranco(conteudoModelo))
                    AdicionaErro($"Não foi possível carregar o modelo {modeloImpressao.Nome}. Conteúdo para renderização em branco ou nulo.", "GeraRelatorioModelo");

                if (TemErros())
                    return null;

                using (FastReport.Report relatorio = new FastReport.Report())
                {
                    bool primeiraVez = true;

                    // Este laço faz a sequência das páginas do relatório. O segundo é para repetir a mesma página, como 3 vias, por exemplo.
                    for (int j = 0; j < numeroCopias; j++)
                    {
                        // Each copy repeats the whole object list. For example, objects A and B
                        // with three copies are rendered A, B, A, B, A, B.
                        foreach (object itemImprimir in listaObjetos)
                        {
                            // Reloading the layout on every pass discards objects changed by the
                            // previous pass, such as added columns, watermark and visibility.
                            // Pages already prepared are kept because later passes call
                            // Prepare(true).
                            relatorio.LoadFromString(conteudoModelo);

                            // The layout must contain a page named "Page1". Without it,
                            // objetoPagina is null and the next line throws into the catch.
                            FastReport.ReportPage objetoPagina = relatorio.FindObject("Page1") as FastReport.ReportPage;
                            objetoPagina.PrintOnPreviousPage = imprimeNaPaginaAnterior;

                            // Exposes the current object as the one-row source "DadosImpressao".
                            // The third argument is the nesting depth FastReport uses when
                            // exposing nested properties.
                            relatorio.RegisterData(new List<object>() { itemImprimir }, "DadosImpressao", 2000);

                            // Consiste e prepara a coluna para exibição
                            if (EnumModelumOrigem.FASE.ToString() != modeloImpressao.Origem
                                && EnumModelumOrigem.ORDEM.ToString() != modeloImpressao.Origem
                                && EnumModelumOrigem.CONTA.ToString() != modeloImpressao.Origem)
                            {
                                MontaDadosColunasRelatorioModelo(relatorio, itemImprimir, modeloImpressao);
                                MontaDadosTotalizadoresRelatorioModelo(relatorio, modeloImpressao);
                            }

                            if (EnumModelumOrigem.PEDIDO.ToString() == modeloImpressao.Origem 
                                || EnumModelumOrigem.NOTA.ToString() == modeloImpressao.Origem
                                || EnumModelumOrigem.CONTA.ToString() == modeloImpressao.Origem)
                            {
                                // The scissors image and the cut line are shown only when pages
                                // are stacked on the previous page.
                                FastReport.TextObject objetoImagemTesoura = relatorio.FindObject("ImagemTesoura") as FastReport.TextObject;
                                FastReport.TextObject objetoLinhaCorte = relatorio.FindObject("LinhaCorte") as FastReport.TextObject;

                                if (objetoImagemTesoura != null)
                                    objetoImagemTesoura.Visible = imprimeNaPaginaAnterior;

                                if (objetoLinhaCorte != null)
                                    objetoLinhaCorte.Visible = imprimeNaPaginaAnterior;

                                if (EnumModelumOrigem.PEDIDO.ToString() == modeloImpressao.Origem)
                                {
                                    // Adiciona como marcas d'água de Aguardando Liberação, caso o pedido não tenha sido liberado
                                    PedidoImpressao pedido = (PedidoImpressao)itemImprimir;

                                    // The value is trimmed and uppercased first. Any value other
                                    // than "S", including null, gets the watermark.
                                    if (pedido.Liberacao?.Trim().ToUpper() != "S")
                                    {
                                        objetoPagina.Watermark.Enabled = true;
                                        objetoPagina.Watermark.Text = "AGUARDANDO LIBERAÇÃO";
                                        objetoPagina.Watermark.Font = new System.Drawing.Font("Arial", 60);
                                    }
                                }

                                // Logo ids above 1 select the template's own logo; ids of 1 or
                                // less fall back to the branch logo of the document.
                                if (modeloImpressao.Logomarca.Id > 1)
                                {
                                    // Conteúdo pode vir vazio ao carregar - Provavelmente um erro de comunicação / instância.
                                    if (StringVaziaNulaEmBranco(modeloImpressao.Logomarca.Conteudo))
                                        CarregaImagem(relatorio, modeloImpressao.Logomarca.Id, "Logotipo");
                                    else
                                        CarregaImagem(relatorio, modeloImpressao.Logomarca.Conteudo, "Logotipo");
                                }
                                else
                                {
                                    //Logotipo de acordo com o código da filial no objeto de origem.
                                    string codigoFilial = "";

                                    if (EnumModelumOrigem.PEDIDO.ToString() == modeloImpressao.Origem)
                                    {
                                        PedidoImpressao pedido = (PedidoImpressao)itemImprimir;
                                        codigoFilial = pedido.EmissorCodigo;
                                    }
                                    else if (EnumModelumOrigem.NOTA.ToString() == modeloImpressao.Origem)
                                    {
                                        MVImpressao planoMVMP = (MVImpressao)itemImprimir;
                                        codigoFilial = planoMVMP.EmissorCodigo;
                                    }
                                    else if (EnumModelumOrigem.CONTA.ToString() == modeloImpressao.Origem)
                                    {
                                        ContaImpressao contas = (ContaImpressao)itemImprimir;
                                        codigoFilial = contas.FilialCodigo;
                                    }

                                    // The branch code is matched in ListaLogoFiliais. If there is
                                    // no match or the code is empty, the value "0" is used and
                                    // converted to image id 0.
                                    int idImagemPadraoFilial = ConverteParaInteiro(Modelo.Cadastro.Comum.ListaLogoFiliais.FirstOrDefault(x => x.Codigo == codigoFilial)?.Valor ?? "0");

                                    // Loads the branch logo by id into the "Logotipo" picture.
                                    CarregaImagem(relatorio, idImagemPadraoFilial, "Logotipo");
                                }
                            }
                            else
                                CarregaImagem(relatorio, modeloImpressao.Logomarca.Conteudo, "Logotipo");

                            // The title and text parameters are filled from the current object, so
                            // each page shows its own values.
                            MontaTextosRelatorioModelo(relatorio, itemImprimir, modeloImpressao);

                            // The first pass starts a new set of prepared pages, and every later
                            // pass appends to them.
                            relatorio.Prepare(!primeiraVez);

                            primeiraVez = false;
                        }
                    }

                    // The copies are already pages of their own from the outer loop, so the
                    // printer is not asked for copies again.
                    string resultado = CarregaModoExibicao(relatorio, modeloImpressao.Origem, modoExibicao, false, 1, modeloImpressao.Origem + "-" + identificadorImpressao);

                    // Returns the path from CarregaModoExibicao. For EXIBICAO and IMPRESSAO this
                    // is an empty string, not null.
                    return resultado;
                }
            }
            catch (Exception e)
            {
                // FastReport's message for an unbound table starts with the data source name, so
                // the text before the first colon is quoted as that name.
                if (e.Message.Contains("Table is not connected to the data"))
                {
                    AdicionaErro($"O nome do DataSource '{e.Message.Split(':')[0]}' do layout é inválido.{Environment.NewLine}{e.Message}", "GeraRelatorioModelo");
                }
                // Always recorded, including after the data source message, so a layout with a
                // wrong name yields two errors.
                AdicionaErro($"Erro ao carregar o modelo {modeloImpressao.Nome} " +
                    $"para o {modeloImpressao.Origem.ToLower()} {identificadorImpressao}.{Environment.NewLine}{e.Message}", "GeraRelatorioModelo");
                return null;
            }
        }

        public static void DefineParametros(FastReport.Report relatorio, List<CodigoNomeModelo> listaParametros)
        {
            // A null list leaves the layout parameters untouched.
            if (listaParametros == null)
                return;

            for (int i = 0; i < listaParametros.Count; i++)
            {
                CodigoNomeModelo parametro = listaParametros[i];
                // Codigo is the parameter name in the layout and Nome is the value assigned to it.
                relatorio.SetParameterValue(parametro.Codigo, parametro.Nome);
            }
        }

        /// <summary>
        /// Busca o logotipo de uma filial para relatórios.
        /// </summary>
        /// <param name="relatorio">FastReport</param>
        /// <param name="idImagem">ID da imagem no banco de dados</param>
        /// <param name="nomeComponente">Nome do controle no relatório FR3 para carregar a imagem</param>
        public static void CarregaLogoFilial(FastReport.Report relatorio, int idImagem, string nomeComponente, float largura = 0, float comprimento = 0)
        {
            string nomeFuncao = "CarregaLogoFilial";

            try
            {
                // An id of 0 is replaced by the first entry of ListaLogoFiliais, or by 1 when that
                // list is null or empty.
                idImagem = idImagem == 0 ? ConverteParaInteiro(Modelo.Cadastro.Comum.ListaLogoFiliais?.FirstOrDefault()?.Valor ?? "1") : idImagem;

                Imagem imagem = new Imagem(idImagem);

                string imagemBase64 = ImagemDAL.Ler(imagem);

                if (!StringVaziaNulaEmBranco(imagemBase64))
                    return;

                CarregaImagem(relatorio, imagem.Conteudo, nomeComponente, largura, comprimento);
            }
            catch (Exception e)
            {
                // Exceptions are turned into an error entry so that report generation continues
                // without a logo.
                AdicionaErro("Não foi possível carregar a imagem para exibição no modelo." + Environment.NewLine + e.Message, nomeFuncao);
            }
        }

        /// <summary>
        /// Busca uma imagem para relatórios.
        /// </summary>
        /// <param name="relatorio">FastReport</param>
        /// <param name="idImagem">ID da imagem no banco de dados</param>
        /// <param name="nomeComponente">Nome do controle no relatório FR3 para carregar a imagem</param>
        public static void CarregaImagem(FastReport.Report relatorio, int idImagem, string nomeComponente, float largura = 0, float comprimento = 0)
        {
            string nomeFuncao = "CarregaImagem";

            try
            {
                Imagem imagem = new Imagem(idImagem);

                string imagemBase64 = ImagemDAL.Ler(imagem);

                if (!StringVaziaNulaEmBranco(imagemBase64))
                    return;

                CarregaImagem(relatorio, imagem.Conteudo, nomeComponente, largura, comprimento);
            }
            catch (Exception e)
            {
                // A failed load only records an error; the report is still produced.
                AdicionaErro("Não foi possível carregar a imagem para exibição no modelo." + Environment.NewLine + e.Message, nomeFuncao);
            }
        }

        /// <summary>
        /// Busca uma imagem para relatórios.
        /// </summary>
        /// <param name="relatorio">FastReport</param>
        /// <param name="imagemBase64">Imagem passada em Base64 </param>
        /// <param name="nomeComponente">Nome do controle no relatório FR3 para carregar a imagem</param>
        public static void CarregaImagem(FastReport.Report relatorio, string imagemBase64, string nomeComponente, float largura = 0, float comprimento = 0)
        {
            string nomeFuncao = "CarregaImagem";

            try
            {
                // Blank content does nothing and records no error, so the layout's design-time
                // picture remains.
                if (!StringVaziaNulaEmBranco(imagemBase64))
                {
                    // A missing component, or one that is not a PictureObject, is silently
                    // ignored.
                    FastReport.PictureObject imagem = relatorio.FindObject(nomeComponente) as FastReport.PictureObject;

                    if (imagem == null) return;

                    // The Base64 text is decoded into an image and assigned to the picture.
                    imagem.Image = ImagemDAL.ConverteBase64ParaImagem(imagemBase64); ;

                    // Sizes are applied only when positive, so the default 0 keeps the size set in
                    // the layout.
                    if (largura > 0)
                    {
                        imagem.Width = largura;
                    }
                    if (comprimento > 0)
                    {
                        imagem.Height = comprimento;
                    }
                }
            }
            catch (Exception e)
            {
                AdicionaErro("Não foi possível carregar a imagem para exibição no modelo." + Environment.NewLine + e.Message, nomeFuncao);
            }
        }

        /// <summary>
        /// Renderiza o modo de exibição do relatório
        /// </summary>
        /// <param name="modoExibicao">Enumerador para definição do modo</param>
        public static string CarregaModoExibicao(FastReport.Report relatorio, string idRelatorio, EnumGeracaoFastReport modoExibicao, bool pdfEditavel = false, int numeroCopias = 1, string nomeArquivo = null)
        {
            string nomeFuncao = "CarregaModoExibicao";

            try
            {
                // A impressão pelo FastReport assume esta variável como número de cópias
                if (numeroCopias > 1)
                    relatorio.PrintSettings.Copies = numeroCopias;

                // Stays empty for the screen and print modes, which produce no file.
                string destino = "";
                switch (modoExibicao)
                {
                    case EnumGeracaoFastReport.EXIBICAO:
                        // Shows the already prepared pages in the preview window without preparing
                        // them again.
                        relatorio.ShowPrepared();
                        break;

                    case EnumGeracaoFastReport.PDF:
                        // The file name is the given name (else the report id) plus the current
                        // date. Files generated on the same day for the same name share it.
                        destino = GeraPDF(relatorio, idRelatorio, (nomeArquivo ?? idRelatorio) + "-" + DateTime.Now.ToString("yyyyMMdd"), pdfEditavel);
                        break;

                    case EnumGeracaoFastReport.JPG:
                        // Uses the same naming as the PDF branch; GeraJPG always adds ".jpg"
                        // itself.
                        destino = GeraJPG(relatorio, idRelatorio, (nomeArquivo ?? idRelatorio) + "-" + DateTime.Now.ToString("yyyyMMdd"));
                        break;

                    case EnumGeracaoFastReport.ZPL:
                        // Uses the same naming as the PDF branch; GeraZPL adds ".zpl" when the
                        // name lacks it.
                        destino = GeraZPL(relatorio, idRelatorio, (nomeArquivo ?? idRelatorio) + "-" + DateTime.Now.ToString("yyyyMMdd"));
                        break;

                    case EnumGeracaoFastReport.IMPRESSAO:
                        // Printing goes straight to the printer in PrintSettings, with no dialog
                        // for the user.
                        relatorio.PrintSettings.ShowDialog = false;
                        relatorio.PrintPrepared();
                        break;

                    default:
                        // Any other mode falls back to the screen preview.
                        relatorio.ShowPrepared();
                        break;
                }

                // Returns the file path for the export modes and an empty string otherwise.
                return destino;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao carregar o modelo de exibição do relatorio " + idRelatorio + "." + e.Message, nomeFuncao);
                return null;
            }
        }

        public static string GeraZPL(FastReport.Report relatorio, string nomeDiretorioOrigem, string nomeArquivo)
        {
            string nomeFuncao = "GeraZPL";

            // The folder is the temporary path plus the lowercased origin. For example, origin
            // "PEDIDO" gives a "pedido" subfolder.
            string caminhoDireto = Arquivo.caminhoTemporario + @"\" + nomeDiretorioOrigem.ToLower();

            try
            {
                // Creates the folder if needed before exporting into it.
                Arquivo.VerificaCriaDiretorio(caminhoDireto);

                // The test is Contains, not EndsWith, so a name containing ".zpl" anywhere is kept
                // as it is.
                nomeArquivo = nomeArquivo.ToLower().Contains(".zpl") ? nomeArquivo : nomeArquivo + ".zpl";


                string caminhoArquivoFisico = caminhoDireto + @"\" + nomeArquivo;

                FastReport.ReportPage page = (FastReport.ReportPage)relatorio.Pages[0];
                FastReport.Export.Zpl.ZplExport zplExport = new FastReport.Export.Zpl.ZplExport();
                // Each page is sent to the label printer format as a bitmap rather than as native
                // text commands.
                zplExport.PrintAsBitmap = true;

                // Exports the prepared pages to the path, which is then returned.
                relatorio.Export(zplExport, caminhoArquivoFisico);
                return caminhoArquivoFisico;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao gerar o arquivo " + caminhoDireto + ". " + e.Message, nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Gera o arquivo PDF a partir do relatório carregado passado pelo parâmetro.
        /// </summary>
        /// <returns>Retorna o caminho do arquivo gerado</returns>
        public static string GeraPDF(FastReport.Report relatorio, string nomeDiretorioOrigem, string nomeArquivo, bool editavel = false)
        {
            string nomeFuncao = "GeraPDF";

            // PDFs go into a subfolder of the temporary path named after the lowercased origin or
            // report id.
            string caminhoDireto = Arquivo.caminhoTemporario + @"\" + nomeDiretorioOrigem.ToLower();

            try
            {
                Arquivo.VerificaCriaDiretorio(caminhoDireto);

                // Appends ".pdf" unless the name already contains it anywhere, ignoring case.
                nomeArquivo = nomeArquivo.ToLower().Contains(".pdf") ? nomeArquivo : nomeArquivo + ".pdf";

                string caminhoArquivoFisico = caminhoDireto + @"\" + nomeArquivo;

                FastReport.Export.Pdf.PDFExport pdfExport = new FastReport.Export.Pdf.PDFExport();
                // With editavel set, form fields in the PDF stay fillable.
                pdfExport.InteractiveForms = editavel;
                // Fonts are not embedded and text is not converted to curves, which keeps files
                // small; content and images are compressed.
                pdfExport.EmbeddingFonts = false;
                pdfExport.Background = false;
                pdfExport.TextInCurves = false;
                pdfExport.Compressed = true;
                pdfExport.JpegCompression = true;
                pdfExport.PrintOptimized = false;
                pdfExport.Producer = "Bradatro Sistemas - www.bradatro.example";

                // Exports the prepared pages to the path, which is then returned.
                relatorio.Export(pdfExport, caminhoArquivoFisico);
                return caminhoArquivoFisico;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao gerar o arquivo " + caminhoDireto + ". " + e.Message, nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Gera o arquivo JPEG a partir do relatório carregado passado pelo parâmetro.
        /// </summary>
        /// <returns>Retorna o caminho do arquivo gerado</returns>
        public static string GeraJPG(FastReport.Report relatorio, string nomeDiretorioOrigem, string nomeArquivo)
        {
            string nomeFuncao = "GeraJPG";

            string caminhoDireto = Arquivo.caminhoTemporario + @"\" + nomeDiretorioOrigem.ToLower();

            try
            {
                Arquivo.VerificaCriaDiretorio(caminhoDireto);

                // ".jpg" is always appended, unlike the PDF and ZPL exports, which check the name
                // first.
                string caminhoArquivoFisico = caminhoDireto + @"\" + nomeArquivo + ".jpg";

                FastReport.Export.Image.ImageExport imgExport = new FastReport.Export.Image.ImageExport();

                imgExport.ImageFormat = FastReport.Export.Image.ImageExportFormat.Jpeg;
                // Uses JPEG quality 90 at 72 dpi.
                imgExport.JpegQuality = 90;
                imgExport.Resolution = 72;
                // With SeparateFiles off, all pages go into this single image file.
                imgExport.SeparateFiles = false;

                relatorio.Export(imgExport, caminhoArquivoFisico);
                return caminhoArquivoFisico;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao gerar o arquivo " + caminhoDireto + ". " + e.Message, nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Busca o objeto Tags pelo meio de reflexão com base no objeto passado por parâmetro.
        /// </summary>
        public static string GeraTagsXML(object objetoConverter)
        {
            List<string> objetos = new List<string>();

            // Produces one <Column> line per public instance property, for example a string
            // property Numero gives <Column Name="Numero" DataType="System.String" />.
            foreach (PropertyInfo propriedade in objetoConverter.GetType().GetProperties())
            {
                objetos.Add($"<Column Name=\"{propriedade.Name}\" DataType=\"{propriedade.PropertyType.FullName}\" />");
            }

            return string.Join(Environment.NewLine, objetos);
        }

        /// <summary>
        /// Consiste se os parâmetros passados para o render da impressão são válidos.
        /// </summary>
        public static bool ConsisteImpressao(List<object> listaObjetos, Modelum modeloImpressao)
        {
            // A null template returns false without recording an error, so callers get null with
            // the reason its loader recorded.
            if (modeloImpressao == null)
                return false;

            // Problems are collected first and recorded as one joined message, so a single call
            // reports all of them.
            List<string> erro = new List<string>();

            if (modeloImpressao == null || StringVaziaNulaEmBranco(modeloImpressao?.Layout.Conteudo))
                erro.Add($"Não foi possível carregar o modelo {modeloImpressao.Nome}. Conteúdo para renderização em branco ou nulo.");

            if (listaObjetos == null)
                erro.Add("A lista de itens para impressão é inválida.");

            // A list that exists but is empty is reported separately from a null list.
            if (listaObjetos != null && listaObjetos.Count == 0)
                erro.Add($"Sem nenhum item para imprimir.");

            if (erro.Count > 0)
            {
                AdicionaErro(string.Join(Environment.NewLine, erro), "ConsisteImpressao");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Gera as informações de totais da impressão
        /// </summary>
        public static void MontaDadosTotalizadoresRelatorioModelo(FastReport.Report relatorio, Modelum modeloImpressao)
        {
            // The height of the data band serves as the row height. If there is no such band, 20
            // is used.
            FastReport.DataBand bandaDinamica = relatorio.FindObject("BandaDinamica") as FastReport.DataBand;
            float alturaPadrao = bandaDinamica == null ? 20 : bandaDinamica.Height;

            FastReport.TextObject objetoSeparadorTotais = relatorio.FindObject("SeparadorTotais") as FastReport.TextObject;
            float top = objetoSeparadorTotais == null ? 9.45f : objetoSeparadorTotais.Top;

            int zorder = 0;

            //Tabela
            FastReport.Table.TableObject tabela = relatorio.FindObject("TabelaTotais") as FastReport.Table.TableObject;
            FastReport.Border border = null;
            FastReport.Border borderDireta = null;
            string style = "";
            string styleDireto = ""; 

            if (tabela != null)
            {
                FastReport.Table.TableColumn tableColumnDesc = relatorio.FindObject("TotalColunaDesc") as FastReport.Table.TableColumn;
                FastReport.Table.TableColumn tableColumnValor = relatorio.FindObject("TotalColunaValor") as FastReport.Table.TableColumn;
                FastReport.Table.TableCell tableCellDesc = relatorio.FindObject("TotalCelulaDesc") as FastReport.Table.TableCell;
                FastReport.Table.TableCell tableCellValor = relatorio.FindObject("TotalCelulaValor") as FastReport.Table.TableCell;

                // The border and style of the layout's sample cells are captured before the table
                // is cleared, then copied to every new row.
                border = tableCellDesc.Border;
                borderDireta = tableCellValor.Border;
                style = tableCellDesc.Style;
                styleDireto = tableCellValor.Style;

                // Consiste objetos carregados na tabela e limpa
                tabela.ChildObjects.Clear();

                // Adiciona colunas padrão
                tabela.AddChild(tableColumnDesc);
                // Only the two columns are put back, so rows come solely from
                // modeloImpressao.Totalizadores.
                tabela.AddChild(tableColumnValor);

                tabela.Visible = true;
            }
            // Each name in Totalizadores is looked up in the global list by Nome, and unknown
            // names are skipped.
            foreach (string totalizador in modeloImpressao.Totalizadores)
            {
                CodigoNomeDescricaoModelo das = Modelum.ListaTotalizadoresNova.FirstOrDefault(x => x.Nome == totalizador);

                if (das == null)
                    continue;

                if (tabela != null)
                {
                    FastReport.Table.TableRow tableRow = new FastReport.Table.TableRow();
                    FastReport.Table.TableCell tableCellDesc = new FastReport.Table.TableCell();
                    FastReport.Table.TableCell tableCellValue = new FastReport.Table.TableCell();

                    // Increasing ZOrder keeps the rows in the same order as Totalizadores.
                    tableRow.ZOrder = zorder++;
                    tableRow.AutoSize = true;
                    tableCellDesc.AutoWidth = true;
                    tableCellValue.AutoWidth = true;

                    // Unique names keep the new objects from colliding with names already in the
                    // report.
                    tableRow.CreateUniqueName();
                    tableCellDesc.CreateUniqueName();
                    tableCellValue.CreateUniqueName();

                    tableRow.Visible = true;
                    tableCellDesc.Visible = true;
                    tableCellValue.Visible = true;

                    tableCellDesc.Border = border;
                    tableCellValue.Border = borderDireta;
                    tableCellDesc.Style = style;
                    tableCellValue.Style = styleDireto;

                    tableCellDesc.HorzAlign = FastReport.HorzAlign.Right;
                    tableCellValue.HorzAlign = FastReport.HorzAlign.Right;
                    // The value cell uses a numeric format, so the bound field prints as a number.
                    tableCellValue.Format = new FastReport.Format.NumberFormat();

                    string desc = das.Descricao;
                    string cod = das.Codigo;

                    tableCellDesc.Text = desc;
                    // The value cell binds to the totalizer's field on the main data source. For
                    // example, code "ValorTotal" gives "[DadosImpressao.ValorTotal]".
                    tableCellValue.Text = "[DadosImpressao." + cod + "]";

                    tableRow.AddChild(tableCellDesc);
                    tableRow.AddChild(tableCellValue);

                    // Adds the row to the table after its two cells, so the row comes out
                    // complete.
                    tabela.AddChild(tableRow);
                }
                else
                {
                    // Pre-designed rows are found by name. For example, totalizer "Frete" looks
                    // for the object "TotalizadorFrete".
                    FastReport.Table.TableRow tr = relatorio.FindObject("Totalizador" + totalizador) as FastReport.Table.TableRow;

                    // Consiste se o templete tem o totalizador que está setado no modelo ou na lista de todos os totais.
                    if (tr == null)
                    {
                        continue;
                    }

                    top += alturaPadrao;

                    // Adiciona em ZOrder é o que garante a sequência na impressão
                    tr.ZOrder = zorder++;
                    // Rows not named in Totalizadores keep the visibility they had in the layout.
                    tr.Visible = true;
                }
            }
        }

        /// <summary>
        /// Gera as informações de textos da impressão
        /// </summary>
        public static void MontaTextosRelatorioModelo(FastReport.Report relatorio, object objetoCompletoImpressao, Modelum modeloImpressao)
        {
            // Each text may contain [[Property]] placeholders, which are filled from the current
            // object before becoming a report parameter.
            relatorio.SetParameterValue("@Titulo", RetornaValoresPropriedadesTextoModelos(modeloImpressao.Titulo, objetoCompletoImpressao));
            relatorio.SetParameterValue("@Texto1", RetornaValoresPropriedadesTextoModelos(modeloImpressao.PrimeiroTexto, objetoCompletoImpressao));
            relatorio.SetParameterValue("@Texto2", RetornaValoresPropriedadesTextoModelos(modeloImpressao.SegundoTexto, objetoCompletoImpressao));
            relatorio.SetParameterValue("@Texto3", RetornaValoresPropriedadesTextoModelos(modeloImpressao.TerceiroTexto, objetoCompletoImpressao));
        }

        /// <summary>
        /// Gera as informações de colunas da impressão.
        /// </summary>
        public static void MontaDadosColunasRelatorioModelo(FastReport.Report relatorio, object objetoCompletoImprimir, Modelum modeloImpressao)
        {
            string nomeFuncao = "MontaDadosColunasRelatorioModelo";

            // Builds a table with only the template's columns. As a side effect, it sets
            // identificadorImpressao for the file name.
            DataTable dadosColunas = ConsisteDadosColunasEIdentificadorImpressao(objetoCompletoImprimir, modeloImpressao);

            string nomeDataSourceDinamico = "DadosColunaDinamica";
            // Registered as "DadosColunaDinamica" and enabled, so the dynamic bands can bind to
            // it.
            relatorio.RegisterData(dadosColunas, nomeDataSourceDinamico);
            relatorio.GetDataSource(nomeDataSourceDinamico).Enabled = true;

            FastReport.ReportPage paginaDocumento = relatorio.FindObject("Page1") as FastReport.ReportPage;
            FastReport.GroupHeaderBand grupoCabecalhoDinamico = relatorio.FindObject("GrupoCabecalhoDinamico") as FastReport.GroupHeaderBand;
            FastReport.DataHeaderBand bandaCabecalhoDinamica = relatorio.FindObject("CabecalhoDinamico") as FastReport.DataHeaderBand;
            FastReport.DataBand bandaDinamica = relatorio.FindObject("BandaDinamica") as FastReport.DataBand;


            // Columns are built only when all three dynamic bands exist in the layout.
            if (bandaDinamica != null && bandaCabecalhoDinamica != null && grupoCabecalhoDinamico != null)
            {
                bandaDinamica.DataSource = relatorio.GetDataSource(nomeDataSourceDinamico);
                bandaDinamica.CanGrow = true;
                bandaDinamica.CanShrink = false;

                if (modeloImpressao.Origem == EnumModelumOrigem.PEDIDO.ToString() || modeloImpressao.Origem == EnumModelumOrigem.NOTA.ToString())
                {
                    // PEDIDO and NOTA rows are sorted by Item; RetornaDadosColunasImprimir adds
                    // that column when the template lacks it.
                    bandaDinamica.Sort.Add(new FastReport.Sort("[" + nomeDataSourceDinamico + ".Item]"));
                }

                // Variáveis para controle de tamanho de página
                float tamanhoPagina = paginaDocumento.PaperWidth;
                float somaPosicaoTop = 0;
                float somaPosicaoTopDados = 0;
                float[] colunasLarguras = new float[dadosColunas.Columns.Count];
                float somaLargura = 0;
                float alturaCabecalho = bandaCabecalhoDinamica.Height;
                float alturaDados = bandaDinamica.Height;
                float alturaDadosMaxAuto = 0;

                // When the data has FormaEntrega, rows are grouped by it and its value is the
                // group title. Otherwise a condition that is always true puts every row into one
                // group titled "ITENS".
                if (dadosColunas.Columns.Contains("FormaEntrega"))
                {
                    grupoCabecalhoDinamico.Condition = "[" + nomeDataSourceDinamico + ".FormaEntrega]";
                    FastReport.TextObject objetoTexto = relatorio.FindObject("TextoNomeGrupoCabecalho") as FastReport.TextObject;
                    objetoTexto.Text = "[" + nomeDataSourceDinamico + ".FormaEntrega]";
                }
                else
                {
                    grupoCabecalhoDinamico.Condition = "1 == 1";
                    FastReport.TextObject objetoTexto = relatorio.FindObject("TextoNomeGrupoCabecalho") as FastReport.TextObject;
                    objetoTexto.Text = "ITENS";
                }

                // Rows are made taller when the template has an image or barcode column.
                if (modeloImpressao.Colunas.FindLastIndex(x => x.Coluna == "CodigoBarrasByteArray") > -1
                    || modeloImpressao.Colunas.FindLastIndex(x => x.Coluna == "ImagemByteArray") > -1)
                {
                    int larguraImagem = modeloImpressao.Colunas.FirstOrDefault(x => x.Coluna == "ImagemByteArray")?.Largura ?? 0;
                    int larguraCBI = modeloImpressao.Colunas.FirstOrDefault(x => x.Coluna == "CodigoBarrasByteArray")?.Largura ?? 0;



                    // For example, band height 18, image width 90 and barcode width 120 give 18,
                    // 59.94 and 39.96, so the row height becomes 59.94.
                    List<float> alturas = new List<float>
                    {
                        alturaDados,
                        larguraImagem <= 0 ? 0 : larguraImagem * 0.666F, //Respeita a proporção da imagem
                        larguraCBI <= 0 ? 0 : larguraCBI * 0.333F //Respeita a proporção do Código de barras
                    };

                    alturaDados = alturas.Max();
                }

                // Cell widths come from the template and are never sized automatically.
                bool autoWidth = false;
                // If any column uses WordWrap, every text cell and image container grows to the
                // bottom of the band, so a row's cells stay the same height.
                bool growTo = modeloImpressao.Colunas.Any(x => x.Formatacao == nameof(EnumFormatacaoString.WordWrap));

                // Realiza o procedimento para todos os campos da tabela de dados
                for (int i = 0; i < dadosColunas.Columns.Count; i++)
                {
                    // Variáveis auxiliares
                    DataColumn dadoColuna = dadosColunas.Columns[i];
                    string dtColunaNome = dadoColuna.ColumnName?.Trim() ?? "";
                    string dtColunaTipo = dadoColuna.DataType.Name?.ToString().ToUpper() ?? "";

                    // Columns missing from the template or not visible are skipped and take no
                    // horizontal space.
                    bool visivel = modeloImpressao.Colunas.FirstOrDefault(x => x.Coluna == dtColunaNome)?.Visivel ?? false;

                    if (!visivel) { continue; }

                    // For PEDIDO, FormaEntrega appears only as the group title, never as a column.
                    if (EnumModelumOrigem.PEDIDO.ToString() == modeloImpressao.Origem &&
                        dtColunaNome == "FormaEntrega")
                        continue;

                    ModelumColuna colunaConfiguracao = modeloImpressao.Colunas.FirstOrDefault(x => x.Coluna == dtColunaNome);

                    if (colunaConfiguracao == null)
                    {
                        AdicionaErro("Erro ao retornar o ModeloColuna nome " + dtColunaNome, nomeFuncao);
                        continue;
                    }

                    // Width in report units, used both for the cell and for the line-wrap test.
                    float dcColunaTamanho = colunaConfiguracao.Largura;

                    // Testa se excede o tamanho da página ou se é uma nova linha no relatório
                    if (((somaLargura + dcColunaTamanho) / FastReport.Utils.Units.Millimeters) > tamanhoPagina)
                    {
                        somaLargura = 0;
                        somaPosicaoTop += alturaCabecalho;
                        somaPosicaoTopDados += alturaDadosMaxAuto > alturaDados ? alturaDadosMaxAuto : alturaDados;
                        bandaCabecalhoDinamica.Height += alturaCabecalho;

                        // Se tiver o campo comentário, ajusta com o seu pŕoprio tamanho
                        if (alturaDadosMaxAuto > alturaDados)
                        {
                            FastReport.ObjectCollection childs = bandaDinamica.ChildObjects;
                            foreach (var obj in childs)
                            {
                                // Every object already in the data band is resized to the tallest
                                // height through the reflection helper.
                                Util.AlteraValorPropriedadeObjeto(obj, "Height", alturaDadosMaxAuto);
                            }
                        }
                    }

                    // Margem para as colunas
                    System.Windows.Forms.Padding padding = new System.Windows.Forms.Padding(1);
                    FastReport.VertAlign verticalAlign = FastReport.VertAlign.Center;

                    // Texto de Alinhamento - Qual a posição do texto - Centro, Direita, Esquerda
                    FastReport.HorzAlign horizontalAlign = ConverteAlinhamentoStringEmFastReportAlinhamento(colunaConfiguracao.Alinhamento);

                    // Célula de cabeçalho das colunas
                    FastReport.TextObject celulaCabecalho = new FastReport.TextObject();

                    // The header text is the caption configured for the column in the template.
                    celulaCabecalho.Text = colunaConfiguracao.Cabecalho;
                    celulaCabecalho.Style = "DadosTabelasNegrito";
                    celulaCabecalho.Padding = padding;
                    celulaCabecalho.AutoWidth = autoWidth;
                    celulaCabecalho.VertAlign = verticalAlign;
                    celulaCabecalho.Width = dcColunaTamanho;
                    celulaCabecalho.Height = alturaCabecalho;
                    celulaCabecalho.Left = somaLargura;
                    celulaCabecalho.Top = somaPosicaoTop;
                    celulaCabecalho.HorzAlign = horizontalAlign;
                    celulaCabecalho.NullValue = "";

                    FastReport.Base objetoSobValor = null;

                    // The picture sits in a container the height of a cell. The picture's own
                    // height is two thirds of the width; for example, width 90 gives about 60.
                    if (dtColunaNome == "ImagemByteArray")
                    {
                        FastReport.PictureObject celulaDados = new FastReport.PictureObject();
                        celulaDados.DataColumn = nomeDataSourceDinamico + "." + dtColunaNome;
                        celulaDados.Padding = padding;
                        celulaDados.Width = dcColunaTamanho;
                        celulaDados.Height = dcColunaTamanho * 0.667F; //Respeita a proporção da imagem
                        celulaDados.ImageAlign = FastReport.ImageAlign.Center_Center;
                        celulaDados.Left = 0;
                        celulaDados.Top = 0;

                        FastReport.ContainerObject container = new FastReport.ContainerObject();
                        container.Width = dcColunaTamanho;
                        container.Height = alturaDados;
                        container.Style = "DadosTabelas";
                        container.Left = somaLargura;
                        container.Top = somaPosicaoTopDados;
                        container.GrowToBottom = growTo;

                        container.AddChild(celulaDados);
                        objetoSobValor = container;

                        // Tracks the tallest cell so that a line wrap moves the next row far
                        // enough down.
                        alturaDadosMaxAuto = celulaDados.Height > alturaDadosMaxAuto ? celulaDados.Height : alturaDadosMaxAuto;
                    }
                    else if (dtColunaNome == "CodigoBarrasByteArray"
                        && EnumModelumOrigem.PEDIDO.ToString() == modeloImpressao.Origem)
                    {
                        float altura = dcColunaTamanho * 0.333F; //Respeita a proporção da imagem para exibir.

                        FastReport.PictureObject celulaDados = new FastReport.PictureObject();
                        celulaDados.DataColumn = nomeDataSourceDinamico + "." + dtColunaNome;
                        celulaDados.Padding = padding;
                        celulaDados.Width = dcColunaTamanho;
                        // The height is a third of the width, or the tallest cell seen so far if
                        // that is greater.
                        celulaDados.Height = alturaDadosMaxAuto > altura ? alturaDadosMaxAuto : altura;
                        celulaDados.ImageAlign = FastReport.ImageAlign.Center_Center;
                        celulaDados.Left = 0;
                        celulaDados.Top = 0;

                        FastReport.ContainerObject container = new FastReport.ContainerObject();
                        container.Width = dcColunaTamanho;
                        container.Height = alturaDados;
                        container.Style = "DadosTabelas";
                        container.Left = somaLargura;
                        container.Top = somaPosicaoTopDados;
                        container.GrowToBottom = growTo;

                        container.AddChild(celulaDados);
                        objetoSobValor = container;

                        alturaDadosMaxAuto = celulaDados.Height > alturaDadosMaxAuto ? celulaDados.Height : alturaDadosMaxAuto;
                    }
                    else
                    {
                        // Caso a coluna seja de Word wrap, ela deve estar em um container para crescer somente no pedido.
                        // Isso será repetitivo em cada coluna que necessita ter esse tipo de comportamento, mas não pode ser alterado algum
                        // comportamento de como as colunas são renderizadas.

                        if (colunaConfiguracao.Formatacao == EnumFormatacaoString.WordWrap.ToString())
                        {
                            // A WordWrap column is placed in a child band that can grow. The text
                            // is placed at 0,0 inside it, and the band itself gets no position
                            // here.
                            FastReport.ChildBand childBand = new FastReport.ChildBand();
                            childBand.Height = alturaDados;
                            childBand.GrowToBottom = true;
                            childBand.CanGrow = true;

                            FastReport.TextObject celulaDados = ConfiguraColunaTexto(celulaCabecalho,
                                colunaConfiguracao,
                                dtColunaTipo, dtColunaNome, nomeDataSourceDinamico,
                                dcColunaTamanho, alturaDados, somaLargura, somaPosicaoTopDados,
                                autoWidth, growTo, padding, verticalAlign, horizontalAlign);
                            celulaDados.Left = 0;
                            celulaDados.Top = 0;

                            // This overrides the trimming set by ConfiguraColunaTexto, whose
                            // default branch turns word wrap off.
                            celulaDados.Trimming = System.Drawing.StringTrimming.None;
                            celulaDados.WordWrap = true;

                            childBand.AddChild(celulaDados);

                            objetoSobValor = childBand;
                        }
                        else
                        {
                            objetoSobValor = ConfiguraColunaTexto(celulaCabecalho,
                                    colunaConfiguracao,
                                    dtColunaTipo, dtColunaNome, nomeDataSourceDinamico,
                                    dcColunaTamanho, alturaDados, somaLargura, somaPosicaoTopDados,
                                    autoWidth, growTo, padding, verticalAlign, horizontalAlign);
                        }

                    }

                    // Caso nenhum campo tenha sido configurado, não faz nada.
                    if (objetoSobValor == null)
                        continue;

                    // Header and data objects are added together, so each header stays aligned
                    // with its values.
                    bandaCabecalhoDinamica.AddChild(celulaCabecalho);
                    bandaDinamica.AddChild(objetoSobValor);

                    // Advances the x position by the configured width, which also holds after a
                    // line wrap reset it to 0.
                    somaLargura += dcColunaTamanho;
                }
            }
        }

        /// <summary>
        /// Configura / cria uma coluna de texto para o modelo.
        /// </summary>
        public static FastReport.TextObject ConfiguraColunaTexto(FastReport.TextObject celulaCabecalho, ModelumColuna dadosConfiguracaoColuna,
            string dtColunaTipo, string dtColunaNome, string nomeDataSourceDinamico,
            float largura, float alturaDados, float somaLargura, float posicaoTopo,
            bool autoWidth, bool growToBottom, System.Windows.Forms.Padding padding, FastReport.VertAlign verticalAlign, FastReport.HorzAlign horizontalAlign)
        {
            string nomeFuncao = "ConfiguraColunaTexto";

            try
            {
                FastReport.TextObject celulaDados = new FastReport.TextObject();
                // The cell shows the column value of the current row in the dynamic data source.
                celulaDados.Text = $"[{nomeDataSourceDinamico}.{dtColunaNome}]";
                celulaDados.Style = "DadosTabelas";
                celulaDados.Padding = padding;
                celulaDados.AutoWidth = autoWidth;
                celulaDados.VertAlign = verticalAlign;
                celulaDados.Width = largura;
                celulaDados.Height = alturaDados;
                celulaDados.Left = somaLargura;
                celulaDados.Top = posicaoTopo;
                celulaDados.HorzAlign = horizontalAlign;
                celulaDados.CanGrow = true;
                celulaDados.GrowToBottom = growToBottom;
                // HTML tag rendering lets values carry simple formatting tags.
                celulaDados.TextRenderType = FastReport.TextRenderType.HtmlTags;

                string formatacao = dadosConfiguracaoColuna.Formatacao;

                // The type name comes from DataColumn.DataType.Name in uppercase, so decimal
                // columns match "DECIMAL" and other numeric types use the default branch.
                switch (dtColunaTipo)
                {
                    case "DECIMAL":
                        celulaDados.NullValue = "0";
                        FastReport.Format.NumberFormat duplas = new FastReport.Format.NumberFormat();
                        int decimais = 2;

                        // Formats "N0" to "N6" in either case set the number of decimals; for
                        // example "n3" gives 3. Anything else, such as "N7" or blank, keeps 2.
                        if (System.Text.RegularExpressions.Regex.IsMatch(formatacao, "^[nN][0-6]{1}$"))
                        {
                            decimais = Convert.ToInt32(Regex.Replace(formatacao, "[^0-9]", string.Empty));
                        }

                        // Separators are fixed rather than taken from the machine locale. For
                        // example, 1234.5 with 2 decimals prints as "1.234,50".
                        duplas.UseLocale = false;
                        duplas.DecimalDigits = decimais;
                        duplas.DecimalSeparator = ",";
                        duplas.GroupSeparator = ".";

                        celulaDados.Formats.Clear();
                        celulaDados.Formats.Add(duplas);
                        break;

                    case "DATETIME":
                        // Date columns centre both the header and the value, whatever alignment
                        // the template sets.
                        celulaCabecalho.HorzAlign = FastReport.HorzAlign.Center;
                        celulaCabecalho.NullValue = "";

                        celulaDados.HorzAlign = FastReport.HorzAlign.Center;
                        celulaDados.NullValue = "";

                        FastReport.Format.DateFormat datas = new FastReport.Format.DateFormat();
                        datas.FormatValue(formatacao);

                        celulaDados.Formats.Clear();
                        celulaDados.Formats.Add(datas);
                        break;

                    default:
                        // NewLine wraps the text. TrimmingWord and TrimmingPath cut it with an
                        // ellipsis at a word or path boundary. Any other value, WordWrap included,
                        // cuts at a word boundary here.
                        if (EnumFormatacaoString.NewLine.ToString() == formatacao)
                        {
                            celulaDados.Trimming = System.Drawing.StringTrimming.None;
                            celulaDados.WordWrap = true;
                        }
                        else if (EnumFormatacaoString.TrimmingWord.ToString() == formatacao)
                        {
                            celulaDados.Trimming = System.Drawing.StringTrimming.EllipsisWord;
                            celulaDados.WordWrap = false;
                        }
                        else if (EnumFormatacaoString.TrimmingPath.ToString() == formatacao)
                        {
                            celulaDados.Trimming = System.Drawing.StringTrimming.EllipsisPath;
                            celulaDados.WordWrap = false;
                        }
                        else
                        {
                            celulaDados.Trimming = System.Drawing.StringTrimming.EllipsisWord;
                            celulaDados.WordWrap = false;
                        }
                        break;
                }

                return celulaDados;
            }
            catch (Exception e)
            {
                // A failed column records an error and returns null; the caller then skips that
                // column.
                AdicionaErro($"Erro ao configurar a coluna {dtColunaNome}.{Environment.NewLine}{e.Message}", nomeFuncao);
                return null;
            }
        }

        /// <summary>
        /// Converte a lista em Table e consiste os identificadores para o nome do arquivo para gerenciamento posterior.
        /// </summary>
        public static DataTable ConsisteDadosColunasEIdentificadorImpressao(object objetoCompletoImprimir, Modelum modeloImpressao)
        {
            DataTable dadosGridFiltrar = null;

            // The origin text is uppercased before it is converted to the enum.
            EnumModelumOrigem origemModelo = Util.ConverteStringParaEnum<EnumModelumOrigem>(modeloImpressao.Origem?.ToUpper());
            switch (origemModelo)
            {
                case EnumModelumOrigem.PEDIDO:

                    PedidoImpressao pedido = (PedidoImpressao)objetoCompletoImprimir;
                    // The item list becomes a table so that rows can be copied column by column
                    // below.
                    dadosGridFiltrar = ConverteListaParaTable(pedido.Itens);

                    // Order number and recipient CNPJ form the identifier that goes into the
                    // exported file name.
                    identificadorImpressao = $"{pedido.Numero}-{pedido.DestinatarioCNPJ}";

                    // A template without columns receives the default item columns. They are
                    // written back into the template, so later steps see them.
                    modeloImpressao.Colunas = modeloImpressao.Colunas != null && modeloImpressao.Colunas.Count > 0 ? modeloImpressao.Colunas : ModelumColuna.ListaItemPedidoPadrao();
                    break;

                case EnumModelumOrigem.CONTA:
                    ContaImpressao conta = (ContaImpressao)objetoCompletoImprimir;

                    dadosGridFiltrar = null;

                    // The identifier is the account number plus the payer name passed through
                    // GeraSlug with 45.
                    identificadorImpressao = $"{conta.Numero}-{Modelo._Util.Util.GeraSlug(conta.SacadoNome, 45)}";

                    return null; //Não existe grade de itens em contas

                case EnumModelumOrigem.NOTA:
                    MVImpressao mvImpressao = (MVImpressao)objetoCompletoImprimir;
                    dadosGridFiltrar = ConverteListaParaTable(mvImpressao.Itens);

                    identificadorImpressao = $"{mvImpressao.Numero}-{mvImpressao.DestinatarioCNPJ}";

                    modeloImpressao.Colunas = modeloImpressao.Colunas != null && modeloImpressao.Colunas.Count > 0 ? modeloImpressao.Colunas : ModelumColuna.ListaItemMVPadrao();
                    break;

                case EnumModelumOrigem.ORCAMENTO:
                    PcpOrcamentoImpressao orcamento = (PcpOrcamentoImpressao)objetoCompletoImprimir;
                    dadosGridFiltrar = ConverteListaParaTable(orcamento.Itens);

                    identificadorImpressao = $"{orcamento.Numero}-{orcamento.DestinatarioCNPJ}";

                    modeloImpressao.Colunas = modeloImpressao.Colunas != null && modeloImpressao.Colunas.Count > 0 ? modeloImpressao.Colunas : ModelumColuna.ListaItemOrcamentoPadrao();
                    break;

                case EnumModelumOrigem.ORDEM:
                case EnumModelumOrigem.FASE:
                    dadosGridFiltrar = null;

                    // ORDEM and FASE get a fixed identifier and an informational note instead of a
                    // grid.
                    identificadorImpressao = modeloImpressao.Origem + "-NaoConfigurado" ;
                    AdicionaInformacao("Origem " + modeloImpressao.Origem + " não configurado em ConsisteDadosColunasEIdentificadorImpressao", "ConsisteDadosColunasEIdentificadorImpressao");
                    return null;

                // Any origin not listed reaches RetornaDadosColunasImprimir with a null table and
                // gets null.
                default:
                    break;
            }

            return RetornaDadosColunasImprimir(dadosGridFiltrar, modeloImpressao);
        }


        /// <summary>
        /// Retorna um dataTable com os dados para impressão com base na data da grade e no modelo de impressão da funcionalidade atual.
        /// </summary>
        /// <param name="dadosGridFiltrar"></param>
        /// <param name="modeloImpressao"></param>
        /// <returns></returns>
        public static DataTable RetornaDadosColunasImprimir(DataTable dadosGridFiltrar, Modelum modeloImpressao)
        {
            // Origins without an item grid return null here.
            if (dadosGridFiltrar == null) return null;

            DataTable colunasImprimir = new DataTable();
            // The table uses the pt-BR culture for its value conversions.
            colunasImprimir.Locale = new System.Globalization.CultureInfo("pt-BR");

            // Consiste se a coluna item não existe para montagem.
            if ((EnumModelumOrigem.PEDIDO.ToString() == modeloImpressao.Origem || EnumModelumOrigem.NOTA.ToString() == modeloImpressao.Origem)
                && modeloImpressao.Colunas.FindLastIndex(x => x.Coluna == "Item") == -1)
            {
                // The hidden Item column is placed one past the highest Ordem; for example, a
                // highest Ordem of 7 gives 8.
                int ultimaOrdem = modeloImpressao.Colunas.MaxBy(x => x.Ordem)?.Ordem ?? 0;
                modeloImpressao.Colunas.Add(new ModelumColuna("Item", typeof(int), ultimaOrdem + 1, false, modeloImpressao.Codigo));
            }

            foreach (ModelumColuna coluna in modeloImpressao.Colunas)
            {
                // One column per template entry, typed by TipoColuna. Two entries with the same
                // name make Columns.Add throw.
                DataColumn dataColuna = new DataColumn(coluna.Coluna, coluna.TipoColuna());
                colunasImprimir.Columns.Add(dataColuna);
            }

            for (int i = 0; i < dadosGridFiltrar.Rows.Count; i++)
            {
                DataRow linhasFiltradas = dadosGridFiltrar.Rows[i];

                object[] instanciaLinha = new object[colunasImprimir.Columns.Count];

                int posicaoObjetoLinha = 0;

                foreach (var item in colunasImprimir.Columns)
                {
                    // DataColumn.ToString gives the column name, which must also exist in the
                    // source table or the indexer throws.
                    string valorColuna = item.ToString();

                    object valorLinha = linhasFiltradas[valorColuna];
                    instanciaLinha[posicaoObjetoLinha] = valorLinha;

                    posicaoObjetoLinha++;
                }

                // Values are copied in template column order, so the row matches the columns just
                // created.
                colunasImprimir.Rows.Add(instanciaLinha);
            }

            return colunasImprimir;
        }

        /// <summary>
        /// Carrega o objeto de instância de origem do modelo para uso na tela de edição / exibição
        /// </summary>
        /// <param name="origem"></param>
        public static object CarregaObjetoOrigemModelo(string origem)
        {
            if (StringVaziaNulaEmBranco(origem)) return null;

            object objetoCompletoImprimir = null;

            // Text that does not match an enum member is handled by ConverteStringParaEnum;
            // origins not listed below return null.
            EnumModelumOrigem origemModelo = Util.ConverteStringParaEnum<EnumModelumOrigem>(origem.ToUpper());
            switch (origemModelo)
            {
                case EnumModelumOrigem.NOTA:
                    objetoCompletoImprimir = new MVImpressao();
                    break;
                case EnumModelumOrigem.PEDIDO:
                    objetoCompletoImprimir = new PedidoImpressao();
                    break;
                case EnumModelumOrigem.CONTA:
                    objetoCompletoImprimir = new ContaImpressao();
                    break;
                case EnumModelumOrigem.ORDEM:
                    // ORDEM is the only origin here whose preview object is PcpOS rather than a
                    // dedicated print model.
                    objetoCompletoImprimir = new PcpOS();
                    break;
                case EnumModelumOrigem.FASE:
                    objetoCompletoImprimir = new PcpOSFaseImpressao();
                    break;
                case EnumModelumOrigem.ORCAMENTO:
                    objetoCompletoImprimir = new PcpOrcamentoImpressao();
                    break;
            }

            return objetoCompletoImprimir;
        }

        public static void CentralizaImagemExibicaoModelo(PictureBox pictureBox, Panel painel)
        {
            // Half the spare width becomes the left padding; for example, panel width 800 and
            // image width 600 give 100.
            int largura = painel.Width - pictureBox.Image.Width;
            int comprimento = pictureBox.Height - pictureBox.Image.Height;

            pictureBox.Padding = new Padding()
            {
                Left = largura / 2,
                Top = comprimento / 2,
            };
        }

        /// <summary>
        /// Retorna as propriedades preenchidas dos valores do texto dos modelos para impressão.
        /// </summary>
        /// <param name="texto">Texto do modelo de impressão.</param>
        /// <param name="objetoCompletoImpressao">Objeto que contém as propriedades a serem buscadas e substituídas.</param>
        /// <returns>Retorna o texto substituído com as propriedades expostas através do objeto de destino.</returns>
        public static string RetornaValoresPropriedadesTextoModelos(string texto, object objetoCompletoImpressao)
        {
            if (StringVaziaNulaEmBranco(texto)) return "";
            if (objetoCompletoImpressao == null) return texto;

            // Matches [[...]] placeholders non-greedily, so "Pedido [[Numero]] de [[Data]]" yields
            // two separate matches.
            string pattern = @"\[\[(.*?)\]\]";
            MatchCollection matches = Regex.Matches(texto, pattern);

            List<string> comandos = new List<string>();

            for (int i = 0; i < matches.Count; i++)
            {
                string matched = matches[i].Groups[0].Value;
                comandos.Add(matched);
            }

            foreach (string comando in comandos)
            {
                // All brackets are stripped, so "[[Numero]]" looks up the property Numero.
                string propriedade = comando.Replace("[", "").Replace("]", "");
                // An unresolved property keeps the placeholder text. For example, Numero 123 turns
                // "Pedido [[Numero]]" into "Pedido 123". Repeated placeholders are all replaced on
                // their first pass.
                string valorPropriedade = Util.RetornaValorPropriedadeObjeto(objetoCompletoImpressao, propriedade)?.ToString() ?? comando;
                texto = texto.Replace(comando, valorPropriedade);
            }

            return texto;
        }

        public static void RemoveObjetoFilho(FastReport.Report relatorio, string nomeDoObjetoNoRelatorio)
        {
            try
            {
                FastReport.Base objetoRemocao = relatorio.FindObject(nomeDoObjetoNoRelatorio);

                // A missing object is a no-op and records no error.
                if (objetoRemocao == null)
                    return;

                objetoRemocao.Delete();
            }
            catch (Exception)
            {
                // The exception text is not added to the error message.
                AdicionaErro("Erro ao remover objeto " + nomeDoObjetoNoRelatorio + " do relatorio.", "RemoveObjetoFilho");
            }
        }

        public static FastReport.HorzAlign ConverteAlinhamentoStringEmFastReportAlinhamento(string alinhamentoStr)
        {
            // "C", "D" and "E" in any case map to centre, right and left; any other value is
            // centred.
            switch (alinhamentoStr.ToUpper())
            {
                case "C":
                    return FastReport.HorzAlign.Center;

                case "D":
                    return FastReport.HorzAlign.Right;

                case "E":
                    return FastReport.HorzAlign.Left;

                default:
                    return FastReport.HorzAlign.Center;
            }
        }

        public static Modelum CarregaModeloPadraoConfigurado(EnumModelumOrigem origem)
        {
            string nomeFuncao = "CarregaModeloPadraoConfigurado";
            try
            {
                //Carrega as memórias do usuário
                Memoria memoria = new Memoria();
                // Reads the current user's saved settings stored for the "FmModelunsSelecao"
                // screen.
                memoria.Funcionalidade = "FmModelunsSelecao";
                memoria.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
                string retorno = MemoriaDAL.Ler(memoria);

                // A non-blank return from MemoriaDAL.Ler is treated as an error message and ends
                // the lookup.
                if (!StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro(retorno, nomeFuncao);
                    return null;
                }

                if (memoria == null && memoria.Memorias.Count == 0)
                    return null;


                //Carrega o código do modelo padrão
                string codigoModelo = memoria.Memorias.FirstOrDefault(x => x.C1 == "ModeloPadrao" + origem)?.C2 ?? "";

                if (StringVaziaNulaEmBranco(codigoModelo))
                {
                    AdicionaErro("Não foi possível ler o modelo padrão de MV - valor em branco. Configure o modelo na tela Modelos Seleção.", nomeFuncao);
                    return null;
                }

                // Carrega o modelo com base no código da memória do usuário.
                Modelum modeloImpressao = new Modelum(codigoModelo);
                // Reads the template by its code into this instance, which is then returned.
                ModelumDAL.Ler(modeloImpressao);

                return modeloImpressao;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao carregar predefinições do usuário." + Environment.NewLine + e.Message, "CarregaModeloPadraoConfigurado");
                return null;
            }
        }

        public static string AbreTelaSelecaoArquivoModelo(string origem)
        {
            // Opens the file picker filtered to .frx files, starting in the report folder for the
            // origin.
            string[] retorno = UtilTortaVio.SelecionaArquivo("FRX|*.frx", Util.CaminhoRPT(origem), false);

            // Caso não tenha selecionado nada não faz nada.
            if (retorno == null || retorno.Length == 0)
                return "";

            // Returns only the first selected path.
            return retorno[0];
        }
        public static void CarregaImagemExibicaoModelo(List<object> listaObjetos, Modelum modelo, PictureBox pictureBox, Panel painel)
        {
            try
            {
                // Renders the objects as JPG and displays the resulting file as the preview image.
                string caminhoArquivoFisico = GeraRelatorioModelo(listaObjetos, modelo, EnumGeracaoFastReport.JPG);

                UtilTortaVio.CarregaImagemLocalPictureBox(pictureBox, caminhoArquivoFisico, PictureBoxSizeMode.AutoSize);

                // Centring runs after AutoSize, when the picture box has taken the image size.
                CentralizaImagemExibicaoModelo(pictureBox, painel);
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao executar CarregaImagemExibicaoModelo em UtilFast." + Environment.NewLine + e.Message, "CarregaImagemExibicaoModelo");
            }
        }

        public static void CarregaImagemExibicaoModelo(Modelum modelo, PictureBox pictureBox, Panel painel)
        {
            try
            {
                // Renders the blank-data preview as JPG, then loads and centres it the same way.
                string caminhoArquivoFisico = GeraRelatorioModeloExibicao(modelo, EnumGeracaoFastReport.JPG);
                UtilTortaVio.CarregaImagemLocalPictureBox(pictureBox, caminhoArquivoFisico, PictureBoxSizeMode.AutoSize);

                CentralizaImagemExibicaoModelo(pictureBox, painel);
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao executar CarregaImagemExibicaoModelo em UtilFast." + Environment.NewLine + e.Message, "CarregaImagemExibicaoModelo");
            }
        }
        #endregion
    }
}
