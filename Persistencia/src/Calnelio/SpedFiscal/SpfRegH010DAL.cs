/*
 * Reads and writes rows of the [dbo].[SpfRegH010] table as SpfRegH010 objects using ADO.NET. Every
 * method opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it
 * on exit, so calls share no state. Ler and LerTodos fill a DataSet and turn each DataRow into an
 * object through ParseSpfRegH010. Incluir inserts a row and returns the ID the database generated
 * for it. Alterar and Excluir first call Ler, so each of them opens two connections and runs its
 * statement only when the ID already exists.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH010DAL
    {
        //Classe que representa um acesso ao banco de dados
        public static SpfRegH010 ParseSpfRegH010(DataRow row)
        {
            //Criação de variaveis nullables para evitar problemas de conversão

            decimal? tmpqtd = null;
            // A cell is parsed only when it is not NULL. A NULL QTD leaves the nullable at null
            // instead of handing DBNull's text to decimal.Parse. VL_UNIT, VL_ITEM and VL_ITEM_IR
            // follow the same pattern below.
            if (!row.IsNull("QTD"))
                tmpqtd = decimal.Parse(row["QTD"].ToString());

            decimal? tmpvlunit = null;
            if (!row.IsNull("VL_UNIT"))
                tmpvlunit = decimal.Parse(row["VL_UNIT"].ToString());

            decimal? tmpvlitem = null;
            if (!row.IsNull("VL_ITEM"))
                tmpvlitem = decimal.Parse(row["VL_ITEM"].ToString());

            decimal? tmpvlitemir = null;
            if (!row.IsNull("VL_ITEM_IR"))
                tmpvlitemir = decimal.Parse(row["VL_ITEM_IR"].ToString());

            // ID, ID_PAI, LINHA and HASH go straight to long.Parse with no null check, so the row
            // must hold values in those four columns or a FormatException is thrown. The text
            // columns are taken through ToString as they come.
            SpfRegH010 _SpfRegH010 = new SpfRegH010()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_ITEM = row["COD_ITEM"].ToString(),
                UNID = row["UNID"].ToString(),
                QTD = tmpqtd,
                VL_UNIT = tmpvlunit,
                VL_ITEM = tmpvlitem,
                IND_PROP = row["IND_PROP"].ToString(),
                COD_PART = row["COD_PART"].ToString(),
                TXT_COMPL = row["TXT_COMPL"].ToString(),
                COD_CTA = row["COD_CTA"].ToString(),
                VL_ITEM_IR = tmpvlitemir

            };

            return _SpfRegH010;
        }
        /// <summary>
        /// Inserts every column except ID, then reads the ID generated for the new row in the same
        /// batch through scope_identity. That value is taken from this insert's scope, so inserts
        /// made by triggers do not change it. The ID property of the object passed in is neither
        /// read nor updated.
        /// </summary>
        public static long Incluir(SpfRegH010 _SpfRegH010)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    // The connection is opened before the try, so a failure to open surfaces as
                    // the original exception rather than the wrapped one below.
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText =
                            "INSERT INTO [dbo].[SpfRegH010]" +
                            @"(
								[dbo].[SpfRegH010].[ID_PAI],
								[dbo].[SpfRegH010].[LINHA],
								[dbo].[SpfRegH010].[HASH],
								[dbo].[SpfRegH010].[REG],
								[dbo].[SpfRegH010].[COD_ITEM],
								[dbo].[SpfRegH010].[UNID],
								[dbo].[SpfRegH010].[QTD],
								[dbo].[SpfRegH010].[VL_UNIT],
								[dbo].[SpfRegH010].[VL_ITEM],
								[dbo].[SpfRegH010].[IND_PROP],
								[dbo].[SpfRegH010].[COD_PART],
								[dbo].[SpfRegH010].[TXT_COMPL],
								[dbo].[SpfRegH010].[COD_CTA],
								[dbo].[SpfRegH010].[VL_ITEM_IR]
							)
							VALUES
							(
								@p_ID_PAI,
								@p_LINHA,
								@p_HASH,
								@p_REG,
								@p_COD_ITEM,
								@p_UNID,
								@p_QTD,
								@p_VL_UNIT,
								@p_VL_ITEM,
								@p_IND_PROP,
								@p_COD_PART,
								@p_TXT_COMPL,
								@p_COD_CTA,
								@p_VL_ITEM_IR
							);
							SELECT CONVERT(bigint, scope_identity())";


                        cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegH010.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegH010.LINHA;
                        cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegH010.HASH;
                        // The (object) cast lets ?? combine a string with DBNull, so a null string
                        // is sent as SQL NULL. With a fixed size, a longer value is cut to that
                        // size; for example, a 70-character COD_ITEM sends only its first 60
                        // characters.
                        cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfRegH010.REG ?? (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.NVarChar, 60).Value = _SpfRegH010.COD_ITEM ?? (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.NVarChar, 6).Value = _SpfRegH010.UNID ?? (object)System.DBNull.Value;
                        // Casting the nullable decimal to object boxes a missing value as null,
                        // and ?? then replaces it with DBNull. No precision or scale is set, so
                        // both are taken from the value being sent.
                        cmd.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.QTD ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_VL_UNIT", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.VL_UNIT ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_VL_ITEM", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.VL_ITEM ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_IND_PROP", System.Data.SqlDbType.NVarChar, 1).Value = _SpfRegH010.IND_PROP ?? (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_COD_PART", System.Data.SqlDbType.NVarChar, 60).Value = _SpfRegH010.COD_PART ?? (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_TXT_COMPL", System.Data.SqlDbType.NVarChar, 255).Value = _SpfRegH010.TXT_COMPL ?? (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_COD_CTA", System.Data.SqlDbType.NVarChar, 255).Value = _SpfRegH010.COD_CTA ?? (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_VL_ITEM_IR", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.VL_ITEM_IR ?? System.DBNull.Value;


                        // CONVERT(bigint, ...) makes the scalar a boxed Int64, which is the type
                        // the (long) unboxing requires. Any other type at this point would throw
                        // InvalidCastException.
                        object lastID = cmd.ExecuteScalar();
                        return (long)lastID;
                    }
                    catch (Exception err)
                    {

                        // Only the message text of the original error is carried into the new
                        // exception.
                        throw new System.Exception("[dbo].[SpfRegH010]DAL - Falha na inclusão no banco. \n" + err.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the row with the given ID, or null when no row matches. TOP 1 keeps the result
        /// to a single row, and the object created first is replaced by the parsed one.
        /// </summary>
        public static SpfRegH010 Ler(long SpfRegH010ID)
        {
            SpfRegH010 _SpfRegH010 = new SpfRegH010();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegH010] WHERE [dbo].[SpfRegH010].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegH010ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill buffers the result in memory, so the connection can be closed before
                    // ParseSpfRegH010 runs on the rows.
                    da.Fill(ds);
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfRegH010 = ParseSpfRegH010(ds.Tables[0].Rows[0]);

                    return _SpfRegH010;
                }
            }

        }
        public static bool Alterar(SpfRegH010 _SpfRegH010)
        {
            // A missing ID returns false without sending the UPDATE. For example, an object whose
            // ID has no row gives false and nothing is written. When the row exists, every column
            // except ID is overwritten with the object's values, and null values become SQL NULL.
            if (Ler(_SpfRegH010.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText =
                            "UPDATE [dbo].[SpfRegH010]" +
                            @"
					SET
						[dbo].[SpfRegH010].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegH010].[LINHA] = @p_LINHA,
						[dbo].[SpfRegH010].[HASH] = @p_HASH,
						[dbo].[SpfRegH010].[REG] = @p_REG,
						[dbo].[SpfRegH010].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegH010].[UNID] = @p_UNID,
						[dbo].[SpfRegH010].[QTD] = @p_QTD,
						[dbo].[SpfRegH010].[VL_UNIT] = @p_VL_UNIT,
						[dbo].[SpfRegH010].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegH010].[IND_PROP] = @p_IND_PROP,
						[dbo].[SpfRegH010].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegH010].[TXT_COMPL] = @p_TXT_COMPL,
						[dbo].[SpfRegH010].[COD_CTA] = @p_COD_CTA,
						[dbo].[SpfRegH010].[VL_ITEM_IR] = @p_VL_ITEM_IR
					WHERE [dbo].[SpfRegH010].[ID] = @p_ID";

                            // @p_ID only selects the row to change; ID itself is not in the SET
                            // list.
                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegH010.ID;
                            cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegH010.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegH010.LINHA;
                            cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegH010.HASH;
                            cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfRegH010.REG ?? (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.NVarChar, 60).Value = _SpfRegH010.COD_ITEM ?? (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.NVarChar, 6).Value = _SpfRegH010.UNID ?? (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.QTD ?? System.DBNull.Value;
                            cmd.Parameters.Add("@p_VL_UNIT", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.VL_UNIT ?? System.DBNull.Value;
                            cmd.Parameters.Add("@p_VL_ITEM", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.VL_ITEM ?? System.DBNull.Value;
                            cmd.Parameters.Add("@p_IND_PROP", System.Data.SqlDbType.NVarChar, 1).Value = _SpfRegH010.IND_PROP ?? (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_COD_PART", System.Data.SqlDbType.NVarChar, 60).Value = _SpfRegH010.COD_PART ?? (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_TXT_COMPL", System.Data.SqlDbType.NVarChar, 255).Value = _SpfRegH010.TXT_COMPL ?? (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_COD_CTA", System.Data.SqlDbType.NVarChar, 255).Value = _SpfRegH010.COD_CTA ?? (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_VL_ITEM_IR", System.Data.SqlDbType.Decimal).Value = (object)_SpfRegH010.VL_ITEM_IR ?? System.DBNull.Value;

                            int ret_val = cmd.ExecuteNonQuery();
                            // Returns true only when exactly one row was changed.
                            return (ret_val == 1);
                        }
                        catch (Exception err)
                        {

                            throw new System.Exception("[dbo].[SpfRegH010]DAL - Falha na alteração no banco. \n" + err.Message);
                        }
                    }
                }
            }
            return false;
        }
        public static bool Excluir(long SpfRegH010ID)
        {
            // As in Alterar, a missing ID yields false and no DELETE is sent.
            if (Ler(SpfRegH010ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText =
                                "DELETE FROM [dbo].[SpfRegH010] WHERE [dbo].[SpfRegH010].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegH010ID;

                            int ret_val = cmd.ExecuteNonQuery();

                            cmd.Connection.Close();

                            // Returns true only when exactly one row was removed.
                            return (ret_val == 1);
                        }
                        catch (Exception err)
                        {

                            throw new System.Exception("[dbo].[SpfRegH010]DAL - Falha na alteração no banco. \n" + err.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// whereOrder is appended as it is, after a single space, so it must be a valid tail for
        /// the SELECT. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" produces SELECT * FROM
        /// [dbo].[SpfRegH010] WHERE ID_PAI = 5 ORDER BY LINHA. With null every row is returned, and
        /// with no matching rows the list is empty.
        /// </summary>
        public static List<SpfRegH010> LerTodos(string whereOrder = null)
        {
            List<SpfRegH010> ListaSpfRegH010 = new List<SpfRegH010>();
            DataSet ds = new DataSet();


            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegH010]";

                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ListaSpfRegH010.Add(ParseSpfRegH010(row));
                    }

                    return ListaSpfRegH010;
                }
            }

        }

        /// <summary>
        /// Counts every row of the table, with no filter. COUNT(*) returns an int, so the scalar
        /// unboxes directly to int.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegH010]";
                    int ret_val = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return (int)(ret_val);
                }
            }

        }
    }
}
