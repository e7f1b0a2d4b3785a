/*
 * Persists SpfRegH001 objects in the dbo.SpfRegH001 table. Static insert, read, update, delete,
 * list and count methods each create and dispose their own SqlConnection built from
 * RegraNegocio.Conexao. Rows become objects only through ParseSpfRegH001. The single-row read Ler
 * doubles as the existence check that Alterar and Excluir run before their own statement, so a
 * missing ID leads to null or false rather than an exception. Adding a column means changing the
 * parser and both the INSERT and UPDATE texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoH;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegH001DAL
	{
		
		/// <summary>
		/// Every numeric column must hold a value: DBNull.ToString() gives an empty string, and
		/// long.Parse then throws FormatException. A NULL REG or IND_MOV becomes an empty string.
		/// </summary>
		public static SpfRegH001 ParseSpfRegH001(DataRow row)
		{
			SpfRegH001 _SpfRegH001 = new SpfRegH001()
			{				
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_MOV = row["IND_MOV"].ToString()
			};
			return _SpfRegH001;
		}
		
		/// <summary>
		/// Returns the identity the database gives the new row. The object's own ID is not sent,
		/// and this method does not write the new ID back to it.
		/// </summary>
		public static long Incluir(SpfRegH001 _SpfRegH001)
        {
			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

                    try
                    {
                        // The trailing SELECT converts scope_identity(), which is numeric, to
                        // bigint. That way ExecuteScalar yields a boxed long, which the cast below
                        // accepts.
                        cmd.CommandText =
						@"INSERT INTO [dbo].[SpfRegH001]
					(
						[dbo].[SpfRegH001].[ID_PAI],
						[dbo].[SpfRegH001].[LINHA],
						[dbo].[SpfRegH001].[HASH],
						[dbo].[SpfRegH001].[REG],
						[dbo].[SpfRegH001].[IND_MOV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_MOV
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH001.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH001.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH001.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegH001.REG ?? (object)DBNull.Value;
						// IND_MOV is declared as a one-character VarChar. A null value becomes
						// DBNull, so the column gets SQL NULL.
						cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfRegH001.IND_MOV ?? (object)DBNull.Value;
						
                        object existingID = cmd.ExecuteScalar();
                        return (long)existingID;
                    }
                    catch (Exception exc)
                    {
                        // The wrapper keeps the table name and the original message, but not the
                        // original exception object.
                        throw new Exception("[dbo].[SpfRegH001]" + "DAL - Falha na inclusão no banco. \n" + exc.Message);
                    }

                }
            }
        }

        /// <summary>
        /// A null result means no row has that ID; otherwise the first matching row is parsed and
        /// returned.
        /// </summary>
        public static SpfRegH001 Ler(long SpfRegH001ID)
        {
            SpfRegH001 curRegister = new SpfRegH001();
            DataSet ds = new DataSet();

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegH001] WHERE [dbo].[SpfRegH001].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH001ID;

                    SqlDataAdapter myData = new SqlDataAdapter(cmd);
                    myData.Fill(ds);

                    // Closed explicitly because Fill does not close a connection it found already
                    // open.
                    cmd.Connection.Close();

	                if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    curRegister = ParseSpfRegH001(ds.Tables[0].Rows[0]);

                    return curRegister;
                }
            }
        }

        /// <summary>
        /// Requires _SpfRegH001.ID to name an existing row; if Ler returns null, the method returns
        /// false and runs no UPDATE. The UPDATE rewrites all five non-key columns and returns true
        /// only when one row changed. Ler and the UPDATE use separate connections.
        /// </summary>
        public static bool Alterar(SpfRegH001 _SpfRegH001)
        {
            SpfRegH001 curRegister = Ler(_SpfRegH001.ID);
			
            if (curRegister != null)
            {
                using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = myConnection;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText =
						@"UPDATE [dbo].[SpfRegH001]
					SET
						[dbo].[SpfRegH001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegH001].[LINHA] = @p_LINHA,
						[dbo].[SpfRegH001].[HASH] = @p_HASH,
						[dbo].[SpfRegH001].[REG] = @p_REG,
						[dbo].[SpfRegH001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfRegH001].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegH001.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH001.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH001.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH001.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegH001.REG ?? (object)DBNull.Value;
							cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfRegH001.IND_MOV ?? (object)DBNull.Value;
							
							int result = cmd.ExecuteNonQuery();

                            return (result == 1);
                        }
                        catch (Exception exc)
                        {
                            throw new Exception("[dbo].[SpfRegH001]" + "DAL - Falha na alteração no banco. \n" + exc.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors Alterar: returns false for an unknown ID, and otherwise true when the DELETE
        /// removes exactly one row.
        /// </summary>
        public static bool Excluir(long SpfRegH001ID)
        {
            SpfRegH001 curRegister = Ler(SpfRegH001ID);

            if (curRegister != null)
            {
                using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = myConnection;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText =
						@"DELETE FROM [dbo].[SpfRegH001] WHERE [dbo].[SpfRegH001].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH001ID;

							int result = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (result == 1);
						}
                        catch (Exception exc)
                        {
                            throw new Exception("[dbo].[SpfRegH001]" + "DAL - Falha na alteração no banco. \n" + exc.Message);
                        }
                    }
                }
            }

            return false;
        }

		/// <summary>
		/// When whereOrder is null, the whole table is read. Otherwise the string is appended
		/// verbatim after a space, so it must be valid SQL on its own: "ORDER BY LINHA" gives
		/// SELECT * FROM [dbo].[SpfRegH001] ORDER BY LINHA.
		/// </summary>
		public static List<SpfRegH001> LerTodos(string whereOrder = null)
        {
			List<SpfRegH001> result = new List<SpfRegH001>();
            DataSet ds = new DataSet();

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegH001]";

					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter myData = new SqlDataAdapter(cmd);
                    myData.Fill(ds);

                    cmd.Connection.Close();

                    // An empty result leaves the list empty; the method returns the list or
                    // throws, never null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        result.Add(ParseSpfRegH001(row));
					}

					return result;
				}
            }
        }

        /// <summary>
        /// Returns the total row count with no filter. The (int) cast holds because COUNT(*) is an
        /// SQL int.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegH001]";

                    int result = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();

                    return result;
                }
            }
        }

	}
}
