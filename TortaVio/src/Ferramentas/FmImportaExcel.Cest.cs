/*
 * Imports CEST records from the first worksheet of an Excel workbook through Office COM interop.
 * It reads data rows from the line typed in CmPrimeiraLinha. Each row's column 2 code and column 3
 * description are checked by CestDAL, new codes are saved, and the code is linked to the column 1
 * value. Two progress bars track rows read and records saved. Excel objects are released and Excel
 * is closed once the loop ends or fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;


namespace TortaVio.Ferramentas
{
    public partial class FmImportaExcel : Form
    {
        private void ImportaCest()
        {
            Boolean lError = false;
            // Records saved during this run, kept so that repeated codes within the same sheet are
            // caught without a database round trip.
            List<Cest> vRegs = new List<Cest>();

            // This parse runs before any try block, so a non-numeric first line throws to the
            // caller instead of showing the failure dialogs.
            int vLinha = int.Parse(CmPrimeiraLinha.Text);

            try
            {
                //Abrindo Planilha
                Microsoft.Office.Interop.Excel.Application oXL;
                Microsoft.Office.Interop.Excel._Workbook oWB;
                Microsoft.Office.Interop.Excel._Worksheet oSheet;
                Microsoft.Office.Interop.Excel.Range oRng;
                oXL = new Microsoft.Office.Interop.Excel.Application();

                oWB = oXL.Workbooks.Open(CmArquivo.Text.Trim());
                // Worksheet indexes in interop are 1-based, so this is the first sheet.
                oSheet = oWB.Sheets[1];

                // Cells[i, j] below are relative to the top-left corner of this used range.
                oRng = oSheet.UsedRange;

                try
                {
                    // The loop covers rows vLinha through totalLinhas inclusive; for example,
                    // vLinha 2 and 10 rows gives rows 2 to 10, nine iterations.
                    int totalLinhas = oRng.Rows.Count;

                    CmProgresso.Maximum = totalLinhas - vLinha;
                    CmProgressoGravados.Maximum = totalLinhas - vLinha;

                    for (int i = vLinha; i <= totalLinhas; i++)
                    {
                        //Estatus
                        CmProgresso.Increment(1);

                        // Rows with an empty column 1 are skipped without any message.
                        if (oRng.Cells[i, 1] != null && oRng.Cells[i, 1].Value != null)
                        {
                            string texto = "";

                            // Validation messages are appended to texto, and any non-empty result
                            // rejects the row.
                            texto += Persistencia.Cadastro.CestDAL.ConsistirCodigo(oRng.Cells[i, 2].Value.ToString());

                            // The existence check runs only when the code passes validation. A
                            // code already in the register is not included again, but its row still
                            // adds its link below.
                            bool achou = false;
                            if (texto.Equals(""))
                            {
                                if (Persistencia.Cadastro.CestDAL.Existe(oRng.Cells[i, 2].Value.ToString()))
                                {
                                    achou = true;
                                }
                            }

                            // Convert.ToString on the boxed value turns an empty cell into an
                            // empty string instead of throwing.
                            texto += Persistencia.Cadastro.CestDAL.ConsistirDescricao(Convert.ToString((object)oRng.Cells[i, 3].Value));

                            if (!texto.Equals(""))
                            {
                                // Rejected rows create neither a record nor a link.
                                continue;
                            }

                            Cest cest = new Cest();
                            cest.Codigo = oRng.Cells[i, 2].Value.ToString().Trim();
                            // Truncation happens after validation, so a 9-character code such as
                            // 123456789 passes the checks above untruncated and is stored as
                            // 1234567.
                            if (cest.Codigo.Length > 7)
                            {
                                cest.Codigo = cest.Codigo.Substring(0, 7);
                            }
                            // Descriptions are cut to 512 characters.
                            cest.Descricao = oRng.Cells[i, 3].Value.ToString().Trim();

                            if (cest.Descricao.Length > 512)
                            {
                                cest.Descricao = cest.Descricao.Substring(0, 512);
                            }

                            // Codes are compared trimmed and case-insensitively against rows
                            // already saved in this run. The first occurrence wins and later
                            // repeats are not saved or counted again; each row still adds its link.
                            foreach (Cest c in vRegs)
                            {
                                if (c.Codigo.Trim().ToUpper().Equals(cest.Codigo.Trim().ToUpper()))
                                {
                                    achou = true;
                                    break;
                                }
                            }

                            if (!achou)
                            {
                                vRegs.Add(cest);
                                // Each record is saved at once. If a later row throws, the records
                                // already saved stay saved.
                                Persistencia.Cadastro.CestDAL.Incluir(cest);
                                CmProgressoGravados.Increment(1);
                            }

                            // The link check and insert use the trimmed cell text, which is not
                            // truncated to 7 characters as cest.Codigo is.
                            if (!Persistencia.Cadastro.CestDAL.Existe(oRng.Cells[i, 2].Value.ToString().Trim(), oRng.Cells[i, 1].Value.ToString().Trim()))
                            {
                                texto = Persistencia.Cadastro.CestDAL.IncluirDupla(oRng.Cells[i, 2].Value.ToString().Trim(), oRng.Cells[i, 1].Value.ToString().Trim());
                            }
                        }
                    }
                    if (!lError)
                        MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception e)
                {
                    // An exception inside the loop ends the import at that row and skips the
                    // success message.
                    MessageBox.Show(this.Name + " - Falha na importação de cest via planilha.\n" + e.Message, "Falha",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Forcing collection and finalization releases the interop wrappers created by
                    // the Cells accesses in the loop before the main objects are released.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(oRng)) System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(oSheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheet);
                    // Passing 0 as SaveChanges closes the workbook without saving it.
                    oWB.Close(0, Type.Missing, Type.Missing);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(oWB)) System.Runtime.InteropServices.Marshal.ReleaseComObject(oWB);
                    oXL.Quit();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(oXL)) System.Runtime.InteropServices.Marshal.ReleaseComObject(oXL);
                    CmSair.Focus();
                }
            }
            catch (Exception e)
            {
                // Catches failures starting Excel or opening the file, and exceptions thrown by
                // the cleanup above.
                MessageBox.Show(this.Name + " - Falha na abertura de importação de cest.\n" + e.Message, "Falha",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
