/*
 * Reads, validates, inserts, updates and deletes purchase-quotation proposals in
 * ComprasColetasPropostas, where each row is keyed by Coleta, Fornecedor and Produto. Incluir and
 * Alterar first run Consistir, which joins the messages of the per-field Consistir* checks. They
 * then call Existe, so a write reaches the database only when every field passes and the key is
 * absent (insert) or present (update). Excluir skips field validation and checks existence only.
 * Each method opens its own SqlConnection from RegraNegocio.Conexao, and each successful write is
 * followed by a LoggDAL.Incluir entry tagged INCL, ALTE or EXCL.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;
using System.Linq;

namespace Persistencia.Comercial
{
    public class CompraPropostaDAL
    {

        /// <summary>
        /// Fills the given proposta in place from the row matching its three key fields and returns
        /// "" when a row was found, or a "Não existe" message otherwise. The key properties must
        /// already be set by the caller.
        /// </summary>
        public static string Ler(CompraProposta proposta)
        {
            string msg = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try block, so a failure to connect
                // propagates as the original exception rather than the wrapped "Falha na leitura"
                // one.
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    // The implicit inner join with ProdutosCodigos supplies Unidade, so a proposal
                    // whose product has no ProdutosCodigos row returns nothing and is reported as
                    // not existing. PedidoItem is coalesced to 0, which is the same value
                    // ConsistirPedidoItem treats as "no order item".
                    string sql = @" select 
      ComprasColetasPropostas.Coleta, 
      ComprasColetasPropostas.Fornecedor, 
      ComprasColetasPropostas.Produto, 
      ComprasColetasPropostas.ProdutoNome as Nome,
      ProdutosCodigos.Unidade,
      ComprasColetasPropostas.Marca,
      ComprasColetasPropostas.ProdutoCodigoFornecedor,
      ComprasColetasPropostas.DataProposta, 
      ComprasColetasPropostas.DataValidade, 
      ComprasColetasPropostas.PrecoUnit, 
      ComprasColetasPropostas.PrecoUnitFinal, 
      ComprasColetasPropostas.Quantidade, 
      ComprasColetasPropostas.PrazoEntrega, 
      ComprasColetasPropostas.Impostos, 
      ComprasColetasPropostas.Acrescimos, 
      ComprasColetasPropostas.Frete, 
      ComprasColetasPropostas.DifAliquota, 
      ComprasColetasPropostas.CondicaoPag,
      ComprasColetasPropostas.Observacao, 
      ComprasColetasPropostas.Designado, 
      coalesce(ComprasColetasPropostas.PedidoItem, 0) as PedidoItem 
 from ComprasColetasPropostas, ProdutosCodigos
where ComprasColetasPropostas.Coleta = @Coleta
  and ComprasColetasPropostas.Fornecedor = @Fornecedor
  and ComprasColetasPropostas.Produto = @Produto
  and ProdutosCodigos.Codigo = ComprasColetasPropostas.Produto";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Coleta", proposta.CodCotacao));
                    cmd.Parameters.Add(new SqlParameter("@Fornecedor", proposta.CodFornecedor));
                    cmd.Parameters.Add(new SqlParameter("@Produto", proposta.CodProduto));

                    // Tracks whether any row was read. If the join yields several rows, each one
                    // overwrites the same proposta, so the last row read wins.
                    bool existe = false;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            existe = true;
                            // Values go through ToString() and Parse, so a NULL in any numeric or
                            // date column becomes "" and Parse throws. The catch below turns that
                            // into the wrapped read-failure exception.
                            proposta.CodCotacao = int.Parse(reader["Coleta"].ToString());
                            proposta.CodFornecedor = reader["Fornecedor"].ToString().Trim();
                            proposta.CodProduto = reader["Produto"].ToString().Trim();
                            proposta.NomeProduto = reader["Nome"].ToString().Trim();
                            proposta.Unidade = reader["Unidade"].ToString();
                            proposta.Marca = reader["Marca"].ToString();
                            proposta.ProdutoCodigoFornecedor = reader["ProdutoCodigoFornecedor"].ToString();
                            proposta.DataProposta = DateTime.Parse(reader["DataProposta"].ToString());
                            proposta.DataValidade = DateTime.Parse(reader["DataValidade"].ToString());
                            proposta.Quantidade = decimal.Parse(reader["Quantidade"].ToString());
                            proposta.PrecoUnit = decimal.Parse(reader["PrecoUnit"].ToString());
                            proposta.PrecoUnitFinal = decimal.Parse(reader["PrecoUnitFinal"].ToString());
                            proposta.PrazoEntrega = int.Parse(reader["PrazoEntrega"].ToString());
                            proposta.Impostos = decimal.Parse(reader["Impostos"].ToString());
                            proposta.Acrescimos = decimal.Parse(reader["Acrescimos"].ToString());
                            proposta.Frete = decimal.Parse(reader["Frete"].ToString());
                            proposta.DifAliquota = decimal.Parse(reader["DifAliquota"].ToString());
                            proposta.CodCPG = reader["CondicaoPag"].ToString();
                            proposta.Observacao = reader["Observacao"].ToString().Trim();
                            // The Designado column is exposed as Status, and Incluir and Alterar
                            // write Status back to Designado.
                            proposta.Status = reader["Designado"].ToString().Trim();
                            proposta.SeqPedidoItem = int.Parse(reader["PedidoItem"].ToString());
                        }
                    }

                    if (!existe)
                    {
                        msg = "Não existe a proposta. ";
                    }
                }
                catch (Exception e)
                {
                    // Only the inner message is kept in the new exception, so callers lose the
                    // original exception type and stack.
                    throw new Exception("CompraPropostaDAL - Falha na leitura de proposta. \n" + e.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Returns true when at least one row has the given key. For example, a count of 0 yields
        /// false and a count of 1 or more leaves the initial true. The key values are used as
        /// given, with no trimming.
        /// </summary>
        public static bool Existe(int cotacao, string fornecedor, string produto)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;

                try
                {
                    string sql = @"select count(*) from ComprasColetasPropostas ";
                    sql += " where Coleta = @Coleta ";
                    sql += "   and Fornecedor = @Fornecedor ";
                    sql += "   and Produto = @Produto ";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Coleta", cotacao));
                    cmd.Parameters.Add(new SqlParameter("@Fornecedor", fornecedor));
                    cmd.Parameters.Add(new SqlParameter("@Produto", produto));
                    // The count(*) result comes back boxed as int, which is why the direct (int)
                    // cast works here.
                    int nRegistros = (int)cmd.ExecuteScalar();
                    if (nRegistros == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CompraPropostaDAL - Falha em ver se existe de proposta. \n" + e.Message);
                }

                return existe;
            }
        }

        /// <summary>
        /// Validates the whole proposta, refuses a duplicate key, then inserts one row and logs it.
        /// It returns "" on success, and every failure path throws instead of returning a message.
        /// </summary>
        public static string Incluir(CompraProposta proposta)
        {
            string msg = CompraPropostaDAL.Consistir(proposta);
            // Consistir returns "" only when every field check passed. Otherwise the thrown
            // message lists one line per failing field.
            if (!msg.Equals("")) throw new Exception("CompraPropostaDAL - Erros detectados.\n" + msg);

            // The duplicate check runs on a separate connection opened by Existe, before this
            // method opens its own.
            if (CompraPropostaDAL.Existe(proposta.CodCotacao, proposta.CodFornecedor, proposta.CodProduto))
            {
                throw new Exception("CompraPropostaDAL - Já existe a proposta.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();

                    try
                    {
                        // The column list and the values list must stay in the same order. Unidade
                        // is not stored here, because Ler takes it from ProdutosCodigos.
                        string sql = @" insert into ComprasColetasPropostas ( 
      Coleta, 
      Fornecedor, 
      Produto, 
      ProdutoNome, 
      Marca, 
      ProdutoCodigoFornecedor, 
      DataProposta, 
      PrecoUnit,  
      PrecoUnitFinal, 
      Quantidade, 
      PrazoEntrega,  
      Impostos, 
      Acrescimos, 
      Frete, 
      DifAliquota, 
      CondicaoPag, 
      DataValidade,
      Observacao,
      Designado,
      PedidoItem
 ) values ( 
      @Coleta, 
      @Fornecedor, 
      @Produto, 
      @ProdutoNome, 
      @Marca, 
      @ProdutoCodigoFornecedor, 
      @DataProposta, 
      @PrecoUnit,  
      @PrecoUnitFinal, 
      @Quantidade, 
      @PrazoEntrega,  
      @Impostos, 
      @Acrescimos, 
      @Frete, 
      @DifAliquota, 
      @CondicaoPag, 
      @DataValidade,
      @Observacao,
      @Designado,
      @PedidoItem
) ";
                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Coleta", proposta.CodCotacao));
                        // Text fields are trimmed before storage, and Trim on a null property
                        // throws inside the try, so it surfaces as the wrapped inclusion failure.
                        cmd.Parameters.Add(new SqlParameter("@Fornecedor", proposta.CodFornecedor.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Produto", proposta.CodProduto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@ProdutoNome", proposta.NomeProduto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Marca", proposta.Marca.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@ProdutoCodigoFornecedor", proposta.ProdutoCodigoFornecedor.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@DataProposta", proposta.DataProposta));
                        cmd.Parameters.Add(new SqlParameter("@PrecoUnit", proposta.PrecoUnit));
                        cmd.Parameters.Add(new SqlParameter("@PrecoUnitFinal", proposta.PrecoUnitFinal));
                        cmd.Parameters.Add(new SqlParameter("@Quantidade", proposta.Quantidade));
                        cmd.Parameters.Add(new SqlParameter("@PrazoEntrega", proposta.PrazoEntrega));
                        cmd.Parameters.Add(new SqlParameter("@Impostos", proposta.Impostos));
                        cmd.Parameters.Add(new SqlParameter("@Acrescimos", proposta.Acrescimos));
                        cmd.Parameters.Add(new SqlParameter("@Frete", proposta.Frete));
                        cmd.Parameters.Add(new SqlParameter("@DifAliquota", proposta.DifAliquota));
                        cmd.Parameters.Add(new SqlParameter("@CondicaoPag", proposta.CodCPG));
                        cmd.Parameters.Add(new SqlParameter("@DataValidade", proposta.DataValidade));
                        cmd.Parameters.Add(new SqlParameter("@Observacao", proposta.Observacao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Designado", proposta.Status));
                        // SeqPedidoItem goes through Util.GetDBNull instead of being passed
                        // directly like the other values.
                        cmd.Parameters.Add(new SqlParameter("@PedidoItem", Util.GetDBNull(proposta.SeqPedidoItem)));
                        cmd.ExecuteNonQuery();
                        // The log entry key is "cotação fornecedor produto", joined with single
                        // spaces. Because this call sits inside the try after ExecuteNonQuery, a
                        // logging failure is reported as an inclusion failure even though the row
                        // was already inserted.
                        LoggDAL.Incluir("CompraProposta", proposta.CodCotacao.ToString() + " " + proposta.CodFornecedor.Trim() + " " + proposta.CodProduto.Trim(), "INCL", "");
                    }

                    catch (Exception e)
                    {
                        throw new Exception("CompraPropostaDAL - Falha na inclusão de proposta. \n" + e.Message);
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Same validation as Incluir but requires the key to exist already, then overwrites every
        /// non-key column of that row and logs it with ALTE.
        /// </summary>
        public static string Alterar(CompraProposta proposta)
        {
            string msg = CompraPropostaDAL.Consistir(proposta);
            // Any non-empty message throws here, so the msg returned at the end of the method is
            // always "".
            if (!msg.Equals("")) throw new Exception("CompraPropostaDAL - Erros detectados.\n" + msg);

            if (!CompraPropostaDAL.Existe(proposta.CodCotacao, proposta.CodFornecedor, proposta.CodProduto))
            {
                throw new Exception("CompraPropostaDAL - Não existe a proposta.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();

                    try
                    {
                        // Only non-key columns are in the SET list. The key triple in the WHERE
                        // clause cannot be changed through this method, because changing it would
                        // point the update at a different row.
                        string sql = @" update ComprasColetasPropostas set 
      ProdutoNome = @ProdutoNome, 
      Marca = @Marca, 
      ProdutoCodigoFornecedor = @ProdutoCodigoFornecedor, 
      DataProposta = @DataProposta, 
      PrecoUnit = @PrecoUnit,  
      PrecoUnitFinal = @PrecoUnitFinal, 
      Quantidade = @Quantidade, 
      PrazoEntrega = @PrazoEntrega,  
      Impostos = @Impostos, 
      Acrescimos = @Acrescimos, 
      Frete = @Frete, 
      DifAliquota = @DifAliquota, 
      CondicaoPag = @CondicaoPag, 
      DataValidade = @DataValidade,
      Observacao = @Observacao,
      Designado = @Designado,
      PedidoItem = @PedidoItem
where Coleta = @Coleta
  and Fornecedor = @Fornecedor
  and Produto = @Produto";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Coleta", proposta.CodCotacao));
                        cmd.Parameters.Add(new SqlParameter("@Fornecedor", proposta.CodFornecedor.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Produto", proposta.CodProduto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@ProdutoNome", proposta.NomeProduto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Marca", proposta.Marca.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@ProdutoCodigoFornecedor", proposta.ProdutoCodigoFornecedor.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@DataProposta", proposta.DataProposta));
                        cmd.Parameters.Add(new SqlParameter("@PrecoUnit", proposta.PrecoUnit));
                        cmd.Parameters.Add(new SqlParameter("@PrecoUnitFinal", proposta.PrecoUnitFinal));
                        cmd.Parameters.Add(new SqlParameter("@Quantidade", proposta.Quantidade));
                        cmd.Parameters.Add(new SqlParameter("@PrazoEntrega", proposta.PrazoEntrega));
                        cmd.Parameters.Add(new SqlParameter("@Impostos", proposta.Impostos));
                        cmd.Parameters.Add(new SqlParameter("@Acrescimos", proposta.Acrescimos));
                        cmd.Parameters.Add(new SqlParameter("@Frete", proposta.Frete));
                        cmd.Parameters.Add(new SqlParameter("@DifAliquota", proposta.DifAliquota));
                        cmd.Parameters.Add(new SqlParameter("@CondicaoPag", proposta.CodCPG));
                        cmd.Parameters.Add(new SqlParameter("@DataValidade", proposta.DataValidade));
                        cmd.Parameters.Add(new SqlParameter("@Observacao", proposta.Observacao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Designado", proposta.Status));
                        cmd.Parameters.Add(new SqlParameter("@PedidoItem", Util.GetDBNull(proposta.SeqPedidoItem)));
                        cmd.ExecuteNonQuery();
                        // As in Incluir, this log call runs after the update has executed, so a
                        // logging exception is wrapped as an alteration failure.
                        LoggDAL.Incluir("CompraProposta", proposta.CodCotacao.ToString() + " " + proposta.CodFornecedor.Trim() + " " + proposta.CodProduto.Trim(), "ALTE", "");
                    }

                    catch (Exception e)
                    {
                        throw new Exception("CompraPropostaDAL - Falha na alteração de proposta. \n" + e.Message);
                    }
                }

                return msg;
            }
        }

        /// <summary>
        /// Deletes the row with the proposta's key after confirming it exists, with no field
        /// validation, and logs it with EXCL. It returns "" on success.
        /// </summary>
        public static string Excluir(CompraProposta proposta)
        {
            string msg = "";
            if (!CompraPropostaDAL.Existe(proposta.CodCotacao, proposta.CodFornecedor, proposta.CodProduto))
            {
                throw new Exception("CompraPropostaDAL - Não existe a proposta.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string sql = @"delete from ComprasColetasPropostas ";
                        sql += " where Coleta = @Coleta ";
                        sql += "   and Fornecedor = @Fornecedor ";
                        sql += "   and Produto = @Produto ";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        // Unlike Incluir and Alterar, the key strings are passed untrimmed here,
                        // matching the untrimmed values Existe just checked.
                        cmd.Parameters.Add(new SqlParameter("@Coleta", proposta.CodCotacao));
                        cmd.Parameters.Add(new SqlParameter("@Fornecedor", proposta.CodFornecedor));
                        cmd.Parameters.Add(new SqlParameter("@Produto", proposta.CodProduto));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("CompraProposta", proposta.CodCotacao.ToString() + " " + proposta.CodFornecedor.Trim() + " " + proposta.CodProduto.Trim(), "EXCL", "");
                    }

                    catch (Exception e)
                    {
                        throw new Exception("CompraPropostaDAL - Falha na exclusão de proposta. \n" + e.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Runs every field check in a fixed order and concatenates their messages. Each message
        /// ends in Environment.NewLine, so the result is "" when valid or one line per failing
        /// field. For example, a bad supplier and a zero price give two lines.
        /// </summary>
        public static string Consistir(CompraProposta proposta)
        {
            string msg = "";

            try
            {
                // Numeric and date properties are turned into strings with ToString() before
                // checking, so the validators receive text in the current culture's format.
                msg = CompraPropostaDAL.ConsistirCotacao(proposta.CodCotacao.ToString());
                msg += CompraPropostaDAL.ConsistirFornecedor(proposta.CodFornecedor);
                msg += CompraPropostaDAL.ConsistirProduto(proposta.CodProduto);
                msg += CompraPropostaDAL.ConsistirProdutoNome(proposta.NomeProduto);
                msg += CompraPropostaDAL.ConsistirDataProposta(proposta.DataProposta.ToString());
                msg += CompraPropostaDAL.ConsistirPrecoUnit(proposta.PrecoUnit.ToString());
                msg += CompraPropostaDAL.ConsistirPrecoUnitFinal(proposta.PrecoUnitFinal.ToString());
                msg += CompraPropostaDAL.ConsistirQuantidade(proposta.Quantidade.ToString());
                msg += CompraPropostaDAL.ConsistirPrazoEntrega(proposta.PrazoEntrega.ToString());
                msg += CompraPropostaDAL.ConsistirImpostos(proposta.Impostos.ToString());
                msg += CompraPropostaDAL.ConsistirAcrescimos(proposta.Acrescimos.ToString());
                msg += CompraPropostaDAL.ConsistirFrete(proposta.Frete.ToString());
                msg += CompraPropostaDAL.ConsistirDifAliquota(proposta.DifAliquota.ToString());
                msg += CompraPropostaDAL.ConsistirCondicaoPag(proposta.CodCPG);
                msg += CompraPropostaDAL.ConsistirDataValidade(proposta.DataValidade.ToString());
                msg += CompraPropostaDAL.ConsistirObservacao(proposta.Observacao);
                msg += CompraPropostaDAL.ConsistirDesignacao(proposta.Status);
                msg += CompraPropostaDAL.ConsistirPedidoItem(proposta.SeqPedidoItem.ToString());
            }

            catch (Exception e)
            {
                // Exceptions from the lookup checks, such as supplier, product, payment-condition
                // or order-item queries, are wrapped with the consistency-failure prefix.
                throw new Exception("CompraPropostaDAL - Falha na consistência de proposta. \n" + e.Message);
            }

            return msg;
        }

        /// <summary>
        /// Passes the cotação text to Util.ConsistirNum with 0 as the only extra argument. Any
        /// non-empty result from Util is replaced by this field's own message, and the same
        /// replacement pattern is used by the other checks.
        /// </summary>
        public static string ConsistirCotacao(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 0).Equals("")) msg = "Id cotação inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// A supplier code is valid only if CliforDAL.Existe finds it.
        /// </summary>
        public static string ConsistirFornecedor(string x)
        {
            string msg = "";
            if (!CliforDAL.Existe(x)) msg = "Fornecedor inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// A product code is valid only if ProdutoDAL.Existe finds it.
        /// </summary>
        public static string ConsistirProduto(string x)
        {
            string msg = "";
            msg = "";
            if (!ProdutoDAL.Existe(x)) msg = "Código produto inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Delegates to Util.ConsistirAlfa with 120 and discards Util's detail message in favour of
        /// a fixed one that includes the rejected value.
        /// </summary>
        public static string ConsistirProdutoNome(string x)
        {
            string msg = Util.ConsistirAlfa(x, 120);
            if (!msg.Equals("")) msg = "Nome do produto inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The proposal date and the validity date both use Util.ConsistirData with the same
        /// arguments, 7200 and 7200.
        /// </summary>
        public static string ConsistirDataProposta(string x)
        {
            string msg = Util.ConsistirData(x, 7200, 7200);
            if (!msg.Equals("")) msg = " Data da proposta inválida " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirDataValidade(string x)
        {
            string msg = Util.ConsistirData(x, 7200, 7200);
            if (!msg.Equals("")) msg = " Data da validade inválida " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Both price checks call Util.ConsistirNum with 4, 0.01m and 99999999m. Quantity differs
        /// only in passing 0m instead of 0.01m.
        /// </summary>
        public static string ConsistirPrecoUnit(string x)
        {
            string msg = Util.ConsistirNum(x, 4, 0.01m, 99999999m);
            if (!msg.Equals("")) msg = "Preço unitário inválido. " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirPrecoUnitFinal(string x)
        {
            string msg = Util.ConsistirNum(x, 4, 0.01m, 99999999m);
            if (!msg.Equals("")) msg = "Preço unitário final inválido. " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirQuantidade(string x)
        {
            string msg = Util.ConsistirNum(x, 4, 0m, 99999999m);
            if (!msg.Equals("")) msg = "Quantidade inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Delivery time is checked with 0 as the second argument and 0m to 9999m as the last two,
        /// matching the int PrazoEntrega that Ler parses.
        /// </summary>
        public static string ConsistirPrazoEntrega(string x)
        {
            string msg = Util.ConsistirNum(x, 0, 0m, 9999m);
            if (!msg.Equals("")) msg = "Prazo de entrega inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Taxes, surcharges, freight and rate difference all share the arguments 2, 0m and
        /// 99999999m.
        /// </summary>
        public static string ConsistirImpostos(string x)
        {
            string msg = Util.ConsistirNum(x, 2, 0m, 99999999m);
            if (!msg.Equals("")) msg = "Valor de impostos inválido. " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirAcrescimos(string x)
        {
            string msg = Util.ConsistirNum(x, 2, 0m, 99999999m);
            if (!msg.Equals("")) msg = "Valor de acréscimos inválido. " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirFrete(string x)
        {
            string msg = Util.ConsistirNum(x, 2, 0m, 99999999m);
            if (!msg.Equals("")) msg = "Valor de frete inválido. " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirDifAliquota(string x)
        {
            string msg = Util.ConsistirNum(x, 2, 0m, 99999999m);
            if (!msg.Equals("")) msg = "Diferença de alíquota inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// A payment-condition code is valid only if CPGDAL.Existe finds it.
        /// </summary>
        public static string ConsistirCondicaoPag(string x)
        {
            string msg = "";
            msg = "";
            if (!CPGDAL.Existe(x)) msg = "Código de condição de pagamento inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Validates a buyer code against VendedorDAL.Existe.
        /// </summary>
        public static string ConsistirComprador(string x)
        {
            string msg = "";
            msg = "";
            if (!VendedorDAL.Existe(x)) msg = "Comprador inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The status text must pass Util.ConsistirFaixa against the list in
        /// CompraProposta.StatusValidos.
        /// </summary>
        public static string ConsistirDesignacao(string x)
        {
            string msg = Util.ConsistirFaixa(x, CompraProposta.StatusValidos);
            if (!msg.Equals("")) msg = "Staus de designação inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// "0" means no linked order item and skips both checks. Any other value must first pass
        /// the numeric check with 0 and the arguments 0m to 999999m. Only then is it parsed and
        /// looked up through PedidoDAL.ExisteItem, so int.Parse never sees text that failed the
        /// numeric check. For example, "0" gives "", while "15" gives "" only when item 15 exists.
        /// </summary>
        public static string ConsistirPedidoItem(string x)
        {
            string msg = "";

            if (!x.Equals("0"))
            {
                if (!Util.ConsistirNum(x, 0, 0m, 999999m).Equals("")) return "Seq de item de pedido inválido. " + x + Environment.NewLine;
                if (!PedidoDAL.ExisteItem(int.Parse(x))) return "Seq de item de pedido não existe. " + x + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Uses Util.ConsistirAlfaBranco with 600, a different Util check from the one used for the
        /// product name.
        /// </summary>
        public static string ConsistirObservacao(string x)
        {
            string msg = Util.ConsistirAlfaBranco(x, 600);
            if (!msg.Equals("")) msg = "Observação inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Checks the brand with Util.ConsistirAlfaBranco and 30, the same Util call as the
        /// observation check with a smaller limit.
        /// </summary>
        public static string ConsistirMarca(string x)
        {
            string msg = Util.ConsistirAlfaBranco(x, 30);
            if (!msg.Equals("")) msg = "Marca inválida. " + x + Environment.NewLine;
            return msg;
        }
    }
}
