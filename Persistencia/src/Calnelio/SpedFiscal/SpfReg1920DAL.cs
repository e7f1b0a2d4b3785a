/*
 * Maps rows of the SQL Server table dbo.SpfReg1920 to SpfReg1920 objects and back, through static
 * methods for insert, single read, update, delete, filtered list and count. Each database method
 * opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao, so calls share no state
 * and need no particular order. The read methods fill a DataSet and pass each row to
 * ParseSpfReg1920, the single place where column values become properties. Alterar and Excluir
 * first call Ler to confirm the row exists, so each touches the database twice, on two separate
 * connections.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Has no fields; every member is static and works only through its arguments and the
	/// configured connection string.
	/// </summary>
	public class SpfReg1920DAL
	{
		/// <summary>
		/// Builds an object from one row of the table. The row must contain every column named
		/// below, or IsNull and the indexer throw ArgumentException. Values are read through their
		/// text form: a stored 12.50 becomes the string "12.50" in the current culture's format,
		/// which Decimal.Parse reads back as 12.50m under the same culture.
		/// </summary>
		public static SpfReg1920 ParseSpfReg1920(DataRow row)
		{
			// Each amount column follows the same pattern: a database NULL stays a null Decimal?
			// instead of reaching Decimal.Parse, so a missing amount round-trips as NULL through
			// Incluir and Alterar.
			Decimal? VL_TOT_TRANSF_DEBITOS_OA = null;
			if (!row.IsNull("VL_TOT_TRANSF_DEBITOS_OA"))
				VL_TOT_TRANSF_DEBITOS_OA = Decimal.Parse(row["VL_TOT_TRANSF_DEBITOS_OA"].ToString());
			Decimal? VL_TOT_AJ_DEBITOS_OA = null;
			if (!row.IsNull("VL_TOT_AJ_DEBITOS_OA"))
				VL_TOT_AJ_DEBITOS_OA = Decimal.Parse(row["VL_TOT_AJ_DEBITOS_OA"].ToString());
			Decimal? VL_ESTORNOS_CRED_OA = null;
			if (!row.IsNull("VL_ESTORNOS_CRED_OA"))
				VL_ESTORNOS_CRED_OA = Decimal.Parse(row["VL_ESTORNOS_CRED_OA"].ToString());
			Decimal? VL_TOT_TRANSF_CREDITOS_OA = null;
			if (!row.IsNull("VL_TOT_TRANSF_CREDITOS_OA"))
				VL_TOT_TRANSF_CREDITOS_OA = Decimal.Parse(row["VL_TOT_TRANSF_CREDITOS_OA"].ToString());
			Decimal? VL_TOT_AJ_CREDITOS_OA = null;
			if (!row.IsNull("VL_TOT_AJ_CREDITOS_OA"))
				VL_TOT_AJ_CREDITOS_OA = Decimal.Parse(row["VL_TOT_AJ_CREDITOS_OA"].ToString());
			Decimal? VL_ESTORNOS_DEB_OA = null;
			if (!row.IsNull("VL_ESTORNOS_DEB_OA"))
				VL_ESTORNOS_DEB_OA = Decimal.Parse(row["VL_ESTORNOS_DEB_OA"].ToString());
			Decimal? VL_SLD_CREDOR_ANT_OA = null;
			if (!row.IsNull("VL_SLD_CREDOR_ANT_OA"))
				VL_SLD_CREDOR_ANT_OA = Decimal.Parse(row["VL_SLD_CREDOR_ANT_OA"].ToString());
			Decimal? VL_SLD_APURADO_OA = null;
			if (!row.IsNull("VL_SLD_APURADO_OA"))
				VL_SLD_APURADO_OA = Decimal.Parse(row["VL_SLD_APURADO_OA"].ToString());
			Decimal? VL_TOT_DED = null;
			if (!row.IsNull("VL_TOT_DED"))
				VL_TOT_DED = Decimal.Parse(row["VL_TOT_DED"].ToString());
			Decimal? VL_ICMS_RECOLHER_OA = null;
			if (!row.IsNull("VL_ICMS_RECOLHER_OA"))
				VL_ICMS_RECOLHER_OA = Decimal.Parse(row["VL_ICMS_RECOLHER_OA"].ToString());
			Decimal? VL_SLD_CREDOR_TRANSP_OA = null;
			if (!row.IsNull("VL_SLD_CREDOR_TRANSP_OA"))
				VL_SLD_CREDOR_TRANSP_OA = Decimal.Parse(row["VL_SLD_CREDOR_TRANSP_OA"].ToString());
			Decimal? DEB_ESP_OA = null;
			if (!row.IsNull("DEB_ESP_OA"))
				DEB_ESP_OA = Decimal.Parse(row["DEB_ESP_OA"].ToString());
			// ID, ID_PAI, LINHA and HASH are parsed with no NULL check, so a NULL in any of them
			// makes long.Parse throw FormatException. A NULL REG instead becomes an empty string,
			// because DBNull's text is empty.
			SpfReg1920 spfReg1920 = new SpfReg1920
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				VL_TOT_TRANSF_DEBITOS_OA = VL_TOT_TRANSF_DEBITOS_OA,
				VL_TOT_AJ_DEBITOS_OA = VL_TOT_AJ_DEBITOS_OA,
				VL_ESTORNOS_CRED_OA = VL_ESTORNOS_CRED_OA,
				VL_TOT_TRANSF_CREDITOS_OA = VL_TOT_TRANSF_CREDITOS_OA,
				VL_TOT_AJ_CREDITOS_OA = VL_TOT_AJ_CREDITOS_OA,
				VL_ESTORNOS_DEB_OA = VL_ESTORNOS_DEB_OA,
				VL_SLD_CREDOR_ANT_OA = VL_SLD_CREDOR_ANT_OA,
				VL_SLD_APURADO_OA = VL_SLD_APURADO_OA,
				VL_TOT_DED = VL_TOT_DED,
				VL_ICMS_RECOLHER_OA = VL_ICMS_RECOLHER_OA,
				VL_SLD_CREDOR_TRANSP_OA = VL_SLD_CREDOR_TRANSP_OA,
				DEB_ESP_OA = DEB_ESP_OA
			};
			return spfReg1920;
		}

		/// <summary>
		/// Inserts a new row and returns the identity value the database generated for it. The
		/// argument's ID property is not read and is not updated, so callers must use the returned
		/// value.
		/// </summary>
		public static Int64 Incluir(SpfReg1920 _SpfReg1920)
		{
			using (SqlConnection sqlConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConexao;
					// The connection is opened before the try block, so a failure to connect
					// surfaces as the original exception rather than the wrapped message below.
					sqlCmd.Connection.Open();

					try
					{
						// The INSERT and the SELECT run as one batch in the same scope, so
						// scope_identity returns the ID of this row rather than one inserted by
						// another session. CONVERT turns its numeric result into bigint so that
						// ExecuteScalar yields an Int64.
						sqlCmd.CommandText = @"INSERT INTO [dbo].[SpfReg1920]
					(
						[dbo].[SpfReg1920].[ID_PAI],
						[dbo].[SpfReg1920].[LINHA],
						[dbo].[SpfReg1920].[HASH],
						[dbo].[SpfReg1920].[REG],
						[dbo].[SpfReg1920].[VL_TOT_TRANSF_DEBITOS_OA],
						[dbo].[SpfReg1920].[VL_TOT_AJ_DEBITOS_OA],
						[dbo].[SpfReg1920].[VL_ESTORNOS_CRED_OA],
						[dbo].[SpfReg1920].[VL_TOT_TRANSF_CREDITOS_OA],
						[dbo].[SpfReg1920].[VL_TOT_AJ_CREDITOS_OA],
						[dbo].[SpfReg1920].[VL_ESTORNOS_DEB_OA],
						[dbo].[SpfReg1920].[VL_SLD_CREDOR_ANT_OA],
						[dbo].[SpfReg1920].[VL_SLD_APURADO_OA],
						[dbo].[SpfReg1920].[VL_TOT_DED],
						[dbo].[SpfReg1920].[VL_ICMS_RECOLHER_OA],
						[dbo].[SpfReg1920].[VL_SLD_CREDOR_TRANSP_OA],
						[dbo].[SpfReg1920].[DEB_ESP_OA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_TOT_TRANSF_DEBITOS_OA,
						@p_VL_TOT_AJ_DEBITOS_OA,
						@p_VL_ESTORNOS_CRED_OA,
						@p_VL_TOT_TRANSF_CREDITOS_OA,
						@p_VL_TOT_AJ_CREDITOS_OA,
						@p_VL_ESTORNOS_DEB_OA,
						@p_VL_SLD_CREDOR_ANT_OA,
						@p_VL_SLD_APURADO_OA,
						@p_VL_TOT_DED,
						@p_VL_ICMS_RECOLHER_OA,
						@p_VL_SLD_CREDOR_TRANSP_OA,
						@p_DEB_ESP_OA
					);
					SELECT CONVERT(bigint, scope_identity())";

						sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1920.ID_PAI;
						sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1920.LINHA;
						sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1920.HASH;
						// A null REG is sent as DBNull; the parameter is declared as varchar with
						// size 4.
						sqlCmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1920.REG != null) ? _SpfReg1920.REG : (object)System.DBNull.Value;
						// Each nullable amount is sent as DBNull when it has no value, which
						// matches how ParseSpfReg1920 reads NULL back as null.
						sqlCmd.Parameters.Add("@p_VL_TOT_TRANSF_DEBITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_TRANSF_DEBITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_TRANSF_DEBITOS_OA;
						sqlCmd.Parameters.Add("@p_VL_TOT_AJ_DEBITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_AJ_DEBITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_AJ_DEBITOS_OA;
						sqlCmd.Parameters.Add("@p_VL_ESTORNOS_CRED_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_ESTORNOS_CRED_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_ESTORNOS_CRED_OA;
						sqlCmd.Parameters.Add("@p_VL_TOT_TRANSF_CREDITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_TRANSF_CREDITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_TRANSF_CREDITOS_OA;
						sqlCmd.Parameters.Add("@p_VL_TOT_AJ_CREDITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_AJ_CREDITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_AJ_CREDITOS_OA;
						sqlCmd.Parameters.Add("@p_VL_ESTORNOS_DEB_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_ESTORNOS_DEB_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_ESTORNOS_DEB_OA;
						sqlCmd.Parameters.Add("@p_VL_SLD_CREDOR_ANT_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_SLD_CREDOR_ANT_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_SLD_CREDOR_ANT_OA;
						sqlCmd.Parameters.Add("@p_VL_SLD_APURADO_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_SLD_APURADO_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_SLD_APURADO_OA;
						sqlCmd.Parameters.Add("@p_VL_TOT_DED", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_DED.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_DED;
						sqlCmd.Parameters.Add("@p_VL_ICMS_RECOLHER_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_ICMS_RECOLHER_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_ICMS_RECOLHER_OA;
						sqlCmd.Parameters.Add("@p_VL_SLD_CREDOR_TRANSP_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_SLD_CREDOR_TRANSP_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_SLD_CREDOR_TRANSP_OA;
						sqlCmd.Parameters.Add("@p_DEB_ESP_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.DEB_ESP_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.DEB_ESP_OA;

						// ExecuteScalar returns the first column of the first row, here the
						// converted identity; the unboxing cast requires it to be an Int64.
						object retorno = (System.Int64)(sqlCmd.ExecuteScalar());
						return (Int64)retorno;
					}
					catch (System.Exception erro)
					{
						// Any failure in building or running the command is rethrown as a plain
						// Exception. Its text is the table name, a fixed message, a newline and
						// the original message; the original exception is not attached as the
						// inner exception.
						throw new Exception("[dbo].[SpfReg1920]DAL - Falha na inclusão no banco. " + "\n" + erro.Message);
					}
				}
			}
		}


		/// <summary>
		/// Returns the row with the given ID, or null when none exists. Alterar and Excluir rely on
		/// that null to decide whether to go on.
		/// </summary>
		public static SpfReg1920 Ler(long SpfReg1920ID)
		{
			SpfReg1920 contSpfReg1920 = new SpfReg1920();

			DataSet retornoConsulta = new DataSet();

			using (SqlConnection sqlConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConexao;
					sqlCmd.Connection.Open();

					// TOP 1 limits the result to a single row even if several shared the ID, and
					// only that row is parsed.
					sqlCmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1920] WHERE [dbo].[SpfReg1920].[ID] = @p_ID";


					sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1920ID;


					SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
					da.Fill(retornoConsulta);

					sqlCmd.Connection.Close();

					// The fill creates one table for the single SELECT, so Tables[0] exists even
					// when empty; zero rows means the ID was not found.
					if (retornoConsulta.Tables[0].Rows.Count == 0)
						return null;

					contSpfReg1920 = ParseSpfReg1920(retornoConsulta.Tables[0].Rows[0]);

					return contSpfReg1920;
				}
			}
		}

		/// <summary>
		/// Overwrites every column except ID on the row identified by the argument's ID, writing
		/// nulls as NULL. Returns true only when exactly one row was changed, and false when Ler
		/// finds no row.
		/// </summary>
		public static Boolean Alterar(SpfReg1920 _SpfReg1920)
		{
			// This existence check runs on its own connection before the UPDATE. If the row is
			// deleted between the two calls, the UPDATE affects zero rows and the method returns
			// false.
			if (Ler(_SpfReg1920.ID) != null)
			{
				using (SqlConnection sqlConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConexao;
						sqlCmd.Connection.Open();

						try
						{
							sqlCmd.CommandText = @"UPDATE [dbo].[SpfReg1920]
					SET
						[dbo].[SpfReg1920].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1920].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1920].[HASH] = @p_HASH,
						[dbo].[SpfReg1920].[REG] = @p_REG,
						[dbo].[SpfReg1920].[VL_TOT_TRANSF_DEBITOS_OA] = @p_VL_TOT_TRANSF_DEBITOS_OA,
						[dbo].[SpfReg1920].[VL_TOT_AJ_DEBITOS_OA] = @p_VL_TOT_AJ_DEBITOS_OA,
						[dbo].[SpfReg1920].[VL_ESTORNOS_CRED_OA] = @p_VL_ESTORNOS_CRED_OA,
						[dbo].[SpfReg1920].[VL_TOT_TRANSF_CREDITOS_OA] = @p_VL_TOT_TRANSF_CREDITOS_OA,
						[dbo].[SpfReg1920].[VL_TOT_AJ_CREDITOS_OA] = @p_VL_TOT_AJ_CREDITOS_OA,
						[dbo].[SpfReg1920].[VL_ESTORNOS_DEB_OA] = @p_VL_ESTORNOS_DEB_OA,
						[dbo].[SpfReg1920].[VL_SLD_CREDOR_ANT_OA] = @p_VL_SLD_CREDOR_ANT_OA,
						[dbo].[SpfReg1920].[VL_SLD_APURADO_OA] = @p_VL_SLD_APURADO_OA,
						[dbo].[SpfReg1920].[VL_TOT_DED] = @p_VL_TOT_DED,
						[dbo].[SpfReg1920].[VL_ICMS_RECOLHER_OA] = @p_VL_ICMS_RECOLHER_OA,
						[dbo].[SpfReg1920].[VL_SLD_CREDOR_TRANSP_OA] = @p_VL_SLD_CREDOR_TRANSP_OA,
						[dbo].[SpfReg1920].[DEB_ESP_OA] = @p_DEB_ESP_OA
					WHERE [dbo].[SpfReg1920].[ID] = @p_ID";

							// ID appears only in the WHERE clause and is never part of the SET
							// list.
							sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1920.ID;
							sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1920.ID_PAI;
							sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1920.LINHA;
							sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1920.HASH;
							sqlCmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1920.REG != null) ? _SpfReg1920.REG : (object)System.DBNull.Value;
							sqlCmd.Parameters.Add("@p_VL_TOT_TRANSF_DEBITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_TRANSF_DEBITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_TRANSF_DEBITOS_OA;
							sqlCmd.Parameters.Add("@p_VL_TOT_AJ_DEBITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_AJ_DEBITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_AJ_DEBITOS_OA;
							sqlCmd.Parameters.Add("@p_VL_ESTORNOS_CRED_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_ESTORNOS_CRED_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_ESTORNOS_CRED_OA;
							sqlCmd.Parameters.Add("@p_VL_TOT_TRANSF_CREDITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_TRANSF_CREDITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_TRANSF_CREDITOS_OA;
							sqlCmd.Parameters.Add("@p_VL_TOT_AJ_CREDITOS_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_AJ_CREDITOS_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_AJ_CREDITOS_OA;
							sqlCmd.Parameters.Add("@p_VL_ESTORNOS_DEB_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_ESTORNOS_DEB_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_ESTORNOS_DEB_OA;
							sqlCmd.Parameters.Add("@p_VL_SLD_CREDOR_ANT_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_SLD_CREDOR_ANT_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_SLD_CREDOR_ANT_OA;
							sqlCmd.Parameters.Add("@p_VL_SLD_APURADO_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_SLD_APURADO_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_SLD_APURADO_OA;
							sqlCmd.Parameters.Add("@p_VL_TOT_DED", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_TOT_DED.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_TOT_DED;
							sqlCmd.Parameters.Add("@p_VL_ICMS_RECOLHER_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_ICMS_RECOLHER_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_ICMS_RECOLHER_OA;
							sqlCmd.Parameters.Add("@p_VL_SLD_CREDOR_TRANSP_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.VL_SLD_CREDOR_TRANSP_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.VL_SLD_CREDOR_TRANSP_OA;
							sqlCmd.Parameters.Add("@p_DEB_ESP_OA", SqlDbType.Decimal).Value = (!_SpfReg1920.DEB_ESP_OA.HasValue) ? System.DBNull.Value : (object)_SpfReg1920.DEB_ESP_OA;


							int retorno = sqlCmd.ExecuteNonQuery();
							return (retorno == 1) ? true : false;
						}
						catch (System.Exception erro)
						{
							throw new Exception("[dbo].[SpfReg1920]DAL - Falha na alteração no banco. " + "\n" + erro.Message);
						}
					}
				}
			}

			// Reached only when Ler returned null; no UPDATE is sent in that case.
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID. Returns true when exactly one row was removed, and
		/// false when Ler finds no such row or the DELETE affects no row.
		/// </summary>
		public static Boolean Excluir(long SpfReg1920ID)
		{
			if (Ler(SpfReg1920ID) != null)
			{
				using (SqlConnection sqlConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConexao;
						sqlCmd.Connection.Open();

						try
						{
							sqlCmd.CommandText = @"DELETE FROM [dbo].[SpfReg1920] WHERE [dbo].[SpfReg1920].[ID] = @p_ID";
							sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1920ID;


							int retorno = sqlCmd.ExecuteNonQuery();
							// This explicit Close is in addition to the using block, which
							// disposes the connection on every path, including the exception path.
							sqlCmd.Connection.Close();
							return (retorno == 1) ? true : false;
						}
						catch (System.Exception erro)
						{
							throw new Exception("[dbo].[SpfReg1920]DAL - Falha na alteração no banco. " + "\n" + erro.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns all rows, each parsed by ParseSpfReg1920, in whatever order the database returns
		/// them unless whereOrder supplies an ORDER BY. With no matching rows the list is empty,
		/// never null.
		/// </summary>
		public static List<SpfReg1920> LerTodos(string whereOrder = null)
		{
			List<SpfReg1920> colSpfReg1920 = new List<SpfReg1920>();

			DataSet retornoConsulta = new DataSet();

			using (SqlConnection sqlConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConexao;
					sqlCmd.Connection.Open();

					sqlCmd.CommandText = "SELECT * FROM [dbo].[SpfReg1920]";

					// whereOrder is appended verbatim after a space, so it must be a complete SQL
					// fragment such as "WHERE ID_PAI = 5 ORDER BY LINHA". With null, the query
					// returns the whole table.
					if (whereOrder != null)
						sqlCmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
					da.Fill(retornoConsulta);

					sqlCmd.Connection.Close();

					foreach (DataRow row in retornoConsulta.Tables[0].Rows)
					{
						colSpfReg1920.Add(ParseSpfReg1920(row));
					}

					return colSpfReg1920;
				}
			}
		}

		/// <summary>
		/// Returns the number of rows in the whole table, with no filter, on its own connection.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection sqlConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConexao;
					sqlCmd.Connection.Open();

					sqlCmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1920]";


					// COUNT(*) yields a SQL int, which arrives boxed as Int32, so the direct cast
					// to int succeeds.
					int result = (int)sqlCmd.ExecuteScalar();
					sqlCmd.Connection.Close();
					return result;
				}
			}
		}

	}
}
