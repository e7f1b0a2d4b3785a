/*
 * Maintains the TributacoesPDV table, keyed by Id, with reads, existence checks, single-row writes
 * and a bulk synchronisation. Each public single-row write checks existence on its own connection,
 * then opens a connection and transaction and hands a command to the overload that takes a
 * SqlCommand; those overloads only set the SQL and parameters and execute, leaving commit and
 * logging to their caller. Atualizar reuses the same overloads on one command to make the table
 * match an incoming list, inserting new Ids, updating changed names and deleting Ids no longer
 * present, all in one transaction. Validation follows the same code and name rules as
 * TributacaoDAL, but only Atualizar turns a validation failure into an exception. Writes are
 * recorded through Cadastro.LoggDAL.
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
    /// All members are static; each call uses its own connection unless a SqlCommand is passed in
    /// by the caller.
    /// </summary>
    public class TributacaoPDVDAL
    {
        #region Consultas
        /// <summary>
        /// Lê uma tribuatação de PDV.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Ler(TributacaoPDV tributacao)
        {
            // Empty on success; otherwise it names the Id that was not found.
            string msg = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open runs before the try, so a connection failure escapes without the class
                // prefix.
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string cmd = "";
                    cmd += " select top 1 ";
                    cmd += "    Id, ";
                    cmd += "    Nome ";
                    cmd += "  from TributacoesPDV ";
                    cmd += "  where Id = @Id ";
                    command.CommandText = cmd;

                    // The key is trimmed for the lookup; the top 1 loop below runs at most once
                    // and copies the stored Id and Nome into the passed object.
                    command.Parameters.Add(new SqlParameter("@Id", tributacao.Id.Trim()));

                    bool SeExiste = false;

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            SeExiste = true;
                            tributacao.Id = dr["Id"].ToString();
                            tributacao.Nome = dr["Nome"].ToString();
                        }
                    }

                    if (!SeExiste)
                    {
                        msg = "Não existe a tributação. " + tributacao.Id;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TributacaoPDVDAL - Falha na leitura de tributação. \n" + ex.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Lê se exite uma tributação de PDV.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Existe(String id)
        {
            // Stays true unless the count is exactly zero.
            bool result = true;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = "select count(*) from TributacoesPDV where Id = @Id ";
                    command.Parameters.Clear();
                    // The Id is compared exactly as given, without trimming or case change;
                    // Incluir, Alterar and Excluir all pass tributacao.Id unchanged.
                    command.Parameters.Add(new SqlParameter("@Id", id));

                    Int32 Conta = (Int32)command.ExecuteScalar();

                    if (Conta == 0)
                    {
                        result = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TributacaoPDVDAL - Falha na leitura rápida de tributação. \n" + ex.Message);
                }

                return result;
            }
        }
        #endregion

        #region Persistencia
        /// <summary>
        /// Inclui uma nova tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Incluir(TributacaoPDV tributacao)
        {
            string msg = "";

            // A validation failure does not stop the insert: only a summary line with the Id goes
            // into msg, which is returned to the caller after the write.
            if (Consistir(tributacao) != "") { msg = msg + "TributacaoPDVDAL - Erros no tributacao " + tributacao.Id; }


            // Existence is checked on its own connection before the transaction below begins.
            if (Existe(tributacao.Id))
            {
                throw new Exception("TributacaoPDVDAL - Já existe a tributação.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                // The insert is committed only after the overload returns; if it throws, the
                // transaction is disposed without a commit and SQL Server rolls it back.
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        try
                        {
                            command.Transaction = transaction;
                            Incluir(tributacao, command);
                            transaction.Commit();
                            // A successful insert writes two log entries: this one with an empty
                            // key and action ALTE, and the INCL entry with the Id after the try.
                            Cadastro.LoggDAL.Incluir("TributacaoPDV", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("TributacaoPDVDAL - Falha na inclusão.\n" + ex.Message);
                        }

                        // This call sits outside the try, so a logging failure here escapes
                        // without the class prefix.
                        Cadastro.LoggDAL.Incluir("TributacaoPDV", tributacao.Id, "INCL", "");

                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Inclui uma nova tributação de PDV.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Incluir(TributacaoPDV tributacao, SqlCommand command)
        {
            // The caller owns the connection, the transaction and the command. Parameters are
            // cleared before they are added, so the same command can be reused across calls.
            try
            {
                string cmd = "insert into TributacoesPDV ( " +
                "   Id, " +
                "   Nome " +
                ") values ( " +
                "   @Id, " +
                "   @Nome  " +
                ") ";
                command.CommandText = cmd;

                command.Parameters.Clear();
                // The Id is upper-cased but not trimmed, so " P1", which passes validation after
                // trimming, is stored with its leading space.
                command.Parameters.Add(new SqlParameter("@Id", tributacao.Id.ToUpper()));
                command.Parameters.Add(new SqlParameter("@Nome", tributacao.Nome));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("TributacaoPDVDAL - Falha na inclusão de tributação. \n" + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Altera uma nova tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Alterar(TributacaoPDV tributacao)
        {
            string msg = "";

            // As in Incluir, validation errors only reach msg and the update still runs.
            if (Consistir(tributacao) != "") { msg = msg + "TributacaoPDVDAL - Erros no tributacao " + tributacao.Id; }


            if (!Existe(tributacao.Id))
            {
                throw new Exception("TributacaoPDVDAL - Não existe a tributação.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        try
                        {
                            command.Transaction = transaction;
                            // The overload clears and sets the parameters itself; commit and
                            // logging stay here.
                            Alterar(tributacao, command);
                            transaction.Commit();
                            Cadastro.LoggDAL.Incluir("TributacaoPDV", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("TributacaoPDVDAL - Falha na alteração.\n" + ex.Message);
                        }

                        Cadastro.LoggDAL.Incluir("TributacaoPDV", tributacao.Id, "ALTE", "");

                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Altera uma nova tributação de PDV.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Alterar(TributacaoPDV tributacao, SqlCommand command)
        {
            try
            {
                string msg = "";

                msg += " update TributacoesPDV set ";
                msg += " Nome = @Nome ";
                msg += " where Id = @Id ";
                // The SQL is assembled in a variable named msg; it holds the command text, not a
                // message.
                command.CommandText = msg;

                command.Parameters.Clear();
                // The row is matched by the upper-cased Id, and only Nome changes.
                command.Parameters.Add(new SqlParameter("@Id", tributacao.Id.ToUpper()));
                command.Parameters.Add(new SqlParameter("@Nome", tributacao.Nome));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("TributacaoPDVDAL - Falha na alteração de tributação. \n" + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Exclui uma tributação.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Excluir(TributacaoPDV tributacao)
        {
            string result = "";

            // No validation before deleting; only existence is required.
            if (!Existe(tributacao.Id))
            {
                throw new Exception("TributacaoPDVDAL - Não existe a tributação.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        try
                        {
                            command.Transaction = transaction;
                            Excluir(tributacao, command);
                            transaction.Commit();
                            // Same pair of log entries as the other writes: ALTE with an empty key
                            // here, then EXCL with the Id after the try.
                            Cadastro.LoggDAL.Incluir("TributacaoPDV", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("TributacaoPDVDAL - Falha na alteração.\n" + ex.Message);
                        }

                        Cadastro.LoggDAL.Incluir("TributacaoPDV", tributacao.Id, "EXCL", "");

                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Exclui uma tributação de PDV.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Excluir(TributacaoPDV tributacao, SqlCommand command)
        {
            string result = "";

            try
            {
                // The Id is passed as is; when Atualizar calls this, the object comes from the
                // database snapshot, so the Id matches the stored value exactly.
                command.CommandText = " delete from TributacoesPDV where Id = @Id ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", tributacao.Id));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("TributacaoPDVDAL - Falha na exclusão de tributação. \n" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Atualiza a coleção inteira de tribuatações de PDV.
        /// </summary>
        /// <param name="tributacoes"></param>
        /// <returns></returns>
        public static string Atualizar(IList<TributacaoPDV> tributacoes)
        {
            /*
             * Faz-se a consistencia de toda a coleta.
             */
            string msg1 = "";

            // Validation stops at the first invalid item: msg1 becomes non-empty and the next line
            // throws before anything is written, so the exception names only that Id.
            foreach (TributacaoPDV tributacao in tributacoes)
            {
                if (Consistir(tributacao) != "") { msg1 = msg1 + "TributacaoPDVDAL - Erros no tributacao " + tributacao.Id; }
                if (msg1 != "") { throw new Exception("TributacaoPDVDAL - Erros detectados na atualização.\n" + msg1); }

            }

            // A snapshot of the stored rows is taken on a separate connection before the
            // transaction opens; every later comparison uses it, not live reads.
            IList<TributacaoPDV> Aux = GetTable();

            /*
             * Faz-se os updates.
             */
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // Tracks whether any write happened, so the summary log entry is written only when
                // the table really changed.
                bool alterou = false;
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Every insert, update and delete below reuses this one command. Each
                        // helper clears the parameters before adding its own.
                        command.Transaction = transaction;

                        bool bExiste = false;

                        try
                        {
                            /*
                             * Faz-se as alterações e inclusões de itens da coleta.
                             */
                            foreach (TributacaoPDV tributacao in tributacoes)
                            {
                                // Reset for each incoming item; the inner search is linear, so
                                // this pass makes up to incoming count times stored count
                                // comparisons.
                                bExiste = false;
                                bool bAlterar = false;

                                foreach(TributacaoPDV auxTributacao in Aux) 
                                {
                                    // Ids are matched after trimming and upper-casing both sides,
                                    // so " ab" in the list matches "AB" stored.
                                    if (tributacao.Id.Trim().ToUpper() == auxTributacao.Id.Trim().ToUpper())
                                    {
                                        bExiste = true;
                                        // Names are also compared ignoring surrounding spaces and
                                        // case, so changing only the case of a name, as "Icms" to
                                        // "ICMS", issues no update.
                                        if (tributacao.Nome.Trim().ToUpper() != auxTributacao.Nome.Trim().ToUpper()) bAlterar = true;
                                        break;
                                    }
                                }
                                                                
                                if (bExiste)
                                {
                                    if (bAlterar)
                                    {
                                        Alterar(tributacao, command);
                                        alterou = true;
                                    }
                                }

                                if (!bExiste)
                                {
                                    // An incoming Id absent from the snapshot is inserted; two new
                                    // entries with the same Id would each be inserted.
                                    Incluir(tributacao, command);
                                    alterou = true;
                                }
                            }

                            /*
                              * Faz-se as ecxclusões de itens da coleta.
                              */
                            foreach (TributacaoPDV auxTributacao in Aux)
                            {
                                // The second pass deletes each stored row whose Id, compared the
                                // same way, is not in the incoming list, so an empty list deletes
                                // every row. With stored A "Icms" and B "Iss" and a list of "a"
                                // "ICMS" and C "Pis", A matches with an equal name and is left
                                // alone, C is inserted and B is deleted.
                                bExiste = false;

                                foreach (TributacaoPDV listaTributacao in tributacoes)
                                {
                                    if (listaTributacao.Id.Trim().ToUpper() == auxTributacao.Id.Trim().ToUpper())
                                    {
                                        bExiste = true;
                                        break;
                                    }
                                }

                                if (!bExiste)
                                {
                                    // The stored object is passed, so the delete uses the Id
                                    // exactly as it is in the table.
                                    Excluir(auxTributacao, command);
                                    alterou = true;
                                }
                            }
                            /*
                             * Faz-se o LOGG de alterações efetivadas.
                             */
                            transaction.Commit();

                            // The commit has already run, so the summary entry under the key
                            // "Coleção" is written only after every write of this call is durable.
                            if (alterou)
                            {
                                Cadastro.LoggDAL.Incluir("TributacaoPDV", "Coleção", "ALTE", "");
                            }
                        }
                        catch (Exception ex)
                        {
                            // On any failure the transaction is left uncommitted, so disposal
                            // rolls back every write of this call; the error text is logged as
                            // FALHA before rethrowing.
                            Cadastro.LoggDAL.Incluir("TributacaoPDV", "Coleção", "FALHA", ex.Message.Trim());
                            throw new Exception("TributacaoPDVDAL - Falha na atualização de tributações.\n" + ex.Message);
                        }

                        // Always empty at this point, since any validation message would already
                        // have thrown.
                        return msg1;
                    }
                }
            }
        }
        #endregion

        #region Consistências
        /// <summary>
        /// Consiste uma tributação de PDV.
        /// </summary>
        /// <param name="tributacao"></param>
        /// <returns></returns>
        public static string Consistir(TributacaoPDV tributacao)
        {
            string msg = "";

            // An empty result means valid; each failing check adds one line ending in a newline.
            msg += ConsistirId(tributacao.Id);
            msg += ConsistirNome(tributacao.Nome);

            return msg;
        }

        /// <summary>
        /// Consiste o código.
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public static string ConsistirId(string codigo)
        {
            string msg = "";

            // Same rule as the general codes: 1 to 16 digits or upper-case letters after trimming,
            // so "PDV01" passes, "pdv01" fails and a null Id throws.
            if (!(Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)")))
            {
                msg = "Id inválido. " + codigo + Environment.NewLine;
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

            // The name is cleaned only for the check and the message; the object keeps its Nome as
            // given, and that is what gets written.
            Nome = Modelo._Util.Util.LimparCaracteres(Nome);

            // Any non-empty text from ConsistirAlfa, called with limit 40, marks the name invalid.
            if (Modelo._Util.Util.ConsistirAlfa(Nome, 40) != "") msg = "Nome inválido. " + Nome + Environment.NewLine;

            return msg;
        }
        #endregion         

        /// <summary>
        /// Retorna uma coleção de tributações de PDV.
        /// </summary>
        /// <returns></returns>
        public static IList<TributacaoPDV> GetTable()
        {
            // Returns an empty list when the table has no rows, and Atualizar then treats every
            // incoming item as an insert.
            IList<TributacaoPDV> lista = new List<TributacaoPDV>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string cmd =
                    "select  " +
                    "     Id,  " +
                    "     Nome  " +
                    "from TributacoesPDV " +
                    "order by Id ";
                    command.CommandText = cmd;

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            TributacaoPDV tributacao = new TributacaoPDV();
                            // Values are copied as stored, without trimming, and Atualizar trims
                            // them itself when comparing.
                            tributacao.Id = dr["Id"].ToString();
                            tributacao.Nome = dr["Nome"].ToString();
                            lista.Add(tributacao);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TributacaoPDVDAL - Falha na coleta de Tributações. \n" + ex.Message);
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

            // Aliasing Id as Codigo gives this dataset the same Nome and Codigo columns as the
            // general tributação combo; name "Padrao " with Id "P1" shows as "Padrao [P1]".
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
            "   (RTRIM(Nome) + ' [' + RTRIM(Id) + ']') as Nome," +
            "   Id as Codigo " +
            " from TributacoesPDV " +
            " order by Id ", ds);

            return ds;
        }
    }
}
