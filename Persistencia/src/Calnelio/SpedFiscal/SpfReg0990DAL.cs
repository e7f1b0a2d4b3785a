/*
 * Copies one 0990 record from a FiscalBr Bloco 0 object into a flat row class, then stores and
 * reads those rows in the SQL Server table dbo.SpfReg0990. Each DAL method opens its own
 * connection from RegraNegocio.Conexao, so the calls share only that connection string. Reads fill
 * a DataSet and turn each DataRow into an object through ParseSpfReg0990. Incluir returns the new
 * identity value. Alterar and Excluir first call Ler and return false, without running any SQL
 * change, when the ID is not found.
 */
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.Bloco0;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// A flat row for one 0990 record and its place in the file. The keys, line number and hash are
	/// longs, and the record fields are kept as text.
	/// </summary>
	public class SpfReg0990
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string QTD_LIN_0 { get; set; }

		public SpfReg0990() { }
		/// <summary>
		/// ID starts at 0 because the table assigns it. Incluir returns the real value.
		/// </summary>
		public SpfReg0990(Registro0990 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = System.Convert.ToString(spedObj.Reg);	// Texto fixo contendo “0990”.
			QTD_LIN_0 = System.Convert.ToString(spedObj.QtdLin0);  // Quantidade total de linhas do Bloco 0.
		}
	}

	public class SpfReg0990DAL
	{
		/// <summary>
		/// Expects all six columns. If ID, ID_PAI, LINHA or HASH is DBNull, its text is empty and
		/// long.Parse throws. A DBNull text column becomes an empty string, not null.
		/// </summary>
		public static SpfReg0990 ParseSpfReg0990(DataRow row)
		{
			SpfReg0990 p = new SpfReg0990
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				QTD_LIN_0 = row["QTD_LIN_0"].ToString(),
			};

			return p;
		}

		public static long Incluir(SpfReg0990 _SpfReg0990)
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();

					try
					{
            // The trailing SELECT returns the identity created by this INSERT in the same scope.
            // It is converted to bigint so that ExecuteScalar yields a boxed long that the (long)
            // cast below can unbox.
            cmd.CommandText = @"INSERT INTO [dbo].[SpfReg0990]
					(
						[dbo].[SpfReg0990].[ID_PAI],
						[dbo].[SpfReg0990].[LINHA],
						[dbo].[SpfReg0990].[HASH],
						[dbo].[SpfReg0990].[REG],
						[dbo].[SpfReg0990].[QTD_LIN_0]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_0
					);
					SELECT CONVERT(bigint, scope_identity())";


						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0990.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0990.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0990.HASH;
						// A null string is sent as DBNull, so the column receives SQL NULL instead
						// of an empty value.
						cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfReg0990.REG == null) ? DBNull.Value : _SpfReg0990.REG;
						cmd.Parameters.Add("@p_QTD_LIN_0", SqlDbType.Char, 255).Value = (_SpfReg0990.QTD_LIN_0 == null) ? DBNull.Value : _SpfReg0990.QTD_LIN_0;


						return (long)cmd.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// Any failure is rethrown as a plain Exception that keeps only the inner
						// message text, so the original exception type is lost.
						throw new Exception("[dbo].[SpfReg0990]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}

			}
		}


		/// <summary>
		/// Returns null when no row matches. Alterar and Excluir rely on this as their existence
		/// check.
		/// </summary>
		public static SpfReg0990 Ler(long SpfReg0990ID)
		{
			SpfReg0990 p = new SpfReg0990();
			DataSet dsSqlDados = new DataSet();

			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					// TOP 1 limits the result to a single row, and only Rows[0] is parsed.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg0990] WHERE [dbo].[SpfReg0990].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0990ID;
					SqlDataAdapter adt = new SqlDataAdapter(cmd);
					adt.Fill(dsSqlDados);
					con.Close();

					if (dsSqlDados.Tables[0].Rows.Count == 0)
						return null;

					p = ParseSpfReg0990(dsSqlDados.Tables[0].Rows[0]);

					return p;
				}
			}  
		}


		public static bool Alterar(SpfReg0990 _SpfReg0990)
		{
			// The existence check runs on its own connection before the update. An unknown ID
			// returns false without running the UPDATE.
			if (SpfReg0990DAL.Ler(_SpfReg0990.ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();

						try
						{
              cmd.CommandText = @"UPDATE [dbo].[SpfReg0990]
					SET
						[dbo].[SpfReg0990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0990].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0990].[HASH] = @p_HASH,
						[dbo].[SpfReg0990].[REG] = @p_REG,
						[dbo].[SpfReg0990].[QTD_LIN_0] = @p_QTD_LIN_0
					WHERE [dbo].[SpfReg0990].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0990.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0990.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0990.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0990.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfReg0990.REG == null) ? DBNull.Value : _SpfReg0990.REG;
							cmd.Parameters.Add("@p_QTD_LIN_0", SqlDbType.Char, 255).Value = (_SpfReg0990.QTD_LIN_0 == null) ? DBNull.Value : _SpfReg0990.QTD_LIN_0;


							int i = cmd.ExecuteNonQuery();
							// True only when exactly one row was changed.
							return (i == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0990]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		public static bool Excluir(long SpfReg0990ID)
		{
			// The same existence check as Alterar, so deleting an absent ID returns false.
			if (SpfReg0990DAL.Ler(SpfReg0990ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();

						try
						{
              cmd.CommandText = @"DELETE FROM [dbo].[SpfReg0990] WHERE [dbo].[SpfReg0990].[ID] = @p_ID";
              cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0990ID;

							int i = cmd.ExecuteNonQuery();
							con.Close();
							return (i == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0990]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// whereOrder is appended verbatim after a space, so it must carry its own keywords, e.g.
		/// "WHERE ID_PAI = 5 ORDER BY LINHA". Null returns every row in table order.
		/// </summary>
		public static List<SpfReg0990> LerTodos(string whereOrder = null)
		{
			List<SpfReg0990> p = new List<SpfReg0990>();
			DataSet dsSqlDados = new DataSet();

			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg0990]";

					if (whereOrder != null) cmd.CommandText += " " + whereOrder;

					SqlDataAdapter adt = new SqlDataAdapter(cmd);
					adt.Fill(dsSqlDados);
					con.Close();

					foreach (DataRow row in dsSqlDados.Tables[0].Rows)
					{
						p.Add(SpfReg0990DAL.ParseSpfReg0990(row));
					}
					return p;
				}
			}
		}

		public static int LerCount()
		{

			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0990]";
					// COUNT(*) yields an int, so the direct cast matches. An empty table gives 0.
					int q = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return q;
				}
			}
		}
	}
}
