/*
 * Writes product changes to SQL Server: the four sale prices, the bill of materials, branch and
 * cost-center balances, a single price column, and the stock and cost effects of an invoice (MV)
 * together with the customer's purchase counters. Several operations come in pairs: one opens its
 * own connection and transaction, validates, and calls an overload that takes an SqlCommand
 * already enlisted in a transaction, so callers can combine many updates in one unit of work.
 * Atualizar is the heaviest path: for each invoice item it derives a signed quantity and a
 * weighted average cost, mutates the in-memory Produto and ProdutoFilial, and pushes the result
 * through AlterarSaldo and the lot, grade, serial and cost-center DALs. Failures are usually
 * logged through LoggDAL and rethrown with a "ProdutoDAL - ..." prefix, so nested calls produce
 * stacked messages.
 */
using System;
using Modelo.Cadastro;
using Modelo._Util;
using Modelo.Configuracao;
using Modelo.Fiscal;
using Microsoft.Data.SqlClient;
using Persistencia.Fiscal;
using Persistencia.Financeiro;
using Persistencia.Cadastro;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : Persistencia.Base.PersistenciaBase<Modelo.Cadastro.Produto>
    {
        /// <summary>
        /// Standalone price update: validates, then runs the command-based overload inside its own
        /// transaction and logs an "ALTE" entry only after the commit succeeds. Because any
        /// validation text causes a throw, the value returned on success is always the empty
        /// string.
        /// </summary>
        public static String AtualizarPrecos(Produto produto)
        {
            String erro = "";
            try
            {
                // Each of the four sale prices goes through ConsistirPrecoVenda1 as text; the
                // messages are simply concatenated, so several invalid prices yield one combined
                // message.
                erro += ConsistirPrecoVenda1(produto.PrecoVenda1.ToString());
                erro += ConsistirPrecoVenda1(produto.PrecoVenda2.ToString());
                erro += ConsistirPrecoVenda1(produto.PrecoVenda3.ToString());
                erro += ConsistirPrecoVenda1(produto.PrecoVenda4.ToString());

                if (erro != "")
                {
                    // Thrown inside the try, so the caller sees the validation text wrapped in the
                    // "Falha ampla" prefix below.
                    throw new Exception(erro);
                }

                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();

                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            // The overload reuses this command; if it throws, Commit is never
                            // reached and disposing the uncommitted SqlTransaction rolls the
                            // update back.
                            AtualizarPrecos(produto, command);
                            transaction.Commit();

                            LoggDAL.Incluir("Produto", produto.Codigo, "ALTE", "Atualização de preços");

                        }
                    }
                }
            }
            catch (Exception erro1)
            {
                // When the inner overload failed, its own "ProdutoDAL - Falha na atualização"
                // message is nested inside this one, giving two prefixes before the original text.
                throw new Exception("ProdutoDAL - Falha ampla na atualização de preços de produto. \n" + erro1.Message);
            }

            return erro;
           

        }
        /// <summary>
        /// Transactional core of the price update: repeats the price validation so it is safe to
        /// call directly with a caller's command, checks the product exists, then issues one UPDATE
        /// of PrecoVenda1..4 keyed by Codigo. The caller owns the connection, the transaction and
        /// the commit.
        /// </summary>
        public static String AtualizarPrecos(Produto produto, SqlCommand command)
        {
            String erro = "";
            try
            {
                erro += ConsistirPrecoVenda1(produto.PrecoVenda1.ToString());
                erro += ConsistirPrecoVenda1(produto.PrecoVenda2.ToString());
                erro += ConsistirPrecoVenda1(produto.PrecoVenda3.ToString());
                erro += ConsistirPrecoVenda1(produto.PrecoVenda4.ToString());

                if (erro != "")
                {
                    throw new Exception(erro);
                }

                // Existe runs on the same command, so it sees uncommitted rows of the caller's
                // transaction; a missing product is turned into an exception instead of an UPDATE
                // that touches zero rows.
                if (Existe(produto.Codigo, command) == false)
                {
                    throw new Exception("Não existe o produto.");
                }


                String instr = " update Produtos set \r\n" +
                               "    PrecoVenda1 = @PrecoVenda1, \r\n" +
                               "    PrecoVenda2 = @PrecoVenda2, \r\n" +
                               "    PrecoVenda3 = @PrecoVenda3, \r\n" +
                               "    PrecoVenda4 = @PrecoVenda4\r\n" +
                               "where Codigo = @Codigo ";


                command.CommandText = instr;
                // Parametrizar must bind every parameter the statement names (@PrecoVenda1..4 and
                // @Codigo) from produto; CommandText is set first so the statement and its
                // parameters match when executed.
                Parametrizar(command, produto);

                command.ExecuteNonQuery();


            }
            catch (Exception erro1)
            {
                // The failure is logged with the product code before rethrowing; the log call uses
                // its own path, not this command.
                LoggDAL.Incluir("Produto", produto.Codigo, "FALHA", "Falha na alteração: " + erro1.Message);
                throw new Exception("ProdutoDAL - Falha na atualização de preços de produto. \n" + erro1.Message);
            }
            
            return erro;
        }

        /// <summary>
        /// Replaces a product's bill of materials inside one transaction. Every component is
        /// validated first and all problems are gathered into one message; only when none are found
        /// does the delete-and-reinsert overload run, followed by commit and an "ALTE" log entry on
        /// ProdutoComposicao. Errors here are not logged, only thrown.
        /// </summary>
        public static String AtualizacaoComponentes(Produto produto)
        {
            String erro = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;

                        for (int i = 0; i < produto.Componentes.Count; i++)
                        {
                            // Checks that the component code exists as a product, using the
                            // transaction's command; the messages are appended without separators.
                            if (Existe(produto.Componentes[i].CodComponente, command) == false)
                                erro = erro + "Não existe " + produto.Componentes[i].CodComponente;

                            // Both Quantidade and Batelada use the same quantity rule; IndicePerda
                            // has its own check.
                            erro += ConsistirQuantidade(produto.Componentes[i].Quantidade.ToString());
                            erro += ConsistirQuantidade(produto.Componentes[i].Batelada.ToString());
                            erro += ConsistirIndicePerda(produto.Componentes[i].IndicePerda.ToString());

                            // Counts how many entries share component i's code, including i
                            // itself, so a count above one means a repeat. With components A, B, A
                            // the check fires at i=0 and again at i=2, so the duplicate message
                            // appears once per occurrence.
                            int cont = 0;
                            for (int j = 0; j < produto.Componentes.Count; j++)
                            {
                                String s = produto.Componentes[j].CodComponente;
                                if (produto.Componentes[i].CodComponente.Equals(produto.Componentes[j].CodComponente))
                                    cont++;
                            }
                            if (cont > 1)
                                erro = erro + "Duplicidade de componente " + produto.Componentes[i].CodComponente;

                            // A product may not list itself as a component; comparison is exact,
                            // so codes differing only by padding or case are not caught here.
                            if (produto.Componentes[i].CodComponente.Equals(produto.Codigo))
                                erro += "Componente inválido - Igual ao principal ";
                        }

                        if (erro != "")
                        {
                            // Thrown before any delete runs, so a rejected list leaves the stored
                            // composition untouched and the transaction uncommitted.
                            throw new Exception("ProdutoDAL - Erro detectado nos componentes. \n" + erro);
                        }

                        AtualizacaoComponentes(produto, command);
                        transaction.Commit();

                        LoggDAL.Incluir("ProdutoComposicao", produto.Codigo, "ALTE", "");
                    }
                }
            }

            // Success always returns the empty string; every problem is reported by exception.
            return "";

        }

        /// <summary>
        /// Rewrites the composition on the caller's command: deletes every ProdutosComposicoes row
        /// for the product, then inserts one row per entry of produto.Componentes. This is replace
        /// semantics, so an empty list leaves the product with no components, and no validation
        /// happens here.
        /// </summary>
        public static String AtualizacaoComponentes(Produto produto, SqlCommand command)
        {


            try
            {
                String instr = "";

                command.CommandText = " delete from ProdutosComposicoes where Produto = @Codigo ";
                // The command may carry parameters from an earlier statement, so they are cleared
                // before each new CommandText is executed.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                command.ExecuteNonQuery();

                // Each insert reuses the same command; order of insertion follows the list order.
                foreach (ProdutoComposicao pc in produto.Componentes)
                {
                    instr = "";
                    #region Monta Instrucao
                    instr += " insert into ProdutosComposicoes ( ";
                    instr += " Produto, ";
                    instr += " Componente, ";
                    instr += " Quantidade, ";
                    instr += " Batelada, ";
                    instr += " IndicePerda ";
                    instr += " ) values ( ";
                    instr += "  @Produto, ";
                    instr += "  @Componente, ";
                    instr += "  @Quantidade, ";
                    instr += "  @Batelada, ";
                    instr += " @IndicePerda ";
                    instr += "  ) ";
                    #endregion

                    command.CommandText = instr;
                    // Clearing per iteration is required because every insert adds the same
                    // parameter names; without it a second iteration would add duplicate names.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo));
                    command.Parameters.Add(new SqlParameter("@Componente", pc.CodComponente));
                    command.Parameters.Add(new SqlParameter("@Quantidade", pc.Quantidade));
                    command.Parameters.Add(new SqlParameter("@Batelada", pc.Batelada));
                    command.Parameters.Add(new SqlParameter("@IndicePerda", pc.IndicePerda));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception erro)
            {
                // Any failure aborts the loop part way; rollback is left to whoever owns the
                // transaction.
                throw new Exception("ProdutoDAL - Falha na atualização de componentes de produto. \n" + erro.Message);
            }

            return "";


        }

        public static String AtualizacaoTributacao(Produto produto, SqlCommand command)
        {


            String erro = "";
           

            return erro;


        }

        /// <summary>
        /// Applies AlterarSaldo in a dedicated transaction and returns its text. If AlterarSaldo
        /// throws, Commit is skipped and disposing the SqlTransaction rolls back both updates.
        /// </summary>
        public static String AlterarProdutoFilial(String fato, ProdutoFilial produtoFilial)
        {

            String erro = "";
            
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;

                        erro = AlterarSaldo(fato, produtoFilial, command);

                        transaction.Commit();

                        return erro;
                    }
                }
            }
        }

        /// <summary>
        /// Persists a branch balance and keeps the product row in step with it, on the caller's
        /// command. fato starting with "E" marks an entry: cost fields are written as well as
        /// Saldo. Any other fato writes Saldo only. Three statements run in order: the
        /// ProdutosFiliais row, then Produtos with Saldo recomputed as the sum over branches, then,
        /// for entries, Produtos.CustoMedio recomputed from the branches.
        /// </summary>
        public static String AlterarSaldo(String fato, ProdutoFilial produtoFilial, SqlCommand command)
        {
            String erro = "";
            String instr = "";
            try
            {
                #region Monta instrucao produtosfiliais
                if (fato.StartsWith("E"))
                {
                    instr += " update ProdutosFiliais set ";
                    instr += " Custo = @Custo, ";
                    instr += " UltPrecoEntrada = @UltPrecoEntrada, ";
                    instr += " CustoVenda = @CustoVenda, ";
                    // CustoMedio is only stored on the branch when the new balance is positive; at
                    // zero or negative balance the branch keeps its previous average cost.
                    if (produtoFilial.Saldo > 0)
                    {
                        instr += " CustoMedio = @CustoMedio, ";
                    }
                    instr += " Saldo = @Saldo ";
                    instr += " where Produto = @Produto ";
                    instr += "  and Filial   = @Filial ";
                }
                else
                {
                    instr += " update ProdutosFiliais set ";
                    instr += " Saldo = @Saldo ";
                    instr += " where Produto = @Produto ";
                    instr += "  and Filial   = @Filial ";
                }
                #endregion

                command.CommandText = instr;
                command.Parameters.Clear();
                // All five value parameters are bound whatever fato is, and monetary and quantity
                // values are truncated to 8 decimals before they are sent.
                command.Parameters.Add(new SqlParameter("@Produto", produtoFilial.CodProduto));
                command.Parameters.Add(new SqlParameter("@Filial", produtoFilial.CodFilial));
                command.Parameters.Add(new SqlParameter("@Custo", Modelo._Util.Util.Truncar(produtoFilial.Custo, 8)));
                command.Parameters.Add(new SqlParameter("@UltPrecoEntrada", Modelo._Util.Util.Truncar(produtoFilial.UltPrecoEntrada, 8)));
                command.Parameters.Add(new SqlParameter("@CustoVenda", Modelo._Util.Util.Truncar(produtoFilial.CustoVenda, 8)));
                command.Parameters.Add(new SqlParameter("@CustoMedio", Modelo._Util.Util.Truncar(produtoFilial.CustoMedio, 8)));
                command.Parameters.Add(new SqlParameter("@Saldo", Modelo._Util.Util.Truncar(produtoFilial.Saldo, 8)));
                command.ExecuteNonQuery();

                #region Monta instrucao produtos
                instr = "";
                if (fato.StartsWith("E"))
                {
                    instr += " update Produtos set ";
                    instr += " Custo = @Custo, ";
                    instr += " UltPrecoEntrada = @UltPrecoEntrada, ";
                    instr += " CustoVenda = @CustoVenda, ";
                    // Product Saldo is not taken from the object but rebuilt as the sum of all
                    // branch rows, which already include the update just executed; a product with
                    // no branch rows gets 0.
                    instr += " Saldo = coalesce((select sum(Saldo) from ProdutosFiliais pf where pf.Produto = @Produto), 0) ";
                    instr += " where Codigo = @Produto ";
                }

                if (fato.StartsWith("E") == false)
                {
                    instr += " update Produtos set ";
                    // Non-entry path updates only the aggregated Saldo; the cost parameters bound
                    // below are not referenced by this statement.
                    instr += " Saldo = coalesce((select sum(Saldo) from ProdutosFiliais pf where pf.Produto = @Produto), 0) ";
                    instr += " where Codigo = @Produto ";
                }
                #endregion

                command.CommandText = instr;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produtoFilial.CodProduto));
                command.Parameters.Add(new SqlParameter("@Custo", Modelo._Util.Util.Truncar(produtoFilial.Custo, 8)));
                command.Parameters.Add(new SqlParameter("@UltPrecoEntrada", Modelo._Util.Util.Truncar(produtoFilial.UltPrecoEntrada, 8)));
                command.Parameters.Add(new SqlParameter("@CustoVenda", Modelo._Util.Util.Truncar(produtoFilial.CustoVenda, 8)));
                command.ExecuteNonQuery();

                #region Atualiza o custo médio
                instr = "";
                // Runs after the Saldo aggregation so that Produtos.Saldo in the condition
                // reflects the new total.
                if (fato.StartsWith("E"))
                {




                    // Product average cost is the balance-weighted mean of branch averages.
                    // Example: branches with Saldo 10 at 5.00 and 30 at 7.00 give (50 + 210) / 40
                    // = 6.50. When Produtos.Saldo is 0 both subqueries find no rows, the sums
                    // become 0 and 1 through coalesce, and CustoMedio is set to 0.
                    instr += "update Produtos set   \r\n" +
                             "   CustoMedio = coalesce(((select coalesce(sum(pf.Saldo * pf.CustoMedio), 0)     \r\n" +
                             "                             from ProdutosFiliais pf      \r\n" +
                             "                            where pf.Produto = Produtos.Codigo     \r\n" +
                             "                              and Produtos.Saldo <> 0     \r\n" +
                             "                           ))    \r\n" +
                             "                         /    \r\n" +
                             "                         ((select coalesce(sum(pf.Saldo), 1)     \r\n" +
                             "                             from ProdutosFiliais pf      \r\n" +
                             "                            where pf.Produto = Produtos.Codigo     \r\n" +
                             "                              and Produtos.Saldo <> 0     \r\n" +
                             "                         )), 0)   \r\n" +
                             "   where Codigo = @Produto ";


                    command.CommandText = instr;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produtoFilial.CodProduto));
                    command.Parameters.Add(new SqlParameter("@Custo", Modelo._Util.Util.Truncar(produtoFilial.Custo, 8)));
                    command.Parameters.Add(new SqlParameter("@UltPrecoEntrada", Modelo._Util.Util.Truncar(produtoFilial.UltPrecoEntrada, 8)));
                    command.Parameters.Add(new SqlParameter("@CustoVenda", Modelo._Util.Util.Truncar(produtoFilial.CustoVenda, 8)));
                    command.ExecuteNonQuery();
                }
                #endregion


            }
            catch (Exception erro1)
            {
                // Logged with the product code before the wrapped exception propagates to the
                // caller, which decides whether to roll back.
                LoggDAL.Incluir("Produto", produtoFilial.CodProduto, "FALHA", "Falha na atualização de saldos em Filiais de produtos: "
                     + erro1.Message);
                throw new Exception("ProdutoDAL - Falha atualização de saldos em filiais de produtos.\n"
                     + erro1.Message);
            }
            return erro;
        }

        /// <summary>
        /// Stores one cost-center balance for a product, choosing UPDATE or INSERT by looking for
        /// the cost center in the in-memory produto.ProdutosCCustos list rather than querying the
        /// table. It opens its own connection with no transaction, so the single statement commits
        /// on its own.
        /// </summary>
        public static String AlterarSaldoCCusto(Produto produto, ProdutoCCusto produtoCCusto)
        {
            String erro = "";
            String instr = "";
            try
            {
                bool existe = false;

                #region Procura o centro
                for (int i = 0; i < produto.ProdutosCCustos.Count; i++)
                {
                    // Codes are compared after trimming both sides, so padded and unpadded codes
                    // match.
                    if (produtoCCusto.CodCCusto.Trim() == produto.ProdutosCCustos[i].CodCCusto.Trim())
                    {
                        existe = true;
                        break;
                    }
                }
                #endregion

                #region Existe atualizar
                // The list must reflect the database: a stale list can make the INSERT hit an
                // existing row or the UPDATE affect none.
                if (existe)
                {
                    instr = "update ProdutosCCustos set \r\n" +
                            "       Saldo = @Saldo \r\n" +
                            "where  Produto = @Produto \r\n" +
                            "  and  CCusto  = @CCusto ";
                }
                #endregion
                #region Nao existe inserir
                if (existe == false)
                {
                    instr = "insert into ProdutosCCustos ( \r\n" +
                            "       Produto, \r\n" +
                            "       CCusto, \r\n" +
                            "       Saldo \r\n" +
                            ") values (\r\n" +
                            "       @Produto, \r\n" +
                            "       @CCusto, \r\n" +
                            "       @Saldo \r\n" +
                            ")";
                }
                #endregion

                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();

                    using (SqlCommand command = connection.CreateCommand())
                    {
                        #region Monta instrucao
                        command.CommandText = instr;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Produto", produtoCCusto.CodProduto));
                        command.Parameters.Add(new SqlParameter("@CCusto", produtoCCusto.CodCCusto));
                        // Saldo is truncated to 8 decimals; Produto and CCusto come from
                        // produtoCCusto, not from produto.
                        command.Parameters.Add(new SqlParameter("@Saldo", Modelo._Util.Util.Truncar(produtoCCusto.Saldo, 8)));
                        #endregion
                        command.ExecuteNonQuery();
                    }

                }


            }
            catch (Exception erro1)
            {
                LoggDAL.Incluir("Produto", produtoCCusto.CodProduto, "FALHA", "Falha na atualização de saldos em centros de custo de produtos: "
                     + erro1.Message);
                throw new Exception("ProdutoDAL - Falha atualização de saldos em c de custo de produtos.\n"
                     + erro1.Message);
            }
            // Always returns the empty string on success; failures surface as exceptions after
            // logging.
            return erro;
        }

        /// <summary>
        /// Updates one sale price column chosen by a display label. Only the labels "Preço 1" to
        /// "Preço 4" map to PrecoVenda1 to PrecoVenda4; any other label returns "Preço Inválido."
        /// without touching the database or throwing.
        /// </summary>
        public static String AlterarPreco(String CodProduto, String tipoPreco, decimal preco)
        {
            try
            {
                String campo = "";
                if (tipoPreco == "Preço 1")
                    campo = "PrecoVenda1";
                else
                    if (tipoPreco == "Preço 2")
                        campo = "PrecoVenda2";
                    else
                        if (tipoPreco == "Preço 3")
                            campo = "PrecoVenda3";
                        else
                            if (tipoPreco == "Preço 4")
                                campo = "PrecoVenda4";
                            else
                                return "Preço Inválido.";

                // The column name is spliced into the SQL text, but it can only be one of the four
                // fixed names chosen above; the value and code remain parameters.
                String instr = "update Produtos set ";
                instr = instr + campo + " = @Preco ";
                instr += "where Codigo = @Codigo ";

                // Own connection, no transaction: the single UPDATE commits by itself, and a
                // non-existent code simply updates no rows.
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();

                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = instr;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Preco", preco));
                        command.Parameters.Add(new SqlParameter("@Codigo", CodProduto));
                        command.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception erro)
            {
                LoggDAL.Incluir("Produto", CodProduto, "FALHA", "Falha na atualização de preço de produtos: "
                     + erro.Message);
                throw new Exception("ProdutoDAL - Falha atualização de preço de produtos.\n"
                     + erro.Message);
            }

            // Success returns the empty string, distinguishable from the invalid-label message.
            return "";
        }

        /// <summary>
        /// Applies the stock and cost effects of every item of invoice mv on the caller's command.
        /// Per item it computes a signed quantity, sums taxes, recomputes product and branch
        /// average cost for non-cancelling operations, then updates product balance, branch balance
        /// (through AlterarSaldo), lots, grade, serials and cost center, and finally third-party
        /// stock through AtualizarTerceiros. The in-memory mvItem and mvItem.Produto are modified
        /// along the way, so callers that later save them persist these values.
        /// </summary>
        public static String Atualizar(MV mv, SqlCommand command)
        {
            String erro = "";
            try
            {

                // quantidade is the signed quantity applied to balances: positive for entries,
                // negative for exits, and flipped again for deletion or cancellation.
                decimal quantidade; //Utilizada para alterar o saldo do produto matriz
                decimal custo;
                decimal custoUnitario;
                decimal custoMedio;
                decimal precoCompra;
                decimal custoVenda;
                decimal custoMedioImplantacao;

                #region Inicializa
                quantidade = 0;
                custo = 0;
                custoUnitario = 0;
                custoMedio = 0;
                precoCompra = 0;
                custoVenda = 0;
                custoMedioImplantacao = 0;
                #endregion

                #region Intens
                foreach (MVItem mvItem in mv.Itens)
                {
                    try
                    {
                        #region Inicializa
                        // A Proporcao of 0 is replaced by 1 on the item itself, so later divisions
                        // by Proporcao cannot hit zero and the stored item keeps the corrected
                        // factor.
                        if (mvItem.Proporcao == 0)
                        {
                            mvItem.Proporcao = 1;
                        }

                        // QuantidadeReal converts the invoice quantity to stock units, e.g. 3
                        // boxes with Proporcao 12 give 36.
                        mvItem.QuantidadeReal = Modelo._Util.Util.Arredondar(mvItem.Quantidade * mvItem.Proporcao, 8);

                        quantidade = mvItem.Quantidade * mvItem.Proporcao;
                        custo = mvItem.Produto.Custo;
                        custoMedio = mvItem.Produto.CustoMedio;
                        // The last purchase price is expressed per stock unit by dividing by the
                        // conversion factor.
                        precoCompra = mvItem.Produto.UltPrecoEntrada / mvItem.Proporcao;
                        custoVenda = mvItem.Produto.CustoVenda;
                        custoMedioImplantacao = mvItem.Produto.CustoMedioImp;

                        // Sign rules: exit invert, then EXCL or CANC invert again. A normal exit
                        // of 36 becomes -36; cancelling that exit gives +36, returning the stock;
                        // cancelling an entry gives -36.
                        if (mv.Fato.StartsWith("S"))
                        {
                            quantidade = -quantidade;
                        }
                        if (mv.Crud == "EXCL" || mv.Crud == "CANC")
                        {
                            quantidade = -quantidade;
                        }
                        #endregion

                        #region Soma impostos
                        // Net tax effect on cost: credited taxes (C) reduce it, debited taxes (D)
                        // increase it, and FlagSomaNota "+" or "-" adds or subtracts the same
                        // value again. A tax can match both rules, e.g. D with "+" counts twice.
                        decimal valorImpostos = 0;
                        foreach (MVImposto mvImposto in mvItem.Impostos)
                        {
                            if (mvImposto.FlagCredDeb == "C")
                            {
                                valorImpostos -= mvImposto.Valor;
                            }

                            if (mvImposto.FlagCredDeb == "D")
                            {
                                valorImpostos += mvImposto.Valor;
                            }

                            if (mvImposto.FlagSomaNota == "+")
                                valorImpostos += mvImposto.Valor;
                            if (mvImposto.FlagSomaNota == "-")
                                valorImpostos -= mvImposto.Valor;
                        }
                        #endregion

                        #region Calcula custo medio

                        // Cost recalculation is skipped for deletions and cancellations; those
                        // only reverse quantities, leaving average cost as it is.
                        if (mv.Crud != "EXCL" && mv.Crud != "CANC")
                        {
                            // When QuantidadeReal is zero, custo stays at the product's current
                            // Custo from initialization and no unit cost is derived.
                            if (mvItem.QuantidadeReal != 0)
                            {
                                // Total cost converts the item value with mv.Razao and adds net
                                // taxes. Example: Valor 100, Razao 1, taxes 10, QuantidadeReal 11
                                // give custo 110 and custoUnitario 10.
                                custo = (mvItem.Valor * mv.Razao) + valorImpostos;
                                custoUnitario = custo / mvItem.QuantidadeReal;
                            }

                            custo = decimal.Round(custo, 8);


                            // A negative stored average is treated as 0 so it cannot reduce the
                            // new weighted average.
                            if (mvItem.Produto.CustoMedio < 0)
                            {
                                mvItem.Produto.CustoMedio = 0;
                            }

                            // Weighted average only when the resulting balance is positive;
                            // otherwise custoMedio keeps the product's prior average. Example:
                            // Saldo 20 at 8, quantidade 10, custo 110 gives (160 + 110) / 30 = 9.
                            // For a bonus item (Bonificacao "S") the cost is left out: 160 / 30 ≈
                            // 5.33.
                            if ((mvItem.Produto.Saldo + quantidade) > 0)
                            {
                                mvItem.CustoMedioAnterior = mvItem.Produto.CustoMedio;
                                if (mvItem.Bonificacao == "S")
                                {
                                    custoMedio = mvItem.Produto.CustoMedio * mvItem.Produto.Saldo / (mvItem.Produto.Saldo + quantidade);
                                }
                                else
                                {
                                    custoMedio = ((mvItem.Produto.CustoMedio * mvItem.Produto.Saldo) + custo) / (mvItem.Produto.Saldo + quantidade);
                                }
                            }
                            #region Atualiza custo
                            if (mv.Fato.StartsWith("E"))
                            {
                                // Entries classified as VENDADEV (compared trimmed and
                                // upper-cased) do not change cost fields or last purchase data;
                                // their quantities are still applied below.
                                if (mv.Operacao.Transacao.Trim().ToUpper() != "VENDADEV")
                                {
                                    mvItem.CustoMedioAnterior = mvItem.Produto.CustoMedio;
                                    mvItem.CustoMedioAtual = decimal.Round(custoMedio, 8);
                                    mvItem.Custo = decimal.Round(custoUnitario, 8);
                                    mvItem.Produto.CustoMedio = decimal.Round(custoMedio, 8);
                                    mvItem.Produto.Custo = decimal.Round(custoUnitario, 8);
                                    if (mvItem.Proporcao != 0)
                                    {
                                        // Last entry price is stored per stock unit; the guard is
                                        // redundant after the Proporcao reset above but keeps the
                                        // division safe.
                                        mvItem.Produto.UltPrecoEntrada = mvItem.VrUnit / mvItem.Proporcao;
                                    }
                                    mvItem.Produto.DataUltCompra = mv.DataEmissao;
                                }
                            }

                            // Exact match on "SAI", unlike the prefix checks elsewhere, so only
                            // that fato records the last sale date.
                            if (mv.Fato == "SAI")
                            {
                                mvItem.Produto.DataUltVenda = mv.DataEmissao;
                            }
                            #endregion

                        }
                        #endregion
                        #region Atualiza saldo em produto
                        // Product balance moves only when TipoNota is not "S", Natureza is "M" and
                        // the product is stockable; the same three-part guard is repeated for the
                        // branch balance and lots.
                        if (mv.TipoNota != "S" && mvItem.Produto.Natureza == "M" && mvItem.Produto.Estocavel == "S")
                        {
                            mvItem.Produto.Saldo = mvItem.Produto.Saldo + quantidade;
                        }
                        #endregion
                        #region Atualiza saldo em filial
                        // The branch record is keyed by trimmed product and branch codes and
                        // loaded through the same command.
                        ProdutoFilial produtoFilial = new ProdutoFilial();
                        produtoFilial.CodProduto = mvItem.Produto.Codigo.Trim();
                        produtoFilial.CodFilial = mv.Filial.Codigo.Trim();
                        produtoFilial.FilialCNPJ = mv.Filial.CNPJ.Trim();

                        erro = LerProdutoFilial(produtoFilial, command);
                        if (erro != "")
                        {
                            // A read failure returns the message instead of throwing, ending
                            // processing of the remaining items; what was already written stays in
                            // the caller's transaction.
                            return erro;
                        }
                        if (produtoFilial.CustoMedio < 0)
                        {
                            produtoFilial.CustoMedio = 0;
                        }

                        // The branch average uses the branch's own balance and cost but the item's
                        // total custo; if the branch's new balance is not positive, custoMedio
                        // keeps whatever value it held from the product-level step.
                        if (mv.Crud != "EXCL" && mv.Crud != "CANC")
                        {
                            if ((produtoFilial.Saldo + quantidade) > 0)
                            {
                                if (mvItem.Bonificacao == "S")
                                {
                                    custoMedio = produtoFilial.CustoMedio * produtoFilial.Saldo / (produtoFilial.Saldo + quantidade);
                                }
                                else
                                {
                                    custoMedio = ((produtoFilial.CustoMedio * produtoFilial.Saldo) + custo) / (produtoFilial.Saldo + quantidade);
                                }
                            }
                            if (mv.Fato.StartsWith("E"))
                            {
                                if (mv.Operacao.Transacao.Trim().ToUpper() != "VENDADEV")
                                {
                                    produtoFilial.CustoMedio = decimal.Round(custoMedio, 8);
                                    produtoFilial.Custo = decimal.Round(custoUnitario, 8);
                                    // Unlike the product path there is no Proporcao guard here,
                                    // relying on the reset at the start of the item.
                                    produtoFilial.UltPrecoEntrada = mvItem.VrUnit / mvItem.Proporcao;
                                }
                            }
                        }

                        if (mv.TipoNota != "S" && mvItem.Produto.Natureza == "M" && mvItem.Produto.Estocavel == "S")
                        {
                            produtoFilial.Saldo = produtoFilial.Saldo + quantidade;
                        }

                        // Writes the branch row and re-aggregates the product's Saldo and, for
                        // entries, CustoMedio from all branches, so the database product values
                        // come from branch rows rather than from the in-memory product computed
                        // above.
                        AlterarSaldo(mv.Fato, produtoFilial, command);
                        #endregion
                        #region Atualiza saldo em lote
                        if (mv.TipoNota != "S" && mvItem.Produto.Natureza.Equals("M") && mvItem.Produto.Estocavel == "S")
                        {
                            foreach (MVLote mvLote in mvItem.Lotes)
                            {

                                try
                                {
                                    ProdutoLote produtoLote = new ProdutoLote();
                                    produtoLote.CodProduto = mvItem.Produto.Codigo;
                                    produtoLote.CodLote = mvLote.CodLote;

                                    // A non-empty message from Ler is taken to mean the lot is
                                    // absent; the lot is created and the error text discarded so
                                    // processing continues.
                                    erro = ProdutoLoteDAL.Ler(produtoLote, command);
                                    if (erro != "")
                                    {
                                        ProdutoLoteDAL.Incluir(produtoLote, command);
                                        erro = "";
                                    }

                                    // Lot quantities are kept as separate entry and exit totals,
                                    // so the quantity is positive for normal movements and negated
                                    // only for deletion or cancellation.
                                    decimal q = mvLote.Quantidade;

                                    if (mv.Crud == "CANC" || mv.Crud == "EXCL")
                                    {
                                        q = - q;
                                    }

                                    if (mv.Fato.StartsWith("S"))
                                    {
                                        produtoLote.Saidas += q;
                                        
                                    }
                                    if (mv.Fato.StartsWith("E"))
                                    {
                                        produtoLote.Entradas += q;
                                        
                                        // For entries, RegraNegocio.LoteQuarentena decides whether
                                        // the quantity is held in quarantine ("Q") or counted as
                                        // released.
                                        if (RegraNegocio.LoteQuarentena == "Q")
                                        {
                                            produtoLote.QQuarentena += q;
                                        }
                                        else
                                        {
                                            produtoLote.QLiberada += q;
                                        }
                                    }


                                    ProdutoLoteDAL.Alterar(produtoLote, command);

                                }
                                catch (Exception erro1)
                                {
                                    throw new Exception("ProdutoDAL - Falha na atualização de lote a partir de item de nota. \n" + erro1.Message);
                                }
                            }

                        }
                        #endregion
                        #region Atualiza saldo em grade
                        if (mv.TipoNota != "S" && mvItem.Produto.Natureza == "M" && mvItem.Produto.Grade == "S" && mvItem.Produto.Estocavel == "S")
                        {

                            try
                            {
                                ProdutoGrade produtoGrade = new ProdutoGrade();
                                // The grade row is keyed by the item's secondary code, with the
                                // main product code and branch as context.
                                produtoGrade.CodProduto = mvItem.CodSecundario;
                                produtoGrade.CodProdutoPrincipal = mvItem.Produto.Codigo;
                                produtoGrade.CodFilial = mv.Filial.Codigo;
                                produtoGrade.CodGrade = mvItem.Produto.Secundario.CodGrade;

                                // Starts from the unsigned stock quantity and applies the same two
                                // inversions as quantidade, so the grade receives the same signed
                                // movement, e.g. a normal exit of 36 becomes -36.
                                decimal q = mvItem.QuantidadeReal;

                                if (mv.Crud.Equals("CANC") || mv.Crud.Equals("EXCL"))
                                {
                                    q = - q;
                                }
                                if (mv.Fato.StartsWith("S"))
                                {
                                    q = - q;
                                }

                                ProdutoGradeDAL.IncluirAlterar(produtoGrade, q, command);

                            }
                            catch (Exception erro1)
                            {
                                throw new Exception("ProdutoDAL - Falha na atualização de grade a partir de item de nota. \n" + erro1.Message);
                            }
                        }
                        #endregion
                        #region Atualiza saldo por serie
                        // Serials are flagged individually: "D" on any non-exit movement and "F"
                        // on an exit; this block does not look at Crud or at the Estocavel flag.
                        if (mv.TipoNota != "S" && mvItem.Produto.Natureza.Equals("M") && mvItem.Produto.Serie.Equals("S"))
                        {
                            foreach (String serie in mvItem.Series)
                            {

                                try
                                {
                                    ProdutoSerie produtoSerie = new ProdutoSerie();
                                    produtoSerie.CodProduto = mvItem.Produto.Codigo;
                                    produtoSerie.CodSerie = serie;
                                    produtoSerie.FlagEmEstoque = "D";

                                    if (mv.Fato.StartsWith("S"))
                                    {
                                        produtoSerie.FlagEmEstoque = "F";
                                    }

                                    ProdutoSerieDAL.Alterar(produtoSerie, command);

                                }
                                catch (Exception erro1)
                                {
                                    throw new Exception("ProdutoDAL - Falha na atualização de série a partir de item de nota. \n" + erro1.Message);
                                }
                            }

                        }
                        #endregion
                        #region Atualiza saldo por cc
                        // Cost-center balance receives the already signed quantidade together with
                        // Fato; this guard omits the Estocavel check used for product, branch and
                        // lot balances.
                        if (mv.TipoNota != "S" && mvItem.Produto.Natureza == "M")
                        {

                            try
                            {
                                ProdutoCCusto produtoCCusto = new ProdutoCCusto();
                                produtoCCusto.CodProduto = mvItem.Produto.Codigo;
                                produtoCCusto.CodCCusto = mv.CodCCusto;
                                produtoCCusto.Fato = mv.Fato;
                                produtoCCusto.Quantidade = quantidade;
                                ProdutoCCustoDAL.AtualizarSaldo(produtoCCusto, command);


                            }
                            catch (Exception erro1)
                            {
                                throw new Exception("ProdutoDAL - Falha na atualização de saldo de c de custo a partir de item de nota. \n" + erro1.Message);
                            }
                        }
                        #endregion
                    }
                    catch (Exception erro2)
                    {
                        // Every per-item failure is wrapped once more, then again by the outer
                        // catch, so the final message carries the full chain of prefixes.
                        throw new Exception("ProdutoDAL - Falha na atualização produto a partir de item de nota. \n" + erro2.Message);
                    }

                }
                #endregion

                // Runs once after all items, on the same command, so its effects share the
                // caller's transaction.
                AtualizarTerceiros(mv, command);

                return erro;

            }
            catch (Exception erro1)
            {
                // The log key is the invoice sequence rather than a product code, since the
                // failing item is not tracked here.
                LoggDAL.Incluir("Produto", "Nota: " + mv.Seq, "FALHA", "Falha na atualização de produto a partir de nota: " + erro1.Message);
                throw new Exception("ProdutoDAL - Falha na atualização de produto a partir da nota. \n" + erro1.Message);
            }
            
        }

        /// <summary>
        /// Counts a purchase on the invoice's customer: only for invoices with Fato "SAI",
        /// FlagIntegracao other than "C" and Crud "INCL". It reads the customer, increments
        /// Compras, sets UltimaCompra to the issue date and saves it, returning the message from
        /// Alterar.
        /// </summary>
        public static String AtualizarCliforMV(MV mvx)
        {
            String erro = "";
            try
            {
                // Each early return yields an empty string, so skipped invoices look the same to
                // the caller as successful ones.
                if (mvx.Fato != "SAI") return erro;
                if (mvx.FlagIntegracao == "C") return erro;
                if (mvx.Crud != "INCL") return erro;

                CliFor cliFor = new CliFor();
                cliFor.Codigo = mvx.Agente.Codigo;

                // The message from Ler is overwritten by the Alterar call below, so only the
                // save's message is returned.
                erro = CliforDAL.Ler(cliFor);

                cliFor.Compras++;
                cliFor.UltimaCompra = mvx.DataEmissao;

                erro = CliforDAL.Alterar(cliFor);
            }
            catch (Exception erro1)
            {
                LoggDAL.Incluir("Produto", "Nota: " + mvx.Seq, "FALHA", "Falha na atualização de clifor a partir de nota: " + erro1.Message);
                throw new Exception("ProdutoDAL - Falha na atualização de clifor a partir da nota. \n" + erro1.Message);
            }
            return erro;
        }
    }
}
