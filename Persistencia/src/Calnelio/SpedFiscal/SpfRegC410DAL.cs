/*
 * Reads and writes the SpfRegC410 table in the same way SpfRegC405DAL handles its table: each call
 * opens and disposes its own connection, and ParseSpfRegC410 turns rows into objects for Ler and
 * LerTodos. Incluir ignores the object's ID, so an object built with ID 0 can be inserted as is,
 * and the returned number is the row's real key. Alterar and Excluir look the row up with Ler
 * before changing it, and return false when it is missing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC410DAL
    {
        /// <summary>
        /// Requires all seven columns in the row. VL_PIS and VL_COFINS are checked with IsNull
        /// because an empty string from DBNull would make decimal.Parse throw.
        /// </summary>
        public static SpfRegC410 ParseSpfRegC410(DataRow row)
        {
            decimal? _VL_PIS = null;
            if (!row.IsNull("VL_PIS")) { _VL_PIS = decimal.Parse(row["VL_PIS"].ToString()); }
            decimal? _VL_COFINS = null;
            if (!row.IsNull("VL_COFINS")) { _VL_COFINS = decimal.Parse(row["VL_COFINS"].ToString()); }
		
            // ID, ID_PAI, LINHA and HASH must be non-null, or long.Parse fails on the empty text.
            // A null REG comes back as an empty string.
            SpfRegC410 mySpfRegC410Obj = new SpfRegC410
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                VL_PIS = _VL_PIS,
                VL_COFINS = _VL_COFINS
            };
            return mySpfRegC410Obj;
        }

        /// <summary>
        /// Inserts all fields except ID and returns the identity the table generated for this row.
        /// </summary>
        public static long Incluir(SpfRegC410 _SpfRegC410)
        {
            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();
                    try
                    {
                        // The trailing SELECT converts SCOPE_IDENTITY to bigint, so the value
                        // ExecuteScalar returns unboxes directly into the long below.
                        myCmd.CommandText = @"INSERT INTO [dbo].[SpfRegC410]
					(
						[dbo].[SpfRegC410].[ID_PAI],
						[dbo].[SpfRegC410].[LINHA],
						[dbo].[SpfRegC410].[HASH],
						[dbo].[SpfRegC410].[REG],
						[dbo].[SpfRegC410].[VL_PIS],
						[dbo].[SpfRegC410].[VL_COFINS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_PIS,
						@p_VL_COFINS
					);
					SELECT CONVERT(bigint, scope_identity())";
                        myCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC410.ID_PAI;
myCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC410.LINHA;
myCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC410.HASH;
// REG is sent as a four-character char parameter, and DBNull.Value stands in for a null string or
// a valueless amount.
myCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC410.REG == null) ? (object)DBNull.Value : _SpfRegC410.REG;
myCmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (!_SpfRegC410.VL_PIS.HasValue) ? DBNull.Value : (object)_SpfRegC410.VL_PIS;
myCmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (!_SpfRegC410.VL_COFINS.HasValue) ? DBNull.Value : (object)_SpfRegC410.VL_COFINS;

                        object retorno = myCmd.ExecuteScalar();
                        return (long)retorno;
                    }
                    catch (Exception ex)
                    {
                        // Wraps any failure after the connection opened into a plain Exception
                        // carrying the table tag and the original message text only.
                        throw new Exception("[dbo].[SpfRegC410]DAL - Falha na inclusão no banco. \n" + ex.Message); ;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when Fill produced no rows.
        /// </summary>
        public static SpfRegC410 Ler(long SpfRegC410ID)
        {
            SpfRegC410 mySpfRegC410 = new SpfRegC410();
            DataSet myds = new DataSet();
            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();

                    myCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC410] WHERE [dbo].[SpfRegC410].[ID] = @p_ID";
                    myCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC410ID;

                    SqlDataAdapter myda = new SqlDataAdapter(myCmd);
                    myda.Fill(myds);
                    myCmd.Connection.Close();

                    if (myds.Tables[0].Rows.Count == 0) { return null; }

                    mySpfRegC410 = ParseSpfRegC410(myds.Tables[0].Rows[0]);
                    return mySpfRegC410;
                }
            }
        }

        /// <summary>
        /// Returns false without sending an UPDATE when Ler finds no row for the object's ID.
        /// Otherwise it overwrites every column except ID and reports true only for exactly one
        /// affected row.
        /// </summary>
        public static bool Alterar(SpfRegC410 _SpfRegC410)
        {
            if (Ler(_SpfRegC410.ID) != null)
            {
                using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand myCmd = new SqlCommand())
                    {
                        myCmd.Connection = myConn;
                        myCmd.Connection.Open();
                        try
                        {
                            myCmd.CommandText = @"UPDATE [dbo].[SpfRegC410]
					SET
						[dbo].[SpfRegC410].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC410].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC410].[HASH] = @p_HASH,
						[dbo].[SpfRegC410].[REG] = @p_REG,
						[dbo].[SpfRegC410].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC410].[VL_COFINS] = @p_VL_COFINS
					WHERE [dbo].[SpfRegC410].[ID] = @p_ID";
                            myCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC410.ID;
myCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC410.ID_PAI;
myCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC410.LINHA;
myCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC410.HASH;
myCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC410.REG == null) ? (object)DBNull.Value : _SpfRegC410.REG;
myCmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (!_SpfRegC410.VL_PIS.HasValue) ? DBNull.Value : (object)_SpfRegC410.VL_PIS;
myCmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (!_SpfRegC410.VL_COFINS.HasValue) ? DBNull.Value : (object)_SpfRegC410.VL_COFINS;

                            int retorno = myCmd.ExecuteNonQuery();
                            // A count other than 1, such as 0 after a concurrent delete, is
                            // reported as false.
                            return (retorno == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC410]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes by ID after the same existence check. False means either no row was found
        /// beforehand or the DELETE did not affect exactly one row.
        /// </summary>
        public static bool Excluir(long SpfRegC410ID)
        {
            if (Ler(SpfRegC410ID) != null)
            {
                using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand myCmd = new SqlCommand())
                    {
                        myCmd.Connection = myConn;
                        myCmd.Connection.Open();
                        try
                        {
                            myCmd.CommandText = "DELETE FROM [dbo].[SpfRegC410] WHERE [dbo].[SpfRegC410].[ID] = @p_ID";
                            myCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC410ID;

                            int retorno = myCmd.ExecuteNonQuery();
                            myCmd.Connection.Close();
                            return (retorno == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC410]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists rows, optionally narrowed or ordered by whereOrder. Its text follows the table
        /// name after one space, so it must begin with a clause such as WHERE or ORDER BY.
        /// </summary>
        public static List<SpfRegC410> LerTodos(string whereOrder = null)
        {

            List<SpfRegC410> myLista = new List<SpfRegC410>();
            DataSet myds = new DataSet();

            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();

                    myCmd.CommandText = "SELECT * FROM [dbo].[SpfRegC410]";
                    // Only null skips the append. An empty string adds just a trailing space,
                    // which leaves the query unchanged in effect.
                    if (whereOrder != null) { myCmd.CommandText += " " + whereOrder; }

                    SqlDataAdapter myda = new SqlDataAdapter(myCmd);
                    myda.Fill(myds);
                    myCmd.Connection.Close();

                    foreach (DataRow row in myds.Tables[0].Rows)
                    {
                        myLista.Add(ParseSpfRegC410(row));
                    }

                    return myLista;
                }
            }
        }

        /// <summary>
        /// Returns the total number of rows in the table. The scalar is an SQL int from COUNT(*),
        /// which matches the (int) unboxing cast.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();

                    myCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC410]";
                    int totalReg = (int)myCmd.ExecuteScalar();
                    myCmd.Connection.Close();

                    return totalReg;
                }
            }
        }
    }
}
