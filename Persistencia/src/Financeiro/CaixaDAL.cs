/*
 * Reads, validates, creates, changes and deletes cash accounts (CaixaContas) and their per-species
 * balances (CaixaEspecies), and computes balances and statement listings from the entries in
 * CaixaLancamentos. Ler and AtualizarSaldo each have an overload that opens its own connection and
 * one that takes a SqlCommand, so several steps can share the caller's connection and transaction.
 * Incluir and Alterar validate with Consistir, and they and Excluir check Existe on separate
 * connections before the write, commit and LoggDAL entry. AtualizarSaldo applies a DEP or SAQ
 * entry to both the account and its species row, creating that row when absent.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo.Pesquisa;
using Persistencia._Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Financeiro
{
    /// <summary>
    /// All members are static and keep no state between calls; each one either opens a connection
    /// from RegraNegocio.Conexao or works on a command handed in by the caller.
    /// </summary>
    public class CaixaDAL
    {
        /// <summary>
        /// Opens a dedicated connection only for the read and delegates to the command overload.
        /// The returned text is empty when the account was found, and a message otherwise.
        /// </summary>
        public static string Ler(Caixa caixa)
        {
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                // The using block disposes the connection when this returns, so the command must
                // not be used by the caller afterwards.
                retorno = CaixaDAL.Ler(caixa, sqlCommand);

                return retorno;
            }
        }

        /// <summary>
        /// Fills the given Caixa in place, using caixa.Codigo as the key. A missing account is
        /// reported through the return value rather than an exception, which lets callers such as
        /// AtualizarSaldo decide what to do.
        /// </summary>
        public static string Ler(Caixa caixa, SqlCommand command)
        {
            string retorno = "";

            try
            {
                string sql = "";
                sql += " select top 1 ";
                sql += "      CaixaContas.Codigo, ";
                sql += "      CaixaContas.Nome, ";
                sql += "      CaixaContas.Tipo, ";
                sql += "      case ";
                sql += "        when CaixaContas.Tipo = 'T' then 'Tesouraria' ";
                sql += "        when CaixaContas.Tipo = 'B' then 'Bancária' ";
                sql += "        when CaixaContas.Tipo = 'C' then 'Caixa' ";
                sql += "        when CaixaContas.Tipo = 'I' then 'Investimento' ";
                sql += "        when CaixaContas.Tipo = 'P' then 'Poupança' ";
                sql += "        else 'Caixa' ";
                sql += "      end as TipoNome, ";
                // The Saldo returned here is not the CaixaContas.Saldo column but the sum of the
                // account's CaixaEspecies balances. An account with no species rows gets 0 through
                // coalesce.
                sql += "     (select coalesce(sum(CaixaEspecies.Saldo), '0')  ";
                sql += "        from CaixaEspecies ";
                sql += "       where CaixaEspecies.Caixa = CaixaContas.Codigo) as Saldo, "; 
                sql += "      CaixaContas.SaldoBloqueado, ";
                sql += "      CaixaContas.LimiteCredito, ";
                sql += "      CaixaContas.Filial ";
                sql += "from CaixaContas ";
                sql += "where CaixaContas.Codigo = @Codigo ";
                command.CommandText = sql;
                // Clearing is needed because the command may be shared and still carry parameters
                // from an earlier statement, which would make a second @Codigo fail.
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@Codigo", caixa.Codigo));

                // The flag records whether any row came back; with top 1 the loop body runs at
                // most once.
                bool ok = false;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ok = true;
                        caixa.Codigo = reader["Codigo"].ToString();
                        caixa.Nome = reader["Nome"].ToString();
                        caixa.Tipo = reader["Tipo"].ToString();
                        caixa.TipoNome = reader["TipoNome"].ToString();
                        // Values are converted through their string form with decimal.Parse, so a
                        // null column here would make Parse throw and end in the wrapped exception
                        // below.
                        caixa.Saldo = decimal.Parse(reader["Saldo"].ToString());
                        caixa.SaldoBloqueado = decimal.Parse(reader["SaldoBloqueado"].ToString());
                        caixa.LimiteCredito = decimal.Parse(reader["LimiteCredito"].ToString());
                        caixa.CodFilial = reader["Filial"].ToString();
                    }
                }

                // An unmatched code leaves the Caixa object untouched except for its Codigo.
                if (!ok)
                {
                    retorno = "Não existe a conta caixa ";
                }

            }
            catch (Exception ex)
            {
                // Any database or parsing error is replaced by a plain Exception whose message
                // carries this prefix plus the inner message; the original stack is not kept as an
                // inner exception.
                throw new Exception("CaixaDAL - Falha na leitura de caixa. \n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Same pattern as the Caixa overload: an own connection, then the command overload does
        /// the work.
        /// </summary>
        public static string Ler(CaixaEspecie caixaEspecie)
        {
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                retorno = CaixaDAL.Ler(caixaEspecie, sqlCommand);

                return retorno;
            }
        }

        /// <summary>
        /// Looks up the single balance row for the pair CodCaixa and CodEspecie and copies only its
        /// Saldo into the object. An empty return means the row exists, which Incluir(CaixaEspecie)
        /// and AtualizarSaldo rely on as an existence test.
        /// </summary>
        public static string Ler(CaixaEspecie caixaEspecie, SqlCommand command)
        {
            string retorno = "";

            try
            {
                string sql = "";
                sql += " select top 1 ";
                sql += "       Caixa, ";
                sql += "       Especie, ";
                sql += "       Saldo ";
                sql += " from CaixaEspecies ";
                sql += "where Caixa = @Caixa ";
                sql += "  and Especie = @Especie ";
                command.CommandText = sql;
                // The shared command arrives here from AtualizarSaldo with the account-update
                // parameters still attached, so they must be cleared first.
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@Caixa", caixaEspecie.CodCaixa));
                command.Parameters.Add(new SqlParameter("@Especie", caixaEspecie.CodEspecie));

                bool ok = false;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ok = true;
                        caixaEspecie.Saldo = decimal.Parse(reader["Saldo"].ToString());
                    }
                }

                if (!ok)
                {
                    retorno = "Não existe a conta caixa espécie ";
                }

            }
            catch (Exception ex)
            {
                throw new Exception("CaixaDAL - Falha na leitura de caixa espécie. \n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Checks for the code in a separate connection, outside any transaction the caller may
        /// hold. It returns true when count is one or more and false only when it is zero.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                try
                {
                    sqlCommand.CommandText = "select count(*) from CaixaContas where Codigo = @Codigo ";
                    sqlCommand.Parameters.Clear();

                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // count(*) comes back as a SQL int, so the direct cast to int holds.
                    int result = (int)sqlCommand.ExecuteScalar();

                    if (result == 0)
                    {
                        retorno = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("CaixaDAL - Falha em ver se existe de caixa. \n" + ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Creates a new account with all three money columns at zero. Validation messages from
        /// Consistir are joined into one exception, and a duplicate code is rejected before any
        /// connection for the insert is opened.
        /// </summary>
        public static string Incluir(Caixa caixa)
        {
            // Consistir returns the concatenated messages of all failed checks, so an empty string
            // means every field passed.
            string retorno = Consistir(caixa);

            if (!retorno.Equals(""))
            {
                throw new Exception("CaixaDAL - Erros detectados.\n" + retorno);
            }

            if (Existe(caixa.Codigo))
            {
                throw new Exception("CaixaDAL - Já existe o caixa.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (var trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {
                            string sql = "";
                            sql += "  insert into CaixaContas ( ";
                            sql += "  Codigo, ";
                            sql += "  Nome, ";
                            sql += "  Tipo, ";
                            sql += "  Saldo, ";
                            sql += "  SaldoBloqueado, ";
                            sql += "  LimiteCredito, ";
                            sql += "  Filial  ";
                            sql += " ) values ( ";
                            sql += " @Codigo, ";
                            sql += " @Nome, ";
                            sql += " @Tipo, ";
                            // The balance, blocked balance and credit limit always start at zero;
                            // whatever the Caixa object holds for them is ignored here.
                            sql += " '0', ";
                            sql += " '0', ";
                            sql += " '0', ";
                            sql += " @Filial ";
                            sql += " )";

                            command.CommandText = sql;

                            command.Parameters.Add(new SqlParameter("@Codigo", caixa.Codigo));
                            command.Parameters.Add(new SqlParameter("@Nome", caixa.Nome));
                            command.Parameters.Add(new SqlParameter("@Tipo", caixa.Tipo));
                            command.Parameters.Add(new SqlParameter("@Filial", caixa.CodFilial));
                            command.ExecuteNonQuery();

                            // The commit comes before the log call, so the log entry is written
                            // outside this transaction and only after the row is stored.
                            trans.Commit();

                            // LoggDAL records the table name, key and an operation code; INCL
                            // marks an insertion, matching ALTE and EXCL used by Alterar and
                            // Excluir.
                            Cadastro.LoggDAL.Incluir("Caixa", caixa.Codigo, "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            // This catch also wraps failures from the commit and from LoggDAL, so
                            // the message reports an inclusion failure for any of the three steps.
                            throw new Exception("CaixaDAL - Falha na inclusão de caixa. \n" + ex.Message);
                        }
                        return "";
                    }

                }
            }
        }

        /// <summary>
        /// Runs on the caller's command so the new species row joins the caller's transaction. Ler
        /// is used as an existence test: an empty result means the pair is already stored, which is
        /// treated as an error.
        /// </summary>
        public static string Incluir(CaixaEspecie caixaEspecie, SqlCommand command)
        {
            string retorno = CaixaDAL.Ler(caixaEspecie, command);
            if (retorno == "")
            {
                throw new Exception("CaixaDAL - Já existe o caixa espécie.");
            }

            try
            {
                string sql = "";
                sql += "  insert into CaixaEspecies ( ";
                sql += "  Caixa, ";
                sql += "  Especie, ";
                sql += "  Saldo ";
                sql += " ) values ( ";
                sql += " @Caixa, ";
                sql += " @Especie, ";
                // A new species row always starts with a zero balance; AtualizarSaldo then adds or
                // subtracts the entry's value in a separate update.
                sql += " '0' ";
                sql += " )";
                command.CommandText = sql;

                // Ler left @Caixa and @Especie on the command; clearing them avoids adding the
                // same names twice.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Caixa", caixaEspecie.CodCaixa));
                command.Parameters.Add(new SqlParameter("@Especie", caixaEspecie.CodEspecie));
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                throw new Exception("CaixaDAL - Falha na inclusão de caixa espécie. \n" + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Changes only the descriptive columns of an existing account. Validation and existence
        /// checks run first, each on its own connection.
        /// </summary>
        public static string Alterar(Caixa caixa)
        {
            string retorno = Consistir(caixa);
            if (!retorno.Equals(""))
            {
                throw new Exception("CaixaDAL - Erros detectados.\n" + retorno);
            }

            if (!Existe(caixa.Codigo))
            {
                throw new Exception("CaixaDAL - Não existe o caixa.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (var trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {
                            string sql = "";
                            // Saldo, SaldoBloqueado and LimiteCredito are not part of this update,
                            // so balances are never changed through this path.
                            sql += " update CaixaContas set ";
                            sql += "  Nome = @Nome, ";
                            sql += "  Tipo = @Tipo, ";
                            sql += "  Filial = @Filial  ";
                            // Codigo is the key for the update and cannot be changed by this
                            // method.
                            sql += " where Codigo = @Codigo ";
                            command.CommandText = sql;
                            command.Connection = conn;

                            command.Parameters.Add(new SqlParameter("@Codigo", caixa.Codigo));
                            command.Parameters.Add(new SqlParameter("@Nome", caixa.Nome));
                            command.Parameters.Add(new SqlParameter("@Tipo", caixa.Tipo));
                            command.Parameters.Add(new SqlParameter("@Filial", caixa.CodFilial));
                            command.ExecuteNonQuery();

                            trans.Commit();

                            Cadastro.LoggDAL.Incluir("Caixa", caixa.Codigo, "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CaixaDAL - Falha na alteração de caixa. \n" + ex.Message);
                        }
                        // At this point retorno is still the empty validation result, so a
                        // successful change always returns an empty string.
                        return retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the account row by code after checking that it exists. No validation is done,
        /// and only CaixaContas is touched by this statement.
        /// </summary>
        public static string Excluir(Caixa caixa)
        {
            string retorno = "";

            if (!Existe(caixa.Codigo))
            {
                throw new Exception("CaixaDAL - Não existe o caixa.");
            }


            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                using (var trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {
                            command.CommandText = " delete from CaixaContas where Codigo = @Codigo ";
                            command.Parameters.Add(new SqlParameter("@Codigo", caixa.Codigo));
                            command.ExecuteNonQuery();

                            // As in Incluir, the commit happens before the LoggDAL call, whose
                            // failure is still reported through the catch below.
                            trans.Commit();

                            Cadastro.LoggDAL.Incluir("Caixa", caixa.Codigo, "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CaixaDAL - Falha na exclusão de caixa. \n" + ex.Message);
                        }

                        return retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the balance update in its own connection and transaction. If the inner call
        /// throws, Commit is skipped and disposing the SqlTransaction rolls back both updates
        /// together.
        /// </summary>
        public static string AtualizarSaldo(CaixaLancamento lancamento)
        {
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (var trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = trans;

                        retorno = CaixaDAL.AtualizarSaldo(lancamento, command);

                        trans.Commit();
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Applies one cash entry to the account row and to its species row on the caller's command
        /// and transaction. For example, with species A at 100 and B at 50, a DEP of 30 in A writes
        /// 180 to CaixaContas.Saldo and then 130 to the A row.
        /// </summary>
        public static string AtualizarSaldo(CaixaLancamento lancamento, SqlCommand command)
        {
            // nessa parte fazemos a atualização do saldo em caixa e em caixa espécie
            string ret = "";
            try
            {
                // A fresh Caixa is read so that the Saldo used is the current sum of species
                // balances, not whatever the entry object holds.
                Caixa caixa = new Caixa();
                caixa.Codigo = lancamento.Caixa.Codigo;
                ret = Ler(caixa, command);
                // Fato is compared after trimming, so padded values such as "DEP " still match;
                // any other code leaves the balance as read but the update below still runs.
                if (lancamento.Fato.Trim() == "DEP")
                {
                    caixa.Saldo = caixa.Saldo + lancamento.Valor;
                }
                if (lancamento.Fato.Trim() == "SAQ")
                {
                    caixa.Saldo = caixa.Saldo - lancamento.Valor;
                }
                // The stored CaixaContas.Saldo column is overwritten with the species sum plus or
                // minus the entry value, which is the value GetSaldoAnterior and GetDisponivel
                // later read.
                command.CommandText = " update CaixaContas set Saldo = @Saldo where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", caixa.Codigo));
                command.Parameters.Add(new SqlParameter("@Saldo", caixa.Saldo));
                command.ExecuteNonQuery();

                CaixaEspecie caixaEspecie = new CaixaEspecie();
                caixaEspecie.CodCaixa = lancamento.Caixa.Codigo;
                caixaEspecie.CodEspecie = lancamento.Especie.Codigo;
                // A non-empty result from Ler means the account has no row for this species yet,
                // so one is inserted with zero balance before the value is applied.
                ret = Ler(caixaEspecie, command);
                if (ret.Trim() != "")
                {
                    Incluir(caixaEspecie, command);
                }
                if (lancamento.Fato.Trim() == "DEP")
                {
                    caixaEspecie.Saldo = caixaEspecie.Saldo + lancamento.Valor;
                }
                if (lancamento.Fato.Trim() == "SAQ")
                {
                    caixaEspecie.Saldo = caixaEspecie.Saldo - lancamento.Valor;
                }
                // The update is keyed on both the account and the species code, so only the row
                // for this entry's species changes.
                command.CommandText = " update CaixaEspecies set Saldo = @Saldo where Caixa = @Caixa and Especie = @Especie ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Caixa", caixaEspecie.CodCaixa));
                command.Parameters.Add(new SqlParameter("@Especie", caixaEspecie.CodEspecie));
                command.Parameters.Add(new SqlParameter("@Saldo", caixaEspecie.Saldo));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors from Ler and Incluir arrive here already wrapped, so the final message
                // can carry two CaixaDAL prefixes.
                throw new Exception("CaixaDAL - Falha na atualização de saldo de caixa. \n" + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Runs the four field checks in order and concatenates their messages. Each message ends
        /// with a line break, so the result lists one problem per line and is empty only when all
        /// checks pass.
        /// </summary>
        public static string Consistir(Caixa caixa)
        {
            string retorno = "";

            retorno += CaixaDAL.ConsistirCodigo(caixa.Codigo);
            retorno += CaixaDAL.ConsistirNome(caixa.Nome);
            retorno += CaixaDAL.ConsistirTipo(caixa.Tipo);
            retorno += CaixaDAL.ConsistirFilial(caixa.CodFilial);

            return retorno;
        }

        public static string ConsistirCodigo(string codigo)
        {
            string retorno = "";

            // After trimming, the code must be 1 to 23 letters or digits with nothing else. For
            // example, "CX01" passes and "CX-01" fails because of the hyphen.
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9a-zA-Z]{1,23}$)"))
            {
                // The original untrimmed value is echoed in the message.
                retorno = "Id inválido. " + codigo + System.Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirNome(string nome)
        {
            string retorno = "";

            // Util.ConsistirAlfa returns an empty string when the name is acceptable for a limit
            // of 40; any other result marks the name invalid.
            if (Util.ConsistirAlfa(nome, 40) != "")
                retorno = "Nome inválido. " + nome + System.Environment.NewLine;

            return retorno;
        }

        public static string ConsistirTipo(string tipo)
        {
            string retorno = "";

            // The type must belong to the set Caixa.Tiposs as judged by Util.ConsistirFaixa; any
            // non-empty answer rejects it.
            if (Util.ConsistirFaixa(tipo, Caixa.Tiposs) != "")
                retorno = "Tipo inválido.  " + tipo + System.Environment.NewLine;

            return retorno;
        }

        public static string ConsistirFilial(string sigla)
        {
            string retorno = "";

            // Validity of the branch depends only on whether FilialDAL finds the code, which runs
            // its own query.
            if (!Cadastro.FilialDAL.Existe(sigla))
            {
                retorno = "Filial inválida. " + sigla + System.Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Tells whether a user is linked to an account in UsuariosCaixas. Both inputs are trimmed
        /// before the lookup, so padded codes still match.
        /// </summary>
        public static bool ConsistirPermissao(string usuario, string caixa)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                try
                {
                    string sql = "";
                    sql += " select count(*) ";
                    sql += "   from UsuariosCaixas ";
                    sql += "  where Caixa = @Caixa ";
                    sql += "    and Usuario = @Usuario ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Caixa", caixa.Trim()));
                    sqlCommand.Parameters.Add(new SqlParameter("@Usuario", usuario.Trim()));
                    int result = (int)sqlCommand.ExecuteScalar();

                    // Any count of one or more grants permission; only zero denies it.
                    if (result == 0)
                    {
                        retorno = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("CaixaDAL - Falha em ver permissão de caixa pelo usuário. \n" + ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Returns every account ordered by code, each with its species-sum balance and branch
        /// name. An empty table gives an empty list.
        /// </summary>
        public static List<Caixa> GetTable()
        {
            List<Caixa> retorno = new List<Caixa>();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                try
                {
                    string sql = "";
                    sql += " select ";
                    sql += "      CaixaContas.Codigo, ";
                    sql += "      CaixaContas.Nome, ";
                    sql += "      CaixaContas.Tipo, ";
                    sql += "      case ";
                    sql += "        when CaixaContas.Tipo = 'T' then 'Tesouraria' ";
                    sql += "        when CaixaContas.Tipo = 'B' then 'Bancária' ";
                    sql += "        when CaixaContas.Tipo = 'C' then 'Caixa' ";
                    sql += "        when CaixaContas.Tipo = 'I' then 'Investimento' ";
                    sql += "        when CaixaContas.Tipo = 'P' then 'Poupança' ";
                    sql += "        else 'Caixa' ";
                    sql += "      end as TipoNome, ";
                    sql += "     (select coalesce(sum(CaixaEspecies.Saldo), '0')  ";
                    sql += "        from CaixaEspecies ";
                    sql += "       where CaixaEspecies.Caixa = CaixaContas.Codigo) as Saldo, ";
                    sql += "      CaixaContas.SaldoBloqueado, ";
                    // Unlike Ler, a null credit limit is turned into 0 here so the decimal.Parse
                    // below does not fail on it.
                    sql += "      coalesce(CaixaContas.LimiteCredito, 0) as LimiteCredito, ";
                    sql += "      CaixaContas.Filial, ";
                    // The branch name comes from a correlated subquery, so an account whose Filial
                    // has no match in Filiais still appears, with an empty name.
                    sql += "      (select Filiais.Nome from Filiais where Filiais.Codigo = CaixaContas.Filial) as FilialNome ";
                    sql += "from CaixaContas ";
                    sql += " order by Codigo ";
                    sqlCommand.CommandText = sql;

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Caixa caixa = new Caixa();
                            caixa.Codigo = reader["Codigo"].ToString();
                            caixa.Nome = reader["Nome"].ToString();
                            caixa.Tipo = reader["Tipo"].ToString();
                            caixa.TipoNome = reader["TipoNome"].ToString();
                            caixa.Saldo = decimal.Parse(reader["Saldo"].ToString());
                            caixa.SaldoBloqueado = decimal.Parse(reader["SaldoBloqueado"].ToString());
                            caixa.LimiteCredito = decimal.Parse(reader["LimiteCredito"].ToString());
                            caixa.CodFilial = reader["Filial"].ToString();
                            caixa.NomeFilial = reader["FilialNome"].ToString();
                            retorno.Add(caixa);
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("CaixaDAL - Falha na coleta de Caixas. \n" + ex.Message);
                }

                return retorno;

            }
        }

        /// <summary>
        /// Builds a summary with one line per species carrying its balance summed over all
        /// accounts, followed by a final line named Total.
        /// </summary>
        public static List<CaixaEspecie> GetEspecies()
        {
            List<CaixaEspecie> retorno = new List<CaixaEspecie>();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                try
                {
                    string sql = "";
                    sql += " select Especies.Nome,  ";
                    // The subquery adds up CaixaEspecies for every account, so the result is the
                    // overall amount held in each species.
                    sql += "        (select coalesce(sum(CaixaEspecies.Saldo), 0) from CaixaEspecies where CaixaEspecies.Especie = Especies.Codigo) as Saldo ";
                    sql += "   from Especies ";
                    sql += " order by Especies.Nome ";
                    sqlCommand.CommandText = sql;

                    decimal tot = 0;
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CaixaEspecie caixa = new CaixaEspecie();
                            caixa.NomeEspecie = reader["Nome"].ToString();
                            caixa.Saldo = decimal.Parse(reader["Saldo"]?.ToString() ?? "0");
                            // Rows whose balance and Saques are both zero are left out of the
                            // list.
                            if (caixa.Saldo != 0 || caixa.Saques != 0) // zero saldo é que não interessa
                            {
                                retorno.Add(caixa);
                            }
                            // The running total adds every row read, including the ones skipped
                            // above, so Total equals the sum over all species.
                            tot += caixa.Saldo;
                        }
                    }

                    // agora o total
                    CaixaEspecie caixaTotal = new CaixaEspecie();
                    // The Total line is appended even when no species row was read, in which case
                    // it is the only item and its Saldo is 0.
                    caixaTotal.NomeEspecie = "Total";
                    caixaTotal.Saldo = tot;
                    retorno.Add(caixaTotal); // a de total

                }
                catch (Exception ex)
                {
                    throw new Exception("CaixaDAL - Falha na coleta especies geral. \n" + ex.Message);
                }

                return retorno;

            }
        }

        /// <summary>
        /// Rewinds the stored account balance to what it was before the given date. For example, a
        /// Saldo column of 1000 with 300 deposited and 100 withdrawn on or after the date gives
        /// 1000 + 100 - 300 = 800.
        /// </summary>
        public static decimal GetSaldoAnterior(string conta, DateTime data)
        {

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                decimal retorno = 0;

                try
                {
                    // Withdrawals from the date onward are added back and deposits subtracted; the
                    // >= comparison includes entries at exactly @Data in the amount undone.
                    string sql = "select coalesce((CaixaContas.Saldo + \r\n   (select coalesce(sum(CaixaLancamentos.Valor), 0) \r\n      from CaixaLancamentos, CaixaContas  \r\n     where CaixaContas.Codigo = @Codigo \r\n       and CaixaLancamentos.Fato = 'SAQ' \r\n       and CaixaLancamentos.Caixa = CaixaContas.Codigo \r\n       and CaixaLancamentos.Data >= @Data \r\n   ) - \r\n   (select coalesce(sum(CaixaLancamentos.Valor), 0) \r\n      from CaixaLancamentos, CaixaContas  \r\n     where CaixaContas.Codigo = @Codigo \r\n       and CaixaLancamentos.Fato = 'DEP' \r\n       and CaixaLancamentos.Caixa = CaixaContas.Codigo \r\n       and CaixaLancamentos.Data >= @Data \r\n   )  \r\n), 0)  \r\nfrom CaixaContas \r\nwhere CaixaContas.Codigo = @Codigo ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", conta));
                    sqlCommand.Parameters.Add(new SqlParameter("@Data", data));
                    // ExecuteScalar yields one value per matching account row; the text form is
                    // parsed into a decimal.
                    retorno = decimal.Parse(sqlCommand.ExecuteScalar().ToString());

                }
                catch (Exception ex)
                {
                    throw new Exception("CaixaDAL - Falha no cálculo de saldo anterior. \n" + ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Returns the net movement of an account inside a date range, deposits minus withdrawals,
        /// without using the stored balance. For example, 500 deposited and 120 withdrawn in the
        /// range give 380.
        /// </summary>
        public static decimal GetSaldoPeriodo(string conta, DateTime dataInf, DateTime dataSup)
        {

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                decimal retorno = 0;

                try
                {
                    // between is inclusive on both ends, so entries exactly at dataInf or dataSup
                    // are counted.
                    string sql = "select coalesce((\r\n   (select coalesce(sum(CaixaLancamentos.Valor), 0) \r\n      from CaixaLancamentos, CaixaContas  \r\n     where CaixaContas.Codigo = @Codigo \r\n       and CaixaLancamentos.Fato = 'DEP' \r\n       and CaixaLancamentos.Caixa = CaixaContas.Codigo \r\n       and CaixaLancamentos.Data between @DataInf and @DataSup  \r\n   ) - \r\n   (select coalesce(sum(CaixaLancamentos.Valor), 0)\r\n      from CaixaLancamentos, CaixaContas  \r\n     where CaixaContas.Codigo = @Codigo \r\n       and CaixaLancamentos.Fato = 'SAQ' \r\n       and CaixaLancamentos.Caixa = CaixaContas.Codigo \r\n       and CaixaLancamentos.Data between @DataInf and @DataSup\r\n   )  \r\n), 0)  \r\nfrom CaixaContas \r\nwhere CaixaContas.Codigo = @Codigo ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Codigo", conta));
                    sqlCommand.Parameters.Add(new SqlParameter("@DataInf", dataInf));
                    sqlCommand.Parameters.Add(new SqlParameter("@DataSup", dataSup));
                    retorno = decimal.Parse(sqlCommand.ExecuteScalar().ToString());

                }
                catch (Exception ex)
                {
                    throw new Exception("CaixaDAL - Falha no cálculo de saldo do periodo. \n" + ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Computes an account's net amount in one species from all its entries, with no date
        /// limit, as deposits minus withdrawals.
        /// </summary>
        public static decimal GetSaldoEspecie(string conta, string especie)
        {
            decimal retorno = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                try
                {
                    string sql = "";
                    sql += " select   ";
                    sql += " ((select coalesce(sum(CaixaLancamentos.Valor), 0)  ";
                    sql += "    from CaixaLancamentos ";
                    sql += "   where CaixaLancamentos.Fato = 'DEP' ";
                    sql += "     and CaixaLancamentos.Caixa = @Conta";
                    sql += "     and CaixaLancamentos.Especie = @Especie ";
                    sql += " ) - ";
                    sql += " (select coalesce(sum(CaixaLancamentos.Valor), 0)  ";
                    sql += "    from CaixaLancamentos ";
                    sql += "   where CaixaLancamentos.Fato = 'SAQ' ";
                    sql += "     and CaixaLancamentos.Caixa = @Conta";
                    sql += "     and CaixaLancamentos.Especie = @Especie ";
                    sql += " )) as Saldo ";
                    // The computed value does not depend on the Especies row, so the query returns
                    // the same Saldo once per species.
                    sql += " from Especies ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Conta", conta));
                    sqlCommand.Parameters.Add(new SqlParameter("@Especie", especie));

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // Each pass overwrites retorno with that same value; if Especies is empty,
                        // no row is read and the result stays 0.
                        while (reader.Read())
                        {
                            retorno = decimal.Parse(reader["Saldo"].ToString());
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha em ver saldo em caixa e em espécie. \n" + ex.Message);
                }

            }

            return retorno;
        }

        /// <summary>
        /// Lists, per species, an account's deposits, withdrawals and net change within a date
        /// range. Anterior is always set to 0 here, and species whose net change is zero are left
        /// out.
        /// </summary>
        public static IList<CaixaEspecie> GetSaldoEspecie(string conta, DateTime dataInf, DateTime dataSup)
        {
            IList<CaixaEspecie> retorno = new List<CaixaEspecie>();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                try
                {
                    string sql = "";
                    sql += " select   ";
                    sql += "     Especies.Codigo,  ";
                    sql += "     Especies.Nome,  ";
                    // Both sums are correlated to Especies.Codigo, so each output row holds the
                    // totals for one species only.
                    sql += " (select coalesce(sum(CaixaLancamentos.Valor), 0)  ";
                    sql += "    from CaixaLancamentos ";
                    sql += "   where CaixaLancamentos.Fato = 'DEP' ";
                    sql += "     and CaixaLancamentos.Caixa = @Conta";
                    sql += "     and CaixaLancamentos.Especie = Especies.Codigo ";
                    sql += "     and CaixaLancamentos.Data between @DataInf and @DataSup ";
                    sql += " ) as Depositos, ";
                    sql += " (select coalesce(sum(CaixaLancamentos.Valor), 0)  ";
                    sql += "    from CaixaLancamentos ";
                    sql += "   where CaixaLancamentos.Fato = 'SAQ' ";
                    sql += "     and CaixaLancamentos.Caixa = @Conta";
                    sql += "     and CaixaLancamentos.Especie = Especies.Codigo ";
                    sql += "     and CaixaLancamentos.Data between @DataInf and @DataSup ";
                    sql += " ) as Saques ";
                    sql += " from Especies ";
                    sqlCommand.CommandText = sql;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@Conta", conta));
                    sqlCommand.Parameters.Add(new SqlParameter("@DataInf", dataInf));
                    sqlCommand.Parameters.Add(new SqlParameter("@DataSup", dataSup));

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CaixaEspecie caixaEspecie = new CaixaEspecie();
                            caixaEspecie.CodEspecie = reader["Codigo"].ToString();
                            caixaEspecie.NomeEspecie = reader["Nome"].ToString();
                            caixaEspecie.Anterior = 0;
                            caixaEspecie.Saques = decimal.Parse(reader["Saques"].ToString());
                            caixaEspecie.Depositos = decimal.Parse(reader["Depositos"].ToString());
                            // Atual is the net of the period, for example deposits 500 and
                            // withdrawals 200 give 300.
                            caixaEspecie.Atual = caixaEspecie.Depositos - caixaEspecie.Saques;
                            // A species with movement that nets to zero, such as 200 in and 200
                            // out, is also excluded.
                            if (caixaEspecie.Atual != 0)
                            {
                                retorno.Add(caixaEspecie);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha em ver disponível em caixa por espécie. \n" + ex.Message);
                }

            }

            return retorno;
        }

        /// <summary>
        /// Builds a two-column result for a selector, where Nome shows the trimmed name followed by
        /// the code in brackets, for example "Main [CX01]".
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();

            // The query and the empty DataSet are handed to Cadastro.PesquisaDAL.Pesquisar, and
            // the same DataSet is returned afterwards.
            Cadastro.PesquisaDAL.Pesquisar(" select " +
                "   (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, " +
                "   Codigo as Codigo " +
                " from CaixaContas " +
                " order by Codigo ", ds);

            return ds;
        }

        /// <summary>
        /// Adds up the stored Saldo column of every account, the value AtualizarSaldo writes.
        /// </summary>
        public static decimal GetDisponivel()
        {
            decimal retorno = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.Connection = conn;

                try
                {
                    sqlCommand.CommandText = "select sum(Saldo) from CaixaContas ";
                    // A SQL sum over a decimal column comes back as decimal, so the direct cast
                    // holds when rows exist.
                    retorno = (decimal)sqlCommand.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("ContaDAL - Falha em ver disponível em caixa. \n" + ex.Message);
                }

                return retorno;
            }
        }

        #region LS Extrato

        /// <summary>
        /// Returns the base statement query for the entry listing. It sets the ymd date format for
        /// the session and ends with where 1 = 1 so that filter conditions can be appended after
        /// it.
        /// </summary>
        public static string QueryLS()
        {
            string retorno;

            // The LEFT JOINs keep every entry even when its account, bill, species, cost centre,
            // nature or invoice has no match; the missing columns then come back as null. The bill
            // is found through contas.Numero = SeqOrigem and the invoice through the bill's
            // SeqNota.
            retorno = "SET DATEFORMAT ymd;\r\nSELECT caixaLancamentos.Data AS DATA , \r\n       caixaLancamentos.DataDoc AS DataDoc , \r\n       caixaLancamentos.DataBatimento AS DataBatimento , \r\n       caixaLancamentos.DataCompensacao AS DataCompensacao , \r\n       caixaLancamentos.Numero AS Numero , \r\n       caixaLancamentos.Documento AS Documento , \r\n\t   contas.SeqNota , \r\n       contas.Numero as ContaNumero , \r\n       contas.Texto AS ContaTexto , \r\n       contas.Filial as CodigoFilial , \r\n       contas.Parcela as Parcela , \r\n\t   mv.Serie as NotaSerie , \r\n\t   mv.Numero as NotaNumero , \r\n       caixaLancamentos.Natureza AS NaturezaCodigo , \r\n       naturezas.Nome AS NaturezaNome , \r\n       caixaLancamentos.Caixa AS CaixaCodigo , \r\n       caixaContas.Nome AS CaixaNome , \r\n       caixaLancamentos.CCusto AS CentroCustoCodigo , \r\n       ccustos.Nome AS CentroCustoNome , \r\n       caixaLancamentos.Historico AS Historico , \r\n       caixaLancamentos.Especie AS Especie , \r\n       especies.Nome AS EspecieNome , \r\n       caixaLancamentos.TIC AS TIC , \r\n       caixaLancamentos.CodOrigem AS CodOrigem , \r\n       caixaLancamentos.SeqOrigem AS SeqOrigem , \r\n       caixaLancamentos.Valor AS Valor , \r\n       caixaLancamentos.Fato AS Fato ,\r\n       caixaLancamentos.Usuario AS Usuario \r\nFROM caixaLancamentos \r\nLEFT JOIN caixaContas ON caixaContas.Codigo = caixaLancamentos.Caixa \r\nLEFT JOIN contas ON contas.Numero = caixaLancamentos.SeqOrigem \r\nLEFT JOIN especies ON especies.Codigo = caixaLancamentos.Especie \r\nLEFT JOIN ccustos ON ccustos.Codigo = caixaLancamentos.CCusto \r\nLEFT JOIN naturezas ON naturezas.Id = caixaLancamentos.Natureza \r\nLEFT JOIN mv on mv.Seq =contas.SeqNota \r\nwhere 1 = 1 ";

            return retorno;
        }

        /// <summary>
        /// Sets the base query on the command and then adds one filter per search field through
        /// UtilPersistencia.FiltraQuery. The base text must be set first, since the filters extend
        /// it, and the same command is returned for chaining.
        /// </summary>
        public static SqlCommand MontaCommandLS(ParametrosPesquisaCaixasExtratoLS parametros, SqlCommand command)
        {
            try
            {
                // The two flags become the list of fact codes to match: withdrawals as SAQ and
                // deposits as DEP.
                List<string> fatos = new List<string>();
                if (parametros.FatoSaque) fatos.Add("SAQ");
                if (parametros.FatoDeposito) fatos.Add("DEP");

                // chama a consulta sql
                command.CommandText = CaixaDAL.QueryLS();

                // insere os filtros indicados
                UtilPersistencia.FiltraQuery("contas.Filial", new ValorClausulaSQL(parametros.Filial, EnumSQLClausulaOperador.In), command);
                // The branch filter reads contas.Filial, the branch of the linked bill, not a
                // column of the entry itself.
                UtilPersistencia.FiltraQuery("caixaLancamentos.Fato", new ValorClausulaSQL(fatos, EnumSQLClausulaOperador.Equals), command);
                // Dates filter on the entry's own Data column with a Between clause built from
                // DataEmissao.
                UtilPersistencia.FiltraQuery("caixaLancamentos.Data", new ValorClausulaSQL(parametros.DataEmissao, EnumSQLClausulaOperador.Between), command);
                UtilPersistencia.FiltraQuery("caixaLancamentos.Caixa", new ValorClausulaSQL(parametros.Caixa, EnumSQLClausulaOperador.In), command);
                UtilPersistencia.FiltraQuery("caixaLancamentos.Especie", new ValorClausulaSQL(parametros.Especie, EnumSQLClausulaOperador.In), command);
                UtilPersistencia.FiltraQuery("caixaLancamentos.Natureza", new ValorClausulaSQL(parametros.Natureza, EnumSQLClausulaOperador.In), command);
                UtilPersistencia.FiltraQuery("caixaLancamentos.TIC", new ValorClausulaSQL(parametros.TIC, EnumSQLClausulaOperador.In), command);
                UtilPersistencia.FiltraQuery("caixaLancamentos.Documento", new ValorClausulaSQL(parametros.Documento, EnumSQLClausulaOperador.In), command);
                UtilPersistencia.FiltraQuery("caixaLancamentos.CCusto", new ValorClausulaSQL(parametros.CentroCusto, EnumSQLClausulaOperador.In), command);
                UtilPersistencia.FiltraQuery("caixaLancamentos.Usuario", new ValorClausulaSQL(parametros.Usuario, EnumSQLClausulaOperador.In), command);
                // Only the history text uses a Like clause; the other fields match by list or
                // equality.
                UtilPersistencia.FiltraQuery("caixaLancamentos.Historico", new ValorClausulaSQL(parametros.TextoHistorico, EnumSQLClausulaOperador.Like), command);

                return command;
            }
            catch (Exception ex)
            {
                throw new Exception("CaixaDAL - Falha na montagem de command LS. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the filtered statement query and maps each row into a CaixaLancamentoImpressao. An
        /// empty result gives an empty list, and any failure is rethrown with the listing prefix.
        /// </summary>
        public static List<CaixaLancamentoImpressao> Listagem(ParametrosPesquisaCaixasExtratoLS parametros)
        {
            try
            {
                List<CaixaLancamentoImpressao> retorno = new List<CaixaLancamentoImpressao>();

                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // The command is built before the connection is opened, since building
                        // only sets text and parameters.
                        CaixaDAL.MontaCommandLS(parametros, command);

                        conn.Open();

                        using (var reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    CaixaLancamentoImpressao X = new CaixaLancamentoImpressao();

                                    // The query aliases this column as DATA; the reader's name
                                    // lookup falls back to a case-insensitive match, so "Data"
                                    // still finds it.
                                    X.Data = Util.ConverteParaData(reader["Data"]);
                                    X.DataDoc = Util.ConverteParaData(reader["DataDoc"]);
                                    X.DataBatimento = Util.ConverteParaData(reader["DataBatimento"]);
                                    X.DataCompensacao = Util.ConverteParaData(reader["DataCompensacao"]);
                                    X.Numero = Util.ConverteParaInteiro(reader["Numero"]);
                                    // Columns from the LEFT JOINs can be null, so every value goes
                                    // through the Util.ConverteParaX helpers instead of a direct
                                    // ToString or Parse.
                                    X.SeqNota = Util.ConverteParaString(reader["SeqNota"]);
                                    X.NotaSerie = Util.ConverteParaString(reader["NotaSerie"]);
                                    X.NotaNumero = Util.ConverteParaString(reader["NotaNumero"]);
                                    X.Documento = Util.ConverteParaString(reader["Documento"]);

                                    X.NaturezaCodigo = Util.ConverteParaString(reader["NaturezaCodigo"]);
                                    X.NaturezaNome = Util.ConverteParaString(reader["NaturezaNome"]);
                                    X.CaixaCodigo = Util.ConverteParaString(reader["CaixaCodigo"]);
                                    X.CaixaNome = Util.ConverteParaString(reader["CaixaNome"]);
                                    X.CentroCustoCodigo = Util.ConverteParaString(reader["CentroCustoCodigo"]);
                                    X.CentroCustoNome = Util.ConverteParaString(reader["CentroCustoNome"]);
                                    X.Historico = Util.ConverteParaString(reader["Historico"]);
                                    X.ContaTexto = Util.ConverteParaString(reader["ContaTexto"]);
                                    X.ContaNumero  = Util.ConverteParaString(reader["ContaNumero"]);
                                    X.CodigoFilial = Util.ConverteParaString(reader["CodigoFilial"]);
                                    X.Parcela = Util.ConverteParaString(reader["Parcela"]);
                                    X.EspecieCodigo = Util.ConverteParaString(reader["Especie"]);
                                    X.EspecieNome = Util.ConverteParaString(reader["EspecieNome"]);
                                    X.Tic = Util.ConverteParaString(reader["TIC"]);
                                    X.CodOrigem = Util.ConverteParaString(reader["CodOrigem"]);
                                    X.SeqOrigem = Util.ConverteParaInteiro(reader["SeqOrigem"]);
                                    X.Valor = Util.ConverteParaDecimal(reader["Valor"]);
                                    X.Fato = Util.ConverteParaString(reader["Fato"]);
                                    X.Usuario = Util.ConverteParaString(reader["Usuario"]);

                                    retorno.Add(X);
                                }
                            }
                        }
                    }
                }

                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("CaixaDAL - Falha na listagem. " + ex.Message);
            }
        }

        #endregion LS Extrato

        #region Impressao

        /// <summary>
        /// Computes, per account, the signed sum of all entries before a start date, to be used as
        /// the opening balance of a printed statement. The result is a DataTable named SaldosAnt
        /// with columns CaixaCodigo and Valor.
        /// </summary>
        public static DataTable UltimoSaldoListagem(DateTime dataInicial, string caixa)
        {
            try
            {
                // Deposits count as positive and every other fact as negative. For example,
                // entries of DEP 500 and SAQ 120 before the date give 380.
                string sql = " select   Caixa as CaixaCodigo,  sum(case when Fato = 'DEP' then Valor else -Valor end) as Valor from  CaixaLancamentos  where  1 = 1";

                DataTable retorno = new DataTable();
                retorno.Columns.Add("CaixaCodigo", typeof(System.String));
                retorno.Columns.Add("Valor", typeof(System.Decimal));
                retorno.TableName = "SaldosAnt";

                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.CommandText = sql;

                        // LessThan excludes entries on the start date itself, so they belong to
                        // the statement period rather than the opening balance.
                        UtilPersistencia.FiltraQuery("caixaLancamentos.Data", new ValorClausulaSQL(dataInicial, EnumSQLClausulaOperador.LessThan), command);
                        UtilPersistencia.FiltraQuery("CaixaLancamentos.Caixa", new ValorClausulaSQL(caixa, EnumSQLClausulaOperador.In), command);

                        // The grouping is appended only after the filters, because the filters
                        // must extend the where clause before group by starts.
                        command.CommandText += " group by Caixa order by Caixa ";

                        conn.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // Each grouped row becomes one table row, with the account
                                    // code trimmed and the value passed through
                                    // Util.ConverteParaDecimal.
                                    retorno.Rows.Add(
                                        reader["CaixaCodigo"]?.ToString().Trim() ?? "",
                                        Util.ConverteParaDecimal(reader["Valor"]?.ToString().Trim() ?? "")
                                    );
                                }
                            }
                        }
                    }
                }

                // When nothing matches, a single row with an empty code and zero value is added,
                // so the table never comes back empty.
                if (retorno.Rows.Count == 0) retorno.Rows.Add("", 0);

                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("CaixaDAL - Falha na captura de último saldo de caixa para extrato.. " + ex.Message);
            }
        }

        #endregion Impressao
    }
}
