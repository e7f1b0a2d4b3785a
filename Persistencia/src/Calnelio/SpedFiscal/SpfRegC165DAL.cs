/*
 * Moves rows of the SpfRegC165 table to SpfRegC165 objects and back through static methods, each
 * opening its own connection from RegraNegocio.Conexao. ParseSpfRegC165 is the one row-to-object
 * conversion, shared by Ler and LerTodos. Incluir and Alterar bind the same sixteen columns with
 * the same types and sizes, sending DBNull for null strings and nullable decimals. Alterar and
 * Excluir first call Ler on the ID and return false without touching the table when no row exists,
 * so each uses two connections in sequence. Errors from the insert, update and delete statements
 * are rethrown as a plain Exception carrying the table name and the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;


using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC165DAL
	{
		/// <summary>
		/// Converts every column through its string form. ID, ID_PAI, LINHA and HASH must be
		/// non-null, because a DBNull turns into "" and long.Parse then throws FormatException.
		/// Text columns are not null-checked, so a NULL in the table comes back as "" rather than
		/// null.
		/// </summary>
		public static  SpfRegC165 ParseSpfRegC165(DataRow row)
		{
			// Only the three decimal columns are tested with IsNull, so they are the only fields
			// that can come back as null.
			decimal? TEMPER = null;
			// The value is formatted and parsed under the same current culture, so it round-trips:
			// 12.5 becomes "12.5" (or "12,5" under a comma culture) and parses back to 12.5.
			if (!row.IsNull("TEMPER")) TEMPER = decimal.Parse(row["TEMPER"].ToString());
			decimal? PESO_BRT = null;
			if (!row.IsNull("PESO_BRT")) PESO_BRT = decimal.Parse(row["PESO_BRT"].ToString());
			decimal? PESO_LIQ = null;
			if (!row.IsNull("PESO_LIQ")) PESO_LIQ = decimal.Parse(row["PESO_LIQ"].ToString());
			var _SpfRegC165 =  new SpfRegC165
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				VEIC_ID = row["VEIC_ID"].ToString(),
				COD_AUT = row["COD_AUT"].ToString(),
				NR_PASSE = row["NR_PASSE"].ToString(),
				HORA = row["HORA"].ToString(),
				TEMPER = TEMPER,
				QTD_VOL = row["QTD_VOL"].ToString(),
				PESO_BRT = PESO_BRT,
				PESO_LIQ = PESO_LIQ,
				NOM_MOT = row["NOM_MOT"].ToString(),
				CPF = row["CPF"].ToString(),
				UF_ID = row["UF_ID"].ToString(),
			};

			return _SpfRegC165;
		}

		/// <summary>
		/// Returns the database-assigned ID of the new row. The ID property of the argument is
		/// ignored because the column is not in the INSERT list.
		/// </summary>
		public static long Incluir(SpfRegC165 _SpfRegC165)
		{
			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Query = new SqlCommand())
				{
					Query.Connection = Conexao;
					// The connection is opened before the try, so a failure to connect propagates
					// as the original exception, without the table-name wrapper.
					Query.Connection.Open();

					try
					{
						// scope_identity() returns numeric, which would box as decimal; the
						// CONVERT to bigint makes ExecuteScalar return an Int64, so the (long)
						// unboxing below succeeds.
						Query.CommandText = @"INSERT INTO [dbo].[SpfRegC165]
					(
						[dbo].[SpfRegC165].[ID_PAI],
						[dbo].[SpfRegC165].[LINHA],
						[dbo].[SpfRegC165].[HASH],
						[dbo].[SpfRegC165].[REG],
						[dbo].[SpfRegC165].[COD_PART],
						[dbo].[SpfRegC165].[VEIC_ID],
						[dbo].[SpfRegC165].[COD_AUT],
						[dbo].[SpfRegC165].[NR_PASSE],
						[dbo].[SpfRegC165].[HORA],
						[dbo].[SpfRegC165].[TEMPER],
						[dbo].[SpfRegC165].[QTD_VOL],
						[dbo].[SpfRegC165].[PESO_BRT],
						[dbo].[SpfRegC165].[PESO_LIQ],
						[dbo].[SpfRegC165].[NOM_MOT],
						[dbo].[SpfRegC165].[CPF],
						[dbo].[SpfRegC165].[UF_ID]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART,
						@p_VEIC_ID,
						@p_COD_AUT,
						@p_NR_PASSE,
						@p_HORA,
						@p_TEMPER,
						@p_QTD_VOL,
						@p_PESO_BRT,
						@p_PESO_LIQ,
						@p_NOM_MOT,
						@p_CPF,
						@p_UF_ID
					);
					SELECT CONVERT(bigint, scope_identity())";

						Query.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC165.ID_PAI;
						Query.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC165.LINHA;
						Query.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC165.HASH;
						// Only null becomes DBNull; an empty string is written as an empty value.
						// A record loaded by Ler, whose NULL text columns arrive as "", is
						// therefore written back with empty strings rather than NULL.
						Query.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC165.REG == null) ? (object) DBNull.Value : _SpfRegC165.REG;
						Query.Parameters.Add("@p_COD_PART", SqlDbType.Char, 60).Value = (_SpfRegC165.COD_PART == null) ? (object) DBNull.Value : _SpfRegC165.COD_PART;
						Query.Parameters.Add("@p_VEIC_ID", SqlDbType.Char, 7).Value = (_SpfRegC165.VEIC_ID == null) ? (object) DBNull.Value : _SpfRegC165.VEIC_ID;
						Query.Parameters.Add("@p_COD_AUT", SqlDbType.Char, 255).Value = (_SpfRegC165.COD_AUT == null) ? (object) DBNull.Value : _SpfRegC165.COD_AUT;
						Query.Parameters.Add("@p_NR_PASSE", SqlDbType.Char, 255).Value = (_SpfRegC165.NR_PASSE == null) ? (object) DBNull.Value : _SpfRegC165.NR_PASSE;
						Query.Parameters.Add("@p_HORA", SqlDbType.Char, 6).Value = (_SpfRegC165.HORA == null) ? (object) DBNull.Value : _SpfRegC165.HORA;
						// The cast to object gives both branches of the conditional a common type,
						// so either DBNull or the boxed decimal can be assigned to Value.
						Query.Parameters.Add("@p_TEMPER", SqlDbType.Decimal).Value = (_SpfRegC165.TEMPER == null) ? (object) DBNull.Value : _SpfRegC165.TEMPER;
						Query.Parameters.Add("@p_QTD_VOL", SqlDbType.Char, 255).Value = (_SpfRegC165.QTD_VOL == null) ? (object) DBNull.Value : _SpfRegC165.QTD_VOL;
						Query.Parameters.Add("@p_PESO_BRT", SqlDbType.Decimal).Value = (_SpfRegC165.PESO_BRT == null) ? (object) DBNull.Value : _SpfRegC165.PESO_BRT;
						Query.Parameters.Add("@p_PESO_LIQ", SqlDbType.Decimal).Value = (_SpfRegC165.PESO_LIQ == null) ? (object) DBNull.Value : _SpfRegC165.PESO_LIQ;
						Query.Parameters.Add("@p_NOM_MOT", SqlDbType.Char, 60).Value = (_SpfRegC165.NOM_MOT == null) ? (object) DBNull.Value : _SpfRegC165.NOM_MOT;
						Query.Parameters.Add("@p_CPF", SqlDbType.Char, 11).Value = (_SpfRegC165.CPF == null) ? (object) DBNull.Value : _SpfRegC165.CPF;
						Query.Parameters.Add("@p_UF_ID", SqlDbType.Char, 2).Value = (_SpfRegC165.UF_ID == null) ? (object) DBNull.Value : _SpfRegC165.UF_ID;

						object retorno = Query.ExecuteScalar();

						return (long)retorno;
					}
					catch (Exception ex) { throw new Exception("[dbo].[SpfRegC165]DAL - Falha na inclusão no banco. \n" + ex.Message); }
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID; otherwise it returns the single matching row
		/// parsed by ParseSpfRegC165.
		/// </summary>
		public static SpfRegC165 Ler(long SpfRegC165ID)
		{
			// This placeholder is either replaced by the parsed row or discarded by the null
			// return, so callers never receive an empty instance.
			var _SpfRegC165 = new SpfRegC165();
			var Dados = new DataSet();
			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Query = new SqlCommand())
				{
					Query.Connection = Conexao;
					Query.Connection.Open();

					Query.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC165] WHERE [dbo].[SpfRegC165].[ID] = @p_ID";
					Query.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC165ID;
					var adpt = new SqlDataAdapter(Query);
					adpt.Fill(Dados);
					Query.Connection.Close();

					if (Dados.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegC165 = ParseSpfRegC165(Dados.Tables[0].Rows[0]);

					return _SpfRegC165;
				}
			}
		}

		/// <summary>
		/// Overwrites all sixteen data columns of the row whose ID matches the argument, so the
		/// caller must pass a fully populated object. A null TEMPER, for example, stores NULL even
		/// if the row had a value. Returns false when Ler finds no row, and true only when the
		/// UPDATE reports exactly one affected row.
		/// </summary>
		public static bool Alterar(SpfRegC165 _SpfRegC165)
		{
			// This pre-read costs a full SELECT and parse. If the row is deleted between this read
			// and the UPDATE, the UPDATE affects 0 rows and the method returns false.
			var item = Ler(_SpfRegC165.ID);

			if(item!=null)
			{
				using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand Query = new SqlCommand())
					{
						Query.Connection = Conexao;
						Query.Connection.Open();

						try
						{
							Query.CommandText = @"UPDATE [dbo].[SpfRegC165]
					SET
						[dbo].[SpfRegC165].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC165].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC165].[HASH] = @p_HASH,
						[dbo].[SpfRegC165].[REG] = @p_REG,
						[dbo].[SpfRegC165].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegC165].[VEIC_ID] = @p_VEIC_ID,
						[dbo].[SpfRegC165].[COD_AUT] = @p_COD_AUT,
						[dbo].[SpfRegC165].[NR_PASSE] = @p_NR_PASSE,
						[dbo].[SpfRegC165].[HORA] = @p_HORA,
						[dbo].[SpfRegC165].[TEMPER] = @p_TEMPER,
						[dbo].[SpfRegC165].[QTD_VOL] = @p_QTD_VOL,
						[dbo].[SpfRegC165].[PESO_BRT] = @p_PESO_BRT,
						[dbo].[SpfRegC165].[PESO_LIQ] = @p_PESO_LIQ,
						[dbo].[SpfRegC165].[NOM_MOT] = @p_NOM_MOT,
						[dbo].[SpfRegC165].[CPF] = @p_CPF,
						[dbo].[SpfRegC165].[UF_ID] = @p_UF_ID
					WHERE [dbo].[SpfRegC165].[ID] = @p_ID";

							Query.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC165.ID;
							Query.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC165.ID_PAI;
							Query.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC165.LINHA;
							Query.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC165.HASH;
							Query.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC165.REG == null) ? (object) DBNull.Value : _SpfRegC165.REG;
							Query.Parameters.Add("@p_COD_PART", SqlDbType.Char, 60).Value = (_SpfRegC165.COD_PART == null) ? (object) DBNull.Value : _SpfRegC165.COD_PART;
							Query.Parameters.Add("@p_VEIC_ID", SqlDbType.Char, 7).Value = (_SpfRegC165.VEIC_ID == null) ? (object) DBNull.Value : _SpfRegC165.VEIC_ID;
							Query.Parameters.Add("@p_COD_AUT", SqlDbType.Char, 255).Value = (_SpfRegC165.COD_AUT == null) ? (object) DBNull.Value : _SpfRegC165.COD_AUT;
							Query.Parameters.Add("@p_NR_PASSE", SqlDbType.Char, 255).Value = (_SpfRegC165.NR_PASSE == null) ? (object) DBNull.Value : _SpfRegC165.NR_PASSE;
							Query.Parameters.Add("@p_HORA", SqlDbType.Char, 6).Value = (_SpfRegC165.HORA == null) ? (object) DBNull.Value : _SpfRegC165.HORA;
							Query.Parameters.Add("@p_TEMPER", SqlDbType.Decimal).Value = (_SpfRegC165.TEMPER == null) ? (object) DBNull.Value : _SpfRegC165.TEMPER;
							Query.Parameters.Add("@p_QTD_VOL", SqlDbType.Char, 255).Value = (_SpfRegC165.QTD_VOL == null) ? (object) DBNull.Value : _SpfRegC165.QTD_VOL;
							Query.Parameters.Add("@p_PESO_BRT", SqlDbType.Decimal).Value = (_SpfRegC165.PESO_BRT == null) ? (object) DBNull.Value : _SpfRegC165.PESO_BRT;
							Query.Parameters.Add("@p_PESO_LIQ", SqlDbType.Decimal).Value = (_SpfRegC165.PESO_LIQ == null) ? (object) DBNull.Value : _SpfRegC165.PESO_LIQ;
							Query.Parameters.Add("@p_NOM_MOT", SqlDbType.Char, 60).Value = (_SpfRegC165.NOM_MOT == null) ? (object) DBNull.Value : _SpfRegC165.NOM_MOT;
							Query.Parameters.Add("@p_CPF", SqlDbType.Char, 11).Value = (_SpfRegC165.CPF == null) ? (object) DBNull.Value : _SpfRegC165.CPF;
							Query.Parameters.Add("@p_UF_ID", SqlDbType.Char, 2).Value = (_SpfRegC165.UF_ID == null) ? (object) DBNull.Value : _SpfRegC165.UF_ID;

							int retorno = Query.ExecuteNonQuery();

							// ExecuteNonQuery returns the number of affected rows, so a count of 0
							// or of more than 1 both yield false.
							return retorno == 1 ? true : false;
						}
						catch (Exception ex) { throw new Exception("[dbo].[SpfRegC165]DAL - Falha na alteração no banco. \n" + ex.Message); }
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Follows the same pattern as Alterar: it returns false without issuing a DELETE when Ler
		/// finds nothing, and true only when exactly one row is removed.
		/// </summary>
		public static bool Excluir(long SpfRegC165ID)
		{
			var item = Ler(SpfRegC165ID);

			if(item!=null)
			{
				using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand Query = new SqlCommand())
					{
						Query.Connection = Conexao;
						Query.Connection.Open();

						try
						{
							Query.CommandText = "DELETE FROM [dbo].[SpfRegC165] WHERE [dbo].[SpfRegC165].[ID] = @p_ID";
							Query.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC165ID;
							int retorno = Query.ExecuteNonQuery();
							Query.Connection.Close();
							return retorno == 1 ? true : false;
						}
						catch (Exception ex) { throw new Exception("[dbo].[SpfRegC165]DAL - Falha na alteração no banco. \n" + ex.Message); }
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// whereOrder is appended verbatim after a single space. For example, "WHERE ID_PAI = 5
		/// ORDER BY LINHA" produces "SELECT * FROM [dbo].[SpfRegC165] WHERE ID_PAI = 5 ORDER BY
		/// LINHA". With null, every row is returned in no guaranteed order, and an empty result
		/// gives an empty list rather than null.
		/// </summary>
		public static List<SpfRegC165> LerTodos(string whereOrder = null)
		{
			var retorno = new List<SpfRegC165>();

			var Dados = new DataSet();

			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Query = new SqlCommand())
				{
					Query.Connection = Conexao;
					Query.Connection.Open();

					Query.CommandText = @"SELECT * FROM [dbo].[SpfRegC165]";

					if (whereOrder != null)
						Query.CommandText += " " + whereOrder;

					var adpt = new SqlDataAdapter(Query);
					adpt.Fill(Dados);
					Query.Connection.Close();

					foreach (DataRow row in Dados.Tables[0].Rows)
					{
						retorno.Add(ParseSpfRegC165(row));
					}

					return retorno;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Query = new SqlCommand())
				{
					Query.Connection = Conexao;
					Query.Connection.Open();

					Query.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC165]";
					// COUNT(*) yields a SQL int, which ExecuteScalar boxes as Int32, so the direct
					// (int) unboxing matches that type.
					int retorno = (int)Query.ExecuteScalar();
					Query.Connection.Close();
					return retorno;
				}
			}
		}
	}
}
