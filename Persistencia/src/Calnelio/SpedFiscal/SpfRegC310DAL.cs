/*
 * Reads and writes rows of the SpfRegC310 SQL Server table as SpfRegC310 objects, with static
 * insert, read-by-ID, update, delete, read-all and count operations. Each method opens its own
 * connection from RegraNegocio.Conexao inside using blocks, so no connection or other state is
 * shared between calls. Alterar and Excluir first call Ler to confirm the row exists and return
 * false without a second query when it does not. Rows read by Ler and LerTodos are turned into
 * objects by ParseSpfRegC310, and insert, update and delete failures are rethrown as a plain
 * Exception whose message names the table and keeps the inner message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC310DAL
    {

		/// <summary>
		/// Expects a row holding every column of the table. The numeric columns go through ToString
		/// and then long.Parse, so a DBNull there becomes an empty string and throws
		/// FormatException, while a DBNull in REG or NUM_DOC_CANC becomes an empty string, not
		/// null.
		/// </summary>
		public static SpfRegC310 ParseSpfRegC310(DataRow row)
		{
			SpfRegC310 m = new SpfRegC310()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_DOC_CANC = row["NUM_DOC_CANC"].ToString()
			};
			return m;
		}

		/// <summary>
		/// Leaves ID out of the column list so the table assigns it, and returns that new ID.
		/// </summary>
		public static long Incluir(SpfRegC310 _SpfRegC310)
		{
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    try  //Captura erro para exibir mensagem ao usuário em tratamento na Controller
                    {
                        // SCOPE_IDENTITY yields a numeric value, so the CONVERT to bigint is what
                        // lets the (long) unboxing below succeed; a boxed decimal would make that
                        // cast throw.
                        command.CommandText = @"INSERT INTO [dbo].[SpfRegC310]
					(
						[dbo].[SpfRegC310].[ID_PAI],
						[dbo].[SpfRegC310].[LINHA],
						[dbo].[SpfRegC310].[HASH],
						[dbo].[SpfRegC310].[REG],
						[dbo].[SpfRegC310].[NUM_DOC_CANC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_DOC_CANC
					);
					SELECT CONVERT(bigint, scope_identity())";
                        command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC310.ID_PAI;
                        command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC310.LINHA;
                        command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC310.HASH;
                        // A null string is sent as DBNull so the parameter still reaches the
                        // server as NULL. The declared sizes of 4 and 6 cap how many characters
                        // are sent.
                        command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC310.REG ?? DBNull.Value;
                        command.Parameters.Add("@p_NUM_DOC_CANC", SqlDbType.VarChar, 6).Value = (object)_SpfRegC310.NUM_DOC_CANC ?? DBNull.Value;
                        object id = command.ExecuteScalar();
                        return (long)id;
                    }
                    catch (System.Exception ex)
                    {
                        // Also catches a failed cast of the returned ID; only the inner message is
                        // kept, not its type or stack trace.
                        throw new System.Exception("[dbo].[SpfRegC310]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

		/// <summary>
		/// Returns null when no row has the given ID; errors from opening the connection or filling
		/// are not wrapped.
		/// </summary>
		public static SpfRegC310 Ler(long SpfRegC310ID)
		{
            SpfRegC310 regC310 = new SpfRegC310();
            DataSet ds = new DataSet();
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC310] WHERE [dbo].[SpfRegC310].[ID] = @p_ID";
                    command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC310ID;
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    adapter.Fill(ds);
                    command.Connection.Close();
                    // Fill creates Tables[0] for the SELECT even when it returns no rows, so an
                    // empty result is detected here instead of failing at the index below.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    regC310 = ParseSpfRegC310(ds.Tables[0].Rows[0]);
                    return regC310;
                }
            }
        }

		/// <summary>
		/// All columns but ID are overwritten from the object, with ID selecting the row to update.
		/// </summary>
		public static bool Alterar(SpfRegC310 _SpfRegC310)
		{
            // An object whose ID is not in the table makes the method return false rather than run
            // an UPDATE.
            if (Ler(_SpfRegC310.ID) != null)
            {
                using (var connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.Connection.Open();
                        try  //Captura erro para exibir mensagem ao usuário em tratamento na Controller
                        {
                            command.CommandText = @"UPDATE [dbo].[SpfRegC310]
					SET
						[dbo].[SpfRegC310].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC310].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC310].[HASH] = @p_HASH,
						[dbo].[SpfRegC310].[REG] = @p_REG,
						[dbo].[SpfRegC310].[NUM_DOC_CANC] = @p_NUM_DOC_CANC
					WHERE [dbo].[SpfRegC310].[ID] = @p_ID";
                            command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC310.ID;
                            command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC310.ID_PAI;
                            command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC310.LINHA;
                            command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC310.HASH;
                            command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC310.REG ?? DBNull.Value;
                            command.Parameters.Add("@p_NUM_DOC_CANC", SqlDbType.VarChar, 6).Value = (object)_SpfRegC310.NUM_DOC_CANC ?? DBNull.Value;
                            var ret = command.ExecuteNonQuery();
                            // True only when exactly one row changed. The existence check ran on a
                            // separate connection, so a row removed in between gives false here,
                            // not an exception.
                            return ret == 1;
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("[dbo].[SpfRegC310]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

		/// <summary>
		/// Same pattern as Alterar: returns false when Ler finds no row, otherwise runs the DELETE.
		/// </summary>
		public static bool Excluir(long SpfRegC310ID)
		{
            if (Ler(SpfRegC310ID) != null)
            {
                using (var connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.Connection.Open();
                        try  //Captura erro para exibir mensagem ao usuário em tratamento na Controller
                        {
                            command.CommandText = "DELETE FROM [dbo].[SpfRegC310] WHERE [dbo].[SpfRegC310].[ID] = @p_ID";
                            command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC310ID;
                            var ret = command.ExecuteNonQuery();
                            command.Connection.Close();
                            // True only when exactly one row was removed.
                            return ret == 1;
                        }
                        catch (System.Exception ex)
                        {
                            // The message carries the same wording as the update failure, so it
                            // does not by itself tell a delete from an update.
                            throw new System.Exception("[dbo].[SpfRegC310]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

		/// <summary>
		/// whereOrder is appended verbatim after a space, so it must be valid SQL continuing the
		/// SELECT. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives SELECT * FROM
		/// [dbo].[SpfRegC310] WHERE ID_PAI = 5 ORDER BY LINHA. With null, every row is returned
		/// with no ORDER BY.
		/// </summary>
		public static List<SpfRegC310> LerTodos(string whereOrder = null)
		{
            List<SpfRegC310> _regC310 = new List<SpfRegC310>();
            DataSet ds = new DataSet();
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = "SELECT * FROM [dbo].[SpfRegC310]";
                    if (whereOrder != null)
                        command.CommandText = command.CommandText + " " + whereOrder;
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    adapter.Fill(ds);
                    command.Connection.Close();
                    // No matching rows leave the list empty; it is never null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        _regC310.Add(ParseSpfRegC310(row));
                    }
                    return _regC310;
                }
            }
        }

		/// <summary>
		/// Counts every row of the table, with no filter.
		/// </summary>
		public static int LerCount()
		{
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC310]";
                    // COUNT(*) returns an int, so the boxed result unboxes directly.
                    int count = (int)command.ExecuteScalar();
                    command.Connection.Close();
                    return count;
                }
            }
        }

    }
}
