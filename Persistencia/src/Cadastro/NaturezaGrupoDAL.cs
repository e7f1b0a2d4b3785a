/*
 * Reads, validates, inserts, updates, deletes and lists rows of the NaturezasGrupos table in SQL
 * Server, opening a new connection from RegraNegocio.Conexao in every method. The string-returning
 * methods share one convention: an empty string means success or that the group exists, and a
 * non-empty string carries validation messages or "Não Existe". Incluir, Alterar and Excluir run
 * the format checks (Consistir on the object, built from ConsistirCodigo and ConsistirNome) and
 * the existence check (Consistir on a code) first, and throw before writing when these fail. The
 * three-argument Alterar moves every Naturezas row from one group code to another and can delete
 * the old group in the same transaction.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;


namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and share no fields, so calls can come in any order; each call opens
    /// and disposes its own connection.
    /// </summary>
    public class NaturezaGrupoDAL
    {
        /// <summary>
        /// Looks up the group by grupo.Id and overwrites grupo in place with the stored Codigo and
        /// Nome. Returns "" when the group is found and "Não Existe" when it is not. After a miss,
        /// both Id and Nome are empty, so callers cannot reuse the searched code from the object.
        /// </summary>
        public static string Ler(NaturezaGrupo grupo)
        {
            string retorno = "";
            SqlDataReader reader = null;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = " select top 1 Codigo, Nome " +
                                          "   from NaturezasGrupos " +
                                          "   where Codigo = @Codigo ";
                    command.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));

                    reader = command.ExecuteReader();

                    // Cleared before reading so that a lookup with no matching row leaves the
                    // object empty instead of keeping the searched code; the Id check below
                    // depends on this.
                    grupo.Id = "";
                    grupo.Nome = "";

                    // "top 1" limits this loop to at most one pass.
                    while (reader.Read())
                    {
                        grupo.Id = reader["Codigo"].ToString();
                        grupo.Nome = reader["Nome"].ToString();
                    }
                    if (grupo.Id.Equals("")) {retorno = "Não Existe"; }
                }
                catch (Exception error)
                {
                    // Only errors after the connection has opened are wrapped here; a failure in
                    // Open above the try propagates with its own message.
                    throw new Exception("NaturezaGrupoDAL - Falha na leitura de grupo de natureza. \n" + error.Message);
                }
                finally
                {
                    if (reader != null) reader.Close();
                }
                return retorno;
            }
        }
        /// <summary>
        /// Checks whether a code exists without loading the row, by counting matching rows. Returns
        /// "" when at least one row matches and "Não Existe" when none does. The code is compared
        /// exactly as passed, with no trimming or case change.
        /// </summary>
        public static string Consistir(string codigo)
        {
            string retorno = "";
            SqlDataReader reader = null;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = "select count(*) from NaturezasGrupos where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    int x = (int)command.ExecuteScalar();
                    if (x == 0) { retorno = "Não Existe"; }
                }
                catch (Exception error)
                {
                    throw new Exception("NaturezaGrupoDAL - Falha na leitura rápida de grupo de natureza. \n" + error.Message);
                }
                finally
                {
                    if (reader != null) reader.Close();
                }
                return retorno;
            }
        }

        /// <summary>
        /// Inserts a new group and returns "" on success. Format errors throw with the collected
        /// messages. A code that already exists (the existence check returns "") also throws, so
        /// only codes not yet stored reach the insert.
        /// </summary>
        public static string Incluir(NaturezaGrupo grupo)
        {
            string erros = Consistir(grupo);
            if (!erros.Equals("")) { throw new Exception("NaturezaGrupoDAL - Erros detectados. \n" + erros); }
            if (Consistir(grupo.Id).Equals("")) { throw new Exception("NaturezaGrupoDAL - Não existe o grupo."); }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " insert into NaturezasGrupos " +
                                              "  (Codigo, " +
                                              "  Nome)" +
                                              "  Values" +
                                              " (@Codigo, " +
                                              " @Nome )";

                        command.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", grupo.Nome));
                        command.ExecuteNonQuery();
                        // The log entry is written only after the insert succeeds. An error from
                        // either call is rethrown with the inclusion message, and the two calls do
                        // not share a transaction.
                        LoggDAL.Incluir("NaturezaGrupo", grupo.Id, "INCL", "");
                    }
                    catch (Exception error)
                    {
                        throw new Exception("NaturezaGrupoDAL - Falha na inclusão de grupo de natureza. \n" + error.Message );
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Changes only the Nome of an existing group, because Codigo is the key in the where
        /// clause. Throws when validation fails or when the code is not found.
        /// </summary>
        public static string Alterar(NaturezaGrupo grupo)
        {
            string erros = Consistir(grupo);
            if (!erros.Equals("")) { throw new Exception("NaturezaGrupoDAL - Erros detectados. \n" + erros); }
            if (!Consistir(grupo.Id).Equals("")) { throw new Exception("NaturezaGrupoDAL - Não existe o grupo"); }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " update NaturezasGrupos set " +
                                              " Nome = @Nome " +
                                              " where Codigo = @Codigo ";
                        command.Connection = connection;
                        command.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", grupo.Nome));
                        command.ExecuteNonQuery();
                        // Unlike inclusion and exclusion, the alteration log passes the code as
                        // the last argument as well.
                        LoggDAL.Incluir("NaturezaGrupo", grupo.Id, "ALTE", grupo.Id);
                    }
                    catch (Exception error)
                    {
                        erros = "Falha";
                        throw new Exception("NaturezaGrupoDAL - Falha na alteração de grupo de natureza. \n" + error.Message);
                    }
                    return erros;
                }
            }
        }

        /// <summary>
        /// Reassigns every Naturezas row from group antiga to nova and, when excluir is true,
        /// deletes antiga from NaturezasGrupos. Only nova is validated, and this happens before it
        /// is uppercased, so a lowercase value such as "ab1" is rejected even though it would be
        /// stored as "AB1". Neither code is checked for existence.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir) 
        {
            string m = ConsistirCodigo(nova);
            if (!m.Equals("")) { throw new Exception("NaturezaGrupoDAL - Novo grupo inválido"); }

            using (SqlConnection c1 = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = c1.CreateCommand())
                {
                    c1.Open();             
                    command.Connection = c1;
                    // If any statement throws, Commit is never reached, and disposing the
                    // connection rolls back the open transaction. Naturezas and NaturezasGrupos
                    // therefore change together or not at all.
                    SqlTransaction trans = c1.BeginTransaction();
                    command.Transaction = trans;
                    try
                    {
                        command.CommandText = "update Naturezas set Grupo = @Nova where Grupo = @Antiga ";
                        command.Parameters.Clear();
                        // The new code is stored trimmed and uppercased, while antiga is only
                        // trimmed and keeps its case for the match.
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // The delete runs after the reassignment, so no operation types still
                        // point to antiga when its row is removed. The two statements run in one
                        // transaction.
                        if (excluir) 
                        {
                            command.CommandText = "delete from NaturezasGrupos where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }
                    catch (Exception error)
                    {
                        throw new Exception("NaturezaGrupoDAL - Falha na alteração global de grupos de natureza. \n" + error.Message);
                    }
                    // m is always empty here, because a non-empty validation result threw before
                    // the connection opened.
                    return m;
                }
            }
        }

        /// <summary>
        /// Deletes a group after confirming that its code exists and throws when it does not.
        /// Naturezas rows that still use the code are not changed by this method; the
        /// three-argument Alterar is the one that reassigns them.
        /// </summary>
        public static string Excluir(NaturezaGrupo local)
        {
            string erros = "";
            if (!Consistir(local.Id).Equals("")) { throw new Exception("NaturezaGrupoDAL - Não existe o grupo."); }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " delete from NaturezasGrupos where Codigo = @Codigo; ";
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Id));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("NaturezaGrupo", local.Id, "EXCL", "");
                    }
                    catch (Exception error)
                    {
                        throw new Exception("NaturezaGrupoDAL - Falha na exclusão de grupo de natureza. \n" + error.Message);
                    }
                    return erros;
                }
            }
        }

        /// <summary>
        /// Collects every format error for the object instead of stopping at the first one. Each
        /// checker returns "" or one message line, and the results are concatenated. Example: Id
        /// "abc" with a valid Nome yields only "Código inválido. abc" followed by a newline.
        /// </summary>
        public static string Consistir(NaturezaGrupo local)
        {
            string m = ""; 
            m += ConsistirCodigo(local.Id); 
            m += ConsistirNome(local.Nome);
            return m;    
        }
        public static string ConsistirCodigo(string codigo)
        {
            string m = "";
            // After trimming, the code must be 1 to 6 characters made of digits or uppercase A–Z.
            // "AB12" passes, while "ab12", "ABCDEFG" and a blank code fail. A null code throws
            // from Trim. The message echoes the input without trimming.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,6}$)")) { m = "Código inválido. " + codigo + Environment.NewLine; }
            return m;
        }
        /// <summary>
        /// Nome is judged by Util.ConsistirAlfa with 40; any non-empty result from it becomes one
        /// "Nome inválido." line that repeats the given value.
        /// </summary>
        public static string ConsistirNome(string x) { string m = ""; if (!Modelo._Util.Util.ConsistirAlfa(x, 40).Equals("")) m = "Nome inválido. " + x + Environment.NewLine; return m; }
        /// <summary>
        /// Returns every group as a new NaturezaGrupo, ordered by Codigo. An empty table yields an
        /// empty list rather than null.
        /// </summary>
        public static IList<NaturezaGrupo> GetTable()
        {
            IList<NaturezaGrupo> lista = new List<NaturezaGrupo>();          
            SqlDataReader reader = null;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string txtComando = "";
                    txtComando += " select  ";
                    txtComando += " Codigo,  ";
                    txtComando += " Nome  ";
                    txtComando += " from NaturezasGrupos ";
                    txtComando += " order by Codigo ";

                    command.CommandText = txtComando;
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        NaturezaGrupo x = new NaturezaGrupo();
                        x.Id = reader["Codigo"].ToString();
                        x.Nome = reader["Nome"].ToString();
                        lista.Add(x);
                    }
                }
                catch (Exception error)
                {
                    throw new Exception("NaturezaGrupoDAL - Falha na coleta de Naturezas Grupos. \n" + error.Message);
                }
                finally
                {
                    if (reader != null) reader.Close();
                }
                return lista;
            }
        }

        /// <summary>
        /// Returns a DataSet filled by PesquisaDAL.Pesquisar with the Nome and Codigo of all
        /// groups. The rows are ordered by Nome, unlike GetTable, which orders by code.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet x = new DataSet();
            string t = " select " +
                        " NaturezasGrupos.Nome as Nome,  " +
                        " NaturezasGrupos.Codigo as Codigo " +
                        " from NaturezasGrupos " +
                        " order by NaturezasGrupos.Nome " ;
               
            PesquisaDAL.Pesquisar(t, x, null);
            return x;
        }
    }
}
