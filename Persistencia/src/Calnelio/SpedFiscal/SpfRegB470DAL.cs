/*
 * Maps rows of the [dbo].[SpfRegB470] table to SpfRegB470 objects and writes them back, through
 * static methods for insert, read by ID, update, delete, read-all and count. Each method opens its
 * own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using
 * blocks, so no connection or transaction is shared between calls. Reads fill a DataSet through a
 * SqlDataAdapter, and every returned row is turned into an object by ParseSpfRegB470. Alterar and
 * Excluir first call Ler to check that the ID exists, which opens a separate connection before the
 * write is sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Holds no fields; every member is static, so calls share no state beyond the database itself.
    /// </summary>
    public class SpfRegB470DAL
    {
        /// <summary>
        /// Builds one SpfRegB470 from a row that must contain every column named here, or the
        /// DataRow indexer throws. ID, ID_PAI, LINHA and HASH are read without a null check, so
        /// they must not be DBNull: DBNull turns into an empty string, and long.Parse of an empty
        /// string throws FormatException.
        /// </summary>
        public static SpfRegB470 ParseSpfRegB470(DataRow row)
        {
            // Each nullable money column stays null when the cell is DBNull and is otherwise
            // parsed from its string form, so a stored 0 becomes 0m, not null. ToString and
            // decimal.Parse both use the current culture, so the text round trip gives back the
            // same value.
            decimal? p_VL_CONT = null;
            if (!row.IsNull("VL_CONT"))
                p_VL_CONT = (decimal.Parse(row["VL_CONT"].ToString()));
            decimal? p_VL_MAT_TERC = null;
            if (!row.IsNull("VL_MAT_TERC"))
                p_VL_MAT_TERC = (decimal.Parse(row["VL_MAT_TERC"].ToString()));
            decimal? p_VL_MAT_PROP = null;
            if (!row.IsNull("VL_MAT_PROP"))
                p_VL_MAT_PROP = (decimal.Parse(row["VL_MAT_PROP"].ToString()));
            decimal? p_VL_SUB = null;
            if (!row.IsNull("VL_SUB"))
                p_VL_SUB = (decimal.Parse(row["VL_SUB"].ToString()));
            decimal? p_VL_ISNT = null;
            if (!row.IsNull("VL_ISNT"))
                p_VL_ISNT = (decimal.Parse(row["VL_ISNT"].ToString()));
            decimal? p_VL_DED_BC = null;
            if (!row.IsNull("VL_DED_BC"))
                p_VL_DED_BC = (decimal.Parse(row["VL_DED_BC"].ToString()));
            decimal? p_VL_BC_ISS = null;
            if (!row.IsNull("VL_BC_ISS"))
                p_VL_BC_ISS = (decimal.Parse(row["VL_BC_ISS"].ToString()));
            decimal? p_VL_BC_ISS_RT = null;
            if (!row.IsNull("VL_BC_ISS_RT"))
                p_VL_BC_ISS_RT = (decimal.Parse(row["VL_BC_ISS_RT"].ToString()));
            decimal? p_VL_ISS = null;
            if (!row.IsNull("VL_ISS"))
                p_VL_ISS = (decimal.Parse(row["VL_ISS"].ToString()));
            decimal? p_VL_ISS_RT = null;
            if (!row.IsNull("VL_ISS_RT"))
                p_VL_ISS_RT = (decimal.Parse(row["VL_ISS_RT"].ToString()));
            decimal? p_VL_DED = null;
            if (!row.IsNull("VL_DED"))
                p_VL_DED = (decimal.Parse(row["VL_DED"].ToString()));
            decimal? p_VL_ISS_REC = null;
            if (!row.IsNull("VL_ISS_REC"))
                p_VL_ISS_REC = (decimal.Parse(row["VL_ISS_REC"].ToString()));
            decimal? p_VL_ISS_ST = null;
            if (!row.IsNull("VL_ISS_ST"))
                p_VL_ISS_ST = (decimal.Parse(row["VL_ISS_ST"].ToString()));
            decimal? p_VL_ISS_REC_UNI = null;
            if (!row.IsNull("VL_ISS_REC_UNI"))
                p_VL_ISS_REC_UNI = (decimal.Parse(row["VL_ISS_REC_UNI"].ToString()));
            // REG is taken as text with no null check, so a DBNull REG becomes an empty string
            // here rather than null.
            SpfRegB470 oSpfRegB470 = new SpfRegB470
            {
                ID = (long.Parse(row["ID"].ToString())),
                ID_PAI = (long.Parse(row["ID_PAI"].ToString())),
                LINHA = (long.Parse(row["LINHA"].ToString())),
                HASH = (long.Parse(row["HASH"].ToString())),
                REG = (row["REG"].ToString()),
                VL_CONT = p_VL_CONT,
                VL_MAT_TERC = p_VL_MAT_TERC,
                VL_MAT_PROP = p_VL_MAT_PROP,
                VL_SUB = p_VL_SUB,
                VL_ISNT = p_VL_ISNT,
                VL_DED_BC = p_VL_DED_BC,
                VL_BC_ISS = p_VL_BC_ISS,
                VL_BC_ISS_RT = p_VL_BC_ISS_RT,
                VL_ISS = p_VL_ISS,
                VL_ISS_RT = p_VL_ISS_RT,
                VL_DED = p_VL_DED,
                VL_ISS_REC = p_VL_ISS_REC,
                VL_ISS_ST = p_VL_ISS_ST,
                VL_ISS_REC_UNI = p_VL_ISS_REC_UNI
            };
            return (oSpfRegB470);
        }


        /// <summary>
        /// Inserts every column except ID, which the database generates, and returns the new ID
        /// read back in the same batch. The ID property of the argument is ignored.
        /// </summary>
        public static long Incluir(SpfRegB470 _SpfRegB470)
        {

            #region SQL
            // The trailing SELECT runs in the same batch and scope, so scope_identity gives the
            // identity created by this INSERT. scope_identity is numeric, and the CONVERT to
            // bigint makes the scalar a boxed long, which the (long) unboxing cast below needs; a
            // boxed decimal would throw InvalidCastException.
            String SQL = @"INSERT INTO [dbo].[SpfRegB470]
					(
						[dbo].[SpfRegB470].[ID_PAI],
						[dbo].[SpfRegB470].[LINHA],
						[dbo].[SpfRegB470].[HASH],
						[dbo].[SpfRegB470].[REG],
						[dbo].[SpfRegB470].[VL_CONT],
						[dbo].[SpfRegB470].[VL_MAT_TERC],
						[dbo].[SpfRegB470].[VL_MAT_PROP],
						[dbo].[SpfRegB470].[VL_SUB],
						[dbo].[SpfRegB470].[VL_ISNT],
						[dbo].[SpfRegB470].[VL_DED_BC],
						[dbo].[SpfRegB470].[VL_BC_ISS],
						[dbo].[SpfRegB470].[VL_BC_ISS_RT],
						[dbo].[SpfRegB470].[VL_ISS],
						[dbo].[SpfRegB470].[VL_ISS_RT],
						[dbo].[SpfRegB470].[VL_DED],
						[dbo].[SpfRegB470].[VL_ISS_REC],
						[dbo].[SpfRegB470].[VL_ISS_ST],
						[dbo].[SpfRegB470].[VL_ISS_REC_UNI]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_CONT,
						@p_VL_MAT_TERC,
						@p_VL_MAT_PROP,
						@p_VL_SUB,
						@p_VL_ISNT,
						@p_VL_DED_BC,
						@p_VL_BC_ISS,
						@p_VL_BC_ISS_RT,
						@p_VL_ISS,
						@p_VL_ISS_RT,
						@p_VL_DED,
						@p_VL_ISS_REC,
						@p_VL_ISS_ST,
						@p_VL_ISS_REC_UNI
					);
					SELECT CONVERT(bigint, scope_identity())";

            #endregion

            #region SQLPARAM
            // Null values are replaced by DBNull.Value, because a parameter whose Value is null is
            // not sent as SQL NULL. REG is typed VarChar with size 4. The array order must match
            // the indexed Add calls below.
            SqlParameter[] oPars = new SqlParameter[] {
				new SqlParameter("@p_ID_PAI",_SpfRegB470.ID_PAI),
				new SqlParameter("@p_LINHA",_SpfRegB470.LINHA),
				new SqlParameter("@p_HASH",_SpfRegB470.HASH),
				new SqlParameter("@p_REG",SqlDbType.VarChar,4) { Value = _SpfRegB470.REG??(object)DBNull.Value },
				new SqlParameter("@p_VL_CONT",(object)_SpfRegB470.VL_CONT??DBNull.Value),
				new SqlParameter("@p_VL_MAT_TERC",(object)_SpfRegB470.VL_MAT_TERC??DBNull.Value),
				new SqlParameter("@p_VL_MAT_PROP",(object)_SpfRegB470.VL_MAT_PROP??DBNull.Value),
				new SqlParameter("@p_VL_SUB",(object)_SpfRegB470.VL_SUB??DBNull.Value),
				new SqlParameter("@p_VL_ISNT",(object)_SpfRegB470.VL_ISNT??DBNull.Value),
				new SqlParameter("@p_VL_DED_BC",(object)_SpfRegB470.VL_DED_BC??DBNull.Value),
				new SqlParameter("@p_VL_BC_ISS",(object)_SpfRegB470.VL_BC_ISS??DBNull.Value),
				new SqlParameter("@p_VL_BC_ISS_RT",(object)_SpfRegB470.VL_BC_ISS_RT??DBNull.Value),
				new SqlParameter("@p_VL_ISS",(object)_SpfRegB470.VL_ISS??DBNull.Value),
				new SqlParameter("@p_VL_ISS_RT",(object)_SpfRegB470.VL_ISS_RT??DBNull.Value),
				new SqlParameter("@p_VL_DED",(object)_SpfRegB470.VL_DED??DBNull.Value),
				new SqlParameter("@p_VL_ISS_REC",(object)_SpfRegB470.VL_ISS_REC??DBNull.Value),
				new SqlParameter("@p_VL_ISS_ST",(object)_SpfRegB470.VL_ISS_ST??DBNull.Value),
				new SqlParameter("@p_VL_ISS_REC_UNI",(object)_SpfRegB470.VL_ISS_REC_UNI??DBNull.Value)
			};
            #endregion

            using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = c;
                    cmd.Connection.Open();
                    cmd.CommandText = SQL;
                    // Parameters are added by index 0 to 17, one per placeholder, so adding a
                    // column means extending both the SQL, the array and this list.
                    cmd.Parameters.Add(oPars[0]).Value = oPars[0].Value;
                    cmd.Parameters.Add(oPars[1]).Value = oPars[1].Value;
                    cmd.Parameters.Add(oPars[2]).Value = oPars[2].Value;
                    cmd.Parameters.Add(oPars[3]).Value = oPars[3].Value;
                    cmd.Parameters.Add(oPars[4]).Value = oPars[4].Value;
                    cmd.Parameters.Add(oPars[5]).Value = oPars[5].Value;
                    cmd.Parameters.Add(oPars[6]).Value = oPars[6].Value;
                    cmd.Parameters.Add(oPars[7]).Value = oPars[7].Value;
                    cmd.Parameters.Add(oPars[8]).Value = oPars[8].Value;
                    cmd.Parameters.Add(oPars[9]).Value = oPars[9].Value;
                    cmd.Parameters.Add(oPars[10]).Value = oPars[10].Value;
                    cmd.Parameters.Add(oPars[11]).Value = oPars[11].Value;
                    cmd.Parameters.Add(oPars[12]).Value = oPars[12].Value;
                    cmd.Parameters.Add(oPars[13]).Value = oPars[13].Value;
                    cmd.Parameters.Add(oPars[14]).Value = oPars[14].Value;
                    cmd.Parameters.Add(oPars[15]).Value = oPars[15].Value;
                    cmd.Parameters.Add(oPars[16]).Value = oPars[16].Value;
                    cmd.Parameters.Add(oPars[17]).Value = oPars[17].Value;
                    try
                    {
                        // The INSERT returns no result set, so the first column of the first row
                        // ExecuteScalar sees is the converted identity.
                        object insertId = cmd.ExecuteScalar();
                        return (long)insertId;
                    }
                    catch (Exception e)
                    {
                        // Any failure, the cast included, is rethrown as a plain Exception
                        // carrying only the table name and the original message; callers do not
                        // get the inner exception or its type.
                        throw new Exception("[dbo].[SpfRegB470]" + "DAL - Falha na inclusão no banco. \n" + e.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Returns the row with the given ID, or null when no row matches. TOP 1 limits the fill to
        /// at most one row.
        /// </summary>
        public static SpfRegB470 Ler(long SpfRegB470ID)
        {
            SpfRegB470 oSpfRegB470 = new SpfRegB470();
            DataSet ds = new DataSet();
            #region SQL
            String SQL = @"SELECT TOP 1 * FROM [dbo].[SpfRegB470] WHERE [dbo].[SpfRegB470].[ID] = @p_ID";
            #endregion
            #region SQLPARAM
            SqlParameter[] oPars = new SqlParameter[] {
				new SqlParameter("@p_ID",SpfRegB470ID),
			};
            #endregion
            using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = c;
                    cmd.Connection.Open();
                    cmd.CommandText = SQL;
                    cmd.Parameters.Add(oPars[0]).Value = oPars[0].Value;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    // An empty first table means no row has this ID, so ParseSpfRegB470 only ever
                    // receives an existing row.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    oSpfRegB470 = ParseSpfRegB470(ds.Tables[0].Rows[0]);

                    return oSpfRegB470;
                }
        }


        /// <summary>
        /// Updates every column except ID of the row selected by the object's ID and returns true
        /// only when exactly one row was affected. When Ler finds no row with that ID, the method
        /// returns false without sending the UPDATE.
        /// </summary>
        public static Boolean Alterar(SpfRegB470 _SpfRegB470)
        {
            if (Ler(_SpfRegB470.ID) != null)
            {
                #region SQL
                String SQL = @"UPDATE [dbo].[SpfRegB470]
					SET
						[dbo].[SpfRegB470].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB470].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB470].[HASH] = @p_HASH,
						[dbo].[SpfRegB470].[REG] = @p_REG,
						[dbo].[SpfRegB470].[VL_CONT] = @p_VL_CONT,
						[dbo].[SpfRegB470].[VL_MAT_TERC] = @p_VL_MAT_TERC,
						[dbo].[SpfRegB470].[VL_MAT_PROP] = @p_VL_MAT_PROP,
						[dbo].[SpfRegB470].[VL_SUB] = @p_VL_SUB,
						[dbo].[SpfRegB470].[VL_ISNT] = @p_VL_ISNT,
						[dbo].[SpfRegB470].[VL_DED_BC] = @p_VL_DED_BC,
						[dbo].[SpfRegB470].[VL_BC_ISS] = @p_VL_BC_ISS,
						[dbo].[SpfRegB470].[VL_BC_ISS_RT] = @p_VL_BC_ISS_RT,
						[dbo].[SpfRegB470].[VL_ISS] = @p_VL_ISS,
						[dbo].[SpfRegB470].[VL_ISS_RT] = @p_VL_ISS_RT,
						[dbo].[SpfRegB470].[VL_DED] = @p_VL_DED,
						[dbo].[SpfRegB470].[VL_ISS_REC] = @p_VL_ISS_REC,
						[dbo].[SpfRegB470].[VL_ISS_ST] = @p_VL_ISS_ST,
						[dbo].[SpfRegB470].[VL_ISS_REC_UNI] = @p_VL_ISS_REC_UNI
					WHERE [dbo].[SpfRegB470].[ID] = @p_ID";
                #endregion
                #region SQLPARAM
                // @p_ID comes first here, so each index is one higher than in Incluir; the array
                // holds 19 entries, 0 to 18.
                SqlParameter[] oPars = new SqlParameter[] {
					new SqlParameter("@p_ID",_SpfRegB470.ID),
					new SqlParameter("@p_ID_PAI",_SpfRegB470.ID_PAI),
					new SqlParameter("@p_LINHA",_SpfRegB470.LINHA),
					new SqlParameter("@p_HASH",_SpfRegB470.HASH),
					new SqlParameter("@p_REG",SqlDbType.VarChar,4) { Value = _SpfRegB470.REG??(object)DBNull.Value },
					new SqlParameter("@p_VL_CONT",(object)_SpfRegB470.VL_CONT??DBNull.Value),
					new SqlParameter("@p_VL_MAT_TERC",(object)_SpfRegB470.VL_MAT_TERC??DBNull.Value),
					new SqlParameter("@p_VL_MAT_PROP",(object)_SpfRegB470.VL_MAT_PROP??DBNull.Value),
					new SqlParameter("@p_VL_SUB",(object)_SpfRegB470.VL_SUB??DBNull.Value),
					new SqlParameter("@p_VL_ISNT",(object)_SpfRegB470.VL_ISNT??DBNull.Value),
					new SqlParameter("@p_VL_DED_BC",(object)_SpfRegB470.VL_DED_BC??DBNull.Value),
					new SqlParameter("@p_VL_BC_ISS",(object)_SpfRegB470.VL_BC_ISS??DBNull.Value),
					new SqlParameter("@p_VL_BC_ISS_RT",(object)_SpfRegB470.VL_BC_ISS_RT??DBNull.Value),
					new SqlParameter("@p_VL_ISS",(object)_SpfRegB470.VL_ISS??DBNull.Value),
					new SqlParameter("@p_VL_ISS_RT",(object)_SpfRegB470.VL_ISS_RT??DBNull.Value),
					new SqlParameter("@p_VL_DED",(object)_SpfRegB470.VL_DED??DBNull.Value),
					new SqlParameter("@p_VL_ISS_REC",(object)_SpfRegB470.VL_ISS_REC??DBNull.Value),
					new SqlParameter("@p_VL_ISS_ST",(object)_SpfRegB470.VL_ISS_ST??DBNull.Value),
					new SqlParameter("@p_VL_ISS_REC_UNI",(object)_SpfRegB470.VL_ISS_REC_UNI??DBNull.Value)
				};
                #endregion
                using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = c;
                        cmd.Connection.Open();
                        cmd.CommandText = SQL;
                        cmd.Parameters.Add(oPars[0]).Value = oPars[0].Value;
                        cmd.Parameters.Add(oPars[1]).Value = oPars[1].Value;
                        cmd.Parameters.Add(oPars[2]).Value = oPars[2].Value;
                        cmd.Parameters.Add(oPars[3]).Value = oPars[3].Value;
                        cmd.Parameters.Add(oPars[4]).Value = oPars[4].Value;
                        cmd.Parameters.Add(oPars[5]).Value = oPars[5].Value;
                        cmd.Parameters.Add(oPars[6]).Value = oPars[6].Value;
                        cmd.Parameters.Add(oPars[7]).Value = oPars[7].Value;
                        cmd.Parameters.Add(oPars[8]).Value = oPars[8].Value;
                        cmd.Parameters.Add(oPars[9]).Value = oPars[9].Value;
                        cmd.Parameters.Add(oPars[10]).Value = oPars[10].Value;
                        cmd.Parameters.Add(oPars[11]).Value = oPars[11].Value;
                        cmd.Parameters.Add(oPars[12]).Value = oPars[12].Value;
                        cmd.Parameters.Add(oPars[13]).Value = oPars[13].Value;
                        cmd.Parameters.Add(oPars[14]).Value = oPars[14].Value;
                        cmd.Parameters.Add(oPars[15]).Value = oPars[15].Value;
                        cmd.Parameters.Add(oPars[16]).Value = oPars[16].Value;
                        cmd.Parameters.Add(oPars[17]).Value = oPars[17].Value;
                        cmd.Parameters.Add(oPars[18]).Value = oPars[18].Value;
                        try
                        {
                            // ExecuteNonQuery gives the affected row count; if no row has the ID
                            // when the UPDATE runs, n is 0 and the result is false.
                            int n = cmd.ExecuteNonQuery();
                            return n == 1;

                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegB470]" + "DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }

            }
            return false;
        }


        /// <summary>
        /// Deletes the row with the given ID and returns true only when exactly one row was
        /// removed; false when Ler finds no row first or the DELETE affects a different count.
        /// </summary>
        public static Boolean Excluir(long SpfRegB470ID)
        {
            if (Ler(SpfRegB470ID) != null)
            {
                #region SQL
                String SQL = @"DELETE FROM [dbo].[SpfRegB470] WHERE [dbo].[SpfRegB470].[ID] = @p_ID";
                #endregion
                #region SQLPARAM
                SqlParameter[] oPars = new SqlParameter[] {
					new SqlParameter("@p_ID",SpfRegB470ID),
				};
                #endregion
                using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = c;
                        cmd.Connection.Open();
                        cmd.CommandText = SQL;
                        cmd.Parameters.Add(oPars[0]).Value = oPars[0].Value;
                        try
                        {
                            int n = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return n == 1;

                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegB470]" + "DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }

            }
            return false;
        }


        /// <summary>
        /// Returns all rows, in no guaranteed order when whereOrder is null. A non-null whereOrder
        /// is appended verbatim after the table name with one space, so "WHERE ID_PAI = 5 ORDER BY
        /// LINHA" yields SELECT * FROM [dbo].[SpfRegB470] WHERE ID_PAI = 5 ORDER BY LINHA; the text
        /// must be valid SQL on its own.
        /// </summary>
        public static List<SpfRegB470> LerTodos(String whereOrder = null)
        {
            List<SpfRegB470> arrItems = new List<SpfRegB470>();
            DataSet ds = new DataSet();
            #region SQL
            String SQL = @"SELECT * FROM [dbo].[SpfRegB470]";
            if (whereOrder != null)
                SQL += " " + whereOrder;
            #endregion

            using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = c;
                    cmd.Connection.Open();
                    cmd.CommandText = SQL;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    // Each row goes through ParseSpfRegB470 in result order; an empty result gives
                    // an empty list, never null.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        arrItems.Add(ParseSpfRegB470(dr));
                    }

                    return arrItems;
                }
        }


        /// <summary>
        /// Counts every row in the table, with no filter.
        /// </summary>
        public static Int32 LerCount()
        {
            #region SQL
            String SQL = @"SELECT COUNT(*) FROM [dbo].[SpfRegB470]";
            #endregion

            using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = c;
                    cmd.Connection.Open();
                    cmd.CommandText = SQL;
                    // COUNT(*) is typed int in SQL Server, so the scalar is a boxed Int32 and this
                    // unboxing cast matches it.
                    Int32 n = (Int32)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return n;
                }
        }
    }
}
