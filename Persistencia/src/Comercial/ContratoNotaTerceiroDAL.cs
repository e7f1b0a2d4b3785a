/*
 * Reads, validates and writes third-party notes tied to a contract. Each note is stored as a
 * header row in ContratosNotasTerceiros, with item rows and installment rows keyed by
 * NotaTerceiro. Incluir and Alterar first run Consistir, which joins one message line per failed
 * check, and throw if anything came back. They then write the header and pass the same command and
 * transaction to EditarItens and EditarParcelas, which delete and reinsert the child rows. Ler
 * rebuilds the whole object from the three tables and fills supplier, product and account details
 * through the other DALs.
 */
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;
using System;
using Modelo.Comercial;
using Persistencia.Financeiro;

namespace Persistencia.Comercial
{
    /// <summary>
    /// Has no fields and every method is static, so calls share no state. Ler, Existe, Duplicidade,
    /// Incluir, Alterar, Excluir and GetParcelasFaturadas each open and close their own connection.
    /// </summary>
    public class ContratoNotaTerceiroDAL {

        /// <summary>
        /// Loads the note whose Id is already set on nota, overwrites its fields and replaces its
        /// Itens and Parcelas lists. Returns an empty string on success, or a message when no
        /// header row matched. Even in that case the item and installment queries still run and
        /// only pick up rows whose NotaTerceiro equals that Id. Any database or parse error is
        /// rethrown as a new Exception that carries only the inner message.
        /// </summary>
        public static string Ler(ContratoNotaTerceiro nota)
        {
            string ret = "";

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                // One command serves all three queries, so each query clears Parameters before
                // adding @Id again; otherwise the earlier @Id would stay in the collection next to
                // the new one.
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    string sql = " select \r\n" +
"   Id, \r\n" +
"   Contrato,\r\n" +
"   Item,\r\n" +
"   Serie, \r\n" +
"   Numero, \r\n" +
"   DataEmissao, \r\n" +
"   Fornecedor,\r\n" +
"   Valor, \r\n" +
"   Observacao\r\n" +
"from ContratosNotasTerceiros \r\n" +
"where Id = @Id ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", nota.Id));
                    // The reader does not report a row count, so this flag records whether the
                    // header row was found.
                    bool existe = false;
                    using (SqlDataReader rd = command.ExecuteReader())
                    {
                        nota.Itens.Clear();
                        while (rd.Read())
                        {
                            existe = true;

                            // Each value goes through ToString and then Parse. A NULL column
                            // becomes an empty string, which the Parse calls reject, so the
                            // failure ends in the catch below. DateTime.Parse reads the text using
                            // the current culture.
                            nota.Id = int.Parse(rd["Id"].ToString());
                            nota.IdContrato = int.Parse(rd["Contrato"].ToString());
                            nota.Item = int.Parse(rd["Item"].ToString());
                            nota.Serie = rd["Serie"].ToString().Trim();
                            nota.Numero = int.Parse(rd["Numero"].ToString());
                            nota.DataEmissao = DateTime.Parse(rd["DataEmissao"].ToString().Trim());
                            // Only the supplier code is set here; CliforDAL.Ler fills the rest of
                            // the supplier after the loop.
                            nota.Fornecedor.Codigo = rd["Fornecedor"].ToString().Trim();
                            nota.Valor = decimal.Parse(rd["Valor"].ToString());
                            nota.Observacao = rd["Observacao"].ToString().Trim();

                        }
                        // Runs once after the loop, even when no header row was found, using
                        // whatever Fornecedor.Codigo nota already held.
                        CliforDAL.Ler(nota.Fornecedor);
                    }

                    // A missing note is reported through the return value, not an exception, so
                    // callers must check the string.
                    if (!existe)
                    {
                        ret = "Não existe a nota de terceiro. " + nota.Id.ToString();
                    }

                    sql = " select \r\n" +
"   NotaTerceiro, \r\n" +
"   Item, \r\n" +
"   Produto, \r\n" +
"   Quantidade,  \r\n" +
"   Unidade,\r\n" +
"   Preco,  \r\n" +
"   Valor, \r\n" +
"   Observacao\r\n" +
" from ContratosNotasTerceirosItens \r\n" +
"where NotaTerceiro = @Id ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", nota.Id));
                    // Each item row becomes a new ContratoNotaTerceiroItem whose product is then
                    // completed with ProdutoDAL.Ler before it is added to the list.
                    using (SqlDataReader rd = command.ExecuteReader())
                    {
                        nota.Itens.Clear();
                        while (rd.Read())
                        {
                            ContratoNotaTerceiroItem item = new ContratoNotaTerceiroItem();

                            item.Item = int.Parse(rd["Item"].ToString().Trim());
                            item.Produto.Codigo = rd["Produto"].ToString().Trim();
                            item.Quantidade = decimal.Parse(rd["Quantidade"].ToString());
                            item.Preco = decimal.Parse(rd["Preco"].ToString());
                            item.Unidade = rd["Unidade"].ToString().Trim();
                            item.Valor = decimal.Parse(rd["Valor"].ToString().Trim());
                            item.Observacao = rd["Observacao"].ToString().Trim();
                            ProdutoDAL.Ler(item.Produto);

                            nota.Itens.Add(item);
                        }
                    }


                    // coalesce turns a NULL account link into 0, so int.Parse below succeeds; 0 is
                    // then read as meaning no linked account.
                    sql = " select \r\n" +
"   NotaTerceiro, \r\n" +
"   Parcela,\r\n" +
"   Valor,\r\n" +
"   DataVencimento,\r\n" +
"   coalesce(ContaReceber, 0) as ContaReceber,\r\n" +
"   coalesce(ContaPagar, 0) as ContaPagar\r\n" +
"from ContratosNotasTerceirosParcelas\r\n" +
"where NotaTerceiro = @Id ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", nota.Id));
                    using (SqlDataReader rd = command.ExecuteReader())
                    {
                        nota.Parcelas.Clear();
                        while (rd.Read())
                        {
                            ContratoNotaTerceiroParcela parcela = new ContratoNotaTerceiroParcela();

                            // IdNota is taken from nota.Id instead of the NotaTerceiro column; the
                            // where clause makes the two equal.
                            parcela.IdNota = nota.Id;
                            parcela.Parcela = int.Parse(rd["Parcela"].ToString());
                            parcela.Valor = decimal.Parse(rd["Valor"].ToString());
                            parcela.DataVencimento = DateTime.Parse(rd["DataVencimento"].ToString());
                            parcela.ContaAReceber.Numero = int.Parse(rd["ContaReceber"].ToString());
                            // Only a nonzero number triggers ContaDAL.Ler; with 0 the account
                            // object keeps its default fields.
                            if(parcela.ContaAReceber.Numero != 0)
                            {
                                ContaDAL.Ler(parcela.ContaAReceber);
                            }
                            parcela.ContaAPagar.Numero = int.Parse(rd["ContaPagar"].ToString());
                            if (parcela.ContaAPagar.Numero != 0)
                            {
                                ContaDAL.Ler(parcela.ContaAPagar);
                            }

                            nota.Parcelas.Add(parcela);
                        }
                    }

                }

                catch (Exception erro)
                {
                    // Failures inside the nested DAL reads also land here and are wrapped with the
                    // read-failure prefix.
                    throw new Exception("ContratoNotaTerceiroDAL - Falha na leitura de nota de terceiro.\n" +
                                        erro.Message);
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns true when at least one header row has this Id. ret starts true and is cleared
        /// only when the count is 0.
        /// </summary>
        public static bool Existe(int id)
        {
            bool ret = true;

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    command.CommandText = "select count(*) from ContratosNotasTerceiros where Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));
                    // SQL Server returns count(*) as int, so the direct cast from ExecuteScalar is
                    // valid.
                    int n = (int)command.ExecuteScalar();

                    if (n == 0)
                    {
                        ret = false;    
                    }

                }
                catch (Exception erro)
                {
                    throw new Exception("ContratoNotaTerceiroDAL - Falha em ver se existe. \n" +
                                            erro.Message);
                }
                return ret;
            }

        }

        /// <summary>
        /// Returns true when any header row matches all three of supplier code, series and number.
        /// A note that is already stored matches itself, so checking it against its own values
        /// gives true.
        /// </summary>
        public static bool Duplicidade(string fornecedor, string serie, int numero)
        {
            bool ret = true;

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    command.CommandText = "select count(*) from ContratosNotasTerceiros where Fornecedor = @Fornecedor and Serie = @Serie and Numero = @Numero ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Fornecedor", fornecedor));
                    command.Parameters.Add(new SqlParameter("@Serie", serie));
                    command.Parameters.Add(new SqlParameter("@Numero", numero));
                    int n = (int)command.ExecuteScalar();

                    if (n == 0)
                    {
                        ret = false;
                    }

                }
                catch (Exception erro)
                {
                    throw new Exception("ContratoNotaTerceiroDAL - Falha em ver se duplicidade. \n" +
                                            erro.Message);
                }
                return ret;
            }

        }

        /// <summary>
        /// Runs Consistir, refuses an Id that already has a header row, then inserts the header and
        /// all child rows in one transaction. Returns an empty string on success and writes the new
        /// identity back into nota.Id. Validation errors are thrown, not returned.
        /// </summary>
        public static string Incluir(ContratoNotaTerceiro nota)
        {
            string ret = Consistir(nota);
            if (ret != "")
                throw new Exception("ContratoNotaTerceiroDAL - Erros detectados.\n" + ret);

            if (Existe(nota.Id))
            {
                throw new Exception("ContratoNotaTerceiroDAL - Já existe a nota.");
            }

            ContratoNotaTerceiro antes = new ContratoNotaTerceiro();
            antes.Id = nota.Id;
            ContratoNotaTerceiroDAL.Ler(antes);

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction transacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = transacao;
                        try
                        {
                            // The Id column is omitted. The batched select Scope_Identity()
                            // returns the identity this insert generated, in the same round trip.
                            string sql = " insert into ContratosNotasTerceiros ( \r\n" +
"   Contrato,\r\n" +
"   Item,\r\n" +
"   Serie,\r\n" +
"   Numero, \r\n" +
"   DataEmissao, \r\n" +
"   Fornecedor, \r\n" +
"   Valor,\r\n" +
"   Observacao\r\n" +
" ) values (\r\n" +
"   @Contrato,\r\n" +
"   @Item,\r\n" +
"   @Serie,\r\n" +
"   @Numero, \r\n" +
"   @DataEmissao, \r\n" +
"   @Fornecedor, \r\n" +
"   @Valor,\r\n" +
"   @Observacao\r\n" +
" ); select Scope_Identity(); ";

                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Contrato", nota.IdContrato));
                            command.Parameters.Add(new SqlParameter("@Item", nota.Item));
                            command.Parameters.Add(new SqlParameter("@Serie", nota.Serie));
                            command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                            command.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));
                            command.Parameters.Add(new SqlParameter("@Fornecedor", nota.Fornecedor.Codigo));
                            command.Parameters.Add(new SqlParameter("@Valor", nota.Valor));
                            command.Parameters.Add(new SqlParameter("@Observacao", nota.Observacao));
                            // SCOPE_IDENTITY is numeric, so ExecuteScalar yields a decimal;
                            // Convert.ToInt32 accepts that where a direct int cast would throw.
                            // nota.Id must be set before the two Editar calls because they key the
                            // child rows by it.
                            nota.Id = Convert.ToInt32(command.ExecuteScalar());

                            EditarItens(nota, command);
                            EditarParcelas(nota, command);

                            // Commits only after the header and both child sets are written. An
                            // exception before this leaves the transaction uncommitted, and
                            // disposing it through the using block rolls it back.
                            transacao.Commit();

                            // The log entry is written after the commit. If logging throws, the
                            // catch reports an inclusion failure even though the data is already
                            // committed.
                            LoggDAL.Incluir("ContratoNotaTerceiro", nota.Id.ToString(), "INCL", "");
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("ContratoNotaTerceiroDAL - Falha na inclusão de nota de terceiro. \n" +
                                                erro.Message);
                        }
                        return "";
                    }

                }
            }
        }
 
        /// <summary>
        /// Requires an existing header for nota.Id, overwrites every header column, then rebuilds
        /// items and installments from nota. Returns ret, which is still the empty string from
        /// Consistir when this point is reached.
        /// </summary>
        public static string Alterar(ContratoNotaTerceiro nota)
        {
            string ret = Consistir(nota);
            if (ret != "")
                throw new Exception("ContratoNotaTerceiroDAL - Erros detectados.\n" + ret);

            if (!Existe(nota.Id))
            {
                throw new Exception("ContratoNotaTerceiroDAL - Não existe a nota de terceiro.");
            }

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction transacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = transacao;
                        try
                        {
                            string sql = "update ContratosNotasTerceiros  set \r\n" +
"   Contrato = @Contrato,\r\n" +
"   Item = @Item,\r\n" +
"   Serie = @Serie,\r\n" +
"   Numero = @Numero, \r\n" +
"   DataEmissao = @DataEmissao, \r\n" +
"   Fornecedor = @Fornecedor, \r\n" +
"   Valor = @Valor,\r\n" +
"   Observacao = @Observacao\r\n" +
" where Id = @Id";

                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", nota.Id));
                            command.Parameters.Add(new SqlParameter("@Contrato", nota.IdContrato));
                            command.Parameters.Add(new SqlParameter("@Item", nota.Item));
                            command.Parameters.Add(new SqlParameter("@Serie", nota.Serie));
                            command.Parameters.Add(new SqlParameter("@Numero", nota.Numero));
                            command.Parameters.Add(new SqlParameter("@DataEmissao", nota.DataEmissao));
                            command.Parameters.Add(new SqlParameter("@Fornecedor", nota.Fornecedor.Codigo));
                            command.Parameters.Add(new SqlParameter("@Valor", nota.Valor));
                            command.Parameters.Add(new SqlParameter("@Observacao", nota.Observacao));
                            command.ExecuteNonQuery();
                            command.Parameters.Clear();

                            // The child rows are deleted and reinserted, so any item or
                            // installment missing from nota disappears from the database. An empty
                            // list removes all of them.
                            EditarItens(nota, command);
                            EditarParcelas(nota, command);

                            transacao.Commit();

                            LoggDAL.Incluir("ContratoNotaTerceiro", nota.Id.ToString(), "ALTE", "");

                        }
                        catch (Exception erro)
                        {
                            throw new Exception("ContratoNotaTerceiroDAL - Falha na alteração de nota de terceiro. \n" +
                                                erro.Message);
                        }

                        return ret;

                    }

                }

            }

        }

        /// <summary>
        /// Deletes without running Consistir; the only precondition is that the header exists.
        /// Items, installments and the header are removed in one transaction, so either all three
        /// deletes commit or none do.
        /// </summary>
        public static string Excluir(ContratoNotaTerceiro nota)
        {
            string ret = "";

            if (!Existe(nota.Id))
            {
                throw new Exception("ContratoNotaTerceiroDAL - Não existe a contrato.");
            }

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();

                using (SqlTransaction transacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = transacao;
                        try
                        {
                            // Child rows are deleted before the header, so no item or installment
                            // row is left pointing at a removed note.
                            command.CommandText = " delete from ContratosNotasTerceirosItens where NotaTerceiro  = @Id ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", nota.Id));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from ContratosNotasTerceirosParcelas where NotaTerceiro = @Id ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", nota.Id));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from ContratosNotasTerceiros where Id = @Id ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", nota.Id));
                            command.ExecuteNonQuery();

                            transacao.Commit();

                            LoggDAL.Incluir("ContratoNotaTerceiro", nota.Id.ToString(), "EXCL", "");


                        }
                        catch (Exception erro)
                        {
                            throw new Exception("ContratoNotaTerceiroDAL - Falha na exclusão de nota de terceiro. \n" +
                                                erro.Message);
                        }

                        return ret;

                    }

                }

            }

        }
        
        /// <summary>
        /// Needs a command already tied to an open connection and transaction, normally the
        /// caller's. It overwrites CommandText and Parameters, so the caller cannot rely on them
        /// afterwards. It first deletes every item row for nota.Id and then inserts one row per
        /// entry in nota.Itens, so the list becomes the complete new state. Returns an empty string
        /// on success; errors are thrown.
        /// </summary>
        public static string EditarItens(ContratoNotaTerceiro nota, SqlCommand command)
        {
            try
            {
                string sql = " delete from ContratosNotasTerceirosItens where NotaTerceiro = @NotaTerceiro ";

                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@NotaTerceiro", nota.Id));
                command.ExecuteNonQuery();

                // Item numbers are stored exactly as they appear on the objects; no renumbering or
                // duplicate check happens here.
                foreach (ContratoNotaTerceiroItem item in nota.Itens)
                {
                    sql = "insert into ContratosNotasTerceirosItens ( \r\n" +
"      NotaTerceiro,\r\n" +
"      Item, \r\n" +
"      Produto, \r\n" +
"      Quantidade,\r\n" +
"      Unidade,\r\n" +
"      Preco,\r\n" +
"      Valor, \r\n" +
"      Observacao \r\n" +
") values ( \r\n" +
"      @NotaTerceiro,\r\n" +
"      @Item, \r\n" +
"      @Produto, \r\n" +
"      @Quantidade,\r\n" +
"      @Unidade,\r\n" +
"      @Preco,\r\n" +
"      @Valor, \r\n" +
"      @Observacao \r\n" +
") ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@NotaTerceiro", nota.Id));
                    command.Parameters.Add(new SqlParameter("@Item", item.Item));
                    command.Parameters.Add(new SqlParameter("Produto", item.Produto.Codigo));
                    command.Parameters.Add(new SqlParameter("@Quantidade", item.Quantidade));
                    command.Parameters.Add(new SqlParameter("@Unidade", item.Unidade));
                    command.Parameters.Add(new SqlParameter("@Preco", item.Preco));
                    command.Parameters.Add(new SqlParameter("@Valor", item.Valor));
                    command.Parameters.Add(new SqlParameter("@Observacao", item.Observacao));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception erro)
            {
                throw new Exception("ContratoNotaTerceiroDAL - Falha na edição de itens de nota de terciero. \n" +
                                    erro.Message);
            }

            return "";
        }
    
        /// <summary>
        /// Follows the same pattern as EditarItens for installments: it uses the caller's command
        /// and transaction, deletes all installment rows for nota.Id, then inserts one row per
        /// entry in nota.Parcelas.
        /// </summary>
        public static string EditarParcelas(ContratoNotaTerceiro nota, SqlCommand command)
        {
            try
            {
                string sql = " delete from ContratosNotasTerceirosParcelas where NotaTerceiro = @NotaTerceiro ";

                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@NotaTerceiro", nota.Id));
                command.ExecuteNonQuery();

                foreach (ContratoNotaTerceiroParcela parcela in nota.Parcelas)
                {
                    sql = "insert into ContratosNotasTerceirosParcelas ( \r\n" +
"      NotaTerceiro,\r\n" +
"      Parcela,\r\n" +
"      Valor,\r\n" +
"      DataVencimento,\r\n" +
"      ContaReceber,\r\n" +
"      ContaPagar\r\n" +
") values ( \r\n" +
"      @NotaTerceiro,\r\n" +
"      @Parcela,\r\n" +
"      @Valor,\r\n" +
"      @DataVencimento,\r\n" +
"      @ContaReceber,\r\n" +
"      @ContaPagar\r\n" +
") ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@NotaTerceiro", nota.Id));
                    command.Parameters.Add(new SqlParameter("@Parcela", parcela.Parcela));
                    command.Parameters.Add(new SqlParameter("@Valor", parcela.Valor));
                    command.Parameters.Add(new SqlParameter("@DataVencimento", parcela.DataVencimento));
                    // The account numbers pass through GetDBNull before being stored; Ler turns a
                    // NULL link back into 0 with coalesce.
                    command.Parameters.Add(new SqlParameter("@ContaReceber", Modelo._Util.Util.GetDBNull(parcela.ContaAReceber.Numero)));
                    command.Parameters.Add(new SqlParameter("@ContaPagar", Modelo._Util.Util.GetDBNull(parcela.ContaAPagar.Numero)));
                    command.ExecuteNonQuery();
                }

            }
            catch (Exception erro)
            {
                throw new Exception("ContratoNotaTerceiroDAL - Falha na edição de parcela de nota de terceiro. \n" +
                                    erro.Message);
            }

            return "";
        }
        
        /// <summary>
        /// Runs every field check and concatenates the results; each message ends with
        /// Environment.NewLine. An empty result means the note passed. Example: an unparseable
        /// contract adds two "Contrato inválido" lines, one from ConsistirContrato and one from
        /// ConsistirContratoItem.
        /// </summary>
        public static string Consistir(ContratoNotaTerceiro nota)
        {
            string ret = "";

            try
            {
                ret = ConsistirId(nota.Id.ToString());
                ret += ConsistirContrato(nota.IdContrato.ToString());
                ret += ConsistirContratoItem(nota.IdContrato.ToString(), nota.Item.ToString());
                ret += ConsistirSerie(nota.Serie);
                ret += ConsistirNumero(nota.Numero.ToString());
                // Dates and numbers are converted to strings here so they go through the same
                // string-based helpers as the text fields.
                ret += ConsistirDataEmissao(nota.DataEmissao.ToString());
                ret += ConsistirFornecedor(nota.Fornecedor.Codigo);
                ret += ConsistirValor(nota.Valor.ToString());
                ret += ConsistirObservacao(nota.Observacao);

                // Item messages do not say which item failed; several bad items add several
                // unlabeled lines.
                foreach(ContratoNotaTerceiroItem item in nota.Itens)
                {
                    ret += ConsistirItem(item.Item.ToString());
                    ret += ConsistirProduto(item.Produto.Codigo);
                    ret += ConsistirQuantidade(item.Quantidade.ToString());
                    ret += ConsistirPreco(item.Preco.ToString());
                    ret += ConsistirUnidade(item.Unidade);
                    ret += ConsistirPreco(item.Preco.ToString());
                    ret += ConsistirValor(item.Valor.ToString());
                    ret += ConsistirObservacao(item.Observacao);
                }

                // Installment values are checked with ConsistirValor, so a failure here reads
                // "Valor da nota inválido".
                foreach(ContratoNotaTerceiroParcela parcela in nota.Parcelas)
                {
                    ret += ConsistirParcela(parcela.Parcela.ToString());
                    ret += ConsistirValor(parcela.Valor.ToString());
                    ret += ConsistirDataVencimento(parcela.DataVencimento.ToString());
                }

                // The sum check runs only when every field passed, so its message never appears
                // alongside field errors. Example: Valor 100.00 with installments 40.00 and 60.00
                // gives soma 100.00 and passes, while 40.00 and 50.00 gives 90.00 and fails. With
                // no installments soma stays 0, so only a note worth 0 passes. The comparison is
                // exact: three installments of 33.33 total 99.99, not 100.00.
                if(ret == "")
                {
                    decimal soma;
                    soma = 0;
                    foreach(ContratoNotaTerceiroParcela parcela in nota.Parcelas)
                    {
                        soma = soma + parcela.Valor;
                    }
                    if(soma != nota.Valor)
                    {
                        ret += "Soma das parcelas diferente do valor da nota.";
                    }
                }
            }
            catch (Exception erro)
            {
                // Exceptions raised by the lookups, such as ContratoDAL.Existe or
                // ProdutoDAL.Existe, are wrapped here.
                throw new Exception("ContratoNotaTerceiroDAL - Falha na consistência de nota de terceiro. \n" +
                                        erro.Message);
            }

            return ret;

        }

        /// <summary>
        /// ConsistirNum returns an empty string when the text is accepted; any other result is
        /// replaced by this method's own message.
        /// </summary>
        public static string ConsistirId(string codigo)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirNum(codigo, 0, 0, 9999999) != "")
            {
                ret = "Id inválido. " + codigo + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Returns early on a format failure, so int.Parse below only sees text that ConsistirNum
        /// accepted. The value is then checked for existence with ContratoDAL.Existe.
        /// </summary>
        public static string ConsistirContrato(string x)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 9999999) != "")
            {
                return "Contrato inválido. " + x + Environment.NewLine;
            }

            if (!ContratoDAL.Existe(int.Parse(x)))
                ret = "Contrato não existe. " + x + Environment.NewLine;

            return ret;
        }

        /// <summary>
        /// Checks the contract format, then the item format, then whether that item exists under
        /// that contract, and stops at the first failure. The item check passes 1 as the third
        /// argument, where the contract check passes 0.
        /// </summary>
        public static string ConsistirContratoItem(string contrato, string item)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirNum(contrato, 0, 0, 9999999) != "")
            {
                return "Contrato inválido. " + contrato + Environment.NewLine;
            }
            
            if (Modelo._Util.Util.ConsistirNum(item, 0, 1, 9999999) != "")
            { 
                return "item de contrato inválido. " + contrato + Environment.NewLine;
            }

            if (!ContratoDAL.Existe(int.Parse(contrato), int.Parse(item)))
                ret = "Item de contrato não existe. " + item.ToLower() + Environment.NewLine;

            return ret;
        }

        /// <summary>
        /// The helper's own message is discarded in favor of this method's message.
        /// </summary>
        public static string ConsistirSerie(string x)
        {
            string ret = Modelo._Util.Util.ConsistirAlfaBranco(x, 6);
            if(ret != "") ret = "Série inválida. " + x + Environment.NewLine;
            return ret;
        }

        public static string ConsistirNumero(string x)
        {
            string ret = Modelo._Util.Util.ConsistirNum(x, 6, 1, 999999999);
            if (ret != "") ret = "Numeração inválida. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Checks existence only, with no format check first; the code is passed to
        /// CliforDAL.Existe unchanged.
        /// </summary>
        public static string ConsistirFornecedor(string x)
        {
            string ret = "";
            if (!CliforDAL.Existe(x)) ret = "Fornecedor inválido. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Checks only that the cost center exists, not that it belongs to any contract.
        /// </summary>
        public static string ConsistirCCusto(string x)
        {
            string ret = "";
            if(!CCustoDAL.Existe(x)) ret = "C de Custo inválido. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Loads the contract and scans its items for the first one whose cost-center code,
        /// trimmed, equals IdCCusto trimmed. For example, " 10 " matches "10". A contract with no
        /// items, or one that could not be read, always produces the message.
        /// </summary>
        public static string ConsistirCCusto(int idContrato, string IdCCusto)
        {
            string ret = "";
            Contrato contrato = new Contrato();
            contrato.Id = idContrato;
            ContratoDAL.Ler(contrato);
            bool existe = false;
            for(int i = 0;  i < contrato.Itens.Count; i++)
            {
                if(contrato.Itens[i].CCusto.Codigo.Trim() == IdCCusto.Trim())
                {
                    existe = true;
                    break;
                }
            }
            if(!existe) ret = "C de Custo não consta em nenhum item do contrato. " + IdCCusto + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Uses the same date helper as ConsistirDataVencimento and differs only in the message
        /// text.
        /// </summary>
        public static string ConsistirDataEmissao(string x)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirData(x) != "") ret = "Data emissão inválida. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Also checks item and installment values, yet the message always names the note value.
        /// </summary>
        public static string ConsistirValor(string x)
        {
            string ret = Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999);
            if (ret != "") ret = "Valor da nota inválido. " + x + Environment.NewLine;
            return ret;
        }

        public static string ConsistirObservacao(string x)
        {
            string ret = Modelo._Util.Util.ConsistirAlfaBranco(x, 8000);
            if (ret != "") ret = "Observação inválida. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Unlike ConsistirId, it passes 1 as the third argument and 9999 as the fourth.
        /// </summary>
        public static string ConsistirItem(string x)
        {
            string ret = Modelo._Util.Util.ConsistirNum(x, 0, 1, 9999);
            if (ret != "") ret = "Número do item inválido. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Existence only, through ProdutoDAL.Existe.
        /// </summary>
        public static string ConsistirProduto(string x)
        {
            string ret = "";
            if (!ProdutoDAL.Existe(x)) ret = "Produto inválido. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Passes 4 and 0.0001 where ConsistirValor passes 2 and 0, so quantity and value are held
        /// to different rules by the same helper.
        /// </summary>
        public static string ConsistirQuantidade(string x)
        {
            string ret = Modelo._Util.Util.ConsistirNum(x, 4, (decimal)0.0001, 999999999);
            if (ret != "") ret = "Quantidade inválida. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Existence only, through UnidadeDAL.Existe.
        /// </summary>
        public static string ConsistirUnidade(string x)
        {
            string ret = "";
            if(!UnidadeDAL.Existe(x)) ret = "Unidade inválida. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Uses the same arguments as ConsistirQuantidade; comparing with Equals("") behaves the
        /// same as != "".
        /// </summary>
        public static string ConsistirPreco(string x)
        {
            string ret =Modelo._Util.Util.ConsistirNum(x, 4, (decimal)0.0001, 999999999);
            if (!ret.Equals("")) ret = "Preço inválido. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Uses the same ConsistirNum arguments as ConsistirId and ConsistirContrato and checks
        /// only the format.
        /// </summary>
        public static string ConsistirParcela(string x)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 9999999) != "")
            {
                return "Número da parcela inválido. " + x + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Uses the same date helper as ConsistirDataEmissao with a different message.
        /// </summary>
        public static string ConsistirDataVencimento(string x)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirData(x) != "") ret = "Data vencimento inválida. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Same arguments as ConsistirPreco and ConsistirQuantidade, with an installment-specific
        /// message.
        /// </summary>
        public static string ConsistirValorParcela(string x)
        {
            string ret = Modelo._Util.Util.ConsistirNum(x, 4, (decimal)0.0001, 999999999);
            if (ret != "") ret = "Valor da parcela inválido. " + x + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Validates both numbers, loads the account, loads the contract, and requires the
        /// account's Clifor code to equal the contract's client code. It returns at the first
        /// failure. Example: account 15 held by client "A" against a contract of client "B" gives
        /// the "não pertence" message.
        /// </summary>
        public static string ConsistirContaReceber(string numeroConta, string numeroContrato)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirNum(numeroConta, 0, 0, 9999999) != "")
            {
                return "Número da conta a receber inválido. " + numeroConta + Environment.NewLine;
            }
            else if (Modelo._Util.Util.ConsistirNum(numeroContrato, 0, 0, 9999999) != "")
            {
                return "Número do contrato (do contas a receber) inválido. " + numeroConta + Environment.NewLine;
            }

            Modelo.Financeiro.Conta conta = new Modelo.Financeiro.Conta();
            conta.Numero = int.Parse(numeroConta);
            // A non-empty string from ContaDAL.Ler is taken to mean the account does not exist.
            // ret is reused here, so on success the empty string from this call is what the method
            // finally returns.
            ret = Persistencia.Financeiro.ContaDAL.Ler(conta);
            if (ret != "")
            {
                return "Conta a receber não existe. " + numeroConta + Environment.NewLine;
            }
            Contrato contrato = new Contrato();
            contrato.Id = int.Parse(numeroContrato);
            ContratoDAL.Ler(contrato);
            // The codes are compared exactly, without the Trim used in ConsistirCCusto.
            if(conta.Clifor.Codigo != contrato.Cliente.Codigo)
            {
                return "Conta a receber não pertence ao cliente do contrato. " + numeroConta + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Like ConsistirContaReceber, but it checks the account holder against the supplier code
        /// passed in instead of loading a contract.
        /// </summary>
        public static string ConsistirContaPagar(string numeroConta, string codigoFornecedor)
        {
            string ret = "";
            if (Modelo._Util.Util.ConsistirNum(numeroConta, 0, 0, 9999999) != "")
            {
                return "Número da conta a pagar inválido. " + numeroConta + Environment.NewLine;
            }

            Modelo.Financeiro.Conta conta = new Modelo.Financeiro.Conta();
            conta.Numero = int.Parse(numeroConta);
            ret = Persistencia.Financeiro.ContaDAL.Ler(conta);
            if (ret != "")
            {
                return "Conta a pagar não existe. " + numeroConta + Environment.NewLine;
            }
            if (conta.Clifor.Codigo != codigoFornecedor)
            {
                return "Conta a pagar não pertence ao fornecedor da nota. " + numeroConta + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Counts the ContratosMV rows for the given contract and item and returns 0 when none
        /// exist. count(*) comes back as int, so the cast is valid.
        /// </summary>
        public static int GetParcelasFaturadas(int contrato, int item)
        {
            int ret = 0;

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;

                try
                {
                    string sql = "select COUNT(*) \r\n" +
                                 "  from ContratosMV\r\n" +
                                 "where Contrato = @Contrato\r\n" +
                                 "  and Item = @Item;";


                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Contrato", contrato));
                    command.Parameters.Add(new SqlParameter("@Item", item));
                    ret = (int)command.ExecuteScalar();

                }
                catch (Exception erro)
                {
                    throw new Exception("ContratoDAL - Falha em contar número de faturamentos de um item de contrato. \n" +
                                            erro.Message);
                }
                return ret;
            }

        }

    }
}
