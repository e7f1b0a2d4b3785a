/*
 * Imports units from the first worksheet of the Excel file named on the form, starting at the row
 * typed by the user, and saves the new ones in one batch. Column 1 holds the code and column 2 the
 * name. A row is skipped if its code is empty, its code already exists in storage, its name fails
 * validation, or its code repeats one taken earlier from the file. Two progress bars count rows
 * read and rows queued. Excel objects are released in a finally block whether reading succeeds or
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TortaVio.Ferramentas;

public partial class FmImportaExcel : Form
{
    private void ImportaUnidades()
    {
        bool flag = false;
        List<Modelo.Cadastro.Unidade> list = new List<Modelo.Cadastro.Unidade>();
        int num = int.Parse(CmPrimeiraLinha.Text);
        try
        {
            Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.Application();
            Microsoft.Office.Interop.Excel.Workbook? workbook = application.Workbooks.Open(CmArquivo.Text.Trim());
            Microsoft.Office.Interop.Excel._Worksheet worksheet = workbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range? usedRange = worksheet.UsedRange;
            try
            {
                // Cells indices below are relative to the used range, so they match sheet rows
                // only when that range starts at row 1.
                int num2 = usedRange.Rows.Count;
                CmProgresso.Maximum = num2 - num;
                CmProgressoGravados.Maximum = num2 - num;
                // With 100 used rows and first row 2, the loop reads rows 2 through 100.
                for (int i = num; i <= num2; i++)
                {
                    CmProgresso.Increment(1);
                    if (usedRange.Cells[i, 1] == null || usedRange.Cells[i, 1].Value == null)
                    {
                        continue;
                    }
                    // Because text starts empty, the storage existence check always runs before
                    // the name is validated.
                    string text = "";
                    if (text.Equals(""))
                    {
                        dynamic val = usedRange.Cells[i, 1];
                        if (Persistencia.Cadastro.UnidadeDAL.Existe(val.Value.ToString()))
                        {
                            continue;
                        }
                    }
                    // ConsistirNome returns message text, and any non-empty text leaves the row
                    // out; a missing name is validated as "".
                    text += Persistencia.Cadastro.UnidadeDAL.ConsistirNome(((dynamic)usedRange.Cells[i, 2]).Value?.ToString() ?? "");
                    if (text.Equals(""))
                    {
                        Modelo.Cadastro.Unidade unidade = new Modelo.Cadastro.Unidade();
                        unidade.Codigo = (((dynamic)usedRange.Cells[i, 1]).Value?.ToString() ?? "").Trim();
                        // The code keeps at most six characters, so "ABCDEFGH" becomes "ABCDEF";
                        // the name below keeps at most 30.
                        if (unidade.Codigo.Length > 6)
                        {
                            unidade.Codigo = unidade.Codigo.Substring(0, 6);
                        }

                        unidade.Nome = ((dynamic)usedRange.Cells[i, 2]).Value.ToString().Trim();
                        if (unidade.Nome.Length > 30)
                        {
                            unidade.Nome = unidade.Nome.Substring(0, 30);
                        }

                        // Codes are compared trimmed and upper-cased, so "ab" and "AB " count as
                        // one, and the first row with that code wins.
                        bool flag2 = false;
                        foreach (Modelo.Cadastro.Unidade item in list)
                        {
                            if (item.Codigo.Trim().ToUpper().Equals(unidade.Codigo.Trim().ToUpper()))
                            {
                                flag2 = true;
                                break;
                            }
                        }
                        if (!flag2)
                        {
                            list.Add(unidade);
                            CmProgressoGravados.Increment(1);
                        }
                    }
                }
                // The flag is never set to true, so the batch is saved whenever the loop ends
                // without throwing.
                if (!flag)
                {
                    Persistencia.Cadastro.UnidadeDAL.Incluir(list);
                    MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na importação de unidades via planilha.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Collecting and waiting for finalizers first frees wrappers left by the dynamic
                // cell reads, so the Excel process can exit.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (Marshal.IsComObject(usedRange)) Marshal.ReleaseComObject(usedRange);
                if (Marshal.IsComObject(worksheet)) Marshal.ReleaseComObject(worksheet);
                ((Microsoft.Office.Interop.Excel._Workbook)workbook).Close(0);
                if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
                // Quit ends the Excel instance this method started.
                application.Quit();
                if (Marshal.IsComObject(application)) Marshal.ReleaseComObject(application);
                CmSair.Focus();
            }
        }
        catch (Exception ex2)
        {
            // Failures while starting Excel or opening the workbook land here, as do errors thrown
            // during cleanup.
            MessageBox.Show(Name + " - Falha na abertura de importação de unidades.\n" + ex2.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
