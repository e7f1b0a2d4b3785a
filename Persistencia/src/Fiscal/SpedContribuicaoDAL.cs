/*
 * Fluxo drives a run: it resets the static counters and branch sets, writes the file-level block 0
 * lines, then lets ProcessaNotas load each note from GetNotas into sped.Nota, pick its model with
 * DescobreModelo and pass it to the A, C or D builders. These builders book each item through
 * EscrituraDAL, pass note, item and tax values through the shared sped object, and add reference
 * lines through helpers that first scan the table for duplicates. Closing builders count rows
 * already present, MontaBloco9 tallies every code, and a four-key sort gives file order. The Get
 * methods run queries, and the Consistir methods join validation messages.
 */
using System;
using System.Data;
using Persistencia._Util;
using Persistencia.Cadastro;
using Persistencia.Contabil;
using Modelo;
using Modelo.Cadastro;
using Modelo.Contabil;
using Modelo.Fiscal;
using Modelo.Configuracao;


namespace Persistencia.Fiscal
{
    /// <summary>
    /// Builds the PIS/COFINS digital return as rows of a DataTable, one row per file line. Prefixo,
    /// Tipo, Variavel and Cont exist only to sort the rows into file order and to count records;
    /// Registro holds the pipe-delimited line that is written out. Counters and participant sets
    /// are static, so every run must start through Fluxo, which resets them.
    /// </summary>
    public class SpedContribuicaoDAL
    {
        /// <summary>
        /// Block letters used at the start of Prefixo. Opening rows such as A001, C001 and D001 use
        /// the bare letter. A bare letter sorts before the same letter followed by a CNPJ, so each
        /// opening row comes ahead of all of that block's branch rows. The closing rows use the
        /// letter plus "Z", which sorts after the digits of any CNPJ.
        /// </summary>
        const string codBlocoA = "A";
        const string codBlocoC = "C";
        const string codBlocoD = "D";

        /// <summary>
        /// Branch CNPJs that already have a D010 line. The D001 opening is written only while this
        /// set is empty, so it must be cleared between runs.
        /// </summary>
        static System.Collections.Generic.HashSet<string> hsD010;
        /// <summary>
        /// Branch CNPJs that already have an A010 line. It works like hsD010 and is cleared by
        /// Fluxo.
        /// </summary>
        static System.Collections.Generic.HashSet<string> hsA010;
        /// <summary>
        /// Running count of block A lines. A990 reports it, so every A builder that adds a row must
        /// increment it.
        /// </summary>
        static int contaRegA;
        /// <summary>
        /// Running count of block D lines. D990 reports it, so every D builder that adds a row must
        /// increment it.
        /// </summary>
        static int contaRegD;

        /// <summary>
        /// Monta a tabela de linhas a serem gravadas no arquivo de sped contribuição
        /// </summary>
        static public DataTable Fluxo(SpedContribuicao sped)
        {
            // Builds every line of the file and returns them sorted into file order. The order of
            // calls matters: the closing counters (C990, D990, 0990) count rows already in the
            // table, so they run after the blocks they count. MontaBloco9 runs last because it
            // counts every row, its own included.
            try
            {
                // Tabela de retorno contendo as linhas do arquivo
                DataTable tabLinhas = new DataTable();
                // Sort key 1. The first character picks the block ("0", "A", "C", "D", "F", "M",
                // "X" for block 1, "Y" and "Z" for block 9). It is usually followed by the branch
                // CNPJ, and a "Y" or "Z" after the block letter pushes a line to the end of its
                // block, after the CNPJ-led rows.
                tabLinhas.Columns.Add("Prefixo", typeof(System.String));
                // Sort key 2. For child records this holds the parent's code, for example C170 and
                // C175 carry "C100", so children sort next to their parent.
                tabLinhas.Columns.Add("Tipo", typeof(System.String));
                // Sort key 3. It separates documents within a block, usually the note Seq padded
                // to 10 digits so string order matches numeric order: 9 becomes "0000000009" and
                // sorts before "0000000010".
                tabLinhas.Columns.Add("Variavel", typeof(System.String));
                // Sort key 4 and the real record code. MontaBloco9 groups on this column to count
                // lines per record type for 9900.
                tabLinhas.Columns.Add("Cont", typeof(System.String));
                // Registro is the only column whose text reaches the file. Every builder calls
                // Rows.Add with five values in column order (Prefixo, Tipo, Variavel, Cont,
                // Registro). Adding, removing or moving a column therefore means changing every
                // one of those calls. A call with the values in the wrong order would file a row
                // under the wrong sort keys without raising an error.
                tabLinhas.Columns.Add("Registro", typeof(System.String));

                // Static state is shared between calls, so it is reset at the start of each file.
                hsD010 = new System.Collections.Generic.HashSet<string>();
                hsA010 = new System.Collections.Generic.HashSet<string>();
                contaRegA = 0;
                contaRegD = 0;

                // 0000 and 0001 open the file. Their Prefixo "0" with no CNPJ places them before
                // all branch-level 0 lines.
                Monta0000(sped, tabLinhas);
                Monta0001(sped, tabLinhas);
                // 0500 (chart of accounts) is produced only when the incidence indicator is "1".
                if (sped.IndicadorIncidencia.Equals("1"))
                {
                    Monta0500(sped, tabLinhas);
                }

                // Both of these use Prefixo "0" with no CNPJ, like 0000 and 0001, so among the
                // file-level rows Tipo decides their order: 0000, 0001, 0100, 0110. Rows filed
                // under "0" plus a CNPJ come after all of them, because a longer string that
                // begins with the same text sorts after it.
                Monta0100(sped, tabLinhas);
                Monta0110(sped, tabLinhas);

                if (sped.GeraBlocoP)
                {
                    // Este bloco é para Plano de Saúde. Não implementado.
                }

                // One 0140 line per branch in the selection. These must exist before the notes add
                // 0150/0190/0200 lines under the same "0"+CNPJ prefix.
                Monta0140(sped, tabLinhas);

                // abertura do bloco c
                MontaC001(sped, tabLinhas);

                // cadastro do estabelecimento 
                MontaC010(sped, tabLinhas);

                // Adds every document line (blocks A, C and D) together with the
                // 0150/0190/0200/0400 reference lines those documents use.
                ProcessaNotas(sped, tabLinhas);

                //encerramento do bloco a
                MontaA990(sped, tabLinhas);

                // bloco f
                MontaF001(sped, tabLinhas);
                // The F, M, 1 and 9 rows read sped.Filial. The A, C and D builders reassign
                // sped.Filial to each note's branch, so after ProcessaNotas these prefixes carry
                // the CNPJ of whichever branch the last of those builders assigned. When no note
                // set it, the branch originally placed on sped is used.
                MontaF990(sped, tabLinhas);

                // bloco m
                MontaM001(sped, tabLinhas);
                MontaM990(sped, tabLinhas);

                // bloco 1
                Monta1001(sped, tabLinhas);
                Monta1990(sped, tabLinhas);

                // 0111 reads the C175 lines, so it must run after ProcessaNotas has built them.
                if (sped.MetodoApropriacao.Equals("2"))
                {
                    // Monta0111 files its row under "0" plus sped.Filial's CNPJ. It therefore
                    // lands among the branch rows of block 0 for whichever branch sped.Filial
                    // holds at this point, ahead of that branch's 0140 line because Tipo 0111
                    // sorts before 0140.
                    Monta0111(sped, tabLinhas);
                }

                // 9001 only needs to exist before MontaBloco9 so that its code gets a 9900 line.
                // Its position among these calls does not change where it lands in the file,
                // because the file order comes only from the final sort.
                Monta9001(sped, tabLinhas);

                // C990 and D990 count lines and must follow every C and D row.
                MontaC990(sped, tabLinhas);
                // D990 takes its count from contaRegD instead of scanning the table. Its place
                // after the C builders therefore does not affect it; it only has to follow
                // ProcessaNotas, which is where every D row is written and counted.
                MontaD990(sped, tabLinhas);

                // 0990 counts every row whose Tipo starts with "0", including 0111, so it runs
                // after Monta0111.
                Monta0990(sped, tabLinhas);

                // Must be the last builder: the 9900/9990/9999 totals include every line already
                // in the table.
                MontaBloco9(sped, tabLinhas);


                // DefaultView is the table's own shared view. Setting Sort on it does not move any
                // rows in tabLinhas. The ToTable call below then copies the rows into a new table
                // in the sorted order.
                DataView dv = tabLinhas.DefaultView;
                // The column order is the file order. Prefixo places the block and branch, Tipo
                // keeps children under their parent, Variavel separates documents, and Cont orders
                // a parent before its children (for example "C100" before "C170").
                dv.Sort = "Prefixo, Tipo, Variavel, Cont";
                // ToTable copies all five columns, so the caller gets the sort keys alongside
                // Registro. tabLinhas keeps its insertion order and is not returned.
                DataTable sortTable = dv.ToTable();

                // Retorna a tabela de linhas ordenada pelo prefixo, tipo, variavel, cont
                return sortTable;
            }
            catch (Exception er)
            {
                // Wraps any failure with the class name. Only the message is kept; the inner stack
                // trace is not.
                throw new Exception("SpedContribuicaoDAL - Falha no fluxo de sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Reads each note selected for the period and sends it to the right block. Service notes
        /// (species starting "NFS") go to block A; models 01, 1B, 04, 55 and 65 go to C100; models
        /// 08, 57 and 67 go to the D block.
        /// </summary>
        static public void ProcessaNotas(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // One row per note selected for the period. It carries Seq plus values computed in
                // SQL: inutilization number, installment count, first due date, expense sums and
                // book texts. The full note comes from MVDAL.Ler below. The same row is also
                // passed to MontaA100, MontaC100 and MontaD100, which parse those columns again.
                DataTable tabNotas = GetNotas(sped);
                string r = "";
                // Notes are handled in query order. That order matters only for insertion, since
                // Fluxo sorts at the end. It does decide which note is left in sped.Nota after the
                // loop, and A990, C990 and D990 take the CNPJ for their prefixes from that last
                // note's branch.
                foreach (DataRow row in tabNotas.Rows)
                {
                    #region PopulaCabecalhoNota

                    // A fresh MV per row, so no field from the previous note carries over. The
                    // builders read sped.Nota, sped.Item and sped.Modelo as shared state.
                    sped.Nota = new MV();
                    // Only Seq is set before the read; every other sped.Nota field used later in
                    // this loop comes through MVDAL.Ler. int.Parse throws on a non-numeric Seq,
                    // and the catch below rewraps that error with its own prefix.
                    sped.Nota.Seq = int.Parse(row["Seq"].ToString());

                    r = MVDAL.Ler(sped.Nota);

                    // MVDAL.Ler reports failure through a non-empty string rather than an
                    // exception.
                    if (!r.Equals(""))
                    {
                        throw new Exception("SpedContribuicaoDAL - Falha na leitura de nota na composição do registro C100 do sped contribuição.\n" + r);
                    }

                    int wqtdeinut = int.Parse(row["Inutilizacoes"].ToString());
                    int wqtdepresta = int.Parse(row["Prestacoes"].ToString());
                    DateTime wvencto = DateTime.Parse(row["PrimeiroVencimento"].ToString());
                    decimal wfrete = decimal.Parse(row["Frete"].ToString());
                    decimal wseguro = decimal.Parse(row["Seguro"].ToString());
                    decimal wdespesas = decimal.Parse(row["OutrasDespesas"].ToString());
                    string wtexto = row["LFTexto"].ToString();
                    string wlfobs = row["LFObservacao"].ToString();

                    #endregion

                    // The model must be known before the block choice below and before MontaC100,
                    // which tests sped.Modelo item by item.
                    sped.Modelo = DescobreModelo(sped);

                    // For service notes, A001/A010 must come first so the block is opened once and
                    // the branch line exists before its A100.
                    if (sped.Nota.EspecieNota.ToUpper().StartsWith("NFS"))
                    {
                        MontaA001(sped, tabLinhas);
                        // The participant check keys on agent code and on the note's branch. An
                        // agent that appears on many service notes of one branch therefore gets a
                        // single 0150 line, and later calls for the same agent return early.
                        Monta0150(sped, tabLinhas, sped.Nota.Agente);
                        // The row is passed along so MontaA100 can read the installment count and
                        // the first due date, which decide its payment indicator.
                        MontaA100(sped, tabLinhas, row);
                    }
                    else
                    {
                        // Model 65, which comes from species NFCE, also goes to MontaC100. There
                        // it gets analytic C175 lines instead of C170 items, and its participant
                        // field is left empty.
                        if (sped.Modelo == "01" || sped.Modelo == "1B" || sped.Modelo == "04" || sped.Modelo == "55" || sped.Modelo == "65")
                        {
                            MontaC100(sped, tabLinhas, row);
                        }

                        if (sped.Modelo.Equals("08") || sped.Modelo.Equals("57") || sped.Modelo.Equals("67"))
                        {
                            // The D block is opened lazily, so D001 and D010 appear only when at
                            // least one transport document exists.
                            MontaD001(sped, tabLinhas);
                            // D100 writes the agent code, and this call makes sure a matching 0150
                            // exists under the note's branch prefix. The duplicate scan turns a
                            // repeated call for the same agent and branch into a no-op.
                            Monta0150(sped, tabLinhas, sped.Nota.Agente);
                            MontaD100(sped, tabLinhas, row);
                        }

                        if (sped.Modelo.Equals("02")) // Nota Fiscal de produtor
                        {
                            if (sped.Nota.Status.Equals("C"))
                            {
                            }
                        }

                        if (sped.Modelo.Equals("06") || sped.Modelo.Equals("28"))
                        {
                        }

                        if (sped.Modelo.Equals("21") || sped.Modelo.Equals("22"))
                        {
                        }

                        if (sped.Modelo.Equals("F"))
                        {
                        }

                        if (sped.Nota.Fato.Equals("SAI"))
                        {
                            if (sped.MetodoApropriacao.Equals("1"))
                            {
                            }
                        }
                    }
                }

            }
            catch (Exception er)
            {
                // Only the message of the inner exception is kept. A failure deep in a builder
                // therefore reaches the caller as a chain of prefixed messages joined by newlines:
                // the builder's, then this method's, then Fluxo's.
                throw new Exception("SpedContribuicaoDAL - Falha ao processar notas do sped contribuição.\n" + er.Message);
            }
        }
        /// <summary>
        /// Derives the fiscal document model code from the CFOP of the first item and the note
        /// species. It throws when the note has no items or the CFOP is not numeric. CFOP ranges
        /// are tested first; species checks later override them. For example, an entry with CFOP
        /// 1353 gives "08", but a species of "CTE" turns it into "57".
        /// </summary>
        static string DescobreModelo(SpedContribuicao sped)
        {
            // Default model. It is returned when no CFOP range and no species rule applies.
            String retorno = "01";
            int cfop = 0;
            try
            {
                // Only the first item's CFOP decides, so items with other CFOPs on the same note
                // do not affect the model. Trim removes padding before the conversion.
                cfop = System.Convert.ToInt32(sped.Nota.Itens[0].CFOP.Codigo.Trim());
            }
            catch (Exception er)
            {
                throw new Exception("SpedDAL - Falha ao converter CFOP.\n" + er.Message);
            }

            // CFOP ranges apply to entries. For other notes, only the 5350–5360, 6350–6360 and
            // 7350–7360 ranges change the default.
            if (sped.Nota.Fato.StartsWith("E"))
            {
                // && binds tighter than ||, so each pair of bounds forms one range. The three
                // range tests for entries use ranges that do not overlap, so at most one of them
                // sets retorno for a given CFOP.
                if (cfop >= 1251 && cfop <= 1257 || cfop >= 2251 && cfop <= 2257)
                {
                    retorno = "06";
                    // Within 1251–1257 and 2251–2257, a note with no NFe protocol gets "66"
                    // instead of "06".
                    if (sped.Nota.ProtocoloNFe.Equals(""))
                    {
                        retorno = "66";
                    }
                }
                if (cfop >= 1301 && cfop <= 1306 || cfop >= 2301 && cfop <= 2306)
                {
                    retorno = "22";
                }
                // Example: an entry with CFOP 2353 falls in 2351–2360 and gets "08". An entry with
                // CFOP 1102 matches no range, keeps "01", and goes on to the protocol and species
                // checks below.
                if (cfop >= 1351 && cfop <= 1360 || cfop >= 2351 && cfop <= 2360 || cfop >= 3351 && cfop <= 3360)
                {
                    retorno = "08";
                }
            }
            else
            {
                // Example: an exit with CFOP 6352 gets "08". An exit with CFOP 5102 keeps "01" and
                // goes on to the protocol and species checks.
                if (cfop >= 5350 && cfop <= 5360 || cfop >= 6350 && cfop <= 6360 || cfop >= 7350 && cfop <= 7360)
                {
                    retorno = "08";
                }
            }

            // These are applied only when no CFOP range matched. An NFe protocol gives "57", but
            // species "NFE" still wins with "55".
            if (retorno == "01")
            {
                // Trim makes a protocol made only of spaces count as absent. This check runs only
                // while retorno is still "01", so a code already set from a CFOP range is never
                // replaced by "57" here.
                if (sped.Nota.ProtocoloNFe.Trim() != "")
                {
                    retorno = "57";
                }
                // The species is uppercased and trimmed before comparing, so "nfe" and "NFe " both
                // give "55".
                if (sped.Nota.EspecieNota.ToUpper().Trim() == "NFE")
                {
                    retorno = "55";
                }
            }
            // Species checks run unconditionally and override any code chosen above. The last one
            // that matches decides.
            if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFCE"))
            {
                retorno = "65";
            }
            if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFA"))
            {
                retorno = "18";
            }
            if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFP"))
            {
                retorno = "04";
            }
            if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("CTE"))
            {
                retorno = "57";
            }
            if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("CTEO"))
            {
                retorno = "67";
            }
            if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFSC"))
            {
                retorno = "21";
            }
            return retorno;
        }

        #region Montagem dos blocos

        /// <summary>
        /// Opening line 0000. The layout version is picked from the start date of the period, and
        /// later conditions overwrite earlier ones. Examples: 2018-03 gives 003, 2018-06 gives 004,
        /// 2019-03 gives 005, 2019-12 gives 006.
        /// </summary>
        static public void Monta0000(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // Year and month come only from DataInicial. DataFinal plays no part in choosing
                // the version.
                int wano = sped.DataInicial.Year;
                int wmes = sped.DataInicial.Month;

                String registro = "|0000";
                sped.Versao = "002";
                // The year and month tests here are separate conditions joined by &&. The next
                // test covers every month of the later years, so a month above 6 is required only
                // for the years that this first test alone decides.
                if (wano > 2011 && wmes > 6)
                {
                    sped.Versao = "003";
                }
                if (wano > 2012)
                {
                    sped.Versao = "003";
                }
                if (wano == 2018 && wmes > 5 || wano > 2018)
                {
                    sped.Versao = "004";
                }
                if (wano > 2018)
                {
                    sped.Versao = "005";
                }
                if (wano > 2019 || wano == 2019 && wmes == 12)
                {
                    sped.Versao = "006";
                }
                // The chosen version is stored on sped.Versao, so it stays readable on the object
                // after this line is built.
                registro += "|" + sped.Versao;                    // Codigo Versao
                registro += "|" + sped.Finalidade;                 // Codigo Finalidade
                // This field is always empty, and the receipt, when sent, is the field after it.
                // With Finalidade "1" and receipt R the line so far reads "|0000|<version>|1||R".
                // With Finalidade "0" it reads "|0000|<version>|0||", where the receipt slot is
                // empty. Both give the same field count.
                registro += "|";
                // Finalidade "0" leaves the receipt field empty. Any other value sends the earlier
                // delivery receipt.
                if (sped.Finalidade.Equals("0"))
                {
                    registro += "|";
                }
                else
                {
                    registro += "|" + sped.ReciboEntrega.Trim();
                }
                // Dates in the lines use ddMMyyyy with no separators. The query methods below
                // format their dates as yyyyMMdd instead.
                registro += "|" + sped.DataInicial.ToString("ddMMyyyy");    // Data Inicial
                registro += "|" + sped.DataFinal.ToString("ddMMyyyy");      // Data Final
                registro += "|" + sped.Filial.RazaoFiscal.Trim();           // Nome do estabelecimento
                registro += "|" + sped.Filial.CNPJ.Trim();                  // CNPJ
                registro += "|" + sped.Filial.Estado.Trim();                // Codigo do estado
                registro += "|" + sped.Filial.CodigoMunicipio.Trim();       // Codigo do municipio
                registro += "|" + sped.InscricaoSuframa.Trim();             // Inscricao Suframa
                registro += "|" + sped.IndicadorNaturezaPessoa.Trim();
                registro += "|" + sped.TipoAtividade.Trim();
                registro += "|";
                // Prefixo "0", Tipo "0000" and Variavel "0" make this the first row after sorting,
                // since no other row has a smaller Prefixo and Tipo pair.
                tabLinhas.Rows.Add("0", "0000", "0", "0000", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na abertura do arquivo digita do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// 0001 with indicator 0 declares that block 0 has data.
        /// </summary>
        static public void Monta0001(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|0001|0|";
            // Variavel is empty. Under the shared Prefixo "0", Tipo 0001 places this line right
            // after 0000.
            tabLinhas.Rows.Add("0", "0001", "", "0001", registro);
        }

        /// <summary>
        /// Builds a 0002 line with the activity type followed by two empty fields. It is filed
        /// under the branch prefix "0" plus the CNPJ taken from sped.Filial.
        /// </summary>
        static public void Monta0002(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|0002";
            registro += "|" + sped.TipoAtividade.Trim();
            registro += "|";
            registro += "|";
            tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "0002", "", "0002", registro);
        }

        /// <summary>
        /// Builds a 0005 complementary-data line from sped.Filial and its Variante. Every string
        /// field is trimmed, so a null in any of them raises NullReferenceException, which the
        /// catch rewraps with this method's message.
        /// </summary>
        static public void Monta0005(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|0005";
                registro += "|" + sped.Filial.Nome.Trim();
                registro += "|" + sped.Filial.Variante.CEP.Trim();
                registro += "|" + sped.Filial.Variante.Numero.ToString();
                registro += "|" + sped.Filial.Variante.Complemento.Trim();
                registro += "|" + sped.Filial.Variante.Bairro.Trim();
                registro += "|" + sped.Filial.Variante.TelefonePrincipal.Trim();
                registro += "|" + sped.Filial.Variante.TelefoneOutros.Trim();
                registro += "|" + sped.Filial.EMailFiscal.Trim();
                registro += "|";
                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "0005", "", "0005", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem dos dados complementares do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Accountant line 0100. A document longer than 11 characters is taken as a CNPJ and goes
        /// in the CNPJ field; otherwise it goes in the CPF field, and the other field is left
        /// empty. An 11-digit CPF goes in the first field, a 14-digit CNPJ in the second.
        /// </summary>
        static public void Monta0100(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|0100";

                // The method does no validation of its own. Consistir checks these same accountant
                // fields separately, through one method per field.
                registro += "|" + sped.ContadorNome.Trim();

                if (sped.ContadorCPF.Trim().Length > 11)
                {
                    registro += "|";
                }
                else
                {
                    registro += "|" + sped.ContadorCPF.Trim();
                }

                // CRC sits between the CPF and CNPJ slots, so the document length is tested twice.
                // The first test fills or empties the CPF slot, and the second fills or empties
                // the CNPJ slot. Exactly one of the two slots receives the document.
                registro += "|" + sped.ContadorCRC.Trim();

                if (sped.ContadorCPF.Trim().Length > 11)
                {
                    registro += "|" + sped.ContadorCPF.Trim();
                }
                else
                {
                    registro += "|";
                }

                registro += "|" + sped.ContadorCEP.ToString();
                registro += "|" + sped.ContadorEndereco.Trim();
                registro += "|" + sped.ContadorNumero.ToString();
                registro += "|" + sped.ContadorComplemento.Trim();
                registro += "|" + sped.ContadorBairro.Trim();
                registro += "|" + sped.ContadorTelefone.Trim();
                registro += "|" + sped.ContadorTelefone.Trim();
                registro += "|" + sped.ContadorEMail.Trim();
                registro += "|" + sped.ContadorCodMunicipio.Trim();
                registro += "|";

                // Prefixo "0" without a CNPJ keeps the accountant line among the file-level rows,
                // after 0001 and before 0110 by Tipo.
                tabLinhas.Rows.Add("0", "0100", "", "0100", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem dos dados do contador do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Line 0110 with the incidence, appropriation and contribution-type indicators. Both
        /// branches of the date test add the same empty field, so the line always has the same
        /// number of fields.
        /// </summary>
        static public void Monta0110(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|0110";
                registro += "|" + sped.IndicadorIncidencia;
                registro += "|" + sped.MetodoApropriacao;
                registro += "|" + sped.IndicadorTipoContribuicao;

                // && binds tighter than ||, so the test is (year above the first limit and month
                // above 6) or (year above the second limit).
                if (sped.DataInicial.Year > 2011 && sped.DataInicial.Month > 6
                    || sped.DataInicial.Year > 2012)
                {
                    if (sped.IndicadorIncidencia.Equals("1"))
                    {
                        registro += "|";
                    }
                    else
                    {
                        registro += "|";
                    }
                }
                else
                {
                    registro += "|";
                }

                registro += "|";
                // Prefixo "0" and Variavel "0" keep this line among the file-level rows. Tipo 0110
                // places it after 0100.
                tabLinhas.Rows.Add("0", "0110", "0", "0110", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem dos regimes de contribuição do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Line 0111, the gross revenue split. It scans the C175 rows already in the table, so it
        /// is valid only after ProcessaNotas. The total is the sum of the three revenue columns;
        /// the fourth column is always 0.00.
        /// </summary>
        static public void Monta0111(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                decimal v1, v5, v9, totalReceita;
                v1 = v5 = v9 = totalReceita = 0;
                string cfop = "";
                decimal vrPis = 0;

                // Every row of the table is visited. Only rows filed with Tipo C100 are
                // considered, and among them only C175 rows update cfop and vrPis.
                for (int j = 0; j < tabLinhas.Rows.Count; j++)
                { // Procura os registros C100
                    if (tabLinhas.Rows[j]["Tipo"].ToString().Equals("C100"))
                    {
                        if (tabLinhas.Rows[j]["Cont"].ToString().Equals("C175"))
                        {
                            // This reads C175 fields by position. Split on "|" yields an empty
                            // element at index 0, so the record code sits at index 1.
                            string[] linSintegra = tabLinhas.Rows[j]["Registro"].ToString().Split('|');
                            cfop = linSintegra[5];
                            vrPis = decimal.Parse(linSintegra[6]);
                        }
                        if (sped.PIS.CodCST.CompareTo("01") >= 0 && sped.PIS.CodCST.CompareTo("05") <= 0)
                        {
                            v5 += vrPis;
                        }
                        else
                        {
                            if (sped.PIS.CodCST.CompareTo("06") >= 0 && sped.PIS.CodCST.CompareTo("99") <= 0)
                            {
                                v5 += vrPis;
                            }
                            else
                            {
                                if (sped.PIS.CodCST.CompareTo("01") >= 0 && sped.PIS.CodCST.CompareTo("05") <= 0)
                                {
                                    v9 += vrPis;
                                }
                            }
                        }
                    }
                }

                totalReceita = v1 + v5 + v9;

                // Amounts use F2: two decimals and no group separator, so 1234.5 becomes 1234.50.
                string registro = "|0111";
                registro += "|" + v1.ToString("F2");
                registro += "|" + v5.ToString("F2");
                registro += "|" + v9.ToString("F2");
                registro += "|" + 0.ToString("F2");
                registro += "|" + totalReceita.ToString("F2");
                registro += "|";

                // Prefixo "0" plus sped.Filial's CNPJ and Variavel "0" place this row among that
                // branch's block 0 rows, ahead of its 0140 line because Tipo 0111 sorts first.
                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "0111", "0", "0111", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem 0111 - Tabulação receita bruta do sped contribuição.\n" + er.Message);
            }
        }


        /// <summary>
        /// One 0140 line per selected branch. Variavel holds the CNPJ so each branch sorts on its
        /// own.
        /// </summary>
        static public void Monta0140(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // FiliaisListaObj drives one line per branch here and one C010 per branch in
                // MontaC010. Both blocks therefore list the same branches.
                foreach (Filial filial in sped.FiliaisListaObj)
                {
                    string registro = "|0140";
                    registro += "|" + filial.Codigo.Trim();
                    registro += "|" + filial.Nome.Trim();
                    registro += "|" + filial.CNPJ.Trim();
                    registro += "|" + sped.Filial.Estado.Trim();
                    // An "ISENTO" state registration is written as an empty field.
                    if (filial.InscricaoEstadual.Trim().ToUpper().Equals("ISENTO"))
                    {
                        registro += "|";
                    }
                    else
                    {
                        registro += "|" + filial.InscricaoEstadual.Trim();
                    }
                    registro += "|" + filial.CodigoMunicipio.Trim();
                    registro += "|" + filial.InscMunicipal.Trim();
                    registro += "|" + sped.InscricaoSuframa;
                    registro += "|";
                    // Tipo 0140 sorts before 0150, 0190, 0200 and 0400. Under each "0" plus CNPJ
                    // prefix, the branch line therefore leads that branch's participants, units,
                    // products and operations.
                    tabLinhas.Rows.Add("0" + filial.CNPJ.Trim(), "0140", filial.CNPJ.Trim(), "0140", registro);
                }
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem 0140 - Cadastro do estabelecimento do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Participant line 0150, written once per agent code per branch. The scan looks for an
        /// existing 0150 with the same code under the same "0"+CNPJ prefix and returns early if it
        /// finds one.
        /// </summary>
        static public void Monta0150(SpedContribuicao sped, DataTable tabLinhas, Agente agente)
        {
            try
            {
                bool adicionar = true;
                // The scan walks every row of the table on each call, so its cost grows with the
                // number of lines already built.
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("0150"))
                    {
                        // Variavel holds the trimmed agent code, and the prefix check uses
                        // sped.Nota.Filial. The same agent on notes of two branches therefore gets
                        // one line under each branch.
                        if (tabLinhas.Rows[a]["Variavel"].ToString().Equals(agente.Codigo.Trim()) &&
                            tabLinhas.Rows[a]["Prefixo"].ToString().Equals("0" + sped.Nota.Filial.CNPJ.Trim()))
                        {
                            adicionar = false;
                            break;
                        }
                    }
                }
                if (!adicionar)
                {
                    return;
                }

                string registro = "|0150";
                registro += "|" + agente.Codigo.Trim();
                registro += "|" + agente.Nome.Trim();
                // Fixed country code for every participant.
                registro += "|1058";
                // Longer than 11 characters goes to the CNPJ field, otherwise to the CPF field.
                // The literal "||" keeps the empty CNPJ slot so the field count stays the same.
                if (agente.CNPJ.Trim().Length > 11)
                {
                    // The trailing "|" here and the leading "|" of the next field leave the CPF
                    // slot empty. A 14-character document gives "|1058|<doc>||<IE>". The else
                    // branch gives "|1058||<doc>|<IE>", with the CNPJ slot empty. Both have the
                    // same number of fields.
                    registro += "|" + agente.CNPJ.Trim() + "|";
                }
                else
                {
                    registro += "||" + agente.CNPJ.Trim();
                }
                // The registration is compared after Trim and ToUpper, so "isento " also gives an
                // empty field.
                if (agente.InscricaoEstadual.Trim().ToUpper().Equals("ISENTO"))
                {
                    registro += "|";
                }
                else
                {
                    registro += "|" + agente.InscricaoEstadual.Trim();
                }
                registro += "|" + agente.Variante.CodigoMunicipio.Trim();
                registro += "|" + sped.InscricaoSuframa.Trim();
                registro += "|" + agente.Variante.Logradouro.Trim();
                registro += "|" + agente.Variante.Numero.ToString();
                registro += "|" + agente.Variante.Complemento.Trim();
                registro += "|" + agente.Variante.Bairro.Trim();
                registro += "|";
                // Variavel is the trimmed agent code that the scan above compares against.
                tabLinhas.Rows.Add("0" + sped.Nota.Filial.CNPJ.Trim(), "0150", agente.Codigo.Trim(), "0150", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem dos dados do partcipante do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Unit line 0190, written once per unit code per branch. The comparison is
        /// case-insensitive and trimmed.
        /// </summary>
        static public void Monta0190(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                bool adicionar = true;
                string codigo = "";
                string codigoSped = "";
                // A unit already written is recognized by three things together: Tipo 0190, an
                // uppercased and trimmed Variavel equal to the item's unit, and the same "0" plus
                // CNPJ prefix.
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("0190"))
                    {
                        codigo = tabLinhas.Rows[a]["Variavel"].ToString().ToUpper().Trim();
                        codigoSped = sped.Item.Produto.Unidade.ToUpper().Trim();
                        if (codigo == codigoSped)
                        {
                            if (tabLinhas.Rows[a]["Prefixo"].ToString().Trim() == "0" + sped.Nota.Filial.CNPJ.Trim())
                            {
                                adicionar = false;
                                break;
                            }
                        }
                    }
                }
                if (!adicionar)
                {
                    return;
                }

                Unidade bean = new Unidade();
                // The unit comes from sped.Item.Produto, so sped.Item must already point at the
                // current item when this method runs.
                bean.Codigo = sped.Item.Produto.Unidade.Trim();

                // UnidadeDAL.Ler reports failure through its return string, and the failure is
                // turned into an exception here.
                string r = UnidadeDAL.Ler(bean);
                if (!r.Equals(""))
                {
                    throw new Exception("SpedContribuicaoDAL - Falha na leitura de unidade na montagem do registro 0190 - Unidades. \n" + r);
                }

                string registro = "|0190";
                registro += "|" + bean.Codigo.Trim();
                registro += "|" + bean.Nome.Trim();
                registro += "|";

                // Variavel keeps the unit code's original case, while the scan uppercases both
                // sides. "un" and "UN" therefore count as the same unit, and the first spelling
                // seen is the one stored.
                tabLinhas.Rows.Add("0" + sped.Nota.Filial.CNPJ.Trim(), "0190", sped.Item.Produto.Unidade.Trim(), "0190", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do 0190 Unidades do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Product line 0200, written once per product code per branch. Here "adicionar" becomes
        /// true when the line already exists, which makes the method return early. After adding the
        /// product, it also ensures the product's unit has a 0190 line.
        /// </summary>
        static public void Monta0200(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // The product code is uppercased and trimmed. That form is used both for the
                // duplicate scan and for the ProdutoDAL lookup.
                string codigo = sped.Item.Produto.Codigo.ToUpper().Trim();
                bool adicionar = false;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("0200"))
                    {
                        if (tabLinhas.Rows[a]["Variavel"].ToString().Equals(codigo.Trim()) &&
                            tabLinhas.Rows[a]["Prefixo"].ToString().Equals("0" + sped.Nota.Filial.CNPJ.Trim()))
                        {
                            adicionar = true;
                            break;
                        }
                    }
                }
                if (adicionar)
                {
                    return;
                }

                Produto bean = new Produto();
                bean.Codigo = codigo;
                // ProdutoDAL.Ler signals failure through a non-empty string, which is turned into
                // an exception here.
                string r = ProdutoDAL.Ler(bean);
                if (!r.Equals(""))
                {
                    throw new Exception("SpedContribuicaoDAL - Falha na leitura de produto na montagem do registro 0200 - Produtos. \n" + r);
                }
                // Maps the internal product type to the two-digit item type of the layout. Any
                // unlisted type becomes "99".
                switch (bean.Tipo)
                {
                    case "REV":
                        bean.Tipo = "00";
                        break;
                    case "MAP":
                        bean.Tipo = "01";
                        break;
                    case "EMB":
                        bean.Tipo = "02";
                        break;
                    case "PSA":
                        bean.Tipo = "03";
                        break;
                    case "PAC":
                        bean.Tipo = "04";
                        break;
                    case "SUB":
                        bean.Tipo = "05";
                        break;
                    case "PIN":
                        bean.Tipo = "06";
                        break;
                    case "CON":
                        bean.Tipo = "07";
                        break;
                    case "IMO":
                        bean.Tipo = "08";
                        break;
                    case "SER":
                        bean.Tipo = "09";
                        break;
                    default:
                        bean.Tipo = "99";
                        break;
                }

                string registro = "|0200";
                // Code, name, GTIN and the other fields come from the product read from the
                // database, not from the note item. Values that differ on the item do not show in
                // this line.
                registro += "|" + bean.Codigo.Trim();
                registro += "|" + bean.Nome.Trim();
                registro += "|" + bean.GTIN.Trim();
                registro += "|" + bean.Codigo.Trim();
                registro += "|" + bean.Unidade.Trim();
                registro += "|" + bean.Tipo.Trim();
                registro += "|" + bean.NCM.Codigo.Trim();
                registro += "|" + bean.ExtIPI.Trim();
                registro += "|00";
                // A non-empty service code is written as its first two and next two characters
                // joined by a dot, so "0107" becomes "01.07". It needs at least 4 characters,
                // otherwise Substring throws.
                if (bean.CodServico.Equals(""))
                {
                    registro += "|";
                }
                else
                {
                    registro += "|" + bean.CodServico.Substring(0, 2) + "." + bean.CodServico.Substring(2, 2);
                }
                registro += "|" + 18.ToString("N2");
                registro += "|";
                // Variavel is the trimmed code returned by the read. The scan above compares it
                // with the uppercased code of the current item.
                tabLinhas.Rows.Add("0" + sped.Nota.Filial.CNPJ.Trim(), "0200", bean.Codigo.Trim(), "0200", registro);

                // Monta0190 reads sped.Item.Produto.Unidade, not the unit just read into bean. The
                // unit line therefore follows the item's product object.
                Monta0190(sped, tabLinhas);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do 0200 do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Nature-of-operation line 0400, written once per operation and branch. Variavel is
        /// operation + CNPJ so the duplicate check covers both.
        /// </summary>
        static public void Monta0400(SpedContribuicao sped, DataTable tabLinhas, Operacao operacao)
        {
            try
            {
                bool adicionar = true;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("0400"))
                    {
                        string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                        // The duplicate key is the nature of operation followed by the note's
                        // branch CNPJ. For example, nature N1 on branch B gives N1B, and the same
                        // nature on another branch gets its own line.
                        string wcondicao = operacao.NaturezaOperacao.Trim() + sped.Nota.Filial.CNPJ.Trim();
                        if (variavel.Equals(wcondicao))
                        {
                            adicionar = false;
                            break;
                        }
                    }
                }
                if (!adicionar)
                {
                    return;
                }

                string registro = "|0400";
                registro += "|" + operacao.NaturezaOperacao.Trim();
                registro += "|" + operacao.Nome.Trim();
                registro += "|";
                // Variavel stores the same combined key that the scan above compares against.
                tabLinhas.Rows.Add("0" + sped.Nota.Filial.CNPJ.Trim(), "0400", operacao.NaturezaOperacao.Trim() + sped.Nota.Filial.CNPJ.Trim(), "0400", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do 0400 CFOP do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Writes one 0450 per product code. The scan checks only Variavel, not Prefixo, so a
        /// product already written under one branch gets no second line under another branch.
        /// </summary>
        static public void Monta0450(SpedContribuicao sped, DataTable tabLinhas, string texto)
        {
            try
            {
                bool adicionar = true;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("0450"))
                    {
                        if (tabLinhas.Rows[a]["Variavel"].ToString().Equals(sped.Item.Produto.Codigo.Trim()))
                        {
                            adicionar = false;
                            break;
                        }
                    }
                }
                if (!adicionar)
                {
                    return;
                }

                string registro = "|0450";
                registro += "|" + sped.Item.Produto.Codigo.Trim();
                // texto is trimmed. A null texto throws, and the catch rewraps the error.
                registro += "|" + texto.Trim();
                tabLinhas.Rows.Add("0" + sped.Nota.Filial.CNPJ.Trim(), "0450", sped.Item.Produto.Codigo.Trim(), "0450", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem das informações complementares do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// 0500 lines for the credit and revenue accounts, read from plan "01". An account that
        /// cannot be read is skipped without an error. The "0Y" prefix sorts these after the
        /// CNPJ-led 0 lines.
        /// </summary>
        static public void Monta0500(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // Each account is looked up only when its code is not blank.
                if (!sped.ContaCreditos.Trim().Equals(""))
                {
                    ContConta bean = new ContConta();
                    // Both lookups use plan code "01". ContContaDAL.Ler returns an empty string on
                    // success, which is the only case in which a line is added.
                    bean.CodPlano = "01";
                    bean.Codigo = sped.ContaCreditos;
                    string r = ContContaDAL.Ler(bean);
                    if (r.Equals(""))
                    {
                        string registro = "|0500";
                        registro += "|" + sped.DataInicial.ToString("ddMMyyyy");
                        registro += "|04";
                        registro += "|" + bean.Tipo.Trim();
                        registro += "|" + bean.Grau.ToString();
                        registro += "|" + bean.Codigo.Trim();
                        registro += "|" + bean.Nome.Trim();
                        registro += "|" + sped.ContaCreditos.Trim();
                        registro += "|";
                        registro += "|";
                        // Both 0500 rows share Prefixo, Tipo, Variavel and Cont. The sort keys
                        // therefore do not decide which of the two comes first.
                        tabLinhas.Rows.Add("0Y" + sped.Nota.Filial.CNPJ.Trim(), "0500", "0", "0500", registro);
                    }
                }
                if (!sped.ContaReceitas.Trim().Equals(""))
                {
                    ContConta bean = new ContConta();
                    bean.CodPlano = "01";
                    bean.Codigo = sped.ContaReceitas;
                    string r = ContContaDAL.Ler(bean);
                    if (r.Equals(""))
                    {
                        string registro = "|0500";
                        registro += "|" + sped.DataInicial.ToString("ddMMyyyy");
                        registro += "|04";
                        registro += "|" + bean.Tipo.Trim();
                        registro += "|" + bean.Grau.ToString();
                        registro += "|" + bean.Codigo;
                        registro += "|" + bean.Nome.Trim();
                        registro += "|" + sped.ContaReceitas.Trim();
                        registro += "|";
                        registro += "|";
                        tabLinhas.Rows.Add("0Y" + sped.Nota.Filial.CNPJ.Trim(), "0500", "0", "0500", registro);
                    }
                }
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem 0500 - Plano de Contas Contábeis do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// 0990 closes block 0. The count starts at 1 to include the 0990 line itself, then adds
        /// every row whose Tipo starts with "0". The "0Z" prefix keeps it last in the block.
        /// </summary>
        static public void Monta0990(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                int totReg0 = 1;
                for (int i = 0; i < tabLinhas.Rows.Count; i++)
                {
                    // The test is on Tipo, so rows with Tipo 0150, 0190, 0200, 0400 or 0500 count
                    // whatever their Prefixo. Rows whose Tipo starts with another character do not
                    // count. Example: 0000, 0001, 0100, 0110, one 0140 and two 0150 make 7, plus 1
                    // for 0990 gives 8.
                    if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("0"))
                    {
                        totReg0++;
                    }
                }
                string registro = "|0990|" + totReg0.ToString() + "|";
                tabLinhas.Rows.Add("0Z" + sped.Filial.CNPJ.Trim(), "0990", "", "0990", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha no encerramento do bloco 9 do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Opens block A once and writes one A010 per branch. An empty hsA010 means no A001 exists
        /// yet. Adding a CNPJ that is already in the set does not grow it, so A010 is written only
        /// for a new branch. Each line written bumps contaRegA.
        /// </summary>
        static public void MontaA001(SpedContribuicao sped, DataTable tabLinhas)
        {
            // The set size before the Add is kept so the method can tell afterwards whether this
            // branch was new.
            int contHsA = hsA010.Count;
            if (contHsA == 0)
            {
                string registro = "|A001|0|";
                tabLinhas.Rows.Add(codBlocoA, "A001", codBlocoA, "A001", registro);
                contaRegA++;
            }
            // From here sped.Filial is the note's branch, and the A010 line below takes its CNPJ
            // from it.
            sped.Filial = sped.Nota.Filial;
            // The untrimmed CNPJ goes into the set while the line uses the trimmed one. Two CNPJs
            // that differ only in padding therefore count as two branches.
            hsA010.Add(sped.Filial.CNPJ);
            if (hsA010.Count > contHsA)
            {
                string registro = "|A010|" + sped.Filial.CNPJ.Trim() + "|";
                // Variavel is empty and Tipo is A010, so this row sorts ahead of the branch's A100
                // and A170 rows, which share the same Prefixo.
                tabLinhas.Rows.Add(codBlocoA + sped.Filial.CNPJ.Trim(), "A010", "", "A010", registro);
                contaRegA++;
            }
        }

        /// <summary>
        /// Service document line A100. Its items (A170) and their 0190/0200 lines are built first,
        /// because the A100 totals are the sums of the booked item values. Items and deductions are
        /// read only for status "N"; any other status gives zero totals.
        /// </summary>
        static public void MontaA100(SpedContribuicao sped, DataTable tabLinhas, DataRow row)
        {
            try
            {
                int wqtdeinut = int.Parse(row["Inutilizacoes"].ToString());
                // The installment count and the first due date feed the payment indicator below.
                int wqtdepresta = int.Parse(row["Prestacoes"].ToString());
                DateTime wvencto = DateTime.Parse(row["PrimeiroVencimento"].ToString());
                decimal wfrete = decimal.Parse(row["Frete"].ToString());
                decimal wseguro = decimal.Parse(row["Seguro"].ToString());
                decimal wdespesas = decimal.Parse(row["OutrasDespesas"].ToString());
                string wtexto = row["LFTexto"].ToString();
                string wlfobs = row["LFObservacao"].ToString();

                // Per-note totals, starting at zero on every call. They stay zero when the status
                // is not "N".
                decimal totPisBase = 0, totPisVr = 0, totCofinsBase = 0, totCofinsVr = 0,
                issTotalValor = 0, pisdeducoes = 0, cofinsdeducoes = 0;

                string registro, wind, pagamento;

                #region Itens

                if (sped.Nota.Status == "N")
                {
                    foreach (MVItem item in sped.Nota.Itens)
                    {
                        sped.Item = item;
                        // EscrituraSped works on sped.Item, so the item must be set first. The
                        // sums and MontaA170 read its result in sped.ItemEscriturado before the
                        // next item replaces it.
                        EscrituraDAL.EscrituraSped(sped);

                        totPisBase += sped.ItemEscriturado.PIS.BaseCalculo;
                        totPisVr += sped.ItemEscriturado.PIS.VrImposto;
                        totCofinsBase += sped.ItemEscriturado.COFINS.BaseCalculo;
                        totCofinsVr += sped.ItemEscriturado.COFINS.VrImposto;

                        issTotalValor += sped.ItemEscriturado.ISS.VrImposto;

                        // Monta0200 calls Monta0190 again after writing the product. That second
                        // unit check finds the line written here and returns early.
                        Monta0190(sped, tabLinhas);
                        Monta0200(sped, tabLinhas);
                        MontaA170(sped, tabLinhas);
                    }

                    foreach (MVDeducao deducao in sped.Nota.Deducoes)
                    {
                        // Only deductions with operation "-" are summed, kept separately for PIS
                        // and COFINS.
                        if (deducao.Tipo == "PIS" && deducao.Operacao == "-")
                        {
                            pisdeducoes += deducao.Valor;
                        }

                        if (deducao.Tipo == "COFINS" && deducao.Operacao == "-")
                        {
                            cofinsdeducoes += deducao.Valor;
                        }
                    }
                }
                #endregion

                registro = "|A100";

                wind = "1";
                // An operation indicator of 0 for entries, 1 otherwise.
                if (sped.Nota.Fato.StartsWith("E"))
                    wind = "0";
                registro += "|" + wind;

                pagamento = "0";
                // Only FlagEmissao "T" gives 1; any other flag gives 0.
                if (sped.Nota.FlagEmissao.Equals("T")) pagamento = "1";
                registro += "|" + pagamento;

                registro += "|" + sped.Nota.Agente.Codigo.Trim();

                string status = "00";
                // Only status "C" gives 02; every other status gives 00.
                if (sped.Nota.Status.Equals("C")) status = "02";
                registro += "|" + status;

                registro += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
                registro += "|" + sped.Nota.SubSerie.ToUpper().Trim();
                registro += "|" + sped.Nota.Numero.ToString();
                registro += "|" + sped.Nota.ChaveNFE.Trim();

                registro += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
                registro += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
                // Decimals written with plain ToString keep their stored scale and use the current
                // culture's decimal separator. Under a culture that uses a dot, 10.5m prints as
                // "10.5" and 10.50m as "10.50".
                registro += "|" + sped.Nota.Valor.ToString();

                // Payment indicator. No installments gives 9; a single installment due on the
                // issue date gives 0 (cash); everything else gives 1.
                string indPagto = "1";
                if (wqtdepresta == 0)
                {
                    indPagto = "9";
                }
                // DateTime equality compares both date and time. A single installment whose due
                // date carries a different time of day than the issue date therefore gives 1, not
                // 0. Two or more installments leave the indicator at 1.
                if (wqtdepresta == 1)
                {
                    if (wvencto == sped.Nota.DataEmissao)
                    {
                        indPagto = "0";
                    }
                }
                registro += "|" + indPagto;
                registro += "|" + sped.Nota.DescontoGeralValor.ToString();
                // The PIS and COFINS totals come from the booked items, not from the note header.
                registro += "|" + totPisBase.ToString();
                registro += "|" + totPisVr.ToString();
                registro += "|" + totCofinsBase.ToString();
                registro += "|" + totCofinsVr.ToString();
                registro += "|" + pisdeducoes.ToString();
                registro += "|" + cofinsdeducoes.ToString();
                registro += "|" + issTotalValor.ToString();
                registro += "|";

                sped.Filial = sped.Nota.Filial;
                // A100 and its A170 children share the same Variavel, the padded Seq. Cont "A100"
                // sorts before "A170", so the parent comes first.
                tabLinhas.Rows.Add(codBlocoA + sped.Filial.CNPJ.Trim(), "A100", sped.Nota.Seq.ToString("0000000000").Trim(), "A100", registro);

                // Each A100 row adds one to contaRegA, and each A170 does the same inside
                // MontaA170.
                contaRegA++;
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do registro A100 do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Service item line A170. It needs sped.ItemEscriturado to have been filled for the
        /// current item. The item amount is unit price × quantity with 2 decimals, so 3 × 12.50
        /// gives "37.50".
        /// </summary>
        static public void MontaA170(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|A170";
                // The item number is written as stored on the item, without padding.
                registro += "|" + sped.Item.Item.ToString();
                registro += "|" + sped.Item.Produto.Codigo.Trim();
                registro += "|" + sped.Item.Nome.Trim();
                registro += "|" + (sped.Item.VrUnit * sped.Item.Quantidade).ToString("F2");
                registro += "|" + sped.Item.Desconto.ToString();
                string outrasDespesas = "";
                // PIS or COFINS CST 50–56 puts "13" in this field. Any other CST leaves it empty.
                if (sped.ItemEscriturado.PIS.CST == "50" || sped.ItemEscriturado.PIS.CST == "51" || sped.ItemEscriturado.PIS.CST == "52" || sped.ItemEscriturado.PIS.CST == "53"
                    || sped.ItemEscriturado.PIS.CST == "54" || sped.ItemEscriturado.PIS.CST == "55" || sped.ItemEscriturado.PIS.CST == "56"
                    || sped.ItemEscriturado.COFINS.CST == "50" || sped.ItemEscriturado.COFINS.CST == "51" || sped.ItemEscriturado.COFINS.CST == "52" || sped.ItemEscriturado.COFINS.CST == "53"
                    || sped.ItemEscriturado.COFINS.CST == "54" || sped.ItemEscriturado.COFINS.CST == "55" || sped.ItemEscriturado.COFINS.CST == "56")
                    outrasDespesas = "13";
                registro += "|" + outrasDespesas;
                string indIpi = "";
                // Entries get "0" in this field; every other note leaves it empty.
                if (sped.Nota.Fato.StartsWith("E"))
                {
                    indIpi = "0";
                    if (sped.Nota.Agente.Estado == "EX") indIpi = "0";
                }
                registro += "|" + indIpi;
                // CSTs are written as booked, without Trim. D101 and D105, by contrast, trim
                // theirs.
                registro += "|" + sped.ItemEscriturado.PIS.CST;
                registro += "|" + sped.ItemEscriturado.PIS.BaseCalculo.ToString("F2");
                registro += "|" + sped.ItemEscriturado.PIS.Aliquota.ToString("F2");
                registro += "|" + sped.ItemEscriturado.PIS.VrImposto.ToString("F2");
                registro += "|" + sped.ItemEscriturado.COFINS.CST;
                registro += "|" + sped.ItemEscriturado.COFINS.BaseCalculo.ToString("F2");
                registro += "|" + sped.ItemEscriturado.COFINS.Aliquota.ToString("F2");
                registro += "|" + sped.ItemEscriturado.COFINS.VrImposto.ToString("F2");
                // Entries carry the credit account; every other note carries the revenue account.
                if (sped.Nota.FatoES.ToUpper().Trim().Equals("E"))
                    registro += "|" + sped.ContaCreditos;
                else
                    registro += "|" + sped.ContaReceitas;
                // Two empty trailing fields come before the closing pipe.
                registro += "|";
                registro += "|";

                sped.Filial = sped.Nota.Filial;
                // All A170 rows of one note share Prefixo, Tipo, Variavel and Cont. The sort
                // therefore places them after their A100 but does not set their order relative to
                // each other.
                tabLinhas.Rows.Add(codBlocoA + sped.Filial.CNPJ.Trim(), "A100", sped.Nota.Seq.ToString("0000000000"), "A170", registro);
                contaRegA++;
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C110 Fiscal - informações complementares de notas fiscais do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// A990 closes block A. It counts itself, then reports the running block A total.
        /// </summary>
        static public void MontaA990(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // Acrescenta o registro A990 na tabela
                contaRegA++;
                // If no service note was processed, contaRegA is still 0 here and the line becomes
                // "|A990|1|", counting only itself. Example: one note with two items on one branch
                // gives A001, A010, A100 and two A170, which is 5, plus A990 makes 6.
                string registro = "|A990|" + contaRegA.ToString() + "|";
                // Prefixo "AZ" plus the CNPJ of sped.Nota's branch (the last note read) sorts this
                // row after all "A" plus CNPJ rows.
                tabLinhas.Rows.Add("AZ" + sped.Nota.Filial.CNPJ.Trim(), "A990", "", "A990", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha no encerramento do bloco A do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Opens block C unconditionally with indicator 0, whereas blocks A and D open only when a
        /// note of their kind appears. Prefixo is the bare "C", so this row leads every "C" plus
        /// CNPJ row.
        /// </summary>
        static public void MontaC001(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // Acrescenta o registro C001 na tabela
                string registro = "|C001|0|";
                tabLinhas.Rows.Add(codBlocoC, "C001", "", "C001", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha no Abertura do bloco C do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// One C010 per selected branch, with the fixed indicator 2.
        /// </summary>
        static public void MontaC010(SpedContribuicao sped, DataTable tabLinhas)
        {
            // Acrescenta registro C010 na tabela
            foreach (Filial filial in sped.FiliaisListaObj)
            {
                string registro = "|C010";
                registro += "|" + filial.CNPJ.Trim();
                registro += "|2|";

                // Tipo C010 sorts before C100 under the same "C" plus CNPJ prefix, so each branch
                // line precedes that branch's documents and their item rows.
                tabLinhas.Rows.Add(codBlocoC + filial.CNPJ.Trim(), "C010", "", "C010", registro);
            }
        }

        /// <summary>
        /// Document line C100 and its per-item children. Per item, it books the taxes, then adds
        /// the 0150/0190/0200 reference lines and, for normal status, C170 (model 55) or C175
        /// (model 65). Afterwards it writes the C100 line itself, except for models 08, 57 and 67.
        /// </summary>
        static public void MontaC100(SpedContribuicao sped, DataTable tabLinhas, DataRow row)
        {
            try
            {
                #region Variaveis
                // These re-parse the same GetNotas row that ProcessaNotas received. The
                // inutilization number, installments, first due date and expense sums drive the
                // status, payment and freight fields of the C100 line below.
                int wqtdeinut = int.Parse(row["Inutilizacoes"].ToString());
                int wqtdepresta = int.Parse(row["Prestacoes"].ToString());
                DateTime wvencto = DateTime.Parse(row["PrimeiroVencimento"].ToString());
                decimal wfrete = decimal.Parse(row["Frete"].ToString());
                decimal wseguro = decimal.Parse(row["Seguro"].ToString());
                decimal wdespesas = decimal.Parse(row["OutrasDespesas"].ToString());
                string wtexto = row["LFTexto"].ToString();
                string wlfobs = row["LFObservacao"].ToString();

                #endregion

                #region Itens

                foreach (MVItem item in sped.Nota.Itens)
                {
                    sped.Item = item;
                    // Each item is booked before its reference and detail lines are written,
                    // because MontaC170 and MontaC175 read the tax values the booking leaves on
                    // sped.
                    EscrituraDAL.EscrituraSped(sped);


                    // 0150 - Dados de participantes
                    if (sped.Modelo.Equals("08") || sped.Modelo.Equals("57") ||
                        sped.Modelo.Equals("67")
                        )
                    {
                        Monta0150(sped, tabLinhas, sped.Nota.Agente);
                    }

                    // 0190 - Unidade de medida
                    // 0200 - Produtos
                    if (sped.Modelo.Equals("01") || sped.Modelo.Equals("1B") ||
                        sped.Modelo.Equals("04") || sped.Modelo.Equals("55") || sped.Modelo.Equals("")
                        )
                    {
                        Monta0190(sped, tabLinhas);
                        Monta0200(sped, tabLinhas);
                    }


                    // C170 - Itens da nota fiscal (código 55) e C175 - Registro analítico (código 65)
                    if (sped.Modelo.Equals("01") || sped.Modelo.Equals("1B") ||
                        sped.Modelo.Equals("04") || sped.Modelo.Equals("55") || sped.Modelo == "65" || sped.Modelo.Equals("")
                        )
                    {
                        // NFC-e (65) goes to a final consumer, so no participant line is written
                        // for it.
                        if (sped.Modelo != "65") Monta0150(sped, tabLinhas, sped.Nota.Agente);
                        // Detail lines are written only for status "N". Notes with another status
                        // still get their participant, unit and product lines above.
                        if (sped.Nota.Status.Equals("N"))
                        {
                            if (sped.Modelo.Equals("55"))
                            {
                                MontaC170(sped, tabLinhas);
                            }
                            if (sped.Modelo.Equals("65"))
                            {
                                MontaC175(sped, tabLinhas);
                            }
                        }
                    }

                    if (sped.Modelo.Equals("02"))	// Nota Fiscal de produtor
                    {
                        if (sped.Nota.Status.Equals("C"))
                        {
                        }
                    }

                    if (sped.Modelo.Equals("06") || sped.Modelo.Equals("28"))
                    {
                    }

                    if (sped.Modelo.Equals("21") || sped.Modelo.Equals("22"))
                    {
                    }

                    if (sped.Modelo.Equals("F"))
                    {
                    }

                    if (sped.Nota.Fato.Equals("SAI"))
                    {
                        if (sped.MetodoApropriacao.Equals("1"))
                        {
                        }
                    }

                }

                #endregion

                if (sped.Modelo.Equals("01") || sped.Modelo.Equals("18") ||
                    sped.Modelo.Equals("04") || sped.Modelo.Equals("55") ||
                    sped.Modelo.Equals("08") || sped.Modelo.Equals("57") || sped.Modelo.Equals("65") ||
                    sped.Modelo.Equals("67")
                    )
                {
                    if (!sped.Modelo.Equals("08") && !sped.Modelo.Equals("57") && !sped.Modelo.Equals("67"))
                    {
                        // C100 - Documento fiscal
                        string registro = "|C100";

                        // Operation indicator: 0 when Fato starts with "E", 1 otherwise.
                        string wind = "1";
                        if (sped.Nota.Fato.StartsWith("E"))
                        {
                            wind = "0";
                        }
                        registro += "|" + wind;

                        string pagamento = "0";
                        if (sped.Nota.FlagEmissao.Equals("T"))
                        {
                            pagamento = "1";
                        }
                        registro += "|" + pagamento;

                        // Model 65 leaves the participant field empty, which matches the missing
                        // 0150 line.
                        if (sped.Modelo == "65")
                            registro += "|";
                        else
                            registro += "|" + sped.Nota.Agente.Codigo.Trim();

                        // The model code as chosen by DescobreModelo, trimmed.
                        registro += "|" + sped.Modelo.Trim();

                        // Status precedence: later tests overwrite earlier ones. Status "C" always
                        // ends as "04". Status "N" gives "00", or "08" with motive "R".
                        // NFeFinalidade "2" gives "06" whatever the status.
                        string status = "00";
                        if (sped.Nota.Status.Equals("C"))
                        {
                            status = "02";
                        }


                        if (wqtdeinut == 0)
                        {
                            if (sped.Nota.Status.Equals("C"))
                            {
                                if (sped.Nota.StatusMotivo.Equals("P"))
                                {
                                    status = "03";
                                }
                            }
                        }
                        // Example: a cancelled note with motive P and no inutilization passes
                        // through 02 and 03 above, and this test sets 04. A note with
                        // NFeFinalidade "2" still ends as 06 after the last test.
                        if (sped.Nota.Status.Equals("C"))
                        {
                            status = "04";
                        }
                        if (sped.Nota.Status.Equals("N"))
                        {
                            status = "00";
                            if (sped.Nota.StatusMotivo.Equals("R"))
                            {
                                status = "08";
                            }
                        }
                        if (sped.Nota.NFeFinalidade.Equals("2"))
                        {
                            status = "06";
                        }

                        registro += "|" + status;
                        registro += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
                        registro += "|" + sped.Nota.Numero.ToString();
                        registro += "|" + sped.Nota.ChaveNFE.Trim();

                        registro += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
                        registro += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
                        registro += "|" + sped.Nota.Valor.ToString();

                        // Payment indicator. No installments gives 2; a single installment due on
                        // the issue date gives 0; otherwise it is 1.
                        string indPagto = "1";
                        if (wqtdepresta == 0)
                        {
                            indPagto = "2";
                        }
                        if (wqtdepresta == 1)
                        {
                            if (wvencto == sped.Nota.DataEmissao)
                            {
                                indPagto = "0";
                            }
                        }
                        registro += "|" + indPagto;
                        // The note's header discount, written with plain ToString.
                        registro += "|" + sped.Nota.Desconto.ToString();
                        registro += "|" + sped.ICMS.VrRedBase.ToString();
                        registro += "|" + sped.Nota.VrMercadoria.ToString();
                        string frete = sped.Nota.CifFob;
                        // Entries with no freight value report freight mode 9. Other notes keep
                        // the note's CIF/FOB code.
                        if (sped.Nota.Fato.StartsWith("E"))
                        {
                            // Example: an entry with Frete 0 and CifFob "1" writes 9. An exit
                            // keeps "1" even when its freight is 0.
                            if (wfrete == 0)
                            {
                                frete = "9";
                            }
                        }
                        registro += "|" + frete;
                        // Freight, insurance and other expenses are the sums GetNotas computed
                        // from expenses flagged "D", not fields of the note itself.
                        registro += "|" + wfrete.ToString();
                        registro += "|" + wseguro.ToString();
                        registro += "|" + wdespesas.ToString();


                        // ICMS CST 60 zeroes the base, rate and value on sped.ICMS before the
                        // totals below.
                        if (sped.ICMS.CodCST.Equals("60"))
                        {
                            // Trata-se de uma NF-e com devolução de ICMS-ST. Deixar base, aliquota e valor em branco.
                            sped.ICMS.VrBase = 0;
                            sped.ICMS.Aliquota = 0;
                            sped.ICMS.Valor = 0;
                        }

                        decimal icmsbase, icmsValor, icmsSTBase, icmsSTValor, ipiValor, pisValor, cofinsValor;
                        icmsbase = icmsValor = icmsSTBase = icmsSTValor = ipiValor = pisValor = cofinsValor = 0;
                        // Tax totals are summed over all items of the note, by tax code. ICMR is
                        // the ST portion; codes not listed here are ignored.
                        foreach (MVItem item in sped.Nota.Itens)
                        {
                            foreach (MVImposto imposto in item.Impostos)
                            {
                                // CodImposto is trimmed before the switch, which compares
                                // case-sensitively. A code such as "icms" would therefore match no
                                // case and not be summed.
                                switch (imposto.CodImposto.Trim())
                                {
                                    case "ICMS":
                                        icmsbase += imposto.VrBase;
                                        icmsValor += imposto.Valor;
                                        break;
                                    case "ICMR":
                                        icmsSTBase += imposto.VrBase;
                                        icmsSTValor += imposto.Valor;
                                        break;
                                    case "IPI":
                                        ipiValor += imposto.Valor;
                                        break;
                                    case "PIS":
                                        pisValor += imposto.Valor;
                                        break;
                                    case "COFINS":
                                        cofinsValor += imposto.Valor;
                                        break;
                                }
                            }
                        }
                        registro += "|" + icmsbase.ToString();
                        registro += "|" + icmsValor.ToString();
                        registro += "|" + icmsSTBase.ToString();
                        registro += "|" + icmsSTValor.ToString();
                        registro += "|" + ipiValor.ToString();
                        registro += "|" + pisValor.ToString();
                        registro += "|" + cofinsValor.ToString();
                        // Two fixed zero fields, written with plain ToString as "0".
                        registro += "|" + 0.ToString();
                        registro += "|" + 0.ToString();
                        registro += "|";
                        // Se a nota for CANCELADA ou DENEGADA retira as informacoes
                        if (status.Equals("02") || status.Equals("03") || status.Equals("04"))
                        {
                            registro = "";
                            // For status 02, 03 or 04 the whole line is rebuilt. It carries
                            // indicator 1, the payment flag, an empty participant, then model,
                            // status, series, number and key, followed by empty fields. The totals
                            // computed above are not written.
                            registro = "|C100|1|" + pagamento + "||" + sped.Modelo + "|" + ((Object)status).ToString().Trim() + "|" + sped.Nota.Serie.Codigo.ToUpper().Trim() + "|" + sped.Nota.Numero.ToString() + "|" + sped.Nota.ChaveNFE.Trim()
                                + "|||||||||||||||||||||";
                        }

                        sped.Filial = sped.Nota.Filial;
                        // Variavel is the padded Seq, the same value the note's C170 rows use
                        // under Tipo C100. Cont C100 sorts before C170 and C175, so the document
                        // line leads its items. C175 rows use a longer key that begins with this
                        // Seq, which also sorts after it.
                        tabLinhas.Rows.Add(codBlocoC + sped.Filial.CNPJ.Trim(), "C100", sped.Nota.Seq.ToString("0000000000").Trim(), "C100", registro);
                    }

                    if (!sped.Modelo.Equals("08") && !sped.Modelo.Equals("57")
                        && !sped.Modelo.Equals("65") && !sped.Modelo.Equals("67"))
                    {
                        if (sped.Nota.Status.Equals("N"))
                        {
                            if (sped.Nota.FlagEmissao.Equals("T"))
                            {
                            }
                            if (sped.Nota.FlagEmissao.Equals("P"))
                            {
                                if (!sped.Nota.Agente.Estado.Equals(sped.Filial.Estado))
                                {
                                }
                            }
                            if (!wlfobs.Equals(""))
                            {
                            }
                            if (!wtexto.Equals(""))
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do registro C100 do sped contribuição.\n" + er.Message);
            }
        }

        static public void MontaC100Canc(SpedContribuicao sped, DataTable tabLinhas, DataRow row)
        {
            try
            {
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do C100 nota do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Line C101 (DIFAL/FCP). Any earlier C101 for the same note is removed first, and its
        /// DIFAL and FCP are kept for entries. Sales take the values from sped; entries use the
        /// values read back. The remitting state's share is DIFAL − FCP, so 100.00 and 20.00 give
        /// 80.00.
        /// </summary>
        static public void MontaC101(SpedContribuicao sped, DataTable tabLinhas, string fato)
        {
            try
            {
                // Primeiro eu remove o id C101, que foi inserido no item;
                // e guarda o conteúdo dele.
                decimal difal, fcp;
                difal = fcp = 0;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C100"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C101"))
                        {
                            if (tabLinhas.Rows[a]["Variavel"].ToString().Equals(sped.Nota.Seq.ToString()))
                            {
                                string variavel = tabLinhas.Rows[a]["Registro"].ToString();
                                string[] separador = variavel.Split('|');
                                difal = decimal.Parse(separador[1]);
                                fcp = decimal.Parse(separador[2]);
                                // break follows RemoveAt at once, so the loop never uses the
                                // indexes that shift after the removal.
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }

                string registro = "|C101";
                // N2 uses the current culture's group and decimal separators, so 1234.5 is written
                // 1,234.50 under en-US.
                registro += "|" + sped.FCP.Valor.ToString("N2");          // VL_FCP_UF_DEST
                // A fato starting with "S" uses sped.DIFAL and sped.FCP, and one starting with "E"
                // uses the values read back. Any other fato leaves the line with only the FCP
                // field. Example for a sale: DIFAL 100.00 and FCP 20.00 give
                // "|C101|20.00|100.00|80.00".
                if (fato.StartsWith("S"))
                {
                    registro += "|" + sped.DIFAL.Valor.ToString("N2"); // VL_ICMS_UF_DEST
                    registro += "|" + (sped.DIFAL.Valor - sped.FCP.Valor).ToString("N2");      // VL_ICMS_UF_REM
                }
                if (fato.StartsWith("E"))
                {
                    registro += "|" + difal.ToString("N2"); // VL_ICMS_UF_DEST
                    registro += "|" + (difal - fcp).ToString("N2");      // VL_ICMS_UF_REM
                }

                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C100", sped.Nota.Seq.ToString("0000000000"), "C101", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C101 - dados complementares de notas interestaduais consumidador do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Replaces the C110 text line of the note. The old row is found and removed, then a new
        /// one is added, so there is at most one per note. The "20" suffix on Variavel sorts it
        /// after the note's other rows.
        /// </summary>
        static public void MontaC110(SpedContribuicao sped, DataTable tabLinhas, string texto)
        {
            try
            {
                // Primeiro eu remove o id C110, que foi inserido no item;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C100"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C110"))
                        {
                            if (tabLinhas.Rows[a]["Variavel"].ToString().Equals(sped.Nota.Seq.ToString() + "20"))
                            {
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }

                string registro = "|C110";
                // The text is trimmed. A null text throws, and the catch rewraps the error.
                registro += "|" + texto.Trim();
                registro += "|";

                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C100", sped.Nota.Seq.ToString("0000000000") + "20", "C110", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C110 - informações complementares de notas fiscais do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Finds any earlier C110 by the same padded Seq plus "20" that it writes. Calling it twice
        /// for one note therefore leaves a single C110 line holding the latest text.
        /// </summary>
        static public void MontaC110Fiscal(SpedContribuicao sped, DataTable tabLinhas, string texto)
        {
            try
            {
                // Primeiro eu remove o id C110, que foi inserido no item;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C100"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C110"))
                        {
                            if (tabLinhas.Rows[a]["Variavel"].ToString().Equals(sped.Nota.Seq.ToString("0000000000") + "20"))
                            {
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }

                string registro = "|C110";
                registro += "|" + texto.Trim();
                registro += "|";

                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C100", sped.Nota.Seq.ToString("0000000000") + "20", "C110", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C110 Fiscal - informações complementares de notas fiscais do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Item line C170. It reads the tax values from sped.ICMS/ICMR/IPI/PIS/COFINS, which the
        /// booking step is expected to have filled for the current item. It also ensures the note's
        /// nature of operation has a 0400 line.
        /// </summary>
        static public void MontaC170(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|C170";
                registro += "|" + sped.Item.Item.ToString();
                registro += "|" + sped.Item.Produto.Codigo.Trim();
                registro += "|" + sped.Item.Nome.Trim();
                // F5 gives five decimals, so 2 becomes 2.00000.
                registro += "|" + sped.Item.QuantidadeReal.ToString("F5");
                registro += "|" + sped.Item.Unidade.Trim();
                registro += "|" + sped.Item.Valor.ToString();
                registro += "|" + sped.Item.Desconto.ToString();

                // A CFOP starting with "2903", or a note of type "S", gives movement indicator 1;
                // otherwise it is 0.
                if (sped.Item.CFOP.Codigo.StartsWith("2903"))
                {
                    registro += "|1";
                }
                else
                {
                    if (sped.Nota.TipoNota.Equals("S"))
                    {
                        registro += "|1";
                    }
                    else
                    {
                        registro += "|0";
                    }
                }
                // Origin and CST are joined into one field, so origin "0" and CST "00" give "000".
                registro += "|" + sped.ICMS.OrigemFiscal + sped.ICMS.CodCST;
                // Substring(0, 4) keeps the first four characters of the CFOP code and throws when
                // the code is shorter than four characters.
                registro += "|" + sped.Item.CFOP.Codigo.Substring(0, 4);
                // The note's nature of operation, the same value Monta0400 records for this branch
                // once trimmed.
                registro += "|" + sped.Nota.Operacao.NaturezaOperacao;
                registro += "|" + sped.ICMS.VrBase.ToString();
                // F with no precision uses the current culture's default number of decimals.
                registro += "|" + sped.ICMS.Aliquota.ToString("F");
                registro += "|" + sped.ICMS.Valor.ToString();
                bool processaFCP = false;
                registro += "|" + sped.ICMR.VrBase.ToString();
                registro += "|" + sped.ICMR.Aliquota.ToString("F");
                registro += "|" + sped.ICMR.Valor.ToString();
                registro += "|" + sped.IndicadorIPI;
                if (!sped.TipoAtividade.Equals("9"))
                {
                    // CST "10" is blanked for IPI, PIS and COFINS. This changes the shared sped
                    // values, so later builders for the same item see the empty CST.
                    if (sped.IPI.CodCST.Equals("10"))
                    {
                        sped.IPI.CodCST = "";
                    }
                    registro += "|" + sped.IPI.CodCST;
                }
                else
                {
                    registro += "|";
                }
                // An empty field sits between the IPI CST and the IPI base.
                registro += "|";
                registro += "|" + sped.IPI.VrBase.ToString();
                        registro += "|" + sped.IPI.Aliquota.ToString("F");
                        registro += "|" + sped.IPI.Valor.ToString();
                if (sped.PIS.CodCST.Equals("10"))
                {
                    sped.PIS.CodCST = "";
                }
                registro += "|" + sped.PIS.CodCST;
                        registro += "|" + sped.PIS.VrBase.ToString("F2");
                        registro += "|" + sped.PIS.Aliquota.ToString("F2");
                        // Two empty fields sit between the PIS rate and the PIS value, and COFINS
                        // below follows the same pattern.
                        registro += "|";
                        registro += "|";
                        registro += "|" + sped.PIS.Valor.ToString("F2");
                        if (sped.COFINS.CodCST.Equals("10"))
                        {
                    sped.COFINS.CodCST = "";
                }
                        registro += "|" + sped.COFINS.CodCST;
                registro += "|" + sped.COFINS.VrBase.ToString();
                registro += "|" + sped.COFINS.Aliquota.ToString("F");
                        registro += "|";
                        registro += "|";
                        registro += "|" + sped.COFINS.Valor.ToString();
                        if (sped.Nota.FatoES.ToUpper().Trim().Equals("E"))
                        {
                            registro += "|" + sped.ContaCreditos;
                        }
                        else
                        {
                            registro += "|" + sped.ContaReceitas;
                        }
                        registro += "|";

                sped.Filial = sped.Nota.Filial;
                // Variavel is the padded Seq, the same as the parent C100's, and Cont C170 sorts
                // after C100. Items therefore stay right after their document.
                tabLinhas.Rows.Add(codBlocoC + sped.Filial.CNPJ.Trim(), "C100", sped.Nota.Seq.ToString("0000000000"), "C170", registro);
                // This runs after the row is added. It reads sped.Nota.Operacao, and its own
                // duplicate scan decides whether a new 0400 line is needed.
                Monta0400(sped, tabLinhas, sped.Nota.Operacao);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C110 Fiscal - informações complementares de notas fiscais do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Analytic NFC-e line C175, summed per note, CST, CFOP and rates. A matching row is read
        /// back, removed and re-added with new totals, so one line ends up holding all the matching
        /// items. PIS CST "10" items are skipped entirely.
        /// </summary>
        static public void MontaC175(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                if (sped.PIS.CodCST.Equals("10"))
                {
                    return;
                }

                decimal vrContabil = 0, vrRedBase = 0, totPisBase = 0, totPisValor = 0, totCofinsBase = 0, totCofinsValor = 0;
                // vrPis holds the PIS base, sped.PIS.VrBase. It is used both for the fixed-rate
                // value below and for the base total.
                decimal vrPis = sped.PIS.VrBase;
                decimal pisAliquota = sped.PIS.Aliquota;
                decimal pisValor = sped.PIS.Valor;
                decimal cofinsBase = sped.COFINS.VrBase;
                decimal cofinsAliquota = sped.COFINS.Aliquota;
                decimal cofinsValor = sped.COFINS.Valor;

                // With incidence indicator "1" and CST "01", fixed rates replace the item rates
                // and one cent is taken off the value: a base of 1000.00 gives PIS 16.50 − 0.01 =
                // 16.49 and COFINS 76.00 − 0.01 = 75.99.
                if(sped.IndicadorIncidencia.Equals("1"))
                {
                    if(sped.PIS.CodCST.Equals("01")) 
                    {
                        pisAliquota = 1.65m;
                        pisValor = (vrPis * pisAliquota / 100) - 0.01m;
                    }
                    if(sped.COFINS.CodCST.Equals("01"))
                    {
                        cofinsAliquota = 7.6m;
                        cofinsValor = (cofinsBase * cofinsAliquota / 100) - 0.01m; 
                    }
                }
                // The grouping key. Items that differ in any of these parts get separate C175
                // lines. The rates enter the key in their default text form, so 1.65 and 1.650
                // would not match.
                string key = sped.Nota.Seq.ToString("0000000000") + "59999999999" + sped.PIS.CodCST
                    + sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + pisAliquota.ToString() + sped.COFINS.CodCST + cofinsAliquota.ToString();
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C100"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C175"))
                        {
                            string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                            if (variavel.Equals(key))
                            {
                                // Positions follow the layout built below: index 3 is the
                                // accounting value, 4 the reduced base, 6 the PIS base, 10 the PIS
                                // value, 12 the COFINS base and 16 the COFINS value. Changing the
                                // field order breaks this read-back.
                                string[] reg = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                                vrContabil = decimal.Parse(reg[3]);
                                totPisBase = decimal.Parse(reg[6]);
                                totPisValor = decimal.Parse(reg[10]);
                                vrRedBase = decimal.Parse(reg[4]);
                                totCofinsBase = decimal.Parse(reg[12]);
                                totCofinsValor = decimal.Parse(reg[16]);
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }
                // The item's values are added to whatever was read back. With no earlier row
                // everything starts from zero, so the first item goes in unchanged. Example: items
                // with PIS bases 100.00 and 50.00 under the same key end as one row with a base of
                // 150.00.
                vrContabil += sped.VrOperacaoPIS;
                totPisBase += vrPis;
                vrRedBase += sped.PIS.VrRedBase;
                totCofinsBase += cofinsBase;
                totPisValor += pisValor;
                totCofinsValor += cofinsValor;

                string registro = "|C175";
                registro += "|" + sped.Item.CFOP.Codigo.Substring(0, 4).Trim();
                // Totals are written with plain ToString or F, and decimal.Parse reads them back
                // on the next merge. Both steps use the same current culture.
                registro += "|" + vrContabil.ToString();
                registro += "|" + vrRedBase.ToString().Trim();
                registro += "|" + sped.PIS.CodCST;
                registro += "|" + totPisBase.ToString().Trim();
                registro += "|" + pisAliquota.ToString().Trim();
                registro += "|";
                registro += "|";
                // Only the PIS and COFINS values use F. The bases and rates keep their stored
                // scale.
                registro += "|" + totPisValor.ToString("F");
                registro += "|" + sped.COFINS.CodCST;
                registro += "|" + totCofinsBase.ToString();
                registro += "|" + cofinsAliquota.ToString();
                registro += "|";
                registro += "|";
                registro += "|" + totCofinsValor.ToString("F");

                if (sped.Nota.FatoES.ToUpper().Trim().Equals("E"))
                {
                    registro += "|" + sped.ContaCreditos;
                }
                else
                {
                    registro += "|" + sped.ContaReceitas;
                }
                registro += "|";
                registro += "|";

                sped.Filial = sped.Nota.Filial;
                // Variavel is the grouping key, which begins with the padded Seq. The row
                // therefore sorts after the note's C100 row, next to its other children.
                tabLinhas.Rows.Add(codBlocoC + sped.Filial.CNPJ.Trim(), "C100",
                    key, "C175", registro);

                if (sped.FCP.Valor > 0)
                {
                }
            }
            catch (Exception er)
            {
                throw new Exception("SpedDAL - Falha na montagem C190 Fiscal - analítico do documento total de notas fiscais do sped fiscal.\n" + er.Message);
            }
        }

        /// <summary>
        /// FCP line C191, summed by the same merge pattern: find the row by key, read it, remove
        /// it, add the new totals. A CST of "060" forces the rate in the key to 0.
        /// </summary>
        static public void MontaC191(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                decimal a_vrBase, a_fcp, a_fcpRed;
                a_vrBase = a_fcp = a_fcpRed = 0;
                decimal Aliquota = sped.ICMS.Aliquota;

                if (sped.ICMS.CodCST.Equals("060"))
                {
                    // ICMS por ST é zero
                    Aliquota = 0;
                }
                // Unlike C175, the rate enters the key formatted with N2, so 18 and 18.00 give the
                // same key.
                string key = sped.Nota.Seq.ToString("0000000000") + "59999999999" + sped.ICMS.CodCST
                    + sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + Aliquota.ToString("N2");
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C100"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C191"))
                        {
                            string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                            if (variavel.Equals(key))
                            {
                                string[] reg = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                                // The line written below puts the base, FCP and reduced base at
                                // split indexes 2, 3 and 4, after the empty first element and the
                                // record code.
                                a_vrBase = decimal.Parse(reg[2]);
                                a_fcp = decimal.Parse(reg[3]);
                                a_fcpRed = decimal.Parse(reg[4]);
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }
                a_vrBase += sped.FCP.VrBase;
                a_fcp += sped.FCP.VrBase;    //calculo fcp pois nao existe campo banco de dados
                a_fcpRed += sped.FCP.VrRedBase;
                if (sped.ICMS.CodCST.StartsWith("00") ||
                    sped.ICMS.CodCST.StartsWith("10") ||
                    sped.ICMS.CodCST.StartsWith("20") ||
                    sped.ICMS.CodCST.StartsWith("51") ||
                    sped.ICMS.CodCST.StartsWith("70") ||
                    sped.ICMS.CodCST.StartsWith("90"))
                {
                }

                if (sped.ICMS.CodCST.StartsWith("60") ||
                    sped.ICMS.CodCST.StartsWith("900"))
                {
                }

                string registro = "|C191";
                // These are written with N2. decimal.Parse, used on the next merge, accepts the
                // group separators that N2 adds.
                registro += "|" + a_vrBase.ToString("N2");
                registro += "|" + a_fcp.ToString("N2");
                registro += "|" + a_fcpRed.ToString("N2");

                sped.Filial = sped.Nota.Filial;
                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C100",
                    key, "C191", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C191 - informações de FCP do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Daily summary line C300, keyed by date + series + subseries. The number range widens
        /// with each note: 999999999 and 0 are starting values that the first note replaces with
        /// its own number for both ends.
        /// </summary>
        static public void MontaC300(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                int numeroInicial = 999999999;
                int numeroFinal = 0;
                decimal vr_icms, vr_pis, vr_cofins;
                vr_icms = vr_pis = vr_cofins = 0;
                // Key: the emission date as ddMMyyyy, a "0", then the uppercased series and
                // subseries. Every note of one day with the same series and subseries merges into
                // one C300.
                string key = sped.Nota.DataEmissao.ToString("ddMMyyyy") + "0" +
                    sped.Nota.Serie.Codigo.ToUpper().Trim() + sped.Nota.SubSerie.ToUpper().Trim();
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C300"))
                    {
                        string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                        if (variavel.Equals(key))
                        {
                            string[] reg = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                            // Indexes follow the layout written below: 5 and 6 are the first and
                            // last numbers, and 8, 9 and 10 are the three value fields.
                            numeroInicial = int.Parse(reg[5]);
                            numeroFinal = int.Parse(reg[6]);
                            vr_icms = decimal.Parse(reg[8]);
                            vr_pis = decimal.Parse(reg[9]);
                            vr_cofins = decimal.Parse(reg[10]);
                            tabLinhas.Rows.RemoveAt(a);
                            break;
                        }
                    }
                }

                string registro = "|C300";
                registro += "|" + sped.Modelo;
                registro += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
                registro += "|" + sped.Nota.SubSerie.ToUpper().Trim();
                // Example: notes numbered 15, 12 and 20 on the same key give the range 15–15, then
                // 12–15, then 12–20.
                if (sped.Nota.Numero < numeroInicial)
                {
                    numeroInicial = sped.Nota.Numero;
                }
                if (sped.Nota.Numero > numeroFinal)
                {
                    numeroFinal = sped.Nota.Numero;
                }
                registro += "|" + numeroInicial.ToString();
                registro += "|" + numeroFinal.ToString();
                registro += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
                vr_icms += sped.ICMS.Valor;
                registro += "|" + vr_icms.ToString("N2");
                vr_pis += sped.PIS.Valor;
                registro += "|" + vr_pis.ToString("N2");
                vr_cofins += sped.COFINS.VrBase;
                registro += "|" + vr_cofins.ToString("N2");
                registro += "|";

                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C300", key, "C300", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C300 - Resumo diário de vendas ao consumidor  do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Cancelled-document line C310, written unless a C320 row with the same key already
        /// exists.
        /// </summary>
        static public void MontaC310(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string indicativo = sped.Nota.DataEmissao.ToString("ddMMyyyy") + "2" +
                    sped.Nota.Numero.ToString("0000000000");
                // adicionar becomes true when a C320 row with this exact key exists, and then no
                // C310 is written. The loop does not break, so it runs on to the end.
                bool adicionar = false;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C300"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C320"))
                        {
                            string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                            if (variavel.Equals(indicativo))
                            {
                                adicionar = true;
                            }
                        }
                    }
                }

                if (!adicionar)
                {
                    string registro = "|C310";
                    // The number is padded to ten digits, the same form used in the key.
                    registro += "|" + sped.Nota.Numero.ToString("0000000000");
                    tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C300", indicativo, "C310", registro);
                }
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C310 - Documento cancelado de venda ao consumidor do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// C320, C321, C425 and C490 all merge by key. They read the row with a matching Variavel,
        /// remove it, add the current item and write it back. The field positions they read must
        /// match the layout they write.
        /// </summary>
        static public void MontaC320(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                decimal vr_contabil, vr_total, vr_icms_valor, vr_icms_baseoutras;
                vr_contabil = vr_total = vr_icms_valor = vr_icms_baseoutras = 0;
                // Key: date, "2", ICMS CST, the first four CFOP characters and the rate in its
                // default text form.
                string indicativo = sped.Nota.DataEmissao.ToString("ddMMyyyy") + "2" + sped.ICMS.CodCST + sped.Item.CFOP.Codigo.Substring(0, 4) + sped.ICMS.Aliquota.ToString();
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C300"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C320"))
                        {
                            string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                            if (variavel.Equals(indicativo))
                            {
                                string[] linSintegra = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                                // Indexes follow the layout written below: 5 is the accounting
                                // value, 6 the total, 7 the ICMS value and 8 the reduced base.
                                vr_contabil = decimal.Parse(linSintegra[5]);
                                vr_total = decimal.Parse(linSintegra[6]);
                                vr_icms_valor = decimal.Parse(linSintegra[7]);
                                vr_icms_baseoutras = decimal.Parse(linSintegra[8]);
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }
                vr_contabil += sped.ICMS.VrBase;
                vr_total += sped.ICMS.VrBase;
                vr_icms_valor += sped.ICMS.Valor;
                vr_icms_baseoutras += sped.ICMS.VrRedBase;

                string registro = "|C320";
                registro += "|" + sped.ICMS.CodCST;
                registro += "|" + sped.Item.CFOP.Codigo.Substring(0, 4);
                // The rate is written with ToString, the same text used in the key.
                registro += "|" + sped.ICMS.Aliquota.ToString();
                registro += "|" + vr_contabil.ToString("N2");
                registro += "|" + vr_total.ToString("N2");
                registro += "|" + vr_icms_valor.ToString("N2");
                registro += "|" + vr_icms_baseoutras.ToString("N2");
                registro += "|";

                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C300", indicativo, "C320", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C320 - Analítico do resumo diário de venda ao consumidor do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Per-product C321, merged like C320 but with the product code appended to the key. Each
        /// product gets its own line for each date, CST, CFOP and rate.
        /// </summary>
        static public void MontaC321(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                decimal quantidade, total, desconto, basecalculoIcms, icmsValor, pisValor, cofinsValor;
                quantidade = total = desconto = basecalculoIcms = icmsValor = pisValor = cofinsValor = 0;

                string indicativo = sped.Nota.DataEmissao.ToString("ddMMyyyy") + "2" + sped.ICMS.CodCST + sped.Item.CFOP.Codigo.Substring(0, 4) + sped.ICMS.Aliquota.ToString() + sped.Item.Produto.Codigo;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C300"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C321"))
                        {
                            string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                            if (variavel.Equals(indicativo))
                            {
                                string[] linSintegra = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                                // Indexes follow the layout written below: 3 quantity, 5 total, 6
                                // discount, 7 ICMS base, 8 ICMS value, 9 PIS, 10 COFINS. Index 4
                                // is the unit, which is not summed.
                                quantidade = decimal.Parse(linSintegra[3]);
                                total = decimal.Parse(linSintegra[5]);
                                desconto = decimal.Parse(linSintegra[6]);
                                basecalculoIcms = decimal.Parse(linSintegra[7]);
                                icmsValor = decimal.Parse(linSintegra[8]);
                                pisValor = decimal.Parse(linSintegra[9]);
                                cofinsValor = decimal.Parse(linSintegra[10]);
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }

                quantidade += sped.Item.QuantidadeReal;
                total += sped.Item.Valor;
                desconto += sped.Item.Desconto;
                basecalculoIcms += sped.ICMS.VrBase;
                icmsValor += sped.ICMS.Valor;
                pisValor += sped.PIS.Valor;
                cofinsValor += sped.COFINS.Valor;

                string registro = "|C321";
                registro += "|" + sped.Item.Produto.Codigo.Trim();
                // Quantity uses N3: three decimals with the culture's group separator, which
                // decimal.Parse accepts on the next merge.
                registro += "|" + quantidade.ToString("N3");
                registro += "|" + sped.Item.Unidade.Trim();
                registro += "|" + total.ToString("N2");
                registro += "|" + desconto.ToString("N2");
                registro += "|" + basecalculoIcms.ToString("N2");
                registro += "|" + icmsValor.ToString("N2");
                registro += "|" + pisValor.ToString("N2");
                registro += "|" + cofinsValor.ToString("N2");

                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C300", indicativo, "C321", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C321 - Itens do resumo diário de venda ao consumidor do sped contribuição.\n" + er.Message);
            }
        }

        static public void MontaC410(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C410 - PIS e COFINS totalizados por dia do sped contribuição.\n" + er.Message);
            }
        }

        static public void MontaC425(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                decimal quantidade, total, pisValor, cofinsValor;
                quantidade = total = pisValor = cofinsValor = 0;
                // Key: the emission date, "4" and the product code.
                string key = sped.Nota.DataEmissao.ToString("ddMMyyyy") + "4" + sped.Item.Produto.Codigo;
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C300"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C320"))
                        {
                            string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                            if (variavel.Equals(key))
                            {
                                string[] linSintegra = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                                quantidade = decimal.Parse(linSintegra[2]);
                                total = decimal.Parse(linSintegra[4]);
                                pisValor = decimal.Parse(linSintegra[5]);
                                cofinsValor = decimal.Parse(linSintegra[6]);
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }
                quantidade += sped.Item.QuantidadeReal;
                total += sped.Item.Valor;
                pisValor += sped.PIS.Valor;
                cofinsValor += sped.COFINS.Valor;

                string registro = "|C425";
                registro += "|" + sped.Item.Produto.Codigo.Trim();
                registro += "|" + sped.Item.QuantidadeReal.ToString("N3");
                registro += "|" + sped.Item.Unidade.Trim();
                registro += "|" + total.ToString("N2");
                registro += "|" + pisValor.ToString("N2");
                registro += "|" + cofinsValor.ToString("N2");

                // Filed with Tipo C400 and Cont C425, under "0" plus sped.Filial's CNPJ.
                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C400", key, "C425", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C425 - Resumo de itens do movimento diário do sped contribuição.\n" + er.Message);
            }
        }

        static public void MontaC490(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                decimal vr_contabil, vr_basecalculoIcms, vr_icmsValor;
                vr_contabil = vr_basecalculoIcms = vr_icmsValor = 0;
                // Key: date, "6", ICMS CST, the first four CFOP characters and the rate in its
                // default text form.
                string key = sped.Nota.DataEmissao.ToString("ddMMyyyy") + "6" + sped.ICMS.CodCST +
                    sped.Item.CFOP.Codigo.Substring(0, 4) + sped.ICMS.Aliquota.ToString();
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C400"))
                    {
                        if (tabLinhas.Rows[a]["Cont"].ToString().Equals("C490"))
                        {
                            string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                            if (variavel.Equals(key))
                            {
                                string[] linSintegra = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                                vr_contabil = decimal.Parse(linSintegra[4]);
                                vr_basecalculoIcms = decimal.Parse(linSintegra[5]);
                                vr_icmsValor = decimal.Parse(linSintegra[6]);
                                tabLinhas.Rows.RemoveAt(a);
                                break;
                            }
                        }
                    }
                }
                vr_contabil += sped.Item.Valor;
                vr_basecalculoIcms += sped.ICMS.VrBase;
                vr_icmsValor += sped.ICMS.Valor;

                string registro = "|C490";
                registro += "|" + sped.ICMS.CodCST;
                registro += "|" + sped.Item.CFOP.Codigo.Substring(0, 4);
                registro += "|" + sped.ICMS.Aliquota.ToString("N2");
                registro += "|" + vr_contabil.ToString("N2");
                registro += "|" + vr_basecalculoIcms.ToString("N2");
                registro += "|" + vr_icmsValor.ToString("N2");

                // Filed with Tipo C400 and Cont C490, under "0" plus sped.Filial's CNPJ.
                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C400", key, "C490", registro);

            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C490 - Analítico do movimento diário do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Line C500, keyed by the padded note Seq and merged by read-back. The sum of the item
        /// discounts is added on top of the merged discount.
        /// </summary>
        static public void MontaC500(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                decimal vr_contabil, desconto, basecalculoIcms, vr_icmsValor, vr_icmsSTValor, vr_pisValor, vr_cofinsValor, vr_base1208, vr_ipiValor;
                vr_contabil = desconto = basecalculoIcms = vr_icmsValor = vr_icmsSTValor = vr_pisValor = vr_cofinsValor = vr_base1208 = vr_ipiValor = 0;

                // Key: the note's padded Seq, so all items of one note merge into one C500.
                string key = sped.Nota.Seq.ToString("0000000000");
                for (int a = 0; a < tabLinhas.Rows.Count; a++)
                {
                    if (tabLinhas.Rows[a]["Tipo"].ToString().Equals("C500"))
                    {
                        string variavel = tabLinhas.Rows[a]["Variavel"].ToString().Trim();
                        if (variavel.Equals(key))
                        {
                            string[] linSintegra = tabLinhas.Rows[a]["Registro"].ToString().Split('|');
                            vr_contabil = decimal.Parse(linSintegra[12]);
                            desconto = decimal.Parse(linSintegra[13]);
                            basecalculoIcms = decimal.Parse(linSintegra[14]);
                            vr_icmsValor = decimal.Parse(linSintegra[18]);
                            vr_icmsSTValor = decimal.Parse(linSintegra[19]);
                            vr_base1208 = decimal.Parse(linSintegra[20]);
                            vr_ipiValor = decimal.Parse(linSintegra[21]);
                            vr_pisValor = decimal.Parse(linSintegra[23]);
                            vr_cofinsValor = decimal.Parse(linSintegra[24]);
                            tabLinhas.Rows.RemoveAt(a);
                            break;
                        }
                    }
                }

                vr_contabil += sped.Item.Valor;
                desconto += sped.Item.Desconto;
                basecalculoIcms += sped.Item.Valor;
                vr_icmsValor += sped.ICMS.VrBase;
                vr_icmsSTValor += sped.ICMS.Valor;
                vr_pisValor += sped.PIS.Valor;
                vr_cofinsValor += sped.COFINS.Valor;
                vr_base1208 += sped.ICMR.VrBase;
                vr_ipiValor += sped.ICMR.Valor;
                foreach (MVItem item in sped.Nota.Itens)
                {
                    desconto += item.Desconto;
                }

                string registro = "|C500";
                // First indicator: 0 when Fato starts with "E", 1 otherwise.
                if (sped.Nota.Fato.StartsWith("E"))
                {
                    registro += "|0";
                }
                else
                {
                    registro += "|1";
                }
                // Second indicator: 0 when Fato starts with "P", 1 otherwise.
                if (sped.Nota.Fato.StartsWith("P"))
                {
                    registro += "|0";
                }
                else
                {
                    registro += "|1";
                }
                registro += "|" + sped.Nota.Agente.Codigo.Trim();
                registro += "|" + sped.Modelo;

                // Third indicator: 0 when Fato starts with "R", 1 otherwise.
                if (sped.Nota.Fato.StartsWith("R"))
                {
                    registro += "|0";
                }
                else
                {
                    registro += "|1";
                }

                // Status starting with "N" writes "00" (after "08" when the motive is "N"); any
                // other status writes "02".
                if (sped.Nota.Status.StartsWith("N"))
                {
                    if (sped.Nota.StatusMotivo.Equals("N"))
                    {
                        registro += "|08";
                    }
                    registro += "|00";
                }
                else
                {
                    registro += "|02";
                }
                registro += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
                registro += "|" + sped.Nota.SubSerie.ToUpper().Trim();
                registro += "|04";
                registro += "|" + sped.Nota.Numero.ToString();
                registro += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
                registro += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
                // The accounting value uses N2, while most of the amounts after it use N4, which
                // gives four decimals.
                registro += "|" + vr_contabil.ToString("N2");
                registro += "|" + desconto.ToString("N4");
                registro += "|" + basecalculoIcms.ToString("N4");
                registro += "|" + 0.ToString("N4");
                registro += "|" + 0.ToString("N4");
                registro += "|" + 0.ToString("N4");
                registro += "|" + vr_icmsValor.ToString("N4");
                registro += "|" + vr_icmsSTValor.ToString("N4");
                registro += "|" + vr_base1208.ToString("N4");
                registro += "|" + vr_ipiValor.ToString("N4");
                registro += "|";
                registro += "|" + vr_pisValor.ToString("N4");
                registro += "|" + vr_cofinsValor.ToString("N4");
                registro += "|3";
                registro += "|05";
                // Trailing empty fields depend on the period year: six more from 2020 on,
                // including protocol and finalidade for model 66, and seven more from 2022 on.
                if (!(sped.DataInicial.Year < 2020))
                {
                    if (sped.Modelo.Equals("66"))
                    {
                        registro += "|" + sped.Nota.ProtocoloNFe;
                        registro += "|" + sped.Finalidade.Trim();
                    }
                    else
                    {
                        registro += "|";
                        registro += "|";
                    }
                    registro += "|";
                    registro += "|";
                    registro += "|";
                    registro += "|";
                }
                if (!(sped.DataInicial.Year < 2022))
                {
                    registro += "|";
                    registro += "|";
                    registro += "|";
                    registro += "|";
                    registro += "|";
                    registro += "|";
                    registro += "|";
                }
                tabLinhas.Rows.Add("0" + sped.Filial.CNPJ.Trim(), "C500", key, "C500", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem C500 - Aquisição de energia e gás do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// C990 closes block C. It counts itself plus every row whose Tipo starts with "C", which
        /// includes the child lines filed under Tipo "C100".
        /// </summary>
        static public void MontaC990(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                int regC = 1;
                for (int i = 0; i < tabLinhas.Rows.Count; i++)
                {
                    // Counting uses Tipo alone, whatever the Prefixo, so every row whose Tipo
                    // starts with C is included, such as C001, C010 and all children filed under
                    // C100. Example: C001, one C010, one C100 and two C170 make 5, plus 1 for C990
                    // gives 6.
                    if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("C"))
                    {
                        regC++;
                    }
                }
                string registro = "|C990|" + regC.ToString() + "|";
                // Prefixo "CZ" plus the last note's branch CNPJ sorts this row after every "C"
                // plus CNPJ row.
                tabLinhas.Rows.Add("CZ" + sped.Nota.Filial.CNPJ.Trim(), "C990", "", "C990", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha no encerramento do bloco C do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Opens block D once and writes one D010 per branch, using hsD010 the same way MontaA001
        /// uses hsA010. Each line written bumps contaRegD.
        /// </summary>
        static public void MontaD001(SpedContribuicao sped, DataTable tabLinhas)
        {
            int contHsD = hsD010.Count;
            if (contHsD == 0)
            {
                string registro = "|D001|0|";
                tabLinhas.Rows.Add(codBlocoD, "D001", codBlocoD, "D001", registro);
                contaRegD++;
            }

            // Reassigns sped.Filial to the note's branch, as MontaA001 does.
            sped.Filial = sped.Nota.Filial;
            hsD010.Add(sped.Filial.CNPJ);
            if (hsD010.Count > contHsD)
            {
                string registro = "|D010|" + sped.Filial.CNPJ.Trim() + "|";
                // The D010 row takes Tipo D001 and Variavel "D" plus the CNPJ. Tipo D001 sorts
                // before D100 under the same "D" plus CNPJ prefix, so each branch line leads that
                // branch's transport documents.
                tabLinhas.Rows.Add(codBlocoD + sped.Filial.CNPJ.Trim(), "D001", "D" + sped.Filial.CNPJ.Trim(), "D010", registro);
                contaRegD++;
            }
        }

        /// <summary>
        /// Transport document line D100. Each item is booked and gets its D101 (PIS) and D105
        /// (COFINS) lines; the ICMS totals are summed across items.
        /// </summary>
        static public void MontaD100(SpedContribuicao sped, DataTable tabLinhas, DataRow row)
        {
            try
            {
                #region Variaveis
                int wqtdeinut = int.Parse(row["Inutilizacoes"].ToString());
                int wqtdepresta = int.Parse(row["Prestacoes"].ToString());
                DateTime wvencto = DateTime.Parse(row["PrimeiroVencimento"].ToString());
                decimal wfrete = decimal.Parse(row["Frete"].ToString());
                decimal wseguro = decimal.Parse(row["Seguro"].ToString());
                decimal wdespesas = decimal.Parse(row["OutrasDespesas"].ToString());
                string wtexto = row["LFTexto"].ToString();
                string wlfobs = row["LFObservacao"].ToString();

                decimal totalIcmsBase, totalIcmsVr, totalIcmsIsento;
                totalIcmsBase = totalIcmsVr = totalIcmsIsento = 0;
                string registro, wind, pagamento;
                #endregion

                #region Itens

                foreach (MVItem item in sped.Nota.Itens)
                {
                    sped.Item = item;
                    EscrituraDAL.EscrituraSped(sped);

                    // ICMS base, value and exempt amounts are summed from the booked items, so
                    // they follow EscrituraSped rather than the note header.
                    totalIcmsBase += sped.ItemEscriturado.ICMS.BaseCalculo;
                    totalIcmsVr += sped.ItemEscriturado.ICMS.VrImposto;
                    totalIcmsIsento += sped.ItemEscriturado.ICMS.Isento;

                    // D101 and D105 are written for each item right after booking, while
                    // sped.ItemEscriturado still holds that item's PIS and COFINS.
                    MontaD101(sped, tabLinhas);
                    MontaD105(sped, tabLinhas);
                }
                registro = "|D100";

                wind = "1";
                if (sped.Nota.Fato.StartsWith("E"))
                {
                    wind = "0";
                }
                registro += "|" + wind;

                pagamento = "0";
                if (sped.Nota.FlagEmissao.Equals("T")) pagamento = "1";
                registro += "|" + pagamento;
                registro += "|" + sped.Nota.Agente.Codigo.Trim();
                registro += "|" + sped.Modelo.Trim();

                string status = "00";
                // Cancelled gives "02"; otherwise motive "R" gives "08"; everything else is "00".
                if (sped.Nota.Status.Equals("C")) status = "02";
                else if (sped.Nota.StatusMotivo.Equals("R")) status = "08";

                registro += "|" + status;
                registro += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
                registro += "|" + sped.Nota.SubSerie.ToUpper().Trim();
                registro += "|" + sped.Nota.Numero.ToString();
                registro += "|" + sped.Nota.ChaveNFE.Trim();
                registro += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
                registro += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
                registro += "|0";
                registro += "|";
                registro += "|" + sped.Nota.Valor.ToString();
                registro += "|" + sped.Nota.DescontoGeralValor.ToString();
                // Freight code 3 is written as 0 and 4 as 9; other codes pass through unchanged.
                string cif = sped.Nota.CifFob;
                if (sped.Nota.CifFob == "3") cif = "0";
                if (sped.Nota.CifFob == "4") cif = "9";
                registro += "|" + cif;
                registro += "|" + sped.Nota.Valor.ToString();
                registro += "|" + totalIcmsBase.ToString();
                registro += "|" + totalIcmsVr.ToString();
                registro += "|" + totalIcmsIsento.ToString();
                registro += "|";
                // Entries carry the credit account and other notes the revenue account. The test
                // here is on Fato, while A170 and C170 test FatoES.
                if (sped.Nota.Fato.StartsWith("E"))
                    registro += "|" + sped.ContaCreditos;
                else
                    registro += "|" + sped.ContaReceitas;
                registro += "|";

                sped.Filial = sped.Nota.Filial;
                // Prefixo "D" plus the CNPJ is the same text as codBlocoD plus the CNPJ used for
                // D010. Variavel is the padded Seq, and the item rows D101 and D105 use a longer
                // Variavel that begins with it, so they sort after this line.
                tabLinhas.Rows.Add("D" + sped.Filial.CNPJ.Trim(), "D100", sped.Nota.Seq.ToString("0000000000").Trim(), "D100", registro);
                // The document itself is counted here, after its items, which were counted as they
                // were written.
                contaRegD++;
                #endregion
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do registro C100 do sped contribuição.\n" + er.Message);
            }
        }

        static private void MontaD101(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|D101";
                registro += "|" + sped.Nota.CifFob.Trim();
                registro += "|" + sped.Item.Valor.ToString();
                registro += "|" + sped.ItemEscriturado.PIS.CST.Trim();
                registro += "|14";
                registro += "|" + sped.ItemEscriturado.PIS.BaseCalculo.ToString();
                registro += "|" + sped.ItemEscriturado.PIS.Aliquota.ToString();
                registro += "|" + sped.ItemEscriturado.PIS.VrImposto.ToString();

                if (sped.Nota.Fato.StartsWith("E"))
                    registro += "|" + sped.ContaCreditos;
                else
                    registro += "|" + sped.ContaReceitas;
                registro += "|";

                sped.Filial = sped.Nota.Filial;
                // Variavel is the padded Seq plus a 2-digit item number. Being longer than the
                // D100 Variavel, it sorts after its parent.
                tabLinhas.Rows.Add("D" + sped.Filial.CNPJ.Trim(), "D100", sped.Nota.Seq.ToString("0000000000").Trim() + sped.Item.Item.ToString("00"), "D101", registro);
                // Example for the Variavel above: Seq 42 and item 3 give "0000000042" + "03" =
                // "000000004203". "00" is a minimum width, so item 100 gives three digits and
                // would sort before item 99.
                contaRegD++;
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do registro D101 do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Same layout as D101, with COFINS values. D101 and D105 of one item share Prefixo, Tipo
        /// and Variavel, so Cont places D101 first.
        /// </summary>
        static private void MontaD105(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|D105";
                registro += "|" + sped.Nota.CifFob.Trim();
                registro += "|" + sped.Item.Valor.ToString();
                registro += "|" + sped.ItemEscriturado.COFINS.CST.Trim();
                registro += "|14";
                registro += "|" + sped.ItemEscriturado.COFINS.BaseCalculo.ToString();
                registro += "|" + sped.ItemEscriturado.COFINS.Aliquota.ToString();
                registro += "|" + sped.ItemEscriturado.COFINS.VrImposto.ToString();

                if (sped.Nota.Fato.StartsWith("E"))
                    registro += "|" + sped.ContaCreditos;
                else
                    registro += "|" + sped.ContaReceitas;
                registro += "|";

                sped.Filial = sped.Nota.Filial;
                tabLinhas.Rows.Add("D" + sped.Filial.CNPJ.Trim(), "D100", sped.Nota.Seq.ToString("0000000000").Trim() + sped.Item.Item.ToString("00"), "D105", registro);
                contaRegD++;
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na composição do registro D105 do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// D990 closes block D. It counts itself, then reports contaRegD.
        /// </summary>
        static public void MontaD990(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                // Acrescenta o registro D990 na tabela
                contaRegD++;
                // Example: one transport note with two items on one branch gives D001, D010, D100,
                // two D101 and two D105. That is 7 rows, so this line reports 8.
                string registro = "|D990|" + contaRegD.ToString() + "|";
                tabLinhas.Rows.Add("DZ" + sped.Nota.Filial.CNPJ.Trim(), "D990", "", "D990", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha no encerramento do bloco C do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Blocks F, M and 1 carry only their opening and closing lines. The fixed count 2 in the
        /// closing line is the opening line plus itself.
        /// </summary>
        static public void MontaF001(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|F001|1|";
            // Filed under "F" plus sped.Filial's CNPJ, with indicator 1 on the line.
            tabLinhas.Rows.Add("F" + sped.Filial.CNPJ.Trim(), "F001", "", "F001", registro);
        }

        static public void MontaF990(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|F990|2|";
            // Tipo F990 sorts after F001 under the same prefix.
            tabLinhas.Rows.Add("F" + sped.Filial.CNPJ.Trim(), "F990", "", "F990", registro);
        }

        static public void MontaM001(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|M001|1|";
            tabLinhas.Rows.Add("M" + sped.Filial.CNPJ.Trim(), "M001", "", "M001", registro);
        }

        static public void MontaM990(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|M990|2|";
            tabLinhas.Rows.Add("M" + sped.Filial.CNPJ.Trim(), "M990", "", "M990", registro);
        }

        static public void Monta1001(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|1001|1|";
            // Block 1 uses prefix and Tipo "X" so it sorts after block M and before block 9
            // ("Y"/"Z"), while Cont keeps the real code for the 9900 counts.
            tabLinhas.Rows.Add("X" + sped.Filial.CNPJ.Trim(), "X001", "", "1001", registro);
        }

        static public void Monta1990(SpedContribuicao sped, DataTable tabLinhas)
        {
            string registro = "|1990|2|";
            // Tipo X990 sorts after X001, so 1990 follows 1001.
            tabLinhas.Rows.Add("X" + sped.Filial.CNPJ.Trim(), "X990", "", "1990", registro);
        }

        static public void Monta9001(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                string registro = "|9001";
                registro += "|0|";
                // Tipo Y001 sorts before the 9900 rows (Tipo Y900) under the same "Y" plus CNPJ
                // prefix.
                tabLinhas.Rows.Add("Y" + sped.Filial.CNPJ.Trim(), "Y001", "0", "9001", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na montagem 9001 - Abertura do bloco 9 do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Closes the file. It writes one 9900 per distinct record code (Cont) with its line count,
        /// then 9900 lines for 9900, 9990 and 9999, then 9990 and 9999.
        /// </summary>
        static public void MontaBloco9(SpedContribuicao sped, DataTable tabLinhas)
        {
            try
            {
                //Encerramento Bloco 9
                DataTable wdtblocos = new DataTable();
                // Holds one row per distinct record code with its line count. It is filled before
                // any block 9 line is added, so 9900, 9990 and 9999 are not among the codes
                // counted here.
                wdtblocos.Columns.Add("Tipo", typeof(System.String));
                wdtblocos.Columns.Add("Quantidade", typeof(int));
                string quebra = "";
                DataView dv = tabLinhas.DefaultView;
                // Sorting by Cont makes equal codes adjacent, so a change from the previous code
                // marks a new code to count.
                dv.Sort = "Cont";
                // This sets Sort on tabLinhas.DefaultView. Fluxo sets a new Sort on the same view
                // before its own ToTable.
                DataTable sortTable = dv.ToTable();
                int n = 0;
                for (int n1 = 0; n1 < sortTable.Rows.Count; n1++)
                {
                    n = 0;
                    string bloco = sortTable.Rows[n1]["Cont"].ToString().Trim();
                    if (!bloco.Equals(quebra))
                    {
                        // GetTotalRegBlocos counts matching Cont values in tabLinhas through its
                        // own DataView, so the sorted copy only serves to visit each code once.
                        // Example: Cont values 0000, 0001, 0150, 0150 give the rows (0000, 1),
                        // (0001, 1) and (0150, 2).
                        n = GetTotalRegBlocos(tabLinhas, bloco);
                        wdtblocos.Rows.Add(bloco, n);
                    }
                    quebra = bloco;
                }


                string registro = "";
                // wcont counts the 9900 lines written in the loop below and is then raised for the
                // fixed lines.
                int wcont = 0;


                for (int i1 = 0; i1 < wdtblocos.Rows.Count; i1++)
                {
                    string bloco = wdtblocos.Rows[i1]["Tipo"].ToString().Trim();
                    int qtde = int.Parse(wdtblocos.Rows[i1]["Quantidade"].ToString());
                    registro = "|9900";
                    registro += "|" + bloco;
                    registro += "|" + qtde.ToString() + "|";
                    // Each 9900 row stores its own text as Variavel and the counted code as Cont.
                    // Under Tipo Y900 the final sort orders these lines by their text, which means
                    // by record code.
                    tabLinhas.Rows.Add("Y" + sped.Filial.CNPJ.Trim(), "Y900", registro, bloco, registro);
                    wcont++;
                }

                int totReg9 = 2;

                for (int i1 = 0; i1 < tabLinhas.Rows.Count; i1++)
                {
                    string bloco = tabLinhas.Rows[i1]["Cont"].ToString().Trim();
                    if (bloco.StartsWith("9"))
                    {
                        totReg9++;
                    }
                }

                // Adds the three 9900 lines written just below. With 20 counted codes this line
                // reports "|9900|9900|23|".
                wcont += 3;
                registro = "|9900";
                registro += "|9900";
                registro += "|" + wcont.ToString() + "|";
                // Prefixo "Z" puts these rows after every "Y" row. All three share Tipo Z900, and
                // Variavel is the line text, so 9900 comes before 9990 and 9999.
                tabLinhas.Rows.Add("Z" + sped.Filial.CNPJ.Trim(), "Z900", registro, "9900", registro);

                registro = "|9900";
                registro += "|9990";
                registro += "|1|";
                tabLinhas.Rows.Add("Z" + sped.Filial.CNPJ.Trim(), "Z900", registro, "9900", registro);

                registro = "|9900";
                registro += "|9999";
                registro += "|1|";
                tabLinhas.Rows.Add("Z" + sped.Filial.CNPJ.Trim(), "Z900", registro, "9900", registro);

                // Adds three more to reach the 9990 total, continuing the example: 23 + 3 = 26.
                wcont += 3;
                registro = "|9990";
                registro += "|" + wcont.ToString() + "|";
                // Tipo Z990 sorts after Z900, and 9999 below uses Z999, so the file ends with 9990
                // and then 9999.
                tabLinhas.Rows.Add("Z" + sped.Filial.CNPJ.Trim(), "Z990", registro, "9990", registro);

                // Adds one for the 9999 line itself, which is not in the table yet.
                int wcontgeral = tabLinhas.Rows.Count + 1;
                registro = "|9999";
                registro += "|" + wcontgeral.ToString() + "|";
                tabLinhas.Rows.Add("Z" + sped.Filial.CNPJ.Trim(), "Z999", registro, "9999", registro);
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha no encerramento do bloco 9 do sped contribuição.\n" + er.Message);
            }
        }

        #endregion

        #region informações básicas

        /// <summary>
        /// Selects the notes of the period. Exits (SAI, STF) are filtered by issue date; entries
        /// (ENT, ETF) by entry date, and ENT excludes NFC-e. The end date takes the time 23:59:59
        /// so the whole last day is included. FiliaisLista "*" means every branch. Only series
        /// flagged federal, state or municipal are included.
        /// </summary>
        static public DataTable GetNotas(SpedContribuicao sped)
        {
            try
            {
                string wwhere = "";
                if (!(sped.FiliaisLista.Trim().Equals("*")))
                {
                    // GetWhere builds the branch filter on MV.Filial from FiliaisLista. Its text
                    // is inserted as is between the series condition and the date block.
                    wwhere += Persistencia._Util.UtilPersistencia.GetWhere("MV.Filial", sped.FiliaisLista);
                }

                string wsql = "";

                wsql += " select  ";
                wsql += "   MV.Seq,   ";
                // Inutilizacoes holds the number of a matching inutilization row with operation
                // 04, or 0 when there is none. MontaC100 tests it against 0.
                wsql += "   coalesce(MVInutilizacoes.Numero, 0) as Inutilizacoes,  ";
                // A note with no installments counts 0 here, and its first due date falls back to
                // the database's current date.
                wsql += "   (select count(*) from Contas where Contas.SeqNota = MV.Seq) as Prestacoes,  ";
                wsql += "   (select coalesce(min(Contas.DataVencimento), getdate()) from Contas where Contas.SeqNota = MV.Seq) as PrimeiroVencimento,  ";
                // Freight, insurance and other expenses add only expenses flagged "D". The
                // coalesce gives 0 when there are none.
                wsql += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
                wsql += "   where Despesas.Codigo = MVDespesas.Codigo  ";
                wsql += "     and Despesas.Tipo = 'FRETE'  ";
                wsql += "     and MVDespesas.SeqNota = MV.Seq    ";
                wsql += "     and MVDespesas.FlagDentroFora = 'D') as Frete,  ";
                wsql += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
                wsql += "   where Despesas.Codigo = MVDespesas.Codigo  ";
                wsql += "     and Despesas.Tipo = 'SEGURO'  ";
                wsql += "     and MVDespesas.SeqNota = MV.Seq    ";
                wsql += "     and MVDespesas.FlagDentroFora = 'D') as Seguro,  ";
                wsql += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
                wsql += "   where Despesas.Codigo = MVDespesas.Codigo  ";
                wsql += "     and Despesas.Tipo not in ('SEGURO', 'FRETE')  ";
                wsql += "     and MVDespesas.Seqnota = MV.Seq    ";
                wsql += "     and MVDespesas.FlagDentroFora = 'D') as 'OutrasDespesas',   ";
                // The book text and observation come from left joins and default to '' when the
                // note has none.
                wsql += "  coalesce(LFTextos.Descricao, '') as LFTexto,    ";
                wsql += "  coalesce(LFObservacoes.Descricao, '') as LFObservacao   ";
                // Series is joined through the where clause (mv.Serie = Series.Codigo), so a note
                // whose series has no row in Series is left out.
                wsql += "   from Series, MV  ";
                wsql += "    left join MVInutilizacoes  ";
                wsql += "            on MV.Filial = MVInutilizacoes.Filial  ";
                wsql += "           and MV.Numero = MVInutilizacoes.Numero  ";
                wsql += "           and MV.Serie  = MVInutilizacoes.Serie ";
                wsql += "           and MVInutilizacoes.Operacao = '04' ";
                wsql += "     left join MVInformacoesAdicionais  ";
                wsql += "            on MV.Seq = MVInformacoesAdicionais.SeqNota ";
                wsql += "     left join LFTextos ";
                wsql += "            on MV.CodTextoLivroFiscal = LFTextos.Codigo ";
                wsql += "     left join LFObservacoes ";
                wsql += "            on MV.CodTextoInfFisco = LFObservacoes.codigo ";
                wsql += " where mv.Serie = Series.Codigo ";
                wsql += " and (Series.Federal = 'S' or Series.Estadual = 'S' or Series.Municipal = 'S') ";
                wsql += wwhere;
                wsql += "  and ( ";
                // Each Fato has its own date column: the emission date for SAI and STF, and the
                // entry/exit date for ENT and ETF. A note with any other Fato is never selected.
                wsql += "    (MV.Fato = 'SAI' and MV.DataEmissao between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "') or ";
                wsql += "    (MV.Fato = 'ENT' and MV.DataEntSai  between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "' AND MV.EspecieNota <> 'NFCE') or ";
                wsql += "    (MV.Fato = 'STF' and MV.DataEmissao between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "') or ";
                wsql += "    (MV.Fato = 'ETF' and MV.DataEntSai  between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "')  ";
                wsql += "    ) ";

                DataSet ds = new DataSet();
                PesquisaDAL.Pesquisar(wsql, ds);

                // Only the first table of the DataSet filled by PesquisaDAL.Pesquisar is returned.
                return ds.Tables[0];

            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na coleta de notas do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Returns the distinct branch codes that have notes in the period, using the same four
        /// Fato and date rules as GetNotas but without the series filter, ordered by the first
        /// column.
        /// </summary>
        static public DataTable GetFiliais(SpedContribuicao sped)
        {
            try
            {
                string wwhere = "";
                if (!(sped.FiliaisLista.Trim().Equals("*")))
                {
                    wwhere += Persistencia._Util.UtilPersistencia.GetWhere("MV.Filial", sped.FiliaisLista);
                }


                string wsql = "";
                wsql += "Select distinct MV.Filial from MV Where ";
                wsql += "  ( ";
                wsql += "    (MV.Fato = 'SAI' and MV.DataEmissao between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "') or ";
                wsql += "    (MV.Fato = 'ENT' and MV.DataEntSai  between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "' AND MV.EspecieNota <> 'NFCE') or ";
                wsql += "    (MV.Fato = 'STF' and MV.DataEmissao between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "') or ";
                wsql += "    (MV.Fato = 'ETF' and MV.DataEntSai  between '" + sped.DataInicial.ToString("yyyyMMdd") + "' and '" + sped.DataFinal.ToString("yyyyMMdd 23:59:59") + "')  ";
                wsql += "   ) ";
                // The branch filter comes after the closing parenthesis of the date block.
                wsql += wwhere;
                wsql += " order by 1 ";

                DataSet ds = new DataSet();
                PesquisaDAL.Pesquisar(wsql, ds);

                return ds.Tables[0];
            }
            catch (Exception er)
            {
                throw new Exception("SpedContribuicaoDAL - Falha na coleta de notas do sped contribuição.\n" + er.Message);
            }
        }

        /// <summary>
        /// Lists own-issued (FlagEmissao P) non-service notes of one branch in the period, SAI by
        /// emission date and ENT by entry/exit date, whose items appear in MVItensReferenciados,
        /// together with participant columns from Clifor.
        /// </summary>
        static public DataTable GetReferenciadas(string filial, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += " select  ";
            wsql += "  MV.Filial,   ";
            wsql += "  MV.Seq,   ";
            wsql += "  MV.DataEmissao,   ";
            wsql += "  MV.Serie,   ";
            wsql += "  MV.Subserie,   ";
            wsql += "  MV.Numero,   ";
            wsql += "  MV.Fato,   ";
            wsql += "  MV.FlagEmissao,  ";
            wsql += "  Clifor.Codigo,   ";
            wsql += "  MV.Status,  ";
            wsql += "  MV.ProtocoloNfe,  ";
            wsql += "  MVReferenciadas.Seq as SeqReferenciada,  ";
            wsql += "  MVReferenciadas.DataEmissao as DataEmissaoReferenciada,  ";
            wsql += "  MVReferenciadas.Serie as SerieReferenciada,  ";
            wsql += "  MVReferenciadas.Subserie as SubserieReferenciada,  ";
            wsql += "  MVReferenciadas.Numero as NumeroReferenciada,  ";
            wsql += "  MVReferenciadas.Fato as FatoReferenciada,  ";
            wsql += "  MVReferenciadas.FlagEmissao as FlagEmissaoReferenciada,  ";
            wsql += "  MVReferenciadas.Status as StatusReferenciada,  ";
            wsql += "  MVReferenciadas.ProtocoloNFe as ProtocoloNFeReferenciada,  ";
            wsql += "  MVReferenciadas.EspecieNota as EspecieNotaReferenciada,  ";
            wsql += "  Clifor.Codigo,  ";
            wsql += "  Clifor.Estado,   ";
            wsql += "  Clifor.CodigoMunicipio,   ";
            wsql += "  Clifor.Pessoa,   ";
            wsql += "  Clifor.CNPJ,   ";
            wsql += "  Clifor.InscEstadual,   ";
            wsql += "  Clifor.InscMunicipal,   ";
            wsql += "  Clifor.Nome,  ";
            wsql += "  Clifor.EnderecoNumero,   ";
            wsql += "  Clifor.Enderecocomplemento,  ";
            wsql += "  Clifor.Endereco,   ";
            wsql += "  Clifor.Bairro,   ";
            wsql += "  Clifor.Pais,  ";
            wsql += "  coalesce(MVInformacoesAdicionais.CodTextoFisco, '') as CodTextoFisco,  ";
            wsql += "  coalesce(MVInformacoesAdicionais.TextoInfFisco, '') as TextoInfFisco  ";
            wsql += "  from Series, MVItens, MV MVReferenciadas, MV  ";
            wsql += "       left join MVInformacoesAdicionais   ";
            wsql += "              on MV.Seq = MVInformacoesAdicionais.SeqNota  ";
            wsql += "       left join MVClifor  ";
            wsql += "               on MV.Seq = MVClifor.SeqNota  ";
            wsql += "       left join Clifor    ";
            wsql += "              on Clifor.Codigo = MVClifor.Clifor  ";
            wsql += "       left join MVClifor    MVClifor1   ";
            wsql += "               on MVClifor1.SeqNota = MVClifor.SeqNota  ";
            wsql += "       left join Clifor Clifor1    ";
            wsql += "               on MVClifor1.Clifor = Clifor1.Codigo  ";
            wsql += " where MV.EspecieNota not like 'NFS%' ";
            // Single quotes in the branch code are doubled so the value stays inside its SQL
            // literal.
            wsql += "   and MV.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";
            wsql += "  and ( ";
            wsql += "    (MV.Fato = 'SAI' and MV.DataEmissao between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "') or ";
            wsql += "    (MV.Fato = 'ENT' and MV.DataEntSai  between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "')  ";
            wsql += "    ) ";
            wsql += " and Series.Estadual  = 'S' ";
            wsql += "  and MV.FlagEmissao = 'P'  ";
            wsql += "  and MVItens.SeqNota = MV.Seq  ";
            wsql += "  and MVItens.Seq in (select ref.Item from MVItensReferenciados ref)  ";
            wsql += "  and MVReferenciadas.Seq = MVItens.Seq  ";
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Lists inutilizations with justification 05 for one branch in a date range. The left join
        /// brings MV.Numero when an own-issued note (FlagEmissao P) has the same branch, series and
        /// number; otherwise that column is null.
        /// </summary>
        static public DataTable GetInutilizadas(string filial, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += " select ";
            wsql += " MVInutilizacoes.Serie, ";
            wsql += " MVInutilizacoes.Numero, ";
            wsql += " MVInutilizacoes.Data, ";
            wsql += " MVInutilizacoes.Operacao, ";
            wsql += " MVInutilizacoes.Justificativa, ";
            wsql += " MV.Numero, ";
            wsql += " MVInutilizacoes.Justificativa ";
            wsql += " from MVInutilizacoes ";
            wsql += "   left join MV ";
            wsql += "          on MV.Filial = MVInutilizacoes.Filial ";
            wsql += "         and MV.Numero = MVInutilizacoes.Numero ";
            wsql += "         and MV.Serie = MVInutilizacoes.Serie ";
            wsql += "         and MV.FlagEmissao = 'P' ";
            wsql += "  where MVInutilizacoes.Justificativa = '05' ";
            wsql += "   and MVInutilizacoes.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";
            wsql += "    and MVInutilizacoes.Data between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "' ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        static public DataTable GetLFApuracoes(string filial, DateTime data)
        {
            // The month is zero-padded to two digits and joined with the year as yyyyMM, then "01"
            // is appended. A date in month 3 therefore gives yyyy0301, the first day of its month,
            // which is matched exactly for the given branch.
            string pmes = data.Month.ToString();
            if (data.Month < 10)
            {
                pmes = "0" + pmes;
            }
            string anoMes = data.Year.ToString() + pmes;
            string wsql = "";
            wsql += " select ";
            wsql += "   LFApuraImpostos.TipoImposto, ";
            wsql += "   LFApuraImpostos.Data, ";
            wsql += "   LFApuraImpostos.SaldoCredorAnt, ";
            wsql += "   LFApuraImpostos.DebitosExtraPur ";
            wsql += "   from LFApuraImpostos ";
            wsql += "   where LFApuraImpostos.Data = '" + anoMes + "01' ";
            wsql += "   and LFApuraImpostos.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Builds the same first-of-month date as GetLFApuracoes and returns the adjustment rows
        /// dated on it.
        /// </summary>
        static public DataTable GetLFAjustesApuracoes(string filial, DateTime data)
        {
            string pmes = data.Month.ToString();
            if (data.Month < 10)
            {
                pmes = "0" + pmes;
            }
            string anoMes = data.Year.ToString() + pmes;
            string wsql = "";
            wsql += " select ";
            wsql += "   LFAjustesApuracao.TipoImposto, ";
            wsql += "   LFAjustesApuracao.Codigo, ";
            wsql += "   LFAjustesApuracao.Data, ";
            wsql += "   LFAjustesApuracao.Descricao, ";
            wsql += "   LFAjustesApuracao.Valor, ";
            wsql += "   LFAjustesApuracao.UF ";
            wsql += "  from LFAjustesApuracao";
            wsql += " where LFAjustesApuracao.Data = '" + anoMes + "01' ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        static public DataTable GetValoresDeclaratorios(string filial, DateTime data)
        {
            string wsql = "";
            wsql += " select ";
            wsql += " LFValoresDeclaratorios.Codigo, ";
            wsql += " LFValoresDeclaratorios.Data, ";
            wsql += " LFValoresDeclaratorios.Descricao, ";
            wsql += " LFValoresDeclaratorios.Valor ";
            wsql += " from LFValoresDeclaratorios";
            // Matches the exact day given, not a range.
            wsql += " where LFValoresDeclaratorios.Data = '" + data.ToString("yyyyMMdd") + "' ";
            wsql += "   and LFValoresDeclaratorios.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Lists tax adjustments on state-series, non-service notes of one branch in the period,
        /// with product, note, participant and destination columns.
        /// </summary>
        static public DataTable GetAjustesImpostos(string filial, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += "  select ";
            wsql += "  MV.Filial, ";
            wsql += "  MVImpostosAjustes.CodAjFiscal, ";
            wsql += "  MVImpostosAjustes.DescricaoCompl, ";
            wsql += "  MVImpostosAjustes.Base, ";
            wsql += "  MVImpostosAjustes.Aliquota, ";
            wsql += "  MVImpostosAjustes.Valor, ";
            wsql += "  MVImpostos.Imposto, ";
            wsql += "  MVImpostosAjustes.Outros, ";
            wsql += "  MVImpostosAjustes.CodObs, ";
            wsql += "  coalesce(LFObservacoes.Descricao, '') as Descricao, ";
            wsql += "  Produtos.Codigo, ";
            wsql += "  Produtos.Nome, ";
            wsql += "  Produtos.Gtin, ";
            wsql += "  Produtos.Unidade, ";
            wsql += "  Produtos.Tipo, ";
            wsql += "  Produtos.NCM, ";
            wsql += "  Produtos.CEST, ";
            wsql += "  Produtos.EXTIPI, ";
            wsql += "  Produtos.CodServico, ";
            wsql += "  MV.Seq, ";
            wsql += "  MVItens.Seq, ";
            wsql += "  MVItens.Produto, ";
            wsql += "  MV.Numero, ";
            wsql += "  MV.Serie, ";
            wsql += "  MV.DataEmissao, ";
            wsql += "  MV.DataEntSai, ";
            wsql += "  MV.ProtocoloNFe, ";
            wsql += "  MV.Fato, ";
            wsql += "  MVItens.CFOP, ";
            wsql += "  MV.EspecieNota, ";
            wsql += "  MV.TextoInfFisco, ";
            wsql += "  coalesce(Clifor.Codigo, '') as CliforCodigo, ";
            wsql += "  coalesce(Clifor.Estado, 'MG') as CliforEstado,  ";
            wsql += "  coalesce(FiliaisDestino.Codigo, '') as FilialDestinoCodigo, ";
            wsql += "  coalesce(FiliaisDestino.Estado, 'MG') as FilialDestinoEstado  ";
            wsql += " from MVImpostosAjustes ";
            wsql += "    left join MVImpostos  ";
            wsql += "      on MVImpostos.Seq = MVImpostosAjustes.SeqMVImposto  ";
            // This inner join on MVImpostos.SeqItem keeps only adjustments whose tax row was found
            // by the left join above.
            wsql += "    inner join MVItens ";
            wsql += "       on MVImpostos.SeqItem = MVItens.Seq ";
            wsql += "    inner join Produtos ";
            wsql += "       on MVItens.Produto = Produtos.Codigo ";
            wsql += "    inner join MV ";
            wsql += "       on MVItens.SeqNota = MV.Seq ";
            wsql += "    left join MVClifor ";
            wsql += "      on MV.Seq = MVClifor.SeqNota ";
            wsql += "    left join Clifor   ";
            wsql += "      on MVClifor.Clifor = Clifor.Codigo ";
            wsql += "    left join MVTransferencias ";
            wsql += "      on MV.Seq = MVTransferencias.SeqNota ";
            wsql += "    left join Filiais ";
            wsql += "      on MVTransferencias.Filial = Filiais.Codigo ";
            wsql += "    left join LFObservacoes  ";
            wsql += "      on LFObservacoes.Codigo = MVImpostosAjustes.CodObs ";
            wsql += "    inner join Series ";
            wsql += "       on MV.Serie = Series.Codigo ";
            wsql += " where Series.Estadual  = 'S'   ";
            wsql += " and MV.EspecieNota  not like 'NFS%' ";
            wsql += "   and MV.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";
            // The same four Fato and date rules as GetNotas, without the NFCE exclusion for
            // entries.
            wsql += "  and ( ";
            wsql += "    (MV.Fato = 'SAI' and MV.DataEmissao between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "') or ";
            wsql += "    (MV.Fato = 'ENT' and MV.DataEntSai  between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "') or ";
            wsql += "    (MV.Fato = 'STF' and MV.DataEmissao between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "') or ";
            wsql += "    (MV.Fato = 'ETF' and MV.DataEntSai  between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "')  ";
            wsql += "    ) ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        static public DataTable GetGuiasDAE(string filial, DateTime data)
        {
            string wsql = "";
            wsql += " select ";
            wsql += " LFGuiasDAE.NumDAE, ";
            wsql += " LFGuiasDAE.NumProcesso, ";
            wsql += " LFGuiasDAE.IndProcesso, ";
            wsql += " LFGuiasDAE.DescProcesso, ";
            wsql += " LFGuiasDAE.CodObservacao, ";
            wsql += " LFGuiasDAE.TipoImposto ";
            wsql += " from LFGuiasDAE ";
            // Exact-date match on LFGuiasDAE.Data for one branch.
            wsql += " where LFGuiasDAE.Data = '" + data.ToString("yyyyMMdd") + "' ";
            wsql += "   and LFGuiasDAE.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];

        }

        static public DataTable GetGuiasImpostos(string filial, DateTime data)
        {
            string wsql = "";
            wsql += " select ";
            wsql += "   LFGuiasImpostos.TipoImposto, ";
            wsql += "   LFGuiasImpostos.CodObrigacoes, ";
            wsql += "   LFGuiasImpostos.CodReceita, ";
            wsql += "   LFGuiasImpostos.NumProcesso, ";
            wsql += "   LFGuiasImpostos.IndProcesso, ";
            wsql += "   LFGuiasImpostos.DataVencto, ";
            wsql += "   LFGuiasImpostos.ValorObrig, ";
            wsql += "   LFGuiasImpostos.DescProcesso, ";
            wsql += "   LFGuiasImpostos.TxtComplementar, ";
            wsql += "   LFGuiasImpostos.MesRef, ";
            wsql += "   LFGuiasImpostos.UF";
            wsql += "  from LFGuiasImpostos ";
            // Excludes ICMR rows, and GetGuiasImpostosST selects exactly those, so the two methods
            // split a month's rows by TipoImposto.
            wsql += " where LFGuiasImpostos.TipoImposto <> 'ICMR' ";
            // MesRef is matched against the full yyyyMMdd text of data, so the caller must pass
            // the same day that is stored in MesRef.
            wsql += "   and LFGuiasImpostos.MesRef = '" + data.ToString("yyyyMMdd") + "' ";
            wsql += "   and LFGuiasImpostos.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        static public DataTable GetGuiasImpostosST(string filial, DateTime data)
        {
            string wsql = "";
            wsql += " select ";
            wsql += "   LFGuiasImpostos.TipoImposto, ";
            wsql += "   LFGuiasImpostos.CodObrigacoes, ";
            wsql += "   LFGuiasImpostos.CodReceita, ";
            wsql += "   LFGuiasImpostos.NumProcesso, ";
            wsql += "   LFGuiasImpostos.IndProcesso, ";
            wsql += "   LFGuiasImpostos.DataVencto, ";
            wsql += "   LFGuiasImpostos.ValorObrig, ";
            wsql += "   LFGuiasImpostos.DescProcesso, ";
            wsql += "   LFGuiasImpostos.TxtComplementar, ";
            wsql += "   LFGuiasImpostos.MesRef, ";
            wsql += "   LFGuiasImpostos.UF";
            wsql += "  from LFGuiasImpostos ";
            // Only ICMR rows, the complement of GetGuiasImpostos.
            wsql += " where LFGuiasImpostos.TipoImposto = 'ICMR' ";
            wsql += "   and LFGuiasImpostos.MesRef = '" + data.ToString("yyyyMMdd") + "' ";
            wsql += "   and LFGuiasImpostos.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        static public DataTable GetEstados()
        {
            string wsql = "";
            wsql += " select ";
            wsql += "    FiliaisEstados.Estado ";
            // No filter: every row of FiliaisEstados is returned.
            wsql += "  from FiliaisEstados ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        static public DataTable GetFormContingencia(string filial, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += " select ";
            wsql += "     MVFormContingencia.Serie, ";
            wsql += "     MVFormContingencia.NumInicFormSeg, ";
            wsql += "     MVFormContingencia.NumFinFormSeg, ";
            wsql += "     MVFormContingencia.Autorizacao, ";
            wsql += "     MVFormContingencia.Dispositivo, ";
            wsql += "     MVFormContingencia.Inutilizado ";
            wsql += "  from MVFormContingencia ";
            // DataConting must fall in the range, with the last day included through 23:59:59.
            wsql += " where MVFormContingencia.DataConting between '" + dataInferior.ToString("yyyyMMdd") + "'  and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "' ";
            wsql += "   and MVFormContingencia.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        static public DataTable GetComplementoNotasImportacao(string filial, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += " select ";
            wsql += "     MV.Seq, ";
            wsql += "     MVDI.TipoDI, ";
            wsql += "     MVDI.NumeroDI, ";
            wsql += "     MVDI.Drawback, ";
            wsql += "     MVImpostos.Imposto, ";
            wsql += "     MVImpostos.Valor ";
            wsql += " from MV ";
            wsql += "     inner join MVItens    on MV.Seq = MVItens.SeqNota ";
            wsql += "     inner join MVImpostos on MVItens.Seq = MVImpostos.SeqItem ";
            wsql += "     inner join MVDI on mv.seq = mvdi.seqnota ";
            wsql += " where MV.EspecieNota not like 'NFS%' ";
            // Only items with a CFOP starting with 3 and PIS or COFINS taxes are kept. CST is
            // compared as text, so the between test follows string order.
            wsql += "   and MVItens.CFOP like '3%' ";
            wsql += "   and MVImpostos.Imposto IN('PIS', 'COFINS') ";
            wsql += "   and MVImpostos.CST between '150' and '156' ";
            wsql += "   and MV.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";
            wsql += "   and((MV.Fato = 'SAI' and MV.DataEmissao between '" + dataInferior.ToString("yyyyMMdd") + "'  and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "') or ";
            wsql += "       (MV.Fato = 'ENT' and MV.DataEntSai between '" + dataInferior.ToString("yyyyMMdd") + "'  and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "') ";
            wsql += "  )  ";
            // Grouping by every selected column collapses duplicate rows produced by the joins.
            wsql += "  group by MV.Seq, MVDI.TipoDI, MVDI.NumeroDI, MVDI.Drawback , MVImpostos.Imposto, MVImpostos.Valor ";


            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Sums Contas.Valor per wallet (Carteiras) for accounts issued in the range whose species
        /// has MeioPagamento 03 or 99. Grouping also by MeioPagamento splits one wallet's total
        /// into one row per means of payment.
        /// </summary>
        static public DataTable GetCartaoCreditoMeioPagamento(string filial, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += " select distinct ";
            wsql += "     Carteiras.Codigo, ";
            wsql += "     Carteiras.Nome, ";
            wsql += "     Carteiras.CNPJ, ";
            wsql += "     Carteiras.InscEst, ";
            wsql += "     Carteiras.Endereco, ";
            wsql += "     Carteiras.Bairro, ";
            wsql += "     Carteiras.Cidade, ";
            wsql += "     Carteiras.CEP, ";
            wsql += "     Carteiras.Estado, ";
            wsql += "     Carteiras.Pais, ";
            wsql += "     sum(Contas.Valor), ";
            wsql += "     Especies.MeioPagamento, ";
            wsql += "     coalesce(Paises.Codigo, ''), ";
            wsql += "     coalesce(Carteiras.CodigoMunicipio, ' ') ";
            wsql += "  from Contas ";
            wsql += "     inner join Carteiras on Contas.Carteira = Carteiras.Codigo ";
            wsql += "     inner join Especies  on Contas.Especie = Especies.codigo ";
            // The inner join with Paises drops wallets whose country code has no row in Paises.
            wsql += "     inner join Paises    on Carteiras.Pais = Paises.Codigo ";
            wsql += "  where Contas.DataEmissao  between '" + dataInferior.ToString("yyyyMMdd") + "'  and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "' ";
            wsql += "     and Especies.MeioPagamento in ('03', '99') ";
            wsql += "   and Contas.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";
            wsql += "  group by Carteiras.Codigo, Carteiras.Nome, Carteiras.CNPJ, Carteiras.InscEst, Carteiras.Endereco, Carteiras.Bairro, Carteiras.Cidade, ";
            wsql += "     Carteiras.CEP, Carteiras.Estado, Carteiras.Pais, Especies.MeioPagamento, Paises.Codigo, Carteiras.CodigoMunicipio ";


            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];

        }

        /// <summary>
        /// Same filters as GetCartaoCreditoMeioPagamento, but MeioPagamento is neither selected nor
        /// grouped, so each wallet gets a single total.
        /// </summary>
        static public DataTable GetCartaoCredito(string filial, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += " select distinct ";
            wsql += "     Carteiras.Codigo, ";
            wsql += "     Carteiras.Nome, ";
            wsql += "     Carteiras.CNPJ, ";
            wsql += "     Carteiras.InscEst, ";
            wsql += "     Carteiras.Endereco, ";
            wsql += "     Carteiras.Bairro, ";
            wsql += "     Carteiras.Cidade, ";
            wsql += "     Carteiras.CEP, ";
            wsql += "     Carteiras.Estado, ";
            wsql += "     Carteiras.Pais, ";
            wsql += "     sum(Contas.Valor), ";
            wsql += "     coalesce(Paises.Codigo, ''), ";
            wsql += "     coalesce(Carteiras.CodigoMunicipio, ' ') ";
            wsql += "  from Contas ";
            wsql += "     inner join Carteiras on Contas.Carteira = Carteiras.Codigo ";
            wsql += "     inner join Especies  on Contas.Especie = Especies.codigo ";
            wsql += "     inner join Paises    on Carteiras.Pais = Paises.Codigo ";
            wsql += "  where Contas.DataEmissao  between '" + dataInferior.ToString("yyyyMMdd") + "'  and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "' ";
            wsql += "     and Especies.MeioPagamento in ('03', '99') ";
            wsql += "   and Contas.Filial = '" + filial.Trim().Replace("'", "''") + "'  ";
            wsql += "  group by Carteiras.Codigo, Carteiras.Nome, Carteiras.CNPJ, Carteiras.InscEst, Carteiras.Endereco, Carteiras.Bairro, Carteiras.Cidade, ";
            wsql += "     Carteiras.CEP, Carteiras.Estado, Carteiras.Pais, Paises.Codigo, Carteiras.CodigoMunicipio ";

            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Union of two selects. The first returns asset movements of the CIAP calculation dated
        /// dataCalculo. The second returns assets written off in the range, with zero ICMS values
        /// and type PE or AT depending on VrVenda.
        /// </summary>
        static public DataTable GetCIAP(string filial, DateTime dataCalculo, DateTime dataInferior, DateTime dataSuperior)
        {
            string wsql = "";
            wsql += " select ";
            wsql += "   PatBensCIAP.CodigoSped,  ";
            wsql += "   PatBensCIAP.QteParcelas, ";
            wsql += "   PatBensCIAP.VrICMS, ";
            wsql += "   PatBensCIAP.VrICMSST, ";
            wsql += "   PatBensCIAP.VrICMSFrete, ";
            wsql += "   PatBensCIAP.VrICMSDif, ";
            wsql += "   PatBensCIAPCalc.Data, ";
            wsql += "   PatBensCIAPMov.Tipo, ";
            wsql += "   PatBensCIAPMov.Parcela, ";
            wsql += "   PatBensCIAPMov.VrParcela, ";
            wsql += "   PatBensCIAP.TipoMov, ";
            wsql += "   PatBensCIAP.NFESerie,  ";
            wsql += "   PatBensCIAP.NFENumero, ";
            wsql += "   PatBensCIAP.NFEChave, ";
            wsql += "   PatBensCIAP.NFEData, ";
            wsql += "   PatBensCIAP.NFEItem, ";
            wsql += "   PatBens.Descricao, ";
            wsql += "   PatBens.Caracteristica, ";
            wsql += "   PatBens.DataBaixa, ";
            wsql += "   PatBens.VrVenda, ";
            wsql += "   PatBensAvaliacoes.MesesVida, ";
            wsql += "   PatBens.CCusto, ";
            wsql += "   CCustos.Nome, ";
            wsql += "   (Select b.Codigo from PatBens b where b.Codigo = PatBens.Agregador) as codPrinc, ";
            wsql += "   ContContas.Codigo, ";
            wsql += "   ContContas.Nome, ";
            wsql += "   ContContas.Grau, ";
            wsql += "   ContContas.Tipo, ";
            wsql += "   Clifor.Codigo, ";
            wsql += "   Clifor.Nome, ";
            wsql += "   Clifor.CNPJ, ";
            wsql += "   Clifor.InscEstadual, ";
            wsql += "   Clifor.Pessoa, ";
            wsql += "   Clifor.CodigoMunicipio, ";
            wsql += "   Clifor.Doc, ";
            wsql += "   Clifor.TipoDoc, ";
            wsql += "   Clifor.Endereco, ";
            wsql += "   Clifor.EnderecoNumero, ";
            wsql += "   Clifor.EnderecoComplemento, ";
            wsql += "   Clifor.Bairro, ";
            wsql += "   Clifor.Estado, ";
            wsql += "   Clifor.Pais, ";
            wsql += "   Coalesce(Paises.Codigo, ' '), ";
            wsql += "   Produtos.Codigo, ";
            wsql += "   Produtos.Nome, ";
            wsql += "   Produtos.Gtin, ";
            wsql += "   Produtos.Unidade, ";
            wsql += "   Produtos.Tipo, ";
            wsql += "   Produtos.NCM, ";
            wsql += "   Produtos.EXTIPI, ";
            wsql += "   Produtos.Cest, ";
            wsql += "   coalesce((select MVItens.Quantidade ";
            wsql += "               from MVItens ";
            wsql += "                    inner join MV ";
            wsql += "                            on MV.Seq = MVItens.SeqNota ";
            wsql += "               where MV.ProtocoloNFe = PatBensCIAP.NFEChave ";
            wsql += "                 and MVItens.Item = PatBensCIAP.NFEItem ";
            wsql += "                 and MV.Serie = PatBensCIAP.NFESerie ";
            wsql += "                 and MV.Numero = PatBensCIAP.NFENumero), 0) as Quantnf, ";
            wsql += "   coalesce((select MVItens.Unidade ";
            wsql += "               from MVItens ";
            wsql += "                    inner join MV ";
            wsql += "                       on MV.Seq = MVItens.SeqNota ";
            wsql += "               where MV.ProtocoloNFe = PatBensCIAP.NFEChave ";
            wsql += "                 and MVItens.Item = PatBensCIAP.NFEItem ";
            wsql += "                 and MV.Serie = PatBensCIAP.NFESerie ";
            wsql += "                 and MV.Numero = PatBensCIAP.NFENumero), Produtos.Unidade) as UNDnf ";
            wsql += "   from PatBens ";
            wsql += "     inner join PatBensCIAP ";
            wsql += "        on PatBensCIAP.Bem = PatBens.Codigo ";
            wsql += "     inner join PatBensCIAPMov ";
            wsql += "        on PatBensCiap.Bem = PatBensCIAPMov.Bem ";
            wsql += "     inner join PatBensCIAPCalc ";
            wsql += "        on PatBensCIAPCalc.Seq = PatBensCIAPMov.SeqCiapCalc ";
            wsql += "     inner join PatBensAvaliacoes ";
            wsql += "        on PatBensAvaliacoes.Bem = PatBens.Codigo ";
            wsql += "       and PatBensAVALIACOES.tipo = 'AQ' ";
            wsql += "     inner join CCustos ";
            wsql += "        on CCustos.Codigo = PatBens.CCusto ";
            wsql += "     inner join Filiais ";
            wsql += "        on Filiais.Codigo = PatBens.Filial ";
            wsql += "     left join ContContasVinculadas ";
            wsql += "       on ContContasVinculadas.Codigo = PatBens.Codigo ";
            wsql += "      and ContContasVinculadas.Plano = Filiais.PlanoOficial ";
            wsql += "     left join ContContas ";
            wsql += "       on ContContas.Codigo = ContContasVinculadas.Conta ";
            wsql += "     left join Clifor ";
            wsql += "       on Clifor.codigo = PatBens.Fornecedor ";
            wsql += "     left join Produtos ";
            wsql += "       on Produtos.Codigo = PatBens.Produto ";
            wsql += "    inner join Paises ";
            wsql += "       on Paises.Codigo = Clifor.Pais ";
            wsql += "  where PatBensCIAPCalc.Data = '" + dataCalculo.ToString("yyyyMMdd") + "' ";
            wsql += "   and PatBensCIAPCalc.Filial = '" + filial.Trim().Replace("'", "''") + "' ";
            wsql += "     and (PatBens.DataBaixa is null or PatBens.DataBaixa >= + '" + dataCalculo.ToString("yyyyMMdd") + "') ";
            // UNION ALL pairs columns by position, so both selects must keep the same number of
            // columns in the same order. A column added to one select needs its counterpart in the
            // other.
            wsql += " union all ";
            wsql += " select ";
            wsql += "   PatBensCIAP.CodigoSped,  ";
            wsql += "   PatBensCIAP.QteParcelas, ";
            wsql += "   0 as VrICMS,  ";
            wsql += "   0 as VrICMSST, ";
            wsql += "   0 as VrICMSFrete, ";
            wsql += "   0 as VrICMSDif, ";
            wsql += "   PatBensCIAPCalc.Data, ";
            // Written-off assets with VrVenda 0 get PE; any other value gives AT.
            wsql += "   case ";
            wsql += "      when PatBens.VrVenda = 0 then 'PE' ";
            wsql += "   else 'AT' ";
            wsql += "   end as Tipo,  ";
            wsql += "   0 as Parcela, ";
            wsql += "   0 as VrParcela, ";
            wsql += "   PatBensCIAP.TipoMov, ";
            wsql += "   MV.Serie, ";
            wsql += "   MV.Numero, ";
            wsql += "   cast(MV.ProtocoloNFe as char(44)) as chave, ";
            wsql += "   MV.DataEmissao, ";
            wsql += "   cast(MVItens.Item as decimal(4, 0)) as Item, ";
            wsql += "   PatBens.Descricao, ";
            wsql += "   PatBens.Caracteristica, ";
            wsql += "   PatBens.DataBaixa, ";
            wsql += "   PatBens.VrVenda, ";
            wsql += "   PatBensAvaliacoes.MesesVida, ";
            wsql += "   PatBens.CCusto, ";
            wsql += "   CCustos.Nome, ";
            wsql += "   (Select b.Codigo from PatBens b where b.Codigo = PatBens.Agregador) as codPrinc, ";
            wsql += "   ContContas.Codigo, ";
            wsql += "   ContContas.Nome, ";
            wsql += "   ContContas.Grau, ";
            wsql += "   ContContas.Tipo, ";
            wsql += "   Clifor.Codigo, ";
            wsql += "   Clifor.Nome, ";
            wsql += "   Clifor.CNPJ, ";
            wsql += "   Clifor.InscEstadual, ";
            wsql += "   Clifor.Pessoa, ";
            wsql += "   Clifor.CodigoMunicipio, ";
            wsql += "   Clifor.Doc, ";
            wsql += "   Clifor.TipoDoc, ";
            wsql += "   Clifor.Endereco, ";
            wsql += "   Clifor.EnderecoNumero, ";
            wsql += "   Clifor.EnderecoComplemento, ";
            wsql += "   Clifor.Bairro, ";
            wsql += "   Clifor.Estado, ";
            wsql += "   Clifor.Pais, ";
            wsql += "   coalesce(Paises.Codigo, 'BRASIL'), ";
            wsql += "   Produtos.Codigo, ";
            wsql += "   Produtos.Nome, ";
            wsql += "   Produtos.Gtin, ";
            wsql += "   Produtos.Unidade, ";
            wsql += "   Produtos.Tipo, ";
            wsql += "   Produtos.NCM, ";
            wsql += "   Produtos.EXTIPI, ";
            wsql += "   Produtos.Cest, ";
            wsql += "   coalesce(MVItens.Quantidade, 0) as Quantnf, ";
            wsql += "   coalesce(MVItens.Unidade, Produtos.Unidade) as UNDnf ";
            wsql += " from PatBens ";
            wsql += "   inner join PatBensCIAP ";
            wsql += "      on PatBensCIAP.Bem = PatBens.Codigo ";
            wsql += "   inner join PatBensCIAPMov ";
            wsql += "      on PatBensCiap.Bem = PatBensCIAPMov.Bem ";
            wsql += "   inner join PatBensCIAPCalc ";
            wsql += "      on PatBensCIAPCalc.Seq = PatBensCIAPMov.SeqCiapCalc ";
            wsql += "   inner join PatBensAvaliacoes ";
            wsql += "      on PatBensAvaliacoes.Bem = PatBens.Codigo ";
            wsql += "     and PatBensAvaliacoes.Tipo = 'AQ' ";
            wsql += "   inner join CCustos ";
            wsql += "      on CCustos.Codigo = PatBens.CCusto ";
            wsql += "   inner join Filiais ";
            wsql += "      on Filiais.Codigo = PatBens.Filial ";
            // The parenthesized join looks for the item of an own-issued exit note for the asset's
            // product, issued on the write-off date. When none matches, the note and participant
            // columns are null, and the coalesce calls fall back to 0 and the product's unit.
            wsql += "   left join(MVItens ";
            wsql += "         inner join MV ";
            wsql += "            on MV.Seq = MVItens.SeqNota ";
            wsql += "         inner join MVClifor ";
            wsql += "            on MVClifor.SeqNota = MV.Seq ";
            wsql += "         inner join Clifor ";
            wsql += "            on Clifor.Codigo = MVClifor.Clifor ";
            wsql += "         inner join Paises ";
            wsql += "            on Paises.Codigo = Clifor.Pais ";
            wsql += "        ) on MVItens.Produto = PatBens.Produto ";
            wsql += "         and MV.DataEmissao = PatBens.DataBaixa ";
            wsql += "         and cast(MV.Fato as char(1)) = 'S' ";
            wsql += "         and MV.FlagEmissao = 'P' ";
            wsql += "    left join ContContasVinculadas ";
            wsql += "           on ContContasVinculadas.Codigo = PatBens.Codigo ";
            wsql += "          and ContContasVinculadas.Plano = Filiais.PlanoOficial ";
            wsql += "    left join ContContas ";
            wsql += "      on ContContas.Codigo = ContContasVinculadas.Conta ";
            wsql += "    left join Produtos ";
            wsql += "      on Produtos.Codigo = PatBens.Produto ";
            wsql += "  where PatBensCIAPCalc.Data = '" + dataCalculo.ToString("yyyyMMdd") + "' ";
            wsql += "   and PatBensCIAPCalc.Filial = '" + filial.Trim().Replace("'", "''") + "' ";
            wsql += "   and PatBens.DataBaixa between '" + dataInferior.ToString("yyyyMMdd") + "'  and '" + dataSuperior.ToString("yyyyMMdd 23:59:59") + "' ";


            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(wsql, ds);

            return ds.Tables[0];
        }

        #endregion

        #region Consistência

        /// <summary>
        /// Runs every check and joins their messages. An empty result means all checks passed.
        /// </summary>
        static public string Consistir(SpedContribuicao sped)
        {
            string mensagem = "";
            // Messages are appended in this fixed order, each ending with a newline, so the caller
            // receives them in the order of the checks.
            mensagem += ConsistirFilial(sped.Filial.Codigo);
            mensagem += ConsistirFinalidade(sped.Finalidade);
            mensagem += ConsistirContadorNome(sped.ContadorNome);
            mensagem += ConsistirContadorCPFCNPJ(sped.ContadorCPF);
            mensagem += ConsistirContadorCRC(sped.ContadorCRC);
            mensagem += ConsistirContadorCEP(sped.ContadorCEP);
            mensagem += ConsistirContadorEndereco(sped.ContadorEndereco);
            mensagem += ConsistirContadorNumero(sped.ContadorNumero);
            mensagem += ConsistirContadorComplemento(sped.ContadorComplemento);
            mensagem += ConsistirContadorBairro(sped.ContadorBairro);
            mensagem += ConsistirContadorTelefone(sped.ContadorTelefone);
            mensagem += ConsistirContadorCodMunicipio(sped.ContadorCodMunicipio);
            mensagem += ConsistirContadorEMail(sped.ContadorEMail);

            return mensagem;
        }

        static public string ConsistirFilial(string filial)
        {
            string mensagem = "";
            // FilialDAL.Existe decides validity, and the message repeats the code as given.
            if (!FilialDAL.Existe(filial))
            {
                mensagem = "Filial inválida. " + filial + Environment.NewLine;
            }
            return mensagem;
        }

        static public string ConsistirFinalidade(string finalidade)
        {
            string mensagem = "";
            // A non-empty result from ConsistirFaixa, called with
            // SpedContribuicao.FinalidadesValidas, makes the finalidade invalid.
            if (!Modelo._Util.Util.ConsistirFaixa(finalidade, Modelo.Fiscal.SpedContribuicao.FinalidadesValidas).Equals(""))
                mensagem = "Finalidade inválida.  " + finalidade + Environment.NewLine;

            return mensagem;
        }

        static public string ConsistirContadorNome(string contadorNome)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorNome, 60).Equals(""))
                mensagem = "Nome do contador inválido.  " + contadorNome + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorCPFCNPJ(string contadorCPF)
        {
            string mensagem = "";
            // Monta0100 reads this same ContadorCPF value and puts it in the CNPJ field when it is
            // longer than 11 characters, otherwise in the CPF field.
            if (!Modelo._Util.Util.ConsistirAlfa(contadorCPF, 14).Equals(""))
                mensagem = "CPF/CNPJ do contador inválido.  " + contadorCPF + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorCRC(string contadorCRC)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorCRC, 15).Equals(""))
                mensagem = "CRC do contador inválido.  " + contadorCRC + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorCEP(string contadorCEP)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorCEP, 8).Equals(""))
                mensagem = "CEP do contador inválido.  " + contadorCEP + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorEndereco(string contadorEndereco)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorEndereco, 60).Equals(""))
                mensagem = "Endereço do contador inválido.  " + contadorEndereco + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorNumero(string contadorNumero)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorNumero, 10).Equals(""))
                mensagem = "Número do endereço do contador inválido.  " + contadorNumero + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorComplemento(string contadorComplemento)
        {
            string mensagem = "";
            // This is the only check here that calls ConsistirAlfaBranco instead of ConsistirAlfa.
            if (!Modelo._Util.Util.ConsistirAlfaBranco(contadorComplemento, 60).Equals(""))
                mensagem = "Complemento do endereço do contador inválido.  " + contadorComplemento + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorBairro(string contadorBairro)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorBairro, 60).Equals(""))
                mensagem = "Bairro do contador inválido.  " + contadorBairro + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorTelefone(string contadorTelefone)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorTelefone, 11).Equals(""))
                mensagem = "Telefone do contador inválido.  " + contadorTelefone + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorCodMunicipio(string contadorCodMunicipio)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorCodMunicipio, 7).Equals(""))
                mensagem = "Código do município do contador inválido.  " + contadorCodMunicipio + Environment.NewLine;
            return mensagem;
        }

        static public string ConsistirContadorEMail(string contadorEMail)
        {
            string mensagem = "";
            if (!Modelo._Util.Util.ConsistirAlfa(contadorEMail, 60).Equals(""))
                mensagem = "EMail do contador inválido.  " + contadorEMail + Environment.NewLine;
            return mensagem;
        }

        #endregion

        /// <summary>
        /// Counts rows whose Cont equals the given record code. The code is placed straight into
        /// the filter text.
        /// </summary>
        static public int GetTotalRegBlocos(DataTable tabLinhas, string bloco)
        {
            string wfiltro = "Cont = '" + bloco + "'";
            // A new DataView is used instead of DefaultView, so this filter leaves the Sort that
            // the caller set on the default view untouched.
            DataView dv = new DataView(tabLinhas);
            dv.RowFilter = wfiltro;
            // dv.Count is the number of rows that pass the filter; for example, three rows with
            // Cont C170 give 3.
            return dv.Count;
        }
    }
}
