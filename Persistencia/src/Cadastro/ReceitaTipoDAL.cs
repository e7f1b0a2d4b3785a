/*
 * Revenue types are validated and stored in table ReceitasTipos here. Each call opens its own
 * connection from RegraNegocio.Conexao and does not share state with other calls. Incluir and
 * Alterar run Consistir first and then VerSeExiste before writing, and Excluir runs only
 * VerSeExiste. After a write succeeds, each of them adds a LoggDAL entry tagged INCL, ALTE or
 * EXCL. For reads, Ler fills the object it is given, while GetTable and GetCombo return every row
 * with a "Nenhum" entry that has an empty code.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;


namespace Persistencia.Cadastro
{
    /// <summary>
    /// Data access for the revenue-type register, keyed by a text Codigo. Unlike QueryDAL, its
    /// write methods throw on validation or existence failures instead of returning messages.
    /// </summary>
    public class ReceitaTipoDAL
    {
        // ============================ Le ReceitaTipo ================================= //
        public static string Ler(ReceitaTipo tipo)
        {
            // The result is empty when a row is found and holds a message only on a miss, so
            // callers test for an empty string rather than catch an exception.
            string msg = "";

            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened outside the try block, so a failure to connect escapes
                // without the ReceitaTipoDAL prefix that the catch below adds.
                dbcon.Open();
                SqlCommand cmd = dbcon.CreateCommand();
                cmd.Connection = dbcon;
                try
                {
                    string cmdtxt = "";
                    // Each fragment begins and ends with a space, so the joined words stay apart
                    // and the text reads as valid SQL.
                    cmdtxt += " select top 1 ";
                    cmdtxt += " Codigo, ";
                    cmdtxt += " Nome ";
                    cmdtxt += " from ReceitasTipos ";
                    cmdtxt += " where Codigo = @Codigo ";

                    cmd.CommandText = cmdtxt;
                    // The code is sent untrimmed. When a row is found, tipo.Codigo is replaced by
                    // the trimmed value from the database, so the object can come back with a
                    // shorter code than it went in with.
                    cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                    bool existe = false;
                    using (SqlDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            // Codigo is the key, so the loop body runs at most once.
                            existe = true;
                            tipo.Codigo = rd["Codigo"].ToString().Trim();
                            tipo.Nome = rd["Nome"].ToString().Trim();
                        }
                    }
                    // On a miss, tipo keeps the values the caller set, and the message ends with
                    // the code exactly as it was passed.
                    if (!existe)
                    {
                        msg = "Não existe tipo de receita " + tipo.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ReceitaTipoDAL - Falha na leitura de tipo de receita. \n" + ex.Message);
                }
                return msg;
            }
        }
        // ============================ VerSeExiste ReceitaTipo ================================= //
        public static bool VerSeExiste(string codigo)
        {
            // The flag starts true and becomes false only when the count is zero. Any failure
            // throws, so this default is never returned unchecked.
            bool existe = true;
            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                dbcon.Open();
                SqlCommand cmd = dbcon.CreateCommand();
                cmd.Connection = dbcon;
                try
                {
                    string cmdtxt = "select count(*) from ReceitasTipos where Codigo = @Codigo ";
                    cmd.CommandText = cmdtxt;
                    cmd.Parameters.Clear();
                    // The code is passed as given, without Trim. Incluir and Alterar store and
                    // match the trimmed code, so a code with padding may be reported missing here.
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    int cnt = (int)cmd.ExecuteScalar();
                    if (cnt == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ReceitaTipoDAL - Falha em ver se existe de tipo de receita. \n" + ex.Message);
                }
                return existe;
            }
        }
        // ============================ Inclui ReceitaTipo ================================= //
        public static string Incluir(ReceitaTipo tipo)
        {
            // Validation runs before any database access. A code or name that Consistir rejects
            // therefore never reaches VerSeExiste or the insert, and all messages arrive together
            // in a single exception.
            string msg = Consistir(tipo);
            if (!msg.Equals(""))
            {
                throw new Exception("ReceitaTipoDAL - Erros detectados. \n" + msg);
            }
            // This checks the untrimmed code, while the insert writes the trimmed one.
            if (VerSeExiste(tipo.Codigo))
            {
                throw new Exception("ReceitaTipoDAL - Já existe o tipo.");
            }

            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = dbcon.CreateCommand())
                {
                    // Here Open sits inside the using blocks but still outside the try block, so
                    // connection errors also propagate unwrapped.
                    dbcon.Open();
                    try
                    {
                        string cmdtxt = "";
                        cmdtxt += " insert into ReceitasTipos ( ";
                        cmdtxt += " Codigo, ";
                        cmdtxt += " Nome ";
                        cmdtxt += " ) Values ( ";
                        cmdtxt += " @Codigo, ";
                        cmdtxt += " @Nome ";
                        cmdtxt += " )";

                        cmd.CommandText = cmdtxt;
                        cmd.Parameters.Clear();
                        // Both values are trimmed before storage. Because of this, Ler and
                        // GetTable also trim on read, and the stored code matches the trimmed
                        // form.
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome.Trim()));
                        cmd.ExecuteNonQuery();
                        // The log receives the code as passed, not trimmed.
                        LoggDAL.Incluir("ReceitaTipo", tipo.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ReceitaTipoDAL - Falha na inclusão de tipo de receita. \n" + ex.Message);
                    }
                    // Success always returns an empty string, and every failure path throws, so
                    // callers see either "" or an exception.
                    return "";
                }
            }
        }
        // ============================ Altera ReceitaTipo ================================= //
        public static string Alterar(ReceitaTipo tipo)
        {
            string msg = Consistir(tipo);
            if (!msg.Equals(""))
            {
                throw new Exception("ReceitaTipoDAL - Erros detectados. \n" + msg);
            }
            // This existence check uses the untrimmed code, while the update below matches on the
            // trimmed one.
            if (!VerSeExiste(tipo.Codigo))
            {
                throw new Exception("ReceitaTipoDAL - Não existe o tipo.");
            }
            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = dbcon.CreateCommand())
                {
                    dbcon.Open();
                    try
                    {
                        string cmdtxt = "";
                        // Only Nome is updated. Codigo identifies the row and cannot be changed
                        // through this method.
                        cmdtxt += " update ReceitasTipos set ";
                        cmdtxt += " Nome = @Nome ";
                        cmdtxt += " where Codigo = @Codigo ";
                        cmd.CommandText = cmdtxt;
                        cmd.Connection = dbcon;
                        // The WHERE clause uses the trimmed code. For example, " AB1 " passes
                        // VerSeExiste only if a row stores the padded text, yet the update targets
                        // "AB1".
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Nome", tipo.Nome.Trim()));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("ReceitaTipo", tipo.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ReceitaTipoDAL - Falha na alteração de tipo de receita. \n" + ex.Message);
                    }
                    // Reaching this point means Consistir returned an empty string, so the result
                    // here is always empty.
                    return msg;
                }
            }
        }

        // ============================ Excluir ReceitaTipo ================================= //
        public static string Excluir(ReceitaTipo tipo)
        {
            string msg = "";
            // Excluir skips Consistir, so deletion depends only on whether the untrimmed code is
            // found.
            if (!VerSeExiste(tipo.Codigo))
            {
                throw new Exception("ReceitaTipoDAL - Não existe o tipo.");
            }
            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = dbcon.CreateCommand())
                {
                    dbcon.Open();
                    try
                    {
                        string cmdtxt = " delete from ReceitasTipos where Codigo = @Codigo ";
                        cmd.CommandText = cmdtxt;
                        // The delete uses the untrimmed code, the same value that VerSeExiste just
                        // checked.
                        cmd.Parameters.Add(new SqlParameter("@Codigo", tipo.Codigo));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("ReceitaTipo", tipo.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        // Only this error message trims the code. The log call above passes it as
                        // given.
                        throw new Exception("ReceitaTipoDAL - Falha na exclusão de tipo de receita com código " + tipo.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        // ============================ Consistir ReceitaTipo ================================= //
        public static string Consistir(ReceitaTipo local)
        {
            // Each helper's message ends with a newline. A bad code and a bad name together
            // produce two lines, and an empty result means both checks passed.
            string msg = "";
            msg += ConsistirCodigo(local.Codigo);
            msg += ConsistirNome(local.Nome);
            return msg;
        }
        // ============================ Consistir Código ================================= //
        public static string ConsistirCodigo(string codigo)
        {
            string msg = "";
            // Trimming happens before the match, so surrounding spaces do not cause a rejection. A
            // null code throws.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Za-z]{1,10}$)"))
            {
                // For example, " ab12 " passes after trimming, "AB-1" fails because of the hyphen,
                // and "12345678901" fails because it has 11 characters. The message shows the
                // value untrimmed.
                msg = "Código inválido. " + codigo + System.Environment.NewLine;
            }
            return msg;
        }
        // ============================ Consistir Nome ================================= //
        public static string ConsistirNome(string x)
        {
            string msg = "";
            // The name is limited to 40 by ConsistirAlfa.
            if (!Util.ConsistirAlfa(x, 40).Equals(""))
                msg = "Nome invalido. " + x + System.Environment.NewLine;
            // An empty string means the name passed. Otherwise the message includes the rejected
            // text.
            return msg;
        }


        // ============================ Coleta ReceitaTipo ================================= //
        public static IList<ReceitaTipo> GetTable()
        {
            // The list always holds the placeholder plus one entry per row, so an empty table
            // still yields a list with one element.
            IList<ReceitaTipo> ret = new List<ReceitaTipo>();

            using (SqlConnection dbcon = new SqlConnection(RegraNegocio.Conexao))
            {
                // As in Ler, Open sits outside the try block, so a connection failure escapes
                // without the ReceitaTipoDAL prefix.
                dbcon.Open();
                SqlCommand cmd = dbcon.CreateCommand();
                cmd.Connection = dbcon;
                try
                {
                    // The placeholder is added first so it stays at index 0 ahead of the ordered
                    // rows.
                    ret.Add(new ReceitaTipo() { Codigo = "", Nome = "Nenhum" });
                    string cmdtxt = "";
                    cmdtxt += " select  ";
                    cmdtxt += " Codigo,  ";
                    cmdtxt += " Nome  ";
                    cmdtxt += " from ReceitasTipos ";
                    // Rows are ordered by code, so after the placeholder at index 0 they follow
                    // the table's key order.
                    cmdtxt += " order by Codigo ";

                    cmd.CommandText = cmdtxt;
                    using (SqlDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            // Both fields are trimmed, which matches how Incluir and Alterar store
                            // them.
                            ret.Add(new ReceitaTipo()
                            {
                                Codigo = rd["Codigo"].ToString().Trim(),
                                Nome = rd["Nome"].ToString().Trim(),
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading is rethrown with the prefix, and the partial list
                    // is discarded.
                    throw new Exception("ReceitaTipoDAL - Falha na coleta de tipos de receita. \n" + ex.Message);
                }
                return ret;
            }
        }
        // ================ Combo Dataset ================ //
        public static DataSet GetCombo()
        {
            // The select list puts Nome first and Codigo second, so ORDER BY 2 sorts by Codigo and
            // places the empty-coded "Nenhum" ahead of the alphanumeric codes.
            DataSet ds = new DataSet();
            // TOP 1 over ReceitasTipos yields the placeholder only when the table has at least one
            // row, so an empty table returns no rows at all, unlike GetTable. UNION also removes
            // duplicate rows.
            string cmdtxt = " select " +
                            "   Nome as Nome, " +
                            "   Codigo as Codigo " +
                            " from ReceitasTipos " +
                            " union " +
                            " select " +
                            " top 1 " +
                            "   'Nenhum' as Nome, " +
                            "   '' as Codigo " +
                            " from ReceitasTipos " +
                            " order by 2 ";

            // PesquisaDAL.Pesquisar fills ds with the result set. Unlike GetTable, the values here
            // are not trimmed in the SQL or in code.
            PesquisaDAL.Pesquisar(cmdtxt, ds, null);
            return ds;
        }
    }
}
