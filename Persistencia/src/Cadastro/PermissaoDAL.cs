/*
 * Reads and maintains the Permissoes table, where each row is keyed by a security rule and a
 * functionality and holds four S/N flags: Incluir, Alterar, Excluir and Acessar. Incluir and
 * Alterar run a fixed sequence before touching the table: Consistir validation, an existence check
 * through VerSeExiste, then an authorization check through PodeOperar, and after the SQL an audit
 * entry through LoggDAL. Excluir runs the same sequence without Consistir. PodeOperar itself reads
 * a Permissoes row through Ler using the session values in Modelo.Cadastro.Comum, so a single
 * write queries this table more than once. Each method opens its own connection from
 * RegraNegocio.Conexao, and failures are rethrown as a plain Exception that keeps only the
 * original message.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo._Util;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share nothing but the static session
    /// values read from Comum.
    /// </summary>
    public class PermissaoDAL
    {
        /// <summary>
        /// Fills the given Permissao in place from the row matching its CodRegraSeguranca and
        /// CodFuncionalidade; a missing row is reported through the returned text rather than by
        /// throwing.
        /// </summary>
        public static String Ler(Permissao permissao)
        {
            String msgReturn = "";
            using (SqlConnection qConn = new SqlConnection((Modelo.Configuracao.RegraNegocio.Conexao)))
            {
                // Open is outside the try, so a connection failure reaches the caller unwrapped,
                // without the PermissaoDAL prefix.
                qConn.Open();
                SqlCommand qCmd = qConn.CreateCommand();
                qCmd.Connection = qConn;
                try
                {
                    String qComando = "";
                    qComando = qComando + " select top 1 ";
                    qComando = qComando + " Regra, ";
                    qComando = qComando + " Funcionalidade, ";
                    qComando = qComando + " Incluir, ";
                    qComando = qComando + " Alterar, ";
                    qComando = qComando + " Excluir, ";
                    qComando = qComando + " Acessar ";
                    qComando = qComando + " from Permissoes ";
                    qComando = qComando + " where Regra  = @Regra ";
                    qComando = qComando + "   and Funcionalidade = @Funcionalidade ";
                    qCmd.CommandText = qComando;
                    qCmd.Parameters.Add(new SqlParameter("@Regra", permissao.CodRegraSeguranca));
                    qCmd.Parameters.Add(new SqlParameter("@Funcionalidade", permissao.CodFuncionalidade));
                    // All four flags are reset to N before the query, so when no row matches, the
                    // object ends up fully denied rather than keeping whatever flags it had
                    // before; PodeOperar relies on this.
                    permissao.Incluir = "N";
                    permissao.Alterar = "N";
                    permissao.Excluir = "N";
                    permissao.Acessar = "N";
                    Boolean existe = false;
                    using (SqlDataReader t = qCmd.ExecuteReader())
                    {
                        // With "top 1" this loop runs at most once.
                        while (t.Read())
                        {
                            existe = true;
                            // The key fields are overwritten with the stored values, which may
                            // differ from the passed ones, for example in trailing padding.
                            permissao.CodRegraSeguranca = t["Regra"].ToString();
                            permissao.CodFuncionalidade = t["Funcionalidade"].ToString();
                            permissao.Incluir = t["Incluir"].ToString();
                            permissao.Alterar = t["Alterar"].ToString();
                            permissao.Excluir = t["Excluir"].ToString();
                            permissao.Acessar = t["Acessar"].ToString();
                        }
                    }
                    if (!existe)
                    {
                        msgReturn = "Não existe a permissão. ";
                    }                   
                }
                catch (Exception ex)
                {
                    throw new Exception("PermissaoDAL - Falha na leitura de permissão. \n" + ex.Message);
                }
                return msgReturn;
            }
        }

        /// <summary>
        /// Sets the key fields on the caller's object before delegating, so the object is mutated
        /// even when no row exists.
        /// </summary>
        public static String Ler(String regra, String funcionalidade, Permissao permissao)
        {
            permissao.CodRegraSeguranca = regra;
            permissao.CodFuncionalidade = funcionalidade;
            String msgReturn = Ler(permissao);
            return msgReturn;
        }

        /// <summary>
        /// Returns true unless count(*) is zero for the trimmed rule and functionality; Ler does
        /// not trim its keys, so the two can disagree on values with surrounding spaces.
        /// </summary>
        public static Boolean VerSeExiste(String regra, String funcionalidade)
        {
            Boolean existe = true;
            using (SqlConnection qConn = new SqlConnection((Modelo.Configuracao.RegraNegocio.Conexao)))
            {
                qConn.Open();
                SqlCommand qCmd = qConn.CreateCommand();
                qCmd.Connection = qConn;
                try
                {
                    qCmd.CommandText = "select count(*) from Permissoes where Regra = @Regra " +
                            " and Funcionalidade = @Funcionalidade ";
                    qCmd.Parameters.Clear();
                    // Trim runs inside the try, so a null regra or funcionalidade surfaces as the
                    // wrapped "Falha em ver se existe" exception.
                    qCmd.Parameters.Add(new SqlParameter("@Regra", regra.Trim()));
                    qCmd.Parameters.Add(new SqlParameter("@Funcionalidade", funcionalidade.Trim()));
                    // count(*) comes back as an int from SQL Server, so the direct cast matches
                    // the scalar's type.
                    int z = (int)qCmd.ExecuteScalar();
                    if (z == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PermissaoDAL - Falha em ver se existe de permissão. \n" + ex.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Always returns an empty string on success; every failure, including validation, is
        /// thrown rather than returned.
        /// </summary>
        public static String Incluir(Permissao permissao)
        {
            String msgErro = "";
            msgErro = Consistir(permissao);
            if (!(msgErro.Equals("")))
            {
                throw new Exception("PermissaoDAL - Erros detectados. \n" +
                    msgErro);
            }
            // The existence check and the insert use separate connections.
            if (VerSeExiste(permissao.CodRegraSeguranca, permissao.CodFuncionalidade))
            {
                throw new Exception("PermissaoDAL - Já existe a permissão.");
            }
            // Authorization is checked for the session's own rule (Comum.RegraSeguranca) against
            // the functionality "Permissoes", not for the rule being inserted.
            if (!(PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Permissoes", "INCL")))
            {
                throw new Exception("PermissaoDAL - Operação negada.");
            }
            using (SqlConnection qConn = new SqlConnection((Modelo.Configuracao.RegraNegocio.Conexao)))
            {
                using (SqlCommand qCmd = qConn.CreateCommand())
                {
                    qConn.Open();
                    try
                    {
                        String qComando = "";
                        qComando = qComando + " insert into Permissoes ( ";
                        qComando = qComando + " Regra, ";
                        qComando = qComando + " Funcionalidade, ";
                        qComando = qComando + " Incluir, ";
                        qComando = qComando + " Alterar, ";
                        qComando = qComando + " Excluir, ";
                        qComando = qComando + " Acessar ";
                        qComando = qComando + " ) values ( ";
                        qComando = qComando + " @Regra, ";
                        qComando = qComando + " @Funcionalidade, ";
                        qComando = qComando + " @Incluir, ";
                        qComando = qComando + " @Alterar, ";
                        qComando = qComando + " @Excluir, ";
                        qComando = qComando + " @Acessar ";
                        qComando = qComando + ")";
                        qCmd.CommandText = qComando;
                        qCmd.Parameters.Add(new SqlParameter("@Regra", permissao.CodRegraSeguranca));
                        qCmd.Parameters.Add(new SqlParameter("@Funcionalidade", permissao.CodFuncionalidade));
                        qCmd.Parameters.Add(new SqlParameter("@Incluir", permissao.Incluir));
                        qCmd.Parameters.Add(new SqlParameter("@Alterar", permissao.Alterar));
                        qCmd.Parameters.Add(new SqlParameter("@Excluir", permissao.Excluir));
                        qCmd.Parameters.Add(new SqlParameter("@Acessar", permissao.Acessar));
                        qCmd.ExecuteNonQuery();

                        // The log call sits inside the same try as the insert, so a logging
                        // failure is reported as "Falha na inclusão" even though the row has
                        // already been inserted and is not removed here.
                        LoggDAL.Incluir("Permissao",
                            permissao.CodRegraSeguranca + " " + permissao.CodFuncionalidade,
                            "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PermissaoDAL - Falha na inclusão de permissão. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Only the four flags are changed; rule and functionality serve purely as the WHERE key,
        /// so a permission cannot be re-keyed through this method.
        /// </summary>
        public static String Alterar(Permissao permissao)
        {
            String msgErro = "";
            msgErro = Consistir(permissao);
            if (!(msgErro.Equals("")))
            {
                throw new Exception("PermissaoDAL - Erros detectados. \n" +
                    msgErro);
            }
            if (!(VerSeExiste(permissao.CodRegraSeguranca, permissao.CodFuncionalidade)))
            {
                throw new Exception("PermissaoDAL - Não existe a permissão.");
            }
            if (!(PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Permissoes", "ALTE")))
            {
                throw new Exception("PermissaoDAL - Operação negada.");
            }
            using (SqlConnection qConn = new SqlConnection((Modelo.Configuracao.RegraNegocio.Conexao)))
            {
                using (SqlCommand qCmd = qConn.CreateCommand())
                {
                    qConn.Open();
                    try
                    {
                        String qComando = "";
                        qComando = qComando + " update Permissoes set ";
                        qComando = qComando + " Incluir = @Incluir, ";
                        qComando = qComando + " Alterar = @Alterar, ";
                        qComando = qComando + " Excluir = @Excluir, ";
                        qComando = qComando + " Acessar = @Acessar ";
                        qComando = qComando + " where Regra = @Regra ";
                        qComando = qComando + "   and Funcionalidade = @Funcionalidade ";
                        qCmd.CommandText = qComando;
                        qCmd.Connection = qConn;
                        qCmd.Parameters.Add(new SqlParameter("@Regra", permissao.CodRegraSeguranca));
                        qCmd.Parameters.Add(new SqlParameter("@Funcionalidade", permissao.CodFuncionalidade));
                        qCmd.Parameters.Add(new SqlParameter("@Incluir", permissao.Incluir));
                        qCmd.Parameters.Add(new SqlParameter("@Alterar", permissao.Alterar));
                        qCmd.Parameters.Add(new SqlParameter("@Excluir", permissao.Excluir));
                        qCmd.Parameters.Add(new SqlParameter("@Acessar", permissao.Acessar));
                        qCmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Permissao",
                            permissao.CodRegraSeguranca + " " + permissao.CodFuncionalidade,
                            "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PermissaoDAL - Falha na alteração de permissão. \n" + ex.Message);
                    }
                    // msgErro is necessarily empty here, because a non-empty value would already
                    // have been thrown above.
                    return msgErro;
                }
            }
        }

        /// <summary>
        /// Unlike Incluir and Alterar, no Consistir runs first, so a row can be deleted even if its
        /// stored flags would fail validation.
        /// </summary>
        public static String Excluir(Permissao permissao)
        {
            String msgErro = "";
            if (!(VerSeExiste(permissao.CodRegraSeguranca, permissao.CodFuncionalidade)))
            {
                throw new Exception("PermissaoDAL - Não existe a permissão.");
            }
            if (!(PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Permissoes", "EXCL")))
            {
                throw new Exception("PermissaoDAL - Operação negada.");
            }
            using (SqlConnection qConn = new SqlConnection((Modelo.Configuracao.RegraNegocio.Conexao)))
            {
                using (SqlCommand qCmd = qConn.CreateCommand())
                {
                    qConn.Open();
                    try
                    {
                        qCmd.CommandText = " delete from Permissoes where Regra = @Regra and Funcionalidade = @Funcionalidade ";
                        qCmd.Parameters.Add(new SqlParameter("@Regra", permissao.CodRegraSeguranca));
                        qCmd.Parameters.Add(new SqlParameter("@Funcionalidade", permissao.CodFuncionalidade));
                        qCmd.ExecuteNonQuery();
                        // As in Incluir, a log failure is wrapped as an exclusion failure after
                        // the delete has already executed.
                        LoggDAL.Incluir("Permissao",
                            permissao.CodRegraSeguranca + " " + permissao.CodFuncionalidade,
                            "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PermissãoDAL - Falha na exclusão de permissão. \n" + ex.Message);
                    }
                    return msgErro;
                }
            }
        }

        // CONSISTIR
        public static String Consistir(Permissao permissao)
        {
            // Concatenates every check's message, so the caller receives all problems at once;
            // each non-empty message ends with a newline, and an empty result means valid.
            String msgErro = "";
            msgErro = msgErro + ConsistirRegra(permissao.CodRegraSeguranca);
            msgErro = msgErro + ConsistirFuncionalidade(permissao.CodFuncionalidade);
            // The same check is applied to each of the four flags in turn, so one bad flag adds
            // one line naming its value.
            msgErro = msgErro + ConsistirOperacao(permissao.Incluir);
            msgErro = msgErro + ConsistirOperacao(permissao.Alterar);
            msgErro = msgErro + ConsistirOperacao(permissao.Excluir);
            msgErro = msgErro + ConsistirOperacao(permissao.Acessar);
            return msgErro;
        }

        public static String ConsistirRegra(String x)
        {
            String msgErro = "";
            // Validity of the rule is decided by the rule table, so ConsistirRegra costs a
            // database round trip on every Consistir call.
            if (!(Persistencia.Configuracao.RegraSegurancaDAL.VerSeExiste(x)))
            {
                msgErro = "Regra de segurança inválida. " + x + System.Environment.NewLine;
            }
            return msgErro;
        }

        public static String ConsistirFuncionalidade(String x)
        {
            // Accepts any value, so a functionality code is never rejected by Consistir.
            String msgErro = "";
            return msgErro;
        }

        public static String ConsistirOperacao(String x)
        {
            String msgErro = "";
            // The value is passed through Util.LimparCaracteres before the pattern test, and the
            // message shows the value as it is after that call.
            x = Util.LimparCaracteres(x);
            // IsMatch with "S|N" succeeds when an S or an N occurs anywhere in the cleaned text.
            if (!(System.Text.RegularExpressions.Regex.IsMatch(x.ToString(), "S|N")))
            {
                msgErro = "Permissão S/N inválida. " + x + System.Environment.NewLine;
            }
            return msgErro;
        }

        /// <summary>
        /// Returns true only when none of the four flags equals "S" exactly. Example: all four "N"
        /// gives true; Acessar "S" with the rest "N" gives false. The comparison is case-sensitive,
        /// so a lowercase "s" counts as not granted.
        /// </summary>
        public static Boolean Bloqueado(Permissao permissao)
        {
            Boolean bloqueado = false;
            if ((permissao.Incluir != "S")
                && (permissao.Alterar != "S")
                && (permissao.Excluir != "S")
                && (permissao.Acessar != "S"))
            {
                bloqueado = true;
            }
            return bloqueado;
        }

        /// <summary>
        /// A UsuarioLiberacao of "T" short-circuits to true without reading the table. Otherwise
        /// the answer comes from a fresh Permissao filled by Ler.
        /// </summary>
        public static Boolean PodeOperar(String regra, String funcionalidade, String operacao)
        {
            if (Modelo.Cadastro.Comum.UsuarioLiberacao == "T")
            {
                return true;
            }
            Permissao permissao = new Permissao();
            // Ler's return message is ignored: when no row exists the flags stay at N, so every
            // operation is denied.
            Ler(regra, funcionalidade, permissao);
            // Operation codes are matched exactly. Any code other than INCL, ALTE or EXCL, for
            // example "CONS" or a lowercase "incl", falls to the Acessar flag.
            switch (operacao)
            {
                case "INCL": return permissao.Incluir == "S";
                case "ALTE": return permissao.Alterar == "S";
                case "EXCL": return permissao.Excluir == "S";
                default: return permissao.Acessar == "S";
            }
        }

        /// <summary>
        /// Returns every permission row for the given rule, in the order the database supplies
        /// them; the list is empty, not null, when the rule has none.
        /// </summary>
        public static List<Permissao> GetTable(RegraSeguranca regra)
        {
            List<Permissao> lista = new List<Permissao>();
            // Unlike the other methods, this one manages the connection by hand instead of with
            // using, which is why the finally below closes the reader and the connection
            // explicitly.
            SqlConnection qConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao);
            SqlDataReader qDados = null;
            try
            {
                qConn.Open();
                SqlCommand qCmd = new SqlCommand();
                String qComando = "";
                qComando = qComando + " select ";
                qComando = qComando + " Regra, ";
                qComando = qComando + " Funcionalidade, ";
                qComando = qComando + " Incluir, ";
                qComando = qComando + " Alterar, ";
                qComando = qComando + " Excluir, ";
                qComando = qComando + " Acessar ";
                qComando = qComando + " from Permissoes ";
                qComando = qComando + " where Regra = @Regra ";
                qCmd.CommandText = qComando;
                // regra.Codigo is trimmed inside the try, so a null Codigo is reported as a
                // wrapped "Falha na leitura para pesquisa" exception.
                qCmd.Parameters.Add(new SqlParameter("@Regra", regra.Codigo.Trim()));
                qCmd.Connection = qConn;
                qDados = qCmd.ExecuteReader();
                while (qDados.Read())
                {
                    // A new Permissao is created for each row so the list entries are independent
                    // objects.
                    Permissao permissao = new Permissao();
                    permissao.CodRegraSeguranca = qDados["Regra"].ToString();
                    permissao.CodFuncionalidade = qDados["Funcionalidade"].ToString();
                    permissao.Incluir = qDados["Incluir"].ToString();
                    permissao.Alterar = qDados["Alterar"].ToString();
                    permissao.Excluir = qDados["Excluir"].ToString();
                    permissao.Acessar = qDados["Acessar"].ToString();
                    lista.Add(permissao);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("PermissaoDAL - Falha na leitura para pesquisa de permissão. \n" +
                        ex.Message);
            }
            finally
            {
                // qDados stays null if Open or ExecuteReader failed, so the check avoids calling
                // Close on a reader that was never created.
                if (qDados != null)
                {
                    qDados.Close();
                }
                // Runs on both success and failure, after the reader is closed.
                qConn.Close();
            }
            return lista;
        }
    }
}
