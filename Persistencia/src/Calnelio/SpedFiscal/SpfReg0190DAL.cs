/*
 * Persists SpfReg0190 objects in the dbo.SpfReg0190 table. Each static method opens and disposes
 * its own connection built from RegraNegocio.Conexao. Incluir adds a row and returns its
 * database-assigned ID, Ler loads one row by ID, and Alterar and Excluir act only after Ler
 * confirms the row exists. LerTodos and LerCount scan the table, and all row-to-object mapping
 * goes through ParseSpfReg0190.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0190DAL
	{
		/// <summary>
		/// The numeric columns must be non-NULL, because a NULL turns into an empty string that
		/// long.Parse rejects with FormatException. A NULL in REG, UNID or DESCR comes back as an
		/// empty string rather than null.
		/// </summary>
		public static SpfReg0190 ParseSpfReg0190(DataRow row)
		{
			SpfReg0190 oModel = new SpfReg0190
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				UNID = row["UNID"].ToString(),
				DESCR = row["DESCR"].ToString()
			};

			return oModel;
		}

		
		/// <summary>
		/// The insert omits ID so the identity is generated by the database; the caller receives it
		/// as the return value while the object's own ID is left unchanged.
		/// </summary>
		public static long Incluir(SpfReg0190 _SpfReg0190)
		{
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg0190]
					(
						[dbo].[SpfReg0190].[ID_PAI],
						[dbo].[SpfReg0190].[LINHA],
						[dbo].[SpfReg0190].[HASH],
						[dbo].[SpfReg0190].[REG],
						[dbo].[SpfReg0190].[UNID],
						[dbo].[SpfReg0190].[DESCR]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_UNID,
						@p_DESCR
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0190.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0190.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0190.HASH;
						// Null strings become DBNull.Value so the columns get SQL NULL instead of
						// the parameter going unsupplied.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0190.REG == null ? DBNull.Value : _SpfReg0190.REG;
						cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfReg0190.UNID == null ? DBNull.Value : _SpfReg0190.UNID;
						cmd.Parameters.Add("@p_DESCR", SqlDbType.VarChar, 255).Value = _SpfReg0190.DESCR == null ? DBNull.Value : _SpfReg0190.DESCR;

						var js = cmd.ExecuteScalar();
						// The SQL converts scope_identity() to bigint so the boxed result is a
						// long, because unboxing any other numeric type to Int64 would throw.
						return (Int64)js;
					}
					catch (Exception ex)
					{
						// The wrapper keeps only the inner message, not the original exception or
						// its stack trace.
						throw new Exception("[dbo].[SpfReg0190]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		
		/// <summary>
		/// Returns null when the ID matches no row. Fill still creates Tables[0] with zero rows in
		/// that case, which the Count check below relies on.
		/// </summary>
		public static SpfReg0190 Ler(long SpfReg0190ID)
		{
			SpfReg0190 oModel = new SpfReg0190();
			DataSet oDS = new DataSet();

			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0190] WHERE [dbo].[SpfReg0190].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0190ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(oDS);

					cmd.Connection.Close();

					if (oDS.Tables[0].Rows.Count == 0) return null;

					oModel = ParseSpfReg0190(oDS.Tables[0].Rows[0]);

					return oModel;
				}
			}
		}

		
		public static bool Alterar(SpfReg0190 _SpfReg0190)
		{
			// A missing ID returns false before any UPDATE. Otherwise every column except ID is
			// rewritten from the object, with NULL for null strings.
			if (SpfReg0190DAL.Ler(_SpfReg0190.ID) != null)
			{
				using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg0190]
					SET
						[dbo].[SpfReg0190].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0190].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0190].[HASH] = @p_HASH,
						[dbo].[SpfReg0190].[REG] = @p_REG,
						[dbo].[SpfReg0190].[UNID] = @p_UNID,
						[dbo].[SpfReg0190].[DESCR] = @p_DESCR
					WHERE [dbo].[SpfReg0190].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0190.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0190.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0190.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0190.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0190.REG == null ? DBNull.Value : _SpfReg0190.REG;
							cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfReg0190.UNID == null ? DBNull.Value : _SpfReg0190.UNID;
							cmd.Parameters.Add("@p_DESCR", SqlDbType.VarChar, 255).Value = _SpfReg0190.DESCR == null ? DBNull.Value : _SpfReg0190.DESCR;

							int intRec = cmd.ExecuteNonQuery();

							// Is true only if exactly one row changed; 0 rows, for example after a
							// concurrent delete, gives false.
							return intRec == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0190]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		
		public static bool Excluir(long SpfReg0190ID)
		{
			// Like Alterar, this returns false without sending a DELETE when Ler finds nothing,
			// and true only for exactly one removed row.
			if (SpfReg0190DAL.Ler(SpfReg0190ID) != null)
			{
				using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg0190] WHERE [dbo].[SpfReg0190].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0190ID;

							int intRec = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return intRec == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0190]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		
		/// <summary>
		/// The caller's text follows "SELECT * FROM [dbo].[SpfReg0190]" after one space and must be
		/// a full clause, e.g. "WHERE ID_PAI = 7 ORDER BY LINHA". With null, every row is read in
		/// no set order, and an empty table gives an empty list.
		/// </summary>
		public static List<SpfReg0190> LerTodos(string whereOrder = null)
		{
			List<SpfReg0190> lstModel =
			  new List<SpfReg0190>();
			DataSet oDS = new DataSet();

			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0190]";

					if (whereOrder != null) cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(oDS);

					cmd.Connection.Close();

					foreach (DataRow row in oDS.Tables[0].Rows)
					{
						lstModel.Add(ParseSpfReg0190(row));
					}

					return lstModel;
				}
			}
		}

		
		public static int LerCount()
		{
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0190]";

					// COUNT(*) returns a SQL int, boxed as Int32, which matches this cast.
					var Count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return Count;
				}
			}
		}

	}
}
