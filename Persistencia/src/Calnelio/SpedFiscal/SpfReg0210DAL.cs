/*
 * Stores and loads SpfReg0210 rows, opening and disposing one SQL Server connection per call.
 * ParseSpfReg0210 maps each row for Ler and LerTodos. Alterar and Excluir check existence through
 * Ler before writing, so an unknown ID returns false. Incluir hands back the database-assigned
 * identity. Unlike the other record types, strings here are sent as Char and NVarChar, and the two
 * quantities are sent as decimals.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Persistencia.Calnelio.SpedFiscal
{
	public partial class SpfReg0210DAL
	{
		#region Parse

		/// <summary>
		/// The long columns are parsed from text and throw if empty. QTD_COMP and PERDA are unboxed
		/// directly, so those columns must arrive as .NET decimal, meaning SQL decimal or numeric;
		/// any other type throws InvalidCastException. NULL there becomes null, while a NULL string
		/// column becomes an empty string.
		/// </summary>
		public static SpfReg0210 ParseSpfReg0210(DataRow row)
		{

			SpfReg0210 _SpfReg0210 = new SpfReg0210
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM_COMP = row["COD_ITEM_COMP"].ToString(),
				QTD_COMP = (row["QTD_COMP"] == DBNull.Value) ? null : (decimal?)row["QTD_COMP"],
				PERDA = (row["PERDA"] == DBNull.Value) ? null : (decimal?)row["PERDA"]
			};

			return _SpfReg0210;
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Inserts every column except ID and returns the identity the database generated. The
		/// object's ID is not updated.
		/// </summary>
		public static long Incluir(SpfReg0210 _SpfReg0210)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					// A failure to open is not caught below, so it reaches the caller unwrapped.
					cmm.Connection.Open();

					try
					{
						// scope_identity is numeric, so the CONVERT to bigint is what lets
						// (long)obj unbox without an InvalidCastException.
						cmm.CommandText = @"INSERT INTO [dbo].[SpfReg0210]
					(
						[dbo].[SpfReg0210].[ID_PAI],
						[dbo].[SpfReg0210].[LINHA],
						[dbo].[SpfReg0210].[HASH],
						[dbo].[SpfReg0210].[REG],
						[dbo].[SpfReg0210].[COD_ITEM_COMP],
						[dbo].[SpfReg0210].[QTD_COMP],
						[dbo].[SpfReg0210].[PERDA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM_COMP,
						@p_QTD_COMP,
						@p_PERDA
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0210.ID_PAI;
						cmm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0210.LINHA;
						cmm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0210.HASH;
						cmm.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfReg0210.REG ?? (object)DBNull.Value;
						// COD_ITEM_COMP is sent as Unicode, unlike REG, and a string longer than
						// 60 characters is cut by SqlParameter. Null goes as DBNull.
						cmm.Parameters.Add("@p_COD_ITEM_COMP", SqlDbType.NVarChar, 60).Value = _SpfReg0210.COD_ITEM_COMP ?? (object)DBNull.Value;
						// A null quantity is sent as DBNull, so the stored column is NULL rather
						// than 0.
						cmm.Parameters.Add("@p_QTD_COMP", SqlDbType.Decimal, 255).Value = _SpfReg0210.QTD_COMP ?? (object)DBNull.Value;
						cmm.Parameters.Add("@p_PERDA", SqlDbType.Decimal, 255).Value = _SpfReg0210.PERDA ?? (object)DBNull.Value;
						object obj = cmm.ExecuteScalar();

						return (long)obj;
					}
					catch (Exception ex)
					{
						// The rethrown Exception carries this prefix and the inner message text,
						// but not the inner exception.
						throw new Exception("[dbo].[SpfReg0210]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the single row with that ID, or null when the table has none. The preallocated
		/// instance is then unused.
		/// </summary>
		public static SpfReg0210 Ler(long SpfReg0210ID)
		{
			SpfReg0210 _SPF_REG_0210 = new SpfReg0210();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{

					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0210] WHERE [dbo].[SpfReg0210].[ID] = @p_ID";
					cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0210ID;


					SqlDataAdapter da = new SqlDataAdapter(cmm);
					da.Fill(ds);
					// Closed explicitly because Fill leaves an open connection open.
					cmm.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;

					_SPF_REG_0210 = ParseSpfReg0210(ds.Tables[0].Rows[0]);
					return _SPF_REG_0210;
				}
			}
		}

		/// <summary>
		/// Writes all columns of the object over the row with the same ID. Returns false when Ler
		/// finds no row, and true only when exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfReg0210 _SpfReg0210)
		{
			if (SpfReg0210DAL.Ler(_SpfReg0210.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmm = new SqlCommand())
					{
						cmm.Connection = conn;
						cmm.Connection.Open();
						try
						{
							cmm.CommandText = @"UPDATE [dbo].[SpfReg0210]
					SET
						[dbo].[SpfReg0210].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0210].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0210].[HASH] = @p_HASH,
						[dbo].[SpfReg0210].[REG] = @p_REG,
						[dbo].[SpfReg0210].[COD_ITEM_COMP] = @p_COD_ITEM_COMP,
						[dbo].[SpfReg0210].[QTD_COMP] = @p_QTD_COMP,
						[dbo].[SpfReg0210].[PERDA] = @p_PERDA
					WHERE [dbo].[SpfReg0210].[ID] = @p_ID";

							cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0210.ID;
							cmm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0210.ID_PAI;
							cmm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0210.LINHA;
							cmm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0210.HASH;
							cmm.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfReg0210.REG ?? (object)DBNull.Value;
							cmm.Parameters.Add("@p_COD_ITEM_COMP", SqlDbType.NVarChar, 60).Value = _SpfReg0210.COD_ITEM_COMP ?? (object)DBNull.Value;
							cmm.Parameters.Add("@p_QTD_COMP", SqlDbType.Decimal, 255).Value = _SpfReg0210.QTD_COMP ?? (object)DBNull.Value;
							cmm.Parameters.Add("@p_PERDA", SqlDbType.Decimal, 255).Value = _SpfReg0210.PERDA ?? (object)DBNull.Value;

							int RESULT = cmm.ExecuteNonQuery();

							return RESULT == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0210]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row for that ID once Ler confirms it exists. Returns true only for exactly
		/// one deleted row.
		/// </summary>
		public static bool Excluir(long SpfReg0210ID)
		{
			if (SpfReg0210DAL.Ler(SpfReg0210ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmm = new SqlCommand())
					{
						cmm.Connection = conn;
						cmm.Connection.Open();
						try
						{
							cmm.CommandText = "DELETE FROM [dbo].[SpfReg0210] WHERE [dbo].[SpfReg0210].[ID] = @p_ID";
							cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0210ID;

							int RESULT = cmm.ExecuteNonQuery();
							cmm.Connection.Close();
							return RESULT == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0210]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Appends whereOrder after one space, e.g. 'ORDER BY LINHA' gives SELECT * FROM
		/// [dbo].[SpfReg0210] ORDER BY LINHA. Null reads every row, and an empty result gives an
		/// empty list.
		/// </summary>
		public static List<SpfReg0210> LerTodos(string whereOrder = null)
		{
			List<SpfReg0210> _SPF_REG_0210 = new List<SpfReg0210>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT * FROM [dbo].[SpfReg0210]";

					if (whereOrder != null)
						cmm.CommandText += " " + whereOrder;


					SqlDataAdapter da = new SqlDataAdapter(cmm);
					da.Fill(ds);
					cmm.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						SpfReg0210 x = ParseSpfReg0210(row);
						_SPF_REG_0210.Add(x);
					}
					return _SPF_REG_0210;
				}
			}
		}


		/// <summary>
		/// COUNT(*) comes back from SQL Server as int, matching the direct (int) unboxing.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0210]";
					var obj = (int)cmm.ExecuteScalar();
					cmm.Connection.Close();
					return obj;
				}
			}
		}
		#endregion
	}
}
