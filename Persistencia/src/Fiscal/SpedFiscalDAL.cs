/*
 * Builds the SPED Fiscal file as a table of pipe-delimited lines. There is one row per register,
 * drawn from notes, tax adjustments, inventory and production data read through other DAL classes
 * and raw SQL. Fluxo clears the static period totals, calls the Monta methods block by block, and
 * returns the rows sorted by Tipo, Variavel and Cont. Note registers share state through the
 * SpedFiscal object (current note, item and tax objects) and through static totals. C190, D190,
 * D590, C197, E510 and E210 fill those totals, and E110, E200, E520 and 1920 read them, so the
 * call order in Fluxo matters. Closing registers count rows by Tipo prefix, so each must run after
 * every register of its block, and block 9 must run last. The Get methods build SQL text through
 * QuotedStr and run it with PesquisaDAL, and the Consistir methods return error text for invalid
 * input fields.
 */
using System;
using System.Data;
using Modelo.Fiscal;
using Modelo.Cadastro;
using Modelo._Util;
using System.Collections.Generic;
using Modelo.Configuracao;
using System.Data.Common;
using Persistencia.Cadastro;

namespace Persistencia.Fiscal {
   public class SpedFiscalDAL {

      #region Variáveis Locais
      /// <summary>
      /// Maps "E200|" plus the note agent's UF to that UF's finished E210 line. MontaE210 rewrites
      /// the value whenever a note reports withheld ICMS, MontaE200 turns each entry into an
      /// E200/E210 pair, and Fluxo clears it at the start of a run. Because it is static, every
      /// caller of this class shares the same dictionary.
      /// </summary>
      private static Dictionary<string, string> acumulaE200Dict = new();
      /// <summary>
      /// Period totals shared across registers. C190, D190 and the private D590 add item ICMS to
      /// vlTotalCreditos or vlTotalDebitos. C197 adds to vlAjCreditos and vlAjDebitos and, when
      /// GeraSubApuracaoRet is set, to the transfer, retained, deduction and special-debit totals.
      /// E510 adds to the two IPI totals. E110, E520 and Monta1920 read them, and Monta1920 also
      /// sets vlTotAjCredOa. Every one of them is zeroed in Fluxo before any register runs.
      /// </summary>
      private static decimal vlAjCreditos, vlAjDebitos, vlTotalDebitos, vlTotalCreditos, vlTotTransfDebOa, vlTotTransfCredOa, vlTotAjCredOa,
                               vlTotDed, debEspOa, vlDebitosRet, vlCreditosRet, vlTotalCreditosIpi, vlTotalDebitosIpi;
      #endregion

      #region Fluxo
      /// <summary>
      /// Builds every line of the file into one table and returns it sorted. Tipo groups rows by
      /// block, Variavel keeps a parent row ahead of its children, Cont holds the register code and
      /// Registro holds the finished line. The block and totals fields are static, so this reset
      /// must run before any register is built, and the totals only hold for one run at a time.
      /// </summary>
      public static DataTable Fluxo(SpedFiscal sped) {
         // Every step below runs inside this one try block. A failure from any Monta or Get method
         // is rethrown as a plain Exception whose message is this method's prefix followed by the
         // inner message, and no partial table is returned to the caller.
         try {
            // The working table collects every register row before sorting. The Monta methods add
            // rows, merge them (read back, remove and re-add) or replace them, so insertion order
            // carries no meaning; only the sort at the end fixes the file order.
            DataTable tabLinhas = new();

            // Tipo is the primary sort key. It is usually the parent's code, for example "C100"
            // for the C101–C197 children and C170, or "0200" for 0220. The closing registers count
            // rows by its first character.
            tabLinhas.Columns.Add("Tipo", typeof(string));
            // Variavel is the second sort key and also the duplicate-detection key. Child rows
            // extend their parent's key so they follow it, and the merge methods find their
            // earlier row by comparing this value.
            tabLinhas.Columns.Add("Variavel", typeof(string));
            // Cont holds the register code itself. MontaBloco9 counts rows per distinct Cont value
            // to build 9900. It is also the last sort key, so rows with equal Tipo and Variavel
            // are ordered by register code.
            tabLinhas.Columns.Add("Cont", typeof(string));
            // Registro holds the final pipe-delimited text. Merge methods split it on "|" to
            // recover running totals, so the field order each method writes must match the indexes
            // it parses back.
            tabLinhas.Columns.Add("Registro", typeof(string));

            // limpando os acumulados
            vlTotalDebitos = new decimal();
            vlTotalCreditos = new decimal();
            vlTotTransfDebOa = new decimal();
            vlTotTransfCredOa = new decimal();
            vlTotAjCredOa = new decimal();
            vlTotDed = new decimal();
            debEspOa = new decimal();
            vlDebitosRet = new decimal();
            vlCreditosRet = new decimal();
            vlAjCreditos = new decimal();
            vlAjDebitos = new decimal();
            vlTotalCreditosIpi = new decimal();
            vlTotalDebitosIpi = new decimal();
            // Clearing the dictionary here keeps UFs accumulated by an earlier run out of this
            // file's E200/E210 rows, in the same way the decimal totals above are zeroed.
            acumulaE200Dict.Clear();

            // Only branches flagged "S" are treated as tax substitutes. That flag alone makes
            // C100, C170 and C190 report withheld ICMS.
            sped.SubstitutoTributario = (sped.Filial.ContribuinteST == "S");

            // Montando os registros
            Monta0000(sped, tabLinhas);
            Monta0001(sped, tabLinhas);
            // Register 0002 is written only when the activity is not "09". The same code also
            // drives 0000 and blocks E500/E520.
            if (sped.Atividade != "09") Monta0002(sped, tabLinhas);
            // 0005 and 0100 are written on every run. Both call Trim on branch and accountant
            // fields, so a null in any of them throws and the run ends with the wrapped message
            // from the catch below.
            Monta0005(sped, tabLinhas);
            Monta0100(sped, tabLinhas);
            // 1010 is added before its opener 1001. That is harmless, because the final sort
            // places Tipo "X001" ahead of "X010" and the file still reads 1001 then 1010.
            Monta1010(sped, tabLinhas);
            // Block 1 rows use Tipo codes starting with "X". In the final ordinal sort they land
            // after the letter blocks (B to K) and before block 9 ("Y"/"Z").
            Monta1001(sped, tabLinhas);

            /* Bloco H */
            if (sped.GeraInventario){
                MontaH001(sped, tabLinhas);

                // H010 writes one row per product with a positive balance. It then adds H005 with
                // the rounded total, and Monta0200 adds the 0200 and 0190 rows for each product.
                MontaH010(sped, tabLinhas);
                MontaH990(sped, tabLinhas);
            } else {
               // Without inventory the block holds only H001, with indicator 1, and H990, which
               // then reports 2: H001 plus itself.
               MontaH001(sped, tabLinhas);
               MontaH990(sped, tabLinhas);
            }

            /* Bloco B */
            MontaB001(sped, tabLinhas);
            // Block B is always written with fixed content: an opener with indicator 1 and a
            // closing count of 2, whatever the notes contain.
            MontaB990(sped, tabLinhas);

            // Gerando Bloco C
            ProcessaNotas(sped, tabLinhas);

            // C001 runs after ProcessaNotas, so its count sees the C100, C300 and C500 rows
            // already built. If no note produced a C row, the opener gets indicator 1.
            MontaC001(sped, tabLinhas);
            // C197 must run before E110 and Monta1920. It adds to the static adjustment totals
            // that those registers read.
            MontaC197(sped, tabLinhas);
            // C990 runs after C197 and counts every row whose Tipo starts with "C". That includes
            // C001, all C1xx children filed under Tipo "C100", and the C300, C400 and C500 groups.
            MontaC990(sped, tabLinhas);

            // D001 looks for rows whose Tipo starts with "D". Only ProcessaNotas adds such rows
            // (D100/D190 and D500/D590), so this call must follow it.
            MontaD001(sped, tabLinhas);

            // D990 counts D001, every D row built by the notes and itself, so it must come after
            // both.
            MontaD990(sped, tabLinhas);

            /* Bloco E */
            MontaE001(sped, tabLinhas);

            // E110 must follow ProcessaNotas and C197, since it reads the credit and debit totals
            // they accumulate. E200 must follow C100, which fills acumulaE200Dict through
            // MontaE210.
            MontaE100(sped, tabLinhas);
            MontaE110(sped, tabLinhas);
            // E116 rows share E110's Tipo and Variavel ("E110"), so the Cont sort places them
            // directly after E110 even though they are added later.
            MontaE116(sped, tabLinhas);
            MontaE200(sped, tabLinhas);

            // E500 and E520 are skipped for activity "09", as 0002 is above. MontaC100 also skips
            // E510 for that activity, so block E then has no IPI rows at all.
            if (sped.Atividade.Trim() != "09") {
                MontaE500(sped, tabLinhas);
                MontaE520(sped, tabLinhas);
            }

            // E990 must come after E500/E520 and after ProcessaNotas, because the E510 rows that
            // the notes add also start with "E" and are counted.
            MontaE990(sped, tabLinhas);

            /* Bloco G */
            MontaG001(sped, tabLinhas);

            // Block G is fixed: opener with indicator 1 and a count of 2, independent of any data.
            MontaG990(sped, tabLinhas);

            // Bloco K
            MontaBlocoK(sped, tabLinhas);

            // Block 1 sub-assessment rows (1900–1926) are added after the other blocks and before
            // 1990, so 1990 counts them.
            MontaSubApuracao(sped, tabLinhas);

            // Gerando bloco 9
            Monta1990(sped, tabLinhas);
            // 9001 is written before 0990 and block 9, so MontaBloco9 finds Cont "9001" among the
            // register codes and gives it its own 9900 row.
            Monta9001(sped, tabLinhas);
            // 0990 must follow every block that can add block 0 rows. Notes add 0150, 0200, 0220,
            // 0400 and 0450; C195 adds 0460; H010 and the K registers add 0200 and 0190. Running
            // it here, after all of them, keeps its count complete.
            Monta0990(sped, tabLinhas);
            // Block 9 has to be the final step. Its 9900 rows count every register type and 9999
            // counts every row.
            MontaBloco9(sped, tabLinhas);

            // Ordenação
            DataView dView1 = tabLinhas.DefaultView;
            // This is an ordinal-like sort on three string columns. Children follow their parent
            // because their Variavel extends the parent's key, for example note 42: C100
            // "0000000042", C110 "000000004220", C170 "00000000423…", C190 "00000000425999…".
            dView1.Sort = "Tipo, Variavel, Cont";
            // ToTable copies the rows in the view's sorted order, so the returned table is already
            // in file order and no longer depends on the working table's DefaultView.
            DataTable dt1 = dView1.ToTable();

            return dt1;
         } catch (Exception ex) {
            throw new Exception("SpedDAL - Falha no fluxo de sped fiscal.\n" + ex.Message);
         }
      }

      /// <summary>
      /// K001 is always written. Indicator 1 is used only when GeraBlocoK is "N". Detail registers
      /// follow only for "C" (with accounting cost) or "S" (without).
      /// </summary>
      private static void MontaBlocoK(SpedFiscal sped, DataTable tabLinhas) {

         // K001 is written before any detail row. Its indicator depends only on GeraBlocoK, not on
         // whether the detail queries return rows.
         MontaK001(sped, tabLinhas);

         if (sped.GeraBlocoK == "C") { // Detalhado com custo contábil
            MontaK010(sped, tabLinhas);
            MontaK100(sped, tabLinhas);
            MontaK200(sped, tabLinhas);
            MontaK210(sped, tabLinhas);
            MontaK215(sped, tabLinhas);
            MontaK220(sped, tabLinhas);
            MontaK230(sped, tabLinhas);
            MontaK235(sped, tabLinhas);
            MontaK250(sped, tabLinhas);
            MontaK255(sped, tabLinhas);
            MontaK260(sped, tabLinhas);
            MontaK265(sped, tabLinhas);
            MontaK270(sped, tabLinhas);
            MontaK275(sped, tabLinhas);
            MontaK280(sped, tabLinhas);
         } else if (sped.GeraBlocoK == "S") { // Detalhado sem custo contábil
            MontaK010(sped, tabLinhas);
            MontaK100(sped, tabLinhas);
            MontaK200(sped, tabLinhas);
            MontaK230(sped, tabLinhas);
            MontaK250(sped, tabLinhas);
            MontaK270(sped, tabLinhas);
            MontaK280(sped, tabLinhas);
         }

         // K990 counts every row whose Tipo starts with "K", including K001 and the K230/K250
         // groups.
         MontaK990(sped, tabLinhas);
      }
      #endregion

      #region Geracao dos Registros
      /// <summary>
      /// Bloco 0
      /// </summary>
      /// <param name="sped">Objeto SpedFiscal</param>
      /// <param name="tabLinhas">Tabela de linhas geradas</param>
      public static void Monta0000(SpedFiscal sped, DataTable tabLinhas) {
         try {
            string linha = "|0000";
            // The layout version follows the first day of the period. Each test is strictly
            // "greater than", so the highest matching year wins. For example, 2012 gives "005" for
            // January–June and "006" from July, and 2024 gives "018". Any year after 2025 stays at
            // "020".
            sped.Versao = "003";
            // Acerta o leiaute de acordo com a data
            int ano = sped.DataInicial.Year;
            // The month only matters for the 2012 split below. Every other version step looks at
            // the year alone.
            int mes = sped.DataInicial.Month;

            if (ano > 2010) {
               sped.Versao = "004";
            }
            if (ano > 2011) {
               sped.Versao = "005";
            }
            // This test is also true for every later year, but the later tests overwrite the
            // value. Only 2012 therefore ends with "005" or "006" depending on the month.
            if ((ano > 2011) && (mes > 6)) {
               sped.Versao = "006";
            }
            if (ano > 2012) {
               sped.Versao = "007";
            }
            if (ano > 2013) {
               sped.Versao = "008";
            }
            if (ano > 2014) {
               sped.Versao = "009";
            }
            if (ano > 2015) {
               sped.Versao = "010";
            }
            if (ano > 2016) {
               sped.Versao = "011";
            }
            if (ano > 2017) {
               sped.Versao = "012";
            }
            if (ano > 2018) {
               sped.Versao = "013";
            }
            if (ano > 2019) {
               sped.Versao = "014";
            }
            if (ano > 2020) {
               sped.Versao = "015";
            }
            if (ano > 2021) {
               sped.Versao = "016";
            }
            if (ano > 2022) {
               sped.Versao = "017";
            }
            if (ano > 2023) {
               sped.Versao = "018";
            }
            if (ano > 2024) {
               sped.Versao = "019";
            }
            if (ano > 2025) {
               sped.Versao = "020";
            }

            // The chosen version is also stored in sped.Versao, so after the run the caller can
            // see which layout this file used.
            linha += "|" + sped.Versao;
            linha += "|" + sped.Finalidade;
            // Dates are written as ddMMyyyy. The exceptions are C300, which writes yyyyMMdd, and
            // the month-only MMyyyy reference fields of E116 and 1926.
            linha += "|" + sped.DataInicial.ToString("ddMMyyyy");
            linha += "|" + sped.DataFinal.ToString("ddMMyyyy");
            // Branch name, CNPJ, UF, state registration, municipality, municipal registration,
            // SUFRAMA and profile are all trimmed. A null in any of them throws, and Fluxo reports
            // it as a run failure.
            linha += "|" + sped.Filial.RazaoFiscal.Trim();
            // The trailing "|" leaves the CPF field empty right after the CNPJ.
            linha += "|" + sped.Filial.CNPJ.Trim() + "|"; // Não contemplar CPF!!
            linha += "|" + sped.Filial.Estado.Trim();
            linha += "|" + sped.Filial.InscricaoEstadual.Trim();
            linha += "|" + sped.Filial.CodigoMunicipio.Trim();
            linha += "|" + sped.Filial.InscMunicipal.Trim();
            linha += "|" + sped.InscricaoSuframa.Trim();
            linha += "|" + sped.PerfilApresentacao.Trim();

            linha += "|";
            // The last 0000 field is "1" only for activity "09"; everything else is "0".
            linha += (sped.Atividade.Trim() == "09") ? "1" : "0";
            linha += "|";

            // Variavel is empty for single registers, so Tipo alone places them in the file; 0000
            // sorts first in block 0.
            tabLinhas.Rows.Add("0000", "", "0000", linha);
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na abertura do arquivo digita do sped fiscal.\n" + ex.Message);
         }
      }

      public static void Monta0001(SpedFiscal sped, DataTable tabLinhas) {
         // Block 0 always opens with indicator 0 (has data).
         String linha = "|0001|0|";

         // Block 0 always contains 0000, 0005 and 0100 by the time the file is written, which is
         // why this opener does not need to look at the table.
         tabLinhas.Rows.Add("0001", "", "0001", linha);
      }

      public static void Monta0002(SpedFiscal sped, DataTable tabLinhas) {
         String linha = "|0002";
         // The activity code is written trimmed. Fluxo calls this only when Atividade is not "09",
         // and the same code also sets the last field of 0000.
         linha += "|" + sped.Atividade.Trim();
         linha += "|";

         tabLinhas.Rows.Add("0002", "", "0002", linha);
      }

      public static void Monta0005(SpedFiscal sped, DataTable tabLinhas) {
         try {
            String linha = "|0005";
            // The address comes from the branch's Variante. Numero is converted with ToString
            // while the text fields are trimmed, so a null text field throws.
            linha += "|" + sped.Filial.Nome.Trim();
            linha += "|" + sped.Filial.Variante.CEP.Trim();
            linha += "|" + sped.Filial.Variante.Logradouro.Trim();
            linha += "|" + sped.Filial.Variante.Numero.ToString();
            linha += "|" + sped.Filial.Variante.Complemento.Trim();
            linha += "|" + sped.Filial.Variante.Bairro.Trim();
            linha += "|" + sped.Filial.Variante.TelefonePrincipal.Trim();
            // An empty field is written between the main phone and the fiscal e-mail.
            linha += "|";
            linha += "|" + sped.Filial.EMailFiscal.Trim();

            linha += "|";

            tabLinhas.Rows.Add("0005", "", "0005", linha);
         } catch (Exception err) {
            throw new Exception("SpedDAL - Falha na montagem dos dados complementares do sped fiscal.\n" + err.Message);
         }
      }

      public static void Monta0100(SpedFiscal sped, DataTable tabLinhas) {
         try {
            string linha = "|0100";
            // Accountant fields are read straight from SpedFiscal; Consistir checks most of them
            // beforehand. CEP and Numero are written with ToString, the others are trimmed.
            linha += "|" + sped.ContadorNome.Trim();
            linha += "|" + sped.ContadorCPF.Trim();
            linha += "|" + sped.ContadorCRC.Trim();
            linha += "|" + sped.ContadorCNPJ.Trim();
            linha += "|" + sped.ContadorCEP.ToString();
            linha += "|" + sped.ContadorEndereco.Trim();
            linha += "|" + sped.ContadorNumero.ToString();
            linha += "|" + sped.ContadorComplemento.Trim();
            linha += "|" + sped.ContadorBairro.Trim();
            linha += "|" + sped.ContadorTelefone.Trim();
            linha += "|" + sped.ContadorTelefone.Trim();
            linha += "|" + sped.ContadorEMail.Trim();
            linha += "|" + sped.ContadorCodMunicipio.Trim();

            linha += "|";

            tabLinhas.Rows.Add("0100", "", "0100", linha);
         } catch (Exception err) {
            throw new Exception("SpedDAL - Falha na montagem dos dados do contador do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Writes one participant per agent code. A repeat call for the same code is ignored, so
      /// callers may invoke it for every note.
      /// </summary>
      public static void Monta0150(SpedFiscal sped, DataTable tabLinhas, Agente agente) {
         try {
            // Antes de inserir o registro, verifica se já foi gerado
            bool existe = false;
            // This is a linear scan over the whole table for a 0150 row with this agent code. It
            // runs once per call, and callers invoke it per note and, in MontaC100, per item, so
            // cost grows with the table size.
            for (int i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("0150")) {
                  if (tabLinhas.Rows[i]["Variavel"].ToString().Equals(agente.Codigo.Trim())) {
                     existe = true;
                     break;
                  }
               }
            }
            if (existe) {
               return;
            }

            string linha = "|0150";
            linha += "|" + agente.Codigo.Trim();
            linha += "|" + agente.Nome.Trim();
            linha += "|1058";
            // Documents longer than 11 characters go into the CNPJ field with CPF left empty.
            // Shorter ones leave CNPJ empty and go into CPF.
            if (agente.CNPJ.Trim().Length > 11) {
               // For example, a 14-digit CNPJ writes "|CNPJ|" with the CPF empty after it, and an
               // 11-digit document writes "||CPF". Both branches therefore add the same two
               // fields.
               linha += "|" + agente.CNPJ.Trim() + "|";
            } else {
               linha += "||" + agente.CNPJ.Trim();
            }
            // "ISENTO" (exempt) is written as an empty state registration field.
            if (agente.InscricaoEstadual.Trim().Equals("ISENTO")) {
               linha += "|";
            } else {
               linha += "|" + agente.InscricaoEstadual.Trim();
            }
            // Municipality and address come from the agent's Variante. Numero uses ToString, the
            // other fields are trimmed.
            linha += "|" + agente.Variante.CodigoMunicipio.Trim();
            linha += "|" + sped.InscricaoSuframa.Trim();
            linha += "|" + agente.Variante.Logradouro.Trim();
            linha += "|" + agente.Variante.Numero.ToString();
            linha += "|" + agente.Variante.Complemento.Trim();
            linha += "|" + agente.Variante.Bairro.Trim();

            linha += "|";


            // The key is the trimmed agent code. It matches the duplicate check above and also
            // orders the 0150 rows by code in the final sort.
            tabLinhas.Rows.Add("0150", agente.Codigo.Trim(), "0150", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem dos dados do partcipante do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Adds one unit row per unit code. The lookup compares trimmed codes, and a failed unit read
      /// is raised as an exception.
      /// </summary>
      public static void Monta0190(SpedFiscal sped, DataTable tabLinhas, String codUnidade) {
         try {
            bool existe = false;
            // Unlike Monta0150, both sides are trimmed here, so "UN" and "UN " count as the same
            // unit and produce a single row.
            for (int i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("0190")) {
                  if (tabLinhas.Rows[i]["Variavel"].ToString().Trim().Equals(codUnidade.Trim())) {
                     existe = true;
                     break;
                  }
               }
            }
            if (existe) {
               return;
            }

            // The lookup object starts with only the code set. UnidadeDAL.Ler fills in the name
            // read below and returns error text, which is empty on success.
            Unidade unid = new Unidade {
               Codigo = codUnidade
            };
            String erro = UnidadeDAL.Ler(unid);
            if (!erro.Equals("")) {
               throw new Exception("SpedFiscalDAL - Falha na leitura de unidade na montagem do registro 0190 - Unidades. \n" + erro);
            }

            String linha = "|0190";
            linha += "|" + unid.Codigo.Trim();
            linha += "|" + unid.Nome.Trim();

            linha += "|";

            // The key is the trimmed unit code, the same value the duplicate check above compares
            // against.
            tabLinhas.Rows.Add("0190", codUnidade.Trim(), "0190", linha);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na composição do 0190 Unidades do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Adds one product row per code and then its unit row. A failed product read throws, so an
      /// unknown code aborts the whole run.
      /// </summary>
      public static void Monta0200(SpedFiscal sped, DataTable tabLinhas, String codProduto) {
         try {
            bool existe = false;
            // The stored key is the trimmed product code, so the argument is trimmed before
            // comparing. A match returns before the product is read, which also skips its 0190
            // call.
            for (int i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("0200")) {
                  if (tabLinhas.Rows[i]["Variavel"].ToString().Equals(codProduto.Trim())) {
                     existe = true;
                     break;
                  }
               }
            }
            if (existe) {
               return;
            }

            // Only Codigo is set here. ProdutoDAL.Ler supplies name, GTIN, unit, type, NCM and the
            // other fields read below, and returns error text on failure.
            Produto prod = new Produto {
               Codigo = codProduto
            };
            String erro = Persistencia.Cadastro.ProdutoDAL.Ler(prod);
            if (!erro.Equals("")) {
               throw new Exception("SpedFiscalDAL - Falha na leitura de produto na montagem do registro 0200 - Produtos. \n" + erro);
            }
            // Maps the ERP product type to the two-digit item type. Any type not listed becomes
            // "99".
            switch (prod.Tipo) {
               // prod was created in this method, so overwriting Tipo with the two-digit code
               // changes only what this register writes.
               case "REV":
                  prod.Tipo = "00";
                  break;
               case "MAP":
                  prod.Tipo = "01";
                  break;
               case "EMB":
                  prod.Tipo = "02";
                  break;
               case "PSA":
                  prod.Tipo = "03";
                  break;
               case "PAC":
                  prod.Tipo = "04";
                  break;
               case "SUB":
                  prod.Tipo = "05";
                  break;
               case "PIN":
                  prod.Tipo = "06";
                  break;
               case "CON":
                  prod.Tipo = "07";
                  break;
               case "IMO":
                  prod.Tipo = "08";
                  break;
               case "SER":
                  prod.Tipo = "09";
                  break;
               default:
                  prod.Tipo = "99";
                  break;
            }
            String linha = "|0200";
            linha += "|" + prod.Codigo.Trim();
            linha += "|" + prod.Nome.Trim();
            // "SEM GTIN" (no barcode) is written as an empty field.
            if (prod.GTIN.Trim().Equals("SEM GTIN")) {
               linha += "|";
            } else {
               linha += "|" + prod.GTIN.Trim();
            }
            // One empty field follows the GTIN, before the product's unit.
            linha += "|";
            // The unit written here is the product's own unit. C170 adds a 0220 conversion row
            // when an item is sold or bought in a different unit.
            linha += "|" + prod.Unidade.Trim();
            linha += "|" + prod.Tipo.Trim();
            // NCM is read through prod.NCM.Codigo, so a product without an NCM object throws and
            // the run stops with this method's message.
            linha += "|" + prod.NCM.Codigo.Trim();
            linha += "|" + prod.ExtIPI.Trim();
            // Two values are fixed for every product: "00" after the EX IPI code, and "18" after
            // the service code.
            linha += "|00";
            // A service code must have at least four characters, formatted as "AA.BB"; for example
            // "1401" becomes "14.01". An empty code leaves the field blank.
            if (prod.CodServico.Equals("")) {
               linha += "|";
            } else {
               linha += "|" + prod.CodServico.Substring(0, 2) + "." + prod.CodServico.Substring(2, 2);
            }
            linha += "|" + "18";
            // A CEST of seven zeros is treated as absent and written blank.
            if (prod.CodCest.Equals("0000000")) {
               linha += "|";
            } else {
               linha += "|" + prod.CodCest.Trim();
            }
            linha += "|";

            // Only the first call for a product reaches this point, so each product row is written
            // once and its unit is requested once. Monta0190 would skip a repeated unit anyway.
            tabLinhas.Rows.Add("0200", prod.Codigo.Trim(), "0200", linha);

            // Montando o Registro 0190
            Monta0190(sped, tabLinhas, prod.Unidade);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na composição do 0200 do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// The unit conversion row is keyed by product, unit and factor, so one product can have
      /// several conversions. Tipo is "0200" so the row sorts right after its product (product
      /// "ABC" keyed "ABC", conversion "ABCCX12") and is counted by 0990.
      /// </summary>
      public static void Monta0220(SpedFiscal sped, DataTable tabLinhas, string codigoProduto, String codUnidade, decimal proporcao) {
         try {
            bool existe = false;
            for (int i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString() == "0220") {
                  // The factor's default string is part of the key. Equal factors stored with
                  // different scale, such as 12 and 12.0, therefore give different keys and
                  // separate rows.
                  if (tabLinhas.Rows[i]["Variavel"].ToString() == codigoProduto.Trim() + codUnidade.Trim() + proporcao.ToString()) {
                     existe = true;
                     break;
                  }
               }
            }
            if (existe) {
               return;
            }

            String linha = "|0220";
            // The unit is written as passed, without Trim, while the key uses the trimmed value.
            linha += "|" + codUnidade;
            // The conversion factor is always written with four decimals, for example 12 becomes
            // "12.0000" in the current culture.
            linha += "|" + proporcao.ToString("F4");
            // One empty field closes the conversion line after the factor.
            linha += "||";

            tabLinhas.Rows.Add("0200", codigoProduto.Trim() + codUnidade.Trim() + proporcao.ToString(), "0220", linha);

         } catch (System.Exception err) {
            throw new System.Exception("SbpedDAL - Falha na composição do 0220 Unidades do sped fiscal.\n" + err.Message);
         }
      }

      public static void Monta0400(SpedFiscal sped, DataTable tabLinhas, Operacao operacao) {
         try {
            bool existe = false;
            for (int i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("0400")) {
                  // Operation natures are matched on the trimmed NaturezaOperacao. That value is
                  // also the stored key and the code C170 writes for the item.
                  if (tabLinhas.Rows[i]["Variavel"].ToString().Trim().Equals(operacao.NaturezaOperacao.Trim())) {
                     existe = true;
                     break;
                  }
               }
            }
            if (existe) {
               return;
            }

            String linha = "|0400";
            linha += "|" + operacao.NaturezaOperacao.Trim();
            linha += "|" + operacao.Nome.Trim();

            linha += "|";

            tabLinhas.Rows.Add("0400", operacao.NaturezaOperacao.Trim(), "0400", linha);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na composição do 0400 Natureza da Operração do sped fiscal.\n" + err.Message);
         }
      }

      public static void Monta0450(SpedFiscal sped, DataTable tabLinhas, string texto) {
         try {
            // Antes de inserir o registro, verifica se já foi gerado
            bool existe = false;
            for (int i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("0450")) {
                  // The duplicate check and the row key both use the note's text code, not the
                  // texto argument.
                  if (tabLinhas.Rows[i]["Variavel"].ToString().Equals(sped.Nota.CodTextoFiscal.Trim())) {
                     existe = true;
                     break;
                  }
               }
            }
            if (existe) {
               return;
            }

            String linha = "|0450";
            // The text code is written here as stored on the note, but the key and the duplicate
            // check use the trimmed code.
            linha += "|" + sped.Nota.CodTextoFiscal;
            // Text is cut to 255 characters before trimming.
            if (sped.Nota.TextoFiscal.Length > 255)
               linha += "|" + sped.Nota.TextoFiscal.Substring(0, 255).Trim();
            else
               linha += "|" + sped.Nota.TextoFiscal.Trim();

            linha += "|";

            // The key is the trimmed text code of the current note, the same code C110 writes for
            // that note.
            tabLinhas.Rows.Add("0450", sped.Nota.CodTextoFiscal.Trim(), "0450", linha);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem das informações complementares do sped fiscal.\n" + err.Message);
         }
      }

      public static void Monta0460(SpedFiscal sped, DataTable tabLinhas, string codObs, string txt) {
         try {
            // Antes de inserir o registro, verifica se já foi gerado
            bool existe = false;
            for (int i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString() == "0460") {
                  // Codes are compared exactly, without Trim, matching the untrimmed code that is
                  // stored as the key below.
                  if (tabLinhas.Rows[i]["Variavel"].ToString() == codObs) {
                     existe = true;
                     break;
                  }
               }
            }
            if (existe) {
               return;
            }

            String linha = "|0460";
            linha += "|" + codObs;

            // Observation text is cut to 255 characters and is not trimmed.
            if (txt.Length > 255)
               linha += "|" + txt.Substring(0, 255);
            else
               linha += "|" + txt;

            linha += "|";

            // C195 calls this with its observation code and the description read through
            // LFTextoDAL, so block 0 holds one 0460 per observation code used.
            tabLinhas.Rows.Add("0460", codObs, "0460", linha);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem do reg 460 do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Bloco 1
      /// </summary>
      public static void Monta1001(SpedFiscal sped, DataTable tabLinhas) {
         String linha = "|1001|0|";

         // Tipo "X001" puts block 1 after the lettered blocks. Block 1 always holds 1010, so the
         // fixed indicator 0 is always accurate.
         tabLinhas.Rows.Add("X001", "", "1001", linha);
      }

      public static void Monta1010(SpedFiscal sped, DataTable tabLinhas) {
         // Fixed answers for the thirteen obligation indicators, all "N".
         String linha = "|1010|N|N|N|N|N|N|N|N|N|N|N|N|N|";

         // Tipo "X010" sorts right after X001, keeping 1010 second in block 1.
         tabLinhas.Rows.Add("X010", "", "1010", linha);
      }

      public static void Monta1990(SpedFiscal sped, DataTable tabLinhas) {
         // Starts at 1 so the 1990 row counts itself. Every row whose Tipo starts with "X" belongs
         // to block 1.
         Int32 total = 1;

         for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
            if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("X")) {
               total++;
            }
         }

         String linha = "|1990|" + total.ToString() + "|";

         // This is called after MontaSubApuracao, so the 1900–1926 rows (Tipo X900–X926) are in
         // the count. For example, with no sub-assessment only X001 and X010 exist, giving 3 with
         // 1990 itself.
         tabLinhas.Rows.Add("X990", "", "1990", linha);
      }

      /// <summary>
      /// Bloco 0
      /// </summary>
      public static void Monta0990(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Starts at 1 for the 0990 row itself. Every Tipo starting with "0" is counted, which
            // includes 0220 rows filed under "0200".
            Int32 totalLinhas = 1;

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("0")) {
                  totalLinhas++;
               }
            }

            String linha = "|0990|" + totalLinhas.ToString() + "|";

            // Tipo "0990" sorts after every other block 0 Tipo, such as "0460", so it closes the
            // block in the sorted file.
            tabLinhas.Rows.Add("0990", "", "0990", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedContribuicaoDAL - Falha no encerramento do bloco 9 do sped contribuição.\n" + err.Message);
         }
      }
      #endregion

      #region Bloco 9
      public static void Monta9001(SpedFiscal sped, DataTable tabLinhas) {
         try {
            String linha = "|9001";
            // Indicator 0 is always accurate, because block 9 always contains 9900, 9990 and 9999
            // rows.
            linha += "|0|";

            // Tipo "Y001" sorts after block 1 ("X…") and before the "Y900" and "Z…" rows that
            // MontaBloco9 adds.
            tabLinhas.Rows.Add("Y001", "", "9001", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedFiscalDAL - Falha na montagem 9001 - Abertura do bloco 9 do sped contribuição.\n" + err.Message);
         }
      }

      /// <summary>
      /// Writes one 9900 per distinct register code, then the 9900 rows for 9900, 9990 and 9999,
      /// then 9990 and 9999.
      /// </summary>
      public static void MontaBloco9(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // This is a scratch table of (register code, row count) pairs, one per distinct Cont
            // value. It is built before any 9900 row exists, so those rows are not counted here.
            DataTable tableTotaisBlocos = new();

            tableTotaisBlocos.Columns.Add("Tipo", typeof(string));
            tableTotaisBlocos.Columns.Add("Quantidade", typeof(int));

            String reg_ant = "";
            Int32 nroReg = 0;

            String linha = "";

            // Setting a sort on the working table's DefaultView here is harmless, because Fluxo
            // sets its own sort on the same view afterwards.
            DataView view1 = tabLinhas.DefaultView;
            // Sorting by Cont brings equal register codes together, so a code change marks the
            // start of a new type.
            view1.Sort = "Cont";
            // ToTable takes a sorted snapshot, so the 9900 rows added below do not disturb this
            // loop.
            DataTable tabela = view1.ToTable();

            for (Int32 i = 0; i < tabela.Rows.Count; i++) {
               nroReg = 0;
               String tipo = tabela.Rows[i]["Cont"].ToString().Trim();
               if (!tipo.Equals(reg_ant)) {
                  // GetTotalRegBlocos counts on the working table with its own filter. For
                  // example, 35 C170 rows give a single "C170" pair with 35.
                  nroReg = GetTotalRegBlocos(tabLinhas, tipo);
                  tableTotaisBlocos.Rows.Add(tipo, nroReg);
               }
               reg_ant = tipo;
            }

            // Monta totais
            linha = "";
            // controle counts the 9900 rows written for the existing codes. It then feeds both the
            // 9900-of-9900 count and the 9990 total.
            int controle = 0;
            for (Int32 i = 0; i < tableTotaisBlocos.Rows.Count; i++) {
               String tipo = tableTotaisBlocos.Rows[i]["Tipo"].ToString().Trim();
               Int32 qtd = int.Parse(tableTotaisBlocos.Rows[i]["Quantidade"].ToString());
               linha = "|9900";
               linha += "|" + tipo;
               linha += "|" + qtd.ToString() + "|";

               // Variavel holds the line text, so the 9900 rows sort by the register code inside
               // it.
               tabLinhas.Rows.Add("Y900", linha, tipo, linha);
               controle++;
            }

            // a mais, referente aos próprios registros 9900 dos registros 9900, 9990 e 9999
            controle = controle + 3;

            // For example, 40 distinct codes plus these three extra rows give 43 for register
            // 9900.
            linha = "|9900";
            linha += "|9900";
            linha += "|" + controle.ToString() + "|";
            // Tipo "Z900" sorts these three rows after every "Y900" row, at the end of the 9900
            // list.
            tabLinhas.Rows.Add("Z900", linha, "9900", linha);

            String linha9990 = "|9900";
            linha9990 += "|9990";
            linha9990 += "|1|"; // fixo 1 vezes para o 9990
            tabLinhas.Rows.Add("Z900", linha9990, "9900", linha9990);

            String linha9999 = "|9900";
            linha9999 += "|9999";
            linha9999 += "|1|"; // fixo 1 vezes para o 9999
            tabLinhas.Rows.Add("Z900", linha9999, "9900", linha9999);

            // Linha 9990
            controle = controle + 3; // a mais, referente aos registros 9001 - 9990 e 9999
            // Block 9 holds 9001, all 9900 rows, 9990 and 9999. With 40 codes that is 1 + 43 + 1 +
            // 1 = 46, which matches controle after the second +3.
            linha = "|9990";
            linha += "|" + controle.ToString() + "|";
            tabLinhas.Rows.Add("Z990", linha, "9990", linha);

            // Linha 9999
            int vlLinha = (tabLinhas.Rows.Count + 1);
            // Every other row is in the table now; the +1 counts this 9999 row itself. For
            // example, 1000 rows give 1001.
            linha = "|9999";
            linha += "|" + vlLinha.ToString() + "|";
            tabLinhas.Rows.Add("Z999", linha, "9999", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedFIscalDAL - Falha no encerramento do bloco 9 do sped contribuição.\n" + err.Message);
         }
      }

      #endregion

      #region Bloco B

      public static void MontaB001(SpedFiscal sped, DataTable tabLinhas) {
         // Indicator 1 marks block B as having no data, matching the count of 2 written by B990.
         String linha = "|B001|1|";

         tabLinhas.Rows.Add("B001", "", "B001", linha);
      }

      public static void MontaB990(SpedFiscal sped, DataTable tabLinhas) {
         // Block B is always empty, so it has two rows: B001 and B990.
         String linha = "|B990|2|";

         // Tipo "B990" sorts right after "B001", closing the block.
         tabLinhas.Rows.Add("B990", "", "B990", linha);
      }

      #endregion

      #region Bloco C Notas
      public static void MontaC001(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Starts at 1 for the C001 row itself. Any earlier "C" row means the block has data
            // (indicator 0); otherwise it gets indicator 1.
            Int32 total = 1;

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("C")) {
                  total++;
               }
            }

            String linha = "";
            if (total > 1) {
               linha = "|C001|0|";
            } else {
               linha = "|C001|1|";
            }

            tabLinhas.Rows.Add("C001", "", "C001", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedContribuicaoDAL - Falha no Abertura do bloco C do sped contribuição.\n" + err.Message);
         }
      }

      /// <summary>
      /// Builds every block C and D document for the period. Each row from GetNotas is read again
      /// in full as a note, then routed by its model code.
      /// </summary>
      public static void ProcessaNotas(SpedFiscal sped, DataTable tabLinhas) {
         try {
            bool subDespesas = true;

            // GetNotas returns one row per note with installment, expense and text columns. Each
            // row is read again in full below and is also passed to MontaC100 for those columns.
            DataTable dt1 = GetNotas(sped);
            String erro = "";

            // Notes are processed one at a time, and each note's registers are finished before the
            // next starts. Merge registers such as E510, and the E210 dictionary, keep
            // accumulating across notes.
            foreach (DataRow row in dt1.Rows) {
               subDespesas = false;
               // sped.Nota, sped.Modelo, sped.Item and the tax objects are shared state that the
               // Monta methods read. They are replaced for each note and each item.
               sped.Nota = new MV {
                  Seq = int.Parse(row["Seq"].ToString())
               };
               // MVDAL.Ler fills the note, whose items, agent and status are read below, and
               // returns error text. Any error stops the whole run.
               erro = MVDAL.Ler(sped.Nota);
               if (erro != "") {
                  throw new System.Exception("SpedDAL - Falha na leitura de nota na composição do registro C100 do sped fiscal.\n" + erro);
               }
               // The model must be known before the routing below. DescobreModelo throws for a
               // note with no items or with a non-numeric first CFOP.
               sped.Modelo = DescobreModelo(sped);
               // Numbers longer than nine digits keep their first nine. For example 1234567890
               // becomes 123456789.
               if (sped.Nota.Numero.ToString().Length > 9) sped.Nota.Numero = Convert.ToInt32(sped.Nota.Numero.ToString().Substring(0, 9));
               // The model lists below do not overlap, so a note enters at most one branch. A
               // model in none of the four lists writes nothing for the note.
               if (sped.Modelo == "01" || sped.Modelo == "1B" || sped.Modelo == "04"
               || sped.Modelo == "55" || sped.Modelo == "65") {
                  MontaC100(sped, tabLinhas, row);
               }

               if (sped.Modelo.Equals("08") || sped.Modelo.Equals("57")
               || sped.Modelo.Equals("67")) {
                  // Transport documents get their participant row here; the C100 models register
                  // the participant inside MontaC100 instead.
                  Monta0150(sped, tabLinhas, sped.Nota.Agente);
                  MontaD100(sped, tabLinhas);
               }

               if (sped.Modelo == "06" || sped.Modelo == "66" || sped.Modelo == "29"
               || sped.Modelo == "28") {
                  Monta0150(sped, tabLinhas, sped.Nota.Agente);
                  // Utility bills write the participant row and then C500, which also writes the
                  // C590 details.
                  MontaC500(sped, tabLinhas);
               }

               if (sped.Modelo == "21" || sped.Modelo == "22") {
                  // D500 writes its own 0150 after the header, so no participant call is needed
                  // here.
                  MontaD500(sped, tabLinhas);
               }
            }
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na composição do registro C100 do sped fiscal.\n" + ex.Message);
         }

      }

      /// <summary>
      /// Builds C100 and its children for one note. The children come from each item after
      /// EscrituraDAL.EscrituraSped fills sped.ItemEscriturado and the tax objects.
      /// </summary>
      public static void MontaC100(SpedFiscal sped, DataTable tabLinhas, DataRow row) {
         try {
            int qtdInutilizadas = int.Parse(row["Inutilizacoes"].ToString());
            int parcelas = int.Parse(row["Prestacoes"].ToString());
            // The query falls back to the current date when there are no installments, so this
            // parse always has a value.
            DateTime primeiroVencimento = DateTime.Parse(row["PrimeiroVencimento"].ToString());
            // Freight, insurance and other expenses are sums already coalesced to 0 in the query,
            // so these parses never see a null.
            decimal frete = decimal.Parse(row["Frete"].ToString());
            decimal seguro = decimal.Parse(row["Seguro"].ToString());
            decimal outrasDesp = decimal.Parse(row["OutrasDespesas"].ToString());
            string textoLFTexto = row["LFTexto"].ToString();
            string textoLFObs = row["LFObservacao"].ToString();

            // C110 and 0450 are only for models 01, 1B, 04 and 55, so an NFC-e (65) never gets a
            // text register.
            if (sped.Modelo == "01" || sped.Modelo == "1B" || sped.Modelo == "04"
               || sped.Modelo == "55") {
               if (sped.Nota.TextoFiscal != "" && sped.Nota.Status == "N") {
                  // MontaC110 rewrites sped.Nota.TextoFiscal with the cleaned text cut to 230
                  // characters. Monta0450, called next, reads that rewritten text, so the 0450
                  // description matches what C110 wrote.
                  MontaC110(sped, tabLinhas, textoLFObs);

                  // Monta 0450 - Informações complementares da NOTA FISCAL
                  Monta0450(sped, tabLinhas, textoLFObs);
               }
            }

            // Header totals start at zero for each note and are summed over every item in the loop
            // below.
            decimal vlBaseIcms = 0;
            decimal vlIcms = 0;
            decimal vlBaseIcmsST = 0;
            decimal vlIcmsST = 0;
            decimal vlIpi = 0;
            decimal vlPis = 0;
            decimal vlCofins = 0;
            // These hold the withheld ICMS and IPI that are moved into cost on extemporaneous
            // third-party entries, so the header can add them back to the product total.
            decimal vlIcmrExtemp = 0;
            decimal vlIpiExtemp = 0;
            decimal custoSt = 0;
            decimal custoIpi = 0;
            decimal vlTotProd = 0;

            foreach (MVItem item in sped.Nota.Itens) {
               sped.Item = item;
               custoSt = 0;
               custoIpi = 0;
               // For example, quantity 10 at 5.00 adds 50.00. This is the raw value, taken before
               // any tax handling for the item.
               vlTotProd = vlTotProd + (item.Quantidade * item.VrUnit);

               EscrituraDAL.EscrituraSped(sped);

               // An empty ICMS CST is reported as "99".
               if (sped.ICMS.CodCST.Trim() == "") sped.ICMS.CodCST = "99";

               // These CSTs carry no own ICMS, so rate, base and value are zeroed before the item
               // registers read them.
               if (sped.ICMS.CodCST.Equals("30") || sped.ICMS.CodCST.Equals("40") || sped.ICMS.CodCST.Equals("41")
                  || sped.ICMS.CodCST.Equals("50") || sped.ICMS.CodCST.Equals("60") || sped.ICMS.CodCST.Equals("70")) {
                  sped.ICMS.Aliquota = 0;
                  sped.ICMS.VrBase = 0;
                  sped.ICMS.Valor = 0;
               }

               //Para notas extemporâneas o valor do Icms Retido volta para a base do prod! Cfe NBC de serviço LC 166 2014
               if (sped.Nota.Fato.StartsWith("E") && sped.Nota.FlagEmissao == "T") {
                  // Only ST with CST 60 or 500 is moved. The item's ST (sped.ICMR.Valor) becomes
                  // cost and is added to the note total, and the bookkept ST fields are zeroed so
                  // C170, C190 and the header report none. For example, ST 12.00 on a 100.00 item
                  // gives custoSt 12.00 and a C170 value of 112.00.
                  if (sped.ItemEscriturado.ICMR.VrImposto > 0 && (sped.ItemEscriturado.ICMR.CST == "60" || sped.ItemEscriturado.ICMR.CST == "500")) {
                     custoSt = sped.ICMR.Valor;

                     //acumula o valor do icmsST para somar ao total dos produtos
                     vlIcmrExtemp += sped.ICMR.Valor;

                     sped.ItemEscriturado.ICMR.BaseCalculo = 0;
                     sped.ItemEscriturado.ICMR.Aliquota = 0;
                     sped.ItemEscriturado.ICMR.VrImposto = 0;
                  }

                  // IPI with any CST other than "00" is moved the same way. For example, IPI 5.00
                  // becomes item cost, the note's IPI total grows by 5.00, and the bookkept IPI
                  // base, rate and value become zero.
                  if (sped.ItemEscriturado.IPI.VrImposto > 0 && sped.ItemEscriturado.IPI.CST != "00") {
                     custoIpi = sped.IPI.Valor;

                     //acumula o valor do ipi para somar ao total dos produtos
                     vlIpiExtemp += sped.IPI.Valor;

                     sped.ItemEscriturado.IPI.BaseCalculo = 0;
                     sped.ItemEscriturado.IPI.Aliquota = 0;
                     sped.ItemEscriturado.IPI.VrImposto = 0;
                  }
               }

               // For model 02, cancelled notes clear every tax object before C300 reads them and
               // then add a C310 row. Other statuses add C320 and C321 rows for the item.
               if (sped.Modelo.Equals("02")) {
                  if (sped.Nota.Status.Equals("C")) {
                     sped.IPI = new MVImposto();
                     sped.ICMS = new MVImposto();
                     sped.ICMR = new MVImposto();
                     sped.ISS = new MVImposto();
                     sped.PIS = new MVImposto();
                     sped.COFINS = new MVImposto();
                     sped.II = new MVImposto();
                     sped.FCP = new MVImposto();
                     sped.DIFAL = new MVImposto();
                     sped.SIMPLES = new MVImposto();

                     MontaC300(sped, tabLinhas);
                     MontaC310(sped, tabLinhas);
                  } else {
                     MontaC300(sped, tabLinhas);
                     MontaC320(sped, tabLinhas);
                     MontaC321(sped, tabLinhas);
                  }
               }

               if (sped.Modelo.Equals("2D")) {
                  MontaC410(sped, tabLinhas);
               }

               if (sped.Modelo.Equals("01") || sped.Modelo.Equals("55") || sped.Modelo.Equals("18")
                  || sped.Modelo.Equals("04")) {
                  //Cupom fiscal não!
                  if (!sped.Nota.Status.Equals("C")) {
                     // Monta0150 ignores repeats, so calling it once per item still leaves one
                     // participant row per agent.
                     Monta0150(sped, tabLinhas, sped.Nota.Agente);
                  }
               }

               // Only normal notes (status "N") produce item and IPI registers. Cancelled notes
               // get just the C100 header.
               if (sped.Nota.Status.Equals("N")) {
                  // E510 runs per item only for normal notes, outside activity "09", and only when
                  // the bookkept IPI CST is not empty.
                  if (sped.Atividade != "09") {
                     if (sped.ItemEscriturado.IPI.CST.Trim() != "") MontaE510(sped, tabLinhas);
                  }


                  // Item rows are written for third-party notes ("T"). Own-issue notes ("P") get
                  // them only for model 01.
                  if (!sped.Modelo.Equals("08") && !sped.Modelo.Equals("57") && !sped.Modelo.Equals("65") && !sped.Modelo.Equals("67")) {
                     if (sped.Nota.Status.Equals("N")) {
                        if (sped.Nota.FlagEmissao.Equals("T")) {
                           MontaC170(sped, tabLinhas, custoSt, custoIpi);
                        }

                        if (sped.Nota.FlagEmissao.Equals("P")) {
                           if (sped.Modelo.Equals("01")) {
                              MontaC170(sped, tabLinhas, custoSt, custoIpi);
                           }
                        }
                     }
                  }
               }


               // C190 is also where item ICMS reaches the E110 period totals. Items of models
               // outside 65, 55 and 01, or of notes that are not normal, add nothing to those
               // totals here.
               if (sped.Modelo.Equals("65") || sped.Modelo.Equals("55") || sped.Modelo.Equals("01")) {
                  if (sped.Nota.Status.Equals("N")) {
                     MontaC190(sped, tabLinhas, custoSt, custoIpi);
                  }
               }

               // Header totals are summed from the bookkept item values after any extemporaneous
               // zeroing above.
               vlBaseIcms = vlBaseIcms + sped.ItemEscriturado.ICMS.BaseCalculo;
               vlIcms = vlIcms + sped.ItemEscriturado.ICMS.VrImposto;
               vlBaseIcmsST = vlBaseIcmsST + sped.ItemEscriturado.ICMR.BaseCalculo;
               vlIcmsST = vlIcmsST + sped.ItemEscriturado.ICMR.VrImposto;
               vlIpi = vlIpi + sped.ItemEscriturado.IPI.VrImposto;
               vlPis = vlPis + sped.ItemEscriturado.PIS.VrImposto;
               vlCofins = vlCofins + sped.ItemEscriturado.COFINS.VrImposto;
            }

            // Only models 01, 18, 04, 55 and 65 reach the header line. The outer list also names
            // 08, 57 and 67, which the inner test then excludes.
            if (sped.Modelo.Equals("01") || sped.Modelo.Equals("18") || sped.Modelo.Equals("04") || sped.Modelo.Equals("55")
               || sped.Modelo.Equals("08") || sped.Modelo.Equals("57") || sped.Modelo.Equals("65") || sped.Modelo.Equals("67")) {

               if (!sped.Modelo.Equals("08") && !sped.Modelo.Equals("57") && !sped.Modelo.Equals("67")) {
                  string linha = "|C100";
                  string indEmit = "1";

                  // An issuer indicator of 0 means an entry ("E…" fact), 1 means an output. The
                  // operation type is 1 only for third-party issue.
                  if (sped.Nota.Fato.StartsWith("E")) {
                     indEmit = "0";
                  }

                  linha += "|" + indEmit;

                  string operationType = "0";

                  if (sped.Nota.FlagEmissao.Equals("T")) {
                     operationType = "1";
                  }

                  linha += "|" + operationType;

                  // NFC-e (model 65) leaves the participant field blank.
                  if (sped.Modelo == "65") { // Quando for NFCe, em branco
                     linha += "|";
                  } else {
                     linha += "|" + sped.Nota.Agente.Codigo.Trim();
                  }

                  // The model code written here is the one DescobreModelo chose for this note.
                  linha += "|" + sped.Modelo.Trim();
                  string sitDoc = "00";

                  // Status "C" gives situation 02, or 03 when the reason is "P". A normal note
                  // gives 00, or 06 for purpose "2", or 08 for reason "R". Later checks override
                  // earlier ones.
                  if (sped.Nota.Status.Equals("C")) {
                     sitDoc = "02";
                     if (sped.Nota.StatusMotivo.Equals("P")) {
                        sitDoc = "03";
                     }
                  }
                  if (sped.Nota.Status.Equals("N")) {
                     sitDoc = "00";
                     if (sped.Nota.NFeFinalidade.Equals("2")) {
                        sitDoc = "06";
                     }
                     if (sped.Nota.StatusMotivo.Equals("R")) {
                        sitDoc = "08";
                     }
                  }

                  linha += "|" + sitDoc;
                  // The series code is uppercased and trimmed, and the number was already cut to
                  // nine digits in ProcessaNotas.
                  linha += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
                  linha += "|" + sped.Nota.Numero.ToString();
                  // The access key is written trimmed, so a note without a key leaves the field
                  // blank.
                  linha += "|" + sped.Nota.ChaveNFE.Trim();
                  linha += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
                  // An entry or exit date after the period end is written blank.
                  if (sped.Nota.DataEntSai.Date > sped.DataFinal) linha += "|";
                  else linha += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
                  // The note value, discount, desoneration and expense fields use default decimal
                  // formatting, while the product total below uses F2.
                  linha += "|" + sped.Nota.Valor.ToString();

                  string pagto = "1";

                  // Payment indicator: no installments gives "2", one installment due on the issue
                  // date gives "0", anything else gives "1".
                  if (parcelas == 0) {
                     pagto = "2";
                  }
                  if (parcelas == 1) {
                     // For example, one installment due on the issue date gives "0". One
                     // installment due later, or two or more installments, gives "1".
                     if (primeiroVencimento.Date == sped.Nota.DataEmissao.Date) {
                        pagto = "0";
                     }
                  }

                  linha += "|" + pagto;
                  linha += "|" + sped.Nota.Desconto.ToString();
                  // The desoneration value comes from sped.ICMS, which after the loop holds the
                  // last item's tax object, not a sum over the note.
                  linha += "|" + sped.ICMS.VrDesoneracao.ToString();
                  //O total de produtos para nota de entrada de terceiros soma o icms retido e o ipi retirados dos itens
                  if (sped.Nota.Fato.StartsWith("E") && sped.Nota.FlagEmissao == "T") {
                     // For example, products 200.00 with 12.00 ST and 5.00 IPI moved into cost
                     // give a product total of 217.00.
                     vlTotProd = vlTotProd + vlIcmrExtemp + vlIpiExtemp;
                  }

                  linha += "|" + vlTotProd.ToString("F2");

                  string tipoFrete = sped.Nota.CifFob;
                  // An entry with zero freight in its own expenses is written as freight type "9".
                  if (sped.Nota.Fato.StartsWith("E")) {
                     if (frete == 0) {
                        tipoFrete = "9";
                     }
                  }

                  linha += "|" + tipoFrete;
                  linha += "|" + frete.ToString();
                  linha += "|" + seguro.ToString();
                  linha += "|" + outrasDesp.ToString();

                  if (sped.ICMS.CodCST.Equals("60") || sped.ICMS.CodCST.Equals("70")) {
                     sped.ICMS.VrBase = 0;
                     sped.ICMS.Aliquota = 0;
                     sped.ICMS.Valor = 0;
                  }

                  // For NFC-e, only the ICMS base and value are filled; the remaining tax fields
                  // stay empty.
                  if (sped.Modelo == "65") {
                     linha += "|" + vlBaseIcms.ToString();
                     linha += "|" + vlIcms.ToString();
                     linha += "|";
                     linha += "|";
                     linha += "|";
                     linha += "|";
                     linha += "|";
                     linha += "|";
                     linha += "|";
                     linha += "|";
                  } else {
                     // Withheld ICMS is reported for a tax substitute, or under the special regime
                     // when the last item's CFOP is one of the listed ST codes. Otherwise it is
                     // zeroed. A positive amount is also fed to the per-UF E210 totals.
                     bool geraICMRNFSC = false;
                     if (sped.SubstitutoTributario == true) {
                        geraICMRNFSC = true;
                     }
                     if (sped.RegimeEspecial && sped.Nota.Fato.StartsWith("E")) {
                        if ((sped.Item.CFOP.Codigo.StartsWith("1410")) || (sped.Item.CFOP.Codigo.StartsWith("2410")) ||
                        (sped.Item.CFOP.Codigo.StartsWith("5401")) || (sped.Item.CFOP.Codigo.StartsWith("5402")) || (sped.Item.CFOP.Codigo.StartsWith("5403")) ||
                        (sped.Item.CFOP.Codigo.StartsWith("6401")) || (sped.Item.CFOP.Codigo.StartsWith("6402")) || (sped.Item.CFOP.Codigo.StartsWith("6403"))) {
                           geraICMRNFSC = true;
                        }
                     }

                     if (!geraICMRNFSC) {
                        vlBaseIcmsST = 0;
                        vlIcmsST = 0;
                     } else {
                        // MontaE210 classifies this amount by sped.Item's CFOP, which still holds
                        // the last item of the loop, so the whole note's ST goes into one E210
                        // bucket.
                        if (vlIcmsST > 0) MontaE210(sped, vlIcmsST);
                     }

                     // ICMS base and value are always reported. The ST fields carry the note sums
                     // or zero according to the rule above.
                     linha += "|" + vlBaseIcms.ToString();
                     linha += "|" + vlIcms.ToString();
                     linha += "|" + vlBaseIcmsST.ToString();
                     linha += "|" + vlIcmsST.ToString();
                     linha += "|" + vlIpi.ToString();
                     linha += "|" + vlPis.ToString();
                     linha += "|" + vlCofins.ToString();
                     // Two fields are fixed at zero and one empty field closes the line.
                     linha += "|" + 0.ToString();
                     linha += "|" + 0.ToString();
                     linha += "|";
                  }

                  // Cancelled or denied documents keep only key fields, and all value fields are
                  // left empty.
                  if (sitDoc == "02" || sitDoc == "03" || sitDoc == "04") {
                     linha = "";
                     // The rebuilt line keeps issuer indicator 1, the operation type, an empty
                     // participant, model, situation, series, number and key, followed by empty
                     // fields to the end of the layout.
                     linha = "|C100|1|" + operationType + "||" + sped.Modelo + "|"
                        + sitDoc + "|" + sped.Nota.Serie.Codigo.ToUpper().Trim() + "|"
                        + sped.Nota.Numero.ToString() + "|" + sped.Nota.ChaveNFE.Trim()
                        + "|||||||||||||||||||||";
                  }

                  // A ten-digit note sequence makes this row the parent key. Child rows append a
                  // suffix digit: 20 for C110, 3 for C170, 5 for C190, 6 for C195, 7 for C197.
                  tabLinhas.Rows.Add("C100", sped.Nota.Seq.ToString("0000000000").Trim(), "C100", linha);
               }

            }
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na composição do registro C100 do sped fiscal.\n" + err.Message);
         }

      }

      /// <summary>
      /// The model is derived from the first item's CFOP and then from the note type. A note
      /// without items, or with a non-numeric CFOP, throws here. Type checks come last and override
      /// the CFOP result; for example "NFCE" always gives "65".
      /// </summary>
      private static string DescobreModelo(SpedFiscal sped) {
         string retorno = "01"; // Default NFe de compra/venda

         int vlCFOP = 0;
         try {
            // Only the first item's CFOP is used. Trim and Convert.ToInt32 turn "5102" into 5102,
            // and letters or an empty code throw, wrapped with a conversion message.
            vlCFOP = Convert.ToInt32(sped.Nota.Itens[0].CFOP.Codigo.Trim());
         } catch (Exception erro) {
            throw new Exception("SpedDAL - Falha ao converter CFOP.\n" + erro.Message);
         }
         if (sped.Nota.Fato.StartsWith("E")) {
            // For entries, CFOP 1251–1257 or 2251–2257 is energy (06), or 66 when there is no
            // authorization protocol. 1301–1306 or 2301–2306 gives 22, and the 1351–1360 ranges
            // give 08.
            if ((vlCFOP >= 1251 && vlCFOP <= 1257) || (vlCFOP >= 2251 && vlCFOP <= 2257)) {
               retorno = "06"; // NFE Energia elétrica
               // This comparison is not trimmed, so a protocol made only of spaces counts as
               // present and the model stays 06.
               if (sped.Nota.ProtocoloNFe.Equals("")) {
                  retorno = "66";
               }
            }
            if ((vlCFOP >= 1301 && vlCFOP <= 1306) || (vlCFOP >= 2301 && vlCFOP <= 2306)) {
               retorno = "22";
            }
            // Without parentheses, && binds first, so this reads as three separate ranges. For
            // example, 2355 gives 08.
            if (vlCFOP >= 1351 && vlCFOP <= 1360 || vlCFOP >= 2351 && vlCFOP <= 2360 || vlCFOP >= 3351 && vlCFOP <= 3360) {
               retorno = "08";
            }
         } else {
            // Outputs only look at the 5350–5360, 6350–6360 and 7350–7360 ranges; any other output
            // CFOP keeps the default 01 at this point.
            if (vlCFOP >= 5350 && vlCFOP <= 5360 || vlCFOP >= 6350 && vlCFOP <= 6360 || vlCFOP >= 7350 && vlCFOP <= 7360) {
               retorno = "08";
            }
         }
         // A note still on the default becomes 57 when it has a protocol, and 55 when its type is
         // "NFE".
         if (retorno.Equals("01")) {
            // For example, the default 01 with a protocol becomes 57, and if the type is also
            // "NFE" it ends as 55, because the type check runs second.
            if (sped.Nota.ProtocoloNFe.Trim() != "") {
               retorno = "57";
            }
            if (sped.Nota.EspecieNota.ToUpper().Trim() == "NFE") {
               retorno = "55";
            }
         }
         // These type checks run for every note, whatever the CFOP gave. For example, a "CTE"
         // whose CFOP gave 08 still ends as 57.
         if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFCE")) {
            retorno = "65";
         }
         if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFA")) {
            retorno = "18";
         }
         if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFP")) {
            retorno = "04";
         }
         if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("CTE")) {
            retorno = "57";
         }
         if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("CTEO")) {
            retorno = "67";
         }
         if (sped.Nota.EspecieNota.ToUpper().Trim().Equals("NFSC")) {
            retorno = "21";
         }
         return retorno;
      }

      public static void MontaC100Canc(SpedFiscal sped, DataTable tabLinhas, DataRow row) {
         try {
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na composição do C100 nota do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Replaces any C101 already built for this note, so repeated calls leave a single row.
      /// </summary>
      public static void MontaC101(SpedFiscal sped, DataTable tabLinhas, String fato) {
         try {

            // Primeiro remove do registro se já consta algum
            decimal vlIcmsUF = 0;
            decimal vlIcmsUFRemet = 0;

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C100")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C101")) {
                     if (tabLinhas.Rows[i]["Variavel"].ToString().Equals(sped.Nota.Seq.ToString())) {
                        String temp = tabLinhas.Rows[i]["Registro"].ToString();
                        String[] vlrs = temp.Split("|");
                        vlIcmsUF = decimal.Parse(vlrs[1]);
                        vlIcmsUFRemet = decimal.Parse(vlrs[2]);
                        tabLinhas.Rows.RemoveAt(i);
                        break;
                     }
                  }
               }
            }

            // Monta linha
            string linha = "|C101";
            // FCP is taken from sped.FCP, the tax object of the item that was processed last.
            linha += "|" + sped.FCP.Valor.ToString();
            // Outputs report DIFAL and DIFAL minus FCP. Entries reuse the values read from the
            // replaced row.
            if (fato.StartsWith("S")) {
               linha += "|" + sped.DIFAL.Valor.ToString();
               linha += "|" + (sped.DIFAL.Valor - sped.FCP.Valor).ToString();
            }
            if (fato.StartsWith("E")) {
               linha += "|" + vlIcmsUF.ToString();
               linha += "|" + (vlIcmsUF - vlIcmsUFRemet).ToString();
            }

            linha += "|";

            // The row shares the parent's exact key, so the Cont column ("C100" before "C101")
            // decides the order and places it right after the header.
            tabLinhas.Rows.Add("C100", sped.Nota.Seq.ToString("0000000000"), "C101", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C101 - dados complementares de notas interestaduais consumidador do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Keeps one C110 per note by removing an earlier one before adding the new one.
      /// </summary>
      public static void MontaC110(SpedFiscal sped, DataTable tabLinhas, string texto) {
         try {
            //Primeiro remove do registro se já consta algum texto
            string linha = "";

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C100")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C110")) {
                     if (tabLinhas.Rows[i]["Variavel"].ToString().Equals(sped.Nota.Seq.ToString() + "20")) {
                        tabLinhas.Rows.RemoveAt(i);
                        break;
                     }
                  }
               }
            }

            // Monta linha
            linha = "|C110";
            // The text code is written untrimmed, while Monta0450 keys its row on the trimmed
            // code.
            linha += "|" + sped.Nota.CodTextoFiscal;

            // Accents and special characters are removed before the cut to 230 characters, so the
            // limit applies to the cleaned text.
            sped.Nota.TextoFiscal = Util.RemoveAcentosECaracteresEspeciais(sped.Nota.TextoFiscal);

            if (sped.Nota.TextoFiscal.Length > 230) sped.Nota.TextoFiscal = sped.Nota.TextoFiscal.Substring(0, 230);

            linha += "|" + sped.Nota.TextoFiscal.Trim();

            linha += "|";

            tabLinhas.Rows.Add("C100", sped.Nota.Seq.ToString("0000000000") + "20", "C110", linha);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C110 - informações complementares de notas fiscais do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// This variant writes the given text, trimmed, instead of the note's fiscal text. It has no
      /// text-code field and does not clean or cut the text.
      /// </summary>
      public static void MontaC110Fiscal(SpedFiscal sped, DataTable tabLinhas, string texto) {
         try {
            //Primeiro remove do registro se já consta algum texto
            string linha = "";

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C100")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C110")) {
                     // This lookup pads the sequence to ten digits, the same key the row is stored
                     // with, so a second call replaces the earlier C110 for the note.
                     if (tabLinhas.Rows[i]["Variavel"].ToString().Equals(sped.Nota.Seq.ToString("0000000000") + "20")) {
                        tabLinhas.Rows.RemoveAt(i);
                        break;
                     }
                  }
               }
            }

            // Monta linha
            linha = "|C110";
            linha += "|";
            linha += texto.Trim();

            linha += "|";

            tabLinhas.Rows.Add("C100", sped.Nota.Seq.ToString("0000000000") + "20", "C110", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C110 Fiscal - informações complementares de notas fiscais do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// One C170 per item. The item value includes the withheld ST and IPI that were moved into
      /// cost for extemporaneous entries.
      /// </summary>
      public static void MontaC170(SpedFiscal sped, DataTable tabLinhas, decimal custoSt, decimal custoIpi) {
         try {
            // Example: quantity 10 at 5.00 with IPI cost 2.00 and ST cost 3.00 gives 55.00.
            decimal valoresSomados = (sped.Item.Quantidade * sped.Item.VrUnit) + custoIpi + custoSt;

            String linha = "|C170";
            // The item number, product code and description come from the note item; the
            // description is trimmed.
            linha += "|" + sped.Item.Item.ToString();
            linha += "|" + sped.Item.Produto.Codigo.Trim();
            linha += "|" + sped.Item.Nome.Trim();
            // Quantity is QuantidadeReal with four decimals, while the value above uses Quantidade
            // × VrUnit, so the two can come from different quantity fields.
            linha += "|" + sped.Item.QuantidadeReal.ToString("F4");
            // The item's unit is written trimmed. A 0220 conversion row is added below when it
            // differs from the product's own unit.
            linha += "|" + sped.Item.Unidade.Trim();
            linha += "|" + valoresSomados.ToString("F2");
            // The discount uses default formatting, not F2, so it keeps the scale stored on the
            // item.
            linha += "|" + sped.Item.Desconto.ToString();

            // Movement indicator 1 (no physical movement) applies to CFOP 2903 or to service-type
            // notes ("S"); otherwise it is 0.
            if (sped.Item.CFOP.Codigo.StartsWith("2903")) {
               linha += "|1";
            } else {
               if (sped.Nota.TipoNota.Equals("S")) {
                  linha += "|1";
               } else {
                  linha += "|0";
               }
            }

            // Origin and CST are joined; for example, origin "0" and CST "00" give "000".
            linha += "|" + sped.ICMS.OrigemFiscal + sped.ICMS.CodCST;
            // Only the first four CFOP characters are written, so a code shorter than four
            // characters throws.
            linha += "|" + sped.Item.CFOP.Codigo.Substring(0, 4);
            linha += "|" + sped.Nota.Operacao.NaturezaOperacao;
            // ICMS base, rate and value come from the bookkept item (sped.ItemEscriturado), not
            // from sped.ICMS, and are written with two decimals.
            linha += "|" + sped.ItemEscriturado.ICMS.BaseCalculo.ToString("F2");
            linha += "|" + sped.ItemEscriturado.ICMS.Aliquota.ToString("F2");
            linha += "|" + sped.ItemEscriturado.ICMS.VrImposto.ToString("F2");

            //regime lucro presumido registra icms retido a notas extemporâneas!!! - na verdade o mais correto é registrar onde for regime especial de st
            bool geraICMR = false;

            if (sped.SubstitutoTributario) {
               geraICMR = true;
            }
            if (sped.RegimeEspecial) {
               if ((sped.Item.CFOP.Codigo.StartsWith("1410")) || (sped.Item.CFOP.Codigo.StartsWith("2410")) ||
               (sped.Item.CFOP.Codigo.StartsWith("5401")) || (sped.Item.CFOP.Codigo.StartsWith("5402")) || (sped.Item.CFOP.Codigo.StartsWith("5403")) ||
               (sped.Item.CFOP.Codigo.StartsWith("6401")) || (sped.Item.CFOP.Codigo.StartsWith("6402")) || (sped.Item.CFOP.Codigo.StartsWith("6403"))) {
                  geraICMR = true;
               }
            }

            // Withheld ICMS follows the same tax-substitute and special-regime rule as C100.
            // Otherwise its three fields are zero.
            if (geraICMR) {
               linha += "|" + sped.ItemEscriturado.ICMR.BaseCalculo.ToString("F2");
               linha += "|" + sped.ItemEscriturado.ICMR.Aliquota.ToString("F2");
               linha += "|" + sped.ItemEscriturado.ICMR.VrImposto.ToString("F2");
            } else {
               linha += "|" + 0.ToString();
               linha += "|" + 0.ToString();
               linha += "|" + 0.ToString();
            }

            // The IPI indicator is a run-level value on SpedFiscal, so it is the same on every
            // item.
            linha += "|" + sped.IndicadorIPI;
            // The IPI CST is left blank for activity "09".
            if (sped.Atividade != "09") linha += "|" + sped.IPI.CodCST; else linha += "|";
            linha += "|" + sped.IPI.CodEnquadramentoIPI;
            // IPI amounts come from the bookkept item. For extemporaneous third-party entries they
            // were zeroed in MontaC100, and the amount is included in the item value instead.
            linha += "|" + sped.ItemEscriturado.IPI.BaseCalculo.ToString("F2");
            linha += "|" + sped.ItemEscriturado.IPI.Aliquota.ToString("F2");
            linha += "|" + sped.ItemEscriturado.IPI.VrImposto.ToString("F2");

            linha += "|" + sped.PIS.CodCST;
            // PIS and COFINS details are written only when a value exists. Otherwise base, rate
            // and value are zero.
            if (sped.PIS.Valor > 0) {
               linha += "|" + sped.PIS.VrBase.ToString();
               // The "F" format uses the culture's default number of decimals. N3 and N4 on zero
               // write the quantity-based fields in the same culture.
               linha += "|" + sped.PIS.Aliquota.ToString("F");
               linha += "|" + 0.ToString("N3"); // Quantidade BC - PIS
               linha += "|" + 0.ToString("N4"); // Aliquota em reais
               linha += "|" + sped.PIS.Valor.ToString();
            } else {
               linha += "|" + 0.ToString();
               linha += "|" + 0.ToString("F");
               linha += "|" + 0.ToString("N3"); // Quantidade BC - PIS
               linha += "|" + 0.ToString("N4"); // Aliquota em reais
               linha += "|" + 0.ToString();
            }

            // COFINS follows the same pattern as PIS: the CST is always written, and the amounts
            // only when a value exists.
            linha += "|" + sped.COFINS.CodCST;
            if (sped.COFINS.Valor > 0) {
               linha += "|" + sped.COFINS.VrBase.ToString();
               linha += "|" + sped.COFINS.Aliquota.ToString("F");
               linha += "|" + 0.ToString("N3"); // Quantidade BC - COFINS
               linha += "|" + 0.ToString("N4"); // Aliquota em reais
               linha += "|" + sped.COFINS.Valor.ToString();

            } else {
               linha += "|" + 0.ToString();
               linha += "|" + 0.ToString("F");
               linha += "|" + 0.ToString("N3"); // Quantidade BC - COFINS
               linha += "|" + 0.ToString("N4"); // Aliquota em reais
               linha += "|" + 0.ToString();
            }

            linha += "|"; // Codigo da Conta Analitica
            // One more empty field follows, then the closing pipe.
            linha += "|";

            linha += "|";


            // The key is the note sequence, then "3", then the item sequence, so items sort after
            // C110 and before C190.
            tabLinhas.Rows.Add("C100", sped.Nota.Seq.ToString("0000000000") + "3"
               + sped.Item.Seq.ToString("0000000000"), "C170", linha);

            // The nature, the product (with its unit) and any unit conversion are registered after
            // the item row; each of these methods skips repeats.
            Monta0400(sped, tabLinhas, sped.Nota.Operacao);

            // Monta0200 throws for an unknown product code. That exception is caught below and
            // rethrown, ending the run.
            Monta0200(sped, tabLinhas, sped.Item.Produto.Codigo);

            // A conversion row is added only when the item unit differs from the product's own
            // unit.
            if (sped.Item.Unidade != sped.Item.Produto.Unidade) {
               Monta0220(sped, tabLinhas, sped.Item.Produto.Codigo, sped.Item.Unidade, sped.Item.Proporcao);
            }
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C110 Fiscal - informações complementares de notas fiscais do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Merges items with the same origin+CST, CFOP and ICMS rate into one C190 per note. The
      /// existing row is read back, removed and rebuilt with the new totals.
      /// </summary>
      public static void MontaC190(SpedFiscal sped, DataTable tabLinhas, decimal custoSt, decimal custoIpi) {
         try {
            decimal totContabil = 0;
            decimal totBase = 0;
            decimal totImposto = 0;
            decimal totBaseST = 0;
            decimal totImpostoST = 0;
            decimal totIpi = 0;
            decimal vlRedBase = 0;

            // The rate is taken from the bookkept item and formatted with two decimals. For
            // example, note 42, origin "0", CST "00", CFOP "5102" and rate 18 give
            // "000000004259999999999" + "0005102" + "18.00", with the decimal separator set by the
            // culture.
            decimal aliquotaICMS = sped.ItemEscriturado.ICMS.Aliquota;
            // The "59999999999" after the note sequence sorts C190 after all C170 rows of the same
            // note.
            String chaveTabela = sped.Nota.Seq.ToString("0000000000") + "59999999999" + sped.ICMS.OrigemFiscal + sped.ICMS.CodCST
               + sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + aliquotaICMS.ToString("F2");

            // Each merge rounds the running totals to two decimals, because they are written with
            // F2 and parsed back before the next item is added.
            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C100")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C190")) {
                     String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada.Equals(chaveTabela)) {

                        // Splitting on '|' leaves an empty entry at index 0, so index 5 is the
                        // first total. These indexes have to follow the field order written below.
                        String[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                        totContabil = decimal.Parse(vlrs[5]);
                        totBase = decimal.Parse(vlrs[6]);
                        totImposto = decimal.Parse(vlrs[7]);
                        totBaseST = decimal.Parse(vlrs[8]);
                        totImpostoST = decimal.Parse(vlrs[9]);
                        vlRedBase = decimal.Parse(vlrs[10]);
                        totIpi = decimal.Parse(vlrs[11]);

                        tabLinhas.Rows.RemoveAt(i);

                        break;
                     }
                  }
               }
            }

            // acumula
            totContabil = totContabil + sped.ItemEscriturado.ICMS.VrContabil;
            // Base and tax come from the bookkept ICMS, while the reduced base below is taken from
            // sped.ICMS.
            totBase = totBase + sped.ItemEscriturado.ICMS.BaseCalculo;
            totImposto = totImposto + sped.ItemEscriturado.ICMS.VrImposto;
            vlRedBase = vlRedBase + sped.ICMS.VrRedBase;

            // IPI is summed per group, so the field holds the IPI of the items merged into this
            // row.
            totIpi = totIpi + sped.ItemEscriturado.IPI.VrImposto;

            bool geraICMR = false;

            if (sped.SubstitutoTributario) {
               geraICMR = true;
            }

            if (sped.RegimeEspecial) {
               if ((sped.Item.CFOP.Codigo.StartsWith("1410")) || (sped.Item.CFOP.Codigo.StartsWith("2410")) ||
                   (sped.Item.CFOP.Codigo.StartsWith("5401")) || (sped.Item.CFOP.Codigo.StartsWith("5402")) || (sped.Item.CFOP.Codigo.StartsWith("5403")) ||
                   (sped.Item.CFOP.Codigo.StartsWith("6401")) || (sped.Item.CFOP.Codigo.StartsWith("6402")) || (sped.Item.CFOP.Codigo.StartsWith("6403"))) {
                  geraICMR = true;
               }
            }

            // ST totals grow only when the substitute or special-regime rule holds for this item;
            // otherwise the group keeps whatever ST it already had.
            if (geraICMR) {
               totBaseST = totBaseST + sped.ItemEscriturado.ICMR.BaseCalculo;
               totImpostoST = totImpostoST + sped.ItemEscriturado.ICMR.VrImposto;
            }

            // Each item's ICMS also goes into the period totals used by E110. Entries with CFOP
            // 5605 are left out of credits.
            if (sped.Nota.Fato.StartsWith("E")) {
               if (!sped.Item.CFOP.Codigo.StartsWith("5605")) {
                  // For example, an entry item with ICMS 18.00 and CFOP 1102 adds 18.00 to
                  // vlTotalCreditos, while an output item adds the same amount to vlTotalDebitos.
                  vlTotalCreditos = vlTotalCreditos + sped.ItemEscriturado.ICMS.VrImposto;
               }
            } else {
               vlTotalDebitos = vlTotalDebitos + sped.ItemEscriturado.ICMS.VrImposto;
            }

            string linha = "|C190";
            // The written origin+CST, CFOP and rate match the key, so every merge of one key
            // produces the same first four fields.
            linha += "|" + sped.ICMS.OrigemFiscal + sped.ICMS.CodCST;
            linha += "|" + sped.Item.CFOP.Codigo.Substring(0, 4).Trim();
            linha += "|" + sped.ItemEscriturado.ICMS.Aliquota.ToString("F2");
            linha += "|" + totContabil.ToString("F2");
            linha += "|" + totBase.ToString("F2");
            linha += "|" + totImposto.ToString("F2");
            linha += "|" + totBaseST.ToString("F2");
            linha += "|" + totImpostoST.ToString("F2");
            linha += "|" + vlRedBase.ToString("F2");
            linha += "|" + totIpi.ToString("F2"); //alimenta com o total de IPI na nota
            // Two empty fields close the line.
            linha += "|";
            linha += "|";

            tabLinhas.Rows.Add("C100", chaveTabela, "C190", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C190 Fiscal - analítico do documento total de notas fiscais do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC191(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Primeiro verifica se o registro existe para pesquisar pela variavel de acumulo
            decimal totBase = 0;
            decimal totICMSComp = 0;
            decimal totRedBase = 0;

            decimal aliquotaICMS = sped.ICMS.Aliquota;
            // For CST 60 or 70 the rate in the key is forced to zero, so all such items with one
            // CFOP share a key.
            if (sped.ICMS.CodCST.Equals("60") || sped.ICMS.CodCST.Equals("70")) {
               aliquotaICMS = 0;
            }

            // The key uses the unformatted rate, unlike C190's "F2" format.
            String chaveTabela = sped.Nota.Seq.ToString("0000000000") + "59999999999" + sped.ICMS.OrigemFiscal + sped.ICMS.CodCST
               + sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + aliquotaICMS.ToString();

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C100")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C191")) {
                     String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada.Equals(chaveTabela)) {

                        String[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                        totBase = decimal.Parse(vlrs[1]);
                        totICMSComp = decimal.Parse(vlrs[2]);
                        totRedBase = decimal.Parse(vlrs[3]);

                        tabLinhas.Rows.RemoveAt(i);

                        break;
                     }
                  }
               }
            }

            // acumula
            totBase = totBase + sped.FCP.VrBase;
            totICMSComp = totICMSComp + sped.FCP.VrBase;
            totRedBase = totRedBase + sped.FCP.VrRedBase;

            String linha = "|C191";
            linha += "|" + totBase.ToString();
            linha += "|" + totICMSComp.ToString();
            linha += "|" + totRedBase.ToString();

            linha += "|";

            // The row is filed under Tipo C100 with the same "59999999999" marker as C190, so it
            // sorts inside the note's C190 key range.
            tabLinhas.Rows.Add("C100", chaveTabela, "C191", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C191 - informações de FCP do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Adds one C195 per note and observation code, then the matching 0460. Suffix "6" sorts it
      /// after C190 and before C197.
      /// </summary>
      public static void MontaC195(SpedFiscal sped, DataTable tabLinhas, String codObs, long seqNota) {
         // Pesquisa se já existe a observação
         bool existe = false;
         for (int i = 0; i < tabLinhas.Rows.Count; i++) {
            if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C100")) {
               if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C195")) {
                  // For example, note 42 with observation code "A1" gives "00000000426A1". A
                  // repeat for the same note and code returns here.
                  if (tabLinhas.Rows[i]["Variavel"].ToString() == seqNota.ToString("0000000000") + "6" + codObs) {
                     existe = true;
                     break;
                  }
               }
            }
         }
         if (existe) {
            return;
         }

         // The description comes from LFTextoDAL.Ler, which reads the text by the code set here.
         LFTexto lfTexto = new() {
            Codigo = codObs
         };
         LFTextoDAL.Ler(lfTexto);

         string linha = "|C195";
         linha += "|" + codObs.Trim();
         linha += "|" + lfTexto.Descricao;
         linha += "|";

         // The code is written trimmed in the line, but kept as passed in the key.
         tabLinhas.Rows.Add("C100", seqNota.ToString("0000000000") + "6" + codObs, "C195", linha);

         // 0460 gets the same code and description, so block 0 lists each observation code once.
         Monta0460(sped, tabLinhas, codObs, lfTexto.Descricao);
      }
      /// <summary>
      /// Reads item-level ICMS adjustments for the period and writes one C197 per note, adjustment
      /// code and product. It also adds to the static totals used by E110 and Monta1920.
      /// </summary>
      public static void MontaC197(SpedFiscal sped, DataTable tabLinhas) {
         // Adjustments come from GetAjustesImpostos already grouped per note, tax, code and
         // product; rows for taxes other than ICMS are skipped below.
         DataTable ajustes = GetAjustesImpostos(sped.Filial.Codigo, sped.DataInicial, sped.DataFinal);
         foreach (DataRow row in ajustes.Rows) {
            string impostoX = row["Imposto"].ToString();
            if (impostoX == "ICMS") {
               long seq = long.Parse(row["Seq"].ToString());
               string codAjFiscal = row["CodAjFiscal"].ToString().Trim();
               string descComp = row["DescricaoCompl"].ToString().Trim();
               string codigoProd = row["Codigo"].ToString().Trim();
               decimal baseAj = decimal.Parse(row["BaseAj"].ToString());
               decimal aliqAj = decimal.Parse(row["AliquotaAj"].ToString());
               decimal valAj = decimal.Parse(row["ValorAj"].ToString());
               decimal outrosAj = decimal.Parse(row["OutrosAj"].ToString());
               string codObs = row["codObs"].ToString().Trim();

               string linha = "|C197";
               linha += "|" + codAjFiscal;
               linha += "|" + descComp.Trim();
               linha += "|" + codigoProd;
               linha += "|" + baseAj.ToString("F2");
               linha += "|" + aliqAj.ToString("F2");
               linha += "|" + valAj.ToString("F2");
               linha += "|" + outrosAj.ToString("F2");
               linha += "|";
               // The key is the ten-digit sequence, "7", the adjustment code and the product code.
               // Note 42 gives "00000000427" followed by both codes, which sorts after the note's
               // C190 and C195 rows.
               tabLinhas.Rows.Add("C100", seq.ToString("0000000000").Trim() + "7" + codAjFiscal + codigoProd
                  , "C197", linha);

               // Each adjusted product gets a 0200 row. This method has no catch of its own, so an
               // unknown product code ends the run through Fluxo.
               Monta0200(sped, tabLinhas, codigoProd);

               // C195 is added for the note's grouped observation code, and C195 in turn adds the
               // matching 0460.
               MontaC195(sped, tabLinhas, codObs, seq);

               // Acumula ajustes do valor ICMSOA
               if (sped.GeraSubApuracaoRet) {
                  // The third and fourth characters of the adjustment code choose the total. Codes
                  // must have at least four characters, or Substring throws.
                  if (codAjFiscal.Substring(2, 1) == "2" && codAjFiscal.Substring(3, 1) == "3")
                     vlTotTransfDebOa = vlTotTransfDebOa + valAj;

                  // For example, a code with "2" and "3" in the third and fourth positions,
                  // ValorAj 100.00 and ValorRet 40.00, adds 100.00 to vlTotTransfDebOa and 40.00
                  // to vlDebitosRet.
                  if (codAjFiscal.Substring(2, 1) == "2" && codAjFiscal.Substring(3, 1) == "3")
                     vlDebitosRet = vlDebitosRet + decimal.Parse(row["ValorRet"].ToString());

                  // A third character "5" with fourth "3" feeds the credit-transfer pair in the
                  // same way: ValorAj to transfers and ValorRet to retained credits.
                  if (codAjFiscal.Substring(2, 1) == "5" && codAjFiscal.Substring(3, 1) == "3")
                     vlTotTransfCredOa = vlTotTransfCredOa + valAj;

                  if (codAjFiscal.Substring(2, 1) == "5" && codAjFiscal.Substring(3, 1) == "3")
                     vlCreditosRet = vlCreditosRet + decimal.Parse(row["ValorRet"].ToString());

                  // A third character "6" with fourth 3 to 8 adds to deductions. A third character
                  // "7" with the same fourth-character range adds to special debits in the next
                  // test.
                  if (codAjFiscal.Substring(2, 1) == "6" && (codAjFiscal.Substring(3, 1) == "3" || codAjFiscal.Substring(3, 1) == "4"
                     || codAjFiscal.Substring(3, 1) == "5" || codAjFiscal.Substring(3, 1) == "6" || codAjFiscal.Substring(3, 1) == "7" || codAjFiscal.Substring(3, 1) == "8"))
                     vlTotDed = vlTotDed + valAj;

                  if (codAjFiscal.Substring(2, 1) == "7" && (codAjFiscal.Substring(3, 1) == "3" || codAjFiscal.Substring(3, 1) == "4"
                     || codAjFiscal.Substring(3, 1) == "5" || codAjFiscal.Substring(3, 1) == "6" || codAjFiscal.Substring(3, 1) == "7" || codAjFiscal.Substring(3, 1) == "8"))
                     debEspOa = debEspOa + valAj;
               }

               // && binds tighter than ||, so the 3–8 check in the fourth position applies only to
               // third character "2". Characters "0" and "1" count regardless.
               if (codAjFiscal.Substring(2, 1) == "0" || codAjFiscal.Substring(2, 1) == "1"
                  || codAjFiscal.Substring(2, 1) == "2" && (codAjFiscal.Substring(3, 1) == "3" || codAjFiscal.Substring(3, 1) == "4"
                     || codAjFiscal.Substring(3, 1) == "5" || codAjFiscal.Substring(3, 1) == "6" || codAjFiscal.Substring(3, 1) == "7" || codAjFiscal.Substring(3, 1) == "8")) {
                  // A code can count both here and in a sub-assessment total. For example, third
                  // "2" and fourth "3" add to vlAjCreditos and, with GeraSubApuracaoRet, to
                  // vlTotTransfDebOa.
                  vlAjCreditos = vlAjCreditos + valAj;

               }
               // By the same precedence, the fourth-character check applies only to "5".
               // Characters "3" and "4" count regardless.
               if (codAjFiscal.Substring(2, 1) == "3" || codAjFiscal.Substring(2, 1) == "4" || codAjFiscal.Substring(2, 1) == "5"
                    && (codAjFiscal.Substring(3, 1) == "0" || codAjFiscal.Substring(3, 1) == "3" || codAjFiscal.Substring(3, 1) == "4" || codAjFiscal.Substring(3, 1) == "5"
                     || codAjFiscal.Substring(3, 1) == "6" || codAjFiscal.Substring(3, 1) == "7" || codAjFiscal.Substring(3, 1) == "8")) {
                  // For example, third "3" adds to debit adjustments whatever its fourth
                  // character, while third "5" adds only when the fourth is 0 or 3 to 8.
                  vlAjDebitos = vlAjDebitos + valAj;
               }
            }
         }
      }

      public static void MontaD100(SpedFiscal sped, DataTable tabLinhas) {
         try {
            String linha = "";

            // This per-note accumulator holds D190 lines keyed by origin+CST, CFOP and rate. It is
            // discarded when the method returns.
            Dictionary<string, string> acumuladorDict = new();

            // The D190 rows are built from all items before the D100 line. The parent still sorts
            // first because its key is the note sequence alone.
            foreach (MVItem item in sped.Nota.Itens) {
               sped.Item = item;
               // EscrituraSped refreshes sped.ItemEscriturado and the tax objects for this item
               // before D190 reads them.
               EscrituraDAL.EscrituraSped(sped);
               // An empty bookkept CST is stored as "99" on ItemEscriturado, which is the value
               // D190 uses in its key and line.
               if (sped.ItemEscriturado.ICMS.CST.Trim() == "") sped.ItemEscriturado.ICMS.CST = "99";

               MontaD190(acumuladorDict, sped);
            }
            foreach (KeyValuePair<string, string> kvp in acumuladorDict) {
               // For example, note 42 with dictionary key "000|1353|12.00" gives Variavel
               // "0000000042000|1353|12.00", which extends the D100 key.
               tabLinhas.Rows.Add("D100", sped.Nota.Seq.ToString("0000000000") + kvp.Key,
                  "D190", kvp.Value);
            }

            linha = "|D100";

            linha += "|";
            // Only a trimmed fact of exactly "ENT" gives 0; "ETF" or any other fact gives 1.
            linha += (sped.Nota.Fato.Trim() == "ENT") ? "0" : "1";
            linha += "|";
            // Only own issue ("P") gives 0; any other flag gives 1.
            linha += (sped.Nota.FlagEmissao == "P") ? "0" : "1";

            linha += "|" + sped.Nota.Agente.Codigo.Trim();
            linha += "|" + sped.Modelo;
            linha += "|";
            // The situation is 02 for status "C" and 00 for any other status.
            linha += (sped.Nota.Status == "C") ? "02" : "00";
            linha += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
            // The subseries is uppercased and trimmed like the series.
            linha += "|" + sped.Nota.SubSerie.ToUpper().Trim();
            linha += "|" + sped.Nota.Numero.ToString();
            linha += "|" + sped.Nota.ChaveNFE.ToString();
            linha += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
            // The entry or exit date is written as is, even when it falls after the period end,
            // unlike C100.
            linha += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
            // Two empty fields follow the dates.
            linha += "|";
            linha += "|";
            // Value and discount use F2 here, unlike C100's default formatting.
            linha += "|" + sped.Nota.Valor.ToString("F2");
            linha += "|" + sped.Nota.Desconto.ToString("F2");
            // Freight type: 0/3 give 0, 1/4 give 1, 2 gives 2, anything else gives 9.
            if (sped.Nota.CifFob == "0" || sped.Nota.CifFob == "3") linha += "|0";
            else if (sped.Nota.CifFob == "1" || sped.Nota.CifFob == "4") linha += "|1";
            else if (sped.Nota.CifFob == "2") linha += "|2";
            else linha += "|9";
            // One fixed "0" field follows the freight type.
            linha += "|0";
            // Tax fields come from the last item's bookkept values, not from a sum.
            linha += "|" + sped.ItemEscriturado.ICMS.BaseCalculo.ToString("F2");
            linha += "|" + sped.ItemEscriturado.ICMS.VrImposto.ToString("F2");
            linha += "|" + sped.ItemEscriturado.ICMS.Isento.ToString("F2");
            linha += "|";
            linha += "|";
            // The origin municipality is the note's branch and the destination is the agent's
            // Variante municipality.
            linha += "|" + sped.Nota.Filial.CodigoMunicipio;
            linha += "|" + sped.Nota.Agente.Variante.CodigoMunicipio;
            linha += "|";

            String vlSequencial = sped.Nota.Seq.ToString("0000000000");
            tabLinhas.Rows.Add("D100", vlSequencial, "D100", linha);
         } catch (Exception ex) {
            throw new Exception("SpedDAL - Falha na montagem D100 - CTE.\n" + ex.Message);
         }
      }

      /// <summary>
      /// Merges transport items with the same origin+CST, CFOP and rate into one D190 line held in
      /// the per-note dictionary. It also adds to the period ICMS totals.
      /// </summary>
      private static void MontaD190(Dictionary<string, string> acumuladorDict, SpedFiscal sped) {
         // The key is split by "|" and the rate is formatted "00.00", for example
         // "000|1353|12.00".
         string chaveTabela = sped.Item.Produto.OrigemFiscal + sped.ItemEscriturado.ICMS.CST + "|"
           + sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + "|"
           + sped.ItemEscriturado.ICMS.Aliquota.ToString("00.00");

         decimal totContabil = 0;
         decimal totBase = 0;
         decimal totImposto = 0;
         decimal totIsenta = 0;
         string totGeral = "";

         // Verifica se o registro existe para pesquisar pela variavel de acumulo

         if (acumuladorDict.ContainsKey(chaveTabela)) {
            // Index 0 is empty and indexes 1 to 4 hold "D190", origin+CST, CFOP and rate, so the
            // running totals start at index 5.
            String[] vlrs = acumuladorDict[chaveTabela].ToString().Split("|");
            totContabil = decimal.Parse(vlrs[5]);
            totBase = decimal.Parse(vlrs[6]);
            totImposto = decimal.Parse(vlrs[7]);
            totIsenta = decimal.Parse(vlrs[8]);
         }

         // acumula
         totContabil = totContabil + sped.ItemEscriturado.ICMS.VrContabil;
         totBase = totBase + sped.ItemEscriturado.ICMS.BaseCalculo;
         totImposto = totImposto + sped.ItemEscriturado.ICMS.VrImposto;
         totIsenta = totIsenta + sped.ItemEscriturado.ICMS.Isento;
         // This uses the same credit and debit rule as C190, so transport ICMS also reaches the
         // E110 totals.
         if (sped.Nota.Fato.StartsWith("E")) {
            if (!sped.Item.CFOP.Codigo.StartsWith("5605")) {
               vlTotalCreditos = vlTotalCreditos + sped.ItemEscriturado.ICMS.VrImposto;
            }
         } else {
            vlTotalDebitos = vlTotalDebitos + sped.ItemEscriturado.ICMS.VrImposto;
         }


         totGeral = "|D190";
         totGeral += "|" + sped.Item.Produto.OrigemFiscal + sped.ItemEscriturado.ICMS.CST;
         totGeral += "|" + sped.Item.CFOP.Codigo.Substring(0, 4).Trim();
         // The rate uses the same "00.00" format as the key; for example, 7 becomes "07.00".
         totGeral += "|" + sped.ItemEscriturado.ICMS.Aliquota.ToString("00.00");
         totGeral += "|" + totContabil.ToString("F2");
         totGeral += "|" + totBase.ToString("F2");
         totGeral += "|" + totImposto.ToString("F2");
         totGeral += "|" + totIsenta.ToString("F2");
         totGeral += "|" + "";
         totGeral += "|" + "";

         // The indexer adds the key on its first item or overwrites the previous line with the
         // updated totals.
         acumuladorDict[chaveTabela] = totGeral;
      }

      /// <summary>
      /// Keeps one C300 per issue date, series and subseries. It widens the first and last number
      /// range with each note and accumulates values.
      /// </summary>
      public static void MontaC300(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // The initial minimum is higher than any nine-digit number, so the first note always
            // replaces it.
            int minNumero = 999999999;
            int maxNumero = 0;

            decimal baseICMS = 0;
            decimal icmsST = 0;
            decimal redBaseICMS = 0;

            // The "0" after the date sorts C300 ahead of its "2"-prefixed children for the same
            // day.
            String chaveTabela = sped.Nota.DataEmissao.ToString("yyyyMMdd") + "0"
               + sped.Nota.Serie.Codigo.ToUpper().Trim() + sped.Nota.SubSerie.ToUpper().Trim();

            // Tratando pois os registros somente podem ser gravados uma única vez.
            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C300")) {
                  String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                  if (chaveProcurada.Equals(chaveTabela)) {
                     String[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                     minNumero = int.Parse(vlrs[4]);
                     maxNumero = int.Parse(vlrs[5]);
                     baseICMS = decimal.Parse(vlrs[6]);
                     icmsST = decimal.Parse(vlrs[7]);
                     redBaseICMS = decimal.Parse(vlrs[8]);

                     tabLinhas.Rows.RemoveAt(i);

                     break;
                  }
               }
            }

            string linha = "|C300";
            linha += "|" + sped.Modelo;
            linha += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
            linha += "|" + sped.Nota.SubSerie.ToUpper().Trim();
            // For example, a stored range of 10–15 and note number 8 give 8–15, and note 20 would
            // give 10–20.
            if (sped.Nota.Numero < minNumero) {
               minNumero = sped.Nota.Numero;
            }
            if (sped.Nota.Numero > maxNumero) {
               maxNumero = sped.Nota.Numero;
            }
            linha += "|" + minNumero.ToString();
            linha += "|" + maxNumero.ToString();
            linha += "|" + sped.Nota.DataEmissao.ToString("yyyyMMdd");

            baseICMS = baseICMS + sped.ICMS.Valor;

            linha += "|" + baseICMS.ToString();

            icmsST = icmsST + sped.PIS.Valor;

            linha += "|" + icmsST.ToString();

            redBaseICMS = redBaseICMS + sped.COFINS.VrBase;

            linha += "|" + redBaseICMS.ToString();
            linha += "|";

            // The key is date, "0", series and subseries. Child keys use the same date followed by
            // "2", so they sort after the day's headers.
            tabLinhas.Rows.Add("C300", chaveTabela, "C300", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C300 - Resumo diário de vendas ao consumidor  do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC310(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // The cancelled document key is date, "2", then the ten-digit number.
            String chaveTabela = sped.Nota.DataEmissao.ToString("yyyyMMdd") + "2" + sped.Nota.Numero.ToString("0000000000");

            // Tratando pois os registros somente podem ser gravados uma única vez.
            bool existe = false;
            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C300")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C320")) {
                     String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada.Equals(chaveTabela)) {
                        existe = true;
                     }
                  }
               }
            }

            if (!existe) {
               String linha = "|C310";
               // For example, number 1234 is written as "0000001234", the same ten-digit form used
               // in the key.
               linha += "|" + sped.Nota.Numero.ToString("0000000000");
               linha += "|";

               tabLinhas.Rows.Add("C300", chaveTabela, "C310", linha);
            }
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C310 - Documento cancelado de venda ao consumidor do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC320(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal valorContabil = 0;
            decimal valorBaseICMS = 0;
            decimal valorICMS = 0;
            decimal valorRedBaseICMS = 0;

            // The key is date, "2", CST, the first four CFOP characters and the rate's default
            // string.
            String chaveTabela = sped.Nota.DataEmissao.ToString("yyyyMMdd") + "2" + sped.ICMS.CodCST
               + sped.Item.CFOP.Codigo.Substring(0, 4) + sped.ICMS.Aliquota.ToString();

            // Tratando pois os registros somente podem ser gravados uma única vez.
            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C300")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C320")) {
                     String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada.Equals(chaveTabela)) {
                        String[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                        valorContabil = decimal.Parse(vlrs[3]);
                        valorBaseICMS = decimal.Parse(vlrs[4]);
                        valorICMS = decimal.Parse(vlrs[5]);
                        valorRedBaseICMS = decimal.Parse(vlrs[6]);

                        tabLinhas.Rows.RemoveAt(i);

                        break;
                     }
                  }
               }
            }

            // Acumula
            valorContabil = valorContabil + sped.ICMS.VrBase;
            valorBaseICMS = valorBaseICMS + sped.ICMS.VrBase;
            valorICMS = valorICMS + sped.ICMS.Valor;
            valorRedBaseICMS = valorRedBaseICMS + sped.ICMS.VrRedBase;

            String linha = "|C320";
            linha += "|" + sped.ICMS.CodCST;
            linha += "|" + sped.Item.CFOP.Codigo.Substring(0, 4);
            linha += "|" + sped.ICMS.Aliquota.ToString();
            linha += "|" + valorContabil.ToString();
            linha += "|" + valorBaseICMS.ToString();
            linha += "|" + valorICMS.ToString();
            linha += "|" + valorRedBaseICMS.ToString();

            linha += "|";

            tabLinhas.Rows.Add("C300", chaveTabela, "C320", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C320 - Analítico do resumo diário de venda ao consumidor do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC321(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal quantidade = 0;
            decimal valorContabil = 0;
            decimal desconto = 0;
            decimal baseICMS = 0;
            decimal icms = 0;
            decimal pis = 0;
            decimal cofins = 0;
            // The key extends the C320 key with the product code.
            String chaveTabela = sped.Nota.DataEmissao.ToString("yyyyMMdd") + "2" + sped.ICMS.CodCST
               + sped.Item.CFOP.Codigo.Substring(0, 4) + sped.ICMS.Aliquota.ToString() + sped.Item.Produto.Codigo;

            // Tratando pois os registros somente podem ser gravados uma única vez.
            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C300")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C320")) {
                     String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada.Equals(chaveTabela)) {
                        String[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                        quantidade = decimal.Parse(vlrs[2]);
                        valorContabil = decimal.Parse(vlrs[4]);
                        desconto = decimal.Parse(vlrs[5]);
                        baseICMS = decimal.Parse(vlrs[6]);
                        icms = decimal.Parse(vlrs[7]);
                        pis = decimal.Parse(vlrs[8]);
                        cofins = decimal.Parse(vlrs[9]);

                        tabLinhas.Rows.RemoveAt(i);

                        break;
                     }
                  }
               }
            }

            quantidade = quantidade + sped.Item.QuantidadeReal;
            valorContabil = valorContabil + sped.Item.Valor;
            desconto = desconto + sped.Item.Desconto;
            baseICMS = baseICMS + sped.ICMS.VrBase;
            icms = icms + sped.ICMS.Valor;
            pis = pis + sped.PIS.Valor;
            cofins = cofins + sped.COFINS.Valor;

            String linha = "|C321";
            linha += "|" + sped.Item.Produto.Codigo.Trim();
            // The quantity uses N3, which can include group separators depending on the culture.
            linha += "|" + sped.Item.QuantidadeReal.ToString("N3");
            linha += "|" + sped.Item.Unidade.Trim();
            linha += "|" + valorContabil.ToString();
            linha += "|" + desconto.ToString();
            linha += "|" + baseICMS.ToString();
            linha += "|" + icms.ToString();
            linha += "|" + pis.ToString();
            linha += "|" + cofins.ToString();

            tabLinhas.Rows.Add("C300", chaveTabela, "C321", linha);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C321 - Itens do resumo diário de venda ao consumidor do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC410(SpedFiscal sped, DataTable tabLinhas) {
         try {
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C410 - PIS e COFINS totalizados por dia do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC425(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal quantidade = 0;
            decimal valor = 0;
            decimal pis = 0;
            decimal cofins = 0;
            // The key is date, "4" and product code, filed under Tipo C400.
            String chaveTabela = sped.Nota.DataEmissao.ToString("yyyyMMdd") + "4" + sped.Item.Produto.Codigo;

            // Tratando pois os registros somente podem ser gravados uma única vez.
            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C300")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C320")) {
                     String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada.Equals(chaveTabela)) {

                        String[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                        quantidade = decimal.Parse(vlrs[2]);
                        valor = decimal.Parse(vlrs[4]);
                        pis = decimal.Parse(vlrs[5]);
                        cofins = decimal.Parse(vlrs[6]);

                        tabLinhas.Rows.RemoveAt(i);

                        break;
                     }
                  }
               }
            }

            quantidade = quantidade + sped.Item.QuantidadeReal;
            valor = valor + sped.Item.Valor;
            pis = pis + sped.PIS.Valor;
            cofins = cofins + sped.COFINS.Valor;

            String linha = "|C425";
            linha += "|" + sped.Item.Produto.Codigo.Trim();
            linha += "|" + sped.Item.QuantidadeReal.ToString("N3");
            linha += "|" + sped.Item.Unidade.Trim();
            linha += "|" + valor.ToString();
            linha += "|" + pis.ToString();
            linha += "|" + cofins.ToString();

            tabLinhas.Rows.Add("C400", chaveTabela, "C425", linha);

            // The unit and product rows are registered after the line; both methods skip repeats.
            Monta0190(sped, tabLinhas, sped.Item.Unidade);

            Monta0200(sped, tabLinhas, sped.Item.Produto.Codigo.Trim());

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C425 - Resumo de itens do movimento diário do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC490(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal valorContabil = 0;
            decimal valorBaseICMS = 0;
            decimal valorICMS = 0;
            // The key is date, "6", CST, CFOP and rate, filed under Tipo C400.
            String chaveTabela = sped.Nota.DataEmissao.ToString("yyyyMMdd") + "6" + sped.ICMS.CodCST
               + sped.Item.CFOP.Codigo.Substring(0, 4) + sped.ICMS.Aliquota.ToString();

            // Tratando pois os registros somente podem ser gravados uma única vez.
            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("C400")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("C490")) {
                     String chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada.Equals(chaveTabela)) {
                        String[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                        valorContabil = decimal.Parse(vlrs[4]);
                        valorBaseICMS = decimal.Parse(vlrs[5]);
                        valorICMS = decimal.Parse(vlrs[6]);

                        tabLinhas.Rows.RemoveAt(i);

                        break;
                     }
                  }
               }
            }

            valorContabil = valorContabil + sped.Item.Valor;
            valorBaseICMS = valorBaseICMS + sped.ICMS.VrBase;
            valorICMS = valorICMS + sped.ICMS.Valor;

            String linha = "|C490";
            linha += "|" + sped.ICMS.CodCST;
            linha += "|" + sped.Item.CFOP.Codigo.Substring(0, 4);
            linha += "|" + sped.ICMS.Aliquota.ToString();
            linha += "|" + valorContabil.ToString();
            linha += "|" + valorBaseICMS.ToString();
            linha += "|" + valorICMS.ToString();

            tabLinhas.Rows.Add("C400", chaveTabela, "C490", linha);

            // The unit and product rows follow, as in C425.
            Monta0190(sped, tabLinhas, sped.Item.Unidade);

            Monta0200(sped, tabLinhas, sped.Item.Produto.Codigo.Trim());

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C490 - Analítico do movimento diário do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Monta o registro C500 - Nota Fiscal de Energia Elétrica / NF Água
      /// </summary>
      /// <param name="sped"></param>
      /// <param name="tabLinhas"></param>
      public static void MontaC500(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal vlTotFornec = 0;
            decimal vlDesconto = 0;
            decimal vlPrestServ = 0;
            decimal baseIcms = 0;
            decimal icms = 0;
            decimal vlBaseST = 0;
            decimal vlICMSST = 0;
            decimal vlPIS = 0;
            decimal vlCOFINS = 0;

            // This per-note dictionary holds the C590 lines, keyed by origin+CST, CFOP and rate.
            Dictionary<string, string> acumuladorDict = new();

            foreach (MVItem item in sped.Nota.Itens) {
               sped.Item = item;
               EscrituraDAL.EscrituraSped(sped);
               // An empty CST on sped.ICMS becomes "99" before C590 builds its key from sped.ICMS.
               if (sped.ICMS.CodCST.Trim() == "") sped.ICMS.CodCST = "99";

               MontaC590(acumuladorDict, sped);

               // For example, items of 100.00 and 50.00 give 150.00 for both the supply value and
               // the service value.
               vlTotFornec = vlTotFornec + sped.Item.Valor;
               vlDesconto = vlDesconto + sped.Item.Desconto;
               vlPrestServ = vlPrestServ + sped.Item.Valor;
               // Base, ICMS, PIS and COFINS keep the last item's values, while value and ST fields
               // are summed.
               baseIcms = sped.ItemEscriturado.ICMS.BaseCalculo;
               icms = sped.ItemEscriturado.ICMS.VrImposto;
               vlPIS = sped.PIS.Valor;
               vlCOFINS = sped.COFINS.Valor;
               vlBaseST = vlBaseST + sped.ItemEscriturado.ICMR.BaseCalculo;
               vlICMSST = vlICMSST + sped.ItemEscriturado.ICMR.VrImposto;
            }
            foreach (KeyValuePair<string, string> kvp in acumuladorDict) {
               // Each C590 key extends the header's ten-digit sequence, so the details sort after
               // their C500.
               tabLinhas.Rows.Add("C500", sped.Nota.Seq.ToString("0000000000") + kvp.Key,
                  "C590", kvp.Value);
            }

            string linha = "|C500";

            // The second indicator is 0 only when the fact starts with "P".
            if (sped.Nota.Fato.StartsWith("E")) {
               // Entries give the first indicator 0; any other fact gives 1.
               linha += "|0";
            } else {
               linha += "|1";
            }

            if (sped.Nota.Fato.StartsWith("P")) {
               linha += "|0";
            } else {
               linha += "|1";
            }

            linha += "|" + sped.Nota.Agente.Codigo.Trim();
            linha += "|" + sped.Modelo;

            // Normal status gives 00, or 08 when the reason is "N". Any other status gives 02.
            if (sped.Nota.Status.StartsWith("N")) {
               if (sped.Nota.StatusMotivo.Equals("N")) linha += "|08";
               else linha += "|00";
            } else {
               linha += "|02";
            }

            linha += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
            linha += "|" + sped.Nota.SubSerie.ToUpper().Trim();
            // An empty field follows the subseries.
            linha += "|";
            linha += "|" + sped.Nota.Numero.ToString();
            linha += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
            linha += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
            // Totals use default decimal formatting.
            linha += "|" + vlTotFornec.ToString();
            linha += "|" + vlDesconto.ToString();
            linha += "|" + vlPrestServ.ToString();
            // Three fields are fixed at zero.
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + baseIcms.ToString();
            linha += "|" + icms.ToString();
            linha += "|" + vlBaseST.ToString();
            linha += "|" + vlICMSST.ToString();
            linha += "|";
            linha += "|" + vlPIS.ToString();
            linha += "|" + vlCOFINS.ToString();
            linha += "|";
            linha += "|";

            // Periods from 2020 add six trailing fields, with the access key and "1" only for
            // model 66. Periods from 2022 add eight more empty fields.
            if (sped.DataInicial.Year >= 2020) {
               if (sped.Modelo.Equals("66")) {
                  linha += "|" + sped.Nota.ChaveNFE.Trim();
                  linha += "|1";
               } else {
                  linha += "|";
                  linha += "|";
               }

               linha += "|";
               linha += "|";
               linha += "|";
               linha += "|";
            }

            if (sped.DataInicial.Year >= 2022) {
               linha += "|";
               linha += "|";
               linha += "|";
               linha += "|";
               linha += "|";
               linha += "|";
               linha += "||";
            }

            // The header key is the ten-digit sequence alone, so it comes before the C590 rows
            // whose keys extend it.
            string chaveTabela = sped.Nota.Seq.ToString("0000000000");

            tabLinhas.Rows.Add("C500", chaveTabela, "C500", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C500 - Aquisição de energia e gás do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Merges bill items by origin+CST, CFOP and rate in the per-note dictionary. Exempt and
      /// other values are always reset to zero.
      /// </summary>
      private static void MontaC590(Dictionary<string, string> acumuladorDict, SpedFiscal sped) {
         // For example, origin "0", CST "00", CFOP "1253" and rate 25 give "000|1253|25.00", with
         // the separator set by the culture.
         string chaveTabela = sped.ICMS.OrigemFiscal + sped.ICMS.CodCST + "|" +
            sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + "|" +
            sped.ICMS.Aliquota.ToString("00.00");

         decimal totContabil = 0, totBase = 0, totImposto = 0, totIsenta = 0, totOutras = 0, vlRedBase = 0;
         string totGeral = "";

         // Verifica se o registro existe para pesquisar pela variavel de acumulo

         if (acumuladorDict.ContainsKey(chaveTabela)) {
            // Split indexes 5 to 10 are contábil, base, tax, exempt, other and reduced base,
            // following the field order written below.
            String[] vlrs = acumuladorDict[chaveTabela].ToString().Split("|");
            totContabil = decimal.Parse(vlrs[5]);
            totBase = decimal.Parse(vlrs[6]);
            totImposto = decimal.Parse(vlrs[7]);
            totIsenta = decimal.Parse(vlrs[8]);
            totOutras = decimal.Parse(vlrs[9]);
            vlRedBase = decimal.Parse(vlrs[10]);
         }

         // acumula
         totContabil += sped.VrOperacaoICMS;
         totBase += sped.ItemEscriturado.ICMS.BaseCalculo;
         totImposto += sped.ItemEscriturado.ICMS.VrImposto;
         totIsenta = 0;
         totOutras = 0;
         // The reduced base is taken from sped.ICMS, and the contábil value above from
         // sped.VrOperacaoICMS rather than from the bookkept item.
         vlRedBase += sped.ICMS.VrRedBase;

         // Monta linha
         totGeral = "|C590";
         totGeral += "|" + sped.ICMS.OrigemFiscal + sped.ICMS.CodCST.Trim();
         totGeral += "|" + sped.Item.CFOP.Codigo.Substring(0, 4).Trim();
         totGeral += "|" + sped.ItemEscriturado.ICMS.Aliquota.ToString("00.00");
         totGeral += "|" + totContabil.ToString("F2");
         totGeral += "|" + totBase.ToString("F2");
         totGeral += "|" + totImposto.ToString("F2");
         totGeral += "|" + totIsenta.ToString("F2");
         totGeral += "|" + totOutras.ToString("F2");
         totGeral += "|" + vlRedBase.ToString("F2");
         totGeral += "|";
         totGeral += "|";

         // Acumula
         acumuladorDict[chaveTabela] = totGeral;
      }

      /// <summary>
      /// Monta o registro D500 - Nota Fiscal de Serviços de Comunicação / Telecomunicação
      /// </summary>
      /// <param name="sped"></param>
      /// <param name="tabLinhas"></param>
      public static void MontaD500(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal baseIcms = 0;
            decimal icms = 0;
            decimal vlPIS = 0;
            decimal vlCOFINS = 0;

            // This dictionary holds the D590 lines for this note only.
            Dictionary<string, string> acumuladorDict = new();

            foreach (MVItem item in sped.Nota.Itens) {
               sped.Item = item;
               EscrituraDAL.EscrituraSped(sped);
               if (sped.ICMS.CodCST.Trim() == "") sped.ICMS.CodCST = "99";

               MontaD590(acumuladorDict, sped);

               // Base, ICMS, PIS and COFINS keep the last item's values, as in C500.
               baseIcms = sped.ItemEscriturado.ICMS.BaseCalculo;
               icms = sped.ItemEscriturado.ICMS.VrImposto;
               vlPIS = sped.PIS.Valor;
               vlCOFINS = sped.COFINS.Valor;

            }
            foreach (KeyValuePair<string, string> kvp in acumuladorDict) {
               // The D590 keys extend the note's ten-digit sequence, so they sort after D500.
               tabLinhas.Rows.Add("D500", sped.Nota.Seq.ToString("0000000000") + kvp.Key,
                  "D590", kvp.Value);
            }

            string linha = "|D500";

            // Entries give 0. The second indicator is 0 only for facts starting with "P".
            if (sped.Nota.Fato.StartsWith("E")) linha += "|0"; else linha += "|1";

            if (sped.Nota.Fato.StartsWith("P")) linha += "|0"; else linha += "|1";

            linha += "|" + sped.Nota.Agente.Codigo.Trim();
            linha += "|" + sped.Modelo;

            // Status "N" gives 00; any other status gives 02.
            if (sped.Nota.Status == "N") linha += "|00"; else linha += "|02";

            linha += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
            linha += "|" + sped.Nota.SubSerie.ToUpper().Trim();
            linha += "|" + sped.Nota.Numero.ToString();
            linha += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
            linha += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
            linha += "|" + sped.Nota.Valor.ToString();
            linha += "|" + sped.Nota.Desconto.ToString();
            // Three fields are fixed at zero.
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            // VrDespesaDentro from the note fills the field after the zeros.
            linha += "|" + sped.Nota.VrDespesaDentro.ToString();
            linha += "|" + baseIcms.ToString();
            linha += "|" + icms.ToString();
            linha += "|";
            linha += "|";
            linha += "|";
            linha += "|";
            // A fixed "1" and an empty field close the line.
            linha += "|1";
            linha += "|";

            // The header key is the ten-digit sequence, the prefix of the D590 keys.
            tabLinhas.Rows.Add("D500", sped.Nota.Seq.ToString("0000000000"), "D500", linha);

            // The participant row is added after the header; Monta0150 skips repeats.
            Monta0150(sped, tabLinhas, sped.Nota.Agente);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C500 - Aquisição de energia e gás do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Like the C590 merge, but it also adds the item's ICMS to the period credit or debit
      /// totals.
      /// </summary>
      private static void MontaD590(Dictionary<string, string> acumuladorDict, SpedFiscal sped) {
         // The key uses sped.ICMS origin and CST, the four-character CFOP and the rate formatted
         // "00.00".
         string chaveTabela = sped.ICMS.OrigemFiscal + sped.ICMS.CodCST + "|" + sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + "|" +
            sped.ICMS.Aliquota.ToString("00.00");

         decimal totContabil = 0, totBase = 0, totImposto = 0, totIsenta = 0, totOutras = 0, vlRedBase = 0;
         string totGeral = "";

         // Verifica se o registro existe para pesquisar pela variavel de acumulo

         if (acumuladorDict.ContainsKey(chaveTabela)) {
            // Index 0 is empty and 1 to 4 hold the code, CST, CFOP and rate, so the totals start
            // at index 5.
            String[] vlrs = acumuladorDict[chaveTabela].ToString().Split("|");
            totContabil = decimal.Parse(vlrs[5]);
            totBase = decimal.Parse(vlrs[6]);
            totImposto = decimal.Parse(vlrs[7]);
            totIsenta = decimal.Parse(vlrs[8]);
            totOutras = decimal.Parse(vlrs[9]);
            vlRedBase = decimal.Parse(vlrs[10]);
         }

         // acumula
         totContabil = totContabil + sped.VrOperacaoICMS;
         totBase = totBase + sped.ItemEscriturado.ICMS.BaseCalculo;
         totImposto = totImposto + sped.ItemEscriturado.ICMS.VrImposto;
         totIsenta = 0;
         totOutras = 0;
         vlRedBase = vlRedBase + sped.ICMS.VrRedBase;
         // Unlike C590, this adds each item's ICMS to the E110 credit or debit totals, and leaves
         // entries with CFOP 5605 out of credits.
         if (sped.Nota.Fato.StartsWith("E")) {
            if (!sped.Item.CFOP.Codigo.StartsWith("5605")) {
               vlTotalCreditos = vlTotalCreditos + sped.ItemEscriturado.ICMS.VrImposto;
            }
         } else {
            vlTotalDebitos = vlTotalDebitos + sped.ItemEscriturado.ICMS.VrImposto;
         }

         // Monta linha
         totGeral = "|D590";
         totGeral += "|" + sped.ICMS.OrigemFiscal + sped.ICMS.CodCST.Trim();
         totGeral += "|" + sped.Item.CFOP.Codigo.Substring(0, 4).Trim();
         totGeral += "|" + sped.ItemEscriturado.ICMS.Aliquota.ToString("00.00");
         totGeral += "|" + totContabil.ToString("F2");
         totGeral += "|" + totBase.ToString("F2");
         totGeral += "|" + totImposto.ToString("F2");
         totGeral += "|" + totIsenta.ToString("F2");
         totGeral += "|" + totOutras.ToString("F2");
         totGeral += "|" + vlRedBase.ToString("F2");
         totGeral += "|";
         totGeral += "|";

         // Acumula
         acumuladorDict[chaveTabela] = totGeral;
      }

      /// <summary>
      /// This overload writes a D500 header for the current note with ICMS base and value always
      /// zero and no D590 rows, then registers the participant.
      /// </summary>
      public static void MontaD590(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal vlBaseIcms = 0;
            decimal vlIcms = 0;
            decimal vlPIS = 0;
            decimal vlCOFINS = 0;

            string linha = "|D500";

            if (sped.Nota.Fato.StartsWith("E")) linha += "|0"; else linha += "|1";

            if (sped.Nota.Fato.StartsWith("P")) linha += "|0"; else linha += "|1";

            linha += "|" + sped.Nota.Agente.Codigo.Trim();
            linha += "|" + sped.Modelo;

            if (sped.Nota.Status == "N") linha += "|00"; else linha += "|02";

            linha += "|" + sped.Nota.Serie.Codigo.ToUpper().Trim();
            linha += "|" + sped.Nota.SubSerie.ToUpper().Trim();
            linha += "|" + sped.Nota.Numero.ToString();
            linha += "|" + sped.Nota.DataEmissao.ToString("ddMMyyyy");
            linha += "|" + sped.Nota.DataEntSai.ToString("ddMMyyyy");
            linha += "|" + sped.Nota.Valor.ToString();
            linha += "|" + sped.Nota.Desconto.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + sped.Nota.VrDespesaDentro.ToString();
            linha += "|" + vlBaseIcms.ToString();
            linha += "|" + vlIcms.ToString();
            linha += "|";
            linha += "|";
            linha += "|";
            linha += "|";
            linha += "|1";
            linha += "|";

            tabLinhas.Rows.Add("D500", sped.Nota.Seq.ToString("0000000000"), "D500", linha);

            Monta0150(sped, tabLinhas, sped.Nota.Agente);

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem C500 - Aquisição de energia e gás do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaC990(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Starts at 1 for C990 itself. C001 is already in the table when this runs, so it is
            // counted too.
            Int32 total = 1;

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("C")) {
                  total++;
               }
            }

            String linha = "|C990|" + total.ToString() + "|";

            tabLinhas.Rows.Add("C990", "", "C990", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedContribuicaoDAL - Falha no encerramento do bloco C do sped contribuição.\n" + err.Message);
         }
      }
      #endregion
      #region Bloco D
      public static void MontaD001(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Starts at 1 for D001 itself. Any existing "D" row means the block has data.
            Int32 total = 1;

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("D")) {
                  total++;
               }
            }

            String linha = "";
            if (total > 1) {
               linha = "|D001|0|";
            } else {
               linha = "|D001|1|";
            }

            tabLinhas.Rows.Add("D001", "", "D001", linha);
        } catch (Exception err) {
            throw new System.Exception("SpedContribuicaoDAL - Falha no Abertura do bloco D do sped contribuição.\n" + err.Message);
         }
      }

      public static void MontaD990(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Starts at 1 for D990 itself; D001 and every D100, D190, D500 and D590 row are
            // counted.
            Int32 total = 1;

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("D")) {
                  total++;
               }
            }

            String linha = "|D990|" + total.ToString() + "|";

            tabLinhas.Rows.Add("D990", "", "D990", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedContribuicaoDAL - Falha no encerramento do bloco D do sped contribuição.\n" + err.Message);
         }
      }
      #endregion

      #region Bloco E
      public static void MontaE001(SpedFiscal sped, DataTable tabLinhas) {
         // The indicator is fixed at 0 because E100 and E110 are always written.
         String linha = "|E001|0|";

         tabLinhas.Rows.Add("E001", "", "E001", linha);
      }

      public static void MontaE100(SpedFiscal sped, DataTable tabLinhas) {
         String linha = "|E100";
         // The period dates are written as ddMMyyyy.
         linha += "|" + sped.DataInicial.ToString("ddMMyyyy");
         linha += "|" + sped.DataFinal.ToString("ddMMyyyy");
         linha += "|";

         // Variavel is empty; Tipo "E100" sorts before "E110".
         tabLinhas.Rows.Add("E100", "", "E100", linha);
      }
      /// <summary>
      /// Apuração do ICMS Próprio E110
      /// </summary>
      /// <param name="sped"></param>
      /// <param name="tabLinhas"></param>
      public static void MontaE110(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal vlSldCredorAnterior = 0;

            decimal icmsRecolher = 0;

            decimal vlSldCredorTransportar = 0;

            // AddMonths(-1) keeps the day when it exists in the earlier month and otherwise moves
            // to that month's last day.
            LFApuraImposto apuracaoICMS = new() {
               Filial = sped.Filial.Codigo,
               TipoImposto = "ICMS",

               Data = sped.DataInicial.AddMonths(-1),
               UF = sped.Filial.Estado
            };
            // The prior balance comes from the ICMS assessment of the month before the period
            // start. If the read fails, it stays zero.
            string erro = LFApuraImpostoDAL.Ler(apuracaoICMS);
            if (erro == "") vlSldCredorAnterior = apuracaoICMS.SaldoCredorAnt;

            // Example: debits 1000 + adjustments 50 − (credits 800 + adjustments 0 + prior balance
            // 400) = −150. Nothing is due and 150 carries forward as credit.
            icmsRecolher = vlTotalDebitos + vlAjDebitos - (vlTotalCreditos + vlAjCreditos + vlSldCredorAnterior);

            if (icmsRecolher >= 0) {
               vlSldCredorTransportar = 0;
            } else { // se for negativo.
               // For example, −150.004 rounds to −150.00 and becomes a carry-forward credit of
               // 150.00.
               vlSldCredorTransportar = (Math.Round(icmsRecolher, 2)) * -1;
               icmsRecolher = 0;
            }

            string linha = "|E110";
            // Totals are written with F2; adjustments are rounded to two decimals but keep default
            // formatting.
            linha += "|" + vlTotalDebitos.ToString("F2");
            linha += "|" + Math.Round(vlAjDebitos, 2).ToString();
            // Fields that have no source here are fixed at zero.
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + vlTotalCreditos.ToString("F2");
            linha += "|" + Math.Round(vlAjCreditos, 2).ToString();
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + vlSldCredorAnterior.ToString("F2");
            // The balance due is written twice: before the zero deductions field and after it.
            linha += "|" + icmsRecolher.ToString("F2");
            linha += "|" + 0.ToString();
            linha += "|" + icmsRecolher.ToString("F2");
            linha += "|" + vlSldCredorTransportar.ToString("F2");
            linha += "|" + 0.ToString();

            linha += "|";

            // Variavel "E110" lets E116 rows with the same key sort after this row by Cont.
            tabLinhas.Rows.Add("E110", "E110", "E110", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem dos dados do partcipante do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaE116(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // One E116 per ICMS obligation listed for the period's first day. IndProcesso must not
            // be empty.
            List<LFGuiaImposto> guiasRet = LFGuiaImpostoDAL.Listar(sped.DataInicial, sped.Filial.Codigo, "ICMS");
            foreach (LFGuiaImposto guia in guiasRet) {
               string linha = "|E116";
               linha += "|" + guia.CodObrigacoes.Trim();
               linha += "|" + guia.ValorObrig.ToString();
               linha += "|" + guia.DataVencto.ToString("ddMMyyyy");
               linha += "|" + guia.CodReceita.Trim();
               linha += "|" + guia.NumProcesso.Trim();
               // Substring(0, 1) keeps only the first character of IndProcesso.
               linha += "|" + guia.IndProcesso.Substring(0, 1);
               linha += "|" + guia.DescProcesso.Trim();
               linha += "|" + guia.TxtComplementar.Trim();
               // The reference month is written as MMyyyy.
               linha += "|" + guia.MesRef.ToString("MMyyyy");
               linha += "|";

               // Each obligation uses Tipo and Variavel "E110", so every E116 sorts after E110.
               tabLinhas.Rows.Add("E110", "E110", "E116", linha);
            }
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem reg E116 do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Writes one E200 per UF, each followed by its E210 from the dictionary. Keys are "E200|UF",
      /// so the UF is at index 1 after the split.
      /// </summary>
      public static void MontaE200(SpedFiscal sped, DataTable tabLinhas) {
         try {
            string ufDa = "";
            foreach (KeyValuePair<string, string> kvp in acumulaE200Dict) {
               string[] tempStr = kvp.Key.Split("|");
               string ufDesc = tempStr[1];
               if (ufDesc != ufDa) {
                  // Monta registro pai
                  string linha = "|E200";
                  linha += "|" + ufDesc;
                  linha += "|" + sped.DataInicial.ToString("ddMMyyyy");
                  linha += "|" + sped.DataFinal.ToString("ddMMyyyy");
                  linha += "|";

                  // The parent uses the same Variavel as its E210, so Cont ("E200" before "E210")
                  // keeps the pair in order.
                  tabLinhas.Rows.Add("E200", "E200|" + ufDesc, "E200", linha);
               }
               // The stored E210 line is written as is; it carries the totals from the last
               // MontaE210 call for that UF.
               tabLinhas.Rows.Add("E200", kvp.Key, "E210", kvp.Value);
            }
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem E200 - Aquisição de energia e gás do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Recomputes the E210 line for the note agent's UF after adding this note's ST. Only the
      /// stored line is kept, so the next call parses its own totals back out of it.
      /// </summary>
      private static void MontaE210(SpedFiscal sped, decimal totalSt) {
         // Primeiro verifica as variaveis de acumulo

         decimal vlSldCredorAnterior = 0, devolucaoST = 0, ressarcimentoST = 0, outrosCreditos = 0, ajustesCredito = 0,
               retencaoST = 0, outrosDebitos = 0, ajustesDebito = 0, saldoDevedorAntesDed = 0, deducoes = 0,
               vlrRecolherST = 0, saldoCredorTransportar = 0, debitosEspeciais = 0;

         #region Saldo credor anterior e acumulados da UF

         // The prior balance is read on each call for the agent's UF and tax type ICMR. It is
         // written into the line, not added to the stored totals.
         LFApuraImposto apuracaoICMS = new() {
            Filial = sped.Filial.Codigo,
            TipoImposto = "ICMR",
            Data = sped.DataInicial.AddMonths(-1),
            UF = sped.Nota.Agente.Estado.Trim()
         };
         string erro = LFApuraImpostoDAL.Ler(apuracaoICMS);
         if (erro == "") vlSldCredorAnterior = apuracaoICMS.SaldoCredorAnt;

         // The key is "E200|" plus the trimmed agent UF, the format MontaE200 splits.
         string chave = "E200|" + sped.Nota.Agente.Estado.Trim();
         if (acumulaE200Dict.ContainsKey(chave)) {
            // Split indexes start at 1 for "E210". These positions must match the field order
            // written below.
            String[] vlrs = acumulaE200Dict[chave].ToString().Split("|");
            retencaoST = decimal.Parse(vlrs[8]);
            devolucaoST = decimal.Parse(vlrs[4]);
            ressarcimentoST = decimal.Parse(vlrs[5]);
            outrosCreditos = decimal.Parse(vlrs[6]);
         }

         // Acumulando grupo de notas para E210
         if (sped.Item.CFOP.Codigo.StartsWith("5") || sped.Item.CFOP.Codigo.StartsWith("6")) retencaoST += totalSt;

         // Output CFOPs starting with 5 or 6 have just added the ST to retention; for example,
         // 30.00 raises retencaoST by 30.00. Each entry CFOP then goes to one bucket. These exact
         // codes add to returns; they are compared as whole strings, unlike the prefix tests
         // elsewhere.
         if ((sped.Item.CFOP.Codigo == "1410") || (sped.Item.CFOP.Codigo == "1411") || (sped.Item.CFOP.Codigo == "2410") ||
             (sped.Item.CFOP.Codigo == "2411") || (sped.Item.CFOP.Codigo == "1414") || (sped.Item.CFOP.Codigo == "1415")
             || (sped.Item.CFOP.Codigo == "2414") || (sped.Item.CFOP.Codigo == "2415")
             || (sped.Item.CFOP.Codigo == "1660") || (sped.Item.CFOP.Codigo == "1661") || (sped.Item.CFOP.Codigo == "1662")
             || (sped.Item.CFOP.Codigo == "2660") || (sped.Item.CFOP.Codigo == "2661") || (sped.Item.CFOP.Codigo == "2662")) {
            devolucaoST += totalSt;
         } else if (sped.Item.CFOP.Codigo == "1603" || sped.Item.CFOP.Codigo == "2603") {
            ressarcimentoST += totalSt;
         } else if (sped.Item.CFOP.Codigo.StartsWith("1") || sped.Item.CFOP.Codigo.StartsWith("2")) {
            outrosCreditos += totalSt;
         }

         #endregion

         #region Cálculo do bloco E210

         // Example: retention 500 − (prior 100 + returns 50 + refunds 0 + others 0) = 350 due. If
         // the result is negative, it becomes the credit to carry and the amount due is 0.
         saldoDevedorAntesDed = retencaoST + outrosDebitos + ajustesDebito - (vlSldCredorAnterior + devolucaoST + ressarcimentoST + outrosCreditos + ajustesCredito);
         // Deductions, other debits and adjustments stay zero in this method.
         vlrRecolherST = saldoDevedorAntesDed - deducoes;

         // For example, −40 becomes a credit of 40 to carry, with 0 due.
         if (vlrRecolherST < 0) {
            saldoCredorTransportar = vlrRecolherST * -1;
            vlrRecolherST = 0;
         }
         // A negative balance before deductions is written as zero; the carry-forward credit was
         // already taken from vlrRecolherST.
         if (saldoDevedorAntesDed < 0) saldoDevedorAntesDed = 0;

         string linha = "|E210";
         linha += "|" + "1"; // Indicador de movimento
         linha += "|" + vlSldCredorAnterior.ToString("F2");
         linha += "|" + devolucaoST.ToString("F2");
         linha += "|" + ressarcimentoST.ToString("F2");
         linha += "|" + outrosCreditos.ToString("F2");
         linha += "|" + ajustesCredito.ToString("F2");
         linha += "|" + retencaoST.ToString("F2");
         linha += "|" + outrosDebitos.ToString("F2");
         linha += "|" + ajustesDebito.ToString("F2");
         linha += "|" + saldoDevedorAntesDed.ToString("F2");
         linha += "|" + deducoes.ToString("F2");
         linha += "|" + vlrRecolherST.ToString("F2");
         linha += "|" + saldoCredorTransportar.ToString("F2");
         linha += "|" + debitosEspeciais.ToString("F2");
         // Only the finished line is stored; MontaE200 writes it later.
         linha += "|";

         acumulaE200Dict[chave] = linha;
         #endregion
      }
      /**
       * Apuração de ipi E500
       **/
      public static void MontaE500(SpedFiscal sped, DataTable tabLinhas) {
         // There is one E500 for the whole period; E510 and E520 sort after it by Tipo.
         String linha = "|E500|0|" + sped.DataInicial.ToString("ddMMyyyy") + "|" + sped.DataFinal.ToString("ddMMyyyy") + "|";

         tabLinhas.Rows.Add("E500", "", "E500", linha);
      }

      /// <summary>
      /// Merges IPI per CFOP and IPI CST into one E510 row, and adds the item's IPI to the period
      /// credit or debit totals used by E520.
      /// </summary>
      public static void MontaE510(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal totContabil = 0;
            decimal totBase = 0;
            decimal totImposto = 0;
            // For example, CFOP "5102" and IPI CST "50" give key "510250".
            string chaveTabela = sped.Item.CFOP.Codigo.Substring(0, 4).Trim() + sped.ItemEscriturado.IPI.CST.Trim();

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Equals("E510")) {
                  if (tabLinhas.Rows[i]["Cont"].ToString().Equals("E510")) {
                     string chaveProcurada = tabLinhas.Rows[i]["Variavel"].ToString().Trim();
                     if (chaveProcurada == chaveTabela) {
                        string[] vlrs = tabLinhas.Rows[i]["Registro"].ToString().Split("|");
                        // Index 0 is empty and 1 to 3 hold "E510", CFOP and CST, so the totals are
                        // at indexes 4 to 6.
                        totContabil = decimal.Parse(vlrs[4]);
                        totBase = decimal.Parse(vlrs[5]);
                        totImposto = decimal.Parse(vlrs[6]);

                        tabLinhas.Rows.RemoveAt(i);

                        break;
                     }
                  }
               }
            }

            // Acumula
            totContabil += sped.ItemEscriturado.IPI.VrContabil;
            totBase += sped.ItemEscriturado.IPI.BaseCalculo;
            totImposto += sped.ItemEscriturado.IPI.VrImposto;

            // Entries add to IPI credits and any other fact to debits; E520 reads both.
            if (sped.Nota.Fato.StartsWith("E")) vlTotalCreditosIpi += sped.ItemEscriturado.IPI.VrImposto; else vlTotalDebitosIpi += sped.ItemEscriturado.IPI.VrImposto;

            string linha = "|E510";
            linha += "|" + sped.Item.CFOP.Codigo.Substring(0, 4).Trim();
            linha += "|" + sped.ItemEscriturado.IPI.CST.Trim();
            // Totals use default formatting, so nothing is rounded between merges.
            linha += "|" + totContabil.ToString();
            linha += "|" + totBase.ToString();
            linha += "|" + totImposto.ToString();

            linha += "|";

            // Tipo "E510" sorts between E500 and E520.
            tabLinhas.Rows.Add("E510", chaveTabela, "E510", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem E510 Fiscal - analítico do documento total de notas fiscais do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaE520(SpedFiscal sped, DataTable tabLinhas) {
         try {
            decimal saldoIPI = 0, saldoIPIRecolher = 0, vlrApoIpi = 0;

            LFApuraImposto apuraIpi = new() {
               Filial = sped.Filial.Codigo,
               TipoImposto = "IPI",

               Data = sped.DataInicial.AddMonths(-1),
               UF = sped.Filial.Estado
            };
            // The prior IPI balance comes from the previous month's assessment for the branch UF;
            // a failed read leaves it zero.
            string erro = LFApuraImpostoDAL.Ler(apuraIpi);
            if (erro == "") saldoIPI = apuraIpi.SaldoCredorAnt;

            // Example: debits 300 − (credits 200 + prior balance 150) = −50. It is written as a 50
            // credit with 0 due.
            saldoIPIRecolher = Math.Round(vlTotalDebitosIpi - (vlTotalCreditosIpi + saldoIPI), 2);

            if (saldoIPIRecolher < 0) {
               vlrApoIpi = saldoIPIRecolher * -1;
               saldoIPIRecolher = 0;
            }

            string linha = "|E520";
            // The prior balance, debits and credits are written with F2.
            linha += "|" + saldoIPI.ToString("F2");
            linha += "|" + vlTotalDebitosIpi.ToString("F2");
            linha += "|" + vlTotalCreditosIpi.ToString("F2");
            // Two fields are fixed at zero.
            linha += "|" + 0.ToString();
            linha += "|" + 0.ToString();
            linha += "|" + vlrApoIpi.ToString("F2");
            linha += "|" + saldoIPIRecolher.ToString("F2");
            linha += "|";

            // Tipo "E520" closes the IPI group before E990.
            tabLinhas.Rows.Add("E520", "E520", "E520", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem dos dados do partcipante do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaE990(SpedFiscal sped, DataTable tabLinhas) {
         // Starts at 1 for E990 itself. It counts E001, E100, E110, E116, E200/E210 and E500–E520.
         Int32 total = 1;

         for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
            if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("E")) {
               total++;
            }
         }

         String linha = "|E990|" + total.ToString() + "|";

         tabLinhas.Rows.Add("E990", "", "E990", linha);
      }
      #endregion

      #region Bloco G
      public static void MontaG001(SpedFiscal sped, DataTable tabLinhas) {
         // Indicator 1 marks block G as having no data.
         String linha = "|G001|1|";

         tabLinhas.Rows.Add("G001", "", "G001", linha);
      }

      public static void MontaG990(SpedFiscal sped, DataTable tabLinhas) {
         // Block G is always empty, so it has two rows: G001 and G990.
         String linha = "|G990|2|";

         tabLinhas.Rows.Add("G990", "", "G990", linha);
      }
      #endregion
      #region Bloco H - Opcional ou Obrigatório
      /// <summary>
      /// Abertura do bloco H do sped fiscal.
      /// </summary>
      /// <param name="sped"></param>
      /// <param name="tabLinhas"></param>
      public static void MontaH001(SpedFiscal sped, DataTable tabLinhas) {
         try {
            String linha = "|H001";
            // Indicator 0 (data present) is used only when inventory is requested.
            if (sped.GeraInventario) {
               linha += "|0|";
            } else {
               linha += "|1|";
            }

            tabLinhas.Rows.Add("H001", "", "H001", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na abertura montagem do inventário H001 do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Montagem do valor de total do estoque - Inventário H005
      /// </summary>
      /// <param name="sped"></param>
      /// <param name="tabLinhas"></param>
      public static void MontaH005(SpedFiscal sped, DataTable tabLinhas, decimal total) {
         try {
            String linha = "|H005";
            // DataSaldo is the inventory date, the same one H010's query uses.
            linha += "|" + sped.DataSaldo.ToString("ddMMyyyy");
            linha += "|" + total.ToString("F2");
            linha += "|01"; // Motivo: no final do período
            linha += "|";

            // Tipo "H005" sorts between H001 and H010 even though it is added after them.
            tabLinhas.Rows.Add("H005", "", "H005", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem de totais inventário físico  H005 do sped fiscal.\n" + err.Message);
         }
      }
      /// <summary>
      /// Montagem dos dados de produtos e quantidades - Inventário H010
      /// </summary>
      /// <param name="sped"></param>
      /// <param name="tabLinhas"></param>
      public static void MontaH010(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // The inventory recorded for the branch on the balance date, as Sintegra's record 74
            // reads it: own goods in own hands, valued at the recorded cost. H005 carries the sum.
            List<InventarioProdutos> lista = InventarioProdutosDAL.Ler(new InventarioProdutos {
               Filial = sped.Filial.Codigo,
               Data = sped.DataSaldo
            });
            decimal total = 0;

            foreach (InventarioProdutos inventario in lista) {
               // Items with a zero or negative balance are skipped, adding neither a row nor
               // value.
               if (inventario.Saldo <= 0) continue;
               Produto prod = new() {
                  Codigo = inventario.CodProduto
               };
               // The product is read only for its unit; an unknown code throws.
               String erro = ProdutoDAL.Ler(prod);
               if (!erro.Equals("")) {
                  throw new Exception("SpedFiscalDAL - Falha na leitura de produto na montagem do registro H010 - Inventário. \n" + erro);
               }
               // For example, a balance of 3 at cost 1.2345 gives 3.7035, rounded to 3.70. The
               // H005 total is the sum of these rounded values.
               decimal valor = Math.Round(inventario.Saldo * inventario.Custo, 2);
               total += valor;

               // Quantity uses F3, unit cost F6 and value F2. Then come a fixed "0", two empty
               // fields, the run's analytic account and one empty field.
               string linha = "|H010"
                  + "|" + inventario.CodProduto
                  + "|" + prod.Unidade.Trim()
                  + "|" + inventario.Saldo.ToString("F3")
                  + "|" + inventario.Custo.ToString("F6")
                  + "|" + valor.ToString("F2")
                  + "|0|||" + sped.ContaAnalitica.Trim()
                  + "||";
               // The key is the product code, so the H010 rows sort by product.
               tabLinhas.Rows.Add("H010", inventario.CodProduto, "H010", linha);

               Monta0200(sped, tabLinhas, inventario.CodProduto);
            }

            // H005 is written once after the loop; with no listed items it reports 0.00.
            MontaH005(sped, tabLinhas, total);
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na montagem do inventário H010 do sped fiscal.\n" + err.Message);
         }
      }
      /// <summary>
      /// Montagem do inventário dos produtos de terceiros
      /// </summary>
      /// <param name="sped"></param>
      /// <param name="tabLinhas"></param>
      public static void MontaH010Terceiros(SpedFiscal sped, DataTable tabLinhas) {

      }
      public static void MontaH990(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Starts at 1 for H990; H001, H005 and every H010 row are counted.
            Int32 total = 1;

            for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
               if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("H")) {
                  total++;
               }
            }

            String linha = "|H990|" + total.ToString() + "|";

            tabLinhas.Rows.Add("H990", "", "H990", linha);
         } catch (System.Exception err) {
            throw new System.Exception("SpedContribuicaoDAL - Falha no encerramento do bloco 9 do sped contribuição.\n" + err.Message);
         }
      }
      #endregion

      #region Bloco K
      public static void MontaK001(SpedFiscal sped, DataTable tabLinhas) {
         string temp = "0";
         // K001 rows and the detail registers share Tipo "K001" so they sort together after the
         // opener.
         if (sped.GeraBlocoK == "N") temp = "1";
         string linha = "|K001|" + temp + "|";

         tabLinhas.Rows.Add("K001", "", "K001", linha);
      }

      public static void MontaK010(SpedFiscal sped, DataTable tabLinhas) {
         string temp = "0";
         // K010 writes 1 for the cost-detailed option "C" and 0 otherwise.
         if (sped.GeraBlocoK == "C") temp = "1";
         string linha = "|K010|" + temp + "|";

         tabLinhas.Rows.Add("K001", "", "K010", linha);
      }

      public static void MontaK100(SpedFiscal sped, DataTable tabLinhas) {
         // The period dates are written as ddMMyyyy.
         string linha = "|K100|" + sped.DataInicial.ToString("ddMMyyyy") + "|" + sped.DataFinal.ToString("ddMMyyyy") + "|";

         // Tipo "K001" keeps K100 with the opener.
         tabLinhas.Rows.Add("K001", "", "K100", linha);
      }

      public static void MontaK200(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // Stock is taken from the accounting inventory at the end of the last day, for own
            // products of the listed types only.
            InventarioProdutos func = new() {
               Data = Util.DataFimDia(sped.DataFinal),
               Filial = sped.Filial.Codigo,
               TipoApuracao = "C", // Contábil
               CategoriaLista = "",
               TipoProdutoLista = "REV,MAP,EMB,PSA,PAC",
               FlagTerceiro = "N" // Apenas do estabelecimento
            };
            DataTable resultado = InventarioProdutosDAL.GetInventario(func);

            string codigo = "";

            foreach (DataRow row in resultado.Rows) {
               // The period balance comes from the end balance minus entries plus exits. For
               // example 100 − 30 + 10 = 80. Only positive quantities are written.
               decimal qtde = Util.ConverteParaDecimal(row["Saldo"]) - Util.ConverteParaDecimal(row["Entradas"])
                  + Util.ConverteParaDecimal(row["Saidas"]);
               if (qtde > 0) {
                  // Registro K200
                  codigo = Util.ConverteParaString(row["Codigo"]);

                  // The stock date is the period end, and the line closes with "0" and an empty
                  // field.
                  string linha = "|K200" + "|" + sped.DataFinal.ToString("ddMMyyyy") +
                     "|" + codigo + "|" + qtde.ToString("F3") + "|" + "0" + "|" + "" + "|";
                  // Every K200 row shares Tipo "K001" and an empty Variavel.
                  tabLinhas.Rows.Add("K001", "", "K200", linha);

                  // Each product with stock gets a 0200 row.
                  Monta0200(sped, tabLinhas, codigo);
               }
            }

         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha ao gerar Reg K200 do sped fiscal.\n" + err.Message);
         }
      }

      public static void MontaK210(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // A division (TipoProducao DIV) takes the origin item out on an internal exit note.
            DataTable tabOrigens = GetItensProduzidosK255(sped, "DIV");

            foreach (DataRow row in tabOrigens.Rows) {
               string produto = row["Produto"].ToString();
               decimal quantidade = decimal.Parse(row["Quantidade"].ToString());
               // The emission date is parsed from the query row.
               DateTime dataEmissao = DateTime.Parse(row["DataEmissao"].ToString());

               // The start and end dates are both the emission date, with an empty field before
               // the product.
               string linha = "|K210"
                  + "|" + dataEmissao.ToString("ddMMyyyy")
                  + "|" + dataEmissao.ToString("ddMMyyyy")
                  + "|"
                  + "|" + produto
                  + "|" + quantidade.ToString("F6")
                  + "|";

               // The destination items (K215) share the day's key, so they sort after its K210.
               tabLinhas.Rows.Add("K210", dataEmissao.ToString("yyyyMMdd"), "K210", linha);

               Monta0200(sped, tabLinhas, produto);
            }
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na composição do registro K210 do sped fiscal.\n" + ex.Message);
         }
      }

      public static void MontaK215(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // The items the division gives enter on an internal entry note of the same day.
            DataTable tabDestinos = GetItensProduzidosK250(sped, "DIV");

            foreach (DataRow row in tabDestinos.Rows) {
               string produto = row["Produto"].ToString();
               decimal quantidade = decimal.Parse(row["Quantidade"].ToString());
               DateTime dataEmissao = DateTime.Parse(row["DataEmissao"].ToString());

               string linha = "|K215"
                  + "|" + produto
                  + "|" + quantidade.ToString("F6")
                  + "|";

               // The row shares the day's K210 key and sorts after it by Cont.
               tabLinhas.Rows.Add("K210", dataEmissao.ToString("yyyyMMdd"), "K215", linha);

               Monta0200(sped, tabLinhas, produto);
            }
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na composição do registro K215 do sped fiscal.\n" + ex.Message);
         }
      }

      public static void MontaK220(SpedFiscal sped, DataTable tabLinhas) {
      }

      public static void MontaK230(SpedFiscal sped, DataTable tabLinhas) {
         try {
            DataTable tabProduzidos = GetItensProduzidosK230(sped);

            foreach (DataRow row in tabProduzidos.Rows) {
               string produto = row["Produto"].ToString();
               decimal quantidade = decimal.Parse(row["Quantidade"].ToString());
               // OP 0 comes from the query's part without a production order.
               int op = int.Parse(row["OP"].ToString());
               DateTime dataInicio = DateTime.Parse(row["DataInicio"].ToString());
               DateTime dataFim = DateTime.Parse(row["DataTermino"].ToString());

               // A 01/01/1900 date is the query's placeholder for "none" and is written blank. OP
               // 0 is also written blank.
               string linha = "|K230"
                  + "|" + (dataInicio.ToString("ddMMyyyy") == "01011900" ? "" : dataInicio.ToString("ddMMyyyy"))
                  + "|" + (dataFim.ToString("ddMMyyyy") == "01011900" ? "" : dataFim.ToString("ddMMyyyy"))
                  + "|" + (op == 0 ? "" : op.ToString())
                  + "|" + produto
                  + "|" + quantidade.ToString("F6")
                  + "|";

               // Components (K235) share their order's ten-digit key, so they sort next to its
               // K230.
               String sequencia1 = op.ToString("0000000000").Trim();
               // For example, OP 15 gives key "0000000015".
               tabLinhas.Rows.Add("K230", sequencia1, "K230", linha);

               Monta0200(sped, tabLinhas, produto);
            }
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na composição do registro K230 do sped fiscal.\n" + ex.Message);
         }
      }

      public static void MontaK235(SpedFiscal sped, DataTable tabLinhas) {
         try {
            DataTable tabProduzidos = GetItensProduzidosK235(sped);

            foreach (DataRow row in tabProduzidos.Rows) {
               string produto = row["Produto"].ToString();
               decimal quantidade = decimal.Parse(row["Quantidade"].ToString());
               int op = int.Parse(row["OP"].ToString());
               // The emission date is parsed from the query row.
               DateTime dataEmissao = DateTime.Parse(row["DataEmissao"].ToString());

               string linha = "|K235" + "|" + dataEmissao.ToString("ddMMyyyy")
                  + "|" + produto
                  + "|" + quantidade.ToString("F6")
                  + "||";

               String sequencia1 = op.ToString("0000000000").Trim();
               // Tipo "K230" with the order's key places each K235 after its K230.
               tabLinhas.Rows.Add("K230", sequencia1, "K235", linha);

               Monta0200(sped, tabLinhas, produto);
            }
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na composição do registro K230 do sped fiscal.\n" + ex.Message);
         }
      }

      public static void MontaK250(SpedFiscal sped, DataTable tabLinhas) {
         try {
            DataTable produzidos = GetItensProduzidosK250(sped);

            foreach (DataRow row in produzidos.Rows) {
               string produto = row["Produto"].ToString();
               decimal quantidade = decimal.Parse(row["Quantidade"].ToString());
               DateTime dataEmissao = DateTime.Parse(row["DataEmissao"].ToString());

               string linha = "|K250"
                  + "|" + dataEmissao.ToString("ddMMyyyy")
                  + "|" + produto
                  + "|" + quantidade.ToString("F6")
                  + "|";

               // The empty Variavel sorts every K250 before every K255, which shares Tipo "K250".
               tabLinhas.Rows.Add("K250", "", "K250", linha);

               Monta0200(sped, tabLinhas, produto);
            }
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na composição do registro K250 do sped fiscal.\n" + ex.Message);
         }
      }

      public static void MontaK255(SpedFiscal sped, DataTable tabLinhas) {
         try {
            DataTable tabProduzidos = GetItensProduzidosK255(sped);

            foreach (DataRow row in tabProduzidos.Rows) {
               string produto = row["Produto"].ToString();
               decimal quantidade = decimal.Parse(row["Quantidade"].ToString());
               DateTime dataEmissao = DateTime.Parse(row["DataEmissao"].ToString());

               string linha = "|K255"
                  + "|" + dataEmissao.ToString("ddMMyyyy")
                  + "|" + produto
                  + "|" + quantidade.ToString("F6")
                  + "||";

               // Tipo "K250" keeps the K255 rows in the K250 group.
               tabLinhas.Rows.Add("K250", "", "K255", linha);

               Monta0200(sped, tabLinhas, produto);
            }
         } catch (System.Exception ex) {
            throw new System.Exception("SpedDAL - Falha na composição do registro K255 do sped fiscal.\n" + ex.Message);
         }
      }

      public static void MontaK260(SpedFiscal sped, DataTable tabLinhas) {
      }

      public static void MontaK265(SpedFiscal sped, DataTable tabLinhas) {
      }

      public static void MontaK270(SpedFiscal sped, DataTable tabLinhas) {
      }

      public static void MontaK275(SpedFiscal sped, DataTable tabLinhas) {
      }

      public static void MontaK280(SpedFiscal sped, DataTable tabLinhas) {
      }

      public static void MontaK990(SpedFiscal sped, DataTable tabLinhas) {
         // Starts at 1 for K990 itself.
         Int32 total = 1;

         for (Int32 i = 0; i < tabLinhas.Rows.Count; i++) {
            if (tabLinhas.Rows[i]["Tipo"].ToString().Trim().StartsWith("K")) {
               total++;
            }
         }

         String linha = "|K990|" + total.ToString() + "|";

         tabLinhas.Rows.Add("K990", "", "K990", linha);
      }
      #endregion
      #region Funções DataTables de Apoio
      /// <summary>
      /// Returns the period's state-series notes except NFS types. Outputs are filtered by issue
      /// date and entries by entry date, with the end day running to 23:59:59. NFC-e entries are
      /// excluded.
      /// </summary>
      public static DataTable GetNotas(SpedFiscal sped) {
         try {
            // The SQL is built as text, and values pass through QuotedStr.
            string de = "";

            #region sql


            de += " select  ";
            de += "   MV.Seq,   ";
            // Inutilizacoes is the matched number, or 0 when the left join finds no row.
            de += "   coalesce(MVInutilizacoes.Numero, 0) as Inutilizacoes,  ";
            // The installment count and first due date drive the C100 payment indicator. With no
            // installments the due date defaults to the current date.
            de += "   (select count(*) from Contas where Contas.SeqNota = MV.Seq) as Prestacoes,  ";
            de += "   (select coalesce(min(Contas.DataVencimento), getdate()) from Contas where Contas.SeqNota = MV.Seq) as PrimeiroVencimento,  ";
            // Only expenses flagged "D" are summed. They are split into freight, insurance and
            // everything else.
            de += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
            de += "   where Despesas.Codigo = MVDespesas.Codigo  ";
            de += "     and Despesas.Tipo = 'FRETE'  ";
            de += "     and MVDespesas.SeqNota = MV.Seq    ";
            de += "     and MVDespesas.FlagDentroFora = 'D') as Frete,  ";
            de += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
            de += "   where Despesas.Codigo = MVDespesas.Codigo  ";
            de += "     and Despesas.Tipo = 'SEGURO'  ";
            de += "     and MVDespesas.SeqNota = MV.Seq    ";
            de += "     and MVDespesas.FlagDentroFora = 'D') as Seguro,  ";
            de += " (select coalesce(sum(MVDespesas.Valor), 0) from MVDespesas, Despesas  ";
            de += "   where Despesas.Codigo = MVDespesas.Codigo  ";
            de += "     and Despesas.Tipo not in ('SEGURO', 'FRETE')  ";
            de += "     and MVDespesas.Seqnota = MV.Seq    ";
            de += "     and MVDespesas.FlagDentroFora = 'D') as 'OutrasDespesas',   ";

            de += "  coalesce(LFTextos.Descricao, '') as LFTexto,    ";
            de += "  coalesce(LFObservacoes.Descricao, '') as LFObservacao   ";

            de += "   from Series, MV  ";
            de += "    left join MVInutilizacoes  ";
            de += "            on MV.Filial = MVInutilizacoes.Filial  ";
            de += "           and MV.Numero = MVInutilizacoes.Numero  ";
            de += "           and MV.Serie  = MVInutilizacoes.Serie ";
            de += "           and MVInutilizacoes.Operacao = '04' ";
            de += "     left join MVInformacoesAdicionais  ";
            de += "            on MV.Seq = MVInformacoesAdicionais.SeqNota ";
            de += "     left join LFTextos ";
            de += "            on MV.CodTextoLivroFiscal = LFTextos.Codigo ";
            de += "     left join LFObservacoes ";
            de += "            on MV.CodTextoInfFisco = LFObservacoes.codigo ";

            // NFS document types are excluded.
            de += " where MV.EspecieNota not like 'NFS%' ";
            // Only the run's branch is selected.
            de += "   and MV.Filial = " + QuotedStr(sped.Filial.Codigo.Trim()) + "  ";
            de += "  and ( ";
            // SAI and STF are filtered by issue date, ENT and ETF by entry date. Any other fact is
            // never selected.
            de += "    (MV.Fato = 'SAI' and MV.DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and "
               + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + ") or ";
            de += "    (MV.Fato = 'ENT' and MV.DataEntSai  between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and "
               + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + " AND MV.EspecieNota <> 'NFCE') or ";
            de += "    (MV.Fato = 'STF' and MV.DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and "
               + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + ") or ";
            de += "    (MV.Fato = 'ETF' and MV.DataEntSai  between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and "
               + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + ")  ";
            de += "    ) ";
            // Only notes whose series is flagged as a state series ('S') are included.
            de += " and Series.Estadual  = 'S' ";
            de += " and mv.Serie = Series.Codigo ";

            #endregion sql

            DataSet tabela = new();

            PesquisaDAL.Pesquisar(de, tabela);
            // The first result table is returned.
            return tabela.Tables[0];
         } catch (System.Exception err) {
            throw new System.Exception("SpedDAL - Falha na coleta de notas do sped fiscal.\n" + err.Message);
         }
      }

      /// <summary>
      /// Busca as notas emitidas com itens referenciados no período
      /// </summary>
      /// <param name="filial">Código da filial</param>
      /// <param name="dataInferior">Data de Inicio do Período</param>
      /// <param name="dataSuperior">Data de Fim do Período</param>
      /// <returns>DataTable com as notas e suas referenciadas</returns>
      public static DataTable GetReferenciadas(string filial, DateTime dataInferior, DateTime dataSuperior) {
         String dn = "";

         #region sql

         dn += " select  ";
         dn += "  MV.Filial,   ";
         dn += "  MV.Seq,   ";
         dn += "  MV.DataEmissao,   ";
         dn += "  MV.Serie,   ";
         dn += "  MV.Subserie,   ";
         dn += "  MV.Numero,   ";
         dn += "  MV.Fato,   ";
         dn += "  MV.FlagEmissao,  ";
         dn += "  Clifor.Codigo,   ";
         dn += "  MV.Status,  ";
         dn += "  MV.ProtocoloNfe,  ";
         dn += "  MVReferenciadas.Seq as SeqReferenciada,  ";
         dn += "  MVReferenciadas.DataEmissao as DataEmissaoReferenciada,  ";
         dn += "  MVReferenciadas.Serie as SerieReferenciada,  ";
         dn += "  MVReferenciadas.Subserie as SubserieReferenciada,  ";
         dn += "  MVReferenciadas.Numero as NumeroReferenciada,  ";
         dn += "  MVReferenciadas.Fato as FatoReferenciada,  ";
         dn += "  MVReferenciadas.FlagEmissao as FlagEmissaoReferenciada,  ";
         dn += "  MVReferenciadas.Status as StatusReferenciada,  ";
         dn += "  MVReferenciadas.ProtocoloNFe as ProtocoloNFeReferenciada,  ";
         dn += "  MVReferenciadas.EspecieNota as EspecieNotaReferenciada,  ";
         dn += "  Clifor.Codigo,  ";
         dn += "  Clifor.Estado,   ";
         dn += "  Clifor.CodigoMunicipio,   ";
         dn += "  Clifor.Pessoa,   ";
         dn += "  Clifor.CNPJ,   ";
         dn += "  Clifor.InscEstadual,   ";
         dn += "  Clifor.InscMunicipal,   ";
         dn += "  Clifor.Nome,  ";
         dn += "  Clifor.EnderecoNumero,   ";
         dn += "  Clifor.Enderecocomplemento,  ";
         dn += "  Clifor.Endereco,   ";
         dn += "  Clifor.Bairro,   ";
         dn += "  Clifor.Pais,  ";

         dn += "  coalesce(MVInformacoesAdicionais.CodTextoFisco, '') as CodTextoFisco,  ";
         dn += "  coalesce(MVInformacoesAdicionais.TextoInfFisco, '') as TextoInfFisco  ";

         dn += "  from Series, MVItens, MV MVReferenciadas, MV  ";
         dn += "       left join MVInformacoesAdicionais   ";
         dn += "              on MV.Seq = MVInformacoesAdicionais.SeqNota  ";
         dn += "       left join MVClifor  ";
         dn += "               on MV.Seq = MVClifor.SeqNota  ";
         dn += "       left join Clifor    ";
         dn += "              on Clifor.Codigo = MVClifor.Clifor  ";
         dn += "       left join MVClifor    MVClifor1   ";
         dn += "               on MVClifor1.SeqNota = MVClifor.SeqNota  ";
         dn += "       left join Clifor Clifor1    ";
         dn += "               on MVClifor1.Clifor = Clifor1.Codigo  ";

         dn += " where MV.EspecieNota not like 'NFS%' ";
         dn += "   and MV.Filial = " + QuotedStr(filial.Trim()) + "  ";
         dn += "  and ( ";
         dn += "    (MV.Fato = 'SAI' and MV.DataEmissao between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + " and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " or ";
         dn += "    (MV.Fato = 'ENT' and MV.DataEntSai  between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + " and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + "  ";
         dn += "    ) ";
         dn += " and Series.Estadual  = 'S' ";
         dn += "  and MV.FlagEmissao = 'P'  ";
         dn += "  and MVItens.SeqNota = MV.Seq  ";
         dn += "  and MVItens.Seq in (select ref.Item from MVItensReferenciados ref)  ";
         dn += "  and MVReferenciadas.Seq = MVItens.Seq  ";

         #endregion sql

         DataSet d1 = new();
         PesquisaDAL.Pesquisar(dn, d1);
         return d1.Tables[0];
      }

      public static DataTable GetInutilizadas(string filial, DateTime dataInferior, DateTime dataSuperior) {
         string dn = "";

         #region sql

         dn += " select ";
         dn += " MVInutilizacoes.Serie, ";
         dn += " MVInutilizacoes.Numero, ";
         dn += " MVInutilizacoes.Data, ";
         dn += " MVInutilizacoes.Operacao, ";
         dn += " MVInutilizacoes.Justificativa, ";
         dn += " MV.Numero, ";
         dn += " MVInutilizacoes.Justificativa ";
         dn += " from MVInutilizacoes ";
         dn += "   left join MV ";
         dn += "          on MV.Filial = MVInutilizacoes.Filial ";
         dn += "         and MV.Numero = MVInutilizacoes.Numero ";
         dn += "         and MV.Serie = MVInutilizacoes.Serie ";
         dn += "         and MV.FlagEmissao = 'P' ";
         dn += "  where MVInutilizacoes.Justificativa = '05' ";
         dn += "   and MVInatilizacoes.Filial = " + QuotedStr(filial.Trim()) + "  ";
         dn += "    and MVInutilizacoes.Data between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + " and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " ";
         #endregion sql

         DataSet dtable = new();
         PesquisaDAL.Pesquisar(dn, dtable);
         return dtable.Tables[0];
      }

      public static DataTable GetLFApuracoes(string filial, DateTime data) {
         string anoMes = data.Month.ToString();

         // For example, month 3 becomes "03", so the filter date is year, "03", "01".
         if (data.Month < 10) {
            anoMes = "0" + anoMes;
         }

         string competencia = (data.Year.ToString() + anoMes);

         string dn = "";

         #region sql

         dn += " select ";
         dn += "   LFApuraImpostos.TipoImposto, ";
         dn += "   LFApuraImpostos.Data, ";
         dn += "   LFApuraImpostos.SaldoCredorAnt, ";
         dn += "   LFApuraImpostos.DebitosExtraPur ";
         dn += "   from LFApuraImpostos ";
         // The filter date is an exact match on the first day of the month.
         dn += "   where LFApuraImpostos.Data = " + QuotedStr(competencia + "01");
         dn += "   and LFApuraImpostos.Filial = " + QuotedStr(filial.Trim()) + "  ";

         #endregion sql

         DataSet dt = new();
         PesquisaDAL.Pesquisar(dn, dt);
         return dt.Tables[0];
      }

      public static DataTable GetLFAjustesApuracoes(string filial, DateTime data) {
         string anoMes = data.Month.ToString();

         if (data.Month < 10) {
            anoMes = "0" + anoMes;
         }

         string competencia = ((data.Year * 100).ToString("N") + anoMes);

         string dn = "";

         #region sql

         dn += " select ";
         dn += "   LFAjustesApuracao.TipoImposto, ";
         dn += "   LFAjustesApuracao.Codigo, ";
         dn += "   LFAjustesApuracao.Data, ";
         dn += "   LFAjustesApuracao.Descricao, ";
         dn += "   LFAjustesApuracao.Valor, ";
         dn += "   LFAjustesApuracao.UF ";
         dn += "  from LFAjustesApuracao";
         dn += " where LFAjustesApuracao.Data = anoMes";
         #endregion sql

         DataSet dt = new();
         PesquisaDAL.Pesquisar(dn, dt);
         return dt.Tables[0];
      }

      public static DataTable GetValoresDeclaratorios(string filial, DateTime data) {
         string dn = "";

         #region sql

         dn += " select ";
         dn += " LFValoresDeclaratorios.Codigo, ";
         dn += " LFValoresDeclaratorios.Data, ";
         dn += " LFValoresDeclaratorios.Descricao, ";
         dn += " LFValoresDeclaratorios.Valor ";
         dn += " from LFValoresDeclaratorios";
         // The filter is an exact date match on yyyyMMdd plus the branch.
         dn += " where LFValoresDeclaratorios.Data = " + QuotedStr(data.ToString("yyyyMMdd")) + " ";
         dn += "   and LFValoresDeclaratorios.Filial = " + QuotedStr(filial.Trim()) + "  ";

         #endregion sql

         DataSet dt = new();
         PesquisaDAL.Pesquisar(dn, dt);
         return dt.Tables[0];
      }

      /// <summary>
      /// Adjustment values are grouped per note, tax, adjustment code and product. This matches the
      /// C197 row key.
      /// </summary>
      public static DataTable GetAjustesImpostos(string filial, DateTime dataInferior, DateTime dataSuperior) {
         string dn = "";

         #region sql

         dn += "  select MV.Seq, MVImpostos.Imposto, ";
         dn += "  MVImpostosAjustes.CodAjFiscal, ";
         dn += "  Produtos.Codigo, ";
         dn += "  Max(MVImpostosAjustes.DescricaoCompl) as DescricaoCompl, ";
         dn += "  Sum(MVImpostosAjustes.Base) as BaseAj, ";
         dn += "  Sum(MVImpostosAjustes.Aliquota) as AliquotaAj, ";
         dn += "  Sum(MVImpostosAjustes.Valor) as ValorAj, ";
         dn += "  Sum(MVImpostosAjustes.Outros) as OutrosAj, ";
         dn += "  Max(MVImpostosAjustes.CodObs) as CodObs, ";

         dn += "  Sum(MVImpostosAjustes.BaseRet) as BaseRet, ";
         dn += "  Sum(MVImpostosAjustes.AliquotaRet) as AliquotaRet, ";
         dn += "  Sum(MVImpostosAjustes.ValorRet) as ValorRet ";

         dn += "    from MVImpostosAjustes ";
         dn += "    inner join MVImpostos  on MVImpostos.Seq = MVImpostosAjustes.SeqMVImposto ";
         dn += "    inner join MVItens on MVImpostos.SeqItem = MVItens.Seq ";
         dn += "    inner join Produtos  on MVItens.Produto = Produtos.Codigo ";
         dn += "    inner join MV on MVItens.SeqNota = MV.Seq ";
         dn += "    inner join Series on MV.Serie = Series.Codigo ";
         dn += " where Series.Estadual  = 'S'   ";
         // Only normal notes contribute, so cancelled notes never produce C197 rows.
         dn += " and MV.Status  = 'N' ";
         dn += " and MV.EspecieNota  not like 'NFS%' ";
         dn += " and MV.Filial = " + QuotedStr(filial.Trim()) + "  ";
         // The period filter matches GetNotas, except that NFC-e entries are not excluded here.
         dn += "  and ( ";
         dn += "    (MV.Fato = 'SAI' and MV.DataEmissao between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + " and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + ") or ";
         dn += "    (MV.Fato = 'ENT' and MV.DataEntSai  between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + " and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + ") or ";
         dn += "    (MV.Fato = 'STF' and MV.DataEmissao between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + " and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + ") or ";
         dn += "    (MV.Fato = 'ETF' and MV.DataEntSai  between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + " and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + ")  ";
         dn += "    ) ";
         // The grouping matches the C197 key, so each group gives one C197 row.
         dn += "  group by MV.Seq, MVImpostos.Imposto, MVImpostosAjustes.CodAjFiscal, Produtos.Codigo ";

         #endregion sql

         DataSet d1 = new();
         PesquisaDAL.Pesquisar(dn, d1);
         return d1.Tables[0];
      }

      public static DataTable GetGuiasDAE(string filial, DateTime data) {
         string dn = "";

         #region sql

         dn += " select ";
         dn += " LFGuiasDAE.NumDAE, ";
         dn += " LFGuiasDAE.NumProcesso, ";
         dn += " LFGuiasDAE.IndProcesso, ";
         dn += " LFGuiasDAE.DescProcesso, ";
         dn += " LFGuiasDAE.CodObservacao, ";
         dn += " LFGuiasDAE.TipoImposto ";
         dn += " from LFGuiasDAE ";
         // The filter is an exact date match plus the branch.
         dn += " where LFGuiasDAE.Data = " + QuotedStr(data.ToString("yyyyMMdd")) + " ";
         dn += "   and LFGuiasDAE.Filial = " + QuotedStr(filial.Trim()) + "  ";

         #endregion sql

         DataSet dt = new();
         PesquisaDAL.Pesquisar(dn, dt);
         return dt.Tables[0];
      }

      public static DataTable GetGuiasImpostos(string filial, DateTime data) {
         string dn = "";

         #region sql

         dn += " select ";
         dn += "   LFGuiasImpostos.TipoImposto, ";
         dn += "   LFGuiasImpostos.CodObrigacoes, ";
         dn += "   LFGuiasImpostos.CodReceita, ";
         dn += "   LFGuiasImpostos.NumProcesso, ";
         dn += "   LFGuiasImpostos.IndProcesso, ";
         dn += "   LFGuiasImpostos.DataVencto, ";
         dn += "   LFGuiasImpostos.ValorObrig, ";
         dn += "   LFGuiasImpostos.DescProcesso, ";
         dn += "   LFGuiasImpostos.TxtComplementar, ";
         dn += "   LFGuiasImpostos.MesRef, ";
         dn += "   LFGuiasImpostos.UF";
         dn += "  from LFGuiasImpostos ";
         // All taxes except ICMR are selected; GetGuiasImpostosST selects only ICMR.
         dn += " where LFGuiasImpostos.TipoImposto <> 'ICMR' ";
         // MesRef must equal the given date exactly.
         dn += "   and LFGuiasImpostos.MesRef = " + QuotedStr(data.ToString("yyyyMMdd")) + " ";
         dn += "   and LFGuiasImpostos.Filial = " + QuotedStr(filial.Trim()) + "  ";

         #endregion sql

         DataSet dt = new();
         PesquisaDAL.Pesquisar(dn, dt);
         return dt.Tables[0];
      }

      public static DataTable GetGuiasImpostosST(string filial, DateTime data) {
         string dn = "";

         #region sql

         dn += " select ";
         dn += "   LFGuiasImpostos.TipoImposto, ";
         dn += "   LFGuiasImpostos.CodObrigacoes, ";
         dn += "   LFGuiasImpostos.CodReceita, ";
         dn += "   LFGuiasImpostos.NumProcesso, ";
         dn += "   LFGuiasImpostos.IndProcesso, ";
         dn += "   LFGuiasImpostos.DataVencto, ";
         dn += "   LFGuiasImpostos.ValorObrig, ";
         dn += "   LFGuiasImpostos.DescProcesso, ";
         dn += "   LFGuiasImpostos.TxtComplementar, ";
         dn += "   LFGuiasImpostos.MesRef, ";
         dn += "   LFGuiasImpostos.UF";
         dn += "  from LFGuiasImpostos ";
         // Only ICMR obligations for the exact MesRef and branch are selected.
         dn += " where LFGuiasImpostos.TipoImposto = 'ICMR' ";
         dn += "   and LFGuiasImpostos.MesRef = " + QuotedStr(data.ToString("yyyyMMdd")) + " ";
         dn += "   and LFGuiasImpostos.Filial = " + QuotedStr(filial.Trim()) + "  ";

         #endregion sql

         DataSet dt = new();
         PesquisaDAL.Pesquisar(dn, dt);
         return dt.Tables[0];
      }

      public static DataTable GetEstados() {
         string df = "";

         #region sql

         df += " select ";
         // Every registered branch state is returned, with no filter.
         df += "    FiliaisEstados.Estado ";
         df += "  from FiliaisEstados ";
         #endregion sql

         DataSet dt = new();
         PesquisaDAL.Pesquisar(df, dt);
         return dt.Tables[0];
      }

      public static DataTable GetFormContingencia(string filial, DateTime dataInferior, DateTime dataSuperior) {
         string dt = "";

         #region sql

         dt += " select ";
         dt += "     MVFormContingencia.Serie, ";
         dt += "     MVFormContingencia.NumInicFormSeg, ";
         dt += "     MVFormContingencia.NumFinFormSeg, ";
         dt += "     MVFormContingencia.Autorizacao, ";
         dt += "     MVFormContingencia.Dispositivo, ";
         dt += "     MVFormContingencia.Inutilizado ";
         dt += "  from MVFormContingencia ";
         // The range runs to 23:59:59 on the last day.
         dt += " where MVFormContingencia.DataConting between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + "  and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " ";
         dt += "   and MVFormContingencia.Filial = " + QuotedStr(filial.Trim()) + "  ";
         #endregion sql

         DataSet d1 = new();
         PesquisaDAL.Pesquisar(dt, d1);
         return d1.Tables[0];
      }

      /// <summary>
      /// Busca valores de PIS e COFINS das notas de importação
      /// </summary>
      /// <param name="filial">Código da filial</param>
      /// <param name="dataInferior">Data de Inicio do Período</param>
      /// <param name="dataSuperior">Data de Fim do Período</param>
      /// <returns>DataTable com os valores de PIS e COFINS</returns>
      public static DataTable GetComplementoNotasImportacao(string filial, DateTime dataInferior, DateTime dataSuperior) {
         String sql = "";


         sql += " select ";
         sql += "     MV.Seq, ";
         sql += "     MVDI.TipoDI, ";
         sql += "     MVDI.NumeroDI, ";
         sql += "     MVDI.Drawback, ";
         sql += "     MVImpostos.Imposto, ";
         sql += "     MVImpostos.Valor ";
         sql += " from MV ";
         sql += "     inner join MVItens    on MV.Seq = MVItens.SeqNota ";
         sql += "     inner join MVImpostos on MVItens.Seq = MVImpostos.SeqItem ";
         sql += "     inner join MVDI on mv.seq = mvdi.seqnota ";
         sql += " where MV.EspecieNota not like 'NFS%' ";
         sql += "   and MVItens.CFOP like '3%' ";
         sql += "   and MVImpostos.Imposto IN('PIS', 'COFINS') ";
         sql += "   and MVImpostos.CST between '150' and '156' ";
         sql += "   and MVFormContingencia.Filial = " + QuotedStr(filial.Trim()) + "  ";
         sql += "  ) ";
         sql += "   and((MV.Fato = 'SAI' and MV.DataEmissao between between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + "  and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " or ";
         sql += "       (MV.Fato = 'ENT' and MV.DataEntSai between between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + "  and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " ";
         sql += "  )  ";
         sql += "  group by MV.Seq, MVDI.TipoDI, MVDI.NumeroDI, MVDI.Drawback , MVImpostos.Imposto, MVImpostos.Valor ";

         DataSet d1 = new();

         PesquisaDAL.Pesquisar(sql, d1);

         return d1.Tables[0];
      }

      public static DataTable GetCartaoCreditoMeioPagamento(string filial, DateTime dataInferior, DateTime dataSuperior) {
         string dt = "";

         #region sql

         dt += " select distinct ";
         dt += "     Carteiras.Codigo, ";
         dt += "     Carteiras.Nome, ";
         dt += "     Carteiras.CNPJ, ";
         dt += "     Carteiras.InscEst, ";
         dt += "     Carteiras.Endereco, ";
         dt += "     Carteiras.Bairro, ";
         dt += "     Carteiras.Cidade, ";
         dt += "     Carteiras.CEP, ";
         dt += "     Carteiras.Estado, ";
         dt += "     Carteiras.Pais, ";
         dt += "     sum(Contas.Valor), ";
         dt += "     Especies.MeioPagamento, ";
         dt += "     coalesce(Paises.Codigo, ''), ";
         dt += "     coalesce(Carteiras.CodigoMunicipio, ' ') ";
         dt += "  from Contas ";
         dt += "     inner join Carteiras on Contas.Carteira = Carteiras.Codigo ";
         dt += "     inner join Especies  on Contas.Especie = Especies.codigo ";
         dt += "     inner join Paises    on Carteiras.Pais = Paises.Codigo ";
         dt += "  where Contas.DataEmissao  between between between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + "  and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " or ";
         dt += "     and Especies.MeioPagamento in ('03', '99') ";
         dt += "   and Contas.Filial = " + QuotedStr(filial.Trim()) + "  ";
         dt += "  group by Carteiras.Codigo, Carteiras.Nome, Carteiras.CNPJ, Carteiras.InscEst, Carteiras.Endereco, Carteiras.Bairro, Carteiras.Cidade, ";
         dt += "     Carteiras.CEP, Carteiras.Estado, Carteiras.Pais, Especies.MeioPagamento, Paises.Codigo, Carteiras.CodigoMunicipio ";
         #endregion sql

         DataSet d1 = new();
         PesquisaDAL.Pesquisar(dt, d1);
         return d1.Tables[0];
      }

      public static DataTable GetCartaoCredito(string filial, DateTime dataInferior, DateTime dataSuperior) {
         string dt = "";

         #region sql

         dt += " select distinct ";
         dt += "     Carteiras.Codigo, ";
         dt += "     Carteiras.Nome, ";
         dt += "     Carteiras.CNPJ, ";
         dt += "     Carteiras.InscEst, ";
         dt += "     Carteiras.Endereco, ";
         dt += "     Carteiras.Bairro, ";
         dt += "     Carteiras.Cidade, ";
         dt += "     Carteiras.CEP, ";
         dt += "     Carteiras.Estado, ";
         dt += "     Carteiras.Pais, ";
         dt += "     sum(Contas.Valor), ";
         dt += "     coalesce(Paises.Codigo, ''), ";
         dt += "     coalesce(Carteiras.CodigoMunicipio, ' ') ";
         dt += "  from Contas ";
         dt += "     inner join Carteiras on Contas.Carteira = Carteiras.Codigo ";
         dt += "     inner join Especies  on Contas.Especie = Especies.codigo ";
         dt += "     inner join Paises    on Carteiras.Pais = Paises.Codigo ";
         dt += "  where Contas.DataEmissao  between between between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + "  and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " or ";
         dt += "     and Especies.MeioPagamento in ('03', '99') ";
         dt += "   and Contas.Filial = " + QuotedStr(filial.Trim()) + "  ";
         dt += "  group by Carteiras.Codigo, Carteiras.Nome, Carteiras.CNPJ, Carteiras.InscEst, Carteiras.Endereco, Carteiras.Bairro, Carteiras.Cidade, ";
         dt += "     Carteiras.CEP, Carteiras.Estado, Carteiras.Pais, Paises.Codigo, Carteiras.CodigoMunicipio ";
         #endregion sql

         DataSet d1 = new();
         PesquisaDAL.Pesquisar(dt, d1);
         return d1.Tables[0];
      }

      public static DataTable GetCIAP(string filial, DateTime dataCalculo, DateTime dataInferior, DateTime dataSuperior) {
         string dt = "";

         #region sql

         dt += " select ";
         dt += "   PatBensCIAP.CodigoSped,  ";
         dt += "   PatBensCIAP.QteParcelas, ";
         dt += "   PatBensCIAP.VrICMS, ";
         dt += "   PatBensCIAP.VrICMSST, ";
         dt += "   PatBensCIAP.VrICMSFrete, ";
         dt += "   PatBensCIAP.VrICMSDif, ";
         dt += "   PatBensCIAPCalc.Data, ";
         dt += "   PatBensCIAPMov.Tipo, ";
         dt += "   PatBensCIAPMov.Parcela, ";
         dt += "   PatBensCIAPMov.VrParcela, ";
         dt += "   PatBensCIAP.TipoMov, ";
         dt += "   PatBensCIAP.NFESerie,  ";
         dt += "   PatBensCIAP.NFENumero, ";
         dt += "   PatBensCIAP.NFEChave, ";
         dt += "   PatBensCIAP.NFEData, ";
         dt += "   PatBensCIAP.NFEItem, ";
         dt += "   PatBens.Descricao, ";
         dt += "   PatBens.Caracteristica, ";
         dt += "   PatBens.DataBaixa, ";
         dt += "   PatBens.VrVenda, ";
         dt += "   PatBensAvaliacoes.MesesVida, ";
         dt += "   PatBens.CCusto, ";
         dt += "   CCustos.Nome, ";
         dt += "   (Select b.Codigo from PatBens b where b.Codigo = PatBens.Agregador) as codPrinc, ";
         dt += "   ContContas.Codigo, ";
         dt += "   ContContas.Nome, ";
         dt += "   ContContas.Grau, ";
         dt += "   ContContas.Tipo, ";
         dt += "   Clifor.Codigo, ";
         dt += "   Clifor.Nome, ";
         dt += "   Clifor.CNPJ, ";
         dt += "   Clifor.InscEstadual, ";
         dt += "   Clifor.Pessoa, ";
         dt += "   Clifor.CodigoMunicipio, ";
         dt += "   Clifor.Doc, ";
         dt += "   Clifor.TipoDoc, ";
         dt += "   Clifor.Endereco, ";
         dt += "   Clifor.EnderecoNumero, ";
         dt += "   Clifor.EnderecoComplemento, ";
         dt += "   Clifor.Bairro, ";
         dt += "   Clifor.Estado, ";
         dt += "   Clifor.Pais, ";
         dt += "   Coalesce(Paises.Codigo, ' '), ";
         dt += "   Produtos.Codigo, ";
         dt += "   Produtos.Nome, ";
         dt += "   Produtos.Gtin, ";
         dt += "   Produtos.Unidade, ";
         dt += "   Produtos.Tipo, ";
         dt += "   Produtos.NCM, ";
         dt += "   Produtos.EXTIPI, ";
         dt += "   Produtos.Cest, ";
         dt += "   coalesce((select MVItens.Quantidade ";
         dt += "               from MVItens ";
         dt += "                    inner join MV ";
         dt += "                            on MV.Seq = MVItens.SeqNota ";
         dt += "               where MV.ProtocoloNFe = PatBensCIAP.NFEChave ";
         dt += "                 and MVItens.Item = PatBensCIAP.NFEItem ";
         dt += "                 and MV.Serie = PatBensCIAP.NFESerie ";
         dt += "                 and MV.Numero = PatBensCIAP.NFENumero), 0) as Quantnf, ";
         dt += "   coalesce((select MVItens.Unidade ";
         dt += "               from MVItens ";
         dt += "                    inner join MV ";
         dt += "                       on MV.Seq = MVItens.SeqNota ";
         dt += "               where MV.ProtocoloNFe = PatBensCIAP.NFEChave ";
         dt += "                 and MVItens.Item = PatBensCIAP.NFEItem ";
         dt += "                 and MV.Serie = PatBensCIAP.NFESerie ";
         dt += "                 and MV.Numero = PatBensCIAP.NFENumero), Produtos.Unidade) as UNDnf ";
         dt += "   from PatBens ";
         dt += "     inner join PatBensCIAP ";
         dt += "        on PatBensCIAP.Bem = PatBens.Codigo ";
         dt += "     inner join PatBensCIAPMov ";
         dt += "        on PatBensCiap.Bem = PatBensCIAPMov.Bem ";
         dt += "     inner join PatBensCIAPCalc ";
         dt += "        on PatBensCIAPCalc.Seq = PatBensCIAPMov.SeqCiapCalc ";
         dt += "     inner join PatBensAvaliacoes ";
         dt += "        on PatBensAvaliacoes.Bem = PatBens.Codigo ";
         dt += "       and PatBensAVALIACOES.tipo = 'AQ' ";
         dt += "     inner join CCustos ";
         dt += "        on CCustos.Codigo = PatBens.CCusto ";
         dt += "     inner join Filiais ";
         dt += "        on Filiais.Codigo = PatBens.Filial ";
         dt += "     left join ContContasVinculadas ";
         dt += "       on ContContasVinculadas.Codigo = PatBens.Codigo ";
         dt += "      and ContContasVinculadas.Plano = Filiais.PlanoOficial ";
         dt += "     left join ContContas ";
         dt += "       on ContContas.Codigo = ContContasVinculadas.Conta ";
         dt += "     left join Clifor ";
         dt += "       on Clifor.codigo = PatBens.Fornecedor ";
         dt += "     left join Produtos ";
         dt += "       on Produtos.Codigo = PatBens.Produto ";
         dt += "    inner join Paises ";
         dt += "       on Paises.Codigo = Clifor.Pais ";
         dt += "  where PatBensCIAPCalc.Data = " + QuotedStr(dataCalculo.ToString("yyyyMMdd")) + " ";
         dt += "   and PatBensCIAPCalc.Filial = " + QuotedStr(filial.Trim()) + " ";
         dt += "     and (PatBens.DataBaixa is null or PatBens.DataBaixa >= + " + QuotedStr(dataCalculo.ToString("yyyyMMdd")) + " ";
         dt += " union all ";
         dt += " select ";
         dt += "   PatBensCIAP.CodigoSped,  ";
         dt += "   PatBensCIAP.QteParcelas, ";
         dt += "   0 as VrICMS,  ";
         dt += "   0 as VrICMSST, ";
         dt += "   0 as VrICMSFrete, ";
         dt += "   0 as VrICMSDif, ";
         dt += "   PatBensCIAPCalc.Data, ";
         dt += "   case ";
         dt += "      when PatBens.VrVenda = 0 then 'PE' ";
         dt += "   else 'AT' ";
         dt += "   end as Tipo,  ";
         dt += "   0 as Parcela, ";
         dt += "   0 as VrParcela, ";
         dt += "   PatBensCIAP.TipoMov, ";
         dt += "   MV.Serie, ";
         dt += "   MV.Numero, ";
         dt += "   cast(MV.ProtocoloNFe as char(44)) as chave, ";
         dt += "   MV.DataEmissao, ";
         dt += "   cast(MVItens.Item as decimal(4, 0)) as Item, ";
         dt += "   PatBens.Descricao, ";
         dt += "   PatBens.Caracteristica, ";
         dt += "   PatBens.DataBaixa, ";
         dt += "   PatBens.VrVenda, ";
         dt += "   PatBensAvaliacoes.MesesVida, ";
         dt += "   PatBens.CCusto, ";
         dt += "   CCustos.Nome, ";
         dt += "   (Select b.Codigo from PatBens b where b.Codigo = PatBens.Agregador) as codPrinc, ";
         dt += "   ContContas.Codigo, ";
         dt += "   ContContas.Nome, ";
         dt += "   ContContas.Grau, ";
         dt += "   ContContas.Tipo, ";
         dt += "   Clifor.Codigo, ";
         dt += "   Clifor.Nome, ";
         dt += "   Clifor.CNPJ, ";
         dt += "   Clifor.InscEstadual, ";
         dt += "   Clifor.Pessoa, ";
         dt += "   Clifor.CodigoMunicipio, ";
         dt += "   Clifor.Doc, ";
         dt += "   Clifor.TipoDoc, ";
         dt += "   Clifor.Endereco, ";
         dt += "   Clifor.EnderecoNumero, ";
         dt += "   Clifor.EnderecoComplemento, ";
         dt += "   Clifor.Bairro, ";
         dt += "   Clifor.Estado, ";
         dt += "   Clifor.Pais, ";
         dt += "   coalesce(Paises.Codigo, 'BRASIL'), ";
         dt += "   Produtos.Codigo, ";
         dt += "   Produtos.Nome, ";
         dt += "   Produtos.Gtin, ";
         dt += "   Produtos.Unidade, ";
         dt += "   Produtos.Tipo, ";
         dt += "   Produtos.NCM, ";
         dt += "   Produtos.EXTIPI, ";
         dt += "   Produtos.Cest, ";
         dt += "   coalesce(MVItens.Quantidade, 0) as Quantnf, ";
         dt += "   coalesce(MVItens.Unidade, Produtos.Unidade) as UNDnf ";

         dt += " from PatBens ";
         dt += "   inner join PatBensCIAP ";
         dt += "      on PatBensCIAP.Bem = PatBens.Codigo ";
         dt += "   inner join PatBensCIAPMov ";
         dt += "      on PatBensCiap.Bem = PatBensCIAPMov.Bem ";
         dt += "   inner join PatBensCIAPCalc ";
         dt += "      on PatBensCIAPCalc.Seq = PatBensCIAPMov.SeqCiapCalc ";
         dt += "   inner join PatBensAvaliacoes ";
         dt += "      on PatBensAvaliacoes.Bem = PatBens.Codigo ";
         dt += "     and PatBensAvaliacoes.Tipo = 'AQ' ";
         dt += "   inner join CCustos ";
         dt += "      on CCustos.Codigo = PatBens.CCusto ";
         dt += "   inner join Filiais ";
         dt += "      on Filiais.Codigo = PatBens.Filial ";
         dt += "   left join(MVItens ";
         dt += "         inner join MV ";
         dt += "            on MV.Seq = MVItens.SeqNota ";
         dt += "         inner join MVClifor ";
         dt += "            on MVClifor.SeqNota = MV.Seq ";
         dt += "         inner join Clifor ";
         dt += "            on Clifor.Codigo = MVClifor.Clifor ";
         dt += "         inner join Paises ";
         dt += "            on Paises.Codigo = Clifor.Pais ";
         dt += "        ) on MVItens.Produto = PatBens.Produto ";
         dt += "         and MV.DataEmissao = PatBens.DataBaixa ";
         dt += "         and cast(MV.Fato as char(1)) = 'S' ";
         dt += "         and MV.FlagEmissao = 'P' ";
         dt += "    left join ContContasVinculadas ";
         dt += "           on ContContasVinculadas.Codigo = PatBens.Codigo ";
         dt += "          and ContContasVinculadas.Plano = Filiais.PlanoOficial ";
         dt += "    left join ContContas ";
         dt += "      on ContContas.Codigo = ContContasVinculadas.Conta ";
         dt += "    left join Produtos ";
         dt += "      on Produtos.Codigo = PatBens.Produto ";
         dt += "  where PatBensCIAPCalc.Data = " + QuotedStr(dataCalculo.ToString("yyyyMMdd")) + " ";
         dt += "   and PatBensCIAPCalc.Filial = " + QuotedStr(filial.Trim()) + " ";
         dt += "   and PatBens.DataBaixa between " + QuotedStr(dataInferior.ToString("yyyyMMdd")) + "  and " + QuotedStr(dataSuperior.ToString("yyyyMMdd 23:59:59")) + " or ";

         #endregion sql

         DataSet d1 = new();
         PesquisaDAL.Pesquisar(dt, d1);
         return d1.Tables[0];
      }
      #endregion

      #region Montagens de objetos
      /// <summary>
      /// Block 1 sub-assessment registers are written only when GeraSubApuracaoRet is set. 1920
      /// depends on the totals filled by C197.
      /// </summary>
      private static void MontaSubApuracao(SpedFiscal sped, DataTable tabLinhas) {
         // Nothing is written unless the flag is set.
         if (!sped.GeraSubApuracaoRet) return;

         // 1900 and 1910 come first, then 1920 with its 1921 rows, then 1926.
         Monta1900(sped, tabLinhas);
         Monta1910(sped, tabLinhas);
         Monta1920(sped, tabLinhas);
         Monta1926(sped, tabLinhas);
      }

      private static void Monta1900(SpedFiscal sped, DataTable tabLinhas) {
         string linha = "|1900";
         // A fixed "3" is followed by DescricaoComplRet.
         linha += "|3|";
         linha += sped.DescricaoComplRet + "|";

         // 1900 and 1910 share Tipo "X900" and an empty Variavel, so Cont orders them.
         tabLinhas.Rows.Add("X900", "", "1900", linha);
      }

      private static void Monta1910(SpedFiscal sped, DataTable tabLinhas) {
         // The period dates are written as ddMMyyyy.
         string linha = "|1910|" + sped.DataInicial.ToString("ddMMyyyy") + "|" + sped.DataFinal.ToString("ddMMyyyy") + "|";

         tabLinhas.Rows.Add("X900", "", "1910", linha);
      }

      private static void Monta1920(SpedFiscal sped, DataTable tabLinhas) {
         // Example: transfers debit 1000 − retained debit 400 = 600 credit adjustment. With credit
         // transfers 300 − retained 100 = 200, the debit is 1000 + 200 − (300 + 600) = 300.
         vlTotAjCredOa = vlTotTransfDebOa - vlDebitosRet;

         // For example, credit transfers of 300 minus 100 retained give 200.
         decimal subAjCredOa = vlTotTransfCredOa - vlCreditosRet;
         decimal vlTotDebOa = vlTotTransfDebOa + subAjCredOa - (vlTotTransfCredOa+vlTotAjCredOa);

         decimal vlTotCredOa=0;
         decimal saldoCred=0;

         // A negative debit becomes the credit balance and the debit is set to zero. Otherwise the
         // amount due is the debit minus deductions.
         if (vlTotDebOa < 0) {
            saldoCred = vlTotDebOa;
            vlTotDebOa=0;
         } else {
            // Using the example above, a debit of 300 with deductions of 50 gives 250.
            vlTotCredOa = vlTotDebOa - vlTotDed;
         }

         string linha = "|1920";
         // Values are rounded to two decimals but keep default formatting.
         linha += "|" + Math.Round(vlTotTransfDebOa, 2).ToString();
         linha += "|" + 0.ToString();
         linha += "|" + Math.Round(subAjCredOa, 2).ToString();
         linha += "|" + Math.Round(vlTotTransfCredOa,2).ToString();
         linha += "|" + Math.Round(vlTotAjCredOa, 2).ToString();
         linha += "|" + 0.ToString();
         linha += "|" + 0.ToString();
         linha += "|" + Math.Round(vlTotDebOa, 2).ToString();
         linha += "|" + Math.Round(vlTotDed, 2).ToString();
         linha += "|" + Math.Round(vlTotCredOa, 2).ToString();
         linha += "|" + Math.Round(saldoCred, 2).ToString();
         linha += "|" + Math.Round(debEspOa, 2).ToString();
         linha += "|";

         // Tipo "X920" follows the X900 rows; 1921 uses X921 and 1926 uses X926.
         tabLinhas.Rows.Add("X920", "1920", "1920", linha);

         // Two 1921 rows go out with the same adjustment code, one for each computed adjustment.
         Monta1921(sped, tabLinhas, vlTotAjCredOa, sped.CodAjusteCreditoRet);
         // For example, adjustments of 600 and 200 give two 1921 rows with the same code.
         Monta1921(sped, tabLinhas, subAjCredOa, sped.CodAjusteCreditoRet);
      }

      private static void Monta1921(SpedFiscal sped, DataTable tabLinhas, decimal valorAjuste, string codAjuste) {
         string linha = "|1921";
         linha += "|" + codAjuste;
         linha += "|" + sped.DescricaoComplRet;
         // The value is rounded to two decimals.
         linha += "|" + Math.Round(valorAjuste, 2).ToString();
         linha += "|";

         tabLinhas.Rows.Add("X921", "1921", "1921", linha);
      }

      public static void Monta1926(SpedFiscal sped, DataTable tabLinhas) {
         try {
            // One 1926 per "RET" obligation for the period's first day. Same layout as E116.
            List<LFGuiaImposto> guiasRet = LFGuiaImpostoDAL.Listar(sped.DataInicial, sped.Filial.Codigo, "RET");
            foreach (LFGuiaImposto guia in guiasRet) {
               string linha = "|1926";
               linha += "|" + guia.CodObrigacoes.Trim();
               linha += "|" + guia.ValorObrig.ToString();
               linha += "|" + guia.DataVencto.ToString("ddMMyyyy");
               linha += "|" + guia.CodReceita.Trim();
               linha += "|" + guia.NumProcesso.Trim();
               // Substring(0, 1) keeps only the first character of IndProcesso.
               linha += "|" + guia.IndProcesso.Substring(0, 1);
               linha += "|" + guia.DescProcesso.Trim();
               linha += "|" + guia.TxtComplementar.Trim();
               linha += "|" + guia.MesRef.ToString("MMyyyy");
               linha += "|";

               // Tipo "X926" sorts the obligations last in block 1, before 1990.
               tabLinhas.Rows.Add("X926", "1926", "1926", linha);
            }
         } catch (System.Exception e) {
            throw new System.Exception("SpedDAL - Falha na montagem reg E116 do sped fiscal.\n" + e.Message);
         }
      }

      public static DataTable GetItensProduzidosK230(SpedFiscal sped) {
         string dn = "";

         #region sql

         // The first part lists production with a production order. The second sums production
         // without a phase per product, with OP 0 and 1900 placeholder dates.
         dn += "select MVItens.PRODUTO, MVItens.QuantidadeReal as Quantidade, ";
         dn += "PcpOS.Numero as OP, Coalesce(Pcpos.DataInicio,'01/01/1900') as DataInicio, Coalesce(PcpOS.DataTermino ,'01/01/1900') as DataTermino ";
         dn += "from mv inner join MVItens on mv.seq = mvitens.seqnota ";
         dn += "inner join MVInternos on MVInternos.SeqNota = mv.Seq ";
         dn += "inner join PcpOSFases on PcpOSFases.Seq = MVInternos.SeqFase ";
         dn += "inner join PcpOS on PcpOS.Numero =  PcpOSFases.OS ";
         dn += "where DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and " + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + " ";
         // Only internal entries ('EIN') of type OS are read.
         dn += "and fato = 'EIN' ";
         dn += "and MVInternos.TipoProducao = 'OS' ";
         dn += "and mv.filial = " + QuotedStr(sped.Filial.Codigo.Trim()) + " ";

         dn += " union all ";

         dn += "select MVItens.PRODUTO, sum(MVItens.QuantidadeReal) as Quantidade, 0 as OP, '01/01/1900' as DataInicio, '01/01/1900' as DataTermino ";
         dn += "from mv inner join MVItens on mv.seq = mvitens.seqnota ";

         // SeqFase is null selects production with no phase.
         dn += "inner join MVInternos on MVInternos.SeqNota = mv.Seq and SeqFase is null ";

         dn += "where DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and " + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + " ";
         dn += "and fato = 'EIN' ";
         dn += "and MVInternos.TipoProducao = 'OS' ";
         dn += "and mv.filial = " + QuotedStr(sped.Filial.Codigo.Trim()) + " ";
         dn += " group by MVItens.PRODUTO ";
         #endregion sql

         DataSet ds = new DataSet();
         PesquisaDAL.Pesquisar(dn, ds);
         return ds.Tables[0];
      }

      public static DataTable GetItensProduzidosK235(SpedFiscal sped) {
         string dn = "";

         #region sql

         dn += "select MVItens.PRODUTO, MVItens.QuantidadeReal as Quantidade, PcpOS.Numero as OP, MV.DataEmissao ";
         dn += "from mv inner join MVItens on mv.seq = mvitens.seqnota ";
         dn += "inner join MVInternos on MVInternos.SeqNota = mv.Seq ";
         dn += "inner join PcpOSFases on PcpOSFases.Seq = MVInternos.SeqFase ";
         dn += "inner join PcpOS on PcpOS.Numero =  PcpOSFases.OS ";
         dn += "where DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and " + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + "";
         // Exits ('SIN') linked through the phase join are the components consumed.
         dn += "and fato = 'SIN' ";
         dn += "and mv.filial = " + QuotedStr(sped.Filial.Codigo.Trim()) + "";

         dn += "union all ";

         dn += "select MVItens.PRODUTO, sum(MVItens.QuantidadeReal) as Quantidade, 0 as OP,  MV.DataEmissao ";
         dn += "from mv inner join MVItens on mv.seq = mvitens.seqnota ";

         // Components with no phase are summed per product and day.
         dn += "inner join MVInternos on MVInternos.SeqNota = mv.Seq and SeqFase is null ";

         dn += "where DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and " + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + "";
         dn += "and fato = 'SIN' ";
         dn += "and MVInternos.TipoProducao = 'OS' ";
         dn += "and mv.filial = " + QuotedStr(sped.Filial.Codigo.Trim()) + "";
         dn += "group by MVItens.PRODUTO, MV.DataEmissao ";
         #endregion sql

         DataSet ds = new DataSet();
         PesquisaDAL.Pesquisar(dn, ds);
         return ds.Tables[0];
      }

      public static DataTable GetItensProduzidosK250(SpedFiscal sped, string tipoProducao = "TER") {
         string dn = "";

         #region sql

         dn += "select MVItens.PRODUTO, sum(MVItens.QuantidadeReal) as quantidade, MV.DataEmissao ";
         dn += "from mv inner join MVItens on mv.seq = mvitens.seqnota ";
         // TipoProducao defaults to 'TER'; MontaK215 passes 'DIV'.
         dn += "inner join MVInternos on MVInternos.SeqNota = mv.Seq and MVInternos.TipoProducao = " + QuotedStr(tipoProducao) + " ";
         dn += "where DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and " + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + "";
         // Entries ('EIN') are the produced items.
         dn += "and fato = 'EIN' ";
         dn += "and mv.filial = " + QuotedStr(sped.Filial.Codigo.Trim()) + "";
         // Rows are grouped per product and day.
         dn += "group by MVItens.PRODUTO, MV.DataEmissao  ";

         #endregion sql

         DataSet ds = new DataSet();
         PesquisaDAL.Pesquisar(dn, ds);
         return ds.Tables[0];
      }

      public static DataTable GetItensProduzidosK255(SpedFiscal sped, string tipoProducao = "TER") {
         string dn = "";

         #region sql

         dn += "select MVItens.PRODUTO, sum(MVItens.QuantidadeReal) as Quantidade,  MV.DataEmissao ";
         dn += "from mv inner join MVItens on mv.seq = mvitens.seqnota ";
         // MontaK210 passes 'DIV' here.
         dn += "inner join MVInternos on MVInternos.SeqNota = mv.Seq and MVInternos.TipoProducao = " + QuotedStr(tipoProducao) + " ";
         dn += "where DataEmissao between " + QuotedStr(sped.DataInicial.ToString("yyyyMMdd")) + " and " + QuotedStr(sped.DataFinal.ToString("yyyyMMdd 23:59:59")) + "";
         // Exits ('SIN') are the consumed or divided items.
         dn += "and fato = 'SIN' ";
         dn += "and mv.filial = " + QuotedStr(sped.Filial.Codigo.Trim()) + "";
         dn += "group by MVItens.PRODUTO, MV.DataEmissao ";
         #endregion sql

         DataSet ds = new DataSet();
         PesquisaDAL.Pesquisar(dn, ds);
         return ds.Tables[0];
      }
      #endregion

      #region Consistir
      /// <summary>
      /// Runs every check and joins the messages. An empty result means the branch, purpose,
      /// profile and accountant fields all passed.
      /// </summary>
      public static string Consistir(SpedFiscal sped) {
         string erro = "";

         // Each check returns "" when valid or a message ending with a new line, so the messages
         // join one per line.
         erro += ConsistirFilial(sped.Filial.Codigo);
         erro += ConsistirFinalidade(sped.Finalidade);
         erro += ConsistirPerfil(sped.PerfilApresentacao);
         erro += ConsistirContadorNome(sped.ContadorNome);
         erro += ConsistirContadorCPFCNPJ(sped.ContadorCPF);
         erro += ConsistirContadorCRC(sped.ContadorCRC);
         erro += ConsistirContadorCEP(sped.ContadorCEP);
         erro += ConsistirContadorEndereco(sped.ContadorEndereco);
         erro += ConsistirContadorNumero(sped.ContadorNumero);
         erro += ConsistirContadorComplemento(sped.ContadorComplemento);
         erro += ConsistirContadorBairro(sped.ContadorBairro);
         erro += ConsistirContadorTelefone(sped.ContadorTelefone);
         erro += ConsistirContadorCodMunicipio(sped.ContadorCodMunicipio);
         erro += ConsistirContadorEMail(sped.ContadorEMail);

         return erro;
      }

      public static string ConsistirFilial(string codigo) {
         string erro = "";
         // FilialDAL.Existe decides whether the branch code is valid.
         if (!FilialDAL.Existe(codigo)) {
            erro = "Filial inválida. " + codigo + Environment.NewLine;
         }
         return erro;
      }

      public static string ConsistirFinalidade(string x) {
         string erro = "";

         // The purpose is checked against SpedFiscal.FinalidadesValidas; any non-empty result
         // rejects it.
         if (!Util.ConsistirFaixa(x, SpedFiscal.FinalidadesValidas).Equals("")) erro = "Finalidade inválida.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirPerfil(string x) {
         string erro = "";

         // The profile is checked against SpedFiscal.PerfisValidos.
         if (!Util.ConsistirFaixa(x, SpedFiscal.PerfisValidos).Equals("")) erro = "Perfil inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirTipoApuracao(string x) {
         string erro = "";

         // Checked against SpedFiscal.TiposApuracaoValidos.
         if (!Util.ConsistirFaixa(x, SpedFiscal.TiposApuracaoValidos).Equals("")) erro = "Tipo de apuração de valor do estoque inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirTerceiros(string x) {
         string erro = "";

         // Checked against SpedFiscal.TerceirosValidos.
         if (!Util.ConsistirFaixa(x, SpedFiscal.TerceirosValidos).Equals("")) erro = "Indicador de controle de terceiros inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorNome(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 60.
         if (!Util.ConsistirAlfa(x, 60).Equals("")) erro = "Nome do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorCPFCNPJ(string x) {
         string erro = "";

         // CPF is checked by ConsistirAlfa with size 14.
         if (!Util.ConsistirAlfa(x, 14).Equals("")) erro = "CPF/CNPJ do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorCRC(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 15.
         if (!Util.ConsistirAlfa(x, 15).Equals("")) erro = "CRC do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorCEP(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 8.
         if (!Util.ConsistirAlfa(x, 8).Equals("")) erro = "CEP do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorEndereco(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 60.
         if (!Util.ConsistirAlfa(x, 60).Equals("")) erro = "Endereço do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorNumero(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 10.
         if (!Util.ConsistirAlfa(x, 10).Equals("")) erro = "Número do endereço do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorComplemento(string x) {
         string erro = "";

         // This is the only check that uses ConsistirAlfaBranco, with size 60.
         if (!Util.ConsistirAlfaBranco(x, 60).Equals("")) erro = "Complemento do endereço do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorBairro(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 60.
         if (!Util.ConsistirAlfa(x, 60).Equals("")) erro = "Bairro do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorTelefone(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 11.
         if (!Util.ConsistirAlfa(x, 11).Equals("")) erro = "Telefone do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorCodMunicipio(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 7.
         if (!Util.ConsistirAlfa(x, 7).Equals("")) erro = "Código do município do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }

      public static string ConsistirContadorEMail(string x) {
         string erro = "";

         // Checked by ConsistirAlfa with size 60.
         if (!Util.ConsistirAlfa(x, 60).Equals("")) erro = "EMail do contador inválido.  " + x + Environment.NewLine;
         return erro;
      }
      #endregion

      #region Local functions
      public static int GetTotalRegBlocos(DataTable tabLinhas, string bloco) {
         // This builds filter text such as "Cont = 'C170'". A new DataView leaves the DefaultView
         // sort untouched.
         string filter = "Cont = '" + bloco + "'";
         DataView view1 = new DataView(tabLinhas);
         view1.RowFilter = filter;
         // Returns the number of rows that pass the filter.
         return view1.Count;
      }

      /// <summary>
      /// Wraps a value in single quotes and doubles any quote inside it, so O'Brien becomes
      /// 'O''Brien'.
      /// </summary>
      private static string QuotedStr(string valor) {
         return "'" + valor.Replace("'", "''") + "'";
      }
      #endregion
   }
}
