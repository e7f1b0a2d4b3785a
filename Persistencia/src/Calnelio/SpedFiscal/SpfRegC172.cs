/*
 * Maps one C172 record from the FiscalBr Bloco C model onto a row of table SpfRegC172 and back
 * again. The record holds the ISSQN base, rate and amount. SpfRegC172 carries the column values,
 * and SpfRegC172DAL runs the SQL with a new SqlConnection per call from
 * Modelo.Configuracao.RegraNegocio.Conexao. All reads are turned into objects by ParseSpfRegC172.
 * Alterar and Excluir check existence through Ler first and return false without touching the
 * table when the ID is missing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using FiscalBr.EFDFiscal.BlocoC;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC172
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public decimal? VL_BC_ISSQN { get; set; }
		public decimal? ALIQ_ISSQN { get; set; }
		public decimal? VL_ISSQN { get; set; }

		public SpfRegC172()
		{
		}

		/// <summary>
		/// Builds an unsaved row whose ID stays 0 until Incluir returns the database key.
		/// VL_BC_ISSQN, ALIQ_ISSQN and VL_ISSQN always receive a value here because
		/// Convert.ToDecimal returns a non-nullable decimal. Only rows read back from the table can
		/// hold null in these three fields.
		/// </summary>
		public SpfRegC172(RegistroC172 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			VL_BC_ISSQN = Convert.ToDecimal(spedObj.VlBcIssqn);
			ALIQ_ISSQN = Convert.ToDecimal(spedObj.AliqIssqn);
			VL_ISSQN = Convert.ToDecimal(spedObj.VlIssqn);
		}
	}

	public class SpfRegC172DAL
	{

		/// <summary>
		/// Each column is read as text and parsed again, with DBNull becoming "". That gives an
		/// empty REG for NULL and a FormatException from long.Parse for a NULL key or LINHA/HASH
		/// column.
		/// </summary>
		public static SpfRegC172 ParseSpfRegC172(DataRow row)
		{
			// The three money columns are each null-checked separately. For example, a row with
			// VL_BC_ISSQN NULL and ALIQ_ISSQN 5.0000 yields VL_BC_ISSQN = null and ALIQ_ISSQN =
			// 5.0000m.
			decimal? _vL_BC_ISSQN = null;
			if (!row.IsNull("VL_BC_ISSQN")) { _vL_BC_ISSQN = decimal.Parse("" + row["VL_BC_ISSQN"]); }

			decimal? _aLIQ_ISSQN = null;
			if (!row.IsNull("ALIQ_ISSQN")) { _aLIQ_ISSQN = decimal.Parse("" + row["ALIQ_ISSQN"]); }

			decimal? _vL_ISSQN = null;
			if (!row.IsNull("VL_ISSQN")) { _vL_ISSQN = decimal.Parse("" + row["VL_ISSQN"]); }

			SpfRegC172 _SpfRegC172 = new SpfRegC172
			{
				ID = long.Parse("" + row["ID"]),
				ID_PAI = long.Parse("" + row["ID_PAI"]),
				LINHA = long.Parse("" + row["LINHA"]),
				HASH = long.Parse("" + row["HASH"]),
				REG = "" + row["REG"],
				VL_BC_ISSQN = _vL_BC_ISSQN,
				ALIQ_ISSQN = _aLIQ_ISSQN,
				VL_ISSQN = _vL_ISSQN,
			};

			return _SpfRegC172;
		}

		/// <summary>
		/// Inserts all columns except ID and returns the newly generated identity.
		/// </summary>
		public static long Incluir(SpfRegC172 _SpfRegC172)
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				try
				{
					// CONVERT(bigint, ...) makes ExecuteScalar return a boxed long. scope_identity
					// by itself is numeric and would arrive as decimal, so the (long) unboxing
					// below needs this conversion.
					cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC172]
					(
						[dbo].[SpfRegC172].[ID_PAI],
						[dbo].[SpfRegC172].[LINHA],
						[dbo].[SpfRegC172].[HASH],
						[dbo].[SpfRegC172].[REG],
						[dbo].[SpfRegC172].[VL_BC_ISSQN],
						[dbo].[SpfRegC172].[ALIQ_ISSQN],
						[dbo].[SpfRegC172].[VL_ISSQN]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_BC_ISSQN,
						@p_ALIQ_ISSQN,
						@p_VL_ISSQN
					);
					SELECT CONVERT(bigint, scope_identity())";

					cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC172.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC172.LINHA;
					cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC172.HASH;
					// Null strings must become DBNull.Value, because a null parameter Value is
					// treated as not supplied and the command fails.
					cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.Char, 4).Value = ((object)_SpfRegC172.REG) ?? DBNull.Value;
					// All three amounts go out as money with four decimal places. A rate of 2.5 is
					// stored as 2.5000, and 0.123456 is rounded to 0.1235.
					cmd.Parameters.Add("@p_VL_BC_ISSQN", System.Data.SqlDbType.Money).Value = _SpfRegC172.VL_BC_ISSQN == null ? DBNull.Value : (object)_SpfRegC172.VL_BC_ISSQN;
					cmd.Parameters.Add("@p_ALIQ_ISSQN", System.Data.SqlDbType.Money).Value = _SpfRegC172.ALIQ_ISSQN == null ? DBNull.Value : (object)_SpfRegC172.ALIQ_ISSQN;
					cmd.Parameters.Add("@p_VL_ISSQN", System.Data.SqlDbType.Money).Value = _SpfRegC172.VL_ISSQN == null ? DBNull.Value : (object)_SpfRegC172.VL_ISSQN;

					object retorno = cmd.ExecuteScalar();
					return ((long)retorno);
				}
				catch (Exception ex)
				{
					// Failures inside the try become a plain Exception carrying only the original
					// message text behind the table tag. Errors raised by Open occur before the
					// try and pass through as they are.
					throw (new Exception("[dbo].[SpfRegC172]DAL - Falha na inclusão no banco. \n" + ex.Message));
				}
			}
		}

		/// <summary>
		/// Returns null when no row carries this ID; otherwise it returns the first row of the TOP
		/// 1 result, parsed.
		/// </summary>
		public static SpfRegC172 Ler(long SpfRegC172ID)
		{
			SpfRegC172 _SpfRegC172 = new SpfRegC172();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC172] WHERE [dbo].[SpfRegC172].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC172ID;

				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(ds);
				cmd.Connection.Close();

				// Fill always leaves a Tables[0] for this SELECT, so an empty result is detected
				// by its row count.
				if (ds.Tables[0].Rows.Count == 0)
					return null;
				else
				{
					_SpfRegC172 = ParseSpfRegC172(ds.Tables[0].Rows[0]);
					return _SpfRegC172;
				}

			}
		}

		/// <summary>
		/// Reports true only when exactly one row is updated. A missing ID makes Ler return null,
		/// and the method returns false with no UPDATE issued.
		/// </summary>
		public static bool Alterar(SpfRegC172 _SpfRegC172)
		{
			if (Ler(_SpfRegC172.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegC172]
					SET
						[dbo].[SpfRegC172].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC172].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC172].[HASH] = @p_HASH,
						[dbo].[SpfRegC172].[REG] = @p_REG,
						[dbo].[SpfRegC172].[VL_BC_ISSQN] = @p_VL_BC_ISSQN,
						[dbo].[SpfRegC172].[ALIQ_ISSQN] = @p_ALIQ_ISSQN,
						[dbo].[SpfRegC172].[VL_ISSQN] = @p_VL_ISSQN
					WHERE [dbo].[SpfRegC172].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC172.ID;
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC172.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC172.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC172.HASH;
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.Char, 4).Value = ((object)_SpfRegC172.REG) ?? DBNull.Value;
						cmd.Parameters.Add("@p_VL_BC_ISSQN", System.Data.SqlDbType.Money).Value = _SpfRegC172.VL_BC_ISSQN == null ? DBNull.Value : (object)_SpfRegC172.VL_BC_ISSQN;
						cmd.Parameters.Add("@p_ALIQ_ISSQN", System.Data.SqlDbType.Money).Value = _SpfRegC172.ALIQ_ISSQN == null ? DBNull.Value : (object)_SpfRegC172.ALIQ_ISSQN;
						cmd.Parameters.Add("@p_VL_ISSQN", System.Data.SqlDbType.Money).Value = _SpfRegC172.VL_ISSQN == null ? DBNull.Value : (object)_SpfRegC172.VL_ISSQN;

						int retorno = cmd.ExecuteNonQuery();
						return ((retorno == 1) ? true : false);
					}
					catch (Exception ex)
					{
						throw (new Exception("[dbo].[SpfRegC172]DAL - Falha na alteração no banco. \n" + ex.Message));
					}
				}
			}

			return false;

		}

		/// <summary>
		/// Reports true only when exactly one row is deleted. An ID that Ler does not find returns
		/// false before the DELETE.
		/// </summary>
		public static bool Excluir(long SpfRegC172ID)
		{
			if (Ler(SpfRegC172ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC172] WHERE [dbo].[SpfRegC172].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC172ID;

						int retorno = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return ((retorno == 1) ? true : false);
					}
					catch (Exception ex)
					{
						throw (new Exception("[dbo].[SpfRegC172]DAL - Falha na alteração no banco. \n" + ex.Message));
					}

				}
			}

			return false;

		}

		/// <summary>
		/// whereOrder is concatenated as written after a single space, so it has to be a full
		/// clause such as "WHERE ID_PAI = 7 ORDER BY LINHA". Passing null reads every row, and an
		/// empty result gives an empty list.
		/// </summary>
		public static List<SpfRegC172> LerTodos(string whereOrder = null)
		{
			List<SpfRegC172> lista = new List<SpfRegC172>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC172]";
				if (whereOrder != null) { cmd.CommandText += " " + whereOrder; }

				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(ds);
				cmd.Connection.Close();

				foreach (DataRow row in ds.Tables[0].Rows)
				{
					lista.Add(ParseSpfRegC172(row));
				}

				return lista;
			}
		}

		/// <summary>
		/// COUNT(*) returns an int, matching the cast applied to ExecuteScalar.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC172]";

				int count = (int)cmd.ExecuteScalar();
				cmd.Connection.Close();

				return count;
			}
		}
	}
}
