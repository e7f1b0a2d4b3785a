/*
 * Maps rows of the SpfReg0150 table to and from SpfReg0150 objects through static insert, read,
 * update, delete, list and count methods, each opening its own SqlConnection from
 * RegraNegocio.Conexao. Reads fill a DataSet and pass every row through ParseSpfReg0150. Alterar
 * and Excluir first call Ler on a separate connection and return false when no row has that ID.
 * Writes send each model field as a typed parameter, with null strings sent as DBNull.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg0150DAL
    {
        /// <summary>
        /// Builds a model from one row by column name, so the row must contain every listed column
        /// or the indexer throws. The four numeric columns are read through their string form and
        /// long.Parse, so a DBNull there becomes an empty string and throws FormatException. A
        /// DBNull in a text column becomes an empty string rather than null, so a value stored as
        /// NULL by Incluir reads back as empty.
        /// </summary>
        public static SpfReg0150 ParseSpfReg0150(DataRow row)
        {
            SpfReg0150 m = new()
            {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				NOME = row["NOME"].ToString(),
				COD_PAIS = row["COD_PAIS"].ToString(),
				CNPJ = row["CNPJ"].ToString(),
				CPF = row["CPF"].ToString(),
				IE = row["IE"].ToString(),
				COD_MUN = row["COD_MUN"].ToString(),
				SUFRAMA = row["SUFRAMA"].ToString(),
				ENDERECO = row["ENDERECO"].ToString(),
				NUM = row["NUM"].ToString(),
				COMPL = row["COMPL"].ToString(),
				BAIRRO = row["BAIRRO"].ToString(),
			};

            return m;
        }

        /// <summary>
        /// Inserts the record without its ID, which the table assigns, and returns the new ID; the
        /// model's own ID property is ignored and left unchanged.
        /// </summary>
        public static long Incluir(SpfReg0150 _SpfReg0150)
        {
            using SqlConnection conexao = new(RegraNegocio.Conexao);
            using SqlCommand comando = new();
            comando.Connection = conexao;
            comando.Connection.Open();
            try
            {
                // Both statements run in one batch so scope_identity sees the identity created by
                // this INSERT; scope_identity returns numeric, and the CONVERT to bigint lets the
                // boxed result unbox as long below.
                comando.CommandText = @"INSERT INTO [dbo].[SpfReg0150]
					(
						[dbo].[SpfReg0150].[ID_PAI],
						[dbo].[SpfReg0150].[LINHA],
						[dbo].[SpfReg0150].[HASH],
						[dbo].[SpfReg0150].[REG],
						[dbo].[SpfReg0150].[COD_PART],
						[dbo].[SpfReg0150].[NOME],
						[dbo].[SpfReg0150].[COD_PAIS],
						[dbo].[SpfReg0150].[CNPJ],
						[dbo].[SpfReg0150].[CPF],
						[dbo].[SpfReg0150].[IE],
						[dbo].[SpfReg0150].[COD_MUN],
						[dbo].[SpfReg0150].[SUFRAMA],
						[dbo].[SpfReg0150].[ENDERECO],
						[dbo].[SpfReg0150].[NUM],
						[dbo].[SpfReg0150].[COMPL],
						[dbo].[SpfReg0150].[BAIRRO]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART,
						@p_NOME,
						@p_COD_PAIS,
						@p_CNPJ,
						@p_CPF,
						@p_IE,
						@p_COD_MUN,
						@p_SUFRAMA,
						@p_ENDERECO,
						@p_NUM,
						@p_COMPL,
						@p_BAIRRO
					);
					SELECT CONVERT(bigint, scope_identity())";

				comando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0150.ID_PAI;
				comando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0150.LINHA;
				comando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0150.HASH;
				// The size given to each text parameter caps what is sent, and SqlClient truncates
				// a longer string to that size; a null model string is sent as DBNull so the
				// column stores NULL.
				comando.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg0150.REG ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = _SpfReg0150.COD_PART ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_NOME", SqlDbType.NVarChar, 100).Value = _SpfReg0150.NOME ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_COD_PAIS", SqlDbType.NVarChar, 5).Value = _SpfReg0150.COD_PAIS ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_CNPJ", SqlDbType.NVarChar, 14).Value = _SpfReg0150.CNPJ ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_CPF", SqlDbType.NVarChar, 11).Value = _SpfReg0150.CPF ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_IE", SqlDbType.NVarChar, 14).Value = _SpfReg0150.IE ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_COD_MUN", SqlDbType.NVarChar, 7).Value = _SpfReg0150.COD_MUN ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_SUFRAMA", SqlDbType.NVarChar, 9).Value = _SpfReg0150.SUFRAMA ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_ENDERECO", SqlDbType.NVarChar, 60).Value = _SpfReg0150.ENDERECO ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_NUM", SqlDbType.NVarChar, 10).Value = _SpfReg0150.NUM ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_COMPL", SqlDbType.NVarChar, 60).Value = _SpfReg0150.COMPL ?? (object)System.DBNull.Value ;
				comando.Parameters.Add("@p_BAIRRO", SqlDbType.NVarChar, 60).Value = _SpfReg0150.BAIRRO ?? (object)System.DBNull.Value ;
                // ExecuteScalar returns the first column of the first result set, which here is
                // the converted identity value.
                object result = comando.ExecuteScalar();
                return (long)result;
            }
            catch (Exception ex)
            {
                // Any failure, including a constraint violation or a failed cast of the scalar, is
                // rethrown as a plain Exception whose text is a fixed prefix, a newline and the
                // original message.
                throw new Exception("[dbo].[SpfReg0150]DAL - Falha na inclusão no banco. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the row whose ID matches, or null when none exists; TOP 1 limits the result to
        /// one row even if an ID were repeated.
        /// </summary>
        public static SpfReg0150 Ler(long SpfReg0150ID)
        {
            SpfReg0150 m = new();
            DataSet ds = new();
            using (SqlConnection conexao = new(RegraNegocio.Conexao))
            {
                using (SqlCommand comando = new())
                {
                    comando.Connection = conexao;
                    comando.Connection.Open();
                    comando.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg0150] WHERE [dbo].[SpfReg0150].[ID] = @p_ID";

                    comando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0150ID;
                    SqlDataAdapter da = new (comando);
                    da.Fill(ds);
                    // Fill leaves an already open connection open, so it is closed here before
                    // parsing; the using blocks would also dispose it.
                    comando.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    m = ParseSpfReg0150(ds.Tables[0].Rows[0]);
                    return m;
                }
            }
        }
        /// <summary>
        /// Returns false without touching the table further when Ler finds no row with the model's
        /// ID; otherwise overwrites every column but ID with the model's values, writing NULL for
        /// null strings. The existence check and the UPDATE run on separate connections with no
        /// shared transaction.
        /// </summary>
        public static bool Alterar(SpfReg0150 _SpfReg0150)
        {
            if (Ler(_SpfReg0150.ID) != null)
            {
                using SqlConnection conexao = new(RegraNegocio.Conexao);
                using SqlCommand comando = new();
                comando.Connection = conexao;
                comando.Connection.Open();
                try
                {
                    comando.CommandText = @"UPDATE [dbo].[SpfReg0150]
					SET
						[dbo].[SpfReg0150].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0150].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0150].[HASH] = @p_HASH,
						[dbo].[SpfReg0150].[REG] = @p_REG,
						[dbo].[SpfReg0150].[COD_PART] = @p_COD_PART,
						[dbo].[SpfReg0150].[NOME] = @p_NOME,
						[dbo].[SpfReg0150].[COD_PAIS] = @p_COD_PAIS,
						[dbo].[SpfReg0150].[CNPJ] = @p_CNPJ,
						[dbo].[SpfReg0150].[CPF] = @p_CPF,
						[dbo].[SpfReg0150].[IE] = @p_IE,
						[dbo].[SpfReg0150].[COD_MUN] = @p_COD_MUN,
						[dbo].[SpfReg0150].[SUFRAMA] = @p_SUFRAMA,
						[dbo].[SpfReg0150].[ENDERECO] = @p_ENDERECO,
						[dbo].[SpfReg0150].[NUM] = @p_NUM,
						[dbo].[SpfReg0150].[COMPL] = @p_COMPL,
						[dbo].[SpfReg0150].[BAIRRO] = @p_BAIRRO
					WHERE [dbo].[SpfReg0150].[ID] = @p_ID";

					comando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0150.ID;
					comando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0150.ID_PAI;
					comando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0150.LINHA;
					comando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0150.HASH;
					comando.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg0150.REG ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = _SpfReg0150.COD_PART ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_NOME", SqlDbType.NVarChar, 100).Value = _SpfReg0150.NOME ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_COD_PAIS", SqlDbType.NVarChar, 5).Value = _SpfReg0150.COD_PAIS ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_CNPJ", SqlDbType.NVarChar, 14).Value = _SpfReg0150.CNPJ ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_CPF", SqlDbType.NVarChar, 11).Value = _SpfReg0150.CPF ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_IE", SqlDbType.NVarChar, 14).Value = _SpfReg0150.IE ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_COD_MUN", SqlDbType.NVarChar, 7).Value = _SpfReg0150.COD_MUN ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_SUFRAMA", SqlDbType.NVarChar, 9).Value = _SpfReg0150.SUFRAMA ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_ENDERECO", SqlDbType.NVarChar, 60).Value = _SpfReg0150.ENDERECO ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_NUM", SqlDbType.NVarChar, 10).Value = _SpfReg0150.NUM ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_COMPL", SqlDbType.NVarChar, 60).Value = _SpfReg0150.COMPL ?? (object)System.DBNull.Value ;
					comando.Parameters.Add("@p_BAIRRO", SqlDbType.NVarChar, 60).Value = _SpfReg0150.BAIRRO ?? (object)System.DBNull.Value ;
                    int numLinhas = comando.ExecuteNonQuery();
                    // True only when exactly one row changed; a row removed after the Ler check
                    // gives zero and so false.
                    return numLinhas == 1;
                }
                catch (Exception ex)
                {
                    throw new Exception("[dbo].[SpfReg0150]DAL - Falha na alteração no banco. \n" + ex.Message);
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Deletes by ID with the same pattern as Alterar: false when Ler finds nothing, otherwise
        /// true only if exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfReg0150ID)
        {
            if (Ler(SpfReg0150ID) != null)
            {
                using SqlConnection conexao = new(RegraNegocio.Conexao);
                using SqlCommand comando = new();
                comando.Connection = conexao;
                comando.Connection.Open();

                try
                {
                    comando.CommandText = @"DELETE FROM [dbo].[SpfReg0150] WHERE [dbo].[SpfReg0150].[ID] = @p_ID";
                    comando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0150ID;
                    int numLinhas = comando.ExecuteNonQuery();
                    comando.Connection.Close();
                    return numLinhas == 1;
                }
                catch (Exception ex)
                {
                    throw new Exception("[dbo].[SpfReg0150]DAL - Falha na alteração no banco. \n" + ex.Message);
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Returns every matching row as a model list, or an empty list when nothing matches.
        /// </summary>
        public static List<SpfReg0150> LerTodos(string whereOrder = null)
        {
            List<SpfReg0150> _List = new();
            DataSet ds = new DataSet();
            using (SqlConnection conexao = new(RegraNegocio.Conexao))
            {
                using (SqlCommand comando = new())
                {
                    comando.Connection = conexao;
                    comando.Connection.Open();
                    comando.CommandText = @"SELECT * FROM [dbo].[SpfReg0150]";

                    // whereOrder is appended verbatim after a space, so it must be complete SQL
                    // text such as a WHERE clause followed by ORDER BY, written with the table's
                    // column names; null runs the query without a filter or order, and an empty
                    // string only adds a trailing space.
                    if (whereOrder != null)
                        comando.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(comando);
                    da.Fill(ds);
                    comando.Connection.Close();

                    // Rows are parsed in the order the server returns them, which only an ORDER BY
                    // in whereOrder fixes.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        _List.Add(ParseSpfReg0150(row));
                    }

                    return _List;
                }
            }
        }

        /// <summary>
        /// Counts all rows in the table, with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conexao = new(RegraNegocio.Conexao))
            {
                using (SqlCommand comando = new())
                {
                    comando.Connection = conexao;
                    comando.Connection.Open();
                    comando.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0150]";
                    // COUNT(*) yields an SQL int, so the boxed scalar unboxes directly to int.
                    int _count = (int)comando.ExecuteScalar();
                    comando.Connection.Close();
                    return _count;
                }
            }
        }
    }
}
