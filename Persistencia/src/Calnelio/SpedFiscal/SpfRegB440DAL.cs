/*
 * Reads and writes rows of the SQL Server table [dbo].[SpfRegB440] as SpfRegB440 objects. Every
 * public method opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao and runs
 * one command. Reads fill a DataSet and turn each row into an object through ParseSpfRegB440.
 * Alterar and Excluir first call Ler to check that the ID exists, so each takes two round trips
 * and returns false without writing when the row is missing. Insert, update and delete failures
 * are rethrown as a plain Exception whose message starts with the table name.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;


namespace Persistencia.Calnelio.SpedFiscal
{

	/// <summary>
	///	Classe para manipulação de registros no banco de dados.
	/// </summary>
	public class SpfRegB440DAL
	{
		/// <summary>Converte as informações de um Row em SpfRegB440.</summary>
		public static SpfRegB440 ParseSpfRegB440(DataRow row)
		{
			// A nullable money column becomes null when the cell is DBNull. Otherwise the value
			// passes through its string form into decimal.Parse, and both steps use the current
			// culture.
			decimal? vlcontrt = null;if (!row.IsNull("VL_CONT_RT")) vlcontrt = decimal.Parse(row["VL_CONT_RT"].ToString());
			decimal? vlbcisser = null;if (!row.IsNull("VL_BC_ISS_RT")) vlbcisser = decimal.Parse(row["VL_BC_ISS_RT"].ToString());
			decimal? vlissrt = null;if (!row.IsNull("VL_ISS_RT")) vlissrt = decimal.Parse(row["VL_ISS_RT"].ToString());

			// ID, ID_PAI, LINHA and HASH have no null check, so a DBNull there turns into "" and
			// long.Parse throws FormatException. A null string column reads back as "" and not
			// null, because DBNull.ToString() gives an empty string.
			SpfRegB440 registro = new SpfRegB440()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_OPER = row["IND_OPER"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				VL_CONT_RT = vlcontrt,
				VL_BC_ISS_RT = vlbcisser,
				VL_ISS_RT = vlissrt,

			};
			return registro;
		}

		/// <summary>Inclui um registro no banco de dados.</summary>
		public static long Incluir(SpfRegB440 _SpfRegB440)
		{
			// The using blocks dispose the command and the connection even when the catch below
			// rethrows.
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					try
					{
						// ID is left out of the column list and comes back from scope_identity().
						// The CONVERT to bigint makes ExecuteScalar return a boxed long, which the
						// (long) cast needs, because scope_identity() by itself yields a numeric
						// value that cannot be unboxed as long.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegB440]
					(
						[dbo].[SpfRegB440].[ID_PAI],
						[dbo].[SpfRegB440].[LINHA],
						[dbo].[SpfRegB440].[HASH],
						[dbo].[SpfRegB440].[REG],
						[dbo].[SpfRegB440].[IND_OPER],
						[dbo].[SpfRegB440].[COD_PART],
						[dbo].[SpfRegB440].[VL_CONT_RT],
						[dbo].[SpfRegB440].[VL_BC_ISS_RT],
						[dbo].[SpfRegB440].[VL_ISS_RT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_OPER,
						@p_COD_PART,
						@p_VL_CONT_RT,
						@p_VL_BC_ISS_RT,
						@p_VL_ISS_RT
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB440.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB440.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB440.HASH;
						// Null strings and empty nullable decimals are sent as DBNull so the
						// columns store NULL.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegB440.REG != null ? _SpfRegB440.REG : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegB440.IND_OPER != null ? _SpfRegB440.IND_OPER : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegB440.COD_PART != null ? _SpfRegB440.COD_PART : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_VL_CONT_RT", SqlDbType.Decimal).Value = !_SpfRegB440.VL_CONT_RT.HasValue ? (object)DBNull.Value : (object)_SpfRegB440.VL_CONT_RT;
						cmd.Parameters.Add("@p_VL_BC_ISS_RT", SqlDbType.Decimal).Value = !_SpfRegB440.VL_BC_ISS_RT.HasValue ? (object)DBNull.Value : (object)_SpfRegB440.VL_BC_ISS_RT;
						cmd.Parameters.Add("@p_VL_ISS_RT", SqlDbType.Decimal).Value = !_SpfRegB440.VL_ISS_RT.HasValue ? (object)DBNull.Value : (object)_SpfRegB440.VL_ISS_RT;

						var id = cmd.ExecuteScalar();
						return (long)id;
					}
					catch (Exception ex)
					{
						// The new exception keeps only the original message text, not the inner
						// exception or its stack trace.
						throw new Exception("[dbo].[SpfRegB440]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>Carrega um registro do banco de dados.</summary>
		/// <param name="SpfRegB440ID">Chave da tabela.</param>
		public static SpfRegB440 Ler(long SpfRegB440ID)
		{
			SpfRegB440 result = new SpfRegB440();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					// TOP 1 with a lookup by ID returns at most one row.
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegB440] WHERE [dbo].[SpfRegB440].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB440ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					// A missing ID gives null instead of an empty object, and Alterar and Excluir
					// rely on this to skip the write.
					if (ds.Tables[0].Rows.Count == 0) return null;
					result = ParseSpfRegB440(ds.Tables[0].Rows[0]);
					return result;
				}
			}
		}
		/// <summary>Altera um registro no banco de dados.</summary>
		public static bool Alterar(SpfRegB440 _SpfRegB440)
		{
			// The existence check runs on a separate connection before the update.
			if (Ler(_SpfRegB440.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegB440]
					SET
						[dbo].[SpfRegB440].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB440].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB440].[HASH] = @p_HASH,
						[dbo].[SpfRegB440].[REG] = @p_REG,
						[dbo].[SpfRegB440].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfRegB440].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegB440].[VL_CONT_RT] = @p_VL_CONT_RT,
						[dbo].[SpfRegB440].[VL_BC_ISS_RT] = @p_VL_BC_ISS_RT,
						[dbo].[SpfRegB440].[VL_ISS_RT] = @p_VL_ISS_RT
					WHERE [dbo].[SpfRegB440].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegB440.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB440.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB440.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB440.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegB440.REG != null ? _SpfRegB440.REG : (object)System.DBNull.Value;
							cmd.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegB440.IND_OPER != null ? _SpfRegB440.IND_OPER : (object)System.DBNull.Value;
							cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegB440.COD_PART != null ? _SpfRegB440.COD_PART : (object)System.DBNull.Value;
							cmd.Parameters.Add("@p_VL_CONT_RT", SqlDbType.Decimal).Value = !_SpfRegB440.VL_CONT_RT.HasValue ? (object)DBNull.Value : (object)_SpfRegB440.VL_CONT_RT;
							cmd.Parameters.Add("@p_VL_BC_ISS_RT", SqlDbType.Decimal).Value = !_SpfRegB440.VL_BC_ISS_RT.HasValue ? (object)DBNull.Value : (object)_SpfRegB440.VL_BC_ISS_RT;
							cmd.Parameters.Add("@p_VL_ISS_RT", SqlDbType.Decimal).Value = !_SpfRegB440.VL_ISS_RT.HasValue ? (object)DBNull.Value : (object)_SpfRegB440.VL_ISS_RT;

							int nRE = cmd.ExecuteNonQuery();
							// The update counts as a success only when exactly one row was
							// changed.
							return nRE == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegB440]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Deletes the row with the given ID. It returns true when exactly one row was removed, and
		/// false when Ler finds nothing or a different number of rows is affected.
		/// </summary>
		public static bool Excluir(long SpfRegB440ID)
		{
			if (Ler(SpfRegB440ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegB440] WHERE [dbo].[SpfRegB440].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB440ID;
							int nRE = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return nRE == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegB440]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>Lê todos os registro no banco de dados.</summary>
		/// <param name="whereOrder">Cláusula WHERE e/ou ORDER para a query.</param>
		public static List<SpfRegB440> LerTodos(string whereOrder = null)
		{
			System.Collections.Generic.List<SpfRegB440> result = new List<SpfRegB440>();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					// whereOrder is appended verbatim after one space. For example, "WHERE ID_PAI
					// = 5 ORDER BY LINHA" gives "SELECT * FROM [dbo].[SpfRegB440] WHERE ID_PAI = 5
					// ORDER BY LINHA", while null reads every row in the order the server chooses.
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegB440]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					// An empty result gives an empty list, never null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{ result.Add(ParseSpfRegB440(row)); }
					return result;
				}
			}
		}
		/// <summary>Lê a quantidade de registro do banco de dados.</summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegB440]";
					// COUNT(*) returns a SQL int, so the unboxing cast to int matches the value
					// ExecuteScalar returns.
					var count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
}
