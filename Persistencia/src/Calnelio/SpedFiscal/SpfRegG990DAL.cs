/*
 * Moves rows of the dbo.SpfRegG990 table between SQL Server and SpfRegG990 objects through static
 * methods, each opening its own SqlConnection from RegraNegocio.Conexao. Ler returns null for a
 * missing ID. Alterar and Excluir call Ler first and return false when the row is absent;
 * otherwise they run their own statement on a second connection. Every read passes rows through
 * ParseSpfRegG990, so a column change must be made there and in both the INSERT and UPDATE texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoG;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Has no fields, so each call stands alone and calls can be made in any order.
	/// </summary>
	public class SpfRegG990DAL
	{
		
		/// <summary>
		/// Expects ID, ID_PAI, LINHA, HASH, REG and QTD_LIN_G columns. A NULL in a numeric column
		/// becomes an empty string through ToString, which makes long.Parse throw FormatException.
		/// A NULL REG or QTD_LIN_G comes back as an empty string, not null.
		/// </summary>
		public static SpfRegG990 ParseSpfRegG990(DataRow row)
		{
			SpfRegG990 _SpfRegG990 = new SpfRegG990()
			{				
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				QTD_LIN_G = row["QTD_LIN_G"].ToString()
			};
			return _SpfRegG990;
		}
		
		/// <summary>
		/// Sends every field except ID and returns the ID the table assigns: if the new row
		/// receives identity 42, the method returns 42.
		/// </summary>
		public static long Incluir(SpfRegG990 _SpfRegG990)
        {
			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

                    try
                    {
                        // scope_identity() gives the identity made by this INSERT in this scope.
                        // It is numeric, so the CONVERT to bigint is what lets the (long) unboxing
                        // below succeed.
                        cmd.CommandText =
						@"INSERT INTO [dbo].[SpfRegG990]
					(
						[dbo].[SpfRegG990].[ID_PAI],
						[dbo].[SpfRegG990].[LINHA],
						[dbo].[SpfRegG990].[HASH],
						[dbo].[SpfRegG990].[REG],
						[dbo].[SpfRegG990].[QTD_LIN_G]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_G
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG990.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG990.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG990.HASH;
						// A null string is sent as DBNull, so the column stores SQL NULL; REG is
						// declared as up to 4 characters and QTD_LIN_G up to 255.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegG990.REG ?? (object)DBNull.Value;
						cmd.Parameters.Add("@p_QTD_LIN_G", SqlDbType.VarChar, 255).Value = _SpfRegG990.QTD_LIN_G ?? (object)DBNull.Value;
						
                        object existingID = cmd.ExecuteScalar();
                        return (long)existingID;
                    }
                    catch (Exception exc)
                    {
                        // Any failure is rethrown as a plain Exception prefixed with the table
                        // name, keeping only the original message text.
                        throw new Exception("[dbo].[SpfRegG990]" + "DAL - Falha na inclusão no banco. \n" + exc.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when none matches; TOP 1 caps the read at one
        /// row.
        /// </summary>
        public static SpfRegG990 Ler(long SpfRegG990ID)
        {
            SpfRegG990 curRegister = new SpfRegG990();
            DataSet ds = new DataSet();

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegG990] WHERE [dbo].[SpfRegG990].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG990ID;

                    SqlDataAdapter myData = new SqlDataAdapter(cmd);
                    myData.Fill(ds);

                    // Fill leaves an already open connection open, so it is closed here before the
                    // row is parsed.
                    cmd.Connection.Close();

	                if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    curRegister = ParseSpfRegG990(ds.Tables[0].Rows[0]);

                    return curRegister;
                }
            }
        }

        /// <summary>
        /// Updates every column but ID for the row named by _SpfRegG990.ID. Returns false if Ler
        /// finds no such row, and otherwise true only when exactly one row is affected. The
        /// existence check and the update run on separate connections with no transaction between
        /// them.
        /// </summary>
        public static bool Alterar(SpfRegG990 _SpfRegG990)
        {
            SpfRegG990 curRegister = Ler(_SpfRegG990.ID);
			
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
						@"UPDATE [dbo].[SpfRegG990]
					SET
						[dbo].[SpfRegG990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegG990].[LINHA] = @p_LINHA,
						[dbo].[SpfRegG990].[HASH] = @p_HASH,
						[dbo].[SpfRegG990].[REG] = @p_REG,
						[dbo].[SpfRegG990].[QTD_LIN_G] = @p_QTD_LIN_G
					WHERE [dbo].[SpfRegG990].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegG990.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG990.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG990.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG990.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegG990.REG ?? (object)DBNull.Value;
							cmd.Parameters.Add("@p_QTD_LIN_G", SqlDbType.VarChar, 255).Value = _SpfRegG990.QTD_LIN_G ?? (object)DBNull.Value;
							
							int result = cmd.ExecuteNonQuery();

                            return (result == 1);
                        }
                        catch (Exception exc)
                        {
                            throw new Exception("[dbo].[SpfRegG990]" + "DAL - Falha na alteração no banco. \n" + exc.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same existence check as Alterar. Returns false for an unknown ID; true means
        /// exactly one row was deleted.
        /// </summary>
        public static bool Excluir(long SpfRegG990ID)
        {
            SpfRegG990 curRegister = Ler(SpfRegG990ID);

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
						@"DELETE FROM [dbo].[SpfRegG990] WHERE [dbo].[SpfRegG990].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG990ID;

							int result = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (result == 1);
						}
                        catch (Exception exc)
                        {
                            throw new Exception("[dbo].[SpfRegG990]" + "DAL - Falha na alteração no banco. \n" + exc.Message);
                        }
                    }
                }
            }

            return false;
        }

		/// <summary>
		/// whereOrder is appended after one space as raw SQL, so it must be a complete clause. For
		/// example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegG990] WHERE
		/// ID_PAI = 5 ORDER BY LINHA. A query with no rows gives an empty list.
		/// </summary>
		public static List<SpfRegG990> LerTodos(string whereOrder = null)
        {
			List<SpfRegG990> result = new List<SpfRegG990>();
            DataSet ds = new DataSet();

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegG990]";

					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter myData = new SqlDataAdapter(cmd);
                    myData.Fill(ds);

                    cmd.Connection.Close();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        result.Add(ParseSpfRegG990(row));
					}

					return result;
				}
            }
        }

        /// <summary>
        /// Counts all rows with no filter. COUNT(*) returns an SQL int, which matches the (int)
        /// cast.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = myConnection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegG990]";

                    int result = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();

                    return result;
                }
            }
        }

	}
}
