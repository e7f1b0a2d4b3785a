/*
 * Maps a tax-file record into a flat row object and moves that row to and from the SQL Server
 * table [dbo].[SpfRegB025] with plain ADO.NET. SpfRegB025 is a property bag: one constructor fills
 * it from a parsed FiscalBr RegistroB025 together with the parent id, hash and line number.
 * SpfRegB025DAL holds only static methods, and each opens its own connection from
 * RegraNegocio.Conexao. ParseSpfRegB025 turns a result row back into the object and is used by Ler
 * and LerTodos. Alterar and Excluir call Ler first and return false without touching the table
 * when the id is not found.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Microsoft.Data.SqlClient;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// One stored row. ID stays 0 until the database assigns it. Incluir returns the new ID rather
    /// than writing it into the object.
    /// </summary>
    public class SpfRegB025
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        
        public decimal? VL_CONT_P { get; set; }
        public decimal? VL_BC_ISS_P { get; set; }
        public decimal? ALIQ_ISS { get; set; }
        public decimal? VL_ISS_P { get; set; }
        public decimal? VL_ISNT_ISS_P { get; set; }
        public string? COD_SERV { get; set; }
        public SpfRegB025()
		{
			
		}

		/// <summary>
		/// Builds a row ready for Incluir. ID is left at 0 because the INSERT omits that column and
		/// the database supplies it. Convert.ToDecimal never returns null, so the five decimal
		/// properties are always set here even though they are nullable.
		/// </summary>
		public SpfRegB025(FiscalBr.EFDFiscal.BlocoB.RegistroB025 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			
			REG = Convert.ToString(spedObj.Reg);

VL_CONT_P = Convert.ToDecimal(spedObj.VlContP);
VL_BC_ISS_P = Convert.ToDecimal(spedObj.VlBcIssP);
ALIQ_ISS = Convert.ToDecimal(spedObj.AliqIss);
VL_ISS_P = Convert.ToDecimal(spedObj.VlIssP);
VL_ISNT_ISS_P = Convert.ToDecimal(spedObj.VlIsntIssP);
COD_SERV = Convert.ToString(spedObj.CodServ);

			
			
		}
    }

    public class SpfRegB025DAL
    {
        /// <summary>
        /// Rebuilds an object from a row of [dbo].[SpfRegB025]. Each decimal column is parsed only
        /// when it is not DBNull, so a NULL column leaves its property null. The id columns are
        /// parsed with no null check, so a NULL there throws a FormatException. DBNull.ToString()
        /// returns an empty string, so a NULL REG or COD_SERV comes back as "" and not as null.
        /// </summary>
        public static SpfRegB025 ParseSpfRegB025(DataRow row)
        {
            decimal? vlcontp = null;
            if (!row.IsNull("VL_CONT_P"))
                vlcontp = decimal.Parse(row["VL_CONT_P"].ToString());
            decimal? vlbcissp = null;
            if (!row.IsNull("VL_BC_ISS_P"))
                vlbcissp = decimal.Parse(row["VL_BC_ISS_P"].ToString());
            decimal? aliqiss = null;
            if (!row.IsNull("ALIQ_ISS"))
                aliqiss = decimal.Parse(row["ALIQ_ISS"].ToString());
            decimal? vlissp = null;
            if (!row.IsNull("VL_ISS_P"))
                vlissp = decimal.Parse(row["VL_ISS_P"].ToString());
            decimal? vlisntissp = null;
            if (!row.IsNull("VL_ISNT_ISS_P"))
                vlisntissp = decimal.Parse(row["VL_ISNT_ISS_P"].ToString());
            SpfRegB025 obj = new SpfRegB025
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                VL_CONT_P = vlcontp,
                VL_BC_ISS_P = vlbcissp,
                ALIQ_ISS = aliqiss,
                VL_ISS_P = vlissp,
                VL_ISNT_ISS_P = vlisntissp,
                COD_SERV = row["COD_SERV"].ToString(),
            };
            return obj;
        }

        /// <summary>
        /// Inserts every column except ID and returns the identity the database generated. Any
        /// failure is rethrown as a plain Exception that carries only the original message text.
        /// </summary>
        public static long Incluir(SpfRegB025 _SpfRegB025)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    try
                    {
                        // SCOPE_IDENTITY() returns numeric, and the CONVERT to bigint is what lets
                        // ExecuteScalar's boxed result be unboxed to long below.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegB025]
					(
						[dbo].[SpfRegB025].[ID_PAI],
						[dbo].[SpfRegB025].[LINHA],
						[dbo].[SpfRegB025].[HASH],
						[dbo].[SpfRegB025].[REG],
						[dbo].[SpfRegB025].[VL_CONT_P],
						[dbo].[SpfRegB025].[VL_BC_ISS_P],
						[dbo].[SpfRegB025].[ALIQ_ISS],
						[dbo].[SpfRegB025].[VL_ISS_P],
						[dbo].[SpfRegB025].[VL_ISNT_ISS_P],
						[dbo].[SpfRegB025].[COD_SERV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_CONT_P,
						@p_VL_BC_ISS_P,
						@p_ALIQ_ISS,
						@p_VL_ISS_P,
						@p_VL_ISNT_ISS_P,
						@p_COD_SERV
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB025.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB025.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB025.HASH;
						// REG and COD_SERV are declared VarChar of size 4, so that is the length
						// sent for them. A null string is sent as DBNull.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegB025.REG) ?? System.DBNull.Value;
						// A decimal without a value is sent as DBNull, so the column is stored as
						// NULL rather than 0.
						cmd.Parameters.Add("@p_VL_CONT_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_CONT_P.HasValue ? (object)_SpfRegB025.VL_CONT_P : System.DBNull.Value);
						cmd.Parameters.Add("@p_VL_BC_ISS_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_BC_ISS_P.HasValue ? (object)_SpfRegB025.VL_BC_ISS_P : System.DBNull.Value);
						cmd.Parameters.Add("@p_ALIQ_ISS", SqlDbType.Decimal).Value = (_SpfRegB025.ALIQ_ISS.HasValue ? (object)_SpfRegB025.ALIQ_ISS : System.DBNull.Value);
						cmd.Parameters.Add("@p_VL_ISS_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_ISS_P.HasValue ? (object)_SpfRegB025.VL_ISS_P : System.DBNull.Value);
						cmd.Parameters.Add("@p_VL_ISNT_ISS_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_ISNT_ISS_P.HasValue ? (object)_SpfRegB025.VL_ISNT_ISS_P : System.DBNull.Value);
						cmd.Parameters.Add("@p_COD_SERV", SqlDbType.VarChar, 4).Value = ((object)_SpfRegB025.COD_SERV) ?? System.DBNull.Value;


                        object retorno = cmd.ExecuteScalar();

                        return (long)retorno;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegB025]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when none exists. The object created first is
        /// replaced whenever a row is found.
        /// </summary>
        public static SpfRegB025 Ler(long SpfRegB025ID)
        {
            SpfRegB025 obj = new SpfRegB025();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegB025] WHERE [dbo].[SpfRegB025].[ID] = @p_ID";
                
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB025ID;

                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);

                    adapter.Fill(ds);

                    // The explicit Close comes before parsing. The using blocks would also dispose
                    // the connection.
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    else
                        obj = ParseSpfRegB025(ds.Tables[0].Rows[0]);

                    return obj;
                }
            }
        }

        /// <summary>
        /// Updates every column of the row matching _SpfRegB025.ID. If Ler finds no such row, it
        /// returns false without running the UPDATE. Otherwise it returns true only when exactly
        /// one row was affected. The existence check runs outside the try block, so its exceptions
        /// are not wrapped.
        /// </summary>
        public static bool Alterar(SpfRegB025 _SpfRegB025)
        {
            if (SpfRegB025DAL.Ler(_SpfRegB025.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegB025]
					SET
						[dbo].[SpfRegB025].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB025].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB025].[HASH] = @p_HASH,
						[dbo].[SpfRegB025].[REG] = @p_REG,
						[dbo].[SpfRegB025].[VL_CONT_P] = @p_VL_CONT_P,
						[dbo].[SpfRegB025].[VL_BC_ISS_P] = @p_VL_BC_ISS_P,
						[dbo].[SpfRegB025].[ALIQ_ISS] = @p_ALIQ_ISS,
						[dbo].[SpfRegB025].[VL_ISS_P] = @p_VL_ISS_P,
						[dbo].[SpfRegB025].[VL_ISNT_ISS_P] = @p_VL_ISNT_ISS_P,
						[dbo].[SpfRegB025].[COD_SERV] = @p_COD_SERV
					WHERE [dbo].[SpfRegB025].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegB025.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB025.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB025.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB025.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegB025.REG) ?? System.DBNull.Value;
							cmd.Parameters.Add("@p_VL_CONT_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_CONT_P.HasValue ? (object)_SpfRegB025.VL_CONT_P : System.DBNull.Value);
							cmd.Parameters.Add("@p_VL_BC_ISS_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_BC_ISS_P.HasValue ? (object)_SpfRegB025.VL_BC_ISS_P : System.DBNull.Value);
							cmd.Parameters.Add("@p_ALIQ_ISS", SqlDbType.Decimal).Value = (_SpfRegB025.ALIQ_ISS.HasValue ? (object)_SpfRegB025.ALIQ_ISS : System.DBNull.Value);
							cmd.Parameters.Add("@p_VL_ISS_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_ISS_P.HasValue ? (object)_SpfRegB025.VL_ISS_P : System.DBNull.Value);
							cmd.Parameters.Add("@p_VL_ISNT_ISS_P", SqlDbType.Decimal).Value = (_SpfRegB025.VL_ISNT_ISS_P.HasValue ? (object)_SpfRegB025.VL_ISNT_ISS_P : System.DBNull.Value);
							cmd.Parameters.Add("@p_COD_SERV", SqlDbType.VarChar, 4).Value = ((object)_SpfRegB025.COD_SERV) ?? System.DBNull.Value;

                            int retorno = cmd.ExecuteNonQuery();

                            return retorno == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegB025]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID using the same pattern: false when Ler finds nothing,
        /// otherwise true only if exactly one row was deleted.
        /// </summary>
        public static bool Excluir(long SpfRegB025ID)
        {
            if (SpfRegB025DAL.Ler(SpfRegB025ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegB025] WHERE [dbo].[SpfRegB025].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB025ID;

                            int retorno = cmd.ExecuteNonQuery();

                            cmd.Connection.Close();

                            return retorno == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegB025]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every row, or a filtered and ordered set when whereOrder is given. The text is
        /// appended verbatim after a space. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields
        /// "SELECT * FROM [dbo].[SpfRegB025] WHERE ID_PAI = 5 ORDER BY LINHA". With null, all rows
        /// come back, in no guaranteed order.
        /// </summary>
        public static List<SpfRegB025> LerTodos(string whereOrder = null)
        {
            List<SpfRegB025> lista = new List<SpfRegB025>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegB025]";
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;
                        
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);

                    adapter.Fill(ds);

                    cmd.Connection.Close();

                    // An empty result gives an empty list, never null.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        lista.Add(SpfRegB025DAL.ParseSpfRegB025(dr));
                    }

                    return lista;
                }
            }
        }

        /// <summary>
        /// COUNT(*) returns an int in SQL Server, so the direct cast from ExecuteScalar matches the
        /// boxed type.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegB025]";

                    int count = (int)cmd.ExecuteScalar();

                    cmd.Connection.Close();

                    return count;
                }
            }
        }
    }
}
