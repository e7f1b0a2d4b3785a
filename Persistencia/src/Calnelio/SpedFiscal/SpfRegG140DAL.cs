/*
 * Maps rows of the SpfRegG140 SQL Server table to SpfRegG140 objects and back. Each database call
 * opens its own SqlConnection from RegraNegocio.Conexao, runs one command and disposes it, so the
 * methods share no state beyond that connection string. ParseSpfRegG140 is the single
 * row-to-object conversion, used by Ler and LerTodos. Alterar and Excluir call Ler first, so an
 * unknown ID returns false without any write being sent. Incluir and Alterar bind the same twelve
 * column values, sending null strings and null decimals as DBNull. Errors in the write methods are
 * rethrown as a plain Exception whose message is prefixed with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegG140DAL
	{
		//********************************************************
		// ParseSpfRegG140
		//********************************************************
		public static SpfRegG140 ParseSpfRegG140(DataRow row)
		{
			// Each nullable decimal column is parsed only when it is not DBNull, so a NULL QTDE or
			// VL_ICMS_* value stays null instead of reaching Decimal.Parse.
			decimal? param_QTDE = null;
			if (!row.IsNull("QTDE"))
				param_QTDE = Decimal.Parse(row["QTDE"].ToString());
			decimal? param_VL_ICMS_OP_APLICADO = null;
			if (!row.IsNull("VL_ICMS_OP_APLICADO"))
				param_VL_ICMS_OP_APLICADO = Decimal.Parse(row["VL_ICMS_OP_APLICADO"].ToString());
			decimal? param_VL_ICMS_ST_APLICADO = null;
			if (!row.IsNull("VL_ICMS_ST_APLICADO"))
				param_VL_ICMS_ST_APLICADO = Decimal.Parse(row["VL_ICMS_ST_APLICADO"].ToString());
			decimal? param_VL_ICMS_FRT_APLICADO = null;
			if (!row.IsNull("VL_ICMS_FRT_APLICADO"))
				param_VL_ICMS_FRT_APLICADO = Decimal.Parse(row["VL_ICMS_FRT_APLICADO"].ToString());
			decimal? param_VL_ICMS_DIF_APLICADO = null;
			if (!row.IsNull("VL_ICMS_DIF_APLICADO"))
				param_VL_ICMS_DIF_APLICADO = Decimal.Parse(row["VL_ICMS_DIF_APLICADO"].ToString());

			// ID, ID_PAI, LINHA and HASH get no null check, so a NULL in any of them makes
			// long.Parse throw. A NULL string column comes back as an empty string, because
			// DBNull.ToString() returns "". A REG saved as DBNull by Incluir therefore reads back
			// as "", not null.
			SpfRegG140 obj = new SpfRegG140
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_ITEM = row["NUM_ITEM"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTDE = param_QTDE,
				UNID = row["UNID"].ToString(),
				VL_ICMS_OP_APLICADO = param_VL_ICMS_OP_APLICADO,
				VL_ICMS_ST_APLICADO = param_VL_ICMS_ST_APLICADO,
				VL_ICMS_FRT_APLICADO = param_VL_ICMS_FRT_APLICADO,
				VL_ICMS_DIF_APLICADO = param_VL_ICMS_DIF_APLICADO
			};

			return obj;
		}

		//********************************************************
		// Incluir
		//********************************************************
		public static long Incluir(SpfRegG140 _SpfRegG140)
		{
			// Inserts the object and returns the new row's ID. The argument's ID is ignored
			// because the column list omits ID and the value comes from scope_identity().
			using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cnn;
					cmd.Connection.Open();
					try
					{
						// The INSERT and the SELECT run as one batch on the same command, so
						// scope_identity() returns the identity created by this INSERT. CONVERT to
						// bigint makes ExecuteScalar return a boxed long, which the (long) cast
						// below requires.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegG140]
					(
						[dbo].[SpfRegG140].[ID_PAI],
						[dbo].[SpfRegG140].[LINHA],
						[dbo].[SpfRegG140].[HASH],
						[dbo].[SpfRegG140].[REG],
						[dbo].[SpfRegG140].[NUM_ITEM],
						[dbo].[SpfRegG140].[COD_ITEM],
						[dbo].[SpfRegG140].[QTDE],
						[dbo].[SpfRegG140].[UNID],
						[dbo].[SpfRegG140].[VL_ICMS_OP_APLICADO],
						[dbo].[SpfRegG140].[VL_ICMS_ST_APLICADO],
						[dbo].[SpfRegG140].[VL_ICMS_FRT_APLICADO],
						[dbo].[SpfRegG140].[VL_ICMS_DIF_APLICADO]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_QTDE,
						@p_UNID,
						@p_VL_ICMS_OP_APLICADO,
						@p_VL_ICMS_ST_APLICADO,
						@p_VL_ICMS_FRT_APLICADO,
						@p_VL_ICMS_DIF_APLICADO
					);
					SELECT CONVERT(bigint, scope_identity())";

						// ID_PAI, LINHA and HASH are non-nullable longs and are always sent. Every
						// string and decimal? property goes through the same ternary, which sends
						// DBNull when the value is null. ADO.NET treats a null Value as a missing
						// parameter rather than as SQL NULL.
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegG140.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegG140.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegG140.HASH;
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (string)_SpfRegG140.REG != null ? _SpfRegG140.REG : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_NUM_ITEM", System.Data.SqlDbType.VarChar, 3).Value = (string)_SpfRegG140.NUM_ITEM != null ? _SpfRegG140.NUM_ITEM : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (string)_SpfRegG140.COD_ITEM != null ? _SpfRegG140.COD_ITEM : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_QTDE", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.QTDE != null ? _SpfRegG140.QTDE : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.VarChar, 6).Value = (string)_SpfRegG140.UNID != null ? _SpfRegG140.UNID : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_VL_ICMS_OP_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_OP_APLICADO != null ? _SpfRegG140.VL_ICMS_OP_APLICADO : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_VL_ICMS_ST_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_ST_APLICADO != null ? _SpfRegG140.VL_ICMS_ST_APLICADO : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_VL_ICMS_FRT_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_FRT_APLICADO != null ? _SpfRegG140.VL_ICMS_FRT_APLICADO : (object)System.DBNull.Value; ;
						cmd.Parameters.Add("@p_VL_ICMS_DIF_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_DIF_APLICADO != null ? _SpfRegG140.VL_ICMS_DIF_APLICADO : (object)System.DBNull.Value; ;

						return (long)(cmd.ExecuteScalar());
					}
					catch (Exception ex)
					{
						// Only ex.Message is kept, so callers receive a generic Exception with the
						// table prefix and lose the original exception type and stack trace.
						throw new Exception("[dbo].[SpfRegG140]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		//********************************************************
		// Ler
		//********************************************************
		public static SpfRegG140 Ler(long SpfRegG140ID)
		{
			// Returns the row with the given ID, parsed by ParseSpfRegG140, or null when no such
			// row exists. Alterar and Excluir rely on that null to detect a missing record.
			SpfRegG140 objLido = new SpfRegG140();
			DataSet _dtsResDataSet = new DataSet();
			using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cnn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegG140] WHERE [dbo].[SpfRegG140].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegG140ID;

					SqlDataAdapter _dtaAdapter = new SqlDataAdapter(cmd);
					_dtaAdapter.Fill(_dtsResDataSet);

					// The DataSet keeps the filled rows after the connection closes, so the
					// parsing below does not need an open connection.
					cmd.Connection.Close();

					// When no row matches, the method returns null rather than an empty object.
					if (_dtsResDataSet.Tables[0].Rows.Count == 0)
						return null;

					objLido = ParseSpfRegG140(_dtsResDataSet.Tables[0].Rows[0]);

					return objLido;
				}
			}
		}

		//********************************************************
		// Alterar
		//********************************************************
		public static bool Alterar(SpfRegG140 _SpfRegG140)
		{
			// The existence check runs through Ler on its own connection. If the ID is not found,
			// the method returns false and no UPDATE is sent.
			if (Ler(_SpfRegG140.ID) != null)
			{
				using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cnn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegG140]
					SET
						[dbo].[SpfRegG140].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegG140].[LINHA] = @p_LINHA,
						[dbo].[SpfRegG140].[HASH] = @p_HASH,
						[dbo].[SpfRegG140].[REG] = @p_REG,
						[dbo].[SpfRegG140].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegG140].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegG140].[QTDE] = @p_QTDE,
						[dbo].[SpfRegG140].[UNID] = @p_UNID,
						[dbo].[SpfRegG140].[VL_ICMS_OP_APLICADO] = @p_VL_ICMS_OP_APLICADO,
						[dbo].[SpfRegG140].[VL_ICMS_ST_APLICADO] = @p_VL_ICMS_ST_APLICADO,
						[dbo].[SpfRegG140].[VL_ICMS_FRT_APLICADO] = @p_VL_ICMS_FRT_APLICADO,
						[dbo].[SpfRegG140].[VL_ICMS_DIF_APLICADO] = @p_VL_ICMS_DIF_APLICADO
					WHERE [dbo].[SpfRegG140].[ID] = @p_ID";

							// Every column except ID is overwritten. A property left null on the
							// argument therefore sets that column to NULL instead of keeping the
							// stored value.
							cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegG140.ID;
							cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegG140.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegG140.LINHA;
							cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegG140.HASH;
							cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (string)_SpfRegG140.REG != null ? _SpfRegG140.REG : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_NUM_ITEM", System.Data.SqlDbType.VarChar, 3).Value = (string)_SpfRegG140.NUM_ITEM != null ? _SpfRegG140.NUM_ITEM : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (string)_SpfRegG140.COD_ITEM != null ? _SpfRegG140.COD_ITEM : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_QTDE", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.QTDE != null ? _SpfRegG140.QTDE : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.VarChar, 6).Value = (string)_SpfRegG140.UNID != null ? _SpfRegG140.UNID : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_VL_ICMS_OP_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_OP_APLICADO != null ? _SpfRegG140.VL_ICMS_OP_APLICADO : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_VL_ICMS_ST_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_ST_APLICADO != null ? _SpfRegG140.VL_ICMS_ST_APLICADO : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_VL_ICMS_FRT_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_FRT_APLICADO != null ? _SpfRegG140.VL_ICMS_FRT_APLICADO : (object)System.DBNull.Value; ;
							cmd.Parameters.Add("@p_VL_ICMS_DIF_APLICADO", System.Data.SqlDbType.Decimal).Value = (decimal?)_SpfRegG140.VL_ICMS_DIF_APLICADO != null ? _SpfRegG140.VL_ICMS_DIF_APLICADO : (object)System.DBNull.Value; ;

							// Returns true only when exactly one row was updated; any other count
							// returns false.
							return (cmd.ExecuteNonQuery() == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegG140]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		//********************************************************
		// Excluir
		//********************************************************
		public static bool Excluir(long SpfRegG140ID)
		{
			// This uses the same guard as Alterar: a missing ID returns false and no DELETE is
			// sent.
			if (Ler(SpfRegG140ID) != null)
			{
				using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cnn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegG140] WHERE [dbo].[SpfRegG140].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegG140ID;

							int ret = cmd.ExecuteNonQuery();

							cmd.Connection.Close();
							// Returns true only when exactly one row was deleted.
							return (ret == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegG140]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		//********************************************************
		// LerTodos
		//********************************************************
		public static List<SpfRegG140> LerTodos(string whereOrder = null)
		{
			List<SpfRegG140> lista = new List<SpfRegG140>();

			DataSet _dtsResDataSet = new DataSet();
			using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cnn;
					cmd.Connection.Open();

					// whereOrder is appended verbatim after a space, so it must be a complete
					// clause such as "WHERE ID_PAI = 10 ORDER BY LINHA". When it is null, every
					// row is returned with no ORDER BY.
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegG140]";
					if (whereOrder != null)
						cmd.CommandText += @" " + whereOrder;

					SqlDataAdapter _dtaAdapter = new SqlDataAdapter(cmd);
					_dtaAdapter.Fill(_dtsResDataSet);

					cmd.Connection.Close();

					// Each row goes through ParseSpfRegG140. An empty result gives an empty list,
					// never null.
					foreach (DataRow row in _dtsResDataSet.Tables[0].Rows)
					{
						lista.Add(SpfRegG140DAL.ParseSpfRegG140(row));
					}

					return lista;
				}
			}
		}

		//********************************************************
		// LerCount
		//********************************************************
		public static int LerCount()
		{
			// Counts every row in the table, with no filter. COUNT(*) yields a SQL int, so the
			// boxed value from ExecuteScalar matches the (int) cast.
			using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cnn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegG140]";

					int ret = (int)(cmd.ExecuteScalar());
					cmd.Connection.Close();

					return ret;
				}
			}
		}

	}
}
