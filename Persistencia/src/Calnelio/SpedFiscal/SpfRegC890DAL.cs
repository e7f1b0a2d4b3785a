/*
 * Stores SpfRegC890 objects in the [dbo].[SpfRegC890] table and reads them back through static
 * methods, and each database call opens and disposes its own SqlConnection built from
 * RegraNegocio.Conexao. ParseSpfRegC890 turns a DataRow into an object and is shared by Ler and
 * LerTodos. Incluir and Alterar bind the same eleven columns and send DBNull for null strings and
 * empty decimals. Alterar and Excluir call Ler first and touch the table only when it finds the
 * ID, so each needs two round trips.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC890DAL
	{
		/// <summary>
		/// Columns are read by name, so a row missing any listed column raises an
		/// ArgumentException. ID, ID_PAI, LINHA and HASH go through long.Parse, so a NULL in any of
		/// them becomes an empty string and fails with a FormatException. String columns are not
		/// null-checked: a NULL CFOP comes back as "" rather than null.
		/// </summary>
		public static SpfRegC890 ParseSpfRegC890(DataRow row)
		{
			// Each decimal column is checked for NULL first so the property can stay null; the
			// text round trip uses the current culture in both ToString and decimal.Parse, so the
			// separator matches.
			decimal? vALIQ_ICMS = null;
			if (!row.IsNull("ALIQ_ICMS"))
				vALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());

			decimal? vVL_OPR = null;
			if (!row.IsNull("VL_OPR"))
				vVL_OPR = decimal.Parse(row["VL_OPR"].ToString());

			decimal? vVL_BC_ICMS = null;
			if (!row.IsNull("VL_BC_ICMS"))
				vVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());

			decimal? vVL_ICMS = null;
			if (!row.IsNull("VL_ICMS"))
				vVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());


			SpfRegC890 item = new SpfRegC890()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = vALIQ_ICMS,
				VL_OPR = vVL_OPR,
				VL_BC_ICMS = vVL_BC_ICMS,
				VL_ICMS = vVL_ICMS,
				COD_OBS = row["COD_OBS"].ToString()

			};

			return item;
		}

		/// <summary>
		/// Método que inclui um objeto SpfRegC890 e retorna o ID incluido
		/// </summary>
		public static long Incluir(SpfRegC890 _SpfRegC890)
		{

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					// The connection opens before the try, so a failure to connect reaches the
					// caller as the original SqlException, not the wrapped message below.
					cmd.Connection.Open();

					try
					{
						// ID is left out so the database supplies it; the trailing SELECT returns
						// the identity made in this batch, converted to bigint because
						// scope_identity() alone yields a numeric that arrives as decimal and
						// would fail the (long) cast.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC890]
					(
						[dbo].[SpfRegC890].[ID_PAI],
						[dbo].[SpfRegC890].[LINHA],
						[dbo].[SpfRegC890].[HASH],
						[dbo].[SpfRegC890].[REG],
						[dbo].[SpfRegC890].[CST_ICMS],
						[dbo].[SpfRegC890].[CFOP],
						[dbo].[SpfRegC890].[ALIQ_ICMS],
						[dbo].[SpfRegC890].[VL_OPR],
						[dbo].[SpfRegC890].[VL_BC_ICMS],
						[dbo].[SpfRegC890].[VL_ICMS],
						[dbo].[SpfRegC890].[COD_OBS]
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
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";    // Retornando o último ID incluído

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC890.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC890.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC890.HASH;
						// The DBNull branch is cast to object so both sides of the ternary share a
						// type, and a null reference is stored as SQL NULL.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC890.REG == null) ? (object)System.DBNull.Value : _SpfRegC890.REG);
						cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = ((_SpfRegC890.CST_ICMS == null) ? (object)System.DBNull.Value : _SpfRegC890.CST_ICMS);
						cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = ((_SpfRegC890.CFOP == null) ? (object)System.DBNull.Value : _SpfRegC890.CFOP);
						// Here the cast sits on the value side for the same reason; an empty
						// decimal? becomes SQL NULL.
						cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = ((_SpfRegC890.ALIQ_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC890.ALIQ_ICMS);
						cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = ((_SpfRegC890.VL_OPR == null) ? System.DBNull.Value : (object)_SpfRegC890.VL_OPR);
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = ((_SpfRegC890.VL_BC_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC890.VL_BC_ICMS);
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = ((_SpfRegC890.VL_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC890.VL_ICMS);
						cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = ((_SpfRegC890.COD_OBS == null) ? (object)System.DBNull.Value : _SpfRegC890.COD_OBS);

						// ExecuteScalar returns the first column of the first row the batch
						// produces, which is the new ID from the final SELECT.
						return (long)cmd.ExecuteScalar();

					}
					catch (Exception e)
					{
						// Any failure while running the insert, including the cast above, is
						// rethrown as a new Exception whose message is a fixed text naming the
						// table followed by the original message.
						throw new Exception("[dbo].[SpfRegC890]DAL - Falha na inclusão no banco. \n" + e.Message);
					}

				}

			}
		}

		/// <summary>
		/// Método que busca o SpfRegC890 na tabela pelo ID e retorna o objeto caso encontre
		/// e null caso não encontre
		/// </summary>
		public static SpfRegC890 Ler(long SpfRegC890ID)
		{
			SpfRegC890 item = new SpfRegC890();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC890] WHERE [dbo].[SpfRegC890].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC890ID;
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					// Fill adds a table to the DataSet even when nothing matches, so Tables[0]
					// exists and the empty case is detected by its row count.
					adapter.Fill(ds);
					cmd.Connection.Close();

					// An unknown ID yields null rather than an exception; Alterar and Excluir rely
					// on this to decide whether to go on.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					item = ParseSpfRegC890(ds.Tables[0].Rows[0]);

					return item;
				}
			}
		}

		/// <summary>
		/// Metodo que ve se o SpfRegC890 existe no banco, se sim altera os valores,
		/// retorna verdadeiro caso sucesso e false caso o SpfRegC890 não exista.
		/// </summary>
		public static bool Alterar(SpfRegC890 _SpfRegC890)
		{
			// Verificando se existe no banco

			if (Ler(_SpfRegC890.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC890]
					SET
						[dbo].[SpfRegC890].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC890].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC890].[HASH] = @p_HASH,
						[dbo].[SpfRegC890].[REG] = @p_REG,
						[dbo].[SpfRegC890].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC890].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC890].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC890].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC890].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC890].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC890].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC890].[ID] = @p_ID";

							// The row to change is chosen by the object's ID, and every other
							// column is overwritten, so a null property on the object clears that
							// column.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC890.ID;

							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC890.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC890.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC890.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC890.REG == null) ? (object)System.DBNull.Value : _SpfRegC890.REG);
							cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = ((_SpfRegC890.CST_ICMS == null) ? (object)System.DBNull.Value : _SpfRegC890.CST_ICMS);
							cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = ((_SpfRegC890.CFOP == null) ? (object)System.DBNull.Value : _SpfRegC890.CFOP);
							cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = ((_SpfRegC890.ALIQ_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC890.ALIQ_ICMS);
							cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = ((_SpfRegC890.VL_OPR == null) ? System.DBNull.Value : (object)_SpfRegC890.VL_OPR);
							cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = ((_SpfRegC890.VL_BC_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC890.VL_BC_ICMS);
							cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = ((_SpfRegC890.VL_ICMS == null) ? System.DBNull.Value : (object)_SpfRegC890.VL_ICMS);
							cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = ((_SpfRegC890.COD_OBS == null) ? (object)System.DBNull.Value : _SpfRegC890.COD_OBS);

							int reader = cmd.ExecuteNonQuery();

							// ExecuteNonQuery gives the number of rows changed, and only exactly 1
							// counts as success; if the row vanished between Ler and this UPDATE
							// the count is 0 and the method returns false.
							return (reader == 1) ? true : false;

						}
						catch (Exception e)
						{ throw new Exception("[dbo].[SpfRegC890]DAL - Falha na alteração no banco. \n" + e.Message); }
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Metodo que ve se o SpfRegC890 existe no banco, se sim retorna true e deleta o objeto caso contrario retorna false
		/// </summary>
		public static bool Excluir(long SpfRegC890ID)
		{
			// Verificando se existe no banco
			if (Ler(SpfRegC890ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC890] WHERE [dbo].[SpfRegC890].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC890ID;
							var reader = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							// As in Alterar, the result is true only when one row was removed; a
							// row deleted elsewhere after the Ler check gives 0 and false.
							return (reader == 1) ? true : false;

						}
						catch (Exception e)
						{ throw new Exception("[dbo].[SpfRegC890]DAL - Falha na alteração no banco. \n" + e.Message); }

					}
				}
			}

			//Não encontrou o objeto por isso retorna falso
			return false;
		}

		/// <summary>
		/// Método que busca toda a tabela SpfRegC890
		/// </summary>
		public static List<SpfRegC890> LerTodos(string whereOrder = null)
		{
			List<SpfRegC890> lista = new List<SpfRegC890>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					// whereOrder is appended verbatim after a space, so it must be complete SQL
					// text; for example "WHERE ID_PAI = 5 ORDER BY LINHA" gives SELECT * FROM
					// [dbo].[SpfRegC890] WHERE ID_PAI = 5 ORDER BY LINHA, while null returns every
					// row.
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC890]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					adapter.Fill(ds);
					cmd.Connection.Close();

					// Rows keep the order the query returned; without an ORDER BY in whereOrder,
					// SQL Server guarantees none. An empty result gives an empty list, not null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfRegC890(row));
					}

					return lista;
				}
			}
		}
		/// <summary>
		/// Método que busca a quantidade total de registros da tabela SpfRegC890
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC890]";
					// COUNT(*) returns an int in SQL Server, which is why the unboxing cast to int
					// works.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}

	}
}
