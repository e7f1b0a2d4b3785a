/*
 * Maps one C171 record from the FiscalBr Bloco C model onto a row of table SpfRegC171 and back
 * again. SpfRegC171 holds the column values, and SpfRegC171DAL runs the SQL. Each DAL call opens
 * its own SqlConnection from the shared string Modelo.Configuracao.RegraNegocio.Conexao. Every
 * read goes through ParseSpfRegC171. Alterar and Excluir first call Ler, so they take two round
 * trips and return false without touching the table when the ID is absent.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using FiscalBr.EFDFiscal.BlocoC;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC171
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string NUM_TANQUE { get; set; }
		public decimal? QTDE { get; set; }

		public SpfRegC171()
		{
		}

		/// <summary>
		/// Builds an unsaved row from a parsed record. ID stays 0 until Incluir returns the
		/// generated key, and the caller must copy that key back before Alterar or Excluir can find
		/// the row. QTDE always gets a value here because Convert.ToDecimal returns a plain
		/// decimal, whereas a row read back gives null for a NULL column.
		/// </summary>
		public SpfRegC171(RegistroC171 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			NUM_TANQUE = Convert.ToString(spedObj.NumTanque);
			QTDE = Convert.ToDecimal(spedObj.Qtde);
		}
	}

	public class SpfRegC171DAL
	{

		/// <summary>
		/// Every column is turned into text with "" + value and then parsed. DBNull becomes "", so
		/// a NULL REG or NUM_TANQUE comes back as an empty string, while a NULL in ID, ID_PAI,
		/// LINHA or HASH makes long.Parse throw FormatException.
		/// </summary>
		public static SpfRegC171 ParseSpfRegC171(DataRow row)
		{
			decimal? _qTDE = null;
			// Only QTDE is null-checked first. A stored 12.5000 becomes "12.5000" and parses back
			// to 12.5000m, with the current culture used for both the formatting and the parsing.
			if (!row.IsNull("QTDE")) { _qTDE = decimal.Parse("" + row["QTDE"]); }

			SpfRegC171 _SpfRegC171 = new SpfRegC171
			{
				ID = long.Parse("" + row["ID"]),
				ID_PAI = long.Parse("" + row["ID_PAI"]),
				LINHA = long.Parse("" + row["LINHA"]),
				HASH = long.Parse("" + row["HASH"]),
				REG = "" + row["REG"],
				NUM_TANQUE = "" + row["NUM_TANQUE"],
				QTDE = _qTDE,
			};

			return _SpfRegC171;
		}

		/// <summary>
		/// Inserts every column except ID and returns the identity value the database generated for
		/// the new row.
		/// </summary>
		public static long Incluir(SpfRegC171 _SpfRegC171)
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				try
				{
					// scope_identity alone is numeric and would arrive as a boxed decimal, so it
					// is converted to bigint here to let the (long) unboxing below succeed.
					cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC171]
					(
						[dbo].[SpfRegC171].[ID_PAI],
						[dbo].[SpfRegC171].[LINHA],
						[dbo].[SpfRegC171].[HASH],
						[dbo].[SpfRegC171].[REG],
						[dbo].[SpfRegC171].[NUM_TANQUE],
						[dbo].[SpfRegC171].[QTDE]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_TANQUE,
						@p_QTDE
					);
					SELECT CONVERT(bigint, scope_identity())";

					cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC171.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC171.LINHA;
					cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC171.HASH;
					// A null parameter Value leaves the parameter unsent, so null strings are
					// replaced with DBNull.Value to store SQL NULL. REG goes out as char(4) and
					// NUM_TANQUE as char(3).
					cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.Char, 4).Value = ((object)_SpfRegC171.REG) ?? DBNull.Value;
					cmd.Parameters.Add("@p_NUM_TANQUE", System.Data.SqlDbType.Char, 3).Value = ((object)_SpfRegC171.NUM_TANQUE) ?? DBNull.Value;
					// money keeps four decimal places, so a quantity such as 1.23456 is stored as
					// 1.2346.
					cmd.Parameters.Add("@p_QTDE", System.Data.SqlDbType.Money).Value = _SpfRegC171.QTDE == null ? DBNull.Value : (object)_SpfRegC171.QTDE;

					object retorno = cmd.ExecuteScalar();
					return ((long)retorno);
				}
				catch (Exception ex)
				{
					// Failures inside the try are rethrown as a plain Exception carrying only the
					// original message behind the table tag. Errors from Open happen before the
					// try and surface unchanged.
					throw (new Exception("[dbo].[SpfRegC171]DAL - Falha na inclusão no banco. \n" + ex.Message));
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID; otherwise it parses the first row returned.
		/// </summary>
		public static SpfRegC171 Ler(long SpfRegC171ID)
		{
			SpfRegC171 _SpfRegC171 = new SpfRegC171();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC171] WHERE [dbo].[SpfRegC171].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC171ID;

				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(ds);
				cmd.Connection.Close();

				// Fill creates Tables[0] for the SELECT even when it matches nothing, so only the
				// row count decides between null and a parsed row.
				if (ds.Tables[0].Rows.Count == 0)
					return null;
				else
				{
					_SpfRegC171 = ParseSpfRegC171(ds.Tables[0].Rows[0]);
					return _SpfRegC171;
				}

			}
		}

		/// <summary>
		/// Returns true only when the UPDATE changes exactly one row. When Ler finds no row with
		/// this ID, the method returns false without running the UPDATE.
		/// </summary>
		public static bool Alterar(SpfRegC171 _SpfRegC171)
		{
			if (Ler(_SpfRegC171.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegC171]
					SET
						[dbo].[SpfRegC171].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC171].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC171].[HASH] = @p_HASH,
						[dbo].[SpfRegC171].[REG] = @p_REG,
						[dbo].[SpfRegC171].[NUM_TANQUE] = @p_NUM_TANQUE,
						[dbo].[SpfRegC171].[QTDE] = @p_QTDE
					WHERE [dbo].[SpfRegC171].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC171.ID;
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC171.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC171.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC171.HASH;
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.Char, 4).Value = ((object)_SpfRegC171.REG) ?? DBNull.Value;
						cmd.Parameters.Add("@p_NUM_TANQUE", System.Data.SqlDbType.Char, 3).Value = ((object)_SpfRegC171.NUM_TANQUE) ?? DBNull.Value;
						cmd.Parameters.Add("@p_QTDE", System.Data.SqlDbType.Money).Value = _SpfRegC171.QTDE == null ? DBNull.Value : (object)_SpfRegC171.QTDE;

						int retorno = cmd.ExecuteNonQuery();
						return ((retorno == 1) ? true : false);
					}
					catch (Exception ex)
					{
						throw (new Exception("[dbo].[SpfRegC171]DAL - Falha na alteração no banco. \n" + ex.Message));
					}
				}
			}

			return false;

		}

		/// <summary>
		/// Returns true only when exactly one row was deleted. An ID that Ler cannot find returns
		/// false before any DELETE runs.
		/// </summary>
		public static bool Excluir(long SpfRegC171ID)
		{
			if (Ler(SpfRegC171ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC171] WHERE [dbo].[SpfRegC171].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC171ID;

						int retorno = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return ((retorno == 1) ? true : false);
					}
					catch (Exception ex)
					{
						throw (new Exception("[dbo].[SpfRegC171]DAL - Falha na alteração no banco. \n" + ex.Message));
					}

				}
			}

			return false;

		}

		/// <summary>
		/// whereOrder is appended verbatim after a space, so it must be complete SQL such as "WHERE
		/// ID_PAI = 5 ORDER BY LINHA". Null reads the whole table, and no matching rows yields an
		/// empty list rather than null.
		/// </summary>
		public static List<SpfRegC171> LerTodos(string whereOrder = null)
		{
			List<SpfRegC171> lista = new List<SpfRegC171>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC171]";
				if (whereOrder != null) { cmd.CommandText += " " + whereOrder; }

				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(ds);
				cmd.Connection.Close();

				foreach (DataRow row in ds.Tables[0].Rows)
				{
					lista.Add(ParseSpfRegC171(row));
				}

				return lista;
			}
		}

		/// <summary>
		/// COUNT(*) comes back as int, which matches the direct cast of the ExecuteScalar result.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC171]";

				int count = (int)cmd.ExecuteScalar();
				cmd.Connection.Close();

				return count;
			}
		}
	}
}
