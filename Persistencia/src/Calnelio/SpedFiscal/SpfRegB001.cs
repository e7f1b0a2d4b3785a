/*
 * Persists the SpfRegB001 record and defines that record type alongside its data access class.
 * SpfRegB001DAL maps between SpfRegB001 objects and the SpfRegB001 table. ParseSpfRegB001 turns a
 * DataRow into an object for Ler and LerTodos, Incluir inserts a record and returns its generated
 * key, and Alterar and Excluir look the row up with Ler before writing. Every database call runs
 * on its own short-lived connection built from RegraNegocio.Conexao. SpfRegB001 can be built empty
 * for ParseSpfRegB001, or from a parsed FiscalBr RegistroB001 plus a parent ID, hash and line
 * number before being passed to Incluir.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegB001DAL
    {
        /// <summary>
        /// Reads the six columns by name into a new object. ID, ID_PAI, LINHA and HASH go through
        /// ToString and Int64.Parse, so a DBNull in any of them becomes an empty string and throws
        /// FormatException. REG and IND_MOV come back as empty strings rather than null when the
        /// column is DBNull.
        /// </summary>
        public static SpfRegB001 ParseSpfRegB001(DataRow row)
        {
            SpfRegB001 m = new SpfRegB001();            
            m.ID = Int64.Parse(row["ID"].ToString());
            m.ID_PAI = Int64.Parse(row["ID_PAI"].ToString());
            m.LINHA = Int64.Parse(row["LINHA"].ToString());
            m.HASH = Int64.Parse(row["HASH"].ToString());
            m.REG = row["REG"].ToString();
            m.IND_MOV = row["IND_MOV"].ToString();
            return m;
        }

        public static Int64 Incluir(SpfRegB001 _SpfRegB001)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    try
                    {
                        // The insert omits ID and lets the database assign it, and the SELECT in
                        // the same batch returns that key. CONVERT to bigint makes ExecuteScalar
                        // hand back a boxed Int64; without it, scope_identity() returns a numeric
                        // that arrives as Decimal and the cast below throws.
                        cmd.CommandText =
                        @"INSERT INTO [dbo].[SpfRegB001]
					(
						[dbo].[SpfRegB001].[ID_PAI],
						[dbo].[SpfRegB001].[LINHA],
						[dbo].[SpfRegB001].[HASH],
						[dbo].[SpfRegB001].[REG],
						[dbo].[SpfRegB001].[IND_MOV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_MOV
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB001.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB001.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB001.HASH;
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegB001.REG != null ? _SpfRegB001.REG : (Object)DBNull.Value;
                        // IND_MOV is declared as VarChar of length 1 and REG as length 4. A null
                        // property is sent as DBNull.
                        cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfRegB001.IND_MOV != null ? _SpfRegB001.IND_MOV : (Object)DBNull.Value;
                        Object resultado = cmd.ExecuteScalar();
                        // The generated key is only returned, and _SpfRegB001.ID keeps whatever
                        // value the caller set, 0 when built by the RegistroB001 constructor.
                        return (Int64)(resultado);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegB001]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no row has this ID, otherwise the first and only matching row parsed
        /// by ParseSpfRegB001.
        /// </summary>
        public static SpfRegB001 Ler(Int64 SpfRegB001ID)
        {
            SpfRegB001 m = new SpfRegB001();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegB001] WHERE [dbo].[SpfRegB001].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB001ID;
                    SqlDataAdapter ada = new SqlDataAdapter(cmd);
                    ada.Fill(ds);
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    m = ParseSpfRegB001(ds.Tables[0].Rows[0]);
                    return m;
                }
            }
        }

        /// <summary>
        /// Calls Ler first and returns false when the ID is not found, so a record with ID 0 never
        /// reaches the UPDATE unless a row with ID 0 exists. Every non-key column is overwritten,
        /// and null strings become NULL.
        /// </summary>
        public static Boolean Alterar(SpfRegB001 _SpfRegB001)
        {
            if (Ler(_SpfRegB001.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText =
                            @"UPDATE [dbo].[SpfRegB001]
					SET
						[dbo].[SpfRegB001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB001].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB001].[HASH] = @p_HASH,
						[dbo].[SpfRegB001].[REG] = @p_REG,
						[dbo].[SpfRegB001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfRegB001].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegB001.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB001.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB001.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB001.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegB001.REG != null ? _SpfRegB001.REG : (Object)DBNull.Value;
                            cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfRegB001.IND_MOV != null ? _SpfRegB001.IND_MOV : (Object)DBNull.Value;
                            int resultado = cmd.ExecuteNonQuery();
                            // Exactly one affected row means success. Zero, possible if the row
                            // vanished after the Ler check, gives false.
                            return (resultado == 1);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegB001]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The Ler check means a missing ID returns false without issuing the DELETE. Otherwise the
        /// result is true only when one row was deleted.
        /// </summary>
        public static Boolean Excluir(Int64 SpfRegB001ID)
        {
            if (Ler(SpfRegB001ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegB001] WHERE [dbo].[SpfRegB001].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB001ID;
                            int resultado = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return (resultado == 1);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegB001]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// whereOrder is concatenated after a space with no checks, e.g. "WHERE ID_PAI = 12 ORDER
        /// BY LINHA" filters by parent and sorts by line. Null returns all rows, and no matching
        /// rows gives an empty list, not null.
        /// </summary>
        public static List<SpfRegB001> LerTodos(String whereOrder = null)
        {
            List<SpfRegB001> m = new List<SpfRegB001>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                { 
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegB001]";
                    if (whereOrder != null)
                        cmd.CommandText = cmd.CommandText + " " + whereOrder;
                    SqlDataAdapter ada = new SqlDataAdapter(cmd);
                    ada.Fill(ds);
                    cmd.Connection.Close();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        var spp = ParseSpfRegB001(dr);
                        m.Add(spp);
                    }
                    return m;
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
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegB001]";
                    // SQL COUNT(*) returns int, so the unboxing cast to int matches the scalar's
                    // type.
                    int res = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return res;
                }
            }
        }
    }

    /// <summary>
    /// Holds one record with properties named exactly like the table columns, which lets
    /// ParseSpfRegB001 and the DAL parameters map it field by field.
    /// </summary>
    public class SpfRegB001
    {
        public Int64 ID
        {
            get;
            set;
        }

        public Int64 ID_PAI
        {
            get;
            set;
        }

        public Int64 LINHA
        {
            get;
            set;
        }

        public Int64 HASH
        {
            get;
            set;
        }

        public String REG
        {
            get;
            set;
        }

        public String IND_MOV
        {
            get;
            set;
        }
        public SpfRegB001()
        {
        }
        /// <summary>
        /// Builds a record from a parsed RegistroB001 ready for Incluir. ID is set to 0 because
        /// Incluir leaves that column to the database and returns the key instead of storing it on
        /// the object.
        /// </summary>
        public SpfRegB001(FiscalBr.EFDFiscal.BlocoB.RegistroB001 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // IND_MOV is taken from the parsed object.
            IND_MOV = Convert.ToString(spedObj.IndMov);
        }
    }
}
