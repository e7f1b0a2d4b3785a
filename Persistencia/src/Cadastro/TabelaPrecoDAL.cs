/*
 * Reads and writes price tables in SQL Server. Header rows live in TabPrecos, dated product prices
 * in TabPrecosProdutos (keyed by table, product and ValidadeInicio), and client links in
 * TabPrecosClifor. Every method opens its own SqlConnection from RegraNegocio.Conexao, so nested
 * calls such as Ler calling GetTabelaPreco and AgregarClifor run on separate connections. Reads
 * either fill the TabelaPreco passed in or build new lists. Incluir and Alterar validate with
 * Consistir, then write the header and let EditarPrecos diff old and new product lists on one
 * transaction's command. Failures are rethrown as plain Exception with the inner message after a
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia._Util;
using Modelo._Util;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Holds only static methods plus the nested ReajusteClass, so it keeps no state between calls.
    /// The shared inputs are RegraNegocio.Conexao for every connection and Comum.CodUsuario, which
    /// is stored as Usuario on each price row written.
    /// </summary>
    public class TabelaPrecoDAL
    {

        /// <summary>
        /// Loads the header whose code is tabela.Id into the same object. Returns an empty string
        /// when found and a message when not. After the header it always calls GetTabelaPreco and
        /// AgregarClifor, even on a miss, so Produtos and Clientes are cleared and refilled from
        /// whatever rows carry that code. Alterar relies on the returned message to decide whether
        /// the table exists.
        /// </summary>
        public static string Ler(TabelaPreco tabela)
        {
            string erro = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string SQL = @"select top 1 
                                    Codigo, 
                                    Nome, 
                                    ValidadeInicio,
                                    ValidadeFim
                               from TabPrecos 
                              where Codigo = @Codigo ";
                    command.CommandText = SQL;
                    command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id));
                    bool existe = false;

                    // Reset before reading so that an object reused from an earlier call does not
                    // keep a stale true when the code is no longer found.
                    tabela.Existe = false;
                    using (var dataReader = command.ExecuteReader())
                    {
                        // With top 1 there is at most one row, so this loop runs zero or one time.
                        // The trimmed Codigo read back replaces tabela.Id, and Nome is trimmed
                        // too.
                        while (dataReader.Read())
                        {
                            existe = true;
                            tabela.Existe = true;
                            tabela.Id = dataReader["Codigo"].ToString().Trim();
                            tabela.Nome = dataReader["Nome"].ToString().Trim();
                            // The dates travel through ToString and DateTime.Parse in the current
                            // culture. A NULL column gives an empty string, which Parse rejects,
                            // so that case ends up in the catch below with this method's prefix.
                            tabela.ValidadeInicio = DateTime.Parse(dataReader["ValidadeInicio"].ToString());
                            tabela.ValidadeFim = DateTime.Parse(dataReader["ValidadeFim"].ToString());

                        }
                    }
                    // A missing code is reported only through the returned message, never by an
                    // exception, so callers must check the string.
                    if (!existe)
                    {
                        erro = "Não existe a tabela de preco ";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na leitura de tabela de preco. \n" + ex.Message);
                }
                // These calls run outside the try above, so their exceptions reach the caller with
                // their own prefixes rather than this one. Each opens a second connection while
                // this one is still open.
                GetTabelaPreco(tabela);
                AgregarClifor(tabela);
                return erro;
            }
        }

        /// <summary>
        /// Fills tabela.Produtos with every price row of the table across all validity dates, not
        /// only the current ones, joined to the product and its category. The joins to Produtos and
        /// ProdutosCategorias are inner, so a price row whose product or category row is missing is
        /// left out. Alterar uses this list as the old state that EditarPrecos compares against.
        /// Returns an empty string; failures throw.
        /// </summary>
        public static string GetTabelaPreco(TabelaPreco tabela)
        {
            string erro = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string SQL = @"select 
                                    Produtos.Codigo, 
                                    Produtos.Nome,
                                    Produtos.Categoria as Categoria,
                                    ProdutosCategorias.Nome as CategoriaNome,
                                    TabPrecosProdutos.Preco,
                                    TabPrecosProdutos.PrecoMinimo,
                                    TabPrecosProdutos.ValidadeInicio,
                                    TabPrecosProdutos.Usuario,
                                    TabPrecosProdutos.Edicao
                               from TabPrecosProdutos, Produtos, ProdutosCategorias 
                              where TabPrecosProdutos.TabPreco = @Codigo 
                                and Produtos.Codigo = TabPrecosProdutos.Produto
                                and Produtos.Categoria = ProdutosCategorias.Codigo";
                    command.CommandText = SQL;
                    command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id));

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        // Cleared only after ExecuteReader succeeds, so a failing query leaves the
                        // previous list in place. AgregarClifor, by contrast, clears before
                        // querying.
                        tabela.Produtos.Clear();
                        while (dataReader.Read())
                        {
                            TabelaPrecoProduto x = new TabelaPrecoProduto();
                            x.IdProduto = dataReader["Codigo"].ToString();
                            x.NomeProduto = dataReader["Nome"].ToString();
                            x.Categoria = dataReader["Categoria"].ToString();
                            x.CategoriaNome = dataReader["CategoriaNome"].ToString();
                            x.Preco = decimal.Parse(dataReader["Preco"].ToString());
                            x.PrecoMinimo = decimal.Parse(dataReader["PrecoMinimo"].ToString());
                            // Clamps the minimum to the price so callers never see a minimum above
                            // the price. For example, a stored Preco of 10 with PrecoMinimo 12 is
                            // read as minimum 10.
                            if (x.PrecoMinimo > x.Preco)
                            {
                                x.PrecoMinimo = x.Preco;
                            }
                            x.ValidadeInicio = DateTime.Parse(dataReader["ValidadeInicio"].ToString());
                            x.IdUsuario = dataReader["Usuario"].ToString();
                            x.Edicao = dataReader["Edicao"].ToString();
                            tabela.Produtos.Add(x);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na leitura para agregar preços de produtos de tabela de preco. \n" + ex.Message + " " + ex.StackTrace);
                }
                return erro;
            }
        }

        /// <summary>
        /// Same shape as GetTabelaPreco, but for each product it keeps only the rows whose
        /// ValidadeInicio equals the latest date stored for that table and product, and it also
        /// reads Produtos.Status. A product priced at an earlier and a later date yields just the
        /// later row. Unlike GetTabelaPreco, the minimum price is not clamped here.
        /// </summary>
        public static string GetTabelaPrecoUltima(TabelaPreco tabela)
        {
            string erro = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The subquery is correlated on the outer row's own TabPreco and Produto, so
                    // each product gets its own latest date rather than one date shared by the
                    // whole table.
                    string SQL = @"select 
                                    Produtos.Codigo, 
                                    Produtos.Nome,
                                    Produtos.Status,
                                    Produtos.Categoria as Categoria,
                                    ProdutosCategorias.Nome as CategoriaNome,
                                    TabPrecosProdutos.Preco,
                                    TabPrecosProdutos.PrecoMinimo,
                                    TabPrecosProdutos.ValidadeInicio,
                                    TabPrecosProdutos.Usuario,
                                    TabPrecosProdutos.Edicao
                               from TabPrecosProdutos, Produtos, ProdutosCategorias 
                              where TabPrecosProdutos.TabPreco = @Codigo 
                                and TabPrecosProdutos.ValidadeInicio =
                                      (select max(tpp.ValidadeInicio)
                                         from TabPrecosProdutos tpp
                                        where tpp.TabPreco = TabPrecosProdutos.TabPreco
                                          and tpp.Produto  = TabPrecosProdutos.Produto)
                                and Produtos.Codigo = TabPrecosProdutos.Produto
                                and Produtos.Categoria = ProdutosCategorias.Codigo";
                    command.CommandText = SQL;
                    command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id));

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        // Replaces the list rather than merging into it, and only once the query
                        // has run.
                        tabela.Produtos.Clear();
                        while (dataReader.Read())
                        {
                            TabelaPrecoProduto x = new TabelaPrecoProduto();
                            x.IdProduto = dataReader["Codigo"].ToString();
                            x.NomeProduto = dataReader["Nome"].ToString();
                            x.Status = dataReader["Status"].ToString();
                            x.Categoria = dataReader["Categoria"].ToString();
                            x.CategoriaNome = dataReader["CategoriaNome"].ToString();
                            x.Preco = decimal.Parse(dataReader["Preco"].ToString());
                            x.PrecoMinimo = decimal.Parse(dataReader["PrecoMinimo"].ToString());
                            x.ValidadeInicio = DateTime.Parse(dataReader["ValidadeInicio"].ToString());
                            x.IdUsuario = dataReader["Usuario"].ToString();
                            x.Edicao = dataReader["Edicao"].ToString();
                            tabela.Produtos.Add(x);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na leitura de últimos preços de produtos de tabela de preco. \n" + ex.Message);
                }
                return erro;
            }
        }

        /// <summary>
        /// Loads the full price history of a table into tabela.Produtos, optionally narrowed to the
        /// products named in produtosLista. Rows are ordered by product code and then by
        /// ValidadeInicio, so each product's prices run from oldest to newest, each with the
        /// product's Status.
        /// </summary>
        public static string GetHistorico(TabelaPreco tabela, string produtosLista)
        {
            string erro = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string SQL = @"select 
                                    Produtos.Codigo, 
                                    Produtos.Nome,
                                    Produtos.Status,
                                    Produtos.Categoria as Categoria,
                                    ProdutosCategorias.Nome as CategoriaNome,
                                    TabPrecosProdutos.Preco,
                                    TabPrecosProdutos.PrecoMinimo,
                                    TabPrecosProdutos.ValidadeInicio,
                                    TabPrecosProdutos.Usuario,
                                    TabPrecosProdutos.Edicao
                               from TabPrecosProdutos, Produtos, ProdutosCategorias 
                              where TabPrecosProdutos.TabPreco = @Codigo 
                                and Produtos.Codigo = TabPrecosProdutos.Produto
                                and Produtos.Categoria = ProdutosCategorias.Codigo";
                    // A blank list is treated as "*", and "*" means no product filter. Any other
                    // text goes to Util.GetWhere for Produtos.Codigo, and the clause it builds is
                    // appended after the fixed join conditions, before the ORDER BY added next.
                    string prodSel = produtosLista.Trim();
                    if (prodSel == "") prodSel = "*";
                    if (prodSel != "*")
                    {
                        SQL = SQL + Util.GetWhere("Produtos.Codigo", prodSel);
                    }
                    // Appended last because ORDER BY must follow every WHERE condition, including
                    // the optional product filter.
                    SQL += " order by Produtos.Codigo, TabPrecosProdutos.ValidadeInicio ";

                    command.CommandText = SQL;
                    command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id));

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        tabela.Produtos.Clear();
                        while (dataReader.Read())
                        {
                            TabelaPrecoProduto x = new TabelaPrecoProduto();
                            x.IdProduto = dataReader["Codigo"].ToString();
                            x.NomeProduto = dataReader["Nome"].ToString();
                            x.Categoria = dataReader["Categoria"].ToString();
                            x.CategoriaNome = dataReader["CategoriaNome"].ToString();
                            x.Preco = decimal.Parse(dataReader["Preco"].ToString());
                            x.PrecoMinimo = decimal.Parse(dataReader["PrecoMinimo"].ToString());
                            x.ValidadeInicio = DateTime.Parse(dataReader["ValidadeInicio"].ToString());
                            x.Status = dataReader["Status"].ToString();
                            x.IdUsuario = dataReader["Usuario"].ToString();
                            x.Edicao = dataReader["Edicao"].ToString();
                            tabela.Produtos.Add(x);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na leitura para agregar preços de produtos de tabela de preco. \n" + ex.Message);
                }
                return erro;
            }
        }

        /// <summary>
        /// Replaces tp.Clientes with the client codes linked to the table in TabPrecosClifor, each
        /// with its name from Clifor; both values are trimmed. The join is inner, so a link to a
        /// code with no Clifor row is dropped. Returns an empty string; failures throw.
        /// </summary>
        public static string AgregarClifor(TabelaPreco tp)
        {
            string erro = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string SQL = @"select 
                                    TabPrecosClifor.Clifor, 
                                    Clifor.Nome 
                               from TabPrecosClifor, Clifor 
                              where TabPrecosClifor.TabPreco = @Codigo 
                                and Clifor.Codigo = TabPrecosClifor.Clifor ";
                    command.CommandText = SQL;
                    command.Parameters.Add(new SqlParameter("@Codigo", tp.Id));

                    // Cleared before the query runs, so if the query fails the caller's object is
                    // left with no clients.
                    tp.Clientes.Clear();
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            TabelaPrecoClifor x = new TabelaPrecoClifor();
                            x.IdClifor = dataReader["Clifor"].ToString().Trim();
                            x.NomeClifor = dataReader["Nome"].ToString().Trim();
                            tp.Clientes.Add(x);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na leitura para agregar clifor de tabela de preco. \n" + ex.Message);
                }
                return erro;
            }
        }

        /// <summary>
        /// Finds the price of one product in one table that is in force on validadeInicio: among
        /// rows starting on or before that date, it takes the latest. With rows starting on day 1
        /// at 10.00 and day 20 at 12.00, a date of day 15 returns 10.00 and day 25 returns 12.00.
        /// When no row qualifies, the new TabelaPrecoProduto comes back untouched, so IdProduto
        /// keeps the model's default instead of codProduto.
        /// </summary>
        public static TabelaPrecoProduto Ler(string tabPreco, string codProduto, DateTime validadeInicio)
        {
            TabelaPrecoProduto pp = new TabelaPrecoProduto();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string SQL = @"select top 1 
                                    Preco,
                                    PrecoMinimo
                                 from TabPrecosProdutos 
                                where TabPrecosProdutos.Produto = @Codigo 
                                  and TabPrecosProdutos.TabPreco = @Tabela 
                                  and TabPrecosProdutos.ValidadeInicio <= @Inicio 
                                order by ValidadeInicio desc";
                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tabela", tabPreco));
                    command.Parameters.Add(new SqlParameter("@Codigo", codProduto));
                    command.Parameters.Add(new SqlParameter("@Inicio", validadeInicio));
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Assigned inside the loop, so these values are set only when a row
                            // exists. Because of top 1 with ValidadeInicio descending, that row is
                            // the latest qualifying one.
                            pp.IdProduto = codProduto;
                            pp.Preco = decimal.Parse(dataReader["Preco"].ToString());
                            pp.PrecoMinimo = decimal.Parse(dataReader["PrecoMinimo"].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na leitura de tabela de preco. \n" + ex.Message);
                }
                return pp;
            }
        }

        /// <summary>
        /// Like the table-and-product Ler, but searches every table linked to the client in
        /// TabPrecosClifor and takes the latest row on or before the date across all of them. If
        /// table A has a price starting day 5 and table B one starting day 10, a date of day 12
        /// returns B's price. When two rows share the latest date, this ORDER BY does not fix which
        /// one comes first.
        /// </summary>
        public static TabelaPrecoProduto GetPreco(string codClifor, string codProduto, DateTime validadeInicio)
        {
            TabelaPrecoProduto pp = new TabelaPrecoProduto();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string SQL = @"select top 1 
                                 Preco,
                                 PrecoMinimo
                            from TabPrecosProdutos 
                           where TabPrecosProdutos.Produto = @Codigo 
                             and TabPrecosProdutos.ValidadeInicio <= @Inicio 
                             and TabPrecosProdutos.TabPreco in (select TabPrecosClifor.TabPreco 
                                                                  from TabPrecosClifor 
                                                                 where TabPrecosClifor.Clifor = @Clifor) 
                           order by ValidadeInicio desc";
                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Clifor", codClifor));
                    command.Parameters.Add(new SqlParameter("@Codigo", codProduto));
                    command.Parameters.Add(new SqlParameter("@Inicio", validadeInicio));
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            pp.IdProduto = codProduto;
                            pp.Preco = decimal.Parse(dataReader["Preco"].ToString());
                            pp.PrecoMinimo = decimal.Parse(dataReader["PrecoMinimo"].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na busca de preço na tabela por cliente. \n" + ex.Message);
                }
                return pp;
            }
        }


        /// <summary>
        /// Returns true when at least one TabPrecos row has this code and false when the count is
        /// zero. The local erro holds the answer and starts as true. Incluir, Excluir and the
        /// per-row Editar and Excluir overloads call this before writing.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool erro = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = "select count(*) from TabPrecos where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // SQL Server returns count(*) as an int, which is why the direct cast from
                    // ExecuteScalar works.
                    int result = (int)command.ExecuteScalar();
                    if (result == 0)
                    {
                        erro = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha em ver se existe de tabela de preço. \n" + ex.Message);
                }
                return erro;
            }
        }

        /// <summary>
        /// Builds the price listing for printing. Each row is a table, a packaging code and a price
        /// start date, with the price multiplied by that code's Proporcao. FiltraQueryImpressao
        /// adds the filters, ordering and optional paging. With exibirHistorico false, only the
        /// first row met for each table and packaging code is kept.
        /// </summary>
        public static List<TabelaPrecoImpressao> ListarImpressao(ParametrosPesquisaTabelaPrecos filtros = null, bool exibirHistorico = true)
        {

            try
            {
                // The inner join to ProdutosCodigos repeats each price row for every code whose
                // CodigoPrincipal is that product, and scales it; a unit price of 2.50 with
                // Proporcao 12 prints as 30.00. TabPrecosClifor and Clifor are left joined, so
                // tables with no client still appear, and a table linked to several clients yields
                // each row once per client. WHERE 1 = 1 gives the appended filters a WHERE to
                // follow.
                string SQL = "SELECT \r\n   \tTabPrecos.Codigo AS TabelaCodigo,\r\n\t    ProdutosCodigos.Proporcao,\r\n   \tTabPrecos.Nome AS TabelaNome,\r\n   \tTabPrecos.ValidadeInicio AS TabelaValidadeInicio,\r\n   \tTabPrecos.ValidadeFim AS TabelaValidadeFim,\r\n   \tProdutosCodigos.Codigo AS ProdutoCodigo,\r\n   \tProdutosCodigos.Nome as ProdutoNome,\r\n   \tProdutos.Categoria as ProdutoCategoriaCodigo,\r\n   \tProdutosCategorias.Nome as ProdutoCategoriaNome,\r\n   \t(TabPrecosProdutos.Preco * ProdutosCodigos.Proporcao) AS ProdutoPreco,\r\n   \tTabPrecosProdutos.ValidadeInicio AS ValidadeInicioProduto\r\nFROM TabPrecosProdutos\r\ninner join Produtos on Produtos.Codigo = TabPrecosProdutos.Produto\r\ninner join ProdutosCodigos on ProdutosCodigos.CodigoPrincipal = TabPrecosProdutos.Produto\r\ninner join ProdutosCategorias on ProdutosCategorias.Codigo = Produtos.Categoria\r\ninner join TabPrecos on TabPrecos.Codigo = TabPrecosProdutos.TabPreco\r\nleft join TabPrecosClifor on TabPrecosClifor.TabPreco = TabPrecosProdutos.TabPreco\r\nleft join Clifor on Clifor.Codigo = TabPrecosClifor.Clifor\r\nWHERE 1 = 1";

                List<TabelaPrecoImpressao> tabelasProdutos = new List<TabelaPrecoImpressao>();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SQL;

                        // Filters, ORDER BY and paging are written into CommandText before the
                        // connection opens. With filtros null nothing is added, not even an ORDER
                        // BY, so rows arrive in whatever order the server returns.
                        FiltraQueryImpressao(command, filtros);

                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            if (dataReader is null) { return new List<TabelaPrecoImpressao>(); }

                            while (dataReader.Read())
                            {
                                var tabelaProduto = new TabelaPrecoImpressao
                                {
                                    TabelaCodigo = Util.ConverteParaString(dataReader["TabelaCodigo"]),
                                    TabelaNome = Util.ConverteParaString(dataReader["TabelaNome"]),
                                    TabelaValidadeInicio = Util.ConverteParaData(dataReader["TabelaValidadeInicio"]),
                                    TabelaValidadeFim = Util.ConverteParaData(dataReader["TabelaValidadeFim"]),
                                    ProdutoCodigo = Util.ConverteParaString(dataReader["ProdutoCodigo"]),
                                    ProdutoNome = Util.ConverteParaString(dataReader["ProdutoNome"]),
                                    ProdutoCategoriaCodigo = Util.ConverteParaString(dataReader["ProdutoCategoriaCodigo"]),
                                    ProdutoCategoriaNome = Util.ConverteParaString(dataReader["ProdutoCategoriaNome"]),
                                    ProdutoPreco = Util.ConverteParaDecimal(dataReader["ProdutoPreco"]),
                                    ProdutoValidadeInicio = Util.ConverteParaData(dataReader["ValidadeInicioProduto"])
                                };

                                // FindLastIndex scans every row kept so far, so the skip works
                                // even when rows of one pair are not adjacent. Which row survives
                                // depends on the ordering. With the default product ordering and
                                // ValidadeInicio DESC, the first row met is the most recent price;
                                // sorted by ProdutoPreco, it is the row with the lowest stored
                                // price. ProdutoCodigo is the packaging code, so each packaging
                                // keeps its own row.
                                if (exibirHistorico == false && tabelasProdutos.FindLastIndex(x => { return x.ProdutoCodigo == tabelaProduto.ProdutoCodigo && x.TabelaCodigo == tabelaProduto.TabelaCodigo; }) > -1)
                                {
                                    continue;
                                }

                                tabelasProdutos.Add(tabelaProduto);
                            }
                        }
                    }
                }

                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception("TabelaPrecoDAL - Falha na listagem de tabela de preços por de Clifor. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Lists distinct product, table, table name, price and start date for each price row of
        /// tables linked to clients matching filtros. Results can be limited to the table codes in
        /// listaCodigosTabelas. DISTINCT collapses the repeats that the inner joins to
        /// TabPrecosClifor and Clifor create when a table has several clients. Only tables with at
        /// least one existing client appear.
        /// </summary>
        static public List<TabelaPrecoProduto> ListarTabelas(
            ParametrosPesquisaClifor filtros = null,
            List<string> listaCodigosTabelas = null)
        {
            try
            {
                string SQL =
                    "select distinct TabPrecosProdutos.Produto              Produto, \n" +
                    "                TabPrecosProdutos.TabPreco             TabPreco, \n" +
                    "                TabPrecos.Nome                         TabPrecoNome,\n" +
                    "                TabPrecosProdutos.Preco                Preco,\n" +
                    "                TabPrecosProdutos.ValidadeInicio as    ValidadeInicio\n" +
                    "  from TabPrecosProdutos \n" +
                    "  inner join TabPrecos on TabPrecos.Codigo = TabPrecosProdutos.TabPreco\n" +
                    "  inner join TabPrecosClifor \n" +
                    "     on TabPrecosClifor.TabPreco = TabPrecosProdutos.TabPreco \n" +
                    "  inner join Clifor \n" +
                    "     on Clifor.Codigo = TabPrecosClifor.Clifor \n" +
                    "where 1 = 1 ";

                if (listaCodigosTabelas != null && listaCodigosTabelas.Count > 0)
                {
                    // One numbered placeholder is added per code; a list of "T1" and "T2" appends
                    // "in (@ListaTabela0,@ListaTabela1)". This text goes in before
                    // CliforDAL.FiltraQuery adds its part. The values are bound afterwards with
                    // the same index, so placeholders and values line up.
                    SQL = $"{SQL} AND tabprecosprodutos.tabpreco in ({String.Join(',', listaCodigosTabelas.Select((x, i) => $"@ListaTabela{i}").ToList())}) ";
                }

                List<TabelaPrecoProduto> tabelasProdutos = new List<TabelaPrecoProduto>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SQL;

                        CliforDAL.FiltraQuery(command, filtros);
                        if (listaCodigosTabelas != null)
                        {
                            for (int i = 0; i < listaCodigosTabelas.Count; i++)
                            {
                                // A null code is sent as an empty string. With an empty list the
                                // loop adds nothing, matching the IN clause that was skipped
                                // above.
                                command.Parameters.Add(new SqlParameter($"@ListaTabela{i}", (object)listaCodigosTabelas[i] ?? ""));
                            }
                        }
                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            if (dataReader is null) { return new List<TabelaPrecoProduto>(); }

                            while (dataReader.Read())
                            {
                                TabelaPrecoProduto tabelaProduto = new TabelaPrecoProduto();
                                tabelaProduto.IdProduto = dataReader["Produto"]?.ToString().Trim();
                                tabelaProduto.IdTabelaPreco = dataReader["TabPreco"]?.ToString().Trim();
                                tabelaProduto.TabelaPrecoNome = dataReader["TabPrecoNome"]?.ToString().Trim();
                                tabelaProduto.Preco = decimal.Parse(dataReader["Preco"]?.ToString().Trim());
                                tabelaProduto.ValidadeInicio = DateTime.Parse(dataReader["ValidadeInicio"]?.ToString() ?? "2001-01-01");
                                tabelasProdutos.Add(tabelaProduto);
                            }
                        }
                    }
                }
                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception("TabelaPrecoDAL - Falha na listagem de tabela de preços por de Clifor. \n" + ex.Message);
            }
        }


        /// <summary>
        /// Builds a candidate price list without saving anything. It draws from active products
        /// (Status 'A'), optionally limited by categories and types, and takes the price from the
        /// column chosen by precoBase. Returned rows carry product code, name, price and a start
        /// date; IdTabelaPreco is left unset.
        /// </summary>
        static public List<TabelaPrecoProduto> GerarTabelas(string categorias, string tipos, string precoBase, bool zerados)
        {
            try
            {
                string SQL =
                    @"select Codigo,
                             Nome,
                             PrecoVenda1,
                             PrecoVenda2,
                             PrecoVenda3,
                             PrecoVenda4,
                             Custo,
                             CustoMedio
                       from Produtos
                      where Produtos.Status = 'A'";
                // Blank means "*" and "*" means no filter, the same convention GetHistorico uses.
                // Other values go to Util.GetWhere for the named column. A null argument throws on
                // Trim, and the catch below wraps that exception.
                if (categorias.Trim() == "") categorias = "*";
                if (categorias != "*")
                {
                    SQL = SQL + Util.GetWhere("Produtos.Categoria", categorias);
                }
                if (tipos.Trim() == "") tipos = "*";
                if (tipos != "*")
                {
                    SQL = SQL + Util.GetWhere("Produtos.Tipo", tipos);
                }
                List<TabelaPrecoProduto> tabelasProdutos = new List<TabelaPrecoProduto>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SQL;
                        connection.Open();

                        using (var dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                TabelaPrecoProduto tabelaProduto = new TabelaPrecoProduto();
                                tabelaProduto.IdProduto = dataReader["Codigo"].ToString().Trim();
                                tabelaProduto.NomeProduto = dataReader["Nome"].ToString().Trim();
                                // PV1 to PV4 pick PrecoVenda1 to PrecoVenda4, CST picks Custo and
                                // CMD picks CustoMedio. Any other code, including an empty one,
                                // falls back to PrecoVenda1.
                                if (precoBase == "PV1") tabelaProduto.Preco = decimal.Parse(dataReader["PrecoVenda1"].ToString().Trim());
                                else if (precoBase == "PV2") tabelaProduto.Preco = decimal.Parse(dataReader["PrecoVenda2"].ToString().Trim());
                                else if (precoBase == "PV3") tabelaProduto.Preco = decimal.Parse(dataReader["PrecoVenda3"].ToString().Trim());
                                else if (precoBase == "PV4") tabelaProduto.Preco = decimal.Parse(dataReader["PrecoVenda4"].ToString().Trim());
                                else if (precoBase == "CST") tabelaProduto.Preco = decimal.Parse(dataReader["Custo"].ToString().Trim());
                                else if (precoBase == "CMD") tabelaProduto.Preco = decimal.Parse(dataReader["CustoMedio"].ToString().Trim());
                                else tabelaProduto.Preco = decimal.Parse(dataReader["PrecoVenda1"].ToString().Trim());
                                // With zerados false, products whose chosen price is zero or
                                // negative are skipped. With zerados true, every active product is
                                // returned.
                                if (!zerados && tabelaProduto.Preco <= 0)
                                {
                                    continue;
                                }
                                // The start date is set 30 years before now. Ler and GetPreco take
                                // the latest row on or before a date, so once saved, such a row
                                // matches any later date until a newer row exists.
                                tabelaProduto.ValidadeInicio = DateTime.Now.AddYears(-30);
                                tabelasProdutos.Add(tabelaProduto);
                            }
                        }
                    }
                }
                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception("TabelaPrecoDALDAL - Falha na geração de tabela de preços. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the distinct principal product codes that have a price in a table linked to a
        /// client. CliforDAL.FiltraQuery and then ProdutoDAL.FiltraQuery append the client and
        /// product filters. Every join is inner, so a product with no category, brand,
        /// produtosfiliais row or produtoscodigos row is left out, as are prices in tables with no
        /// client.
        /// </summary>
        static public List<string> ListarCodigosProdutos(ParametrosPesquisaClifor filtrosCliente = null, ParametrosPesquisaProduto filtrosProduto = null)
        {
            try
            {
                string SQL =
                    "select distinct \r\n \ttabprecosprodutos.Produto \r\n from  \r\n  \ttabprecosprodutos \r\n    inner join produtoscodigos on produtoscodigos.CodigoPrincipal = tabprecosprodutos.produto \r\n    inner join produtos on produtos.Codigo = produtoscodigos.CodigoPrincipal  \r\n    inner join produtoscategorias on produtoscategorias.codigo = produtos.Categoria \r\n    inner join produtosmarcas on produtosmarcas.codigo = produtos.marca \r\n    inner join produtosfiliais on produtosfiliais.produto = produtoscodigos.codigo \r\n    inner join tabprecosclifor on tabprecosclifor.tabpreco = tabprecosprodutos.tabpreco \r\n    inner join clifor on clifor.codigo = tabprecosclifor.clifor \r\nwhere 1 = 1 ";

                List<string> tabelasProdutos = new List<string>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SQL;
                        // Both filter helpers receive the same command, client filters first, and
                        // the connection opens only after both have run.
                        CliforDAL.FiltraQuery(command, filtrosCliente);
                        ProdutoDAL.FiltraQuery(command, filtrosProduto, false);

                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            if (dataReader is null) { return new List<string>(); }

                            while (dataReader.Read())
                            {
                                tabelasProdutos.Add(Util.ConverteParaString(dataReader["Produto"]));
                            }
                        }
                    }
                }
                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception($"CliforDAL - Erro na listagem de Clifor. \n{ex.Message}");
            }
        }

        /// <summary>
        /// Returns the distinct codes of tables linked to at least one client matching filtros. The
        /// inner join to Clifor drops links whose Clifor row is missing.
        /// </summary>
        static public List<string> ListarCodigosTabelasClientes(ParametrosPesquisaClifor filtros = null)
        {
            try
            {
                String SQL = "  select distinct ";
                SQL = SQL + "  TabPrecosClifor.TabPreco TabPreco";
                SQL = SQL + "   from TabPrecosClifor ";
                SQL = SQL + "   inner join Clifor on Clifor.Codigo = TabPrecosClifor.Clifor ";
                SQL = SQL + "   where 1 = 1";

                List<string> tabelasProdutos = new List<string>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SQL;
                        CliforDAL.FiltraQuery(command, filtros);

                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            if (dataReader is null) { return new List<string>(); }

                            while (dataReader.Read())
                            {
                                tabelasProdutos.Add(Util.ConverteParaString(dataReader["TabPreco"]));
                            }
                        }
                    }
                }
                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception("CliforDAL - Falha na listagem de tabela de preço de clifor. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Appends print filters, ORDER BY and optional paging to command.CommandText, then returns
        /// the same command object it received. With parametros null it returns before touching the
        /// text. Each UtilPersistencia.FiltraQuery call gets a column name and a ValorClausulaSQL
        /// that pairs a value with an operator. All of them run before the ORDER BY below, since a
        /// WHERE condition cannot follow it.
        /// </summary>
        public static SqlCommand FiltraQueryImpressao(SqlCommand command, ParametrosPesquisaTabelaPrecos parametros)
        {
            SqlCommand retornoComando = command;

            if (parametros == null)
            {
                return retornoComando;
            }

            // Filtros de Where
            UtilPersistencia.FiltraQuery(
                "TabPrecos.Codigo",
                new ValorClausulaSQL(parametros.CodigoTabelaPreco, Modelo._Util.Enums.EnumSQLClausulaOperador.In),
                command
            );
            UtilPersistencia.FiltraQuery(
                "Clifor.Codigo",
                new ValorClausulaSQL(parametros.CodigoCliente, Modelo._Util.Enums.EnumSQLClausulaOperador.In),
                command
            );
            // Categoria is the one filter built with VerificaClausulaSeparadorValores instead of
            // In.
            UtilPersistencia.FiltraQuery(
                "Produtos.Categoria",
                new ValorClausulaSQL(parametros.CategoriaProduto, Modelo._Util.Enums.EnumSQLClausulaOperador.VerificaClausulaSeparadorValores),
                command
            );
            UtilPersistencia.FiltraQuery(
                 "Produtos.Tipo",
                 new ValorClausulaSQL(parametros.TipoProduto, Modelo._Util.Enums.EnumSQLClausulaOperador.In),
                 command
             );
            UtilPersistencia.FiltraQuery(
                "Produtos.Codigo",
                new ValorClausulaSQL(parametros.CodigoProduto, Modelo._Util.Enums.EnumSQLClausulaOperador.In),
                command
            );
            UtilPersistencia.FiltraQuery(
                "Produtos.Status",
                new ValorClausulaSQL(parametros.StatusProduto, Modelo._Util.Enums.EnumSQLClausulaOperador.In),
                command
            );
            UtilPersistencia.FiltraQuery(
                "ProdutosCodigos.Tipo",
                new ValorClausulaSQL(parametros.TipoEmbalagemProduto, Modelo._Util.Enums.EnumSQLClausulaOperador.In),
                command
            );
            // With PesquisaExataDataInicio true, only price rows starting exactly on
            // ValidadeTabelaProduto match. Otherwise every row starting on or before it matches.
            // Combined with ListarImpressao's history skip and the default ordering, that yields
            // the price in force on that date.
            UtilPersistencia.FiltraQuery(
                "TabPrecosProdutos.ValidadeInicio",
                new ValorClausulaSQL(
                    parametros.ValidadeTabelaProduto,
                    parametros.PesquisaExataDataInicio == true
                        ? Modelo._Util.Enums.EnumSQLClausulaOperador.Equals
                        : Modelo._Util.Enums.EnumSQLClausulaOperador.LessThanOrEqual

                ),
                command
            );

            // Ordenação
            if (!Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
            {
                var ordenacaoCampo = "";
                // Only these three names map to columns, so no other text from Ordenacao reaches
                // the SQL. An unknown value sorts by product code, as does no value at all.
                switch (parametros.Ordenacao)
                {
                    case "ProdutoCodigo":
                        ordenacaoCampo = "Produtos.Codigo";
                        break;
                    case "ProdutoNome":
                        ordenacaoCampo = "Produtos.Nome";
                        break;
                    case "ProdutoPreco":
                        ordenacaoCampo = "TabPrecosProdutos.Preco";
                        break;
                    default:
                        ordenacaoCampo = "Produtos.Codigo";
                        break;
                }
                // ValidadeInicio DESC as the second key puts each product's newest price first
                // among equal sort values. ListarImpressao's exibirHistorico skip depends on that.
                command.CommandText = $"{command.CommandText} order by {ordenacaoCampo}, TabPrecosProdutos.ValidadeInicio DESC";
            }
            else 
                command.CommandText += " order by Produtos.Codigo, TabPrecosProdutos.ValidadeInicio DESC";

            // Paginação
            if (parametros.AtivaPaginacao)
            {
                // The order by above is always there: without a chosen sort the name only ends it.
                if (Util.StringVaziaNulaEmBranco(parametros.Ordenacao))
                    command.CommandText += ", Produtos.Nome ";

                // Page number and page size go to UtilPersistencia.InserePaginacaoQuery together
                // with the text that already ends in ORDER BY, and the result replaces
                // CommandText.
                command.CommandText = UtilPersistencia.InserePaginacaoQuery(
                    command.CommandText,
                    parametros.PaginaAtual,
                    parametros.ItensPorPagina
                );
            }

            return retornoComando;
        }

        /// <summary>
        /// Lists every price row of table codigoTabela, all validity dates included, as Produto
        /// objects. Each carries the product's own sale prices, costs, last entry price, brand,
        /// status, category and supplier. The supplier name comes from Clifor joined on
        /// Produtos.Fornecedor, so a product without a matching supplier is left out. The join to
        /// produtoscodigos adds no columns but repeats each row once per code whose principal is
        /// the product.
        /// </summary>
        static public List<Produto> ListarReajuste(string codigoTabela, ParametrosPesquisaProduto parametros)
        {
            try
            {
                string SQL = "SELECT \r\n   \tTabPrecos.Codigo AS TabelaCodigo,\r\n   \tTabPrecos.Nome AS TabelaNome,\r\n   \tProdutos.Codigo AS ProdutoCodigo,\r\n   \tProdutos.Nome as ProdutoNome,\r\n   \tProdutos.PrecoVenda1,\r\n   \tProdutos.PrecoVenda2,\r\n   \tProdutos.PrecoVenda3,\r\n   \tProdutos.PrecoVenda4,\r\n   \tProdutos.Custo,\r\n   \tProdutos.CustoMedio,\r\n   \tProdutos.UltPrecoEntrada,\r\n       Produtos.Marca,\r\n       Produtos.Status,\r\n       Produtos.Fornecedor as CodFornecedor,\r\n   \tClifor.Nome as NomeFornecedor,\r\n       Produtos.Categoria as ProdutoCategoriaCodigo,\r\n     \tProdutosCategorias.Nome as ProdutoCategoriaNome,\r\n   \tTabPrecosProdutos.Preco ProdutoPreco,\r\n   \tTabPrecosProdutos.ValidadeInicio AS ValidadeInicioProduto\r\nFROM TabPrecosProdutos\r\ninner join Produtos on Produtos.Codigo = TabPrecosProdutos.Produto\r\ninner join produtoscodigos on produtoscodigos.CodigoPrincipal = tabprecosprodutos.produto \r\ninner join ProdutosCategorias on ProdutosCategorias.Codigo = Produtos.Categoria\r\ninner join TabPrecos on TabPrecos.Codigo = TabPrecosProdutos.TabPreco\r\ninner join Clifor on Clifor.Codigo = Produtos.Fornecedor\r\nWHERE  TabPrecos.Codigo = @CodigoTabela";

                List<Produto> produtosRetorno = new List<Produto>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Parameters.Clear();
                        command.CommandText = SQL;
                        // Product filters are appended after the table condition, and
                        // @CodigoTabela is bound afterwards. Binding order does not matter because
                        // parameters are matched by name.
                        ProdutoDAL.FiltraQuery(command, parametros, false);
                        command.Parameters.Add(new SqlParameter("@CodigoTabela", codigoTabela));

                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // Categoria = { ... } without new sets Id and Nome on the
                                // Categoria object the new Produto already holds rather than
                                // creating one. A null Categoria there would throw.
                                var produto = new Produto
                                {
                                    Codigo = Util.ConverteParaString(dataReader["ProdutoCodigo"]),
                                    Nome = Util.ConverteParaString(dataReader["ProdutoNome"]),
                                    PrecoVenda1 = Util.ConverteParaDecimal(dataReader["PrecoVenda1"]),
                                    PrecoVenda2 = Util.ConverteParaDecimal(dataReader["PrecoVenda2"]),
                                    PrecoVenda3 = Util.ConverteParaDecimal(dataReader["PrecoVenda3"]),
                                    PrecoVenda4 = Util.ConverteParaDecimal(dataReader["PrecoVenda4"]),
                                    Custo = Util.ConverteParaDecimal(dataReader["Custo"]),
                                    CustoMedio = Util.ConverteParaDecimal(dataReader["CustoMedio"]),
                                    UltPrecoEntrada = Util.ConverteParaDecimal(dataReader["UltPrecoEntrada"]),
                                    PrecoUnitTab = Util.ConverteParaDecimal(dataReader["ProdutoPreco"]),
                                    DataUltPreco = Util.ConverteParaData(dataReader["ValidadeInicioProduto"]),
                                    Categoria =
                                    {
                                        Id = Util.ConverteParaString(dataReader["ProdutoCategoriaCodigo"]),
                                        Nome = Util.ConverteParaString(dataReader["ProdutoCategoriaNome"]),
                                    },
                                    CodFornecedor = Util.ConverteParaString(dataReader["CodFornecedor"]),
                                    FornecedorNome = Util.ConverteParaString(dataReader["NomeFornecedor"]),
                                    CodMarca = Util.ConverteParaString(dataReader["Marca"]),
                                    Status = Util.ConverteParaString(dataReader["Status"]),
                                };

                                produtosRetorno.Add(produto);
                            }
                        }
                    }
                }
                return produtosRetorno;
            }
            catch (Exception ex)
            {
                throw new Exception("TabelaPrecoDAL - Falha na listagem de tabela de preços por de Clifor. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Compares each packaging code of type 'PRC' against two tables. It reads the product's
        /// own prices and costs, its latest price in tabelaReajuste, and its latest price in
        /// tabelaBase. Every money value is scaled by that code's Proporcao.
        /// </summary>
        static public List<Produto> ListarPrecoReajuste(string tabelaReajuste, string tabelaBase, string criteriosWhere)
        {
            try
            {
                string SQL = "";
                SQL = SQL + "SELECT ";
                SQL = SQL + " ProdutosCodigos.Codigo AS ProdutoCodigo, ";
                SQL = SQL + " ProdutosCodigos.Nome as ProdutoNome, ";
                SQL = SQL + " Produtos.NomeExtra as ProdutoNomeExtra, ";
                SQL = SQL + " ProdutosCodigos.Unidade , ";
                SQL = SQL + " ProdutosCodigos.Proporcao, ";
                SQL = SQL + " Produtos.PrecoVenda1, ";
                SQL = SQL + " Produtos.PrecoVenda2, ";
                SQL = SQL + " Produtos.PrecoVenda3, ";
                SQL = SQL + " Produtos.PrecoVenda4, ";
                SQL = SQL + " Produtos.Custo, ";
                SQL = SQL + " Produtos.CustoMedio, ";
                SQL = SQL + " Produtos.UltPrecoEntrada, ";
                SQL = SQL + " Produtos.Marca, ";
                SQL = SQL + " Produtos.Status, ";
                SQL = SQL + " Produtos.Fornecedor as CodFornecedor, ";
                SQL = SQL + " Clifor.Nome as NomeFornecedor, ";
                SQL = SQL + " Produtos.Categoria as ProdutoCategoriaCodigo, ";
                SQL = SQL + " ProdutosCategorias.Nome as ProdutoCategoriaNome, ";
                // Coalesce turns a missing table price into 0, which happens for products the left
                // join below could not match.
                SQL = SQL + " Coalesce(TabPrecosProdutos.Preco ,0) as PrecoTabela, ";
                SQL = SQL + " TabPrecosProdutos.ValidadeInicio AS ValidadeInicioProduto, ";
                SQL = SQL + " Coalesce(TabPrecosProdutos.PrecoMinimo ,0) as PrecoMinimoTabela, ";
                // Each correlated subquery takes the most recent row of @TabelaBase for the
                // product, whatever its date, and gives 0 when the base table has no price for it.
                SQL = SQL + " Coalesce((";
                SQL = SQL + "           Select top 1 TabPrecosProdutos.Preco ";
                SQL = SQL + "             from TabPrecosProdutos ";
                SQL = SQL + "            where TabPrecosProdutos.TabPreco = @TabelaBase and TabPrecosProdutos.Produto = Produtos.Codigo ";
                SQL = SQL + "            order by ValidadeInicio desc ";
                SQL = SQL + " ),0) as PrecoBase, ";
                SQL = SQL + " Coalesce((";
                SQL = SQL + "           Select top 1 TabPrecosProdutos.PrecoMinimo ";
                SQL = SQL + "             from TabPrecosProdutos ";
                SQL = SQL + "            where TabPrecosProdutos.TabPreco = @TabelaBase and TabPrecosProdutos.Produto = Produtos.Codigo ";
                SQL = SQL + "            order by ValidadeInicio desc ";
                SQL = SQL + " ),0) as PrecoBaseMinimo ";
                SQL = SQL + "FROM Produtos ";
                SQL = SQL + " inner join ProdutosCodigos on ProdutosCodigos.CodigoPrincipal = Produtos.Codigo ";
                SQL = SQL + " inner join ProdutosCategorias on ProdutosCategorias.Codigo = Produtos.Categoria ";
                SQL = SQL + " inner join Clifor on Clifor.Codigo = Produtos.Fornecedor ";
                // An empty tabelaReajuste uses a LEFT JOIN, so every product still appears, with
                // table price 0 when no row matches. When a code is given, an INNER JOIN is
                // limited to the row with the latest ValidadeInicio for that product in the table,
                // so only products priced there appear.
                if (tabelaReajuste == "")
                {
                    SQL = SQL + " left join TabPrecosProdutos  ";
                    SQL = SQL + "        on Produtos.Codigo = TabPrecosProdutos.Produto ";
                    SQL = SQL + "       and TabPrecosProdutos.TabPreco = @TabelaReajuste ";
                }
                else
                {
                    SQL = SQL + " inner join TabPrecosProdutos  ";
                    SQL = SQL + "         on Produtos.Codigo = TabPrecosProdutos.Produto ";
                    SQL = SQL + "        and TabPrecosProdutos.TabPreco = @TabelaReajuste ";
                    SQL = SQL + "        and ValidadeInicio = (select max(tp.validadeinicio) ";
                    SQL = SQL + "                                from TabPrecosProdutos tp ";
                    SQL = SQL + "                               where tp.Produto = TabPrecosProdutos.Produto ";
                    SQL = SQL + "                                 and tp.TabPreco = @TabelaReajuste) ";
                }
                SQL = SQL + " where ProdutosCodigos.Tipo = 'PRC' ";
                // criteriosWhere is appended verbatim after the 'PRC' condition, so it must be
                // empty or start with a connector such as AND.
                SQL = SQL + criteriosWhere;

                List<Produto> tabelasProdutos = new List<Produto>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Parameters.Clear();
                        command.CommandText = SQL;
                        command.Parameters.Add(new SqlParameter("@TabelaReajuste", tabelaReajuste));
                        command.Parameters.Add(new SqlParameter("@TabelaBase ", tabelaBase));

                        connection.Open();

                        using (var dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                Produto produto = new Produto();
                                produto.Codigo = Util.ConverteParaString(dataReader["ProdutoCodigo"]);
                                produto.Nome = Util.ConverteParaString(dataReader["ProdutoNome"]);
                                produto.NomeExtra = Util.ConverteParaString(dataReader["ProdutoNomeExtra"]);
                                produto.Unidade = Util.ConverteParaString(dataReader["Unidade"]);
                                // Proporcao is read first because every money value below is
                                // multiplied by it. A PrecoVenda1 of 2.50 with Proporcao 12
                                // becomes 30.00 for that code.
                                produto.Secundario.Proporcao = Util.ConverteParaDecimal(dataReader["Proporcao"]); ;
                                produto.PrecoVenda1 = Util.ConverteParaDecimal(dataReader["PrecoVenda1"])  * produto.Secundario.Proporcao; ;
                                produto.PrecoVenda2 = Util.ConverteParaDecimal(dataReader["PrecoVenda2"])  * produto.Secundario.Proporcao; ;
                                produto.PrecoVenda3 = Util.ConverteParaDecimal(dataReader["PrecoVenda3"])  * produto.Secundario.Proporcao; ;
                                produto.PrecoVenda4 = Util.ConverteParaDecimal(dataReader["PrecoVenda4"])  * produto.Secundario.Proporcao; ;
                                produto.Custo = Util.ConverteParaDecimal(dataReader["Custo"])       * produto.Secundario.Proporcao; ;
                                produto.CustoMedio = Util.ConverteParaDecimal(dataReader["CustoMedio"])   * produto.Secundario.Proporcao; ;
                                produto.UltPrecoEntrada = Util.ConverteParaDecimal(dataReader["UltPrecoEntrada"]) * produto.Secundario.Proporcao;
                                produto.DataUltPreco = Util.ConverteParaData(dataReader["ValidadeInicioProduto"]);
                                produto.Categoria.Id = Util.ConverteParaString(dataReader["ProdutoCategoriaCodigo"]);
                                produto.Categoria.Nome = Util.ConverteParaString(dataReader["ProdutoCategoriaNome"]);
                                produto.CodFornecedor = Util.ConverteParaString(dataReader["CodFornecedor"]);
                                produto.FornecedorNome = Util.ConverteParaString(dataReader["NomeFornecedor"]);
                                produto.CodMarca = Util.ConverteParaString(dataReader["Marca"]);
                                produto.Status = Util.ConverteParaString(dataReader["Status"]);
                                // The table and base columns land in Produto fields with other
                                // names. PrecoTabela goes to PrecoUnitTab, PrecoMinimoTabela to
                                // PrecoUnitTabMin, PrecoBase to PrecoUnitTabMax and
                                // PrecoBaseMinimo to Minimo.
                                produto.PrecoUnitTab = Util.ConverteParaDecimal(dataReader["PrecoTabela"]) * produto.Secundario.Proporcao;
                                produto.PrecoUnitTabMin = Util.ConverteParaDecimal(dataReader["PrecoMinimoTabela"]) * produto.Secundario.Proporcao;
                                produto.PrecoUnitTabMax = Util.ConverteParaDecimal(dataReader["PrecoBase"]) * produto.Secundario.Proporcao;
                                produto.Minimo = Util.ConverteParaDecimal(dataReader["PrecoBaseMinimo"]) * produto.Secundario.Proporcao;
        
                                tabelasProdutos.Add(produto);
                            }
                        }
                    }
                }
                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception("TabelaPrecoDAL - Falha na listagem de tabela de preços por de Clifor. \n" + ex.Message);
            }
        }


        /// <summary>
        /// Lists every row of table tabelaReajuste for each 'PRC' packaging code as a
        /// ReajusteClass, all validity dates included. PrecoBase and PrecoBaseMinimo are aliases of
        /// the same columns as PrecoTabela and PrecoMinimoTabela, so base and current values
        /// coincide. criteriosWhere is appended verbatim after the 'PRC' condition, as in
        /// ListarPrecoReajuste.
        /// </summary>
        static public List<ReajusteClass> ListarPrecoReajusteTabela(string tabelaReajuste, string criteriosWhere)
        {
            try
            {
                string SQL = "";
                SQL = SQL + "SELECT ";
                SQL = SQL + " ProdutosCodigos.Codigo AS ProdutoCodigo, ";
                SQL = SQL + " TabPrecosProdutos.Preco as PrecoTabela, ";
                SQL = SQL + " TabPrecosProdutos.ValidadeInicio as ValidadeInicioProduto, ";
                SQL = SQL + " TabPrecosProdutos.PrecoMinimo as PrecoMinimoTabela, ";
                SQL = SQL + " TabPrecosProdutos.Preco  as PrecoBase, ";
                SQL = SQL + " TabPrecosProdutos.PrecoMinimo as PrecoBaseMinimo ";
                SQL = SQL + "FROM Produtos ";
                SQL = SQL + "   inner join ProdutosCodigos on ProdutosCodigos.CodigoPrincipal = Produtos.Codigo ";
                SQL = SQL + "   inner join ProdutosCategorias on ProdutosCategorias.Codigo = Produtos.Categoria ";
                SQL = SQL + "   inner join Clifor on Clifor.Codigo = Produtos.Fornecedor ";
                SQL = SQL + "   inner join TabPrecosProdutos on Produtos.Codigo = TabPrecosProdutos.Produto and TabPrecosProdutos.TabPreco = @TabelaReajuste ";
                SQL = SQL + " where ProdutosCodigos.Tipo = 'PRC' ";

                SQL = SQL + criteriosWhere;

                List<ReajusteClass> tabelasProdutos = new List<ReajusteClass>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Parameters.Clear();
                        command.CommandText = SQL;
                        command.Parameters.Add(new SqlParameter("@TabelaReajuste", tabelaReajuste));

                        connection.Open();

                        using (var dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                Produto produto = new Produto();
                                produto.Codigo = Util.ConverteParaString(dataReader["ProdutoCodigo"]);
                                // ProdutoDAL.Ler runs once per row with the code read here. The
                                // fields read from produto below, including Secundario.Proporcao,
                                // are whatever that call fills in.
                                ProdutoDAL.Ler(produto);
         
                                produto.PrecoUnitTab = Util.ConverteParaDecimal(dataReader["PrecoTabela"]) * produto.Secundario.Proporcao;
                                produto.PrecoUnitTabMin = Util.ConverteParaDecimal(dataReader["PrecoMinimoTabela"]) * produto.Secundario.Proporcao;
                                produto.Minimo = Util.ConverteParaDecimal(dataReader["PrecoBaseMinimo"]) * produto.Secundario.Proporcao;

                                // VrBase, VrAnterior and VrReajustado all start at the scaled
                                // table price; a stored 5.00 with Proporcao 6 gives 30.00 in all
                                // three. PrecoMinimo takes PrecoBaseMinimo as stored, without the
                                // Proporcao scaling. ValidadeInicio takes the row's own start
                                // date.
                                var reajusteClass = new ReajusteClass
                                {
                                    Codigo = produto.Codigo,
                                    Nome = produto.Nome,
                                    VrBase = produto.PrecoUnitTab,
                                    VrAnterior = produto.PrecoUnitTab,
                                    VrReajustado = produto.PrecoUnitTab,
                                    PrecoMinimo = decimal.Parse(dataReader["PrecoBaseMinimo"].ToString()),
                                    Unidade = produto.Unidade,
                                    Categoria = produto.Categoria.Nome,
                                    Marca = produto.CodMarca,
                                    Fornecedor = produto.FornecedorNome,
                                    Status = produto.Status,
                                    ValidadeInicio = DateTime.Parse(dataReader["ValidadeInicioProduto"].ToString()),
                                };

                                tabelasProdutos.Add(reajusteClass);
                            }
                        }
                    }
                }
                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception("TabelaPrecoDAL - Falha na listagem de tabela de preços. \n" + ex.Message);
            }
        }

        /// <summary>
        /// One product row of a table, in the form ListarPrecoReajusteTabela returns. Every
        /// property has a default: empty strings, zeros, and a ValidadeInicio set to the date part
        /// of the current time when the instance is created.
        /// </summary>
        public class ReajusteClass
        {
            public string Codigo { get; set; } = "";
            public string Nome { get; set; } = "";
            public string NomeExtra { get; set; } = "";
            public decimal VrBase { get; set; } = 0;
            public decimal VrAnterior { get; set; } = 0;
            public decimal VrReajustado { get; set; } = 0;
            public decimal PrecoMinimo { get; set; } = 0;
            public string Unidade { get; set; } = "";
            public string Categoria { get; set; } = "";
            public string Marca { get; set; } = "";
            public string Fornecedor { get; set; } = "";
            public string Status { get; set; } = "";
            public DateTime ValidadeInicio { get; set; } = DateTime.Now.Date;
        }

        /// <summary>
        /// Creates a new table. It runs Consistir, checks that the code is free, then in one
        /// transaction inserts the header and calls EditarPrecos against an empty TabelaPreco. With
        /// no old rows, EditarPrecos inserts every product price of tabela and then the client
        /// links. Returns an empty string; any problem throws.
        /// </summary>
        public static string Incluir(TabelaPreco tabela)
        {
            // Validation runs before any connection opens, so a table with an invalid code, name,
            // date, product or client writes nothing.
            string erro = Consistir(tabela);
            if (erro != "")
            {
                throw new Exception("TabelaPrecoDAL - Erros detectados.\n" + erro);
            }
            // An empty old state, so EditarPrecos finds nothing to update or delete and inserts
            // every entry.
            TabelaPreco pTab = new TabelaPreco();
            // Checked on its own connection before the transaction begins, so the existence check
            // and the insert are separate steps.
            if (Existe(tabela.Id))
            {
                throw new Exception("TabelaPrecoDAL - Já existe a tabela de preco.");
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
                            string SQL = "";
                            SQL = SQL + " insert into TabPrecos ( ";
                            SQL = SQL + " Codigo, ";
                            SQL = SQL + " Nome, ";
                            SQL = SQL + " ValidadeInicio, ";
                            SQL = SQL + " ValidadeFim ";
                            SQL = SQL + " ) Values ( ";
                            SQL = SQL + " @Codigo, ";
                            SQL = SQL + " @Nome, ";
                            SQL = SQL + " @ValidadeInicio, ";
                            SQL = SQL + " @ValidadeFim ";
                            SQL = SQL + " )";

                            command.CommandText = SQL;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id.Trim()));
                            command.Parameters.Add(new SqlParameter("@Nome", tabela.Nome.Trim()));
                            command.Parameters.Add(new SqlParameter("@ValidadeInicio", tabela.ValidadeInicio));
                            command.Parameters.Add(new SqlParameter("@ValidadeFim", tabela.ValidadeFim));

                            command.ExecuteNonQuery();

                            // The command already carries the transaction, so passing it keeps
                            // every price and client statement in the same transaction as the
                            // header.
                            EditarPrecos(tabela, pTab, command);

                            // Commit comes after both the header and the prices. Any exception
                            // before it leaves the transaction uncommitted, and disposing it at
                            // the end of the using block rolls back the header insert together
                            // with the prices.
                            trans.Commit();

                            // The log entry, with action code INCL, is written only after the
                            // commit succeeds, so a rolled-back insert is never logged.
                            LoggDAL.Incluir("TabelaPreco", tabela.Id, "INCL", "");

                        }
                        catch (Exception ex)
                        {

                            throw new Exception("TabelaPrecoDAL - Falha na inclusão de tabela de preço. \n" + ex.Message);
                        }
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Updates an existing table. It runs Consistir, then Ler into a fresh pTab to get the
        /// stored header, products and clients, and fails if Ler reports the code missing. In one
        /// transaction it updates name and validity dates. It then passes tabela as the new state
        /// and pTab as the old to EditarPrecos, which updates, deletes and inserts price rows and
        /// replaces the client links.
        /// </summary>
        public static string Alterar(TabelaPreco tabela)
        {
            string erro = Consistir(tabela);
            if (erro != "")
            {
                throw new Exception("TabelaPrecoDAL - Erros detectados.\n" + erro);
            }
            TabelaPreco pTab = new TabelaPreco();
            pTab.Id = tabela.Id;
            erro = Ler(pTab);
            // Ler returns a non-empty message only when the header row is missing.
            if (erro != "")
            {
                throw new Exception("TabelaPrecoDAL - Tabela de preço não existe.");
            }
            // Reloads pTab.Produtos with every dated price row of the table, the complete old
            // state that EditarPrecos diffs against. Rows absent from tabela.Produtos will be
            // deleted.
            GetTabelaPreco(pTab);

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
                            string SQL = @"update TabPrecos set 
                                    Nome = @Nome, 
                                    ValidadeInicio = @ValidadeInicial,
                                    ValidadeFim = @ValidadeFinal 
                               where Codigo = @Codigo";
                            command.CommandText = SQL;
                            command.Connection = conn;

                            command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id.Trim()));
                            command.Parameters.Add(new SqlParameter("@Nome", tabela.Nome.Trim()));
                            command.Parameters.Add(new SqlParameter("@ValidadeInicial", tabela.ValidadeInicio));
                            command.Parameters.Add(new SqlParameter("@ValidadeFinal", tabela.ValidadeFim));

                            command.ExecuteNonQuery();

                            EditarPrecos(tabela, pTab, command);

                            trans.Commit();

                            // As in Incluir, ALTE is logged only after the commit has succeeded.
                            LoggDAL.Incluir("TabelaPreco", tabela.Id, "ALTE", "");
                        }

                        catch (Exception ex)
                        {
                            throw new Exception("TabelaPrecoDAL - Falha na alteração de tabela de preço. \n" + ex.Message);
                        }
                        return erro;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the table's price rows, then its client links, then the header, in one
        /// transaction, after checking that the code exists. Children go first so that no
        /// TabPrecosProdutos or TabPrecosClifor row is left with a code that has no header. Logged
        /// as EXCL after commit.
        /// </summary>
        public static string Excluir(TabelaPreco tabela)
        {
            string erro = "";

            if (!Existe(tabela.Id))
            {
                throw new Exception("TabelaPrecoDAL - Não existe a tabela de preço.");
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
                            command.CommandText = " delete from TabPrecosProdutos where TabPreco = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from TabPrecosClifor where TabPreco = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from TabPrecos where Codigo = @Codigo ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", tabela.Id));
                            command.ExecuteNonQuery();


                            // Commit happens only after all three deletes. A failure in any of
                            // them leaves the transaction uncommitted, and disposing it rolls back
                            // the earlier deletes.
                            trans.Commit();
                            LoggDAL.Incluir("TabelaPreco", tabela.Id, "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("TabelaPrecoDAL - Falha na exclusão de tabela de preco " + tabela.Id.Trim() + "\n" + ex.Message);
                        }
                        return erro;
                    }
                }
            }
        }

        /// <summary>
        /// Brings TabPrecosProdutos and TabPrecosClifor for tabNova.Id in line with tabNova, using
        /// tabVelha as the stored state. It runs on the caller's command and therefore inside its
        /// transaction. Price rows are matched on trimmed product code plus exact ValidadeInicio.
        /// Old P1 at 10.00 and P2 at 5.00 against new P1 at 12.00 and P3 at 7.00, same dates,
        /// updates P1, deletes P2 and inserts P3. Client links are not diffed: all are deleted and
        /// tabNova.Clientes inserted again.
        /// </summary>
        public static string EditarPrecos(TabelaPreco tabNova, TabelaPreco tabVelha, SqlCommand command)
        {
            try
            {
                try
                {
                    // Atualizando os preços alterados e removendo os que estão na tabela mas não estão na lista
                    foreach (var tabProdutoPreco in tabVelha.Produtos)
                    {
                        // achou records that the stored row still has a counterpart in the new
                        // list. A match with equal price and minimum changes nothing in the
                        // database.
                        bool achou = false;
                        foreach (var tabProdutoPrecoNova in tabNova.Produtos)
                        {
                            if (tabProdutoPreco.IdProduto.Trim() == tabProdutoPrecoNova.IdProduto.Trim())
                            {
                                // DateTime equality includes the time of day. A new entry whose
                                // start differs from the stored one by any amount counts as a
                                // different row, so the old row is deleted and the new one
                                // inserted.
                                if (tabProdutoPreco.ValidadeInicio == tabProdutoPrecoNova.ValidadeInicio)
                                {
                                    achou = true;
                                    if (tabProdutoPreco.Preco == tabProdutoPrecoNova.Preco && tabProdutoPreco.PrecoMinimo == tabProdutoPrecoNova.PrecoMinimo)
                                    {
                                        break;
                                    }
                                    // TabPreco and Produto are set to the same values the WHERE
                                    // matches, so in effect only the prices, user and edit stamp
                                    // change.
                                    string SQLP = @"update TabPrecosProdutos set 
                                                         TabPreco = @Codigo, 
                                                         Produto = @CodProduto, 
                                                         Preco = @Preco,
                                                         PrecoMinimo = @PrecoMinimo,
                                                         Usuario = @Usuario,
                                                         Edicao = @Edicao
                                                    where TabPreco = @Codigo 
                                                      and Produto = @CodProduto 
                                                      and ValidadeInicio = @ValidadeInicio";
                                    command.CommandText = SQLP;
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@Codigo", tabNova.Id.Trim()));
                                    command.Parameters.Add(new SqlParameter("@CodProduto", tabProdutoPrecoNova.IdProduto.Trim()));
                                    command.Parameters.Add(new SqlParameter("@Preco", tabProdutoPrecoNova.Preco));
                                    // The clamp writes back into the caller's list item. An entry
                                    // with Preco 8 and PrecoMinimo 9 is saved with minimum 8, and
                                    // its PrecoMinimo becomes 8.
                                    if (tabProdutoPrecoNova.PrecoMinimo > tabProdutoPrecoNova.Preco)
                                    {
                                        tabProdutoPrecoNova.PrecoMinimo = tabProdutoPrecoNova.Preco;
                                    }
                                    command.Parameters.Add(new SqlParameter("@PrecoMinimo", tabProdutoPrecoNova.PrecoMinimo));
                                    command.Parameters.Add(new SqlParameter("@ValidadeInicio", tabProdutoPrecoNova.ValidadeInicio));
                                    command.Parameters.Add(new SqlParameter("@Usuario", Comum.CodUsuario));
                                    // Because the stamp is fixed-width from year down to second,
                                    // later edits sort after earlier ones when compared as text.
                                    command.Parameters.Add(new SqlParameter("@Edicao", DateTime.Now.ToString("yyyyMMddHHmmss")));
                                    command.ExecuteNonQuery();
                                    break;
                                }
                            }
                        }
                        // No new entry has this product and start date, so the stored row is
                        // removed. In Alterar, tabNova.Id equals tabVelha.Id, so the delete
                        // targets the same table.
                        if (!achou)
                        {
                            string SQLP = @"delete from TabPrecosProdutos
                                             where TabPreco = @Codigo 
                                               and Produto = @CodProduto 
                                               and ValidadeInicio = @ValidadeInicio";
                            command.CommandText = SQLP;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", tabNova.Id.Trim()));
                            command.Parameters.Add(new SqlParameter("@CodProduto", tabProdutoPreco.IdProduto.Trim()));
                            command.Parameters.Add(new SqlParameter("@ValidadeInicio", tabProdutoPreco.ValidadeInicio));
                            command.ExecuteNonQuery();

                        }
                    }

                    // Adicionando os preços que estão na lista mas não estão na tabela
                    foreach (var tabProdutoPrecoNova in tabNova.Produtos)
                    {
                        // Second pass over the new list: entries with no stored row of the same
                        // product and date are inserted. In Incluir every entry lands here because
                        // the old list is empty.
                        bool achou = false;
                        foreach (var tabProdutoPreco in tabVelha.Produtos)
                        {
                            if (tabProdutoPrecoNova.IdProduto.Trim() == tabProdutoPreco.IdProduto.Trim())
                            {
                                if (tabProdutoPrecoNova.ValidadeInicio == tabProdutoPreco.ValidadeInicio)
                                {
                                    achou = true;
                                    break;
                                }
                            }
                        }
                        if (!achou)
                        {
                            string SQLP = @"insert into TabPrecosProdutos ( 
                                              TabPreco, 
                                              Produto, 
                                              Preco,
                                              PrecoMinimo,
                                              ValidadeInicio,
                                              Usuario,
                                              Edicao
                                            ) values ( 
                                              @Codigo, 
                                              @CodProduto, 
                                              @Preco,
                                              @PrecoMinimo,
                                              @ValidadeInicio,
                                              @Usuario,
                                              @Edicao
                                            ) ";
                            command.CommandText = SQLP;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", tabNova.Id.Trim()));
                            command.Parameters.Add(new SqlParameter("@CodProduto", tabProdutoPrecoNova.IdProduto.Trim()));
                            command.Parameters.Add(new SqlParameter("@Preco", tabProdutoPrecoNova.Preco));
                            if (tabProdutoPrecoNova.PrecoMinimo > tabProdutoPrecoNova.Preco)
                            {
                                tabProdutoPrecoNova.PrecoMinimo = tabProdutoPrecoNova.Preco;
                            }
                            command.Parameters.Add(new SqlParameter("@PrecoMinimo", tabProdutoPrecoNova.PrecoMinimo));
                            command.Parameters.Add(new SqlParameter("@ValidadeInicio", tabProdutoPrecoNova.ValidadeInicio));
                            command.Parameters.Add(new SqlParameter("@Usuario", Comum.CodUsuario));
                            command.Parameters.Add(new SqlParameter("@Edicao", DateTime.Now.ToString("yyyyMMddHHmmss")));
                            command.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na edição de preços de produtos na tabela de preço. \n" + ex.Message);
                }

                try
                {
                    // All links of the table are removed and tabNova.Clientes is written back. An
                    // empty Clientes therefore leaves the table with no clients.
                    command.CommandText = " delete from TabPrecosClifor where TabPreco = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", tabNova.Id));
                    command.ExecuteNonQuery();

                    foreach (var x in tabNova.Clientes)
                    {
                        string SQLC = @"insert into TabPrecosClifor ( 
                                            TabPreco, 
                                            Clifor 
                                        ) values ( 
                                            @TabPreco, 
                                            @Clifor 
                                        )";
                        command.CommandText = SQLC;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@TabPreco", tabNova.Id.Trim()));
                        command.Parameters.Add(new SqlParameter("@Clifor", x.IdClifor.Trim()));
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na inclusão de clifor na tabela de preço. \n" + ex.Message);
                }
                return "";
            }
            catch (Exception ex)
            {
                // Errors from either inner block arrive here already prefixed. The caller sees
                // this message, then the inner one, then the database message.
                throw new Exception("TabelaPrecoDAL - Falha na gravação de produtos e clientes de tabela de preço. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Inserts or updates a single price row keyed by table, product and ValidadeInicio,
        /// outside any transaction, after confirming the table exists. The count sets
        /// tabela.Existe, which picks the branch. When absent, it inserts with action INCL. When
        /// present, it updates price, minimum, user and edit stamp with action ALTE.
        /// </summary>
        public static string Editar(TabelaPrecoProduto tabela)
        {
            if (!Existe(tabela.IdTabelaPreco))
            {
                throw new Exception("TabelaPrecoDAL - Tabela de preço não existe.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // Reset first so the flag reflects this count only, even if the caller's
                    // object arrived with Existe true.
                    tabela.Existe = false;
                    string SQL = "select count(*) from TabPrecosProdutos where TabPreco = @Tabela and Produto = @Produto and ValidadeInicio = @Validade ";
                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tabela", tabela.IdTabelaPreco));
                    command.Parameters.Add(new SqlParameter("@Produto", tabela.IdProduto));
                    command.Parameters.Add(new SqlParameter("@Validade", tabela.ValidadeInicio));
                    int result = (int)command.ExecuteScalar();
                    if (result > 0)
                    {
                        tabela.Existe = true;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha em ver se existe de preço. \n" + ex.Message);
                }
                // Existe is set only by the count above and the insert does not change it, so
                // exactly one of the two branches runs.
                if (!tabela.Existe)
                {
                    try
                    {
                        string SQLP = @"insert into TabPrecosProdutos ( 
                                        TabPreco, 
                                        Produto, 
                                        Preco,
                                        PrecoMinimo,
                                        ValidadeInicio,
                                        Usuario,
                                        Edicao
                                     ) values ( 
                                        @Codigo, 
                                        @CodProduto, 
                                        @Preco,
                                        @PrecoMinimo,
                                        @ValidadeInicio,
                                        @Usuario,
                                        @Edicao
                                     ) ";
                        command.CommandText = SQLP;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", tabela.IdTabelaPreco.Trim()));
                        command.Parameters.Add(new SqlParameter("@CodProduto", tabela.IdProduto.Trim()));
                        command.Parameters.Add(new SqlParameter("@Preco", tabela.Preco));
                        // As in EditarPrecos, a minimum above the price is lowered to the price,
                        // both in what is stored and in the caller's object.
                        if (tabela.PrecoMinimo > tabela.Preco)
                        {
                            tabela.PrecoMinimo = tabela.Preco;
                        }
                        command.Parameters.Add(new SqlParameter("@PrecoMinimo", tabela.PrecoMinimo));
                        command.Parameters.Add(new SqlParameter("@ValidadeInicio", tabela.ValidadeInicio));
                        command.Parameters.Add(new SqlParameter("@Usuario", Comum.CodUsuario));
                        command.Parameters.Add(new SqlParameter("@Edicao", DateTime.Now.ToString("yyyyMMddHHmmss")));
                        command.ExecuteNonQuery();
                        // The log key is the trimmed table code and product code joined by a
                        // space, such as "T01 P100". The start date is not part of it.
                        LoggDAL.Incluir("TabelaPreco", tabela.IdTabelaPreco.Trim() + " " + tabela.IdProduto.Trim(), "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TabelaPrecoDAL - Falha na inclusão de preço na tabela. \n" + ex.Message);
                    }

                }
                if (tabela.Existe)
                {
                    try
                    {
                        string SQLP = @"update TabPrecosProdutos set  
                                           Preco = @Preco,
                                           PrecoMinimo = @PrecoMinimo,
                                           Usuario = @Usuario,
                                           Edicao = @Edicao
                                    where TabPreco = @Codigo
                                      and Produto = @CodProduto
                                      and ValidadeInicio = @ValidadeInicio ";
                        command.CommandText = SQLP;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", tabela.IdTabelaPreco.Trim()));
                        command.Parameters.Add(new SqlParameter("@CodProduto", tabela.IdProduto.Trim()));
                        command.Parameters.Add(new SqlParameter("@Preco", tabela.Preco));
                        if (tabela.PrecoMinimo > tabela.Preco)
                        {
                            tabela.PrecoMinimo = tabela.Preco;
                        }
                        command.Parameters.Add(new SqlParameter("@PrecoMinimo", tabela.PrecoMinimo));
                        command.Parameters.Add(new SqlParameter("@ValidadeInicio", tabela.ValidadeInicio));
                        command.Parameters.Add(new SqlParameter("@Usuario", Comum.CodUsuario));
                        command.Parameters.Add(new SqlParameter("@Edicao", DateTime.Now.ToString("yyyyMMddHHmmss")));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("TabelaPreco", tabela.IdTabelaPreco.Trim() + " " + tabela.IdProduto.Trim(), "ALTE", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TabelaPrecoDAL - Falha na alteração de preço na tabela. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Deletes the single price row matching table, product and ValidadeInicio if it exists,
        /// and logs EXCL. An absent row is not an error and still returns an empty string.
        /// Afterwards, tabela.Existe tells the caller whether a row was found.
        /// </summary>
        public static string Excluir(TabelaPrecoProduto tabela)
        {
            if (!Existe(tabela.IdTabelaPreco))
            {
                throw new Exception("TabelaPrecoDAL - Tabela de preço não existe.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    tabela.Existe = false;
                    string SQL = "select count(*) from TabPrecosProdutos where TabPreco = @Tabela and Produto = @Produto and ValidadeInicio = @Validade ";
                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tabela", tabela.IdTabelaPreco));
                    command.Parameters.Add(new SqlParameter("@Produto", tabela.IdProduto));
                    command.Parameters.Add(new SqlParameter("@Validade", tabela.ValidadeInicio));
                    int result = (int)command.ExecuteScalar();
                    if (result > 0)
                    {
                        tabela.Existe = true;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha em ver se existe de preço para exclusão. \n" + ex.Message);
                }

                if (tabela.Existe)
                {
                    try
                    {
                        string SQLP = @"delete from TabPrecosProdutos
                                    where TabPreco = @Codigo
                                      and Produto = @CodProduto
                                      and ValidadeInicio = @ValidadeInicio ";

                        command.CommandText = SQLP;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", tabela.IdTabelaPreco.Trim()));
                        command.Parameters.Add(new SqlParameter("@CodProduto", tabela.IdProduto.Trim()));
                        command.Parameters.Add(new SqlParameter("@ValidadeInicio", tabela.ValidadeInicio));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("TabelaPreco", tabela.IdTabelaPreco.Trim() + " " + tabela.IdProduto.Trim(), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TabelaPrecoDAL - Falha na exclusão de preço na tabela. \n" + ex.Message);
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Links a client to a table if the pair is not already in TabPrecosClifor, logging INCL.
        /// An existing link is left as is, with tabela.Existe true and nothing logged. Only this
        /// one pair is touched, unlike EditarPrecos, which rewrites every link.
        /// </summary>
        public static string Editar(TabelaPrecoClifor tabela)
        {
            if (!Existe(tabela.IdTabelaPreco))
            {
                throw new Exception("TabelaPrecoDAL - Tabela de preço não existe.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    tabela.Existe = false;
                    string SQL = "select count(*) from TabPrecosClifor where TabPreco = @Tabela and Clifor = @Clifor ";
                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tabela", tabela.IdTabelaPreco));
                    command.Parameters.Add(new SqlParameter("@Clifor", tabela.IdClifor));
                    int result = (int)command.ExecuteScalar();
                    if (result > 0)
                    {
                        tabela.Existe = true;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha em ver se existe clifor em tabela de preço. \n" + ex.Message);
                }
                if (!tabela.Existe)
                {
                    try
                    {
                        string SQLP = @"insert into TabPrecosClifor ( 
                                       TabPreco, 
                                       Clifor 
                                    ) values ( 
                                       @Codigo, 
                                       @CodClifor 
                                    ) ";
                        command.CommandText = SQLP;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", tabela.IdTabelaPreco.Trim()));
                        command.Parameters.Add(new SqlParameter("@CodClifor", tabela.IdClifor.Trim()));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("TabelaPreco", tabela.IdTabelaPreco.Trim() + " " + tabela.IdClifor.Trim(), "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TabelaPrecoDAL - Falha na inclusão de clifor na tabela. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Removes one table-and-client link if present, logging EXCL. A missing link is accepted
        /// without error, leaving tabela.Existe false.
        /// </summary>
        public static string Excluir(TabelaPrecoClifor tabela)
        {
            if (!Existe(tabela.IdTabelaPreco))
            {
                throw new Exception("TabelaPrecoDAL - Tabela de preço não existe.");
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    tabela.Existe = false;
                    string SQL = "select count(*) from TabPrecosClifor where TabPreco = @Tabela and Clifor = @Clifor ";
                    command.CommandText = SQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Tabela", tabela.IdTabelaPreco));
                    command.Parameters.Add(new SqlParameter("@Clifor", tabela.IdClifor));
                    int result = (int)command.ExecuteScalar();
                    if (result > 0)
                    {
                        tabela.Existe = true;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha em ver se existe clifor em tabela de preço para exclusão. \n" + ex.Message);
                }
                if (tabela.Existe)
                {
                    try
                    {
                        string SQLP = @"delete from TabPrecosClifor
                                    where TabPreco = @Codigo
                                      and Clifor = @CodClifor";
                        command.CommandText = SQLP;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", tabela.IdTabelaPreco.Trim()));
                        command.Parameters.Add(new SqlParameter("@CodClifor", tabela.IdClifor.Trim()));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("TabelaPreco", tabela.IdTabelaPreco.Trim() + " " + tabela.IdClifor.Trim(), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("TabelaPrecoDAL - Falha na exclusão de clifor na tabela. \n" + ex.Message);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Runs every field check and concatenates the messages, each ending in a newline, so an
        /// empty result means the table passed. Each product costs a ProdutoDAL.ExistePrincipal
        /// query and each client a CliforDAL.Existe query. A bad price appears twice, because
        /// ConsistirPrecoMinimo checks the price again before the minimum.
        /// </summary>
        public static string Consistir(TabelaPreco tabela)
        {
            string erro = "";

            erro = erro + ConsistirId(tabela.Id);
            erro = erro + ConsistirNome(tabela.Nome);
            // Dates are turned into strings with ToString in the current culture before being
            // handed to the Util checks.
            erro = erro + ConsistirValidade(tabela.ValidadeInicio.ToString());
            erro = erro + ConsistirValidade(tabela.ValidadeFim.ToString());
            // Each product entry is checked for an existing principal product, a price in range, a
            // minimum not above the price and a valid start date.
            foreach (var prod in tabela.Produtos)
            {
                erro = erro + ConsistirProduto(prod.IdProduto);
                erro = erro + ConsistirPreco(prod.Preco.ToString());
                erro = erro + ConsistirPrecoMinimo(prod.Preco.ToString(), prod.PrecoMinimo.ToString());
                erro = erro + ConsistirValidade(prod.ValidadeInicio.ToString());
            }
            foreach (var clifor in tabela.Clientes)
            {
                erro = erro + ConsistirClifor(clifor.IdClifor);
            }
            return erro;
        }

        public static string ConsistirId(string codigo)
        {
            string erro = "";
            // After trimming, the code must be 1 to 6 characters, each a digit or an uppercase
            // letter A to Z. "T01" passes; "t01" and "ABCDEFG" fail. The message shows the code as
            // given, untrimmed.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,6}$)"))
                erro = "Código inválido. " + codigo + Environment.NewLine;
            return erro;
        }

        public static string ConsistirNome(string x)
        {
            string erro = "";
            // Util.ConsistirAlfa is given 80 as its limit argument and returns an empty string
            // when the name is acceptable. Any other result becomes this message.
            if (!Util.ConsistirAlfa(x, 80).Equals("")) erro = "Nome invalido. " + x +
                    Environment.NewLine;
            return erro;
        }

        public static string ConsistirValidade(string x)
        {
            string erro = "";
            // Util.ConsistirData signals success with an empty string; the message shows the date
            // string as given.
            if (!Util.ConsistirData(x).Equals("")) erro = "Data de validade invalida. " + x +
                    Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Checks two date strings and that the lower is not after the upper; equal dates pass.
        /// </summary>
        public static string ConsistirIntervalo(string dataInferior, string dataSuperior)
        {
            string erro = "";

            if (Util.ConsistirData(dataInferior) != "")
            {
                erro = "Data de validade inferior invalida. " + dataInferior + Environment.NewLine;
            }
            if (Util.ConsistirData(dataSuperior) != "")
            {
                erro = "Data de validade superior invalida. " + dataSuperior + Environment.NewLine;
            }
            // Parsing happens only when both checks left erro empty, so DateTime.Parse sees only
            // strings that ConsistirData accepted.
            if (erro == "")
            {
                DateTime dateInferior = DateTime.Parse(dataInferior);
                DateTime dateSuperior = DateTime.Parse(dataSuperior);
                if (dateInferior > dateSuperior)
                {
                    erro = "Intervalo inválido. Data inferior maior que data superior."+ Environment.NewLine;
                }
            }
            return erro;
        }


        public static string ConsistirProduto(string x)
        {
            string erro = "";
            // Valid only when ProdutoDAL.ExistePrincipal finds the code as a principal product, at
            // one query per call.
            if (!ProdutoDAL.ExistePrincipal(x))
            {
                erro = "Produto principal inválido. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static string ConsistirPreco(string x)
        {
            string erro = "";
            // Util.ConsistirNum receives 8, 0.0001 and 99999999.0. ConsistirPrecoMinimo passes
            // 0.0000 as the lower value for the minimum, so the minimum is checked against zero
            // where the price is checked against 0.0001.
            if (!Util.ConsistirNum(x, 8, 0.0001M, 99999999.0M).Equals("")) erro = "Preço invalido. " + x + Environment.NewLine;
            return erro;
        }

        public static string ConsistirPrecoMinimo(string preco, string precoMinimo)
        {
            string retorno = "";

            // Stops at the first failure in this order: price, minimum, then minimum above price.
            // With preco "10" and precoMinimo "12", both pass the range checks and the third test
            // returns the message, which shows the price rather than the minimum.
            if (!Util.ConsistirNum(preco, 8, 0.0001M, 99999999.0M).Equals("")) return "Preço invalido. " + preco + Environment.NewLine;
            if (!Util.ConsistirNum(precoMinimo, 8, 0.0000M, 99999999.0M).Equals("")) return "Preço mínimo invalido. " + precoMinimo + Environment.NewLine;
            if (decimal.Parse(precoMinimo) > decimal.Parse(preco)) return "Preço mínimo maior que o preço. " + preco + Environment.NewLine;

            return retorno;
        }

        public static string ConsistirClifor(string x)
        {
            string erro = "";
            // Valid only when CliforDAL.Existe reports the code.
            if (!CliforDAL.Existe(x))
            {
                erro = "Clifor inválido. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// Same test as ConsistirValidade, with an accented message.
        /// </summary>
        public static string ConsistirDataValidade(string x)
        {
            string erro = "";
            if (!Util.ConsistirData(x).Equals(""))
            {
                erro = "Data de validade inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// Returns every table's code and name ordered by code, without products or clients and
        /// without trimming; Ler, by contrast, trims both.
        /// </summary>
        public static IList<TabelaPreco> GetTable()
        {
            IList<TabelaPreco> lista = new List<TabelaPreco>();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string SQL = "";
                    SQL = SQL + " select  ";
                    SQL = SQL + " Codigo,  ";
                    SQL = SQL + " Nome  ";
                    SQL = SQL + " from TabPrecos ";
                    SQL = SQL + " order by Codigo ";

                    command.CommandText = SQL;

                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var tabela = new TabelaPreco();
                            tabela.Id = dataReader["Codigo"].ToString();
                            tabela.Nome = dataReader["Nome"].ToString();
                            lista.Add(tabela);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("TabelaPrecoDAL - Falha na coleta de tabelas de preços. \n" + ex.Message);
                }

                return lista;
            }
        }

        /// <summary>
        /// Same rows as GetLista, with code and name right-trimmed by the SQL and ordered by code,
        /// but with Nome as the first column. PesquisaDAL.Pesquisar fills the DataSet, with null as
        /// its third argument.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet dsRetorno = new DataSet();

            string sql = @"select
 rtrim(Nome) as Nome, 
 rtrim(Codigo) as Codigo
from TabPrecos 
order by Codigo ";
            PesquisaDAL.Pesquisar(sql, dsRetorno, null);

            return dsRetorno;
        }

        /// <summary>
        /// Codigo first, then Nome; otherwise the same query as GetCombo.
        /// </summary>
        public static DataSet GetLista()
        {
            DataSet dsRetorno = new DataSet();

            string SQL = @"select
   rtrim(Codigo) as Codigo, 
   rtrim(Nome) as Nome 
from TabPrecos 
order by Codigo ";
            PesquisaDAL.Pesquisar(SQL, dsRetorno, null);
            return dsRetorno;
        }

        /// <summary>
        /// Returns two kinds of rows in one list. First come four pseudo-tables named PV1 to PV4,
        /// built from each product's sale prices. Then come the real rows of TabPrecosProdutos,
        /// optionally limited to listaCodigosTabelas. Each part comes from its own query and
        /// connection with a 180-second timeout and is sorted by product code on its own.
        /// </summary>
        static public List<TabelaPrecoAPI> ListarTabelasAPI(List<string> listaCodigosTabelas = null)
        {
            try
            {
                // Each of the four SELECTs reads one of PrecoVenda1 to PrecoVenda4 times Proporcao
                // for 'PRC' and 'EMB' codes. Each joins Produtos on the code itself and keeps only
                // codes that are their own principal. UNION removes identical rows across the
                // four, and the final ORDER BY applies to the combined result.
                string SQL =
                "select \r\n	ProdutosCodigos.Codigo as ProdutoCodigo,\r\n	ProdutosCodigos.Proporcao,\r\n	'PV1' as PrecoBase,\r\n	(Produtos.PrecoVenda1 * ProdutosCodigos.Proporcao) as Preco\r\nfrom ProdutosCodigos\r\ninner join Produtos on Produtos.Codigo = ProdutosCodigos.Codigo\r\nwhere \r\n	ProdutosCodigos.CodigoPrincipal = Produtos.Codigo\r\n	and ProdutosCodigos.Tipo in ('PRC', 'EMB')\r\n\r\nunion\r\n\r\nselect \r\n	ProdutosCodigos.Codigo as ProdutoCodigo,\r\n	ProdutosCodigos.Proporcao,\r\n	'PV2' as PrecoBase,\r\n	(Produtos.PrecoVenda2 * ProdutosCodigos.Proporcao) as Preco\r\nfrom ProdutosCodigos\r\ninner join Produtos on Produtos.Codigo = ProdutosCodigos.Codigo\r\nwhere \r\n	ProdutosCodigos.CodigoPrincipal = Produtos.Codigo\r\n	and ProdutosCodigos.Tipo in ('PRC', 'EMB')\r\n\r\nunion\r\n\r\nselect \r\n	ProdutosCodigos.Codigo as ProdutoCodigo,\r\n	ProdutosCodigos.Proporcao,\r\n	'PV3' as PrecoBase,\r\n	(Produtos.PrecoVenda3 * ProdutosCodigos.Proporcao) as Preco\r\nfrom ProdutosCodigos\r\ninner join Produtos on Produtos.Codigo = ProdutosCodigos.Codigo\r\nwhere \r\n	ProdutosCodigos.CodigoPrincipal = Produtos.Codigo\r\n	and ProdutosCodigos.Tipo in ('PRC', 'EMB')\r\n\r\nunion\r\n\r\nselect \r\n	ProdutosCodigos.Codigo as ProdutoCodigo,\r\n	ProdutosCodigos.Proporcao,\r\n	'PV4' as PrecoBase,\r\n	(Produtos.PrecoVenda4 * ProdutosCodigos.Proporcao) as Preco\r\nfrom ProdutosCodigos\r\ninner join Produtos on Produtos.Codigo = ProdutosCodigos.Codigo\r\nwhere \r\n	ProdutosCodigos.CodigoPrincipal = Produtos.Codigo\r\n	and ProdutosCodigos.Tipo in ('PRC', 'EMB')\r\n   \r\n   ORDER BY ProdutoCodigo";

                List<TabelaPrecoAPI> tabelasProdutos = new List<TabelaPrecoAPI>();
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SQL;
                        command.CommandTimeout = 180;
                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            if (dataReader is null) { return new List<TabelaPrecoAPI>(); }

                            while (dataReader.Read())
                            {

                                var precoBase = Util.ConverteParaString(dataReader["PrecoBase"]);
                                // Only an exact zero is skipped; negative prices are kept.
                                // TabelaCodigo and TabelaNome both take the pseudo-table name,
                                // such as PV2.
                                var preco = Util.ConverteParaDecimal(dataReader["Preco"]);

                                if (preco == 0) // Não queremos produtos "zerados" na tabela de preço
                                {
                                    continue;
                                }

                                TabelaPrecoAPI tabelaProduto = new TabelaPrecoAPI
                                {
                                    TabelaCodigo = precoBase,
                                    TabelaNome = precoBase,
                                    ProdutoCodigo = Util.ConverteParaString(dataReader["ProdutoCodigo"]),
                                    ProdutoPreco = preco
                                };

                                tabelasProdutos.Add(tabelaProduto);
                            }
                        }
                    }
                }

                // With no list, WHERE stays empty and every row of every table is returned, all
                // validity dates included. Otherwise one numbered placeholder is added per code.
                var WHERE = string.Empty;
                if (listaCodigosTabelas != null && listaCodigosTabelas.Count > 0)
                    WHERE = $"{WHERE} where tabprecosprodutos.tabpreco in ({String.Join(',', listaCodigosTabelas.Select((x, i) => $"@ListaTabela{i}").ToList())}) ";

                var SQL2 =
                    $"select \r\n" +
                    $"    Produto as ProdutoCodigo,\r\n" +
                    $"    Preco as ProdutoPreco,\r\n" +
                    $"    TabPreco as TabelaCodigo,\r\n" +
                    $"    ValidadeInicio\r\n" +
                    $"from TabPrecosProdutos\r\n" +
                    $"{WHERE}\r\n" +
                    $"order by ProdutoCodigo";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SQL2;
                        // Parameter names match the placeholders built above by index. With an
                        // empty list, neither a WHERE nor any parameter is added.
                        if (listaCodigosTabelas != null)
                        {
                            for (int i = 0; i < listaCodigosTabelas.Count; i++)
                            {
                                command.Parameters.Add(new SqlParameter($"@ListaTabela{i}", (object)listaCodigosTabelas[i] ?? ""));
                            }
                        }
                        command.CommandTimeout = 180;
                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            if (dataReader is null) { return new List<TabelaPrecoAPI>(); }

                            while (dataReader.Read())
                            {
                                // TabelaNome repeats the table code because this query does not
                                // read TabPrecos.Nome. ValidadeInicio is set only on these real
                                // rows, not on the PV rows above.
                                TabelaPrecoAPI tabelaProduto = new TabelaPrecoAPI
                                {
                                    TabelaCodigo = Util.ConverteParaString(dataReader["TabelaCodigo"]),
                                    TabelaNome = Util.ConverteParaString(dataReader["TabelaCodigo"]),
                                    ProdutoCodigo = Util.ConverteParaString(dataReader["ProdutoCodigo"]),
                                    ProdutoPreco = Util.ConverteParaDecimal(dataReader["ProdutoPreco"]),
                                    ValidadeInicio = Util.ConverteParaData(dataReader["ValidadeInicio"])
                                };

                                tabelasProdutos.Add(tabelaProduto);
                            }
                        }
                    }
                }

                return tabelasProdutos;
            }
            catch (Exception ex)
            {
                throw new Exception($"TabelaPrecoDAL - Falha na listagem de tabela de preços do sistema - API. \n {ex.Message}");
            }
        }
    }
}
