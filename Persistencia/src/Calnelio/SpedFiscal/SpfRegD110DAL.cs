/*
 * Maps rows of the SpfRegD110 table to SpfRegD110 objects and back through static ADO.NET calls,
 * each opening and disposing its own SqlConnection built from RegraNegocio.Conexao. Ler and
 * LerTodos fill a DataSet and pass each row to ParseSpfRegD110, so the column-to-property mapping
 * lives in one place. Alterar and Excluir call Ler first and return false without touching the
 * table when the ID is absent. Errors inside the try blocks of Incluir, Alterar and Excluir are
 * rethrown as a plain Exception that keeps only the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System.Runtime.CompilerServices;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD110DAL 
	{		
		/// <summary>
		/// Every column named here must exist in the row or the indexer throws. ID, ID_PAI, LINHA
		/// and HASH go through ToString and Int64.Parse, so a NULL in any of them (DBNull prints as
		/// an empty string) raises FormatException. NULL text columns come back as empty strings,
		/// not null.
		/// </summary>
		public static SpfRegD110 ParseSpfRegD110(DataRow row)
		{
			// Only VL_SERV and VL_OUT map to nullable values: a NULL cell stays null, otherwise
			// the decimal is printed and re-parsed in the same culture, so 12.50 comes back as
			// 12.50.
			decimal? _VL_SERV = null;
			if (!row.IsNull("VL_SERV"))
			    _VL_SERV = Decimal.Parse(row["VL_SERV"].ToString());
			decimal? _VL_OUT = null;
			if (!row.IsNull("VL_OUT"))
			    _VL_OUT = Decimal.Parse(row["VL_OUT"].ToString());
				

			SpfRegD110 _SpfRegD110 = new SpfRegD110
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_ITEM = row["NUM_ITEM"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				VL_SERV = _VL_SERV,
				VL_OUT = _VL_OUT
			};
			return _SpfRegD110;
		}

		/// <summary>
		/// ID is left out of the INSERT so the database assigns it; the new key is returned but not
		/// written back into the passed object.
		/// </summary>
		public static long Incluir(SpfRegD110 _SpfRegD110)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						// SCOPE_IDENTITY yields numeric, so the CONVERT to bigint makes
						// ExecuteScalar return a boxed long that the (long) cast can unbox instead
						// of throwing on a decimal.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD110]
					(
						[dbo].[SpfRegD110].[ID_PAI],
						[dbo].[SpfRegD110].[LINHA],
						[dbo].[SpfRegD110].[HASH],
						[dbo].[SpfRegD110].[REG],
						[dbo].[SpfRegD110].[NUM_ITEM],
						[dbo].[SpfRegD110].[COD_ITEM],
						[dbo].[SpfRegD110].[VL_SERV],
						[dbo].[SpfRegD110].[VL_OUT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_VL_SERV,
						@p_VL_OUT
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD110.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD110.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD110.HASH;
						// Null strings and decimals are sent as DBNull so the column gets SQL
						// NULL; sizes 4, 3 and 60 set the longest text sent per column.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD110.REG == null ? DBNull.Value : _SpfRegD110.REG;
						cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.NVarChar, 3).Value = _SpfRegD110.NUM_ITEM == null ? DBNull.Value : _SpfRegD110.NUM_ITEM;
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = _SpfRegD110.COD_ITEM == null ? DBNull.Value : _SpfRegD110.COD_ITEM;
						cmd.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = _SpfRegD110.VL_SERV == null ? DBNull.Value : _SpfRegD110.VL_SERV;
						cmd.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = _SpfRegD110.VL_OUT == null ? DBNull.Value : _SpfRegD110.VL_OUT;
						object id = cmd.ExecuteScalar();

						return (long)id;
					}
					catch (Exception exc)
					{
						throw new Exception("[dbo].[SpfRegD110]DAL - Falha na inclusão no banco. \n" + exc.Message);
					}
				}
			}
		}

		public static SpfRegD110 Ler(long SpfRegD110ID)
		{
			SpfRegD110 _SpfRegD110 = new SpfRegD110();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD110] WHERE [dbo].[SpfRegD110].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD110ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					// An unknown ID gives an empty table, not an error, which is how Alterar and
					// Excluir decide to return false.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegD110 = ParseSpfRegD110(ds.Tables[0].Rows[0]);
					return _SpfRegD110;
				}
			}
		}


		/// <summary>
		/// Rewrites every column but ID for the row matching the object's ID; true only if exactly
		/// one row changed.
		/// </summary>
		public static bool Alterar(SpfRegD110 _SpfRegD110)
		{
			if (Ler(_SpfRegD110.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD110]
					SET
						[dbo].[SpfRegD110].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD110].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD110].[HASH] = @p_HASH,
						[dbo].[SpfRegD110].[REG] = @p_REG,
						[dbo].[SpfRegD110].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegD110].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegD110].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD110].[VL_OUT] = @p_VL_OUT
					WHERE [dbo].[SpfRegD110].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD110.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD110.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD110.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD110.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD110.REG == null ? DBNull.Value : _SpfRegD110.REG;
							cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.NVarChar, 3).Value = _SpfRegD110.NUM_ITEM == null ? DBNull.Value : _SpfRegD110.NUM_ITEM;
							cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = _SpfRegD110.COD_ITEM == null ? DBNull.Value : _SpfRegD110.COD_ITEM;
							cmd.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = _SpfRegD110.VL_SERV == null ? DBNull.Value : _SpfRegD110.VL_SERV;
							cmd.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = _SpfRegD110.VL_OUT == null ? DBNull.Value : _SpfRegD110.VL_OUT;
							int AffectedRows = cmd.ExecuteNonQuery();

							return (AffectedRows == 1 ? true : false);
						}
						catch (Exception exc)
						{
							throw new Exception("[dbo].[SpfRegD110]DAL - Falha na alteração no banco. \n" + exc.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same flow as Alterar: false when Ler finds nothing, true when exactly one row is
		/// removed.
		/// </summary>
		public static bool Excluir(long SpfRegD110ID)
		{
			if (Ler(SpfRegD110ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD110] WHERE [dbo].[SpfRegD110].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD110ID;
							int AffectedRows = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (AffectedRows == 1 ? true : false);
						}
						catch (Exception exc)
						{
							throw new Exception("[dbo].[SpfRegD110]DAL - Falha na alteração no banco. \n" + exc.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after one space, so "WHERE ID_PAI = 7 ORDER BY LINHA"
		/// filters and orders the SELECT; null reads the whole table, and no match gives an empty
		/// list.
		/// </summary>
		public static List<SpfRegD110> LerTodos(string whereOrder = null)
		{
			List<SpfRegD110> list = new List<SpfRegD110>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD110]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						list.Add(ParseSpfRegD110(row));
					}
					return list;
				}
			}
		}

		/// <summary>
		/// COUNT(*) returns int in SQL Server, so the scalar can be cast straight to int.
		/// </summary>
		public static int LerCount()
		{
			//Create SQL Connection instance
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				//Create SQL Command Instance
				using (SqlCommand cmd = new SqlCommand())
				{

					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD110]";
					int Count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return Count;
				}
			}
		}

	}
}
