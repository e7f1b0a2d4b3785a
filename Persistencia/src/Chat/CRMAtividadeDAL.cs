/*
 * Reads and writes activity rows in the CRMAtividades table, each with an Id and a Nome. The
 * single-row operations validate through Consistir and check presence through Existe, which calls
 * Ler on its own connection. They then open a fresh connection, hand a command to the overload
 * that takes a SqlCommand, and write an audit entry through LoggDAL.Incluir. Gravar reuses those
 * same command overloads inside one transaction to make the table match a given list, comparing it
 * against the rows GetTable loads. The GetCombo methods return name and code lists through
 * PesquisaDAL.Pesquisar.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Text.RegularExpressions;
using Modelo.Chat;
using Persistencia.Cadastro;

namespace Persistencia.Chat
{
    public class CRMAtividadeDAL
    {
        /// <summary>
        /// Looks up the row whose Id equals atividade.Id and, when found, overwrites both Id and
        /// Nome on the passed object with the stored values. Returns the empty string when found
        /// and a not-found message otherwise. A database error is rethrown as a new exception whose
        /// text is the class prefix plus the original message.
        /// </summary>
        public static string Ler(CRMAtividade atividade)
        {
            string mensagem = "";
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string expressao = " select top 1 " +
                        "   Id, " +
                        "   Nome" +
                        " from CRMAtividades " +
                        "where Id = @Id ";

                    command.CommandText = expressao;
                    command.Parameters.Add(new SqlParameter("@Id", atividade.Id));
                    // Because of top 1 the loop body runs at most once, so encontrou only records
                    // whether any row came back.
                    bool encontrou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrou = true;
                            atividade.Id = reader["Id"].ToString();
                            atividade.Nome = reader["Nome"].ToString();
                        }
                    }
                    if (!encontrou)
                    {
                        mensagem = "Não existe o atividade. ";
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("CRMAtividadeDAL - Falha na leitura de atividade. \n" + e.Message);
                }
                return mensagem;
            }
        }

        /// <summary>
        /// Builds a throwaway CRMAtividade with the given Id and treats an empty message from Ler
        /// as found. A database failure inside Ler propagates as an exception rather than as false.
        /// </summary>
        public static bool Existe(string Id)
        {
            string mensagem = "";
            CRMAtividade pTO = new CRMAtividade();
            pTO.Id = Id;
            mensagem = Ler(pTO);
            if (mensagem.Equals(""))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Inserts one activity. Validation errors throw with every Consistir message joined, and
        /// an Id that Existe already finds throws before any insert. The existence check and the
        /// insert run on separate connections. On success an INCL entry is logged and the empty
        /// string is returned.
        /// </summary>
        public static string Incluir(CRMAtividade atividade)
        {
            string erro = Consistir(atividade);
            if (!erro.Equals(""))
            {
                throw new System.Exception("CRMAtividadeDAL - Erros detectados.\n" + erro);
            }
            if (Existe(atividade.Id))
            {
                throw new System.Exception("CRMAtividadeDAL - Já existe o atividade.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    // The connection is opened outside the try, so a failure to open reaches the
                    // caller unwrapped, while insert and log failures get the inclusion prefix.
                    connection.Open();
                    try 
                    {
                        Incluir(atividade, command);
                        LoggDAL.Incluir("CRMAtividade", atividade.Id, "INCL", "");
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("CRMAtividadeDAL - Falha na inclusão de atividade. \n" + e.Message);
                    }
                    return "";
                }
            }
        }

        public static void Incluir(CRMAtividade atividade, SqlCommand command)
        {
            try
            {
                 string expressao = "  insert into CRMAtividades ( " +
                   "      Id,  " +
                   "      Nome" +
                   "   ) values (" +
                   "      @Id, " +
                   "      @Nome" +
                   "   ) ";

                command.CommandText = expressao;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", atividade.Id.Trim()));
                command.Parameters.Add(new SqlParameter("@Nome", atividade.Nome.Trim()));

                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMAtividadeDAL - Falha na inclusão de atividade. \n" + e.Message);
            }
        }

        /// <summary>
        /// Changes the Nome of an existing activity after the same validation as Incluir, throwing
        /// when Existe finds no row. Here the connection open also sits inside the try, so every
        /// failure gets the alteration prefix. Logs ALTE and returns erro, which is empty by then
        /// because a non-empty value already threw.
        /// </summary>
        public static string Alterar(CRMAtividade atividade)
        {
            string erro = Consistir(atividade);
            if (!erro.Equals(""))
            {
                throw new System.Exception("CRMAtividadeDAL - Erros detectados.\n" + erro);
            }
            if (!Existe(atividade.Id))
            {
                throw new System.Exception("CRMAtividadeDAL - Não existe o atividade.");
            }
            try
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        connection.Open();
                        Alterar(atividade, command);
                        LoggDAL.Incluir("CRMAtividade", atividade.Id, "ALTE", "");
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMAtividadeDAL - Falha na alteração de atividade. \n" + e.Message);
            }
            return erro;
        }

        /// <summary>
        /// Only Nome is changed and the trimmed Id selects the row. The affected-row count is
        /// discarded, so an Id with no row changes nothing and raises no error.
        /// </summary>
        public static void Alterar(CRMAtividade atividade, SqlCommand command)
        {
            try
            {
                string expressao = " update CRMAtividades set " +
                   "   Nome = @Nome" +
                   " where Id = @Id ";

                command.CommandText = expressao;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", atividade.Id.Trim()));
                command.Parameters.Add(new SqlParameter("@Nome", atividade.Nome.Trim()));

                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMAtividadeDAL - Falha na alteração de atividade. \n" + e.Message);
            }
        }

        /// <summary>
        /// Deletes one activity once Existe confirms it, without running Consistir, so an existing
        /// row is removable even if its Id fails the format rule. Logs EXCL and returns the empty
        /// erro.
        /// </summary>
        public static string Excluir(CRMAtividade atividade)
        {
            string erro = "";
            if (!Existe(atividade.Id))
            {
                throw new System.Exception("CRMAtividadeDAL - Não existe o atividade." + atividade.Id);
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        Excluir(atividade, command);
                        LoggDAL.Incluir("CRMAtividade", atividade.Id, "EXCL", "");
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("CRMAtividadeDAL - Falha na exclusão de atividades. \n" + e.Message);
                    }
                    return erro;
                }
            }
        }

        public static void Excluir(CRMAtividade atividade, SqlCommand command)
        {
            try
            {
                command.CommandText = " delete from CRMAtividades where Id = @Id ";
                command.Parameters.Clear();
                // The Id goes in untrimmed, so it must equal the stored value; in Gravar it comes
                // straight from GetTable.
                command.Parameters.Add(new SqlParameter("@Id", atividade.Id));
                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMAtividadeDAL - Falha na exclusão de atividades. \n" + e.Message);
            }
        }

        /// <summary>
        /// Makes CRMAtividades hold exactly the given list. Every item is validated first, and the
        /// first invalid one throws before anything is read or written. The current rows are then
        /// loaded through GetTable on its own connection, outside the transaction. Within one
        /// transaction, stored rows whose trimmed Id matches no list item are deleted, matching
        /// items are updated and the rest inserted: stored {A, B} with list {B, C} deletes A,
        /// updates B and inserts C. An empty list deletes every row. No LoggDAL entries are
        /// written.
        /// </summary>
        public static void Gravar(System.Collections.Generic.IList<CRMAtividade> lista)
        {
            string erro = "";
                foreach (CRMAtividade item in lista)
                {
                    erro = Consistir(item);
                    if (!erro.Equals(""))
                    {
                        throw new System.Exception("CRMAtividadeDAL - Erros detectados.\n" + erro);
                    }
                }
                var tabelaAntiga = GetTable();
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    connection.Open();
                    // If any statement throws, Commit is never reached and disposing the
                    // transaction rolls back the deletes, updates and inserts already run.
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            foreach (var itemAntigo in tabelaAntiga)
                            {
                                bool encontrou = false;
                                foreach (var item in lista)
                                {
                                    // Ids are compared after trimming but case-sensitively, so
                                    // "a1" and "A1" count as different activities.
                                    if (itemAntigo.Id.Trim().Equals(item.Id.Trim()))
                                    {
                                        encontrou = true;
                                        break;
                                    }
                                }
                                if (!encontrou)
                                {
                                    Excluir(itemAntigo, command);
                                }
                            }
                            foreach (var item in lista)
                            {
                                bool encontrou = false;
                                foreach (var itemAntigo in tabelaAntiga)
                                {
                                    if (itemAntigo.Id.Trim().Equals(item.Id.Trim()))
                                    {
                                        encontrou = true;
                                        Alterar(item, command);
                                        break;
                                    }
                                }
                                // Items whose Id was not among the loaded rows are inserted; two
                                // such items with the same Id each issue their own insert.
                                if (!encontrou)
                                {
                                    Incluir(item, command);
                                }
                            }
                            transaction.Commit();
                        }
                    }
                }
        }

        /// <summary>
        /// Concatenates the messages of ConsistirId and ConsistirNome, so several problems are
        /// reported together; an empty result means valid.
        /// </summary>
        public static string Consistir(CRMAtividade atividade)
        {
            string erro = "";
            erro += ConsistirId(atividade.Id);
            erro += ConsistirNome(atividade.Nome);
            return erro;
        }

        /// <summary>
        /// Accepts a trimmed Id of 1 to 30 characters drawn only from digits, uppercase letters and
        /// dots: "AB.12" passes, while "ab", "A-1" and an all-blank Id fail. A null Id throws on
        /// Trim instead of returning a message.
        /// </summary>
        public static string ConsistirId(string id)
        {
            string erro = "";
            if (!Regex.IsMatch(id.Trim(), @"(^[0-9A-Z.]{1,30}$)"))
                erro = "Id inválido. " + id + System.Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Any non-empty reply from ConsistirAlfa, called with 256, marks the name invalid.
        /// </summary>
        public static string ConsistirNome(string Nome)
        {
            string erro = "";
            if (!Modelo._Util.Util.ConsistirAlfa(Nome, 256).Equals(""))
                erro = "Nome inválido.  " + Nome + System.Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Returns every activity with its name as Nome and its Id aliased as Codigo, ordered by
        /// name.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataSet = new DataSet();
            string selecao = " select " +
                "    Nome as Nome," +
                "    Id as Codigo " +
                " from CRMAtividades " +
                " order by Nome ";
             PesquisaDAL.Pesquisar(selecao, dataSet, null);
            return dataSet;
        }

        /// <summary>
        /// Same shape as GetCombo but limited to rows whose Categoria column is 'T'.
        /// </summary>
        public static DataSet GetComboSAC()
        {
            DataSet dataSet = new DataSet();
            string selecao = " select " +
                "    Nome as Nome," +
                "    Id as Codigo " +
                " from CRMAtividades " +
                " where Categoria = 'T' " +
                " order by Nome ";
            PesquisaDAL.Pesquisar(selecao, dataSet, null);
            return dataSet;
        }

        /// <summary>
        /// Limited to Categoria 'C'. Unlike the other two lists, the Id column keeps the name Id
        /// instead of Codigo, so consumers must bind to Id.
        /// </summary>
        public static DataSet GetComboComercial()
        {
            DataSet dataSet = new DataSet();
            string selecao = " select " +
                "    Nome as Nome," +
                "    Id as Id " +
                " from CRMAtividades " +
                " where Categoria = 'C' " +
                " order by Nome ";
            PesquisaDAL.Pesquisar(selecao, dataSet, null);
            return dataSet;
        }

        /// <summary>
        /// Loads all activities ordered by Id into new objects, giving an empty list for an empty
        /// table; Gravar compares the incoming list against this snapshot.
        /// </summary>
        public static System.Collections.Generic.IList<CRMAtividade> GetTable()
        {
            System.Collections.Generic.IList<CRMAtividade> lista =
                new System.Collections.Generic.List<Modelo.Chat.CRMAtividade>();
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string expressao = " select  " +
                        "    Id,  " +
                        "    Nome" +
                        " from CRMAtividades " +
                        " order by Id ";

                    command.CommandText = expressao;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CRMAtividade atividade = new CRMAtividade();

                            atividade.Id = reader["Id"].ToString();
                            atividade.Nome = reader["Nome"].ToString();

                            lista.Add(atividade);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("CRMAtividadeDAL - Falha na coleta de atividades. \n" + e.Message);
                }
                return lista;
            }
        }
    }
}
