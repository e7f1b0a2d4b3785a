/*
 * Maps rows of the SQL Server table dbo.SpfReg0000 to and from an object with one property per
 * column, and offers static insert, read, update, delete, list and count operations on that table.
 * Objects are built either from a FiscalBr Registro0000 plus a parent id, hash and line number
 * given by the caller, or from a DataRow through ParseSpfReg0000, which both read methods use.
 * Each database method opens and disposes its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao, so no connection or transaction is shared between
 * calls. Alterar and Excluir first call Ler to check that the row exists, which costs a separate
 * round trip.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// One table row: ID is the key assigned by the database, while ID_PAI, LINHA and HASH come
    /// from the caller rather than from the FiscalBr object.
    /// </summary>
    public class SpfReg0000
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public string REG { get; set; }
        public string COD_VER { get; set; }
        public string COD_FIN { get; set; }
        public DateTime? DT_INI { get; set; }
        public DateTime? DT_FIN { get; set; }
        public string NOME { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string UF { get; set; }
        public string IE { get; set; }
        public string COD_MUN { get; set; }
        public string IM { get; set; }
        public string SUFRAMA { get; set; }
        public string IND_PERFIL { get; set; }
        public string IND_ATIV { get; set; }

        /// <summary>
        /// Used by ParseSpfReg0000's object initializer; numbers start at 0 and strings and dates
        /// at null.
        /// </summary>
        public SpfReg0000() { }

        /// <summary>
        /// Copies each FiscalBr field through Convert.ToString, except the two dates, which are
        /// taken as they are; idPai, hash and linha are stored unchanged.
        /// </summary>
        public SpfReg0000(FiscalBr.EFDFiscal.Bloco0.Registro0000 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            // Zero marks an object not yet stored; Incluir never sends ID and instead returns the
            // value the database assigned.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_VER = Convert.ToString(spedObj.CodVer);
            COD_FIN = Convert.ToString(spedObj.CodFin);
            DT_INI = spedObj.DtIni;
            DT_FIN = spedObj.DtFin;
            NOME = Convert.ToString(spedObj.Nome);
            CNPJ = Convert.ToString(spedObj.Cnpj);
            CPF = Convert.ToString(spedObj.Cpf);
            UF = Convert.ToString(spedObj.Uf);
            IE = Convert.ToString(spedObj.Ie);
            COD_MUN = Convert.ToString(spedObj.CodMun);
            IM = Convert.ToString(spedObj.Im);
            SUFRAMA = Convert.ToString(spedObj.Suframa);
            IND_PERFIL = Convert.ToString(spedObj.IndPerfil);
            IND_ATIV = Convert.ToString(spedObj.IndAtiv);

        }
    }
    public class SpfReg0000DAL
    {
        /// <summary>
        /// The row must contain every column named here, or the DataRow indexer throws. Because
        /// DBNull.ToString() is empty, a NULL string column comes back as "" rather than null, and
        /// a NULL in ID, ID_PAI, LINHA or HASH makes Int64.Parse throw FormatException.
        /// </summary>
        public static SpfReg0000 ParseSpfReg0000(DataRow row)
        {
            DateTime? DAT_INI = null;
            // NULL is checked first because parsing the empty text of DBNull would throw;
            // otherwise the value goes to text and back through DateTime.Parse under the current
            // culture.
            if (row.IsNull("DT_INI") == false)
                DAT_INI = DateTime.Parse(row["DT_INI"].ToString());
            DateTime? DAT_FIN = null;
            if (row.IsNull("DT_FIN") == false)
                DAT_FIN = DateTime.Parse(row["DT_FIN"].ToString());

            SpfReg0000 o = new SpfReg0000()
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_VER = row["COD_VER"].ToString(),
                COD_FIN = row["COD_FIN"].ToString(),
                DT_INI = DAT_INI,
                DT_FIN = DAT_FIN,
                NOME = row["NOME"].ToString(),
                CNPJ = row["CNPJ"].ToString(),
                CPF = row["CPF"].ToString(),
                UF = row["UF"].ToString(),
                IE = row["IE"].ToString(),
                COD_MUN = row["COD_MUN"].ToString(),
                IM = row["IM"].ToString(),
                SUFRAMA = row["SUFRAMA"].ToString(),
                IND_PERFIL = row["IND_PERFIL"].ToString(),
                IND_ATIV = row["IND_ATIV"].ToString(),
            };

            return o;
        }

        /// <summary>
        /// Inserts every column but ID and returns the new ID from the trailing SELECT;
        /// scope_identity() yields a numeric value, so it is converted to bigint in SQL for the
        /// unboxing cast to Int64 to succeed.
        /// </summary>
        public static Int64 Incluir(SpfReg0000 _SpfReg0000)
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    // Opening happens outside the try, so a connection failure reaches the caller
                    // as the provider's own exception, not the wrapped one below.
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfReg0000]
					(
						[dbo].[SpfReg0000].[ID_PAI],
						[dbo].[SpfReg0000].[LINHA],
						[dbo].[SpfReg0000].[HASH],
						[dbo].[SpfReg0000].[REG],
						[dbo].[SpfReg0000].[COD_VER],
						[dbo].[SpfReg0000].[COD_FIN],
						[dbo].[SpfReg0000].[DT_INI],
						[dbo].[SpfReg0000].[DT_FIN],
						[dbo].[SpfReg0000].[NOME],
						[dbo].[SpfReg0000].[CNPJ],
						[dbo].[SpfReg0000].[CPF],
						[dbo].[SpfReg0000].[UF],
						[dbo].[SpfReg0000].[IE],
						[dbo].[SpfReg0000].[COD_MUN],
						[dbo].[SpfReg0000].[IM],
						[dbo].[SpfReg0000].[SUFRAMA],
						[dbo].[SpfReg0000].[IND_PERFIL],
						[dbo].[SpfReg0000].[IND_ATIV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_VER,
						@p_COD_FIN,
						@p_DT_INI,
						@p_DT_FIN,
						@p_NOME,
						@p_CNPJ,
						@p_CPF,
						@p_UF,
						@p_IE,
						@p_COD_MUN,
						@p_IM,
						@p_SUFRAMA,
						@p_IND_PERFIL,
						@p_IND_ATIV
					);
					SELECT CONVERT(bigint, scope_identity())";


                        // These three are non-nullable Int64 and are always sent as values; an
                        // unset 0 is stored as 0, not NULL.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0000.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0000.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0000.HASH;
                        // A null string becomes DBNull.Value so the column gets SQL NULL; the cast
                        // to object gives string and DBNull a common type for ??.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0000.REG ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_COD_VER", SqlDbType.VarChar, 3).Value = _SpfReg0000.COD_VER ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_COD_FIN", SqlDbType.VarChar, 1).Value = _SpfReg0000.COD_FIN ?? (object)DBNull.Value;
                        // Boxing a DateTime? with no value gives null, so ?? swaps in
                        // DBNull.Value: DT_INI = null sends NULL, while a set date is sent as
                        // SqlDbType.Date.
                        cmd.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = ((object)_SpfReg0000.DT_INI) ?? DBNull.Value;
                        cmd.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = ((object)_SpfReg0000.DT_FIN) ?? DBNull.Value;
                        cmd.Parameters.Add("@p_NOME", SqlDbType.VarChar, 100).Value = _SpfReg0000.NOME ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_CNPJ", SqlDbType.VarChar, 14).Value = _SpfReg0000.CNPJ ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_CPF", SqlDbType.VarChar, 11).Value = _SpfReg0000.CPF ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_UF", SqlDbType.VarChar, 2).Value = _SpfReg0000.UF ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_IE", SqlDbType.VarChar, 14).Value = _SpfReg0000.IE ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_COD_MUN", SqlDbType.VarChar, 7).Value = _SpfReg0000.COD_MUN ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_IM", SqlDbType.VarChar, 255).Value = _SpfReg0000.IM ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_SUFRAMA", SqlDbType.VarChar, 9).Value = _SpfReg0000.SUFRAMA ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_IND_PERFIL", SqlDbType.VarChar, 1).Value = _SpfReg0000.IND_PERFIL ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_IND_ATIV", SqlDbType.VarChar, 1).Value = _SpfReg0000.IND_ATIV ?? (object)DBNull.Value;
                        object identity = cmd.ExecuteScalar();
                        return (Int64)identity;
                    }
                    catch (Exception erro)
                    {
                        // Only the caught exception's message is kept; it is not attached as
                        // InnerException, so callers receive a plain Exception carrying this
                        // prefix plus that text.
                        throw new Exception(
                            "[dbo].[SpfReg0000]DAL - Falha na inclusão no banco. \n" + erro.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the row whose ID matches, or null when there is none.
        /// </summary>
        public static SpfReg0000 Ler(Int64 SpfReg0000ID)
        {
            SpfReg0000 o = new SpfReg0000();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0000] WHERE [dbo].[SpfReg0000].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0000ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    // The adapter has already buffered the rows into ds, so closing before parsing
                    // loses nothing; the using blocks would close it anyway.
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    o = ParseSpfReg0000(ds.Tables[0].Rows[0]);
                    return o;
                }
            }
        }
        /// <summary>
        /// Returns false when Ler finds no row with this ID; otherwise overwrites every column,
        /// writing NULL wherever the object holds null, and returns true only when exactly one row
        /// changed.
        /// </summary>
        public static bool Alterar(SpfReg0000 _SpfReg0000)
        {
            // Ler uses its own connection and its errors are not wrapped by the catch below; if
            // the row is deleted between this check and the UPDATE, the count is 0 and the result
            // is false.
            if (Ler(_SpfReg0000.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfReg0000]
					SET
						[dbo].[SpfReg0000].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0000].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0000].[HASH] = @p_HASH,
						[dbo].[SpfReg0000].[REG] = @p_REG,
						[dbo].[SpfReg0000].[COD_VER] = @p_COD_VER,
						[dbo].[SpfReg0000].[COD_FIN] = @p_COD_FIN,
						[dbo].[SpfReg0000].[DT_INI] = @p_DT_INI,
						[dbo].[SpfReg0000].[DT_FIN] = @p_DT_FIN,
						[dbo].[SpfReg0000].[NOME] = @p_NOME,
						[dbo].[SpfReg0000].[CNPJ] = @p_CNPJ,
						[dbo].[SpfReg0000].[CPF] = @p_CPF,
						[dbo].[SpfReg0000].[UF] = @p_UF,
						[dbo].[SpfReg0000].[IE] = @p_IE,
						[dbo].[SpfReg0000].[COD_MUN] = @p_COD_MUN,
						[dbo].[SpfReg0000].[IM] = @p_IM,
						[dbo].[SpfReg0000].[SUFRAMA] = @p_SUFRAMA,
						[dbo].[SpfReg0000].[IND_PERFIL] = @p_IND_PERFIL,
						[dbo].[SpfReg0000].[IND_ATIV] = @p_IND_ATIV
					WHERE [dbo].[SpfReg0000].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0000.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0000.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0000.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0000.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0000.REG ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_COD_VER", SqlDbType.VarChar, 3).Value = _SpfReg0000.COD_VER ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_COD_FIN", SqlDbType.VarChar, 1).Value = _SpfReg0000.COD_FIN ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = ((object)_SpfReg0000.DT_INI) ?? DBNull.Value;
                            cmd.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = ((object)_SpfReg0000.DT_FIN) ?? DBNull.Value;
                            cmd.Parameters.Add("@p_NOME", SqlDbType.VarChar, 100).Value = _SpfReg0000.NOME ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_CNPJ", SqlDbType.VarChar, 14).Value = _SpfReg0000.CNPJ ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_CPF", SqlDbType.VarChar, 11).Value = _SpfReg0000.CPF ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_UF", SqlDbType.VarChar, 2).Value = _SpfReg0000.UF ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_IE", SqlDbType.VarChar, 14).Value = _SpfReg0000.IE ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_COD_MUN", SqlDbType.VarChar, 7).Value = _SpfReg0000.COD_MUN ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_IM", SqlDbType.VarChar, 255).Value = _SpfReg0000.IM ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_SUFRAMA", SqlDbType.VarChar, 9).Value = _SpfReg0000.SUFRAMA ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_IND_PERFIL", SqlDbType.VarChar, 1).Value = _SpfReg0000.IND_PERFIL ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_IND_ATIV", SqlDbType.VarChar, 1).Value = _SpfReg0000.IND_ATIV ?? (object)DBNull.Value;
                            var retorno = cmd.ExecuteNonQuery();
                            return retorno == 1 ? true : false;
                        }
                        catch (Exception erro)
                        {
                            throw new Exception(
                                "[dbo].[SpfReg0000]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same existence check as Alterar, then deletes by ID; true only when exactly one row was
        /// removed, so a row that disappears between the check and the DELETE yields false.
        /// </summary>
        public static bool Excluir(Int64 SpfReg0000ID)
        {
            if (Ler(SpfReg0000ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = "DELETE FROM [dbo].[SpfReg0000] WHERE [dbo].[SpfReg0000].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0000ID;
                            var retorno = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return retorno == 1 ? true : false;
                        }
                        catch (Exception erro)
                        {
                            throw new Exception(
                                "[dbo].[SpfReg0000]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns every matching row as an object, or an empty list when none match.
        /// </summary>
        public static List<SpfReg0000> LerTodos(string whereOrder = null)
        {
            List<SpfReg0000> lista = new List<SpfReg0000>();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0000]";
                    // The text is appended verbatim after one space, so it must be complete SQL
                    // such as a WHERE and/or ORDER BY clause; for example "WHERE ID_PAI = 5 ORDER
                    // BY LINHA" gives SELECT * FROM [dbo].[SpfReg0000] WHERE ID_PAI = 5 ORDER BY
                    // LINHA.
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfReg0000(row));
                    }
                    return lista;
                }
            }
        }
        /// <summary>
        /// Counts all rows with no filter; COUNT(*) returns a SQL int, which is why the unboxing
        /// cast to Int32 works.
        /// </summary>
        public static Int32 LerCount()
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0000]";
                    var retorno = (Int32)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return retorno;
                }
            }
        }
    }
}
