/*
 * Maintains the Origens table of Codigo and Nome records: looking one up into a caller's object,
 * checking existence, listing, and including, altering or deleting with a LoggDAL entry. Incluir
 * and Alterar run Consistir and then Existe before writing, throwing before any write when either
 * fails. A second Alterar overload moves every Pedidos and ChatNegociacoes reference from one code
 * to another inside a transaction and can then delete the old code. Database methods other than
 * the two-argument Ler and GetCombo open their own connection from RegraNegocio.Conexao.
 */
namespace Persistencia.Configuracao
{
    using Microsoft.Data.SqlClient;
    using Modelo.Configuracao;
    using Persistencia.Cadastro;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text.RegularExpressions;
    using Modelo._Util;
    using System.Runtime.CompilerServices;

    public class OrigemDAL
    {

        /// <summary>
        /// Looks up origem.Codigo and, when found, fills origem.Nome and rewrites Codigo from the
        /// database, returning an empty string; when not found it returns a message naming the code
        /// and leaves the object untouched. Database errors are thrown, not returned.
        /// </summary>
        public static string Ler(Origem origem)
        {

            string erro = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string sql = "";
                    sql += " select top 1 ";
                    sql += " Codigo, ";
                    sql += " Nome ";
                    sql += " from Origens ";
                    sql += " where Codigo = @Codigo ";

                    command.CommandText = sql;
                    command.Parameters.Add(new SqlParameter("@Codigo", origem.Codigo));
                    bool temRegistros = false;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Codigo is the lookup key and top 1 limits the reader to one row, so the
                        // loop body runs at most once and temRegistros records whether it ran.
                        while (reader.Read())
                        {
                            temRegistros = true;
                            origem.Codigo = reader["Codigo"].ToString();
                            origem.Nome = reader["Nome"].ToString();
                        }
                    }
                    if (!temRegistros)
                    {
                        erro = "Não existe origem. " + origem.Codigo;
                    }
                }
                catch (Exception error)
                {
                    throw new Exception("OrigemDAL - Falha na leitura de Origem. \n" + error.Message);
                }

                return erro;

            }


        }



        public static string Ler(Origem origem, SqlCommand command)
        {

            string erro = "";

            try
            {
                string sql = "";
                sql += " select top 1 ";
                sql += " Codigo, ";
                sql += " Nome ";
                sql += " from Origens ";
                sql += " where Codigo = @Codigo ";

                command.CommandText = sql;
                command.Parameters.Add(new SqlParameter("@Codigo", origem.Codigo));
                bool temRegistros = false;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        temRegistros = true;
                        origem.Codigo = reader["Codigo"].ToString();
                        origem.Nome = reader["Nome"].ToString();
                    }
                }
                if (!temRegistros)
                {
                    erro = "Não existe origem. " + origem.Codigo;
                }
            }
            catch (Exception error)
            {
                throw new Exception("OrigemDAL - Falha na leitura de Origem com transação. \n" + error.Message);
            }

            return erro;
        }

        /// <summary>
        /// Returns false only when the count for the trimmed code is zero; the starting true is
        /// never returned on failure because every exception is rethrown. Trimming means " A1 " is
        /// looked up as "A1", and a null code fails at Trim inside the try and surfaces as the
        /// wrapped exception.
        /// </summary>
        public static bool Existe(string codigo)
        {

            bool existeRegistro = true;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = "select count(*) from Origens where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo.Trim()));
                    int quantos = Convert.ToInt32(command.ExecuteScalar());
                    if (quantos == 0)
                    {
                        existeRegistro = false;
                    }
                }
                catch (Exception error)
                {
                    throw new Exception("OrigemDAL - Falha na ver se existe de origem. \n" + error.Message);
                }

                return existeRegistro;

            }
        }

        /// <summary>
        /// Validates, rejects a code that already exists, inserts, then logs with action "INCL"; it
        /// returns an empty string on success and reports every failure by exception, so a
        /// non-empty return never occurs.
        /// </summary>
        public static string Incluir(Origem origem)
        {
            string erro = Consistir(origem);
            if (!erro.Equals(""))
            {
                throw new Exception("OrigemDAL - Erros detectados. \n" + erro);
            }

            if (Existe(origem.Codigo))
            {
                throw new Exception("OrigemDAL - Já existe a origem.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();

                    try
                    {
                        string sql = "";
                        sql += " insert into Origens ( ";
                        sql += " Codigo, ";
                        sql += " Nome ";
                        sql += " ) Values ( ";
                        sql += " @Codigo, ";
                        sql += " @Nome ";
                        sql += " )";

                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", origem.Codigo));
                        command.Parameters.Add(new SqlParameter("@Nome", origem.Nome));

                        command.ExecuteNonQuery();
                        // The log call sits inside the same try as the insert, so if it throws
                        // after the row was written, the caller gets the inclusion-failure message
                        // while the row remains in Origens.
                        LoggDAL.Incluir("Origem", origem.Codigo, "INCL", "");
                    }

                    catch (Exception error)
                    {
                        throw new Exception("OrigemDAL - Falha na inclusão de origem. \n" + error.Message);
                    }

                    return "";

                }

            }
        }


        /// <summary>
        /// Updates only Nome for an existing Codigo, so the code itself cannot change here; the
        /// three-argument Alterar moves references between codes instead. The returned Consistir
        /// result is already known to be empty when the update runs, and the change is logged with
        /// action "ALTE".
        /// </summary>
        public static string Alterar(Origem origem)
        {
            string erro = Consistir(origem);
            if (!erro.Equals(""))
            {
                throw new Exception("OrigemDAL - Erros detectados. \n" + erro);
            }

            if (!Existe(origem.Codigo))
            {
                throw new Exception("OrigemDAL - Não existe a origem.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();

                    try
                    {
                        string sql = "";
                        sql += " update Origens set ";
                        sql += " Nome = @Nome ";
                        sql += " where Codigo = @Codigo ";

                        command.CommandText = sql;
                        command.Connection = connection;

                        command.Parameters.Add(new SqlParameter("@Codigo", origem.Codigo));
                        command.Parameters.Add(new SqlParameter("@Nome", origem.Nome));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("Origem", origem.Codigo, "ALTE", "");

                    }
                    catch (Exception error)
                    {
                        throw new Exception("OrigemDAL - Falha na alteração de origem. \n" + error.Message);
                    }

                    return erro;

                }
            }
        }

        /// <summary>
        /// Repoints every Pedidos and ChatNegociacoes row from antiga to nova and, when excluir is
        /// true, deletes antiga from Origens; only nova is checked with Existe. nova is upper-cased
        /// and trimmed while antiga is only trimmed, so antiga " web " with nova "loja " rewrites
        /// rows whose Origem is "web" to "LOJA". No LoggDAL entry is written.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {

            if (!Existe(nova))
            {
                throw new Exception("OrigemDAL - Não existe a posicao.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    command.Connection = connection;
                    SqlTransaction trans = connection.BeginTransaction();
                    command.Transaction = trans;

                    // The statements run in one transaction. If a later statement fails, the
                    // earlier updates are rolled back.
                    try
                    {
                        command.CommandText = "update Pedidos set Origem = @Nova where Origem = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update ChatNegociacoes set Origem = @Nova where Origem = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        if (excluir)
                        {
                            // The old code is deleted last, after both tables stop referring to
                            // it, and before the single Commit.
                            command.CommandText = "delete from Origens where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }
                    catch (Exception error)
                    {
                        throw new Exception("OrigemDAL - Falha na alteração global de origem. \n" + error.Message);
                    }

                    return "";

                }
            }
        }


        /// <summary>
        /// Deletes the row for origem.Codigo after confirming it exists, then logs "EXCL"; erro is
        /// never assigned, so the return is always empty. Rows in Pedidos or ChatNegociacoes still
        /// holding the code are not touched, unlike the three-argument Alterar.
        /// </summary>
        public static string Excluir(Origem origem)
        {
            string erro = "";

            if (!Existe(origem.Codigo))
            {
                throw new Exception("OrigemDAL - Não existe a origem.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();

                    try
                    {
                        command.CommandText = " delete from Origens where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", origem.Codigo));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("Origem", origem.Codigo, "EXCL", "");
                    }
                    catch (Exception error)
                    {
                        throw new Exception("OrigemDAL - Falha na exclusão de origem." + origem.Codigo.Trim() + "\n" + error.Message);
                    }

                    return erro;
                }
            }

        }


        /// <summary>
        /// Concatenates the code and name messages; an empty result means both are valid, and two
        /// failures give two lines because each message ends with a newline.
        /// </summary>
        public static string Consistir(Origem local)
        {
            string erro = "";
            erro += ConsistirCodigo(local.Codigo);
            erro += ConsistirNome(local.Nome);
            return erro;
        }

        /// <summary>
        /// The trimmed code must be 1 to 18 ASCII letters or digits: "AB12" and " AB12 " pass,
        /// "AB-12" fails on the hyphen and a 19-character code fails on length. A null code throws
        /// at Trim instead of returning a message.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string erro = "";
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Za-z]{1,18}$)"))
                erro = "Código inválido. " + codigo + System.Environment.NewLine;
            return erro;
        }


        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa, called with 40, marks the name invalid;
        /// that result is dropped in favour of a fixed message quoting the name.
        /// </summary>
        public static string ConsistirNome(string nome)
        {
            string erro = "";
            if (!Modelo._Util.Util.ConsistirAlfa(nome, 40).Equals("")) erro = "Nome invalido. " + nome + System.Environment.NewLine;
            return erro;
        }


        /// <summary>
        /// Returns all origins ordered by Codigo in a new list, empty when the table is empty.
        /// </summary>
        public static IList<Origem> GetTable()
        {

            IList<Origem> resultado = new List<Origem>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome  ";
                    sql += " from Origens ";
                    sql += " order by Codigo ";

                    command.CommandText = sql;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Origem tabela = new Origem();
                            tabela.Codigo = reader["Codigo"].ToString();
                            tabela.Nome = reader["Nome"].ToString();
                            resultado.Add(tabela);
                        }
                    }
                }
                catch (Exception error)
                {
                    throw new Exception("OrigemDAL - Falha na coleta de origens. \n" + error.Message);
                }

                return resultado;

            }


        }


        /// <summary>
        /// Fills a new DataSet through PesquisaDAL.Pesquisar with Nome as the first column and
        /// Codigo as the second, ordered by Codigo; how ds is filled is up to Pesquisar.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(@" select    Nome as Nome,    Codigo as Codigo  from Origens  order by Codigo ", ds, null);
            return ds;
        }




    }
}
