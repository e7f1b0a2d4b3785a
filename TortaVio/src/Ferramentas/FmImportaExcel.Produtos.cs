/*
 * Imports products from the first sheet of an Excel workbook, row by row, into the product catalog
 * through ProdutoDAL, and reports progress and per-row failures in the form's log box and progress
 * bar. ImportaProdutos opens Excel through COM, reads cells at fixed column positions, and
 * validates the code and existence before building anything. It replaces invalid NCM, CEST and
 * GTIN values with defaults instead of rejecting the row. It then fills a Produto with its
 * secondary record and saves it. Rejected or unsaved rows are logged and the loop continues, but a
 * cell that cannot be read or converted stops the import. The finally block closes the workbook
 * without saving and releases the COM objects.
 */
using Microsoft.Office.Interop.Excel;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TortaVio.Ferramentas;

public partial class FmImportaExcel : Form
{
    private void ImportaProdutos()
    {
        // int.Parse runs before any try, so a blank or non-numeric first-row field throws out of
        // this method with no message box.
        int primeiraLinha = int.Parse(CmPrimeiraLinha.Text);
        // The log is cleared on every run, so it only ever shows the current import.
        CmObs.Clear();
        CmObs.AppendText("Iniciando processamento:" + DateTime.Now.ToString() + "\r\n");
        try
        {
            // This starts a separate Excel instance. If it cannot start or the file cannot be
            // opened, the exception goes to the outer catch with the opening-failure message, and
            // the inner finally is never reached.
            Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.Application();
            Workbook workbook = application.Workbooks.Open(CmArquivo.Text.Trim());
            // Sheets is 1-based, so this is the first sheet in the workbook.
            _Worksheet worksheet = workbook.Sheets[1];
            // Cells on a Range are indexed relative to its top-left cell. If the used area starts
            // at A3, linha 1 means sheet row 3, and the first-row field has to be set with that in
            // mind.
            Microsoft.Office.Interop.Excel.Range range = worksheet.UsedRange;
            int linha = 0;
            try
            {
                // The layout is fixed: columns 23, 44 and 46 are never read. Inserting or moving a
                // column in the sheet means changing these numbers.
                int colCodigo = 1;
                int colNome = 2;
                int colNomeExtra = 3;
                int colUnidade = 4;
                int colCusto = 5;
                int colUltPrecoEntrada = 6;
                int colCustoVenda = 7;
                int colXCustoVenda = 8;
                int colCustoMedio = 9;
                int colSaldo = 10;
                int colSaldoTransito = 11;
                int colCodFornecedor = 12;
                int colCodMarca = 13;
                int colPrazoEntrega = 14;
                int colPeso = 15;
                int colVolume = 16;
                int colPrecoVenda1 = 17;
                int colPrecoVenda2 = 18;
                int colPrecoVenda3 = 19;
                int colPrecoVenda4 = 20;
                int colCategoria = 21;
                int colCodTributacao = 22;
                int colNCM = 24;
                int colOrigemFiscal = 25;
                int colNatureza = 26;
                int colEstocavel = 27;
                int colGrade = 28;
                int colSerie = 29;
                int colLote = 30;
                int colPecas = 31;
                int colWMS = 32;
                int colGuelta = 33;
                int colCurvaABC = 34;
                int colStatus = 35;
                int colTexto = 36;
                int colXComissao = 37;
                int colDataUltVenda = 38;
                int colDataUltCompra = 39;
                int colPesavel = 40;
                int colMultiplo = 41;
                int colPesoBruto = 42;
                int colGTIN = 43;
                int colTipo = 45;
                int colCodServico = 47;
                int colDiasValidade = 48;
                int colMVA = 49;
                int colQPorEmbalagem = 50;
                int colNatRecPISCOFINS = 51;
                int colCustoMedioImp = 52;
                int colCest = 53;
                int colOrgaoFiscalizador = 54;
                int colIsencaoST = 55;
                // Because the loop runs up to this count and indexes from the range's first row,
                // the last rows are reached only when the used range starts at row 1.
                int totalLinhas = range.Rows.Count;
                CmProgresso.Maximum = totalLinhas;
                for (linha = primeiraLinha; linha <= totalLinhas; linha++)
                {
                    // A row with nothing in column 1 is skipped silently and does not advance the
                    // progress bar, so blank separator rows are not reported.
                    if ((range.Cells[linha, 1] != null) && (range.Cells[linha, 1].Value != null))
                    {
                        string retorno = "";
                        string codigo = ConverteString(range.Cells[linha, colCodigo].Value.ToString());
                        // ConsistirCodigo returns an empty string for a valid code. Only then is
                        // existence checked. A row with an invalid code is logged and skipped.
                        retorno += ProdutoDAL.ConsistirCodigo(codigo);
                        if (retorno != "")
                        {
                            CmObs.AppendText(string.Concat(new object[] { "Falha na Linha: ", linha, " - ", retorno, "\r\n" }));
                            continue;
                        }
                        if (retorno == "")
                        {
                            // The existence check receives the raw cell text, not the converted
                            // codigo that is stored on the product.
                            if (ProdutoDAL.Existe(range.Cells[linha, colCodigo].Value.ToString()))
                            {
                                retorno += "Produto já existe.";
                                CmObs.AppendText(string.Concat(new object[] { "Falha na Linha: ", linha, " - ", retorno, "\r\n" }));
                                continue;
                            }
                        }
                        // An NCM that fails validation does not reject the row; it is replaced by
                        // an all-zero eight-digit code.
                        string ncm = ConverteString(range.Cells[linha, colNCM].Value);
                        if (ProdutoDAL.ConsistirNCM(ncm) != "")
                        {
                            ncm = "00000000";
                        }
                        string cest = ConverteString(range.Cells[linha, colCest].Value);
                        if (ProdutoDAL.ConsistirCest(cest) != "")
                        {
                            cest = "0000000";
                        }
                        // The CEST is checked a second time against the NCM, which by now may
                        // already be the zero code. A mismatch also resets the CEST to the
                        // seven-digit zero code.
                        if (ProdutoDAL.ConsistirCest(cest, ncm) != "")
                        {
                            cest = "0000000";
                        }
                        // A GTIN that fails validation is stored as the literal text SEM GTIN, and
                        // that text is also copied to the secondary record below.
                        string gtin = ConverteString(range.Cells[linha, colGTIN].Value);
                        if (ProdutoDAL.ConsistirGTIN(gtin) != "")
                        {
                            gtin = "SEM GTIN";
                        }
                        Produto produto = new Produto
                        {
                            Codigo = codigo
                        };
                        // From here on, an empty cell gives a null Value and ToString throws. The
                        // outer catch then ends the whole import at this row. Rows saved earlier
                        // remain in the catalog. The columns the product may leave blank go
                        // through ConverteString with the raw Value instead, so they may be blank.
                        produto.Nome = range.Cells[linha, colNome].Value.ToString().Trim();
                        produto.NomeExtra = ConverteString(range.Cells[linha, colNomeExtra].Value);
                        produto.Unidade = range.Cells[linha, colUnidade].Value.ToString();
                        // Convert.ToDecimal(string) parses with the current culture, and
                        // Value.ToString formats a numeric cell with that same culture. A cell
                        // holding 12.5 therefore round-trips as 12,5 under a comma-decimal
                        // culture. A text cell written in the other convention can fail or be
                        // misread.
                        produto.Custo = Convert.ToDecimal(range.Cells[linha, colCusto].Value.ToString());
                        produto.UltPrecoEntrada = Convert.ToDecimal(range.Cells[linha, colUltPrecoEntrada].Value.ToString());
                        produto.CustoVenda = Convert.ToDecimal(range.Cells[linha, colCustoVenda].Value.ToString());
                        produto.XCustoVenda = Convert.ToDecimal(range.Cells[linha, colXCustoVenda].Value.ToString());
                        produto.CustoMedio = Convert.ToDecimal(range.Cells[linha, colCustoMedio].Value.ToString());
                        produto.Saldo = Convert.ToDecimal(range.Cells[linha, colSaldo].Value.ToString());
                        produto.SaldoTransito = Convert.ToDecimal(range.Cells[linha, colSaldoTransito].Value.ToString());
                        produto.CodFornecedor = range.Cells[linha, colCodFornecedor].Value.ToString();
                        produto.CodMarca = range.Cells[linha, colCodMarca].Value.ToString();
                        // Convert.ToInt32 on a string rejects fractional text, so a cell such as
                        // 7.5 here throws and ends the import at this row.
                        produto.PrazoEntrega = Convert.ToInt32(range.Cells[linha, colPrazoEntrega].Value.ToString());
                        produto.Peso = Convert.ToDecimal(range.Cells[linha, colPeso].Value.ToString());
                        produto.Volume = Convert.ToDecimal(range.Cells[linha, colVolume].Value.ToString());
                        produto.PrecoVenda1 = Convert.ToDecimal(range.Cells[linha, colPrecoVenda1].Value.ToString());
                        produto.PrecoVenda2 = Convert.ToDecimal(range.Cells[linha, colPrecoVenda2].Value.ToString());
                        produto.PrecoVenda3 = Convert.ToDecimal(range.Cells[linha, colPrecoVenda3].Value.ToString());
                        produto.PrecoVenda4 = Convert.ToDecimal(range.Cells[linha, colPrecoVenda4].Value.ToString());
                        // Categoria, NCM and Secundario are written through as nested members of
                        // the new Produto, not assigned as new objects.
                        produto.Categoria.Id = range.Cells[linha, colCategoria].Value.ToString();
                        produto.CodTributacao = ConverteString(range.Cells[linha, colCodTributacao].Value);
                        // ncm and cest (below) are the validated or replaced values, not the raw
                        // cells.
                        produto.NCM.Codigo = ncm;
                        produto.OrigemFiscal = range.Cells[linha, colOrigemFiscal].Value.ToString();
                        produto.Natureza = range.Cells[linha, colNatureza].Value.ToString();
                        produto.Estocavel = range.Cells[linha, colEstocavel].Value.ToString();
                        produto.Grade = range.Cells[linha, colGrade].Value.ToString();
                        produto.Serie = range.Cells[linha, colSerie].Value.ToString();
                        produto.Lote = range.Cells[linha, colLote].Value.ToString();
                        produto.Pecas = range.Cells[linha, colPecas].Value.ToString();
                        produto.WMS = range.Cells[linha, colWMS].Value.ToString();
                        produto.Guelta = range.Cells[linha, colGuelta].Value.ToString();
                        produto.CurvaABC = ConverteString(range.Cells[linha, colCurvaABC].Value);
                        produto.Status = range.Cells[linha, colStatus].Value.ToString();
                        produto.Texto = ConverteString(range.Cells[linha, colTexto].Value);
                        produto.XComissao = Convert.ToDecimal(range.Cells[linha, colXComissao].Value.ToString());
                        // Both dates go through ConverteData with the raw cell Value, not through
                        // ToString, so the date cells are read without the ToString step used for
                        // the text and number fields.
                        produto.DataUltVenda = ConverteData(range.Cells[linha, colDataUltVenda].Value);
                        produto.DataUltCompra = ConverteData(range.Cells[linha, colDataUltCompra].Value);
                        produto.Pesavel = range.Cells[linha, colPesavel].Value.ToString();
                        produto.Multiplo = Convert.ToDecimal(range.Cells[linha, colMultiplo].Value.ToString());
                        produto.PesoBruto = Convert.ToDecimal(range.Cells[linha, colPesoBruto].Value.ToString());
                        produto.GTIN = gtin;
                        produto.Tipo = range.Cells[linha, colTipo].Value.ToString();
                        produto.CodServico = ConverteString(range.Cells[linha, colCodServico].Value);
                        produto.DiasValidade = Convert.ToInt32(range.Cells[linha, colDiasValidade].Value.ToString());
                        produto.MVA = Convert.ToDecimal(range.Cells[linha, colMVA].Value.ToString());
                        produto.QPorEmbalagem = Convert.ToDecimal(range.Cells[linha, colQPorEmbalagem].Value.ToString());
                        produto.NatRecPISCOFINS = ConverteString(range.Cells[linha, colNatRecPISCOFINS].Value);
                        produto.CustoMedioImp = Convert.ToDecimal(range.Cells[linha, colCustoMedioImp].Value.ToString());
                        produto.CodCest = cest;
                        produto.OrgaoFiscalizador = ConverteString(range.Cells[linha, colOrgaoFiscalizador].Value);
                        produto.IsencaoST = range.Cells[linha, colIsencaoST].Value.ToString();
                        // The secondary record points to the product itself: principal and
                        // secondary codes are both the product code, with type PRC. It must be
                        // filled after Nome, GTIN and Unidade are set, since it copies them.
                        produto.Secundario.CodigoSecundario = produto.Codigo;
                        produto.Secundario.CodigoPrincipal = produto.Codigo;
                        produto.Secundario.Nome = produto.Nome;
                        produto.Secundario.Tipo = "PRC";
                        produto.Secundario.GTIN = produto.GTIN;
                        produto.Secundario.Unidade = produto.Unidade;
                        // Save failures are handled per row here, so one rejected insert does not
                        // stop the rows after it, unlike a conversion failure above.
                        try
                        {
                            // A non-empty return from Incluir is treated as a rejection message
                            // and logged with the row number. Refresh repaints the log while the
                            // loop keeps the UI thread busy.
                            retorno = ProdutoDAL.Incluir(produto);
                            if (retorno != "")
                            {
                                CmObs.AppendText(string.Concat(new object[] { "Falha na Linha: ", linha, " - ", retorno, "\r\n" }));
                                CmObs.Refresh();
                            }
                        }
                        catch (Exception exception)
                        {
                            // The product name and exception message are joined with no separator
                            // between them.
                            CmObs.AppendText(string.Concat(new object[] { "Não Gravado..: ", linha, ":", produto.Nome, exception.Message, "\r\n" }));
                        }
                        // The bar advances for every row that had a code and reached this point,
                        // whether or not the save succeeded. Rows rejected for an invalid or
                        // existing code skip this via continue.
                        CmProgresso.Increment(1);
                    }
                }
            }
            catch (Exception exception)
            {
                // linha still holds the row being read when the exception was thrown, so the
                // message points at the offending spreadsheet row. Rows saved before it stay in
                // the catalog.
                MessageBox.Show(Name + " - Falha na importação de produtos via planilha. Linha:" + linha + "\n" + exception.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // The loop creates a Range object for every range.Cells access and never releases
                // them. Collecting and waiting for finalizers first lets those wrappers release
                // their COM references, so Excel can exit when Quit is called.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (Marshal.IsComObject(range)) Marshal.ReleaseComObject(range);
                if (Marshal.IsComObject(worksheet)) Marshal.ReleaseComObject(worksheet);
                // Passing false closes without saving and without a prompt, so the spreadsheet
                // file is never modified by the import.
                workbook.Close(false, Type.Missing, Type.Missing);
                if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
                // Quit comes after the workbook is closed and released. The application reference
                // is released last because the other objects belong to it.
                application.Quit();
                if (Marshal.IsComObject(application)) Marshal.ReleaseComObject(application);
                CmSair.Focus();
            }
        }
        catch (Exception exception)
        {
            // This catch only handles failures before the reading try starts, such as starting
            // Excel, opening the file or getting the sheet and used range.
            MessageBox.Show(Name + " - Falha na abertura de importação de produtos.\n" + exception.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
