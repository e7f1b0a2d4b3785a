/*
 * Reads and writes rows of the NCMEstados table, each keyed by an NCM code plus an origin state
 * and a destination state, and carrying the Convenio, AliquotaInterna, MVA and PercReducao values.
 * Each public method opens its own SqlConnection from RegraNegocio.Conexao, except the Incluir
 * overload that takes a SqlCommand, which runs on the caller's connection and transaction. Inserts
 * and updates are validated by Consistir first. Single-row inserts, updates and deletes also check
 * Existe and then write a LoggDAL.Incluir entry. Database errors are rethrown as a new Exception
 * whose message starts with the class name and appends the original message.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo._Util;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
   /// <summary>
   /// Holds no fields and has only static members, so each call depends only on its arguments and
   /// the connection string.
   /// </summary>
   public class NCMEstadoDAL
   {
      /// <summary>
      /// Looks up the row whose key matches the NCM and states already set on ncm. When found, it
      /// overwrites all seven properties of that same object and returns an empty string. When not
      /// found, it returns a message naming the NCM and leaves ncm unchanged.
      /// </summary>
      public static string Ler(NCMEstado ncm)
      {
         string flag = "";

         // Declared outside the try so the finally block can close it even when ExecuteReader or a
         // parse fails.
         SqlDataReader? reader = null;

         using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
         {
            connection.Open();

            SqlCommand command = connection.CreateCommand();
            command.Connection = connection;

            try
            {
               string comandoSql = @"select top 1 
      NCM, 
      EstadoOrigem, 
      EstadoDestino, 
      Convenio, 
      AliquotaInterna,  
      MVA,
      PercReducao
 from NCMEstados
where NCM = @NCM
  and EstadoOrigem = @EstadoOrigem
  and EstadoDestino = @EstadoDestino";

               command.CommandText = comandoSql;

               command.Parameters.Clear();
               command.Parameters.Add(new SqlParameter("@NCM", ncm.CodNCM));
               command.Parameters.Add(new SqlParameter("@EstadoOrigem", ncm.CodEstadoOrigem));
               command.Parameters.Add(new SqlParameter("@EstadoDestino", ncm.CodEstadoDestino));

               reader = command.ExecuteReader();

               // Because of "top 1" the loop runs at most once, and achei is what tells a miss
               // apart from a hit.
               bool achei = false;

               while (reader.Read())
               {
                  achei = true;

                  ncm.CodNCM = reader["NCM"].ToString();
                  ncm.CodEstadoOrigem = reader["EstadoOrigem"].ToString();
                  ncm.CodEstadoDestino = reader["EstadoDestino"].ToString();
                  // Convenio is trimmed here, while the three key columns are copied exactly as
                  // read.
                  ncm.Convenio = reader["Convenio"].ToString().Trim();
                  // A value that decimal.Parse rejects is caught below and reported as a read
                  // failure, and ncm may by then be partly overwritten.
                  ncm.AliquotaInterna = decimal.Parse(reader["AliquotaInterna"].ToString());
                  ncm.MVA = decimal.Parse(reader["MVA"].ToString());
                  ncm.PercReducao = decimal.Parse(reader["PercReducao"].ToString());
               }

               if (!achei)
               {
                  flag = "Não existe NCM Estado " + ncm.CodNCM;
               }

            }
            catch (Exception objErro)
            {
               throw new Exception("NCMEstadoDAL - Falha na leitura de NCM Estado. \n" + objErro.Message);
            }
            finally
            {
               if (reader != null) reader.Close();
            }

            return flag;
         }
      }

      /// <summary>
      /// Counts the rows with the given key and returns true when the count is nonzero. Each part
      /// of the key is trimmed before binding. A null argument fails in Trim inside the try and is
      /// reported like a database error.
      /// </summary>
      public static bool Existe(string codigo, string estadoOrigem, string estadoDestino)
      {
         bool flag = true;
         using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
         {
            connection.Open();
            SqlCommand command = connection.CreateCommand();
            command.Connection = connection;
            try
            {
               string comandoSql = "";
               comandoSql += " select count(*)  ";
               comandoSql += "   from NCMEstados ";
               comandoSql += "  where NCM = @NCM ";
               comandoSql += "    and EstadoOrigem = @EstadoOrigem ";
               comandoSql += "    and EstadoDestino = @EstadoDestino ";

               command.CommandText = comandoSql;

               command.Parameters.Clear();

               command.Parameters.Add(new SqlParameter("@NCM", codigo.Trim()));
               command.Parameters.Add(new SqlParameter("@EstadoOrigem", estadoOrigem.Trim()));
               command.Parameters.Add(new SqlParameter("@EstadoDestino", estadoDestino.Trim()));
               // count(*) comes back as a boxed int, so the direct cast holds.
               int nResultado = (int) command.ExecuteScalar();

               if (nResultado == 0)
               {
                  flag = false;
               }
            }
            catch (Exception objErro)
            {
               throw new Exception("NCMEstadoDAL - Falha na leitura rápida de NCM estado. \n" + objErro.Message);
            }

            return flag;
         }
      }

      /// <summary>
      /// Inserts one row. Validation messages and an existing key both throw here instead of being
      /// returned. No explicit transaction is used, so the insert stands on its own before the log
      /// entry is written. Returns an empty string on success.
      /// </summary>
      public static string Incluir(NCMEstado ncm)
      {
         string flag = Consistir(ncm);
         if (!flag.Equals(""))
         {
            throw new Exception("NCMEstadoDAL - Erros detectados.\n" + flag);
         }

         // Existe opens its own connection, so this check and the insert below are separate round
         // trips.
         if (Existe(ncm.CodNCM, ncm.CodEstadoOrigem, ncm.CodEstadoDestino))
         {
            throw new Exception("NCMEstadoDAL - Já existe a NCM Estado.");
         }

         using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
         {
            using (SqlCommand command = connection.CreateCommand())
            {
               connection.Open();

               try
               {
                  // The command overload sets the SQL text and all parameters on this command.
                  Incluir(ncm, command);

                  // If this logging call throws, the row already inserted stays, since no
                  // transaction links the two steps.
                  LoggDAL.Incluir("NCMEstado", ncm.CodNCM, "INCL", "");
               }
               catch (Exception objErro)
               {
                  throw new Exception("NCMEstadoDAL - Falha na inclusão de NCM Estado. \n" + objErro.Message);
               }

               return "";
            }
         }
      }

      // Trata exclusão/inclusão da coleção em uma única transação.
      public static string Incluir(string codNCM, List<NCMEstado> ncms)
      {
         // Consistências antes de qualquer acesso ao banco.
         foreach (var i in ncms)
         {
            // Every item is checked before any connection opens, so one invalid item throws with
            // nothing deleted. Only the first invalid item's messages are reported.
            string msg = Consistir(i);
            if (!msg.Equals(""))
            {
               throw new Exception("NCMEstadoDAL - Erros detectados.\n" + msg);
            }
         }

         using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
         {
            connection.Open();
            // The delete and all inserts share this transaction. Any exception leaves the using
            // blocks before Commit, and disposing an uncommitted SqlTransaction rolls it back. So
            // the NCM's rows are either fully replaced or left as they were.
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
               using (SqlCommand command = connection.CreateCommand())
               {
                  command.Transaction = transaction;

                  // Exclui a coleção atual.
                  try
                  {
                     // Removes every row of codNCM whatever its states, before the new items go
                     // in. An empty list therefore just clears that NCM's rows.
                     command.CommandText = @" delete from NCMEstados where NCM = @NCM ";
                     // Parametrizar clears this parameter on the first insert, so reusing the
                     // command does not bind @NCM twice.
                     command.Parameters.Add(new SqlParameter("@NCM", codNCM));
                     command.ExecuteNonQuery();
                  }
                  catch (Exception objErro)
                  {
                     throw new Exception("NCMEstadoDAL - Falha na exclusão de coleção de NCM estado. \n" + objErro.Message);
                  }

                  // Inclui a nova coleção.
                  try
                  {
                     // Each item is inserted with its own CodNCM, not with codNCM.
                     foreach (var i in ncms)
                     {
                        Incluir(i, command);
                     }

                     // One log entry covers the whole collection, with a fixed key in place of an
                     // NCM code. It runs before Commit, so if it throws, the replacement is rolled
                     // back.
                     LoggDAL.Incluir("NCMEstado", "Coleção", "INCL", "");
                  }
                  catch (Exception objErro)
                  {
                     throw new Exception("NCMEstadoDAL - Falha na inclusão de coleção de NCM Estado. \n" + objErro.Message);
                  }

                  transaction.Commit();

                  return "";
               }
            }
         }
      }

      // A classe chamadora controla a transação!!!!!!!
      public static string Incluir(NCMEstado ncm, SqlCommand command)
      {
         // Runs the insert on the caller's command, so it opens no connection, does no validation
         // and does no duplicate check. A duplicate key fails at the database and is rethrown
         // wrapped. The command's text and parameters are overwritten. Returns an empty string or
         // throws.
         try
         {
            string comandoSql = @"insert into NCMEstados ( 
     NCM, 
     EstadoOrigem, 
     EstadoDestino, 
     Convenio, 
     AliquotaInterna, 
     MVA,
     PercReducao
) values ( 
     @NCM, 
     @EstadoOrigem, 
     @EstadoDestino, 
     @Convenio, 
     @AliquotaInterna, 
     @MVA,
     @PercReducao
) ";

            command.CommandText = comandoSql;

            Parametrizar(command, ncm);

            command.ExecuteNonQuery();
         }
         catch (Exception objErro)
         {
            throw new Exception("NCMEstadoDAL - Falha na inclusão de NCM Estado. \n" + objErro.Message);
         }

         return "";
      }

      /// <summary>
      /// Updates the four value columns of an existing row. Unlike Incluir, a validation failure or
      /// a missing row comes back as a message rather than an exception, while database errors
      /// still throw. The key columns appear only in the where clause, so a key cannot be changed
      /// here.
      /// </summary>
      public static string Alterar(NCMEstado ncm)
      {
         // Consistência
         string flag = Consistir(ncm);
         if (!flag.Equals(""))
         {
            return flag;
         }

         if (!Existe(ncm.CodNCM, ncm.CodEstadoOrigem, ncm.CodEstadoDestino))
         {
            return "Não existe.";
         }

         using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
         {
            using (SqlCommand command = connection.CreateCommand())
            {
               connection.Open();

               try
               {
                  string comandoSql = "";
                  comandoSql += " update NCMEstados set ";
                  comandoSql += " Convenio = @Convenio, ";
                  comandoSql += " AliquotaInterna = @AliquotaInterna,  ";
                  comandoSql += " MVA = @MVA, ";
                  comandoSql += " PercReducao = @PercReducao ";
                  comandoSql += " where NCM = @NCM ";
                  comandoSql += "   and EstadoOrigem = @EstadoOrigem ";
                  comandoSql += "   and EstadoDestino = @EstadoDestino ";

                  command.CommandText = comandoSql;
                  command.Connection = connection;

                  Parametrizar(command, ncm);
                  command.ExecuteNonQuery();

                  LoggDAL.Incluir("NCMEstado", ncm.CodNCM, "ALTE", "");
               }
               catch (Exception objErro)
               {
                  throw new Exception("NCMEstadoDAL - Falha na alteração de NCMEstado. \n" + objErro.Message);
               }

               // flag is always empty at this point, because a non-empty one was returned earlier.
               return flag;
            }
         }
      }

      /// <summary>
      /// Deletes one row by its full key without validating the other fields. Returns "Não existe."
      /// when Existe finds no row, and an empty string after the delete.
      /// </summary>
      public static string Excluir(NCMEstado ncm)
      {
         string flag = "";

         if (!Existe(ncm.CodNCM, ncm.CodEstadoOrigem, ncm.CodEstadoDestino))
         {
            return "Não existe.";
         }

         using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
         {
            using (SqlCommand command = connection.CreateCommand())
            {
               connection.Open();

               try
               {
                  // The key values are bound here as they are, while Existe trimmed them for its
                  // check.
                  command.CommandText = @" delete from NCMEstados where NCM = @NCM and EstadoOrigem = @EstadoOrigem and EstadoDestino = @EstadoDestino ";

                  command.Parameters.Add(new SqlParameter("@NCM", ncm.CodNCM));
                  command.Parameters.Add(new SqlParameter("@EstadoOrigem", ncm.CodEstadoOrigem));
                  command.Parameters.Add(new SqlParameter("@EstadoDestino", ncm.CodEstadoDestino));
                  command.ExecuteNonQuery();

                  LoggDAL.Incluir("NCMEstado", ncm.CodNCM, "EXCL", "");
               }
               catch (Exception objErro)
               {
                  throw new Exception("NCMEstadoDAL - Falha na exclusão de NCM. \n" + objErro.Message);
               }

               return flag;
            }
         }

      }

      /// <summary>
      /// Runs every field check and concatenates the messages, so all problems are reported
      /// together, and an empty result means the object is valid. For example, an unknown
      /// destination state plus a rejected MVA gives two lines, one from each helper.
      /// </summary>
      public static string Consistir(NCMEstado ncm)
      {
         string flag = "";
         flag += ConsistirNCM(ncm.CodNCM);
         flag += ConsistirEstadoOrigem(ncm.CodEstadoOrigem);
         flag += ConsistirEstadoDestino(ncm.CodEstadoDestino);
         flag += ConsistirConvenio(ncm.Convenio);
         // The numeric fields are turned into text with ToString before the Util checks.
         flag += ConsistirAliquota(ncm.AliquotaInterna.ToString());
         flag += ConsistirMVA(ncm.MVA.ToString());
         flag += ConsistirPercReducao(ncm.PercReducao.ToString());

         return flag;
      }

      /// <summary>
      /// Each Consistir helper returns one message ending in Environment.NewLine, or an empty
      /// string when the value passes. This one checks the code against NCMDAL.Existe.
      /// </summary>
      public static string ConsistirNCM(string x)
      {
         string flag = "";
         if (!NCMDAL.Existe(x)) flag += "NCM inválida. " + x + Environment.NewLine;
         return flag;
      }

      public static string ConsistirEstadoOrigem(string x)
      {
         string flag = "";
         // Origin and destination are checked against the same EstadoDAL.Existe and differ only in
         // the message.
         if (!EstadoDAL.Existe(x)) flag += "Estado de origem inválido. " + x + Environment.NewLine;
         return flag;
      }

      public static string ConsistirEstadoDestino(string x)
      {
         string flag = "";
         if (!EstadoDAL.Existe(x)) flag += "Estado de destino inválido. " + x + Environment.NewLine;
         return flag;
      }

      public static string ConsistirConvenio(string x)
      {
         string flag = "";
         // Any non-empty result from Util.ConsistirFaixa against NCMEstado.ConveniosValidos counts
         // as invalid. Its detail text is replaced by this fixed message.
         if (!Util.ConsistirFaixa(x, NCMEstado.ConveniosValidos).Equals("")) flag += "Convênio inválido. " + x + Environment.NewLine;
         return flag;
      }

      public static string ConsistirAliquota(string x)
      {
         string flag = "";
         // The three numeric helpers pass identical Util.ConsistirNum arguments, so changing the
         // accepted range for one field means editing only that field's helper.
         if (!Util.ConsistirNum(x, 2, 0, 50).Equals("")) flag += "Alíquota interna inválida. " + x + Environment.NewLine;
         return flag;
      }

      public static string ConsistirMVA(string x)
      {
         string flag = "";
         if (!Util.ConsistirNum(x, 2, 0, 50).Equals("")) flag += "MVA inválida. " + x + Environment.NewLine;
         return flag;
      }

      public static string ConsistirPercReducao(string x)
      {
         string flag = "";
         if (!Util.ConsistirNum(x, 2, 0, 50).Equals("")) flag += "Percentual de redução inválido. " + x + Environment.NewLine;
         return flag;
      }

      // Monta a coleção de estados de uma NCM.
      public static List<NCMEstado> GetLista(string codNCM)
      {
         // Returns one NCMEstado per stored row of codNCM, in whatever order the query yields,
         // since there is no order by. An NCM with no rows gives an empty list rather than null.
         List<NCMEstado> lista = new List<NCMEstado>();

         try
         {
            string comandoSql =
@"select 
    EstadoOrigem,
    EstadoDestino,
    Convenio,
    AliquotaInterna,
    MVA,
    PercReducao
 from NCMEstados
where NCM = @NCM";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
               using (SqlCommand command = connection.CreateCommand())
               {

                  command.CommandText = comandoSql;

                  command.Parameters.Clear();
                  command.Parameters.Add(new SqlParameter("@NCM", codNCM));

                  connection.Open();

                  using (SqlDataReader? reader = command.ExecuteReader())
                  {

                     if (reader != null)
                     {
                        while (reader.Read())
                        {
                           NCMEstado ncm = new NCMEstado();

                           // The NCM column is not selected, so each item takes codNCM from the
                           // argument.
                           ncm.CodNCM = codNCM;
                           ncm.CodEstadoOrigem = reader["EstadoOrigem"].ToString();
                           ncm.CodEstadoDestino = reader["EstadoDestino"].ToString();
                           ncm.Convenio = reader["Convenio"].ToString().Trim();
                           ncm.AliquotaInterna = decimal.Parse(reader["AliquotaInterna"].ToString());
                           ncm.MVA = decimal.Parse(reader["MVA"].ToString());
                           ncm.PercReducao = decimal.Parse(reader["PercReducao"].ToString());

                           lista.Add(ncm);
                        }
                     }
                  }

                  return lista;
               }
            }
         }
         catch (Exception objErro)
         {
            throw new Exception("NCMEstadoDAL Falha na leitura de coleção de NCMEstado.\n" + objErro.Message);
         }
      }

      /// <summary>
      /// Clears any existing parameters first, which is what lets the collection insert reuse one
      /// command after its delete. It then binds all seven names that both the insert and the
      /// update use. The state codes are trimmed, NCM and Convenio are bound as they are, and a
      /// null state code throws in Trim.
      /// </summary>
      private static void Parametrizar(SqlCommand command, NCMEstado ncm)
      {
         command.Parameters.Clear();
         command.Parameters.Add(new SqlParameter("@NCM", ncm.CodNCM));
         command.Parameters.Add(new SqlParameter("@EstadoOrigem", ncm.CodEstadoOrigem.Trim()));
         command.Parameters.Add(new SqlParameter("@EstadoDestino", ncm.CodEstadoDestino.Trim()));
         command.Parameters.Add(new SqlParameter("@Convenio", ncm.Convenio));
         command.Parameters.Add(new SqlParameter("@AliquotaInterna", ncm.AliquotaInterna));
         command.Parameters.Add(new SqlParameter("@MVA", ncm.MVA));
         command.Parameters.Add(new SqlParameter("@PercReducao", ncm.PercReducao));
      }
   }
}
