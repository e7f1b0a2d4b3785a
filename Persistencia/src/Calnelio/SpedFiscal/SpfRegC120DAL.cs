/*
 * Stores and loads SpfRegC120 objects in the [dbo].[SpfRegC120] table through ADO.NET commands.
 * ParseSpfRegC120 turns one DataRow into an object, and Ler and LerTodos fill a DataSet and send
 * each row through it. Incluir inserts a record and returns the ID the database assigns. Alterar
 * and Excluir first call Ler, so an ID with no row gives false without running the write. Each
 * method opens and disposes its own connection from RegraNegocio.Conexao, so calls share no state
 * and need no order.
 */
using Modelo.Configuracao;
using FiscalBr.Common.Sped;
using Persistencia.Calnelio;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC120DAL
	{
		/// <summary>
		/// ID, ID_PAI, LINHA and HASH are read with long.Parse and no null check, so these columns
		/// must hold values. A NULL there would give an empty string and a FormatException.
		/// </summary>
		public static SpfRegC120 ParseSpfRegC120(DataRow row)
		{
			// Only the two decimal columns are nullable on read. IsNull keeps a database NULL as a
			// null decimal instead of failing in decimal.Parse.
			decimal? _PIS_IMP = null;
			if (!row.IsNull("PIS_IMP"))
				_PIS_IMP = decimal.Parse(row["PIS_IMP"].ToString());
			decimal? _COFINS_IMP = null;
			if (!row.IsNull("COFINS_IMP"))
				_COFINS_IMP = decimal.Parse(row["COFINS_IMP"].ToString());


			// For text columns, DBNull.ToString() yields an empty string, so a NULL REG or
			// NUM_ACDRAW comes back as "" rather than null and is written back as "" by Alterar.
			SpfRegC120 ret = new SpfRegC120
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_DOC_IMP = row["COD_DOC_IMP"].ToString(),
				NUM_DOC_IMP = row["NUM_DOC_IMP"].ToString(),
				PIS_IMP = _PIS_IMP,
				COFINS_IMP = _COFINS_IMP,
				NUM_ACDRAW = row["NUM_ACDRAW"].ToString(),
			};
			return ret;
		}

		/// <summary>
		/// ID is left out of the column list so the database assigns it. The same batch then
		/// selects scope_identity(), which returns that new ID.
		/// </summary>
		public static long Incluir(SpfRegC120 _SpfRegC120)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				try
				{
					cmd.CommandText =
					@"INSERT INTO [dbo].[SpfRegC120]
					(
						[dbo].[SpfRegC120].[ID_PAI],
						[dbo].[SpfRegC120].[LINHA],
						[dbo].[SpfRegC120].[HASH],
						[dbo].[SpfRegC120].[REG],
						[dbo].[SpfRegC120].[COD_DOC_IMP],
						[dbo].[SpfRegC120].[NUM_DOC_IMP],
						[dbo].[SpfRegC120].[PIS_IMP],
						[dbo].[SpfRegC120].[COFINS_IMP],
						[dbo].[SpfRegC120].[NUM_ACDRAW]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_DOC_IMP,
						@p_NUM_DOC_IMP,
						@p_PIS_IMP,
						@p_COFINS_IMP,
						@p_NUM_ACDRAW
					);
					SELECT CONVERT(bigint, scope_identity())";
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC120.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC120.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC120.HASH;
					// A null string is sent as DBNull so the column stores NULL. The Size argument
					// (4, 1, 15, 20) sets the most characters sent for each text column.
					cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegC120.REG != null) ? (object)_SpfRegC120.REG : DBNull.Value;
					cmd.Parameters.Add("@p_COD_DOC_IMP", SqlDbType.NVarChar, 1).Value = (_SpfRegC120.COD_DOC_IMP != null) ? (object)_SpfRegC120.COD_DOC_IMP : DBNull.Value;
					cmd.Parameters.Add("@p_NUM_DOC_IMP", SqlDbType.NVarChar, 15).Value = (_SpfRegC120.NUM_DOC_IMP != null) ? (object)_SpfRegC120.NUM_DOC_IMP : DBNull.Value;
					// The cast to object is needed because the two branches of the conditional
					// would otherwise have no common type with DBNull.
					cmd.Parameters.Add("@p_PIS_IMP", SqlDbType.Decimal).Value = !_SpfRegC120.PIS_IMP.HasValue ? DBNull.Value : (object)_SpfRegC120.PIS_IMP;
					cmd.Parameters.Add("@p_COFINS_IMP", SqlDbType.Decimal).Value = !_SpfRegC120.COFINS_IMP.HasValue ? DBNull.Value : (object)_SpfRegC120.COFINS_IMP;
					cmd.Parameters.Add("@p_NUM_ACDRAW", SqlDbType.NVarChar, 20).Value = (_SpfRegC120.NUM_ACDRAW != null) ? (object)_SpfRegC120.NUM_ACDRAW : DBNull.Value;

					var ret = cmd.ExecuteScalar();
					// The SQL already converts scope_identity() to bigint, so the scalar is a
					// boxed long and unboxes directly.
					return (long)ret;
				}
				catch (Exception e)
				{

					// Callers get a plain Exception with the table name and the original message
					// text, not the original exception type.
					throw new Exception("[dbo].[SpfRegC120]DAL - Falha na inclusão no banco. \n" + e.Message);
				}
			}
		}

		/// <summary>
		/// Looks the row up by primary key and returns null when no row matches. Alterar and
		/// Excluir rely on that null to decide whether to write.
		/// </summary>
		public static SpfRegC120 Ler(long SpfRegC120ID)
		{
			SpfRegC120 ret = new SpfRegC120();

			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC120] WHERE [dbo].[SpfRegC120].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC120ID;

				using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(ds); };
				cmd.Connection.Close();

				if (ds.Tables[0].Rows.Count == 0)
					return null;

				ret = ParseSpfRegC120(ds.Tables[0].Rows[0]);
				return ret;
			}
		}

		/// <summary>
		/// Rewrites every column of the row whose ID matches. It returns true only when exactly one
		/// row changed; for example, ID 42 present gives 1 and true, while a missing ID returns
		/// false from the Ler check. Errors thrown by Ler are not wrapped, because Ler runs outside
		/// the try.
		/// </summary>
		public static bool Alterar(SpfRegC120 _SpfRegC120)
		{
			var objDb = Ler(_SpfRegC120.ID);
			if (objDb != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText =
						@"UPDATE [dbo].[SpfRegC120]
					SET
						[dbo].[SpfRegC120].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC120].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC120].[HASH] = @p_HASH,
						[dbo].[SpfRegC120].[REG] = @p_REG,
						[dbo].[SpfRegC120].[COD_DOC_IMP] = @p_COD_DOC_IMP,
						[dbo].[SpfRegC120].[NUM_DOC_IMP] = @p_NUM_DOC_IMP,
						[dbo].[SpfRegC120].[PIS_IMP] = @p_PIS_IMP,
						[dbo].[SpfRegC120].[COFINS_IMP] = @p_COFINS_IMP,
						[dbo].[SpfRegC120].[NUM_ACDRAW] = @p_NUM_ACDRAW
					WHERE [dbo].[SpfRegC120].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC120.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC120.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC120.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC120.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegC120.REG != null) ? (object)_SpfRegC120.REG : DBNull.Value;
						cmd.Parameters.Add("@p_COD_DOC_IMP", SqlDbType.NVarChar, 1).Value = (_SpfRegC120.COD_DOC_IMP != null) ? (object)_SpfRegC120.COD_DOC_IMP : DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC_IMP", SqlDbType.NVarChar, 15).Value = (_SpfRegC120.NUM_DOC_IMP != null) ? (object)_SpfRegC120.NUM_DOC_IMP : DBNull.Value;
						cmd.Parameters.Add("@p_PIS_IMP", SqlDbType.Decimal).Value = !_SpfRegC120.PIS_IMP.HasValue ? DBNull.Value : (object)_SpfRegC120.PIS_IMP;
						cmd.Parameters.Add("@p_COFINS_IMP", SqlDbType.Decimal).Value = !_SpfRegC120.COFINS_IMP.HasValue ? DBNull.Value : (object)_SpfRegC120.COFINS_IMP;
						cmd.Parameters.Add("@p_NUM_ACDRAW", SqlDbType.NVarChar, 20).Value = (_SpfRegC120.NUM_ACDRAW != null) ? (object)_SpfRegC120.NUM_ACDRAW : DBNull.Value;

						int retornoBanco = cmd.ExecuteNonQuery();
						// Any count other than 1, including 0 if the row vanished after Ler, gives
						// false.
						return (retornoBanco == 1);
					}
					catch (Exception e)
					{
						throw new Exception("[dbo].[SpfRegC120]DAL - Falha na alteração no banco. \n" + e.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID with the same pattern as Alterar: Ler first, then false if nothing
		/// matches, and otherwise true only when one row is removed.
		/// </summary>
		public static bool Excluir(long SpfRegC120ID)
		{
			var obj = Ler(SpfRegC120ID);
			if (obj != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC120] WHERE [dbo].[SpfRegC120].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC120ID;

						int retornoBanco = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return (retornoBanco == 1);
					}
					catch (Exception e)
					{
						throw new Exception("[dbo].[SpfRegC120]DAL - Falha na alteração no banco. \n" + e.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended as-is after a space. For example, "WHERE ID_PAI = 5 ORDER BY
		/// LINHA" gives "SELECT * FROM [dbo].[SpfRegC120] WHERE ID_PAI = 5 ORDER BY LINHA". Null
		/// returns all rows, and no match gives an empty list.
		/// </summary>
		public static List<SpfRegC120> LerTodos(string whereOrder = null)
		{
			List<SpfRegC120> lista = new List<SpfRegC120>();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC120]";
				if (whereOrder != null)
					cmd.CommandText += " " + whereOrder;

				using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(ds); };
				cmd.Connection.Close();
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					lista.Add(ParseSpfRegC120(row));
				}
				return lista;
			}
		}

		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC120]";
				// COUNT(*) returns an int in SQL Server, so the scalar unboxes directly to int.
				var ret = (int)cmd.ExecuteScalar();
				cmd.Connection.Close();
				return ret;
			}
		}
	}
}
