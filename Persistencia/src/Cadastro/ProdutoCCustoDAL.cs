/*
 * Reads, checks, creates, updates, deletes and lists rows of ProdutosCCustos, which holds a
 * balance (Saldo) for each pair of product code and cost-centre code, using parameterised SQL
 * against SQL Server. Methods that take only a ProdutoCCusto or codes open their own connection
 * from RegraNegocio.Conexao. The overloads that take a SqlCommand reuse the caller's command and
 * any transaction on it, resetting its text and parameters each time. Incluir, Alterar and Excluir
 * first run their checks on separate connections, and only then open a transaction for the write.
 * Database errors are rethrown as a new Exception whose text starts with the class name and ends
 * with the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{    
    /// <summary>
    /// Holds no fields; every member is static and works only through its arguments and the
    /// connections it opens.
    /// </summary>
    public class ProdutoCCustoDAL
    {
        /// <summary>
        /// Opens a connection and builds a command on it without a transaction, then delegates to
        /// the command overload; the connection closes when the using block ends.
        /// </summary>
        public static string Ler(ProdutoCCusto pcc)
        {
            string msg = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                msg = Ler(pcc, cmd);
                return msg;
            }
        }

        /// <summary>
        /// Fills pcc in place from the stored row and returns an empty string when it is found.
        /// When it is not found, pcc is left untouched and a 'Não existe' message naming both codes
        /// is returned instead of throwing, so callers must test the returned text.
        /// </summary>
        public static string Ler(ProdutoCCusto pcc, SqlCommand command)
        {
            string msg = "";

            try
            {
                #region SQL

                // The joins are written in the where clause, so a ProdutosCCustos row whose
                // product or cost-centre code has no match in Produtos or CCustos is reported as
                // not found, even though Existe would count it.
                string sql = @"select top 1 
     ProdutosCCustos.Produto, 
     ProdutosCCustos.CCusto, 
     ProdutosCCustos.Saldo,
     Produtos.Nome as ProdutoNome,
     CCustos.Nome as CCustoNome
from ProdutosCCustos, Produtos, CCustos
where ProdutosCCustos.Produto  = @Produto
  and ProdutosCCustos.CCusto   = @CCusto
  and Produtos.Codigo          = ProdutosCCustos.Produto
  and CCustos.Codigo           = ProdutosCCustos.CCusto";

                #endregion

                command.CommandText = sql;
                // Clearing is needed because the same command may still carry parameters from an
                // earlier call, as in AtualizarSaldo, which runs Ler, Incluir and an update on one
                // command.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", pcc.CodProduto));
                command.Parameters.Add(new SqlParameter("@CCusto", pcc.CodCCusto));

                // With top 1 the loop runs at most once; achou records whether it ran.
                bool achou = false;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        achou = true;
                        // The codes written back are trimmed, so afterwards pcc holds the stored
                        // codes without surrounding spaces.
                        pcc.CodProduto = reader["Produto"].ToString().Trim();
                        pcc.CodCCusto = reader["CCusto"].ToString().Trim();
                        pcc.Saldo = Convert.ToDecimal(reader["Saldo"].ToString());
                        pcc.ProdutoNome = reader["ProdutoNome"].ToString().Trim();
                        pcc.CCustoNome = reader["CCustoNome"].ToString().Trim();
                    }
                }

                if (!achou)
                {
                    msg = "ProdutoCCustoDAL - Não existe " + pcc.CodCCusto + " do produto " + pcc.CodProduto;
                }

            }
            catch (Exception err)
            {
                // Any failure, including a connection or conversion error, surfaces as a plain
                // Exception with the original message appended after a line break.
                throw new Exception("ProdutoCCustoDAL - Falha na leitura de c de custo de produto. \n" + err.Message);
            }

            return msg;
        }

        /// <summary>
        /// Returns true when at least one row matches both trimmed codes. It runs on its own
        /// connection, outside any transaction a caller may hold.
        /// </summary>
        public static bool Existe(string codProduto, string codCCusto)
        {
            bool existe = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    #region SQL

                    string Sql = @" select count(*) 
   from ProdutosCCustos
  where Produto = @CodProduto 
    and CCusto = @CodCCusto ";

                    #endregion

                    cmd.CommandText = Sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@CodProduto", codProduto.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@CodCCusto", codCCusto.Trim()));

                    // count(*) comes back as an int, so the cast holds; any value other than zero
                    // leaves existe true.
                    Int32 existe2 = (Int32)cmd.ExecuteScalar();
                    if (existe2 == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception err)
                {
                    throw new Exception("ProdutoCCustoDAL - Falha em ver se existe de c de custo de produto. \n" + err.Message);
                }

                return existe;
            }
        }

        /// <summary>
        /// Validates first, then refuses a duplicate, and only then opens a transaction for the
        /// insert; the checks and the insert use different connections.
        /// </summary>
        public static string Incluir(ProdutoCCusto pcc)
        {
            string msg = Consistir(pcc);
            if (!msg.Equals(""))
            {
                throw new Exception("ProdutoCCustoDAL - Erros encontrados no c de custo de produto a incluir. \n" + msg);
            }
            if (Existe(pcc.CodProduto, pcc.CodCCusto))
            {
                throw new Exception("ProdutoCCustoDAL - C Custo de produto a incluir já existe. ");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = trans;
                        // msg is overwritten here but not returned, since the command overload
                        // either returns an empty string or throws.
                        msg = Incluir(pcc, cmd);
                        // If Incluir throws, Commit is skipped and disposing the transaction rolls
                        // the insert back.
                        trans.Commit();
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the pair with a zero balance, whatever pcc.Saldo holds; the balance changes
        /// later only through Alterar or AtualizarSaldo.
        /// </summary>
        public static string Incluir(ProdutoCCusto pcc, SqlCommand command)
        {
            try
            {
                #region SQL

                string sql = @"insert into ProdutosCCustos ( 
   Produto, 
   CCusto, 
   Saldo 
) values ( 
   @Produto,
   @CCusto, 
   '0' 
) ";

                #endregion

                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", pcc.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@CCusto", pcc.CodCCusto.Trim()));

                command.ExecuteNonQuery();

            }
            catch (Exception err)
            {
                throw new Exception("ProdutoCCustoDAL - Falha na inclusão de c de custo de produto. \n" + err.Message);
            }
            return "";
        }

        /// <summary>
        /// Follows the same order as Incluir but requires the row to exist already. Only the
        /// balance can change, because the codes select the row in the update.
        /// </summary>
        public static string Alterar(ProdutoCCusto pcc)
        {
            string msg = Consistir(pcc);
            if (!msg.Equals(""))
            {
                throw new Exception("ProdutoCCustoDAL - Erros encontrados no c de custo de produto. " + msg);
            }
            if (!Existe(pcc.CodProduto, pcc.CodCCusto))
            {
                throw new Exception("ProdutoCCustoDAL - Não existe o c de custo de produto a ser alterado. " + msg);
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = trans;
                        msg = Alterar(pcc, cmd);
                        trans.Commit();
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// The number of affected rows is not checked, so a pair that is missing at this point
        /// updates nothing and raises no error.
        /// </summary>
        public static string Alterar(ProdutoCCusto pcc, SqlCommand command)
        {
            string msg = "";

            try
            {
                #region SQL

                string sql = @"update ProdutosCCustos set 
 Saldo = @Saldo
where Produto = @CodProduto 
  and CCusto  = @CodCCusto";

                #endregion

                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@CodProduto", pcc.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@CodCCusto", pcc.CodCCusto.Trim()));
                command.Parameters.Add(new SqlParameter("@Saldo", pcc.Saldo));

                command.ExecuteNonQuery();

            }
            catch (Exception err)
            {
                throw new Exception("ProdutoCCustoDAL - Falha na alteração de c de custo de produto. \n" + err.Message);
            }

            return msg;
        }

        /// <summary>
        /// Adds pcc.Quantidade to the stored balance on the caller's command and transaction,
        /// creating the row at zero first when it is missing. Example: a stored Saldo of 10 and a
        /// Quantidade of 3 give 13 both in pcc and in the table. With no row, the insert gives 0
        /// and the result is 3, and a negative Quantidade lowers the balance.
        /// </summary>
        public static string AtualizarSaldo(ProdutoCCusto pcc, SqlCommand command)
        {
            string msg = "";

            try
            {
                msg = Ler(pcc, command);
                // A non-empty message from Ler means the row was not found. That message stays in
                // msg and is returned to the caller even though the row has now been created.
                if (msg != "")
                {
                    Incluir(pcc, command);
                    // Ler leaves pcc.Saldo untouched on a miss, so it is reset here to match the
                    // zero just inserted.
                    pcc.Saldo = 0;
                }
                // This adds to the balance held in memory and runs Saldo = Saldo + @Quantidade in
                // SQL, so the stored row is moved from its current value.
                pcc.Saldo += pcc.Quantidade;

                #region SQL

                string sql = @"update ProdutosCCustos set 
 Saldo = Saldo + @Quantidade
where Produto = @CodProduto 
  and CCusto  = @CodCCusto";

                #endregion

                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@CodProduto", pcc.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@CodCCusto", pcc.CodCCusto.Trim()));
                command.Parameters.Add(new SqlParameter("@Quantidade", pcc.Quantidade));

                command.ExecuteNonQuery();

            }
            catch (Exception err)
            {
                throw new Exception("ProdutoCCustoDAL - Falha na alteração de c de custo de produto. \n" + err.Message);
            }

            return msg;
        }

        /// <summary>
        /// Checks existence on its own connection, then deletes inside a transaction. If the delete
        /// throws, the transaction is disposed uncommitted and rolled back, and an empty string is
        /// returned on success.
        /// </summary>
        public static string Excluir(ProdutoCCusto pcc)
        {
            string msg = "";
            if (!Existe(pcc.CodProduto, pcc.CodCCusto))
            {
                throw new Exception("Não existe o c de custo de produto a ser excluído. ");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {
                            #region SQL

                            string sql = "";
                            sql += " delete from ProdutosCCustos ";
                            sql += " where Produto = @CodProduto ";
                            sql += "   and CCusto  = @CodCCusto ";

                            #endregion

                            command.CommandText = sql;

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@CodProduto", pcc.CodProduto));
                            command.Parameters.Add(new SqlParameter("@CodCCusto", pcc.CodCCusto));

                            command.ExecuteNonQuery();
                            trans.Commit();
                        }
                        catch (Exception err)
                        {
                            throw new Exception("ProdutoCCustoDAL - Falha na exclusão de c de custo de produto. \n" + err.Message);
                        }
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the three checks and joins their messages. An empty result means the record passed,
        /// and each failing check adds one line ending in a newline.
        /// </summary>
        public static string Consistir(ProdutoCCusto pcc)
        {
            string msg = "";
            msg += ConsistirProduto(pcc.CodProduto);
            msg += ConsistirCCusto(pcc.CodCCusto);
            // The decimal balance is turned into text with the current culture's ToString before
            // it is checked.
            msg += ConsistirSaldo(pcc.Saldo.ToString());
            return msg;
        }

        public static string ConsistirProduto(string x)
        {
            string msg = "";
            // Rejects the code when ProdutoDAL.Existe returns false for it.
            if (!ProdutoDAL.Existe(x)) msg = "Produto inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        public static string ConsistirCCusto(string x)
        {
            string msg = "";
            CCusto cc = new CCusto();
            // The lookup uses the trimmed, upper-cased code. A non-empty reply from CCustoDAL.Ler
            // counts as failure, and the code is appended to that reply.
            cc.Codigo = x.Trim().ToUpper();
            msg = CCustoDAL.Ler(cc);
            if (!msg.Equals(""))
            {
                msg += "C de Custo " + x.Trim() + Environment.NewLine;
            }
            return msg;
        }

        public static string ConsistirSaldo(string x)
        {
            string msg = "";
            // A non-empty result from Util.ConsistirNum with 2 as its second argument marks the
            // text as invalid.
            if (!Util.ConsistirNum(x, 2).Equals(""))
            {
                msg = "Saldo inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Runs the same check as ConsistirSaldo with its own message; Consistir does not call it.
        /// </summary>
        public static string ConsistirQuantidade(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 2).Equals(""))
            {
                msg = "Quantidade inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Lists every cost-centre balance of one product on a new connection, ordered by
        /// cost-centre code, and returns an empty list when none match. Rows whose product or cost
        /// centre has no match in Produtos or CCustos are left out by the joins, and the code
        /// parameter is sent untrimmed.
        /// </summary>
        public static IList<ProdutoCCusto> GetTable(string codProduto)
        {
            IList<ProdutoCCusto> lstret = new List<ProdutoCCusto>();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    #region SQL

                    string sql = @" select 
        ProdutosCCustos.Produto,
        Produtos.Nome as ProdutoNome, 
        ProdutosCCustos.CCusto,
        CCustos.Nome as CCustoNome,
        ProdutosCCustos.Saldo
   from ProdutosCCustos, Produtos, CCustos
  where ProdutosCCustos.Produto = @CodProduto 
    and Produtos.Codigo  = ProdutosCCustos.Produto 
    and CCustos.Codigo   = ProdutosCCustos.CCusto 
order by ProdutosCCustos.CCusto ";

                    #endregion

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@CodProduto", codProduto));

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ProdutoCCusto pcc = new ProdutoCCusto();
                            pcc.CodProduto = reader["Produto"].ToString().Trim();
                            pcc.CodCCusto = reader["CCusto"].ToString().Trim();
                            pcc.Saldo = Convert.ToDecimal(reader["Saldo"].ToString());
                            // Names are kept as read, without the trimming Ler applies.
                            pcc.ProdutoNome = reader["ProdutoNome"].ToString();
                            pcc.CCustoNome = reader["CCustoNome"].ToString();
                            lstret.Add(pcc);
                        }
                    }

                }
                catch (Exception err)
                {
                    throw new Exception("ProdutoCCustoDAL - Falha na coleta de c custo do produto. \n" + err.Message);
                }
                return lstret;
            }
        }

    }
}
