/*
 * Stores and loads SpfRegB035 rows in the SQL Server table [dbo].[SpfRegB035] through static
 * methods. Each data-access method opens its own connection from RegraNegocio.Conexao and disposes
 * it when done. ParseSpfRegB035 is the one place where a result row becomes an object, and both
 * Ler and LerTodos go through it. Alterar and Excluir first call Ler to check that the ID exists,
 * so each costs two round trips and returns false without touching the table when the row is
 * missing. Write failures are rethrown as a plain Exception that carries only the inner message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal {
	public class SpfRegB035DAL {
		/// <summary>
		/// Turns one result row into a SpfRegB035 and expects the table's column names. Each of the
		/// five decimal columns becomes null when the database value is null; otherwise it is
		/// parsed from its text form with decimal.Parse.
		/// </summary>
		public static SpfRegB035 ParseSpfRegB035(DataRow row)
		{
			decimal? VL_CONT_P = null;
			if(!row.IsNull("VL_CONT_P")) VL_CONT_P = decimal.Parse(row["VL_CONT_P"].ToString());
			decimal? VL_BC_ISS_P = null;
			if(!row.IsNull("VL_BC_ISS_P")) VL_BC_ISS_P = decimal.Parse(row["VL_BC_ISS_P"].ToString());
			decimal? ALIQ_ISS = null;
			if(!row.IsNull("ALIQ_ISS")) ALIQ_ISS = decimal.Parse(row["ALIQ_ISS"].ToString());
			decimal? VL_ISS_P = null;
			if(!row.IsNull("VL_ISS_P")) VL_ISS_P = decimal.Parse(row["VL_ISS_P"].ToString());
			decimal? VL_ISNT_ISS_P = null;
			if(!row.IsNull("VL_ISNT_ISS_P")) VL_ISNT_ISS_P = decimal.Parse(row["VL_ISNT_ISS_P"].ToString());

			// ID, ID_PAI, LINHA and HASH are parsed without a null check, so a null in any of them
			// makes long.Parse throw. REG and COD_SERV go through ToString, which turns a database
			// null into an empty string.
			SpfRegB035 Item = new SpfRegB035(){ID = long.Parse(row["ID"].ToString()),
														ID_PAI = long.Parse(row["ID_PAI"].ToString()),
														LINHA = long.Parse(row["LINHA"].ToString()),
														HASH = long.Parse(row["HASH"].ToString()),
														REG = row["REG"].ToString(),
														VL_CONT_P = VL_CONT_P,
														VL_BC_ISS_P = VL_BC_ISS_P,
														ALIQ_ISS = ALIQ_ISS,
														VL_ISS_P = VL_ISS_P,
														VL_ISNT_ISS_P = VL_ISNT_ISS_P,
														COD_SERV = row["COD_SERV"].ToString()};
			return Item;
		}

	 	/// <summary>
	 	/// Inserts the record and returns the new ID. The ID property is ignored because that
	 	/// column is left out of the INSERT. The identity value comes back from the trailing
	 	/// SELECT, converted to bigint so that the cast to long succeeds.
	 	/// </summary>
	 	public static long Incluir(SpfRegB035 _SpfRegB035)
		{
			using (var Conn = new SqlConnection(RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = Conn;
				cmd.Connection.Open();
				try
				{
					cmd.CommandText = @"INSERT INTO [dbo].[SpfRegB035]
					(
						[dbo].[SpfRegB035].[ID_PAI],
						[dbo].[SpfRegB035].[LINHA],
						[dbo].[SpfRegB035].[HASH],
						[dbo].[SpfRegB035].[REG],
						[dbo].[SpfRegB035].[VL_CONT_P],
						[dbo].[SpfRegB035].[VL_BC_ISS_P],
						[dbo].[SpfRegB035].[ALIQ_ISS],
						[dbo].[SpfRegB035].[VL_ISS_P],
						[dbo].[SpfRegB035].[VL_ISNT_ISS_P],
						[dbo].[SpfRegB035].[COD_SERV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_CONT_P,
						@p_VL_BC_ISS_P,
						@p_ALIQ_ISS,
						@p_VL_ISS_P,
						@p_VL_ISNT_ISS_P,
						@p_COD_SERV
					);
					SELECT CONVERT(bigint, scope_identity())";

					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB035.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB035.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB035.HASH;
					// Null strings and nullable decimals without a value are sent as DBNull, so
					// those columns receive SQL NULL.
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegB035.REG == null ? (object)DBNull.Value : _SpfRegB035.REG;
					cmd.Parameters.Add("@p_VL_CONT_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_CONT_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_CONT_P;
					cmd.Parameters.Add("@p_VL_BC_ISS_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_BC_ISS_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_BC_ISS_P;
					cmd.Parameters.Add("@p_ALIQ_ISS", SqlDbType.Decimal).Value = !_SpfRegB035.ALIQ_ISS.HasValue ? DBNull.Value : (object)_SpfRegB035.ALIQ_ISS;
					cmd.Parameters.Add("@p_VL_ISS_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_ISS_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_ISS_P;
					cmd.Parameters.Add("@p_VL_ISNT_ISS_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_ISNT_ISS_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_ISNT_ISS_P;
					cmd.Parameters.Add("@p_COD_SERV", SqlDbType.VarChar, 4).Value = _SpfRegB035.COD_SERV == null ? (object)DBNull.Value : _SpfRegB035.COD_SERV;

					object result = cmd.ExecuteScalar();
					return (long)result;

				}
				catch (Exception e)
				{
					// Any failure, including a failed cast of the result, is rethrown with only
					// the inner message, so the original exception type and stack trace are not
					// kept.
					throw new Exception("[dbo].[SpfRegB035]DAL - Falha na inclusão no banco. \n" + e.Message);
				}
			}
		}

		/// <summary>
		/// Loads one record by primary key and returns null when no row matches. TOP 1 keeps only
		/// the first row if more than one matches.
		/// </summary>
		public static SpfRegB035 Ler(long SpfRegB035ID)
		{
			SpfRegB035 Item = new SpfRegB035();
			DataSet ds = new DataSet();

			using (var Conn = new SqlConnection(RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = Conn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegB035] WHERE [dbo].[SpfRegB035].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB035ID;
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(ds);
				cmd.Connection.Close();
				if (ds.Tables[0].Rows.Count == 0) return null;

				Item = ParseSpfRegB035(ds.Tables[0].Rows[0]);
				return Item;
			}
		}
		/// <summary>
		/// Overwrites every column except ID in the row whose ID matches. Returns false when Ler
		/// finds no such row; otherwise returns true only when the UPDATE affects exactly one row.
		/// Exceptions from Ler are not wrapped, because that call sits outside the try.
		/// </summary>
		public static bool Alterar(SpfRegB035 _SpfRegB035)
		{
			if(Ler(_SpfRegB035.ID) != null)
			{
				using (var Conn = new SqlConnection(RegraNegocio.Conexao))
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = Conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegB035]
					SET
						[dbo].[SpfRegB035].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB035].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB035].[HASH] = @p_HASH,
						[dbo].[SpfRegB035].[REG] = @p_REG,
						[dbo].[SpfRegB035].[VL_CONT_P] = @p_VL_CONT_P,
						[dbo].[SpfRegB035].[VL_BC_ISS_P] = @p_VL_BC_ISS_P,
						[dbo].[SpfRegB035].[ALIQ_ISS] = @p_ALIQ_ISS,
						[dbo].[SpfRegB035].[VL_ISS_P] = @p_VL_ISS_P,
						[dbo].[SpfRegB035].[VL_ISNT_ISS_P] = @p_VL_ISNT_ISS_P,
						[dbo].[SpfRegB035].[COD_SERV] = @p_COD_SERV
					WHERE [dbo].[SpfRegB035].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegB035.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB035.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB035.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB035.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegB035.REG == null ? (object)DBNull.Value : _SpfRegB035.REG;
						cmd.Parameters.Add("@p_VL_CONT_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_CONT_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_CONT_P;
						cmd.Parameters.Add("@p_VL_BC_ISS_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_BC_ISS_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_BC_ISS_P;
						cmd.Parameters.Add("@p_ALIQ_ISS", SqlDbType.Decimal).Value = !_SpfRegB035.ALIQ_ISS.HasValue ? DBNull.Value : (object)_SpfRegB035.ALIQ_ISS;
						cmd.Parameters.Add("@p_VL_ISS_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_ISS_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_ISS_P;
						cmd.Parameters.Add("@p_VL_ISNT_ISS_P", SqlDbType.Decimal).Value = !_SpfRegB035.VL_ISNT_ISS_P.HasValue ? DBNull.Value : (object)_SpfRegB035.VL_ISNT_ISS_P;
						cmd.Parameters.Add("@p_COD_SERV", SqlDbType.VarChar, 4).Value = _SpfRegB035.COD_SERV == null ? (object)DBNull.Value : _SpfRegB035.COD_SERV;

						int retorno = cmd.ExecuteNonQuery();
						return (retorno == 1);

					}
					catch (Exception e)
					{
						throw new Exception("[dbo].[SpfRegB035]DAL - Falha na alteração no banco. \n" + e.Message);
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Deletes by ID with the same existence check as Alterar. Returns false when the row is
		/// missing, and true only when exactly one row is deleted.
		/// </summary>
		public static bool Excluir(long SpfRegB035ID)
		{
			if(Ler(SpfRegB035ID) != null)
			{
				using (var Conn = new SqlConnection(RegraNegocio.Conexao))
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = Conn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegB035] WHERE [dbo].[SpfRegB035].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB035ID;

						int retorno = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return (retorno == 1);

					}
					catch (Exception e)
					{
						throw new Exception("[dbo].[SpfRegB035]DAL - Falha na alteração no banco. \n" + e.Message);
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns every record, optionally filtered or ordered by whereOrder, which is appended
		/// verbatim after a space. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" yields SELECT *
		/// FROM [dbo].[SpfRegB035] WHERE ID_PAI = 7 ORDER BY LINHA. An empty result gives an empty
		/// list, not null.
		/// </summary>
		public static List<SpfRegB035> LerTodos(string whereOrder = null)
		{
			List<SpfRegB035> Lista = new List<SpfRegB035>();
			DataSet ds = new DataSet();

			using (var Conn = new SqlConnection(RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = Conn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegB035]";

				if(whereOrder != null) cmd.CommandText += " "+whereOrder;

				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(ds);
				cmd.Connection.Close();

				foreach (DataRow row in ds.Tables[0].Rows)
					{
						Lista.Add(ParseSpfRegB035(row));
					}
					return Lista;
				}
			}

		/// <summary>
		/// COUNT(*) returns a SQL int, which is why the direct cast to int holds.
		/// </summary>
		public static int LerCount()
		{
			using (var Conn = new SqlConnection(RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = Conn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegB035]";

				int Count = (int)cmd.ExecuteScalar();
				cmd.Connection.Close();
				return Count;
			}
		}
	}
}
