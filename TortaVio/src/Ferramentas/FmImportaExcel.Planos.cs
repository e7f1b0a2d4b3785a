/*
 * Reads rows from the first worksheet of an Excel workbook through COM interop, checks each row as
 * a chart-of-accounts entry, and inserts the accepted ones as plan "03" accounts in one batch. All
 * cells are first copied into a string grid, then each row is validated with the ContContaDAL
 * consistency methods. A failing row lets the user skip it or stop the whole import. The Excel
 * objects are released in a finally block whether the import succeeds or fails.
 */
using System;
using System.Collections.Generic;
using Modelo.Contabil;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace TortaVio.Ferramentas;

public partial class FmImportaExcel : Form
{
    private void ImportaPlanos()
    {
        const bool mCancela = false;
        List<ContConta> mLista = new List<ContConta>();
        // First spreadsheet row to read, as a 1-based row index into the used range, so header
        // rows above it are skipped.
        int mIni = int.Parse(CmPrimeiraLinha.Text);
        try
        {
            var xlApp = new Microsoft.Office.Interop.Excel.Application();
            var xlWpb = xlApp.Workbooks.Open(CmArquivo.Text.Trim());
            Excel._Worksheet xlPlan = xlWpb.Sheets[1];
            Excel.Range xlRan = xlPlan.UsedRange;
            try
            {
                try
                {
                    string mConta = "";
                    string mDescricao = "";
                    string mEssencia = "D";
                    string mNatureza = "0";
                    string mTipo = "";
                    int nL = xlRan.Rows.Count;
                    CmProgresso.Maximum = nL;
                    // Sized nL+1 by 30 so indexes match Excel's 1-based row and column numbers;
                    // row 0 and column 0 stay unused, and columns 1 to 29 are read.
                    string[,] mDados = new string[nL + 1, 30];
                    for (int nX = mIni; nX <= nL; nX++)
                    {
                        for (int nY = 1; nY < 30; nY++)
                        {
                            // Empty cells give null and become "", and numeric cells are turned
                            // into text through ToString.
                            var cell = xlRan.Cells[nX, nY]?.Value;
                            mDados[nX, nY] = (cell ?? "").ToString().Trim();
                        }
                    }
                    for (int nX = mIni; nX <= nL; nX++)
                    {
                        // Column 8 holds the account code; rows with a blank code are skipped
                        // without any message.
                        mConta = mDados[nX, 8].Trim();
                        if (mConta == "")
                        {
                            continue;
                        }
                        // Columns 12 to 16 are joined with no separator, so "Caixa", "" and
                        // "Geral" give "CaixaGeral".
                        mDescricao = mDados[nX, 12].Trim() + mDados[nX, 13].Trim() + mDados[nX, 14].Trim() + mDados[nX, 15].Trim() + mDados[nX, 16].Trim();
                        mNatureza = mDados[nX, 21].Trim();
                        mTipo = mDados[nX, 4].Trim();
                        if (mTipo != "S")
                        {
                            mTipo = "A";
                        }
                        string mValerro = "";
                        mValerro += Persistencia.Contabil.ContContaDAL.ConsistirCodigo(mConta);
                        // The existence check runs only when the code is well formed. Errors build
                        // up as one concatenated string, and an empty string means the row is
                        // valid.
                        if (mValerro == "" && Persistencia.Contabil.ContContaDAL.Existe("03", mConta))
                        {
                            mValerro += "Conta já existe.";
                        }
                        mValerro += Persistencia.Contabil.ContContaDAL.ConsistirNome(mDescricao);
                        mValerro += Persistencia.Contabil.ContContaDAL.ConsistirDC(mEssencia);
                        mValerro += Persistencia.Contabil.ContContaDAL.ConsistirTipo(mTipo);
                        if (mValerro != "")
                        {
                            // Answering No returns before Incluir runs, so nothing from this file
                            // is saved. Yes skips only this row.
                            var mRes = MessageBox.Show("Erro detectado.\nLinha: " + nX + "\n" + mValerro + "\n\nIGNORADA. \n\nContinuar?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (mRes == DialogResult.No)
                            {
                                return;
                            }
                            continue;
                        }
                        ContConta mReg = new ContConta();
                        mReg.CodPlano = "03";
                        mReg.Codigo = mConta;
                        mReg.Nome = mDescricao;
                        mReg.Essencia = "D";
                        // Level is the number of dots, so "1.01.02" gives 2 and becomes "S".
                        // "1.01.02.003.0001" gives 4 and stays "A".
                        mReg.Grau = mReg.Codigo.Split('.').Length - 1;
                        mReg.Tipo = "A";
                        if (mReg.Grau < 4)
                        {
                            mReg.Tipo = "S";
                        }
                        mReg.Natureza = "4";
                        mReg.CodContaSuperior = Persistencia.Contabil.ContContaDAL.GetCodigoSuperior(mReg.Codigo);
                        mLista.Add(mReg);
                        // Advances only for accepted rows, so the bar may stop short of Maximum.
                        CmProgresso.Increment(1);
                    }
                    if (!mCancela)
                    {
                        Persistencia.Contabil.ContContaDAL.Incluir(mLista);
                        MessageBox.Show("Importação Feita", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Name + " - Falha na importação de plano.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            finally
            {
                // Collecting first finalizes the leftover wrappers from the cell reads, so the
                // Excel process can exit after the explicit releases below.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (System.Runtime.InteropServices.Marshal.IsComObject(xlRan)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlRan);
                if (System.Runtime.InteropServices.Marshal.IsComObject(xlPlan)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlPlan);
                // Closes without saving, so the source file is left unchanged.
                xlWpb.Close(false);
                if (System.Runtime.InteropServices.Marshal.IsComObject(xlWpb)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWpb);
                xlApp.Quit();
                if (System.Runtime.InteropServices.Marshal.IsComObject(xlApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlApp);
                CmSair.Focus();
            }
        }
        catch (Exception ex2)
        {
            // Catches failures while starting Excel or opening the workbook, and errors raised
            // during the cleanup above.
            MessageBox.Show(Name + " - Falha na abertura de importação de plano de contas.\n" + ex2.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
