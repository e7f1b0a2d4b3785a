/*
 * Manages the pricing quality rules stored in table RegrasQualidade and uses them to compute a
 * margin percentage, Qualidade, for note and order items. Ler, Incluir, Alterar and Excluir each
 * work on one rule with their own connection. Incluir and Alterar first run Consistir, whose
 * per-field checks return message text, and then Existe; each successful write is logged through
 * LoggDAL. In the matching path, a note, order or product fills a RegraQualidade with an item's
 * keys, Integrar(RegraQualidade) loads the first matching rule's base and percentages into it, and
 * the note and order overloads turn price, cost and SomaDespesas into Qualidade. Recalcular
 * reloads every note or order in a date range, runs that path and writes the item values back in
 * one transaction. Every method is static, the class keeps no state, and the connection string
 * always comes from RegraNegocio.Conexao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;

using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;

using Persistencia.Cadastro;

namespace Persistencia.Configuracao
{
   /// <summary>
   /// Data access for pricing quality rules in table RegrasQualidade: reading, validation, insert,
   /// update, delete, finding the matching rule for an item, and recomputing the stored Qualidade
   /// of notes (MV) and orders (Pedidos).
   /// </summary>
   public class RegraQualidadeDAL
   {
    //--------------------------------------------------------------------------
    public static string Ler(RegraQualidade regra)
    {
      // Stays empty when the rule is found. It is set only when no row comes back, so the same
      // string is the found or not-found result for the caller.
      string mensagem = "";
      string textoSql = "";

      // Each call opens its own connection, which is disposed at the end of the using block. No
      // connection or command is shared with the other methods.
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {

        // Open runs before the try block, so a connection failure escapes as the original
        // exception without the RegraQualidadeDAL prefix that the catch below adds.
        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {
          // One select reads every stored field of the rule. With top 1 and the filter on Codigo,
          // at most one row reaches the reader.
          textoSql += " select top 1 ";
          textoSql += " RegrasQualidade.Codigo, ";
          textoSql += " RegrasQualidade.Ordem,  ";
          textoSql += " RegrasQualidade.Nome, ";
          textoSql += " RegrasQualidade.Base, ";
          // The case expression turns the stored base code into a display name. CM, CT and UC get
          // their labels, and any other code is returned as it stands in BaseNome.
          textoSql += " case ";
          textoSql += "    when RegrasQualidade.Base = 'CM' then 'Custo Médio' ";
          textoSql += "    when RegrasQualidade.Base = 'CT' then 'Últ Custo' ";
          textoSql += "    when RegrasQualidade.Base = 'UC' then 'Últ Pr Compra' ";
          textoSql += " else RegrasQualidade.Base ";
          textoSql += " end as BaseNome, ";
          textoSql += " RegrasQualidade.Markup, ";
          textoSql += " RegrasQualidade.Margem, ";
          textoSql += " RegrasQualidade.Comissao, ";
          textoSql += " RegrasQualidade.CustoFixo, ";
          textoSql += " RegrasQualidade.IPI, ";
          textoSql += " RegrasQualidade.ICMS, ";
          textoSql += " RegrasQualidade.ST, ";
          textoSql += " RegrasQualidade.MVA, ";
          textoSql += " RegrasQualidade.PIS, ";
          textoSql += " RegrasQualidade.COFINS, ";
          textoSql += " RegrasQualidade.Outros, ";
          textoSql += " RegrasQualidade.Margem, ";
          textoSql += " RegrasQualidade.CabComissao, ";
          textoSql += " RegrasQualidade.CabCustoFixo, ";
          textoSql += " RegrasQualidade.CabIPI, ";
          textoSql += " RegrasQualidade.CabICMS, ";
          textoSql += " RegrasQualidade.CabST, ";
          textoSql += " RegrasQualidade.CabMVA, ";
          textoSql += " RegrasQualidade.CabPIS, ";
          textoSql += " RegrasQualidade.CabCOFINS, ";
          textoSql += " RegrasQualidade.CabOutros, ";
          // The list columns hold comma-separated values or '*', in the form the matching query in
          // Integrar(RegraQualidade) reads. Here they are loaded back as raw text for editing.
          textoSql += " RegrasQualidade.FilialLista, ";
          textoSql += " RegrasQualidade.NCMLista, ";
          textoSql += " RegrasQualidade.CategoriaLista, ";
          textoSql += " RegrasQualidade.ProdutoLista, ";
          textoSql += " RegrasQualidade.FornecedorLista, ";
          textoSql += " RegrasQualidade.EstadoOrigemLista, ";
          textoSql += " RegrasQualidade.EstadoDestinoLista, ";
          textoSql += " RegrasQualidade.GrupoPrecoLista ";
          textoSql += " from RegrasQualidade ";
          textoSql += " where RegrasQualidade.Codigo = @Codigo ";

          command.CommandText = textoSql;

          // Codigo goes in as a parameter, so its text is never joined into the SQL string.
          command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));

          // Records whether the reader produced a row. Without it the method could not tell a
          // missing rule from a found one.
          bool encontradoRegistro = false;

          using (SqlDataReader reader = command.ExecuteReader())
          {
            while (reader.Read())
            {
              encontradoRegistro = true;

              // Text columns are trimmed on read, so trailing spaces stored with a value do not
              // reach the model. Codigo is overwritten with the stored value.
              regra.Codigo = reader["Codigo"].ToString().Trim();
              // Numbers are read through their text form. A NULL column gives "" and makes Parse
              // throw, and the catch below turns that into the wrapped exception.
              regra.Ordem = int.Parse(reader["Ordem"].ToString());
              regra.Nome = reader["Nome"].ToString().Trim();
              regra.Base = reader["Base"].ToString().Trim();
              regra.BaseNome = reader["BaseNome"].ToString().Trim();
              regra.Markup = decimal.Parse(reader["Markup"].ToString().Trim());
              regra.Margem = decimal.Parse(reader["Margem"].ToString().Trim());
              regra.Comissao = decimal.Parse(reader["Comissao"].ToString().Trim());
              regra.CustoFixo = decimal.Parse(reader["CustoFixo"].ToString().Trim());
              regra.IPI = decimal.Parse(reader["IPI"].ToString().Trim());
              regra.ICMS = decimal.Parse(reader["ICMS"].ToString().Trim());
              regra.ST = decimal.Parse(reader["ST"].ToString().Trim());
              regra.MVA = decimal.Parse(reader["MVA"].ToString().Trim());
              regra.PIS = decimal.Parse(reader["PIS"].ToString().Trim());
              regra.COFINS = decimal.Parse(reader["COFINS"].ToString().Trim());
              regra.Outros = decimal.Parse(reader["Outros"].ToString().Trim());
              // The Cab fields are header texts. On save, ConsistirCabecalho limits each one to 16
              // characters.
              regra.CabComissao = reader["CabComissao"].ToString().Trim();
              regra.CabCustoFixo = reader["CabCustoFixo"].ToString().Trim();
              regra.CabIPI = reader["CabIPI"].ToString().Trim();
              regra.CabICMS = reader["CabICMS"].ToString().Trim();
              regra.CabST = reader["CabST"].ToString().Trim();
              regra.CabMVA = reader["CabMVA"].ToString().Trim();
              regra.CabPIS = reader["CabPIS"].ToString().Trim();
              regra.CabCOFINS = reader["CabCOFINS"].ToString().Trim();
              regra.CabOutros = reader["CabOutros"].ToString().Trim();
              regra.FilialLista = reader["FilialLista"].ToString().Trim();
              regra.NCMLista = reader["NCMLista"].ToString().Trim();
              regra.CategoriaLista = reader["CategoriaLista"].ToString().Trim();
              regra.ProdutoLista = reader["ProdutoLista"].ToString().Trim();
              regra.FornecedorLista = reader["FornecedorLista"].ToString().Trim();
              regra.EstadoOrigemLista = reader["EstadoOrigemLista"].ToString().Trim();
              regra.EstadoDestinoLista = reader["EstadoDestinoLista"].ToString().Trim();
              regra.GrupoPrecoLista = reader["GrupoPrecoLista"].ToString().Trim();

              // Same expense sum as in matching, kept here so a rule read for editing shows the
              // total.
              regra.SomaDespesas = regra.Comissao + regra.CustoFixo + regra.IPI + regra.ICMS + regra.ST + regra.MVA + regra.PIS + regra.COFINS + regra.Outros;
            }
          }

          // A missing rule is reported through the return value, not an exception. Callers must
          // check for a non-empty message.
          if (!encontradoRegistro)
          {
            // The message names the requested code. For example, a missing code X1 gives "Não
            // existe regra Qualidade X1".
            mensagem = "Não existe regra Qualidade " + regra.Codigo;
          }
        }
        catch (Exception error)
        {
          // Any failure, including a parse error on a numeric column, is rethrown with only the
          // inner message text.
          throw new Exception("RegraQualidadeDAL - Falha na leitura de regra de Qualidade. " + error.Message);
        }

        // The value is returned inside the using block, so the connection is disposed after the
        // result is taken.
        return mensagem;
      }
    }
    //------------------------------------------------------------------------
    public static bool Existe(string codigo)
    {
      // Starts as true and is cleared only when the count is 0. Any count of one or more therefore
      // reports the rule as existing.
      bool existe = true;

      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        // As in Ler, Open runs outside the try block, so a connection failure is not wrapped with
        // this method's prefix.
        conn.Open();

        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {
          // Counting matching rows, instead of reading the row itself, keeps the check to one
          // scalar value.
          command.CommandText = "select count(*) from RegrasQualidade where Codigo = @Codigo ";

          command.Parameters.Clear();
          command.Parameters.Add(new SqlParameter("@Codigo", codigo));

          // count(*) returns int in SQL Server, so the direct cast holds.
          int quantidade = (int)command.ExecuteScalar();

          if (quantidade == 0)
          {
            existe = false;
          }
        }
        catch (Exception error)
        {
          // Unlike Ler, the wrapped text puts the inner message on its own line after the prefix.
          throw new Exception("RegraQualidadeDAL - Falha em ver se existe de regra de Qualidade. \n" + error.Message);
        }

        return existe;
      }
    }
    //------------------------------------------------------------------------
    public static string Incluir(RegraQualidade regra)
    {
      // Validation errors are collected into one text and raised together, before any database
      // access.
      string mensagem = RegraQualidadeDAL.Consistir(regra);

      // The exception text starts on a new line after the prefix and then lists each failed field,
      // as returned by Consistir.
      if (mensagem != "")
      {
        throw new Exception("RegraQualidadeDAL - Erros detectados \n" + mensagem);
      }

      // The existence check uses its own connection, separate from the insert below.
      if (RegraQualidadeDAL.Existe(regra.Codigo))
      {
        // A duplicate code stops here with its own message, separate from the validation errors
        // above, and before any insert is tried.
        throw new Exception("RegraQualidadeDAL - Já existe a regra.");
      }

      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = conn.CreateCommand())
        {
          // Open sits outside the try block here as well, so only failures after the connection is
          // open get the insert prefix.
          conn.Open();


          try
          {
            string textoSql = "";
            // The column list also writes CodTributacaoLista, which Ler does not read back into
            // the model.
            textoSql += " insert into RegrasQualidade ( ";
            textoSql += " RegrasQualidade.Codigo, ";
            textoSql += " RegrasQualidade.Ordem,  ";
            textoSql += " RegrasQualidade.Nome, ";
            textoSql += " RegrasQualidade.Base, ";
            textoSql += " RegrasQualidade.Markup, ";
            textoSql += " RegrasQualidade.CabComissao, ";
            textoSql += " RegrasQualidade.Comissao, ";
            textoSql += " RegrasQualidade.CabCustoFixo, ";
            textoSql += " RegrasQualidade.CustoFixo, ";
            textoSql += " RegrasQualidade.CabIPI, ";
            textoSql += " RegrasQualidade.IPI, ";
            textoSql += " RegrasQualidade.CabICMS, ";
            textoSql += " RegrasQualidade.ICMS, ";
            textoSql += " RegrasQualidade.CabST, ";
            textoSql += " RegrasQualidade.ST, ";
            textoSql += " RegrasQualidade.CabMVA, ";
            textoSql += " RegrasQualidade.MVA, ";
            textoSql += " RegrasQualidade.CabPIS, ";
            textoSql += " RegrasQualidade.PIS, ";
            textoSql += " RegrasQualidade.CabCOFINS, ";
            textoSql += " RegrasQualidade.COFINS, ";
            textoSql += " RegrasQualidade.CabOutros, ";
            textoSql += " RegrasQualidade.Outros, ";
            textoSql += " RegrasQualidade.Margem, ";
            textoSql += " RegrasQualidade.FilialLista, ";
            textoSql += " RegrasQualidade.CodTributacaoLista, ";
            textoSql += " RegrasQualidade.NCMLista, ";
            textoSql += " RegrasQualidade.CategoriaLista, ";
            textoSql += " RegrasQualidade.ProdutoLista, ";
            textoSql += " RegrasQualidade.FornecedorLista, ";
            textoSql += " RegrasQualidade.EstadoOrigemLista, ";
            textoSql += " RegrasQualidade.EstadoDestinoLista, ";
            textoSql += " RegrasQualidade.GrupoPrecoLista ";
            textoSql += " ) values ( ";
            textoSql += " @Codigo, ";
            textoSql += " @Ordem, ";
            textoSql += " @Nome, ";
            textoSql += " @Base, ";
            textoSql += " @Markup, ";
            textoSql += " @CabComissao, ";
            textoSql += " @Comissao, ";
            textoSql += " @CabCustoFixo, ";
            textoSql += " @CustoFixo, ";
            textoSql += " @CabIPI, ";
            textoSql += " @IPI, ";
            textoSql += " @CabICMS, ";
            textoSql += " @ICMS, ";
            textoSql += " @CabST, ";
            textoSql += " @ST, ";
            textoSql += " @CabMVA, ";
            textoSql += " @MVA, ";
            textoSql += " @CabPIS, ";
            textoSql += " @PIS, ";
            textoSql += " @CabCOFINS, ";
            textoSql += " @COFINS, ";
            textoSql += " @CabOutros, ";
            textoSql += " @Outros, ";
            textoSql += " @Margem, ";
            textoSql += " @FilialLista, ";
            textoSql += " @CodTributacaoLista, ";
            textoSql += " @NCMLista, ";
            textoSql += " @CategoriaLista, ";
            textoSql += " @ProdutoLista, ";
            textoSql += " @FornecedorLista, ";
            textoSql += " @EstadoOrigemLista, ";
            textoSql += " @EstadoDestinoLista, ";
            textoSql += " @GrupoPrecoLista ";
            textoSql += " ) ";

            command.CommandText = textoSql;
            // Parameters are bound by name, so the order of these Add calls does not have to
            // follow the column list above.
            command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
            command.Parameters.Add(new SqlParameter("@Ordem", regra.Ordem));
            command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
            command.Parameters.Add(new SqlParameter("@Base", regra.Base));
            command.Parameters.Add(new SqlParameter("@Markup", regra.Markup));
            command.Parameters.Add(new SqlParameter("@Margem", regra.Margem));
            command.Parameters.Add(new SqlParameter("@Comissao", regra.Comissao));
            command.Parameters.Add(new SqlParameter("@CustoFixo", regra.CustoFixo));
            command.Parameters.Add(new SqlParameter("@IPI", regra.IPI));
            command.Parameters.Add(new SqlParameter("@ICMS", regra.ICMS));
            command.Parameters.Add(new SqlParameter("@ST", regra.ST));
            command.Parameters.Add(new SqlParameter("@MVA", regra.MVA));
            command.Parameters.Add(new SqlParameter("@PIS", regra.PIS));
            command.Parameters.Add(new SqlParameter("@COFINS", regra.COFINS));
            command.Parameters.Add(new SqlParameter("@Outros", regra.Outros));
            command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
            // CodTributacaoLista is always written as "*", so this dimension never restricts a
            // rule. It is also not part of matching.
            command.Parameters.Add(new SqlParameter("@CodTributacaoLista", "*"));
            command.Parameters.Add(new SqlParameter("@NCMLista", regra.NCMLista));
            command.Parameters.Add(new SqlParameter("@CategoriaLista", regra.CategoriaLista));
            command.Parameters.Add(new SqlParameter("@ProdutoLista", regra.ProdutoLista));
            command.Parameters.Add(new SqlParameter("@FornecedorLista", regra.FornecedorLista));
            command.Parameters.Add(new SqlParameter("@EstadoOrigemLista", regra.EstadoOrigemLista));
            command.Parameters.Add(new SqlParameter("@EstadoDestinoLista", regra.EstadoDestinoLista));
            command.Parameters.Add(new SqlParameter("@GrupoPrecoLista", regra.GrupoPrecoLista));
            command.Parameters.Add(new SqlParameter("@CabComissao", regra.CabComissao));
            command.Parameters.Add(new SqlParameter("@CabCustoFixo", regra.CabCustoFixo));
            command.Parameters.Add(new SqlParameter("@CabIPI", regra.CabIPI));
            command.Parameters.Add(new SqlParameter("@CabICMS", regra.CabICMS));
            command.Parameters.Add(new SqlParameter("@CabST", regra.CabST));
            command.Parameters.Add(new SqlParameter("@CabMVA", regra.CabMVA));
            command.Parameters.Add(new SqlParameter("@CabPIS", regra.CabPIS));
            command.Parameters.Add(new SqlParameter("@CabCOFINS", regra.CabCOFINS));
            command.Parameters.Add(new SqlParameter("@CabOutros", regra.CabOutros));

            // The insert adds one row. The affected-row count is not checked.
            command.ExecuteNonQuery();

            // The log entry is written only after the insert succeeded.
            LoggDAL.Incluir("RegraQualidade", regra.Codigo, "INCL", "");
          }
          catch (Exception error)
          {
            // Errors from the insert and from LoggDAL.Incluir both arrive here and get the same
            // inclusion prefix.
            throw new Exception("RegraQualidadeDAL - Falha na inclusão de regra de Qualidade. " + error.Message);
          }

          // This point is reached only after validation passed, so mensagem is always "" here.
          return mensagem;
        }
      }
    }
    //--------------------------------------------------------------------------
    public static string Alterar(RegraQualidade regra)
    {

      // Alterar runs the same validation as Incluir, so both paths accept the same field values.
      string mensagem = RegraQualidadeDAL.Consistir(regra);

      if (mensagem != "")
      {
        throw new Exception("RegraQualidadeDAL - Erros detectados \n" + mensagem);
      }

      // Update requires the rule to exist, so an unknown Codigo fails here instead of silently
      // updating zero rows.
      if (!RegraQualidadeDAL.Existe(regra.Codigo))
      {
        // The not-found message here has no code in it, unlike the one built in Ler.
        throw new Exception("RegraQualidadeDAL - Não existe a regra.");
      }

      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = conn.CreateCommand())
        {
          // Open is again outside the try block, so only errors after it get the update prefix.
          conn.Open();

          try
          {
            string textoSql = "";
            // Every stored field except Codigo is overwritten from the model. Codigo appears only
            // in the where clause, so a rule's code cannot be changed through this method.
            textoSql += " update RegrasQualidade set ";
            textoSql += " Ordem = @Ordem, ";
            textoSql += " Nome = @Nome, ";
            textoSql += " Base = @Base, ";
            textoSql += " Markup = @Markup, ";
            textoSql += " Comissao = @Comissao, ";
            textoSql += " CustoFixo = @CustoFixo, ";
            textoSql += " IPI = @IPI, ";
            textoSql += " ICMS = @ICMS, ";
            textoSql += " ST = @ST, ";
            textoSql += " MVA = @MVA, ";
            textoSql += " PIS = @PIS, ";
            textoSql += " COFINS = @COFINS, ";
            textoSql += " Outros = @Outros, ";
            textoSql += " FilialLista = @FilialLista, ";
            textoSql += " CodTributacaoLista = @CodTributacaoLista, ";
            textoSql += " NCMLista = @NCMLista, ";
            textoSql += " CategoriaLista = @CategoriaLista, ";
            textoSql += " ProdutoLista = @ProdutoLista, ";
            textoSql += " FornecedorLista = @FornecedorLista, ";
            textoSql += " EstadoOrigemLista = @EstadoOrigemLista, ";
            textoSql += " EstadoDestinoLista = @EstadoDestinoLista, ";
            textoSql += " GrupoPrecoLista = @GrupoPrecoLista, ";
            textoSql += " CabComissao = @CabComissao, ";
            textoSql += " CabCustoFixo = @CabCustoFixo, ";
            textoSql += " CabIPI = @CabIPI, ";
            textoSql += " CabICMS = @CabICMS, ";
            textoSql += " CabST = @CabST, ";
            textoSql += " CabMVA = @CabMVA, ";
            textoSql += " CabPIS = @CabPIS, ";
            textoSql += " CabCOFINS = @CabCOFINS, ";
            textoSql += " CabOutros = @CabOutros, ";
            textoSql += " Margem = @Margem ";
            textoSql += " where Codigo = @Codigo ";

            command.CommandText = textoSql;
            command.Connection = conn;
            command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
            command.Parameters.Add(new SqlParameter("@Ordem", regra.Ordem));
            command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
            command.Parameters.Add(new SqlParameter("@Base", regra.Base));
            command.Parameters.Add(new SqlParameter("@Markup", regra.Markup));
            command.Parameters.Add(new SqlParameter("@Margem", regra.Margem));
            command.Parameters.Add(new SqlParameter("@Comissao", regra.Comissao));
            command.Parameters.Add(new SqlParameter("@CustoFixo", regra.CustoFixo));
            command.Parameters.Add(new SqlParameter("@IPI", regra.IPI));
            command.Parameters.Add(new SqlParameter("@ICMS", regra.ICMS));
            command.Parameters.Add(new SqlParameter("@ST", regra.ST));
            command.Parameters.Add(new SqlParameter("@MVA", regra.MVA));
            command.Parameters.Add(new SqlParameter("@PIS", regra.PIS));
            command.Parameters.Add(new SqlParameter("@COFINS", regra.COFINS));
            command.Parameters.Add(new SqlParameter("@Outros", regra.Outros));
            command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
            // Saving a rule resets CodTributacaoLista to "*", the same as insert.
            command.Parameters.Add(new SqlParameter("@CodTributacaoLista", "*"));
            command.Parameters.Add(new SqlParameter("@NCMLista", regra.NCMLista));
            command.Parameters.Add(new SqlParameter("@CategoriaLista", regra.CategoriaLista));
            command.Parameters.Add(new SqlParameter("@ProdutoLista", regra.ProdutoLista));
            command.Parameters.Add(new SqlParameter("@FornecedorLista", regra.FornecedorLista));
            command.Parameters.Add(new SqlParameter("@EstadoOrigemLista", regra.EstadoOrigemLista));
            command.Parameters.Add(new SqlParameter("@EstadoDestinoLista", regra.EstadoDestinoLista));
            command.Parameters.Add(new SqlParameter("@GrupoPrecoLista", regra.GrupoPrecoLista));
            command.Parameters.Add(new SqlParameter("@CabComissao", regra.CabComissao));
            command.Parameters.Add(new SqlParameter("@CabCustoFixo", regra.CabCustoFixo));
            command.Parameters.Add(new SqlParameter("@CabIPI", regra.CabIPI));
            command.Parameters.Add(new SqlParameter("@CabICMS", regra.CabICMS));
            command.Parameters.Add(new SqlParameter("@CabST", regra.CabST));
            command.Parameters.Add(new SqlParameter("@CabMVA", regra.CabMVA));
            command.Parameters.Add(new SqlParameter("@CabPIS", regra.CabPIS));
            command.Parameters.Add(new SqlParameter("@CabCOFINS", regra.CabCOFINS));
            command.Parameters.Add(new SqlParameter("@CabOutros", regra.CabOutros));

            command.ExecuteNonQuery();

            // Logged with action ALTE and the rule's code, after the update has run.
            LoggDAL.Incluir("RegraQualidade", regra.Codigo, "ALTE", "");
          }
          catch (Exception error)
          {
            // Both update failures and log failures are reported with this update prefix.
            throw new Exception("RegraQualidadeDAL - Falha na alteração de regra de Qualidade. " + error.Message);
          }

          // As in Incluir, validation has passed by now, so the returned text is always "".
          return mensagem;
        }
      }
    }
    //------------------------------------------------------------------------
    public static string Recalcular(string origem, DateTime dataInferior, DateTime dataSuperior)
    {
      // This outer try also catches exceptions already wrapped by the inner catches. A failed note
      // recalculation therefore ends with both the note prefix and this general prefix in one
      // message.
      try
      {
        // One connection and one transaction serve every item update in the range.
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        {
          conn.Open();

          using (SqlTransaction trans = conn.BeginTransaction())
          {
            using (SqlCommand command = conn.CreateCommand())
            {
              // SqlClient requires a command on a connection with an open local transaction to
              // carry that transaction. Without this line, ExecuteNonQuery would throw.
              command.Transaction = trans;

              // "N" recomputes notes (MV) by DataEmissao, and "P" recomputes orders by
              // Pedidos.Data. Any other value runs no update but still commits and writes the log
              // entry.
              if (origem == "N")
              {
                try
                {
                  // Only the keys are selected here. Each note is then reloaded in full by
                  // MVDAL.Ler.
                  string textoSql = "";
                  textoSql += " select Seq as Id ";
                  textoSql += "   from MV ";
                  // Dates are sent as yyyyMMdd without a time, and "between" includes both ends.
                  // So the whole upper day is included only if the stored values carry no time
                  // part.
                  textoSql += "  where MV.DataEmissao between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd") + "' ";

                  // The select text is passed to MVDAL.GetColecao, and each int in the returned
                  // list is used below as a note Seq.
                  IList<int> colecao = MVDAL.GetColecao(textoSql);

                  for (int iSeq = 0; iSeq < colecao.Count; iSeq++)
                  {
                    // A new MV object for each note means nothing from the previous note carries
                    // into Ler or Integrar.
                    MV nota = new MV();
                    nota.Seq = colecao[iSeq];

                    MVDAL.Ler(nota);

                    // Rule matching opens its own connection for each item. Only the UPDATE
                    // statements below run inside this transaction.
                    RegraQualidadeDAL.Integrar(nota);

                    // There is one update per item, keyed by the item's Seq. The note-level
                    // Qualidade that Integrar(MV) also computes is not written by this loop.
                    for (int jItem = 0; jItem < nota.Itens.Count; jItem++)
                    {
                      textoSql = " update MVItens set Qualidade = @Qualidade where Seq = @SeqItem ";

                      // CommandText and Connection are set again on every pass, with the same
                      // values each time.
                      command.CommandText = textoSql;
                      command.Connection = conn;
                      // The command object is reused for every item, so the parameters must be
                      // cleared each time. Otherwise the names would be duplicated.
                      command.Parameters.Clear();
                      command.Parameters.Add(new SqlParameter("@SeqItem", nota.Itens[jItem].Seq));
                      command.Parameters.Add(new SqlParameter("@Qualidade", nota.Itens[jItem].Qualidade));

                      command.ExecuteNonQuery();
                    }
                  }
                }
                catch (Exception error)
                {
                  // This wraps failures from loading, matching and updating notes. The outer catch
                  // then wraps the message a second time.
                  throw new Exception("RegraQualidadeDAL - Falha na recálculo de qualidade de nota. " + error.Message);
                }
              }

              // This is a separate if, not an else-if. Because origem cannot be both "N" and "P",
              // at most one branch runs.
              if (origem == "P")
              {
                try
                {
                  string textoSql = "";
                  // As in the note branch, only order numbers are selected, with the same yyyyMMdd
                  // date bounds applied to Pedidos.Data.
                  textoSql += " select Numero ";
                  textoSql += "   from Pedidos ";
                  textoSql += "  where Pedidos.Data between '" + dataInferior.ToString("yyyyMMdd") + "' and '" + dataSuperior.ToString("yyyyMMdd") + "' ";

                  // Each int returned by PedidoDAL.GetColecao is used as a Pedido Id, which
                  // PedidoDAL.Ler then loads.
                  IList<int> colecao = PedidoDAL.GetColecao(textoSql);

                  for (int i = 0; i < colecao.Count; i++)
                  {
                    Pedido pedido = new Pedido();
                    pedido.Id = colecao[i];

                    PedidoDAL.Ler(pedido);

                    // Integrar(Pedido) sets both Qualidade and CodRegraQualidade on each item, but
                    // only Qualidade is written back below.
                    RegraQualidadeDAL.Integrar(pedido);

                    for (int j = 0; j < pedido.Itens.Count; j++)
                    {
                      // The parameter is named @Seq here and @SeqItem in the note branch. Each
                      // name only has to match its own Add call.
                      textoSql = " update PedidosItens set Qualidade = @Qualidade where Seq = @Seq ";

                      command.CommandText = textoSql;
                      command.Connection = conn;
                      command.Parameters.Clear();
                      command.Parameters.Add(new SqlParameter("@Seq", pedido.Itens[j].Seq));
                      command.Parameters.Add(new SqlParameter("@Qualidade", pedido.Itens[j].Qualidade));

                      command.ExecuteNonQuery();
                    }
                  }
                }
                catch (Exception error)
                {
                  // This wraps order failures before the outer catch adds its general prefix.
                  throw new Exception("RegraQualidadeDAL - Falha na recálculo de qualidade de pedido. " + error.Message);
                }
              }

              // The commit comes after both branches. An exception before this point leaves the
              // transaction uncommitted, and disposing it rolls back every item update.
              trans.Commit();

              // The log entry is written only after a successful commit, keyed by the literal
              // "Recálculo" instead of a rule code.
              LoggDAL.Incluir("RegraQualidade", "Recálculo", "ALTE", "");

              // An empty string means success. Failures always leave through an exception.
              return "";
            }
          }
        }
      }
      catch (Exception error)
      {
        // The message chain can hold up to three prefixes: this one, the branch prefix, and the
        // prefix from whichever Integrar call failed.
        throw new Exception("RegraQualidadeDAL - Falha na recálculo de qualidade. " + error.Message);
      }
    }
    //--------------------------------------------------------------------------
    public static string Excluir(RegraQualidade regra)
    {
      // Always stays "". Failures are reported only through exceptions.
      string mensagem = "";

      // Deleting an unknown code throws instead of succeeding silently.
      if (!RegraQualidadeDAL.Existe(regra.Codigo))
      {
        throw new Exception("RegraQualidadeDAL - Não existe a regra.");
      }

      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = conn.CreateCommand())
        {
          conn.Open();

          try
          {
            // The parameter name @Codigo1 only has to match the Add call below.
            command.CommandText = " delete from RegrasQualidade where Codigo = @Codigo1 ";

            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Codigo1", regra.Codigo));

            command.ExecuteNonQuery();

            // Logged with action EXCL and the deleted rule's code, after the delete has run.
            LoggDAL.Incluir("RegraQualidade", regra.Codigo, "EXCL", "");
          }
          catch (Exception error)
          {
            // Both delete failures and log failures arrive here with the deletion prefix.
            throw new Exception("RegraQualidadeDAL - Falha na exclusão de regra de Qualidade. " + error.Message);
          }

          return mensagem;
        }
      }
    }
    //--------------------------------------------------------------------------
    public static string Consistir(RegraQualidade regra)
    {
      // Every check runs, so the message lists all problems at once, one per line. An empty result
      // means the rule is valid.
      string mensagem = "";

      // A null field makes a checker throw instead of returning a message. The catch then raises a
      // wrapped exception, so the caller gets an exception rather than validation text.
      try
      {
        mensagem += RegraQualidadeDAL.ConsistirCodigo(regra.Codigo);
        mensagem += RegraQualidadeDAL.ConsistirNome(regra.Nome);
        mensagem += RegraQualidadeDAL.ConsistirBase(regra.Base);
        // Numeric fields are checked through their string form, with the ranges and decimal places
        // set in the methods below.
        mensagem += RegraQualidadeDAL.ConsistirOrdem(regra.Ordem.ToString());
        mensagem += RegraQualidadeDAL.ConsistirMarkup(regra.Markup.ToString());
        mensagem += RegraQualidadeDAL.ConsistirMargem(regra.Margem.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.Comissao.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.CustoFixo.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.IPI.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.ICMS.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.ST.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.MVA.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.PIS.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.COFINS.ToString());
        mensagem += RegraQualidadeDAL.ConsistirPercentual(regra.Outros.ToString());
        // The Cab fields are already strings, so ToString returns the same text. A null header
        // makes it throw, which ends in the catch below.
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabComissao.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabCustoFixo.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabIPI.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabICMS.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabST.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabMVA.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabPIS.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabCOFINS.ToString());
        mensagem += RegraQualidadeDAL.ConsistirCabecalho(regra.CabOutros.ToString());
      }
      catch (Exception error)
      {
        throw new Exception("RegraQualidadeDAL - Falha na consistência de regra de Qualidade. " + error.Message);
      }

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirCodigo(string codigo)
    {
      // Holds "" unless the pattern check fails.
      string mensagem = "";

      // Codigo must be 1 to 16 characters after trimming, using only digits and uppercase A-Z.
      // Lowercase letters and spaces inside the code are rejected.
      if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)"))
      {
        // The message shows the code as given, without trimming. It ends with a new line so that
        // messages from several checks appear one per line. For example, "AB12" passes, "ab12"
        // fails on case, and a 17-character code fails on length.
        mensagem = "Código inválido. " + codigo + Environment.NewLine;
      }

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirNome(string nome)
    {
      // A field counts as invalid whenever Util.ConsistirAlfa returns anything but "". Its own
      // text is replaced by the fixed message.
      string mensagem = "";

      // Nome is limited to 45 characters.
      if (Util.ConsistirAlfa(nome, 45) != "") mensagem = "Nome inválido. " + nome.Trim() + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirBase(string x)
    {
      // Util.ConsistirFaixa checks x against RegraQualidade.Bases. As in the other checks, only
      // whether its result is empty matters here.
      string mensagem = "";

      // Base must be one of RegraQualidade.Bases. Matching treats any value other than CT and UC
      // as CM.
      if (Util.ConsistirFaixa(x, RegraQualidade.Bases) != "") mensagem = "Tipo de valor base inválido. " + x.Trim() + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirOrdem(string codigo)
    {
      // The parameter carries Ordem as text, built by Consistir from the int with ToString.
      string mensagem = "";

      // Ordem is a whole number from 0 to 999999.
      if (Util.ConsistirNum(codigo, 0, 0, 999999) != "") mensagem = "Ordem inválida. " + codigo + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirMarkup(string codigo)
    {
      // Any non-empty result from Util.ConsistirNum rejects the markup and echoes the text it was
      // given.
      string mensagem = "";

      // Markup allows 4 decimal places, from 0 to 9999.
      if (Util.ConsistirNum(codigo, 4, 0, 9999) != "") mensagem = "Markup inválido. " + codigo + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirMargem(string codigo)
    {
      // Margem has a much lower ceiling than Markup, 99.9999 against 9999. A margin of 100 is
      // rejected, while a markup of 100 is accepted.
      string mensagem = "";

      // Margem allows 4 decimal places and stays below 100, with 99.9999 as the upper limit.
      if (Util.ConsistirNum(codigo, 4, 0, 99.9999m) != "") mensagem = "Margem inválida. " + codigo + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirPercentual(string valor)
    {
      // This check is used for all nine expense fields, and each failure adds its own line. For
      // example, two out-of-range values give two "Percentual inválido" lines.
      string mensagem = "";

      // Each expense percentage allows 4 decimal places, from 0 to 100. Their sum is not limited.
      if (Util.ConsistirNum(valor, 4, 0, 100) != "") mensagem = "Percentual inválido. " + valor + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirValor(string valor)
    {
      // Follows the same pattern as the other numeric checks, with the widest range and the most
      // decimal places of them.
      string mensagem = "";

      // Amount check with 8 decimal places, up to 999999999.
      if (Util.ConsistirNum(valor, 8, 0, 999999999) != "") mensagem = "Valor inválido. " + valor + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static string ConsistirCabecalho(string valor)
    {
      // Used for all nine Cab fields, with one message line for each header that fails.
      string mensagem = "";

      // Column headers are limited to 16 characters.
      if (Util.ConsistirAlfa(valor, 16) != "") mensagem = "Cabeçalho inválido. " + valor + Environment.NewLine;

      return mensagem;
    }
    //----------------------------------------------------------------------------
    public static void Parametrizar(SqlCommand command, RegraQualidade regra)
    {

      // Clears any existing parameters first so the command can be reused for another rule.
      command.Parameters.Clear();

      // These names match the ones used in the insert and update statements, so either statement's
      // text can run with this parameter set.
      command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
      command.Parameters.Add(new SqlParameter("@Ordem", regra.Ordem));
      command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
      command.Parameters.Add(new SqlParameter("@Base", regra.Base));
      command.Parameters.Add(new SqlParameter("@Markup", regra.Markup));
      command.Parameters.Add(new SqlParameter("@Margem", regra.Margem));
      command.Parameters.Add(new SqlParameter("@Comissao", regra.Comissao));
      command.Parameters.Add(new SqlParameter("@CustoFixo", regra.CustoFixo));
      command.Parameters.Add(new SqlParameter("@IPI", regra.IPI));
      command.Parameters.Add(new SqlParameter("@ICMS", regra.ICMS));
      command.Parameters.Add(new SqlParameter("@ST", regra.ST));
      command.Parameters.Add(new SqlParameter("@MVA", regra.MVA));
      command.Parameters.Add(new SqlParameter("@PIS", regra.PIS));
      command.Parameters.Add(new SqlParameter("@COFINS", regra.COFINS));
      command.Parameters.Add(new SqlParameter("@Outros", regra.Outros));
      command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
      // CodTributacaoLista is fixed to "*" here too, regardless of what the rule object holds.
      command.Parameters.Add(new SqlParameter("@CodTributacaoLista", "*"));
      command.Parameters.Add(new SqlParameter("@NCMLista", regra.NCMLista));
      command.Parameters.Add(new SqlParameter("@CategoriaLista", regra.CategoriaLista));
      command.Parameters.Add(new SqlParameter("@ProdutoLista", regra.ProdutoLista));
      command.Parameters.Add(new SqlParameter("@FornecedorLista", regra.FornecedorLista));
      command.Parameters.Add(new SqlParameter("@EstadoOrigemLista", regra.EstadoOrigemLista));
      command.Parameters.Add(new SqlParameter("@EstadoDestinoLista", regra.EstadoDestinoLista));
      command.Parameters.Add(new SqlParameter("@GrupoPrecoLista", regra.GrupoPrecoLista));
      command.Parameters.Add(new SqlParameter("@CabComissao", regra.CabComissao));
      command.Parameters.Add(new SqlParameter("@CabCustoFixo", regra.CabCustoFixo));
      command.Parameters.Add(new SqlParameter("@CabIPI", regra.CabIPI));
      command.Parameters.Add(new SqlParameter("@CabICMS", regra.CabICMS));
      command.Parameters.Add(new SqlParameter("@CabST", regra.CabST));
      command.Parameters.Add(new SqlParameter("@CabMVA", regra.CabMVA));
      command.Parameters.Add(new SqlParameter("@CabPIS", regra.CabPIS));
      command.Parameters.Add(new SqlParameter("@CabCOFINS", regra.CabCOFINS));
      command.Parameters.Add(new SqlParameter("@CabOutros", regra.CabOutros));
    }
    //----------------------------------------------------------------------------
    public static string GetQuery()
    {
      // Returns only the SQL text, and running it is up to the caller. The query lists Codigo and
      // Nome of all rules, sorted by Codigo.
      string textoSql = "";

      textoSql += " select  ";
      textoSql += "   Codigo, ";
      textoSql += "   Nome ";
      textoSql += " from RegrasQualidade ";
      textoSql += " order by Codigo ";

      return textoSql;
    }
    //----------------------------------------------------------------------------
    public static void Integrar(MV nota)
    {

      // Running totals across all items. somaDespesas adds each item's value times its Qualidade
      // percentage, and somaValor adds the plain values.
      decimal somaDespesas = 0;
      decimal somaValor = 0;

      try
      {
        // An exception from any item stops the loop. The note's Qualidade is then not updated, and
        // items after the failing one keep their earlier values.
        foreach (MVItem item in nota.Itens)
        {
          // Each item's Qualidade is computed first, because the note total below is built from
          // those per-item values.
          RegraQualidadeDAL.Integrar(nota, item);

          // Qualidade is a percentage, so dividing by 100 turns it into an amount of money. For
          // example, Qualidade 10 on Valor 200 adds 20.
          somaDespesas += (item.Qualidade * item.Valor / 100);
          somaValor += item.Valor;
        }

        // The value is reset before the zero check, so a note whose items total 0 ends with 0
        // rather than an earlier value.
        nota.Qualidade = 0;
        if (somaValor != 0)
        {
          // The note's Qualidade is weighted by item value. Example: item A has Valor 200 and
          // Qualidade 10, item B has Valor 100 and Qualidade 40. Then somaDespesas = 20 + 40 = 60,
          // and the result is 60 / 300 * 100 = 20. When the total value is 0, the result
          // stays 0.
          nota.Qualidade = (somaDespesas / somaValor * 100);
        }
      }
      catch (Exception error)
      {
        // Errors from any item arrive here already wrapped by the item-level catch, so the message
        // carries both prefixes.
        throw new Exception("RegraQualidadeDAL - Falha na integração de nota na regra de Qualidade. \n" + error.Message);
      }
    }
    //----------------------------------------------------------------------------
    public static void Integrar(MV nota, MVItem item)
    {
      try
      {
        // A new rule object carries only the item's lookup keys into the match. Its other fields
        // come from the defaults or from the matched row.
        RegraQualidade regra = new RegraQualidade();
        // Branch and origin state come from the note's Filial, destination state from its Agente,
        // and the rest from the product. A null object along these paths throws and is wrapped
        // below.
        regra.CodNCM = item.Produto.NCM.Codigo;
        regra.CodFilial = nota.Filial.Codigo;
        regra.EstadoOrigem = nota.Filial.Estado;
        regra.EstadoDestino = nota.Agente.Estado;
        regra.CodCategoria = item.Produto.Categoria.Id;
        regra.CodProduto = item.Produto.Codigo;
        regra.GrupoPreco = item.Produto.GrupoPreco.Id;
        regra.CodFornecedor = item.Produto.CodFornecedor;

        // After this call, regra holds the matched Base, percentages and SomaDespesas, or the
        // no-match defaults. Unlike the order version, the matched Codigo is not stored on the
        // note item.
        RegraQualidadeDAL.Integrar(regra);

        // Qualidade starts at 0, so each path that skips the formula below still leaves a defined
        // value.
        item.Qualidade = 0;

        decimal qUnitario = 0;
        // A zero QuantidadeReal leaves the unit price at 0. The margin is then skipped and stays
        // 0, which avoids a division by zero.
        if (item.QuantidadeReal != 0)
        {
          // Valor divided by the real quantity gives a unit price. For example, Valor 500 over
          // QuantidadeReal 5 gives 100, which is then compared with the per-unit cost.
          qUnitario = item.Valor / item.QuantidadeReal;
        }

        // The cost basis follows the matched rule. CT uses the product's Custo, UC uses
        // UltPrecoEntrada, and any other value, including the CM default, uses the item's
        // CustoMedio.
        decimal rCustoAux = item.CustoMedio;
        // These are separate ifs, but Base holds a single value, so at most one of the two
        // overrides applies.
        if (regra.Base == "CT")
        {
          rCustoAux = item.Produto.Custo;
        }
        if (regra.Base == "UC")
        {
          rCustoAux = item.Produto.UltPrecoEntrada;
        }

        if (qUnitario != 0)
        {
          // Margin as a percentage of the unit price, after cost and the rule's expenses. Example:
          // unit price 100, cost 60, SomaDespesas 25 gives (100 - 60 - 25) / 100 * 100 = 15. The
          // result can be negative when cost plus expenses exceed the price.
          item.Qualidade = ((qUnitario - rCustoAux - (qUnitario * regra.SomaDespesas / 100)) / qUnitario * 100);
        }
      }
      catch (Exception error)
      {
        throw new Exception("RegraQualidadeDAL - Falha na integração de item de nota na regra de Qualidade. \n" + error.Message);
      }
    }
    //----------------------------------------------------------------------------
    public static void Integrar(Pedido pedido)
    {
      // Any item failure aborts the whole order and is wrapped with the order prefix.
      try
      {
        // Only the items are updated here. No order-level Qualidade is computed, unlike in
        // Integrar(MV).
        foreach (PedidoItem item in pedido.Itens)
        {
          RegraQualidadeDAL.Integrar(pedido, item);
        }
      }
      catch (Exception error)
      {
        throw new Exception("RegraQualidadeDAL - Falha na integração de pedido na regra de Qualidade. \n" + error.Message);
      }
    }
    //----------------------------------------------------------------------------
    public static void Integrar(Pedido pedido, PedidoItem item)
    {
      try
      {
        // Uses the same key mapping as the note-item version: Filial for branch and origin state,
        // Agente for destination state, and product fields for the rest.
        RegraQualidade regra = new RegraQualidade();
        regra.CodNCM = item.Produto.NCM.Codigo;
        regra.CodFilial = pedido.Filial.Codigo;
        regra.EstadoOrigem = pedido.Filial.Estado;
        regra.EstadoDestino = pedido.Agente.Estado;
        regra.CodCategoria = item.Produto.Categoria.Id;
        regra.CodProduto = item.Produto.Codigo;
        regra.GrupoPreco = item.Produto.GrupoPreco.Id;
        regra.CodFornecedor = item.Produto.CodFornecedor;

        // Fills regra with the first matching rule, or with the defaults of Codigo "", base CM and
        // zero percentages.
        RegraQualidadeDAL.Integrar(regra);

        // For orders, the matched rule code is stored on the item. It is "" when no rule matched.
        item.CodRegraQualidade = regra.Codigo;

        // The reset ensures that a zero quantity, or a failure before the formula, does not leave
        // an earlier value in place.
        item.Qualidade = 0;

        decimal qUnitario = 0;
        // A zero QReal keeps the item's Qualidade at 0 and avoids dividing by zero.
        if (item.QReal != 0)
        {
          // For example, Valor 300 and QReal 4 give a unit price of 75.
          qUnitario = item.Valor / item.QReal;
        }

        // CustoMedio is taken from the order item itself. Bases CT and UC take their cost from the
        // product instead.
        decimal rCustoAux = item.CustoMedio;
        if (regra.Base == "CT")
        {
          rCustoAux = item.Produto.Custo;
        }
        if (regra.Base == "UC")
        {
          rCustoAux = item.Produto.UltPrecoEntrada;
        }

        if (qUnitario != 0)
        {
          // Same formula as for note items. With unit price 75, cost 50 and SomaDespesas 10, the
          // result is (75 - 50 - 7.5) / 75 * 100 = 23.333...
          item.Qualidade = ((qUnitario - rCustoAux - (qUnitario * regra.SomaDespesas / 100)) / qUnitario * 100);
        }
      }
      catch (Exception error)
      {
        throw new Exception("RegraQualidadeDAL - Falha na integração de item de pedido na regra de Qualidade. \n" + error.Message);
      }
    }
    //----------------------------------------------------------------------------
    public static RegraQualidade Integrar(Produto produto)
    {
      // Only the product-side fields are set here. Branch and both states are left as the new
      // object holds them, so rules that restrict those lists may not match.
      RegraQualidade regra = new RegraQualidade();
      // regra is declared outside the try so it can be returned. A null NCM, Categoria or
      // GrupoPreco on the product throws and is wrapped below.
      try
      {
        // Only these five product keys feed the match.
        regra.CodNCM = produto.NCM.Codigo;
        regra.CodCategoria = produto.Categoria.Id;
        regra.CodProduto = produto.Codigo;
        regra.GrupoPreco = produto.GrupoPreco.Id;
        regra.CodFornecedor = produto.CodFornecedor;

        // The returned rule carries the matched percentages and SomaDespesas, or the no-match
        // defaults.
        RegraQualidadeDAL.Integrar(regra);
      }
      catch (Exception error)
      {
        throw new Exception("RegraQualidadeDAL - Falha na integração de produto simples na regra de Qualidade. \n" + error.Message);
      }

      // Codigo is "" in the returned rule when nothing matched.
      return regra;
    }
    //----------------------------------------------------------------------------
    public static void Integrar(RegraQualidade regra)
    {
      // The first rule that matches wins. For each dimension, a rule matches if its
      // comma-separated list holds the item's value or the list is exactly '*' (trailing spaces
      // trimmed). Ties are broken by Ordem, then Codigo, so a lower Ordem has priority.
      // string_split does not trim, so list entries written with spaces after the commas will not
      // match.
      string textoSql = @"
      select top 1 
      Codigo, 
      Base,
      Markup, 
      Margem, 
      Comissao, 
      CustoFixo, 
      IPI, 
      ICMS, 
      ST, 
      MVA, 
      PIS, 
      COFINS, 
      Outros 
      from RegrasQualidade 

      where (@Filial in (select value from string_split(FilialLista, ','))    or (RTRIM(FilialLista) = '*')) 
        and (@NCM in (select value from string_split(NCMLista, ','))    or (RTRIM(NCMLista) = '*'))  
        and (@Categoria in (select value from string_split(CategoriaLista, ','))    or (RTRIM(CategoriaLista) = '*')) 
        and (@Produto in (select value from string_split(ProdutoLista, ','))    or (RTRIM(ProdutoLista) = '*')) 
        and (@Fornecedor in (select value from string_split(FornecedorLista, ','))    or (RTRIM(FornecedorLista) = '*')) 
        and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))    or (RTRIM(EstadoOrigemLista) = '*')) 
        and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ','))    or (RTRIM(EstadoDestinoLista) = '*')) 
        and (@GrupoPreco in (select value from string_split(GrupoPrecoLista, ','))    or (RTRIM(GrupoPrecoLista) = '*')) 

      order by RegrasQualidade.Ordem, RegrasQualidade.Codigo ";

      // For example, rule A has Ordem 10, FilialLista '01,02' and every other list '*', and rule B
      // has Ordem 20 with all lists '*'. An item from branch 02 matches both, and A is returned
      // for its lower Ordem. An item from branch 03 matches only B.
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {

        // As in Ler, Open is outside the try, so a connection failure is not wrapped.
        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;

        try
        {
          // The defaults are reset before the query so a reused RegraQualidade never keeps an
          // earlier rule's values. When nothing matches, the result is Codigo "", base CM and
          // every percentage 0, which makes SomaDespesas 0.
          regra.Codigo = "";
          regra.Base = "CM";
          regra.Markup = 0;
          regra.Margem = 0;
          regra.Comissao = 0;
          regra.CustoFixo = 0;
          regra.IPI = 0;
          regra.ICMS = 0;
          regra.ST = 0;
          regra.MVA = 0;
          regra.PIS = 0;
          regra.COFINS = 0;
          regra.Outros = 0;


          command.CommandText = textoSql;

          // The command is new, so Clear leaves the list empty before the eight lookup keys are
          // added.
          command.Parameters.Clear();

          // There is one parameter for each list column in the where clause. Each SQL type is
          // inferred from the .NET type of the value passed in.
          command.Parameters.Add(new SqlParameter("@Filial", regra.CodFilial));
          command.Parameters.Add(new SqlParameter("@NCM", regra.CodNCM));
          command.Parameters.Add(new SqlParameter("@Categoria", regra.CodCategoria));
          command.Parameters.Add(new SqlParameter("@Produto", regra.CodProduto));
          command.Parameters.Add(new SqlParameter("@Fornecedor", regra.CodFornecedor));
          command.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem));
          command.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino));
          command.Parameters.Add(new SqlParameter("@GrupoPreco", regra.GrupoPreco));

          using (SqlDataReader reader = command.ExecuteReader())
          {

            // Because of "top 1", this loop runs at most once. With no row it leaves the defaults
            // above in place.
            while (reader.Read())
            {

              // Codigo and Base replace the defaults only when a row was read.
              regra.Codigo = reader["Codigo"].ToString();
              regra.Base = reader["Base"].ToString();
              // A NULL percentage reads as "" and makes Parse throw. This ends in the wrapped
              // exception below, possibly after some of the defaults above were already
              // overwritten.
              regra.Markup = decimal.Parse(reader["Markup"].ToString());
              regra.Margem = decimal.Parse(reader["Margem"].ToString());
              regra.Comissao = decimal.Parse(reader["Comissao"].ToString());
              regra.CustoFixo = decimal.Parse(reader["CustoFixo"].ToString());
              regra.IPI = decimal.Parse(reader["IPI"].ToString());
              regra.ICMS = decimal.Parse(reader["ICMS"].ToString());
              regra.ST = decimal.Parse(reader["ST"].ToString());
              regra.PIS = decimal.Parse(reader["PIS"].ToString());
              regra.COFINS = decimal.Parse(reader["COFINS"].ToString());
              regra.MVA = decimal.Parse(reader["MVA"].ToString());
              regra.Outros = decimal.Parse(reader["Outros"].ToString());
            }
          }

          // SomaDespesas is the sum of the nine expense percentages. Markup and Margem are not
          // included. Example: Comissao 5, ICMS 12, PIS 1.65, COFINS 7.6 and the rest 0 give
          // 26.25.
          regra.SomaDespesas = regra.Comissao + regra.CustoFixo + regra.IPI + regra.ICMS + regra.ST + regra.PIS + regra.COFINS + regra.MVA + regra.Outros;
        }
        catch (Exception error)
        {
          // Every failure, from the query or from parsing, leaves with this matching prefix and
          // the inner message on a new line.
          throw new Exception("RegraQualidadeDAL - Falha na integração de Qualidade. \n" + error.Message);
        }
      }
    }
    //----------------------------------------------------------------------------
  }
}
