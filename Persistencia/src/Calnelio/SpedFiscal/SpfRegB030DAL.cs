/*
 * Converts between rows of the dbo.SpfRegB030 table and SpfRegB030 objects through static methods
 * that share no state; each call opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it on exit. ParseSpfRegB030 is the single
 * row-to-object mapping, used by Ler for one row and by LerTodos for many. Incluir and Alterar
 * bind the same fifteen column parameters, so a column added to the table must be added in both
 * statements, in their parameter lists and in ParseSpfRegB030. Alterar and Excluir first call Ler
 * as an existence check, so each of them opens two connections one after the other.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Classe da camada DAL para a manutenção dos dados relacionados ao SpfRegB030
    /// </summary>
    public class SpfRegB030DAL 
    {
        /// <summary>
        /// Método para preenchimento dos atributos 
        /// do objeto com os dados da DataRow
        /// </summary>
        /// <param name="row">Objeto DataRow</param>
        /// <returns>Objeto</returns>
        public static SpfRegB030 ParseSpfRegB030(DataRow row)
        {
			// DT_DOC
			DateTime? _DT_DOC = null;
			// Nullable columns follow one pattern: DBNull leaves the local as null, and any other
			// value is turned into text and parsed back with the current culture, so the text form
			// and the parse must agree on date and number formats.
			if (!row.IsNull("DT_DOC"))
				_DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());

			// VL_CONT
			decimal? _VL_CONT = null;
			// Same null-to-null pattern for a decimal; for example a stored 1500.25 becomes the
			// string form of that decimal and is parsed back to 1500.25 under the same culture.
			if (!row.IsNull("VL_CONT"))
				_VL_CONT = decimal.Parse(row["VL_CONT"].ToString());

			// VL_ISNT_ISS
			decimal? _VL_ISNT_ISS = null;
			if (!row.IsNull("VL_ISNT_ISS"))
				_VL_ISNT_ISS = decimal.Parse(row["VL_ISNT_ISS"].ToString());

			// VL_BC_ISS
			decimal? _VL_BC_ISS = null;
			if (!row.IsNull("VL_BC_ISS"))
				_VL_BC_ISS = decimal.Parse(row["VL_BC_ISS"].ToString());

			// VL_ISS
			decimal? _VL_ISS = null;
			if (!row.IsNull("VL_ISS"))
				_VL_ISS = decimal.Parse(row["VL_ISS"].ToString());

			// The four long columns are parsed without a null check, so a DBNull in ID, ID_PAI,
			// LINHA or HASH gives an empty string and long.Parse throws. String columns use
			// DBNull.ToString(), which is the empty string, so after parsing these properties are
			// never null even where Incluir stored DBNull.
			SpfRegB030 _SpfRegB030 = new SpfRegB030
            {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				NUM_DOC_INI = row["NUM_DOC_INI"].ToString(),
				NUM_DOC_FIN = row["NUM_DOC_FIN"].ToString(),
				DT_DOC = _DT_DOC,
				QTD_CANC = row["QTD_CANC"].ToString(),
				VL_CONT = _VL_CONT,
				VL_ISNT_ISS = _VL_ISNT_ISS,
				VL_BC_ISS = _VL_BC_ISS,
				VL_ISS = _VL_ISS,
				COD_INF_OBS = row["COD_INF_OBS"].ToString(),
			};
			// The object is fully built from the row; nothing here touches the database, so this
			// can be called on rows from any DataTable that has all these column names.
			return _SpfRegB030;
        }

		/// <summary>
		/// Método para incluir os dados na base
		/// </summary>
		/// <param name="_SpfRegB030">Objeto</param>
		/// <returns>Códido de identificação da inserção</returns>
		public static Int64 Incluir(SpfRegB030 _SpfRegB030)
        {
            // The using blocks close and dispose the connection and command on every exit path,
            // including the return inside try and the rethrow from catch.
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    // Open is outside the try, so a connection failure surfaces as the original
                    // SqlException rather than the wrapped message below.
                    cm.Connection.Open();
                    try
                    {
                        // Query do comando
                        cm.CommandText = "INSERT INTO [dbo].[SpfRegB030]\r\n\t\t\t\t\t(\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[ID_PAI],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[LINHA],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[HASH],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[REG],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[COD_MOD],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[SER],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[NUM_DOC_INI],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[NUM_DOC_FIN],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[DT_DOC],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[QTD_CANC],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_CONT],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_ISNT_ISS],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_BC_ISS],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_ISS],\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[COD_INF_OBS]\r\n\t\t\t\t\t)\r\n\t\t\t\t\tVALUES\r\n\t\t\t\t\t(\r\n\t\t\t\t\t\t@p_ID_PAI,\r\n\t\t\t\t\t\t@p_LINHA,\r\n\t\t\t\t\t\t@p_HASH,\r\n\t\t\t\t\t\t@p_REG,\r\n\t\t\t\t\t\t@p_COD_MOD,\r\n\t\t\t\t\t\t@p_SER,\r\n\t\t\t\t\t\t@p_NUM_DOC_INI,\r\n\t\t\t\t\t\t@p_NUM_DOC_FIN,\r\n\t\t\t\t\t\t@p_DT_DOC,\r\n\t\t\t\t\t\t@p_QTD_CANC,\r\n\t\t\t\t\t\t@p_VL_CONT,\r\n\t\t\t\t\t\t@p_VL_ISNT_ISS,\r\n\t\t\t\t\t\t@p_VL_BC_ISS,\r\n\t\t\t\t\t\t@p_VL_ISS,\r\n\t\t\t\t\t\t@p_COD_INF_OBS\r\n\t\t\t\t\t);\r\n\t\t\t\t\tSELECT CONVERT(bigint, scope_identity())";
                        // ID is not in the INSERT column list, so the database assigns it;
                        // parameters bind by name, so their order here need not match the VALUES
                        // list.
                        cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB030.ID_PAI;
						cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB030.LINHA;
						cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB030.HASH;
						// Reference-typed strings map null to DBNull.Value; the cast to object is
						// needed because the two branches of the conditional must share a type.
						cm.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegB030.REG != null ? (object)(_SpfRegB030.REG) : DBNull.Value;
						cm.Parameters.Add("@p_COD_MOD", SqlDbType.Char, 2).Value = _SpfRegB030.COD_MOD != null ? (object)(_SpfRegB030.COD_MOD) : DBNull.Value;
						cm.Parameters.Add("@p_SER", SqlDbType.Char, 3).Value = _SpfRegB030.SER != null ? (object)(_SpfRegB030.SER) : DBNull.Value;
						cm.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.Char, 9).Value = _SpfRegB030.NUM_DOC_INI != null ? (object)(_SpfRegB030.NUM_DOC_INI) : DBNull.Value;
						cm.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.Char, 9).Value = _SpfRegB030.NUM_DOC_FIN != null ? (object)(_SpfRegB030.NUM_DOC_FIN) : DBNull.Value;
						// The nullable date is compared with null and boxed otherwise; a DT_DOC
						// with no value is written as SQL NULL.
						cm.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = _SpfRegB030.DT_DOC == null ? DBNull.Value : (object)_SpfRegB030.DT_DOC;
						cm.Parameters.Add("@p_QTD_CANC", SqlDbType.Char, 255).Value = _SpfRegB030.QTD_CANC != null ? (object)(_SpfRegB030.QTD_CANC) : DBNull.Value;
						// Decimal parameters set no precision or scale here, so those are taken
						// from each value when it is sent.
						cm.Parameters.Add("@p_VL_CONT", SqlDbType.Decimal).Value = _SpfRegB030.VL_CONT == null ? DBNull.Value : (object)_SpfRegB030.VL_CONT;
						cm.Parameters.Add("@p_VL_ISNT_ISS", SqlDbType.Decimal).Value = _SpfRegB030.VL_ISNT_ISS == null ? DBNull.Value : (object)_SpfRegB030.VL_ISNT_ISS;
						cm.Parameters.Add("@p_VL_BC_ISS", SqlDbType.Decimal).Value = _SpfRegB030.VL_BC_ISS == null ? DBNull.Value : (object)_SpfRegB030.VL_BC_ISS;
						cm.Parameters.Add("@p_VL_ISS", SqlDbType.Decimal).Value = _SpfRegB030.VL_ISS == null ? DBNull.Value : (object)_SpfRegB030.VL_ISS;
						cm.Parameters.Add("@p_COD_INF_OBS", SqlDbType.Char, 6).Value = _SpfRegB030.COD_INF_OBS != null ? (object)(_SpfRegB030.COD_INF_OBS) : DBNull.Value;
  
                        // The batch ends with SELECT CONVERT(bigint, scope_identity()), which
                        // returns the identity created by this INSERT in this scope; the CONVERT
                        // makes the scalar a bigint so the cast to Int64 matches.
                        Int64 _id = (Int64)cm.ExecuteScalar();
                        return _id;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in building or running the command is rethrown as a plain
                        // Exception carrying only the table prefix and the original Message, not
                        // the original exception object.
                        throw new Exception("[dbo].[SpfRegB030]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Método para ler os dados especificos na base
        /// </summary>
        /// <param name="SpfRegB030ID">Código identificador do registro</param>
        /// <returns>Objeto da classe preenchida</returns>
        public static SpfRegB030 Ler(Int64 SpfRegB030ID)
        {
            // This instance is either replaced by the parsed row or dropped when null is returned.
            SpfRegB030 _SpfRegB030 = new SpfRegB030();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    // Conecta no Banco
                    cm.Connection = cn;
                    cm.Connection.Open();
                    // Filtering on ID with TOP 1 yields at most one row, so the result is a single
                    // object or null.
                    cm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegB030] WHERE [dbo].[SpfRegB030].[ID] = @p_ID";
                    cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB030ID;

                    // The adapter runs the command on the already open connection and leaves it
                    // open, which is why it is closed explicitly next, before parsing.
                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(ds);
                    cm.Connection.Close();
                    // An empty result returns null; Alterar and Excluir rely on this null to mean
                    // the record does not exist.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    else
                    {
                        _SpfRegB030 = ParseSpfRegB030(ds.Tables[0].Rows[0]);
                        return _SpfRegB030;
                    }
                }
            }            
        }

        /// <summary>
        /// Método para alterar os dados especificos na base
        /// </summary>
        /// <param name="_SpfRegB030">Códido de identificação da alteração</param>
        public static bool Alterar(SpfRegB030 _SpfRegB030)
        {
            // Verifica se existe o SpfRegB030 existente no banco
            if (Ler(_SpfRegB030.ID) != null)
            {
                // Reached only when Ler found a row with this ID; otherwise the method skips
                // straight to returning false.
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cm = new SqlCommand())
                    {
                        // Conecta no Banco
                        cm.Connection = cn;
                        cm.Connection.Open();
                        try
                        {
                            // Comando
                            cm.CommandText = "UPDATE [dbo].[SpfRegB030]\r\n\t\t\t\t\tSET\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[ID_PAI] = @p_ID_PAI,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[LINHA] = @p_LINHA,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[HASH] = @p_HASH,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[REG] = @p_REG,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[COD_MOD] = @p_COD_MOD,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[SER] = @p_SER,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[NUM_DOC_INI] = @p_NUM_DOC_INI,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[NUM_DOC_FIN] = @p_NUM_DOC_FIN,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[DT_DOC] = @p_DT_DOC,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[QTD_CANC] = @p_QTD_CANC,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_CONT] = @p_VL_CONT,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_ISNT_ISS] = @p_VL_ISNT_ISS,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_BC_ISS] = @p_VL_BC_ISS,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[VL_ISS] = @p_VL_ISS,\r\n\t\t\t\t\t\t[dbo].[SpfRegB030].[COD_INF_OBS] = @p_COD_INF_OBS\r\n\t\t\t\t\tWHERE [dbo].[SpfRegB030].[ID] = @p_ID";

                            // ID is used only in the WHERE clause; every other column is
                            // overwritten from the object, so a null property clears the stored
                            // value.
                            cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegB030.ID;
						cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB030.ID_PAI;
						cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB030.LINHA;
						cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB030.HASH;
						cm.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegB030.REG != null ? (object)(_SpfRegB030.REG) : DBNull.Value;
						cm.Parameters.Add("@p_COD_MOD", SqlDbType.Char, 2).Value = _SpfRegB030.COD_MOD != null ? (object)(_SpfRegB030.COD_MOD) : DBNull.Value;
						cm.Parameters.Add("@p_SER", SqlDbType.Char, 3).Value = _SpfRegB030.SER != null ? (object)(_SpfRegB030.SER) : DBNull.Value;
						cm.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.Char, 9).Value = _SpfRegB030.NUM_DOC_INI != null ? (object)(_SpfRegB030.NUM_DOC_INI) : DBNull.Value;
						cm.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.Char, 9).Value = _SpfRegB030.NUM_DOC_FIN != null ? (object)(_SpfRegB030.NUM_DOC_FIN) : DBNull.Value;
						cm.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = _SpfRegB030.DT_DOC == null ? DBNull.Value : (object)_SpfRegB030.DT_DOC;
						cm.Parameters.Add("@p_QTD_CANC", SqlDbType.Char, 255).Value = _SpfRegB030.QTD_CANC != null ? (object)(_SpfRegB030.QTD_CANC) : DBNull.Value;
						cm.Parameters.Add("@p_VL_CONT", SqlDbType.Decimal).Value = _SpfRegB030.VL_CONT == null ? DBNull.Value : (object)_SpfRegB030.VL_CONT;
						cm.Parameters.Add("@p_VL_ISNT_ISS", SqlDbType.Decimal).Value = _SpfRegB030.VL_ISNT_ISS == null ? DBNull.Value : (object)_SpfRegB030.VL_ISNT_ISS;
						cm.Parameters.Add("@p_VL_BC_ISS", SqlDbType.Decimal).Value = _SpfRegB030.VL_BC_ISS == null ? DBNull.Value : (object)_SpfRegB030.VL_BC_ISS;
						cm.Parameters.Add("@p_VL_ISS", SqlDbType.Decimal).Value = _SpfRegB030.VL_ISS == null ? DBNull.Value : (object)_SpfRegB030.VL_ISS;
						cm.Parameters.Add("@p_COD_INF_OBS", SqlDbType.Char, 6).Value = _SpfRegB030.COD_INF_OBS != null ? (object)(_SpfRegB030.COD_INF_OBS) : DBNull.Value;
  

                            // Executa o Command
                            int result = cm.ExecuteNonQuery();
                            // Retorno
                            return result == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegB030]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // False here means no row was found by Ler, as distinct from a database error, which
            // comes out as an exception.
            return false;
        }

        /// <summary>
        /// Método para excluir os dados especificos na base
        /// </summary>
        /// <param name="SpfRegB030ID">Código identificador do registro</param>
        /// <returns>Booleano se efetuou o delete</returns>
        public static bool Excluir(Int64 SpfRegB030ID)
        {
            // Verifica se existe o SpfRegB030 existente no banco
            if (Ler(SpfRegB030ID) != null)
            {
                // Same existence check as Alterar, then a second connection runs the DELETE.
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cm = new SqlCommand())
                    {
                        // Conecta no Banco
                        cm.Connection = cn;
                        cm.Connection.Open();
                        try
                        {
                            // Comando
                            cm.CommandText = "DELETE FROM [dbo].[SpfRegB030] WHERE [dbo].[SpfRegB030].[ID] = @p_ID";
                            // The ID is passed as a bigint parameter to the single-row DELETE;
                            // result == 1 below confirms that exactly one row was removed.
                            cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB030ID;
                            // Executa o Command
                            int result = cm.ExecuteNonQuery();
                            // Fecho a Conexão
                            cn.Close();
                            // Retorno
                            return result == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegB030]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Returned when Ler found no row, so deleting a missing ID gives false without
            // touching the table.
            return false;
        }

        /// <summary>
        /// Método para ler os dados na base
        /// </summary>
        /// <param name="whereOrder">String formatada com periodo da pesquisa</param>
        /// <returns>Lista de objetos da classe</returns>
        public static List<SpfRegB030> LerTodos(string? whereOrder = null)
        {
            // The list is created before the query, so a table with no matching rows yields an
            // empty list, never null.
            List<SpfRegB030> _SpfRegB030 = new List<SpfRegB030>();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    // Conecta no Banco
                    cm.Connection = cn;
                    cm.Connection.Open();
                    // whereOrder is appended after a single space, so the caller must pass a
                    // complete SQL clause, for example a WHERE condition followed by ORDER BY;
                    // null leaves the query unfiltered and unordered.
                    cm.CommandText = "SELECT * FROM [dbo].[SpfRegB030]";
                    // Monta o order
                    if (whereOrder != null)
                        cm.CommandText += " " + whereOrder;

                    // Fill loads every matching row into memory before any parsing, so all rows
                    // are held at once in the DataSet and then in the list.
                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(ds);
                    cm.Connection.Close();
                    // Preenche a Lista
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Each row goes through ParseSpfRegB030, so a row with a null long column
                        // stops the whole read with an exception.
                        _SpfRegB030.Add(ParseSpfRegB030(row));
                    }
                    return _SpfRegB030;
                }
            }
        }

        /// <summary>
		/// Método para fazer a contagem de todos os registros na base
        /// </summary>
		/// <returns>Quantidade de registros</returns>
		public static int LerCount()
        {
            // Independent of whereOrder: this counts every row in the table.
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    // Conecta no Banco
                    cm.Connection = cn;
                    cm.Connection.Open();
                    cm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegB030]";
                    // SQL Server's COUNT(*) returns int, so the unboxing cast to int matches the
                    // scalar's type.
                    int count = (int)cm.ExecuteScalar();
                    cm.Connection.Close();
                    return count;
                }
            }
        }
    }
}
