/*
 * Reads, validates, inserts, updates and deletes rows of the WMSTiposEnderecos table, where each
 * row is a code and a name, and also returns those rows as a list or as a DataSet for combo boxes.
 * Every method is static and opens its own SqlConnection from RegraNegocio.Conexao, so calls share
 * no state. The write methods run local validation (Consistir) first, then database checks
 * (VerSeExiste and, for deletion, references), then the permission check, and only then execute
 * SQL and log through LoggDAL. Failures are thrown as plain Exception objects whose message starts
 * with the class name, with the inner message appended.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Cadastro;

namespace Persistencia.WMS
{
    public class WMSTipoEnderecoDAL
    {
        /// <summary>
        /// Loads the row whose Codigo equals tipo.Codigo into the same object and returns true.
        /// When no row matches, it returns false and leaves tipo unchanged. Because the query uses
        /// top 1, the loop body runs at most once.
        /// </summary>
        public static bool Ler(Modelo.WMS.WMSTipoEndereco tipo)
        {
            bool retorno = true;
            // Declared outside the try so the finally block can close the reader even when
            // ExecuteReader or a column read throws.
            SqlDataReader dr = null;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open sits before the try, so a connection failure reaches the caller as is,
                // without the class prefix.
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string cSql = "";
                    cSql += " select top 1 ";
                    cSql += " Codigo, ";
                    cSql += " Nome ";
                    cSql += " from WMSTiposEnderecos ";
                    cSql += " where Codigo = @Codigo ";
                    cmd.CommandText = cSql;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                    dr = cmd.ExecuteReader();
                    Boolean bExites = false;
                    while (dr.Read())
                    {
                        bExites = true;
                        tipo.Codigo = dr["Codigo"].ToString();
                        tipo.Nome = dr["Nome"].ToString();
                    }
                    if (!bExites)
                    {
                        retorno = false;
                    }

                    return retorno;
                }

                catch (Exception ex)
                {
                    // Only the original message text is carried over. The caught exception is not
                    // attached as InnerException, so its type and stack trace do not reach the
                    // caller.
                    throw new Exception("WMSTipoEnderecoDAL - Falha na leitura de tipo de endereço. \n" + ex.Message);
                }

                finally
                {
                    if (dr != null)
                        dr.Close();
                }
            }
        }

        /// <summary>
        /// Returns true when one or more rows have the given code, and false only for a count of 0.
        /// SQL Server returns count(*) as int, which is why the direct cast of the ExecuteScalar
        /// result works.
        /// </summary>
        public static bool VerSeExiste(string codigo)
        {
            bool retorno = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = "select count(*) from WMSTiposEnderecos where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    int unidades = (int)cmd.ExecuteScalar();
                    if (unidades == 0)
                    {
                        retorno = false;
                    }
                    return retorno;
                }

                catch (Exception ex)
                {
                    throw new Exception("WMSTipoEnderecoDAL - Falha na leitura rápida de banco. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Inserts a new type and returns "" on success. Every failure is reported by throwing,
        /// never through the return value. Format errors are caught without a database call, the
        /// duplicate check costs one query, and permission is checked before any write.
        /// </summary>
        public static String Incluir(Modelo.WMS.WMSTipoEndereco tipo)
        {
            // Consistir returns "" when the record is valid, otherwise one or more
            // newline-terminated messages, which are appended under the header line.
            String retorno = Consistir(tipo);
            if (!retorno.Equals(""))
            {
                throw new Exception("WMSTipoEnderecoDAL - Erros detectados.\n" + retorno);
            }

            // Validation trims the code, but this lookup and the insert use tipo.Codigo as given,
            // so " A1" passes ConsistirCodigo and is then searched for and stored with its leading
            // space.
            if (VerSeExiste(tipo.Codigo))
            {
                throw new Exception("WMSTipoEnderecoDAL - Já existe o tipo.");
            }

            // The same action code is passed to the permission check and to the log entry: "INCL"
            // here, "ALTE" in Alterar and "EXCL" in Excluir.
            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "INCL"))
            {
                throw new Exception("WMSTipoEnderecoDAL - Operação negada.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    try
                    {
                        // Unlike in Alterar and Excluir, Open is inside the try, so a connection
                        // failure here is reported with the inclusion message.
                        cn.Open();
                        string cSql = "";
                        cSql += " insert into WMSTiposEnderecos ( ";
                        cSql += " Codigo, ";
                        cSql += " Nome ";
                        cSql += " ) Values ( ";
                        cSql += " @Codigo, ";
                        cSql += " @Nome ";
                        cSql += " )";

                        cmd.CommandText = cSql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome));

                        cmd.ExecuteNonQuery();
                        // Runs only after ExecuteNonQuery returned, so a rejected insert is never
                        // logged. An exception from the log call itself is caught below and
                        // reported as an inclusion failure, although the row has already been
                        // written.
                        LoggDAL.Incluir("WMSTipoEndereco", tipo.Codigo, "INCL", "");

                    }

                    catch (Exception ex)
                    {
                        throw new Exception("WMSTipoEnderecoDAL - Falha na inclusão de tipo. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Rewrites the name of an existing type, with Codigo as the key. The method returns
        /// retorno, which is "" at that point because any validation message would already have
        /// thrown.
        /// </summary>
        public static String Alterar(Modelo.WMS.WMSTipoEndereco tipo)
        {
            String retorno = Consistir(tipo);
            if (!retorno.Equals(""))
            {
                throw new Exception("WMSTipoEnderecoDAL - Erros detectados.\n" + retorno);
            }

            // A missing code is an error here, the reverse of the duplicate check in Incluir.
            if (!VerSeExiste(tipo.Codigo))
            {
                throw new Exception("WMSTipoEnderecoDAL - Tipo não existe.");
            }

            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "ALTE"))
            {
                throw new Exception("WMSTipoEnderecoDAL - Operação negada.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string cSql = "";
                        // Only Nome is set. The affected-row count from ExecuteNonQuery is not
                        // checked, so the call returns normally whether or not the statement
                        // matched a row.
                        cSql += " update WMSTiposEnderecos set ";
                        cSql += " Nome = @Nome ";
                        cSql += " where Codigo = @Codigo ";

                        cmd.CommandText = cSql;
                        cmd.Connection = cn;
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome));

                        cmd.ExecuteNonQuery();

                        LoggDAL.Incluir("WMSTipoEndereco", tipo.Codigo, "ALTE", "");

                    }

                    catch (Exception ex)
                    {
                        throw new Exception("WMSTipoEnderecoDAL - Falha na alteração de banco. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Deletes a type after three checks in this order: the code exists,
        /// UtilPersistencia.PodeExcluir reports that no reference blocks it, and the user holds the
        /// "EXCL" permission. Returns "" on success.
        /// </summary>
        public static String Excluir(Modelo.WMS.WMSTipoEndereco tipo)
        {
            String retorno = "";

            if (!VerSeExiste(tipo.Codigo))
            {
                throw new Exception("WMSTipoEnderecoDAL - Não existe o tipo.");
            }

            // The table name is passed exactly as it is written in the SQL, together with the code
            // and a null third argument.
            if (!Persistencia._Util.UtilPersistencia.PodeExcluir("WMSTiposEnderecos", tipo.Codigo, null))
            {
                throw new Exception("WMSTipoEnderecoDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }

            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "EXCL"))
            {
                throw new Exception("WMSTipoEnderecoDAL - Operação negada.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        cmd.CommandText = " delete from WMSTiposEnderecos where Codigo = @Codigo ";

                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));

                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("WMSTipoEndereco", tipo.Codigo, "EXCL", "");

                    }

                    catch (Exception ex)
                    {
                        throw new Exception("WMSTipoEnderecoDAL - Falha na exclusão de tipo com código " + tipo.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Runs both field checks and joins their messages, so a record with a bad code and a bad
        /// name yields two lines. An empty result means the record is valid.
        /// </summary>
        public static String Consistir(Modelo.WMS.WMSTipoEndereco tipo)
        {
            String retorno = "";
            retorno += ConsistirCodigo(tipo.Codigo);
            retorno += ConsistirNome(tipo.Nome);

            return retorno;
        }

        /// <summary>
        /// After trimming, the code must be 1 to 16 ASCII letters or digits. "AB12" and " AB12 "
        /// pass, while "AB-12", "Ç1", "" and any 17-character code fail. The message repeats the
        /// untrimmed input. A null code throws from Trim instead of returning a message.
        /// </summary>
        public static String ConsistirCodigo(String codigo)
        {
            String retorno = "";
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Za-z]{1,16}$)"))
            {
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa(x, 40) counts as a failure. Its text is
        /// replaced by a fixed message followed by the name itself.
        /// </summary>
        public static String ConsistirNome(String x)
        {
            String retorno = "";
            if (! Util.ConsistirAlfa(x, 40).Equals("")) retorno = "Nome invalido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Builds a new model object for every row, ordered by Codigo. An empty table gives an
        /// empty list, not null.
        /// </summary>
        public static IList<Modelo.WMS.WMSTipoEndereco> GetTable()
        {
            IList<Modelo.WMS.WMSTipoEndereco> tipos = new List<Modelo.WMS.WMSTipoEndereco>();
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string cSql = "";
                    cSql += " select  ";
                    cSql += " Codigo,  ";
                    cSql += " Nome  ";
                    cSql += " from WMSTiposEnderecos ";
                    cSql += " order by Codigo ";
                    cmd.CommandText = cSql;
                    dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        Modelo.WMS.WMSTipoEndereco tipo = new Modelo.WMS.WMSTipoEndereco();
                        tipo.Codigo = dr["Codigo"].ToString();
                        tipo.Nome = dr["Nome"].ToString();
                        tipos.Add(tipo);
                    }
                    return tipos;
                }

                catch (Exception ex)
                {
                    throw new Exception("WMSTipoEnderecoDAL - Falha na coleta de tipos. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// PesquisaDAL.Pesquisar fills the new DataSet with columns Nome and Codigo sorted by code,
        /// and the filled DataSet is handed back to the caller.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataset = new DataSet();
            PesquisaDAL.Pesquisar(" select   " +
                                  " Nome as Nome,   " +
                                  " Codigo as Codigo " +
                                  " from WMSTiposEnderecos " +
                                  " order by Codigo ", dataset, null);
            return dataset;
        }

        /// <summary>
        /// Runs the same query and returns the same column layout as GetCombo.
        /// </summary>
        public static DataSet GetCombo2()
        {
            DataSet dataset = new DataSet();
            PesquisaDAL.Pesquisar(" select   " +
                                  " Nome as Nome,   " +
                                  " Codigo as Codigo " +
                                  " from WMSTiposEnderecos " +
                                  " order by Codigo ", dataset, null);
            return dataset;
        }
    }
}
