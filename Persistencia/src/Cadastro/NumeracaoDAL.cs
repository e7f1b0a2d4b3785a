/*
 * Hands out the next numbering values for a Finalidade, Filial and SerieEspecie key kept in the
 * Numeracoes table. Get checks the Finalidade and Tipo codes. It then locks and reads the key's
 * row inside one transaction, writes back the Util.Aproximar forms of its Numero and Codigo, and
 * returns the caller's object filled with the values read. When the key has no row, a row starting
 * at 1 is inserted and the object comes back unchanged. Any failure is rethrown as a single
 * exception with the original message appended.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;

namespace Persistencia.Cadastro
{
   /// <summary>
   /// Issues sequential numbers and codes per Finalidade, Filial and SerieEspecie.
   /// </summary>
   public class NumeracaoDAL
   {
      /// <summary>
      /// Finalidade and Tipo are validated first. Then, in one transaction, the current Numero and
      /// Codigo are read and the Util.Aproximar results are written back. The returned object holds
      /// the values read before the update. On first use, a row is inserted instead.
      /// </summary>
      public static Numeracao Get(Numeracao numeracao)
      {
         // Consistences.
         if (!Util.ConsistirFaixa(numeracao.Finalidade, Numeracao.FinalidadesValidas).Equals(""))
         {
            // A non-empty result from Util.ConsistirFaixa rejects the value, and the call stops
            // here before any connection is opened.
            throw new Exception("Finalidade inválida");
         }

         if (!Util.ConsistirFaixa(numeracao.Tipo, Numeracao.TiposValidos).Equals(""))
         {
            throw new Exception("Tipo de numeração inválido.");
         }

         using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
         {
            connection.Open();
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
               using (SqlCommand command = connection.CreateCommand())
               {
                  // SqlClient will not run a command on a connection with an open local
                  // transaction unless the command is enlisted in that transaction, so this must
                  // be set before ExecuteReader.
                  command.Transaction = transaction;

                  // The reader is declared outside the try so that the finally block can close it
                  // whichever step fails.
                  SqlDataReader? dataReader = null;

                  try
                  {
                     string comandoSql = "";
                     comandoSql += " select top 1 ";
                     comandoSql += " Codigo, ";
                     comandoSql += " Numero ";
                     // UPDLOCK with HOLDLOCK keeps an update lock on the row, or on the empty key
                     // range, until the transaction ends. Two callers therefore cannot read the
                     // same Numero, and a second caller cannot insert the same key while the first
                     // is between its read and its insert.
                     comandoSql += " from Numeracoes with (updlock, holdlock) ";
                     comandoSql += " where Finalidade = @Finalidade ";
                     comandoSql += "   and Filial     = @Filial ";
                     comandoSql += "   and SerieEspecie = @SerieEspecie ";

                     command.CommandText = comandoSql;

                     command.Connection = connection;

                     command.Parameters.Clear();
                     command.Parameters.Add(new SqlParameter("@Finalidade", numeracao.Finalidade));
                     command.Parameters.Add(new SqlParameter("@Filial", numeracao.Filial));
                     command.Parameters.Add(new SqlParameter("@SerieEspecie", numeracao.SerieEspecie));

                     dataReader = command.ExecuteReader();

                     bool achouRegistro = false;

                     // Because of top 1, the loop body runs at most once, and it only prepares the
                     // update, which runs after the reader closes.
                     while (dataReader.Read())
                     {
                        achouRegistro = true;

                        // numeracao receives the stored values. The advanced values go only to the
                        // table.
                        numeracao.Numero = decimal.Parse(dataReader["Numero"].ToString());
                        // Aproximar works on strings, so Numero goes through ToString and is
                        // parsed back to decimal for the decimal parameter.
                        decimal decimalNumero = decimal.Parse(Util.Aproximar(numeracao.Numero.ToString()));

                        numeracao.Codigo = dataReader["Codigo"].ToString();
                        string newCodigo = Util.Aproximar(numeracao.Codigo);

                        comandoSql = "";
                        comandoSql += " update Numeracoes set ";
                        comandoSql += " Codigo = @Codigo, ";
                        comandoSql += " Numero = @Numero ";
                        comandoSql += " where Finalidade = @Finalidade ";
                        comandoSql += "   and Filial     = @Filial ";
                        comandoSql += "   and SerieEspecie = @SerieEspecie ";

                        command.CommandText = comandoSql;

                        // The update reuses the select's command, so the old parameters are
                        // dropped and the three key parameters are added again together with the
                        // two new values.
                        command.Parameters.Clear();

                        command.Parameters.Add(new SqlParameter("@Finalidade", numeracao.Finalidade));
                        command.Parameters.Add(new SqlParameter("@Filial", numeracao.Filial));
                        command.Parameters.Add(new SqlParameter("@SerieEspecie", numeracao.SerieEspecie));

                        command.Parameters.Add(new SqlParameter("@Codigo", newCodigo));
                        command.Parameters.Add(new SqlParameter("@Numero", decimalNumero));
                     }

                     // The reader must be closed before the same connection can run the next
                     // command.
                     dataReader.Close();

                     // When a row was found, this runs the update prepared in the loop.
                     int affected = command.ExecuteNonQuery();

                     // On first use, the returned object keeps the Numero and Codigo it came with,
                     // while the new row itself starts at 1.
                     if (!achouRegistro)
                     {
                        comandoSql = "";
                        comandoSql += " insert into Numeracoes ( ";
                        comandoSql += " Empresa, ";
                        comandoSql += " Finalidade, ";
                        comandoSql += " Filial, ";
                        comandoSql += " SerieEspecie, ";
                        comandoSql += " Tipo, ";
                        comandoSql += " Alteravel, ";
                        comandoSql += " Numero, ";
                        comandoSql += " Codigo, ";
                        comandoSql += " NumeroInf, ";
                        comandoSql += " NumeroSup, ";
                        comandoSql += " CodigoInf, ";
                        comandoSql += " CodigoSup, ";
                        comandoSql += " Fiscal ";
                        comandoSql += " ) values ( ";
                        // Empresa, Tipo, Alteravel and Fiscal are fixed literals, and only the
                        // three key columns come from parameters.
                        comandoSql += " '001', ";
                        comandoSql += " @Finalidade, ";
                        comandoSql += " @Filial, ";
                        comandoSql += " @SerieEspecie, ";
                        comandoSql += " 'A', ";
                        comandoSql += " 'S', ";
                        // Numero starts at 1 and Codigo at the same value, zero-padded to the
                        // width chosen by Finalidade.
                        comandoSql += " 1, ";

                        // CAR and CAP use 10-digit codes; every other Finalidade uses 12 digits.
                        if (numeracao.Finalidade.Equals("CAR") || numeracao.Finalidade.Equals("CAP"))
                        {
                           comandoSql += " '0000000001', ";
                        }
                        else
                        {
                           comandoSql += " '000000000001', ";
                        }
                        // The new row's range runs from 1 to 999999999999.
                        comandoSql += " 1, ";
                        comandoSql += " 999999999999, ";

                        // The Codigo bounds use the same width as the starting Codigo, so for CAR
                        // the range runs from '0000000001' to '9999999999'.
                        if (numeracao.Finalidade.Equals("CAR") || numeracao.Finalidade.Equals("CAP"))
                        {
                           comandoSql += " '0000000001', ";
                           comandoSql += " '9999999999', ";
                        }
                        else
                        {
                           comandoSql += " '000000000001', ";
                           comandoSql += " '999999999999', ";
                        }

                        comandoSql += " 'N' ";
                        comandoSql += " ) ";

                        command.CommandText = comandoSql;

                        // Clearing and re-adding keeps the command's parameter list matching the
                        // three names this statement uses.
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Finalidade", numeracao.Finalidade));
                        command.Parameters.Add(new SqlParameter("@Filial", numeracao.Filial));
                        command.Parameters.Add(new SqlParameter("@SerieEspecie", numeracao.SerieEspecie));

                        command.ExecuteNonQuery();
                     }

                     // One Commit covers both the update and the first-use insert.
                     transaction.Commit();
                  }
                  catch (Exception objErro)
                  {
                     // An exception before Commit leaves the transaction uncommitted, and
                     // disposing it rolls the work back.
                     throw new Exception("NumeracaoDAL - Falha na apropriação de numeração.\n" + objErro.Message);
                  }
                  finally
                  {
                     // The reader is closed again here for the path where an exception struck
                     // before the earlier Close. Closing the connection also ends the transaction,
                     // and an uncommitted one is rolled back.
                     if (dataReader != null) dataReader.Close();
                     if (connection != null) connection.Close();
                  }

                  // This line is reached only after Commit, since the catch always rethrows.
                  return numeracao;
               }
            }
         }
      }
   }
}
