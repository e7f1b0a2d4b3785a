/*
 * Imports products from the first sheet of an Excel workbook into the product register through
 * Excel interop. Starting at the row typed in CmPrimeiraLinha, each row with a value in column 1
 * is checked by the ProdutoDAL validators. Rows with validation messages are listed in CmObs, and
 * the rest become Produto records passed to ProdutoDAL.Incluir. Two progress bars track rows read
 * and rows saved. The finally block closes the workbook without saving and releases the Excel COM
 * objects, whatever happened in the loop.
 */
namespace TortaVio.Ferramentas;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Modelo.Cadastro;
public partial class FmImportaExcel : Form
{
    private void ImportaProdutosTortalix()
    {
        bool erroObs = false;
        // int.Parse runs before any try, so a non-numeric first row throws to the caller instead
        // of showing a message box.
        int nLinha = int.Parse(CmPrimeiraLinha.Text);
        CmObs.Clear();
        int i_erro = 0;
        // The outer try reports failures starting Excel or opening the file named in CmArquivo,
        // and the inner one covers reading and saving rows.
        try
        {
            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            Microsoft.Office.Interop.Excel.Workbook excelWorkbook = excelApp.Workbooks.Open(CmArquivo.Text.Trim());
            _Worksheet excelWorksheet = excelWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range excelRange = excelWorksheet.UsedRange;
            try
            {

                // These are one-based spreadsheet column numbers, and column 2 is never read.
                // Column 1 is only validated, because the saved code comes from seqCodigo.
                int COD_PRODUTO = 1;
                int DS_PRODUTO = 3;
                int UN_MEDIDA = 4;
                int CODIGO_NCM = 5;
                int CEST = 6;
                int PRECO = 7;
                // The used range's row count is taken as the last row index to read.
                int intAux = excelRange.Rows.Count;
                CmProgresso.Maximum = (intAux - nLinha);
                CmProgressoGravados.Maximum = (intAux - nLinha);
                // This counter increments only when a row is saved, so rejected rows use no
                // number. The third saved row gets code "0003", whatever its column 1 holds.
                int seqCodigo = 1;

                for (int i_linha = nLinha; i_linha <= intAux; i_linha++)
                {
                    // Rows whose first cell is empty are skipped with no message and move neither
                    // progress bar.
                    if (excelRange.Cells[i_linha, 1] != null && excelRange.Cells[i_linha, 1].Value != null)
                    {
                        CmProgresso.Increment(1);
                        string strMensagem = "";
                        // Only column 1 was checked for a value. An empty cell in any other column
                        // makes .Value null, which is read as an empty string and left to the
                        // validators.
                        strMensagem += Persistencia.Cadastro.ProdutoDAL.ConsistirCodigo(excelRange.Cells[i_linha, COD_PRODUTO].Value.ToString());
                        string n_Nome = (excelRange.Cells[i_linha, DS_PRODUTO].Value ?? "").ToString();
                        // Names longer than 60 characters are cut to their first 60 before
                        // validation, so length alone never rejects a row.
                        if (n_Nome.Length > 60)
                        {
                            n_Nome = n_Nome.Substring(0, 60);
                        }
                        strMensagem += Persistencia.Cadastro.ProdutoDAL.ConsistirNome(n_Nome);
                        strMensagem += Persistencia.Cadastro.ProdutoDAL.ConsistirUnidade((excelRange.Cells[i_linha, UN_MEDIDA].Value ?? "").ToString());
                        strMensagem += Persistencia.Cadastro.ProdutoDAL.ConsistirPrecoVenda1((excelRange.Cells[i_linha, PRECO].Value ?? "").ToString());
                        strMensagem += Persistencia.Cadastro.ProdutoDAL.ConsistirNCM((excelRange.Cells[i_linha, CODIGO_NCM].Value ?? "").ToString());
                        strMensagem += Persistencia.Cadastro.ProdutoDAL.ConsistirCest((excelRange.Cells[i_linha, CEST].Value ?? "").ToString());

                        // Any non-empty validator message rejects the whole row, and all its
                        // messages are joined on one CmObs line after the row number.
                        if (!strMensagem.Equals(""))
                        {
                            CmObs.AppendText("Linha: " + i_linha + " - " + strMensagem + "\r\n");
                        }
                        else
                        {

                            Produto pptr_produto = new Produto();
                            pptr_produto.Codigo = (seqCodigo++).ToString("0000");

                            pptr_produto.Nome = n_Nome;

                            pptr_produto.Unidade = (string)(excelRange.Cells[i_linha, UN_MEDIDA].Value ?? "").ToString();
                            pptr_produto.NCM.Codigo = (string)(excelRange.Cells[i_linha, CODIGO_NCM].Value ?? "").ToString();
                            pptr_produto.CodCest = (string)(excelRange.Cells[i_linha, CEST].Value ?? "").ToString();
                            // The raw cell value is parsed with the current culture. A failure
                            // here throws into the inner catch and ends the loop, and rows already
                            // passed to Incluir are not undone.
                            decimal ptrPreco = decimal.Parse(excelRange.Cells[i_linha, PRECO].Value.ToString());
                            pptr_produto.PrecoVenda1 = ptrPreco;
                            pptr_produto.Categoria.Id = "04";
                            // The secondary record mirrors the main product and uses its code as
                            // both the principal and the secondary code.
                            pptr_produto.Secundario.CodigoSecundario = pptr_produto.Codigo;
                            pptr_produto.Secundario.CodigoPrincipal = pptr_produto.Codigo;
                            pptr_produto.Secundario.Nome = pptr_produto.Nome;
                            pptr_produto.Secundario.Tipo = "PRC";
                            pptr_produto.Secundario.GTIN = pptr_produto.GTIN;
                            pptr_produto.Secundario.Unidade = pptr_produto.Unidade;

                            strMensagem = Persistencia.Cadastro.ProdutoDAL.Incluir(pptr_produto);
                            // The saved bar advances once Incluir returns, whatever message it
                            // gave back.
                            CmProgressoGravados.Increment(1);
                        }
                    }
                }
                if (erroObs == true)
                {
                    MessageBox.Show("Remessa rejeitada por erro.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (erroObs == false)
                {
                    MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - " + "Falha na importação de produtos Tortalix via planilha." + "\n" + ex.Message + "\n" + i_erro.ToString()
                , "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Collecting and waiting for finalizers first lets the runtime wrappers for
                // intermediate objects, such as Cells and Rows, drop their COM references before
                // the named objects are released.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (Marshal.IsComObject(excelRange)) Marshal.ReleaseComObject(excelRange);
                if (Marshal.IsComObject(excelWorksheet)) Marshal.ReleaseComObject(excelWorksheet);
                // A SaveChanges argument of 0 closes the workbook unsaved. Releases run from range
                // up to application.
                excelWorkbook.Close(0, System.Type.Missing, System.Type.Missing);
                if (Marshal.IsComObject(excelWorkbook)) Marshal.ReleaseComObject(excelWorkbook);
                excelApp.Quit();
                if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);
                // This runs after success or failure and moves focus to CmSair.
                CmSair.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Name + " - " + "Falha na abertura de importação de produtos.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
