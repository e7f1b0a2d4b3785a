/*
 * Maps rows of the [dbo].[SpfReg1960] table to SpfReg1960 objects and back through static methods.
 * Each method opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao and
 * disposes it when its using block ends. Ler and LerTodos fill a DataSet and turn each DataRow
 * into an object through ParseSpfReg1960, so the column names used there must match the table.
 * Incluir inserts without an ID and returns the identity the database assigns. Alterar and Excluir
 * first call Ler on a separate connection and do nothing when that ID is absent. Failed writes are
 * rethrown as a plain Exception carrying the table name and the underlying message.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using System;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1960DAL
    {
        /// <summary>
        /// Builds an object from one row that must contain every column named here. The four key
        /// columns go through long.Parse on their text, so a null in ID, ID_PAI, LINHA or HASH
        /// throws FormatException instead of producing a default.
        /// </summary>
        public static SpfReg1960 ParseSpfReg1960(System.Data.DataRow row)
        {
            // Each G1 column becomes null when the cell is DBNull and is otherwise parsed from its
            // string form, so a null cell stays null rather than turning into 0.
            decimal? _G1_01 = null; if (!row.IsNull("G1_01")) { _G1_01 = Decimal.Parse(row["G1_01"].ToString()); }
            decimal? _G1_02 = null; if (!row.IsNull("G1_02")) { _G1_02 = Decimal.Parse(row["G1_02"].ToString()); }
            decimal? _G1_03 = null; if (!row.IsNull("G1_03")) { _G1_03 = Decimal.Parse(row["G1_03"].ToString()); }
            decimal? _G1_04 = null; if (!row.IsNull("G1_04")) { _G1_04 = Decimal.Parse(row["G1_04"].ToString()); }
            decimal? _G1_05 = null; if (!row.IsNull("G1_05")) { _G1_05 = Decimal.Parse(row["G1_05"].ToString()); }
            decimal? _G1_06 = null; if (!row.IsNull("G1_06")) { _G1_06 = Decimal.Parse(row["G1_06"].ToString()); }
            decimal? _G1_07 = null; if (!row.IsNull("G1_07")) { _G1_07 = Decimal.Parse(row["G1_07"].ToString()); }
            decimal? _G1_08 = null; if (!row.IsNull("G1_08")) { _G1_08 = Decimal.Parse(row["G1_08"].ToString()); }
            decimal? _G1_09 = null; if (!row.IsNull("G1_09")) { _G1_09 = Decimal.Parse(row["G1_09"].ToString()); }
            decimal? _G1_10 = null; if (!row.IsNull("G1_10")) { _G1_10 = Decimal.Parse(row["G1_10"].ToString()); }
            decimal? _G1_11 = null; if (!row.IsNull("G1_11")) { _G1_11 = Decimal.Parse(row["G1_11"].ToString()); }

            // REG and IND_AP are taken with ToString, so unlike the G1 values they are never null
            // in the returned object, even when the cell holds DBNull.
            var SpfReg1960 = new SpfReg1960
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                IND_AP = row["IND_AP"].ToString(),
                G1_01 = _G1_01,
                G1_02 = _G1_02,
                G1_03 = _G1_03,
                G1_04 = _G1_04,
                G1_05 = _G1_05,
                G1_06 = _G1_06,
                G1_07 = _G1_07,
                G1_08 = _G1_08,
                G1_09 = _G1_09,
                G1_10 = _G1_10,
                G1_11 = _G1_11,
            };
            return SpfReg1960;
        }

        /// <summary>
        /// Inserts the object and returns the new ID. The object's own ID is neither sent nor
        /// updated, so a caller that needs the key must use the return value.
        /// </summary>
        public static Int64 Incluir(SpfReg1960 _SpfReg1960)
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    try
                    {
                        // The batch runs the INSERT and then SELECT scope_identity() on the same
                        // command, so the identity comes from this insert's scope. The CONVERT to
                        // bigint is needed because scope_identity() yields a decimal, and the
                        // (Int64) unbox below would throw InvalidCastException on a boxed decimal.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1960]
					(
						[dbo].[SpfReg1960].[ID_PAI],
						[dbo].[SpfReg1960].[LINHA],
						[dbo].[SpfReg1960].[HASH],
						[dbo].[SpfReg1960].[REG],
						[dbo].[SpfReg1960].[IND_AP],
						[dbo].[SpfReg1960].[G1_01],
						[dbo].[SpfReg1960].[G1_02],
						[dbo].[SpfReg1960].[G1_03],
						[dbo].[SpfReg1960].[G1_04],
						[dbo].[SpfReg1960].[G1_05],
						[dbo].[SpfReg1960].[G1_06],
						[dbo].[SpfReg1960].[G1_07],
						[dbo].[SpfReg1960].[G1_08],
						[dbo].[SpfReg1960].[G1_09],
						[dbo].[SpfReg1960].[G1_10],
						[dbo].[SpfReg1960].[G1_11]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_AP,
						@p_G1_01,
						@p_G1_02,
						@p_G1_03,
						@p_G1_04,
						@p_G1_05,
						@p_G1_06,
						@p_G1_07,
						@p_G1_08,
						@p_G1_09,
						@p_G1_10,
						@p_G1_11
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // ID_PAI, LINHA and HASH are value types, so they are always sent as
                        // numbers; a default of 0 is stored as 0, not NULL.
                        cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1960.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1960.LINHA;
                        cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1960.HASH;
                        // Null strings and null decimals are sent as DBNull.Value, because a
                        // parameter whose Value is null is not sent as SQL NULL. The (object) cast
                        // lets both branches of the conditional share one type.
                        cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = _SpfReg1960.REG == null ? System.DBNull.Value : (object)(_SpfReg1960.REG);
                        cmd.Parameters.Add("@p_IND_AP", System.Data.SqlDbType.VarChar, 2).Value = _SpfReg1960.IND_AP == null ? System.DBNull.Value : (object)(_SpfReg1960.IND_AP);
                        cmd.Parameters.Add("@p_G1_01", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_01 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_01);
                        cmd.Parameters.Add("@p_G1_02", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_02 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_02);
                        cmd.Parameters.Add("@p_G1_03", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_03 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_03);
                        cmd.Parameters.Add("@p_G1_04", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_04 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_04);
                        cmd.Parameters.Add("@p_G1_05", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_05 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_05);
                        cmd.Parameters.Add("@p_G1_06", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_06 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_06);
                        cmd.Parameters.Add("@p_G1_07", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_07 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_07);
                        cmd.Parameters.Add("@p_G1_08", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_08 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_08);
                        cmd.Parameters.Add("@p_G1_09", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_09 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_09);
                        cmd.Parameters.Add("@p_G1_10", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_10 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_10);
                        cmd.Parameters.Add("@p_G1_11", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_11 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_11);

                        // ExecuteScalar returns the first column of the first row, which here is
                        // the converted identity from the trailing SELECT.
                        var id = (Int64)cmd.ExecuteScalar();
                        return id;
                    }
                    catch (Exception ex)
                    {
                        // Only ex.Message is kept in the new exception, so callers see the table
                        // name and the database text but not the original exception type.
                        throw new Exception("[dbo].[SpfReg1960]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the row with the given ID as an object, or null when no row matches. The
        /// connection is closed as soon as the adapter has filled the DataSet, before parsing.
        /// </summary>
        public static SpfReg1960 Ler(Int64 SpfReg1960ID)
        {
            SpfReg1960 myObj = new SpfReg1960();
            System.Data.DataSet myDataSet = new System.Data.DataSet();

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1960] WHERE [dbo].[SpfReg1960].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg1960ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(myDataSet);
                    cmd.Connection.Close();

                    // An empty result table is the not-found case; Alterar and Excluir rely on
                    // this null to skip their write.
                    if (myDataSet.Tables[0].Rows.Count == 0) { return null; }

                    myObj = ParseSpfReg1960(myDataSet.Tables[0].Rows[0]);
                    return myObj;
                }
            }
        }

        /// <summary>
        /// Returns false when Ler finds no row for the ID, and true only if the UPDATE reports
        /// exactly one affected row. Every column except ID is overwritten, so null properties
        /// clear the stored values to NULL.
        /// </summary>
        public static bool Alterar(SpfReg1960 _SpfReg1960)
        {
            // The existence check runs on its own connection before the UPDATE opens another, so
            // the two steps do not share a transaction.
            if (Ler(_SpfReg1960.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfReg1960]
					SET
						[dbo].[SpfReg1960].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1960].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1960].[HASH] = @p_HASH,
						[dbo].[SpfReg1960].[REG] = @p_REG,
						[dbo].[SpfReg1960].[IND_AP] = @p_IND_AP,
						[dbo].[SpfReg1960].[G1_01] = @p_G1_01,
						[dbo].[SpfReg1960].[G1_02] = @p_G1_02,
						[dbo].[SpfReg1960].[G1_03] = @p_G1_03,
						[dbo].[SpfReg1960].[G1_04] = @p_G1_04,
						[dbo].[SpfReg1960].[G1_05] = @p_G1_05,
						[dbo].[SpfReg1960].[G1_06] = @p_G1_06,
						[dbo].[SpfReg1960].[G1_07] = @p_G1_07,
						[dbo].[SpfReg1960].[G1_08] = @p_G1_08,
						[dbo].[SpfReg1960].[G1_09] = @p_G1_09,
						[dbo].[SpfReg1960].[G1_10] = @p_G1_10,
						[dbo].[SpfReg1960].[G1_11] = @p_G1_11
					WHERE [dbo].[SpfReg1960].[ID] = @p_ID";
                            // @p_ID selects the row in the WHERE clause; the other parameters feed
                            // the SET list with the same types and null handling as in Incluir.
                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg1960.ID;
                            cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1960.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1960.LINHA;
                            cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1960.HASH;
                            cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = _SpfReg1960.REG == null ? System.DBNull.Value : (object)(_SpfReg1960.REG);
                            cmd.Parameters.Add("@p_IND_AP", System.Data.SqlDbType.VarChar, 2).Value = _SpfReg1960.IND_AP == null ? System.DBNull.Value : (object)(_SpfReg1960.IND_AP);
                            cmd.Parameters.Add("@p_G1_01", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_01 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_01);
                            cmd.Parameters.Add("@p_G1_02", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_02 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_02);
                            cmd.Parameters.Add("@p_G1_03", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_03 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_03);
                            cmd.Parameters.Add("@p_G1_04", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_04 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_04);
                            cmd.Parameters.Add("@p_G1_05", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_05 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_05);
                            cmd.Parameters.Add("@p_G1_06", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_06 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_06);
                            cmd.Parameters.Add("@p_G1_07", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_07 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_07);
                            cmd.Parameters.Add("@p_G1_08", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_08 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_08);
                            cmd.Parameters.Add("@p_G1_09", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_09 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_09);
                            cmd.Parameters.Add("@p_G1_10", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_10 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_10);
                            cmd.Parameters.Add("@p_G1_11", System.Data.SqlDbType.Decimal).Value = _SpfReg1960.G1_11 == null ? System.DBNull.Value : (object)(_SpfReg1960.G1_11);

                            int result = cmd.ExecuteNonQuery();
                            return result == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1960]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Reached only when Ler returned null for this ID.
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID after confirming through Ler that it exists. Returns
        /// false for a missing ID and otherwise whether exactly one row was removed.
        /// </summary>
        public static bool Excluir(Int64 SpfReg1960ID)
        {
            if (Ler(SpfReg1960ID) != null)
            {

                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = "DELETE FROM [dbo].[SpfReg1960] WHERE [dbo].[SpfReg1960].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg1960ID;
                            int result = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return result == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1960]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the table's rows as objects, with no ordering unless whereOrder supplies one. An
        /// empty result gives an empty list, never null.
        /// </summary>
        public static System.Collections.Generic.List<SpfReg1960> LerTodos(string whereOrder = null)
        {
            System.Collections.Generic.List<SpfReg1960> obj = new System.Collections.Generic.List<SpfReg1960>();
            System.Data.DataSet myDataSet = new System.Data.DataSet();

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1960]";
                    // whereOrder is appended verbatim after a space, so it must be complete SQL
                    // such as "WHERE [ID_PAI] = 5 ORDER BY [LINHA]". Passing null leaves the plain
                    // SELECT of all rows.
                    if (whereOrder != null) cmd.CommandText = $"{cmd.CommandText} {whereOrder}";
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(myDataSet);
                    cmd.Connection.Close();
                    // Rows are parsed in the order the DataSet holds them, so the list order
                    // matches the query result.
                    foreach (System.Data.DataRow row in myDataSet.Tables[0].Rows)
                    {
                        obj.Add(ParseSpfReg1960(row));
                    }

                    return obj;
                }
            }
        }

        /// <summary>
        /// Returns the total number of rows in the table, with no filter applied.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1960]";
                    // SQL Server returns COUNT(*) as int, which is why the unboxing cast to int
                    // works here.
                    int Count = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return Count;
                }
            }
        }
    }
}
