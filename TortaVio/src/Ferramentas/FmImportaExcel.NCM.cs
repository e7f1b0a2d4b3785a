/*
 * Reads NCM codes and names from the first worksheet of an Excel workbook through COM interop and
 * saves the accepted rows in one batch. Reading starts at the row number typed by the user. Each
 * row is checked through NCMDAL and takes its tax fields from the generic NCM record. Codes are
 * deduplicated within the batch, ignoring case. Two progress bars count rows read and rows kept,
 * and the finally block releases the Excel COM objects and quits Excel.
 */
namespace TortaVio.Ferramentas;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

public partial class FmImportaExcel : Form
{
    private void ImportaNCM()
    {
        bool lErro = false;
        List<NCM> liNCM = [];
        var liLinha = int.Parse(CmPrimeiraLinha.Text);
        try
        {
            Microsoft.Office.Interop.Excel.Application lExcelApp = new Microsoft.Office.Interop.Excel.Application();
            string fileName = CmArquivo.Text.Trim();
            Microsoft.Office.Interop.Excel.Workbook lWorkBook = lExcelApp.Workbooks.Open(fileName);
            Microsoft.Office.Interop.Excel._Worksheet lWorkSheet = (Microsoft.Office.Interop.Excel._Worksheet)lWorkBook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range lRange = lWorkSheet.UsedRange;
            try
            {
                var liTotalLinhas = lRange.Rows.Count;
                CmProgresso.Maximum = liTotalLinhas - liLinha;
                CmProgressoGravados.Maximum = liTotalLinhas - liLinha;
                // The generic record is loaded once, and its AliquotaImpostoOrigem, Natureza and
                // CCT are copied into every imported NCM.
                var lGenerico = new NCM { Codigo = Generico.NCM };
                NCMDAL.Ler(lGenerico);
                // The loop is inclusive, so with a first row of 2 and 100 used rows it visits rows
                // 2 through 100.
                for (var lcLinha = liLinha; lcLinha <= liTotalLinhas; lcLinha++)
                {
                    CmProgresso.Increment(1);
                    // A row with an empty first column is skipped without counting as kept.
                    if (lRange.Cells[lcLinha, 1] != null && lRange.Cells[lcLinha, 1].Value != null)
                    {
                        var lcValor = "";
                        // Validation messages are appended to lcValor, and an empty string means
                        // the code passed.
                        lcValor += NCMDAL.ConsistirCodigo(lRange.Cells[lcLinha, 1].Value.ToString());
                        if (lcValor.Equals(""))
                        {
                            // A valid code already stored in the database is skipped before the
                            // name is checked.
                            if (NCMDAL.Existe(lRange.Cells[lcLinha, 1].Value.ToString()))
                            {
                                continue;
                            }
                        }
                        // A missing name cell is checked as an empty string.
                        lcValor += NCMDAL.ConsistirNome((lRange.Cells[lcLinha, 2].Value ?? "").ToString());

                        // Any validation message skips the row without showing it to the user.
                        if (!lcValor.Equals(""))
                        {
                            continue;
                        }

                        var lNCM = new NCM
                        {
                            Codigo = lRange.Cells[lcLinha, 1].Value.ToString().Trim(),
                            Nome = (lRange.Cells[lcLinha, 2].Value ?? "").ToString().Trim(),
                            AliquotaImpostoOrigem = lGenerico.AliquotaImpostoOrigem,
                            Natureza = lGenerico.Natureza,
                            CCT = lGenerico.CCT
                        };

                        // Truncation runs after validation, so ConsistirCodigo and ConsistirNome
                        // see the full text.
                        if (lNCM.Codigo.Length > 10)
                        {
                            lNCM.Codigo = lNCM.Codigo[..10];
                        }

                        if (lNCM.Nome.Length > 512)
                        {
                            lNCM.Nome = lNCM.Nome[..512];
                        }

                        var lbExiste = false;
                        // Linear search of the pending list, so the first row with a given code
                        // wins and later rows with the same code are dropped.
                        foreach (var item in liNCM)
                        {
                            if (!item.Codigo.Trim().ToUpper().Equals(lNCM.Codigo.Trim().ToUpper()))
                            {
                                continue;
                            }
                            lbExiste = true;
                            break;
                        }

                        if (!lbExiste)
                        {
                            liNCM.Add(lNCM);
                            CmProgressoGravados.Increment(1);
                        }
                    }
                }
                if (!lErro)
                {
                    // Nothing is written until every row has been read, so an exception during
                    // reading saves no rows.
                    NCMDAL.Incluir(liNCM);
                    MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception lxErro)
            {
                MessageBox.Show(Name + " - Falha na importação de ncms via planilha.\n" + lxErro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Forcing a collection before the explicit releases lets leftover runtime callable
                // wrappers from cell access be finalized.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (Marshal.IsComObject(lRange)) Marshal.ReleaseComObject(lRange);
                if (Marshal.IsComObject(lWorkSheet)) Marshal.ReleaseComObject(lWorkSheet);
                //Close excel
                lWorkBook.Close(0, Type.Missing, Type.Missing);
                if (Marshal.IsComObject(lWorkBook)) Marshal.ReleaseComObject(lWorkBook);
                lExcelApp.Quit();
                if (Marshal.IsComObject(lExcelApp)) Marshal.ReleaseComObject(lExcelApp);
                CmSair.Focus();
            }
        }
        catch (Exception lxErro)
        {
            // Catches failures while starting Excel or opening the workbook, before the inner
            // finally exists to release anything.
            MessageBox.Show(Name + " - Falha na abertura de importação de ncm.\n" + lxErro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

}
