/*
 * Reads, lists, inserts, updates and deletes stock rows of ProdutosGrades, each keyed by product,
 * branch (filial) and grade code, and validates them. Public entry points open their own
 * connection from RegraNegocio.Conexao. The ones that write also run their SQL inside a
 * transaction, then commit and record an entry through LoggDAL. Overloads that take a SqlCommand
 * run on the caller's connection and transaction, so they can be part of a larger unit of work.
 * Validation methods return concatenated error messages, where an empty string means the data
 * passed every check. Every database failure is rethrown as a new Exception whose message is
 * prefixed with the class name.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace Persistencia.Cadastro
{
    public class ProdutoGradeDAL
    {

        /// <summary>
        /// Opens a connection, hands an unconfigured command to the command-based overload and
        /// returns that overload's message. An empty string means the row was found.
        /// </summary>
        public static string Ler(Modelo.Cadastro.ProdutoGrade grade) 
        {
            string sRetorno = "";

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                // A new command starts without a transaction, so this read runs outside any
                // transaction.
                SqlCommand command = cn.CreateCommand();
                command.Connection = cn;

                sRetorno = ProdutoGradeDAL.Ler(grade, command);
                return sRetorno;
            }
        }
        /// <summary>
        /// Fills grade.CodProdutoPrincipal and grade.Saldo from the row matching the three key
        /// fields of grade. If no row matches, grade is left unchanged and a "does not exist"
        /// message is returned; it does not throw. Because it clears the parameters and replaces
        /// the command text, a caller can reuse the same command before and after this call.
        /// </summary>
        public static string Ler(Modelo.Cadastro.ProdutoGrade grade, SqlCommand command)
        {
            string sRetorno = "";

            try
            {
                string sql = " select top 1 " +
                         "   ProdutosGrades.Produto, " +
                         "   ProdutosGrades.ProdutoPrincipal, " +
                         "   ProdutosGrades.Filial, " +
                         "   ProdutosGrades.Grade, " +
                         "   ProdutosGrades.Saldo " +
                         " from ProdutosGrades " +
                         "where ProdutosGrades.Produto  = @CodProduto " +
                         "  and ProdutosGrades.Filial   = @CodFilial " +
                         "  and ProdutosGrades.Grade   = @CodGrade ";

                command.CommandText = sql;

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@CodProduto", grade.CodProduto));
                command.Parameters.Add(new SqlParameter("@CodFilial", grade.CodFilial));
                command.Parameters.Add(new SqlParameter("@CodGrade", grade.CodGrade));

                // Tracks whether the reader produced a row; with "top 1" the loop body runs at
                // most once.
                bool Existe = false;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Existe = true;
                        grade.CodProdutoPrincipal = reader["ProdutoPrincipal"].ToString();
                        grade.Saldo = decimal.Parse(reader["Saldo"].ToString());
                    }
                }
                // A missing row is reported through the return value rather than an exception,
                // which lets IncluirAlterar branch on it.
                if (!Existe)
                {
                    sRetorno = "ProdutoGradeDAL - Não existe grade " + grade.CodGrade + " do produto " + grade.CodProduto;
                }
            }
            catch (Exception ex)
            {
                // Only failures of the query or of parsing reach here; the missing-row case has
                // already been handled above without an exception.
                throw new Exception("ProdutoGradeDAL - Falha na leitura de grade de produto. \n" + ex.Message);
            }
            return sRetorno;
        }



        /// <summary>
        /// Returns true when at least one ProdutosGrades row has the given product, branch and
        /// grade. It uses its own connection, so it does not see uncommitted changes made in
        /// another caller's transaction.
        /// </summary>
        public static bool VerSeExiste(string codProduto, string codFilial, string codGrade)
        {
            bool bRetorno = true;

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand command = cn.CreateCommand();
                command.Connection = cn;
                try
                {
                    string sql = " select count(*) " +
                                 "   from ProdutosGrades " +
                                 "  where ProdutosGrades.Produto  = @CodProduto " +
                                 "    and ProdutosGrades.Filial   = @CodFilial " +
                                 "    and ProdutosGrades.Grade   = @CodGrade ";
                    command.CommandText = sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    command.Parameters.Add(new SqlParameter("@CodFilial", codFilial));
                    command.Parameters.Add(new SqlParameter("@CodGrade", codGrade));

                    // count(*) comes back as an int, so the direct cast holds. For example, a
                    // total of 0 flips the result to false, and any other count keeps it true.
                    int total = (int)command.ExecuteScalar();

                    if (total == 0)
                    {
                        bRetorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoGradeDAL - Falha em ver se existe de grade de produto. \n" + ex.Message);
                }
                return bRetorno;
            }
        }

        /// <summary>
        /// Builds one ProdutoGrade per grade code (a ProdutosCodigos row of type 'GRD' whose
        /// CodigoPrincipal is codProduto) for a single branch. Each item carries the grade's
        /// balance and the product's balance in that branch.
        /// </summary>
        public static IList<ProdutoGrade> GetTable(string codProduto, string codFilial)
        {
            IList<ProdutoGrade> listaGrades = new List<ProdutoGrade>();

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand command = cn.CreateCommand();
                command.Connection = cn;

                try
                {
                    string sql = "";
                    sql += " select ";
                    sql += "   ProdutosCodigos.Nome as Nome, ";
                    sql += "   Produtos.Nome as NomeProdutoPrincipal, ";
                    sql += "   ProdutosCodigos.Codigo as Produto, ";
                    sql += "   ProdutosCodigos.Grade as Grade, ";
                    sql += "   Filiais.Codigo as Filial, ";
                    sql += "   Filiais.Nome as FilialNome, ";
                    sql += "   coalesce(ProdutosGrades.Saldo, 0) as Saldo, ";
                    sql += "   coalesce(ProdutosFiliais.Saldo, 0) as SaldoFilial ";
                    // Filiais, Produtos and ProdutosFiliais are inner-joined through the where
                    // clause, so nothing is returned unless the product is flagged Grade = 'S' and
                    // has a ProdutosFiliais row for the branch.
                    sql += "   from Filiais, Produtos, ProdutosFiliais, ProdutosCodigos ";
                    // The left join keeps grade codes that have no ProdutosGrades row yet for this
                    // branch, and coalesce turns their missing balance into 0. For example, a code
                    // never stocked in the branch comes back with Saldo 0 instead of being
                    // dropped.
                    sql += "        left join ProdutosGrades ";
                    sql += "          on ProdutosGrades.Produto = ProdutosCodigos.Codigo ";
                    sql += "         and ProdutosGrades.Filial = @CodFilial ";
                    sql += "  where Produtos.Codigo = @CodProduto ";
                    sql += "    and Produtos.Grade = 'S' ";
                    sql += "    and ProdutosCodigos.CodigoPrincipal = Produtos.Codigo ";
                    sql += "    and ProdutosCodigos.Tipo = 'GRD' ";
                    sql += "    and Filiais.Codigo = @CodFilial ";
                    sql += "    and ProdutosFiliais.Produto = Produtos.Codigo ";
                    sql += "    and ProdutosFiliais.Filial = Filiais.Codigo ";
                    sql += "  order by ProdutosCodigos.Codigo, Filiais.Codigo ";

                    command.CommandText = sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    command.Parameters.Add(new SqlParameter("@CodFilial", codFilial));


                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Modelo.Cadastro.ProdutoGrade grade = new Modelo.Cadastro.ProdutoGrade();
                            // Codes and branch fields are trimmed, while the grade code and names
                            // are copied as read.
                            grade.CodProduto = reader["Produto"].ToString().Trim();
                            grade.NomeProduto = reader["Nome"].ToString();
                            // The principal product code is taken from the argument, not from the
                            // query, so it keeps whatever spacing the caller passed.
                            grade.CodProdutoPrincipal = codProduto;
                            grade.NomeProdutoPrincipal = reader["NomeProdutoPrincipal"].ToString();
                            grade.CodFilial = reader["Filial"].ToString().Trim();
                            grade.NomeFilial = reader["FilialNome"].ToString().Trim();
                            grade.Saldo = decimal.Parse(reader["Saldo"].ToString());
                            grade.SaldoFilial = decimal.Parse(reader["SaldoFilial"].ToString());
                            grade.CodGrade = reader["Grade"].ToString();
                            listaGrades.Add(grade);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoGradeDAL - Falha na coleta de grades do produto. \n" + ex.Message);
                }
                return listaGrades;
            }
        }

        /// <summary>
        /// Validates grade with Consistir and refuses a key that already exists, throwing in either
        /// case. Then it inserts inside a transaction and logs "INCL". On success it always returns
        /// an empty string.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.ProdutoGrade grade)
        {
            string retorno = Consistir(grade);
            if (!retorno.Equals(""))
            {
                throw new Exception("ProdutoGradeDAL - Erros encontrados na grade a incluir. \n" + retorno);
            }

            if(VerSeExiste(grade.CodProduto, grade.CodFilial, grade.CodGrade))
            {
                throw new Exception("ProdutoGradeDAL - Grade a incluir já existe. ");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                // If the insert throws, the transaction is disposed without Commit, and
                // SqlTransaction rolls it back.
                using (SqlTransaction t = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        command.Transaction = t;

                        retorno = Incluir(grade, command);

                        t.Commit();
                        // Logging runs only after the commit, so a failed insert leaves no log
                        // entry.
                        LoggDAL.Incluir("Grade", grade.CodProduto.Trim() + " " + grade.CodGrade, "INCL", "");
                        return "";
                    }
                }
            }
        }
        /// <summary>
        /// Inserts Produto, Filial, Grade and Saldo on the caller's command, without checking for
        /// duplicates or validating. ProdutoPrincipal is not part of this insert.
        /// </summary>
        public static string Incluir(Modelo.Cadastro.ProdutoGrade grade, SqlCommand command)
        {
            try
            {
                string sql = "";
                sql += " insert into ProdutosGrades ( ";
                sql += " Produto, ";
                sql += " Filial, ";
                sql += " Grade, ";
                sql += " Saldo ";
                sql += " ) Values ( ";
                sql += " @CodProduto, ";
                sql += " @CodFilial, ";
                sql += " @CodGrade, ";
                sql += " @Saldo ";
                sql += ")";

                command.CommandText = sql;

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@CodProduto", grade.CodProduto));
                command.Parameters.Add(new SqlParameter("@CodFilial", grade.CodFilial));
                command.Parameters.Add(new SqlParameter("@CodGrade", grade.CodGrade));
                command.Parameters.Add(new SqlParameter("@Saldo", grade.Saldo));
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoGradeDAL - Falha na inclusão de grade de produto. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Validates, requires the row to exist, then rewrites its balance inside a transaction and
        /// logs "ALTE". Unlike Incluir, the product code in the log is not trimmed.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.ProdutoGrade grade)
        {
            string retorno = Consistir(grade);
            if (!retorno.Equals(""))
            {
                throw new Exception("ProdutoGradeDAL - Erros encontrados na grade. " + retorno);
            }
            if (!VerSeExiste(grade.CodProduto, grade.CodFilial, grade.CodGrade))
            {
                throw new Exception("ProdutoGradeDAL - Não existe a grade a ser alterada. " + retorno);
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                using (SqlTransaction t = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        command.Transaction = t;
                        retorno = Alterar(grade, command);

                        t.Commit();
                        LoggDAL.Incluir("Grade", grade.CodProduto + " " + grade.CodGrade, "ALTE", "");
                        return retorno;
                    }
                }
            }
        }
        /// <summary>
        /// Only Saldo changes; the three key fields serve solely to pick the row. If no row
        /// matches, nothing happens, because ExecuteNonQuery's affected-row count is not checked.
        /// </summary>
        public static string Alterar(Modelo.Cadastro.ProdutoGrade grade, SqlCommand command)
        {
            string sRetorno = "";

            try
            {
                string sql = "";
                sql += " update ProdutosGrades set ";
                sql += " Saldo = @Saldo ";
                sql += "  where ProdutosGrades.Produto  = @CodProduto ";
                sql += "    and ProdutosGrades.Filial   = @CodFilial ";
                sql += "    and ProdutosGrades.Grade   = @CodGrade ";

                command.CommandText = sql;

                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@CodProduto", grade.CodProduto));
                command.Parameters.Add(new SqlParameter("@CodFilial", grade.CodFilial));
                command.Parameters.Add(new SqlParameter("@CodGrade", grade.CodGrade));
                command.Parameters.Add(new SqlParameter("@Saldo", grade.Saldo) );
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoGradeDAL - Falha na alteração de grade de produto. \n" + ex.Message);
            }
            return sRetorno;
        }
        /// <summary>
        /// Adds quantidade to the balance of one grade on the caller's command, creating the row
        /// first with a zero balance when it is missing. The return value is Ler's message, so a
        /// non-empty result means the row was just created rather than that the call failed.
        /// </summary>
        public static string IncluirAlterar(Modelo.Cadastro.ProdutoGrade grade, decimal quantidade, SqlCommand command)
        {
            string sRetorno = "";

            try
            {
                string sql = "";
                // When the row exists, Ler also overwrites grade.Saldo and
                // grade.CodProdutoPrincipal with the stored values.
                sRetorno = ProdutoGradeDAL.Ler(grade, command);
                if (!sRetorno.Equals(""))
                {
                    // Unlike the plain insert, this one also fills ProdutoPrincipal, taken from
                    // grade, and starts Saldo at zero. The update below then applies the quantity.
                    sql = " insert into ProdutosGrades ( " +
         "   Produto, " +
         "   ProdutoPrincipal, " +
         "   Filial, " +
         "   Grade, " +
         "   Saldo " +
         ") Values ( " +
         "   @CodProduto, " +
         "   @CodProdutoPrincipal, " +
         "   @CodFilial, " +
         "   @CodGrade, " +
         "   '0' " +
         ")";

                    command.CommandText = sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", grade.CodProduto));
                    command.Parameters.Add(new SqlParameter("@CodProdutoPrincipal", grade.CodProdutoPrincipal));
                    command.Parameters.Add(new SqlParameter("@CodFilial", grade.CodFilial));
                    command.Parameters.Add(new SqlParameter("@CodGrade", grade.CodGrade));

                    command.ExecuteNonQuery();
                }

                // This update is relative, so it runs for both new and existing rows. For example,
                // a new row goes from 0 to 5 with quantidade 5, and an existing balance of 10 with
                // quantidade -3 becomes 7.
                sql = " update ProdutosGrades set " +
         "   Saldo = Saldo + @Quantidade " +
         "  where ProdutosGrades.Produto  = @CodProduto " +
         "    and ProdutosGrades.Filial   = @CodFilial " +
         "    and ProdutosGrades.Grade   = @CodGrade ";

                command.CommandText = sql;

                // The insert's parameters must be cleared first, because this statement uses a
                // different set and adds @Quantidade.
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@CodProduto", grade.CodProduto));
                command.Parameters.Add(new SqlParameter("@CodFilial", grade.CodFilial));
                command.Parameters.Add(new SqlParameter("@CodGrade", grade.CodGrade));
                command.Parameters.Add(new SqlParameter("@Quantidade", quantidade));

                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoGradeDAL - Falha na alteração de grade de produto. \n" + ex.Message);
            }
            return sRetorno;
        }


        /// <summary>
        /// Requires the row to exist, deletes it by its three key fields inside a transaction,
        /// commits and logs "EXCL". It returns an empty string on success.
        /// </summary>
        public static string Excluir(Modelo.Cadastro.ProdutoGrade grade)
        {
            string retorno = "";
            if (!VerSeExiste(grade.CodProduto, grade.CodFilial, grade.CodGrade))
            {
                throw new Exception("Não existe a grade a ser excluída. ");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                using (SqlTransaction t = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        command.Transaction = t;

                        try
                        {
                            string sql = "";
                            sql += " delete from ProdutosGrades ";
                            sql += "  where ProdutosGrades.Produto  = @CodProduto ";
                            sql += "    and ProdutosGrades.Filial   = @CodFilial ";
                            sql += "    and ProdutosGrades.Grade   = @CodGrade ";

                            command.CommandText = sql;

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@CodProduto", grade.CodProduto));
                            command.Parameters.Add(new SqlParameter("@CodFilial", grade.CodFilial));
                            command.Parameters.Add(new SqlParameter("@CodGrade", grade.CodGrade));

                            command.ExecuteNonQuery();

                            // The commit is inside the try, so a failing delete skips it, and
                            // disposal of the transaction rolls the delete back.
                            t.Commit();
                            LoggDAL.Incluir("Grade", grade.CodProduto.Trim() + " " + grade.CodGrade, "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("ProdutoGradeDAL - Falha na exclusão de grade de produto. \n" + ex.Message);
                        }
                        return retorno;
                    }
                }
            }
        }




        #region Consistências

        /// <summary>
        /// Runs the four field checks and concatenates their messages, each ending in a newline.
        /// For example, an unknown branch plus the grade code "ab" yields two lines, "Filial
        /// inválida." and "Código da grade inválido.", and an all-valid grade yields "".
        /// </summary>
        public static string Consistir(Modelo.Cadastro.ProdutoGrade grade)
        {
            string sRetorno = "";

            sRetorno += ConsistirProduto(grade.CodProduto);
            sRetorno += ConsistirFilial(grade.CodFilial);
            sRetorno += ConsistirGrade(grade.CodGrade);
            // The balance is checked as text, so it goes through the same numeric validator used
            // for typed-in values.
            sRetorno += ConsistirSaldo(grade.Saldo.ToString());

            return sRetorno;
        }
        /// <summary>
        /// Validity depends only on ProdutoDAL.Existe, and the message shows the trimmed code.
        /// </summary>
        public static string ConsistirProduto(string x)
        {
            string sRetorno = "";
            if (!ProdutoDAL.Existe(x))
                sRetorno = "Produto inválido. " + x.Trim() + Environment.NewLine;
            return sRetorno;
        }

        public static string ConsistirFilial(string x)
        {
            string sRetorno = "";
            if (!FilialDAL.Existe(x))
            {
                sRetorno += "Filial inválida. " + x.Trim() + Environment.NewLine;
            }

            return sRetorno;
        }


        /// <summary>
        /// After trimming, the code must be 1 to 20 characters, each an uppercase letter A–Z, a
        /// digit, '/' or '-'. For example, "P/M-01" passes, while "p", "" and a 21-character code
        /// fail. The message shows x untrimmed.
        /// </summary>
        public static string ConsistirGrade(string x)
        {
            string sRetorno = "";

            if (!Regex.IsMatch(x.Trim(), @"(^[0-9A-Z/-]{1,20}$)"))
            {
                sRetorno = "Código da grade inválido. " + x + Environment.NewLine;
            }

            return sRetorno;
        }

        /// <summary>
        /// Any non-empty result from Util.ConsistirNum with these limits counts as invalid.
        /// </summary>
        public static string ConsistirSaldo(string x)
        {
            string sRetorno = "";

            if (!Modelo._Util.Util.ConsistirNum(x, 8, 0, 9999999).Equals(""))
                sRetorno = "Saldo inválido. " + x.Trim() + Environment.NewLine;

            return sRetorno;
        }

        /// <summary>
        /// Returns the sum of the product's grade balances across all branches minus the balance in
        /// Produtos. For example, grades of 3 and 4 against a product balance of 10 give -3, and 0
        /// means the grades already match the product.
        /// </summary>
        public static decimal GetAjuste(string codProduto)
        {
            decimal retorno;
            retorno = 0;

            string sql = "";
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand command = cn.CreateCommand();
                command.Connection = cn;

                try
                {
                    sql += " select ( ";
                    // coalesce provides a value when the product has no grade rows, so the
                    // subtraction is not voided by a null sum.
                    sql += " select coalesce(sum(Saldo), '00000') as Saldo ";
                    sql += "   from ProdutosGrades ";
                    sql += "  where ProdutosGrades.Produto = @CodProduto ";
                    sql += " ) - ( ";
                    sql += " select Saldo  ";
                    sql += "   from Produtos ";
                    sql += "  where Produtos.Codigo = @CodProduto ";
                    sql += " ) ";

                    command.CommandText = sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto.Trim()));

                    // If the product has no Produtos row, the second subquery is NULL and so is
                    // the difference. ExecuteScalar then returns DBNull, whose ToString is empty,
                    // so decimal.Parse throws and the catch below wraps the error.
                    retorno = decimal.Parse(command.ExecuteScalar().ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoGradeDAL - Falha na verificação da necessidade de ajuste de grades de um produto.\n" + ex.Message);
                }

            }
            return retorno;
        }

        /// <summary>
        /// Validates every grade in lista. Only when all pass does it check that their balances add
        /// up to the product's balance, as read by ProdutoDAL.Ler. It returns the accumulated
        /// messages, or "" when all is consistent.
        /// </summary>
        public static string ConsistirLista(IList<ProdutoGrade> lista)
        {
            string retorno = "";
            Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
            decimal saldoGrades;
            saldoGrades = 0;

            foreach (Modelo.Cadastro.ProdutoGrade grade in lista)
            {
                // The product code is overwritten on every pass, so the final comparison uses the
                // code of the last grade in the list.
                produto.Codigo = grade.CodProduto;
                retorno += ProdutoGradeDAL.Consistir(grade);

                // retorno accumulates, so after the first invalid grade no further balances are
                // added. In that case the total check below is skipped entirely.
                if (retorno.Equals(""))
                {
                    saldoGrades += grade.Saldo;
                }
            }
            if (retorno.Equals(""))
            {
                ProdutoDAL.Ler(produto);
                // For example, grades of 2 and 3 against a product balance of 6 give 5 ≠ 6 and add
                // the mismatch message. For an empty list saldoGrades stays 0.
                if (produto.Saldo != saldoGrades)
                {
                    retorno += "Soma dos saldos das grades diferente do saldo do produto.";
                }
            }
            return retorno;
        }



        #endregion
    }
}
