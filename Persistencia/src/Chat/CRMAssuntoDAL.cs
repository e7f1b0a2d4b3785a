/*
 * Reads, inserts, updates and deletes rows of the CRMAssuntos table (Id, Nome, Categoria,
 * Descricao), and builds the DataSets used to fill subject combos. The public methods that take
 * only a CRMAssunto check the data with Consistir and check the row with Existe (which calls Ler).
 * They open their own connection, run the SQL through the overload that takes an SqlCommand, and
 * then log through LoggDAL. The SqlCommand overloads do no checks and no logging, so Gravar can
 * run many of them on one connection inside one transaction. Gravar makes the table match a given
 * list: it reads the current rows with GetTable, deletes those not in the list, then updates or
 * inserts the rest. Failures are rethrown as Exception, with a "CRMAssuntoDAL" prefix and the
 * inner message.
 */
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;
using Modelo.Chat;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Modelo._Util;

namespace Persistencia.Chat
{
    public class CRMAssuntoDAL
    {
        /// <summary>
        /// Fills the given object in place from the row whose Id equals assunto.Id. Returns "" when
        /// a row is found, or a "Não existe" message when none matches; in that case the object is
        /// left as it was. Database errors are rethrown wrapped, never returned as the message.
        /// </summary>
        public static string Ler(CRMAssunto assunto)
        {
            string msg = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string sql =
                    " select top 1 " +
                    "   Id, " +
                    "   Nome, " +
                    "   Categoria," +
                    "   Descricao" +
                    " from CRMAssuntos " +
                    "where Id = @Id ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", assunto.Id));
                    // flag is the only thing that tells found from not found, because the fields
                    // are only overwritten inside the read loop and "top 1" allows at most one
                    // pass.
                    bool flag = false;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            flag = true;
                            // Each column is copied with ToString, so a NULL column ends up as ""
                            // rather than null.
                            assunto.Id = dr["Id"].ToString();
                            assunto.Nome = dr["Nome"].ToString();
                            assunto.Categoria = dr["Categoria"].ToString();
                            assunto.Descricao = dr["Descricao"].ToString();
                        }
                    }
                    if (!flag)
                    {
                        msg = "Não existe o assunto. ";
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CRMAssuntoDAL - Falha na leitura de assunto. \n" + erro.Message);
                }
                // retorna
                return msg;
            }
        }

        /// <summary>
        /// Works on a new CRMAssunto so the caller's object is not changed by Ler. Returns true
        /// only when Ler gives back ""; exceptions from Ler are not caught here.
        /// </summary>
        public static bool Existe(string x)
        {
            string msg = "";
            CRMAssunto assunto = new CRMAssunto();
            assunto.Id = x;
            msg = Ler(assunto);
            if (msg.Equals(""))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The order is: check the fields, reject an Id that already exists, then insert and log.
        /// Errors are always thrown, so the returned value is always "". The existence check runs
        /// on its own connection, separate from the insert.
        /// </summary>
        public static string Incluir(CRMAssunto assunto)
        {
            string erro = Consistir(assunto);
            if (!erro.Equals(""))
            {
                throw new Exception("CRMAssuntoDAL - Erros detectados.\n" + erro);
            }
            if (Existe(assunto.Id))
            {
                throw new Exception("CRMAssuntoDAL - Já existe o assunto.");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        Incluir(assunto,command);
                        // Logged as "INCL" with the Id, only after the insert: if Incluir throws,
                        // this line is skipped.
                        LoggDAL.Incluir("CRMAssunto",assunto.Id,"INCL","");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CRMAssuntoDAL - Falha na inclusão de assunto. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Runs the insert on the caller's command, so the caller must have opened the connection
        /// and set any transaction. Every value is trimmed before it is stored; for example, an Id
        /// of "  ABC " is saved as "ABC".
        /// </summary>
        public static void Incluir(CRMAssunto assunto, SqlCommand command)
        {
           try
           {
               string sql =
               "  insert into CRMAssuntos ( " +
               "      Id,  " +
               "      Nome,  " +
               "      Categoria," +
               "      Descricao" +
               "   ) values (" +
               "      @Id, " +
               "      @Nome, " +
               "      @Categoria," +
               "      @Descricao" +
               "   ) ";
               command.CommandText = sql;
               // Clearing matters because Gravar reuses one command for every delete, update and
               // insert. Without it, parameters from the previous statement would still be
               // attached when the next ones are added.
               command.Parameters.Clear();
               command.Parameters.Add(new SqlParameter("@Id", assunto.Id.Trim()));
               command.Parameters.Add(new SqlParameter("@Nome", assunto.Nome.Trim()));
               command.Parameters.Add(new SqlParameter("@Categoria", assunto.Categoria.Trim()));
               command.Parameters.Add(new SqlParameter("@Descricao", assunto.Descricao.Trim()));
               command.ExecuteNonQuery();
           }
           catch (Exception erro)
           {
                throw new Exception("CRMAssuntoDAL - Falha na inclusão de assunto. \n" + erro.Message);
           }
        }

        /// <summary>
        /// Works like Incluir but requires the row to exist already, and logs "ALTE". By the time
        /// erro is returned it is always "", because a non-empty result was already thrown.
        /// </summary>
        public static string Alterar(CRMAssunto assunto)
        {
            string erro = Consistir(assunto);
            if (!erro.Equals(""))
            {
                throw new Exception("CRMAssuntoDAL - Erros detectados.\n" + erro);
            }
            if (!Existe(assunto.Id))
            {
                throw new Exception("CRMAssuntoDAL - Não existe o assunto.");
            }
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        connection.Open();
                        Alterar(assunto,command);
                        LoggDAL.Incluir("CRMAssunto",assunto.Id,"ALTE","");
                    }
                }
            }
            catch(Exception ex)
            {
                 throw new Exception("CRMAssuntoDAL - Falha na alteração de assunto. \n" + ex.Message);
            }
            return erro;
        }

        /// <summary>
        /// Updates Nome, Categoria and Descricao of the row matched by the trimmed Id. The Id
        /// itself never changes here; moving references to another Id is done by the three-argument
        /// Alterar.
        /// </summary>
        public static void Alterar(CRMAssunto assunto, SqlCommand command)
        {
           try
           {
               string sql =
               " update CRMAssuntos set " +
               "   Nome = @Nome, " +
               "   Categoria = @Categoria," +
               "   Descricao = @Descricao " +
               "where Id = @Id ";
               command.CommandText = sql;
               command.Parameters.Clear();
               command.Parameters.Add(new SqlParameter("@Id", assunto.Id.Trim()));
               command.Parameters.Add(new SqlParameter("@Nome", assunto.Nome.Trim()));
               command.Parameters.Add(new SqlParameter("@Categoria", assunto.Categoria.Trim()));
               command.Parameters.Add(new SqlParameter("@Descricao", assunto.Descricao.Trim()));
               command.ExecuteNonQuery();
           }
           catch(Exception ex)
           {
                throw new Exception("CRMAssuntoDAL - Falha na alteração de assunto. \n" + ex.Message);
           }
        }

        /// <summary>
        /// Moves every reference in CRMAtendimentos and CRMOS from the subject antiga to the
        /// subject nova, and deletes antiga when excluir is true. nova must already exist. The
        /// message from ConsistirId is returned, not thrown. The new value is upper-cased and
        /// trimmed, while the old one is only trimmed: with antiga " ven " and nova "vendas ", rows
        /// whose Assunto is "ven" become "VENDAS".
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            string erro = ConsistirId(nova);
            if(!Existe(nova))
            {
                throw new Exception("CRMAssuntoDAL - Novo assunto inválido");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    command.Connection = connection;
                    // origem names the step that was running, so the error says which table
                    // failed. No transaction spans the statements, so each one takes effect as
                    // soon as it runs.
                    string origem = "";
                    try
                    {
                       origem = "CRMAtendimentos";
                       command.CommandText = "update CRMAtendimentos set Assunto = @Nova where Assunto = @Antiga ";
                       command.Parameters.Clear();
                       command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                       command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                       command.ExecuteNonQuery();
                       origem = "CRMOS";
                       command.CommandText = "update CRMOS set Assunto = @Nova where Assunto = @Antiga ";
                       command.Parameters.Clear();
                       command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                       command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                       command.ExecuteNonQuery();
                       // The delete runs last, after both tables already point to nova.
                       if(excluir)
                       {
                           origem = "Assunto";
                           command.CommandText = "delete from CRMAssuntos where Id = @Antiga ";
                           command.Parameters.Clear();
                           command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                           command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                           command.ExecuteNonQuery();
                       }
                    }
                    catch(Exception ex)
                    {
                        throw new Exception("CRMAssuntoDAL - Falha na alteração global de assunto. \n"+origem+"\n" + ex.Message);
                    }
                    return erro;
                }
            }
        }

        /// <summary>
        /// Requires the row to exist, and puts the Id in the error message. No field checks are run
        /// before deleting; the action is logged as "EXCL".
        /// </summary>
        public static string Excluir(CRMAssunto assunto)
        {
            string erro = "";
            if (!Existe(assunto.Id))
            {
                throw new Exception("CRMAssuntoDAL - Não existe o assunto." + assunto.Id);
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        Excluir(assunto,command);
                        LoggDAL.Incluir("CRMAssunto",assunto.Id,"EXCL","");
                    }
                    catch (Exception erroo)
                    {
                        throw new Exception("CRMAssuntoDAL - Falha na exclusão de assuntos. \n" + erroo.Message);
                    }
                    return erro;
                }
            }
        }

        /// <summary>
        /// Matches on assunto.Id exactly as given, without the Trim used by the insert and update
        /// overloads. In Gravar the Ids come straight from GetTable.
        /// </summary>
        public static void Excluir(CRMAssunto assunto, SqlCommand command)
        {
           try
           {
               command.CommandText = " delete from CRMAssuntos where Id = @Id ";
               command.Parameters.Clear();
               command.Parameters.Add(new SqlParameter("@Id", assunto.Id));
               command.ExecuteNonQuery();
           }
           catch(Exception erro)
           {
                throw new Exception("CRMAssuntoDAL - Falha na exclusão de assuntos. \n" + erro.Message);
           }
        }

        /// <summary>
        /// Every item is checked before any database work, so one invalid item aborts the call and
        /// nothing changes. The current rows are read with GetTable on a separate connection. All
        /// deletes, updates and inserts then run in one transaction, and nothing is written to
        /// LoggDAL.
        /// </summary>
        public static void Gravar(IList<CRMAssunto> lista)
        {
            string msg = "";
            foreach(CRMAssunto obj in lista)
            {
                msg = Consistir(obj);
                if(!msg.Equals(""))
                {
                    throw new Exception("CRMAssuntoDAL - Erros detectados.\n" + msg);
                }
            }
            IList<CRMAssunto> origem = GetTable();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // exclui
                        foreach(CRMAssunto o in origem)
                        {
                            // Ids are compared after Trim on both sides, so "ABC " in the table
                            // matches "ABC" in the list. For example, if the table holds A and B
                            // and the list holds B and C, then A is deleted, B is updated and C is
                            // inserted.
                            bool flag = false;
                            foreach(CRMAssunto n in lista)
                            {
                                if(o.Id.Trim().Equals(n.Id.Trim()))
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            if(!flag)
                            {
                                Excluir(o,command);
                            }
                        }
                        // inclui ou altera
                        foreach(CRMAssunto n in lista)
                        {
                            bool flag = false;
                            foreach(CRMAssunto o in origem)
                            {
                                if(o.Id.Trim().Equals(n.Id.Trim()))
                                {
                                    flag = true;
                                    // These overloads skip checks and existence tests, because the
                                    // loop above already checked the fields and origem already
                                    // shows which Ids exist.
                                    Alterar(n,command);
                                    break;
                                }
                            }
                            if(!flag)
                            {
                                Incluir(n,command);
                            }
                        }
                        // If any statement throws before this line, disposing the uncommitted
                        // SqlTransaction rolls back every change made in this call.
                        transaction.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// Joins the messages from each field check, so several problems are reported together, one
        /// line each. An empty result means every field passed.
        /// </summary>
        public static string Consistir(CRMAssunto assunto)
        {
            string msg = "";
            msg += ConsistirId(assunto.Id);
            msg += ConsistirNome(assunto.Nome);
            msg += ConsistirCategoria(assunto.Categoria);
            msg += ConsistirDescricao(assunto.Descricao);
            return msg;
        }
        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa counts as failure and is replaced by this
        /// class's own message, which includes the rejected value. The argument passed for Id is
        /// 30, while Nome gets 256.
        /// </summary>
        public static string ConsistirId(string codigo)
        {
            string msg = "";
            if(!Util.ConsistirAlfa(codigo,30).Equals(""))
            {
                msg = "Id inválido.  " + codigo + Environment.NewLine;
            }
            return msg;
        }
        public static string ConsistirNome(string x)
        {
            string msg = "";
            if(!Util.ConsistirAlfa(x,256).Equals(""))
                msg = "Nome inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// The value must be accepted by Util.ConsistirFaixa against CRMAssunto.CategoriasValidas.
        /// </summary>
        public static string ConsistirCategoria(string x)
        {
            string msg = "";
            if(!Util.ConsistirFaixa(x, CRMAssunto.CategoriasValidas).Equals(""))
                msg = "Categoria inválida.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Descricao is checked with Util.ConsistirAlfaBranco, passing 8000, instead of the
        /// ConsistirAlfa used for Id and Nome.
        /// </summary>
        public static string ConsistirDescricao(string x)
        {
            string msg = "";
            if(!Util.ConsistirAlfaBranco(x,8000).Equals(""))
                msg = "Descrição inválida.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Each entry shows the trimmed name, a space and the trimmed Id, with the raw Id as
        /// Codigo. For example, Nome "Suporte   " and Id "SUP " show as "Suporte SUP".
        /// </summary>
        public static DataSet GetCombo()
        {
           DataSet ds = new DataSet();
           PesquisaDAL.Pesquisar(
           " select " +
           "   (rtrim(Nome) + ' ' + rtrim(Id)) as Nome," +
           "   Id as Codigo" +
           " from CRMAssuntos " +
           " order by Nome ",ds,null);
           return ds;
        }
        /// <summary>
        /// Returns the same rows and columns as GetCombo, so both combos list the same subjects in
        /// the same order.
        /// </summary>
        public static DataSet GetComboSAC()
        {
            // ATENÇÃO, use o mesmo SQL acima!!!
           DataSet ds = new DataSet();
           PesquisaDAL.Pesquisar(
           " select " +
           "   (rtrim(Nome) + ' ' + rtrim(Id)) as Nome," +
           "   Id as Codigo" +
           " from CRMAssuntos " +
           " order by Nome ",ds,null);
           return ds;
        }
        /// <summary>
        /// Lists only subjects with Categoria 'C', and shows the plain Nome without the Id
        /// appended.
        /// </summary>
        public static DataSet GetComboComercial()
        {
           DataSet ds = new DataSet();
           PesquisaDAL.Pesquisar(
           " select " +
           "   Nome as Nome," +
           "   Id as Codigo" +
           " from CRMAssuntos " +
           " where Categoria = 'C' " +
           " order by Nome ",ds,null);
           return ds;
        }
        /// <summary>
        /// Returns every row ordered by Id as new CRMAssunto objects, or an empty list when the
        /// table is empty. Gravar uses this as the starting state it compares against.
        /// </summary>
        public static IList<CRMAssunto> GetTable()
        {
            IList<CRMAssunto> ret = new List<CRMAssunto>();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string sql =
                    " select  " +
                    "    Id,  " +
                    "    Nome,  " +
                    "    Categoria," +
                    "    Descricao" +
                    " from CRMAssuntos " +
                    "order by Id ";
                    command.CommandText = sql;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            CRMAssunto assunto = new CRMAssunto();
                            assunto.Id = dr["Id"].ToString();
                            assunto.Nome = dr["Nome"].ToString();
                            assunto.Categoria = dr["Categoria"].ToString();
                            assunto.Descricao = dr["Descricao"].ToString();
                            
                            ret.Add(assunto);
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CRMAssuntoDAL - Falha na coleta de assuntos. \n" + erro.Message);
                }
                // retorna
                return ret;
            }
        }
    }
}
