/*
 * Writes products to the database: inserting one product or a batch, and updating an existing one,
 * across the Produtos, ProdutosFiliais and ProdutosCodigos tables. The public entry points that
 * take only a Produto or a list open their own connection and transaction and hand the work to the
 * overloads that take a SqlCommand, which run the actual statements and can also join a caller's
 * transaction. Each SqlCommand overload first makes sure the product carries a secondary code of
 * type "PRC" for itself, then runs Consistir and an existence check before writing. One command
 * object is reused for every statement, so each step replaces CommandText and clears Parameters
 * before adding its own. Failures are rethrown as new Exceptions whose message puts a context
 * prefix before the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>
    {
        /// <summary>
        /// Inserts one product in its own transaction and returns "" on success. The validation and
        /// duplicate check before the try block throw the bare Consistir message or the "Já existe"
        /// message. Database errors come out wrapped in the "Falha na abertura" prefix instead.
        /// </summary>
        public static string Incluir(Produto produto)
        {

            // Scans the secondary codes for an entry whose trimmed Tipo is "PRC". That entry is
            // the product's own code in ProdutosCodigos. If none is found, one is built from the
            // product's code, name and unit.
            bool existMain = false;
            foreach (ProdutoSecundario dependency in produto.Secundarios)
            {
                if (dependency.Tipo.Trim().Equals("PRC")) existMain = true;
            }
            // The added PRC entry uses the product's Codigo as both its secondary and its
            // principal code. A product "ABC" with no secondaries ends up with one entry: ABC →
            // ABC, Tipo "PRC".
            if (!existMain)
            {
                ProdutoSecundario dependency = new ProdutoSecundario();
                dependency.CodigoSecundario = produto.Codigo;
                dependency.CodigoPrincipal = produto.Codigo;
                dependency.Nome = produto.Nome;
                dependency.Unidade = produto.Unidade;
                dependency.Tipo = "PRC";
                produto.Secundarios.Add(dependency);
            }
            // Consistir returns "" when the product is acceptable and a message otherwise. Any
            // non-empty text aborts before a connection is opened.
            string q = Consistir(produto);
            if (q != "")
            {
                throw new Exception(q);
            }

            // This check runs without a command, before the transaction below exists. The overload
            // called inside the transaction repeats both this check and Consistir.
            if (Existe(produto.Codigo))
            {
                throw new Exception("Já existe o produto " + produto.Codigo + " " + produto.Nome + ".");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    // The transaction and the command are created together, and the command is
                    // enlisted so that every statement in the inner Incluir is committed or rolled
                    // back as a unit.
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // The inner overload finds the PRC entry added above already present, so
                        // it does not add a second one.
                        Incluir(produto, command);
                        transaction.Commit();
                        // The log entry is written after Commit. If it throws, the catch below
                        // still reports an inclusion failure even though the product rows are
                        // already committed.
                        LoggDAL.Incluir("Produto", produto.Codigo, "INCL", "");
                    }
                }
                catch (Exception e)
                {
                    // Replaces the exception with one carrying only the message, so the inner
                    // exception and its stack trace are not passed on.
                    throw new Exception("ProdutoDAL - Falha na abertura de inclusão de produto. \n" + e.Message);
                }
                return "";
            }

        }

        /// <summary>
        /// Inserts a whole list of products under one transaction. Commit runs only after every
        /// product has passed validation and been written. Any failure on any product leaves the
        /// transaction uncommitted, so none of the list is kept. An empty list opens a connection,
        /// commits nothing and returns "".
        /// </summary>
        public static string Incluir(List<Produto> produtos)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // Per product, this repeats the single-product preparation: make sure a
                        // PRC secondary exists, validate, and reject codes that already exist. A
                        // failure here throws out of the loop, so later products are never
                        // attempted.
                        foreach (Produto produto in produtos)
                        {
                            bool existMain = false;
                            foreach (ProdutoSecundario dependency in produto.Secundarios)
                            {
                                if (dependency.Tipo.Trim().Equals("PRC"))
                                {
                                    existMain = true;
                                }
                            }
                            // Builds the product's own code entry when the list lacks one. This
                            // mutates the caller's Produto objects, so they keep the added PRC
                            // entry even if the batch later fails.
                            if (!existMain)
                            {
                                ProdutoSecundario dependency = new ProdutoSecundario();
                                dependency.CodigoSecundario = produto.Codigo;
                                dependency.CodigoPrincipal = produto.Codigo;
                                dependency.Nome = produto.Nome;
                                dependency.Unidade = produto.Unidade;
                                dependency.Tipo = "PRC";
                                produto.Secundarios.Add(dependency);
                            }
                            string q = Consistir(produto);
                            if (q != "")
                            {
                                throw new Exception(q);
                            }
                            // The duplicate check gets a product code only and no command, unlike
                            // the writes, which all go through the shared transactional command.
                            if (Existe(produto.Codigo))
                            {
                                throw new Exception("Já existe o produto.");
                            }
                            Incluir(produto, command);
                            // Logged per product before the batch commits. The log call does not
                            // receive the command, so these entries are written whether or not the
                            // final Commit happens.
                            LoggDAL.Incluir("Produto", produto.Codigo, "INCL", "");
                        }
                        // The single Commit for the batch; leaving the using block without
                        // reaching it disposes the transaction uncommitted.
                        transaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure in the batch, including validation and duplicate errors, comes out
                // under the collection-inclusion prefix.
                throw new Exception("ProdutoDAL - Falha na abertura de inclusão de coleção de produto. \n" + e.Message);
            }
            return "";
        }

        /// <summary>
        /// Does the actual insertion on a command the caller has already bound to an open
        /// connection and transaction. It writes the Produtos row, one ProdutosFiliais row per
        /// branch, the per-branch service codes, and every secondary code. It neither commits nor
        /// logs success; the caller does that.
        /// </summary>
        public static string Incluir(Produto produto, SqlCommand command)
        {

            // Repeated here so that callers that go straight to this overload also get the PRC
            // entry. When called from the public overloads the entry already exists and nothing is
            // added.
            bool existMain = false;
            foreach (ProdutoSecundario dependency in produto.Secundarios)
            {
                if (dependency.Tipo.Trim().Equals("PRC")) existMain = true;
            }
            if (!existMain)
            {
                ProdutoSecundario dependency = new ProdutoSecundario();
                dependency.CodigoSecundario = produto.Codigo;
                dependency.CodigoPrincipal = produto.Codigo;
                dependency.Nome = produto.Nome;
                dependency.Unidade = produto.Unidade;
                dependency.Tipo = "PRC";
                produto.Secundarios.Add(dependency);
            }
            // Validation and the existence check sit outside the try block, so their failures are
            // thrown without writing the FALHA log entry.
            string q = Consistir(produto);
            if (q != "")
            {
                throw new Exception(q);
            }

            if (Existe(produto.Codigo))
            {
                throw new Exception("Já existe o produto.");
            }

            try
            {
                string sql;
                // The cost, balance and last-price fields are not taken from the product; they
                // start at the literal '0', and the three last-date fields start at '1900-01-01'.
                // The remaining values come from parameters filled by Parametrizar.
                sql = "insert into Produtos ( " +
                    "   Codigo, " +
                    "   Nome, " +
                    "   NomeExtra, " +
                    "   Unidade, " +
                    "   Custo, " +
                    "   UltPrecoEntrada, " +
                    "   CustoVenda, " +
                    "   XCustoVenda, " +
                    "   CustoMedio, " +
                    "   Saldo, " +
                    "   SaldoTransito, " +
                    "   Fornecedor, " +
                    "   Marca, " +
                    "   PrazoEntrega, " +
                    "   Peso, " +
                    "   Volume, " +
                    "   PrecoVenda1, " +
                    "   PrecoVenda2, " +
                    "   PrecoVenda3, " +
                    "   PrecoVenda4, " +
                    "   Categoria, " +
                    "   CodTributacao," +
                    "   CodTributacaoPDV," +
                    "   GrupoPrecos, " +
                    "   NCM, " +
                    "   OrigemFiscal, " +
                    "   Natureza, " +
                    "   Estocavel, " +
                    "   Grade, " +
                    "   Serie, " +
                    "   Lote, " +
                    "   Pecas, " +
                    "   WMS, " +
                    "   Guelta, " +
                    "   CurvaABC, " +
                    "   Status, " +
                    "   Texto, " +
                    "   XComissao, " +
                    "   DataUltVenda, " +
                    "   DataUltCompra, " +
                    "   Pesavel, " +
                    "   Fracao, " +
                    "   DataUltPreco, " +
                    "   PesoBruto, " +
                    "   GTIN, " +
                    "   ExtIPI, " +
                    "   Tipo, " +
                    "   CodServico, " +
                    "   DiasValidade, " +
                    "   MVA, " +
                    "   QuantPorEmbalagem, " +
                    "   NatRecPISCofins, " +
                    "   CustoMedioImp, " +
                    "   Cest, " +
                    "   CSTPisCofinsEntrada," +
                    "   CSTPisCofinsSaida," +
                    "   OrgaoFiscalizador, " +
                    "   IsencaoST," +
                    "   FiliaisRestritasLista" +
                    ") values ( " +
                    "    @Codigo, " +
                    "    @Nome, " +
                    "    @NomeExtra, " +
                    "    @Unidade, " +
                    "   '0', " +
                    "   '0', " +
                    "   '0', " +
                    "    @XCustoVenda, " +
                    "   '0', " +
                    "   '0', " +
                    "   '0', " +
                    "    @Fornecedor, " +
                    "    @Marca, " +
                    "    @PrazoEntrega, " +
                    "    @Peso, " +
                    "    @Volume, " +
                    "    @PrecoVenda1, " +
                    "    @PrecoVenda2, " +
                    "    @PrecoVenda3, " +
                    "    @PrecoVenda4, " +
                    "    @Categoria, " +
                    "    @CodTributacao, " +
                    "    @CodTributacaoPDV," +
                    "    @GrupoPrecos, " +
                    "    @NCM, " +
                    "    @OrigemFiscal, " +
                    "    @Natureza, " +
                    "    @Estocavel, " +
                    "    @Grade, " +
                    "    @Serie, " +
                    "    @Lote, " +
                    "    @Pecas, " +
                    "    @WMS, " +
                    "    @Guelta, " +
                    "    @CurvaABC, " +
                    "    @Status, " +
                    "    @Texto, " +
                    "    @XComissao, " +
                    "    '1900-01-01', " +
                    "    '1900-01-01', " +
                    "    @Pesavel, " +
                    "    @Fracao, " +
                    "    '1900-01-01', " +
                    "    @PesoBruto, " +
                    "    @GTIN, " +
                    "    @ExtIPI, " +
                    "    @Tipo, " +
                    "    @CodServico, " +
                    "    @DiasValidade, " +
                    "    @MVA, " +
                    "    @QuantPorEmbalagem, " +
                    "    @NatRecPISCofins, " +
                    "    @CustoMedioImp, " +
                    "    @Cest, " +
                    "    @CSTPisCofinsEntrada," +
                    "    @CSTPisCofinsSaida," +
                    "    @OrgaoFiscalizador, " +
                    "    @IsencaoST," +
                    "    @FiliaisRestritasLista" +
                    " ) ";

                // The INSERT and Parametrizar must agree on parameter names: each @name in the
                // VALUES list needs a matching parameter on the command.
                command.CommandText = sql;
                Parametrizar(command, produto);
                command.ExecuteNonQuery();

                // Creates one ProdutosFiliais row for every row in Filiais with a fixed set of
                // default values, so a new product exists in every branch even if ProdutosFiliais
                // in the model is empty. The select list has no column names, so its values must
                // line up with the column order of ProdutosFiliais.
                sql = "";
                sql += " insert into ProdutosFiliais  select ";
                sql += " @Produto, Codigo, '0', '0', '0', '0', '0', '1900-01-01', '1900-01-01', '0', 'EDL', ";
                sql += " '0', '0',  '0', '0', '0', '0', '0', 'N', 'N', '', '', '0', '', '', '' ";
                sql += " from Filiais ";

                command.CommandText = sql;
                // Clears the parameters Parametrizar added for the Produtos insert before this
                // statement, which needs only @Produto.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo));
                command.ExecuteNonQuery();

                // Only the three service-code columns are updated per branch here. Branches with
                // no matching row created by the statement above are matched by no row, so the
                // update changes nothing for them.
                foreach (ProdutoFilial filial in produto.ProdutosFiliais)
                {
                    sql = " update ProdutosFiliais set " +
                        "   CodServicoMunicipal = @CodServicoMunicipal," +
                        "   CodServicoNacional = @CodServicoNacional," +
                        "   CNAE = @CNAE" +
                        " where Produto = @Produto " +
                        "   and Filial = @Filial ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo));
                    command.Parameters.Add(new SqlParameter("@Filial", filial.CodFilial));
                    command.Parameters.Add(new SqlParameter("@CodServicoMunicipal", filial.CodServicoMunicipal));
                    command.Parameters.Add(new SqlParameter("@CodServicoNacional", filial.CodServicoNacional));
                    command.Parameters.Add(new SqlParameter("@CNAE", filial.CNAE));
                    command.ExecuteNonQuery();
                }

                // Every secondary, PRC included, becomes a row in ProdutosCodigos that points back
                // to this product.
                foreach (ProdutoSecundario dependency in produto.Secundarios)
                {
                    // This test compares Tipo without Trim, unlike the existence check at the top.
                    // An entry whose Tipo is "PRC" with padding counts as present there, but it
                    // does not receive the name, unit and proportion overrides here.
                    if (dependency.Tipo.Equals("PRC"))
                    {
                        dependency.Nome = produto.Nome;
                        dependency.Unidade = produto.Unidade;
                        // The product's own code always carries a proportion of 1.
                        dependency.Proporcao = 1;
                    }
                    sql = " insert into ProdutosCodigos  ( " +
                        "   Codigo, " +
                        "   CodigoPrincipal, " +
                        "   Nome, " +
                        "   Unidade, " +
                        "   Tipo, " +
                        "   TipoProporcao, " +
                        "   Proporcao, " +
                        "   PrecoBase, " +
                        "   ProporcaoPrecoBase, " +
                        "   Grade, " +
                        "   GTIN, " +
                        "   VaiParaCupom, " +
                        "   VaiParaMobile, " +
                        "   VaiParaECommerce, " +
                        "   Altura, " +
                        "   Largura, " +
                        "   Profundidade " +
                        " ) values ( " +
                        "   @Codigo, " +
                        "   @CodigoPrincipal, " +
                        "   @Nome, " +
                        "   @Unidade, " +
                        "   @Tipo, " +
                        "   @TipoProporcao, " +
                        "   @Proporcao, " +
                        "  @PrecoBase, " +
                        "  @ProporcaoPrecoBase, " +
                        "  @Grade, " +
                        "  @GTIN, " +
                        "  @VaiParaCupom, " +
                        "  @VaiParaMobile, " +
                        "  @VaiParaECommerce, " +
                        "  @Altura, " +
                        "  @Largura, " +
                        "  @Profundidade " +
                    ") ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // Both codes are stored upper-cased, so "abc" is saved as "ABC" whatever case
                    // the model holds.
                    command.Parameters.Add(new SqlParameter("@Codigo", dependency.CodigoSecundario.ToUpper()));
                    command.Parameters.Add(new SqlParameter("@CodigoPrincipal", produto.Codigo.ToUpper()));
                    command.Parameters.Add(new SqlParameter("@Nome", dependency.Nome));
                    command.Parameters.Add(new SqlParameter("@Unidade", dependency.Unidade));
                    command.Parameters.Add(new SqlParameter("@Tipo", dependency.Tipo));
                    command.Parameters.Add(new SqlParameter("@TipoProporcao", dependency.TipoProporcao));
                    command.Parameters.Add(new SqlParameter("@Proporcao", dependency.Proporcao));
                    command.Parameters.Add(new SqlParameter("@PrecoBase", dependency.PrecoBase));
                    command.Parameters.Add(new SqlParameter("@ProporcaoPrecoBase", dependency.ProporcaoPreco));
                    // A blank or whitespace grade code is stored as NULL rather than as an empty
                    // string. Trim will throw if CodGrade is null, and the catch below then logs
                    // and wraps that exception.
                    if (dependency.CodGrade.Trim().Equals(""))
                    {
                        command.Parameters.Add(new SqlParameter("@Grade", DBNull.Value));
                    }
                    else
                    {
                        command.Parameters.Add(new SqlParameter("@Grade", dependency.CodGrade));
                    }
                    command.Parameters.Add(new SqlParameter("@GTIN", dependency.GTIN));
                    command.Parameters.Add(new SqlParameter("@VaiParaCupom", dependency.VaiParaCupom));
                    command.Parameters.Add(new SqlParameter("@VaiParaMobile", dependency.VaiParaMobile));
                    command.Parameters.Add(new SqlParameter("@VaiParaECommerce", dependency.VaiParaECommerce));
                    command.Parameters.Add(new SqlParameter("@Altura", dependency.Altura));
                    command.Parameters.Add(new SqlParameter("@Largura", dependency.Largura));
                    command.Parameters.Add(new SqlParameter("@Profundidade", dependency.Profundidade));
                    command.ExecuteNonQuery();
                }

            }
            catch (Exception e)
            {
                // Logs the failure with the inner message and then rethrows. The caller's
                // transaction is left uncommitted; rolling it back is up to the caller.
                LoggDAL.Incluir("Produto", produto.Codigo, "FALHA", "Falha na inclusão: " + e.Message);
                throw new Exception("ProdutoDAL - Falha na inclusão de produto. \n" + e.Message);
            }
            return "";

        }

        /// <summary>
        /// Updates one product in its own transaction. The product is validated here before the PRC
        /// entry is ensured, and validated again inside the command overload after that entry
        /// exists. Returns the Consistir result, which is "" whenever the method completes, because
        /// a non-empty result is thrown.
        /// </summary>
        public static string Alterar(Produto produto)
        {
            string result = "";
            try
            {
                // Unlike the single-product Incluir, this validation is inside the try block, so
                // its message reaches the caller under the "Falha ampla" prefix.
                result = Consistir(produto);
                if (result != "")
                {
                    throw new Exception(result);
                }

                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();
                    // The update, the branch rows and the secondary-code sync below all run on
                    // this one command and transaction, so they commit or roll back together.
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // Exceptions from the inner overload, already logged as FALHA there, are
                        // wrapped a second time by the catch below.
                        Alterar(produto, command);
                        transaction.Commit();
                        LoggDAL.Incluir("Produto", produto.Codigo, "ALTE", "");
                    }
                }


            }
            catch (Exception e)
            {
                // The message therefore can carry two prefixes, this one and the inner "Falha na
                // alteração de produto".
                throw new Exception("ProdutoDAL - Falha ampla na alteração de produto. \n" + e.Message);
            }
            return result;

        }

        /// <summary>
        /// Rewrites an existing product on the caller's transactional command. It updates the
        /// Produtos row and each listed branch row, then syncs ProdutosCodigos against what is
        /// stored: deleting codes that are no longer listed, inserting new ones and updating the
        /// rest.
        /// </summary>
        public static string Alterar(Produto produto, SqlCommand command)
        {
            string result = "";
            try
            {

                // Ensures the PRC entry before Consistir, so validation always sees the product's
                // own code among its secondaries.
                bool existMain = false;
                foreach (ProdutoSecundario dependency in produto.Secundarios)
                {
                    if (dependency.Tipo.Trim().Equals("PRC")) existMain = true;
                }
                if (!existMain)
                {
                    ProdutoSecundario dependency = new ProdutoSecundario();
                    dependency.CodigoSecundario = produto.Codigo;
                    dependency.CodigoPrincipal = produto.Codigo;
                    dependency.Nome = produto.Nome;
                    dependency.Unidade = produto.Unidade;
                    dependency.Tipo = "PRC";
                    produto.Secundarios.Add(dependency);
                }

                result = Consistir(produto);
                if (result != "")
                {
                    throw new Exception(result);
                }

                // This existence check is given the command, so it runs inside the same
                // transaction that the update uses.
                if (!Existe(produto.Codigo, command))
                {
                    throw new Exception("Não existe o produto.");
                }

                string sql;
                // Unlike the insert, this UPDATE sets Custo, CustoMedio and UltPrecoEntrada from
                // parameters, so Parametrizar must supply those as well. Saldo, SaldoTransito,
                // CustoVenda and the last-date columns are not touched.
                sql = " update Produtos set " +
                    "    Nome = @Nome, " +
                    "    NomeExtra = @NomeExtra, " +
                    "    Unidade = @Unidade, " +
                    "    XCustoVenda = @XCustoVenda, " +
                    "    Fornecedor = @Fornecedor, " +
                    "    Marca = @Marca, " +
                    "    PrazoEntrega = @PrazoEntrega, " +
                    "    Peso = @Peso, " +
                    "    Volume = @Volume, " +
                    "    PrecoVenda1 = @PrecoVenda1, " +
                    "    PrecoVenda2 = @PrecoVenda2, " +
                    "    PrecoVenda3 = @PrecoVenda3, " +
                    "    PrecoVenda4 = @PrecoVenda4, " +
                    "    Categoria = @Categoria, " +
                    "    CodTributacao = @CodTributacao, " +
                    "    CodTributacaoPDV = @CodTributacaoPDV," +
                    "    GrupoPrecos = @GrupoPrecos, " +
                    "    NCM = @NCM, " +
                    "    OrigemFiscal = @OrigemFiscal, " +
                    "    Natureza = @Natureza, " +
                    "    Estocavel = @Estocavel, " +
                    "    Grade = @Grade, " +
                    "    Serie = @Serie, " +
                    "    Lote = @Lote, " +
                    "    WMS = @WMS, " +
                    "    Guelta = @Guelta, " +
                    "    CurvaABC = @CurvaABC, " +
                    "    Status = @Status, " +
                    "    Texto = @Texto, " +
                    "    Pesavel = @Pesavel, " +
                    "    Fracao = @Fracao, " +
                    "    PesoBruto = @PesoBruto, " +
                    "    Pecas = @Pecas, " +
                    "    GTIN = @GTIN, " +
                    "    ExtIPI = @ExtIPI, " +
                    "    Tipo = @Tipo, " +
                    "    CodServico = @CodServico, " +
                    "    DiasValidade = @DiasValidade, " +
                    "    MVA = @MVA, " +
                    "    QuantPorEmbalagem = @QuantPorEmbalagem, " +
                    "    NatRecPISCofins = @NatRecPISCofins, " +
                    "    Custo = @Custo, " +
                    "    CustoMedio = @CustoMedio, " +
                    "    UltPrecoEntrada = @UltPrecoEntrada, " +
                    "    CustoMedioImp = @CustoMedioImp, " +
                    "    Cest = @Cest, " +
                    "    CSTPisCofinsEntrada = @CSTPisCofinsEntrada," +
                    "    CSTPisCofinsSaida = @CSTPisCofinsSaida," +
                    "    OrgaoFiscalizador = @OrgaoFiscalizador, " +
                    "    IsencaoST = @IsencaoST," +
                    "    FiliaisRestritasLista = @FiliaisRestritasLista " +
                    " where Codigo = @Codigo ";


                command.CommandText = sql;
                Parametrizar(command, produto);
                command.ExecuteNonQuery();

                // Rows are matched by product and branch code. A ProdutoFilial with no stored row
                // changes nothing, and this loop never inserts branch rows.
                foreach (ProdutoFilial filial in produto.ProdutosFiliais)
                {
                    sql = " update ProdutosFiliais set " +
                        "   FormaCompra =  @FormaCompra, " +
                        "   QIdealPrateleira =  @QIdealPrateleira, " +
                        "   QIdealDeposito =  @QIdealDeposito, " +
                        "   QMinima =  @QMinima, " +
                        "   QMaxima =  @QMaxima, " +
                        "   QPontoReposicao =  @QPontoReposicao, " +
                        "   QDiasMinimo =  @QDiasMinimo, " +
                        "   QDiasMaximo =  @QDiasMaximo, " +
                        "   FlagSuspensoCompra =  @FlagSuspensoCompra, " +
                        "   FlagSuspensoVenda =  @FlagSuspensoVenda, " +
                        "   Endereco =  @Endereco, " +
                        "   EnderecoDeposito =  @EnderecoDeposito, " +
                        "   Markup =  @Markup, " +
                        "   Custo =  @Custo, " +
                        "   CustoMedio =  @CMedio, " +
                        "   UltPrecoEntrada =  @UltPrecoEntrada," +
                        "   CodServicoMunicipal = @CodServicoMunicipal," +
                        "   CodServicoNacional = @CodServicoNacional," +
                        "   CNAE = @CNAE" +
                        " where Produto = @Produto " +
                        "   and Filial = @Filial ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo));
                    command.Parameters.Add(new SqlParameter("@Filial", filial.CodFilial));
                    command.Parameters.Add(new SqlParameter("FormaCompra", filial.FormaCompra));
                    command.Parameters.Add(new SqlParameter("@QIdealPrateleira", filial.QIdealPrateleira));
                    command.Parameters.Add(new SqlParameter("@QIdealDeposito", filial.QIdealDeposito));
                    command.Parameters.Add(new SqlParameter("@QMinima", filial.QMinima));
                    command.Parameters.Add(new SqlParameter("@QMaxima", filial.QMaxima));
                    command.Parameters.Add(new SqlParameter("@QPontoReposicao", filial.QPontoReposicao));
                    command.Parameters.Add(new SqlParameter("@QDiasMinimo", filial.QDiasMinimo));
                    command.Parameters.Add(new SqlParameter("@QDiasMaximo", filial.QDiasMaximo));
                    command.Parameters.Add(new SqlParameter("@FlagSuspensoCompra", filial.FlagSuspensoCompra));
                    command.Parameters.Add(new SqlParameter("@FlagSuspensoVenda", filial.FlagSuspensoVenda));
                    command.Parameters.Add(new SqlParameter("@Endereco", filial.Endereco));
                    command.Parameters.Add(new SqlParameter("@EnderecoDeposito", filial.EnderecoDeposito));
                    command.Parameters.Add(new SqlParameter("@Markup", filial.Markup));
                    command.Parameters.Add(new SqlParameter("@Custo", filial.Custo));
                    command.Parameters.Add(new SqlParameter("@CMedio", filial.CustoMedio));
                    command.Parameters.Add(new SqlParameter("@UltPrecoEntrada", filial.UltPrecoEntrada));
                    command.Parameters.Add(new SqlParameter("@CodServicoMunicipal", filial.CodServicoMunicipal));
                    command.Parameters.Add(new SqlParameter("@CodServicoNacional", filial.CodServicoNacional));
                    command.Parameters.Add(new SqlParameter("@CNAE", filial.CNAE));
                    command.ExecuteNonQuery();
                }

                // Reloads the stored product and its secondary codes into a separate object
                // through the same command. The comparison below is made against what the database
                // holds inside this transaction, not against the incoming model.
                Produto apagar = new Produto();
                apagar.Codigo = produto.Codigo;
                Ler(apagar, command);
                AgregarCodigos(apagar, command);
                sql = "";
                // Deletes every stored secondary code that is missing from the new list, matching
                // on CodigoSecundario. Example: stored A1 and B2, new list B2 and C3 → A1 is
                // deleted here, B2 is updated and C3 is inserted below.
                foreach (ProdutoSecundario dependencyAnt in apagar.Secundarios)
                {
                    existMain = false;
                    foreach (ProdutoSecundario dependencyItem in produto.Secundarios)
                    {
                        // The match uses case-sensitive Equals, while stored codes were written
                        // upper-case. A new-list code in lower case is not seen as the same one,
                        // so the stored upper-case row is deleted here.
                        if (dependencyAnt.CodigoSecundario.Equals(dependencyItem.CodigoSecundario))
                        {
                            existMain = true;
                            break;
                        }
                    }
                    if (!existMain)
                    {
                        // The delete filters only on Codigo, not on CodigoPrincipal.
                        command.CommandText = " delete from ProdutosCodigos where Codigo = @Codigo ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", dependencyAnt.CodigoSecundario));
                        command.ExecuteNonQuery();
                    }
                }

                // existMain is reused here to mean "this code was already stored", which decides
                // between INSERT and UPDATE.
                foreach (ProdutoSecundario dependency in produto.Secundarios)
                {
                    existMain = false;
                    foreach (ProdutoSecundario dependencyAnt in apagar.Secundarios)
                    {
                        if (dependencyAnt.CodigoSecundario.Equals(dependency.CodigoSecundario))
                        {
                            existMain = true;
                            break;
                        }
                    }
                    // The stored/not-stored decision above is made before this block rewrites the
                    // PRC entry's CodigoSecundario to the product code. This block also copies the
                    // product's name, unit and GTIN onto the entry and fixes its proportion at 1.
                    if (dependency.Tipo.ToUpper().Equals("PRC"))
                    {
                        dependency.CodigoSecundario = produto.Codigo;
                        dependency.Nome = produto.Nome;
                        dependency.Unidade = produto.Unidade;
                        dependency.GTIN = produto.GTIN;
                        dependency.Proporcao = 1;
                    }
                    // Codes not found among the stored ones are inserted with the same column set
                    // as in Incluir.
                    if (!existMain)
                    {
                        sql = "";
                        sql += " insert into ProdutosCodigos  ( ";
                        sql += " Codigo, ";
                        sql += " CodigoPrincipal, ";
                        sql += " Nome, ";
                        sql += " Unidade, ";
                        sql += " Tipo, ";
                        sql += " TipoProporcao, ";
                        sql += " Proporcao, ";
                        sql += " PrecoBase, ";
                        sql += " ProporcaoPrecoBase, ";
                        sql += " Grade, ";
                        sql += " GTIN, ";
                        sql += " VaiParaCupom, ";
                        sql += " VaiParaMobile, ";
                        sql += " VaiParaECommerce, ";
                        sql += " Largura, ";
                        sql += " Altura, ";
                        sql += " Profundidade ";
                        sql += " ) values ( ";
                        sql += "  @Codigo, ";
                        sql += "  @CodigoPrincipal, ";
                        sql += "  @Nome, ";
                        sql += "  @Unidade, ";
                        sql += "  @Tipo, ";
                        sql += "  @TipoProporcao, ";
                        sql += "  @Proporcao, ";
                        sql += "  @PrecoBase, ";
                        sql += "  @ProporcaoPrecoBase, ";
                        sql += "  @Grade, ";
                        sql += "  @GTIN, ";
                        sql += "  @VaiParaCupom, ";
                        sql += "  @VaiParaMobile, ";
                        sql += "  @VaiParaECommerce, ";
                        sql += "  @Largura, ";
                        sql += "  @Altura, ";
                        sql += "  @Profundidade ";
                        sql += "  ) ";
                    }
                    else
                    {
                        // A code that is already stored keeps its key and has every other column
                        // overwritten from the model.
                        sql = "";
                        sql += " update ProdutosCodigos  set ";
                        sql += "  Nome = @Nome, ";
                        sql += "  Unidade = @Unidade, ";
                        sql += "  Tipo = @Tipo, ";
                        sql += "  TipoProporcao = @TipoProporcao, ";
                        sql += "  Proporcao = @Proporcao, ";
                        sql += "  PrecoBase = @PrecoBase, ";
                        sql += "  ProporcaoPrecoBase = @ProporcaoPrecoBase, ";
                        sql += "  Grade = @Grade, ";
                        sql += "  GTIN = @GTIN, ";
                        sql += "  VaiParaCupom = @VaiParaCupom, ";
                        sql += "  VaiParaMobile = @VaiParaMobile, ";
                        sql += "  VaiParaECommerce = @VaiParaECommerce, ";
                        sql += "  Largura = @Largura, ";
                        sql += "  Altura = @Altura, ";
                        sql += "  Profundidade = @Profundidade ";
                        // The update also requires CodigoPrincipal to equal this product's code. A
                        // stored code that belongs to another product therefore matches no row and
                        // is left unchanged.
                        sql += "  where ProdutosCodigos.Codigo = @Codigo ";
                        sql += "    and ProdutosCodigos.CodigoPrincipal = @CodigoPrincipal ";
                    }
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // The same parameter set serves both the INSERT and the UPDATE, so both
                    // statements must use exactly these names. Codes are upper-cased as in
                    // Incluir.
                    command.Parameters.Add(new SqlParameter("@Codigo", dependency.CodigoSecundario.ToUpper()));
                    command.Parameters.Add(new SqlParameter("@CodigoPrincipal", produto.Codigo.ToUpper()));
                    command.Parameters.Add(new SqlParameter("@Nome", dependency.Nome));
                    command.Parameters.Add(new SqlParameter("@Unidade", dependency.Unidade));
                    command.Parameters.Add(new SqlParameter("@Tipo", dependency.Tipo));
                    command.Parameters.Add(new SqlParameter("@TipoProporcao", dependency.TipoProporcao));
                    command.Parameters.Add(new SqlParameter("@Proporcao", dependency.Proporcao));
                    command.Parameters.Add(new SqlParameter("@PrecoBase", dependency.PrecoBase));
                    command.Parameters.Add(new SqlParameter("@ProporcaoPrecoBase", dependency.ProporcaoPreco));
                    if (dependency.CodGrade.Trim().Equals(""))
                    {
                        command.Parameters.Add(new SqlParameter("@Grade", DBNull.Value));
                    }
                    else
                    {
                        command.Parameters.Add(new SqlParameter("@Grade", dependency.CodGrade));
                    }
                    command.Parameters.Add(new SqlParameter("@GTIN", dependency.GTIN));
                    command.Parameters.Add(new SqlParameter("@VaiParaCupom", dependency.VaiParaCupom));
                    command.Parameters.Add(new SqlParameter("@VaiParaMobile", dependency.VaiParaMobile));
                    command.Parameters.Add(new SqlParameter("@VaiParaECommerce", dependency.VaiParaECommerce));
                    command.Parameters.Add(new SqlParameter("@Altura", dependency.Altura));
                    command.Parameters.Add(new SqlParameter("@Largura", dependency.Largura));
                    command.Parameters.Add(new SqlParameter("@Profundidade", dependency.Profundidade));
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // Logs the failure against the product and rethrows with the alteration prefix.
                // Rollback is left to the caller that owns the transaction.
                LoggDAL.Incluir("Produto", produto.Codigo, "FALHA", "Falha na alteração: " + e.Message);
                throw new Exception("ProdutoDAL - Falha na alteração de produto. \n" + e.Message);
            }
            // Always "" on normal completion, since a non-empty Consistir result is thrown above.
            return result;

        }
    }
}
