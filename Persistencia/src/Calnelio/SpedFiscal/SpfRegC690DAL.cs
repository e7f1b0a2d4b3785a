/*
 * Moves rows between the SQL Server table [dbo].[SpfRegC690] and SpfRegC690 objects through static
 * methods. Each method opens its own connection from RegraNegocio.Conexao and disposes it on exit.
 * Ler and LerTodos fill a DataSet and turn each row into an object through ParseSpfRegC690, so
 * that one method fixes how columns map to properties. Incluir and Alterar bind the same fourteen
 * column parameters, sending nulls as DBNull, and Alterar also binds @p_ID. Alterar and Excluir
 * first call Ler and do nothing when the ID is absent, and errors in the commands of Incluir,
 * Alterar and Excluir are rethrown as a plain Exception naming the table.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// The class holds no fields, so calls share nothing but the database, and concurrent callers
	/// each get separate connections.
	/// </summary>
	public class SpfRegC690DAL
	{
		/// <summary>
		/// Builds one object from a row that must carry every column read here; Ler and LerTodos
		/// both use it, so a column added to the table must be mapped here to appear in results.
		/// </summary>
		public static SpfRegC690 ParseSpfRegC690(DataRow row)
		{
			// Each of the seven decimal columns stays null when the cell is DBNull; otherwise the
			// cell's text is parsed back with decimal.Parse, which uses the current culture just
			// as ToString did.
			decimal? ALIQ_ICMS = null;  if (!row.IsNull("ALIQ_ICMS")) ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			decimal? VL_OPR = null;  if (!row.IsNull("VL_OPR")) VL_OPR = decimal.Parse(row["VL_OPR"].ToString());
			decimal? VL_BC_ICMS = null;  if (!row.IsNull("VL_BC_ICMS")) VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? VL_ICMS = null;  if (!row.IsNull("VL_ICMS")) VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? VL_RED_BC = null;  if (!row.IsNull("VL_RED_BC")) VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());
			decimal? VL_BC_ICMS_ST = null;  if (!row.IsNull("VL_BC_ICMS_ST")) VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
			decimal? VL_ICMS_ST = null;  if (!row.IsNull("VL_ICMS_ST")) VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());

			// ID, ID_PAI, LINHA and HASH have no null check: a DBNull there becomes an empty
			// string and long.Parse throws FormatException. The text columns are never null after
			// parsing, because DBNull.ToString() gives an empty string, so a null REG written by
			// Incluir reads back as "".
			var SpfRegC690 = new SpfRegC690()
			{
				 ID = long.Parse(row["ID"].ToString()),
				 ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				 LINHA = long.Parse(row["LINHA"].ToString()),
				 HASH = long.Parse(row["HASH"].ToString()),
				 REG = row["REG"].ToString(),
				 CST_ICMS = row["CST_ICMS"].ToString(),
				 CFOP = row["CFOP"].ToString(),
				 ALIQ_ICMS = ALIQ_ICMS,
				 VL_OPR = VL_OPR,
				 VL_BC_ICMS = VL_BC_ICMS,
				 VL_ICMS = VL_ICMS,
				 VL_RED_BC = VL_RED_BC,
				 VL_BC_ICMS_ST = VL_BC_ICMS_ST,
				 VL_ICMS_ST = VL_ICMS_ST,
				 COD_OBS = row["COD_OBS"].ToString(),
			};

			return SpfRegC690;
		}

		/// <summary>
		/// Inserts a new row and returns the key the database generates; the object's own ID is not
		/// sent, so its value does not matter here.
		/// </summary>
		public static long Incluir(SpfRegC690 _SpfRegC690)
		{
			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comando = new SqlCommand())
				{
					Comando.Connection = Conexao;
					// The connection is opened before the try, so a connection failure reaches the
					// caller unwrapped.
					Comando.Connection.Open();

					try
					{
						// scope_identity() returns the identity created by this INSERT in this
						// scope, converted to bigint so ExecuteScalar yields a boxed long for the
						// cast below; without that SELECT the scalar would be null and the cast
						// would throw.
						Comando.CommandText = @"INSERT INTO [dbo].[SpfRegC690]
					(
						[dbo].[SpfRegC690].[ID_PAI],
						[dbo].[SpfRegC690].[LINHA],
						[dbo].[SpfRegC690].[HASH],
						[dbo].[SpfRegC690].[REG],
						[dbo].[SpfRegC690].[CST_ICMS],
						[dbo].[SpfRegC690].[CFOP],
						[dbo].[SpfRegC690].[ALIQ_ICMS],
						[dbo].[SpfRegC690].[VL_OPR],
						[dbo].[SpfRegC690].[VL_BC_ICMS],
						[dbo].[SpfRegC690].[VL_ICMS],
						[dbo].[SpfRegC690].[VL_RED_BC],
						[dbo].[SpfRegC690].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC690].[VL_ICMS_ST],
						[dbo].[SpfRegC690].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_RED_BC,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

						Comando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC690.ID_PAI;
						Comando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC690.LINHA;
						Comando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC690.HASH;
						// Strings go through ?? so a null property becomes DBNull, since a
						// parameter whose Value is plain null is treated by SqlClient as not
						// supplied.
						Comando.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (object)_SpfRegC690.REG ?? System.DBNull.Value;
						Comando.Parameters.Add("@p_CST_ICMS", SqlDbType.Char, 3).Value = (object)_SpfRegC690.CST_ICMS ?? System.DBNull.Value;
						Comando.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = (object)_SpfRegC690.CFOP ?? System.DBNull.Value;
						// Nullable decimals are tested and boxed only when set, because a null
						// decimal? boxes to null rather than DBNull.
						Comando.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegC690.ALIQ_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC690.ALIQ_ICMS;
						Comando.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (_SpfRegC690.VL_OPR == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_OPR;
						Comando.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC690.VL_BC_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_BC_ICMS;
						Comando.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC690.VL_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_ICMS;
						Comando.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = (_SpfRegC690.VL_RED_BC == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_RED_BC;
						Comando.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC690.VL_BC_ICMS_ST == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_BC_ICMS_ST;
						Comando.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC690.VL_ICMS_ST == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_ICMS_ST;
						Comando.Parameters.Add("@p_COD_OBS", SqlDbType.Char, 6).Value = (object)_SpfRegC690.COD_OBS ?? System.DBNull.Value;

						object retorno = Comando.ExecuteScalar();
						return (long)retorno;
					}
					catch (System.Exception ex)
					{
						// The new exception carries only the inner message, so callers see the
						// table name, the operation and the SQL error text.
						throw new System.Exception("[dbo].[SpfRegC690]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row whose ID matches, or null when none exists; Alterar and Excluir rely on
		/// that null to skip their commands.
		/// </summary>
		public static SpfRegC690 Ler(long SpfRegC690ID)
		{
			var retorno = new SpfRegC690();
			var ds = new DataSet();

			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comando = new SqlCommand())
				{
					Comando.Connection = Conexao;
					Comando.Connection.Open();
					// TOP 1 limits the result to a single row even if an ID were repeated.
					Comando.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC690] WHERE [dbo].[SpfRegC690].[ID] = @p_ID";
					Comando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC690ID;

					SqlDataAdapter da = new SqlDataAdapter(Comando);
					// The query runs into the DataSet and the connection is closed before any
					// parsing happens.
					da.Fill(ds);
					Comando.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) { return null; }

					retorno = ParseSpfRegC690(ds.Tables[0].Rows[0]);
					return retorno;
				}
			}
		}

		/// <summary>
		/// Overwrites every column except ID for the matching row. Returns false without sending an
		/// UPDATE when Ler finds no such row, and true only when exactly one row changes.
		/// </summary>
		public static bool Alterar(SpfRegC690 _SpfRegC690)
		{
			if (Ler(_SpfRegC690.ID) != null)
			{
				using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand Comando = new SqlCommand())
					{
						Comando.Connection = Conexao;
						Comando.Connection.Open();

						try
						{
							Comando.CommandText = @"UPDATE [dbo].[SpfRegC690]
					SET
						[dbo].[SpfRegC690].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC690].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC690].[HASH] = @p_HASH,
						[dbo].[SpfRegC690].[REG] = @p_REG,
						[dbo].[SpfRegC690].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC690].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC690].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC690].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC690].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC690].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC690].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegC690].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC690].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC690].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC690].[ID] = @p_ID";


							// @p_ID only selects the row; every other value replaces the stored
							// one, so a null property sets its column to NULL.
							Comando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC690.ID;
							Comando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC690.ID_PAI;
							Comando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC690.LINHA;
							Comando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC690.HASH;
							Comando.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (object)_SpfRegC690.REG ?? System.DBNull.Value;
							Comando.Parameters.Add("@p_CST_ICMS", SqlDbType.Char, 3).Value = (object)_SpfRegC690.CST_ICMS ?? System.DBNull.Value;
							Comando.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = (object)_SpfRegC690.CFOP ?? System.DBNull.Value;
							Comando.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegC690.ALIQ_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC690.ALIQ_ICMS;
							Comando.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (_SpfRegC690.VL_OPR == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_OPR;
							Comando.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC690.VL_BC_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_BC_ICMS;
							Comando.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC690.VL_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_ICMS;
							Comando.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = (_SpfRegC690.VL_RED_BC == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_RED_BC;
							Comando.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC690.VL_BC_ICMS_ST == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_BC_ICMS_ST;
							Comando.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC690.VL_ICMS_ST == null) ? System.DBNull.Value : (object)_SpfRegC690.VL_ICMS_ST;
							Comando.Parameters.Add("@p_COD_OBS", SqlDbType.Char, 6).Value = (object)_SpfRegC690.COD_OBS ?? System.DBNull.Value;

							int linhasAfetadas = Comando.ExecuteNonQuery();
							return (linhasAfetadas == 1);
						}
						catch (System.Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegC690]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			// Reached only when the existence check finds no row.
			return false;
		}

		/// <summary>
		/// Deletes by ID with the same check-then-act steps as Alterar: false for an unknown ID,
		/// true when exactly one row is removed.
		/// </summary>
		public static bool Excluir(long SpfRegC690ID)
		{
			if (Ler(SpfRegC690ID) != null)
			{
				using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand Comando = new SqlCommand())
					{
						Comando.Connection = Conexao;
						Comando.Connection.Open();

						try
						{
							Comando.CommandText = @"DELETE FROM [dbo].[SpfRegC690] WHERE [dbo].[SpfRegC690].[ID] = @p_ID";


							Comando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC690ID;

							// return the number of affected rows
							int linhasAfetadas = Comando.ExecuteNonQuery();
							Comando.Connection.Close();
							return (linhasAfetadas == 1);
						}
						catch (System.Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegC690]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns all rows, optionally filtered or ordered by SQL text appended to the SELECT; an
		/// empty result gives an empty list, never null.
		/// </summary>
		public static List<SpfRegC690> LerTodos(string whereOrder = null)
		{
			var listRetorno = new List<SpfRegC690>();
			var ds = new DataSet();

			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comando = new SqlCommand())
				{
					Comando.Connection = Conexao;
					Comando.Connection.Open();
					Comando.CommandText = @"SELECT * FROM [dbo].[SpfRegC690]";

					// where condition
					if (whereOrder != null) { Comando.CommandText += " " + whereOrder; }

					SqlDataAdapter da = new SqlDataAdapter(Comando);
					da.Fill(ds);
					Comando.Connection.Close();

					// Every row passes through ParseSpfRegC690, so one row with a null key column
					// aborts the whole list.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						listRetorno.Add(ParseSpfRegC690(row));
					}
					return listRetorno;
				}
			}
		}

		/// <summary>
		/// Counts every row of the table with no filter; COUNT(*) returns int in SQL Server, which
		/// matches the cast on the scalar.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comando = new SqlCommand())
				{
					Comando.Connection = Conexao;
					Comando.Connection.Open();
					Comando.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC690]";

					int TotalRegistros = (int)Comando.ExecuteScalar();
					Comando.Connection.Close();

					return TotalRegistros;
				}
			}
		}
	}
}
