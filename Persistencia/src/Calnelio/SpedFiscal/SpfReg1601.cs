/*
 * Maps SPED fiscal register 1601 records between the FiscalBr Registro1601 object, a flat row
 * class and the [dbo].[SpfReg1601] SQL Server table. The SpfReg1601 constructor copies a parsed
 * register plus the caller's parent id, hash and line number into the flat class. SpfReg1601DAL
 * then inserts, reads, updates, deletes, lists and counts rows, and every method opens its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao. ParseSpfReg1601 is the shared
 * row-to-object step used by Ler and LerTodos. Alterar and Excluir call Ler first, so each update
 * or delete makes two round trips to the database.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;

using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1601
	{
		/// <summary>
		/// Table identity: the SPED constructor leaves it 0 and Incluir leaves it out of the
		/// INSERT, returning the generated value rather than writing it back here.
		/// </summary>
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }

		public String REG { get; set; }
		public String COD_PART_IP { get; set; }
		public String COD_PART_IT { get; set; }
		/// <summary>
		/// Nullable so a NULL column survives a read; Incluir and Alterar send DBNull when these
		/// have no value.
		/// </summary>
		public Decimal? TOT_VS { get; set; }
		public Decimal? TOT_ISS { get; set; }
		public Decimal? TOT_OUTROS { get; set; }

		public SpfReg1601() { }
		/// <summary>
		/// ID_PAI, LINHA and HASH come from the caller, not from the register. The three totals go
		/// through Convert.ToDecimal, so here they always end up with a value, unlike objects read
		/// back from the table.
		/// </summary>
		public SpfReg1601(Registro1601 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;

			REG = Convert.ToString(spedObj.Reg);
			COD_PART_IP = Convert.ToString(spedObj.CodPartIp);
			COD_PART_IT = Convert.ToString(spedObj.CodPartIt);
			TOT_VS = Convert.ToDecimal(spedObj.TotVs);
			TOT_ISS = Convert.ToDecimal(spedObj.TotIss);
			TOT_OUTROS = Convert.ToDecimal(spedObj.TotOutros);
		}
	}

	public class SpfReg1601DAL
	{
		/// <summary>
		/// Every cell is read through ToString and parsed again. ID, ID_PAI, LINHA and HASH are
		/// parsed with no null check, so those columns must hold values; the string columns take
		/// whatever text ToString gives.
		/// </summary>
		public static SpfReg1601 ParseSpfReg1601(DataRow row)
		{
			// Only the three decimal columns are null-checked, and a NULL cell leaves the default
			// null rather than 0.
			var prowTOT_VS = default(Decimal?);
			if (!row.IsNull("TOT_VS")) prowTOT_VS = decimal.Parse(row["TOT_VS"].ToString());
			var prowTOT_ISS = default(Decimal?);
			if (!row.IsNull("TOT_ISS")) prowTOT_ISS = decimal.Parse(row["TOT_ISS"].ToString());
			var prowTOT_OUTROS = default(Decimal?);
			if (!row.IsNull("TOT_OUTROS")) prowTOT_OUTROS = decimal.Parse(row["TOT_OUTROS"].ToString());

			var _SpfReg1601 = new SpfReg1601
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),

				REG = row["REG"].ToString(),
				COD_PART_IP = row["COD_PART_IP"].ToString(),
				COD_PART_IT = row["COD_PART_IT"].ToString(),
				TOT_VS = prowTOT_VS,
				TOT_ISS = prowTOT_ISS,
				TOT_OUTROS = prowTOT_OUTROS
			};

			return _SpfReg1601;
		}
		
		public static Int64 Incluir(SpfReg1601 _SpfReg1601)
		{
			// A new connection per call; the using blocks close and dispose it even when the
			// command throws.
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();
					try
					{
						// The trailing SELECT returns SCOPE_IDENTITY converted to bigint, so
						// ExecuteScalar yields the id generated by this INSERT, e.g. 42 for a new
						// row with identity 42, and the Int64 cast below matches that type.
						command.CommandText = @"INSERT INTO [dbo].[SpfReg1601]
					(
						[dbo].[SpfReg1601].[ID_PAI],
						[dbo].[SpfReg1601].[LINHA],
						[dbo].[SpfReg1601].[HASH],
						[dbo].[SpfReg1601].[REG],
						[dbo].[SpfReg1601].[COD_PART_IP],
						[dbo].[SpfReg1601].[COD_PART_IT],
						[dbo].[SpfReg1601].[TOT_VS],
						[dbo].[SpfReg1601].[TOT_ISS],
						[dbo].[SpfReg1601].[TOT_OUTROS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART_IP,
						@p_COD_PART_IT,
						@p_TOT_VS,
						@p_TOT_ISS,
						@p_TOT_OUTROS
					);
					SELECT CONVERT(bigint, scope_identity())";

						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1601.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1601.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1601.HASH;
						// A null string is sent as DBNull so the column is stored as NULL; REG is
						// sized 4 and the participant codes 60.
						command.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1601.REG != null ? _SpfReg1601.REG : (object)DBNull.Value;
						command.Parameters.Add("@p_COD_PART_IP", SqlDbType.NVarChar, 60).Value = _SpfReg1601.COD_PART_IP != null ? _SpfReg1601.COD_PART_IP : (object)DBNull.Value;
						command.Parameters.Add("@p_COD_PART_IT", SqlDbType.NVarChar, 60).Value = _SpfReg1601.COD_PART_IT != null ? _SpfReg1601.COD_PART_IT : (object)DBNull.Value;
						command.Parameters.Add("@p_TOT_VS", SqlDbType.Decimal).Value = !_SpfReg1601.TOT_VS.HasValue ? System.DBNull.Value : (object)_SpfReg1601.TOT_VS;
						command.Parameters.Add("@p_TOT_ISS", SqlDbType.Decimal).Value = !_SpfReg1601.TOT_ISS.HasValue ? System.DBNull.Value : (object)_SpfReg1601.TOT_ISS;
						command.Parameters.Add("@p_TOT_OUTROS", SqlDbType.Decimal).Value = !_SpfReg1601.TOT_OUTROS.HasValue ? System.DBNull.Value : (object)_SpfReg1601.TOT_OUTROS;

						object result = command.ExecuteScalar();
						return (Int64)result;
					}
					catch (Exception e)
					{
						// Any failure becomes a plain Exception carrying the table prefix and only
						// the message text of the original exception.
						throw new Exception("[dbo].[SpfReg1601]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Looks up one row by ID and returns null when none matches, so callers can use it as an
		/// existence check.
		/// </summary>
		public static SpfReg1601 Ler(Int64 SpfReg1601ID)
		{
			var _SpfReg1601 = new SpfReg1601();
			var dataSet = new DataSet();
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();

					command.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1601] WHERE [dbo].[SpfReg1601].[ID] = @p_ID";

					command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1601ID;

					SqlDataAdapter adapter = new SqlDataAdapter(command);
					adapter.Fill(dataSet);

					command.Connection.Close();

					// No matching row gives an empty table, and null is returned instead of the
					// empty object created above.
					if (dataSet.Tables[0].Rows.Count == 0) return null;

					_SpfReg1601 = ParseSpfReg1601(dataSet.Tables[0].Rows[0]);
					return _SpfReg1601;
				}
			}
		}

		/// <summary>
		/// Writes every column of the row whose ID matches, so unset fields overwrite stored
		/// values. Returns false without updating when Ler finds no row, and true only when exactly
		/// one row changed.
		/// </summary>
		public static Boolean Alterar(SpfReg1601 _SpfReg1601)
		{
			if (Ler(_SpfReg1601.ID) != null)
			{
				using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand command = new SqlCommand())
					{
						command.Connection = connection;
						command.Connection.Open();
						try
						{
							command.CommandText = @"UPDATE [dbo].[SpfReg1601]
					SET
						[dbo].[SpfReg1601].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1601].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1601].[HASH] = @p_HASH,
						[dbo].[SpfReg1601].[REG] = @p_REG,
						[dbo].[SpfReg1601].[COD_PART_IP] = @p_COD_PART_IP,
						[dbo].[SpfReg1601].[COD_PART_IT] = @p_COD_PART_IT,
						[dbo].[SpfReg1601].[TOT_VS] = @p_TOT_VS,
						[dbo].[SpfReg1601].[TOT_ISS] = @p_TOT_ISS,
						[dbo].[SpfReg1601].[TOT_OUTROS] = @p_TOT_OUTROS
					WHERE [dbo].[SpfReg1601].[ID] = @p_ID";

							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1601.ID;
							command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1601.ID_PAI;
							command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1601.LINHA;
							command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1601.HASH;
							command.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1601.REG != null ? _SpfReg1601.REG : (object)DBNull.Value;
							command.Parameters.Add("@p_COD_PART_IP", SqlDbType.NVarChar, 60).Value = _SpfReg1601.COD_PART_IP != null ? _SpfReg1601.COD_PART_IP : (object)DBNull.Value;
							command.Parameters.Add("@p_COD_PART_IT", SqlDbType.NVarChar, 60).Value = _SpfReg1601.COD_PART_IT != null ? _SpfReg1601.COD_PART_IT : (object)DBNull.Value;
							command.Parameters.Add("@p_TOT_VS", SqlDbType.Decimal).Value = !_SpfReg1601.TOT_VS.HasValue ? System.DBNull.Value : (object)_SpfReg1601.TOT_VS;
							command.Parameters.Add("@p_TOT_ISS", SqlDbType.Decimal).Value = !_SpfReg1601.TOT_ISS.HasValue ? System.DBNull.Value : (object)_SpfReg1601.TOT_ISS;
							command.Parameters.Add("@p_TOT_OUTROS", SqlDbType.Decimal).Value = !_SpfReg1601.TOT_OUTROS.HasValue ? System.DBNull.Value : (object)_SpfReg1601.TOT_OUTROS;

							int result = command.ExecuteNonQuery();
							return (result == 1) ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfReg1601]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID after the same existence check as Alterar; returns false when no row
		/// exists and true only when exactly one row was removed.
		/// </summary>
		public static Boolean Excluir(Int64 SpfReg1601ID)
		{
			if (Ler(SpfReg1601ID) != null)
			{
				using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand command = new SqlCommand())
					{
						command.Connection = connection;
						command.Connection.Open();

						try
						{
							command.CommandText = @"DELETE FROM [dbo].[SpfReg1601] WHERE [dbo].[SpfReg1601].[ID] = @p_ID";
							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1601ID;

							int result = command.ExecuteNonQuery();

							command.Connection.Close();
							return (result == 1) ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfReg1601]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after the SELECT, e.g. "WHERE ID_PAI = 5 ORDER BY LINHA"
		/// gives "SELECT * FROM [dbo].[SpfReg1601] WHERE ID_PAI = 5 ORDER BY LINHA". Null reads the
		/// whole table, and no rows gives an empty list.
		/// </summary>
		public static List<SpfReg1601> LerTodos(String whereOrder = null)
		{
			var la_SpfReg1601 = new List<SpfReg1601>();
			var dataSet = new DataSet();
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();

					command.CommandText = @"SELECT * FROM [dbo].[SpfReg1601]";
					if (whereOrder != null) command.CommandText = command.CommandText + " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(command);
					adapter.Fill(dataSet);
					
					command.Connection.Close();

					foreach (DataRow row in dataSet.Tables[0].Rows)
					{
						la_SpfReg1601.Add(ParseSpfReg1601(row));
					}
					return la_SpfReg1601;
				}
			}
		}

		/// <summary>
		/// COUNT(*) returns a SQL int, which is why ExecuteScalar's result is cast straight to
		/// Int32.
		/// </summary>
		public static Int32 LerCount()
		{
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = connection;
					command.Connection.Open();

					command.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1601]";
					
					var result = (Int32)command.ExecuteScalar();
					command.Connection.Close();

					return result;
				}
			}
		}
	}
}
