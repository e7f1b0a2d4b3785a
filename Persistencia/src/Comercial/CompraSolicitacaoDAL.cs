/*
 * Maps purchase requests between CompraSolicitacao objects and the ComprasSolicitacoes table: it
 * reads one request by number, checks existence, inserts, updates, deletes and validates fields,
 * and builds lists and totals for a purchase panel. Every public entry point opens its own
 * SqlConnection from RegraNegocio.Conexao, except the Alterar overload that runs on a command
 * supplied by the caller. Incluir and the one-argument Alterar first call Consistir, which joins
 * the messages of the Consistir* field checks. They then call Existe, write the row and record the
 * action through LoggDAL.Incluir. Failures are rethrown as new exceptions whose message puts a
 * class label before the inner message, while Ler reports a missing request through its returned
 * string.
 */
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;

using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Comercial;

namespace Persistencia.Comercial
{
    /// <summary>
    /// Holds no fields and only static methods, so calls share no state beyond the database itself.
    /// Each method that opens a connection disposes it through its using block.
    /// </summary>
    public class CompraSolicitacaoDAL
    {
        /// <summary>
        /// Loads the request whose Numero equals solicitacao.Id into the same object and returns an
        /// empty string, or a 'Não existe' message when no row matches; it does not throw for a
        /// missing row. The select joins Usuarios on the requesting user, so a request whose
        /// UsuarioSolicitante has no Usuarios row is reported as not existing. Besides the flat
        /// fields, the nested Produto and CCusto objects get their Codigo and are then filled by
        /// ProdutoDAL.Ler and CCustoDAL.Ler.
        /// </summary>
        public static string Ler(CompraSolicitacao solicitacao)
        {
            string retorno = "";
            using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open runs before the try, so a connection failure escapes as its original
                // exception instead of the labelled one below. Existe, Incluir, Alterar and
                // Excluir open their connections the same way.
                vinculo.Open();
                SqlCommand command = vinculo.CreateCommand();
                command.Connection = vinculo;

                // The try sits inside the using block, so the connection is still disposed when
                // the wrapped exception below is thrown.
                try
                {
                    string sql = "";
                    sql += " select ";
                    sql += " ComprasSolicitacoes.Numero, ";
                    sql += " ComprasSolicitacoes.CCusto, ";
                    sql += " ComprasSolicitacoes.Produto as CodProduto, ";
                    sql += " ComprasSolicitacoes.ProdutoNome, ";
                    sql += " ComprasSolicitacoes.DataSolicitacao, ";
                    sql += " ComprasSolicitacoes.DataNecessidade, ";
                    sql += " ComprasSolicitacoes.Quantidade, ";
                    // Nullable columns are coalesced to '0', '' or 0 because the reader values are
                    // turned into text and parsed. A DBNull becomes an empty string, and int.Parse
                    // of an empty string would throw. A Coleta of 0 therefore means no cotação is
                    // linked.
                    sql += " coalesce(ComprasSolicitacoes.Coleta, '0') as Coleta, ";
                    sql += " ComprasSolicitacoes.Liberacao, ";
                    // Translates the stored Liberacao code into a label, and any other code passes
                    // through unchanged. That includes 'R', so for 'R' LiberacaoNome reads back as
                    // 'R'.
                    sql += " case ";
                    sql += "    when ComprasSolicitacoes.Liberacao = 'S' then 'Liberada' ";
                    sql += "    when ComprasSolicitacoes.Liberacao = 'P' then 'Pendente' ";
                    sql += "    when ComprasSolicitacoes.Liberacao = 'N' then 'Não Liberads' ";
                    sql += "    else ComprasSolicitacoes.Liberacao ";
                    sql += "    end as LiberacaoNome, ";
                    sql += " ComprasSolicitacoes.UsuarioSolicitante as CodUsuarioSolicitante, ";
                    sql += " Usuarios.Nome as NomeUsuarioSolicitante, ";
                    sql += " coalesce(ComprasSolicitacoes.UsuarioLiberacao, '') as CodUsuarioLiberacao, ";
                    sql += " coalesce(ComprasSolicitacoes.PedidoItem, 0) as PedidoItem, ";
                    sql += " coalesce(ComprasSolicitacoes.SeqNotaItem, 0) as SeqNotaItem, ";
                    sql += " ComprasSolicitacoes.Observacao, ";
                    sql += " ComprasSolicitacoes.Destinacao, ";
                    sql += " ComprasSolicitacoes.Unidade, ";
                    sql += " ComprasSolicitacoes.Marca, ";
                    sql += " ComprasSolicitacoes.Origem, ";
                    sql += " ComprasSolicitacoes.IdOrigem, ";
                    sql += " coalesce(ComprasSolicitacoes.PedidoItemOrigem, 0) as PedidoItemOrigem ";
                    // The comma join together with the condition on Usuarios.Codigo acts as an
                    // inner join: rows without a matching user are not returned at all.
                    sql += "   from ComprasSolicitacoes, Usuarios  ";
                    sql += "  where ComprasSolicitacoes.Numero = @Numero ";
                    sql += "    and Usuarios.Codigo = ComprasSolicitacoes.UsuarioSolicitante ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", solicitacao.Id));

                    bool encontrado = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Numero is matched with equality, so normally one row arrives. If several
                        // did, each pass would overwrite the object, the last row's values would
                        // remain, and the nested Ler calls would run again for each.
                        while (reader.Read())
                        {
                            encontrado = true;

                            // Id is overwritten with the value read back. Every text field is
                            // taken through ToString, which turns a DBNull into an empty string,
                            // and only the trimmed ones lose trailing padding.
                            solicitacao.Id = int.Parse(reader["Numero"].ToString().Trim());
                            solicitacao.CCustoCod = reader["CCusto"].ToString().Trim();
                            // CCusto.Codigo and Produto.Codigo must be set before the nested Ler
                            // calls at the end of this loop, because those calls are given these
                            // same objects to fill.
                            solicitacao.CCusto.Codigo = reader["CCusto"].ToString().Trim();
                            solicitacao.CCustoNome = reader["CCusto"].ToString().Trim();
                            solicitacao.ProdutoCod = reader["CodProduto"].ToString().Trim();
                            solicitacao.Produto.Codigo = reader["CodProduto"].ToString().Trim();
                            solicitacao.ProdutoNome = reader["ProdutoNome"].ToString().Trim();
                            // The dates and the quantity are parsed from their text form with the
                            // current culture. A null date or quantity would make Parse throw and
                            // end in the wrapped exception below.
                            solicitacao.DataSolicitacao = DateTime.Parse(reader["DataSolicitacao"].ToString());
                            solicitacao.DataNecessidade = DateTime.Parse(reader["DataNecessidade"].ToString());
                            solicitacao.Quantidade = Decimal.Parse(reader["Quantidade"].ToString());
                            solicitacao.NumCotacao = int.Parse(reader["Coleta"].ToString());
                            solicitacao.CodUsuarioSolicitante = reader["CodUsuarioSolicitante"].ToString();
                            solicitacao.NomeUsuarioSolicitante = reader["NomeUsuarioSolicitante"].ToString();
                            solicitacao.Liberacao = reader["Liberacao"].ToString().Trim();
                            solicitacao.LiberacaoNome = reader["LiberacaoNome"].ToString().Trim();
                            solicitacao.CodUsuarioLiberacao = reader["CodUsuarioLiberacao"].ToString();
                            solicitacao.SeqPedidoItem = int.Parse(reader["PedidoItem"].ToString());
                            solicitacao.SeqMVItem = int.Parse(reader["SeqNotaItem"].ToString());
                            solicitacao.Observacao = reader["Observacao"].ToString();
                            solicitacao.Destinacao = reader["Destinacao"].ToString();
                            solicitacao.Unidade = reader["Unidade"].ToString();
                            solicitacao.Marca = reader["Marca"].ToString();
                            solicitacao.Origem = reader["Origem"].ToString().Trim();
                            solicitacao.IdOrigem = reader["IdOrigem"].ToString().Trim();
                            solicitacao.SeqPedidoItemOrigem = int.Parse(reader["PedidoItemOrigem"].ToString());

                            // A stored 'R' is presented to callers as 'N' in Liberacao, while
                            // LiberacaoNome keeps the SQL case result for the raw code. Trace:
                            // column 'R' gives Liberacao 'N' and LiberacaoNome 'R'. If the object
                            // is then saved through Alterar, the row is written back with 'N'.
                            if (solicitacao.Liberacao == "R")
                            {
                                solicitacao.Liberacao = "N";
                            }

                            // Runs while the reader is still open, once per row read; the nested
                            // objects are filled from the codes assigned above.
                            ProdutoDAL.Ler(solicitacao.Produto);
                            CCustoDAL.Ler(solicitacao.CCusto);
                        }
                    }

                    // encontrado stays false when the reader returned no row. The message quotes
                    // the Id that was searched, since the object was not changed.
                    if (!encontrado)
                    {
                        retorno = "Não existe a solicitação " + solicitacao.Id.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including a parse error on a row, is rethrown as a plain
                    // Exception whose message is this label plus the inner message. The original
                    // exception is not attached as the inner exception, so its type and stack are
                    // not carried along.
                    throw new Exception("CompraSolicitacaoDAL - Falha na leitura de solicitação. \n" + ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Returns true when at least one ComprasSolicitacoes row has this Numero and false when
        /// the count is zero. A database failure is rethrown wrapped rather than reported as false.
        /// </summary>
        public static bool Existe(int numero)
        {
            bool retorno = true;
            using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
            {
                vinculo.Open();
                SqlCommand command = vinculo.CreateCommand();
                command.Connection = vinculo;

                try
                {
                    command.CommandText = "select count(*) from ComprasSolicitacoes where Numero = @Numero ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", numero));
                    // SQL Server returns count(*) as an int, which is what the direct unboxing
                    // cast requires.
                    int quantidade = (int)command.ExecuteScalar();

                    if (quantidade == 0)
                    {
                        retorno = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("CompraSolicitacaoDAL - Falha em ver se existe de solicitação. \n" + ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Validates with Consistir, refuses a request whose current Id already exists, inserts the
        /// row, stores the generated Numero in solicitacao.Id and writes an 'INCL' log entry. It
        /// returns an empty string on success, and every problem is thrown. The existence test uses
        /// the Id the object carries before insertion, so a new object whose Id matches no row
        /// passes it.
        /// </summary>
        public static string Incluir(CompraSolicitacao solicitacao)
        {
            string erro = CompraSolicitacaoDAL.Consistir(solicitacao);
            // All field messages are gathered first, so the exception lists every failing field at
            // once, one per line.
            if (erro != "") throw new Exception("CompraSolicitacaoDAL - Erros detectados.\n" + erro);

            if (CompraSolicitacaoDAL.Existe(solicitacao.Id))
            {
                throw new Exception("CompraSolicitacaoDAL - Já existe a solicitação.");
            }

            using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = vinculo.CreateCommand())
                {
                    vinculo.Open();
                    try
                    {
                        string sql = "";
                        // Numero is not in the column list. Its value comes from the database and
                        // is returned by the Scope_Identity select appended at the end of this
                        // batch.
                        sql += " insert into ComprasSolicitacoes ( ";
                        sql += " CCusto, ";
                        sql += " UsuarioSolicitante, ";
                        sql += " Produto, ";
                        sql += " ProdutoNome, ";
                        sql += " DataSolicitacao, ";
                        sql += " DataNecessidade, ";
                        sql += " Quantidade, ";
                        sql += " Coleta, ";
                        sql += " Liberacao,  ";
                        sql += " UsuarioLiberacao, ";
                        sql += " PedidoItem,  ";
                        sql += " PedidoItemOrigem, ";
                        sql += " SeqNotaItem, ";
                        sql += " Observacao, ";
                        sql += " Destinacao, ";
                        sql += " Unidade, ";
                        sql += " Marca, ";
                        sql += " Origem, ";
                        sql += " IdOrigem ";
                        sql += " ) Values ( ";
                        sql += " @CCusto, ";
                        sql += " @UsuarioSolicitante, ";
                        sql += " @CodProduto, ";
                        sql += " @ProdutoNome, ";
                        sql += " @DataSolicitacao, ";
                        sql += " @DataNecessidade, ";
                        sql += " @Quantidade, ";
                        sql += " @Coleta, ";
                        sql += " @Liberacao,  ";
                        sql += " @UsuarioLiberacao, ";
                        sql += " @PedidoItem,  ";
                        sql += " @PedidoItemOrigem, ";
                        sql += " @SeqNotaItem, ";
                        sql += " @Observacao, ";
                        sql += " @Destinacao, ";
                        sql += " @Unidade, ";
                        sql += " @Marca, ";
                        sql += " @Origem, ";
                        sql += " @IdOrigem ";
                        // Scope_Identity returns the identity generated by this insert within the
                        // same scope as a numeric value. That is why the result is converted with
                        // Convert.ToInt32 rather than cast.
                        sql += " ); select Scope_Identity(); ";

                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@CCusto", solicitacao.CCustoCod));
                        command.Parameters.Add(new SqlParameter("@UsuarioSolicitante", solicitacao.CodUsuarioSolicitante));
                        command.Parameters.Add(new SqlParameter("@CodProduto", solicitacao.ProdutoCod));
                        command.Parameters.Add(new SqlParameter("@ProdutoNome", solicitacao.ProdutoNome));
                        command.Parameters.Add(new SqlParameter("@DataSolicitacao", solicitacao.DataSolicitacao));
                        command.Parameters.Add(new SqlParameter("@DataNecessidade", solicitacao.DataNecessidade));
                        command.Parameters.Add(new SqlParameter("@Quantidade", solicitacao.Quantidade));
                        command.Parameters.Add(new SqlParameter("@Liberacao", solicitacao.Liberacao));
                        command.Parameters.Add(new SqlParameter("@UsuarioLiberacao", solicitacao.CodUsuarioLiberacao));
                        command.Parameters.Add(new SqlParameter("@Observacao", solicitacao.Observacao));
                        command.Parameters.Add(new SqlParameter("@Destinacao", solicitacao.Destinacao));
                        command.Parameters.Add(new SqlParameter("@Unidade", solicitacao.Unidade));
                        command.Parameters.Add(new SqlParameter("@Marca", solicitacao.Marca));
                        command.Parameters.Add(new SqlParameter("@Origem", solicitacao.Origem.Trim()));
                        command.Parameters.Add(new SqlParameter("@IdOrigem", solicitacao.IdOrigem));
                        // The four sequence links go through Util.GetDBNull<int>. Ler reads these
                        // columns back with coalesce to 0, so a stored null comes back to callers
                        // as 0.
                        command.Parameters.Add(new SqlParameter("@Coleta", Util.GetDBNull<int>(solicitacao.NumCotacao)));
                        command.Parameters.Add(new SqlParameter("@PedidoItem", Util.GetDBNull<int>(solicitacao.SeqPedidoItem)));
                        command.Parameters.Add(new SqlParameter("@PedidoItemOrigem", Util.GetDBNull<int>(solicitacao.SeqPedidoItemOrigem)));
                        command.Parameters.Add(new SqlParameter("@SeqNotaItem", Util.GetDBNull<int>(solicitacao.SeqMVItem)));
                        // ExecuteScalar returns the value of the trailing select, the new
                        // identity. It replaces the Id the object arrived with, and the log entry
                        // below uses the new Id.
                        solicitacao.Id = Convert.ToInt32(command.ExecuteScalar());

                        // The log entry is written after the insert, outside any transaction in
                        // this method. An exception from LoggDAL.Incluir is therefore reported as
                        // an inclusion failure although the row has already been inserted.
                        LoggDAL.Incluir("CompraSolicitacao", solicitacao.Id.ToString(), "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CompraSolicitacaoDAL - Falha na inclusão de solicitação. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Validates, requires that a row with this Id already exist, then opens a connection and
        /// lets the two-argument overload run the update before writing an 'ALTE' log entry. The
        /// returned erro is always the empty string, because a non-empty one has already been
        /// thrown.
        /// </summary>
        public static String Alterar(CompraSolicitacao solicitacao)
        {
            string erro = CompraSolicitacaoDAL.Consistir(solicitacao);
            if (erro != "") throw new Exception("CompraSolicitacaoDAL - Erros detectados.\n" + erro);

            if (!CompraSolicitacaoDAL.Existe(solicitacao.Id))
            {
                throw new Exception("CompraSolicitacaoDAL - Não existe a solicitação.");
            }

            using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = vinculo.CreateCommand())
                {
                    vinculo.Open();
                    try
                    {
                        CompraSolicitacaoDAL.Alterar(solicitacao, command);

                        LoggDAL.Incluir("CompraSolicitacao", solicitacao.Id.ToString(), "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CompraSolicitacaoDAL - Falha na alteração de cima de solicitação. \n" + ex.Message);
                    }
                    return erro;
                }
            }
        }

        /// <summary>
        /// Runs the update on a command the caller owns, whose connection must already be open. It
        /// does not validate or check existence, and it writes its own 'ALTE' log entry after the
        /// update. It replaces the command's text and clears its parameters, discarding whatever
        /// they held. An Id that matches no row updates nothing and raises no error, and the method
        /// always returns an empty string.
        /// </summary>
        public static string Alterar(CompraSolicitacao solicitacao, SqlCommand command)
        {
            string retorno = "";
            try
            {

                string sql = "";
                // The set list leaves Numero and DataSolicitacao as they are, so an update never
                // changes the request date recorded at insertion.
                sql += " update ComprasSolicitacoes  set ";
                sql += " CCusto = @CCusto, ";
                sql += " Produto = @CodProduto, ";
                sql += " ProdutoNome = @ProdutoNome, ";
                sql += " DataNecessidade = @DataNecessidade, ";
                sql += " Quantidade = @Quantidade, ";
                sql += " Coleta = @Coleta, ";
                sql += " UsuarioSolicitante = @UsuarioSolicitante, ";
                sql += " Liberacao = @Liberacao,  ";
                sql += " UsuarioLiberacao = @UsuarioLiberacao, ";
                sql += " PedidoItem = @PedidoItem,  ";
                sql += " PedidoItemOrigem = @PedidoItemOrigem, ";
                sql += " SeqNotaItem = @SeqNotaItem, ";
                sql += " Observacao = @Observacao, ";
                sql += " Destinacao = @Destinacao, ";
                sql += " Unidade = @Unidade, ";
                sql += " Marca = @Marca, ";
                sql += " Origem = @Origem, ";
                sql += " IdOrigem = @IdOrigem ";
                sql += " where Numero = @Numero ";

                command.CommandText = sql;
                // Clearing first matters because the command may come from a caller that has
                // already used it for other statements.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", solicitacao.Id));
                command.Parameters.Add(new SqlParameter("@CCusto", solicitacao.CCustoCod));
                command.Parameters.Add(new SqlParameter("@CodProduto", solicitacao.ProdutoCod));
                command.Parameters.Add(new SqlParameter("@ProdutoNome", solicitacao.ProdutoNome));
                command.Parameters.Add(new SqlParameter("@DataSolicitacao", solicitacao.DataSolicitacao));
                command.Parameters.Add(new SqlParameter("@DataNecessidade", solicitacao.DataNecessidade));
                command.Parameters.Add(new SqlParameter("@Quantidade", solicitacao.Quantidade));
                command.Parameters.Add(new SqlParameter("@UsuarioSolicitante", solicitacao.CodUsuarioSolicitante));
                command.Parameters.Add(new SqlParameter("@Liberacao", solicitacao.Liberacao));
                command.Parameters.Add(new SqlParameter("@UsuarioLiberacao", solicitacao.CodUsuarioLiberacao));
                command.Parameters.Add(new SqlParameter("@Observacao", solicitacao.Observacao));
                command.Parameters.Add(new SqlParameter("@Destinacao", solicitacao.Destinacao));
                command.Parameters.Add(new SqlParameter("@Unidade", solicitacao.Unidade));
                command.Parameters.Add(new SqlParameter("@Marca", solicitacao.Marca));
                command.Parameters.Add(new SqlParameter("@Origem", solicitacao.Origem.Trim()));
                command.Parameters.Add(new SqlParameter("@IdOrigem", solicitacao.IdOrigem));
                command.Parameters.Add(new SqlParameter("@Coleta", Util.GetDBNull<int>(solicitacao.NumCotacao)));
                command.Parameters.Add(new SqlParameter("@PedidoItem", Util.GetDBNull<int>(solicitacao.SeqPedidoItem)));
                command.Parameters.Add(new SqlParameter("@PedidoItemOrigem", Util.GetDBNull<int>(solicitacao.SeqPedidoItemOrigem)));
                command.Parameters.Add(new SqlParameter("@SeqNotaItem", Util.GetDBNull<int>(solicitacao.SeqMVItem)));
                command.ExecuteNonQuery();

                LoggDAL.Incluir("CompraSolicitacao", solicitacao.Id.ToString(), "ALTE", "");

            }
            catch (Exception ex)
            {
                throw new Exception("CompraSolicitacaoDAL - Falha na alteração de baixo de solicitação. \n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Requires the row to exist, deletes it by Numero and logs 'EXCL'. It returns an empty
        /// string on success and throws otherwise. The existence check and the delete run on
        /// separate connections.
        /// </summary>
        public static String Excluir(CompraSolicitacao solicitacao)
        {
            string retorno = "";

            if (!CompraSolicitacaoDAL.Existe(solicitacao.Id))
            {
                throw new Exception("CompraSolicitacaoDAL - Não existe a solicitação.");
            }

            using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = vinculo.CreateCommand())
                {
                    vinculo.Open();
                    try
                    {
                        command.CommandText = " delete from ComprasSolicitacoes where Numero = @Numero ";
                        command.Parameters.Add(new SqlParameter("@Numero", solicitacao.Id));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("CompraSolicitacao", solicitacao.Id.ToString(), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CompraSolicitacaoDAL - Falha na exclusão de solicitação. \n" + ex.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Runs every field check and joins their messages; an empty result means all checks
        /// passed, and each message ends with Environment.NewLine. Several checks look up other
        /// tables through CCustoDAL, ProdutoDAL, CompraCotacaoDAL, UsuarioDAL, PedidoDAL and MVDAL,
        /// and any exception from them is rethrown wrapped. Example: if only the cost centre and
        /// unit checks fail, the result is 'C de Custo inválido. ' plus the code and a newline,
        /// then 'Unidade inválida. ' plus the unit and a final newline.
        /// </summary>
        public static string Consistir(CompraSolicitacao solicitacao)
        {
            string erro = "";

            try
            {
                erro = ConsistirNumero(solicitacao.Id.ToString());
                erro += ConsistirCCusto(solicitacao.CCustoCod);
                erro += ConsistirProduto(solicitacao.ProdutoCod);
                erro += ConsistirProdutoNome(solicitacao.ProdutoNome);
                // Dates and numbers are turned into text with the current culture before being
                // handed to the Util checks, so those checks receive that culture's format.
                erro += ConsistirDataSolicitacao(solicitacao.DataSolicitacao.ToString());
                erro += ConsistirDataNecessidade(solicitacao.DataNecessidade.ToString());
                erro += ConsistirQuantidade(solicitacao.Quantidade.ToString());
                erro += ConsistirColeta(solicitacao.NumCotacao.ToString());
                erro += ConsistirSolicitante(solicitacao.CodUsuarioSolicitante);
                erro += ConsistirLiberacao(solicitacao.Liberacao);
                // The releasing user code goes through the same user-existence test as the
                // requester, so its failure message also reads 'Solicitante inválido'.
                erro += ConsistirSolicitante(solicitacao.CodUsuarioLiberacao);
                erro += ConsistirSeqPedidoItem(solicitacao.SeqPedidoItem.ToString());
                erro += ConsistirSeqMVItem(solicitacao.SeqMVItem.ToString());
                erro += ConsistirObservacao(solicitacao.Observacao);
                erro += ConsistirDestinacao(solicitacao.Destinacao);
                erro += ConsistirUnidade(solicitacao.Unidade);
                erro += ConsistirMarca(solicitacao.Marca);
                erro += ConsistirOrigem(solicitacao.Origem);
                erro += ConsistirIdOrigem(solicitacao.IdOrigem);
                erro += ConsistirSeqPedidoItemOrigem(solicitacao.SeqPedidoItemOrigem.ToString());

            }
            catch (Exception ex)
            {
                throw new Exception("CompraSolicitacaoDAL - Falha na consistência de solicitação. \n" + ex.Message);
            }

            return erro;
        }

        /// <summary>
        /// Each Consistir* helper returns an empty string when its value is acceptable. Otherwise
        /// it returns a message naming the field and quoting the value, ending in
        /// Environment.NewLine. Here any non-empty result from Util.ConsistirNum is replaced by
        /// that message.
        /// </summary>
        public static string ConsistirNumero(string codigo)
        {
            string erro = "";
            if (Util.ConsistirNum(codigo, 0) != "") erro = "Número inválido. " + codigo + Environment.NewLine;
            return erro;
        }

        public static string ConsistirCCusto(string x)
        {
            string erro = "";
            // The cost centre code is accepted only when CCustoDAL.Existe finds it, so this check
            // queries the database.
            if (!CCustoDAL.Existe(x)) erro = "C de Custo inválido. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirProduto(string x)
        {
            string erro = "";

            erro = "";
            // The product code is accepted only when ProdutoDAL.Existe finds it.
            if (!ProdutoDAL.Existe(x)) erro = "Código produto inválido. " + x + Environment.NewLine;

            return erro;
        }

        public static string ConsistirProdutoNome(string x)
        {
            // The text returned by Util.ConsistirAlfa is not kept; any non-empty result is
            // replaced by this field's own message. ConsistirUnidade, ConsistirObservacao,
            // ConsistirMarca and ConsistirIdOrigem follow the same pattern, each with its own Util
            // check and limit.
            string erro = Util.ConsistirAlfa(x, 120);
            if (erro != "") erro = "Nome do produto inválido. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirDataSolicitacao(string x)
        {
            // Both date fields are checked with Util.ConsistirData and the same two limits; only
            // the message differs.
            string erro = Util.ConsistirData(x, 7200, 7200);
            if (erro != "") erro = " Data da solicitação inválida " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirDataNecessidade(string x)
        {
            string erro = Util.ConsistirData(x, 7200, 7200);
            if (erro != "") erro = " Data da necessidade inválida " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirQuantidade(string x)
        {
            // ConsistirPrecoUnitario below makes the same Util.ConsistirNum call except for its
            // third argument, 0.01 instead of 0.
            string erro = Util.ConsistirNum(x, 4, 0, 99999999);
            if (erro != "") erro = "Quantidade inválida. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirPrecoUnitario(string x)
        {
            string erro = Util.ConsistirNum(x, 4, (decimal)0.01, 99999999);
            if (erro != "") erro = "Preço unitário inválido. " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// '0' is the text form of a NumCotacao of 0, meaning no cotação, and skips the lookup. Any
        /// other value, such as '37', must be found by CompraCotacaoDAL.Existe.
        /// </summary>
        public static string ConsistirColeta(string x)
        {
            string erro = "";
            if (!x.Equals("0"))
            {
                if (!CompraCotacaoDAL.Existe(x)) erro = "Número da coleta inválido. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// The code is accepted only when UsuarioDAL.Existe finds it. Consistir uses this check for
        /// both the requesting and the releasing user.
        /// </summary>
        public static string ConsistirSolicitante(string x)
        {
            string erro = "";
            if (!UsuarioDAL.Existe(x)) erro = "Solicitante inválido. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirLiberacao(string x)
        {
            // The code must belong to CompraSolicitacao.Liberacoes according to
            // Util.ConsistirFaixa. ConsistirDestinacao and ConsistirOrigem check their fields the
            // same way against Destinacoes and Origens.
            string erro = Util.ConsistirFaixa(x, CompraSolicitacao.Liberacoes);
            if (erro != "") erro = " Liberação inválida " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// '0' means no linked order item and is accepted. Otherwise the text is first checked as a
        /// number, and the early return means int.Parse is reached only for text that passed.
        /// PedidoDAL.ExisteItem must then find the item. Trace: '15' is checked by
        /// Util.ConsistirNum and then looked up as PedidoDAL.ExisteItem(15).
        /// </summary>
        public static string ConsistirSeqPedidoItem(string x)
        {
            string erro = "";
            if (!x.Equals("0"))
            {
                if (Util.ConsistirNum(x, 0, 0, 999999) != "")
                    return "Seq de item de pedido inválido. " + x + Environment.NewLine;

                if (!PedidoDAL.ExisteItem(int.Parse(x)))
                    return "Seq de item de pedido não existe. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// Same shape as ConsistirSeqPedidoItem, but the sequence is looked up with
        /// MVDAL.ExisteItem. A format failure and a missing item give the same message text.
        /// </summary>
        public static string ConsistirSeqMVItem(string x)
        {
            string erro = "";
            if (!x.Equals("0"))
            {
                if (Util.ConsistirNum(x, 0) != "")
                    return "Seq de item de nota inválido. " + x + Environment.NewLine;

                if (!MVDAL.ExisteItem(int.Parse(x))) erro = "Seq de item de nota inválido. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static string ConsistirObservacao(string x)
        {
            string erro = Util.ConsistirAlfaBranco(x, 250);
            if (erro != "") erro = "Observação inválida. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirDestinacao(string x)
        {
            string erro = Util.ConsistirFaixa(x, CompraSolicitacao.Destinacoes);
            if (erro != "") erro = "Destinação inválida " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirUnidade(string x)
        {
            string erro = Util.ConsistirAlfa(x, 6);
            if (erro != "") erro = "Unidade inválida. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirMarca(string x)
        {

            string erro = Util.ConsistirAlfaBranco(x, 30);
            if (erro != "") erro = "Marca inválida. " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// '0' means no origin order and is accepted. Other values are parsed with int.Parse and
        /// must be found by PedidoDAL.Existe. There is no format check first, so non-numeric text
        /// throws a FormatException, which Consistir rethrows wrapped.
        /// </summary>
        public static string ConsistirSeqPedidoItemOrigem(string x)
        {
            string erro = "";
            if (!x.Equals("0"))
            {
                if (!PedidoDAL.Existe(int.Parse(x))) erro = "Pedido de origem inválido. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// A blank or whitespace-only origin is accepted without any range check. Otherwise the
        /// trimmed value is checked against CompraSolicitacao.Origens, while the message quotes the
        /// value as received. A null value would throw on Trim.
        /// </summary>
        public static string ConsistirOrigem(string x)
        {
            if (x.Trim() == "")
            {
                return "";
            }
            string erro = Util.ConsistirFaixa(x.Trim(), CompraSolicitacao.Origens);
            if (erro != "") erro = "Origem inválida " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirIdOrigem(string x)
        {

            string erro = Util.ConsistirAlfaBranco(x, 12);
            if (erro != "") erro = "Id de Origem inválida " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Selects requests whose DataSolicitacao lies between DataInferior and DataSuperior
        /// inclusive, then narrows them with the selection's optional list filters and orders by
        /// Numero. Each row becomes a new CompraSolicitacao, and the four status flags then drop
        /// rows in C#. Because that status filtering happens after reading, every row matching the
        /// date range and list filters is transferred from the database, even if it is then
        /// discarded.
        /// </summary>
        public static List<CompraSolicitacao> GetPainel(CompraSolicitacaoSelecao painel)
        {
            List<CompraSolicitacao> lista = new List<CompraSolicitacao>();

            try
            {
                using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCommand = vinculo.CreateCommand())
                    {


                        // Most lookups use ReadUncommitted hints, so the panel does not wait on
                        // locks and may show data not yet committed. Liberacao is replaced by its
                        // label, with both 'N' and 'R' shown as 'Recusada', and any Destinacao
                        // other than 'D' shows 'Estoque'. Nota is the SeqNota of a note item
                        // reached through the order item and the proposal for this request's
                        // Coleta, defaulting to '0'. NotaCompleta formats that note's branch,
                        // series, number and sequence, and DataPrevista falls back to the current
                        // date.
                        string sql = "  select\r\n      RTRIM(ComprasSolicitacoes.Numero) as Id, \r\n      ComprasSolicitacoes.DataSolicitacao as Data, \r\n      coalesce((select rtrim(Usuarios.Nome) \r\n                  from Usuarios (ReadUncommitted)\r\n                 where Usuarios.Codigo = ComprasSolicitacoes.UsuarioSolicitante), ' ') as Solicitante, \r\n      (select rtrim(Filiais.Nome) \r\n         from Filiais\r\n        where Filiais.Codigo = CCustos.Filial) as Filial, \r\n      case   \r\n        when ComprasSolicitacoes.Liberacao = 'N' then 'Recusada' \r\n        when ComprasSolicitacoes.Liberacao = 'S' then 'Liberada' \r\n        when ComprasSolicitacoes.Liberacao = 'P' then 'Pendente' \r\n        when ComprasSolicitacoes.Liberacao = 'R' then 'Recusada' \r\n        else ComprasSolicitacoes.Liberacao \r\n        end as Liberacao, \r\n      rtrim(ComprasSolicitacoes.Produto) as Produto, \r\n      rtrim(ComprasSolicitacoes.ProdutoNome) as ProdutoNome, \r\n      ComprasSolicitacoes.Quantidade, \r\n      ComprasSolicitacoes.Unidade as Und, \r\n      (select rtrim(ProdutosCategorias.Nome) \r\n         from ProdutosCategorias (ReadUncommitted)\r\n              inner join ProdutosCodigos\r\n                 on ProdutosCodigos.Codigo = ComprasSolicitacoes.Produto\r\n              inner join Produtos (ReadUncommitted)\r\n                 on Produtos.Codigo = ProdutosCodigos.CodigoPrincipal\r\n              where ProdutosCategorias.Codigo = Produtos.Categoria) as Categoria,     \r\n      (select rtrim(Produtos.Unidade) \r\n         from Produtos (ReadUncommitted)\r\n              inner join ProdutosCodigos\r\n                 on ProdutosCodigos.Codigo = ComprasSolicitacoes.Produto\r\n              where Produtos.Codigo = ProdutosCodigos.CodigoPrincipal) as Unidade,     \r\n      coalesce(ComprasSolicitacoes.Coleta, '0') as Cotacao, \r\n\r\n      coalesce((select top 1 PedidosItens.Pedido\r\n                  from PedidosItens (ReadUncommitted)\r\n                 inner join ComprasSolicitacoes (ReadUncommitted)\r\n                    on ComprasSolicitacoes.PedidoItem = PedidosItens.Seq\r\n              ), '0') as Pedido,\r\n\r\n      coalesce((select top 1 PedidosItens.DataPrevEntrega\r\n                  from PedidosItens (ReadUncommitted)\r\n                 inner join ComprasSolicitacoes\r\n                    on ComprasSolicitacoes.PedidoItem = PedidosItens.Seq\r\n              ), getdate()) as DataPrevista,\r\n\r\n       coalesce((select top 1 ('[' + trim(MV.Filial) + ' ' + trim(MV.Serie) + ' ' + trim(convert(char(6), MV.Numero)) + '] ' + trim(convert(CHAR(6), MV.Seq))) \r\n                  from MVItens (ReadUncommitted)\r\n                 inner join MV (ReadUncommitted)\r\n                    on MV.Seq = MVItens.SeqNota\r\n                 inner join PedidosItens (ReadUncommitted)\r\n                    on PedidosItens.Seq = MVItens.PedidoItem\r\n                 inner join ComprasColetasPropostas (ReadUncommitted)\r\n                    on ComprasColetasPropostas.PedidoItem = PedidosItens.Seq\r\n\t                  and ComprasColetasPropostas.Coleta = ComprasSolicitacoes.Coleta\r\n               ), '') as NotaCompleta,\r\n      coalesce((select top 1 MVItens.SeqNota\r\n                  from MVItens (ReadUncommitted)\r\n                 inner join PedidosItens (ReadUncommitted)\r\n                    on PedidosItens.Seq = MVItens.PedidoItem\r\n                 inner join ComprasColetasPropostas (ReadUncommitted)\r\n                    on ComprasColetasPropostas.PedidoItem = PedidosItens.Seq\r\n\t                  and ComprasColetasPropostas.Coleta = ComprasSolicitacoes.Coleta\r\n               ), '0') as Nota,\r\n\r\n      RTRIM(ComprasSolicitacoes.Observacao) as Observacao, \r\n      case \r\n          when ComprasSolicitacoes.Destinacao = 'E' then 'Estoque' \r\n          when ComprasSolicitacoes.Destinacao = 'D' then 'Consumo Direto' \r\n          else 'Estoque' \r\n          end as Destinacao, \r\n      rtrim(CCustos.Nome) as 'CCustoNome',\r\n      ComprasSolicitacoes.Origem, \r\n      case \r\n          when ComprasSolicitacoes.Origem = '' then 'Indefinida' \r\n          when ComprasSolicitacoes.Origem = 'MAN' then 'Manual' \r\n          when ComprasSolicitacoes.Origem = 'ORC' then 'Orçamento' \r\n          when ComprasSolicitacoes.Origem = 'REP' then 'Reposição' \r\n          else ComprasSolicitacoes.Origem\r\n          end as OrigemNome, \r\n       ComprasSolicitacoes.IdOrigem \r\nfrom ComprasSolicitacoes (ReadUncommitted)\r\n      inner join CCustos \r\n         on CCustos.Codigo = ComprasSolicitacoes.CCusto\r\nwhere ComprasSolicitacoes.DataSolicitacao between @DataInferior and @DataSuperior";

                        // Each list filter treats an empty or '*' value as no filter. Otherwise
                        // the clause Util.GetWhere builds for that column is appended directly
                        // after the SQL built so far, ahead of the order by added below.
                        string textoLista;
                        textoLista = painel.IdsLista.Trim();
                        if (textoLista == "")
                        {
                            textoLista = "*";
                        }
                        if (textoLista != "*")
                        {
                            sql += Util.GetWhere("ComprasSolicitacoes.Numero", textoLista);
                        }

                        textoLista = painel.ProdutosLista.Trim();
                        if (textoLista == "")
                        {
                            textoLista = "*";
                        }
                        if (textoLista != "*")
                        {
                            sql += Util.GetWhere("ComprasSolicitacoes.Produto", textoLista);
                        }

                        // This filter applies to the stored column, so its list holds codes such
                        // as 'S', not the labels shown in the result.
                        textoLista = painel.LiberacoesLista.Trim();
                        if (textoLista == "")
                        {
                            textoLista = "*";
                        }
                        if (textoLista != "*")
                        {
                            sql += Util.GetWhere("ComprasSolicitacoes.Liberacao", textoLista);
                        }

                        textoLista = painel.CCustosLista.Trim();
                        if (textoLista == "")
                        {
                            textoLista = "*";
                        }
                        if (textoLista != "*")
                        {
                            sql += Util.GetWhere("ComprasSolicitacoes.CCusto", textoLista);
                        }

                        textoLista = painel.IdOrigemLista.Trim();
                        if (textoLista == "")
                        {
                            textoLista = "*";
                        }
                        if (textoLista != "*")
                        {
                            sql += Util.GetWhere("ComprasSolicitacoes.IdOrigem", textoLista);
                        }

                        sql += " order by ComprasSolicitacoes.Numero ";

                        sqlCommand.CommandText = sql;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@DataInferior", painel.DataInferior));
                        sqlCommand.Parameters.Add(new SqlParameter("@DataSuperior", painel.DataSuperior));
                        // The connection is opened only after the whole command text and both date
                        // parameters are set.
                        vinculo.Open();
                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {

                                    // Unlike Ler, several properties here receive display text:
                                    // CodUsuarioSolicitante gets the user's name, CodFilial the
                                    // branch name and CodCategoria the category name, while
                                    // Liberacao and Destinacao get their labels. The nested
                                    // Produto and CCusto objects are not loaded.
                                    CompraSolicitacao item = new CompraSolicitacao
                                    {
                                        Id = int.Parse(reader["Id"].ToString()),
                                        DataSolicitacao = DateTime.Parse(reader["Data"].ToString()),
                                        CodUsuarioSolicitante = reader["Solicitante"].ToString().Trim(),
                                        CodFilial = reader["Filial"].ToString().Trim(),
                                        Liberacao = reader["Liberacao"].ToString().Trim(),
                                        ProdutoCod = reader["Produto"].ToString().Trim(),
                                        ProdutoNome = reader["ProdutoNome"].ToString().Trim(),
                                        Quantidade = Decimal.Parse(reader["Quantidade"].ToString()),
                                        Unidade = reader["Und"].ToString().Trim(),
                                        CodCategoria = reader["Categoria"].ToString().Trim(),
                                        NumCotacao = int.Parse(reader["Cotacao"].ToString()),
                                        NumPedido = int.Parse(reader["Pedido"].ToString()),
                                        DataPrevEntregaPed = DateTime.Parse(reader["DataPrevista"].ToString()),
                                        NumNota = int.Parse(reader["Nota"].ToString()),
                                        NotaCompleta = reader["NotaCompleta"].ToString().Trim(),
                                        Observacao = reader["Observacao"].ToString().Trim(),
                                        Destinacao = reader["Destinacao"].ToString(),
                                        CCustoNome = reader["CCustoNome"].ToString().Trim(),
                                        Origem = reader["Origem"].ToString().Trim(),
                                        OrigemNome = reader["OrigemNome"].ToString().Trim(),
                                        IdOrigem = reader["IdOrigem"].ToString().Trim()
                                    };

                                    // Each false flag removes one kind of row, and a row can match
                                    // several tests, so it is kept only when no disabled test
                                    // catches it. Trace: with StatusAberto true and StatusPedido
                                    // false, a row with NumCotacao 0 and NumPedido 7 passes the
                                    // first two tests but is dropped by the third. With
                                    // StatusCotado false, a row with NumCotacao 12 is dropped
                                    // whatever the other flags say.
                                    if (!painel.StatusAberto && item.NumCotacao == 0)
                                    {
                                        continue;
                                    }

                                    if (!painel.StatusCotado && item.NumCotacao != 0)
                                    {
                                        continue;
                                    }

                                    if (!painel.StatusPedido && item.NumPedido != 0)
                                    {
                                        continue;
                                    }

                                    if (!painel.StatusRecebido && item.NumNota != 0)
                                    {
                                        continue;
                                    }

                                    lista.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ComprasSolicitacaoDAL - Falha na leitura de painel de compras." + Environment.NewLine + ex.Message);
            }

            return lista;
        }

        /// <summary>
        /// Returns released requests ('S') with no Coleta, PedidoItem or SeqNotaItem whose cost
        /// centre exists and whose product code resolves through ProdutosCodigos to a Produtos row,
        /// ordered by Numero. Each row's Id is then reloaded through Ler, so items are filled in
        /// full, including the nested Produto and CCusto. If Ler finds no row for an Id, for
        /// example because the requesting user is missing from Usuarios, its message is ignored and
        /// the item is added with little more than its Id.
        /// </summary>
        public static IList<CompraSolicitacao> GetAbertas()
        {
            IList<CompraSolicitacao> lista = new List<CompraSolicitacao>();

            try
            {
                using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCommand = vinculo.CreateCommand())
                    {
                        // The comma joins with ProdutosCodigos and Produtos act as inner joins, so
                        // a request whose product code has no principal product is left out. If
                        // ProdutosCodigos held several rows for one code, the request would appear
                        // once per row.
                        string sql = "select \r\n" +
                            "  RTRIM(ComprasSolicitacoes.Numero) as 'Id', \r\n" +
                            "  (RTRIM(CCustos.Nome) + ' ' + RTRIM(CCustos.Codigo)) as 'CCustoNome', \r\n" +
                            "  RTRIM(ComprasSolicitacoes.Produto) as CodProduto, \r\n" +
                            "  RTRIM(ComprasSolicitacoes.ProdutoNome) as 'ProdutoNome', \r\n" +
                            "  (select rtrim(ProdutosCategorias.Nome) \r\n" +
                            "     from ProdutosCategorias\r\n" +
                            "          inner join ProdutosCodigos\r\n" +
                            "          on ProdutosCodigos.Codigo = ComprasSolicitacoes.Produto\r\n" +
                            "          inner join Produtos\r\n" +
                            "          on Produtos.Codigo = ProdutosCodigos.CodigoPrincipal\r\n" +
                            "          where ProdutosCategorias.Codigo = Produtos.Categoria) as Categoria,     \r\n" +
                            "  ComprasSolicitacoes.Quantidade, \r\n" +
                            "  ComprasSolicitacoes.Unidade, \r\n" +
                            "  ComprasSolicitacoes.DataSolicitacao, \r\n" +
                            "  case\r\n" +
                            "    when Liberacao = 'S' then 'Liberada'\r\n" +
                            "    when Liberacao = 'P' then 'Pendente'\r\n" +
                            "    else Liberacao\r\n" +
                            "    end as LiberacaoNome,\r\n" +
                            "  ComprasSolicitacoes.Marca,\r\n" +
                            "      ComprasSolicitacoes.Origem, \r\n" +
                            "      case \r\n" +
                            "          when ComprasSolicitacoes.Origem = '' then 'Indefinida' \r\n" +
                            "          when ComprasSolicitacoes.Origem = 'MAN' then 'Manual' \r\n" +
                            "          when ComprasSolicitacoes.Origem = 'ORC' then 'Orçamento' \r\n" +
                            "          when ComprasSolicitacoes.Origem = 'REP' then 'Reposição' \r\n" +
                            "          else ComprasSolicitacoes.Origem\r\n" +
                            "          end as OrigemNome, \r\n" +
                            "       ComprasSolicitacoes.IdOrigem, \r\n" +
                            "  RTRIM(ComprasSolicitacoes.Observacao) as 'Observacao',\r\n" +
                            "  coalesce((select (RTRIM(Usuarios.Nome) + ' ' + RTRIM(Usuarios.Codigo)) \r\n" +
                            "              from Usuarios \r\n" +
                            "             where Usuarios.Codigo = ComprasSolicitacoes.UsuarioSolicitante), ' ') as UsuarioNome\r\n" +
                            " from ComprasSolicitacoes, CCustos, ProdutosCodigos, Produtos \r\n" +
                            "where CCustos.Codigo = ComprasSolicitacoes.CCusto \r\n" +
                            "  and ProdutosCodigos.Codigo = ComprasSolicitacoes.Produto\r\n" +
                            "  and Produtos.Codigo = ProdutosCodigos.CodigoPrincipal\r\n" +
                            "  and ComprasSolicitacoes.Coleta is null \r\n" +
                            "  and ComprasSolicitacoes.PedidoItem is null \r\n" +
                            "  and ComprasSolicitacoes.SeqNotaItem is null\r\n" +
                            "  and ComprasSolicitacoes.Liberacao = 'S'\r\n" +
                            "order by ComprasSolicitacoes.Numero\r\n";

                        sqlCommand.CommandText = sql;
                        vinculo.Open();
                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    CompraSolicitacao item = new CompraSolicitacao();

                                    item.Id = int.Parse(reader["Id"].ToString());
                                    // Ler opens its own connection for each item while this reader
                                    // is still open on the first one, and each call also loads the
                                    // nested Produto and CCusto.
                                    Ler(item);
                                    lista.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ComprasSolicitacaoDAL - Falha na captura de solicitações abertas." + Environment.NewLine + ex.Message);
            }

            return lista;
        }

        /// <summary>
        /// Returns the total quantity still requested for a product: the sum over requests that are
        /// released ('S') or pending ('P') and for which no receiving note is found. Trace: for
        /// requests of 10 ('S', no note), 5 ('P', note sequence 42 found) and 3 ('N'), the result
        /// is 10.
        /// </summary>
        public static decimal GetSolicitada(string codProduto)
        {
            decimal retorno = 0;
            try
            {
                using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = vinculo.CreateCommand())
                    {
                        // The subquery follows note item to order item to the proposal for the
                        // request's Coleta and yields a SeqNota, or '0' when none exists. The '<
                        // 1' test keeps only requests where nothing was found. The outer coalesce
                        // makes the sum 0 instead of null when no request qualifies.
                        string sql = " select coalesce(sum(ComprasSolicitacoes.Quantidade), 0) \r\n"
                                + "   from ComprasSolicitacoes\r\n"
                                + " where (ComprasSolicitacoes.Liberacao = 'S' or ComprasSolicitacoes.Liberacao = 'P')\r\n"
                                + "   and ComprasSolicitacoes.Produto = @Produto\r\n"
                                + "   and (coalesce((select top 1 MVItens.SeqNota\r\n"
                                + "                    from MVItens\r\n"
                                + "                         inner join PedidosItens\r\n"
                                + "                            on PedidosItens.Seq = MVItens.PedidoItem\r\n"
                                + "                         inner join ComprasColetasPropostas\r\n"
                                + "                            on ComprasColetasPropostas.PedidoItem = PedidosItens.Seq\r\n"
                                + "                           and ComprasColetasPropostas.Coleta = ComprasSolicitacoes.Coleta\r\n"
                                + "              ), '0') < 1)";
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        vinculo.Open();
                        // The direct cast requires the scalar to arrive as a decimal; the coalesce
                        // above keeps it from being DBNull.
                        retorno = (decimal)command.ExecuteScalar();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ComprasSolicitacaoDAL - Falha na captura de solicitações por produto." + Environment.NewLine + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Same total as the one-argument overload, further restricted to requests of the given
        /// cost centre code.
        /// </summary>
        public static decimal GetSolicitada(string codProduto, string codCCusto)
        {
            decimal retorno = 0;
            try
            {
                using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = vinculo.CreateCommand())
                    {
                        string sql = " select coalesce(sum(ComprasSolicitacoes.Quantidade), 0) \r\n"
                                + "   from ComprasSolicitacoes\r\n"
                                + " where (ComprasSolicitacoes.Liberacao = 'S' or ComprasSolicitacoes.Liberacao = 'P')\r\n"
                                + "   and ComprasSolicitacoes.Produto = @Produto\r\n"
                                + "   and ComprasSolicitacoes.CCusto = @CCusto\r\n"
                                + "   and (coalesce((select top 1 MVItens.SeqNota\r\n"
                                + "                    from MVItens\r\n"
                                + "                         inner join PedidosItens\r\n"
                                + "                            on PedidosItens.Seq = MVItens.PedidoItem\r\n"
                                + "                         inner join ComprasColetasPropostas\r\n"
                                + "                            on ComprasColetasPropostas.PedidoItem = PedidosItens.Seq\r\n"
                                + "                           and ComprasColetasPropostas.Coleta = ComprasSolicitacoes.Coleta\r\n"
                                + "              ), '0') < 1)";
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Produto", codProduto));
                        command.Parameters.Add(new SqlParameter("@CCusto", codCCusto));
                        vinculo.Open();
                        retorno = (decimal)command.ExecuteScalar();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ComprasSolicitacaoDAL - Falha na captura de solicitações por produto e c de custo." + Environment.NewLine + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Lists orders dated between DataInferior and DataSuperior with Fato 'ENT', Status 'A' and
        /// Tipo 'N', optionally restricted to the selection's cost centres and ordered by number.
        /// Only the order numbers are selected. Each is then loaded in full by PedidoDAL.Ler, one
        /// call per order while this reader stays open.
        /// </summary>
        public static List<Pedido> GetPedidos(CompraSolicitacaoSelecao selecao)
        {
            List<Pedido> lista = new List<Pedido>();

            try
            {
                using (SqlConnection vinculo = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCommand = vinculo.CreateCommand())
                    {
                        string sql = " select Pedidos.Numero as Id\r\n" +
                            "   from Pedidos\r\n" +
                            "  where Pedidos.Data between @DataInferior and @DataSuperior\r\n" +
                            "    and Pedidos.Fato = 'ENT'\r\n" +
                            "    and Pedidos.Status = 'A'\r\n" +
                            "    and Pedidos.Tipo = 'N'\r\n";

                        string textoLista;
                        textoLista = selecao.CCustosLista.Trim();
                        if (textoLista == "")
                        {
                            textoLista = "*";
                        }
                        // An empty or '*' value means every cost centre. Other values are turned
                        // into a clause on Pedidos.CCusto by Util.GetWhere and appended before the
                        // order by.
                        if (textoLista != "*")
                        {
                            sql += Util.GetWhere("Pedidos.CCusto", textoLista);
                        }

                        sql += " order by Pedidos.Numero ";

                        sqlCommand.CommandText = sql;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@DataInferior", selecao.DataInferior));
                        sqlCommand.Parameters.Add(new SqlParameter("@DataSuperior", selecao.DataSuperior));
                        vinculo.Open();
                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {

                                    Pedido item = new Pedido();

                                    item.Id = int.Parse(reader["Id"].ToString());
                                    PedidoDAL.Ler(item);

                                    lista.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ComprasSolicitacaoDAL - Falha na leitura de pedido para o painel de compras." + Environment.NewLine + ex.Message);
            }

            return lista;
        }
    }
}
