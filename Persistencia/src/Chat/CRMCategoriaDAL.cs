/*
 * Reads and writes category rows in CRMCategorias, each with an Id and a Nome, and can move rows
 * of CRMAtendimentos from one category to another. Single-row operations validate through
 * Consistir and check presence with Existe, which calls Ler on its own connection. They then pass
 * a fresh command to an overload taking a SqlCommand and log through LoggDAL.Incluir. Gravar
 * reuses those overloads in one transaction to make the table match a list, compared against the
 * rows GetTable loads. The three-argument Alterar rewrites the category on CRMAtendimentos rows
 * and can then delete the old category.
 */
using System;
using System.Data;
using Modelo.Chat;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Persistencia.Cadastro;

namespace Persistencia.Chat
{
    public class CRMCategoriaDAL
    {
        /// <summary>
        /// Fills categoria with the stored Id and Nome when a row has that Id and returns the empty
        /// string; otherwise returns a not-found message. Database errors come back as a new
        /// exception carrying the class prefix and the original message.
        /// </summary>
        public static string Ler(CRMCategoria categoria)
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
                        " from CRMCategorias " +
                        "where Id = @Id ";

                    command.CommandText = expressao;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", categoria.Id));
                    // top 1 limits the loop to a single pass, so encontrou only records whether a
                    // row exists.
                    bool encontrou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrou = true;
                            categoria.Id = reader["Id"].ToString();
                            categoria.Nome = reader["Nome"].ToString();
                        }
                    }
                    if (!encontrou)
                    {
                        mensagem = "Não existe a categoria. ";
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("CRMCategoriaDAL - Falha na leitura de categoria. \n" + e.Message);
                }
                return mensagem;
            }
        }

        /// <summary>
        /// Wraps the Id in a temporary CRMCategoria and reports true when Ler returns no message.
        /// Database errors from Ler propagate as exceptions, not as false.
        /// </summary>
        public static bool Existe(string Id)
        {
            string mensagem = "";
            CRMCategoria pTO = new CRMCategoria();
            pTO.Id = Id;
            mensagem = Ler(pTO);
            if (mensagem.Equals(""))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Inserts one category. All Consistir messages are joined into one exception, and an Id
        /// that Existe already finds throws before the insert. The check and the insert use
        /// separate connections. Logs INCL and returns the empty string.
        /// </summary>
        public static string Incluir(CRMCategoria categoria)
        {
            string erro = Consistir(categoria);
            if (!erro.Equals(""))
            {
                throw new System.Exception("CRMCategoriaDAL - Erros detectados.\n" + erro);
            }
            if (Existe(categoria.Id))
            {
                throw new System.Exception("CRMCategoriaDAL - Já existe o categoria.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    // Opening happens outside the try, so an open failure is not wrapped with the
                    // inclusion prefix.
                    connection.Open();
                    try 
                    {
                        Incluir(categoria, command);
                        LoggDAL.Incluir("CRMCategoria", categoria.Id, "INCL", "");
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("CRMCategoriaDAL - Falha na inclusão de categoria. \n" + e.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// The Id is trimmed and uppercased before the insert, so " ab " is stored as "AB"; Nome is
        /// only trimmed. Parameters are cleared first because Gravar reuses one command for many
        /// statements.
        /// </summary>
        public static void Incluir(CRMCategoria categoria, SqlCommand command)
        {
            try
            {
                string expressao = "  insert into CRMCategorias ( " +
                   "      Id,  " +
                   "      Nome" +
                   "   ) values (" +
                   "      @Id, " +
                   "      @Nome" +
                   "   ) ";

                command.CommandText = expressao;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", categoria.Id.Trim().ToUpper()));
                command.Parameters.Add(new SqlParameter("@Nome", categoria.Nome.Trim()));

                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMCategoriaDAL - Falha na inclusão de categoria. \n" + e.Message);
            }
        }

        /// <summary>
        /// Changes the Nome of an existing category after the same validation as Incluir, throwing
        /// when Existe finds no row. Returns erro, which is empty here because any message already
        /// threw.
        /// </summary>
        public static string Alterar(CRMCategoria categoria)
        {
            string erro = Consistir(categoria);
            if (!erro.Equals(""))
            {
                throw new System.Exception("CRMCategoriaDAL - Erros detectados.\n" + erro);
            }
            if (!Existe(categoria.Id))
            {
                throw new System.Exception("CRMCategoriaDAL - Não existe o categoria.");
            }
            // This try also covers opening the connection, so open, update and log failures all
            // get the alteration prefix.
            try
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        connection.Open();
                        Alterar(categoria, command);
                        LoggDAL.Incluir("CRMCategoria", categoria.Id, "ALTE", "");
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMCategoriaDAL - Falha na alteração de categoria. \n" + e.Message);
            }
            return erro;
        }

        /// <summary>
        /// The Id is trimmed but not uppercased, unlike the insert, so it selects the row only in
        /// the form the database compares equal to the stored Id. The affected-row count is
        /// ignored, so a missing row changes nothing and raises no error.
        /// </summary>
        public static void Alterar(CRMCategoria categoria, SqlCommand command)
        {
            try
            {
                string expressao = " update CRMCategorias set " +
                   "   Nome = @Nome" +
                   " where Id = @Id ";

                command.CommandText = expressao;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", categoria.Id.Trim()));
                command.Parameters.Add(new SqlParameter("@Nome", categoria.Nome.Trim()));

                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMCategoriaDAL - Falha na alteração de categoria. \n" + e.Message);
            }
        }

        /// <summary>
        /// Moves every CRMAtendimentos row from category antiga to nova and, when excluir is true,
        /// then deletes the antiga category. Only Existe(nova) stops the work: the ConsistirId
        /// message for nova is not checked but returned to the caller after the statements run, so
        /// a non-empty return does not mean nothing changed. No audit entry is written.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            string erro = ConsistirId(nova);
            if (!Existe(nova))
            {
                throw new System.Exception("CRMCategoriaDAL - Novo categoria inválido");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    command.Connection = connection;
                    // tabela names the step in progress and is added to the error text, telling
                    // whether the reassignment or the delete failed.
                    string tabela = "";
                    try
                    {
                        tabela = "CRMAtendimentos";
                        command.CommandText = "update CRMAtendimentos set Categoria = @Nova where Categoria = @Antiga ";
                        command.Parameters.Clear();
                        // nova gets the same uppercase and trim that Incluir applies to stored
                        // Ids, while antiga is only trimmed: with antiga "X1" and nova " y2", rows
                        // whose Categoria is "X1" become "Y2".
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // The update and the delete share a connection but no transaction, so if
                        // the delete fails the reassignment already made stays in place.
                        if (excluir)
                        {
                            tabela = "Categoria";
                            command.CommandText = "delete from CRMCategorias where Id = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("CRMCategoriaDAL - Falha na alteração global de categoria. \n" + tabela + "\n" + e.Message);
                    }
                    return erro;
                }
            }
        }

        /// <summary>
        /// Deletes one category once Existe confirms it, without calling Consistir. Open, delete
        /// and log failures are all wrapped with the exclusion prefix. Logs EXCL and returns the
        /// empty erro.
        /// </summary>
        public static string Excluir(CRMCategoria categoria)
        {
            string erro = "";
            if (!Existe(categoria.Id))
            {
                throw new System.Exception("CRMCategoriaDAL - Não existe o categoria." + categoria.Id);
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        Excluir(categoria, command);
                        LoggDAL.Incluir("CRMCategoria", categoria.Id, "EXCL", "");
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("CRMCategoriaDAL - Falha na exclusão de categorias. \n" + e.Message);
                    }
                    return erro;
                }
            }
        }

        public static void Excluir(CRMCategoria categoria, SqlCommand command)
        {
            try
            {
                command.CommandText = " delete from CRMCategorias where Id = @Id ";
                command.Parameters.Clear();
                // The Id is passed untrimmed, so it must equal the stored value; Gravar supplies
                // it straight from GetTable.
                command.Parameters.Add(new SqlParameter("@Id", categoria.Id));
                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("CRMCategoriaDAL - Falha na exclusão de categorias. \n" + e.Message);
            }
        }

        /// <summary>
        /// Makes CRMCategorias hold exactly the given list. It validates every item, loads the
        /// current rows with GetTable outside the transaction, then in one transaction deletes
        /// stored rows absent from the list, updates matches and inserts the rest. An empty list
        /// deletes every row, and nothing is logged. Matching trims but is case-sensitive while
        /// inserts uppercase: a stored "ABC" and a list item "abc" do not match, so "ABC" is
        /// deleted in the first pass and the item is inserted again as "ABC" in the second.
        /// </summary>
        public static void Gravar(System.Collections.Generic.IList<CRMCategoria> lista)
        {
            string erro = "";
                foreach (CRMCategoria item in lista)
                {
                    erro = Consistir(item);
                    if (!erro.Equals(""))
                    {
                        throw new System.Exception("CRMCategoriaDAL - Erros detectados.\n" + erro);
                    }
                }
                var tabelaAntiga = GetTable();
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    connection.Open();
                    // An exception before Commit leaves the transaction uncommitted, and disposing
                    // it rolls back every statement already run.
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
                                    // A match calls Alterar and stops scanning, so each list item
                                    // is updated at most once even if the snapshot held repeated
                                    // Ids.
                                    if (itemAntigo.Id.Trim().Equals(item.Id.Trim()))
                                    {
                                        encontrou = true;
                                        Alterar(item, command);
                                        break;
                                    }
                                }
                                // List items with no stored counterpart are inserted; duplicates
                                // among them each issue their own insert.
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
        /// Joins the ConsistirId and ConsistirNome messages so all problems are reported at once;
        /// empty means valid.
        /// </summary>
        public static string Consistir(CRMCategoria categoria)
        {
            string erro = "";
            erro += ConsistirId(categoria.Id);
            erro += ConsistirNome(categoria.Nome);
            return erro;
        }

        /// <summary>
        /// Any non-empty reply from ConsistirAlfa, called with 12, marks the Id invalid.
        /// </summary>
        public static string ConsistirId(string codigo)
        {
            string erro = "";
            if (!Modelo._Util.Util.ConsistirAlfa(codigo, 12).Equals(""))
                erro = "Id inválido.  " + codigo + System.Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// Any non-empty reply from ConsistirAlfa, called with 30, marks the name invalid.
        /// </summary>
        public static string ConsistirNome(string Nome)
        {
            string erro = "";
            if (!Modelo._Util.Util.ConsistirAlfa(Nome, 30).Equals(""))
                erro = "Nome inválido.  " + Nome + System.Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Shows each category as its right-trimmed Nome, a space and its right-trimmed Id: Nome
        /// "Suporte  " with Id "SUP" becomes "Suporte SUP". The Id is returned as Codigo and rows
        /// are ordered by name.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dataSet = new DataSet();
            string selecao = " select " +
                "    (rtrim(Nome) + ' ' + rtrim(Id)) as Nome," +
                "    Id as Codigo " +
                " from CRMCategorias " +
                " order by Nome ";
             PesquisaDAL.Pesquisar(selecao, dataSet, null);
            return dataSet;
        }

        /// <summary>
        /// Runs the same query as GetCombo, with no filter on any category column.
        /// </summary>
        public static DataSet GetComboSAC()
        {
            DataSet dataSet = new DataSet();
            string selecao = " select " +
                "    (rtrim(Nome) + ' ' + rtrim(Id)) as Nome," +
                "    Id as Codigo " +
                " from CRMCategorias " +
                " order by Nome ";
            PesquisaDAL.Pesquisar(selecao, dataSet, null);
            return dataSet;
        }

        /// <summary>
        /// Loads every category ordered by Id into new objects, giving an empty list for an empty
        /// table; Gravar uses it as the snapshot of stored rows.
        /// </summary>
        public static System.Collections.Generic.IList<CRMCategoria> GetTable()
        {
            System.Collections.Generic.IList<CRMCategoria> lista =
                new System.Collections.Generic.List<Modelo.Chat.CRMCategoria>();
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
                        " from CRMCategorias " +
                        " order by Id ";

                    command.CommandText = expressao;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CRMCategoria atendimento = new CRMCategoria();

                            atendimento.Id = reader["Id"].ToString();
                            atendimento.Nome = reader["Nome"].ToString();

                            lista.Add(atendimento);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("CRMCategoriaDAL - Falha na coleta de categorias. \n" + e.Message);
                }
                return lista;
            }
        }
    }
}
