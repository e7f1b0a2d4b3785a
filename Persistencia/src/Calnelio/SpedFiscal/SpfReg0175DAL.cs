/*
 * Maps SpfReg0175 objects to rows of the dbo.SpfReg0175 SQL Server table and back, using static
 * methods that each open and dispose their own connection from RegraNegocio.Conexao. Incluir
 * inserts a row and returns the new ID. Ler fetches one row by ID, and Alterar and Excluir call
 * Ler first and touch the table only when that row exists. LerTodos and LerCount read the whole
 * table, and every read passes its rows through ParseSpfReg0175.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0175DAL
	{
		/// <summary>
		/// Each column is read through its string form. A NULL in ID, ID_PAI, LINHA or HASH becomes
		/// an empty string, and long.Parse then throws FormatException. A NULL in REG, NR_CAMPO or
		/// CONT_ANT comes back as an empty string, not null, so reading a row and passing it to
		/// Alterar writes '' where NULL was.
		/// </summary>
		public static SpfReg0175 ParseSpfReg0175(DataRow row)
		{
			DateTime? DT_ALT_;
			DT_ALT_ = null;
			// DT_ALT is the only column checked for NULL, so the property stays null instead of
			// failing. Otherwise its text is parsed back with the same current culture that
			// ToString used to produce it.
			if (!row.IsNull("DT_ALT")) DT_ALT_ = DateTime.Parse(row["DT_ALT"].ToString());
			SpfReg0175 oModel = new SpfReg0175
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				DT_ALT = DT_ALT_,
				NR_CAMPO = row["NR_CAMPO"].ToString(),
				CONT_ANT = row["CONT_ANT"].ToString()
			};

			return oModel;
		}

		
		/// <summary>
		/// ID is left out of the insert so the database assigns it. The new ID is returned, but the
		/// passed object's ID property is not updated.
		/// </summary>
		public static long Incluir(SpfReg0175 _SpfReg0175)
		{
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg0175]
					(
						[dbo].[SpfReg0175].[ID_PAI],
						[dbo].[SpfReg0175].[LINHA],
						[dbo].[SpfReg0175].[HASH],
						[dbo].[SpfReg0175].[REG],
						[dbo].[SpfReg0175].[DT_ALT],
						[dbo].[SpfReg0175].[NR_CAMPO],
						[dbo].[SpfReg0175].[CONT_ANT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_ALT,
						@p_NR_CAMPO,
						@p_CONT_ANT
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0175.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0175.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0175.HASH;
						// A null string is sent as DBNull.Value so the column gets SQL NULL;
						// assigning a plain null to Value would leave the parameter unsupplied.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0175.REG == null ? DBNull.Value : _SpfReg0175.REG;
						// SmallDateTime stores minutes only, rounding the seconds, and covers
						// 1900-01-01 to 2079-06-06, so a date outside that range makes the insert
						// fail.
						cmd.Parameters.Add("@p_DT_ALT", SqlDbType.SmallDateTime).Value = !_SpfReg0175.DT_ALT.HasValue ? DBNull.Value : _SpfReg0175.DT_ALT;
						cmd.Parameters.Add("@p_NR_CAMPO", SqlDbType.VarChar, 2).Value = _SpfReg0175.NR_CAMPO == null ? DBNull.Value : _SpfReg0175.NR_CAMPO;
						cmd.Parameters.Add("@p_CONT_ANT", SqlDbType.VarChar, 100).Value = _SpfReg0175.CONT_ANT == null ? DBNull.Value : _SpfReg0175.CONT_ANT;

						// scope_identity() yields a numeric value; the CONVERT to bigint makes
						// ExecuteScalar return a boxed long, which is the exact type the (Int64)
						// unboxing cast requires.
						var js = cmd.ExecuteScalar();
						return (Int64)js;
					}
					catch (Exception ex)
					{
						// Only ex.Message is carried over; the original exception type and stack
						// trace are not kept. Failures in Open above happen before the try and are
						// not wrapped.
						throw new Exception("[dbo].[SpfReg0175]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		
		/// <summary>
		/// Returns null when no row has that ID; errors here propagate without being wrapped.
		/// </summary>
		public static SpfReg0175 Ler(long SpfReg0175ID)
		{
			SpfReg0175 oModel = new SpfReg0175();
			DataSet oDS = new DataSet();

			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0175] WHERE [dbo].[SpfReg0175].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0175ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(oDS);

					cmd.Connection.Close();

					if (oDS.Tables[0].Rows.Count == 0) return null;

					oModel = ParseSpfReg0175(oDS.Tables[0].Rows[0]);

					return oModel;
				}
			}
		}

		
		/// <summary>
		/// The existence check costs a separate connection and round trip, and a missing ID returns
		/// false with no UPDATE sent. ID only selects the row, and every other column is
		/// overwritten, with NULL for null properties.
		/// </summary>
		public static bool Alterar(SpfReg0175 _SpfReg0175)
		{
			if (SpfReg0175DAL.Ler(_SpfReg0175.ID) != null)
			{
				using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg0175]
					SET
						[dbo].[SpfReg0175].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0175].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0175].[HASH] = @p_HASH,
						[dbo].[SpfReg0175].[REG] = @p_REG,
						[dbo].[SpfReg0175].[DT_ALT] = @p_DT_ALT,
						[dbo].[SpfReg0175].[NR_CAMPO] = @p_NR_CAMPO,
						[dbo].[SpfReg0175].[CONT_ANT] = @p_CONT_ANT
					WHERE [dbo].[SpfReg0175].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0175.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0175.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0175.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0175.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0175.REG == null ? DBNull.Value : _SpfReg0175.REG;
							cmd.Parameters.Add("@p_DT_ALT", SqlDbType.SmallDateTime).Value = !_SpfReg0175.DT_ALT.HasValue ? DBNull.Value : _SpfReg0175.DT_ALT;
							cmd.Parameters.Add("@p_NR_CAMPO", SqlDbType.VarChar, 2).Value = _SpfReg0175.NR_CAMPO == null ? DBNull.Value : _SpfReg0175.NR_CAMPO;
							cmd.Parameters.Add("@p_CONT_ANT", SqlDbType.VarChar, 100).Value = _SpfReg0175.CONT_ANT == null ? DBNull.Value : _SpfReg0175.CONT_ANT;

							int intRec = cmd.ExecuteNonQuery();

							// Gives true only when exactly one row was affected; a row deleted
							// between the Ler check and this UPDATE gives 0 and false.
							return intRec == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0175]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		
		/// <summary>
		/// Same pattern as Alterar: a missing ID returns false without a DELETE, otherwise the
		/// result is true only if exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfReg0175ID)
		{
			if (SpfReg0175DAL.Ler(SpfReg0175ID) != null)
			{
				using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg0175] WHERE [dbo].[SpfReg0175].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0175ID;

							int intRec = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return intRec == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0175]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		
		/// <summary>
		/// whereOrder is appended verbatim after one space, so it must be a whole clause such as
		/// "WHERE ID_PAI = 5 ORDER BY LINHA". A null whereOrder reads every row in no guaranteed
		/// order, and an empty result yields an empty list, not null.
		/// </summary>
		public static List<SpfReg0175> LerTodos(string whereOrder = null)
		{
			List<SpfReg0175> lstModel =
			  new List<SpfReg0175>();
			DataSet oDS = new DataSet();

			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0175]";

					if (whereOrder != null) cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(oDS);

					cmd.Connection.Close();

					foreach (DataRow row in oDS.Tables[0].Rows)
					{
						lstModel.Add(ParseSpfReg0175(row));
					}

					return lstModel;
				}
			}
		}

		
		public static int LerCount()
		{
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0175]";

					// COUNT(*) produces a SQL int, which arrives boxed as Int32, so the direct
					// (int) cast matches; an empty table gives 0.
					var Count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return Count;
				}
			}
		}

	}
}
