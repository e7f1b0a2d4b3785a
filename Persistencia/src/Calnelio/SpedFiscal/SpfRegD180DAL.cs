/*
 * Maps rows of [dbo].[SpfRegD180] to SpfRegD180 objects and back, with static insert, read-by-ID,
 * update, delete, list and count operations. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao, so calls share no connection or transaction. Reads fill a disconnected
 * DataSet through SqlDataAdapter and pass each DataRow to ParseSpfRegD180. Alterar and Excluir
 * first call Ler to confirm the row exists, on a separate connection, so the row can still change
 * between that check and the write. Insert and update bind the same twenty data columns as typed
 * parameters, sending DBNull for null strings and empty nullable values.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe que implementa o DAL (Camada de Acesso a Dados) da tabela [dbo].[SpfRegD180]
	/// </summary>		
	public class SpfRegD180DAL
	{
		#region Metodos Basicos

		/// <summary> 
		/// Le os dados da linha passada por parametro e retorna um objeto preenchido
		/// </summary>	
		public static SpfRegD180 ParseSpfRegD180(DataRow row)
		{
            // DT_DOC and VL_DOC are the only columns checked for NULL, so a database NULL stays
            // null instead of reaching Parse, which would throw. Both go through ToString and
            // Parse in the current culture, so the round trip depends on that culture formatting
            // and parsing the same way.
            DateTime? _DT_DOC = null;
            if (!row.IsNull("DT_DOC"))
                _DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
            decimal? _VL_DOC = null;
            if (!row.IsNull("VL_DOC"))
                _VL_DOC = decimal.Parse(row["VL_DOC"].ToString());

            // The four long columns have no NULL check, so a NULL there gives an empty string and
            // long.Parse throws FormatException. A NULL string column becomes an empty string, not
            // null, because DBNull.ToString returns "".
            SpfRegD180 spfRegD180 = new SpfRegD180
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_SEQ = row["NUM_SEQ"].ToString(),
				IND_EMIT = row["IND_EMIT"].ToString(),
				CNPJ_CPF_EMIT = row["CNPJ_CPF_EMIT"].ToString(),
				UF_EMIT = row["UF_EMIT"].ToString(),
				IE_EMIT = row["IE_EMIT"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				CNPJ_CPF_TOM = row["CNPJ_CPF_TOM"].ToString(),
				UF_TOM = row["UF_TOM"].ToString(),
				IE_TOM = row["IE_TOM"].ToString(),
				COD_MUN_DEST = row["COD_MUN_DEST"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				SUB = row["SUB"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				DT_DOC = _DT_DOC,
				VL_DOC = _VL_DOC,
			};

			return spfRegD180;
		}

		/// <summary> 
		/// Incluir os dados no objeto na base de dados 
		/// </summary>
		public static long Incluir(SpfRegD180 _SpfRegD180)
		{
			// The connection is opened outside the try below, so a failure to connect escapes
			// without the table-prefixed message.
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();

					try
					{
						// ID is not in the column list. The trailing SELECT returns
						// SCOPE_IDENTITY() as bigint, which becomes the return value. The ID on
						// the passed object is neither read nor updated.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD180]
					(
						[dbo].[SpfRegD180].[ID_PAI],
						[dbo].[SpfRegD180].[LINHA],
						[dbo].[SpfRegD180].[HASH],
						[dbo].[SpfRegD180].[REG],
						[dbo].[SpfRegD180].[NUM_SEQ],
						[dbo].[SpfRegD180].[IND_EMIT],
						[dbo].[SpfRegD180].[CNPJ_CPF_EMIT],
						[dbo].[SpfRegD180].[UF_EMIT],
						[dbo].[SpfRegD180].[IE_EMIT],
						[dbo].[SpfRegD180].[COD_MUN_ORIG],
						[dbo].[SpfRegD180].[CNPJ_CPF_TOM],
						[dbo].[SpfRegD180].[UF_TOM],
						[dbo].[SpfRegD180].[IE_TOM],
						[dbo].[SpfRegD180].[COD_MUN_DEST],
						[dbo].[SpfRegD180].[COD_MOD],
						[dbo].[SpfRegD180].[SER],
						[dbo].[SpfRegD180].[SUB],
						[dbo].[SpfRegD180].[NUM_DOC],
						[dbo].[SpfRegD180].[DT_DOC],
						[dbo].[SpfRegD180].[VL_DOC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_SEQ,
						@p_IND_EMIT,
						@p_CNPJ_CPF_EMIT,
						@p_UF_EMIT,
						@p_IE_EMIT,
						@p_COD_MUN_ORIG,
						@p_CNPJ_CPF_TOM,
						@p_UF_TOM,
						@p_IE_TOM,
						@p_COD_MUN_DEST,
						@p_COD_MOD,
						@p_SER,
						@p_SUB,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_VL_DOC
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD180.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD180.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD180.HASH;
						// The cast to object lets ?? swap a null string for DBNull, since string
						// and DBNull share no other common type.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegD180.REG) ?? DBNull.Value;
						cmd.Parameters.Add("@p_NUM_SEQ", SqlDbType.VarChar, 255).Value = ((object)_SpfRegD180.NUM_SEQ) ?? DBNull.Value;
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = ((object)_SpfRegD180.IND_EMIT) ?? DBNull.Value;
						cmd.Parameters.Add("@p_CNPJ_CPF_EMIT", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.CNPJ_CPF_EMIT) ?? DBNull.Value;
						cmd.Parameters.Add("@p_UF_EMIT", SqlDbType.VarChar, 2).Value = ((object)_SpfRegD180.UF_EMIT) ?? DBNull.Value;
						cmd.Parameters.Add("@p_IE_EMIT", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.IE_EMIT) ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.VarChar, 7).Value = ((object)_SpfRegD180.COD_MUN_ORIG) ?? DBNull.Value;
						cmd.Parameters.Add("@p_CNPJ_CPF_TOM", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.CNPJ_CPF_TOM) ?? DBNull.Value;
						cmd.Parameters.Add("@p_UF_TOM", SqlDbType.VarChar, 2).Value = ((object)_SpfRegD180.UF_TOM) ?? DBNull.Value;
						cmd.Parameters.Add("@p_IE_TOM", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.IE_TOM) ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = ((object)_SpfRegD180.COD_MUN_DEST) ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = ((object)_SpfRegD180.COD_MOD) ?? DBNull.Value;
						cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = ((object)_SpfRegD180.SER) ?? DBNull.Value;
						cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = ((object)_SpfRegD180.SUB) ?? DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = ((object)_SpfRegD180.NUM_DOC) ?? DBNull.Value;
						// Sent as SqlDbType.Date, so any time-of-day part of DT_DOC is not kept in
						// the column.
						cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegD180.DT_DOC == null ? DBNull.Value : (object)_SpfRegD180.DT_DOC;
						cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = _SpfRegD180.VL_DOC == null ? DBNull.Value : (object)_SpfRegD180.VL_DOC;

                        // The CONVERT in the SQL makes the scalar a boxed long, which is what the
                        // unboxing cast on the next line requires.
                        object incluido = cmd.ExecuteScalar();
                        return (long)incluido;
					}
					catch (Exception ex)
					{
						// Any failure is rethrown as a plain Exception carrying only the prefix
						// and the inner message; the original exception is not attached, so its
						// type and stack trace do not reach the caller.
						throw new Exception("[dbo].[SpfRegD180]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID, otherwise the first matching row parsed by
		/// ParseSpfRegD180.
		/// </summary>
		public static SpfRegD180 Ler(long SpfRegD180ID)
		{
			SpfRegD180 retorno = new SpfRegD180();

			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD180] WHERE [dbo].[SpfRegD180].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD180ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					// The rows are copied into the DataSet, so closing the connection before
					// parsing loses nothing.
					da.Fill(ds);
					conn.Close();

					// Tables[0] exists even when nothing matches, because the SELECT still returns
					// an empty result set.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					retorno = ParseSpfRegD180(ds.Tables[0].Rows[0]);
					return retorno;
				}
			}
		}

		/// <summary>
		/// Returns false when Ler finds no row with this ID, otherwise true only if the UPDATE
		/// reports exactly one row changed. Exceptions from Ler are not wrapped, because that call
		/// is outside the try.
		/// </summary>
		public static bool Alterar(SpfRegD180 _SpfRegD180)
		{
			if (Ler(_SpfRegD180.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						conn.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD180]
					SET
						[dbo].[SpfRegD180].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD180].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD180].[HASH] = @p_HASH,
						[dbo].[SpfRegD180].[REG] = @p_REG,
						[dbo].[SpfRegD180].[NUM_SEQ] = @p_NUM_SEQ,
						[dbo].[SpfRegD180].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegD180].[CNPJ_CPF_EMIT] = @p_CNPJ_CPF_EMIT,
						[dbo].[SpfRegD180].[UF_EMIT] = @p_UF_EMIT,
						[dbo].[SpfRegD180].[IE_EMIT] = @p_IE_EMIT,
						[dbo].[SpfRegD180].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD180].[CNPJ_CPF_TOM] = @p_CNPJ_CPF_TOM,
						[dbo].[SpfRegD180].[UF_TOM] = @p_UF_TOM,
						[dbo].[SpfRegD180].[IE_TOM] = @p_IE_TOM,
						[dbo].[SpfRegD180].[COD_MUN_DEST] = @p_COD_MUN_DEST,
						[dbo].[SpfRegD180].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD180].[SER] = @p_SER,
						[dbo].[SpfRegD180].[SUB] = @p_SUB,
						[dbo].[SpfRegD180].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegD180].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD180].[VL_DOC] = @p_VL_DOC
					WHERE [dbo].[SpfRegD180].[ID] = @p_ID";

							// Every data column is overwritten, including with DBNull for null
							// properties, so the object should be fully populated, for example one
							// loaded by Ler and then edited.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD180.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD180.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD180.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD180.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegD180.REG) ?? DBNull.Value;
							cmd.Parameters.Add("@p_NUM_SEQ", SqlDbType.VarChar, 255).Value = ((object)_SpfRegD180.NUM_SEQ) ?? DBNull.Value;
							cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = ((object)_SpfRegD180.IND_EMIT) ?? DBNull.Value;
							cmd.Parameters.Add("@p_CNPJ_CPF_EMIT", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.CNPJ_CPF_EMIT) ?? DBNull.Value;
							cmd.Parameters.Add("@p_UF_EMIT", SqlDbType.VarChar, 2).Value = ((object)_SpfRegD180.UF_EMIT) ?? DBNull.Value;
							cmd.Parameters.Add("@p_IE_EMIT", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.IE_EMIT) ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.VarChar, 7).Value = ((object)_SpfRegD180.COD_MUN_ORIG) ?? DBNull.Value;
							cmd.Parameters.Add("@p_CNPJ_CPF_TOM", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.CNPJ_CPF_TOM) ?? DBNull.Value;
							cmd.Parameters.Add("@p_UF_TOM", SqlDbType.VarChar, 2).Value = ((object)_SpfRegD180.UF_TOM) ?? DBNull.Value;
							cmd.Parameters.Add("@p_IE_TOM", SqlDbType.VarChar, 14).Value = ((object)_SpfRegD180.IE_TOM) ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = ((object)_SpfRegD180.COD_MUN_DEST) ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = ((object)_SpfRegD180.COD_MOD) ?? DBNull.Value;
							cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = ((object)_SpfRegD180.SER) ?? DBNull.Value;
							cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = ((object)_SpfRegD180.SUB) ?? DBNull.Value;
							cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = ((object)_SpfRegD180.NUM_DOC) ?? DBNull.Value;
							cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegD180.DT_DOC == null ? DBNull.Value : (object)_SpfRegD180.DT_DOC;
							cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = _SpfRegD180.VL_DOC == null ? DBNull.Value : (object)_SpfRegD180.VL_DOC;

							int alterado = cmd.ExecuteNonQuery();
							// If the row was deleted after the Ler check, the count is 0 and the
							// method returns false rather than throwing.
							return alterado == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD180]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same pattern as Alterar: false when Ler finds no row, otherwise true only when the
		/// DELETE removes exactly one row.
		/// </summary>
		public static bool Excluir(long SpfRegD180ID)
		{
			if (Ler(SpfRegD180ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						conn.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD180] WHERE [dbo].[SpfRegD180].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD180ID;

							int excluido = cmd.ExecuteNonQuery();
							conn.Close();
							return excluido == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD180]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is SQL text appended after a space, not a parameter. For example, "WHERE
		/// ID_PAI = 5 ORDER BY LINHA" yields "SELECT * FROM [dbo].[SpfRegD180] WHERE ID_PAI = 5
		/// ORDER BY LINHA". Null reads the whole table, and no matching rows gives an empty list,
		/// not null.
		/// </summary>
		public static List<SpfRegD180> LerTodos(string whereOrder = null)
		{
			List<SpfRegD180> retorno = new List<SpfRegD180>();

			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD180]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					conn.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						retorno.Add(ParseSpfRegD180(row));
					}

					return retorno;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD180]";

					// COUNT(*) yields an int in SQL Server, matching the unboxing cast; an empty
					// table gives 0.
					var retorno = (int)cmd.ExecuteScalar();
					conn.Close();
					return retorno;
				}
			}
		}

        #endregion
    }
}
