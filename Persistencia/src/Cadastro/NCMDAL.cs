/*
 * Reads, validates, inserts, updates and deletes rows of the NCM table, and builds lookup lists
 * and DataSets from it. A write takes three steps: Consistir gathers validation messages, Existe
 * checks the code against stored rows, then the SqlCommand overloads of Incluir or Alterar fill
 * the command through Parametrizar and execute it. The list overloads validate every item before
 * opening a transaction and reuse one command for all rows, so a failure leaves nothing committed.
 * Successful writes and deletes record an entry through LoggDAL.Incluir with an action code of
 * INCL, ALTE or EXCL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo;
using Modelo.Cadastro;
using Modelo._Util;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Every member is static and the class holds no state. Each public entry point opens its own
    /// connection from the configured connection string. The exceptions are the overloads that take
    /// a SqlCommand, which run on whatever connection and transaction the caller set on that
    /// command.
    /// </summary>
    public class NCMDAL
    {
        /// <summary>
        /// Fills the given ncm in place from the stored row with the same Codigo. It returns an
        /// empty string when the row is found and a "Não existe" message when it is not, so callers
        /// must check the string rather than expect an exception for a missing code. Any database
        /// or parsing failure is rethrown as a plain Exception carrying only the inner message.
        /// </summary>
        public static string Ler(NCM ncm)
        {
            string retorno = "";
            SqlDataReader data = null;
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // The CASE turns Natureza into a display name: 'M' gives "Material", 'S' gives
                    // "Serviço", and any other value passes through unchanged, so NaturezaNome
                    // equals Natureza for unknown codes.
                    string query =
            @"select top 1 
      Codigo, 
      Nome, 
      Natureza,
      case 
        when Natureza = 'M' then 'Material'
        when Natureza = 'S' then 'Serviço'
        else Natureza
        end as NaturezaNome,
      CCT,
      AliquotaImpostoNac, 
      AliquotaImpostoImp, 
      AliquotaImpostoFederal,  
      AliquotaImpostoEstadual, 
      AliquotaImpostoMunicipal, 
      AliquotaImpostoData, 
      AliquotaImpostoOrigem, 
      Validade 
 from NCM 
where Codigo = @Codigo ";
                    command.CommandText = query;
                    command.Parameters.Clear();
                    // Unlike Existe, the code is sent here without trimming.
                    command.Parameters.Add(new SqlParameter("@Codigo", ncm.Codigo));
                    data = command.ExecuteReader();
                    // Because the query uses top 1, the loop body runs at most once, and flag
                    // records whether that row existed.
                    bool flag = false;
                    while (data.Read())
                    {
                        flag = true;
                        ncm.Codigo = data["Codigo"].ToString();
                        ncm.Nome = data["Nome"].ToString();
                        ncm.Natureza = data["Natureza"].ToString();
                        ncm.NaturezaNome = data["NaturezaNome"].ToString();
                        ncm.CCT.Id = data["CCT"].ToString();
                        // Each rate goes through ToString and decimal.Parse in the current
                        // culture. A NULL column becomes an empty string, which decimal.Parse
                        // rejects, so the whole read fails through the catch below.
                        ncm.AliquotaImpostoNac = decimal.Parse(data["AliquotaImpostoNac"].ToString());
                        ncm.AliquotaImpostoImp = decimal.Parse(data["AliquotaImpostoImp"].ToString());
                        ncm.AliquotaImpostoFederal = decimal.Parse(data["AliquotaImpostoFederal"].ToString());
                        ncm.AliquotaImpostoEstadual = decimal.Parse(data["AliquotaImpostoEstadual"].ToString());
                        ncm.AliquotaImpostoMunicipal = decimal.Parse(data["AliquotaImpostoMunicipal"].ToString());
                        // ncm.Data holds the AliquotaImpostoData column, and Parametrizar writes
                        // it back to that same column.
                        ncm.Data = DateTime.Parse(data["ALiquotaImpostoData"].ToString());
                        ncm.AliquotaImpostoOrigem = data["AliquotaImpostoOrigem"].ToString();
                        ncm.Validade = DateTime.Parse(data["Validade"].ToString());
                        // Only the CCT Id comes from this row. The rest of ncm.CCT is filled by
                        // passing it to CCTDAL.Ler, a call made while this reader is still open.
                        CCTDAL.Ler(ncm.CCT);

                        // Não lê o CEST, pois o NCM é como uma tabela pai do CEST
                    }
                    if (!flag)
                    {
                        retorno = "Não existe NCM " + ncm.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("NCMDAL - Falha na leitura de NCM. \n" + ex.Message);
                }
                finally
                {
                    // The reader is closed on both the success and the failure path; the
                    // connection itself is released by the using block.
                    if (data != null)
                    {
                        data.Close();
                    }
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns true when at least one row has the trimmed code and false when the count is
        /// zero. It opens its own connection, so it runs outside any transaction the caller holds.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool retorno = true;
            SqlDataReader data = null;
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    command.CommandText = "select count(*) from NCM where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    // A null codigo makes Trim throw inside the try, so it surfaces as the wrapped
                    // read failure.
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo.Trim()));
                    // count(*) comes back from ExecuteScalar as a boxed int, so the direct cast
                    // holds. For example, an existing code gives 1 and retorno stays true.
                    int intCount = (int)command.ExecuteScalar();
                    if (intCount == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("NCMDAL - Falha na leitura rápida de NCM. \n" + ex.Message);
                }
                finally
                {
                    if (data != null)
                    {
                        data.Close();
                    }
                }
                return retorno;
            }
        }

        /// <summary>
        /// Validation errors and an already stored code both throw before any connection is opened
        /// for the insert. On success the row is written and logged without a transaction, and the
        /// method returns an empty string.
        /// </summary>
        public static string Incluir(NCM ncm)
        {
            string erros = Consistir(ncm);
            if (!erros.Equals(""))
            {
                throw new Exception("NCMDAL - Erros detectados.\n" + erros);
            }
            if (Existe(ncm.Codigo))
            {
                throw new Exception("NCMDAL - Já existe a NCM.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        Incluir(ncm, command);
                        // The log entry is written only after the insert succeeds, keyed by the
                        // NCM code with action INCL.
                        Cadastro.LoggDAL.Incluir("NCM", ncm.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("NCMDAL - Falha na inclusão de NCM. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Every item is validated and checked against stored rows before any insert, so one
        /// invalid or already stored code throws and nothing is written. Existe only sees rows
        /// already in the table, so two items sharing a code within the same list both pass this
        /// loop.
        /// </summary>
        public static string Incluir(List<NCM> ncms)
        {
            foreach (NCM ncm in ncms)
            {
                string erros = Consistir(ncm);
                if (!erros.Equals(""))
                {
                    throw new Exception("NCMDAL - Erros detectados.\n" + erros);
                }
                if (Existe(ncm.Codigo))
                {
                    throw new Exception("NCMDAL - Já existe a NC: " + ncm.Codigo);
                }
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // SqlClient requires a command on a connection with a pending local
                        // transaction to carry that transaction, so this binding must stay before
                        // the first execute.
                        command.Transaction = transaction;
                        try
                        {
                            foreach (NCM ncm in ncms)
                            {
                                Incluir(ncm, command);
                            }
                            // A single log entry keyed "Coleção" stands for the whole batch, not
                            // one entry per code.
                            Cadastro.LoggDAL.Incluir("NCM", "Coleção", "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            // When any insert throws, Commit is skipped, and disposing the
                            // transaction at the end of its using block rolls back the rows
                            // already inserted in this batch.
                            throw new Exception("NCMDAL - Falha na inclusão de NCM. \n" + ex.Message);
                        }
                        transaction.Commit();
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Inserts without validating or checking existence; the other Incluir overloads in this
        /// class run Consistir and Existe before calling it. It overwrites CommandText and the
        /// parameter list of the caller's command, which lets one command be reused row after row
        /// inside a transaction.
        /// </summary>
        public static string Incluir(NCM ncm, SqlCommand command)
        {
            try
            {
                string query =
@"insert into NCM ( 
     Codigo, 
     Nome,
     Natureza,
     CCT,
     AliquotaImpostoNac, 
     AliquotaImpostoImp, 
     AliquotaImpostoFederal, 
     AliquotaImpostoEstadual, 
     AliquotaImpostoMunicipal, 
     AliquotaImpostoData,  
     AliquotaImpostoOrigem, 
     Validade 
) values ( 
     @Codigo, 
     @Nome, 
     @Natureza,
     @CCT,
     @AliquotaImpostoNac, 
     @AliquotaImpostoImp, 
     @AliquotaImpostoFederal, 
     @AliquotaImpostoEstadual, 
     @AliquotaImpostoMunicipal, 
     @AliquotaImpostoData,  
     @AliquotaImpostoOrigem, 
     @Validade 
) ";
                command.CommandText = query;
                Parametrizar(command, ncm);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("NCMDAL - Falha na inclusão de NCM. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Follows the same order as the single-row Incluir, but throws when the code is not
        /// stored. The SqlCommand overload it calls repeats Consistir and Existe, so one update
        /// validates twice and runs two existence checks.
        /// </summary>
        public static string Alterar(NCM ncm)
        {
            string erros = Consistir(ncm);
            if (!erros.Equals(""))
            {
                throw new Exception("NCMDAL - Erros detectados.\n" + erros);
            }
            if (!Existe(ncm.Codigo))
            {
                throw new Exception("NCMDAL - Não existe a NCM.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        Alterar(ncm, command);
                        // Logged with action ALTE after the update runs.
                        Cadastro.LoggDAL.Incluir("NCM", ncm.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("NCMDAL - Falha na alteração de NCM. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Validates every item first, then updates them all in one transaction with a shared
        /// command. Existence is not checked up front. The SqlCommand overload returns "Não
        /// existe." for a missing code without throwing, and that result is not inspected here, so
        /// missing codes are skipped while the remaining updates still commit.
        /// </summary>
        public static string Alterar(IList<NCM> ncms)
        {
            foreach (NCM ncm in ncms)
            {
                string erros = Consistir(ncm);
                if (!erros.Equals(""))
                {
                    throw new Exception("NCMDAL - Erros detectados.\n" + erros);
                }
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        try
                        {
                            foreach (NCM ncm in ncms)
                            {
                                Alterar(ncm, command);
                            }
                            Cadastro.LoggDAL.Incluir("NCM", "Coleção", "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            // Any exception from an update or from the log call skips Commit, and
                            // disposing the transaction rolls the batch back.
                            throw new Exception("NCMDAL - Falha na aleração de coleção de NCM. \n" + ex.Message);
                        }
                        transaction.Commit();
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the insert overload, this one reports validation errors and a missing code as a
        /// returned string instead of throwing; only database failures throw. On success it returns
        /// erros, which is empty at that point.
        /// </summary>
        public static string Alterar(NCM ncm, SqlCommand command)
        {
            string erros = Consistir(ncm);
            if (!erros.Equals(""))
            {
                return erros;
            }
            // Existe runs on its own connection, outside the transaction set on the caller's
            // command.
            if (!Existe(ncm.Codigo))
            {
                return "Não existe.";
            }
            try
            {
                string query = "";
                query += " update NCM set ";
                query += " Nome = @Nome, ";
                query += " Natureza = @Natureza, ";
                query += " CCT = @CCT, ";
                query += " AliquotaImpostoNac = @AliquotaImpostoNac,  ";
                query += " AliquotaImpostoImp = @AliquotaImpostoImp,  ";
                query += " AliquotaImpostoFederal = @AliquotaImpostoFederal,  ";
                query += " AliquotaImpostoEstadual = @AliquotaImpostoEstadual,  ";
                query += " AliquotaImpostoMunicipal = @AliquotaImpostoMunicipal,  ";
                query += " AliquotaImpostoData = @AliquotaImpostoData,  ";
                query += " AliquotaImpostoOrigem = @AliquotaImpostoOrigem,  ";
                query += " Validade = @Validade  ";
                // Codigo only locates the row and is not in the SET list, so an update cannot
                // change a code. Parametrizar still supplies @Codigo along with the other eleven
                // values.
                query += " where Codigo = @Codigo ";
                command.CommandText = query;
                Parametrizar(command, ncm);
                command.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
                throw new Exception("NCMDAL - Falha na alteração de NCM. \n" + ex.Message);
            }
            return erros;
        }

        /// <summary>
        /// Unlike Alterar, a missing code returns "Não existe." instead of throwing, and no
        /// validation runs before the delete. Success returns an empty string.
        /// </summary>
        public static string Excluir(NCM ncm)
        {
            string retorno = "";
            if (!Existe(ncm.Codigo))
            {
                return "Não existe.";
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " delete from NCM where Codigo = @Codigo ";
                        // The command is newly created, so adding @Codigo without clearing the
                        // parameter list is enough.
                        command.Parameters.Add(new SqlParameter("@Codigo", ncm.Codigo));
                        command.ExecuteNonQuery();
                        // Logged with action EXCL only after the delete executes.
                        Cadastro.LoggDAL.Incluir("NCM", ncm.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("NCMDAL - Falha na exclusão de NCM. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Runs every field check in order and concatenates their messages. An empty result means
        /// the whole record passed; a non-empty one lists each failing field, each message ending
        /// in a newline. Decimal and date values are converted with ToString in the current culture
        /// before being checked, and ConsistirCCT queries the database, so validation is not purely
        /// in memory.
        /// </summary>
        public static string Consistir(NCM ncm)
        {
            string s = "";
            s += ConsistirCodigo(ncm.Codigo);
            s += ConsistirNome(ncm.Nome);
            // The five rate checks return Util.ConsistirNum's message unchanged, without the
            // field-name prefix the other checks add.
            s += ConsistirAliquota(ncm.AliquotaImpostoNac.ToString());
            s += ConsistirAliquota(ncm.AliquotaImpostoImp.ToString());
            s += ConsistirAliquota(ncm.AliquotaImpostoFederal.ToString());
            s += ConsistirAliquota(ncm.AliquotaImpostoEstadual.ToString());
            s += ConsistirAliquota(ncm.AliquotaImpostoMunicipal.ToString());
            s += ConsistirData(ncm.Data.ToString());
            s += ConsistirOrigem(ncm.AliquotaImpostoOrigem);
            s += ConsistirValidade(ncm.Validade.ToString());
            s += ConsistirNatureza(ncm.Natureza);
            s += ConsistirCCT(ncm.CCT.Id);
            return s;
        }

        /// <summary>
        /// Accepts one to nine characters after trimming, each a digit or an uppercase letter. For
        /// example, "84713012" passes with eight digits, while "8471.30.12" fails on the dots and
        /// "abc" fails on lowercase. An empty string fails because at least one character is
        /// required, and a null code throws from Trim.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string s = "";
            bool resp =  Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,9}$)");
            if (!resp)
            {
                s = "Código inválido. " + codigo + Environment.NewLine;
            }
            return s;
        }

        public static string ConsistirNome(string x)
        {
            string s = "";
            // The message below quotes the value after Util.LimparCaracteres, not the text the
            // caller passed.
            x = Util.LimparCaracteres(x);
            if (Util.ConsistirAlfa(x, 512) != "") s = "Nome inválido. " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirAliquota(string x)
        {
            return Util.ConsistirNum(x, 2, 0, 900);
        }

        public static string ConsistirData(string x)
        {
            string s = "";
            if (Util.ConsistirData(x) != "") s = "Data inválida. " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirOrigem(string x)
        {
            string s = "";
            x = Util.LimparCaracteres(x);
            if (Util.ConsistirFaixa(x, NCM.Origens) != "") s = "Origem inválida. " + x + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// ConsistirOrigem and this check share one pattern: clean the value with
        /// Util.LimparCaracteres, test it with Util.ConsistirFaixa against a list held on NCM, and
        /// quote the cleaned value in the message.
        /// </summary>
        public static string ConsistirNatureza(string x)
        {
            string s = "";
            x = Util.LimparCaracteres(x);
            if (Util.ConsistirFaixa(x, NCM.Naturezas) != "") s = "Natureza inválida. " + x + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// This is the only field check that reaches the database, through CCTDAL.Existe. Any Id
        /// that CCTDAL.Existe does not accept yields the message.
        /// </summary>
        public static string ConsistirCCT(string x)
        {
            string s = "";
            if (!CCTDAL.Existe(x)) s = "CCT inválida. " + x + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Shares Util.ConsistirData with ConsistirData and differs only in the message text.
        /// </summary>
        public static string ConsistirValidade(string x)
        {
            string s = "";
            if (Util.ConsistirData(x) != "") s = "Data validade inválida. " + x + Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Builds a name-and-code query ordered by name and hands it, with an empty DataSet, to
        /// PesquisaDAL.Pesquisar. It then returns that same DataSet; no parameter collection is
        /// passed, since the query has no parameters.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet data = new DataSet();
            string query = "";
            query += " select ";
            query += " Nome as Nome,  ";
            query += " Codigo as Codigo ";
            query += " from NCM ";
            query += " order by Nome ";
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(query, data, null);
            return data;
        }

        /// <summary>
        /// Returns only NCMs whose code appears in Produtos.NCM, each once even when many products
        /// share it, because the filter uses IN rather than a join. Codigo is aliased as Id, and
        /// Natureza becomes its display name through the same CASE as Ler. NomeCCT comes from a
        /// scalar subquery that yields NULL when no CCT row has the NCM's CCT Id.
        /// </summary>
        public static DataSet GetUsados()
        {
            DataSet data = new DataSet();
            string query = "";
            query += " select ";
            query += "    Codigo as Id, ";
            query += "    case  ";
            query += "      when Natureza = 'M' then 'Material'  ";
            query += "      when Natureza = 'S' then 'Serviço'  ";
            query += "      else Natureza ";
            query += "      end as Natureza, ";
            query += "    CCT as CCT, ";
            query += "    rtrim(Nome) as NomeNCM,  ";
            query += "    (select trim(CCT.Descricao) from CCT where CCT.Id = NCM.CCT) as NomeCCT  ";
            query += "  from NCM ";
            query += " where NCM.Codigo in (";
            query += "     select Produtos.NCM ";
            query += "       from Produtos ";
            query += "   ) ";
            query += " order by Codigo ";
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(query, data, null);
            return data;
        }
        /// <summary>
        /// Uses the same columns and ordering as GetUsados without the Produtos filter, so every
        /// NCM row is returned.
        /// </summary>
        public static DataSet GetTodos()
        {
            DataSet data = new DataSet();
            string query = "";
            query += " select ";
            query += "    Codigo as Id, ";
            query += "    case  ";
            query += "      when Natureza = 'M' then 'Material'  ";
            query += "      when Natureza = 'S' then 'Serviço'  ";
            query += "      else Natureza ";
            query += "      end as Natureza, ";
            query += "    CCT as CCT, ";
            query += "    rtrim(Nome) as NomeNCM,  ";
            query += "    (select trim(CCT.Descricao) from CCT where CCT.Id = NCM.CCT) as NomeCCT  ";
            query += "  from NCM ";
            query += " order by Codigo ";
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(query, data, null);
            return data;
        }

        /// <summary>
        /// Reads every NCM row into a new NCM object, using the same column mapping and parsing as
        /// Ler, so a NULL rate or date in any row aborts the whole list. With no ORDER BY, the row
        /// order is whatever SQL Server returns. Each row also calls CCTDAL.Ler while the reader is
        /// still open.
        /// </summary>
        public static IList<NCM> GetGrid()
        {
            IList<NCM> colecao = new List<NCM>();
            SqlDataReader data = null;
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string query =
@"select
      Codigo, 
      Nome, 
      Natureza,
      case 
        when Natureza = 'M' then 'Material'
        when Natureza = 'S' then 'Serviço'
        else Natureza
        end as NaturezaNome,
      CCT,
      AliquotaImpostoNac, 
      AliquotaImpostoImp, 
      AliquotaImpostoFederal,  
      AliquotaImpostoEstadual, 
      AliquotaImpostoMunicipal, 
      AliquotaImpostoData, 
      AliquotaImpostoOrigem, 
      Validade 
 from NCM ";
                    command.CommandText = query;
                    data = command.ExecuteReader();
                    while (data.Read())
                    {
                        NCM o = new NCM();
                        o.Codigo = data["Codigo"].ToString();
                        o.Nome = data["Nome"].ToString();
                        o.Natureza = data["Natureza"].ToString();
                        o.NaturezaNome = data["NaturezaNome"].ToString();
                        // This assignment relies on a newly constructed NCM already holding a CCT
                        // object.
                        o.CCT.Id = data["CCT"].ToString();
                        o.AliquotaImpostoNac = decimal.Parse(data["AliquotaImpostoNac"].ToString());
                        o.AliquotaImpostoImp = decimal.Parse(data["AliquotaImpostoImp"].ToString());
                        o.AliquotaImpostoFederal = decimal.Parse(data["AliquotaImpostoFederal"].ToString());
                        o.AliquotaImpostoEstadual = decimal.Parse(data["AliquotaImpostoEstadual"].ToString());
                        o.AliquotaImpostoMunicipal = decimal.Parse(data["AliquotaImpostoMunicipal"].ToString());
                        o.Data = DateTime.Parse(data["ALiquotaImpostoData"].ToString());
                        o.AliquotaImpostoOrigem = data["AliquotaImpostoOrigem"].ToString();
                        o.Validade = DateTime.Parse(data["Validade"].ToString());
                        CCTDAL.Ler(o.CCT);
                        colecao.Add(o);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("NCMDAL - Falha na leitura de coleção de NCM. \n" + ex.Message);
                }
                return colecao;
            }
        }

        /// <summary>
        /// Returns code and name pairs ordered by name, passing the raw column values to the
        /// CodigoNomeModelo constructor. The reader is disposed by its using block before the list
        /// is returned. Any failure, including opening the connection, is rethrown with the "LS"
        /// message plus the inner message.
        /// </summary>
        public static List<Modelo.Configuracao.CodigoNomeModelo> ListaCodigoNomeNCM()
        {
            List<Modelo.Configuracao.CodigoNomeModelo> retorno = new();
            try
            {
                string query = " select " +
                               " Nome as Nome, " +
                               " Codigo as Codigo " +
                               " from NCM " +
                               " order by Nome ";
                using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = con.CreateCommand())
                    {
                        command.CommandText = query;
                        con.Open();
                        using (SqlDataReader data = command.ExecuteReader())
                        {
                            if (data != null)
                            {
                                while (data.Read())
                                {
                                    retorno.Add(new Modelo.Configuracao.CodigoNomeModelo(data["Codigo"], data["Nome"]));
                                }
                            }
                        }
                        return retorno;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar LS." + Environment.NewLine + ex.Message);

            }
        }

        /// <summary>
        /// Returns select text with no WHERE or ORDER BY and executes nothing. Its column list
        /// includes CodigoResumido, which no other query here reads or writes.
        /// </summary>
        public static string GetQuery()
        {
            return " select Codigo, CodigoResumido, Nome,  AliquotaImpostoNac, AliquotaImpostoImp,  AliquotaImpostoFederal, AliquotaImpostoEstadual, AliquotaImpostoMunicipal,  AliquotaImpostoData,  AliquotaImpostoOrigem    from NCM ";
        }

        private static void Parametrizar(SqlCommand command, NCM ncm)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Codigo", ncm.Codigo));
            command.Parameters.Add(new SqlParameter("@Nome", ncm.Nome));
            command.Parameters.Add(new SqlParameter("@Natureza", ncm.Natureza));
            command.Parameters.Add(new SqlParameter("@CCT", ncm.CCT.Id));
            command.Parameters.Add(new SqlParameter("@AliquotaImpostoNac", ncm.AliquotaImpostoNac));
            command.Parameters.Add(new SqlParameter("@AliquotaImpostoImp", ncm.AliquotaImpostoImp));
            command.Parameters.Add(new SqlParameter("@AliquotaImpostoFederal", ncm.AliquotaImpostoFederal));
            command.Parameters.Add(new SqlParameter("@AliquotaImpostoEstadual", ncm.AliquotaImpostoEstadual));
            command.Parameters.Add(new SqlParameter("@AliquotaImpostoMunicipal", ncm.AliquotaImpostoMunicipal));
            command.Parameters.Add(new SqlParameter("@AliquotaImpostoData", ncm.Data));
            command.Parameters.Add(new SqlParameter("@AliquotaImpostoOrigem", ncm.AliquotaImpostoOrigem));
            command.Parameters.Add(new SqlParameter("@Validade", ncm.Validade));
        }
    }
}
