/*
 * Imports products from the first worksheet of an Excel workbook into the product register through
 * Excel COM interop. The method reads the workbook path and first data row from the form, walks
 * each row of the used range, and for rows with a value in column 1 gathers error texts from the
 * ProdutoDAL checks into one string. A row with any error text is logged to CmObs with its row
 * number; otherwise a Produto is built with fixed defaults and passed to ProdutoDAL.Incluir, whose
 * non-empty result is logged the same way. Two progress bars count rows read and rows saved, and a
 * finally block releases the COM objects and quits Excel once the loop ends or fails.
 */
using System;
using System.Collections.Generic;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TortaVio.Ferramentas
{
    public partial class FmImportaExcel : Form
    {
        private void ImportaProdutosLandato()
        {
            bool dados_invalidos = false;
            List<Modelo.Cadastro.Produto> produtos = new List<Modelo.Cadastro.Produto>();
            // Parsed before any try block, so a non-numeric first-line field throws out of this
            // method instead of showing a message box.
            int Lin_Primeira = int.Parse(CmPrimeiraLinha.Text);
            CmObs.Clear();
            // Declared outside the try so the inner catch can report the row that was being read
            // when an exception struck.
            int linha = 0;

            try
            {
                Microsoft.Office.Interop.Excel.Application Aplicacao = new Microsoft.Office.Interop.Excel.Application();
                // Opening happens outside the inner try, so if Excel or the file fails to open,
                // the outer catch shows the opening-failure message and the cleanup in the inner
                // finally does not run.
                Microsoft.Office.Interop.Excel.Workbook Planilha = Aplicacao.Workbooks.Open(CmArquivo.Text.Trim());
                Microsoft.Office.Interop.Excel.Worksheet Pagina = Planilha.Sheets[1];
                // Cells indexes below are relative to the used range's top-left cell, so they
                // equal sheet row numbers only when that range starts at row 1.
                Microsoft.Office.Interop.Excel.Range Intervalo = Pagina.UsedRange;

                try
                {
                    // Fixed column layout: 1 code, 2 name, 3 text, 4 supplier, 5 brand, 6 sale
                    // price, 7 Endereco, 8 NCM, 9 unit.
                    int Col_Codigo = 1;
                    int Col_Nome = 2;
                    int Col_Texto = 3;
                    int Col_Fornecedor = 4;
                    int Col_Marca = 5;
                    int Col_PrecoVenda = 6;
                    int Col_Endereco = 7;
                    int Col_NCM = 8;
                    int Col_Unidade = 9;
                    int total_linhas = Intervalo.Rows.Count;
                    // Both bars share one maximum; the first advances for every row with a code,
                    // the second only for rows that Incluir accepts.
                    CmProgresso.Maximum = total_linhas - Lin_Primeira;
                    CmProgressoGravados.Maximum = total_linhas - Lin_Primeira;
                    string ret = "";
                    Modelo.Cadastro.Produto produto;

                    for (linha = Lin_Primeira; linha <= total_linhas; linha++)
                    {
                        // Rows whose first cell is empty are skipped entirely and move neither
                        // progress bar; this check also keeps the ToString call on the code cell
                        // from meeting a null value.
                        if (Intervalo.Cells[linha, 1] != null && Intervalo.Cells[linha, 1].Value != null)
                        {
                            CmProgresso.Increment(1);
                            // Collects every check's message for this row; an empty string at the
                            // end means the row passed all checks.
                            ret = "";

                            if (Intervalo.Cells[linha, Col_Marca] != null && Intervalo.Cells[linha, Col_Marca].Value != null)
                            {
                                if (!Persistencia.Cadastro.ProdutoDAL.ConsistirMarca(Intervalo.Cells[linha, Col_Marca].Value.ToString()).Equals(""))
                                {
                                    ret += Persistencia.Cadastro.ProdutoDAL.ConsistirMarca(Intervalo.Cells[linha, Col_Marca].Value.ToString());
                                }
                            }

                            // From here on an empty name, brand, location, price, unit or NCM
                            // cell is read as an empty string and left to the checks below.
                            string xcodigo = Intervalo.Cells[linha, Col_Codigo].Value.ToString();
                            ret += Persistencia.Cadastro.ProdutoDAL.ConsistirCodigo(xcodigo);

                            // The (object) cast binds the call to Convert.ToString(object) at
                            // compile time instead of resolving it on the dynamic cell value.
                            // Names longer than 60 characters are cut to their first 60 before
                            // ConsistirNome sees them.
                            string xnome = Convert.ToString((object)Intervalo.Cells[linha, Col_Nome].Value);
                            if (xnome.Length > 60)
                            {
                                xnome = xnome.Substring(0, 60);
                            }

                            if (Intervalo.Cells[linha, Col_Texto] != null && Intervalo.Cells[linha, Col_Texto].Value != null)
                            {
                                ret += Persistencia.Cadastro.ProdutoDAL.ConsistirTexto(Intervalo.Cells[linha, Col_Texto].Value.ToString());
                            }

                            if (Intervalo.Cells[linha, Col_Endereco] != null && Intervalo.Cells[linha, Col_Endereco].Value != null)
                            {
                                ret += Persistencia.Cadastro.ProdutoDAL.ConsistirEndereco(Intervalo.Cells[linha, Col_Endereco].Value.ToString());
                            }

                            if (Intervalo.Cells[linha, Col_Fornecedor] != null && Intervalo.Cells[linha, Col_Fornecedor].Value != null)
                            {
                                ret += Persistencia.Cadastro.ProdutoDAL.ConsistirFornecedor(Intervalo.Cells[linha, Col_Fornecedor].Value.ToString());
                            }

                            string xmarca = Convert.ToString((object)Intervalo.Cells[linha, Col_Marca].Value).Trim();
                            ret += Persistencia.Cadastro.ProdutoDAL.ConsistirMarca(xmarca);

                            string xendereco = Convert.ToString((object)Intervalo.Cells[linha, Col_Endereco].Value).Trim();
                            ret += Persistencia.Cadastro.ProdutoDAL.ConsistirEndereco(xendereco);

                            string xpreco_venda = Convert.ToString((object)Intervalo.Cells[linha, Col_PrecoVenda].Value);
                            decimal xpreco_venda1 = 0;
                            // The price is parsed only when ConsistirNum reports no error; the
                            // value then goes through Util.Truncar with 8, and its text replaces
                            // the cell text. Otherwise xpreco_venda1 stays 0 and
                            // ConsistirPrecoVenda1 checks the raw text. decimal.Parse uses the
                            // current culture.
                            if (Modelo._Util.Util.ConsistirNum(xpreco_venda) == "")
                            {
                                xpreco_venda1 = Modelo._Util.Util.Truncar(decimal.Parse(xpreco_venda), 8);
                                xpreco_venda = Convert.ToString(xpreco_venda1);
                            }
                            ret += Persistencia.Cadastro.ProdutoDAL.ConsistirPrecoVenda1(xpreco_venda);

                            ret += Persistencia.Cadastro.ProdutoDAL.ConsistirNome(xnome);

                            ret += Persistencia.Cadastro.ProdutoDAL.ConsistirUnidade(Convert.ToString((object)Intervalo.Cells[linha, Col_Unidade].Value));

                            ret += Persistencia.Cadastro.ProdutoDAL.ConsistirNCM(Convert.ToString((object)Intervalo.Cells[linha, Col_NCM].Value));

                            // Any error text rejects the whole row: it is logged with its row
                            // number and nothing is saved for it.
                            if (ret != "")
                            {
                                CmObs.AppendText("Linha: " + linha.ToString() + " - " + ret + "\r\n");
                            }
                            else
                            {
                                // Fields not in the sheet get fixed values: category "00", CEST
                                // "0000000", tax code "SEMCOD", and brand "SEMMARCA" when the
                                // brand cell is blank. The Endereco column is stored in NomeExtra.
                                produto = new Modelo.Cadastro.Produto();
                                produto.Codigo = xcodigo.Trim();
                                produto.Nome = xnome;
                                produto.Unidade = Convert.ToString((object)Intervalo.Cells[linha, Col_Unidade].Value);
                                produto.Categoria.Id = "00";
                                produto.CodMarca = xmarca;
                                if (produto.CodMarca.Trim() == "")
                                {
                                    produto.CodMarca = "SEMMARCA";
                                }
                                produto.NCM.Codigo = Convert.ToString((object)Intervalo.Cells[linha, Col_NCM].Value);
                                if (Intervalo.Cells[linha, Col_Texto] != null && Intervalo.Cells[linha, Col_Texto].Value != null)
                                {
                                    produto.Texto = Intervalo.Cells[linha, Col_Texto].Value.ToString();
                                }
                                produto.CodCest = "0000000";
                                produto.CodTributacao = "SEMCOD";
                                produto.PrecoVenda1 = xpreco_venda1;
                                produto.NomeExtra = xendereco;

                                // The secondary record mirrors the main one: its own code and its
                                // main code are both the product code, with type "PRC" and the
                                // product's name, unit and GTIN.
                                produto.Secundario.CodigoSecundario = produto.Codigo;
                                produto.Secundario.CodigoPrincipal = produto.Codigo;
                                produto.Secundario.Nome = produto.Nome;
                                produto.Secundario.Tipo = "PRC";
                                produto.Secundario.GTIN = produto.GTIN;
                                produto.Secundario.Unidade = produto.Unidade;

                                // Incluir signals success with an empty string; any other text is
                                // logged against the row, and the saved-count bar does not move.
                                ret = Persistencia.Cadastro.ProdutoDAL.Incluir(produto);
                                if (ret != "")
                                {
                                    CmObs.AppendText("Linha: " + linha.ToString() + " - " + ret + "\r\n");
                                }
                                else
                                {
                                    CmProgressoGravados.Increment(1);
                                }
                            }
                        }
                    }
                    if (dados_invalidos == true)
                    {
                        MessageBox.Show("Remessa rejeitada por erro.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (dados_invalidos == false)
                    {
                        MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the loop at the current row; rows saved before it stay
                    // saved, and the message names the row being read.
                    MessageBox.Show(Name + " - Falha na importação de produtos via planilha.\n" + ex.Message + "\nLinha: " + linha.ToString(), "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Collecting and waiting for finalizers first frees the runtime wrappers left
                    // by the many Cells and Value accesses, which helps the Excel process exit
                    // once the named objects are released below.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    // Release runs from range to sheet; then the workbook is closed without saving
                    // before its own release, and Excel is quit before the application object is
                    // released.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(Intervalo)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Intervalo);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(Pagina)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Pagina);
                    Planilha.Close(false, Type.Missing, Type.Missing);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(Planilha)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Planilha);
                    Aplicacao.Quit();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(Aplicacao)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Aplicacao);
                    // Focus moves to CmSair whether the import finished or failed.
                    CmSair.Focus();
                }
            }
            catch (Exception ex)
            {
                // Reached when Excel cannot start or the workbook or its first sheet cannot be
                // opened; no rows have been read at that point.
                MessageBox.Show(Name + " - Falha na abertura de importação de produtos.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
