/*
 * Maps rows of the SpfRegD590 table to SpfRegD590 objects and back, with static insert, read,
 * update, delete, list and count operations against SQL Server. Each public method builds its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao inside using blocks, so no connection
 * or state is shared between calls. Reads fill a DataSet and pass each row through
 * ParseSpfRegD590, the one place where column values become object properties. Alterar and Excluir
 * first call Ler to confirm the row exists, so each opens two connections in turn and returns
 * false when the ID is absent. Insert, update and delete failures are rethrown as a new Exception
 * whose text puts the table name before the original message.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>Classe de DAL da tabela SpfRegD590</summary>
	public class SpfRegD590DAL
    {
        /// <summary>Método que lê a linha de um DataRow e popular o objeto SpfRegD590</summary>
        public static SpfRegD590 ParseSpfRegD590(DataRow row)
        {
			// Each nullable decimal column is tested with IsNull before parsing, because parsing
			// the text of a DBNull would throw; a NULL column leaves the property null. ToString
			// and decimal.Parse both use the current culture, so a value such as 12.5 written as
			// "12,5" under a comma culture parses back to 12.5.
			decimal? __ALIQ_ICMS = null;
			if (!row.IsNull("ALIQ_ICMS")) __ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());

			decimal? __VL_OPR = null;
			if (!row.IsNull("VL_OPR")) __VL_OPR = decimal.Parse(row["VL_OPR"].ToString());

			decimal? __VL_BC_ICMS = null;
			if (!row.IsNull("VL_BC_ICMS")) __VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());

			decimal? __VL_ICMS = null;
			if (!row.IsNull("VL_ICMS")) __VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());

			decimal? __VL_BC_ICMS_ST = null;
			if (!row.IsNull("VL_BC_ICMS_ST")) __VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());

			decimal? __VL_ICMS_ST = null;
			if (!row.IsNull("VL_ICMS_ST")) __VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());

			decimal? __VL_RED_BC = null;
			if (!row.IsNull("VL_RED_BC")) __VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());

            // ID, ID_PAI, LINHA and HASH are parsed with no null check, so a NULL in any of them
            // makes long.Parse throw. Text columns go through ToString, so a NULL text column
            // comes back as String.Empty rather than null.
            SpfRegD590 objSpfRegD590 = new SpfRegD590
            {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = __ALIQ_ICMS,
				VL_OPR = __VL_OPR,
				VL_BC_ICMS = __VL_BC_ICMS,
				VL_ICMS = __VL_ICMS,
				VL_BC_ICMS_ST = __VL_BC_ICMS_ST,
				VL_ICMS_ST = __VL_ICMS_ST,
				VL_RED_BC = __VL_RED_BC,
				COD_OBS = row["COD_OBS"].ToString(),
            };

            return objSpfRegD590;
        }

        /// <summary>Método de inserção no banco da classe SpfRegD590</summary>
        public static long Incluir(SpfRegD590 _SpfRegD590)
        {
            // The connection is opened before the try block, so an error while opening is not
            // wrapped by the catch below.
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();

                    try
                    {
                        //Instrução Sql
                        var instrucaoSQL = @"INSERT INTO [dbo].[SpfRegD590]
					(
						[dbo].[SpfRegD590].[ID_PAI],
						[dbo].[SpfRegD590].[LINHA],
						[dbo].[SpfRegD590].[HASH],
						[dbo].[SpfRegD590].[REG],
						[dbo].[SpfRegD590].[CST_ICMS],
						[dbo].[SpfRegD590].[CFOP],
						[dbo].[SpfRegD590].[ALIQ_ICMS],
						[dbo].[SpfRegD590].[VL_OPR],
						[dbo].[SpfRegD590].[VL_BC_ICMS],
						[dbo].[SpfRegD590].[VL_ICMS],
						[dbo].[SpfRegD590].[VL_BC_ICMS_ST],
						[dbo].[SpfRegD590].[VL_ICMS_ST],
						[dbo].[SpfRegD590].[VL_RED_BC],
						[dbo].[SpfRegD590].[COD_OBS]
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
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_RED_BC,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

                        // ID is left out of the column list because the table assigns it. The
                        // trailing SELECT returns the new identity in the same batch, converted to
                        // bigint.
                        cm.CommandText = instrucaoSQL;
						// The non-nullable long properties are bound directly. The nullable ones
						// below send DBNull.Value when null, and the (object) cast gives both
						// branches of the conditional a common type.
						cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD590.ID_PAI;
						cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD590.LINHA;
						cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD590.HASH;

						// The VarChar sizes (4, 3, 4, 6) set how many characters are sent. A
						// longer string is cut to that length instead of raising an error.
						cm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegD590.REG == null ? System.DBNull.Value : (object)_SpfRegD590.REG);
						cm.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (_SpfRegD590.CST_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.CST_ICMS);
						cm.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (_SpfRegD590.CFOP == null ? System.DBNull.Value : (object)_SpfRegD590.CFOP);
						cm.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegD590.ALIQ_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.ALIQ_ICMS);
						cm.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (_SpfRegD590.VL_OPR == null ? System.DBNull.Value : (object)_SpfRegD590.VL_OPR);
						cm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegD590.VL_BC_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.VL_BC_ICMS);
						cm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegD590.VL_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.VL_ICMS);
						cm.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD590.VL_BC_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegD590.VL_BC_ICMS_ST);
						cm.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD590.VL_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegD590.VL_ICMS_ST);
						cm.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = (_SpfRegD590.VL_RED_BC == null ? System.DBNull.Value : (object)_SpfRegD590.VL_RED_BC);
						cm.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (_SpfRegD590.COD_OBS == null ? System.DBNull.Value : (object)_SpfRegD590.COD_OBS);

                        // scope_identity alone yields a numeric that ADO.NET returns as decimal.
                        // The CONVERT to bigint makes ExecuteScalar return a boxed long, so this
                        // unboxing cast succeeds.
                        var autoIncremento = (long)cm.ExecuteScalar();

                        //foi com sucesso:
                        return autoIncremento;
                    }
                    catch (Exception ex)
                    {
                        // Any failure after the open, whether in binding, SQL or the cast,
                        // surfaces as this message plus the inner message text.
                        throw new Exception("[dbo].[SpfRegD590]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }


		/// <summary>Método que retorna um objeto da classe SpfRegD590</summary>
		public static SpfRegD590 Ler(long SpfRegD590ID)
		{
			// This placeholder is always replaced by the parsed row, or the method returns null.
			SpfRegD590 retorno = new SpfRegD590();

			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					// ID is the identity column, so at most one row matches; TOP 1 only caps the
					// result.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD590] WHERE [dbo].[SpfRegD590].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD590ID;

					// Fill leaves an already open connection open, hence the explicit Close after
					// it. The using block would also dispose it.
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cn.Close();

					// A missing ID returns null, not an empty object. Alterar and Excluir rely on
					// this null to skip their writes.
					if (ds.Tables[0].Rows.Count == 0)
					{
						return null;
					}

					retorno = SpfRegD590DAL.ParseSpfRegD590(ds.Tables[0].Rows[0]);
				}//fim using cm
			}//fim using cn

			return retorno;
		}

		/// <summary>Método de alteração no banco da tabela SpfRegD590</summary>
		public static bool Alterar(SpfRegD590 _SpfRegD590)
		{
			// The existence check runs as its own query and parses the whole row. A row with an
			// unparseable value therefore throws from Ler before any update is attempted.
			if (Ler(_SpfRegD590.ID) != null)
            {
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();

						try
						{
							//Instrução Sql
							var instrucaoSQL = @"UPDATE [dbo].[SpfRegD590]
					SET
						[dbo].[SpfRegD590].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD590].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD590].[HASH] = @p_HASH,
						[dbo].[SpfRegD590].[REG] = @p_REG,
						[dbo].[SpfRegD590].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD590].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD590].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD590].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegD590].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD590].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD590].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegD590].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegD590].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegD590].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegD590].[ID] = @p_ID";

							cmd.CommandText = instrucaoSQL;

							// @p_ID is bound only in the WHERE clause. ID itself is never changed
							// by this statement.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD590.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD590.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD590.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD590.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegD590.REG == null ? System.DBNull.Value : (object)_SpfRegD590.REG);
							cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (_SpfRegD590.CST_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.CST_ICMS);
							cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (_SpfRegD590.CFOP == null ? System.DBNull.Value : (object)_SpfRegD590.CFOP);
							cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegD590.ALIQ_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.ALIQ_ICMS);
							cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (_SpfRegD590.VL_OPR == null ? System.DBNull.Value : (object)_SpfRegD590.VL_OPR);
							cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegD590.VL_BC_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.VL_BC_ICMS);
							cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegD590.VL_ICMS == null ? System.DBNull.Value : (object)_SpfRegD590.VL_ICMS);
							cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD590.VL_BC_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegD590.VL_BC_ICMS_ST);
							cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD590.VL_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegD590.VL_ICMS_ST);
							cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = (_SpfRegD590.VL_RED_BC == null ? System.DBNull.Value : (object)_SpfRegD590.VL_RED_BC);
							cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (_SpfRegD590.COD_OBS == null ? System.DBNull.Value : (object)_SpfRegD590.COD_OBS);

							// The affected-row count decides the result: exactly one updated row
							// gives true, and zero gives false.
							int linhas = cmd.ExecuteNonQuery();

							//foi com sucesso:
							return (linhas == 1);

						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD590]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}//fim using cm
				}//fim using cn
			}//fim se

			// Reached only when Ler found no row for the given ID.
			return false;//algo errado, não alterou
		}

		/// <summary>Método de exclusão no banco da classe SpfRegD590</summary>
		public static bool Excluir(long SpfRegD590ID)
		{
			// Ler is used only as an existence test here; the parsed object is discarded.
			if (Ler(SpfRegD590ID) != null)
            {
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cm = new SqlCommand())
					{
						cm.Connection = cn;
						cm.Connection.Open();

						try
						{
							cm.CommandText = @"DELETE FROM [dbo].[SpfRegD590] WHERE [dbo].[SpfRegD590].[ID] = @p_ID";

							cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD590ID;

							// Deletes by the identity column, so the count is 1 when the row still
							// existed and 0 if it vanished after the check.
							int linhas = cm.ExecuteNonQuery();

							cn.Close();//fecha a conexão com o banco de dados

							return (linhas == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD590]DAL - Falha na alteração no banco. \n" + ex.Message);
						}//fim do tratamento com exceção
					}//fim using cm
				}//fim using cn
			}//fim se

			// Returned without touching the database when Ler found no row for the ID.
			return false;//algo não está certo
		}

		/// <summary>Método que retorna todos os registros da tabela SpfRegD590</summary>
		public static List<SpfRegD590> LerTodos(string whereOrder = null)
		{
			// An empty table yields an empty list, never null.
			List<SpfRegD590> retorno = new List<SpfRegD590>();

			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					// whereOrder is appended verbatim after a single space. The caller must pass
					// complete SQL, e.g. "WHERE ID_PAI = 5 ORDER BY LINHA" gives SELECT * FROM
					// [dbo].[SpfRegD590] WHERE ID_PAI = 5 ORDER BY LINHA. No parameters are bound
					// for it.
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD590]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cn.Close();

					// Rows are parsed in the order the query returns them. Without an ORDER BY in
					// whereOrder, SQL Server guarantees no particular order.
					foreach (DataRow item in ds.Tables[0].Rows)
					{
						retorno.Add(SpfRegD590DAL.ParseSpfRegD590(item));
					}//fim foreach
				}//fim using cm
			}//fim using cn

			return retorno;
		}//fim-LerTodos

		/// <summary>Método de LerCount no banco da classe SpfRegD590</summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cm = new SqlCommand())
				{
					cm.Connection = cn;
					cm.Connection.Open();

					cm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD590]";

					// COUNT(*) returns a SQL int, which arrives as a boxed Int32, so the direct
					// unboxing cast matches it.
					int retornoBanco = (int)cm.ExecuteScalar();

					cn.Close();//fecha a conexão com o banco de dados

					return retornoBanco;
				}
			}
		}
	}
}
