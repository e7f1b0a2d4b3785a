/*
 * Reads, validates and writes service orders (CRMOS) and their notes (CRMOSApontamentos) in SQL
 * Server, opening a new connection from RegraNegocio.Conexao in each public method. Incluir,
 * Alterar and Excluir first call Consistir and/or Existe, then run every write inside one
 * transaction and record a LoggDAL entry after the commit. Ler fills a caller-supplied CRMOS from
 * a header-plus-notes join, and GetTable builds a list from a UNION of header and note rows.
 * Parametrizar is shared by the writes and sets every column parameter on the command each time it
 * is called. Errors are rethrown as plain Exception with a "CRMOSDAL - " prefix followed by the
 * inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Chat;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;

namespace Persistencia.Chat
{
    /// <summary>
    /// Stateless static data-access class; every method takes its input from arguments and keeps
    /// nothing between calls, so the methods can be called in any order.
    /// </summary>
    public class CRMOSDAL
    {
        #region Procedimentos de Consulta
        /// <summary>
        /// Fills os in place from the row with os.Id and returns "" on success or "Não existe a
        /// OS." when no row matches. The left join gives one row per note, or one row with null
        /// note columns when there are none; the coalesce calls turn those nulls into
        /// NumeroApontamento 0 and similar defaults so the loop can tell the cases apart.
        /// </summary>
        public static string Ler (CRMOS os)
        {
            var msg = "";
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    var sql = " select \r\n" +
                              "   CRMOS.Id, \r\n" +
                              "   CRMOS.Tipo, \r\n" +
                              "   CRMOS.Status, \r\n" +
                              "   CRMOS.Situacao, \r\n" +
                              "   CRMOS.Clifor,\r\n" +
                              "   coalesce(CRMOS.Secundario, '') as Secundario,\r\n" +
                              "   CRMOS.Data, \r\n" +
                              "   CRMOS.DataPrevTermino, \r\n" +
                              "   CRMOS.Consultor, \r\n" +
                              "   CRMOS.Executor, \r\n" +
                              "   CRMOS.Assunto, \r\n" +
                              "   CRMOS.Detalhamento, \r\n" +
                              "   CRMOS.Prioridade, \r\n" +
                              "\r\n" +
                              "   coalesce(CRMOSApontamentos.Id, 0) as NumeroApontamento, \r\n" +
                              "   coalesce(CRMOSApontamentos.OS, 0) as OSApontamento, \r\n" +
                              "   coalesce(CRMOSApontamentos.Status, 'A') as StatusApontamento, \r\n" +
                              "   coalesce(CRMOSApontamentos.Situacao, '') as SituacaoApontamento,\r\n" +
                              "   coalesce(CRMOSApontamentos.Data, '19000101') as DataApontamento, \r\n" +
                              "   coalesce(CRMOSApontamentos.Executor, '') as ExecutorApontamento, \r\n" +
                              "   coalesce(CRMOSApontamentos.Detalhamento, '') as DetalhamentoApontamento \r\n" +
                              "\r\n" +
                              "   from CRMOS \r\n" +
                              "        left join CRMOSApontamentos \r\n" +
                              "     on CRMOSApontamentos.OS = CRMOS.Id \r\n" +
                              "  where CRMOS.Id = @Id";
                    command.CommandText = sql;
                    // Only os.Id is read from the argument; every other field is overwritten from
                    // the database.
                    command.Parameters.Add(new SqlParameter("@Id", os.Id));

                    //ler cabecalho e grid
                    var achei = false;
                    using (var dr = command.ExecuteReader())
                    {
                        // Clearing first makes a repeated Ler on the same object replace the notes
                        // instead of appending to them.
                        os.Apontamentos.Clear();

                        while (dr.Read())
                        {
                            // cabecalho
                            achei = true;
                            // The header is taken from the first row only. With 3 notes the reader
                            // yields 3 rows: row 1 fills the header and adds note 1, so Count
                            // becomes 1 and rows 2 and 3 only add notes. With no notes there is a
                            // single row, so this branch also runs only once.
                            if (os.Apontamentos.Count == 0)
                            {
                                os.Id = int.Parse(dr["Id"].ToString());
                                os.Tipo = dr["Tipo"].ToString();
                                os.Status = dr["Status"].ToString();
                                os.Situacao = dr["Situacao"].ToString();
                                os.Clifor.Codigo = dr["Clifor"].ToString();
                                os.Secundario.Id = dr["Secundario"].ToString();
                                os.Data = DateTime.Parse(dr["Data"].ToString());
                                os.DataPrevTermino = DateTime.Parse(dr["DataPrevTermino"].ToString());
                                os.Consultor.Codigo = dr["Consultor"].ToString();
                                os.Executor.Codigo = dr["Executor"].ToString();
                                os.Assunto.Id = dr["Assunto"].ToString();
                                os.Detalhamento = dr["Detalhamento"].ToString();
                                os.Prioridade = dr["Prioridade"].ToString();

                                // completa dados do cliente, secundario(vazio), usuarios e assunto
                                UsuarioDAL.Ler(os.Consultor);
                                UsuarioDAL.Ler(os.Executor);
                                CliforDAL.Ler(os.Clifor);
                                CRMAssuntoDAL.Ler(os.Assunto);
                            }

                            // apontamentos
                            var apontamento = new CRMOSApontamento();
                            // NumeroApontamento is 0 only on the row that the left join pads for
                            // an OS without notes, so no empty note object is added in that case.
                            if (int.Parse(dr["NumeroApontamento"].ToString()) > 0)
                            {
                                apontamento.Id = int.Parse(dr["NumeroApontamento"].ToString());
                                apontamento.OS.Id = int.Parse(dr["OSApontamento"].ToString());
                                apontamento.Status = dr["StatusApontamento"].ToString();
                                apontamento.Situacao = dr["SituacaoApontamento"].ToString();
                                apontamento.Data = DateTime.Parse(dr["DataApontamento"].ToString());
                                apontamento.Executor.Codigo = dr["ExecutorApontamento"].ToString();
                                apontamento.Detalhamento = dr["DetalhamentoApontamento"].ToString();

                                // completa user
                                UsuarioDAL.Ler(apontamento.Executor);

                                os.Apontamentos.Add(apontamento);
                            }
                        }
                    }
                    // achei stays false only when the reader returned no rows, meaning no CRMOS
                    // row has this Id.
                    if (!achei)
                    {
                        msg = "Não existe a OS.";
                        return msg;
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures, lookup failures and SQL errors all arrive here and lose
                    // their original exception type; only the message text is kept.
                    throw new Exception("CRMOSDAL - Falha na leitura de OS. \n" + ex.Message);
                }
                return msg;
            }
        }
        /// <summary>
        /// Returns true when at least one CRMOS row has this Id. It is used as a guard by Incluir,
        /// Alterar and Excluir, each of which runs it on its own connection before opening its
        /// transaction.
        /// </summary>
        public static bool Existe(int id)
        {
            var msg = true;
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    command.CommandText = "select count(*) from CRMOS where Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));

                    // count(*) comes back from SQL Server as int, which makes the direct cast
                    // valid; a zero count is the only case that gives false.
                    var x = (int)command.ExecuteScalar();
                    if (x == 0) { msg = false; }
                }
                catch (Exception ex)
                {
                    throw new Exception("CRMOSDAL - Falha em ver se existe de OS. \n" + ex.Message);
                }
                return msg;
            }
        }
        #endregion procedimentos de consulta

        #region Procedimentos de manutenção
        /// <summary>
        /// Validates os, makes sure its current Id is not already in use, then in one transaction
        /// inserts the header, reads back the generated Id and inserts the first note. It returns
        /// "" on success, and os.Id and os.Detalhamento are changed on the caller's object.
        /// </summary>
        public static string Incluir(CRMOS os)
        {
            // Consistir also checks the Id with ConsistirId, so an Id outside the range given
            // there fails validation before any insert is tried.
            var msg = Consistir(os);
            if (msg != "")
                throw new Exception("CRMOSDAL - Erros detectados.\n" + msg);

            // verifica se ja existe o codigo
            if (Existe(os.Id))
                throw new Exception("CRMOSDAL - Já existe a OS.");

            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                // If anything throws before Commit, disposing the uncommitted transaction rolls
                // back both inserts, so a header is never left without its first note.
                using (var transacao = connection.BeginTransaction())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transacao;
                        try
                        {
                            // inclui cabecalho
                            var sql = " insert into CRMOS ( \r\n" +
                                      "     Tipo, \r\n" +
                                      "     Status, \r\n" +
                                      "     Situacao, \r\n" +
                                      "     Clifor, \r\n" +
                                      "     Secundario,\r\n" +
                                      "     Data, \r\n" +
                                      "     DataPrevTermino, \r\n" +
                                      "     Consultor, \r\n" +
                                      "     Executor, \r\n" +
                                      "     Assunto, \r\n" +
                                      "     Detalhamento, \r\n" +
                                      "     Prioridade \r\n" +
                                      " ) Values ( \r\n" +
                                      "     @Tipo, \r\n" +
                                      "     @Status, \r\n" +
                                      "     @Situacao, \r\n" +
                                      "     @Clifor,\r\n" +
                                      "     @Secundario,\r\n" +
                                      "     @Data, \r\n" +
                                      "     @DataPrevTermino, \r\n" +
                                      "     @Consultor, \r\n" +
                                      "     @Executor, \r\n" +
                                      "     @Assunto, \r\n" +
                                      "     @Detalhamento, \r\n" +
                                      "     @Prioridade \r\n" +
                                      " ); select Scope_Identity(); ";
                            command.CommandText = sql;
                            // Parametrizar also adds @Id and @OS, which this insert does not use;
                            // the Id column is not inserted, so the database assigns it.
                            Parametrizar(command, os);

                            // lê Id numérico
                            os.Id = Convert.ToInt32(command.ExecuteScalar());

                            // inclui apontamento inicial
                            sql = "";
                            sql += " insert into CRMOSApontamentos ( ";
                            sql += " OS, ";
                            sql += " Status, ";
                            sql += " Situacao, ";
                            sql += " Data, ";
                            sql += " Executor, ";
                            sql += " Detalhamento ";
                            sql += " ) Values ( ";
                            sql += " @OS, ";
                            sql += " @Status, ";
                            sql += " @Situacao, ";
                            sql += " @Data, ";
                            sql += " @Executor, ";
                            sql += " @Detalhamento ";
                            sql += " ) ";
                            command.CommandText = sql;

                            // Overwrites the caller's Detalhamento after the header is already
                            // stored, so only the note gets this fixed text, and the object keeps
                            // it afterwards.
                            os.Detalhamento = "Inclusão da OS";
                            // Parametrizar runs again so that @OS carries the new Id; it clears
                            // the old parameters first, so the command can be reused.
                            Parametrizar(command, os);
                            // The first note reuses the header's Status, Situacao, Data and
                            // Executor, because all of these parameters come from os.
                            command.ExecuteNonQuery();

                            // grava transação
                            transacao.Commit();

                            // grava log
                            LoggDAL.Incluir("CRMOS", os.Id.ToString(), "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CRMOSDAL - Falha na inclusão de OS. \n" + ex.Message);
                        }
                        return "";
                    }
                }
            }
        }
        /// <summary>
        /// Validates os, requires that it exists, then in one transaction updates the header and
        /// appends a new note built from the same object. It returns msg, which is "" at this point
        /// because any validation message has already caused a throw.
        /// </summary>
        public static string Alterar(CRMOS os)
        {
            var msg = Consistir(os);
            if (!msg.Equals(""))
                throw new Exception("CRMOSDAL - Erros detectados.\n" + msg);

            // verifica se ja existe o codigo
            if (!Existe(os.Id))
                throw new Exception("CRMOSDAL - Não existe a OS.");

            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (var transacao = connection.BeginTransaction())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transacao;
                        try
                        {
                            // alterar cabecalho
                            var sql = " update CRMOS set \r\n" +
                                      "     Status = @Status, \r\n" +
                                      "     Situacao = @Situacao, \r\n" +
                                      "     Clifor = @Clifor, \r\n" +
                                      "     Secundario = @Secundario, \r\n" +
                                      "     DataPrevTermino = @DataPrevTermino, \r\n" +
                                      "     Consultor = @Consultor, \r\n" +
                                      "     Executor = @Executor, \r\n" +
                                      "     Assunto = @Assunto, \r\n" +
                                      "     Prioridade = @Prioridade \r\n" +
                                      " where Id = @Id ";
                            command.CommandText = sql;
                            command.Connection = connection;
                            Parametrizar(command, os);
                            command.ExecuteNonQuery();

                            // incluir apontamento
                            sql = "";
                            sql += " insert into CRMOSApontamentos ( ";
                            sql += " OS, ";
                            sql += " Status, ";
                            sql += " Situacao, ";
                            sql += " Data, ";
                            sql += " Executor, ";
                            sql += " Detalhamento ";
                            sql += " ) Values ( ";
                            sql += " @OS, ";
                            sql += " @Status, ";
                            sql += " @Situacao, ";
                            sql += " @Data, ";
                            sql += " @Executor, ";
                            sql += " @Detalhamento ";
                            sql += " ) ";
                            command.CommandText = sql;
                            // The same parameter set serves the second statement: @OS equals
                            // os.Id, and Status, Situacao, Data, Executor and Detalhamento are
                            // taken from the header object.
                            Parametrizar(command, os);
                            command.ExecuteNonQuery();

                            // grava transação
                            transacao.Commit();

                            // grava log
                            LoggDAL.Incluir("CRMOS", os.Id.ToString(), "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CRMOSDAL - Falha na alteração de OS. \n" + ex.Message);
                        }
                        return msg;
                    }
                }
            }
        }
        /// <summary>
        /// Deletes an OS together with all its notes in one transaction and returns "" on success.
        /// No validation is done beyond the existence check.
        /// </summary>
        public static string Excluir(CRMOS os)
        {
            var msg = "";
            if (!Existe(os.Id))
                throw new Exception("CRMOSDAL - Não existe a OS.");

            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (var transacao = connection.BeginTransaction())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transacao;
                        try
                        {
                            // excluir apontamentos
                            command.CommandText = " delete from CRMOSApontamentos where OS = @Id ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", os.Id));
                            command.ExecuteNonQuery();

                            //exclui cabecalho
                            command.CommandText = " delete from CRMOS where Id = @Id ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", os.Id));
                            command.ExecuteNonQuery();

                            // grava transação
                            transacao.Commit();

                            // Grava Log
                            LoggDAL.Incluir("CRMOS", os.Id.ToString(), "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CRMOSDAL - Falha na exclusão de OS. \n" + ex.Message);
                        }
                        return msg;
                    }
                }
            }
        }
        #endregion procedimentos de manutenção

        #region Rotinas de Apoio
        /// <summary>
        /// Joins the messages of all field checks into one string, each ending with a newline; ""
        /// means every check passed. Example: an invalid Tipo and an invalid Prioridade give two
        /// lines, "Tipo inválido.  x" followed by "Prioridade inválida.  y". Clifor, Consultor,
        /// Executor and Assunto are checked by existence lookups, each on its own connection.
        /// </summary>
        public static string Consistir(CRMOS os)
        {
            var msg = "";
            try
            {
                // cabecalho
                msg += ConsistirId(os.Id.ToString());
                msg += ConsistirTipo(os.Tipo);
                msg += ConsistirStatus(os.Status);
                msg += ConsistirSituacao(os.Situacao);
                msg += ConsistirClifor(os.Clifor.Codigo);
                // The DateTime is turned into text with the current culture's format before it is
                // checked, so ConsistirData receives a formatted string, not the value itself.
                msg += ConsistirData(os.Data.ToString());
                msg += ConsistirDataPrevTermino(os.DataPrevTermino.ToString());
                msg += ConsistirConsultor(os.Consultor.Codigo);
                msg += ConsistirExecutor(os.Executor.Codigo);
                msg += ConsistirAssunto(os.Assunto.Id);
                msg += ConsistirDetalhamento(os.Detalhamento);
                msg += ConsistirPrioridade(os.Prioridade);

                // apontamento
                foreach (var apt in os.Apontamentos)
                {
                    msg += ConsistirId(apt.Id.ToString());
                    msg += ConsistirStatus(apt.Status);
                    msg += ConsistirSituacao(apt.Situacao);
                    msg += ConsistirData(apt.Data.ToString());
                    msg += ConsistirExecutor(apt.Executor.Codigo);
                    msg += ConsistirDetalhamento(apt.Detalhamento);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("CRMOSDAL - Falha na consistência de OS. \n" + ex.Message);
            }

            return msg;
        }
        /// <summary>
        /// Returns a message line when Util.ConsistirNum reports an error for x with bounds 0 and
        /// 999999, otherwise "". The header Id and each note Id pass through this check.
        /// </summary>
        public static string ConsistirId(string x)
        {
            var msg = "";
            if (!Util.ConsistirNum(x, 0, 0m, 999999m).Equals(""))
                msg = "Id inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Accepts only values that Util.ConsistirFaixa finds in CRMOS.TiposValidos; any non-empty
        /// result from it becomes a message line.
        /// </summary>
        public static string ConsistirTipo(string x)
        {
            var msg = "";
            if (!Util.ConsistirFaixa(x, CRMOS.TiposValidos).Equals(""))
                msg = "Tipo inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Used for both the header status and each note status, against the same
        /// CRMOS.StatussValidos list.
        /// </summary>
        public static string ConsistirStatus(string x)
        {
            var msg = "";
            if (!Util.ConsistirFaixa(x, CRMOS.StatussValidos).Equals(""))
                msg = "Status inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Used for both the header and note situations, against CRMOS.SituacoesValidas.
        /// </summary>
        public static string ConsistirSituacao(string situacao)
        {
            var msg = "";
            if (!Util.ConsistirFaixa(situacao, CRMOS.SituacoesValidas).Equals(""))
                msg = "Situação inválida. " + situacao + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Calls Util.ConsistirData with dias 7200 and diasFuturos 720. The same arguments are used
        /// for the note dates and for the planned end date below, which differs only in its
        /// message.
        /// </summary>
        public static string ConsistirData(string x)
        {
            var msg = "";
            if (!Util.ConsistirData(x, dias: 7200, diasFuturos: 720).Equals(""))
                msg = " Data inválida. " + x + Environment.NewLine;
            return msg;
        }
        public static string ConsistirDataPrevTermino(string x)
        {
            var msg = "";
            if (!Util.ConsistirData(x, dias: 7200, diasFuturos: 720).Equals(""))
                msg = " Data prevista de término inválida. " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Valid only when CliforDAL.Existe finds the code; each call is one database lookup.
        /// </summary>
        public static string ConsistirClifor(string x)
        {
            var msg = "";
            if (!CliforDAL.Existe(x))
                msg = "Clifor inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Consultor and Executor are both checked against UsuarioDAL.Existe; the methods differ
        /// only in their message text.
        /// </summary>
        public static string ConsistirConsultor(string x)
        {
            var msg = "";
            if (!UsuarioDAL.Existe(x))
                msg = "Consultor inválido.  " + x + Environment.NewLine;
            return msg;
        }
        public static string ConsistirExecutor(string x)
        {
            var msg = "";
            if (!UsuarioDAL.Existe(x))
                msg = "Executor inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Valid only when CRMAssuntoDAL.Existe finds the id.
        /// </summary>
        public static string ConsistirAssunto(string x)
        {
            var msg = "";
            if (!CRMAssuntoDAL.Existe(x))
                msg = "Assunto inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Checks the text with Util.ConsistirAlfaBranco using limit 4000, the same value for the
        /// header and the notes.
        /// </summary>
        public static string ConsistirDetalhamento(string x)
        {
            var msg = "";
            if (!Util.ConsistirAlfaBranco(x, 4000).Equals(""))
                msg = "Detalhamento inválido.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Accepts only values that Util.ConsistirFaixa finds in CRMOS.PrioridadesValidas.
        /// </summary>
        public static string ConsistirPrioridade(string x)
        {
            var msg = "";
            if (!Util.ConsistirFaixa(x, CRMOS.PrioridadesValidas).Equals(""))
                msg = "Prioridade inválida.  " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Builds a list of CRMOS for display, each with display names and its notes, from one
        /// UNION query. A consultor or clifor that is blank or "*" means no filter. The consultor
        /// filter matches orders in which that code is either consultant or executor.
        /// </summary>
        public static IList<CRMOS> GetTable(string consultor, string clifor)
        {
            var key = 0;
            IList<CRMOS> lista = new List<CRMOS>();
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // cabecalho
                    var sql = "select  \r\n" +
                             "     CRMOS.Id as OS, \r\n" +
                             "     '0' as Tipo,\r\n" +
                             "     '0' as Dobra, \r\n" +
                             "     CRMOS.Data as Data, \r\n" +
                             "     (rtrim(Clifor.NomeReduzido) + ' ' + rtrim(Clifor.Codigo)) as Clifor, \r\n" +
                             "     rtrim(CRMOS.Detalhamento) as Detalhes, \r\n" +
                             "     C1.Nome as Consultor, \r\n" +
                             "     C2.Nome as Executor, \r\n" +
                             "     CRMAssuntos.Nome as Assunto, \r\n" +
                             "     CRMOS.Status as Status, \r\n" +
                             "     CRMOS.Prioridade as Prioridade \r\n" +
                             " from CRMOS, Clifor, Usuarios C1, Usuarios C2, CRMAssuntos \r\n" +
                             "where Clifor.Codigo = CRMOS.Clifor \r\n" +
                             "  and C1.Codigo = CRMOS.Consultor \r\n" +
                             "  and C2.Codigo = CRMOS.Executor \r\n" +
                             "  and CRMAssuntos.Id = CRMOS.Assunto ";

                    // filtro
                    if (consultor.Trim().Equals("")) consultor = "*";
                    // The filter is added only when a value is given, and the parameter is bound
                    // only in that same case further down, so the SQL and the parameter list stay
                    // in step.
                    if (!consultor.Trim().Equals("*"))
                    {
                        sql += " and (CRMOS.Consultor = @Consultor   or ";
                        sql += "      CRMOS.Executor = @Consultor )";
                    }
                    if (clifor.Trim().Equals("")) clifor = "*";
                    if (!clifor.Trim().Equals("*"))
                    {
                        sql += " and (CRMOS.Clifor = @Clifor) ";
                    }

                    // apontamento
                    var apt = "union \r\n" +
                              "\r\n" +
                              "select  \r\n" +
                              "     CRMOSApontamentos.OS as OS, \r\n" +
                              "     '1' as Tipo,\r\n" +
                              "     CRMOSApontamentos.Id as Dobra, \r\n" +
                              "     CRMOSApontamentos.Data as Data, \r\n" +
                              "     '' as Clifor, \r\n" +
                              "     rtrim(CRMOSApontamentos.Detalhamento) as Detalhes, \r\n" +
                              "     C1.Nome as Consultor, \r\n" +
                              "     C2.Nome as Executor, \r\n" +
                              "     '' as Assunto, \r\n" +
                              "     '' as Status, \r\n" +
                              "     '' as Prioridade \r\n" +
                              " from CRMOS, CRMOSApontamentos, Usuarios C1, Usuarios C2\r\n" +
                              "where CRMOSApontamentos.OS = CRMOS.Id \r\n" +
                              "  and C1.Codigo = CRMOS.Consultor \r\n" +
                              "  and C2.Codigo = CRMOS.Executor ";
                    // filtro
                    if (consultor.Trim().Equals("")) consultor = "*";
                    if (!consultor.Trim().Equals("*"))
                    {
                        apt += " and (CRMOS.Consultor = @Consultor   or ";
                        apt += "      CRMOS.Executor = @Consultor )";
                    }
                    if (clifor.Trim().Equals("")) clifor = "*";
                    if (!clifor.Trim().Equals("*"))
                    {
                        apt += " and (CRMOS.Clifor = @Clifor) ";
                    }

                    sql += apt;
                    // Orders by OS, then Tipo so that each header row ('0') comes before its notes
                    // ('1'), then Dobra in descending order, so the notes of one OS come by
                    // descending note Id.
                    sql += "   order by 1, 2, 3 Desc ";
                    command.CommandText = sql;
                    if (!consultor.Trim().Equals("*"))
                        command.Parameters.Add(new SqlParameter("@Consultor", consultor.Trim()));
                    if (!clifor.Trim().Equals("*"))
                        command.Parameters.Add(new SqlParameter("@Clifor", clifor.Trim()));

                    // lê os para lista
                    var os = new CRMOS();

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // agrupa 
                            var readOs = int.Parse(dr["OS"].ToString());
                            // key tracks the OS being assembled. When the OS number changes, the
                            // finished object is added and a new one is started; key starts at 0,
                            // so nothing is added before the first row.
                            if (readOs != key)
                            {
                                // monta os
                                if (key != 0)
                                {
                                    // Example: rows (5,hdr), (5,note 12), (5,note 9), (7,hdr).
                                    // Reading OS 7 adds order 5 with notes 12 and 9, and order 7
                                    // is added after the loop.
                                    lista.Add(os);
                                }

                                // cria nova os
                                os = new CRMOS();
                            }
                            key = readOs;

                            // apontamento
                            var detailsForTable = new CRMOSApontamento();

                            // le dados como cabecalho ou grid
                            var cabecalho = (dr["Tipo"].ToString());
                            // The header row sets os.Id. If an OS has notes but no header row,
                            // because a join failed, its object is built from note rows only and
                            // its Id is never set from the reader.
                            if (cabecalho.Equals("0"))
                            {
                                // monta OS
                                os.Id = int.Parse(dr["OS"].ToString());
                                os.Clifor.Nome = dr["Clifor"].ToString();
                                os.Consultor.Nome = dr["Consultor"].ToString();
                                os.Assunto.Nome = dr["Assunto"].ToString();
                                os.Detalhamento = dr["Detalhes"].ToString();
                                os.Status = dr["Status"].ToString();
                                os.Prioridade = dr["Prioridade"].ToString();
                            }
                            else
                            {
                                // monta apontamento
                                detailsForTable.Id = int.Parse(dr["Dobra"].ToString());
                                detailsForTable.Data = DateTime.Parse(dr["Data"].ToString());
                                // The Executor column of a note row comes from C2, which is joined
                                // on CRMOS.Executor, so this name is the order's executor, not the
                                // note's own executor.
                                detailsForTable.Executor.Nome = dr["Executor"].ToString();
                                detailsForTable.Detalhamento = dr["Detalhes"].ToString();
                                os.Apontamentos.Add(detailsForTable);
                            }
                        }

                        // monta os
                        if (key != 0)
                        {
                            lista.Add(os);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("CRMOSDAL - Falha na coleta de OS. \n" + ex.Message);
                }
                // An empty list means that no order matched the filters.
                return lista;
            }
        }
        /*  Rotinas de Leitura / Gravação do Banco de Dados */
        public static void Parametrizar(SqlCommand command, CRMOS os)
        {
            // cabecalho
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Id", os.Id));
            // @Id and @OS carry the same value; update statements use @Id and note inserts use
            // @OS.
            command.Parameters.Add(new SqlParameter("@OS", os.Id));
            command.Parameters.Add(new SqlParameter("@Tipo", os.Tipo));
            command.Parameters.Add(new SqlParameter("@Status", os.Status));
            // The code fields are trimmed, but Tipo and Status are passed as they are; a null
            // string in any trimmed field throws NullReferenceException before any SQL runs.
            command.Parameters.Add(new SqlParameter("@Situacao", os.Situacao.Trim()));
            command.Parameters.Add(new SqlParameter("@Clifor", os.Clifor.Codigo.Trim()));
            // The trimmed Secundario id goes through Util.GetDBNull before binding, the only field
            // handled this way; Ler coalesces a null Secundario back to "".
            command.Parameters.Add(new SqlParameter("@Secundario", Util.GetDBNull(os.Secundario.Id.Trim())));
            command.Parameters.Add(new SqlParameter("@Data", os.Data));
            command.Parameters.Add(new SqlParameter("@DataPrevTermino", os.DataPrevTermino));
            command.Parameters.Add(new SqlParameter("@Consultor", os.Consultor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Executor", os.Executor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Assunto", os.Assunto.Id.Trim()));
            command.Parameters.Add(new SqlParameter("@Detalhamento", os.Detalhamento.Trim()));
            command.Parameters.Add(new SqlParameter("@Prioridade", os.Prioridade.Trim()));
        }
        #endregion rotinas de apoio
    }
}
