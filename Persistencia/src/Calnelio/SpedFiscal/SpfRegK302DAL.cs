/*
 * Maps SpfRegK302 entities to and from a SQL Server table, opening a new connection from
 * Modelo.Configuracao.RegraNegocio.Conexao in every method. All reads turn DataRows into entities
 * through ParseSpfRegK302. Incluir inserts a row and returns the identity the database generated.
 * Alterar and Excluir first call Ler to check that the ID exists, so each opens two connections,
 * and each returns false without touching the table when no row matches. Errors inside the insert,
 * update and delete commands are rethrown as a plain Exception whose text is a table prefix plus
 * the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK302DAL
    {
        /// <summary>
        /// Every column is read through its string form. ID, ID_PAI, LINHA and HASH must hold
        /// values, because a DBNull there makes long.Parse throw. A NULL REG or COD_ITEM comes back
        /// as an empty string rather than null.
        /// </summary>
        public static SpfRegK302 ParseSpfRegK302(DataRow row)
        {
            // QTD is the only column checked for NULL, so a missing quantity stays null instead of
            // reaching decimal.Parse.
            decimal? m_QTD = null;
            if (!row.IsNull("QTD"))
                m_QTD = decimal.Parse(row["QTD"].ToString());

            return new SpfRegK302
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_ITEM = row["COD_ITEM"].ToString(),
                QTD = m_QTD
                
            };
        }

        /// <summary>
        /// ID is not sent, so the database fills it. The batch ends with SELECT CONVERT(bigint,
        /// scope_identity()), which makes ExecuteScalar return the new identity as a boxed long.
        /// </summary>
        public static long Incluir(SpfRegK302 _SpfRegK302)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    try
                    {
                        //Monta a QueryString
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegK302]
					(
						[dbo].[SpfRegK302].[ID_PAI],
						[dbo].[SpfRegK302].[LINHA],
						[dbo].[SpfRegK302].[HASH],
						[dbo].[SpfRegK302].[REG],
						[dbo].[SpfRegK302].[COD_ITEM],
						[dbo].[SpfRegK302].[QTD]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM,
						@p_QTD
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK302.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK302.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK302.HASH;
						// Null strings are sent as DBNull so the column stores NULL. The declared
						// sizes are 4 characters for REG and 60 for COD_ITEM.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK302.REG != null ? _SpfRegK302.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegK302.COD_ITEM != null ? _SpfRegK302.COD_ITEM : (object)DBNull.Value;
						// Sent as Decimal with no precision or scale set on the parameter; a null
						// QTD becomes DBNull.
						cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegK302.QTD == null ? (object) DBNull.Value : _SpfRegK302.QTD;
                       

                        object result = cmd.ExecuteScalar();

                        // The unboxing cast needs the scalar to be exactly a long, which the
                        // CONVERT to bigint in the query provides.
                        return (Int64)result;
                    }
                    catch (Exception ex)
                    {
                        // Only the message text of the caught exception goes into the new one; it
                        // is not attached as InnerException.
                        throw new Exception("[dbo].[SpfRegK302]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }

        }

        /// <summary>
        /// Returns null when no row has this ID; otherwise it returns the single row parsed by
        /// ParseSpfRegK302.
        /// </summary>
        public static SpfRegK302 Ler(long SpfRegK302ID)
        {
            SpfRegK302 item = new SpfRegK302();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {

                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    //Monta a QueryString
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK302] WHERE [dbo].[SpfRegK302].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK302ID;
                    
                    // Fill creates ds.Tables[0] even when the query matches nothing, so the
                    // row-count check below can index the table without a missing-table case.
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    item = ParseSpfRegK302(ds.Tables[0].Rows[0]);

                    return item;
                }
            }

        }

        /// <summary>
        /// Returns false when Ler finds no row with this ID and also when the UPDATE reports a
        /// count other than 1. All six data columns are overwritten from the entity, so null REG,
        /// COD_ITEM or QTD values clear what was stored.
        /// </summary>
        public static bool Alterar(SpfRegK302 _SpfRegK302)
        {

            if (Ler(_SpfRegK302.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            //Monta a QueryString
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegK302]
					SET
						[dbo].[SpfRegK302].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK302].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK302].[HASH] = @p_HASH,
						[dbo].[SpfRegK302].[REG] = @p_REG,
						[dbo].[SpfRegK302].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK302].[QTD] = @p_QTD
					WHERE [dbo].[SpfRegK302].[ID] = @p_ID";

                            // @p_ID only selects the row; the ID column itself is not in the SET
                            // list.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK302.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK302.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK302.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK302.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK302.REG != null ? _SpfRegK302.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegK302.COD_ITEM != null ? _SpfRegK302.COD_ITEM : (object)DBNull.Value;
                            cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegK302.QTD == null ? (object) DBNull.Value : _SpfRegK302.QTD;
                            

                            int result = cmd.ExecuteNonQuery();

                            return result == 1 ? true : false;

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK302]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same Ler existence check as Alterar. It returns true only when the DELETE
        /// reports exactly one affected row.
        /// </summary>
        public static bool Excluir(long SpfRegK302ID)
        {
            //Pesquisa se o registro existe
            if (Ler(SpfRegK302ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            //Monta a QueryString
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegK302] WHERE [dbo].[SpfRegK302].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK302ID;
                            

                            int result = cmd.ExecuteNonQuery();

                            cmd.Connection.Close();

                            return result == 1 ? true : false;

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK302]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// whereOrder is appended to the SELECT verbatim after one space, so it must be a full SQL
        /// clause such as "WHERE ID_PAI = 5 ORDER BY LINHA". Null returns every row in table order.
        /// An empty result gives an empty list, not null.
        /// </summary>
        public static List<SpfRegK302> LerTodos(string whereOrder = null)
        {

            List<SpfRegK302> retorno = new List<SpfRegK302>();

            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {

                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    //Monta a QueryString
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegK302]";
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    cmd.Connection.Close();

                    // Each row is parsed the same way Ler parses one, so the NULL rules of
                    // ParseSpfRegK302 apply to every row here.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        retorno.Add(ParseSpfRegK302(row));
                    }

                    return retorno;
                }
            }
        }

		/// <summary>
		/// Counts every row in the table with no filter. SQL Server returns COUNT(*) as int, which
		/// matches the direct cast from ExecuteScalar.
		/// </summary>
		public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {

                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    //Monta a QueryString
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegK302]";
                    
                    int result = (int)cmd.ExecuteScalar();

                    cmd.Connection.Close();
                    
                    return result;
                }
            }
        }
	}

}
