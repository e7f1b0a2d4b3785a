/*
 * Reads and writes channel categories in the CanaisCategorias table, where each row is keyed by
 * Canal and Id and points to a product category through CategoriaInterna. The single-record
 * methods Incluir, Alterar and Excluir first check the record with Consistir and/or Existe on
 * their own connections. They then open a fresh connection and hand a SqlCommand to the overload
 * of the same name, which only sets the SQL and parameters and executes it. Atualizar reuses those
 * overloads on one command inside a transaction to make a whole channel's stored list match the
 * list it is given. Validation methods return newline-terminated messages, where an empty string
 * means valid, and database failures are rethrown as a plain Exception carrying a class prefix and
 * the inner message text.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Comercial;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.Data.SqlClient;

namespace Persistencia.CanalComercial
{
    /// <summary>
    /// The class holds no fields and every member is static, so callers share nothing but the
    /// database and need no set-up call.
    /// </summary>
    public class CanalCategoriaDAL
    {
        /// <summary>
        /// Fills the passed object in place from the row matching its IdCanal and Id, also taking
        /// the product category's name. It returns "" when found, or a not-found message while
        /// leaving the object's fields as they were.
        /// </summary>
        public static string Ler(CanalCategoria cat)
        {
            string mmsg = "";
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sConexao.Open();
                SqlCommand sCommand = sConexao.CreateCommand();
                sCommand.Connection = sConexao;
                try
                {
                    // Because of the inner join, a category whose CategoriaInterna has no
                    // ProdutosCategorias row is reported as not existing, even if its
                    // CanaisCategorias row is present.
                    string msql = " select top 1 " + Environment.NewLine + 
                    "      CanaisCategorias.Canal as Canal," + Environment.NewLine + 
                    "      CanaisCategorias.Id as Id, " + Environment.NewLine + 
                    "      CanaisCategorias.Nome as Nome," + Environment.NewLine + 
                    "      CanaisCategorias.CategoriaInterna as CategoriaInterna," + Environment.NewLine + 
                    "	  ProdutosCategorias.Nome as NomeCategoriaInterna" + Environment.NewLine + 
                    " from CanaisCategorias " + Environment.NewLine + 
                    " inner join ProdutosCategorias on ProdutosCategorias.Codigo = CategoriaInterna" + Environment.NewLine + 
                    "where Canal = @Canal" + Environment.NewLine + 
                    "  and Id = @Id ";
                    sCommand.CommandText = msql;
                    sCommand.Parameters.Add(new SqlParameter("@Canal", cat.IdCanal));
                    sCommand.Parameters.Add(new SqlParameter("@Id", cat.Id));
                    bool ok = false;
                    using (var reader = sCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // With top 1 the loop runs at most once, so this flag simply records
                            // whether a row came back.
                            ok = true;
                            cat.IdCanal = Util.ConverteParaString(reader["Canal"]);
                            cat.Id = Util.ConverteParaString(reader["Id"]);
                            cat.Nome = Util.ConverteParaString(reader["Nome"]);
                            cat.CategoriaInterna = Util.ConverteParaString(reader["CategoriaInterna"]);
                            cat.NomeCategoriaInterna = Util.ConverteParaString(reader["NomeCategoriaInterna"]);
                        }
                    }
                    if (!ok)
                    {
                        mmsg = "Não existe a categoria de canal";
                    }
                }
                catch (SqlException objError)
                {
                    // Only SqlException is wrapped here; other exception types, and a failure of
                    // Open above the try, reach the caller unchanged.
                    throw (new Exception("CanalCategoriaDAL - Falha na leitura de categoria de canal. \n" + objError.Message));
                }
                return mmsg;
            }
        }

        /// <summary>
        /// Returns true when at least one row has this Canal and Id. The result starts as true and
        /// is cleared only on a zero count, so any failure is thrown rather than reported as false.
        /// </summary>
        public static bool Existe(string canal, string id)
        {
            bool ret = true;
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sConexao.Open();
                SqlCommand sCommand = sConexao.CreateCommand();
                sCommand.Connection = sConexao;
                try
                {
                    sCommand.CommandText = "select count(*) from CanaisCategorias where Canal = @Canal and Id = @Id ";
                    sCommand.Parameters.Clear();
                    sCommand.Parameters.Add(new SqlParameter("@Canal", canal));
                    sCommand.Parameters.Add(new SqlParameter("@Id", id));
                    // count(*) comes back as a SQL int, which is why the direct cast to int is
                    // valid.
                    int count = (int)sCommand.ExecuteScalar();
                    if (count == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception objError)
                {
                    throw (new Exception("CanalCategoriaDAL - Falha na existência de categoria de canal. \n" + objError.Message));
                }
                return ret;
            }
        }

        /// <summary>
        /// Makes the stored categories of idCanal match cats. Items matching a stored Id are
        /// updated when their name or internal category differs, new Ids are inserted, and stored
        /// Ids missing from cats are deleted, all in one transaction. It returns "" on success and
        /// otherwise throws.
        /// </summary>
        public static string Atualizar(string idCanal, IList<CanalCategoria> cats)
        {
            string mmsg = "";
            foreach (CanalCategoria sm in cats)
            {
                // Every item is validated before anything is written, so one invalid item stops
                // the whole update. Each Consistir call queries the database for the channel and
                // the internal category.
                if (Consistir(sm) != "")
                {
                    // Only the Id of each failing item is appended; the detailed text returned by
                    // Consistir is not kept.
                    mmsg += "CanalCategoriaDAL - Erros na categoria " + sm.Id;
                }
            }
            if (mmsg != "")
            {
                throw new Exception("CanalCategoriaDAL - Erros detectados na atualização.\n" + mmsg);
            }
            // The stored rows are loaded on a separate connection before the transaction starts,
            // using idCanal. The rows written later use each item's own IdCanal.
            List<CanalCategoria> BDC = CanalCategoriaDAL.GetTable(idCanal);
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = transaction;
                        bool existe = false;
                        try
                        {
                            foreach (CanalCategoria Cg in cats)
                            {
                                existe = false;
                                bool alterado = false;
                                foreach (CanalCategoria Cb in BDC)
                                {
                                    // Ids are compared trimmed and upper-cased, so a given " ab"
                                    // matches a stored "AB" and is treated as the same category.
                                    if (Cg.Id.Trim().ToUpper() == Cb.Id.Trim().ToUpper())
                                    {
                                        existe = true;
                                        // Nome and CategoriaInterna use the same loose comparison,
                                        // so changing only case or outer spaces, for example
                                        // "Livros" to "LIVROS ", counts as unchanged and issues no
                                        // update.
                                        if (Cg.Nome.Trim().ToUpper() != Cb.Nome.Trim().ToUpper() ||
                                            Cg.CategoriaInterna.Trim().ToUpper() != Cb.CategoriaInterna.Trim().ToUpper())
                                            alterado = true;
                                        break;
                                    }
                                }
                                if (existe)
                                {
                                    if (alterado)
                                    {
                                        Alterar(Cg, command);
                                    }
                                }
                                // Reached only when no stored row had the same normalized Id.
                                if (!existe)
                                {
                                    Incluir(Cg, command);
                                }
                            }
                            // This second pass runs after all inserts and updates on the same
                            // command, deleting stored rows whose Id no item in cats matches.
                            foreach (CanalCategoria Cb in BDC)
                            {
                                existe = false;
                                foreach (CanalCategoria Cg in cats)
                                {
                                    if (Cg.Id.Trim().ToUpper() == Cb.Id.Trim().ToUpper())
                                    {
                                        existe = true;
                                        break;
                                    }
                                }
                                if (!existe)
                                {
                                    Excluir(Cb, command);
                                }
                            }
                            // If any step above throws, Commit is never reached, and disposing the
                            // transaction rolls back every change made in this call. The log entry
                            // is written after the commit, with an empty key, once per call.
                            transaction.Commit();
                            LoggDAL.Incluir("CanalCategoria", "", "ALTE", "");
                        }
                        catch (Exception objError)
                        {
                            throw (new Exception("CanalCategoriaDAL - Falha na atualização de categorias de canais.\n" + objError.Message));
                        }
                        // Always "" at this point, because a non-empty message was thrown before
                        // any write.
                        return mmsg;
                    }
                }
            }
        }

        /// <summary>
        /// Validates, refuses an Id already stored for the channel, then inserts on a fresh
        /// connection and logs an INCL entry. It returns "" or throws.
        /// </summary>
        public static string Incluir(CanalCategoria cat)
        {
            string mmsg = Consistir(cat);
            if (mmsg != "")
            {
                throw (new Exception("CanalCategoriaDAL - Erros detectados.\n" + mmsg));
            }
            if (Existe(cat.IdCanal, cat.Id))
            {
                throw (new Exception("CanalCategoriaDAL - Já existe a categoria " + cat.Id + "."));
            }
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = sConexao.CreateCommand())
                {
                    try
                    {
                        // Open sits inside the try here, so a connection failure is also wrapped
                        // with the inclusion message.
                        sConexao.Open();
                        Incluir(cat, command);
                        LoggDAL.Incluir("CanalCategoria", cat.Id, "INCL", "");
                    }
                    catch (Exception objError)
                    {
                        throw (new Exception("CanalCategoriaDAL - Falha na inclusão de categoria. \n" + objError.Message));
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Runs the insert on a command whose connection, and any transaction, the caller has
        /// already set up and opened. It does no validation of its own.
        /// </summary>
        public static string Incluir(CanalCategoria cat, SqlCommand command)
        {
            try
            {
                string msql = "";
                msql += " insert into CanaisCategorias ( ";
                msql += " Canal, ";
                msql += " Id, ";
                msql += " Nome, ";
                msql += " CategoriaInterna ";
                msql += " ) Values ( ";
                msql += " @Canal, ";
                msql += " @Id, ";
                msql += " @Nome, ";
                msql += " @CategoriaInterna ";
                msql += " )";
                command.CommandText = msql;
                // Clearing is needed because Atualizar reuses one command for many inserts,
                // updates and deletes. Without it, the second call would add a parameter name that
                // is already present.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Canal", cat.IdCanal));
                command.Parameters.Add(new SqlParameter("@Id", cat.Id));
                command.Parameters.Add(new SqlParameter("@Nome", cat.Nome));
                command.Parameters.Add(new SqlParameter("@CategoriaInterna", cat.CategoriaInterna));
                command.ExecuteNonQuery();
            }
            catch (Exception objError)
            {
                throw (new Exception("CanalCategoriaDAL - Falha na inclusão interna de categoria. \n" + objError.Message));
            }
            return "";
        }

        /// <summary>
        /// Validates, requires the row to exist, then updates it on a fresh connection and logs an
        /// ALTE entry for its Id.
        /// </summary>
        public static string Alterar(CanalCategoria cat)
        {
            string mmsg = "";
            mmsg += Consistir(cat);
            if (mmsg != "")
            {
                throw (new Exception("CanalCategoriaDAL - Erros detectados.\n" + mmsg));
            }
            if (!Existe(cat.IdCanal, cat.Id))
            {
                throw (new Exception("CanalCategoriaDAL - Categoria não existe."));
            }
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = sConexao.CreateCommand())
                {
                    // Unlike Incluir, Open is outside the try, so a connection failure is not
                    // wrapped with the alteration message.
                    sConexao.Open();
                    try
                    {
                        Alterar(cat, command);
                        LoggDAL.Incluir("CanalCategoria", cat.Id, "ALTE", "");
                    }
                    catch (Exception objError)
                    {
                        throw (new Exception("CanalCategoriaDAL - Falha na alteração de categoria. \n" + objError.Message));
                    }
                    return mmsg;
                }
            }
        }

        /// <summary>
        /// Changes only Nome and CategoriaInterna; Canal and Id select the row and are never
        /// rewritten. The affected-row count is not checked.
        /// </summary>
        public static string Alterar(CanalCategoria cat, SqlCommand command)
        {
            string mmsg = "";
            try
            {
                string msql = "";
                msql += " update CanaisCategorias set ";
                msql += " Nome = @Nome, ";
                msql += " CategoriaInterna = @CategoriaInterna ";
                msql += " where Canal = @Canal ";
                msql += "   and Id = @Id ";
                command.CommandText = msql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Canal", cat.IdCanal));
                command.Parameters.Add(new SqlParameter("@id", cat.Id));
                command.Parameters.Add(new SqlParameter("@Nome", cat.Nome));
                command.Parameters.Add(new SqlParameter("@CategoriaInterna", cat.CategoriaInterna));
                command.ExecuteNonQuery();
            }
            catch (Exception objError)
            {
                throw (new Exception("CanalCategoriaDAL - Falha na alteração interna de categoria. \n" + objError.Message));
            }
            return mmsg;
        }

        /// <summary>
        /// Deletion runs no Consistir checks, only the existence test, and logs an EXCL entry on
        /// success.
        /// </summary>
        public static string Excluir(CanalCategoria cat)
        {
            string mmsg = "";
            if (!Existe(cat.IdCanal, cat.Id))
            {
                throw (new Exception("CanalCategoriaDAL - Não existe a categoria."));
            }
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = sConexao.CreateCommand())
                {
                    sConexao.Open();
                    try
                    {
                        Excluir(cat, command);
                        LoggDAL.Incluir("CanalCategoria", cat.Id, "EXCL", "");
                    }
                    catch (Exception objError)
                    {
                        // The Id is trimmed only for the message text; the delete itself uses the
                        // untrimmed value.
                        throw (new Exception("CanalCategoriaDAL - Falha na exclusão de categoria com id " + cat.Id.Trim() + "\n" + objError.Message));
                    }
                    return mmsg;
                }
            }
        }

        /// <summary>
        /// Deletes on the caller's command, clearing its parameters first for the same reuse reason
        /// as the insert overload.
        /// </summary>
        public static string Excluir(CanalCategoria cat, SqlCommand command)
        {
            string mmsg = "";
            try
            {
                command.CommandText = " delete from CanaisCategorias where Canal = @Canal and Id = @Id ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Canal", cat.IdCanal));
                command.Parameters.Add(new SqlParameter("@Id", cat.Id));
                command.ExecuteNonQuery();
            }
            catch (Exception objError)
            {
                throw (new Exception("CanalCategoriaDAL - Falha na exclusão interna de categoria com id " + cat.Id.Trim() + "\n" + objError.Message));
            }
            return mmsg;
        }

        /// <summary>
        /// Runs all four checks and joins their messages, so one call reports every problem at
        /// once. For example, an unknown channel plus a bad name gives two lines, while a fully
        /// valid record gives "".
        /// </summary>
        public static string Consistir(CanalCategoria cat)
        {
            string mmsg = "";
            mmsg += ConsistirCanal(cat.IdCanal);
            mmsg += ConsistirId(cat.Id);
            mmsg += ConsistirNome(cat.Nome);
            mmsg += ConsistirCategoriaInterna(cat.CategoriaInterna);
            return mmsg;
        }

        /// <summary>
        /// Validity here means only that CanalDAL.Existe accepts the value.
        /// </summary>
        public static string ConsistirCanal(string id)
        {
            string mmsg = "";
            if (!CanalDAL.Existe(id))
            {
                mmsg = "Canal inválido. " + id + Environment.NewLine;
            }
            return mmsg;
        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa with 16 is replaced by a fixed message that
        /// echoes the given value.
        /// </summary>
        public static string ConsistirId(string id)
        {
            string mmsg = "";
            if (Util.ConsistirAlfa(id, 16) != "")
            {
                mmsg = "Id inválido. " + id + Environment.NewLine;
            }
            return mmsg;
        }

        /// <summary>
        /// Same pattern as the Id check, using 60 as the argument to ConsistirAlfa.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string mmsg = "";
            if (Util.ConsistirAlfa(x, 60) != "") mmsg = "Nome invalido. " + x + Environment.NewLine;
            return mmsg;
        }

        /// <summary>
        /// Validity here means only that ProdutoCategoriaDAL.Existe accepts the value.
        /// </summary>
        public static string ConsistirCategoriaInterna(string id)
        {
            string mmsg = "";
            if (!ProdutoCategoriaDAL.Existe(id))
            {
                mmsg = "Categoria interna inválida. " + id + Environment.NewLine;
            }
            return mmsg;
        }

        /// <summary>
        /// Returns the channel's categories ordered by Id, leaving NomeCategoriaInterna unset. A
        /// null idCanal fails at Trim inside the try and is rethrown as a collection failure.
        /// </summary>
        public static List<CanalCategoria> GetTable(string idCanal)
        {
            List<CanalCategoria> idt = new List<CanalCategoria>();
            using (SqlConnection sConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sConexao.Open();
                SqlCommand sCommand = sConexao.CreateCommand();
                sCommand.Connection = sConexao;
                try
                {
                    string msql = "";
                    msql += " select  ";
                    msql += " Canal,  ";
                    msql += " Id,  ";
                    msql += " Nome,  ";
                    msql += " CategoriaInterna  ";
                    msql += " from CanaisCategorias ";
                    msql += " where Canal = @Canal ";
                    msql += " order by Id ";
                    sCommand.CommandText = msql;
                    sCommand.Parameters.Add(new SqlParameter("@Canal", idCanal.Trim()));
                    using (var reader = sCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CanalCategoria cat = new CanalCategoria();
                            // ToString turns a database NULL into "", so later Trim and ToUpper
                            // calls in Atualizar do not meet null from these fields.
                            cat.IdCanal = reader["Canal"].ToString();
                            cat.Id = reader["Id"].ToString();
                            cat.Nome = reader["Nome"].ToString();
                            cat.CategoriaInterna = reader["CategoriaInterna"].ToString();
                            idt.Add(cat);
                        }
                    }
                }
                catch (Exception objError)
                {
                    throw (new Exception("CanalCategoriaDAL - Falha na coleta de categorias. \n" + objError.Message));
                }
                return idt;
            }
        }

        /// <summary>
        /// Returns a DataSet for a selection list whose display text joins the trimmed name and Id,
        /// for example Nome "Livros " and Id "L1" giving "Livros &lt;L1&gt;".
        /// </summary>
        public static DataSet GetCombo(string idCanal)
        {
            try
            {
                DataSet ds = new DataSet();
                // The channel is placed in the SQL text as a literal because the query is passed
                // to PesquisaDAL.Pesquisar as a string. Doubling single quotes keeps a value such
                // as a'b inside the literal as 'a''b'.
                string msql = " select " +
                    "   (rtrim(Nome) + ' <' + rtrim(Id) + '>') " +
                    " as Nome, " +
                    "   Id as Id " +
                    " from CanaisCategorias " +
                    " where Canal = '" + idCanal.Trim().Replace("'", "''") + "' " +
                    " order by Id ";
                PesquisaDAL.Pesquisar(msql, ds, null);
                return ds;
            }
            catch (Exception objError)
            {
                throw (new Exception("CanalCategoriaDAL - Falha na coleta de categorias. \n" + objError.Message));
            }
        }
    }
}
