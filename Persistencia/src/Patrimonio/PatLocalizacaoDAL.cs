/*
 * Persists PatLocalizacao objects in the PatLocalizacoes table, handling only the Codigo, Nome and
 * Observacao columns. Each method opens its own SqlConnection from the configured connection
 * string. Writes run field validation, then an existence check by Codigo, then the SQL, then an
 * audit entry through Cadastro.LoggDAL.Incluir. Validation methods return newline-terminated
 * messages, and write methods turn any message into an exception. Database errors are rethrown
 * with a class prefix plus the original message.
 */
using Modelo._Util;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Linq;

namespace Persistencia.Patrimonio
{
    public class PatLocalizacaoDAL
    {
        /// <summary>
        /// Copies the row matching localizacao.Id into the given object and returns an empty
        /// string. If no row matches, it returns a not-found message and leaves the object
        /// unchanged.
        /// </summary>
        public static string Ler(Modelo.Patrimonio.PatLocalizacao localizacao)
        {
            string mensagem = "";
            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "";
                    sql += " select top 1 ";
                    sql += " Codigo, ";
                    sql += " Nome, ";
                    sql += " Observacao ";
                    sql += " from PatLocalizacoes ";
                    sql += " where Codigo = @Codigo ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", localizacao.Id));

                    bool existeRegistro = false;
                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        // With top 1 the loop runs at most once; existeRegistro is what
                        // distinguishes a found row from a missing one.
                        while (reader.Read())
                        {
                            existeRegistro = true;
                            localizacao.Id = reader["Codigo"].ToString();
                            localizacao.Nome = reader["Nome"].ToString();
                            localizacao.Observacao = reader["Observacao"].ToString();
                        }
                    }
                    if (!existeRegistro)
                    {
                        mensagem = "Não existe a localização do patrimônio ";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PatLocalizacaoDAL - Falha na leitura de localização de patrimônio. \n" + ex.Message);
                }
                return mensagem;
            }
        }
        /// <summary>
        /// Returns an empty string when the code exists and a not-found message when count(*) gives
        /// zero. The write methods read the empty result as "exists".
        /// </summary>
        public static string Consistir(string codigo)
        {
            string mensagem = "";
            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "select count(*) from PatLocalizacoes where Codigo = @Codigo ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) is returned as an int by ExecuteScalar, so the cast does not fail
                    // for a successful query.
                    int quantidade = (int)sqlCommand.ExecuteScalar();
                    if (quantidade == 0) { mensagem = "Não existe o localização do patrimônio. "; }
                }
                catch (Exception ex)
                {
                    throw new Exception("PatLocalizacaoDAL - Falha na consistência rápida de localização do patrimônio. \n" + ex.Message);
                }
                finally
                {
                    if (sqlConnection != null) sqlConnection.Close();
                }
                return mensagem;
            }
        }
        /// <summary>
        /// Inserts a location only after Consistir(localização) passes and
        /// Consistir(localização.Id) reports the code as absent. If either check fails the method
        /// throws, so the only value it ever returns is an empty string.
        /// </summary>
        public static string Incluir(Modelo.Patrimonio.PatLocalizacao localização)
        {
            string mensagem = Consistir(localização);
            if (!mensagem.Equals("")) { throw new Exception("PatLocalizacaoDAL - Erros detectados.\n" + mensagem); }
            // An empty answer means a row with this code already exists.
            if (Consistir(localização.Id).Equals("")) { throw new Exception("PatLocalizacaoDAL - Já existe a localização do patrimônio. "); }

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        string sql = "";
                        sql += " insert into PatLocalizacoes ( ";
                        sql += " Codigo, ";
                        sql += " Nome, ";
                        sql += " Observacao ";
                        sql += " ) Values ( ";
                        sql += " @Codigo, ";
                        sql += " @Nome, ";
                        sql += " @Observacao ";
                        sql += " )";
                        sqlCommand.CommandText = sql;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", localização.Id));
                        sqlCommand.Parameters.Add(new SqlParameter("@Nome", localização.Nome));
                        sqlCommand.Parameters.Add(new SqlParameter("@Observacao", localização.Observacao));
                        sqlCommand.ExecuteNonQuery();

                        // The log call shares the try with the insert, so a logging error is
                        // reported as an inclusion failure after the row already exists.
                        Cadastro.LoggDAL.Incluir("PatLocalizacao", localização.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PatLocalizacaoDAL - Falha na inclusão de localização do patrimônio. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Updates Nome and Observacao for the row with localizacao.Id; Codigo is used only to find
        /// the row. The method throws when a field fails or the code is missing, so the returned
        /// mensagem is empty whenever it returns.
        /// </summary>
        public static string Alterar(Modelo.Patrimonio.PatLocalizacao localizacao)
        {
            string mensagem = Consistir(localizacao);
            if (!mensagem.Equals("")) { throw new Exception("PatLocalizacaoDAL - Erros detectados.\n" + mensagem); }
            if (!Consistir(localizacao.Id).Equals("")) { throw new Exception("PatLocalizacaoDAL - Não existe a localização do patrimônio. "); }

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        string sql = "";
                        sql += " update PatLocalizacoes set ";
                        sql += " Nome = @Nome, ";
                        sql += " Observacao = @Observacao ";
                        sql += " where Codigo = @Codigo ";
                        sqlCommand.CommandText = sql;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", localizacao.Id));
                        sqlCommand.Parameters.Add(new SqlParameter("@Nome", localizacao.Nome));
                        sqlCommand.Parameters.Add(new SqlParameter("@Observacao", localizacao.Observacao));
                        sqlCommand.ExecuteNonQuery();

                        Cadastro.LoggDAL.Incluir("PatLocalizacao", localizacao.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PatLocalizacaoDAL - Falha na alteração de localização do patrimônio. \n" + ex.Message);
                    }
                    return mensagem;
                }
            }
        }
        /// <summary>
        /// Deletes by Id after an existence check, without field validation. Whether a row was
        /// actually removed is not read back, and the result is always an empty string.
        /// </summary>
        public static string Excluir(Modelo.Patrimonio.PatLocalizacao localizacao)
        {
            string mensagem = "";
            if (!Consistir(localizacao.Id).Equals("")) { throw new Exception("PatLocalizacaoDAL - Não existe a localização do patrimônio."); }
            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        sqlCommand.CommandText = " delete from PatLocalizacoes where Codigo = @Codigo ";
                        sqlCommand.Parameters.Add(new SqlParameter("@Codigo", localizacao.Id));
                        sqlCommand.ExecuteNonQuery();

                        Cadastro.LoggDAL.Incluir("PatLocalizacao", localizacao.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        // The trimmed code goes into the message so the failed deletion can be
                        // traced to its record.
                        throw new Exception("PatLocalizacaoDAL - Falha na exclusão de localização do patrimônio com código " + localizacao.Id.Trim() + "\n" + ex.Message);
                    }

                    return mensagem;
                }
            }
        }
        /// <summary>
        /// Concatenates the three field checks; an empty result means all passed. Each failure adds
        /// one newline-ended line, so a bad code plus a bad name give two lines in that order.
        /// </summary>
        public static string Consistir(Modelo.Patrimonio.PatLocalizacao local)
        {
            string mensagem = "";
            mensagem += ConsistirId(local.Id);
            mensagem += ConsistirNome(local.Nome);
            mensagem += ConsistirObservacao(local.Observacao);
            return mensagem;
        }
        public static string ConsistirId(string codigo)
        {
            string mensagem = "";
            // The code is checked with 18 through Util.ConsistirAlfa, and the message repeats the
            // rejected value.
            if (Util.ConsistirAlfa(codigo, 18) != "") mensagem = "Código inválido. " + codigo + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirNome(string x)
        {
            string mensagem = "";
            if (Util.ConsistirAlfa(x, 40) != "") mensagem = "Nome invalido. " + x + Environment.NewLine;
            return mensagem;
        }
        public static string ConsistirObservacao(string x)
        {
            string mensagem = "";
            // Observacao goes through ConsistirAlfaBranco with 250, while Id and Nome use
            // ConsistirAlfa.
            if (Util.ConsistirAlfaBranco(x, 250) != "") mensagem = "Observação invalida. " + x + Environment.NewLine;
            return mensagem;
        }
        /// <summary>
        /// Returns every location ordered by Codigo as new objects, with values copied untrimmed,
        /// unlike the group list. An empty table gives an empty list, and any failure is rethrown
        /// as a collection error.
        /// </summary>
        public static IList<Modelo.Patrimonio.PatLocalizacao> GetTable()
        {
            IList<Modelo.Patrimonio.PatLocalizacao> localizacoes = new List<Modelo.Patrimonio.PatLocalizacao>();

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;

                try
                {
                    string sql = "";
                    sql += " select ";
                    sql += " Codigo, ";
                    sql += " Nome, ";
                    sql += " Observacao ";
                    sql += " from PatLocalizacoes ";
                    sql += " order by Codigo ";
                    sqlCommand.CommandText = sql;

                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Modelo.Patrimonio.PatLocalizacao localizacao = new Modelo.Patrimonio.PatLocalizacao();
                            localizacao.Id = reader["Codigo"].ToString();
                            localizacao.Nome = reader["Nome"].ToString();
                            localizacao.Observacao = reader["Observacao"].ToString();
                            localizacoes.Add(localizacao);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PatLocalizacaoDAL - Falha na coleta de localizações de patrimônio. \n" + ex.Message);
                }
                return localizacoes;
            }
        }
        /// <summary>
        /// Selects Nome and Codigo from PatLocalizacoes ordered by code and passes the query to
        /// Cadastro.PesquisaDAL.Pesquisar along with a new DataSet. That same DataSet is returned.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataSet = new DataSet();
            Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                "   Nome as Nome," +
                "   Codigo as Codigo " +
                " from PatLocalizacoes " +
                " order by Codigo ",
                dataSet, null);
            return dataSet;
        }
    }
}
