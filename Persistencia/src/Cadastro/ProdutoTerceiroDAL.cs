/*
 * Stores and reads the rows of table ProdutosTerceiros, each tying a product code to a third-party
 * code together with that party's balances, minimum quantity, IPI, unit, proportion and its own
 * product code and name. Each public entry point opens its own SqlConnection from
 * RegraNegocio.Conexao. The two-argument Ler, Incluir and Alterar instead work on a command the
 * caller supplies. Incluir and Alterar first run Consistir and Existe, then write inside a
 * transaction, commit, and only then call LoggDAL. Every failure is rethrown as a plain Exception
 * whose message adds a prefix in front of the inner message.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Persistencia.Cadastro
{
    public class ProdutoTerceiroDAL
    {
        #region Ler
        /// <summary>
        /// Opens and owns the connection and command, then hands them to the two-argument Ler. A
        /// missing row comes back as a non-empty message, not as an exception.
        /// </summary>
        public static string Ler(ProdutoTerceiro terceiro)
        {
            string msg = "";
            try
            {
                using (var conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    conexao.Open();
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;

                        msg = Ler(terceiro, command);
                    }
                }

                return msg;
            }
            catch (Exception ex)
            {
                // Errors already wrapped by the inner Ler are caught again here, so the text
                // stacks two prefixes, e.g. "ProdutoDAL - Falha ampla...\nProdutoTerceiroDAL -
                // Falha na leitura...\n" followed by the original message.
                throw new Exception("ProdutoDAL - Falha ampla na leitura de terceiro de produto. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Fills the given terceiro in place from the first matching row and returns "" on a hit.
        /// On a miss it returns a message and leaves the object as it came in. Any command with an
        /// open connection works, so it can run inside a caller's transaction.
        /// </summary>
        public static string Ler(ProdutoTerceiro terceiro, SqlCommand command)
        {
            string msg = "";
            try
            {
                var comandoSQL = "";
                comandoSQL += " select top 1 ";
                comandoSQL += "   CodProduto, ";
                comandoSQL += "   CodTerceiro, ";
                comandoSQL += "   Saldo, ";
                comandoSQL += "   SaldoConsignado, ";
                comandoSQL += "   CodProdutoTerceiro, ";
                comandoSQL += "   QMinima, ";
                comandoSQL += "   IPIPadrao, ";
                comandoSQL += "   Unidade, ";
                comandoSQL += "   Proporcao, ";
                comandoSQL += "   Nome, ";
                comandoSQL += "   SaldoProprio, ";
                comandoSQL += "   SaldoTerceiro ";
                comandoSQL += "   from ProdutosTerceiros ";
                comandoSQL += " where ";
                // The lookup key depends on CodProduto. For example, CodProduto "" with
                // CodProdutoTerceiro "ABC-1" and CodClifor "0005" searches by the third party's
                // own code. On a hit, the row then supplies the real CodProduto. A null CodProduto
                // is not equal to "", so it takes the first branch.
                if (terceiro.CodProduto != "")
                {
                    comandoSQL += "   CodProduto = @CodProduto ";
                }
                else
                {
                    comandoSQL += "   CodProdutoTerceiro = @CodProdutoTerceiro ";
                }
                comandoSQL += "   and CodTerceiro = @CodTerceiro ";

                command.CommandText = comandoSQL;
                // Clearing drops parameters left over from earlier use of a shared command. All
                // three parameters are always added, so the same set serves either branch of the
                // where clause.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@CodProduto", terceiro.CodProduto));
                command.Parameters.Add(new SqlParameter("@CodProdutoTerceiro", terceiro.CodProdutoTerceiro));
                command.Parameters.Add(new SqlParameter("@CodTerceiro", terceiro.CodClifor));

                bool existe = false;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // The query has "top 1", so this loop runs at most once. It overwrites the key
                    // fields on the object with the values stored in the database.
                    while (reader.Read())
                    {
                        existe = true;
                        terceiro.CodProduto = reader["CodProduto"].ToString();
                        terceiro.CodClifor = reader["CodTerceiro"].ToString();
                        // Numbers go through ToString and decimal.Parse under the current culture.
                        // A NULL column becomes "", which makes Parse throw, and that error is
                        // rethrown by the catch below.
                        terceiro.Saldo = decimal.Parse(reader["Saldo"].ToString());
                        terceiro.SaldoConsignado = decimal.Parse(reader["SaldoConsignado"].ToString());
                        terceiro.CodProdutoTerceiro = reader["CodProdutoTerceiro"].ToString();
                        terceiro.QMinima = decimal.Parse(reader["QMinima"].ToString());
                        terceiro.IPIPadrao = decimal.Parse(reader["IPIPadrao"].ToString());
                        terceiro.Proporcao = decimal.Parse(reader["Proporcao"].ToString());
                        terceiro.Unidade = reader["Unidade"].ToString();
                        terceiro.Nome = reader["Nome"].ToString();
                        terceiro.SaldoProprio = decimal.Parse(reader["SaldoProprio"].ToString());
                        terceiro.SaldoTerceiro = decimal.Parse(reader["SaldoTerceiro"].ToString());
                    }
                }

                // The message is built from the object's values as they were sent in, because
                // nothing was overwritten when no row was found.
                if (!existe)
                {
                    msg = "ProdutoTerceiroDAL - Não existe o terceiro. " + terceiro.CodProduto.Trim() + " e " + terceiro.CodClifor;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoTerceiroDAL - Falha na leitura de terceiro de produto. \n" + ex.Message);
            }

            return msg;
        }
        #endregion
        #region Existe / duplicidade

        /// <summary>
        /// Counts the rows holding this product and third-party pair on a fresh connection, and
        /// returns true when at least one exists. Incluir, Alterar and Excluir each call it before
        /// writing.
        /// </summary>
        public static bool Existe(string codProduto, string codTerceiro)
        {
            var ret = true; 

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                var command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    var comandoSQL = "";
                    comandoSQL += " select count(*) from ProdutosTerceiros ";
                    comandoSQL += " where CodProduto = @CodProduto ";
                    comandoSQL += "   and CodTerceiro = @CodTerceiro ";

                    command.CommandText = comandoSQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    command.Parameters.Add(new SqlParameter("@CodTerceiro", codTerceiro));

                    // count(*) comes back as an int, so the direct cast holds. A count of 0 is the
                    // only case that turns the result to false.
                    var qtd = (int)command.ExecuteScalar();
                    if (qtd == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoTerceiroDAL - Falha em ver se existe de terceiro de produto. \n" + ex.Message);
                }

                return ret;
            }
        }

        /// <summary>
        /// Reports whether a third party already uses a given code of its own, on any product. It
        /// compares only CodTerceiro and CodProdutoTerceiro, so a row counts whatever its
        /// CodProduto is.
        /// </summary>
        public static bool ExisteDuplicidade(string codTerceiro, string codProdutoTerceiro)
        {
            var ret = true;

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                var command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    var comandoSQL = "";
                    comandoSQL += " select count(*) from ProdutosTerceiros ";
                    comandoSQL += " where CodTerceiro = @CodTerceiro ";
                    comandoSQL += "   and CodProdutoTerceiro = @CodProdutoTerceiro ";

                    command.CommandText = comandoSQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodTerceiro", codTerceiro));
                    command.Parameters.Add(new SqlParameter("@CodProdutoTerceiro", codProdutoTerceiro));

                    var qtd = (int)command.ExecuteScalar();
                    if (qtd == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoTerceiroDAL - Falha em ver se existe duplicidade de terceiro de produto. \n" + ex.Message);
                }

                return ret;
            }
        }
        #endregion
        #region Operações de Incluir, Alterar, Excluir, Consistir

        /// <summary>
        /// Adds one row. The steps run in order: field checks, a check that the pair is not already
        /// stored, the insert in its own transaction, commit, then a log entry marked "INCL". It
        /// returns "" when it succeeds, because any check message is thrown instead of returned.
        /// </summary>
        public static string Incluir(ProdutoTerceiro terceiro)
        {
            string msg = "";

            try
            {
                msg = Consistir(terceiro);
                // Consistir joins every field message, each ending in a line break. The exception
                // therefore lists all invalid fields at once.
                if (msg != "") { throw new Exception("ProdutoTerceiroDAL - Erros detectados. \n" + msg); }

                // The existence check runs on its own connection before the transaction opens, so
                // it is not part of that transaction.
                if (Existe(terceiro.CodProduto, terceiro.CodClifor))
                {
                    throw new Exception("ProdutoTerceiroDAL - Já existe o código " + terceiro.CodProduto.Trim() + " do terceiro " + terceiro.CodClifor.Trim());
                }

                using (var conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    conexao.Open();
                    using (SqlTransaction transacao = conexao.BeginTransaction())
                    {
                        using (SqlCommand command = conexao.CreateCommand())
                        {
                            // The command must carry the transaction explicitly. SqlClient rejects
                            // commands on a connection that has a pending local transaction unless
                            // the command is bound to it.
                            command.Transaction = transacao;

                            Incluir(terceiro, command);

                            // If the insert throws, Commit is never reached. Disposing the
                            // transaction at the end of the using block then rolls it back.
                            transacao.Commit();

                            // The log runs only after Commit, so it records only stored rows. The
                            // third party's code is passed as the last argument.
                            LoggDAL.Incluir("ProdutoTerceiro", terceiro.CodProduto.Trim() + " " + terceiro.CodClifor.Trim(), "INCL", terceiro.CodClifor);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception("ProdutoDAL - Falha ampla na inclusãoo de terceiro de produto. \n" + ex.Message);
            }

            return msg;
        }

        /// <summary>
        /// Runs the insert on the caller's command, which must already have an open connection and
        /// any transaction. Errors are thrown, so the returned string is always "".
        /// </summary>
        public static string Incluir(ProdutoTerceiro terceiro, SqlCommand command)
        {
            try
            {
                string comandoSQL = "";
                comandoSQL += " insert into ProdutosTerceiros ( ";
                comandoSQL += " CodProduto, ";
                comandoSQL += " CodTerceiro, ";
                comandoSQL += " Saldo, ";
                comandoSQL += " SaldoConsignado, ";
                comandoSQL += " CodProdutoTerceiro, ";
                comandoSQL += " QMinima, ";
                comandoSQL += " IPIPadrao, ";
                comandoSQL += " Unidade, ";
                comandoSQL += " Proporcao, ";
                comandoSQL += " Nome, ";
                comandoSQL += " SaldoProprio, ";
                comandoSQL += " SaldoTerceiro ";
                comandoSQL += " ) values ( ";
                comandoSQL += " @CodProduto, ";
                comandoSQL += " @CodTerceiro, ";
                comandoSQL += " @Saldo, ";
                comandoSQL += " @SaldoConsignado, ";
                comandoSQL += " @CodProdutoTerceiro, ";
                comandoSQL += " @QMinima, ";
                comandoSQL += " @IPIPadrao, ";
                comandoSQL += " @Unidade, ";
                comandoSQL += " @Proporcao, ";
                comandoSQL += " @Nome, ";
                comandoSQL += " @SaldoProprio, ";
                comandoSQL += " @SaldoTerceiro ";
                comandoSQL += ")";

                command.CommandText = comandoSQL;
                // Parametrizar supplies all twelve parameters whose names appear in the values
                // list.
                Parametrizar(command, terceiro);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoTerceiroDAL - Falha na inclusão de Terceiro de produto. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Updates an existing row with the same sequence of steps as Incluir. Here the pair must
        /// already exist, and the log entry is marked "ALTE".
        /// </summary>
        public static string Alterar(ProdutoTerceiro terceiro)
        {
            string msg = "";
            try
            {
                msg = Consistir(terceiro);
                if (msg != "") { throw new Exception("ProdutoTerceiroDAL - Erros detectados. \n" + msg); }

                // The row is located by CodProduto and CodClifor, and the update cannot change
                // these two values. Moving a product to another third party therefore means
                // Excluir followed by Incluir.
                if (!Existe(terceiro.CodProduto, terceiro.CodClifor))
                {
                    throw new Exception("ProdutoTerceiroDAL - Não existe o código " + terceiro.CodProduto.Trim() + " do terceiro " + terceiro.CodClifor.Trim());
                }

                using (var conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    conexao.Open();
                    using (SqlTransaction transacao = conexao.BeginTransaction())
                    {
                        using (SqlCommand command = conexao.CreateCommand())
                        {
                            command.Transaction = transacao;

                            Alterar(terceiro, command);

                            transacao.Commit();

                            LoggDAL.Incluir("ProdutoTerceiro", terceiro.CodProduto.Trim() + " " + terceiro.CodClifor.Trim(), "ALTE", terceiro.CodClifor);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception("ProdutoDAL - Falha ampla na alteração de terceiro de produto. \n" + ex.Message);
            }

            return msg;
        }

        /// <summary>
        /// Rewrites every non-key column of the row matched by product and third-party code.
        /// CodProdutoTerceiro is among the columns overwritten. Affecting zero rows raises no error
        /// here.
        /// </summary>
        public static string Alterar(ProdutoTerceiro terceiro, SqlCommand command)
        {
            try
            {
                string comandoSQL = "";
                comandoSQL += " update ProdutosTerceiros set ";
                comandoSQL += " Saldo = @Saldo, ";
                comandoSQL += " SaldoConsignado = @SaldoConsignado, ";
                comandoSQL += " CodProdutoTerceiro = @CodProdutoTerceiro, ";
                comandoSQL += " QMinima = @QMinima, ";
                comandoSQL += " IPIPadrao = @IPIPadrao, ";
                comandoSQL += " Unidade = @Unidade, ";
                comandoSQL += " Proporcao = @Proporcao, ";
                comandoSQL += " Nome = @Nome, ";
                comandoSQL += " SaldoProprio = @SaldoProprio, ";
                comandoSQL += " SaldoTerceiro = @SaldoTerceiro ";
                // Ten of the twelve parameters from Parametrizar fill the set list. CodProduto and
                // CodTerceiro are used only to find the row.
                comandoSQL += " where CodProduto = @CodProduto ";
                comandoSQL += "   and CodTerceiro = @CodTerceiro ";

                command.CommandText = comandoSQL;
                Parametrizar(command, terceiro);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoTerceiroDAL - Falha na alteração de erceiro de produto. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Deletes one pair after checking that it exists. It does not run Consistir, and the
        /// delete runs with no explicit transaction.
        /// </summary>
        public static string Excluir(ProdutoTerceiro terceiro)
        {
            string msg = "";

            // This check sits outside the try, so its message has no "ProdutoTerceiroDAL" prefix.
            if (!Existe(terceiro.CodProduto, terceiro.CodClifor))
            {
                throw new Exception("Não existe o código " + terceiro.CodProduto.Trim() + " do terceiro " + terceiro.CodClifor.Trim());
            }

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();

                    try
                    {
                        var comandoSQL = "";
                        comandoSQL += " delete from ProdutosTerceiros ";
                        comandoSQL += " where CodProduto = @CodProduto ";
                        comandoSQL += "   and CodTerceiro = @CodTerceiro ";

                        command.CommandText = comandoSQL;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@CodProduto", terceiro.CodProduto));
                        command.Parameters.Add(new SqlParameter("@CodTerceiro", terceiro.CodClifor));
                        command.ExecuteNonQuery();
                        // The log key uses the codes untrimmed, unlike Incluir and Alterar. The
                        // last argument is an empty string.
                        LoggDAL.Incluir("ProdutoTerceiro", terceiro.CodProduto + " " + terceiro.CodClifor, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoTerceiroDAL - Falha na exclusão de Terceiro de produto. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Deletes every third-party row of one product in a single statement, keyed on
        /// produto.Codigo. Deleting zero rows is not an error.
        /// </summary>
        public static string Limpar(Produto produto)
        {
            string msg = "";

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();

                    try
                    {
                        var comandoSQL = "";
                        comandoSQL += " delete from ProdutosTerceiros ";
                        comandoSQL += " where CodProduto = @CodProduto ";

                        command.CommandText = comandoSQL;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@CodProduto", produto.Codigo));
                        command.ExecuteNonQuery();
                        // The log entry is written even when no rows were deleted. It is recorded
                        // under "Terceiro" with only the product code.
                        LoggDAL.Incluir("Terceiro", produto.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoTerceiroDAL - Falha na limpeza de terceiro de produto. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Deletes every product row linked to one client or supplier, keyed on clifor.Codigo. As
        /// in the Produto overload, it does not check that any row exists.
        /// </summary>
        public static string Limpar(CliFor clifor)
        {
            string msg = "";

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();

                    try
                    {
                        var comandoSQL = "";
                        comandoSQL += " delete from ProdutosTerceiros ";
                        comandoSQL += " where CodTerceiro = @CodTerceiro ";

                        command.CommandText = comandoSQL;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@CodTerceiro", clifor.Codigo));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("Terceiro", clifor.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoTerceiroDAL - Falha na limpeza de terceiro de terceiro. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }
        #endregion
        #region Consistir

        /// <summary>
        /// Runs every field check and joins their messages. An empty result means all fields
        /// passed. The duplicity check on CodProdutoTerceiro is not part of this list, so callers
        /// that need it call ConsistirCodProdutoTerceiroDuplicidade themselves.
        /// </summary>
        public static string Consistir(ProdutoTerceiro terceiro)
        {
            var msg = "";

            // The code checks ask ProdutoDAL and CliforDAL, so Consistir can reach the database
            // several times for one object.
            msg += ConsistirCodProduto(terceiro.CodProduto);
            msg += ConsistirCodTerceiro(terceiro.CodClifor);
            // Decimals are turned into text under the current culture before Util.ConsistirNum
            // examines them.
            msg += ConsistirSaldo(terceiro.Saldo.ToString());
            msg += ConsistirSaldoConsignado(terceiro.SaldoConsignado.ToString());
            msg += ConsistirCodProdutoTerceiro(terceiro.CodProdutoTerceiro);
            msg += ConsistirQMinima(terceiro.QMinima.ToString());
            msg += ConsistirIPIPadrao(terceiro.IPIPadrao.ToString());
            msg += ConsistirUnidade(terceiro.Unidade);
            msg += ConsistirProporcao(terceiro.Proporcao.ToString());
            msg += ConsistirSaldoProprio(terceiro.SaldoProprio.ToString());
            msg += ConsistirSaldoTerceiro(terceiro.SaldoTerceiro.ToString());
            return msg;
        }

        /// <summary>
        /// Each Consistir helper returns either "" or a single line ending in Environment.NewLine,
        /// which is what lets Consistir join them by plain concatenation.
        /// </summary>
        public static string ConsistirCodProduto(string x)
        {
            string msg = "";
            // The code is trimmed before the lookup, so trailing spaces do not make it invalid. A
            // null code throws NullReferenceException instead of giving a message.
            if (!ProdutoDAL.Existe(x.Trim()))
            {
                return msg = "Código do produto inválido. " + x.Trim() + Environment.NewLine;
            }
            return msg;
        }

        public static string ConsistirCodTerceiro(string x)
        {
            string msg = "";
            if (!CliforDAL.Existe(x.Trim()))
            {
                return msg = "Código do terceiro inválido. " + x.Trim() + Environment.NewLine;
            }
            return msg;
        }

        public static string ConsistirSaldo(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8) != "") msg = "Saldo inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirSaldoConsignado(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8) != "") msg = "Saldo consignado inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirCodProdutoTerceiro(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "") msg = "Código do produto em terceiro inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Returns a message when the third party already uses codigoTerceiro for any product. The
        /// message shows the third party's code, not the repeated code.
        /// </summary>
        public static string ConsistirCodProdutoTerceiroDuplicidade(string terceiro, string codigoTerceiro)
        {
            var msg = "";
            if (ExisteDuplicidade(terceiro, codigoTerceiro)) msg = "Código do produto em terceiro em duplicidade. " + terceiro.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirQMinima(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8, 0, 99999999) != "") msg = "Quantidade mínima inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirIPIPadrao(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 0, 0, 100) != "") msg = "IPI padrão inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirUnidade(string x)
        {
            string msg = "";
            // Unlike the product and third-party checks, the unit is passed to UnidadeDAL without
            // trimming.
            if (!UnidadeDAL.Existe(x)) msg = "Unidade inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirProporcao(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 14, 0.0001m, 2000) != "") msg = "Proporção inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Gives the same kind of single-line message for Nome as the other helpers.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string msg = "";
            if (Util.ConsistirAlfaBranco(x, 120) != "") msg = "Nome em terceiro inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirSaldoProprio(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8) != "") msg = "Saldo próprio inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirSaldoTerceiro(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8) != "") msg = "Saldo terceiro inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }
        #endregion
        #region Utilitarios
        /// <summary>
        /// Binds all twelve columns of the object by name. Clearing first lets one command be
        /// reused for several statements. The names match both the insert value list and the update
        /// set and where lists.
        /// </summary>
        public static void Parametrizar(SqlCommand command, ProdutoTerceiro terceiro)
        {
            command.Parameters.Clear();

            command.Parameters.Add(new SqlParameter("@CodProduto", terceiro.CodProduto));
            command.Parameters.Add(new SqlParameter("@CodTerceiro", terceiro.CodClifor));
            command.Parameters.Add(new SqlParameter("@Saldo", terceiro.Saldo));
            command.Parameters.Add(new SqlParameter("@SaldoConsignado", terceiro.SaldoConsignado));
            command.Parameters.Add(new SqlParameter("@CodProdutoTerceiro", terceiro.CodProdutoTerceiro));
            command.Parameters.Add(new SqlParameter("@QMinima", terceiro.QMinima));
            command.Parameters.Add(new SqlParameter("@IPIPadrao", terceiro.IPIPadrao));
            command.Parameters.Add(new SqlParameter("@Unidade", terceiro.Unidade));
            command.Parameters.Add(new SqlParameter("@Proporcao", terceiro.Proporcao));
            command.Parameters.Add(new SqlParameter("@Nome", terceiro.Nome));
            command.Parameters.Add(new SqlParameter("@SaldoProprio", terceiro.SaldoProprio));
            command.Parameters.Add(new SqlParameter("@SaldoTerceiro", terceiro.SaldoTerceiro));

        }
        #endregion
        #region Obter Tabela de produtos

        /// <summary>
        /// Lists every third-party row of one product as new objects, each with the client or
        /// supplier's name from Clifor. No matching rows gives an empty list.
        /// </summary>
        public static IList<ProdutoTerceiro> GetTable(string codProduto)
        {
            IList<ProdutoTerceiro> terceiros = new List<ProdutoTerceiro>();

            using (var conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                var command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    var comandoSQL = "";
                    comandoSQL += " select ";
                    comandoSQL += "   ProdutosTerceiros.CodProduto as CodProduto, ";
                    comandoSQL += "   ProdutosTerceiros.CodTerceiro as CodTerceiro, ";
                    comandoSQL += "   Clifor.Nome as NomeTerceiro, ";
                    comandoSQL += "   ProdutosTerceiros.Saldo, ";
                    comandoSQL += "   ProdutosTerceiros.SaldoConsignado, ";
                    comandoSQL += "   ProdutosTerceiros.CodProdutoTerceiro as CodProdutoTerceiro, ";
                    comandoSQL += "   ProdutosTerceiros.QMinima, ";
                    comandoSQL += "   ProdutosTerceiros.IPIPadrao, ";
                    comandoSQL += "   ProdutosTerceiros.Unidade, ";
                    comandoSQL += "   ProdutosTerceiros.Proporcao, ";
                    comandoSQL += "   ProdutosTerceiros.Nome, ";
                    comandoSQL += "   ProdutosTerceiros.SaldoProprio, ";
                    comandoSQL += "   ProdutosTerceiros.SaldoTerceiro ";
                    // Listing both tables with the equality in the where clause works as an inner
                    // join. A row whose CodTerceiro has no Clifor entry is left out of the list.
                    comandoSQL += "   from ProdutosTerceiros, Clifor ";
                    comandoSQL += " where ";
                    comandoSQL += "   ProdutosTerceiros.CodProduto = @CodProduto ";
                    comandoSQL += "   and Clifor.Codigo = ProdutosTerceiros.CodTerceiro ";

                    command.CommandText = comandoSQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A new object is built for each row. Only this method fills
                            // NomeClifor, and Ler never sets it.
                            var terceiro = new ProdutoTerceiro();
                            terceiro.CodProduto = reader["CodProduto"].ToString();
                            terceiro.CodClifor = reader["CodTerceiro"].ToString();
                            // NomeTerceiro is the alias given to Clifor.Nome. It keeps the third
                            // party's name apart from ProdutosTerceiros.Nome, which is read a few
                            // lines below.
                            terceiro.NomeClifor = reader["NomeTerceiro"].ToString();
                            terceiro.Saldo = decimal.Parse(reader["Saldo"].ToString());
                            terceiro.SaldoConsignado = decimal.Parse(reader["SaldoConsignado"].ToString());
                            terceiro.CodProdutoTerceiro = reader["CodProdutoTerceiro"].ToString();
                            terceiro.QMinima = decimal.Parse(reader["QMinima"].ToString());
                            terceiro.IPIPadrao = decimal.Parse(reader["IPIPadrao"].ToString());
                            terceiro.Proporcao = decimal.Parse(reader["Proporcao"].ToString());
                            terceiro.Unidade = reader["Unidade"].ToString();
                            terceiro.Nome = reader["Nome"].ToString();
                            terceiro.SaldoProprio = decimal.Parse(reader["SaldoProprio"].ToString());
                            terceiro.SaldoTerceiro = decimal.Parse(reader["SaldoTerceiro"].ToString());
                            terceiros.Add(terceiro);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any error in the query or in parsing a row is rethrown. The rows read so far
                    // are lost, and the caller receives no partial list.
                    throw new Exception("ProdutoTerceiroDAL - Falha na coleta de c[odigos de terceiros. \n" + ex.Message);
                }

                return terceiros;
            }
        }
        #endregion
    }
}
