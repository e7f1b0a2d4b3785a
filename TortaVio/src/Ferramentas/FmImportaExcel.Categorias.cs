/*
 * Imports product categories from the first sheet of an Excel workbook through COM interop. It
 * reads rows from a chosen first row to the end of the used range: column 1 is the code and column
 * 2 is the name. Each row is checked with ProdutoCategoriaDAL. New, valid rows are collected into
 * one list, which ProdutoCategoriaDAL.Incluir saves in a single call after the loop. Errors while
 * opening the workbook and errors while reading it are reported by separate message boxes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Modelo.Cadastro;

namespace TortaVio.Ferramentas
{
    public partial class FmImportaExcel : Form
    {
        private void ImportaCategorias()
        {
            bool erro = false;
            List<ProdutoCategoria> lista = [];
            // Parsed before any try block, so a non-numeric first-row value throws out of this
            // method instead of showing a message box.
            int primeiraLinha = int.Parse(CmPrimeiraLinha.Text);
            try
            {
                dynamic excel = new Microsoft.Office.Interop.Excel.Application();
                dynamic workbooks = excel.Workbooks;
                dynamic workbook = workbooks.Open(CmArquivo.Text.Trim());
                dynamic planilha = workbook.Sheets[1];
                dynamic usedRange = planilha.UsedRange;
                // The inner try covers reading and saving, and its finally releases the COM
                // objects obtained above in reverse order of acquisition.
                try
                {
                    int totalLinhas = usedRange.Rows.Count;
                    CmProgresso.Maximum = totalLinhas;
                    int linha = primeiraLinha;
                    while (linha <= totalLinhas)
                    {
                        // Rows whose code cell is empty are skipped without a message.
                        if (usedRange.Cells[linha, 1] != null && (usedRange.Cells[linha, 1].Value != null))
                        {
                            string mensagem = "";
                            // An empty result from ConsistirCodigo means the code is acceptable;
                            // any text it returns makes the row invalid.
                            mensagem = (string)(mensagem + Persistencia.Cadastro.ProdutoCategoriaDAL.ConsistirCodigo((string)usedRange.Cells[linha, 1].Value.ToString()));
                            // The database lookup runs only when the code is valid. An invalid
                            // code leaves jaCadastrada false, and the non-empty message then skips
                            // the row at the next check.
                            bool jaCadastrada = mensagem.Equals("") && Persistencia.Cadastro.ProdutoCategoriaDAL.Existe((string)usedRange.Cells[linha, 1].Value.ToString());
                            if (!jaCadastrada)
                            {
                                mensagem = (string)(mensagem + Persistencia.Cadastro.ProdutoCategoriaDAL.ConsistirNome(Convert.ToString((object)usedRange.Cells[linha, 2].Value)));
                                if (mensagem.Equals(""))
                                {
                                    ProdutoCategoria item = new ProdutoCategoria();
                                    item.Id = (string)usedRange.Cells[linha, 1].Value.ToString().Trim();
                                    // Codes longer than 16 characters are truncated, so a
                                    // 20-character code keeps its first 16 characters.
                                    if (item.Id.Length > 16)
                                    {
                                        item.Id = item.Id.Substring(0, 16);
                                    }
                                    item.Nome = (string)usedRange.Cells[linha, 2].Value.ToString().Trim();
                                    if (item.Nome.Length > 90)
                                    {
                                        item.Nome = item.Nome.Substring(0, 90);
                                    }
                                    bool existe = false;
                                    // Duplicates within the sheet are compared trimmed and
                                    // case-insensitively, so "ab " and "AB" collide and the first
                                    // row wins.
                                    foreach (ProdutoCategoria categoria in lista)
                                    {
                                        if (categoria.Id.Trim().ToUpper().Equals(item.Id.Trim().ToUpper()))
                                        {
                                            existe = true;
                                            break;
                                        }
                                    }
                                    if (!existe)
                                    {
                                        lista.Add(item);
                                    }
                                    // The progress bar advances only for rows that passed
                                    // validation, including in-sheet duplicates, so it may stop
                                    // short of Maximum.
                                    CmProgresso.Increment(1);
                                }
                            }
                        }
                        linha++;
                    }
                    if (!erro)
                    {
                        // Nothing is written until every row has been read, so an exception during
                        // the loop saves none of the rows.
                        Persistencia.Cadastro.ProdutoCategoriaDAL.Incluir(lista);
                        MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Name + " - Falha na importação de categorias via planilha.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    if (Marshal.IsComObject(usedRange)) Marshal.ReleaseComObject(usedRange);
                    if (Marshal.IsComObject(planilha)) Marshal.ReleaseComObject(planilha);
                    // Passing 0 as SaveChanges closes the workbook without saving.
                    workbook.Close(0, Type.Missing, Type.Missing);
                    if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
                    excel.Quit();
                    if (Marshal.IsComObject(excel)) Marshal.ReleaseComObject(excel);
                    CmSair.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na abertura de importação de categorias.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
