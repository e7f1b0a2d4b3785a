/*
 * Maps rows of the SpfRegC180 table to SpfRegC180 objects and back, with one static method each to
 * insert, read by ID, update, delete, read all and count. Each public method opens its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao and runs one parameterized command. The
 * connection and command are disposed through using blocks, and no state is shared between calls.
 * Read paths fill a DataSet and pass each row to ParseSpfRegC180. Alterar and Excluir call Ler
 * first, so each makes two round trips and returns false without touching the table when the ID is
 * not found. Insert, update and delete failures are rethrown as a plain Exception that carries
 * only the original message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Data Access Layer - SpfRegC180DAL
	/// </summary>
	public class SpfRegC180DAL
	{

		/// <summary>
		/// Builds one entity from a DataRow whose columns match the table. Nullable decimal columns
		/// are read into locals first, so a database null becomes null instead of reaching
		/// decimal.Parse. ID, ID_PAI, LINHA and HASH go through long.Parse on their text, so a null
		/// in any of them gives empty text and a FormatException. Text columns that are null come
		/// back as empty strings, because DBNull.ToString returns an empty string.
		/// </summary>
		public static SpfRegC180 ParseSpfRegC180(DataRow row)
        {
			decimal? QUANT_CONV;
			QUANT_CONV = null;
			// The value makes a round trip through ToString and decimal.Parse, and both use the
			// current culture. For example, 12.5 is written as "12,5" under a comma culture and
			// parsed back to 12.5.
			if (!row.IsNull("QUANT_CONV")) QUANT_CONV = decimal.Parse(row["QUANT_CONV"].ToString());
			decimal? VL_UNIT_CONV;
			VL_UNIT_CONV = null;
			if (!row.IsNull("VL_UNIT_CONV")) VL_UNIT_CONV = decimal.Parse(row["VL_UNIT_CONV"].ToString());
			decimal? VL_UNIT_ICMS_OP_CONV;
			VL_UNIT_ICMS_OP_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_OP_CONV")) VL_UNIT_ICMS_OP_CONV = decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());
			decimal? VL_UNIT_BC_ICMS_ST_CONV;
			VL_UNIT_BC_ICMS_ST_CONV = null;
			if (!row.IsNull("VL_UNIT_BC_ICMS_ST_CONV")) VL_UNIT_BC_ICMS_ST_CONV = decimal.Parse(row["VL_UNIT_BC_ICMS_ST_CONV"].ToString());
			decimal? VL_UNIT_ICMS_ST_CONV;
			VL_UNIT_ICMS_ST_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_CONV")) VL_UNIT_ICMS_ST_CONV = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV"].ToString());
			decimal? VL_UNIT_FCP_ST_CONV;
			VL_UNIT_FCP_ST_CONV = null;
			if (!row.IsNull("VL_UNIT_FCP_ST_CONV")) VL_UNIT_FCP_ST_CONV = decimal.Parse(row["VL_UNIT_FCP_ST_CONV"].ToString());
			SpfRegC180 fieldValues = new SpfRegC180
			{
				   ID = long.Parse(row["ID"].ToString())
				 , ID_PAI = long.Parse(row["ID_PAI"].ToString())
				 , LINHA = long.Parse(row["LINHA"].ToString())
				 , HASH = long.Parse(row["HASH"].ToString())
				 , REG = row["REG"].ToString()
				 , COD_RESP_RET = row["COD_RESP_RET"].ToString()
				 , QUANT_CONV = QUANT_CONV
				 , UNID = row["UNID"].ToString()
				 , VL_UNIT_CONV = VL_UNIT_CONV
				 , VL_UNIT_ICMS_OP_CONV = VL_UNIT_ICMS_OP_CONV
				 , VL_UNIT_BC_ICMS_ST_CONV = VL_UNIT_BC_ICMS_ST_CONV
				 , VL_UNIT_ICMS_ST_CONV = VL_UNIT_ICMS_ST_CONV
				 , VL_UNIT_FCP_ST_CONV = VL_UNIT_FCP_ST_CONV
				 , COD_DA = row["COD_DA"].ToString()
				 , NUM_DA = row["NUM_DA"].ToString()
			};
			return fieldValues;
		}

		/// <summary>
		/// Inclui um(a) SpfRegC180 no banco de dados.
		/// </summary>
		/// <param name="_SpfRegC180"></param>
		public static long Incluir(SpfRegC180 _SpfRegC180)
        {
			// Returns the identity that the database assigned to the new row. The ID on the passed
			// object is neither sent nor updated, so callers learn the new ID only from this
			// return value.
			using (SqlConnection SqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCommand = new SqlCommand())
				{
					SqlCommand.Connection = SqlConnection;
					// The connection opens before the try block, so a failure to open escapes
					// without the wrapping message below.
					SqlCommand.Connection.Open();
					try
					{
						// ID is left out of the column list so the database generates it. The
						// trailing SELECT runs in the same batch and returns SCOPE_IDENTITY, which
						// is the identity from this insert, not one created by a trigger or
						// another session.
						SqlCommand.CommandText = "INSERT INTO [dbo].[SpfRegC180]\r\n" +
											"				(\r\n" +
											"					[dbo].[SpfRegC180].[ID_PAI],\r\n" +
											"					[dbo].[SpfRegC180].[LINHA],\r\n" +
											"					[dbo].[SpfRegC180].[HASH],\r\n" +
											"					[dbo].[SpfRegC180].[REG],\r\n" +
											"					[dbo].[SpfRegC180].[COD_RESP_RET],\r\n" +
											"					[dbo].[SpfRegC180].[QUANT_CONV],\r\n" +
											"					[dbo].[SpfRegC180].[UNID],\r\n" +
											"					[dbo].[SpfRegC180].[VL_UNIT_CONV],\r\n" +
											"					[dbo].[SpfRegC180].[VL_UNIT_ICMS_OP_CONV],\r\n" +
											"					[dbo].[SpfRegC180].[VL_UNIT_BC_ICMS_ST_CONV],\r\n" +
											"					[dbo].[SpfRegC180].[VL_UNIT_ICMS_ST_CONV],\r\n" +
											"					[dbo].[SpfRegC180].[VL_UNIT_FCP_ST_CONV],\r\n" +
											"					[dbo].[SpfRegC180].[COD_DA],\r\n" +
											"					[dbo].[SpfRegC180].[NUM_DA]\r\n" +
											"				)\r\n" +
											"				VALUES\r\n" +
											"				(\r\n" +
											"					@p_ID_PAI,\r\n" +
											"					@p_LINHA,\r\n" +
											"					@p_HASH,\r\n" +
											"					@p_REG,\r\n" +
											"					@p_COD_RESP_RET,\r\n" +
											"					@p_QUANT_CONV,\r\n" +
											"					@p_UNID,\r\n" +
											"					@p_VL_UNIT_CONV,\r\n" +
											"					@p_VL_UNIT_ICMS_OP_CONV,\r\n" +
											"					@p_VL_UNIT_BC_ICMS_ST_CONV,\r\n" +
											"					@p_VL_UNIT_ICMS_ST_CONV,\r\n" +
											"					@p_VL_UNIT_FCP_ST_CONV,\r\n" +
											"					@p_COD_DA,\r\n" +
											"					@p_NUM_DA\r\n" +
											"				);\r\n" +
											"				SELECT CONVERT(bigint, scope_identity())";

						// Parameters are matched by name, so their order need not follow the
						// column list. Null strings and decimals without a value are sent as
						// DBNull. The decimal parameters declare no precision or scale, so those
						// are inferred from each value.
						SqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC180.ID_PAI;
						SqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC180.LINHA;
						SqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC180.HASH;
						SqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC180.REG == null ? (object)DBNull.Value : _SpfRegC180.REG;
						SqlCommand.Parameters.Add("@p_COD_RESP_RET", SqlDbType.NVarChar, 1).Value = _SpfRegC180.COD_RESP_RET == null ? (object)DBNull.Value : _SpfRegC180.COD_RESP_RET;
						SqlCommand.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC180.QUANT_CONV.HasValue ? _SpfRegC180.QUANT_CONV : (object)DBNull.Value;
						SqlCommand.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = _SpfRegC180.UNID == null ? (object)DBNull.Value : _SpfRegC180.UNID;
						SqlCommand.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_CONV.HasValue ? _SpfRegC180.VL_UNIT_CONV : (object)DBNull.Value;
						SqlCommand.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_ICMS_OP_CONV.HasValue ? _SpfRegC180.VL_UNIT_ICMS_OP_CONV : (object)DBNull.Value;
						SqlCommand.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_BC_ICMS_ST_CONV.HasValue ? _SpfRegC180.VL_UNIT_BC_ICMS_ST_CONV : (object)DBNull.Value;
						SqlCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_ICMS_ST_CONV.HasValue ? _SpfRegC180.VL_UNIT_ICMS_ST_CONV : (object)DBNull.Value;
						SqlCommand.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_FCP_ST_CONV.HasValue ? _SpfRegC180.VL_UNIT_FCP_ST_CONV : (object)DBNull.Value;
						SqlCommand.Parameters.Add("@p_COD_DA", SqlDbType.NVarChar, 1).Value = _SpfRegC180.COD_DA == null ? (object)DBNull.Value : _SpfRegC180.COD_DA;
						SqlCommand.Parameters.Add("@p_NUM_DA", SqlDbType.NVarChar, 255).Value = _SpfRegC180.NUM_DA == null ? (object)DBNull.Value : _SpfRegC180.NUM_DA;

						object o = SqlCommand.ExecuteScalar();
						// The unboxing cast works only because the batch converts the identity to
						// bigint, which arrives as a long. On its own, SCOPE_IDENTITY yields a
						// numeric value that would arrive as a decimal.
						return (long)o;

					}
					catch (Exception ex)
					{
						// The wrapper keeps only the message text of the original exception. Its
						// type, stack trace and inner exception are not attached.
						throw new Exception("[dbo].[SpfRegC180]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}

		}


		/// <summary>
		/// Le um(a) SpfRegC180 no banco de dados.
		/// </summary>
		/// <param name="SpfRegC180ID"></param>
		public static SpfRegC180 Ler(long SpfRegC180ID)
		{
			// This empty instance is either replaced by the parsed row or discarded; when no row
			// has the given ID the method returns null.
			SpfRegC180 retorno = new SpfRegC180();
			DataSet SqlDataSet = new DataSet();
			using (SqlConnection SqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCommand = new SqlCommand())
				{
					SqlCommand.Connection = SqlConnection;
					SqlCommand.Connection.Open();
					// TOP 1 caps the result at one row, so only Rows[0] is ever read.
					SqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC180]"
										+ " WHERE [dbo].[SpfRegC180].[ID] = @p_ID";

					SqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC180ID;

					SqlDataAdapter SqlDataAdapter = new SqlDataAdapter(SqlCommand);
					SqlDataAdapter.Fill(SqlDataSet);
					SqlCommand.Connection.Close();

					// After Fill with a SELECT, Tables[0] exists even when no row matched, so this
					// index is safe to read and zero rows means not found.
					if (SqlDataSet.Tables[0].Rows.Count == 0) return null;

					retorno = SpfRegC180DAL.ParseSpfRegC180(SqlDataSet.Tables[0].Rows[0]);
					return retorno;
				}
			}

		}



		/// <summary>
		/// Altera um(a) SpfRegC180 no banco de dados.
		/// </summary>
		/// <param name="_SpfRegC180"></param>
		public static bool Alterar(SpfRegC180 _SpfRegC180)
		{
			// The existence check reads the whole row over its own connection before the update.
			// If nothing is found, the method skips to the final return false without opening a
			// second connection.
			if(SpfRegC180DAL.Ler(_SpfRegC180.ID) != null)
            {
				using (SqlConnection SqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand SqlCommand = new SqlCommand())
					{
						SqlCommand.Connection = SqlConnection;
						SqlCommand.Connection.Open();
						try
						{
							// Every column except ID is overwritten. Properties that are null or
							// without a value on the passed object therefore replace stored data
							// with NULL.
							SqlCommand.CommandText = "UPDATE [dbo].[SpfRegC180]\r\n" +
												"				SET \r\n" +
												"					[dbo].[SpfRegC180].[ID_PAI] = @p_ID_PAI,\r\n" +
												"					[dbo].[SpfRegC180].[LINHA] = @p_LINHA,\r\n" +
												"					[dbo].[SpfRegC180].[HASH] = @p_HASH,\r\n" +
												"					[dbo].[SpfRegC180].[REG] = @p_REG,\r\n" +
												"					[dbo].[SpfRegC180].[COD_RESP_RET] = @p_COD_RESP_RET,\r\n" +
												"					[dbo].[SpfRegC180].[QUANT_CONV] = @p_QUANT_CONV,\r\n" +
												"					[dbo].[SpfRegC180].[UNID] = @p_UNID,\r\n" +
												"					[dbo].[SpfRegC180].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,\r\n" +
												"					[dbo].[SpfRegC180].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,\r\n" +
												"					[dbo].[SpfRegC180].[VL_UNIT_BC_ICMS_ST_CONV] = @p_VL_UNIT_BC_ICMS_ST_CONV,\r\n" +
												"					[dbo].[SpfRegC180].[VL_UNIT_ICMS_ST_CONV] = @p_VL_UNIT_ICMS_ST_CONV,\r\n" +
												"					[dbo].[SpfRegC180].[VL_UNIT_FCP_ST_CONV] = @p_VL_UNIT_FCP_ST_CONV,\r\n" +
												"					[dbo].[SpfRegC180].[COD_DA] = @p_COD_DA,\r\n" +
												"					[dbo].[SpfRegC180].[NUM_DA] = @p_NUM_DA\r\n" +
												"				WHERE [dbo].[SpfRegC180].[ID] = @p_ID";

							SqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC180.ID;
							SqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC180.ID_PAI;
							SqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC180.LINHA;
							SqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC180.HASH;
							SqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC180.REG == null ? (object)DBNull.Value : _SpfRegC180.REG;
							SqlCommand.Parameters.Add("@p_COD_RESP_RET", SqlDbType.NVarChar, 1).Value = _SpfRegC180.COD_RESP_RET == null ? (object)DBNull.Value : _SpfRegC180.COD_RESP_RET;
							SqlCommand.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC180.QUANT_CONV.HasValue ? _SpfRegC180.QUANT_CONV : (object)DBNull.Value;
							SqlCommand.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = _SpfRegC180.UNID == null ? (object)DBNull.Value : _SpfRegC180.UNID;
							SqlCommand.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_CONV.HasValue ? _SpfRegC180.VL_UNIT_CONV : (object)DBNull.Value;
							SqlCommand.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_ICMS_OP_CONV.HasValue ? _SpfRegC180.VL_UNIT_ICMS_OP_CONV : (object)DBNull.Value;
							SqlCommand.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_BC_ICMS_ST_CONV.HasValue ? _SpfRegC180.VL_UNIT_BC_ICMS_ST_CONV : (object)DBNull.Value;
							SqlCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_ICMS_ST_CONV.HasValue ? _SpfRegC180.VL_UNIT_ICMS_ST_CONV : (object)DBNull.Value;
							SqlCommand.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV", SqlDbType.Decimal).Value = _SpfRegC180.VL_UNIT_FCP_ST_CONV.HasValue ? _SpfRegC180.VL_UNIT_FCP_ST_CONV : (object)DBNull.Value;
							SqlCommand.Parameters.Add("@p_COD_DA", SqlDbType.NVarChar, 1).Value = _SpfRegC180.COD_DA == null ? (object)DBNull.Value : _SpfRegC180.COD_DA;
							SqlCommand.Parameters.Add("@p_NUM_DA", SqlDbType.NVarChar, 255).Value = _SpfRegC180.NUM_DA == null ? (object)DBNull.Value : _SpfRegC180.NUM_DA;

							int numAffected = SqlCommand.ExecuteNonQuery();
							// Returns true only when exactly one row changed. A row deleted
							// between the check and this update affects 0 rows and yields false.
							return (numAffected == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC180]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Exclui um(a) SpfRegC180 no banco de dados.
		/// </summary>
		/// <param name="SpfRegC180ID"></param>
		public static bool Excluir(long SpfRegC180ID)
		{
			// Same pre-read as Alterar. A missing ID returns false and no DELETE is sent.
			if (SpfRegC180DAL.Ler(SpfRegC180ID) != null)
			{
				using (SqlConnection SqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand SqlCommand = new SqlCommand())
					{
						SqlCommand.Connection = SqlConnection;
						SqlCommand.Connection.Open();
						try
						{
							SqlCommand.CommandText = "DELETE FROM [dbo].[SpfRegC180] WHERE [dbo].[SpfRegC180].[ID] = @p_ID";

							SqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC180ID;

							int numAffected = SqlCommand.ExecuteNonQuery();
							SqlCommand.Connection.Close();

							// Returns true only when exactly one row was removed. A row deleted by
							// someone else after the check gives 0 and so false.
							return (numAffected == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC180]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Le todos os registros da tabela [dbo].[SpfRegC180]
		/// </summary>
		/// <param name="whereOrder"></param>
		public static List<SpfRegC180> LerTodos(string whereOrder = null)
		{
			List<SpfRegC180> list = new List<SpfRegC180>();
			DataSet SqlDataSet = new DataSet();
			using (SqlConnection SqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCommand = new SqlCommand())
				{
					SqlCommand.Connection = SqlConnection;
					SqlCommand.Connection.Open();
					SqlCommand.CommandText = "SELECT * FROM [dbo].[SpfRegC180]";
					// whereOrder is appended verbatim after a single space, so it must be complete
					// SQL text, such as "WHERE ID_PAI = 5 ORDER BY LINHA". When it is null, the
					// whole table is returned in no guaranteed order.
					if (whereOrder != null) SqlCommand.CommandText += " " + whereOrder;


					SqlDataAdapter SqlDataAdapter = new SqlDataAdapter(SqlCommand);
					SqlDataAdapter.Fill(SqlDataSet);
					SqlCommand.Connection.Close();

					// Rows are parsed in the order the query returned them. An empty result gives
					// an empty list, never null.
					foreach (DataRow row in SqlDataSet.Tables[0].Rows)
					{
						list.Add(ParseSpfRegC180(row));
					}
					return list;
				}
			}

		}

		/// <summary>
		/// Conta total de registros da tabela
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection SqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCommand = new SqlCommand())
				{
					SqlCommand.Connection = SqlConnection;
					SqlCommand.Connection.Open();
					SqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC180]";

					// In SQL Server, COUNT(*) returns int, so the unboxing cast to int holds. An
					// empty table returns 0.
					int retorno = (int)SqlCommand.ExecuteScalar();

					SqlCommand.Connection.Close();
					return retorno;
				}
			}
		}
	}
}
