/*
 * Imports product brands from the first sheet of an Excel workbook through Office interop,
 * starting at the row typed in CmPrimeiraLinha. Each row's code and name are checked with
 * ProdutoMarcaDAL, and rows with stored or repeated codes are skipped. Kept fields are truncated,
 * and the collected list is inserted in one call. Two progress bars track non-empty rows and kept
 * rows. The finally block closes the workbook, quits Excel and releases the COM objects whether or
 * not the import failed.
 */
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport;
using Relatorio;
using Modelo.Fiscal;
using Persistencia.Fiscal;
using Modelo.Cadastro;
using Spire.Barcode;
using Persistencia;
using Modelo;
using Persistencia.Financeiro;
using Modelo.Financeiro;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TortaVio.Ferramentas
{
    public partial class FmImportaExcel : Form
    {

        private void ImportaMarcas()
         {

            bool erro = false;
            List<ProdutoMarca> lista = new List<ProdutoMarca>();

            // This parse runs before any try block, so a non-numeric start row throws to the
            // caller.
            int l = int.Parse(CmPrimeiraLinha.Text);

            try
            {

                Microsoft.Office.Interop.Excel.Application excApp = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel.Workbook excWB = excApp.Workbooks.Open(CmArquivo.Text.Trim());
                Microsoft.Office.Interop.Excel._Worksheet excWS = excWB.Sheets[1];
                Microsoft.Office.Interop.Excel.Range excRange = excWS.UsedRange;

                try
                {
                    int linha = excRange.Rows.Count;
                    // The loop visits linha - l + 1 rows, one more than this Maximum, and
                    // ProgressBar.Increment stops at Maximum. For example, rows 2 to 10 give a
                    // Maximum of 8.
                    CmProgresso.Maximum = linha - l;
                    CmProgressoGravados.Maximum = linha - l;

                    // Cells indexes are relative to UsedRange, so row i means sheet row i only
                    // when the used range starts at row 1.
                    for (int i = l; i <= linha; i++)
                    {
                        if (excRange.Cells[i, 1] != null && excRange.Cells[i, 1].Value != null)
                        {
                            // Barra de progresso
                            CmProgresso.Increment(1);

                            string s = "";

                            string id = excRange.Cells[i, 1].Value.ToString();
                            // A null cell value becomes an empty string here, and ConsistirNome
                            // then judges it.
                            string nome = Convert.ToString((object)excRange.Cells[i, 2].Value);

                            // s collects validation messages, and empty means valid. Invalid rows
                            // are skipped without being reported.
                            s += ProdutoMarcaDAL.ConsistirCodigo(id);

                            if (id.Equals("")) continue;

                            if (s.Equals(""))
                            {
                                // The store is queried only for codes that passed validation. A
                                // code that already exists is skipped silently.
                                if (ProdutoMarcaDAL.Existe(id)) continue;
                            }

                            s += ProdutoMarcaDAL.ConsistirNome(nome);

                            if (!s.Equals(""))
                                continue;

                            ProdutoMarca ProdutoMarcaObj = new ProdutoMarca();

                            ProdutoMarcaObj.Id = id;
                            // Truncation comes after the Existe check, so a 25-character code was
                            // looked up untruncated but is stored as its first 18 characters.
                            if (ProdutoMarcaObj.Id.Length > 18)
                            {
                                ProdutoMarcaObj.Id = ProdutoMarcaObj.Id.Substring(0, 18);
                            }

                            ProdutoMarcaObj.Nome = nome;
                            if (ProdutoMarcaObj.Nome.Length > 40)
                            {
                                ProdutoMarcaObj.Nome = ProdutoMarcaObj.Nome.Substring(0, 40);
                            }

                            bool bloco = false;

                            // Codes are compared trimmed and upper-cased, so "ab " and "AB" count
                            // as the same. The first row with a code wins.
                            foreach (ProdutoMarca item in lista)
                            {
                                if (item.Id.Trim().ToUpper().Equals(ProdutoMarcaObj.Id.Trim().ToUpper()))
                                {
                                    bloco = true;
                                    break;
                                }
                            }

                            if (!bloco)
                            {
                                lista.Add(ProdutoMarcaObj);
                                CmProgressoGravados.Increment(1);
                            }
                        }
                    }


                    if (erro == false)
                    {
                        // All kept brands go in one call. If it throws, the catch below reports
                        // the failure.
                        ProdutoMarcaDAL.Incluir(lista);
                        MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                catch (Exception erro1)
                {
                    MessageBox.Show(Name + " - Falha na importação de marcas via planilha.\n" + erro1.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Collecting and finalizing first frees the wrappers left by the per-row Cells
                    // lookups, so the Excel process can exit after the releases below.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    if (Marshal.IsComObject(excRange)) Marshal.ReleaseComObject(excRange);
                    if (Marshal.IsComObject(excWS)) Marshal.ReleaseComObject(excWS);
                    // Closes the workbook without saving, before Excel is quit.
                    excWB.Close(0);
                    if (Marshal.IsComObject(excWB)) Marshal.ReleaseComObject(excWB);
                    excApp.Quit();
                    if (Marshal.IsComObject(excApp)) Marshal.ReleaseComObject(excApp);

                    CmSair.Focus();
                }
            }
            catch (Exception erro2)
            {
                // Reached when Excel cannot be started or the workbook cannot be opened.
                MessageBox.Show(Name + " - Falha na abertura de importação de marcas.\n" + erro2.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


    }
}
