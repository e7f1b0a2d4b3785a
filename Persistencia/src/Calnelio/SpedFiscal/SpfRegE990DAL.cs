/*
 * Provides static persistence for the SpfRegE990 table in SQL Server: insert, read by ID, update,
 * delete, list and count. Each database method opens its own connection from RegraNegocio.Conexao
 * and disposes it before returning, so calls share no state. Rows read back always pass through
 * ParseSpfRegE990. Alterar and Excluir call Ler first and answer false, without touching the
 * table, when the ID is absent.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System.Data;
using System;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE990DAL
	{
		/// <summary>
		/// Parse row obtida no BD para uma nova instancia de entidade
		/// </summary>
		public static SpfRegE990 ParseSpfRegE990(DataRow row)
		{
			// ID, ID_PAI, LINHA and HASH go through long.Parse of the column text, so those
			// columns must hold non-null numbers. A NULL in REG or QTD_LIN_E comes back as an
			// empty string, because DBNull converts to empty text.
			SpfRegE990 m = new SpfRegE990
			{
				ID = long.Parse(row["ID"].ToString()),
					ID_PAI = long.Parse(row["ID_PAI"].ToString()),
					LINHA = long.Parse(row["LINHA"].ToString()),
					HASH = long.Parse(row["HASH"].ToString()),
					REG = row["REG"].ToString(),
					QTD_LIN_E = row["QTD_LIN_E"].ToString(),
			};
			return m;
		}

		public static long Incluir(SpfRegE990 _SpfRegE990)
		{
			using (SqlConnection oConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var _cmd = new SqlCommand())
				{
					_cmd.Connection = oConn;
					_cmd.Connection.Open();

					try
					{
						// ID is left out because the database assigns it. The trailing SELECT
						// converts scope_identity, which is numeric, to bigint so the scalar
						// unboxes to long and becomes the return value.
						_cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE990]
					(
						[dbo].[SpfRegE990].[ID_PAI],
						[dbo].[SpfRegE990].[LINHA],
						[dbo].[SpfRegE990].[HASH],
						[dbo].[SpfRegE990].[REG],
						[dbo].[SpfRegE990].[QTD_LIN_E]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_E
					);
					SELECT CONVERT(bigint, scope_identity())";

						_cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE990.ID_PAI;
						_cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE990.LINHA;
						_cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE990.HASH;
						// A null REG or QTD_LIN_E is sent as DBNull and stored as SQL NULL. The
						// declared sizes of 4 and 255 characters bound the text.
						_cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegE990.REG == null) ? System.DBNull.Value : (object)_SpfRegE990.REG;
						_cmd.Parameters.Add("@p_QTD_LIN_E", SqlDbType.NVarChar, 255).Value = (_SpfRegE990.QTD_LIN_E == null) ? System.DBNull.Value : (object)_SpfRegE990.QTD_LIN_E;

						var result = _cmd.ExecuteScalar();

						return (long)result;
					}
					catch (Exception e)
					{
						// Failures after the connection opens are rethrown as a plain Exception
						// that carries the table prefix and the original message. An error while
						// opening propagates unwrapped, since Open sits outside the try.
						throw (new Exception("[dbo].[SpfRegE990]DAL - Falha na inclusão no banco. \n" + e.Message));
					}
				}
			}
		}
		public static SpfRegE990 Ler(long SpfRegE990ID)
		{
			SpfRegE990 m = new SpfRegE990();
			DataSet _ds_data = new DataSet();

			using (var oConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var _cmd = new SqlCommand())
				{
					_cmd.Connection = oConn;
					_cmd.Connection.Open();
					_cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE990] WHERE [dbo].[SpfRegE990].[ID] = @p_ID";
					_cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE990ID;

					var da = new SqlDataAdapter(_cmd);
					da.Fill(_ds_data);
					_cmd.Connection.Close();

					if (_ds_data.Tables[0].Rows.Count == 0)
						return null;

					m = SpfRegE990DAL.ParseSpfRegE990(_ds_data.Tables[0].Rows[0]);
					return m;
				}
			}
		}
		public static bool Alterar(SpfRegE990 _SpfRegE990)
		{
			// The existence check runs on a separate connection. For an unknown ID the UPDATE
			// never runs and the method returns false.
			if (Ler(_SpfRegE990.ID) != null)
			{
				using (var oConn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var _cmd = new SqlCommand())
					{

						_cmd.Connection = oConn;
						_cmd.Connection.Open();

						try
						{
							// Every column except ID is overwritten from the entity, and null
							// strings are written as NULL.
							_cmd.CommandText = @"UPDATE [dbo].[SpfRegE990]
					SET
						[dbo].[SpfRegE990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE990].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE990].[HASH] = @p_HASH,
						[dbo].[SpfRegE990].[REG] = @p_REG,
						[dbo].[SpfRegE990].[QTD_LIN_E] = @p_QTD_LIN_E
					WHERE [dbo].[SpfRegE990].[ID] = @p_ID";
							_cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE990.ID;
							_cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE990.ID_PAI;
							_cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE990.LINHA;
							_cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE990.HASH;
							_cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegE990.REG == null) ? System.DBNull.Value : (object)_SpfRegE990.REG;
							_cmd.Parameters.Add("@p_QTD_LIN_E", SqlDbType.NVarChar, 255).Value = (_SpfRegE990.QTD_LIN_E == null) ? System.DBNull.Value : (object)_SpfRegE990.QTD_LIN_E;

							int result = _cmd.ExecuteNonQuery();

							return (result == 1);
						}
						catch (Exception e)
						{
							throw (new Exception("[dbo].[SpfRegE990]DAL - Falha na alteração no banco. \n" + e.Message));
						}
					}
				}
			}
			return false;
		}
		public static bool Excluir(long SpfRegE990ID)
		{
			// As in Alterar, a missing ID returns false without issuing the DELETE. Otherwise the
			// result is true only when exactly one row was removed.
			if (Ler(SpfRegE990ID) != null)
			{
				using (var oConn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var _cmd = new SqlCommand())
					{
						_cmd.Connection = oConn;
						_cmd.Connection.Open();

						try
						{
							_cmd.CommandText = @"DELETE FROM [dbo].[SpfRegE990] WHERE [dbo].[SpfRegE990].[ID] = @p_ID";
							_cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE990ID;
							int result = _cmd.ExecuteNonQuery();
							_cmd.Connection.Close();

							return (result == 1);
						}
						catch (Exception e)
						{
							throw (new Exception("[dbo].[SpfRegE990]DAL - Falha na alteração no banco. \n" + e.Message));
						}
					}
				}
			}
			return false;
		}
		public static List<SpfRegE990> LerTodos(string whereOrder = null)
		{
			List<SpfRegE990> m = new List<SpfRegE990>();
			DataSet _ds_data = new DataSet();

			using (var oConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var _cmd = new SqlCommand())
				{
					_cmd.Connection = oConn;
					_cmd.Connection.Open();
					_cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegE990]";

					// whereOrder is appended verbatim after a space, so it must carry its own
					// keywords: "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
					// [dbo].[SpfRegE990] WHERE ID_PAI = 5 ORDER BY LINHA.
					if (whereOrder != null)
						_cmd.CommandText += " " + whereOrder;

					var da = new SqlDataAdapter(_cmd);
					da.Fill(_ds_data);
					_cmd.Connection.Close();

					// With no matching rows the loop adds nothing, and an empty list, never null,
					// is returned.
					foreach (DataRow _dr in _ds_data.Tables[0].Rows)
					{
						m.Add(SpfRegE990DAL.ParseSpfRegE990(_dr));
					}

					return m;
				}
			}
		}
		public static int LerCount()
		{
			using (var oConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var _cmd = new SqlCommand())
				{
					_cmd.Connection = oConn;
					_cmd.Connection.Open();
					_cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE990]";
					// COUNT(*) yields an SQL int, so the scalar unboxes directly to int. The count
					// covers the whole table with no filter.
					var _NumOfRecords = (int)_cmd.ExecuteScalar();
					_cmd.Connection.Close();
					return _NumOfRecords;
				}
			}
		}
	}
}
