/*
 * Reads, validates and writes rows of the Tributacoes table, keyed by Codigo, and supplies lists
 * for screens and combo boxes. Every method opens its own connection from RegraNegocio.Conexao, so
 * no state is shared between calls and no transaction spans more than one statement. Incluir and
 * Alterar first run Consistir and throw when it returns any text, then call SeExiste, and only
 * then write; Excluir only checks that the row exists. Each successful write is followed by an
 * entry through Cadastro.LoggDAL with the action INCL, ALTE or EXCL. Database errors are rethrown
 * as new exceptions that carry a class prefix and only the original message text.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Cofiguracao
{
    /// <summary>
    /// All members are static, so callers use the class without creating an instance.
    /// </summary>
    public class TributacaoDAL
    {
        /// <summary>
        /// Lê uma tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Ler(Modelo.Configuracao.Tributacao tributacao)
        {
            // Stays empty when the row is found; the caller treats an empty string as success and
            // any other text as "not found".
            string msg = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open runs before the try, so a connection failure reaches the caller as the
                // original exception, without the class prefix.
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string cmd = "";
                    cmd += " select top 1 ";
                    cmd += "    Codigo, ";
                    cmd += "    Nome ";
                    cmd += "  from Tributacoes ";
                    cmd += "  where Codigo = @Codigo ";
                    command.CommandText = cmd;

                    // The key is trimmed before the lookup, so " 01 " finds the row stored as
                    // "01"; a null Id throws here.
                    command.Parameters.Add(new SqlParameter("@Codigo", tributacao.Id.Trim()));

                    bool SeExiste = false;

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        // Because of top 1 the loop body runs at most once; on a hit it overwrites
                        // the passed object's Id and Nome with the stored values, which is how the
                        // result reaches the caller.
                        while (dr.Read())
                        {
                            SeExiste = true;
                            tributacao.Id = dr["Codigo"].ToString();
                            tributacao.Nome = dr["Nome"].ToString();
                        }
                    }

                    if (!SeExiste)
                    {
                        // The message carries the Id exactly as the caller passed it.
                        msg = "Não existe a tributação. " + tributacao.Id;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TributacaoDAL - Falha na leitura de tributação. \n" + ex.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Lê se exite uma tributação.
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public static bool SeExiste(String codigo)
        {
            // Starts as true and turns false only when the count is exactly zero.
            bool SeExiste = true;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = "select count(*) from Tributacoes where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    // The code is compared exactly as given; Incluir trims it before calling,
                    // while Alterar and Excluir pass it unchanged.
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // count(*) comes back from SQL Server as an int, which is why the direct cast
                    // to Int32 holds.
                    Int32 Conta = (Int32)command.ExecuteScalar();

                    if (Conta == 0)
                    {
                        SeExiste = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TributacaoDAL - Falha na leitura rápida de tributação. \n" + ex.Message);
                }

                return SeExiste;
            }
        }

        /// <summary>
        /// Inclui uma nova tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Incluir(Modelo.Configuracao.Tributacao tributacao)
        {
            // Consistir joins the messages of all failed checks, so one exception reports every
            // invalid field at once.
            string msg = Consistir(tributacao);
            if (!msg.Equals(""))
            {
                throw new Exception("TributacaoDAL - Erros detectados. \n" + msg);
            }

            // The existence check runs on a separate connection, so it and the insert below are
            // two independent statements.
            if (SeExiste(tributacao.Id.Trim()))
            {
                throw new Exception("TributacaoDAL - Já existe a tributação.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        // Opening inside the try means a connection failure is also wrapped with
                        // the inclusion message.
                        connection.Open();

                        string cmd = "";
                        cmd += " insert into Tributacoes ( ";
                        cmd += " Codigo, ";
                        cmd += " Nome ";
                        cmd += " ) values ( ";
                        cmd += " @Codigo, ";
                        cmd += " @Nome  ";
                        cmd += " ) ";
                        command.CommandText = cmd;

                        // Codigo is stored trimmed and in upper case; " AB " passes validation and
                        // is stored as "AB".
                        command.Parameters.Add(new SqlParameter("@Codigo", tributacao.Id.Trim().ToUpper()));
                        command.Parameters.Add(new SqlParameter("@Nome", tributacao.Nome));
                        command.ExecuteNonQuery();

                        // The log entry uses tributacao.Id as passed, before trimming and
                        // upper-casing.
                        Cadastro.LoggDAL.Incluir("Tributacao", tributacao.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TributacaoDAL - Falha na inclusão de tributação. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Altera uma nova tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Alterar(Modelo.Configuracao.Tributacao tributacao)
        {
            string msg = Consistir(tributacao);
            if (!msg.Equals(""))
            {
                throw new Exception("TributacaoDAL - Erros detectados. \n" + msg);
            }

            // Unlike Incluir, the Id is not trimmed here, so " 01" is looked up literally.
            if (!SeExiste(tributacao.Id))
            {
                throw new Exception("TributacaoDAL - Não existe a tributação.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();

                        string cmd = "";
                        cmd += " update Tributacoes set ";
                        cmd += " Nome = @Nome ";
                        cmd += " where Codigo = @Codigo ";
                        command.CommandText = cmd;
                        command.Connection = connection;

                        // Only Nome changes; Codigo is the row key and is matched in upper case
                        // but not trimmed.
                        command.Parameters.Add(new SqlParameter("@Codigo", tributacao.Id.ToUpper()));
                        command.Parameters.Add(new SqlParameter("@Nome", tributacao.Nome));
                        command.ExecuteNonQuery();

                        Cadastro.LoggDAL.Incluir("Tributacao", tributacao.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TributacaoDAL - Falha na alteração de tributação. \n" + ex.Message);
                    }

                    // Always empty at this point, since a non-empty validation result has already
                    // thrown.
                    return msg;
                }
            }
        }

        /// <summary>
        /// Exclui uma tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Excluir(Modelo.Configuracao.Tributacao tributacao)
        {
            string msg = "";

            // No Consistir call here: deletion needs only an existing code.
            if (!SeExiste(tributacao.Id))
            {
                throw new Exception("TributacaoDAL - Não existe a tributação.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {

                    try
                    {
                        connection.Open();
                        command.CommandText = " delete from Tributacoes where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", tributacao.Id));
                        command.ExecuteNonQuery();

                        Cadastro.LoggDAL.Incluir("Tributacao", tributacao.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TributacaoDAL - Falha na exclusão de tributação. \n" + ex.Message);
                    }

                    return msg;
                }
            }
        }

        /// <summary>
        /// Consiste uma tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Consistir(Modelo.Configuracao.Tributacao tributacao)
        {
            string msg = "";

            // Each check returns empty text or one line ending in a newline, so an empty result
            // means both fields are valid, and a bad code plus a bad name give two lines.
            msg += ConsistirCodigo(tributacao.Id);
            msg += ConsistirNome(tributacao.Nome);

            return msg;
        }

        /// <summary>
        /// Consiste o código.
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public static string ConsistirCodigo(string codigo)
        {
            string msg = "";

            // The trimmed input must be 1 to 16 characters, each a digit or an upper-case letter A
            // to Z: "ICMS18" passes, while "icms", "" and any 17-character code fail; a null code
            // throws.
            if (!(Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)")))
            {
                msg = "Código inválido. " + codigo + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Consiste o nome.
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public static string ConsistirNome(String Nome)
        {
            string msg = "";
            // The cleaned name is used only for the check and the message; the object keeps its
            // original Nome, and that is what gets written.
            Nome = Modelo._Util.Util.LimparCaracteres(Nome);
            // ConsistirAlfa signals a problem by returning non-empty text; 40 is passed to it as
            // the limit.
            if (!Modelo._Util.Util.ConsistirAlfa(Nome, 40).Equals("")) msg = "Nome inválido. " + Nome + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Retorna uma coleção de tributações.
        /// </summary>
        /// <returns></returns>
        public static IList<Tributacao> GetTable()
        {
            // Starts empty, so a table with no rows yields an empty list rather than null.
            IList<Tributacao> lista = new List<Tributacao>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string cmd = "";
                    cmd += " select  ";
                    cmd += " Codigo,  ";
                    cmd += " Nome  ";
                    cmd += " from Tributacoes ";
                    // Rows come back sorted by Codigo, and each one becomes a new Tributacao
                    // object.
                    cmd += " order by Codigo ";
                    command.CommandText = cmd;

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Tributacao tributacao = new Tributacao();
                            tributacao.Id = dr["Codigo"].ToString();
                            tributacao.Nome = dr["Nome"].ToString();
                            lista.Add(tributacao);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TributacaoDAL - Falha na coleta de Tributações. \n" + ex.Message);
                }

                return lista;
            }
        }

        /// <summary>
        /// Retorna um dataset para combo
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();

            // The display column joins the right-trimmed name and code as Nome [Codigo]: name
            // "Normal  " with code "01" shows as "Normal [01]", while the Codigo column carries
            // the key itself.
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
            "   (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome," +
            "   Codigo as Codigo " +
            " from Tributacoes " +
            " order by Codigo ", ds);

            return ds;
        }
    }
}
