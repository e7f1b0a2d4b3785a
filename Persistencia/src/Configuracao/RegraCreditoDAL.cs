/*
 * Stores, validates and applies credit rules: a RegrasCredito row holds comma-separated criteria
 * lists, a value range, an order and a validity date, and RegrasCreditoCPG links it to payment
 * conditions. Incluir and Alterar validate first, then write the row and replace its links in one
 * transaction, logging after the commit. The Integrar overloads turn a note or order into
 * criteria, pick the first matching rule by Ordem and return its active conditions as a DataSet;
 * Calcular then expands one condition into instalments. Two [ThreadStatic] fields carry the chosen
 * rule code and the natureza code between these calls on one thread.
 */
using System;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System.Data;
using auxi = Modelo.Cadastro.Comum;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Financeiro;
using System.Linq;
using Modelo.API.V1.Cadastro;
using Modelo._Util;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// Every member is static. Most methods open and dispose their own SqlConnection per call;
    /// GravarCondicoes and Parametrizar instead work on a command the caller has already bound to
    /// its connection and transaction, so their statements commit or roll back with the caller's.
    /// </summary>
    public class RegraCreditoDAL
    {

        /// <summary>
        /// [ThreadStatic] gives each thread its own copy. The "" initializer runs only on the
        /// thread that initializes the class, so on other threads the field starts as null until
        /// the MV or Pedido Integrar overload assigns it; Calcular reads it for every row's
        /// Natureza.
        /// </summary>
        [ThreadStatic]
        public static string codigoNatureza = "";

        /// <summary>
        /// Fills the given regra in place from the row whose Codigo matches regra.Codigo after
        /// trimming, then appends each linked payment condition, filled through CPGDAL.Ler, to
        /// regra.Condicoes. It returns "" when the rule exists and a not-found message otherwise,
        /// without throwing for absence; database or parse errors are rethrown as a plain Exception
        /// carrying this class's prefix and the original message.
        /// </summary>
        public static string Ler(Modelo.Configuracao.RegraCredito regra)
        {
            string msg = "";

            // One connection serves both queries in sequence; the using block closes it on every
            // path, including the rethrow from the catch.
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    // The where clause matches a single code and top 1 caps the reader at one row,
                    // so the loop below runs at most once.
                    string txtsql = "select top 1 " +
                          "RegrasCredito.Codigo, " +
                          "RegrasCredito.Ordem,  " +
                          "RegrasCredito.Nome, " +
                          "RegrasCredito.Validade, " +
                          "RegrasCredito.FatoLista, " +
                          "RegrasCredito.AgenteLista, " +
                          "RegrasCredito.TipoNotaLista, " +
                          "RegrasCredito.CatCreditoLista, " +
                          "RegrasCredito.UsuarioLista, " +
                          "RegrasCredito.DestinacaoLista, " +
                          "RegrasCredito.FilialLista, " +
                          "RegrasCredito.EstadoOrigemLista, " +
                          "RegrasCredito.EstadoDestinoLista, " +
                          "RegrasCredito.TerritorioLista, " +
                          "RegrasCredito.OperacaoLista, " +
                          "RegrasCredito.NaturezaLista, " +
                          "RegrasCredito.ValorI, " +
                          "RegrasCredito.ValorS, " +
                          "RegrasCredito.PerfilAgenteLista," +
                          "RegrasCredito.AtrasoBloqueio " +
                     "from RegrasCredito " +
                    "where RegrasCredito.Codigo = @Codigo ";

                    command.CommandText = txtsql;
                    // Trimmed before binding; the not-found message below still shows the code as
                    // the caller passed it, since regra.Codigo changes only when a row is read.
                    command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo.Trim()));

                    bool achou = false;
                    using (SqlDataReader objReader = command.ExecuteReader())
                    {
                        while (objReader.Read())
                        {
                            achou = true;
                            // Each column is read as text and trimmed; a NULL column becomes ""
                            // for the string fields.
                            regra.Codigo = objReader["Codigo"].ToString().Trim();
                            // int.Parse and DateTime.Parse work on the ToString text in the
                            // current culture, so a normal value round-trips, while a NULL column
                            // gives "" and makes Parse throw a FormatException, which the catch
                            // wraps.
                            regra.Ordem = int.Parse(objReader["Ordem"].ToString());
                            regra.Nome = objReader["Nome"].ToString().Trim();
                            regra.Validade = DateTime.Parse(objReader["Validade"].ToString());
                            regra.FatoLista = objReader["FatoLista"].ToString().Trim();
                            regra.AgenteLista = objReader["AgenteLista"].ToString().Trim();
                            regra.TipoNotaLista = objReader["TipoNotaLista"].ToString().Trim();
                            regra.CatCreditoLista = objReader["CatCreditoLista"].ToString().Trim();
                            regra.UsuarioLista = objReader["UsuarioLista"].ToString().Trim();
                            regra.DestinacaoLista = objReader["DestinacaoLista"].ToString().Trim();
                            regra.FilialLista = objReader["FilialLista"].ToString().Trim();
                            regra.EstadoOrigemLista = objReader["EstadoOrigemLista"].ToString().Trim();
                            regra.EstadoDestinoLista = objReader["EstadoDestinoLista"].ToString().Trim();
                            regra.TerritorioLista = objReader["TerritorioLista"].ToString().Trim();
                            regra.OperacaoLista = objReader["OperacaoLista"].ToString().Trim();
                            regra.NaturezaLista = objReader["NaturezaLista"].ToString().Trim();
                            // decimal.ToString and decimal.Parse both use the current culture, so
                            // 1234.50 shown as "1234,50" under a comma-decimal culture parses back
                            // to the same value.
                            regra.ValorI = decimal.Parse(objReader["ValorI"].ToString().Trim());
                            regra.ValorS = decimal.Parse(objReader["ValorS"].ToString().Trim());
                            regra.PerfilAgenteLista = objReader["PerfilAgenteLista"].ToString().Trim();
                            regra.AtrasoBloqueio = int.Parse(objReader["AtrasoBloqueio"].ToString());
                        }
                    }

                    // The links are read only after the rule row was found; for a missing rule
                    // Condicoes is left as it came in.
                    if (achou)
                    {
                        // leitura da CPG
                        txtsql = "";
                        txtsql += " select CPG ";
                        txtsql += " from RegrasCreditoCPG ";
                        txtsql += " where Regra = @Codigo ";

                        command.CommandText = txtsql;
                        // The command is reused, so its old @Codigo is cleared before the same
                        // name is bound again for the link query.
                        command.Parameters.Clear();
                        // This binds the code as read from the row and trimmed, not the value the
                        // caller passed.
                        command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));

                        using (SqlDataReader objReader = command.ExecuteReader())
                        {
                            while (objReader.Read())
                            {
                                // Each link becomes a CondicaoPagamento filled by its own
                                // CPGDAL.Ler call. The list is only appended to, so entries
                                // already in regra.Condicoes stay ahead of the loaded ones.
                                CondicaoPagamento c = new CondicaoPagamento();
                                c.Codigo = objReader["CPG"].ToString().Trim();
                                Cadastro.CPGDAL.Ler(c);
                                regra.Condicoes.Add(c);
                            }
                        }
                    }

                    if (!achou)
                    {
                        // Absence is reported through the return value only; callers must test for
                        // a non-empty string.
                        msg = "Não existe regra de crédito " + regra.Codigo;
                    }

                }

                catch (Exception ex)
                {
                    // The new exception keeps only the original Message after the prefix; the
                    // original exception object is not attached as InnerException.
                    throw new Exception("RegraCreditoDAL - Falha na leitura de regra de crédito. " + ex.Message);
                }
                return msg;
            }
        }

        /// <summary>
        /// Returns true when at least one row has exactly this code, bound as given without
        /// trimming; ret starts true and turns false only on a zero count.
        /// </summary>
        public static bool Existe(string x)
        {
            bool ret = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    command.CommandText = "select count(*) from RegrasCredito where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", x));
                    // count(*) comes back from SQL Server as an int, which is what this unboxing
                    // cast expects.
                    int num = (int)command.ExecuteScalar();
                    if (num == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraCreditoDAL - Falha em ver se existe de regra de crédito. \n" + ex.Message);
                }

                return ret;
            }
        }

        /// <summary>
        /// Order matters: Consistir collects every validation message and throws them together,
        /// Existe rejects a code already stored, and only then is a connection opened for the
        /// write. The insert and the condition links share one transaction, and the log entry is
        /// written after Commit. When it returns, the result is always "", since any validation
        /// text has already been thrown.
        /// </summary>
        public static string Incluir(Modelo.Configuracao.RegraCredito regra)
        {

            string msg = Consistir(regra);
            if (!msg.Equals(""))
            {
                throw new Exception("RegraCreditoDAL - Erros detectados. \n" + msg);
            }

            if (Existe(regra.Codigo) == true)
            {
                throw new Exception("RegraCreditoDAL - Já existe a regra.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                // Disposing an uncommitted SqlTransaction rolls it back, so if the insert or any
                // link insert throws, neither the rule row nor its links remain.
                using (SqlTransaction transacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        // A command on a connection with a pending transaction must be enlisted in
                        // it or SqlClient refuses to execute it.
                        command.Transaction = transacao;
                        try
                        {
                            // The column list and the values list pair up by position, and each
                            // @name is filled by Parametrizar, which binds by name; adding a
                            // column means editing both lists here, the update in Alterar, both
                            // readers and Parametrizar.
                            string txtsql = " insert into RegrasCredito ( " +
                                           "   Codigo, " +
                                           "   Ordem,  " +
                                           "   Nome, " +
                                           "   Validade, " +
                                           "   FatoLista, " +
                                           "   AgenteLista, " +
                                           "   TipoNotaLista, " +
                                           "   CatCreditoLista, " +
                                           "   UsuarioLista, " +
                                           "   DestinacaoLista, " +
                                           "   FilialLista, " +
                                           "   EstadoOrigemLista, " +
                                           "   EstadoDestinoLista, " +
                                           "   TerritorioLista, " +
                                           "   OperacaoLista, " +
                                           "   NaturezaLista, " +
                                           "   ValorI, " +
                                           "   ValorS, " +
                                           "   PerfilAgenteLista,\r\n" +
                                           "   AtrasoBloqueio\r\n " +
                                        " ) values ( " +
                                            "   @Codigo, " +
                                            "   @Ordem, " +
                                            "   @Nome, " +
                                            "   @Validade, " +
                                            "   @FatoLista, " +
                                            "   @AgenteLista, " +
                                            "   @TipoNotaLista, " +
                                            "   @CatCreditoLista, " +
                                           "   @UsuarioLista, " +
                                           "   @DestinacaoLista, " +
                                           "   @FilialLista, " +
                                           "   @EstadoOrigemLista, " +
                                           "   @EstadoDestinoLista, " +
                                           "   @TerritorioLista, " +
                                           "   @OperacaoLista, " +
                                           "   @NaturezaLista, " +
                                           "   @ValorI, " +
                                           "   @ValorS, " +
                                           "   @PerfilAgenteLista,\r\n" +
                                           "   @AtrasoBloqueio\r\n " +
                                        " ) ";

                            command.CommandText = txtsql;
                            // Parametrizar adds to the command's empty parameter collection;
                            // GravarCondicoes clears it afterwards, so the insert must execute
                            // before the links are written.
                            Parametrizar(command, regra);
                            command.ExecuteNonQuery();

                            // condições de pagamento
                            GravarCondicoes(command, regra);

                            // Commit comes after both the rule row and its links are written. The
                            // LoggDAL call that follows is outside the transaction: if it throws,
                            // the rule stays saved while this method still throws the inclusion
                            // failure.
                            transacao.Commit();

                            // logg
                            Persistencia.Cadastro.LoggDAL.Incluir("RegraCredito", regra.Codigo, "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            // Messages nest: a link failure arrives as "...Falha na inclusão de
                            // regra de crédito. RegraCreditoDAL - Falha na inclusão de condição de
                            // pagamento em regra de crédito..." because GravarCondicoes wraps
                            // first.
                            throw new Exception("RegraCreditoDAL - Falha na inclusão de regra de crédito. " + ex.Message);
                        }
                        // Always "" here, since validation messages were thrown before the write.
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as Incluir, except the rule must already exist. Every column but Codigo is
        /// overwritten from regra, so a field left unset on the object replaces the stored value,
        /// and the links are rebuilt from regra.Condicoes, an empty list removing them all.
        /// </summary>
        public static string Alterar(Modelo.Configuracao.RegraCredito regra)
        {

            string msg = Consistir(regra);
            if (!msg.Equals(""))
            {
                throw new Exception("RegraCreditoDAL - Erros detectados. \n" + msg);
            }

            if (Existe(regra.Codigo) == false)
            {
                throw new Exception("RegraCreditoDAL - Não existe a regra.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction transacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = transacao;
                        try
                        {
                            // Codigo appears only in the where clause and is never updated; a
                            // rule's code cannot be changed through this method.
                            string txtsql = " update RegrasCredito set " +
                                           "   Ordem = @Ordem, " +
                                           "   Nome = @Nome, " +
                                           "   Validade = @Validade, " +
                                           "   FatoLista = @FatoLista, " +
                                           "   AgenteLista = @AgenteLista, " +
                                           "   TipoNotaLista = @TipoNotaLista, " +
                                           "   CatCreditoLista = @CatCreditoLista, " +
                                           "   UsuarioLista = @UsuarioLista, " +
                                           "   DestinacaoLista = @DestinacaoLista, " +
                                           "   FilialLista = @FilialLista, " +
                                           "   EstadoOrigemLista = @EstadoOrigemLista, " +
                                           "   EstadoDestinoLista = @EstadoDestinoLista, " +
                                           "   TerritorioLista = @TerritorioLista, " +
                                           "   OperacaoLista = @OperacaoLista, " +
                                           "   NaturezaLista = @NaturezaLista, " +
                                           "   ValorI = @ValorI, " +
                                           "   ValorS = @ValorS, " +
                                           "   PerfilAgenteLista = @PerfilAgenteLista,\r\n" +
                                           "   AtrasoBloqueio = @AtrasoBloqueio\r\n " +
                                        " where Codigo = @Codigo ";

                            command.CommandText = txtsql;
                            command.Connection = conexao;
                            // Parametrizar also supplies @Codigo, which here feeds only the where
                            // clause.
                            Parametrizar(command, regra);
                            command.ExecuteNonQuery();

                            // condições de pagamento 
                            GravarCondicoes(command, regra);

                            // As in Incluir, the log write follows the commit and is not covered
                            // by the transaction.
                            transacao.Commit();

                            // logg
                            Persistencia.Cadastro.LoggDAL.Incluir("RegraCredito", regra.Codigo, "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CreditoRegraDAL - Falha na alteração de regra de crédito. " + ex.Message);
                        }
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Requires the rule to exist, then deletes its RegrasCreditoCPG links and the rule row in
        /// one transaction, links first, and logs EXCL after the commit. The result is always "".
        /// </summary>
        public static string Excluir(RegraCredito regra)
        {

            string msg = "";
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraCreditoDAL - Não existe a regra.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        comm.Transaction = trans;

                        try
                        {
                            // Links go before the rule row so nothing in RegrasCreditoCPG is left
                            // naming the deleted code; a failure in either delete rolls both back
                            // when the transaction is disposed.
                            comm.CommandText = " delete from RegrasCreditoCPG where Regra = @Codigo ";
                            // Clearing is needed before each statement because both bind the same
                            // @Codigo name on the reused command.
                            comm.Parameters.Clear();
                            comm.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comm.ExecuteNonQuery();

                            comm.CommandText = " delete from RegrasCredito where Codigo = @Codigo ";
                            comm.Parameters.Clear();
                            comm.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comm.ExecuteNonQuery();

                            trans.Commit();

                            // logg
                            Persistencia.Cadastro.LoggDAL.Incluir("RegraCredito", regra.Codigo, "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("RegraCreditoDAL - Falha na exclusão de regra de crédito. " + ex.Message);
                        }

                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a rule's links: deletes every RegrasCreditoCPG row for regra.Codigo, then
        /// inserts one row per entry of regra.Condicoes in list order. It runs on the caller's
        /// command and so joins the caller's transaction; it clears the command's parameters,
        /// discarding any bound by Parametrizar.
        /// </summary>
        public static void GravarCondicoes(SqlCommand command, Modelo.Configuracao.RegraCredito regra)
        {
            string txtsql = "";

            try
            {
                // excluir cpg - regra relacionamento
                command.CommandText = " delete from RegrasCreditoCPG where Regra = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                // Deleting first means calling this twice with the same list leaves one row per
                // condition, not two.
                command.ExecuteNonQuery();

                // incluir regra relacioanamento CPG
                for (int i = 0; i < regra.Condicoes.Count; i++)
                {
                    // The insert text is the same on every pass; only the two parameter values
                    // change.
                    txtsql = "";
                    txtsql += " insert into RegrasCreditoCPG ( ";
                    txtsql += " Regra, ";
                    txtsql += " CPG ";
                    txtsql += " ) values ( ";
                    txtsql += " @Codigo, ";
                    txtsql += " @CPG ";
                    txtsql += " ) ";

                    command.CommandText = txtsql;
                    // Cleared each pass so @Codigo and @CPG are bound exactly once per insert.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                    // Only each condition's Codigo is stored; the other CondicaoPagamento fields
                    // are not written here.
                    command.Parameters.Add(new SqlParameter("@CPG", regra.Condicoes[i].Codigo));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Wrapped here and again by the calling Incluir or Alterar, so the final message
                // carries both prefixes.
                throw new Exception("RegraCreditoDAL - Falha na inclusão de condição de pagamento em regra de crédito. \n" + ex.Message);
            }
            return;
        }

        /// <summary>
        /// Concatenates the messages of the field checks; "" means the rule passed. It checks the
        /// code format, the name, the order and that each linked condition exists, so a rule with
        /// three conditions makes three CPGDAL.Existe calls. Example: a code "ab-1" with valid
        /// other fields yields "Código inválido. ab-1" followed by Environment.NewLine.
        /// </summary>
        public static string Consistir(Modelo.Configuracao.RegraCredito regra)
        {
            string msg = "";
            try
            {
                // A null Codigo throws in ConsistirCodigo's Trim; the catch turns that into a
                // consistency failure instead of a message.
                msg += ConsistirCodigo(regra.Codigo);
                msg += ConsistirNome(regra.Nome);
                // Ordem is an int, so it is turned into text for the shared numeric check.
                msg += ConsistirOrdem(regra.Ordem.ToString());
                foreach (CondicaoPagamento c in regra.Condicoes)
                {
                    msg += ConsistirCPG(c.Codigo);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha na consistência de regra de crédito. " + ex.Message);
            }
            return msg;
        }

        /// <summary>
        /// Accepts the trimmed code only when it is 1 to 16 characters, each a digit or an
        /// uppercase A–Z letter: "R01" passes, while "r01", "" and any 17-character code fail. The
        /// message echoes the code untrimmed.
        /// </summary>
        public static string ConsistirCodigo(string x)
        {
            string msg = "";
            if (!Regex.IsMatch(x.Trim(), "(^[0-9A-Z]{1,16}$)"))
            {
                msg = "Código inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirAlfa marks the name invalid; that helper's own
        /// text is dropped and replaced by this fixed message with the trimmed name.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirAlfa(x, 45).Equals(""))
                msg = "Nome inválido. " + x.Trim() + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Only whether Util.ConsistirNum returns "" matters here; its own text is discarded.
        /// </summary>
        public static string ConsistirOrdem(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999).Equals(""))
                msg = "Ordem inválida. " + x + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Same numeric check as ConsistirOrdem, with its own message for the days of delay before
        /// blocking.
        /// </summary>
        public static string ConsistirAtraso(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999).Equals(""))
                msg = "Número de dias de atraso para bloqueio inválido. " + x + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// A condition code is valid only when CPGDAL.Existe finds it; each call is a separate
        /// lookup.
        /// </summary>
        public static string ConsistirCPG(string x)
        {
            string msg = "";
            if (!Cadastro.CPGDAL.Existe(x))
                msg = "Condição de pagamento inválida.  " +
                      x + Environment.NewLine;

            return msg;
        }

        /// <summary>
        /// Adds one SqlParameter per column without clearing the collection, so the caller passes a
        /// command with no parameters yet. Binding is by name, so the order here needn't follow the
        /// SQL. Types are inferred from each property's CLR type; a null string property leaves its
        /// parameter without a value, which SQL Server rejects as not supplied.
        /// </summary>
        public static void Parametrizar(SqlCommand command, RegraCredito regra)
        {
            command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
            command.Parameters.Add(new SqlParameter("@Ordem", regra.Ordem));
            command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
            command.Parameters.Add(new SqlParameter("@Validade", regra.Validade));
            command.Parameters.Add(new SqlParameter("@FatoLista", regra.FatoLista));
            command.Parameters.Add(new SqlParameter("@AgenteLista", regra.AgenteLista));
            command.Parameters.Add(new SqlParameter("@TipoNotaLista", regra.TipoNotaLista));
            command.Parameters.Add(new SqlParameter("@CatCreditoLista", regra.CatCreditoLista));
            command.Parameters.Add(new SqlParameter("@UsuarioLista", regra.UsuarioLista));
            command.Parameters.Add(new SqlParameter("@DestinacaoLista", regra.DestinacaoLista));
            command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
            command.Parameters.Add(new SqlParameter("@EstadoDestinoLista", regra.EstadoDestinoLista));
            command.Parameters.Add(new SqlParameter("@EstadoOrigemLista", regra.EstadoOrigemLista));
            command.Parameters.Add(new SqlParameter("@TerritorioLista", regra.TerritorioLista));
            command.Parameters.Add(new SqlParameter("@OperacaoLista", regra.OperacaoLista));
            command.Parameters.Add(new SqlParameter("@NaturezaLista", regra.NaturezaLista));
            command.Parameters.Add(new SqlParameter("@ValorI", regra.ValorI));
            command.Parameters.Add(new SqlParameter("@ValorS", regra.ValorS));
            command.Parameters.Add(new SqlParameter("@PerfilAgenteLista", regra.PerfilAgenteLista));
            command.Parameters.Add(new SqlParameter("@AtrasoBloqueio", regra.AtrasoBloqueio));

        }

        /// <summary>
        /// Only builds SQL text for a caller to run; its rows give the code, trimmed name and
        /// trimmed fact list, ordered by code.
        /// </summary>
        public static String GetQuery()
        {
            String query = "";

            query += " select  ";
            query += "   RegrasCredito.Codigo, ";
            query += "   RTRIM(RegrasCredito.Nome) as Nome, ";
            query += "   RTRIM(RegrasCredito.FatoLista) as Fatos ";
            query += " from RegrasCredito ";
            query += " order by Codigo ";
            return query;
        }

        /// <summary>
        /// Runs the grid query through PesquisaDAL.Pesquisar into a new DataSet. Validade is
        /// formatted with style 103, dd/mm/yyyy, as char(10), and rtrim on the numeric Ordem
        /// converts it to text, so both columns arrive as strings.
        /// </summary>
        public static DataSet GetLista()
        {
            DataSet ds = new DataSet();
            Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                "   rtrim(Codigo) as Codigo, " +
                "   rtrim(Nome) as Nome, " +
                "   rtrim(Ordem) as Ordem, " +
                "   convert(char(10), Validade, 103) as Validade, " +
                "   FatoLista as Fato, " +
                "   OperacaoLista as Operacao, " +
                "   CatCreditoLista as CatCredito, " +
                "   FilialLista as Filial " +
                " from RegrasCredito " +
                " order by Codigo ",
            ds, null);

            return ds;
        }

        /// <summary>
        /// Code and name only, both trimmed and ordered by code, for pick lists.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                "   rtrim(Codigo) as Codigo, " +
                "   rtrim(Nome) as Nome " +
                " from RegrasCredito " +
                " order by Codigo ",
            ds, null);

            return ds;
        }

        /// <summary>
        /// Hands the matched code from the search overload back to the MV and Pedido overloads on
        /// the same thread. It is written in one place, when the search reads a row, and holds the
        /// code as the reader returns it, without trimming. Its "" initializer likewise applies
        /// only on the class-initializing thread; elsewhere it starts as null.
        /// </summary>
        [ThreadStatic]
        static string regraEscolhida = "";

        /// <summary>
        /// Builds search criteria from the note: fact, agent, its credit category, user, branch,
        /// origin state from the branch, destination state from the agent, territory, operation,
        /// natureza, value, agent profile and note type. After the search it copies the chosen code
        /// and the rule's AtrasoBloqueio onto mv and returns the condition DataSet. A null
        /// sub-object on mv throws a NullReferenceException, wrapped with the note prefix.
        /// </summary>
        public static DataSet Integrar(Modelo.Cadastro.MV mv)
        {
            try
            {
                // codigoNatureza is static and shared by every caller on this thread. Calcular later
                // stamps it on each instalment, so it must be set before Calcular runs.
                codigoNatureza = mv.Natureza.Id;
                DataSet ds = new DataSet();
                Modelo.Configuracao.RegraCredito regra = new RegraCredito();
                // Only Fato is trimmed here; the other criteria are bound as they come from mv.
                regra.Fato = mv.Fato.Trim();
                regra.Agente = mv.Agente.Codigo;
                regra.CatCredito = mv.Agente.CodCategoriaCredito;
                regra.Usuario = mv.CodUsuario;
                regra.Filial = mv.Filial.Codigo;
                regra.EstadoOrigem = mv.Filial.Estado;
                regra.EstadoDestino = mv.Agente.Estado;
                regra.Territorio = mv.Agente.CodTerritorio;
                regra.Operacao = mv.Operacao.Id;
                regra.Natureza = mv.Natureza.Id;
                codigoNatureza = mv.Natureza.Id;
                regra.Valor = mv.Valor;
                regra.PerfilAgente = mv.Agente.CodPerfil;
                regra.TipoNota = mv.TipoNota;
                // The search overload overwrites regra.Codigo and regra.AtrasoBloqueio when a rule
                // matches, which is how AtrasoBloqueio reaches mv below.
                ds = RegraCreditoDAL.Integrar(regra, mv.Parcelas);

                // regraEscolhida is static per thread and is only assigned when a rule is found. With
                // no match, mv receives whatever code the last successful search on this thread left there.
                mv.CodRegraCredito = regraEscolhida;
                // Without a match this is whatever the new RegraCredito held for AtrasoBloqueio,
                // since the search leaves it untouched.
                mv.AtrasoBloqueio = regra.AtrasoBloqueio;

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha na integração de crédito - Nota. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Same criteria building as the MV overload, but the user comes from the static
        /// Modelo.Cadastro.Comum.CodUsuario rather than the order, and TipoNota is fixed to "N".
        /// Results go back onto the order as CodRegraCredito and AtrasoBloqueio.
        /// </summary>
        public static DataSet Integrar(Pedido pedido)
        {
            try
            {
                codigoNatureza = pedido.Natureza.Id;
                DataSet ds = new DataSet();
                Modelo.Configuracao.RegraCredito regra = new RegraCredito();
                regra.Fato = pedido.Fato.Trim();
                regra.Agente = pedido.Agente.Codigo;
                regra.CatCredito = pedido.Agente.CodCategoriaCredito;
                regra.Usuario = Modelo.Cadastro.Comum.CodUsuario;
                regra.Filial = pedido.Filial.Codigo;
                regra.EstadoOrigem = pedido.Filial.Estado;
                regra.EstadoDestino = pedido.Agente.Estado;
                regra.Territorio = pedido.Agente.CodTerritorio;
                regra.Operacao = pedido.Operacao.Id;
                regra.Natureza = pedido.Natureza.Id;
                codigoNatureza = pedido.Natureza.Id;
                regra.Valor = pedido.Valor;
                regra.PerfilAgente = pedido.Agente.CodPerfil;
                regra.TipoNota = "N";

                List<Conta> p = pedido.Parcelas;

                ds = RegraCreditoDAL.Integrar(regra, pedido.Parcelas);
                // Same per-thread value as in the MV overload, with the same outcome when nothing
                // matched.
                pedido.CodRegraCredito = regraEscolhida;
                pedido.AtrasoBloqueio = regra.AtrasoBloqueio;

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha na integração de crédito - Pedido. \n" + ex.Message);
            }
        }

        /// <summary>
        /// A rule qualifies when Validade is not before the current server time, Valor lies between
        /// ValorI and ValorS inclusive, and each list column either contains the criterion as one
        /// comma-separated entry or is exactly "*" after trailing trim. Among qualifying rules the
        /// lowest Ordem wins, then the lowest Codigo. The winner's active conditions fill the
        /// returned DataSet; with no winner, or a winner without active conditions, a single
        /// placeholder row is added instead.
        /// </summary>
        public static DataSet Integrar(RegraCredito regra, List<Conta> parcelas)
        {
            DataSet ds = new DataSet();

            // Worked match: FatoLista "V,D" splits into "V" and "D", so @Fato "D" passes and "X"
            // fails; FatoLista "*" passes any fact. Entries are compared whole, so "V, D" yields "
            // D" with a leading blank. getDate() includes the time, so a rule valid until today at
            // 00:00 drops out once the day starts. ValorI 0 and ValorS 1000 accept a Valor of
            // exactly 1000.
            string txtsql =
                "select  top 1   \r\n" +
                "   Codigo,\r\n" +
                "   AtrasoBloqueio\r\n" +
                "   from RegrasCredito   \r\n" +
                "   where RegrasCredito.Validade >= getDate()   \r\n" +
                "     and (@Fato in (select value from string_split(FatoLista, ','))    or (RTRIM(FatoLista) = '*'))   \r\n" +
                "     and (@Agente in (select value from string_split(AgenteLista, ','))    or(RTRIM(AgenteLista) = '*'))   \r\n" +
                "     and (@CatCredito in (select value from string_split(CatCreditoLista, ','))    or(RTRIM(CatCreditoLista) = '*'))   \r\n" +
                "     and (@Usuario in (select value from string_split(UsuarioLista, ','))    or(RTRIM(UsuarioLista) = '*'))   \r\n" +
                "     and (@Filial in (select value from string_split(FilialLista, ','))    or(RTRIM(FilialLista) = '*'))   \r\n" +
                "     and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))    or(RTRIM(EstadoOrigemLista) = '*'))   \r\n" +
                "     and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ','))    or(RTRIM(EstadoDestinoLista) = '*'))   \r\n" +
                "     and (@Territorio in (select value from string_split(TerritorioLista, ','))    or(RTRIM(TerritorioLista) = '*'))   \r\n" +
                "     and (@Operacao in (select value from string_split(OperacaoLista, ','))    or(RTRIM(OperacaoLista) = '*'))   \r\n" +
                "     and (@Natureza in (select value from string_split(NaturezaLista, ','))    or(RTRIM(NaturezaLista) = '*'))   \r\n" +
                "     and (@Valor between RegrasCredito.ValorI and RegrasCredito.ValorS)   \r\n" +
                "     and (@PerfilAgente in (select value from string_split(PerfilAgenteLista, ','))    or(RTRIM(PerfilAgenteLista) = '*'))   \r\n" +
                "   order by RegrasCredito.Ordem, RegrasCredito.Codigo ";

            // This connection runs only the rule search; the condition rows are loaded through
            // PesquisaDAL.Pesquisar while the search reader is still open.
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    command.CommandText = txtsql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Fato", regra.Fato));
                    command.Parameters.Add(new SqlParameter("@Agente", regra.Agente));
                    command.Parameters.Add(new SqlParameter("@CatCredito", regra.CatCredito));
                    command.Parameters.Add(new SqlParameter("@Usuario", regra.Usuario));
                    command.Parameters.Add(new SqlParameter("@Filial", regra.Filial));
                    command.Parameters.Add(new SqlParameter("@EstadoOrigem", regra.EstadoOrigem));
                    command.Parameters.Add(new SqlParameter("@EstadoDestino", regra.EstadoDestino));
                    command.Parameters.Add(new SqlParameter("@Territorio", regra.Territorio));
                    command.Parameters.Add(new SqlParameter("@Operacao", regra.Operacao));
                    command.Parameters.Add(new SqlParameter("@Natureza", regra.Natureza));
                    command.Parameters.Add(new SqlParameter("@Valor", regra.Valor));
                    command.Parameters.Add(new SqlParameter("@PerfilAgente", regra.PerfilAgente));
                    command.Parameters.Add(new SqlParameter("@AtrasoBloqueio", regra.AtrasoBloqueio));

                    bool achou = false;
                    // top 1 makes this loop run at most once.
                    using (SqlDataReader objReader = command.ExecuteReader())
                    {
                        while (objReader.Read())
                        {
                            achou = true;
                            // The caller's regra is updated in place with the winner's code and
                            // AtrasoBloqueio.
                            regra.Codigo = objReader["Codigo"].ToString();
                            regra.AtrasoBloqueio = int.Parse(objReader["AtrasoBloqueio"].ToString());
                            // Set as soon as a rule matches, before its conditions are checked, so
                            // it keeps the winner even when the placeholder row is used below.
                            regraEscolhida = objReader["Codigo"].ToString();
                            // Lists the winner's linked conditions with CPG.Status 'A', the
                            // display name being the trimmed name, two blanks and the bracketed
                            // trimmed code: name "A VISTA" with code "001" gives "A VISTA  [001]".
                            // "order by 1" sorts by that display text.
                            txtsql = "";
                            txtsql += " select ";
                            txtsql += "   rtrim(CPG.Nome) + '  [' + rtrim(CPG.Codigo) + ']' as Nome, ";
                            txtsql += "   CPG.Codigo ";
                            txtsql += " from RegrasCreditoCPG, CPG ";
                            txtsql += " where RegrasCreditoCPG.Regra = '" + regra.Codigo.Trim() + "' ";
                            txtsql += "   and CPG.Codigo = RegrasCreditoCPG.CPG ";
                            txtsql += "   and CPG.Status = 'A' ";
                            txtsql += " order by 1 ";

                            Cadastro.PesquisaDAL.Pesquisar(txtsql, ds, null);
                            // A winner with no active condition is handled like no match for the
                            // placeholder, though regra and regraEscolhida already point at it.
                            if (ds.Tables[0].Rows.Count < 1)
                            {
                                achou = false;
                            }
                        }
                    }
                    // The select without FROM yields one row, Nome "Nenhuma condição selecionada"
                    // and Codigo "...", added through the same Pesquisar call into ds.
                    if (!achou)
                    {
                        txtsql = "";
                        txtsql += " select ";
                        txtsql += "   'Nenhuma condição selecionada' as Nome, ";
                        txtsql += "   '...' as Codigo ";
                        txtsql += " order by 2 ";

                        Cadastro.PesquisaDAL.Pesquisar(txtsql, ds, null);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraCreditoDAL - Falha na integração de crédito. \n" + ex.Message);
                }
                return ds;
            }
        }

        /// <summary>
        /// Expands one payment condition into instalment rows in parcelas, by cpg.Tipo: "L" one
        /// settled row, "E" equal shares at the day offsets in CondicaoExpressa, "F" an optional
        /// down payment plus monthly instalments with financial costs, "P" the per-instalment
        /// percentages and date rules in cpg.Parcelas. Any other Tipo adds no rows. It returns
        /// false, leaving parcelas untouched, only when CPGDAL.Ler reports a message; otherwise it
        /// returns true or throws. Every row takes codigoNatureza from the calling thread.
        /// </summary>
        public static bool Calcular(CondicaoPagamento cpg, List<Conta> parcelas)
        {
            try
            {
                // ValorDebito, VrEntrada and NumPrestacoes are taken as the caller set them,
                // before CPGDAL.Ler fills cpg.
                decimal TotalOriginal = cpg.ValorDebito;
                decimal vrEntrada = cpg.VrEntrada;
                int numParcelas = cpg.NumPrestacoes;
                string busca = Cadastro.CPGDAL.Ler(cpg);
                if (busca != "")
                {
                    return false;
                }
                // The caller's down payment is put back on cpg after the load.
                cpg.VrEntrada = vrEntrada;
                // The instalment count is the smaller of the caller's and the stored one: caller 3
                // against stored 6 gives 3, caller 10 against stored 6 gives 6, and caller 0 gives
                // 0, so the "F" loop creates no instalments.
                if (numParcelas < cpg.NumPrestacoes)
                {
                    cpg.NumPrestacoes = numParcelas;
                }

                // Cleared only after the lookup succeeded, so a false result leaves the caller's
                // list as it was.
                parcelas.Clear();
                decimal tot;


                switch (cpg.Tipo)
                {
                    case "L":  // a liquidar
                        {
                            // One row carries the whole value as already paid: Taxa 100, Valor and
                            // ValorBruto equal to the total, VrVariacao its negative. "L" is
                            // skipped by the closing total check.
                            Conta c = new Conta();
                            c.Parcela = 1;
                            c.Situacao = "L"; // parcela liquidada
                            c.SituacaoNome = "Paga";  // parcela liquidada
                            c.Taxa = 100;
                            c.Valor = TotalOriginal;
                            c.ValorBruto = TotalOriginal;
                            c.VrVariacao = -TotalOriginal;
                            c.Natureza.Id = codigoNatureza;
                            c.Natureza.Nome = codigoNatureza;
                            c.CodCarteira = Modelo.Cadastro.Generico.Carteira;
                            c.Especie.Codigo = Modelo.Cadastro.Generico.Especie;
                            c.EspecieQuitacao.Codigo = Modelo.Cadastro.Generico.Especie;  // mesma espécie do título baixado automaticamente
                            c.Liberacao = "S";  // titulos serao criados liberados automaticamente pra serem pagos via API
                            parcelas.Add(c);
                            break;
                        }
                    case "E":
                        {
                            // With no offsets the case adds nothing; the closing check then finds
                            // an empty list and changes nothing.
                            int max = cpg.CondicaoExpressa.Length;
                            if (max < 1)
                            {
                                break;
                            }
                            decimal taxa, acumulado;
                            // Each row takes an equal fraction, 1/max, of the value; Taxa stores it
                            // as a percentage with 2 decimals, as the other cases store 0–100.
                            taxa = 1;
                            // Decimal division keeps 28 significant digits, so for max = 3 taxa is
                            // 0.3333… and each row's Valor below is truncated from it.
                            taxa = taxa / max;
                            acumulado = 0;
                            for (int i = 0; i < max; i++)
                            {
                                Conta c = new Conta();
                                c.Parcela = i + 1;
                                c.Taxa = Util.Truncar(taxa * 100, 2);
                                // Each entry of CondicaoExpressa is a number of days after
                                // cpg.DataBase, used in array order, so row i falls due on
                                // DataBase plus CondicaoExpressa[i] days.
                                c.DataVencimento = cpg.DataBase.AddDays(cpg.CondicaoExpressa[i]);
                                c.Situacao = "A";
                                c.Motivo = "A";
                                // Valor is truncated, not rounded, to cents: 100.00 over 3 rows
                                // gives 33.33 each and acumulado 99.99, leaving 0.01 for the first
                                // row below.
                                c.Valor = Math.Truncate(TotalOriginal * taxa * 100) / 100;
                                c.ValorBruto = c.Valor;
                                c.CodCarteira = Modelo.Cadastro.Generico.Carteira;
                                c.Especie.Codigo = Modelo.Cadastro.Generico.Especie;
                                c.EspecieQuitacao.Codigo = Modelo.Cadastro.Generico.Especie;
                                c.Natureza.Id = codigoNatureza;
                                c.Natureza.Nome = codigoNatureza;
                                // Liberacao comes from RegraNegocio.LiberacaoCPagar here, unlike
                                // "L", which fixes it to "S".
                                c.Liberacao = RegraNegocio.LiberacaoCPagar;
                                parcelas.Add(c);
                                acumulado += c.Valor;
                            }
                            // The first row takes what truncation leaves of 100 percent: 33.34,
                            // 33.33 and 33.33 for max = 3.
                            parcelas[0].Taxa += 100 - parcelas[0].Taxa * max;
                            // When truncation leaves a gap, it is added to the first row's Valor
                            // and ValorBruto, so the closing check after the switch finds the
                            // ValorBruto total already matching.
                            if (acumulado != TotalOriginal)
                            {
                                parcelas[0].Valor += TotalOriginal - acumulado;
                                parcelas[0].ValorBruto += TotalOriginal - acumulado;
                            }
                            break;
                        }
                    case "F":
                        {
                            // A down payment becomes row 0, due on DataBase and already settled;
                            // in this branch PercEntrada is capped at 99 on cpg itself before
                            // being copied to the row's Taxa.
                            if (cpg.VrEntrada != 0)
                            {
                                Conta c1 = new Conta();
                                c1.Parcela = 0;
                                if (cpg.PercEntrada > 99) cpg.PercEntrada = 99;
                                c1.Taxa = cpg.PercEntrada;
                                c1.DataVencimento = cpg.DataBase;
                                c1.Situacao = "L";
                                c1.Motivo = "P";
                                c1.SituacaoNome = "Paga";
                                c1.Valor = cpg.VrEntrada;
                                // The instalments split only what is left: total 1000, down
                                // payment 100 and 3 instalments give 900 / 3 = 300 each.
                                TotalOriginal = TotalOriginal - c1.Valor;
                                c1.VrVariacao = 0;
                                c1.Especie.Codigo = "05";
                                c1.EspecieQuitacao.Codigo = "01";
                                c1.VrDespesas = 0;
                                // VrDespesas is zero here, so Valor and ValorBruto both equal the
                                // down payment.
                                c1.Valor = c1.Valor + c1.VrDespesas;
                                c1.ValorBruto = c1.Valor;
                                c1.Natureza.Id = codigoNatureza;
                                c1.Natureza.Nome = codigoNatureza;
                                c1.Liberacao = RegraNegocio.LiberacaoCPagar;
                                parcelas.Add(c1);
                            }
                            tot = 0;

                            // With NumPrestacoes 0 the loop body never runs, so the divisions by
                            // NumPrestacoes below are never reached.
                            for (int i = 0; i < cpg.NumPrestacoes; i++)
                            {
                                Conta c = new Conta();
                                // Numbering: with a down payment that row is 0 and instalments run
                                // 1..n; without one, instalments run 0..n-1.
                                c.Parcela = i;
                                if (cpg.VrEntrada != 0)
                                {
                                    c.Parcela = i + 1;
                                }
                                // Each instalment's Taxa is an equal share of what the down
                                // payment leaves: PercEntrada 10 and 3 instalments give 30 each.
                                c.Taxa = (100 - cpg.PercEntrada) / cpg.NumPrestacoes;
                                // Each due date is computed from DataBase, not from the previous
                                // row, so month-end clamping does not carry over: from 31 January,
                                // i = 0 gives the last day of February and i = 1 gives 31 March.
                                c.DataVencimento = cpg.DataBase.AddMonths(i + 1);
                                c.Situacao = "A";
                                c.Motivo = "A";
                                // ValorBruto keeps this truncated principal; Valor grows by the
                                // expenses below.
                                c.Valor = Util.Truncar(TotalOriginal / cpg.NumPrestacoes, 2);
                                c.ValorBruto = c.Valor;
                                c.Especie.Codigo = "05";
                                c.EspecieQuitacao.Codigo = "01";
                                // Expenses per instalment: a percentage of the principal, an equal
                                // share of the fixed financial expense, and CustoBoleto. Principal
                                // 300, PercDespesaFinanceira 2, ValorDespesaFinanceira 30 over 3
                                // instalments and CustoBoleto 2.50 give 6 + 10 + 2.50 = 18.50, so
                                // Valor becomes 318.50 while ValorBruto stays 300.
                                c.VrDespesas = (c.Valor * cpg.PercDespesaFinanceira / 100) +
                                    (cpg.ValorDespesaFinanceira / cpg.NumPrestacoes) +
                                    cpg.CustoBoleto;
                                // VrVariacao keeps the untruncated expense; only the amount added
                                // to Valor passes through Util.Truncar.
                                c.VrVariacao = c.VrDespesas;
                                c.Valor = c.Valor + Util.Truncar(c.VrDespesas, 2);
                                c.Natureza.Id = codigoNatureza;
                                c.Liberacao = RegraNegocio.LiberacaoCPagar;
                                parcelas.Add(c);
                                tot = tot + c.Valor;
                            }
                            break;
                        }
                    case "P":
                        {
                            tot = 0;
                            foreach (CondicaoPagamentoParcela t in cpg.Parcelas)
                            {
                                tot += t.Taxa;
                            }

                            // Any shortfall or excess against 100 percent goes to the first entry
                            // only, after which acerto is 0: entries 33, 33 and 33 sum to 99, so
                            // the first becomes 34. The adjusted Taxa is written back into
                            // cpg.Parcelas.
                            decimal acerto = 100 - tot;
                            foreach (CondicaoPagamentoParcela t in cpg.Parcelas)
                            {
                                Conta c = new Conta();
                                t.Taxa = t.Taxa + acerto;
                                acerto = 0;

                                // DataBase plus Dias is the default; FormaContagem below may
                                // replace it.
                                c.DataVencimento = cpg.DataBase.AddDays(t.Dias);
                                switch (t.FormaContagem)
                                {
                                    case "DF":
                                        {  // data fixa
                                            // A fixed date ignores Dias and DataBase, though the
                                            // weekend shift below still applies to it.
                                            c.DataVencimento = t.DataFixa;
                                            break;
                                        }
                                    case "FM":
                                        {  // final do mes
                                            // "FM" counts Dias from the last day of DataBase's
                                            // month, with the time dropped first: DataBase 10
                                            // March goes to 10 April, back 10 days to 31 March,
                                            // then Dias 5 gives 5 April.
                                            c.DataVencimento = cpg.DataBase.Date;
                                            c.DataVencimento = c.DataVencimento.AddMonths(1);
                                            c.DataVencimento = c.DataVencimento.AddDays(-c.DataVencimento.Day);
                                            c.DataVencimento = c.DataVencimento.AddDays(t.Dias);
                                            break;
                                        }
                                    case "FQ":
                                        {  // final da quinzena
                                            // "FQ" looks one month ahead of DataBase: a day before
                                            // the 16th moves to the 16th of that month, otherwise
                                            // to the last day of that month, then Dias are added.
                                            // DataBase 10 January gives 16 February; DataBase 20
                                            // January gives 20 February, then 20 March minus 20
                                            // days, the last day of February. Unlike "FM", the
                                            // time of day is kept.
                                            c.DataVencimento = cpg.DataBase;
                                            c.DataVencimento = c.DataVencimento.AddMonths(1);
                                            if (c.DataVencimento.Day < 16)
                                            {
                                                c.DataVencimento = c.DataVencimento.AddDays(16 - c.DataVencimento.Day);
                                            }
                                            else
                                            {
                                                c.DataVencimento = c.DataVencimento.AddMonths(1);
                                                c.DataVencimento = c.DataVencimento.AddDays(-c.DataVencimento.Day);
                                            }
                                            c.DataVencimento = c.DataVencimento.AddDays(t.Dias);
                                            break;
                                        }
                                    // "EM" and any unknown form both keep DataBase plus Dias.
                                    case "EM":
                                        {
                                            c.DataVencimento = cpg.DataBase.AddDays(t.Dias);
                                            break;
                                        }

                                    default:  // padrão estendido
                                        {
                                            c.DataVencimento = cpg.DataBase.AddDays(t.Dias);
                                            break;
                                        }
                                }

                                // A due date on Sunday moves to Monday and one on Saturday moves
                                // two days to Monday, for every form including fixed dates;
                                // holidays are not considered.
                                if (c.DataVencimento.DayOfWeek == DayOfWeek.Sunday) c.DataVencimento = c.DataVencimento.AddDays(1);
                                if (c.DataVencimento.DayOfWeek == DayOfWeek.Saturday) c.DataVencimento = c.DataVencimento.AddDays(2);

                                c.Parcela = t.ParcelaInt;
                                c.Taxa = t.Taxa;
                                // The principal uses the full cpg.ValorDebito, not the remaining
                                // TotalOriginal: 1000 at Taxa 34 gives 340.00, at 33 gives 330.00.
                                c.Valor = Util.Truncar(cpg.ValorDebito * t.Taxa / 100, 2);
                                c.ValorBruto = c.Valor;
                                // Expenses add CustoBoleto, a percentage of the principal and the
                                // fixed financial expense weighted by Taxa, then are rounded to
                                // cents: CustoBoleto 2, PercDespesaFinanceira 1, principal 340 and
                                // ValorDespesaFinanceira 50 at Taxa 34 give 2 + 3.40 + 17 = 22.40.
                                c.VrDespesas += cpg.CustoBoleto;
                                c.VrDespesas += (c.Valor * cpg.PercDespesaFinanceira / 100);
                                c.VrDespesas += (cpg.ValorDespesaFinanceira * t.Taxa / 100);
                                c.VrDespesas = Util.Arredondar(c.VrDespesas, 2);
                                c.CodCarteira = t.Carteira.Codigo;
                                c.CarteiraNome = t.Carteira.Nome;
                                c.Especie = t.Especie;
                                c.EspecieQuitacao.Codigo = "01";
                                c.Natureza.Id = codigoNatureza;
                                c.Natureza.Nome = codigoNatureza;
                                c.PercMulta = t.PercMulta;
                                c.PercJuros = t.PercJuros;
                                TotalOriginal = TotalOriginal - c.Valor;
                                c.Valor = Util.Truncar(c.Valor, 2);
                                // Valor then carries principal plus expenses, while ValorBruto
                                // keeps the principal that the closing check sums.
                                c.Valor = c.Valor + c.VrDespesas;
                                c.VrVariacao = c.VrVariacao + c.VrDespesas;
                                c.Situacao = "A";
                                c.SituacaoNome = "Aberta";
                                c.Motivo = "A";
                                c.MotivoNome = "Aberta";
                                c.Liberacao = RegraNegocio.LiberacaoCPagar;

                                // A FlagPaga of "S" marks the row settled and records VrPago as
                                // the full Valor, expenses included.
                                if (t.FlagPaga == "S")
                                {
                                    c.Situacao = "L";
                                    c.SituacaoNome = "Liquidada";
                                    c.Motivo = "P";
                                    c.MotivoNome = "Pago";
                                    c.VrPago = c.Valor;
                                }

                                // Only rows with a positive Valor are kept; since Valor already
                                // includes expenses, an entry at 0 percent with CustoBoleto 2 is
                                // kept with Valor 2, while one without expenses is dropped.
                                if (c.Valor > 0)
                                {
                                    parcelas.Add(c);
                                }

                            }
                            break;
                        }
                }

                // Closing check: the ValorBruto of all rows is summed and compared with
                // cpg.ValorDebito. For "P" and "E" a gap changes the first row's Valor; for "F" it
                // changes the only row, or row 1 when there are more, which is the first
                // instalment after a down payment or the second one without. Example: 1000 in 3
                // "F" instalments gives 333.33 each, tot 999.99, and row 1's Valor grows by 0.01.
                // ValorBruto itself is not changed.
                tot = 0;
                for (int i = 0; i < parcelas.Count; i++)
                {
                    tot += parcelas[i].ValorBruto;
                }

                if (cpg.Tipo != "L")  // nao pode ser a liquidar
                {
                    if (tot != cpg.ValorDebito)
                    {
                        if (cpg.Tipo == "P" || cpg.Tipo == "E")
                        {
                            if (parcelas.Count > 0) parcelas[0].Valor = parcelas[0].Valor - tot + cpg.ValorDebito;
                        }
                        if (cpg.Tipo == "F")
                        {
                            if (parcelas.Count == 1) parcelas[0].Valor = parcelas[0].Valor - tot + cpg.ValorDebito;
                            if (parcelas.Count > 1) parcelas[1].Valor = parcelas[1].Valor - tot + cpg.ValorDebito;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha no parcelamento. \n" + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Loads rules with all their list columns, either every rule or only the codes given; a
        /// null or empty list means no filter. Each rule then gets its links through
        /// ListarRegrasECPG and its conditions through CPGDAL.Lista. There is no ORDER BY, so rows
        /// come in whatever order the server returns them.
        /// </summary>
        public static List<RegraCredito> Listar(List<string> codigosRegras = null)
        {
            try
            {
                using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
                {
                    string query = "select " +
                    "\r\n\tCodigo," +
                    "\r\n\tOrdem," +
                    "\r\n\tNome," +
                    "\r\n\tValidade," +
                    "\r\n\tFatoLista," +
                    "\r\n\tAgenteLista," +
                    "\r\n\tTipoNotaLista," +
                    "\r\n\tCatCreditoLista," +
                    "\r\n\tUsuarioLista," +
                    "\r\n\tDestinacaoLista," +
                    "\r\n\tFilialLista," +
                    "\r\n\tEstadoOrigemLista," +
                    "\r\n\tEstadoDestinoLista," +
                    "\r\n\tTerritorioLista," +
                    "\r\n\tOperacaoLista," +
                    "\r\n\tNaturezaLista," +
                    "\r\n\tPerfilAgenteLista," +
                    "\r\n\tValorI," +
                    "\r\n\tValorS\r\n" +
                    "from RegrasCredito";
                    if (codigosRegras != null && codigosRegras.Count > 0)
                    {
                        // One placeholder per code, numbered by position: ["A", "B"] gives "Codigo
                        // in (@Codigo0,@Codigo1)", and the loop below binds the same names, a null
                        // entry being bound as "".
                        query += "\r\nwhere\r\n    Codigo in (" + string.Join(",", codigosRegras.Select((codigo, indice) => "@Codigo" + indice)) + ")";
                    }
                    List<RegraCredito> Regras = new List<RegraCredito>();

                    using (SqlCommand sqlCmd = sqlCon.CreateCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.CommandText = query;
                        if (codigosRegras != null)
                        {
                            for (int i = 0; i < codigosRegras.Count; i++)
                                sqlCmd.Parameters.Add(new SqlParameter("@Codigo" + i, codigosRegras[i] ?? ""));
                        }
                        sqlCon.Open();
                        using (SqlDataReader rdr = sqlCmd.ExecuteReader())
                        {
                            if (rdr != null)
                            {
                                while (rdr.Read())
                                {
                                    RegraCredito Regra = new RegraCredito();
                                    // The Util.ConvertePara helpers take the raw column objects,
                                    // so these reads do not go through ToString and Parse as Ler
                                    // does.
                                    Regra.Codigo = Modelo._Util.Util.ConverteParaString(rdr["Codigo"]);
                                    Regra.Ordem = Modelo._Util.Util.ConverteParaInteiro(rdr["Ordem"]);
                                    Regra.Nome = Modelo._Util.Util.ConverteParaString(rdr["Nome"]);
                                    Regra.Validade = Modelo._Util.Util.ConverteParaData(rdr["Validade"]);
                                    Regra.FatoLista = Modelo._Util.Util.ConverteParaString(rdr["FatoLista"]);
                                    Regra.AgenteLista = Modelo._Util.Util.ConverteParaString(rdr["AgenteLista"]);
                                    Regra.TipoNotaLista = Modelo._Util.Util.ConverteParaString(rdr["TipoNotaLista"]);
                                    Regra.CatCreditoLista = Modelo._Util.Util.ConverteParaString(rdr["CatCreditoLista"]);
                                    Regra.UsuarioLista = Modelo._Util.Util.ConverteParaString(rdr["UsuarioLista"]);
                                    Regra.DestinacaoLista = Modelo._Util.Util.ConverteParaString(rdr["DestinacaoLista"]);
                                    Regra.FilialLista = Modelo._Util.Util.ConverteParaString(rdr["FilialLista"]);
                                    Regra.EstadoOrigemLista = Modelo._Util.Util.ConverteParaString(rdr["EstadoOrigemLista"]);
                                    Regra.EstadoDestinoLista = Modelo._Util.Util.ConverteParaString(rdr["EstadoDestinoLista"]);
                                    Regra.TerritorioLista = Modelo._Util.Util.ConverteParaString(rdr["TerritorioLista"]);
                                    Regra.OperacaoLista = Modelo._Util.Util.ConverteParaString(rdr["OperacaoLista"]);
                                    Regra.NaturezaLista = Modelo._Util.Util.ConverteParaString(rdr["NaturezaLista"]);
                                    Regra.ValorI = Modelo._Util.Util.ConverteParaDecimal(rdr["ValorI"]);
                                    Regra.ValorS = Modelo._Util.Util.ConverteParaDecimal(rdr["ValorS"]);
                                    Regra.PerfilAgenteLista = Modelo._Util.Util.ConverteParaString(rdr["PerfilAgenteLista"]);
                                    // Runs while this reader is still open on sqlCon;
                                    // ListarRegrasECPG opens its own connection, one per rule.
                                    List<RegraCreditoCPG> CPGs = ListarRegrasECPG(Regra.Codigo);
                                    Regra.Condicoes = Cadastro.CPGDAL.Lista(CPGs);
                                    Regras.Add(Regra);
                                }
                            }
                            else return Regras;
                        }
                    }
                    return Regras;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha Listar. " + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Returns the distinct rule codes logged with INCL, ALTE or EXCL, the operation codes this
        /// class writes through LoggDAL, under a log Numero above ultimoNumeroProcessado.
        /// ultimoNumeroAtualizar receives the highest Numero in the whole log, for the caller to
        /// pass back next time as its checkpoint.
        /// </summary>
        public static List<string> ListarCodigosRegrasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            List<string> codigos = new List<string>();
            // Assigned first because an out parameter must be set on every return path; the max
            // query then replaces it.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            string filtroTabela = "'RegraCredito'";
            // se usa like, vai que existem variaveis com nomes iguais mas em tabelas diferentes, vai buscar o codigo da outra tabela e dar pau
            string queryLogg =
                "select  DISTINCT \r\n" +
                "\tLogg.Codigo AS Codigo \r\n" +
                "from  \r\n" +
                "\tLogg \r\n" +
                "where   \r\n" +
                "\tLogg.Numero > @UltimoNumeroProcessado  \r\n" +
                "\tand Logg.Codigo  <> ''  \r\n" +
                "\tand Logg.Codigo is not null  \r\n" +
                "\tand lower(trim(Logg.Tabela)) in (" + filtroTabela + ")  \r\n" +
                "\tand lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')   ";

            // MAX runs over every table's entries, not only credit rules, so the checkpoint moves
            // past unrelated log rows too.
            string queryNumero =
                "select  \r\n" +
                "\tMax(Logg.Numero) as Numero \r\n" +
                "from Logg";
            try
            {
                using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = con;
                        sqlCmd.CommandText = queryNumero;
                        sqlCmd.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        con.Open();
                        // The checkpoint is read before the code query, on the same open
                        // connection.
                        ultimoNumeroAtualizar = Util.ConverteParaInteiro(sqlCmd.ExecuteScalar());

                        // lower(trim(...)) on Operacao makes the match ignore case and surrounding
                        // blanks, so "INCL" and " incl " both count.
                        sqlCmd.CommandText = queryLogg;
                        // Parameters are cleared and rebound for the code query.
                        sqlCmd.Parameters.Clear();
                        sqlCmd.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        using (SqlDataReader objReader = sqlCmd.ExecuteReader())
                        {
                            while (objReader.Read())
                            {
                                codigos.Add(Util.ConverteParaString(objReader["Codigo"]));
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("LoggDAL - Falha na leitura de ListarCodigosRegrasAPartirLogg.\n" + ex.Message);
            }
            return codigos;
        }

        /// <summary>
        /// Wraps a single code in a one-element list; a null code becomes a null list, which
        /// returns every link.
        /// </summary>
        public static List<RegraCreditoCPG> ListarRegrasECPG(string codigoRegra)
        {
            return ListarRegrasECPG(codigoRegra != null ? new List<string>() { codigoRegra } : null);
        }
        public static List<RegraCreditoCPG> ListarRegrasECPG(List<string> codigosRegras = null)
        {
            try
            {
                using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
                {
                    List<RegraCreditoCPG> listaNumeros = new List<RegraCreditoCPG>();
                    string query = "select  " +
                    "\r\n\tRegrasCreditoCPG.CPG," +
                    "\r\n\tRegrasCreditoCPG.Regra" +
                    "\r\nfrom  " +
                    "\r\n\tRegrasCreditoCPG ";
                    if (codigosRegras != null && codigosRegras.Count > 0)
                    {
                        query += "\r\nwhere\r\n    Regra in (" + string.Join(",", codigosRegras.Select((codigo, indice) => "@Regra" + indice)) + ")";
                    }
                    // ORDER BY is appended after the optional where clause, keeping the clauses in
                    // valid order.
                    query += " order by Regra ";
                    using (SqlCommand sqlCmd = sqlCon.CreateCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.CommandText = query;
                        if (codigosRegras != null)
                        {
                            for (int i = 0; i < codigosRegras.Count; i++)
                                sqlCmd.Parameters.Add(new SqlParameter("@Regra" + i, codigosRegras[i] ?? ""));
                        }
                        sqlCon.Open();
                        using (SqlDataReader rdr = sqlCmd.ExecuteReader())
                        {
                            if (rdr != null)
                            {
                                while (rdr.Read())
                                {
                                    // RegraCreditoCPG receives the raw column objects; converting
                                    // them is left to its constructor.
                                    RegraCreditoCPG item = new RegraCreditoCPG(rdr["Regra"], rdr["CPG"]);
                                    listaNumeros.Add(item);
                                }
                            }
                            else return null;
                        }
                    }
                    return listaNumeros;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha na ListaRegrasCreditoCPG." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Returns distinct code-name pairs of credit categories used by rules still valid now,
        /// where at least one CliFor row has that category. The join compares the whole
        /// CatCreditoLista with one category code, so only rules whose list holds a single code
        /// produce rows: "C1" joins category C1, while "C1,C2" or "*" joins none. With a seller
        /// code, only CliFor rows with an empty VendedorLista or one listing that seller count.
        /// </summary>
        public static List<CodigoNomeModelo> ListaCategoriasCreditoPorVendedor(string codigoVendedor)
        {
            try
            {
                using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
                {
                    List<CodigoNomeModelo> listaCategoriaCredito = new List<CodigoNomeModelo>();
                    string query = "  select distinct " +
                         "\tRegrasCredito.CatCreditoLista as Codigo, " +
                         "\tCatCredito.Nome as Nome" +
                         " from  " +
                         "\tRegrasCredito, CatCredito, CliFor" +
                         " where " +
                         "\tRegrasCredito.Validade >= GetDate() " +
                         "\tand RegrasCredito.CatCreditoLista = CliFor.CatCredito " +
                         "\tand RegrasCredito.CatCreditoLista = CatCredito.Codigo ";
                    // When the helper reports the seller code as empty, no seller filter is added
                    // and every category from the join is returned.
                    if (!Util.StringVaziaNulaEmBranco(codigoVendedor))
                        query += " and (Clifor.VendedorLista = '' or " +
                            "@CodigoVendedor in (select value from string_split(Clifor.VendedorLista, ','))) ";
                    using (SqlCommand sqlCmd = sqlCon.CreateCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.CommandText = query;
                        // The parameter is bound even when the filter text is absent; SQL Server
                        // accepts a parameter the statement does not use.
                        sqlCmd.Parameters.Add(new SqlParameter("@CodigoVendedor", codigoVendedor));
                        sqlCon.Open();
                        using (SqlDataReader rdr = sqlCmd.ExecuteReader())
                        {
                            if (rdr != null)
                            {
                                while (rdr.Read())
                                {
                                    CodigoNomeModelo item = new CodigoNomeModelo();
                                    item.Codigo = Util.ConverteParaString(rdr["Codigo"]);
                                    item.Nome = Util.ConverteParaString(rdr["Nome"]);
                                    listaCategoriaCredito.Add(item);
                                }
                            }
                            else return null;
                        }
                    }
                    return listaCategoriaCredito;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha na ListaCategoriasCreditoPorVendedor. \n" + ex.Message);
            }
        }

        /// <summary>
        /// For each category from ListaCategoriasCreditoPorVendedor, lists the distinct payment
        /// conditions linked through rules whose CatCreditoLista equals that category, giving one
        /// RegraCreditoAPIAntigo per category with its conditions. No category gives an empty list;
        /// one query runs per category on a single connection.
        /// </summary>
        public static List<RegraCreditoAPIAntigo> ListaCategoriasCreditoECPGPorVendedor(string codigoVendedor)
        {
            try
            {
                using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
                {
                    List<CodigoNomeModelo> listaCategoriaCredito = ListaCategoriasCreditoPorVendedor(codigoVendedor);
                    // The category lookup ran on its own connection; this one is opened only
                    // later, when there is something to query.
                    if (listaCategoriaCredito == null || listaCategoriaCredito.Count == 0) return new List<RegraCreditoAPIAntigo>();
                    List<RegraCreditoAPIAntigo> listaRegras = new List<RegraCreditoAPIAntigo>();
                    using (SqlCommand sqlCmd = sqlCon.CreateCommand())
                    {
                        // The same text serves every category; only @CategoriaCredito changes,
                        // cleared and rebound on each pass.
                        string query = "  select distinct " +
                        "\tRegrasCreditoCPG.Cpg as Codigo, " +
                        "\tCpg.Nome" +
                        " from  " +
                        "\tRegrasCreditoCPG" +
                        "\tinner join Cpg on Cpg.Codigo = RegrasCreditoCPG.Cpg" +
                        "\tinner join RegrasCredito on RegrasCredito.Codigo = RegrasCreditoCPG.Regra " +
                        "\tand RegrasCredito.CatCreditoLista = @CategoriaCredito ";
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.CommandText = query;
                        sqlCon.Open();
                        for (int i = 0; i < listaCategoriaCredito.Count; i++)
                        {
                            RegraCreditoAPIAntigo regra = new RegraCreditoAPIAntigo(listaCategoriaCredito[i].Codigo, listaCategoriaCredito[i].Nome);
                            sqlCmd.Parameters.Clear();
                            sqlCmd.Parameters.Add(new SqlParameter("@CategoriaCredito", listaCategoriaCredito[i].Codigo));
                            // Each reader is disposed before the next ExecuteReader, since a
                            // connection without MARS allows only one open reader at a time.
                            using (SqlDataReader rdr = sqlCmd.ExecuteReader())
                            {
                                if (rdr != null)
                                {
                                    while (rdr.Read())
                                    {
                                        CodigoNomeModelo item = new CodigoNomeModelo(
                                            Util.ConverteParaString(rdr["Codigo"]),
                                            Util.ConverteParaString(rdr["Nome"]));
                                        regra.ListaCondicoesPagamento.Add(item);
                                    }
                                }
                                else return null;
                            }
                            // A category is added even when no condition matched, with no
                            // conditions added to its ListaCondicoesPagamento.
                            listaRegras.Add(regra);
                        }
                    }
                    return listaRegras;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("RegraCreditoDAL - Falha na ListaCategoriasCreditoECPGPorVendedor. \n" + ex.Message);
            }
        }
    }
}
