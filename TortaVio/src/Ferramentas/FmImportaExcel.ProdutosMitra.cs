/*
 * Imports products from the first sheet of an Excel workbook, opened through Excel COM interop,
 * into the product store. Rows are read from the line typed in CmPrimeiraLinha down to the last
 * used row. A row is skipped when column A or the category cell is empty. Each remaining row's
 * cells go through ProdutoDAL checks whose messages are joined, and a row with any message is
 * listed in CmObs, while the others are built into a Produto and saved with ProdutoDAL.Incluir.
 * Two progress bars count checked and saved rows, and the finally block releases the COM objects
 * and quits Excel.
 */
using Modelo.Cadastro;
using Persistencia.Cadastro;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;



namespace TortaVio.Ferramentas
{
    public partial class FmImportaExcel : Form
    {
        private void ImportaProdutosMitra()
        {
            bool erro = false;
            var produtos = new System.Collections.Generic.List<Produto>();
            // Sheet row where reading starts; Excel cell indexes are 1-based, so a value of 2
            // skips one header row.
            var linha = int.Parse(CmPrimeiraLinha.Text);
            // Cleared so the box lists only the rejected rows of this run.
            this.CmObs.Clear();
            // Tracks how far validation or building of the current row got, so a failure message
            // can show where it stopped.
            int step = 0;
            try
            {
                var excel = new Microsoft.Office.Interop.Excel.Application();
                var workbook = excel.Workbooks.Open(CmArquivo.Text.Trim());
                // Sheets is 1-based in Excel interop, so this is the first sheet of the workbook.
                Microsoft.Office.Interop.Excel._Worksheet worksheet = workbook.Sheets[1];
                var range = worksheet.UsedRange;
                try
                {
                    // 1-based column indexes; by the same letter scheme, column 53 for lote is BA.
                    var ean = 1;  //a
                    var categoria = 3;  //c
                    var nome = 5;  //e
                    var nomeextra = 6; //f
                    var unidade = 7; //g
                    var cest = 9; //i
                    var ncm = 10; //j
                    var marca = 13; //m
                    var peso = 17; //q
                    var gtin = 25; //y
                    var validade = 26; //z
                    var tributacao = 27; //aa
                    var secundario = 42; // ap
                    var lote= 53;
                    int rows = range.Rows.Count;
                    // Both bars span from the first data row to the last used row, so the checked
                    // bar counts rows that reach validation and the saved bar counts rows that
                    // Incluir accepts.
                    CmProgresso.Maximum = rows - linha;
                    CmProgressoGravados.Maximum = rows - linha;
                    // Sequence for generated product codes; it restarts at 1 on every import and
                    // only advances for rows that pass all checks.
                    int cont = 1;
                    for (int i = linha; i <= rows; i++)
                    {
                        if ((range.Cells[i, 1]?.Value != null))
                        {
                            var categoriaProd = range.Cells[i, categoria]?.Value;
                            if (categoriaProd != null && categoriaProd.ToString() != "")
                            {
                                CmProgresso.Increment(1);
                                var campo = "";
                                // Reset per row; each successful step adds one. For example, if
                                // reading the unit cell throws, the step count is 3: the GTIN,
                                // name and extra-name steps have finished.
                                step = 0;
                                var codigo_ean = range.Cells[i, ean]?.Value;
                                if (codigo_ean != null)
                                {
                                    // Each Consistir call returns a message for a bad value, and
                                    // the messages are concatenated into campo rather than
                                    // stopping the row at the first problem.
                                    campo += ProdutoDAL.ConsistirGTIN(range.Cells[i, ean].Value.ToString().Trim());
                                    step++;
                                }
                                else
                                {
                                    campo += ProdutoDAL.ConsistirCodigo(range.Cells[i, categoria].Value.ToString().Trim());
                                    step++;
                                }
                                var codigonome = range.Cells[i, nome]?.Value;
                                if (codigonome != null)
                                {
                                    // The cell value is replaced by its trimmed text, so the
                                    // length check and the name saved later work on a string.
                                    codigonome = range.Cells[i, nome].Value.ToString().Trim();
                                }
                                // The name is cut to 60 characters when the cell holds one.
                                if (codigonome != null && codigonome.Length > 60)
                                {
                                    codigonome = codigonome.Substring(0, 60);
                                }
                                campo += ProdutoDAL.ConsistirNome(codigonome);
                                step++;
                                // From here every cell except the extra name, tax and shelf-life cells must hold a value. An
                                // empty one throws, and the catch below ends the whole import, not
                                // just this row.
                                campo += ProdutoDAL.ConsistirNomeExtra(Convert.ToString((object)range.Cells[i, nomeextra].Value).Trim());
                                step++;
                                campo += ProdutoDAL.ConsistirUnidade(range.Cells[i, unidade].Value.ToString().Trim());
                                step++;
                                campo += ProdutoDAL.ConsistirMarca(range.Cells[i, marca].Value.ToString().Trim());
                                step++;
                                // Both weight checks read the same column q.
                                campo += ProdutoDAL.ConsistirPeso(range.Cells[i, peso].Value.ToString().Trim());
                                step++;
                                campo += ProdutoDAL.ConsistirCategoria(range.Cells[i, categoria].Value.ToString().Trim());
                                step++;
                                campo += ProdutoDAL.ConsistirNCM(range.Cells[i, ncm].Value.ToString().Trim());
                                step++;
                                campo += ProdutoDAL.ConsistirLote(range.Cells[i, lote].Value.ToString().Trim());
                                step++;
                                if (range.Cells[i, tributacao].Value != null)
                                {
                                    campo += ProdutoDAL.ConsistirTexto(range.Cells[i, tributacao].Value.ToString().Trim());
                                }
                                step++;
                                campo += ProdutoDAL.ConsistirPesoBruto(range.Cells[i, peso].Value.ToString().Trim());
                                step++;
                                // GTIN is checked a second time here when the EAN cell holds a
                                // value.
                                if (codigo_ean != null)
                                {
                                    campo += ProdutoDAL.ConsistirGTIN(codigo_ean.ToString().Trim());
                                }
                                step++;
                                int dias = 0;
                                string textoValidade = Convert.ToString((object)range.Cells[i, validade].Value);
                                // An empty or non-numeric cell yields an error message and leaves
                                // dias at 0.
                                if (!int.TryParse(textoValidade.Trim(), out dias))
                                {
                                    campo += "Dias de validade inválido. ";
                                }
                                // Any collected message rejects the row; i is the sheet row
                                // number, so the listed line matches the row seen in Excel.
                                if (!campo.Equals(""))
                                {
                                    CmObs.AppendText("Linha: " + i + " - " + campo + "\r\n");
                                }
                                else
                                {
                                    var pro = new Produto();
                                    step++;
                                    // Codes are zero-padded to four digits, so the third accepted
                                    // row gets "0003".
                                    pro.Codigo = (cont++).ToString("0000");
                                    step++;
                                    pro.Nome = codigonome;
                                    step++;
                                    pro.Unidade = range.Cells[i, unidade].Value.ToString().Trim();
                                    step++;
                                    pro.CodMarca = range.Cells[i, marca].Value.ToString().Trim();
                                    // A brand cell holding only spaces is stored as SEMMARCA.
                                    if (pro.CodMarca.Trim().Equals(""))
                                    {
                                        pro.CodMarca = "SEMMARCA";
                                    }
                                    step++;
                                    pro.Peso = Decimal.Parse(range.Cells[i, peso].Value.ToString().Trim());
                                    step++;
                                    pro.Categoria.Id = range.Cells[i, categoria].Value.ToString().Trim();
                                    step++;
                                    pro.NCM.Codigo = range.Cells[i, ncm].Value.ToString().Trim();
                                    step++;
                                    pro.Lote = range.Cells[i, lote].Value.ToString().Trim();
                                    step++;
                                    if (range.Cells[i, tributacao].Value != null)
                                    {
                                        pro.Texto = range.Cells[i, tributacao].Value.ToString().Trim();
                                    }
                                    step++;
                                    // Gross weight takes the same column q value as the net
                                    // weight.
                                    pro.PesoBruto = Decimal.Parse(range.Cells[i, peso].Value.ToString().Trim());
                                    step++;
                                    pro.GTIN = codigo_ean?.ToString();
                                    step++;
                                    // The shelf-life value was parsed with the checks above.
                                    pro.DiasValidade = dias;
                                    step++;
                                    // CEST and tax code are fixed values, not read from the sheet.
                                    pro.CodCest = "0000000";
                                    pro.CodTributacao = "SEMCOD";
                                    pro.NomeExtra = Convert.ToString((object)range.Cells[i, nomeextra].Value).Trim();
                                    // The secondary record points to the product itself, using its
                                    // own code for both secondary and principal codes.
                                    pro.Secundario.CodigoSecundario = pro.Codigo;
                                    pro.Secundario.CodigoPrincipal = pro.Codigo;
                                    pro.Secundario.Nome = pro.Nome;
                                    pro.Secundario.Tipo = "PRC";
                                    pro.Secundario.GTIN = pro.GTIN;
                                    pro.Secundario.Unidade = pro.Unidade;
                                    // The text returned by Incluir is listed in CmObs when the
                                    // save fails.
                                    campo = ProdutoDAL.Incluir(pro);
                                    if (!string.IsNullOrEmpty(campo))
                                    {
                                        CmObs.AppendText("Linha: " + i + " - " + campo + "\r\n");
                                    }
                                    else
                                    {
                                        CmProgressoGravados.Increment(1);
                                    }
                                }
                            }
                        }
                    }
                    if (erro)
                    {
                        MessageBox.Show("Remessa rejeitada por erro.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (!erro)
                    {
                        // Shown once the loop ends, even if rows were rejected, since rejected
                        // rows are only listed in CmObs.
                        MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception e)
                {
                    // The step count after the exception text tells how far the failing row got.
                    MessageBox.Show(Name + " - Falha na importação de produtos Mitra via planilha.\n" + e.Message + "\n" + step, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Forces collection of unreferenced runtime wrappers before the explicit
                    // releases, so Excel is not held by leftover references.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    if (Marshal.IsComObject(range)) Marshal.ReleaseComObject(range);
                    if (Marshal.IsComObject(worksheet)) Marshal.ReleaseComObject(worksheet);
                    // Closes without saving, so the import never writes to the spreadsheet.
                    workbook.Close(false);
                    if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);
                    // Quits the Excel process started by this import before its wrapper is
                    // released.
                    excel.Quit();
                    if (Marshal.IsComObject(excel)) Marshal.ReleaseComObject(excel);
                    CmSair.Focus();
                }
            }
            catch (Exception e)
            {
                // Reports failures to start Excel, open the file or get its first sheet and used
                // range, which happen before the inner handler exists.
                MessageBox.Show(Name + " - Falha na abertura de importação de produtos.\n" + e.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
