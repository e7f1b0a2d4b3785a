/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC179] to SpfRegC179 objects and back through
 * static insert, read-by-ID, update, delete, list and count methods. Each method opens its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao and releases it through using blocks,
 * so no connection or transaction is shared between calls. Reads fill a DataSet and turn each
 * DataRow into an object through ParseSpfRegC179. Alterar and Excluir first call Ler to confirm
 * the ID exists, then run their statement on a second connection.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC179DAL
	{
		#region Parser

		/// <summary>
		/// Builds an object from one row that must contain every column named here. The five amount
		/// columns may be NULL and then become null properties. ID, ID_PAI, LINHA and HASH must be
		/// non-null, because long.Parse of the text of a DBNull throws. Values pass through
		/// ToString and Parse, so decimal text is written and read back with the current culture.
		/// </summary>
		public static SpfRegC179 ParseSpfRegC179(DataRow row)
		{
			decimal? VL_BC_ST_ORIG_DEST = null;
			if (!row.IsNull("BC_ST_ORIG_DEST")) VL_BC_ST_ORIG_DEST = decimal.Parse(row["BC_ST_ORIG_DEST"].ToString());
			decimal? VL_ICMS_ST_REP = null;
			if (!row.IsNull("ICMS_ST_REP")) VL_ICMS_ST_REP = decimal.Parse(row["ICMS_ST_REP"].ToString());
			decimal? VL_ICMS_ST_COMPL = null;
			if (!row.IsNull("ICMS_ST_COMPL")) VL_ICMS_ST_COMPL = decimal.Parse(row["ICMS_ST_COMPL"].ToString());
			decimal? VL_BC_RET = null;
			if (!row.IsNull("BC_RET")) VL_BC_RET = decimal.Parse(row["BC_RET"].ToString());
			decimal? VL_ICMS_RET = null;
			if (!row.IsNull("ICMS_RET")) VL_ICMS_RET = decimal.Parse(row["ICMS_RET"].ToString());

			SpfRegC179 _SpfRegC179 = new SpfRegC179()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				BC_ST_ORIG_DEST = VL_BC_ST_ORIG_DEST,
				ICMS_ST_REP = VL_ICMS_ST_REP,
				ICMS_ST_COMPL = VL_ICMS_ST_COMPL,
				BC_RET = VL_BC_RET,
				ICMS_RET = VL_ICMS_RET
			};

			return (_SpfRegC179);
		}
		#endregion

		#region Incluir

		/// <summary>
		/// Método de inclusão de um(a) SpfRegC179 na base de dados.
		/// </summary>
		/// <param name="_SpfRegC179">Objeto que será associado a um novo registro no banco de dados.</param>
		/// <returns></returns>
		public static long Incluir(SpfRegC179 _SpfRegC179)
		{
			// ID is left out of the column list because the database assigns it, and the method
			// returns that assigned value.
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					// Open sits before the try, so a failure to connect reaches the caller as the
					// original exception, not the wrapped one.
					try
					{
						// scope_identity() yields a numeric value, which ExecuteScalar would box
						// as a decimal. The CONVERT to bigint is what lets the (long)t unbox below
						// succeed. scope_identity is limited to this batch, so identities produced
						// by other sessions are not returned.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC179]
					(
						[dbo].[SpfRegC179].[ID_PAI],
						[dbo].[SpfRegC179].[LINHA],
						[dbo].[SpfRegC179].[HASH],
						[dbo].[SpfRegC179].[REG],
						[dbo].[SpfRegC179].[BC_ST_ORIG_DEST],
						[dbo].[SpfRegC179].[ICMS_ST_REP],
						[dbo].[SpfRegC179].[ICMS_ST_COMPL],
						[dbo].[SpfRegC179].[BC_RET],
						[dbo].[SpfRegC179].[ICMS_RET]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_BC_ST_ORIG_DEST,
						@p_ICMS_ST_REP,
						@p_ICMS_ST_COMPL,
						@p_BC_RET,
						@p_ICMS_RET
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC179.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC179.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC179.HASH;
						// A null REG is sent as DBNull and stored as SQL NULL; a non-null REG goes
						// out as varchar(4). The nullable amounts below follow the same
						// null-to-DBNull rule.
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC179.REG == null) ? (object)DBNull.Value : _SpfRegC179.REG;
						cmd.Parameters.Add("@p_BC_ST_ORIG_DEST", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.BC_ST_ORIG_DEST == null) ? (object)DBNull.Value : _SpfRegC179.BC_ST_ORIG_DEST;
						cmd.Parameters.Add("@p_ICMS_ST_REP", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.ICMS_ST_REP == null) ? (object)DBNull.Value : _SpfRegC179.ICMS_ST_REP;
						cmd.Parameters.Add("@p_ICMS_ST_COMPL", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.ICMS_ST_COMPL == null) ? (object)DBNull.Value : _SpfRegC179.ICMS_ST_COMPL;
						cmd.Parameters.Add("@p_BC_RET", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.BC_RET == null) ? (object)DBNull.Value : _SpfRegC179.BC_RET;
						cmd.Parameters.Add("@p_ICMS_RET", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.ICMS_RET == null) ? (object)DBNull.Value : _SpfRegC179.ICMS_RET;
						var t = cmd.ExecuteScalar();
						return ((long)t);
					}
					catch (Exception ex)
					{
						// Any failure in the insert surfaces as a plain Exception whose message is
						// the table prefix plus the original message. The original exception is
						// not attached as InnerException.
						throw new Exception("[dbo].[SpfRegC179]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		#endregion

		#region Ler

		/// <summary>
		/// Método de leitura de SpfRegC179 do banco de dados.
		/// </summary>
		/// <param name="SpfRegC179ID">ID buscado.</param>
		/// <returns></returns>
		public static SpfRegC179 Ler(long SpfRegC179ID)
		{
			SpfRegC179 _SpfRegC179 = new SpfRegC179();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					// TOP 1 keeps at most one row even if the ID appeared more than once.
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC179] WHERE [dbo].[SpfRegC179].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC179ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					// Fill still creates Tables[0] when nothing matches, so a missing ID is
					// detected by the row count and returned as null rather than thrown.
					if (ds.Tables[0].Rows.Count == 0) //Nenhum registro encontrado
					{
						return null;
					}
					_SpfRegC179 = ParseSpfRegC179(ds.Tables[0].Rows[0]);
					return _SpfRegC179;
				}
			}
		}

		#endregion

		#region Alterar

		/// <summary>
		/// Método de alteração de um(a) SpfRegC179 no banco de dados.
		/// </summary>
		/// <param name="_SpfRegC179">Objeto que será alterado no banco de dados.</param>
		/// <returns></returns>
		public static bool Alterar(SpfRegC179 _SpfRegC179)
		{
			// The existence check runs on its own connection. A missing ID returns false before
			// the update connection is opened.
			var alterar = Ler(_SpfRegC179.ID);
			if (alterar == null)
			{
				return false;
			}
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegC179]
					SET
						[dbo].[SpfRegC179].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC179].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC179].[HASH] = @p_HASH,
						[dbo].[SpfRegC179].[REG] = @p_REG,
						[dbo].[SpfRegC179].[BC_ST_ORIG_DEST] = @p_BC_ST_ORIG_DEST,
						[dbo].[SpfRegC179].[ICMS_ST_REP] = @p_ICMS_ST_REP,
						[dbo].[SpfRegC179].[ICMS_ST_COMPL] = @p_ICMS_ST_COMPL,
						[dbo].[SpfRegC179].[BC_RET] = @p_BC_RET,
						[dbo].[SpfRegC179].[ICMS_RET] = @p_ICMS_RET
					WHERE [dbo].[SpfRegC179].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC179.ID;
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC179.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC179.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC179.HASH;
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC179.REG == null) ? (object)DBNull.Value : _SpfRegC179.REG;
						cmd.Parameters.Add("@p_BC_ST_ORIG_DEST", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.BC_ST_ORIG_DEST == null) ? (object)DBNull.Value : _SpfRegC179.BC_ST_ORIG_DEST;
						cmd.Parameters.Add("@p_ICMS_ST_REP", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.ICMS_ST_REP == null) ? (object)DBNull.Value : _SpfRegC179.ICMS_ST_REP;
						cmd.Parameters.Add("@p_ICMS_ST_COMPL", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.ICMS_ST_COMPL == null) ? (object)DBNull.Value : _SpfRegC179.ICMS_ST_COMPL;
						cmd.Parameters.Add("@p_BC_RET", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.BC_RET == null) ? (object)DBNull.Value : _SpfRegC179.BC_RET;
						cmd.Parameters.Add("@p_ICMS_RET", System.Data.SqlDbType.Decimal).Value = (_SpfRegC179.ICMS_RET == null) ? (object)DBNull.Value : _SpfRegC179.ICMS_RET;
						int count = cmd.ExecuteNonQuery();
						// Returns true only when exactly one row changed. Zero rows, for example
						// when the row disappeared after the Ler check, gives false.
						return (count == 1) ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC179]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
		}
		#endregion

		#region Excluir

		/// <summary>
		/// Método de exclusão de um(a) SpfRegC179 do banco de dados.
		/// </summary>
		/// <param name="SpfRegC179ID">Objeto que representa o registro no banco de dados.</param>
		/// <returns></returns>
		public static bool Excluir(long SpfRegC179ID)
		{
			// Same pre-check as Alterar: an unknown ID returns false without issuing the DELETE.
			var excluir = Ler(SpfRegC179ID);
			if (excluir == null)
			{
				return false;
			}
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = "DELETE FROM [dbo].[SpfRegC179] WHERE [dbo].[SpfRegC179].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC179ID;
						int count = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						// Same one-row rule as Alterar.
						return (count == 1) ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC179]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
		}
		#endregion

		#region Ler todos

		/// <summary>
		/// Método de leitura dos SpfRegC179 do banco de dados.
		/// </summary>
		/// <param name="whereOrder">Where e Order by SQL da pesquisa.</param>
		/// <returns></returns>
		public static System.Collections.Generic.List<SpfRegC179> LerTodos(string whereOrder = null)
		{
			// Returns an empty list, never null, when no row matches.
			System.Collections.Generic.List<SpfRegC179> lst = new System.Collections.Generic.List<SpfRegC179>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC179]";
					if (whereOrder != null)
					{
						// The text is appended verbatim after one space, so the caller must supply
						// the full clause with its keywords. For example, "WHERE ID_PAI = 5 ORDER
						// BY LINHA" gives SELECT * FROM [dbo].[SpfRegC179] WHERE ID_PAI = 5 ORDER
						// BY LINHA.
						cmd.CommandText = cmd.CommandText + " " + whereOrder;
					}
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lst.Add(ParseSpfRegC179(row));
					}
					return lst;
				}
			}
		}
		#endregion

		#region Count

		/// <summary>
		/// Método que retorna a quantidade de SpfRegC179 do banco de dados.
		/// </summary>
		/// <returns></returns>
		public static int LerCount()
		{
			int ret = 0;
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC179]";
					// COUNT(*) returns int, so the direct unbox to int matches. The count covers
					// the whole table, with no filter.
					ret = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return ret;
				}
			}
		}
		#endregion
	} // class
} // namespace
