/*
 * Reads and writes rows of the VariantesTipos table, where each row holds a code and a name. Each
 * method opens its own SqlConnection from RegraNegocio.Conexao and runs one parameterized
 * statement. Incluir and Alterar first validate the entity through Consistir and then call Existe
 * on a separate connection before the write runs on a third. Each write records an action code
 * (INCL, ALTE or EXCL) through LoggDAL.Incluir once its statement has run. Errors raised inside
 * the try blocks are rethrown as a plain Exception whose message is the class name, a description
 * and the original message.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public class CliforSecundarioTipoDAL
    {
        /// <summary>
        /// Fills the passed object in place from the row whose Codigo matches tipo.Codigo. It
        /// returns "" when a row was found, or a not-found message otherwise. A failure in
        /// conn.Open happens before the try block, so it reaches the caller without the wrapping
        /// message.
        /// </summary>
        public static string Ler(Modelo.Cadastro.CliforSecundarioTipo tipo)
        {
            string nErro = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    string sql;
                    sql = "select top 1 \r\n";
                    sql += "   Codigo, \r\n";
                    sql += "   Nome \r\n";
                    sql += " from VariantesTipos \r\n";
                    sql += "where Codigo = @Codigo ";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                    // Records whether the reader produced a row; because of top 1 the loop runs at
                    // most once.
                    bool bExiste = false;
                    using (SqlDataReader rsPesquise = cmd.ExecuteReader())
                    { while (rsPesquise.Read())
                        {
                            bExiste = true;
                            // Unlike GetTable, values are trimmed here, so a padded "A " comes
                            // back as "A".
                            tipo.Codigo = rsPesquise["Codigo"].ToString().Trim();
                            tipo.Nome = rsPesquise["Nome"].ToString().Trim();
                        }
                    }
                    if (!bExiste)
                    {
                        // When no row matches, tipo keeps the caller's values and the message
                        // carries the code that was searched for.
                        nErro = "Não existe tipo de clifor secundário " + tipo.Codigo;
                    }
 
                }
                catch (Exception x)
                {
                    // Callers get only the original message text inside a new generic Exception;
                    // the original exception type is not kept.
                    throw new Exception("CliforSecundarioTipoDAL - Falha na leitura de tipó de clifor secundário. \n" + x.Message);
                }
                return nErro;
            }
        }

        /// <summary>
        /// Returns false only when count(*) is zero; a count of 1 or more gives true.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool bRetorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    cmd.CommandText = "select count(*) from VariantesTipos where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // SQL Server returns count(*) as int, so the unboxing cast matches the
                    // scalar's type.
                    int nExiste = (int)cmd.ExecuteScalar();
                    if (nExiste == 0)
                    {
                        bRetorno = false;
                    }
                }
                catch (Exception x)
                {
                    throw new Exception("CliforSecundarioTipoDAL - Falha em ver se existe de tipo de clifor secundario. \n" + x.Message);
                }
                return bRetorno;
            }
        }

        /// <summary>
        /// Steps run in a fixed order: validate, reject a duplicate code, insert, then log. Every
        /// failure throws, so on success the returned string is always "".
        /// </summary>
        public static string Incluir(Modelo.Cadastro.CliforSecundarioTipo tipo)
        {
            // Consistir returns all validation messages joined together; any non-empty result
            // aborts before the database is touched.
            string nErro = Consistir(tipo);
            if (!nErro.Equals(""))
                throw new Exception("CliforSecundarioTipoDAL - Erros detectados. \n" + nErro);
            if (Existe(tipo.Codigo))
            {
                throw new Exception("CliforSecundarioTipoDAL - Já existe o tipo de clifor secundário.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string sqlInsert = "insert into VariantesTipos ( \r\n" +
                                "   Codigo, \r\n" +
                                "   Nome \r\n" +
                                ") Values ( \r\n" +
                                "   @Codigo, \r\n" +
                                "   @Nome \r\n" +
                                ")";
                        cmd.CommandText = sqlInsert;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome));
                        cmd.ExecuteNonQuery();
                        // The log entry is written only after ExecuteNonQuery succeeds. Because
                        // the call sits inside the try, a logging failure is reported as an
                        // inclusion failure even though the row has already been inserted.
                        LoggDAL.Incluir("CliforSecundarioTipo", tipo.Codigo, "INCL", "");
                    }
                    catch (Exception x)
                    {
                        throw new Exception("CliforSecundarioTipoDAL - Falha na inclusão de tipo de clifor secundário. \n" + x.Message);
                    }
                    return "";
                }

            }
        }

        /// <summary>
        /// Updates only Nome; Codigo is the key used to find the row and cannot be changed by this
        /// method. The same validation runs as in Incluir, and the code must already exist.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.CliforSecundarioTipo tipo)
        {
            string nErro = Consistir(tipo);
            if (!nErro.Equals(""))
                throw new Exception("CliforSecundarioTipoDAL - Erros detectados. \n" + nErro);
            if (!Existe(tipo.Codigo))
            {
                throw new Exception("CliforSecundarioTipoDAL - Não existe o tipo de clifor secundário.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string sql = "";
                        sql += " update VariantesTipos set ";
                        sql += " Nome = @Nome ";
                        sql += " where Codigo = @Codigo ";
                        cmd.CommandText = sql;
                        cmd.Connection = conn;
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome));
                        // A row that disappears between the Existe check and this update would
                        // affect zero rows without raising an error.
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("CliforSecundarioTipo", tipo.Codigo, "ALTE", "");
                    }
                    catch (Exception x)
                    {
                        throw new Exception("CliforSecundarioTipoDAL - Falha na alteração de tipo de clifor secundário. \n" + x.Message);
                    }
                    // nErro is "" at this point, because any non-empty value threw earlier.
                    return nErro;
                }
            }
        }

        /// <summary>
        /// Deletion skips Consistir, so any code that Existe finds can be removed, whatever its
        /// format.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.CliforSecundarioTipo tipo)
        {
            string nErro = "";
            if (!Existe(tipo.Codigo))
            {
                throw new Exception("CliforSecundarioTipoDAL - Não existe o tipo de clifor secundário.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        cmd.CommandText = " delete from VariantesTipos where Codigo = @Codigo ";
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("CliforSecundarioTipo", tipo.Codigo, "EXCL", "");
                    }
                    catch (Exception x)
                    {
                        // The message includes the trimmed code so that the failing row can be
                        // identified.
                        throw new Exception("CliforSecundarioTipoDAL - Falha na exclusão de tipo de clifor secundário com código " + tipo.Codigo.Trim() + "\n" + x.Message);
                    }
                    return nErro;
                }
            }
        }

        /// <summary>
        /// Concatenates the code and name messages, each ending with a newline. For example, code
        /// "ab" with a bad name yields two lines, and "" means the entity passed validation.
        /// </summary>
        public static string Consistir(CliforSecundarioTipo local)
        {
            string nErro = "";
            nErro += ConsistirCodigo(local.Codigo);
            nErro += ConsistirNome(local.Nome);
            return nErro;
        }

        public static string ConsistirCodigo(string codigo)
        {
            string nErro ="";
            // Accepts one digit or one uppercase ASCII letter. For example, "7" and "K" pass,
            // while "k", "10" and "" fail. Regex.IsMatch throws ArgumentNullException when the
            // code is null.
            if (!Regex.IsMatch(codigo, @"(^[0-9A-Z]{1,1}$)"))
            {
                nErro = "Código inválido. " + codigo + Environment.NewLine;
            }
            return nErro;
        }

        public static string ConsistirNome(string x)
        {
            string nErro = "";
            // Util.ConsistirAlfa is called with the value and 20, and any non-empty result counts
            // as invalid. Its own message is discarded and replaced by a fixed text followed by
            // the value.
            if (!Util.ConsistirAlfa(x, 20).Equals(""))
               nErro = "Nome invalido. " + x + Environment.NewLine;            
            return nErro;
        }

        /// <summary>
        /// Returns every row ordered by Codigo, with values kept untrimmed. An empty table gives an
        /// empty list rather than null.
        /// </summary>
        public static IList<CliforSecundarioTipo> GetTable()
        {
            IList<CliforSecundarioTipo> lista = new List<CliforSecundarioTipo>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome  ";
                    sql += " from VariantesTipos ";
                    sql += " order by Codigo ";
                    cmd.CommandText = sql; ;
                    using (SqlDataReader rsConsulta = cmd.ExecuteReader())
                    {
                        while (rsConsulta.Read())
                        {
                            Modelo.Cadastro.CliforSecundarioTipo tipo = new Modelo.Cadastro.CliforSecundarioTipo();
                            tipo.Codigo = rsConsulta["Codigo"].ToString();
                            tipo.Nome = rsConsulta["Nome"].ToString();
                            lista.Add(tipo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("CliforSecundarioTipoDAL - Falha na coleta de tipos de clifor secundário. \n" + ex.Message);
                }
                return lista;
            }

        }

        /// <summary>
        /// Columns are selected with Nome first and Codigo second, and rows are ordered by Codigo.
        /// The query is delegated to PesquisaDAL.Pesquisar with null as its third argument. This
        /// method has no try/catch, so errors propagate exactly as that call raises them.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            string nSql = " select " +
                "   Nome as Nome, " +
                "   Codigo as Codigo " +
                " from VariantesTipos " +
                " order by Codigo ";
            PesquisaDAL.Pesquisar(nSql,ds,null);
            return ds;
        }

        /// <summary>
        /// Returns the first Codigo in Codigo order, or "" when the table is empty. Unlike Ler, the
        /// value is not trimmed.
        /// </summary>
        public static string GetDefault()
        {
            string nRetorno = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    string sql;
                    sql = "";
                    sql += " select top 1 ";
                    sql += " Codigo, ";
                    sql += " Nome ";
                    sql += " from VariantesTipos ";
                    sql += " order by Codigo ";
                    cmd.CommandText = sql;
                    bool bExiste = false;
                    using (SqlDataReader rsPesquise = cmd.ExecuteReader())
                    {
                        while (rsPesquise.Read())
                        {
                            bExiste = true;
                            nRetorno = rsPesquise["Codigo"].ToString();
                        }
                    }
                    if (!bExiste)
                    {
                        nRetorno = "";
                    }

                }
                catch (Exception x)
                {
                    throw new Exception("CliforSecundarioTipoDAL - Falha na leitura de default de tipo de clifor secundário. \n" + x.Message);
                }
                return nRetorno;
            }
        }

    }
}
