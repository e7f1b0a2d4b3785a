/*
 * Stores and reads D530 records in the SQL Server table [dbo].[SpfRegD530]. SpfRegD530 holds one
 * row, filled either from a parsed RegistroD530 object or from a DataRow through ParseSpfRegD530.
 * SpfRegD530DAL exposes static insert, read, update, delete, list and count methods. Each method
 * opens its own connection from RegraNegocio.Conexao and disposes it when done, so no state is
 * shared between calls. Alterar and Excluir first call Ler and act only when the ID exists, which
 * costs one extra round trip per call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD530
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String IND_SERV { get; set; }
		public DateTime? DT_INI_SERV { get; set; }
		public DateTime? DT_FIN_SERV { get; set; }
		public String PER_FISCAL { get; set; }
		public String COD_AREA { get; set; }
		public String TERMINAL { get; set; }

		public SpfRegD530()
		{
		}

		/// <summary>
		/// Builds a row from a parsed record. ID starts at 0, and ID_PAI, HASH and LINHA come from
		/// the caller rather than from spedObj.
		/// </summary>
		public SpfRegD530(FiscalBr.EFDFiscal.BlocoD.RegistroD530 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_SERV = Convert.ToString(spedObj.IndServ);
			// Convert.ToDateTime returns DateTime.MinValue for a null source, so the two dates are
			// never null when built here.
			this.DT_INI_SERV = Convert.ToDateTime(spedObj.DtIniServ);
			this.DT_FIN_SERV = Convert.ToDateTime(spedObj.DtFinServ);
			this.PER_FISCAL = Convert.ToString(spedObj.PerFiscal);
			this.COD_AREA = Convert.ToString(spedObj.CodArea);
			this.TERMINAL = Convert.ToString(spedObj.Terminal);
		}
	}

	public class SpfRegD530DAL
	{
		/// <summary>
		/// Reads every column through ToString and then parses it. A NULL text column comes back as
		/// an empty string, not null, so a later Alterar writes an empty string there. A NULL in
		/// ID, ID_PAI, LINHA or HASH makes Int64.Parse throw.
		/// </summary>
		public static SpfRegD530 ParseSpfRegD530(DataRow row)
		{
			DateTime ? DT_INI_SERV = null;
			// Only the date columns are checked for NULL, so a date stays null when the database
			// holds no value.
			if (!row.IsNull("DT_INI_SERV"))
				DT_INI_SERV = DateTime.Parse(row["DT_INI_SERV"].ToString());

			DateTime ? DT_FIN_SERV = null;
			if (!row.IsNull("DT_FIN_SERV"))
				DT_FIN_SERV = DateTime.Parse(row["DT_FIN_SERV"].ToString());

			var obj = new SpfRegD530()
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_SERV = row["IND_SERV"].ToString(),
				DT_INI_SERV = DT_INI_SERV,
				DT_FIN_SERV = DT_FIN_SERV,
				PER_FISCAL = row["PER_FISCAL"].ToString(),
				COD_AREA = row["COD_AREA"].ToString(),
				TERMINAL = row["TERMINAL"].ToString()
			};

			return obj;
		}

		/// <summary>
		/// Inserts one row and returns the identity the database assigned to it. The object's ID is
		/// ignored on input and is not updated with the new value.
		/// </summary>
		public static Int64 Incluir(SpfRegD530 _SpfRegD530)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					try
					{
						// ID is left out of the column list. scope_identity() returns the identity
						// created in this scope, and CONVERT to bigint lets the result be cast
						// straight to Int64.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD530]
					(
						[dbo].[SpfRegD530].[ID_PAI],
						[dbo].[SpfRegD530].[LINHA],
						[dbo].[SpfRegD530].[HASH],
						[dbo].[SpfRegD530].[REG],
						[dbo].[SpfRegD530].[IND_SERV],
						[dbo].[SpfRegD530].[DT_INI_SERV],
						[dbo].[SpfRegD530].[DT_FIN_SERV],
						[dbo].[SpfRegD530].[PER_FISCAL],
						[dbo].[SpfRegD530].[COD_AREA],
						[dbo].[SpfRegD530].[TERMINAL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_SERV,
						@p_DT_INI_SERV,
						@p_DT_FIN_SERV,
						@p_PER_FISCAL,
						@p_COD_AREA,
						@p_TERMINAL
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD530.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD530.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD530.HASH;
						// A null string is sent as DBNull. The size matches the column width: 4
						// for REG, 1 for IND_SERV, 6 for PER_FISCAL and 255 for the others.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegD530.REG != null) ? (Object)_SpfRegD530.REG : DBNull.Value;
						cmd.Parameters.Add("@p_IND_SERV", SqlDbType.VarChar, 1).Value = (_SpfRegD530.IND_SERV != null) ? (Object)_SpfRegD530.IND_SERV : DBNull.Value;
						cmd.Parameters.Add("@p_DT_INI_SERV", SqlDbType.Date).Value = (_SpfRegD530.DT_INI_SERV != null) ? (Object)_SpfRegD530.DT_INI_SERV : DBNull.Value;
						cmd.Parameters.Add("@p_DT_FIN_SERV", SqlDbType.Date).Value = (_SpfRegD530.DT_FIN_SERV != null) ? (Object)_SpfRegD530.DT_FIN_SERV : DBNull.Value;
						cmd.Parameters.Add("@p_PER_FISCAL", SqlDbType.VarChar, 6).Value = (_SpfRegD530.PER_FISCAL != null) ? (Object)_SpfRegD530.PER_FISCAL : DBNull.Value;
						cmd.Parameters.Add("@p_COD_AREA", SqlDbType.VarChar, 255).Value = (_SpfRegD530.COD_AREA != null) ? (Object)_SpfRegD530.COD_AREA : DBNull.Value;
						cmd.Parameters.Add("@p_TERMINAL", SqlDbType.VarChar, 255).Value = (_SpfRegD530.TERMINAL != null) ? (Object)_SpfRegD530.TERMINAL : DBNull.Value;

						object objID = cmd.ExecuteScalar();
						return (Int64)objID;
					}
					catch (Exception ex)
					{
						// Any failure, including the Open or the cast, is rethrown as a plain
						// Exception that carries only the original message.
						throw new Exception("[dbo].[SpfRegD530]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}


		/// <summary>
		/// Returns the row with the given ID, or null when no row matches. TOP 1 limits the result
		/// to one row even if the ID were repeated.
		/// </summary>
		public static SpfRegD530 Ler(Int64 SpfRegD530ID)
		{
			SpfRegD530 _SpfRegD530 = new SpfRegD530();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD530] WHERE [dbo].[SpfRegD530].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD530ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);

					da.Fill(ds);
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;
					else
					{
						// The empty object created at the start is replaced here, so a miss
						// returns null rather than that blank instance.
						_SpfRegD530 = ParseSpfRegD530(ds.Tables[0].Rows[0]);
						return _SpfRegD530;
					}
				}
			}
		}


		/// <summary>
		/// Updates every column of the row whose ID matches the object's ID. Returns false without
		/// touching the database when Ler finds no such row. Otherwise it returns true only if
		/// exactly one row was changed.
		/// </summary>
		public static bool Alterar(SpfRegD530 _SpfRegD530)
		{
			if (Ler(_SpfRegD530.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							// All columns are overwritten, so any property left null on the object
							// sets its column to NULL.
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD530]
					SET
						[dbo].[SpfRegD530].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD530].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD530].[HASH] = @p_HASH,
						[dbo].[SpfRegD530].[REG] = @p_REG,
						[dbo].[SpfRegD530].[IND_SERV] = @p_IND_SERV,
						[dbo].[SpfRegD530].[DT_INI_SERV] = @p_DT_INI_SERV,
						[dbo].[SpfRegD530].[DT_FIN_SERV] = @p_DT_FIN_SERV,
						[dbo].[SpfRegD530].[PER_FISCAL] = @p_PER_FISCAL,
						[dbo].[SpfRegD530].[COD_AREA] = @p_COD_AREA,
						[dbo].[SpfRegD530].[TERMINAL] = @p_TERMINAL
					WHERE [dbo].[SpfRegD530].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD530.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD530.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD530.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD530.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegD530.REG != null) ? (Object)_SpfRegD530.REG : DBNull.Value;
							cmd.Parameters.Add("@p_IND_SERV", SqlDbType.VarChar, 1).Value = (_SpfRegD530.IND_SERV != null) ? (Object)_SpfRegD530.IND_SERV : DBNull.Value;
							cmd.Parameters.Add("@p_DT_INI_SERV", SqlDbType.Date).Value = (_SpfRegD530.DT_INI_SERV != null) ? (Object)_SpfRegD530.DT_INI_SERV : DBNull.Value;
							cmd.Parameters.Add("@p_DT_FIN_SERV", SqlDbType.Date).Value = (_SpfRegD530.DT_FIN_SERV != null) ? (Object)_SpfRegD530.DT_FIN_SERV : DBNull.Value;
							cmd.Parameters.Add("@p_PER_FISCAL", SqlDbType.VarChar, 6).Value = (_SpfRegD530.PER_FISCAL != null) ? (Object)_SpfRegD530.PER_FISCAL : DBNull.Value;
							cmd.Parameters.Add("@p_COD_AREA", SqlDbType.VarChar, 255).Value = (_SpfRegD530.COD_AREA != null) ? (Object)_SpfRegD530.COD_AREA : DBNull.Value;
							cmd.Parameters.Add("@p_TERMINAL", SqlDbType.VarChar, 255).Value = (_SpfRegD530.TERMINAL != null) ? (Object)_SpfRegD530.TERMINAL : DBNull.Value;

							int result = cmd.ExecuteNonQuery();
							return (result == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD530]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Deletes by ID after Ler confirms the row exists. Returns false for a missing ID, and
		/// true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(Int64 SpfRegD530ID)
		{
			if (Ler(SpfRegD530ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD530] WHERE [dbo].[SpfRegD530].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD530ID;

							int result = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (result == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD530]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}


		/// <summary>
		/// whereOrder is appended verbatim after a space. For example, "WHERE ID_PAI = 5 ORDER BY
		/// LINHA" yields "SELECT * FROM [dbo].[SpfRegD530] WHERE ID_PAI = 5 ORDER BY LINHA". An
		/// empty table gives an empty list, not null.
		/// </summary>
		public static List<SpfRegD530> LerTodos(String whereOrder = null)
		{
			List<SpfRegD530> _lista = new List<SpfRegD530>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD530]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);

					da.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_lista.Add(ParseSpfRegD530(row));
					}

					return _lista;
				}
			}
		}


		/// <summary>
		/// Counts every row in the table with no filter. COUNT(*) returns an SQL int, so the cast
		/// to Int32 matches.
		/// </summary>
		public static Int32 LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD530]";

					Int32 count = (Int32)cmd.ExecuteScalar();

					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
}
