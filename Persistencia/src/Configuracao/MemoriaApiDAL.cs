/*
 * Reads and maintains rows of the MemoriaApi table, each identified by the triple Tabela, Campo
 * and Categoria and carrying a Descricao and a Conteudo. Every public entry point opens its own
 * SqlConnection from RegraNegocio.Conexao. Incluir validates through Consistir, then checks
 * existence through Existe, then checks permission through PermissaoDAL.PodeOperar. Excluir checks
 * existence and then permission, while the single-item Alterar checks permission and then
 * validates inside a transaction. Each write delegates the SQL to an overload that takes a ready
 * SqlCommand and then writes a LoggDAL entry. Failures are rethrown as a new Exception whose
 * message is a prefix plus the caught message, so only the text of the original error travels
 * upward.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Util = Modelo._Util.Util;

namespace Persistencia.Configuracao
{
    public class MemoriaApiDAL
    {
        /// <summary>
        /// Looks the row up by its three key fields and copies every column back into memoria.
        /// Returns an empty string when found and a not-found message otherwise, leaving memoria
        /// untouched in that case. The top 1 limits the loop to at most one pass. Open sits outside
        /// the try, so a connection failure reaches the caller without the MemoriaApiDAL prefix.
        /// </summary>
        public static string Ler(MemoriaApi memoria)
        {
            string retorno = "";
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try
                {
                    string cmd = "select top 1 " +
                "      Tabela, " +
                  "    Campo, " +
                    "   Categoria, " +
                      "   Descricao, " +
                        "Conteudo " +
                " from MemoriaApi " +
                  "where Tabela = @Tabela " +
                  "and   Campo  = @Campo " +
                 "and   Categoria = @Categoria";
                    command.CommandText = cmd;
                    command.Parameters.Add(new SqlParameter("@Tabela", memoria.Tabela));
                    command.Parameters.Add(new SqlParameter("@Campo", memoria.Campo));
                    command.Parameters.Add(new SqlParameter("@Categoria", memoria.Categoria));
                    bool achou = false;
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            achou = true;
                            // A NULL column arrives here as an empty string, because
                            // DBNull.ToString returns an empty string.
                            memoria.Tabela = reader["Tabela"].ToString();
                            memoria.Campo = reader["Campo"].ToString();
                            memoria.Categoria = reader["Categoria"].ToString();
                            memoria.Descricao = reader["Descricao"].ToString();
                            memoria.Conteudo = reader["Conteudo"].ToString();
                        }

                    // Not-found is reported through the return value, not an exception, so a
                    // caller that ignores the result keeps the key fields it passed in and its
                    // other fields unchanged.
                    if (!achou)
                    {
                        retorno = "Não existe regra de negócio " + memoria.Tabela + "-" + memoria.Campo + "-" + memoria.Categoria;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("MemoriaApiDAL - Falha na leitura da memória da api. \n" + e.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns true when at least one row has the given key. For example, a count of 0 gives
        /// false, and any count of 1 or more keeps the initial true. The int cast matches the type
        /// SQL Server gives count(*).
        /// </summary>
        public static bool Existe(string tabela, string campo, string categoria)
        {
            bool retorno = true;
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try
                {
                    command.CommandText = "select count(*) from MemoriaApi where Tabela = @Tabela and Campo = @Campo and Categoria = @Categoria ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tabela", tabela));
                    command.Parameters.Add(new SqlParameter("@Campo", campo));
                    command.Parameters.Add(new SqlParameter("@Categoria", categoria));
                    var count = (int)command.ExecuteScalar();
                    if (count == 0)
                    {
                        retorno = false;
                    }
                    return retorno;
                }
                catch (Exception e)
                {
                    throw new Exception("MemoriaApiDAL - Falha em ver se existe de memoria api. \n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Returns only Conteudo for the key. It gives an empty string both when no row matches and
        /// when the column is NULL, so callers cannot tell those cases apart. If several rows
        /// matched, the last one read would win.
        /// </summary>
        public static string ObterConteudo(string tabela, string campo, string categoria)
        {
            string conteudo = "";
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try
                {
                    command.CommandText = "select Conteudo from MemoriaApi where Tabela = @Tabela and Campo = @Campo and Categoria = @Categoria ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tabela", tabela));
                    command.Parameters.Add(new SqlParameter("@Campo", campo));
                    command.Parameters.Add(new SqlParameter("@Categoria", categoria));
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            conteudo = reader["Conteudo"].ToString();
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("MemoriaApiDAL - Falha obter conteúdo de memoria api. \n" + e.Message);
                }
                return conteudo;
            }
        }

        /// <summary>
        /// Returns every row as a new MemoriaApi. With no ORDER BY, the order is whatever the
        /// server returns. An empty table gives an empty list, not null.
        /// </summary>
        public static List<MemoriaApi> ListarMemoria()
        {
            try
            {
                string cmd = "Select Tabela, Campo, Categoria, Descricao, Conteudo ";
                cmd += " from MemoriaApi ";
                List<MemoriaApi> lista = new List<MemoriaApi>();

                using (var con = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var command = con.CreateCommand())
                    {
                        command.Connection = con;
                        command.CommandText = cmd;
                        con.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader is null) return lista;
                            while (reader.Read())
                            {
                                MemoriaApi regra = new MemoriaApi();
                                regra.Tabela = reader["Tabela"].ToString();
                                regra.Campo = reader["Campo"].ToString();
                                regra.Categoria = reader["Categoria"].ToString();
                                regra.Descricao = reader["Descricao"].ToString();
                                regra.Conteudo = reader["Conteudo"].ToString();
                                lista.Add(regra);
                            }
                            return lista;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("MemoriaApiDAL - Erro ao executar método ListaRegra." + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// Validation runs first, so an invalid key is rejected before any database round trip.
        /// Existe then opens its own connection, and only after the permission check is a further
        /// connection opened for the insert. Returns an empty string on success, and every failure
        /// is thrown.
        /// </summary>
        public static string Incluir(MemoriaApi memoria)
        {
            string alerta = Consistir(memoria);
            if (!alerta.Equals(""))
            {
                throw new Exception("MemoriaApiDAL - Erros de consistência detectados. \n" + alerta);
            }
            if (Existe(memoria.Tabela, memoria.Campo, memoria.Categoria))
            {
                throw new Exception("MemoriaApiDAL  - Já existe o Memoria.");
            }

            if (!Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "INCL"))
            {
                throw new Exception("MemoriaApiDAL  - Operação negada.");
            }
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                con.Open();
                using (var command = con.CreateCommand())
                {
                    try
                    {
                        Incluir(memoria, command);
                        // The log entry is written only after the insert succeeds, keyed by Tabela
                        // alone. No transaction spans the two, so if logging throws, the inserted
                        // row remains while the caller still receives the wrapped exception.
                        Cadastro.LoggDAL.Incluir("MemoriaApi", memoria.Tabela, "INCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("BancoDAL - Falha na inclusão de banco. \n" + e.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Runs the insert on whatever connection and transaction the caller attached to command.
        /// Clearing Parameters first lets the same command be reused after another statement. It
        /// performs no validation, existence or permission check of its own.
        /// </summary>
        public static string Incluir(MemoriaApi memoria, SqlCommand command)
        {
            try
            {
                string cmd = "";
                cmd += " insert into MemoriaApi ( ";
                cmd += " Tabela, ";
                cmd += " Campo, ";
                cmd += " Categoria, ";
                cmd += " Descricao, ";
                cmd += " Conteudo  ";
                cmd += " ) Values ( ";
                cmd += " @Tabela, ";
                cmd += " @Campo, ";
                cmd += " @Categoria, ";
                cmd += " @Descricao, ";
                cmd += " @Conteudo ";
                cmd += " )";
                command.CommandText = cmd;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Tabela", memoria.Tabela));
                command.Parameters.Add(new SqlParameter("@Campo", memoria.Campo));
                command.Parameters.Add(new SqlParameter("@Categoria", memoria.Categoria));
                command.Parameters.Add(new SqlParameter("@Descricao", memoria.Descricao));
                command.Parameters.Add(new SqlParameter("@Conteudo", memoria.Conteudo));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("BancoDAL - Falha na inclusão interna de banco. \n" + e.Message);
            }
            return "";
        }



        /// <summary>
        /// Updates each item through the single-item Alterar, so every item gets its own
        /// connection, transaction and permission check, and one failure does not stop the rest.
        /// Returns an empty string when nothing failed, and otherwise the accumulated text with
        /// each failure numbered from 1. For example, a failure of the second of three items adds
        /// "Falha na edição da memmoria 2 ..." followed by its error message. A null or empty list
        /// returns a message instead of throwing.
        /// </summary>
        public static string Alterar(List<MemoriaApi> listaMemoria)
        {
            if (listaMemoria is null || listaMemoria.Count == 0) return "MemoriaApiDAL - memoriaApi nula ou sem valores.";

            string erro = "";
            int i = 0;
            while (i < listaMemoria.Count)
            {
                try
                {
                    Alterar(listaMemoria[i]);
                }
                catch (Exception e)
                {
                    erro += $"{Environment.NewLine}Falha na edição da memmoria {i + 1} {listaMemoria[i].Tabela} - {listaMemoria[i].Descricao}.{Environment.NewLine}{e.Message}";
                }
                i++;
            }

            // Items already committed stay committed even when later ones fail, so a non-empty
            // result means a partial update.
            erro = Util.StringVaziaNulaEmBranco(erro) ? "" : $"MemoriaApiDAL - Erros ao carregar lista de memoria API. {Environment.NewLine} {erro}.";

            return erro;
        }

        /// <summary>
        /// Validation runs inside the open transaction, so a validation failure disposes the
        /// transaction without committing. Permission is checked first, but there is no existence
        /// check here; an update that matches no row still commits and logs.
        /// </summary>
        public static void Alterar(MemoriaApi memoria)
        {
            if (!Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "ALTE"))
            {
                throw new Exception("MemoriaApiDAL  - Operação negada.");
            }
            string consistir = "";
            try
            {
                using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
                {
                    con.Open();
                    using (SqlTransaction transacao = con.BeginTransaction())
                    {
                        using (SqlCommand command = con.CreateCommand())
                        {
                            // SqlClient rejects a command on a connection with a pending local
                            // transaction unless that transaction is assigned to it, so this must
                            // precede the update.
                            command.Transaction = transacao;
                            consistir = Consistir(memoria);
                            if (!consistir.Equals(""))
                            {
                                throw new Exception("MemoriaApiDAL - Erros de consistência detectados. \n" + consistir);
                            }
                            Alterar(memoria, command);
                        }
                        transacao.Commit();
                        // Logging happens after Commit with an empty key, so a logging failure
                        // leaves the update in place while the outer catch still reports the whole
                        // operation as failed.
                        Cadastro.LoggDAL.Incluir("MemoriaApi", "", "ALTE", "");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("MemoriaApiDAL - Falha na edição de regra de negócio. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Changes only Descricao and Conteudo. The three key fields serve purely as the WHERE
        /// filter, so a key cannot be renamed through this path. Like the insert overload, it runs
        /// on the caller's command and transaction.
        /// </summary>
        public static string Alterar(MemoriaApi memoria, SqlCommand command)
        {
            try
            {
                string cmd = "";

                cmd = " update MemoriaAPI set ";
                cmd += " Descricao = @Descricao,  ";
                cmd += " Conteudo = @Conteudo  ";
                cmd += " where Tabela = @Tabela ";
                cmd += " and   Campo  = @Campo ";
                cmd += " and   Categoria = @Categoria ";
                command.CommandText = cmd;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Tabela", memoria.Tabela));
                command.Parameters.Add(new SqlParameter("@Campo", memoria.Campo));
                command.Parameters.Add(new SqlParameter("@Categoria", memoria.Categoria));
                command.Parameters.Add(new SqlParameter("@Descricao", memoria.Descricao));
                command.Parameters.Add(new SqlParameter("@Conteudo", memoria.Conteudo));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("MemoriaApiDAL - Falha na inclusão interna de banco. \n" + e.Message);
            }
            return "";
        }

        /// <summary>
        /// Checks existence before permission and does no field validation. The delete and the log
        /// entry run without a transaction, so a logging failure leaves the row deleted while an
        /// exception is still thrown. Returns an empty string on success.
        /// </summary>
        public static string Excluir(MemoriaApi memoria)
        {
            string alerta = "";

            if (!Existe(memoria.Tabela, memoria.Campo, memoria.Categoria))
            {
                throw new Exception("MemoriaApiDAL  - Não existe a Memoria.");
            }
            if (!Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "EXCL"))
            {
                throw new Exception("BancoDAL - Operação negada.");
            }
            using (var con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        Excluir(memoria, command);
                        Cadastro.LoggDAL.Incluir("MemoriaApi", memoria.Tabela, "EXCL", "");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("BancoDAL - Falha na exclusão de banco com código " + memoria.Tabela.Trim() + "\n" + e.Message);
                    }
                    return alerta;
                }
            }
        }

        /// <summary>
        /// Deletes every row matching all three key fields, using the caller's command and whatever
        /// transaction it carries.
        /// </summary>
        public static string Excluir(MemoriaApi memoria, SqlCommand command)
        {
            string alert = "";
            try
            {
                string cmd = "delete from MemoriaApi ";
                cmd += " where Tabela = @Tabela ";
                cmd += " and   Campo  = @Campo ";
                cmd += " and   Categoria = @Categoria ";
                command.CommandText = cmd;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Tabela", memoria.Tabela));
                command.Parameters.Add(new SqlParameter("@Campo", memoria.Campo));
                command.Parameters.Add(new SqlParameter("@Categoria", memoria.Categoria));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("MemoriaApiDAL - Falha na exclusão interna de banco com código " + memoria.Tabela.Trim() + "\n" + e.Message);
            }
            return alert;
        }

        /// <summary>
        /// Concatenates the per-field messages, so the result is empty only when every checked
        /// field passes. Categoria and Descricao are not checked, and Conteudo always goes through
        /// the alfa rule via the "A" flag. Example: Tabela "ab c" with a valid Campo and Conteudo
        /// yields "Tabela inválido. ab c" plus a newline.
        /// </summary>
        public static string Consistir(MemoriaApi memoria)
        {
            string alerta = "";
            alerta += Consistir(memoria.Tabela, "Tabela");
            alerta += Consistir(memoria.Campo, "Campo");
            alerta += ConsistirConteudo("A", memoria.Conteudo);
            return alerta;
        }

        /// <summary>
        /// Passes when the trimmed value is 1 to 25 ASCII letters or digits and nothing else. For
        /// example, " Cliente01 " passes after trimming, while "ab c", "" and a 26-character value
        /// fail. The message shows the untrimmed value. A null value throws on Trim instead of
        /// producing a message.
        /// </summary>
        public static string Consistir(string x, string nomeCampo)
        {
            string mensagem = "";
            if (!Regex.IsMatch(x.Trim(), "(^[0-9A-Za-z]{1,25}$)"))
            {
                mensagem = nomeCampo + " inválido. " + x + Environment.NewLine;
            }
            return mensagem;
        }

        /// <summary>
        /// Any flag other than "N" selects the alfa check, so "A" and unknown flags behave the
        /// same. Each Util check signals failure by returning a non-empty string, which is replaced
        /// here by a single message. The numbers 8 and 250 are passed as each check's second
        /// argument.
        /// </summary>
        public static string ConsistirConteudo(string flag, string x)
        {
            string mensagem = "";
            if (flag.Equals("N"))
            {
                if (!Util.ConsistirNum(x, 8).Equals("")) mensagem = "Valor numérico inválido. " + x + Environment.NewLine;
            }
            else
            {
                if (!Util.ConsistirAlfaBranco(x, 250).Equals("")) mensagem = "Valor alfa inválido. " + x + Environment.NewLine;
            }
            return mensagem;
        }
    }
}
