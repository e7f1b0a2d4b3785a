/*
 * Loads, validates, inserts, updates, deletes and lists the PDV tax rules in table
 * RegrasTributacoesPDV, and picks the rule that applies to a given branch and tax code. Each rule
 * holds ICMS, PIS and COFINS flags, rates and CST codes, and the three flags are stored as "S"/"N"
 * characters. Incluir and Alterar run in a fixed order: Consistir validates every field, Existe
 * checks the key, then the SQL runs and LoggDAL.Incluir records the action. Excluir skips
 * validation and only checks existence. Integrar finds the matching Id and then calls Ler to fill
 * the rest of the object. Failures surface as a plain Exception whose text is a class prefix plus
 * the inner exception's Message.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;   //SqlConnection
using Modelo.Configuracao;
using System.Collections.Generic;
using Persistencia.Cadastro;
using Modelo._Util;


namespace Persistencia.Cofiguracao
{
   /// <summary>
   /// All members are static and each database method opens its own connection, so the class keeps
   /// no state between calls.
   /// </summary>
   public class RegraTributacaoPDVDAL
   {
      //------------------------------
      public static string Ler(RegraTributacaoPDV tributacao)
      //------------------------------
      {
         // Ler fills the passed object in place and returns "" when the row is found, or a "not
         // found" message otherwise.
         string retorno = "";

         // The connection is opened before the try block, so a failure to open escapes as the raw
         // SqlException instead of the wrapped message below.
         using var Conn = new SqlConnection(RegraNegocio.Conexao);
         Conn.Open();
         var Cmd = Conn.CreateCommand();
         Cmd.Connection = Conn;

         try
         {
            string cCmd =
   @"select top 1 
      Id, 
      Nome,
      CodTributacaoLista,
      FiliaisLista,
      TributadoICMS,
      AliquotaICMS,
      ReducaoICMS,
      CSTICMS,
      TributadoPIS,
      AliquotaPIS,
      CSTPIS,
      TributadoCOFINS,
      AliquotaCOFINS,
      CSTCOFINS
 from RegrasTributacoesPDV 
where Id = @Id ";

            Cmd.CommandText = cCmd;

            // The key is trimmed before comparison, so an Id with stray spaces around it, such as
            // " R1 ", still finds row "R1".
            Cmd.Parameters.Add(new SqlParameter("@Id", tributacao.Id.Trim()));

            bool ok = false;

            // With "top 1" the loop runs at most once, and ok records whether that one row
            // arrived.
            using var PesqReader = Cmd.ExecuteReader();
            while (PesqReader.Read())
            {

               ok = true;
               // The stored Id replaces the caller's value, trimmed, so the object ends up with
               // the database's form of the key.
               tributacao.Id = PesqReader["Id"].ToString().Trim();
               tributacao.Nome = PesqReader["Nome"].ToString().Trim();
               tributacao.CodTributacaoLista = PesqReader["CodTributacaoLista"].ToString().Trim();
               tributacao.FiliaisLista = PesqReader["FiliaisLista"].ToString().Trim();
               // A NULL column becomes "" through ToString and makes decimal.Parse throw, which
               // the catch below reports as a read failure.
               tributacao.AliquotaICMS = decimal.Parse(PesqReader["AliquotaICMS"].ToString());
               tributacao.ReducaoICMS = decimal.Parse(PesqReader["ReducaoICMS"].ToString());
               tributacao.AliquotaPIS = decimal.Parse(PesqReader["AliquotaPIS"].ToString());
               tributacao.AliquotaCOFINS = decimal.Parse(PesqReader["AliquotaCOFINS"].ToString());

               // The flag is reset first and set only on an exact "S", so "N", lowercase "s" or
               // NULL all read as false.
               tributacao.TributadoICMS = false;
               if (PesqReader["TributadoICMS"].ToString() == "S")
               {
                  tributacao.TributadoICMS = true;
               }

               tributacao.TributadoPIS = false;
               if (PesqReader["TributadoPIS"].ToString() == "S")
               {
                  tributacao.TributadoPIS = true;
               }

               tributacao.TributadoCOFINS = false;
               if (PesqReader["TributadoCOFINS"].ToString() == "S")
               {
                  tributacao.TributadoCOFINS = true;
               }

               tributacao.CSTICMS = PesqReader["CSTICMS"].ToString().Trim();
               tributacao.CSTPIS = PesqReader["CSTPIS"].ToString().Trim();
               tributacao.CSTCOFINS = PesqReader["CSTCOFINS"].ToString().Trim();
            }

            // A missing row is not an exception: the object's fields are left exactly as the
            // caller supplied them and the message names the Id searched.
            if (!ok)
            {
               retorno = "Não existe a tributação. " + tributacao.Id;
            }

         }
         catch (Exception erro)
         {
            // Only the Message text of the original error is carried; it is not attached as an
            // inner exception.
            throw new Exception("RegraTributacaoPDVDAL - Falha na leitura de regra de tributação PDV. \n" + erro.Message);
         }

         return retorno;
      }

      //------------------------------
      public static bool Existe(string id)
      //------------------------------
      {

         // The result starts true and turns false only on a count of zero, so two or more rows
         // with the same Id still count as existing.
         bool retorno = true;

         using var Conn = new SqlConnection(RegraNegocio.Conexao);
         Conn.Open();
         var Cmd = Conn.CreateCommand();
         Cmd.Connection = Conn;

         try
         {
            // count(*) yields an int, which is why the cast of ExecuteScalar below is valid. The
            // id is compared as given, with no trimming or upper-casing.
            Cmd.CommandText = "select count(*) from RegrasTributacoesPDV where Id = @Id ";

            Cmd.Parameters.Clear();

            Cmd.Parameters.Add(new SqlParameter("@Id", id));

            int valor = (int)Cmd.ExecuteScalar();

            if (valor == 0)
            {
               retorno = false;
            }
         }
         catch (Exception erro)
         {
            throw new Exception("RegraTributacaoPDVDAL - Falha na leitura rápida de regra de tributação de PDV. \n" + erro.Message);
         }

         return retorno;
      }

      //------------------------------
      public static string Incluir(RegraTributacaoPDV tributacao)
      //------------------------------
      {
         // Consistir runs first and itself queries the database through CSTDAL, so invalid input
         // fails before any insert is attempted.
         string msgAdvertencia = Consistir(tributacao);
         if (msgAdvertencia != "")
         {
            throw new Exception("RegraTributacaoPDVDAL - Erros detectados. \n" + msgAdvertencia);
         }

         // A rule with the same key is refused with an exception rather than reaching a
         // primary-key error in the insert.
         if (Existe(tributacao.Id))
         {
            throw new Exception("RegraTributacaoPDVDAL - Já existe a tributação PDV.");
         }

         using var Conn = new SqlConnection(RegraNegocio.Conexao);
         using var Cmd = Conn.CreateCommand();

         try
         {
            Conn.Open();

            string cCmd =
   @"insert into RegrasTributacoesPDV ( 
   Id, 
   Nome,
   CodTributacaoLista,
   FiliaisLista,
   TributadoICMS,
   AliquotaICMS,
   ReducaoICMS,
   CSTICMS,
   TributadoPIS,
   AliquotaPIS,
   CSTPIS,
   TributadoCOFINS,
   AliquotaCOFINS,
   CSTCOFINS
) values ( 
   @Id, 
   @Nome,
   @CodTributacaoLista,
   @FiliaisLista,
   @TributadoICMS,
   @AliquotaICMS,
   @ReducaoICMS,
   @CSTICMS,
   @TributadoPIS,
   @AliquotaPIS,
   @CSTPIS,
   @TributadoCOFINS,
   @AliquotaCOFINS,
   @CSTCOFINS
) ";

            Cmd.CommandText = cCmd;

            // The Id is stored upper-cased but not trimmed, and Nome is stored as given, while the
            // two lists and the three CST codes are trimmed.
            Cmd.Parameters.Add(new SqlParameter("@Id", tributacao.Id.ToUpper()));
            Cmd.Parameters.Add(new SqlParameter("@Nome", tributacao.Nome));
            Cmd.Parameters.Add(new SqlParameter("@CodTributacaoLista", tributacao.CodTributacaoLista.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@FiliaisLista", tributacao.FiliaisLista.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@AliquotaICMS", tributacao.AliquotaICMS));
            Cmd.Parameters.Add(new SqlParameter("@ReducaoICMS", tributacao.ReducaoICMS));
            Cmd.Parameters.Add(new SqlParameter("@AliquotaPIS", tributacao.AliquotaPIS));
            Cmd.Parameters.Add(new SqlParameter("@AliquotaCOFINS", tributacao.AliquotaCOFINS));

            // True is written as "S" and false as "N", the only encoding Ler and GetTable turn
            // back into true.
            if (tributacao.TributadoICMS)
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoICMS", "S"));
            }
            else
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoICMS", "N"));
            }

            if (tributacao.TributadoPIS)
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoPIS", "S"));
            }
            else
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoPIS", "N"));
            }

            if (tributacao.TributadoCOFINS)
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoCOFINS", "S"));
            }
            else
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoCOFINS", "N"));
            }

            Cmd.Parameters.Add(new SqlParameter("@CSTICMS", tributacao.CSTICMS.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@CSTPIS", tributacao.CSTPIS.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@CSTCOFINS", tributacao.CSTCOFINS.Trim()));

            Cmd.ExecuteNonQuery();

            // The log entry uses action code "INCL" and is written after the insert. An exception
            // here is reported with the insert-failure text even though the row is already stored.
            LoggDAL.Incluir("RegraTributacaoPDV", tributacao.Id, "INCL", "");
         }
         catch (Exception erro)
         {
            throw new Exception("RegraTributacaoPDVDAL - Falha na inclusão de regra de tributação PDV. \n" + erro.Message);
         }

         // Success always returns ""; every failure path throws instead.
         return "";
      }

      //------------------------------
      public static string Alterar(RegraTributacaoPDV tributacao)
      //------------------------------
      {
         // Uses the same validation as Incluir, but the existence check below is inverted, so only
         // an existing rule can be updated.
         string msgAdvertencia = Consistir(tributacao);
         if (msgAdvertencia != "")
         {
            throw new Exception("RegraTributacaoDAL - Erros detectados. \n" + msgAdvertencia);
         }

         if (!Existe(tributacao.Id))
         {
            throw new Exception("RegraTributacaoPDVDAL - Não existe a tributação.");
         }

         using var Conn = new SqlConnection(RegraNegocio.Conexao);
         using var Cmd = Conn.CreateCommand();

         try
         {
            Conn.Open();

            // The SET list leaves Id out, so a rule's key cannot be changed here; changing it
            // means deleting the rule and inserting it again.
            string cCmd =
   @"update RegrasTributacoesPDV set 
   Nome = @Nome,
   CodTributacaoLista = @CodTributacaoLista,
   FiliaisLista = @FiliaisLista,
   TributadoICMS = @TributadoICMS,
   AliquotaICMS = @AliquotaICMS,
   ReducaoICMS = @ReducaoICMS,
   CSTICMS = @CSTICMS,
   TributadoPIS = @TributadoPIS,
   AliquotaPIS = @AliquotaPIS,
   CSTPIS = @CSTPIS,
   TributadoCOFINS = @TributadoCOFINS,
   AliquotaCOFINS = @AliquotaCOFINS,
   CSTCOFINS = @CSTCOFINS
where Id = @Id";

            Cmd.CommandText = cCmd;
            Cmd.Connection = Conn;

            // The WHERE key is the upper-cased Id, while Existe checked the Id as given.
            Cmd.Parameters.Add(new SqlParameter("@Id", tributacao.Id.ToUpper()));
            Cmd.Parameters.Add(new SqlParameter("@Nome", tributacao.Nome));
            Cmd.Parameters.Add(new SqlParameter("@CodTributacaoLista", tributacao.CodTributacaoLista.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@FiliaisLista", tributacao.FiliaisLista.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@AliquotaICMS", tributacao.AliquotaICMS));
            Cmd.Parameters.Add(new SqlParameter("@ReducaoICMS", tributacao.ReducaoICMS));
            Cmd.Parameters.Add(new SqlParameter("@AliquotaPIS", tributacao.AliquotaPIS));
            Cmd.Parameters.Add(new SqlParameter("@AliquotaCOFINS", tributacao.AliquotaCOFINS));

            if (tributacao.TributadoICMS)
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoICMS", "S"));
            }
            else
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoICMS", "N"));
            }

            if (tributacao.TributadoPIS)
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoPIS", "S"));
            }
            else
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoPIS", "N"));
            }

            if (tributacao.TributadoCOFINS)
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoCOFINS", "S"));
            }
            else
            {
               Cmd.Parameters.Add(new SqlParameter("@TributadoCOFINS", "N"));
            }

            Cmd.Parameters.Add(new SqlParameter("@CSTICMS", tributacao.CSTICMS.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@CSTPIS", tributacao.CSTPIS.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@CSTCOFINS", tributacao.CSTCOFINS.Trim()));

            Cmd.ExecuteNonQuery();

            // Action code "ALTE" marks updates in the log.
            LoggDAL.Incluir("RegraTributacaoPDV", tributacao.Id, "ALTE", "");
         }
         catch (Exception erro)
         {
            throw new Exception("RegraTributacaoPDVDAL - Falha na alteração de regra de tributação de PDV. \n" + erro.Message);
         }

         // At this point msgAdvertencia is always "", because any non-empty result already threw
         // above.
         return msgAdvertencia;
      }

      //------------------------------
      public static string Excluir(RegraTributacaoPDV tributacao)
      //------------------------------
      {
         // Excluir applies no field validation; only the rule's existence is required before the
         // delete.
         string retorno = "";

         if (!Existe(tributacao.Id))
         {
            throw new Exception("RegraTributacaoPDVDAL - Não existe a regra de tributação.");
         }

         using var Conn = new SqlConnection(RegraNegocio.Conexao);
         using var Cmd = Conn.CreateCommand();

         try
         {
            Conn.Open();

            Cmd.CommandText =
            " delete from RegrasTributacoesPDV where Id = @Id ";

            // Unlike Alterar, the Id is used exactly as given, without upper-casing.
            Cmd.Parameters.Add(new SqlParameter("@Id", tributacao.Id));

            Cmd.ExecuteNonQuery();

            // Action code "EXCL" marks deletions in the log.
            LoggDAL.Incluir("RegraTributacaoPDV", tributacao.Id, "EXCL", "");
         }
         catch (Exception erro)
         {
            throw new Exception("RegraTributacaoPDVDAL - Falha na exclusão de regra de tributação de PDV. \n" + erro.Message);
         }

         return retorno;
      }

      //------------------------------
      public static string Consistir(RegraTributacaoPDV tributacao)
      //------------------------------
      {
         // Each check returns "" or one message line ending in Environment.NewLine, so the total
         // is "" only when every field passes. For example, a bad Id and a bad CST of PIS give two
         // lines. The three Tributado flags are booleans on the object and are not checked here.
         string msgAdvertencia = "";

         // Consistir is called here without a null check, so a null Id or any other null string
         // field can throw before a message is built.
         msgAdvertencia += ConsistirId(tributacao.Id);
         msgAdvertencia += ConsistirNome(tributacao.Nome);
         msgAdvertencia += ConsistirCodTributacaoLista(tributacao.CodTributacaoLista);
         msgAdvertencia += ConsistirFiliaisLista(tributacao.FiliaisLista);
         // The decimal rates are turned into text with ToString in the current culture before the
         // numeric check.
         msgAdvertencia += ConsistirAliquotaICMS(tributacao.AliquotaICMS.ToString());
         msgAdvertencia += ConsistirReducaoICMS(tributacao.ReducaoICMS.ToString());
         msgAdvertencia += ConsistirCSTICMS(tributacao.CSTICMS);
         msgAdvertencia += ConsistirAliquotaPIS(tributacao.AliquotaPIS.ToString());
         msgAdvertencia += ConsistirCSTPIS(tributacao.CSTPIS);
         msgAdvertencia += ConsistirAliquotaCOFINS(tributacao.AliquotaCOFINS.ToString());
         msgAdvertencia += ConsistirCSTCOFINS(tributacao.CSTCOFINS);

         return msgAdvertencia;
      }

      //------------------------------
      public static string ConsistirId(string codigo)
      //------------------------------
      {
         string retorno = "";

         // The trimmed code must be 1 to 16 characters, all digits or uppercase A–Z. "ABC123"
         // passes, while "abc", "A-1" and a 17-character code fail. A null code throws on Trim.
         if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,16}$)"))
         {
            retorno = "Id inválido. " + codigo + Environment.NewLine;
         }

         return retorno;
      }

      //------------------------------
      public static string ConsistirNome(string x)
      //------------------------------
      {
         string retorno = "";

         // The text is passed through Util.LimparCaracteres before the length-40 check, and the
         // message shows that cleaned value rather than the original.
         x = Util.LimparCaracteres(x);

         if (Util.ConsistirAlfa(x, 40) != "")
            retorno = "Nome inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirCodTributacaoLista(string x)
      //------------------------------
      {
         string retorno = "";

         x = Util.LimparCaracteres(x);

         // Any non-empty result from Util.ConsistirAlfaBranco with limit 512 counts as invalid.
         if (Util.ConsistirAlfaBranco(x, 512) != "")
            retorno = "Lista de código de tributação inválida. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirFiliaisLista(string x)
      //------------------------------
      {
         string retorno = "";

         x = Util.LimparCaracteres(x);

         // Same rule and limit as the tax-code list.
         if (Util.ConsistirAlfaBranco(x, 512) != "")
            retorno = "Lista de filiais inválida. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirTributadoICMS(string x)
      //------------------------------
      {
         string retorno = "";

         // The indicator must be exactly "S" or "N" and the test is case-sensitive, so "s" fails.
         // Consistir does not call this check.
         if (x != "S" && x != "N")
            retorno = "Indicador de tributação de ICMS inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirAliquotaICMS(string x)
      //------------------------------
      {
         string retorno = "";

         // Any non-empty result from Util.ConsistirNum counts as invalid. The same arguments 4, 0
         // and 100 are used for all four rate fields.
         if (Util.ConsistirNum(x, 4, 0, 100) != "")
            retorno = "Aliquota ICMS inválida. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirReducaoICMS(string x)
      //------------------------------
      {
         string retorno = "";

         // Same numeric rule as the ICMS rate.
         if (Util.ConsistirNum(x, 4, 0, 100) != "")
            retorno = "Percentual de redução de ICMS inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirCSTICMS(string x)
      //------------------------------
      {
         string retorno = "";

         // The CST must exist in CSTDAL for tax "ICMS" with argument "S". Together with the PIS
         // and COFINS checks, each validation therefore makes three database lookups.
         if (!CSTDAL.Existe("ICMS", "S", x))
            retorno = "CST de ICMS inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirTributadoPIS(string x)
      //------------------------------
      {
         string retorno = "";

         // Exact, case-sensitive "S"/"N" test; Consistir does not call this check.
         if (x != "S" && x != "N")
            retorno = "Indicador de tributação de PIS inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirAliquotaPIS(string x)
      //------------------------------
      {
         string retorno = "";

         // Same numeric rule as the ICMS rate.
         if (Util.ConsistirNum(x, 4, 0, 100) != "")
            retorno = "Aliquota PIS inválida. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirCSTPIS(string x)
      //------------------------------
      {
         string retorno = "";

         // Looked up in CSTDAL for tax "PIS" with argument "S".
         if (!CSTDAL.Existe("PIS", "S", x))
            retorno = "CST de PIS inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirTributadoCOFINS(string x)
      //------------------------------
      {
         string retorno = "";

         // Exact, case-sensitive "S"/"N" test; Consistir does not call this check.
         if (x != "S" && x != "N")
            retorno = "Indicador de tributação de COFINS inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirAliquotaCOFINS(string x)
      //------------------------------
      {
         string retorno = "";

         // Same numeric rule as the ICMS rate.
         if (Util.ConsistirNum(x, 4, 0, 100) != "")
            retorno = "Aliquota COFINS inválida. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static string ConsistirCSTCOFINS(string x)
      //------------------------------
      {
         string retorno = "";

         // Looked up in CSTDAL for tax "COFINS" with argument "S".
         if (!CSTDAL.Existe("COFINS", "S", x))
            retorno = "CST de COFINS inválido. " + x + Environment.NewLine;

         return retorno;
      }

      //------------------------------
      public static IList<RegraTributacaoPDV> GetTable()
      //------------------------------
      {

         // Returns every rule ordered by Id, or an empty list when the table has no rows.
         IList<RegraTributacaoPDV> tabela = new List<RegraTributacaoPDV>();

         using var Conn = new SqlConnection(RegraNegocio.Conexao);
         Conn.Open();
         var Cmd = Conn.CreateCommand();
         Cmd.Connection = Conn;

         try
         {
            string cCmd =
 @" select  
    Id,  
    Nome,
    CodTributacaoLista,
    FiliaisLista,
    TributadoICMS,
    AliquotaICMS,
    ReducaoICMS,
    CSTICMS,
    TributadoPIS,
    AliquotaPIS,
    CSTPIS,
    TributadoCOFINS,
    AliquotaCOFINS,
    CSTCOFINS
from RegrasTributacoesPDV 
order by Id ";

            Cmd.CommandText = cCmd;

            // Unlike Ler, only the three CST columns are trimmed here, so Id, Nome and the two
            // lists keep any padding the database returns.
            using var PesqReader = Cmd.ExecuteReader();
            while (PesqReader.Read())
            {
               // A new object is built for each row, so the list items share no state.
               RegraTributacaoPDV tributacao = new RegraTributacaoPDV();

               tributacao.Id = PesqReader["Id"].ToString();
               tributacao.Nome = PesqReader["Nome"].ToString();
               tributacao.CodTributacaoLista = PesqReader["CodTributacaoLista"].ToString();
               tributacao.FiliaisLista = PesqReader["FiliaisLista"].ToString();
               // As in Ler, a NULL rate makes decimal.Parse throw and the whole listing fails.
               tributacao.AliquotaICMS = decimal.Parse(PesqReader["AliquotaICMS"].ToString());
               tributacao.ReducaoICMS = decimal.Parse(PesqReader["ReducaoICMS"].ToString());
               tributacao.AliquotaPIS = decimal.Parse(PesqReader["AliquotaPIS"].ToString());
               tributacao.AliquotaCOFINS = decimal.Parse(PesqReader["AliquotaCOFINS"].ToString());

               tributacao.TributadoICMS = false;
               if (PesqReader["TributadoICMS"].ToString() == "S")
               {
                  tributacao.TributadoICMS = true;
               }

               tributacao.TributadoPIS = false;
               if (PesqReader["TributadoPIS"].ToString() == "S")
               {
                  tributacao.TributadoPIS = true;
               }

               tributacao.TributadoCOFINS = false;
               if (PesqReader["TributadoCOFINS"].ToString() == "S")
               {
                  tributacao.TributadoCOFINS = true;
               }

               tributacao.CSTICMS = PesqReader["CSTICMS"].ToString().Trim();
               tributacao.CSTPIS = PesqReader["CSTPIS"].ToString().Trim();
               tributacao.CSTCOFINS = PesqReader["CSTCOFINS"].ToString().Trim();

               tabela.Add(tributacao);
            }

         }
         catch (Exception erro)
         {
            throw new Exception("TributacaoPDVDAL - Falha na coleta de Tributações de PDV. \n" + erro.Message);
         }

         return tabela;
      }

      //------------------------------
      public static DataSet GetCombo()
      //------------------------------
      {
         DataSet tabela = new DataSet();

         // Builds the display text "Nome [Id]" with trailing blanks removed from both parts. For
         // example, Nome "Padrao   " and Id "P1" give "Padrao [P1]", and Id comes back as a second
         // column.
         string cSql =
   " select " +
   "   (RTRIM(Nome) + ' [' + RTRIM(Id) + ']') as Nome," +
   "    Id as Id " +
   " from RegrasTributacoesPDV " +
   " order by Id ";

         // The query and the filling of the DataSet are delegated to PesquisaDAL.Pesquisar, which
         // receives the DataSet to fill.
         PesquisaDAL.Pesquisar(cSql, tabela, null);

         return tabela;
      }

      //-----------------------------------
      public static RegraTributacaoPDV Integrar(string filial, string codTributacao)
      //-----------------------------------
      {
         // When no rule matches, the object is returned just as freshly constructed, so callers
         // must tell that case apart themselves.
         RegraTributacaoPDV
         tributacaoPDV = new RegraTributacaoPDV();

         using var Conn = new SqlConnection(RegraNegocio.Conexao);
         Conn.Open();
         var Cmd = Conn.CreateCommand();
         Cmd.Connection = Conn;

         try
         {
            // A rule matches when the branch is one entry of the comma-separated FiliaisLista or
            // that list is "*", and when the code likewise matches CodTributacaoLista or "*".
            // Among matches, the lowest Id wins. For example, FiliaisLista "01,02" with
            // CodTributacaoLista "*" matches branch "02" with any code. string_split keeps the
            // spaces around entries, so a list written as "01, 02" has the entry " 02", which does
            // not equal "02".
            string cCmd =
@"   select top 1 
       RegrasTributacoesPDV.Id
   from RegrasTributacoesPDV
 where (@Filial in (select value from string_split(FiliaisLista, ','))              or (RTRIM(FiliaisLista) = '*')) 
   and (@CodTributacao in (select value from string_split(CodTributacaoLista, ',')) or (RTRIM(CodTributacaoLista) = '*')) 
 order by Id ";

            Cmd.CommandText = cCmd;

            Cmd.Parameters.Clear();
            // Both inputs are trimmed so padded values from callers still compare equal to the
            // list entries.
            Cmd.Parameters.Add(new SqlParameter("@Filial", filial.Trim()));
            Cmd.Parameters.Add(new SqlParameter("@CodTributacao", codTributacao.Trim()));

            using var PesqReader = Cmd.ExecuteReader();
            while (PesqReader.Read())
            {
               // Only the Id comes from this query; Ler then loads the full rule over its own
               // separate connection while this reader stays open. Ler's return message is ignored
               // here.
               tributacaoPDV.Id = PesqReader["Id"].ToString().Trim();
               Ler(tributacaoPDV);
            }


         }
         catch (Exception erro)
         {
            throw new Exception("RegraTributacaoPDVDAL - Falha na integração de regra de tributacção PDV. \n" + erro.Message);
         }

         return tributacaoPDV;
      }
   }
}
