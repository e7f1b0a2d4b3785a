/*
 * Stores stock counts in SQL Server, each a Balancos header row with its BalancosColetas item
 * rows, and turns a finished count into stock adjustment documents. Ler and Existe read the
 * tables. Incluir, Alterar and Excluir write inside a transaction, and the first two pass their
 * open command to Editar, which replaces every item row of the balance. The Consistir family
 * returns error text in which each message ends with a line break and an empty string means valid,
 * and the writers throw when that text is not empty. AplicacaoNormal compares each count with
 * branch stock, saves entry and exit documents through MVDAL, then closes the balance through
 * Alterar; AplicacaoLote moves quantity between the lots of one product, and Preenchimento seeds a
 * new balance from current stock. A missing application date travels as 1900-01-01: Ler fills it
 * in and Alterar turns year 1900 back into NULL.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Persistencia.Comercial
{
    /// <summary>
    /// Holds no state, since every member is static. Each method that touches the database opens
    /// and disposes its own connection from RegraNegocio.Conexao, except Editar, which works on the
    /// command it is handed, so separate calls never share a transaction unless a command is passed
    /// in.
    /// </summary>
    public class BalancoDAL
    {
        /// <summary>
        /// Loads the header and items of balanco.Numero into the same object. Returns an empty
        /// string when found, or a message naming the number when no header row exists. The header
        /// fields are rewritten from every joined row with identical values, while each row that
        /// carries a product adds one ContagemItem. When nothing is found, Itens ends empty and the
        /// header fields keep whatever the caller had set.
        /// </summary>
        public static string Ler(Balanco balanco)
        {
            string retorno = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try, so a failure to open it escapes without
                // the BalancoDAL prefix that the catch adds to query errors.
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string sql = "";
                    sql += " select ";
                    sql += " Balancos.Numero, ";
                    sql += " Balancos.Filial, ";
                    sql += " Balancos.Data, ";
                    sql += " Balancos.Status, ";
                    // A NULL application date comes back as 1900-01-01. Alterar recognises year
                    // 1900 and writes NULL again, so this placeholder is not stored when the
                    // balance is saved back through Alterar.
                    sql += " coalesce(Balancos.DataAplicacao, '1900-01-01') as 'Aplicação', ";
                    sql += " Balancos.CategoriaInicial, ";
                    sql += " Balancos.CategoriaFinal, ";
                    sql += " Balancos.CategoriasLista, ";
                    sql += " Balancos.Observacao, ";
                    // The left joins keep a header that has no items: it returns a single row
                    // whose item columns all get the defaults from these coalesces, and an empty
                    // Produto marks that row as header only.
                    sql += " coalesce(BalancosColetas.Produto, '') as Produto, ";
                    sql += " coalesce(Produtos.Nome, '') as NomeProduto, ";
                    sql += " coalesce(BalancosColetas.Contagem, 0) as Contagem, ";
                    sql += " coalesce(BalancosColetas.Recontagem, 0) as Recontagem, ";
                    sql += " coalesce(BalancosColetas.Custo, 0) as Custo, ";
                    sql += " coalesce(BalancosColetas.CustoMedio, 0) as CustoMedio, ";
                    sql += " coalesce(BalancosColetas.SaldoNaColeta, 0) as SaldoNaColeta, ";
                    sql += " coalesce(BalancosColetas.SaldoNaAplicacao, 0) as SaldoNaAplicacao, ";
                    sql += " coalesce(BalancosColetas.DataColeta, '1900-01-01') as DataColeta ";
                    sql += "   from Balancos ";
                    sql += "        left join BalancosColetas ";
                    sql += "               on BalancosColetas.Balanco = Balancos.Numero ";
                    // An item whose product code has no Produtos row still comes back, with an
                    // empty NomeProduto.
                    sql += "        left join Produtos ";
                    sql += "               on Produtos.Codigo = BalancosColetas.Produto ";
                    sql += "  where Balancos.Numero = @Numero ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // The number is passed as a parameter; an unknown number makes the reader
                    // return no rows rather than fail.
                    command.Parameters.Add(new SqlParameter("@Numero", balanco.Numero));
                    bool encontrou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Cleared before reading, so a reload replaces the items already held
                        // instead of appending to them. This runs even when no row matches, which
                        // is why Preenchimento starts from an empty list.
                        balanco.Itens.Clear();
                        while (reader.Read())
                        {
                            encontrou = true;
                            balanco.CodFilial = reader["Filial"].ToString().Trim();
                            // Each value is turned into text and parsed back, so both the
                            // formatting and the parsing use the current culture; the same holds
                            // for the decimal columns below.
                            balanco.Data = DateTime.Parse(reader["Data"].ToString().Trim());
                            balanco.Status = reader["Status"].ToString().Trim();
                            balanco.DataAplicacao = DateTime.Parse(reader["Aplicação"].ToString().Trim());
                            balanco.CategoriaInicial = reader["CategoriaInicial"].ToString().Trim();
                            balanco.CategoriaFinal = reader["CategoriaFinal"].ToString().Trim();
                            balanco.CategoriasLista = reader["CategoriasLista"].ToString().Trim();
                            balanco.Observacao = reader["Observacao"].ToString().Trim();
                            // Skips the header-only row produced by the left join when the balance
                            // has no items, so such a balance loads with an empty Itens list.
                            if (reader["Produto"].ToString().Trim() != "")
                            {
                                ContagemItem contagemItem = new ContagemItem();
                                contagemItem.CodProduto = reader["Produto"].ToString().Trim();
                                contagemItem.NomeProduto = reader["NomeProduto"].ToString().Trim();
                                contagemItem.Contagem = decimal.Parse(reader["Contagem"].ToString());
                                contagemItem.Recontagem = decimal.Parse(reader["Recontagem"].ToString());
                                contagemItem.Custo = decimal.Parse(reader["Custo"].ToString());
                                contagemItem.CustoMedio = decimal.Parse(reader["CustoMedio"].ToString());
                                contagemItem.SaldoNaColeta = decimal.Parse(reader["SaldoNaColeta"].ToString());
                                contagemItem.SaldoNaAplicacao = decimal.Parse(reader["SaldoNaAplicacao"].ToString());
                                contagemItem.DataColeta = DateTime.Parse(reader["DataColeta"].ToString());
                                balanco.Itens.Add(contagemItem);
                            }
                        }
                    }
                    // Found means at least one row came back; because of the left join, a header
                    // without items still counts as found.
                    if (!encontrou) {
                        retorno = "Não existe o balanço. " + balanco.Numero.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside the try, including a parse error, becomes a new Exception
                    // that carries only the original message text.
                    throw new Exception("BalancoDAL - Falha na leitura de balanço.\n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns true when a Balancos row with that number exists. Incluir requires false, while
        /// Alterar, Excluir and the validation paths require true.
        /// </summary>
        public static bool Existe(int balanco)
        {
            bool retorno = true;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    command.CommandText = "select count(*) from Balancos where Numero = @Numero ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", balanco));
                    // count(*) comes back as an int, so the direct cast holds. Any count other
                    // than 0 leaves the result true.
                    int x = (int)command.ExecuteScalar();
                    if (x == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    // As in Ler, only errors raised after the connection opened get this prefix.
                    throw new Exception("BalancoDAL - Falha em ver se existe de balanço. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Validates the balance, rejects a number that already exists, then inserts the header and
        /// its items in one transaction and logs INCL. Returns an empty string on success.
        /// Validation errors and duplicates throw before this method opens its connection. Existe
        /// checks the caller's Numero, but the stored row gets the number generated by the insert,
        /// and that value is written back into balanco.Numero.
        /// </summary>
        public static string Incluir(Balanco balanco)
        {
            string retorno = Consistir(balanco);
            // Every message from Consistir is joined into the exception text, one per line.
            if (retorno != "")
                throw new Exception("BalancoDAL - Erros detectados.\n" + retorno);

            if (Existe(balanco.Numero))
            {
                throw new Exception("BalancoDAL - Já existe o balanço.");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                // The header insert and all item inserts share this transaction. If anything
                // throws before Commit, disposing the transaction rolls every row back.
                using (SqlTransaction sqlTransaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = sqlTransaction;
                        try
                        {
                            string sql = ""; ;
                            sql += " insert into Balancos ( ";
                            sql += " Filial, ";
                            sql += " Data, ";
                            sql += " Status, ";
                            sql += " DataAplicacao, ";
                            sql += " CategoriaInicial, ";
                            sql += " CategoriaFinal, ";
                            sql += " CategoriasLista, ";
                            sql += " Observacao ";
                            sql += " ) Values ( ";
                            sql += " @Filial, ";
                            sql += " @Data, ";
                            sql += " @Status, ";
                            // A new balance always starts with no application date, whatever
                            // balanco.DataAplicacao holds.
                            sql += " null, ";
                            sql += " @CategoriaInicial, ";
                            sql += " @CategoriaFinal, ";
                            sql += " @CategoriasLista, ";
                            sql += " @Observacao ";
                            // Scope_Identity returns a numeric value rather than an int, which is
                            // why the result is narrowed with Convert.ToInt32 rather than a cast.
                            sql += " ); select Scope_Identity(); ";
                            command.CommandText = sql;

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Filial", balanco.CodFilial));
                            command.Parameters.Add(new SqlParameter("@Data", balanco.Data));
                            command.Parameters.Add(new SqlParameter("@Status", balanco.Status));
                            command.Parameters.Add(new SqlParameter("@CategoriaInicial", balanco.CategoriaInicial));
                            command.Parameters.Add(new SqlParameter("@CategoriaFinal", balanco.CategoriaFinal));
                            command.Parameters.Add(new SqlParameter("@CategoriasLista", balanco.CategoriasLista));
                            command.Parameters.Add(new SqlParameter("@Observacao", balanco.Observacao));

                            // The insert returns its own identity (Scope_Identity). Numero must be
                            // set before Editar runs, because every item row carries it as its
                            // Balanco key.
                            balanco.Numero = Convert.ToInt32(command.ExecuteScalar());
                            // Editar receives the same command, already bound to this transaction,
                            // so the items commit or roll back together with the header.
                            Editar(balanco, command);
                            sqlTransaction.Commit();
                            // The log is written only after Commit. If the log call throws, the
                            // catch below reports an inclusion failure even though the header and
                            // items are already committed.
                            Cadastro.LoggDAL.Incluir("Balanco", balanco.Numero.ToString(), "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("BalancoDAL - Falha na inclusão de balanço. \n" + ex.Message);
                        }
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Validates the balance, requires its number to exist, then updates the header and
        /// replaces every item row in one transaction, logging ALTE. On success it returns the
        /// empty validation result. AplicacaoNormal also calls it to store the application date and
        /// status F.
        /// </summary>
        public static string Alterar(Balanco balanco)
        {
            string retorno = Consistir(balanco);
            if (retorno != "")
                throw new Exception("BalancoDAL - Erros detectados.\n" + retorno);
            if (!Existe(balanco.Numero))
            {
                throw new Exception("BalancoDAL - Não existe o balanço.");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction sqlTransaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = sqlTransaction;
                        try
                        {
                            string sql = "";
                            // Every header column except Numero is overwritten from the object, so
                            // fields the caller left unset are written as they are.
                            sql += " update Balancos  set ";
                            sql += " Filial = @Filial, ";
                            sql += " Data = @Data, ";
                            sql += " DataAplicacao = @DataAplicacao, ";
                            sql += " Status = @Status, ";
                            sql += " CategoriaInicial = @CategoriaInicial, ";
                            sql += " CategoriaFinal = @CategoriaFinal, ";
                            sql += " CategoriasLista = @CategoriasLista, ";
                            sql += " Observacao = @Observacao ";
                            sql += " where Numero = @Numero ";
                            command.CommandText = sql;

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Filial", balanco.CodFilial));
                            command.Parameters.Add(new SqlParameter("@Numero", balanco.Numero));
                            command.Parameters.Add(new SqlParameter("@Data", balanco.Data));
                            command.Parameters.Add(new SqlParameter("@Status", balanco.Status));
                            command.Parameters.Add(new SqlParameter("@CategoriaInicial", balanco.CategoriaInicial));
                            command.Parameters.Add(new SqlParameter("@CategoriaFinal", balanco.CategoriaFinal));
                            command.Parameters.Add(new SqlParameter("@CategoriasLista", balanco.CategoriasLista));
                            command.Parameters.Add(new SqlParameter("@Observacao", balanco.Observacao));
                            // Year 1900 is the placeholder that Ler puts in for a missing date.
                            // Any date in that year, not only 1900-01-01, is stored as NULL; for
                            // example 1900-06-15 also becomes NULL.
                            if (balanco.DataAplicacao.ToString("yyyy").Equals("1900"))
                            {
                                command.Parameters.Add(new SqlParameter("@DataAplicacao", DBNull.Value));
                            }
                            else
                            {
                                command.Parameters.Add(new SqlParameter("@DataAplicacao", balanco.DataAplicacao));
                            }
                            command.ExecuteNonQuery();
                            command.Parameters.Clear();
                            // Runs after the header update on the same command and transaction, so
                            // a failing item insert also undoes the header change.
                            Editar(balanco, command);
                            sqlTransaction.Commit();
                            Cadastro.LoggDAL.Incluir("Balanco", balanco.Numero.ToString(), "ALTE", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("BalancoDAL - Falha na alteração de balanço. \n" + ex.Message);
                        }
                        return retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Requires the number to exist, then deletes lot rows, item rows and the header in that
        /// order inside one transaction, logging EXCL after Commit. Returns an empty string. A
        /// missing number throws before any delete runs.
        /// </summary>
        public static string Excluir(Balanco balanco)
        {
            string retorno = "";
            if (!Existe(balanco.Numero))
            {
                throw new Exception("BalancoDAL - Não existe o balanço.");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction sqlTransaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = sqlTransaction;
                        try
                        {
                            string sql = "";
                            // BalancosLotes rows tied to this balance go first, then
                            // BalancosColetas, so the dependent rows are gone before the header
                            // row is removed.
                            sql += " delete from BalancosLotes ";
                            sql += " where Balanco = @Numero ";
                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", balanco.Numero));
                            command.ExecuteNonQuery();

                            sql = " delete from BalancosColetas ";
                            sql += " where Balanco = @Numero ";
                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", balanco.Numero));
                            command.ExecuteNonQuery();

                            // This statement is the one that removes the header row for the
                            // number.
                            sql += " delete from Balancos ";
                            sql += " where Numero = @Numero ";
                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", balanco.Numero));
                            command.ExecuteNonQuery();

                            // No delete is kept unless every statement succeeds: an exception
                            // skips Commit, and the disposed transaction rolls back.
                            sqlTransaction.Commit();
                            Cadastro.LoggDAL.Incluir("Balanco", balanco.Numero.ToString(), "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("BalancoDAL - Falha na exclusão de balanço. \n" + ex.Message);
                        }
                        return retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the item rows of balanco.Numero. It first deletes all of them, then inserts one
        /// row per entry of balanco.Itens, so afterwards the table matches the list exactly,
        /// removals included, and an empty list leaves no item rows. It sets no connection or
        /// transaction itself, so the caller must pass a command already bound to an open
        /// connection and, for an atomic write, to its own transaction, as Incluir and Alterar do.
        /// Returns an empty string or throws.
        /// </summary>
        public static string Editar(Balanco balanco, SqlCommand command)
        {
            try
            {
                string sql = "";
                sql += " delete from BalancosColetas where Balanco = @Numero ";
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", balanco.Numero));
                // The delete comes first, so items dropped from the list disappear and items kept
                // are not inserted twice.
                command.ExecuteNonQuery();

                foreach (ContagemItem item in balanco.Itens)
                {
                    sql = "";
                    sql += " insert into BalancosColetas ( ";
                    sql += " Balanco, ";
                    sql += " Produto, ";
                    sql += " Contagem, ";
                    sql += " Recontagem, ";
                    sql += " Diferenca, ";
                    sql += " Custo, ";
                    sql += " CustoMedio, ";
                    sql += " SaldoNaColeta, ";
                    sql += " SaldoNaAplicacao, ";
                    sql += " DataColeta ";
                    sql += " ) Values ( ";
                    sql += " @Balanco, ";
                    sql += " @Produto, ";
                    sql += " @Contagem, ";
                    sql += " @Recontagem, ";
                    sql += " @Diferenca, ";
                    sql += " @Custo, ";
                    sql += " @CustoMedio, ";
                    sql += " @SaldoNaColeta, ";
                    sql += " @SaldoNaAplicacao, ";
                    sql += " @DataColeta ";
                    sql += " ) ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // Every row takes the header's Numero as its Balanco key, so Incluir has to
                    // assign the generated number before calling here.
                    command.Parameters.Add(new SqlParameter("@Balanco", balanco.Numero));
                    command.Parameters.Add(new SqlParameter("@Produto", item.CodProduto));
                    command.Parameters.Add(new SqlParameter("@Contagem", item.Contagem));
                    command.Parameters.Add(new SqlParameter("@Recontagem", item.Recontagem));
                    // Diferenca is stored as the item model reports it; this method does not
                    // compute it.
                    command.Parameters.Add(new SqlParameter("@Diferenca", item.Diferenca));
                    command.Parameters.Add(new SqlParameter("@Custo", item.Custo));
                    command.Parameters.Add(new SqlParameter("@CustoMedio", item.CustoMedio));
                    command.Parameters.Add(new SqlParameter("@SaldoNaColeta", item.SaldoNaColeta));
                    command.Parameters.Add(new SqlParameter("@SaldoNaAplicacao", item.SaldoNaAplicacao));
                    command.Parameters.Add(new SqlParameter("@DataColeta", item.DataColeta));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("BalancoDAL - Falha na edição de itens de balanço. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Runs every field check and returns all their messages joined together, each ending in a
        /// line break; an empty result means the balance and all its items passed. Values are
        /// turned into text with the current culture before they are checked. Several checks query
        /// other tables, such as one product lookup per item, so the cost grows with the item
        /// count. Only an exception from a check is thrown here; invalid data is returned for the
        /// caller to act on.
        /// </summary>
        public static string Consistir(Balanco balanco)
        {
            string retorno = "";
            try {
                retorno += ConsistirNumero(balanco.Numero.ToString());
                retorno += ConsistirFilial(balanco.CodFilial);
                retorno += ConsistirData(balanco.Data.ToString());
                retorno += ConsistirDataAplicacao(balanco.DataAplicacao.ToString());
                retorno += ConsistirStatus(balanco.Status);
                // The same check serves both ends of the category range; the two ends are not
                // compared with each other.
                retorno += ConsistirCategoria(balanco.CategoriaInicial);
                retorno += ConsistirCategoria(balanco.CategoriaFinal);
                retorno += ConsistirCategoriasLista(balanco.CategoriasLista);
                retorno += ConsistirObservacao(balanco.Observacao);
                // Each item adds its own messages, so one bad field repeated on three items gives
                // three lines.
                foreach (ContagemItem item in balanco.Itens)
                {
                    retorno += ConsistirCodProduto(item.CodProduto);
                    retorno += ConsistirContagem(item.Contagem.ToString());
                    retorno += ConsistirRecontagem(item.Recontagem.ToString());
                    retorno += ConsistirDataColeta(item.DataColeta.ToString());
                    retorno += ConsistirCusto(item.Custo.ToString());
                    retorno += ConsistirCustoMedio(item.CustoMedio.ToString());
                    // SaldoNaColeta goes through the check named for the balance on the date.
                    retorno += ConsistirSaldoNaData(item.SaldoNaColeta.ToString());
                }
            }catch (Exception ex)
            {
                // Only exceptions raised by the checks reach this catch, for example a failing
                // lookup in one of the Cadastro DALs.
                throw new Exception("BalancoDAL - Falha na consistência de balanço. \n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Compares each item with every item by CodLote, itself included, so a count above 1 means
        /// a repeat. Each occurrence reports its own line: a lot that appears three times yields
        /// three identical messages. The work grows with the square of the item count, and an empty
        /// list returns an empty string.
        /// </summary>
        public static string ConsistirDuplicidade(Balanco balanco)
        {
            string retorno = "";
            foreach (ContagemItem item1 in balanco.Itens)
            {
                int i = 0;
                foreach (ContagemItem item2 in balanco.Itens)
                {
                    if (item1.CodLote.Equals(item2.CodLote))
                        i++;
                }
                if (i > 1)
                {
                    retorno += "Duplicidade de lote " + item1.CodLote + Environment.NewLine;
                }
            }

            return retorno;
        }

        public static string ConsistirNumero(string numero)
        {
            string retorno = "";
            // Passes the bounds 0 and 999999 to Util.ConsistirNum and replaces any non-empty reply
            // with this method's own message.
            if (Modelo._Util.Util.ConsistirNum(numero, 0, 0, 999999) != "")
            {
                retorno = "Número inválido. " + numero + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirFilial(string x)
        {
            string retorno = "";
            retorno = "";
            // Valid only when FilialDAL.Existe finds the code as given; unlike ConsistirCCusto,
            // the code is not trimmed first.
            if (!Cadastro.FilialDAL.Existe(x))
                retorno = "Filial inválida. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirCCusto(string x)
        {
            string retorno = "";
            retorno = "";
            // Trims the code before the lookup, but the message shows the value untrimmed.
            if (!Cadastro.CCustoDAL.Existe(x.Trim()))
                retorno = "C de Custo inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Checks in two stages: the operation must exist, and then its Transacao, trimmed and
        /// upper-cased, must equal ACERTOENTRADA. The operation is read only when the first stage
        /// passed, so at most one message comes back.
        /// </summary>
        public static string ConsistirOperacaoEntrada(string x)
        {
            string retorno = "";
            if (!Cadastro.OperacaoDAL.Existe(x))
            {
                retorno = "Operação de entrada inválida.\n";
            }
            else
            {
                Operacao operacao = new Operacao();
                operacao.Id = x;
                Cadastro.OperacaoDAL.Ler(operacao);
                if (!operacao.Transacao.Trim().ToUpper().Equals("ACERTOENTRADA"))
                {
                    retorno += "Operação de entrada não é de acerto de entrada. Inválida.\n";
                }
            }
            return retorno;
        }

        /// <summary>
        /// Same two-stage check as ConsistirOperacaoEntrada but requires ACERTOSAIDA, and its
        /// messages include the code.
        /// </summary>
        public static string ConsistirOperacaoSaida(string x)
        {
            string retorno = "";
            if (!Cadastro.OperacaoDAL.Existe(x))
            {
                retorno = "Operação de saída inválida. " + x + Environment.NewLine;
            }
            else
            {
                Operacao operacao = new Operacao();
                operacao.Id = x;
                Cadastro.OperacaoDAL.Ler(operacao);
                if (!operacao.Transacao.Trim().ToUpper().Equals("ACERTOSAIDA"))
                {
                    retorno += "Operação de saída não é de acerto de saída. Inválida. " + x + Environment.NewLine;
                }
            }
            return retorno;
        }

        public static string ConsistirData(string x)
        {
            // Util.ConsistirData receives the limits 360 and 360; any non-empty reply is replaced
            // by this method's own message that names the value.
            string retorno = Modelo._Util.Util.ConsistirData(x, 360, 360);
            if (retorno != "")
                retorno = "Data inválida. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirStatus(string x)
        {
            // Valid only when Util.ConsistirFaixa accepts the value against the list in
            // Balanco.Statuss.
            string retorno = Modelo._Util.Util.ConsistirFaixa(x, Balanco.Statuss);
            if (retorno != "")
                retorno = "Status inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Checks the text first as a plain date and only then with the limits 200 * 360 = 72000
        /// and 20 * 360 = 7200. Failing either stage gives the same message, so the caller cannot
        /// tell which stage rejected the value.
        /// </summary>
        public static string ConsistirDataAplicacao(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirData(x).Equals(""))
            {
                if (!Modelo._Util.Util.ConsistirData(x, 200 * 360, 20 * 360).Equals(""))
                    retorno = "Data de aplicação inválida. " + x + Environment.NewLine;
            }
            else
            {
                retorno = "Data de aplicação inválida. " + x + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirCategoria(string x)
        {
            // Util.ConsistirAlfaBranco gets a limit of 16; Consistir uses this check for both
            // CategoriaInicial and CategoriaFinal.
            string retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 16);
            if (retorno != "")
                retorno = "Categoria inválida. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirCategoriasLista(string x)
        {
            // Same check with a limit of 512, applied to the list that Preenchimento turns into *
            // when it is blank.
            string retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 512);
            if (retorno != "")
                retorno = "Categoria listainválida. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirObservacao(string x)
        {
            // Same check with a limit of 250.
            string retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 250);
            if (retorno != "")
                retorno = "Observação inválida. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirCodProduto(string x)
        {
            string retorno = "";
            retorno = "";
            // Valid only when ProdutoDAL.Existe finds the code, at the cost of one database lookup
            // per call.
            if (!Cadastro.ProdutoDAL.Existe(x))
                retorno = "Código de produto inválida. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirContagem(string x)
        {
            // Util.ConsistirNum gets only 8 as its second argument, with no bounds;
            // ConsistirRecontagem and ConsistirSaldoNaData make the same call.
            string retorno = Modelo._Util.Util.ConsistirNum(x, 8);
            if (retorno != "")
                retorno = "Contagem inválida. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirRecontagem(string x)
        {
            string retorno = Modelo._Util.Util.ConsistirNum(x, 8);
            if (retorno != "")
                retorno = "Recontagem inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Same two-stage date check as ConsistirDataAplicacao, applied to each item's collection
        /// date.
        /// </summary>
        public static string ConsistirDataColeta(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirData(x).Equals(""))
            {
                if (!Modelo._Util.Util.ConsistirData(x, 200 * 360, 20 * 360).Equals(""))
                    retorno = "Data da contagem inválida. " + x + Environment.NewLine;
            }
            else
            {
                retorno = "Data da contagem inválida. " + x + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirCusto(string x)
        {
            // ConsistirNum gets 8 and the bounds 0 and 999999999, the same arguments used by
            // ConsistirCustoMedio and by the quantity check in the two-argument ConsistirContagem.
            string retorno = Modelo._Util.Util.ConsistirNum(x, 8, 0, 999999999);
            if (retorno != "")
                retorno = "Custo inválido. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirCustoMedio(string x)
        {
            string retorno = Modelo._Util.Util.ConsistirNum(x, 8, 0, 999999999);
            if (retorno != "")
                retorno = "Custo médio inválido. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirSaldoNaData(string x)
        {
            string retorno = Modelo._Util.Util.ConsistirNum(x, 8);
            if (retorno != "")
                retorno = "Saldo na data inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Reads the product; a product that cannot be read gives one message and no lot check.
        /// When its Lote flag is S, the lot must exist for that product in ProdutoLoteDAL; when the
        /// flag is N, the lot code must be empty; any other flag value passes without a lot check.
        /// For example, a product flagged N sent with lot L1 gets the not-lot-controlled message.
        /// </summary>
        public static string ConsistirLote(string codProduto, string codLote)
        {
            string retorno = "";
            Produto produto = new Produto();
            produto.Codigo = codProduto;
            // ProdutoDAL.Ler follows the same convention as Ler here: an empty string means the
            // product was found.
            retorno = Cadastro.ProdutoDAL.Ler(produto);
            if (retorno != "")
            {
                retorno = "Código de produto do lote inválido. " + codProduto + Environment.NewLine;
            }
            else
            {
                if (produto.Lote.Equals("S"))
                {
                    if (!Cadastro.ProdutoLoteDAL.Existe(codProduto, codLote))
                        retorno = "Lote " + codLote.Trim() + " do produto " + codProduto.Trim() + " inválido." + Environment.NewLine;
                }
                if (produto.Lote.Equals("N"))
                {
                    if (codLote != "")
                        retorno = "Lote informado" + codLote.Trim() + " para o produto " + codProduto.Trim() + " que não tem controle de lote." + Environment.NewLine;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Overload that also takes the product. The quantity is checked first with bounds 0 and
        /// 999999999 and, if it fails, the method returns at once without reading the product, so
        /// at most one message comes back.
        /// </summary>
        public static string ConsistirContagem(string codProduto, string qColetada)
        {
            string retorno = "";
            retorno = Modelo._Util.Util.ConsistirNum(qColetada, 8, 0, 999999999);
            if (retorno != "")
            {
                retorno = "Quantidade coletada inválida. " + qColetada + Environment.NewLine;
                return retorno;
            }

            Produto produto = new Produto();
            produto.Codigo = codProduto;
            retorno = Cadastro.ProdutoDAL.Ler(produto);
            if (retorno != "")
            {
                retorno = "Código de produto inválido. " + codProduto + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Turns a counted balance into stock movements and closes it. After validation it opens a
        /// transaction, reloads the balance when Tipo is N, requires series BAL, and builds an
        /// entry document (Fato EIN) and an exit document (Fato SIN). It then adds one line per
        /// product whose branch stock differs from the count, saves the documents that got lines
        /// through MVDAL.Incluir, and sets today's date and Status F through Alterar. Returns
        /// Alterar's result, an empty string on success; every failure throws.
        /// </summary>
        public static string AplicacaoNormal(Balanco balanco)
        {
            string retorno = "";
            retorno = Consistir(balanco);
            if (retorno != "")
            {
                throw new Exception("BalancoDAL - Erros detectados.\n" + retorno);
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction sqlTransaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = sqlTransaction;
                        // With Tipo N the items come from the table, not from the caller: Ler
                        // clears Itens and refills them, and a missing balance throws. The earlier
                        // Consistir call validated the caller's items, not these.
                        if (balanco.Tipo == "N")
                        {
                            retorno = Ler(balanco);
                            if (retorno != "")
                                throw new Exception("BalancoDAL - Aplicação solicitado para balanço inexistente.\n" + retorno);
                        }
                        SerieNota serieAcerto = new SerieNota();
                        serieAcerto.Codigo = "BAL";
                        // Only the existence of series BAL is checked; the SerieNota object keeps
                        // just its code and is not filled from the table.
                        if (!Cadastro.SerieNotaDAL.Existe("BAL"))
                            throw new Exception("BalancoDAL - Para a aplicação do balanço é necessária a série 'BAL' cadastrada.\n" + retorno);

                        MV notaEntrada = new MV();
                        notaEntrada.Fato = "EIN";
                        notaEntrada.Filial.Codigo = balanco.CodFilial;
                        notaEntrada.Observacao = "Balanço " + balanco.Numero.ToString() + " aplicado em " + DateTime.Now.ToLongDateString();
                        notaEntrada.Serie = serieAcerto;
                        Cadastro.MVDAL.GetProximoNumero(notaEntrada);
                        notaEntrada.DataEmissao = DateTime.Now;
                        notaEntrada.DataEntSai = DateTime.Now;
                        notaEntrada.Destinacao = "C";
                        // The cost centre is read only to build the document's agent; the code
                        // stored on the document comes straight from balanco.CodCCusto.
                        CCusto ccusto = new CCusto();
                        ccusto.Codigo = balanco.CodCCusto;
                        Cadastro.CCustoDAL.Ler(ccusto);
                        notaEntrada.CodCCusto = balanco.CodCCusto;
#pragma warning disable CS0618 // Type or member is obsolete
                        notaEntrada.Agente = new Agente(ccusto);
#pragma warning restore CS0618 // Type or member is obsolete
                        notaEntrada.Operacao = balanco.OperacaoEntrada;
                        // Nature and payment condition come from the Generico settings and are the
                        // same for every balance.
                        notaEntrada.Natureza.Id = Generico.NaturezaEntrada;
                        notaEntrada.CPG.Codigo = Generico.CPG;

                        MV notaSaida = new MV();
                        notaSaida.Fato = "SIN";
                        notaSaida.Filial.Codigo = balanco.CodFilial;
                        notaSaida.Observacao = "Balanço " + balanco.Numero.ToString() + " aplicado em " + DateTime.Now.ToLongDateString();
                        notaSaida.Serie = serieAcerto;
                        // The exit document is numbered right after the entry one, so entry 120
                        // makes exit 121; it is not numbered through GetProximoNumero.
                        notaSaida.Numero = notaEntrada.Numero + 1;
                        notaSaida.DataEntSai = DateTime.Now;
                        notaSaida.Destinacao = "C";
                        CCusto ccustoSaida = new CCusto();
                        ccustoSaida.Codigo = balanco.CodCCusto;
                        Cadastro.CCustoDAL.Ler(ccustoSaida);
                        notaSaida.CodCCusto = balanco.CodCCusto;
#pragma warning disable CS0618 // Type or member is obsolete
                        notaSaida.Agente = new Agente(ccustoSaida);
#pragma warning restore CS0618 // Type or member is obsolete
                        notaSaida.Operacao = balanco.OperacaoSaida;
                        notaSaida.Natureza.Id = Generico.NaturezaSaida;
                        notaSaida.CPG.Codigo = Generico.CPG;

                        // Each counted item yields at most one line. The product is skipped when
                        // it cannot be read, is not stockable, or has grade or serial control.
                        foreach (ContagemItem item in balanco.Itens)
                        {
                            Produto produto = new Produto();
                            produto.Codigo = item.CodProduto;
                            retorno = Cadastro.ProdutoDAL.Ler(produto);
                            if (retorno != "")
                                continue;
                            if (produto.Estocavel != "S")
                                continue;
                            if (produto.Grade == "S")
                                continue;
                            if (produto.Serie == "S")
                                continue;
                            // AgregarSaldos receives this transaction's command; the loop below
                            // then reads produto.ProdutosFiliais for branch stock and costs.
                            Cadastro.ProdutoDAL.AgregarSaldos(produto, command);
                            foreach (ProdutoFilial prodfilial in produto.ProdutosFiliais)
                            {
                                // Only the entry for the balance's own branch is compared with the
                                // count.
                                if (prodfilial.CodFilial != balanco.CodFilial)
                                    continue;
                                // No line is made when the count already equals branch stock, as
                                // with items seeded by Preenchimento and left untouched, and none
                                // is made for a negative count.
                                if (prodfilial.Saldo == item.Contagem)
                                    continue;
                                if (item.Contagem < 0)
                                    continue;
                                MVItem mvitem = new MVItem();
                                mvitem.Produto = produto;
                                mvitem.CodSecundario = item.CodProduto;
                                mvitem.Nome = produto.Nome;
                                // The unit value is the item's average cost, forced to 1 when it
                                // is zero or negative.
                                mvitem.VrUnit = item.CustoMedio;
                                if (mvitem.VrUnit <= 0)
                                    mvitem.VrUnit = 1;
                                mvitem.PrecoUnitTabela = item.CustoMedio;
                                mvitem.PrecoUnitTabelaMax = item.CustoMedio;
                                mvitem.PrecoUnitTabelaMin = item.CustoMedio;
                                // Custo first gets the item's average cost and is then replaced by
                                // the branch cost, so only the branch value remains.
                                mvitem.Custo = item.CustoMedio;
                                mvitem.CustoMedioAtual = prodfilial.CustoMedio;
                                mvitem.CustoMedioAnterior = prodfilial.CustoMedio;
                                mvitem.Custo = prodfilial.Custo;
                                // Stock above the count means goods are missing, so the line goes
                                // on the exit document. Example: stock 10, count 7 and average
                                // cost 2.345 give quantity 3 and value Truncate(3 * 2.345 * 100) /
                                // 100 = Truncate(703.5) / 100 = 7.03, truncated rather than
                                // rounded.
                                if (prodfilial.Saldo > item.Contagem)
                                {
                                    mvitem.Quantidade = prodfilial.Saldo - item.Contagem;

                                    mvitem.QuantidadeReal = prodfilial.Saldo - item.Contagem;
                                    mvitem.Valor = decimal.Truncate(mvitem.Quantidade * mvitem.VrUnit * 100) / 100;
                                    // Weight and volume scale with the quantity and pass through
                                    // Util.Truncar with 8.
                                    mvitem.PesoBruto = Modelo._Util.Util.Truncar(produto.Peso * mvitem.QuantidadeReal, 8);
                                    mvitem.PesoLiquido = Modelo._Util.Util.Truncar(produto.Peso * mvitem.QuantidadeReal, 8);
                                    mvitem.Volume = Modelo._Util.Util.Truncar(produto.Volume * mvitem.QuantidadeReal, 8);
                                    mvitem.CFOP = balanco.CFOPSaida;
                                    notaSaida.Itens.Add(mvitem);
                                    notaSaida.Valor += mvitem.Valor;
                                }
                                // Stock below the count means a surplus, so the line goes on the
                                // entry document with quantity count minus stock; stock 4 and
                                // count 9 give 5. Only one of the two branches can run for a given
                                // line.
                                if (prodfilial.Saldo < item.Contagem)
                                {
                                    mvitem.Quantidade = item.Contagem - prodfilial.Saldo;
                                    mvitem.QuantidadeReal = item.Contagem - prodfilial.Saldo;
                                    mvitem.Valor = decimal.Truncate(mvitem.Quantidade * mvitem.VrUnit * 100) / 100;
                                    mvitem.PesoBruto = Modelo._Util.Util.Truncar(produto.Peso * mvitem.QuantidadeReal, 8);
                                    mvitem.PesoLiquido = Modelo._Util.Util.Truncar(produto.Peso * mvitem.QuantidadeReal, 8);
                                    mvitem.Volume = Modelo._Util.Util.Truncar(produto.Volume * mvitem.QuantidadeReal, 8);
                                    mvitem.CFOP = balanco.CFOPEntrada;
                                    notaEntrada.Itens.Add(mvitem);
                                    notaEntrada.Valor += mvitem.Valor;
                                }
                            }
                        }
                        // A document joins the list only if it got a line, so a count that matches
                        // stock everywhere passes an empty list to MVDAL.Incluir.
                        try {
                            List<MV> nM = new List<MV>();
                            if (notaEntrada.Itens.Count > 0)
                            {
                                // Document totals are truncated to cents, so 15.679 becomes 15.67.
                                notaEntrada.Valor = decimal.Truncate(notaEntrada.Valor * 100) / 100;
                                nM.Add(notaEntrada);
                            }
                            if (notaSaida.Itens.Count > 0)
                            {
                                notaSaida.Valor = decimal.Truncate(notaSaida.Valor * 100) / 100;
                                nM.Add(notaSaida);
                            }
                            Cadastro.MVDAL.Incluir(nM);
                            // Only after the documents are saved does the balance get today's
                            // date, without time, and status F. Alterar validates again and runs
                            // on its own connection and transaction.
                            balanco.DataAplicacao = DateTime.Now.Date;
                            balanco.Status = "F";
                            retorno = Alterar(balanco);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("BalancoDAL - Falha na  aplicação do balanço. \n" + ex.Message);
                        }
                        // Committed last, after the documents and the header update; the log entry
                        // is written after that.
                        sqlTransaction.Commit();
                        Cadastro.LoggDAL.Incluir("Balanco", balanco.Numero.ToString(), "ALTE", "Aplicação do balanço");
                        return retorno;
                    }
                }
            }
        }

        /// <summary>
        /// Rebalances the lots of one lot-controlled product without changing its total stock. The
        /// product is taken from the first item only, and it must be readable, stockable and
        /// flagged for lots. One line covering the product's whole stock goes on both documents,
        /// and the lot differences are attached to them: lots counted above their collected balance
        /// go on the entry document, lots counted below go on the exit one. The method opens no
        /// connection of its own and returns the empty string from the series and product reads, or
        /// throws.
        /// </summary>
        public static string AplicacaoLote(Balanco balanco)
        {
            string retorno = "";
            try {
                retorno = Consistir(balanco);
                if (retorno != "")
                    throw new Exception("BalancoDAL - Erros detectados.\n" + retorno);
                // An empty list is rejected here, which also keeps the Itens[0] access below in
                // range.
                if (balanco.Itens.Count < 1)
                    throw new Exception("BalancoDAL - Balanço sem itens para acerto." + retorno);
                SerieNota serieAcerto = new SerieNota();
                serieAcerto.Codigo = "BAL";
                // Unlike AplicacaoNormal, the series is read into serieAcerto, so both documents
                // carry its stored data.
                retorno = Cadastro.SerieNotaDAL.Ler(serieAcerto);
                if (retorno != "")
                    throw new Exception("BalancoDAL - Para a aplicação do balanço é necessária a série 'BAL' cadastrada.\n" + retorno);
                Produto produto = new Produto();
                produto.Codigo = balanco.Itens[0].CodProduto;
                retorno = Cadastro.ProdutoDAL.Ler(produto);
                // Any of the three conditions gives the same message, followed by the read error
                // when there is one.
                if (retorno != "" || produto.Estocavel != "S" || produto.Lote != "S")
                {
                    throw new Exception("BalancoDAL - Produto inadequado a este tipo de balanço.\n" + retorno);
                }
                decimal Total = 0;
                foreach (ContagemItem item in balanco.Itens)
                {
                    Total += item.Contagem;
                }
                // The counts across all lots must add up to the product's total stock, for example
                // lots counted 4 and 6 against stock 10, so the adjustment only moves quantity
                // between lots.
                if (produto.Saldo != Total)
                {
                    throw new Exception("BalancoDAL - Soma dos saldos dos lotes diferente do saldo do produto.");
                }

                MV notaEntrada = new MV();
                notaEntrada.Fato = "EIN";
                notaEntrada.Filial.Codigo = balanco.CodFilial;
                notaEntrada.Observacao = "Ajuste de lote do produto " + produto.Codigo.Trim() + " " + produto.Nome.Trim() + " aplicado em " + DateTime.Now.ToLongDateString();
                notaEntrada.Serie = serieAcerto;
                notaEntrada.Destinacao = "C";
                CCusto ccusto = new CCusto();
                ccusto.Codigo = balanco.CodCCusto;
                Cadastro.CCustoDAL.Ler(ccusto);
                notaEntrada.Agente = new Agente(ccusto);
                notaEntrada.Operacao = balanco.OperacaoEntrada;
                notaEntrada.Natureza.Id = Generico.NaturezaEntrada;
                MV notaSaida = new MV();
                notaSaida.Fato = "SIN";
                notaSaida.Filial.Codigo = balanco.CodFilial;
                notaSaida.Observacao = "Ajuste de lote do produto " + produto.Codigo.Trim() + " " + produto.Nome.Trim() + " aplicado em " + DateTime.Now.ToLongDateString();
                notaSaida.Serie = serieAcerto;
                notaSaida.Destinacao = "C";
                CCusto ccustoSaida = new CCusto();
                ccustoSaida.Codigo = balanco.CodCCusto;
                Cadastro.CCustoDAL.Ler(ccustoSaida);
                notaSaida.Agente = new Agente(ccustoSaida);
                notaSaida.Operacao = balanco.OperacaoSaida;
                notaSaida.Natureza.Id = Generico.NaturezaSaida;
                MVItem mvitem = new MVItem();
                mvitem.Produto = produto;
                mvitem.CodSecundario = mvitem.Produto.Codigo;
                mvitem.Nome = produto.Nome;
                mvitem.VrUnit = produto.CustoMedio;
                // The average cost is truncated to four decimals: 1.23456 gives Truncate(12345.6)
                // / 10000 = 1.2345.
                mvitem.VrUnit = decimal.Truncate(mvitem.VrUnit * 10000) / 10000;
                mvitem.PrecoUnitTabela = mvitem.VrUnit;
                mvitem.PrecoUnitTabelaMax = mvitem.VrUnit;
                mvitem.PrecoUnitTabelaMin = mvitem.VrUnit;
                mvitem.Custo = mvitem.VrUnit;
                mvitem.CustoMedioAtual = produto.CustoMedio;
                mvitem.CustoMedioAnterior = produto.CustoMedio;
                mvitem.Custo = produto.Custo;
                // The line quantity is the product's whole stock, not a lot difference; the lot
                // entries added below carry the differences.
                mvitem.Quantidade = produto.Saldo;
                mvitem.QuantidadeReal = produto.Saldo;
                mvitem.Valor = decimal.Truncate(mvitem.Quantidade * mvitem.VrUnit * 100) / 100;

                // Unlike AplicacaoNormal, weight and volume are not truncated here.
                mvitem.PesoBruto = produto.Peso * mvitem.QuantidadeReal;
                mvitem.PesoLiquido = produto.Peso * mvitem.QuantidadeReal;
                mvitem.Volume = produto.Volume * mvitem.QuantidadeReal;
                // Each document carries its own copy of the line, with its own CFOP and lots.
                notaSaida.Itens.Add(mvitem);
                notaSaida.Valor += mvitem.Valor;
                notaEntrada.Itens.Add(mvitem.Copia());
                notaEntrada.Valor += mvitem.Valor;
                // Both lot lists start empty before the lot differences are handed out.
                notaEntrada.Itens[0].Lotes = new List<MVLote>();
                notaSaida.Itens[0].Lotes.Clear();
                notaEntrada.Itens[0].CFOP = balanco.CFOPEntrada;
                notaSaida.Itens[0].CFOP = balanco.CFOPSaida;
                // k and j count the lots given to the entry and exit documents; a document is
                // saved only when its counter is above zero.
                int k = 0;
                int j = 0;
                foreach (ContagemItem item in balanco.Itens)
                {
                    // A lot whose count equals its collected balance adds nothing. Example: lot A
                    // collected 5 and counted 3 gives an exit lot of 2; lot B collected 5 and
                    // counted 7 gives an entry lot of 2; the totals still match.
                    if (item.SaldoNaColeta == item.Contagem)
                        continue;
                    MVLote lote = new MVLote();
                    lote.CodLote = item.CodLote;
                    // Every lot points at item sequence 0, the only line on each document.
                    lote.SeqItem = 0;
                    lote.VaiParaNFe = "S";
                    if (item.Contagem > item.SaldoNaColeta)
                    {
                        lote.Quantidade = item.Contagem - item.SaldoNaColeta;
                        notaEntrada.Itens[0].Lotes.Add(lote);
                        k++;
                    }
                    else
                    {
                        lote.Quantidade = item.SaldoNaColeta - item.Contagem;
                        notaSaida.Itens[0].Lotes.Add(lote);
                        j++;
                    }
                }
                try {
                    List<MV> nM = new List<MV>();
                    if (k>0)
                    {
                        // Totals are truncated to cents; each document's total is the value of its
                        // single line.
                        notaEntrada.Valor = decimal.Truncate(notaEntrada.Valor *100 )/100;
                        nM.Add(notaEntrada);
                    }
                    if (j > 0)
                    {
                        notaSaida.Valor = decimal.Truncate(notaSaida.Valor * 100) / 100;
                        nM.Add(notaSaida);
                    }
                    // Both documents are saved in one call; when no lot changed, the list passed
                    // is empty.
                    Cadastro.MVDAL.Incluir(nM);
                }
                catch (Exception ex)
                {
                    throw new Exception("BalancoDAL - Falha na gravação de ajuste de lote. \n" + ex.Message);
                }
                // Logged under the product code rather than a balance number, since this path
                // writes no Balancos row.
                Cadastro.LoggDAL.Incluir("Balanco", produto.Codigo.Trim() , "ALTE", "Aplicação de ajuste de lotes");
            }
            catch (Exception ex)
            {
                // Inner failures are wrapped twice, so a save error reads as the lot-adjustment
                // failure, then the gravação message, then the original text.
                throw new Exception("BalancoDAL - Falha na aplicação de ajuste de lote. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Fills balanco.Itens with one item per active, stockable product in the category range
        /// that has no lot, serial or grade control and has a stock row at the balance's branch.
        /// Current stock becomes both the count and the collected balance. It proceeds only when
        /// Ler reports that no balance with this number exists, and Ler leaves Itens empty in that
        /// case. Nothing is written to the database here.
        /// </summary>
        public static void Preenchimento(Balanco balanco)
        {
            string retorno = "";
            string sql = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                // Ler runs outside the try, so its own exceptions are not prefixed again; a
                // balance that already exists throws.
                retorno = Ler(balanco);
                if (retorno == "")
                {
                    throw new Exception("BalancoDAL - Preenchimento solicitado para balanço pré existente.\n" + retorno);
                }

                try
                {
                    sql += " select ";
                    sql += " Produtos.Codigo as CodProduto, ";
                    sql += " Produtos.Nome as NomeProduto, ";
                    sql += " ProdutosFiliais.Saldo as Saldo, ";
                    sql += " ProdutosFiliais.Custo as Custo, ";
                    sql += " ProdutosFiliais.CustoMedio as CustoMedio, ";
                    sql += " ProdutosFiliais.Saldo as SaldoNaDataColeta ";
                    // Implicit join of Produtos with ProdutosFiliais for the requested branch, so
                    // products without a stock row there are left out; between includes both ends
                    // of the category range.
                    sql += " from Produtos, ProdutosFiliais ";
                    sql += "   where Produtos.Categoria between @CategoriaInicial and @CategoriaFinal ";
                    // Products that already have a collection row under this number are left out.
                    sql += "     and Produtos.Codigo not in (select Produto from BalancosColetas where Balanco = @Balanco) ";
                    sql += "     and Produtos.Lote = 'N' ";
                    sql += "     and Produtos.Serie = 'N' ";
                    sql += "     and Produtos.Grade = 'N' ";
                    sql += "     and Produtos.Estocavel = 'S' ";
                    sql += "     and Produtos.Status = 'A' ";
                    sql += "     and Produtos.Natureza = 'M' ";
                    sql += "     and ProdutosFiliais.Produto = Produtos.Codigo ";
                    sql += "     and ProdutosFiliais.Filial = @Filial ";
                    // A blank list is stored back on the balance as *, which means no extra
                    // filter. Any other list adds a clause on Produtos.Categoria built by
                    // UtilPersistencia.GetWhere.
                    if (balanco.CategoriasLista.Trim() == "")
                    {
                        balanco.CategoriasLista = "*";
                    }
                    if (balanco.CategoriasLista.Trim() != "*")
                    {
                        sql += Persistencia._Util.UtilPersistencia.GetWhere("Produtos.Categoria", balanco.CategoriasLista);
                    }
                    command.CommandText = sql;
                    // The category bounds are trimmed before the comparison.
                    command.Parameters.Add(new SqlParameter("@CategoriaInicial", balanco.CategoriaInicial.Trim()));
                    command.Parameters.Add(new SqlParameter("@CategoriaFinal", balanco.CategoriaFinal.Trim()));
                    command.Parameters.Add(new SqlParameter("@Balanco", balanco.Numero));
                    command.Parameters.Add(new SqlParameter("@Filial", balanco.CodFilial));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ContagemItem item = new ContagemItem();
                            item.CodProduto = reader["CodProduto"].ToString().Trim();
                            item.NomeProduto = reader["NomeProduto"].ToString().Trim();
                            // The count starts equal to current stock, so an item nobody recounts
                            // produces no movement when AplicacaoNormal applies the balance.
                            item.Contagem = decimal.Parse(reader["Saldo"].ToString());
                            item.Recontagem = 0;
                            item.Custo = decimal.Parse(reader["Custo"].ToString());
                            item.CustoMedio = decimal.Parse(reader["CustoMedio"].ToString());
                            item.SaldoNaColeta = decimal.Parse(reader["SaldoNaDataColeta"].ToString());
                            balanco.Itens.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only errors from the query and the parsing get this prefix; the connection
                    // opening and the Ler check happen outside the try.
                    throw new Exception("BalancoDAL - Falha na leitura de produtos para preenchimento de balanço. \n" + ex.Message);
                }
            }
        }
    }
}
