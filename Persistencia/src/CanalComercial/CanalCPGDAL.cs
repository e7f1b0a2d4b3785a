/*
 * Reads, validates and writes rows of the CanaisCPGs table, each keyed by a channel code and an Id
 * and holding a name and an internal CPG code. The public single-row operations Incluir, Alterar
 * and Excluir follow the same steps: check the item, open their own connection, pass the SQL work
 * to an overload that takes a SqlCommand, then log through LoggDAL. Incluir and Alterar check the
 * item with Consistir and Existe, while Excluir checks only Existe. Atualizar replaces a channel's
 * whole set of rows. It checks every item, loads the current rows with GetList, then updates,
 * inserts and deletes on one transaction. Ler and GetList join CPG to bring back the internal
 * CPG's name, and GetCombo builds a DataSet for selection lists.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using Modelo;
using Modelo._Util;

namespace Persistencia.CanalComercial
{
    /// <summary>
    /// Holds no state: each public entry point builds its own connection from RegraNegocio.Conexao,
    /// and the overloads taking a SqlCommand run on whatever connection and transaction the caller
    /// set up.
    /// </summary>
    public class CanalCPGDAL
    {
        /// <summary>
        /// Fills the given canal in place from the row matching its IdCanal and Id. It returns an
        /// empty string when that row is found and a message when it is not. Because of the inner
        /// join with CPG, a row whose CPGInterna has no matching CPG.Codigo is reported as missing.
        /// Only SqlException is wrapped here; any other exception passes up unchanged.
        /// </summary>
        public static string Ler(Modelo.Comercial.CanalCPG canal)
        {
            string retorno = "";
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string txtSql = @" select top 1 
      CanaisCPGs.Canal as Canal,
      CanaisCPGs.Id as Id, 
      CanaisCPGs.Nome as Nome,
      CanaisCPGs.CPGInterna as CPGInterna, 
	  CPG.Nome as NomeCPGInterna
 from CanaisCPGs
 inner join CPG on CPG.Codigo = CanaisCPGs.CPGInterna
 where CanaisCPGs.Canal = @Canal and CanaisCPGs.Id = @Id ";

                    command.CommandText = txtSql;
                    command.Parameters.Add(new SqlParameter("@Canal", canal.IdCanal));
                    command.Parameters.Add(new SqlParameter("@Id", canal.Id));
                    // With top 1 the loop runs at most once; when nothing matches, the canal
                    // object keeps the values it came in with.
                    bool achou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achou = true;
                            canal.IdCanal = Util.ConverteParaString(reader["Canal"]);
                            canal.Id = Util.ConverteParaString(reader["Id"]);
                            canal.Nome = Util.ConverteParaString(reader["Nome"]);
                            canal.CPGInterna = Util.ConverteParaString(reader["CPGInterna"]);
                            canal.NomeCPGInterna = Util.ConverteParaString(reader["NomeCPGInterna"]);
                        }
                    }
                    if (!achou)
                    {
                        retorno = "Não existe a cpg de canal";
                    }
                }
                catch (SqlException erro)
                {

                    throw new Exception("CanalCPGDAL - Falha na leitura de cpg de canal. \n" + erro.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Returns false only when no row has this channel and Id. Any exception, including one
        /// from the cast of the scalar result, is rethrown with the class prefix.
        /// </summary>
        public static bool Existe(string canal, string id)
        {
            bool retorno = true;
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    command.CommandText = "select count(*) from CanaisCPGs where Canal = @Canal and Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Canal", canal));
                    command.Parameters.Add(new SqlParameter("@Id", id));
                    // count(*) yields a SQL int, so unboxing ExecuteScalar's object straight to
                    // int matches its type.
                    int contador = (int)command.ExecuteScalar();
                    if (contador == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CanalCPGDAL - Falha na existência de cpg de canal. \n" + erro.Message);
                }
                return retorno;
            }
        }
        /// <summary>
        /// Makes the stored rows of channel idCanal match the given list and returns an empty
        /// string on success; every failure surfaces as an exception. The items are assumed to
        /// belong to idCanal: Incluir, Alterar and Excluir use each item's own IdCanal, while the
        /// rows compared against come from idCanal.
        /// </summary>
        public static string Atualizar(string idCanal, IList<Modelo.Comercial.CanalCPG> CanalCPG)
        {
            string retorno = "";

            foreach (Modelo.Comercial.CanalCPG item in CanalCPG)
            {
                // All items are checked before any write, so one bad item blocks the whole update.
                // The Ids of failing items are concatenated with no separator: bad items "A" and
                // "B" give "...Erros na cpg A...Erros na cpg B".
                if (Consistir(item) != "")
                {
                    retorno = retorno + "CanalCPGDAL - Erros na cpg " + item.Id;
                }
            }
            if (retorno != "")
            {
                throw new Exception("CanalCPGDAL - Erros detectados na atualização.\n" + retorno);
            }
            // The snapshot is read on its own connection, before and outside the transaction
            // below. It has the same inner join as GetList, so it holds only rows whose CPGInterna
            // exists in CPG.
            List<Modelo.Comercial.CanalCPG> listaAntes = GetList(idCanal);

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                conexao.Open();
                // The inserts, updates and deletes apply together. An exception before Commit
                // leaves this using block, and disposing the uncommitted transaction rolls them
                // back.
                using (SqlTransaction transacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        // One command is reused for every statement. Each helper clears the
                        // parameters before adding its own, so values from a previous call do not
                        // carry over.
                        command.Transaction = transacao;
                        bool achou = false;
                        try
                        {
                            // pesquisa os itens atuais para alterar ou inlcluir
                            foreach (Modelo.Comercial.CanalCPG item in CanalCPG)
                            {
                                achou = false;
                                bool houveAlts = false;

                                //procura o item na lista da coleta anterior
                                foreach (Modelo.Comercial.CanalCPG itemAntes in listaAntes)
                                {
                                    // Ids are compared ignoring case and leading or trailing
                                    // spaces, so "ab " and "AB" count as the same row.
                                    if (item.Id.Trim().ToUpper() == itemAntes.Id.Trim().ToUpper())
                                    {
                                        achou = true;
                                        // procura a menor  diferença entre os itens para alterar
                                        if ((item.Nome.Trim().ToUpper() != itemAntes.Nome.Trim().ToUpper())
                                             || (item.CPGInterna.Trim().ToUpper() != itemAntes.CPGInterna.Trim().ToUpper()))
                                            houveAlts = true;
                                        break;
                                    }
                                }
                                // o item foi encontrado: altera
                                if (achou)
                                {
                                    if (houveAlts)
                                    {
                                        Alterar(item, command);
                                    }
                                }

                                // o item não foi encontrado: inclui
                                if (!achou)
                                {
                                    Incluir(item, command);
                                }
                            }
                            // pesquisa os itens anteriores para excluir
                            foreach (Modelo.Comercial.CanalCPG itemAntes in listaAntes)
                            {
                                achou = false;
                                //procura o item na lista da atualizacao atual
                                foreach (Modelo.Comercial.CanalCPG item in CanalCPG)
                                {
                                    if (item.Id.Trim().ToUpper() == itemAntes.Id.Trim().ToUpper())
                                    {
                                        achou = true;
                                        break;
                                    }
                                }
                                // o item não foi encontrado na lista nova: excluir
                                if (!achou)
                                {
                                    Excluir(itemAntes, command);
                                }
                            }

                            transacao.Commit();
                            // The log call runs after Commit. An exception it throws is still
                            // wrapped by the catch below, but the database changes have already
                            // been committed.
                            Persistencia.Cadastro.LoggDAL.Incluir("CanalCPG", "", "ALTE", "");

                        }
                        catch (Exception erro)
                        {
                            throw new Exception("CanalCPGDAL - Falha na atualização de CPG de canais.\n" + erro.Message);
                        }
                        return retorno;
                    }
                }
            }
        }
        /// <summary>
        /// Checks the item, rejects it if Existe finds the same channel and Id, then inserts it
        /// with no transaction and logs the action "INCL". Existe runs on a separate connection
        /// before the insert.
        /// </summary>
        public static string Incluir(Modelo.Comercial.CanalCPG CanalCPG)
        {
            // consistir
            string retorno = Consistir(CanalCPG);
            if (retorno != "")
            {
                throw new Exception("CanalCPGDAL - Erros detectados.\n" + retorno);
            }
            if (Existe(CanalCPG.IdCanal, CanalCPG.Id))
            {
                throw new Exception("CanalCPGDAL - Já existe a cpg.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    try
                    {
                        conexao.Open();
                        // The connection is opened before the helper runs, because the helper only
                        // executes the command it is given.
                        Incluir(CanalCPG, command);
                        Persistencia.Cadastro.LoggDAL.Incluir("CanalCPG", CanalCPG.Id, "INCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("CanalCPGDAL - Falha na inclusão de cpg. \n" + erro.Message);
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Inserts one row through the caller's command, so Atualizar can run it inside its
        /// transaction. The command must already have an open connection. No checking happens here;
        /// callers run Consistir first.
        /// </summary>
        public static string Incluir(Modelo.Comercial.CanalCPG CanalCPG, SqlCommand command)
        {
            try
            {
                string txtSql = "";
                txtSql += " insert into CanaisCPGs ( ";
                txtSql += " Canal, ";
                txtSql += " Id, ";
                txtSql += " Nome, ";
                txtSql += " CPGInterna ";
                txtSql += " ) Values ( ";
                txtSql += " @Canal, ";
                txtSql += " @Id, ";
                txtSql += " @Nome, ";
                txtSql += " @CPGInterna ";
                txtSql += " )";
                command.CommandText = txtSql;
                // Earlier parameters are cleared because the same command may have carried a
                // previous statement in Atualizar.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Canal", CanalCPG.IdCanal));
                command.Parameters.Add(new SqlParameter("@Id", CanalCPG.Id));
                command.Parameters.Add(new SqlParameter("@Nome", CanalCPG.Nome));
                command.Parameters.Add(new SqlParameter("@CPGInterna", CanalCPG.CPGInterna));
                command.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception("CanalCPGDAL - Falha na inclusão interna de cpg. \n" + erro.Message);
            }
            return "";
        }
        /// <summary>
        /// Mirrors Incluir but requires the row to exist already. It updates through the overload
        /// and logs the action "ALTE". The returned string is always empty.
        /// </summary>
        public static string Alterar(Modelo.Comercial.CanalCPG CanalCPG)
        {
            string retorno = "";
            // consistir
            retorno += Consistir(CanalCPG);
            if (retorno != "")
            {
                throw new Exception("CanalCPGDAL - Erros detectados.\n" + retorno);
            }
            // verificar existencia
            if (!Existe(CanalCPG.IdCanal, CanalCPG.Id))
            {
                throw new Exception("CanalCPGDAL - cpg não existe.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        Alterar(CanalCPG, command);
                        Persistencia.Cadastro.LoggDAL.Incluir("CanalCPG", CanalCPG.Id, "ALTE", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("CanalCPGDAL - Falha na alteração de cpg. \n" + erro.Message);
                    }
                    return retorno;
                }
            }
        }
        /// <summary>
        /// Updates only Nome and CPGInterna; Canal and Id identify the row and cannot be changed
        /// here. If no row matches, ExecuteNonQuery affects zero rows and nothing is raised.
        /// </summary>
        public static string Alterar(Modelo.Comercial.CanalCPG CanalCPG, SqlCommand command)
        {
            string retorno = "";
            try
            {
                string txtSql = "";
                txtSql += " update CanaisCPGs set ";
                txtSql += "  Nome = @Nome, ";
                txtSql += "  CPGInterna = @CPGInterna ";
                txtSql += " where Canal = @Canal and Id = @Id ";
                command.CommandText = txtSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Canal", CanalCPG.IdCanal));
                command.Parameters.Add(new SqlParameter("@Id", CanalCPG.Id));
                command.Parameters.Add(new SqlParameter("@Nome", CanalCPG.Nome));
                command.Parameters.Add(new SqlParameter("@CPGInterna", CanalCPG.CPGInterna));
                command.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception("CanalCPGDAL - Falha na alteração interna de cpg. \n" + erro.Message);
            }
            return retorno;
        }
        /// <summary>
        /// Deletes one row after checking that it exists, and logs the action "EXCL". Unlike
        /// Incluir and Alterar, it does not run Consistir.
        /// </summary>
        public static string Excluir(Modelo.Comercial.CanalCPG CanalCPG)
        {
            string retorno = "";
            // verificar existencia
            if (!Existe(CanalCPG.IdCanal, CanalCPG.Id))
            {
                throw new Exception("CanalCPGDAL - Não existe a cpg.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        Excluir(CanalCPG, command);
                        Persistencia.Cadastro.LoggDAL.Incluir("CanalCPG", CanalCPG.Id, "EXCL", "");
                    }
                    catch (Exception erro)
                    {
                        // The Id is trimmed only for the message; a null Id would already have
                        // failed in Existe.
                        throw new Exception("CanalCPGDAL - Falha na exclusão de cpg com id " + CanalCPG.Id.Trim() + "\n" + erro.Message);
                    }
                    return retorno;
                }
            }
        }
        /// <summary>
        /// Deletes by Canal and Id through the caller's command, as Atualizar does for rows missing
        /// from the new list.
        /// </summary>
        public static string Excluir(Modelo.Comercial.CanalCPG CanalCPG, SqlCommand command)
        {
            string retorno = "";
            try
            {
                command.CommandText = " delete from CanaisCPGs where Canal = @Canal and Id = @Id ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Canal", CanalCPG.IdCanal));
                command.Parameters.Add(new SqlParameter("@Id", CanalCPG.Id));
                command.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception("CanalCPGDAL - Falha na exclusão interna de cpg com id " + CanalCPG.Id.Trim() + "\n" + erro.Message);
            }
            return retorno;
        }
        /// <summary>
        /// Runs all four checks and concatenates their messages, each of which ends in a newline,
        /// so an item failing two checks yields two lines. An empty result means the item passed.
        /// ConsistirCanal and ConsistirCPGInterna each make a database call through CanalDAL and
        /// CPGDAL.
        /// </summary>
        public static string Consistir(Modelo.Comercial.CanalCPG CanalCPG)
        {
            string retorno = "";
            // consistir
            retorno += ConsistirCanal(CanalCPG.IdCanal);
            retorno += ConsistirId(CanalCPG.Id);
            retorno += ConsistirNome(CanalCPG.Nome);
            retorno += ConsistirCPGInterna(CanalCPG.CPGInterna);

            return retorno;
        }
        /// <summary>
        /// Valid only when CanalDAL.Existe reports the code; otherwise the code itself is echoed in
        /// the message.
        /// </summary>
        public static string ConsistirCanal(string id)
        {
            string retorno = "";
            if (!CanalDAL.Existe(id))
            {
                retorno = "Canal inválido. " + id + System.Environment.NewLine;
            }
            return retorno;
        }
        /// <summary>
        /// The Id passes only when Util.ConsistirAlfa returns an empty string for it with the limit
        /// 16.
        /// </summary>
        public static string ConsistirId(string id)
        {
            string retorno = "";
            if (Util.ConsistirAlfa(id, 16) != "")
            {
                retorno = "Id inválido. " + id + System.Environment.NewLine;
            }
            return retorno;
        }
        /// <summary>
        /// The same rule as ConsistirId, with the limit 60.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string retorno = "";
            if (Util.ConsistirAlfa(x, 60) != "")
                retorno = "Nome invalido. " + x + System.Environment.NewLine;
            return retorno;
        }
        /// <summary>
        /// Valid only when CPGDAL.Existe finds the code, which is what the inner joins in Ler and
        /// GetList rely on to return the row.
        /// </summary>
        public static string ConsistirCPGInterna(string id)
        {
            string retorno = "";
            if (!Cadastro.CPGDAL.Existe(id))
            {
                retorno = "cpg interna inválida. " + id + System.Environment.NewLine;
            }
            return retorno;
        }
        /// <summary>
        /// Returns every row of one channel, each joined with CPG to fill NomeCPGInterna. When
        /// nothing matches, the list is empty. Atualizar uses it as the snapshot of the current
        /// state.
        /// </summary>
        public static List<Modelo.Comercial.CanalCPG> GetList(string idCanal)
        {
            List<Modelo.Comercial.CanalCPG> Lista = new List<Modelo.Comercial.CanalCPG>();

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string txtSql = @"select 
      CanaisCPGs.Canal as Canal,
      CanaisCPGs.Id as Id, 
      CanaisCPGs.Nome as Nome,
      CanaisCPGs.CPGInterna as CPGInterna, 
	  CPG.Nome as NomeCPGInterna
 from CanaisCPGs
 inner join CPG on CPG.Codigo = CanaisCPGs.CPGInterna
 where CanaisCPGs.Canal = @Canal";
                    command.CommandText = txtSql;
                    // A null idCanal is sent as DBNull. Under the default ANSI_NULLS setting,
                    // "Canal = NULL" matches no row, so the list comes back empty.
                    command.Parameters.Add(new SqlParameter("@Canal", (object)idCanal ?? DBNull.Value));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Modelo.Comercial.CanalCPG item = new Modelo.Comercial.CanalCPG();

                            item.IdCanal = Util.ConverteParaString(reader["Canal"]);
                            item.Id = Util.ConverteParaString(reader["Id"]);
                            item.Nome = Util.ConverteParaString(reader["Nome"]);
                            item.CPGInterna = Util.ConverteParaString(reader["CPGInterna"]);
                            item.NomeCPGInterna = Util.ConverteParaString(reader["NomeCPGInterna"]);
                            Lista.Add(item);
                        }
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("CanalCPGDAL - Falha na coleta de CPG. \n" + erro.Message);
                }
                return Lista;
            }
        }
        /// <summary>
        /// Fills a DataSet through PesquisaDAL.Pesquisar with one display column and the Id, with
        /// cond passed as null. The display column is built as "Nome &lt;Id&gt;", with both parts
        /// right-trimmed: Nome "Varejo  " and Id "V1 " give "Varejo &lt;V1&gt;".
        /// </summary>
        public static DataSet GetCombo(string idCanal)
        {
            try
            {
                DataSet ret = new DataSet();
                string cond = null;
                Cadastro.PesquisaDAL.Pesquisar(

                  @" select   " +
                "  (rtrim(Nome) + ' <' + rtrim(Id) + '>')  as Nome, " +
                "  Id as Id "+
                " from CanaisCPGs "+
                " where Canal = '" + idCanal.Trim().Replace("'", "''") + "'" +
                " order by Nome ",

                    ret, cond);
                return ret;
            }
            catch (Exception erro)
            {
                throw new Exception("CanalCPGDAL - Falha na coleta de CPG. \n" + erro.Message);
            }
        }
    }
}
