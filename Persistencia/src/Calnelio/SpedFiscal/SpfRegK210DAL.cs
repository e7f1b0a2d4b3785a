/*
 * Maps rows of the SpfRegK210 table to SpfRegK210 objects and back through static insert,
 * read-by-ID, update, delete, list and count methods. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it on exit, so no connection or transaction is shared between
 * calls. Every read goes through ParseSpfRegK210. Alterar and Excluir first call Ler to confirm
 * the row exists and then run their statement on a second connection. Write errors are rethrown as
 * a plain Exception naming the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK210DAL
	{
		/// <summary>
		/// Builds a SpfRegK210 from one row. The date and quantity columns are checked with IsNull,
		/// so a NULL stays null. ID, ID_PAI, LINHA and HASH are parsed without that check, so a
		/// NULL there makes Int64.Parse throw. The string columns use ToString directly, which
		/// turns a NULL into an empty string rather than null. Values make a text round trip under
		/// the current culture: a QTD_ORI of 12.5 is formatted and then read back by Decimal.Parse
		/// with the same culture.
		/// </summary>
		public static SpfRegK210 ParseSpfRegK210(DataRow row)
		{
			DateTime? p_DT_INI_OS = null;
			if (!row.IsNull("DT_INI_OS")) p_DT_INI_OS = DateTime.Parse(row["DT_INI_OS"].ToString());
			DateTime? p_DT_FIN_OS = null;
			if (!row.IsNull("DT_FIN_OS")) p_DT_FIN_OS = DateTime.Parse(row["DT_FIN_OS"].ToString());
			decimal? p_QTD_ORI = null;
			if (!row.IsNull("QTD_ORI")) p_QTD_ORI = Decimal.Parse(row["QTD_ORI"].ToString());
			SpfRegK210 obj_SpfRegK210 = new SpfRegK210() { ID = Int64.Parse(row["ID"].ToString()), ID_PAI = Int64.Parse(row["ID_PAI"].ToString()), LINHA = Int64.Parse(row["LINHA"].ToString()), HASH = Int64.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), DT_INI_OS = p_DT_INI_OS, DT_FIN_OS = p_DT_FIN_OS, COD_DOC_OS = row["COD_DOC_OS"].ToString(), COD_ITEM_ORI = row["COD_ITEM_ORI"].ToString(), QTD_ORI = p_QTD_ORI };
			return obj_SpfRegK210;
		}
		/// <summary>
		/// Inserts every field except ID and returns the new ID. SCOPE_IDENTITY yields a numeric,
		/// so the batch converts it to bigint, because the unbox to long below only succeeds on a
		/// boxed Int64. The argument's ID is neither read nor set.
		/// </summary>
		public static long Incluir(SpfRegK210 _SpfRegK210)
		{
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				try
				{
					command.CommandText = @"INSERT INTO [dbo].[SpfRegK210]
					(
						[dbo].[SpfRegK210].[ID_PAI],
						[dbo].[SpfRegK210].[LINHA],
						[dbo].[SpfRegK210].[HASH],
						[dbo].[SpfRegK210].[REG],
						[dbo].[SpfRegK210].[DT_INI_OS],
						[dbo].[SpfRegK210].[DT_FIN_OS],
						[dbo].[SpfRegK210].[COD_DOC_OS],
						[dbo].[SpfRegK210].[COD_ITEM_ORI],
						[dbo].[SpfRegK210].[QTD_ORI]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_INI_OS,
						@p_DT_FIN_OS,
						@p_COD_DOC_OS,
						@p_COD_ITEM_ORI,
						@p_QTD_ORI
					);
					SELECT CONVERT(bigint, scope_identity())";
					//---------------------------------------------------------------------
					command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK210.ID_PAI;
					command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK210.LINHA;
					command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK210.HASH;
					// Char parameters have fixed sizes (4, 30 and 60), and a longer string is cut
					// to that size when it is sent. Null strings and empty nullables go as DBNull,
					// so the column gets NULL.
					command.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegK210.REG != null ? _SpfRegK210.REG : DBNull.Value;
					command.Parameters.Add("@p_DT_INI_OS", SqlDbType.DateTime).Value = _SpfRegK210.DT_INI_OS == null ? DBNull.Value : (object)_SpfRegK210.DT_INI_OS;
					command.Parameters.Add("@p_DT_FIN_OS", SqlDbType.DateTime).Value = _SpfRegK210.DT_FIN_OS == null ? DBNull.Value : (object)_SpfRegK210.DT_FIN_OS;
					command.Parameters.Add("@p_COD_DOC_OS", SqlDbType.Char, 30).Value = _SpfRegK210.COD_DOC_OS != null ? _SpfRegK210.COD_DOC_OS : DBNull.Value;
					command.Parameters.Add("@p_COD_ITEM_ORI", SqlDbType.Char, 60).Value = _SpfRegK210.COD_ITEM_ORI != null ? _SpfRegK210.COD_ITEM_ORI : DBNull.Value;
					command.Parameters.Add("@p_QTD_ORI", SqlDbType.Decimal).Value = _SpfRegK210.QTD_ORI == null ? DBNull.Value : (object)_SpfRegK210.QTD_ORI;
					//---------------------------------------------------------------------
					object valorRetorno = command.ExecuteScalar();
					// If the batch yields NULL, ExecuteScalar returns DBNull and this unbox
					// throws, which the catch below wraps.
					return (long)valorRetorno;
				}
				catch (Exception ex)
				{
					// Only ex.Message is kept. The original exception is not attached as
					// InnerException, so callers lose its type and stack trace.
					throw new Exception("[dbo].[SpfRegK210]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}
		/// <summary>
		/// Returns the row with this ID, or null when none matches. The object created at the start
		/// is replaced by the parsed one.
		/// </summary>
		public static SpfRegK210 Ler(long SpfRegK210ID)
		{
			SpfRegK210 obj = new SpfRegK210();
			DataSet ds = new DataSet();
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK210] WHERE [dbo].[SpfRegK210].[ID] = @p_ID";
				command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK210ID;
				SqlDataAdapter da = new SqlDataAdapter(command);
				da.Fill(ds);
				command.Connection.Close();
				if (ds.Tables[0].Rows.Count == 0) return null;
				obj = ParseSpfRegK210(ds.Tables[0].Rows[0]);
				return obj;
			}
		}
		/// <summary>
		/// Returns false without writing when Ler finds no row. Otherwise it overwrites every
		/// column but ID from the object, so null fields become NULL. The result is true only when
		/// exactly one row is affected.
		/// </summary>
		public static Boolean Alterar(SpfRegK210 _SpfRegK210)
		{
			if (Ler(_SpfRegK210.ID) != null)
			{
				using (var connection = new SqlConnection(RegraNegocio.Conexao))
				using (var command = new SqlCommand())
				{
					Boolean valorRetorno = false;
					command.Connection = connection;
					command.Connection.Open();
					try
					{
						command.CommandText = @"UPDATE [dbo].[SpfRegK210]
					SET
						[dbo].[SpfRegK210].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK210].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK210].[HASH] = @p_HASH,
						[dbo].[SpfRegK210].[REG] = @p_REG,
						[dbo].[SpfRegK210].[DT_INI_OS] = @p_DT_INI_OS,
						[dbo].[SpfRegK210].[DT_FIN_OS] = @p_DT_FIN_OS,
						[dbo].[SpfRegK210].[COD_DOC_OS] = @p_COD_DOC_OS,
						[dbo].[SpfRegK210].[COD_ITEM_ORI] = @p_COD_ITEM_ORI,
						[dbo].[SpfRegK210].[QTD_ORI] = @p_QTD_ORI
					WHERE [dbo].[SpfRegK210].[ID] = @p_ID";
						//---------------------------------------------------------------------
						command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK210.ID;
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK210.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK210.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK210.HASH;
						command.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegK210.REG != null ? _SpfRegK210.REG : DBNull.Value;
						command.Parameters.Add("@p_DT_INI_OS", SqlDbType.DateTime).Value = _SpfRegK210.DT_INI_OS == null ? DBNull.Value : (object)_SpfRegK210.DT_INI_OS;
						command.Parameters.Add("@p_DT_FIN_OS", SqlDbType.DateTime).Value = _SpfRegK210.DT_FIN_OS == null ? DBNull.Value : (object)_SpfRegK210.DT_FIN_OS;
						command.Parameters.Add("@p_COD_DOC_OS", SqlDbType.Char, 30).Value = _SpfRegK210.COD_DOC_OS != null ? _SpfRegK210.COD_DOC_OS : DBNull.Value;
						command.Parameters.Add("@p_COD_ITEM_ORI", SqlDbType.Char, 60).Value = _SpfRegK210.COD_ITEM_ORI != null ? _SpfRegK210.COD_ITEM_ORI : DBNull.Value;
						command.Parameters.Add("@p_QTD_ORI", SqlDbType.Decimal).Value = _SpfRegK210.QTD_ORI == null ? DBNull.Value : (object)_SpfRegK210.QTD_ORI;
						//---------------------------------------------------------------------
						int retorno = command.ExecuteNonQuery();
						valorRetorno = (retorno == 1) ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegK210]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
					return valorRetorno;
				}
			}
			return false;
		}
		/// <summary>
		/// Uses the same existence check through Ler. Returns false when the row is absent or when
		/// the delete affects a number of rows other than one.
		/// </summary>
		public static Boolean Excluir(long SpfRegK210ID)
		{
			if (Ler(SpfRegK210ID) != null)
			{
				using (var connection = new SqlConnection(RegraNegocio.Conexao))
				using (var command = new SqlCommand())
				{
					Boolean valorRetorno = false;
					command.Connection = connection;
					command.Connection.Open();
					try
					{
						command.CommandText = @"DELETE FROM [dbo].[SpfRegK210] WHERE [dbo].[SpfRegK210].[ID] = @p_ID";
						command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK210ID;
						int retorno = command.ExecuteNonQuery();
						command.Connection.Close();
						valorRetorno = (retorno == 1) ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegK210]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
					return valorRetorno;
				}
			}
			return false;
		}
		/// <summary>
		/// whereOrder is appended verbatim after a space. For example, "WHERE ID_PAI = 7 ORDER BY
		/// LINHA" gives SELECT * FROM [dbo].[SpfRegK210] WHERE ID_PAI = 7 ORDER BY LINHA. When no
		/// rows match, the list is empty rather than null.
		/// </summary>
		public static List<SpfRegK210> LerTodos(string whereOrder = null)
		{
			List<SpfRegK210> lst = new List<SpfRegK210>();
			DataSet ds = new DataSet();
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				command.CommandText = "SELECT * FROM [dbo].[SpfRegK210]";
				if (whereOrder != null) command.CommandText += " " + whereOrder;
				SqlDataAdapter da = new SqlDataAdapter(command);
				da.Fill(ds);
				command.Connection.Close();
				foreach (DataRow r in ds.Tables[0].Rows)
				{
					lst.Add(ParseSpfRegK210(r));
				}
				return lst;
			}
		}
		/// <summary>
		/// Counts all rows without a filter. COUNT(*) returns an int, and the direct unbox to int
		/// relies on that.
		/// </summary>
		public static int LerCount()
		{
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK210]";
				int valorRetorno = (int)command.ExecuteScalar();
				command.Connection.Close();
				return valorRetorno;
			}
		}
	}
}
