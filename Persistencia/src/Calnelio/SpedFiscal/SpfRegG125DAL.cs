/*
 * Reads and writes SpfRegG125 records in the [dbo].[SpfRegG125] SQL Server table through static
 * methods, each opening its own connection from RegraNegocio.Conexao. ParseSpfRegG125 turns a
 * DataRow into an object and is shared by Ler and LerTodos. Alterar and Excluir call Ler first and
 * do nothing when the ID is absent. Writes bind every column as a typed parameter, mapping null
 * fields to DBNull. Database errors are rethrown as an Exception whose message puts the table name
 * before the original message.
 */
using System;
using System.Collections.Generic;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System.Data;
namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// All members are static and share no fields, so each call is independent and creates and
	/// disposes its own connection and command.
	/// </summary>
	public class SpfRegG125DAL
	{
		/// <summary>
		/// Requires non-null ID, ID_PAI, LINHA and HASH columns: a DBNull there becomes an empty
		/// string, and long.Parse then throws FormatException. Every value is read through its text
		/// form, so the date and decimal parses follow the current culture's format.
		/// </summary>
		public static SpfRegG125 ParseSpfRegG125(DataRow row)
		{
			// Only the date and money columns are treated as nullable: each stays null when the
			// cell holds DBNull, and is otherwise parsed from the cell text.
			DateTime? dT_MOV = null;
			if (!row.IsNull("DT_MOV")) dT_MOV = DateTime.Parse(row["DT_MOV"].ToString());
			decimal? vL_IMOB_ICMS_OP = null;
			if (!row.IsNull("VL_IMOB_ICMS_OP")) vL_IMOB_ICMS_OP = decimal.Parse(row["VL_IMOB_ICMS_OP"].ToString());
			decimal? vL_IMOB_ICMS_ST = null;
			if (!row.IsNull("VL_IMOB_ICMS_ST")) vL_IMOB_ICMS_ST = decimal.Parse(row["VL_IMOB_ICMS_ST"].ToString());
			decimal? vL_IMOB_ICMS_FRT = null;
			if (!row.IsNull("VL_IMOB_ICMS_FRT")) vL_IMOB_ICMS_FRT = decimal.Parse(row["VL_IMOB_ICMS_FRT"].ToString());
			decimal? vL_IMOB_ICMS_DIF = null;
			if (!row.IsNull("VL_IMOB_ICMS_DIF")) vL_IMOB_ICMS_DIF = decimal.Parse(row["VL_IMOB_ICMS_DIF"].ToString());
			decimal? vL_PARC_PASS = null;
			if (!row.IsNull("VL_PARC_PASS")) vL_PARC_PASS = decimal.Parse(row["VL_PARC_PASS"].ToString());
			// String columns are not null-checked, and a DBNull cell gives an empty string, so a
			// record saved by Incluir with REG = null reads back with REG = "".
			return new SpfRegG125
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_IND_BEM = row["COD_IND_BEM"].ToString(),
				DT_MOV = dT_MOV,
				TIPO_MOV = row["TIPO_MOV"].ToString(),
				VL_IMOB_ICMS_OP = vL_IMOB_ICMS_OP,
				VL_IMOB_ICMS_ST = vL_IMOB_ICMS_ST,
				VL_IMOB_ICMS_FRT = vL_IMOB_ICMS_FRT,
				VL_IMOB_ICMS_DIF = vL_IMOB_ICMS_DIF,
				NUM_PARC = row["NUM_PARC"].ToString(),
				VL_PARC_PASS = vL_PARC_PASS,
			};
		}
		/// <summary>
		/// Inserts every column except ID and returns the new ID from scope_identity(), read in the
		/// same batch. The value is converted to bigint in SQL so the boxed scalar unboxes directly
		/// to Int64.
		/// </summary>
		public static Int64 Incluir(SpfRegG125 _SpfRegG125)
		{
			using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					try
					{
						command.CommandText = @"INSERT INTO [dbo].[SpfRegG125]
					(
						[dbo].[SpfRegG125].[ID_PAI],
						[dbo].[SpfRegG125].[LINHA],
						[dbo].[SpfRegG125].[HASH],
						[dbo].[SpfRegG125].[REG],
						[dbo].[SpfRegG125].[COD_IND_BEM],
						[dbo].[SpfRegG125].[DT_MOV],
						[dbo].[SpfRegG125].[TIPO_MOV],
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_OP],
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_ST],
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_FRT],
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_DIF],
						[dbo].[SpfRegG125].[NUM_PARC],
						[dbo].[SpfRegG125].[VL_PARC_PASS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_IND_BEM,
						@p_DT_MOV,
						@p_TIPO_MOV,
						@p_VL_IMOB_ICMS_OP,
						@p_VL_IMOB_ICMS_ST,
						@p_VL_IMOB_ICMS_FRT,
						@p_VL_IMOB_ICMS_DIF,
						@p_NUM_PARC,
						@p_VL_PARC_PASS
					);
					SELECT CONVERT(bigint, scope_identity())";

						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG125.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG125.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG125.HASH;
						// The sizes given to the VarChar parameters (4, 60, 2, 3) set each
						// parameter's declared length, so longer input strings are cut to that
						// length before they are sent.
						command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegG125.REG ?? (object)DBNull.Value;
						command.Parameters.Add("@p_COD_IND_BEM", SqlDbType.VarChar, 60).Value = _SpfRegG125.COD_IND_BEM ?? (object)DBNull.Value;
						// The (object) cast boxes the nullable so that ?? can fall back to DBNull;
						// a null DT_MOV boxes to null and is sent as SQL NULL, and the decimal
						// fields below follow the same pattern.
						command.Parameters.Add("@p_DT_MOV", SqlDbType.Date).Value = (object)_SpfRegG125.DT_MOV ?? (object)DBNull.Value;
						command.Parameters.Add("@p_TIPO_MOV", SqlDbType.VarChar, 2).Value = _SpfRegG125.TIPO_MOV ?? (object)DBNull.Value;
						command.Parameters.Add("@p_VL_IMOB_ICMS_OP", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_OP ?? (object)DBNull.Value;
						command.Parameters.Add("@p_VL_IMOB_ICMS_ST", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_ST ?? (object)DBNull.Value;
						command.Parameters.Add("@p_VL_IMOB_ICMS_FRT", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_FRT ?? (object)DBNull.Value;
						command.Parameters.Add("@p_VL_IMOB_ICMS_DIF", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_DIF ?? (object)DBNull.Value;
						command.Parameters.Add("@p_NUM_PARC", SqlDbType.VarChar, 3).Value = _SpfRegG125.NUM_PARC ?? (object)DBNull.Value;
						command.Parameters.Add("@p_VL_PARC_PASS", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_PARC_PASS ?? (object)DBNull.Value;

						// ExecuteScalar returns the first column of the first result set, which
						// here is the trailing SELECT, because the INSERT itself returns no rows.
						return (Int64)command.ExecuteScalar();
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegG125]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns null when no row has the given ID, which is how Alterar and Excluir detect a
		/// missing record; TOP 1 keeps the result to at most one row.
		/// </summary>
		public static SpfRegG125 Ler(Int64 SpfRegG125ID)
		{
			SpfRegG125 _SpfRegG125 = new SpfRegG125();
			DataSet dataSet = new DataSet();
			using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					command.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegG125] WHERE [dbo].[SpfRegG125].[ID] = @p_ID";
					command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG125ID;
					SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
					// Fill adds Tables[0] even when the query matches nothing, so the row count
					// below can be read without checking for the table first.
					dataAdapter.Fill(dataSet);
					command.Connection.Close();
					if (dataSet.Tables[0].Rows.Count == 0) return null;
					_SpfRegG125 = ParseSpfRegG125(dataSet.Tables[0].Rows[0]);
					return _SpfRegG125;
				}
			}
		}
		/// <summary>
		/// Returns false without touching the table when Ler finds no row for the object's ID.
		/// Every column is overwritten, so null fields on the object clear the stored values.
		/// </summary>
		public static bool Alterar(SpfRegG125 _SpfRegG125)
		{
			SpfRegG125 SpfRegG125_Loaded = Ler(_SpfRegG125.ID);
			if (SpfRegG125_Loaded != null)
			{
				using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand command = new SqlCommand())
					{
						command.Connection = connection;
						command.Connection.Open();
						try
						{
							command.CommandText = @"UPDATE [dbo].[SpfRegG125]
					SET
						[dbo].[SpfRegG125].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegG125].[LINHA] = @p_LINHA,
						[dbo].[SpfRegG125].[HASH] = @p_HASH,
						[dbo].[SpfRegG125].[REG] = @p_REG,
						[dbo].[SpfRegG125].[COD_IND_BEM] = @p_COD_IND_BEM,
						[dbo].[SpfRegG125].[DT_MOV] = @p_DT_MOV,
						[dbo].[SpfRegG125].[TIPO_MOV] = @p_TIPO_MOV,
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_OP] = @p_VL_IMOB_ICMS_OP,
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_ST] = @p_VL_IMOB_ICMS_ST,
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_FRT] = @p_VL_IMOB_ICMS_FRT,
						[dbo].[SpfRegG125].[VL_IMOB_ICMS_DIF] = @p_VL_IMOB_ICMS_DIF,
						[dbo].[SpfRegG125].[NUM_PARC] = @p_NUM_PARC,
						[dbo].[SpfRegG125].[VL_PARC_PASS] = @p_VL_PARC_PASS
					WHERE [dbo].[SpfRegG125].[ID] = @p_ID";

							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegG125.ID;
							command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG125.ID_PAI;
							command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG125.LINHA;
							command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG125.HASH;
							command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegG125.REG ?? (object)DBNull.Value;
							command.Parameters.Add("@p_COD_IND_BEM", SqlDbType.VarChar, 60).Value = _SpfRegG125.COD_IND_BEM ?? (object)DBNull.Value;
							command.Parameters.Add("@p_DT_MOV", SqlDbType.Date).Value = (object)_SpfRegG125.DT_MOV ?? (object)DBNull.Value;
							command.Parameters.Add("@p_TIPO_MOV", SqlDbType.VarChar, 2).Value = _SpfRegG125.TIPO_MOV ?? (object)DBNull.Value;
							command.Parameters.Add("@p_VL_IMOB_ICMS_OP", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_OP ?? (object)DBNull.Value;
							command.Parameters.Add("@p_VL_IMOB_ICMS_ST", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_ST ?? (object)DBNull.Value;
							command.Parameters.Add("@p_VL_IMOB_ICMS_FRT", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_FRT ?? (object)DBNull.Value;
							command.Parameters.Add("@p_VL_IMOB_ICMS_DIF", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_IMOB_ICMS_DIF ?? (object)DBNull.Value;
							command.Parameters.Add("@p_NUM_PARC", SqlDbType.VarChar, 3).Value = _SpfRegG125.NUM_PARC ?? (object)DBNull.Value;
							command.Parameters.Add("@p_VL_PARC_PASS", SqlDbType.Decimal).Value = (object)_SpfRegG125.VL_PARC_PASS ?? (object)DBNull.Value;

							// ExecuteNonQuery returns the number of affected rows, and any count
							// other than 1, such as 0, makes the method return false.
							int result = command.ExecuteNonQuery();
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegG125]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Works like Alterar: it returns false when Ler finds no row for the ID, and otherwise
		/// deletes the row and returns true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(Int64 SpfRegG125ID)
		{
			SpfRegG125 SpfRegG125_Loaded = Ler(SpfRegG125ID);
			if (SpfRegG125_Loaded != null)
			{
				using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand command = new SqlCommand())
					{
						command.Connection = connection;
						command.Connection.Open();
						try
						{
							command.CommandText = @"DELETE FROM [dbo].[SpfRegG125] WHERE [dbo].[SpfRegG125].[ID] = @p_ID";
							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG125ID;
							int result = command.ExecuteNonQuery();
							command.Connection.Close();
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegG125]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// whereOrder is appended verbatim after the base SELECT with one space between them, so it
		/// must be a complete clause such as "WHERE ID_PAI = 7 ORDER BY LINHA". A null value
		/// returns every row, and no match gives an empty list rather than null.
		/// </summary>
		public static List<SpfRegG125> LerTodos(String whereOrder = null)
		{
			List<SpfRegG125> list = new List<SpfRegG125>();
			DataSet dataSet = new DataSet();
			using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					command.CommandText = @"SELECT * FROM [dbo].[SpfRegG125]";
					if (whereOrder != null) command.CommandText += @" " + whereOrder;
					SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
					dataAdapter.Fill(dataSet);
					command.Connection.Close();
					foreach (DataRow row in dataSet.Tables[0].Rows) { list.Add(ParseSpfRegG125(row)); }
					return list;
				}
			}
		}
		/// <summary>
		/// COUNT(*) comes back as a SQL int, so the boxed scalar unboxes directly with the (int)
		/// cast.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					command.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegG125]";
					int _count = (int)command.ExecuteScalar();
					command.Connection.Close();
					return _count;
				}
			}
		}
	}
}
