/*
 * Reads, writes and validates purchase quotations. Each quotation is stored as a header row in
 * ComprasColetas plus three child tables: products, linked suppliers, and one proposal row per
 * product and supplier. Reads fill a CompraCotacao in place, either through four separate queries
 * (Ler) or through one joined query that rebuilds the suppliers from the proposals (Ler2). Incluir
 * and Alterar first validate with Consistir and check existence with Existe. They then run the
 * header SQL and Editar on one command bound to one transaction, and write a log entry only after
 * the commit. Most failures are rethrown as a new Exception whose text chains a class prefix, a
 * step description and the inner message. The list and map methods build SQL text and pass it to
 * PesquisaDAL.Pesquisar, which fills the DataSet they return.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Comercial;
using Modelo.Configuracao;

namespace Persistencia.Comercial
{
    /// <summary>
    /// All members are static and share no fields. A public entry point either opens its own
    /// connection from RegraNegocio.Conexao or works on a command the caller passes in, which then
    /// brings the caller's connection and any transaction with it.
    /// </summary>
    public class CompraCotacaoDAL
    {
        /// <summary>
        /// Opens its own connection and delegates to the overload. The connection is closed when
        /// the using block ends, including on the early return.
        /// </summary>
        public static string Ler(CompraCotacao cotacao)
        {
            string m = "";
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection must be open before the overload runs, because the overload
                // executes readers on the command straight away and never opens anything itself.
                cn.Open();
                // CreateCommand already binds the command to cn, so the assignment on the next
                // line leaves the same connection in place. No transaction is attached, because
                // this path only reads.
                SqlCommand command = cn.CreateCommand();
                command.Connection = cn;
                // The overload's message passes through unchanged. It is empty when the header was
                // found, and "Não existe a cotação. " plus the id when it was not.
                m = Ler(cotacao, command);
                return m;
            }
        }
        /// <summary>
        /// Loads header, products, suppliers and proposals in four queries on one command. Each
        /// reader is disposed before the next query reuses the command. If the header is missing,
        /// it returns the message and loads no children.
        /// </summary>
        public static string Ler(CompraCotacao cotacao, SqlCommand command)
        {
            // m stays empty unless the header is missing. None of the product, supplier or
            // proposal sections sets it, so a complete read ends by returning an empty string.
            string m = "";
            try
            {
                // The header lookup filters on Numero alone. CompradorCompleto joins the buyer's
                // right-trimmed name and code with one space, for example name "Ana" and code "07"
                // give "Ana 07". It falls back to an empty string when Vendedores has no row with
                // that code.
                string select = "" +
"      select \r\n" +
"      Numero, \r\n" +
"      DataColeta, \r\n" +
"      DataEncerramento, \r\n" +
"      Comprador, \r\n" +
"      coalesce((select top 1 (rtrim(Nome) + ' ' + rtrim(Codigo)) from Vendedores where Vendedores.Codigo = ComprasColetas.Comprador), '') as CompradorCompleto, \r\n" +
"      trim(Observacao) as Observacao \r\n" +
"  from ComprasColetas \r\n" +
" where ComprasColetas.Numero = @Numero ";
                command.CommandText = select;
                // The same command object is reused for every query in this method, so its
                // parameters are cleared first. Adding a second @Numero to a collection that still
                // holds the first would make the statement fail.
                command.Parameters.Clear();
                // The id comes from the object before the read loop overwrites it. For a number
                // that exists, the loop writes back the same value, so the later queries filter on
                // the same number.
                command.Parameters.Add(new SqlParameter("@Numero", cotacao.Id));
                bool bExiste = false;
                //inicializar produtos
                cotacao.Fornecedores.Clear();
                // All three child lists are emptied before the header query runs. Even a missing
                // quotation therefore comes back with no products, suppliers or proposals left
                // over from an earlier load of the same object.
                cotacao.Produtos.Clear();
                cotacao.Propostas.Clear();
                // The reader is closed at the end of this using block before the command runs its
                // next query. Without multiple active result sets, a connection can have only one
                // open reader at a time.
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    // Because the filter is the number, the loop normally sees one row. If several
                    // rows matched, each would overwrite the header fields and the last row read
                    // would win.
                    while (dr.Read())
                    {
                        bExiste = true;
                        // The value is turned into text, trimmed and parsed back, so a null Numero
                        // would give an empty string and int.Parse would throw. The catch below
                        // would report that as a failure to read the quotation.
                        cotacao.Id = int.Parse(dr["Numero"].ToString().Trim());
                        // Both dates go from the column to text and back through DateTime.Parse.
                        // The conversion uses the current culture both ways, so the round trip
                        // matches as long as the culture does not change between the two steps.
                        cotacao.DataColeta = DateTime.Parse(dr["DataColeta"].ToString().Trim());
                        cotacao.DataEncerramento = DateTime.Parse(dr["DataEncerramento"].ToString().Trim());
                        cotacao.CodComprador = dr["Comprador"].ToString().Trim();
                        cotacao.CompradorCompleto = dr["CompradorCompleto"].ToString().Trim();
                        cotacao.Observacao = dr["Observacao"].ToString().Trim();
                    }

                }
                // This return is inside the first try. The product, supplier and proposal reads
                // are skipped for a number that does not exist.
                if (!bExiste)
                {
                    // For example, an object with Id 42 that has no header row returns "Não existe
                    // a cotação. 42", and the child lists stay empty.
                    m = "Não existe a cotação. " + cotacao.Id.ToString();
                    return m;
                }

            }
            catch (Exception x)
            {
                // The new exception carries only the text of the original, not the original
                // object. Callers see this step prefix, a newline and then the inner message.
                throw new Exception("CompraCotacaoDAL - Falha na leitura de cotação.\n" + x.Message);
            }

            // Produtos
            try
            {
                // Products are read by Coleta, the child table's link to the header number. There
                // is no ORDER BY, so the list follows whatever order the server returns the rows
                // in.
                string select = "" +
"      select \r\n" +
"      Coleta, \r\n" +
"      Produto, \r\n" +
"      ProdutoNome, \r\n" +
"      Marca, \r\n" +
"      Quantidade, \r\n" +
"      Multiplicador,\r\n" +
"      QuantidadeReal,\r\n" +
"      Unidade,\r\n" +
"      Observacao\r\n" +
"  from ComprasColetasProdutos \r\n" +
" where Coleta = @Numero ";
                command.CommandText = select;
                command.Parameters.Clear();
                // The id bound here is the one confirmed by the header read above, so products are
                // loaded only for a quotation that exists.
                command.Parameters.Add(new SqlParameter("@Numero", cotacao.Id));
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // A fresh product object is made for each row, so entries in
                        // cotacao.Produtos never share state with each other.
                        CompraCotacaoProduto produto = new CompraCotacaoProduto();

                        // CodCotacao comes from the object rather than from the Coleta column. The
                        // WHERE clause makes the two equal.
                        produto.CodCotacao = cotacao.Id;
                        produto.CodProduto = dr["Produto"].ToString().Trim();
                        produto.NomeProduto = dr["ProdutoNome"].ToString().Trim();
                        produto.Marca = dr["Marca"].ToString().Trim();
                        // Quantidade, Multiplicador and QuantidadeReal are parsed from text. A
                        // null column becomes an empty string and decimal.Parse throws, which the
                        // catch below wraps with the products message.
                        produto.Quantidade = decimal.Parse(dr["Quantidade"].ToString().Trim());
                        produto.Multiplicador = decimal.Parse(dr["Multiplicador"].ToString().Trim());
                        produto.QuantidadeReal = decimal.Parse(dr["QuantidadeReal"].ToString().Trim());
                        produto.Unidade = dr["Unidade"].ToString().Trim();
                        produto.Observacao = dr["Observacao"].ToString().Trim();
                        // A product is added only after every field has parsed. A row that fails
                        // part way aborts the whole read and adds nothing for that row.
                        cotacao.Produtos.Add(produto);
                    }
                }
            }
            catch (Exception x)
            {
                // A failure here happens after the header and the earlier products are already on
                // the object. The caller gets an exception, but the object is left partly filled.
                throw new Exception("CompraCotacaoDAL - Falha na leitura de produtos de cotação.\n" + x.Message);
            }

            // Fornecedores
            try
            {
                // This is an inner join written as a comma join with the condition in WHERE. A
                // link whose supplier code has no Clifor row is left out of the list, so
                // Fornecedores can hold fewer entries than the link table.
                string select = "" +
" select \r\n" +
"  Codigo,  \r\n" +
"  Nome,  \r\n" +
"  CNPJ,  \r\n" +
"  InscEstadual,  \r\n" +
"  Contato,  \r\n" +
"  Telefone,  \r\n" +
"  EMail,  \r\n" +
"  Endereco,  \r\n" +
"  EnderecoNumero,  \r\n" +
"  Bairro,  \r\n" +
"  Cidade,  \r\n" +
"  Estado,  \r\n" +
"  CEP, \r\n" +
"  Pais\r\n" +
"from ComprasColetasFornecedores, Clifor \r\n" +
" where ComprasColetasFornecedores.Coleta = @Numero\r\n" +
"   and Clifor.Codigo = ComprasColetasFornecedores.Fornecedor";
                command.CommandText = select;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", cotacao.Id));
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        CompraCotacaoFornecedor fornecedor = new CompraCotacaoFornecedor();

                        // The supplier code comes from Clifor.Codigo, which the join makes equal
                        // to the link's Fornecedor column.
                        fornecedor.CodFornecedor = dr["Codigo"].ToString().Trim();
                        // Suppliers read from this table are always typed "F".
                        fornecedor.Tipo = "F";
                        fornecedor.Nome = dr["Nome"].ToString().Trim();
                        fornecedor.CNPJ = dr["CNPJ"].ToString().Trim();
                        fornecedor.IE = dr["InscEstadual"].ToString().Trim();
                        fornecedor.Contato = dr["Contato"].ToString().Trim();
                        fornecedor.Telefone = dr["Telefone"].ToString().Trim();
                        fornecedor.EMail = dr["EMail"].ToString().Trim();
                        fornecedor.Endereco = dr["Endereco"].ToString().Trim();
                        fornecedor.Numero = dr["EnderecoNumero"].ToString().Trim();
                        fornecedor.Bairro = dr["Bairro"].ToString().Trim();
                        fornecedor.Cidade = dr["Cidade"].ToString().Trim();
                        // Estado, Cep and Pais are upper-cased after trimming, so "sp " is stored
                        // on the object as "SP".
                        fornecedor.Estado = dr["Estado"].ToString().Trim().ToUpper();
                        // The query returns the column as CEP. The reader's name lookup tries an
                        // exact match first and then a case-insensitive one, so "Cep" still finds
                        // it.
                        fornecedor.Cep = dr["Cep"].ToString().Trim().ToUpper();
                        fornecedor.Pais = dr["Pais"].ToString().Trim().ToUpper();

                        // Suppliers are added in the order the server returns them, because this
                        // query has no ORDER BY.
                        cotacao.Fornecedores.Add(fornecedor);
                    }
                }

            }
            catch (Exception x)
            {
                // As with products, a failure here leaves the header and products already loaded
                // on the object when the exception reaches the caller.
                throw new Exception("CompraCotacaoDAL - Falha na leitura de fornecedores de cotação.\n" + x.Message);
            }

            // Propostas
            try
            {
                // The left join to CPG keeps proposals whose payment condition has no CPG row, and
                // gives them an empty CPGNome. NomeFornecedor falls back to an empty string when
                // Clifor has no match. ProdutoNome is listed twice, and the reader's lookup by
                // name returns the first occurrence.
                string select = "" +
" select \r\n" +
"      Fornecedor,  \r\n" +
"      coalesce((select top 1 Nome \r\n" +
"                  from Clifor \r\n" +
"                 where Clifor.Codigo = ComprasColetasPropostas.Fornecedor), '') as NomeFornecedor, \r\n" +
"      Produto,\r\n" +
"      ProdutoNome,\r\n" +
"      DataProposta,  \r\n" +
"      PrecoUnit,  \r\n" +
"      PrecoUnitFinal,  \r\n" +
"      Quantidade, \r\n" +
"      PrazoEntrega, \r\n" +
"      Impostos, \r\n" +
"      Acrescimos,  \r\n" +
"      Frete,  \r\n" +
"      DifAliquota,  \r\n" +
"      CondicaoPag,  \r\n" +
"      coalesce(CPG.Nome, '') as CPGNome, \r\n" +
"      DataValidade,  \r\n" +
"      Observacao,  \r\n" +
"      Designado,  \r\n" +
"      coalesce(PedidoItem, '0') as PedidoItem,  \r\n" +
"      ProdutoNome,  \r\n" +
"      Marca,  \r\n" +
"      coalesce(Unidade, 'Unid') as Unidade\r\n" +
" from ComprasColetasPropostas\r\n" +
"      left join CPG\r\n" +
"        on CPG.Codigo = ComprasColetasPropostas.CondicaoPag\r\n" +
" where ComprasColetasPropostas.Coleta = @Numero";
                command.CommandText = select;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", cotacao.Id));
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // A new proposal object is made per row. Fields not read from the row,
                        // such as ProdutoCodigoFornecedor, keep whatever the CompraProposta
                        // constructor gives them.
                        CompraProposta proposta = new CompraProposta();

                        // Proposals inherit the quotation id and buyer, because the query does not
                        // return the buyer.
                        proposta.CodCotacao = cotacao.Id;
                        proposta.CodComprador = cotacao.CodComprador;

                        proposta.CodFornecedor = dr["Fornecedor"].ToString().Trim();
                        proposta.NomeFornecedor = dr["NomeFornecedor"].ToString().Trim();
                        proposta.CodProduto = dr["Produto"].ToString().Trim();
                        proposta.NomeProduto = dr["ProdutoNome"].ToString().Trim();
                        proposta.Marca = dr["Marca"].ToString().Trim();
                        // These dates are parsed without Trim. A null DataProposta or DataValidade
                        // becomes an empty string, and DateTime.Parse throws, failing the whole
                        // proposals read.
                        proposta.DataProposta = DateTime.Parse(dr["DataProposta"].ToString());
                        proposta.DataValidade = DateTime.Parse(dr["DataValidade"].ToString());
                        // Every numeric column from PrecoUnit to DifAliquota must be non-null.
                        // Unlike Unidade and PedidoItem, none of them is coalesced in the SQL.
                        proposta.PrecoUnit = decimal.Parse(dr["PrecoUnit"].ToString());
                        proposta.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
                        // Unidade is coalesced to 'Unid' in SQL, so it is never empty from a null
                        // column.
                        proposta.Unidade = dr["Unidade"].ToString();
                        // PrazoEntrega is parsed as an int, so a column value with a fractional
                        // part would not parse.
                        proposta.PrazoEntrega = int.Parse(dr["PrazoEntrega"].ToString());
                        proposta.Impostos = decimal.Parse(dr["Impostos"].ToString());
                        proposta.Acrescimos = decimal.Parse(dr["Acrescimos"].ToString());
                        proposta.Frete = decimal.Parse(dr["Frete"].ToString());
                        proposta.DifAliquota = decimal.Parse(dr["DifAliquota"].ToString());
                        // CodCPG keeps the raw condition code even when the left join found no CPG
                        // row. In that case only NomeCPG is empty.
                        proposta.CodCPG = dr["CondicaoPag"].ToString().Trim();
                        proposta.NomeCPG = dr["CPGNome"].ToString().Trim();
                        proposta.Observacao = dr["Observacao"].ToString().Trim();
                        // Designado is upper-cased before the mapping below, so a stored "d" or
                        // "s" is treated like "D" or "S".
                        proposta.Status = dr["Designado"].ToString().Trim().ToUpper();

                        // The SQL coalesce turns a missing order item into 0, so int.Parse always
                        // gets a number here.
                        proposta.SeqPedidoItem = int.Parse(dr["PedidoItem"].ToString().Trim());

                        // PrecoUnitFinal is always recomputed here from the row's parts. The
                        // stored PrecoUnitFinal column is not read by this query.
                        proposta.PrecoUnitFinal = proposta.PrecoUnit;
                        // A zero quantity keeps the plain unit price, so the division below never
                        // runs with a zero divisor.
                        if (proposta.Quantidade != 0)
                        {
                            // The final unit price spreads freight, surcharges, rate difference
                            // and taxes over the quantity. For example, PrecoUnit 10, Quantidade
                            // 5, Frete 3, Acrescimos 2, DifAliquota 0 and Impostos 5 give (50 + 3
                            // + 2 + 0 + 5) / 5 = 12.
                            proposta.PrecoUnitFinal = (proposta.PrecoUnit * proposta.Quantidade + proposta.Frete + proposta.Acrescimos + proposta.DifAliquota + proposta.Impostos) / proposta.Quantidade;
                        }
                        // The old first-phase mark "S" is read as designated, so callers never see
                        // "S".
                        if (proposta.Status == "S") //selecionado na primeira fase
                        {
                            proposta.Status = "D";
                        }
                        // Any status other than N, P or D, including an empty one, is read as "N".
                        // Code further on only has to handle these three values.
                        if (proposta.Status != "N" &&
                           proposta.Status != "P" &&
                           proposta.Status != "D"
                           )
                        {
                            proposta.Status = "N";
                        }
                        // Each proposal is added after its status has been normalised, so the list
                        // only ever holds N, P or D.
                        cotacao.Propostas.Add(proposta);
                    }
                }

            }
            catch (Exception x)
            {
                // Reaching this catch means the header, products and suppliers are already loaded.
                // Only the proposals list may be partial.
                throw new Exception("CompraCotacaoDAL - Falha na leitura de propostas de cotação.\n" + x.Message);
            }
            // This point is reached only when the header existed, so m is still the empty string
            // set at the start.
            return m;
        }
        /// <summary>
        /// Reads the header plus proposals and suppliers in one joined query on the caller's
        /// command. It returns a message instead of throwing when the number does not exist.
        /// </summary>
        public static string Ler2(CompraCotacao cotacao, SqlCommand command)
        {
            // m is set only when no row at all comes back. Rows for a quotation that has no
            // proposals still count as found.
            string m = "";
            try
            {
                // The left join gives one row per proposal, or a single row when there are none.
                // The coalesces turn missing numbers into 0, missing dates into the server's
                // current date and a missing Designado into 'N', so the parsing below gets a
                // value. Rows are sorted by product, then status, then supplier.
                string select = "" +
"      select \r\n" +
"      ComprasColetas.Numero, \r\n" +
"      ComprasColetas.DataColeta as DataColeta, \r\n" +
"      ComprasColetas.DataEncerramento as DataEncerramento, \r\n" +
"      ComprasColetas.Comprador, \r\n" +
"      coalesce((select top 1 (rtrim(Nome) + ' ' + rtrim(Codigo)) from Vendedores where Vendedores.Codigo = ComprasColetas.Comprador), '') as CompradorCompleto, \r\n" +
"      TRIM(ComprasColetas.Observacao) as Observacao, \r\n" +
"\r\n" +
"      coalesce(Clifor.Codigo, '') as ForFornecedor, \r\n" +
"      coalesce(Clifor.Nome, '') as ForNome, \r\n" +
"      coalesce(Clifor.CNPJ, '') as ForCNPJ, \r\n" +
"      coalesce(Clifor.InscEstadual, '') as ForIE, \r\n" +
"      coalesce(Clifor.Contato, '') as ForContato, \r\n" +
"      coalesce(Clifor.Telefone, '') as ForTelefone, \r\n" +
"      coalesce(Clifor.EMail, '') as ForEMail, \r\n" +
"      coalesce(Clifor.Endereco, '') as ForEndereco, \r\n" +
"      coalesce(Clifor.EnderecoNumero, '') as ForEnderecoNumero, \r\n" +
"      coalesce(Clifor.Bairro, '') as ForBairro, \r\n" +
"      coalesce(Clifor.Cidade, '') as ForCidade, \r\n" +
"      coalesce(Clifor.Estado, '') as ForEstado, \r\n" +
"      coalesce(Clifor.CEP, '') as ForCep, \r\n" +
"      coalesce(Clifor.Pais, '') as ForPais, \r\n" +
"\r\n" +
"      coalesce(ComprasColetasPropostas.Coleta, '') as PropColeta, \r\n" +
"      coalesce(ComprasColetasPropostas.Fornecedor, '') as PropFornecedor, \r\n" +
"      coalesce((select top 1 Nome from Clifor where Clifor.Codigo = ComprasColetasPropostas.Fornecedor), '') as PropNomeFornecedor, \r\n" +
"      coalesce(ComprasColetasPropostas.Produto, '') as PropCodProduto, \r\n" +
"      coalesce(ComprasColetasPropostas.DataProposta, getdate()) as PropDataProposta, \r\n" +
"      coalesce(ComprasColetasPropostas.PrecoUnit, 0) as PropPrecoUnit, \r\n" +
"      coalesce(ComprasColetasPropostas.PrecoUnitFinal, 0) as PropPrecoUnitFinal, \r\n" +
"      coalesce(ComprasColetasPropostas.Quantidade, 0) as PropQuantidade, \r\n" +
"      coalesce(ComprasColetasPropostas.PrazoEntrega, 0) as PropPrazoEntrega, \r\n" +
"      coalesce(ComprasColetasPropostas.Impostos, 0) as PropImpostos, \r\n" +
"      coalesce(ComprasColetasPropostas.Acrescimos, 0) as PropAcrescimos, \r\n" +
"      coalesce(ComprasColetasPropostas.Frete, 0) as PropFrete, \r\n" +
"      coalesce(ComprasColetasPropostas.DifAliquota, 0) as PropDifAliquota, \r\n" +
"      coalesce(ComprasColetasPropostas.CondicaoPag, '') as PropCondicaoPag, \r\n" +
"      coalesce(CPG.Nome, '') as PropCondicaoPagNome, \r\n" +
"      coalesce(ComprasColetasPropostas.DataValidade, getdate()) as PropDataValidade, \r\n" +
"      coalesce(ComprasColetasPropostas.Observacao, '') as PropObservacao, \r\n" +
"      coalesce(ComprasColetasPropostas.Designado, 'N') as PropDesignado, \r\n" +
"      coalesce(ComprasColetasPropostas.PedidoItem, 0) as PropPedidoItem, \r\n" +
"      coalesce(ComprasColetasPropostas.ProdutoNome, '') as PropProdutoNome, \r\n" +
"      coalesce(ComprasColetasPropostas.Marca, '') as PropMarca, \r\n" +
"      coalesce(ComprasColetasPropostas.Unidade, 'Unid') as PropUnidade\r\n" +
"\r\n" +
"  from ComprasColetas \r\n" +
"       left join ComprasColetasPropostas \r\n" +
"         on ComprasColetasPropostas.Coleta = ComprasColetas.Numero \r\n" +
"       left join CPG \r\n" +
"         on CPG.Codigo = ComprasColetasPropostas.CondicaoPag \r\n" +
"       left join Clifor \r\n" +
"         on ComprasColetasPropostas.Fornecedor = Clifor.Codigo \r\n" +
" where ComprasColetas.Numero = @Numero \r\n" +
" order by ComprasColetas.Numero, ComprasColetasPropostas.Produto, ComprasColetasPropostas.Designado, ComprasColetasPropostas.Fornecedor ";
                // Unlike Ler, this method runs a single query, so one ExecuteReader covers the
                // header, the proposals and the suppliers.
                command.CommandText = select;
                command.Parameters.Clear();
                // The number is taken from the object before the loop rewrites it with the same
                // value from each row.
                command.Parameters.Add(new SqlParameter("@Numero", cotacao.Id));
                // bExiste is set by the first row read. The left join keeps the header row even
                // with no proposals, so it stays false only when the header itself is missing.
                bool bExiste = false;
                // The lists are cleared only after ExecuteReader succeeds. If the query itself
                // throws, the suppliers and proposals already on the object are kept.
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    // Only suppliers and proposals are reset here. Products already on the object
                    // are left as they are.
                    cotacao.Fornecedores.Clear();
                    cotacao.Propostas.Clear();
                    // Every row carries the same header columns, so the header fields are simply
                    // overwritten on each row.
                    while (dr.Read())
                    {
                        bExiste = true;
                        // These header assignments repeat for every row. With 10 proposals, the
                        // same six fields are parsed and written 10 times.
                        cotacao.Id = int.Parse(dr["Numero"].ToString().Trim());
                        cotacao.DataColeta = DateTime.Parse(dr["DataColeta"].ToString().Trim());
                        cotacao.DataEncerramento = DateTime.Parse(dr["DataEncerramento"].ToString().Trim());
                        cotacao.CodComprador = dr["Comprador"].ToString().Trim();
                        cotacao.CompradorCompleto = dr["CompradorCompleto"].ToString().Trim();
                        cotacao.Observacao = dr["Observacao"].ToString().Trim();

                        // The left join still returns one row for a quotation without proposals.
                        // Its coalesced PropColeta is empty and does not match Numero, so that row
                        // only fills the header and adds no proposal.
                        if (dr["PropColeta"].ToString().Trim() == dr["Numero"].ToString().Trim())
                        {
                            // A proposal object is built only for rows that passed the PropColeta
                            // check above.
                            CompraProposta proposta = new CompraProposta();

                            proposta.CodCotacao = cotacao.Id;
                            proposta.CodComprador = cotacao.CodComprador;

                            // PropFornecedor comes from the proposal table. The supplier list
                            // below uses ForFornecedor from the Clifor join instead, so the two
                            // differ when Clifor has no matching code.
                            proposta.CodFornecedor = dr["PropFornecedor"].ToString().Trim();
                            proposta.NomeFornecedor = dr["PropNomeFornecedor"].ToString().Trim();
                            proposta.CodProduto = dr["PropCodProduto"].ToString().Trim();
                            proposta.NomeProduto = dr["PropProdutoNome"].ToString().Trim();
                            proposta.Marca = dr["PropMarca"].ToString().Trim();
                            // Because of the getdate() fallback, a proposal with no stored date
                            // gets the server's current time at query time, and the parse does not
                            // fail.
                            proposta.DataProposta = DateTime.Parse(dr["PropDataProposta"].ToString());
                            proposta.DataValidade = DateTime.Parse(dr["PropDataValidade"].ToString());
                            proposta.PrecoUnit = decimal.Parse(dr["PropPrecoUnit"].ToString());
                            proposta.Quantidade = decimal.Parse(dr["PropQuantidade"].ToString());
                            proposta.Unidade = dr["PropUnidade"].ToString();
                            proposta.PrazoEntrega = int.Parse(dr["PropPrazoEntrega"].ToString());
                            proposta.Impostos = decimal.Parse(dr["PropImpostos"].ToString());
                            proposta.Acrescimos = decimal.Parse(dr["PropAcrescimos"].ToString());
                            proposta.Frete = decimal.Parse(dr["PropFrete"].ToString());
                            proposta.DifAliquota = decimal.Parse(dr["PropDifAliquota"].ToString());
                            proposta.CodCPG = dr["PropCondicaoPag"].ToString().Trim();
                            proposta.NomeCPG = dr["PropCondicaoPagNome"].ToString().Trim();
                            proposta.Observacao = dr["PropObservacao"].ToString().Trim();
                            // The coalesce default 'N' means a null Designado already passes the
                            // status check below without being changed.
                            proposta.Status = dr["PropDesignado"].ToString().Trim().ToUpper();

                            // PropPedidoItem is coalesced to 0 in SQL, so a proposal with no order
                            // item gets SeqPedidoItem 0.
                            proposta.SeqPedidoItem = int.Parse(dr["PropPedidoItem"].ToString().Trim());

                            // The same rule as Ler applies. The stored PropPrecoUnitFinal column
                            // is selected but not used, because the value is recomputed here.
                            proposta.PrecoUnitFinal = proposta.PrecoUnit;
                            if (proposta.Quantidade != 0)
                            {
                                // Same final-price rule as in Ler. For example, PrecoUnit 10,
                                // Quantidade 5 and extras totalling 10 give 12. A zero quantity
                                // keeps PrecoUnit.
                                proposta.PrecoUnitFinal = (proposta.PrecoUnit * proposta.Quantidade + proposta.Frete + proposta.Acrescimos + proposta.DifAliquota + proposta.Impostos) / proposta.Quantidade;
                            }
                            // The legacy "S" mark is mapped to "D", as in Ler.
                            if (proposta.Status == "S") //selecionado na primeira fase
                            {
                                proposta.Status = "D";
                            }
                            // Unknown status values fall back to "N", so only N, P and D leave
                            // this method.
                            if (proposta.Status != "N" &&
                               proposta.Status != "P" &&
                               proposta.Status != "D"
                               )
                            {
                                proposta.Status = "N";
                            }

                            // Suppliers are rebuilt from the proposal rows, not from
                            // ComprasColetasFornecedores. A supplier appears only if it has at
                            // least one proposal, and it is added once per code, compared trimmed
                            // and case-insensitive.
                            bool bExisteFornecedor = false;
                            // The loop scans every supplier gathered so far and does not stop at
                            // the first match. For a quotation with n distinct suppliers, each row
                            // costs up to n comparisons.
                            for (int i = 0; i < cotacao.Fornecedores.Count; i++)
                            {
                                // The key is the Clifor code from the join. A proposal whose
                                // supplier has no Clifor row gives an empty key, so all such
                                // proposals share one supplier entry with empty fields.
                                if (cotacao.Fornecedores[i].CodFornecedor.Trim().ToUpper() ==
                                    dr["ForFornecedor"].ToString().Trim().ToUpper())
                                {
                                    bExisteFornecedor = true;
                                }
                            }
                            if (!bExisteFornecedor)
                            {
                                // The supplier is built from the Clifor columns of the current
                                // row. These were coalesced to empty strings, so none of the Trim
                                // calls meets a null.
                                CompraCotacaoFornecedor aux = new CompraCotacaoFornecedor();
                                aux.CodFornecedor = dr["ForFornecedor"].ToString().Trim();
                                aux.Tipo = "F";
                                aux.Nome = dr["ForNome"].ToString().Trim();
                                aux.CNPJ = dr["ForCNPJ"].ToString().Trim();
                                aux.IE = dr["ForIE"].ToString().Trim();
                                aux.Contato = dr["ForContato"].ToString().Trim();
                                aux.Telefone = dr["ForTelefone"].ToString().Trim();
                                aux.EMail = dr["ForEMail"].ToString().Trim();
                                aux.Endereco = dr["ForEndereco"].ToString().Trim();
                                aux.Numero = dr["ForEnderecoNumero"].ToString().Trim();
                                aux.Bairro = dr["ForBairro"].ToString().Trim();
                                aux.Cidade = dr["ForCidade"].ToString().Trim();
                                aux.Estado = dr["ForEstado"].ToString().Trim().ToUpper();
                                aux.Cep = dr["ForCep"].ToString().Trim().ToUpper();
                                aux.Pais = dr["ForPais"].ToString().Trim().ToUpper();
                                // The supplier takes the payment condition of the first proposal
                                // row read for it. The order by puts rows in product, status,
                                // supplier order, so that row decides.
                                aux.CodCPG = dr["PropCondicaoPag"].ToString().Trim();
                                // Frete is set to 0 on the supplier. The per-proposal freight
                                // stays on each CompraProposta.
                                aux.Frete = 0;

                                cotacao.Fornecedores.Add(aux);
                            }
                            // Every matching row adds one proposal, whether or not its supplier
                            // was new. The number of proposals equals the number of proposal rows
                            // returned.
                            cotacao.Propostas.Add(proposta);
                        }
                    }

                }
                // The check runs after the reader is closed. A missing number returns the message
                // with both lists empty, and the header fields are not touched.
                if (!bExiste)
                {
                    m = "Não existe a cotação. " + cotacao.Id.ToString();
                }

            }
            catch (Exception x)
            {
                // Any parse or SQL failure lands here. Products are never touched by Ler2, so they
                // keep their previous content.
                throw new Exception("CompraCotacaoDAL - Falha na leitura de cotação.\n" + x.Message);
            }
            return m;
        }
        /// <summary>
        /// Counts header rows with this number. It returns false only when the count is zero. The
        /// connection is closed in finally even if the query throws.
        /// </summary>
        public static bool Existe(string codigo)
        {
            // bOK starts true and is cleared only by a zero count. Any exception is rethrown,
            // never turned into false.
            bool bOK = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand command = cn.CreateCommand();
                command.Connection = cn;

                try
                {
                    // count(*) returns a number even when no row matches, so ExecuteScalar never
                    // yields null here.
                    command.CommandText = "select count(*) from ComprasColetas where Numero = @Numero ";
                    command.Parameters.Clear();
                    // The code is bound as trimmed text, for example " 42 " becomes "42". SQL
                    // Server converts it when comparing it with Numero.
                    command.Parameters.Add(new SqlParameter("@Numero", codigo.Trim()));
                    // count(*) returns an int in SQL Server, so the direct cast holds.
                    int iCount = (int)command.ExecuteScalar();
                    if (iCount == 0)
                    {
                        bOK = false;
                    }
                }
                catch (Exception x)
                {
                    // A failing query is rethrown with this prefix. The finally below still closes
                    // the connection first.
                    throw new Exception("CompraCotacaoDAL - Falha em ver se existe de cotação. \n" + x.Message);
                }

                finally
                {
                    // cn was created by the using statement, so the check always passes and Close
                    // runs. The using block then disposes the connection again, which is harmless
                    // after Close.
                    if (cn != null)
                    {
                        cn.Close();
                    }
                }
            }
            // The result reflects only the moment of the query. Incluir and Alterar call this
            // before opening their own transaction.
            return bOK;
        }
        /// <summary>
        /// Validation and the existence check run before the transaction opens. Any error message
        /// from Consistir aborts with all messages joined.
        /// </summary>
        public static string Incluir(CompraCotacao cotacao)
        {
            // Validation runs before any connection is opened, so an invalid quotation never
            // starts a transaction.
            string m = Consistir(cotacao);
            // For example, an unknown buyer code and an unknown product give a message with the
            // prefix, a newline, and then both lines, each ending in a newline.
            if (m != "") throw new Exception("CompraCotacaoDAL - Erros detectados." + "\n" + m);

            // Existe opens its own connection, outside the transaction below, and checks whatever
            // Id the object holds at this moment.
            if (Existe(cotacao.Id.ToString()))
            {
                throw new Exception("CompraCotacaoDAL - Já existe a cotação. ");
            }

            // One connection carries the header insert and every child statement, so the
            // transaction can cover them all.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();

                // Disposing the transaction without a Commit rolls it back. This is what undoes
                // the header insert when Editar throws.
                using (SqlTransaction trn = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        // SqlClient refuses to run a command on a connection with a pending local
                        // transaction unless the command is given that transaction. Every
                        // statement here, including those in Editar, relies on this assignment.
                        command.Transaction = trn;
                        try
                        {
                            // Numero is not in the column list, so the database assigns it.
                            // Scope_Identity returns that value from the same batch.
                            string insert = "" +
"insert into ComprasColetas ( \r\n" +
"      DataColeta, \r\n" +
"      DataEncerramento, \r\n" +
"      Comprador, \r\n" +
"      Observacao \r\n" +
") Values ( \r\n" +
"      @DataColeta, \r\n" +
"      @DataEncerramento, \r\n" +
"      @Comprador, \r\n" +
"      @Observacao \r\n" +
"); select Scope_Identity(); ";
                            command.CommandText = insert;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@DataColeta", cotacao.DataColeta));
                            command.Parameters.Add(new SqlParameter("@DataEncerramento", cotacao.DataEncerramento));
                            command.Parameters.Add(new SqlParameter("@Comprador", cotacao.CodComprador));
                            // Observacao is trimmed before binding. A null Observacao throws here,
                            // inside the try, and is reported as an inclusion failure.
                            command.Parameters.Add(new SqlParameter("@Observacao", cotacao.Observacao.Trim()));

                            // The new identity must be read before Editar, because every child row
                            // below is keyed by cotacao.Id.
                            cotacao.Id = Convert.ToInt32(command.ExecuteScalar());

                            // Children are written inside the same transaction. A failure in
                            // Editar leaves the using block without Commit, and disposing the
                            // transaction rolls back the header too.
                            Editar(cotacao, command);

                            trn.Commit();
                            // The log entry is written only after a successful commit.
                            Persistencia.Cadastro.LoggDAL.Incluir("Cotacao", cotacao.Id.ToString(), "INCL", "");
                        }
                        catch (Exception x)
                        {
                            // When an exception leaves this block, the using statements dispose
                            // the command and the transaction, and that rolls back the header and
                            // any child rows written so far.
                            throw new Exception("CompraCotacaoDAL - Falha na inclusão de cotacao. \n" + x.Message);
                        }
                    }
                }
            }
            // The empty string is returned only on success. Every failure path throws instead.
            return "";
        }
        /// <summary>
        /// Rewrites the header and then rebuilds all children through Editar in one transaction.
        /// The quotation must already exist.
        /// </summary>
        public static string Alterar(CompraCotacao cotacao)
        {
            // The same validation as in Incluir runs first, so an update never starts with invalid
            // data.
            string m = Consistir(cotacao);
            if (m != "") throw new Exception("CompraCotacaoDAL - Erros detectados." + "\n" + m);

            // The existence check runs on its own connection before the transaction. The update
            // below does not check how many rows it changed.
            if (!Existe(cotacao.Id.ToString()))
            {
                throw new Exception("CompraCotacaoDAL - Não existe a cotação.");
            }


            // The header update and the child rebuild share this connection and transaction, so
            // the quotation is either fully rewritten or left as it was.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();

                using (SqlTransaction trn = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        command.Transaction = trn;
                        try
                        {
                            // Numero is only the filter here. The header's number is never changed
                            // by an update.
                            string update = "" +
"update ComprasColetas set \r\n" +
"      DataColeta = @DataColeta, \r\n" +
"      DataEncerramento = @DataEncerramento, \r\n" +
"      Comprador = @Comprador, \r\n" +
"      Observacao = @Observacao \r\n" +
"where ComprasColetas.Numero = @Numero ";
                            command.CommandText = update;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", cotacao.Id));
                            command.Parameters.Add(new SqlParameter("@DataColeta", cotacao.DataColeta));
                            command.Parameters.Add(new SqlParameter("@DataEncerramento", cotacao.DataEncerramento));
                            command.Parameters.Add(new SqlParameter("@Comprador", cotacao.CodComprador));
                            command.Parameters.Add(new SqlParameter("@Observacao", cotacao.Observacao.Trim()));
                            // The header is written first. Editar reuses the same command and
                            // clears its parameters before each of its statements.
                            command.ExecuteNonQuery();

                            // Editar replaces the products and suppliers and syncs the proposals
                            // from the lists on the object. Whatever the object holds at this
                            // point becomes the stored state.
                            Editar(cotacao, command);

                            trn.Commit();
                            // The log entry is written only once the commit has succeeded.
                            Persistencia.Cadastro.LoggDAL.Incluir("Cotacao", cotacao.Id.ToString(), "ALTE", "");
                        }
                        catch (Exception x)
                        {
                            // A failure in the update or in Editar rolls back both, because Commit
                            // was not reached.
                            throw new Exception("CompraCotacaoDAL - Falha na alteração de cotação. \n" + x.Message);
                        }
                    }
                }
            }
            // m can only be empty here, because any non-empty validation result has already
            // thrown.
            return m;
        }
        /// <summary>
        /// Deletes proposals, products and suppliers before the header, all in one transaction, so
        /// children never outlive their quotation. Any failure rolls back every delete.
        /// </summary>
        public static string Excluir(CompraCotacao cotacao)
        {
            // m is never changed, so a successful delete returns an empty string.
            string m = "";
            // The existence check runs before the transaction on its own connection. A missing
            // quotation throws without opening one.
            if (!Existe(cotacao.Id.ToString()))
            {
                throw new Exception("CompraCotacaoDAL - Não existe a cotação.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();

                using (SqlTransaction trn = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        command.Transaction = trn;
                        try
                        {
                            string delete = "";

                            // Proposals go first, then products, then supplier links, and the
                            // header last. Each child is removed before the row it belongs to.
                            delete += " delete from ComprasColetasPropostas ";
                            delete += " where Coleta = @Codigo ";

                            command.CommandText = delete;
                            command.Parameters.Clear();
                            // The same parameter name is added again after each Clear, because
                            // each statement gets a fresh parameter collection.
                            command.Parameters.Add(new SqlParameter("@Codigo", cotacao.Id));
                            command.ExecuteNonQuery();

                            delete = "";

                            delete += " delete from ComprasColetasProdutos ";
                            delete += " where Coleta = @Codigo ";

                            command.CommandText = delete;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cotacao.Id));
                            command.ExecuteNonQuery();

                            delete = "";

                            delete += " delete from ComprasColetasFornecedores ";
                            delete += " where Coleta = @Codigo ";

                            command.CommandText = delete;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cotacao.Id));
                            command.ExecuteNonQuery();

                            delete = "";

                            // The header is deleted last. If any earlier delete throws, the header
                            // is still in place after the rollback.
                            delete += " delete from ComprasColetas ";
                            delete += " where Numero = @Codigo ";

                            command.CommandText = delete;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cotacao.Id));
                            command.ExecuteNonQuery();

                            // Commit makes all four deletes permanent together. Only after that is
                            // the EXCL log entry written.
                            trn.Commit();
                            Persistencia.Cadastro.LoggDAL.Incluir("Cotacao", cotacao.Id.ToString(), "EXCL", "");

                        }
                        catch (Exception x)
                        {
                            // Any exception before Commit leaves the transaction uncommitted, and
                            // disposing it undoes every delete.
                            throw new Exception("CompraCotacaoDAL - Falha na exclusão de cotação. \n" + x.Message);
                        }
                    }

                }
            }
            return m;
        }
        /// <summary>
        /// Synchronises the child tables with the object using the caller's command and
        /// transaction. Products and suppliers are fully replaced. Proposals are updated, removed
        /// or created per product-supplier pair.
        /// </summary>
        public static string Editar(CompraCotacao cotacao, SqlCommand command)
        {
            string m = "";

            // The inner catches wrap their own step and this outer catch wraps again. For example,
            // a failed product insert reaches the caller as the outer prefix, then the products
            // prefix, then the original text.
            try
            {
                // produtos
                try
                {
                    // Products are replaced rather than merged. Every stored product row for this
                    // number is deleted and the list is written back.
                    string delete = "" +
"    delete from ComprasColetasProdutos \r\n" +
"     where Coleta = @Codigo ";
                    command.CommandText = delete;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", cotacao.Id));
                    command.ExecuteNonQuery();

                    // Products are written in list order, and a product listed twice is inserted
                    // twice.
                    foreach (CompraCotacaoProduto itemProd in cotacao.Produtos)
                    {
                        // Products with zero or negative real quantity are not saved.
                        if (itemProd.QuantidadeReal <= 0) continue; //nao editar produto sem qde

                        // All nine product columns are written as they are on the object. Nothing
                        // is recomputed from Quantidade and Multiplicador.
                        string insert = "" +
"    insert into ComprasColetasProdutos ( \r\n" +
"      Coleta, \r\n" +
"      Produto,\r\n" +
"      ProdutoNome,\r\n" +
"      Marca,\r\n" +
"      Quantidade,\r\n" +
"      Multiplicador,\r\n" +
"      QuantidadeReal,\r\n" +
"      Unidade,\r\n" +
"      Observacao\r\n" +
"    ) values ( \r\n" +
"      @Coleta, \r\n" +
"      @Produto,\r\n" +
"      @ProdutoNome,\r\n" +
"      @Marca,\r\n" +
"      @Quantidade,\r\n" +
"      @Multiplicador,\r\n" +
"      @QuantidadeReal,\r\n" +
"      @Unidade,\r\n" +
"      @Observacao\r\n" +
"   ) ";

                        command.CommandText = insert;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Coleta", cotacao.Id));
                        command.Parameters.Add(new SqlParameter("@Produto", itemProd.CodProduto));
                        command.Parameters.Add(new SqlParameter("@ProdutoNome", itemProd.NomeProduto));
                        command.Parameters.Add(new SqlParameter("@Marca", itemProd.Marca));
                        // Quantidade and QuantidadeReal are stored separately. Only QuantidadeReal
                        // decides whether the row is written at all.
                        command.Parameters.Add(new SqlParameter("@Quantidade", itemProd.Quantidade));
                        command.Parameters.Add(new SqlParameter("@Multiplicador", itemProd.Multiplicador));
                        command.Parameters.Add(new SqlParameter("@QuantidadeReal", itemProd.QuantidadeReal));
                        command.Parameters.Add(new SqlParameter("@Unidade", itemProd.Unidade));
                        command.Parameters.Add(new SqlParameter("@Observacao", itemProd.Observacao));
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception x)
                {
                    throw new Exception("CompraCotacaoDAL - Falha na edicao de produtos de cotação. \n" + x.Message);
                }


                // fornecedores
                try
                {
                    // Supplier links are replaced wholesale. A supplier missing from the list is
                    // unlinked here, and its proposals are removed further down.
                    string delete = "" +
"        delete from ComprasColetasFornecedores \r\n" +
"         where Coleta = @Codigo ";
                    // Suppliers are deleted and reinserted from the list. Only the link columns
                    // Coleta and Fornecedor are stored here, not names or addresses.
                    command.CommandText = delete;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", cotacao.Id));
                    command.ExecuteNonQuery();

                    // incluir fornecedores na cotação
                    foreach (CompraCotacaoFornecedor itemFornecedor in cotacao.Fornecedores)
                    {
                        string insert = "" +
"    insert into ComprasColetasFornecedores ( \r\n" +
"      Coleta, \r\n" +
"      Fornecedor \r\n" +
"    ) values ( \r\n" +
"      @Coleta, \r\n" +
"      @Fornecedor \r\n" +
"    ) ";

                        command.CommandText = insert;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Coleta", cotacao.Id));
                        // The code is bound exactly as it is on the object, with no trimming, so
                        // it must match Clifor.Codigo for Ler's join to find it again.
                        command.Parameters.Add(new SqlParameter("@Fornecedor", itemFornecedor.CodFornecedor));
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception x)
                {
                    throw new Exception("CompraCotacaoDAL - Falha na edicao de fornecedores de cotação. \n" + x.Message);
                }


                //editar propostas existentes
                foreach (CompraCotacaoProduto itemProd in cotacao.Produtos)
                {
                    // For every product, supplier and proposal triple, a proposal whose product
                    // and supplier match the pair gets an UPDATE. With 2 products, 3 suppliers and
                    // 4 proposals, that is 24 checks.
                    foreach (CompraCotacaoFornecedor itemFornecedor in cotacao.Fornecedores)
                    {
                        foreach (CompraProposta itemProposta in cotacao.Propostas)
                        {
                            //editar proposta
                            if (itemProposta.CodProduto == itemProd.CodProduto)
                            {
                                // Codes are compared with ==, which is exact, case-sensitive and
                                // untrimmed. This differs from the trimmed, case-insensitive
                                // supplier check in Ler2.
                                if (itemProposta.CodFornecedor == itemFornecedor.CodFornecedor)
                                {
                                    // The update rewrites every editable column of the stored row
                                    // for the pair. Only Coleta, Fornecedor and Produto, which
                                    // identify the row, are left as they are.
                                    string update = "" +
"update ComprasColetasPropostas set \r\n" +
"  ProdutoNome = @ProdutoNome, \r\n" +
"  Marca = @Marca, \r\n" +
"  ProdutoCodigoFornecedor = @ProdutoCodigoFornecedor, \r\n" +
"  DataProposta = @DataProposta, \r\n" +
"  PrecoUnit = @PrecoUnit, \r\n" +
"  PrecoUnitFinal = @PrecoUnitFinal, \r\n" +
"  Quantidade = @Quantidade, \r\n" +
"  PrazoEntrega = @PrazoEntrega,  \r\n" +
"  Impostos = @Impostos, \r\n" +
"  Acrescimos = @Acrescimos, \r\n" +
"  Frete = @Frete, \r\n" +
"  DifAliquota = @DifAliquota, \r\n" +
"  CondicaoPag = @CondicaoPag, \r\n" +
"  DataValidade = @DataValidade, \r\n" +
"  Observacao = @Observacao, \r\n" +
"  Designado = @Designado, \r\n" +
"  PedidoItem = @PedidoItem,\r\n" +
"  Unidade = @Unidade\r\n" +
"where Coleta = @Coleta \r\n" +
"  and Fornecedor = @Fornecedor \r\n" +
"  and Produto = @CodProduto ";

                                    command.CommandText = update;
                                    command.Parameters.Clear();
                                    // The three key values come from the quotation, the product
                                    // and the supplier. The pair check above makes them equal to
                                    // the proposal's own codes.
                                    command.Parameters.Add(new SqlParameter("@Coleta", cotacao.Id)); //existente
                                    command.Parameters.Add(new SqlParameter("@CodProduto", itemProd.CodProduto)); //existente
                                    command.Parameters.Add(new SqlParameter("@Fornecedor", itemFornecedor.CodFornecedor)); //existente

                                    // The product name and brand come from the product entry
                                    // rather than the proposal, so editing a product's name also
                                    // updates all its proposals.
                                    command.Parameters.Add(new SqlParameter("@ProdutoNome", itemProd.NomeProduto));
                                    command.Parameters.Add(new SqlParameter("@Marca", itemProd.Marca));
                                    // All the other values come from the proposal object,
                                    // including PrecoUnitFinal as it stands on the object. It is
                                    // not recomputed here.
                                    command.Parameters.Add(new SqlParameter("@ProdutoCodigoFornecedor", itemProposta.ProdutoCodigoFornecedor));
                                    command.Parameters.Add(new SqlParameter("@DataProposta", itemProposta.DataProposta));
                                    command.Parameters.Add(new SqlParameter("@PrecoUnit", itemProposta.PrecoUnit));
                                    command.Parameters.Add(new SqlParameter("@PrecoUnitFinal", itemProposta.PrecoUnitFinal));
                                    command.Parameters.Add(new SqlParameter("@Quantidade", itemProposta.Quantidade));
                                    command.Parameters.Add(new SqlParameter("@PrazoEntrega", itemProposta.PrazoEntrega));
                                    command.Parameters.Add(new SqlParameter("@Impostos", itemProposta.Impostos));
                                    command.Parameters.Add(new SqlParameter("@Acrescimos", itemProposta.Acrescimos));
                                    command.Parameters.Add(new SqlParameter("@Frete", itemProposta.Frete));
                                    command.Parameters.Add(new SqlParameter("@DifAliquota", itemProposta.DifAliquota));
                                    command.Parameters.Add(new SqlParameter("@CondicaoPag", itemProposta.CodCPG));
                                    command.Parameters.Add(new SqlParameter("@DataValidade", itemProposta.DataValidade));
                                    command.Parameters.Add(new SqlParameter("@Comprador", itemProposta.CodComprador));
                                    command.Parameters.Add(new SqlParameter("@Observacao", itemProposta.Observacao));
                                    command.Parameters.Add(new SqlParameter("@Designado", itemProposta.Status));
                                    // The order item number goes through Util.GetDBNull<int>
                                    // before binding, which Designar and AtualizarPedido do not
                                    // use.
                                    command.Parameters.Add(new SqlParameter("@PedidoItem", Modelo._Util.Util.GetDBNull<int>(itemProposta.SeqPedidoItem)));
                                    command.Parameters.Add(new SqlParameter("@Unidade", itemProposta.Unidade));

                                    // An update for a pair with no stored row changes nothing.
                                    // Such pairs are not inserted either, because the insert loop
                                    // below treats any pair present in Propostas as existing.
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }

                //excluir proposta que não existem mais
                foreach (CompraProposta itemProposta in cotacao.Propostas)
                {
                    // A proposal is kept only if its product is in Produtos and its supplier is in
                    // Fornecedores. Otherwise its row is deleted.
                    bool bTemProduto = false;
                    // This check uses the whole Produtos list, including products skipped earlier
                    // for zero quantity, so their proposals are kept.
                    foreach (CompraCotacaoProduto itemProd in cotacao.Produtos)
                    {
                        foreach (CompraCotacaoFornecedor itemFornecedor in cotacao.Fornecedores)
                        {
                            if (itemProposta.CodProduto == itemProd.CodProduto)
                            {
                                if (itemProposta.CodFornecedor == itemFornecedor.CodFornecedor)
                                {
                                    bTemProduto = true;
                                    // This break only leaves the supplier loop. The product loop
                                    // keeps running, but the flag stays true.
                                    break;
                                }
                            }
                        }
                    }
                    try
                    {
                        // Deleting by the proposal's own codes removes the stored row for a pair
                        // that no longer belongs. A pair that was never stored simply deletes
                        // nothing.
                        if (!bTemProduto)
                        {
                            // The delete matches on quotation, product and supplier. These three
                            // columns are how every statement in this method finds a single
                            // proposal.
                            string delete = "" +
"delete from ComprasColetasPropostas \r\n" +
" where Coleta = @Codigo \r\n" +
"   and Produto = @CodProduto \r\n" +
"   and Fornecedor = @Fornecedor ";
                            command.CommandText = delete;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Codigo", cotacao.Id));
                            command.Parameters.Add(new SqlParameter("@Fornecedor", itemProposta.CodFornecedor));
                            command.Parameters.Add(new SqlParameter("@CodProduto", itemProposta.CodProduto));
                            command.ExecuteNonQuery();
                        }

                    }
                    catch (Exception x)
                    {
                        // Failures are wrapped per proposal, and then again by the outer catch.
                        throw new Exception("CompraCotacaoDAL - Falha na eliminação de propostas que não existem mais. \n" + x.Message);
                    }
                }

                //incluir propostas
                foreach (CompraCotacaoProduto itemProd in cotacao.Produtos)
                {
                    // Every product and supplier pair that has no proposal in memory gets a new
                    // row. For example, 2 products and 3 suppliers with 4 proposals give 6 pairs
                    // and 2 inserts.
                    foreach (CompraCotacaoFornecedor itemFornecedor in cotacao.Fornecedores)
                    {

                        // Existence is judged from the in-memory Propostas list only. The table is
                        // not queried.
                        bool bExiste = false;
                        foreach (CompraProposta itemProposta in cotacao.Propostas)
                        {
                            if (itemProposta.CodProduto == itemProd.CodProduto)
                            {
                                if (itemProposta.CodFornecedor == itemFornecedor.CodFornecedor)
                                {
                                    bExiste = true;
                                    // The break stops the scan at the first proposal matching the
                                    // pair, which is enough to skip the insert.
                                    break;
                                }
                            }
                        }

                        // A failing insert is wrapped with the inclusion message and then with the
                        // outer message.
                        try
                        {
                            //incluir linha de produto-fornecedor
                            if (!bExiste)
                            {
                                // All twenty columns are listed, so a new row never relies on a
                                // column default.
                                string insert = "" +
"insert into ComprasColetasPropostas ( \r\n" +
"      Coleta, \r\n" +
"      Fornecedor, \r\n" +
"      Produto, \r\n" +
"      ProdutoNome, \r\n" +
"      Marca, \r\n" +
"      ProdutoCodigoFornecedor, \r\n" +
"      DataProposta, \r\n" +
"      PrecoUnit, \r\n" +
"      PrecoUnitFinal, \r\n" +
"      Quantidade, \r\n" +
"      PrazoEntrega,  \r\n" +
"      Impostos, \r\n" +
"      Acrescimos, \r\n" +
"      Frete, \r\n" +
"      DifAliquota, \r\n" +
"      CondicaoPag, \r\n" +
"      DataValidade, \r\n" +
"      Observacao, \r\n" +
"      Designado, \r\n" +
"      PedidoItem,\r\n" +
"      Unidade\r\n" +
") Values ( \r\n" +
"      @Coleta, \r\n" +
"      @Fornecedor, \r\n" +
"      @CodProduto, \r\n" +
"      @ProdutoNome, \r\n" +
"      @Marca, \r\n" +
"      @ProdutoCodigoFornecedor, \r\n" +
"      @DataProposta, \r\n" +
"      @PrecoUnit, \r\n" +
"      @PrecoUnitFinal, \r\n" +
"      @Quantidade, \r\n" +
"      @PrazoEntrega,  \r\n" +
"      @Impostos, \r\n" +
"      @Acrescimos, \r\n" +
"      @Frete, \r\n" +
"      @DifAliquota,\r\n" +
"      @CondicaoPag, \r\n" +
"      @DataValidade, \r\n" +
"      @Observacao, \r\n" +
"      @Designado, \r\n" +
"      @PedidoItem,\r\n" +
"      @Unidade\r\n" +
") ";

                                command.CommandText = insert;
                                // The blank proposal supplies the default values. Quantity, unit
                                // and observation come from the product instead.
                                CompraProposta proposta = new CompraProposta();
                                // The key and product values come from the loop variables.
                                // Everything else comes from the freshly built blank proposal.
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Coleta", cotacao.Id)); //existente
                                command.Parameters.Add(new SqlParameter("@Fornecedor", itemFornecedor.CodFornecedor)); //existente
                                command.Parameters.Add(new SqlParameter("@CodProduto", itemProd.CodProduto)); //existente

                                command.Parameters.Add(new SqlParameter("@ProdutoNome", itemProd.NomeProduto));
                                command.Parameters.Add(new SqlParameter("@Marca", itemProd.Marca));
                                // The supplier product code, dates, prices, freight and payment
                                // condition are all the constructor's defaults for CompraProposta.
                                command.Parameters.Add(new SqlParameter("@ProdutoCodigoFornecedor", proposta.ProdutoCodigoFornecedor));
                                command.Parameters.Add(new SqlParameter("@DataProposta", proposta.DataProposta));
                                command.Parameters.Add(new SqlParameter("@PrecoUnit", proposta.PrecoUnit));
                                command.Parameters.Add(new SqlParameter("@PrecoUnitFinal", proposta.PrecoUnitFinal));
                                // A new proposal starts with the product's real quantity, not the
                                // ordered quantity.
                                command.Parameters.Add(new SqlParameter("@Quantidade", itemProd.QuantidadeReal));
                                command.Parameters.Add(new SqlParameter("@PrazoEntrega", proposta.PrazoEntrega));
                                command.Parameters.Add(new SqlParameter("@Impostos", proposta.Impostos));
                                command.Parameters.Add(new SqlParameter("@Acrescimos", proposta.Acrescimos));
                                command.Parameters.Add(new SqlParameter("@Frete", proposta.Frete));
                                command.Parameters.Add(new SqlParameter("@DifAliquota", proposta.DifAliquota));
                                // The payment condition starts as the blank proposal's CodCPG, not
                                // the supplier's CodCPG that Ler2 fills.
                                command.Parameters.Add(new SqlParameter("@CondicaoPag", proposta.CodCPG));
                                command.Parameters.Add(new SqlParameter("@DataValidade", proposta.DataValidade));
                                command.Parameters.Add(new SqlParameter("@Comprador", proposta.CodComprador));
                                // The observation and the unit are copied from the product, so the
                                // new proposal starts with the product's note and unit.
                                command.Parameters.Add(new SqlParameter("@Observacao", itemProd.Observacao));
                                command.Parameters.Add(new SqlParameter("@Designado", proposta.Status));
                                command.Parameters.Add(new SqlParameter("@PedidoItem", Modelo._Util.Util.GetDBNull<int>(proposta.SeqPedidoItem)));
                                command.Parameters.Add(new SqlParameter("@Unidade", itemProd.Unidade));

                                // A new row is written even for a product skipped earlier for zero
                                // quantity, because this loop walks the whole Produtos list.
                                command.ExecuteNonQuery();
                            }
                        }
                        catch (Exception x)
                        {
                            // The inner wrap names the inclusion step. The outer catch adds its
                            // own prefix in front.
                            throw new Exception("CompraCotacaoDAL - Falha na inclusão de propostas. \n" + x.Message);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Whatever failed, the caller's transaction is not committed by this method.
                // Incluir and Alterar leave their using blocks, and that rolls everything back.
                throw new Exception("CompraCotacaoDAL - Falha na inserção ou atualização de propostas de cotação. \n" + x.Message);
            }

            // Editar always returns an empty string on success. Its message m is never filled.
            return "";
        }
        /// <summary>
        /// Resets the designated proposals and marks the chosen ones, in one transaction.
        /// </summary>
        public static string Designar(CompraCotacao cotacao)
        {
            // m holds the SQL text of each statement, not a message. The method returns an empty
            // string on success whatever m contains.
            string m = "";

            try
            {
                // This method opens its own connection and transaction, so it cannot share a
                // transaction with Incluir or Alterar.
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cn.Open();
                    using (SqlTransaction trn = cn.BeginTransaction())
                    {

                        using (SqlCommand command = cn.CreateCommand())
                        {
                            // Both statements run under this transaction. The reset and the new
                            // marks become visible together on Commit.
                            command.Transaction = trn;
                            // Inicializa todos como preselecionados
                            m = "update ComprasColetasPropostas set \r\n" +
"       Designado = 'P'\r\n" +
"where Coleta = @Coleta\r\n" +
"  and Designado = 'D'";
                            // The reset moves every "D" row of this quotation to "P". Rows stored
                            // as "N" or "P" are not touched by it.
                            command.CommandText = m;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Coleta", cotacao.Id));
                            // For example, stored A:D, B:D and C:P, with B and C marked D in
                            // memory, end as A:P, B:D and C:D.
                            command.ExecuteNonQuery();

                            // atualiza somente os designados
                            foreach (CompraProposta itemProposta in cotacao.Propostas)
                            {
                                // Equals is case-sensitive, so only an exact "D" is written, which
                                // is the value Ler and Ler2 give after normalising. A null Status
                                // throws and rolls back the reset.
                                if (itemProposta.Status.Equals("D"))
                                {
                                    // This marks the stored row for the pair as designated
                                    // whatever its previous status, including "N".
                                    m = "update ComprasColetasPropostas set \r\n" +
"   Designado = 'D'\r\n" +
"where Coleta = @Coleta\r\n" +
"  and Fornecedor = @Fornecedor\r\n" +
"  and Produto = @CodProduto";
                                    command.CommandText = m;
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@Coleta", cotacao.Id));
                                    command.Parameters.Add(new SqlParameter("@Fornecedor", itemProposta.CodFornecedor));
                                    command.Parameters.Add(new SqlParameter("@CodProduto", itemProposta.CodProduto));
                                    // A pair with no stored row updates nothing. No error is
                                    // raised for it.
                                    command.ExecuteNonQuery();
                                }
                            }

                        }
                        // Commit runs after the command is disposed but while the transaction is
                        // still open. An exception before this line skips it, and disposal rolls
                        // back both steps.
                        trn.Commit();
                    }
                }
                // The empty string is returned only after Commit. Any failure reaches the catch
                // below.
                return "";
            }
            catch (Exception x)
            {
                // The message also wraps connection failures, because the whole using block is
                // inside the try.
                throw new Exception("CompraCotacaoDAL - Falha na designação de cotação. \n" + x.Message);
            }
        }
        /// <summary>
        /// Links one proposal, identified by quotation, product and supplier, to an order item
        /// number. It changes no row if that triple does not exist.
        /// </summary>
        public static string AtualizarPedido(int numero, string produto, string fornecedor, int item)
        {
            // m holds the SQL text, as in Designar. The method returns an empty string on success.
            string m = "";

            try
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    cn.Open();
                    // A transaction around one statement changes nothing about atomicity, but it
                    // matches how the other writers set up their command.
                    using (SqlTransaction trn = cn.BeginTransaction())
                    {
                        using (SqlCommand command = cn.CreateCommand())
                        {
                            command.Transaction = trn;
                            // Atualiza pedido
                            m = "update ComprasColetasPropostas set \r\n" +
"       PedidoItem = @PedidoItem\r\n" +
"where Coleta = @Coleta\r\n" +
"  and Produto = @Produto\r\n" +
"  and Fornecedor = @Fornecedor";
                            command.CommandText = m;
                            command.Parameters.Clear();
                            // The quotation number is bound as an int, and the product and
                            // supplier codes exactly as given, untrimmed.
                            command.Parameters.Add(new SqlParameter("@Coleta", numero));
                            command.Parameters.Add(new SqlParameter("@Produto", produto));
                            command.Parameters.Add(new SqlParameter("@Fornecedor", fornecedor));
                            // The item number is bound as given, with no GetDBNull step, so 0 is
                            // stored as 0.
                            command.Parameters.Add(new SqlParameter("@PedidoItem", item));
                            // If the triple matches no row, the statement changes nothing and no
                            // error is raised.
                            command.ExecuteNonQuery();
                        }
                        // Commit follows the single update. A failed update throws before this
                        // line and the transaction is rolled back on disposal.
                        trn.Commit();
                    }
                }
                return "";
            }
            catch (Exception x)
            {
                throw new Exception("CompraCotacaoDAL - Falha na atualização de proposta com o item de pedido. \n" + x.Message);
            }
        }
        /// <summary>
        /// Collects all validation messages into one string, each ending with a newline. An empty
        /// result means the quotation is valid. Product rules are checked on the proposals, not on
        /// the Produtos list.
        /// </summary>
        public static string Consistir(CompraCotacao cotacao)
        {
            // Each check appends either nothing or one line ending in a newline, so m is empty
            // only when every check passes.
            string m = "";
            try
            {
                // The id is checked as text. Incluir validates the id already on the object,
                // before the database assigns a new one.
                m += ConsistirNumero(cotacao.Id.ToString());
                // The dates are passed as DateTime.ToString output, which uses the current
                // culture. ConsistirData receives that text, not the DateTime.
                m += ConsistirData(cotacao.DataColeta.ToString());
                m += ConsistirData(cotacao.DataEncerramento.ToString());
                // The buyer check calls VendedorDAL.Existe, so validation can reach the database
                // before any transaction is opened.
                m += ConsistirComprador(cotacao.CodComprador);
                // Observacao goes to ConsistirAlfaBranco as it is, without the Trim that Incluir
                // and Alterar apply later.
                m += ConsistirObservacao(cotacao.Observacao);


                // Checks run once per proposal, so a product offered by three suppliers is looked
                // up three times and can add three identical messages.
                foreach (CompraProposta p in cotacao.Propostas)
                {
                    // Products listed in Produtos but with no proposal are not checked here.
                    m += ConsistirProdProduto(p.CodProduto);
                    m += ConsistirProdNomeProduto(p.NomeProduto);
                    // The quantity is validated as text, through its ToString form.
                    m += ConsistirProdAComprar(p.Quantidade.ToString());
                    // The unit must exist through UnidadeDAL.Existe. Ler fills a missing unit with
                    // "Unid", so that code has to exist too.
                    m += ConsistirProdUnidade(p.Unidade);
                    m += ConsistirProdMarca(p.Marca);
                }

                // Each supplier code on the object is checked against Clifor. Names, cities and
                // other supplier fields are not checked here.
                foreach (CompraCotacaoFornecedor f in cotacao.Fornecedores)
                {
                    m += ConsistirFornFornecedor(f.CodFornecedor);
                }
            }
            catch (Exception x)
            {
                // A failure inside a check, such as a lookup that throws, is wrapped here and
                // aborts validation as a whole.
                throw new Exception("CompraCotacaoDAL - Falha na consistência de cotação de compra. \n" + x.Message);
            }
            // An empty result is how Incluir and Alterar tell that the quotation is valid.
            return m;
        }
        /// <summary>
        /// Fails when Util.ConsistirNum with zero decimals reports any problem.
        /// </summary>
        public static string ConsistirNumero(string x)
        {
            string m = "";
            // Util.ConsistirNum is called with zero as its second argument, and any non-empty
            // result from it becomes one "Id da cotação inválido." line.
            if (!Modelo._Util.Util.ConsistirNum(x, 0).Equals("")) m = "Id da cotação inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// Both dates go through Util.ConsistirData with the same pair of limits. Any non-empty
        /// result becomes one "Data inválida" line.
        /// </summary>
        public static string ConsistirData(string x)
        {
            // Util's own message is replaced, not appended. The caller sees only "Data inválida."
            // with the value that was checked.
            string m = Modelo._Util.Util.ConsistirData(x, 7360, 7360);
            if (!m.Equals("")) m = "Data inválida. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The buyer is valid only if it exists in the VendedorDAL records.
        /// </summary>
        public static string ConsistirComprador(string x)
        {
            string m = "";
            // The buyer code is passed as it is, without trimming.
            if (!Persistencia.Cadastro.VendedorDAL.Existe(x)) m = "Comprador inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The observation is checked with ConsistirAlfaBranco and a limit of 240, and any problem
        /// becomes one "Observação inválida." line.
        /// </summary>
        public static string ConsistirObservacao(string x)
        {
            string m = "";
            // Up to 240 characters; the "Branco" variant of the check is used here.
            if (!Modelo._Util.Util.ConsistirAlfaBranco(x, 240).Equals("")) m = "Observação inválida. " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirProdProduto(string x)
        {
            string m = "";
            m = "";
            // The product code must exist in ProdutoDAL, and is passed untrimmed.
            if (!Persistencia.Cadastro.ProdutoDAL.Existe(x)) m = "Produto inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The product name is checked with ConsistirAlfa and a limit of 60, and any problem
        /// becomes one "Nome do produto inválido." line.
        /// </summary>
        public static string ConsistirProdNomeProduto(string x)
        {
            // Up to 60 characters, checked with the non-"Branco" variant.
            string m = Modelo._Util.Util.ConsistirAlfa(x, 60);
            // Util's message is replaced with the fixed text and the rejected value.
            if (!m.Equals("")) m = "Nome do produto inválido. " + x + Environment.NewLine;
            return m;
        }
        public static string ConsistirProdUnidade(string x)
        {
            string m = "";
            m = "";
            // The unit code is looked up through UnidadeDAL, exactly as given.
            if (!Persistencia.Cadastro.UnidadeDAL.Existe(x)) m = "Unidade inválida. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The quantity arrives as decimal.ToString output in the current culture. The limits 0.001
        /// and 999999999 come from this call.
        /// </summary>
        public static string ConsistirProdAComprar(string x)
        {
            string m = "";
            // Accepts up to 4 decimals, between 0.001 and 999999999.
            if (!Modelo._Util.Util.ConsistirNum(x, 4, 0.001M, 999999999).Equals("")) m = "Quantidade a comprar inválida. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The brand is checked with ConsistirAlfaBranco and a limit of 30, and any problem becomes
        /// one "Marca inválida." line.
        /// </summary>
        public static string ConsistirProdMarca(string x)
        {
            string m = "";
            // Up to 30 characters.
            if (!Modelo._Util.Util.ConsistirAlfaBranco(x, 30).Equals("")) m = "Marca inválida. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The supplier code is passed to CliforDAL.Existe exactly as it is on the object.
        /// </summary>
        public static string ConsistirFornFornecedor(string x)
        {
            string m = "";
            // The supplier code must exist in Clifor.
            if (!Persistencia.Cadastro.CliforDAL.Existe(x)) m = "Fornecedor inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The supplier name uses ConsistirAlfa with a limit of 60, and any problem becomes one
        /// "Nome do fornecedor inválido." line.
        /// </summary>
        public static string ConsistirFornNome(string x)
        {
            string m = Modelo._Util.Util.ConsistirAlfa(x, 60);
            if (!m.Equals("")) m = "Nome do fornecedor inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The city uses ConsistirAlfaBranco with a limit of 40, and any problem becomes one
        /// "Cidade inválida." line.
        /// </summary>
        public static string ConsistirFornCidade(string x)
        {
            string m = Modelo._Util.Util.ConsistirAlfaBranco(x, 40);
            if (!m.Equals("")) m = "Cidade inválida. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The phone is checked as text with ConsistirAlfaBranco and a limit of 48, and any problem
        /// becomes one "Telefone inválido." line.
        /// </summary>
        public static string ConsistirFornTelefone(string x)
        {
            string m = Modelo._Util.Util.ConsistirAlfaBranco(x, 48);
            if (!m.Equals("")) m = "Telefone inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The contact uses ConsistirAlfaBranco with a limit of 60, and any problem becomes one
        /// "Contato inválido." line.
        /// </summary>
        public static string ConsistirFornContato(string x)
        {
            string m = Modelo._Util.Util.ConsistirAlfaBranco(x, 60);
            if (!m.Equals("")) m = "Contato inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// The e-mail is checked only as text of at most 60 characters with ConsistirAlfaBranco. No
        /// address format is tested here.
        /// </summary>
        public static string ConsistirFornEMail(string x)
        {
            string m = Modelo._Util.Util.ConsistirAlfaBranco(x, 60);
            if (!m.Equals("")) m = "eMail inválido. " + x + Environment.NewLine;
            return m;
        }
        /// <summary>
        /// Lists quotations whose closing date is at most 180 days after today, newest number
        /// first. Style 103 formats the date as dd/mm/yyyy.
        /// </summary>
        public static DataSet GetLista()
        {
            // The DataSet is filled in place by Pesquisar and returned as is.
            DataSet ds = new DataSet();
            // The Comprador subquery concatenates the name and code without trimming or coalesce,
            // so it gives null when Vendedores has no matching code. This differs from Ler.
            string select = "" +
@"select 
    Numero, 
    convert(char(10), DataColeta, 103) as DataColeta, 
    (select top 1 Nome + ' ' + Codigo from Vendedores where Codigo = Comprador) as Comprador, 
    Observacao
 from ComprasColetas
where DataEncerramento <= (dateadd(day, 180, getDate()))
order by Numero DESC";

            // No try block wraps this call, so a failure reaches the caller as Pesquisar reports
            // it.
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(select, ds, null);
            return ds;
        }
        /// <summary>
        /// Builds full quotation objects for the same filter as GetLista. Ler runs once per row,
        /// each call on its own connection.
        /// </summary>
        public static CompraCotacao[] GetArray()
        {
            DataSet ds = new DataSet();
            // The filter is the same as GetLista's, but only the numbers are selected, because Ler
            // loads everything else.
            string select = "" +
@"select Numero
 from ComprasColetas
where DataEncerramento <= (dateadd(day, 180, getDate()))
order by Numero DESC";

            Persistencia.Cadastro.PesquisaDAL.Pesquisar(select, ds, null);

            // The first table holds the query result, with one row per matching quotation.
            DataTable dt = ds.Tables[0];

            // The array is sized up front, so its order matches the query: highest number first.
            CompraCotacao[] vct = new CompraCotacao[dt.Rows.Count];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                // The number is read from the first column by position and parsed back to an int
                // below.
                string numero = dr.ItemArray[0].ToString();

                CompraCotacao cotacao = new CompraCotacao();

                // Ler returns a message rather than throwing for a number that does not exist. A
                // row removed in between would leave a quotation with only its id set.
                cotacao.Id = int.Parse(numero);
                // Each Ler call opens and closes its own connection, so n quotations cost one list
                // query plus n connections, each running four queries.
                Ler(cotacao);

                // A Ler failure throws out of this loop, so no partial array is returned.
                vct[i] = cotacao;
            }
            return vct;
        }
        /// <summary>
        /// Returns code and name of the suppliers linked to the quotation, ordered by code.
        /// </summary>
        public static DataSet GetListaFornecedores(int cotacao)
        {
            DataSet ds = new DataSet();

            try
            {
                // The suppliers come from the link table joined with Clifor, so a linked code
                // missing from Clifor is left out.
                string select = "" +
@"select 
    Clifor.Codigo, 
    Clifor.Nome 
 from ComprasColetasFornecedores, Clifor";
                // The number is put into the SQL as a quoted literal. Since it comes from an int,
                // the text holds only digits and an optional minus sign, and SQL Server converts
                // it for the comparison.
                select = select + " where ComprasColetasFornecedores.Coleta = '" + cotacao.ToString() + "' ";
                select += "   and Clifor.Codigo = ComprasColetasFornecedores.Fornecedor ";
                select += " order by Clifor.Codigo ";

                // Pesquisar fills ds in place. Any failure is wrapped with the supplier list
                // message.
                Persistencia.Cadastro.PesquisaDAL.Pesquisar(select, ds, null);
            }
            catch (Exception x)
            {
                throw new Exception("CompraCotacaoDAL - Falha na captura de lista de fornecedores. \n" + x.Message);
            }
            // The DataSet is returned whether or not any supplier matched. An empty table means
            // the quotation has no linked suppliers found in Clifor.
            return ds;
        }
        /// <summary>
        /// Lists the products that a supplier has proposals for in this quotation.
        /// </summary>
        public static DataSet GetListaProdutos(int cotacao, string fornecedor)
        {
            DataSet ds = new DataSet();

            try
            {
                // Products are taken from the proposals of one supplier and joined with
                // ProdutosCodigos for their names. A product missing from ProdutosCodigos is
                // dropped.
                string select = "" +
@"select 
    ProdutosCodigos.Codigo, 
    ProdutosCodigos.Nome 
 from ComprasColetasPropostas, ProdutosCodigos";
                // The int number is written into the SQL unquoted, unlike in GetListaFornecedores.
                select = select + " where ComprasColetasPropostas.Coleta = " + cotacao.ToString() + " ";
                // Doubling apostrophes keeps the supplier code inside its string literal. A null
                // supplier is treated as empty.
                select = select + "   and ComprasColetasPropostas.Fornecedor = '" + (fornecedor ?? "").Replace("'", "''") + "' ";
                // The join needs the proposal's product code to equal ProdutosCodigos.Codigo
                // exactly.
                select += "   and ProdutosCodigos.Codigo = ComprasColetasPropostas.Produto ";
                select += " order by ProdutosCodigos.Codigo ";

                // The result is ordered by product code. Pesquisar fills ds in place.
                Persistencia.Cadastro.PesquisaDAL.Pesquisar(select, ds, null);
            }
            catch (Exception x)
            {
                throw new Exception("CompraCotacaoDAL - Falha na captura de lista de produtos. \n" + x.Message);
            }
            return ds;
        }

        /// <summary>
        /// Builds one row per product, with its last entry price and its general and branch stock.
        /// Each supplier gets a column holding that supplier's average unit price for the product.
        /// </summary>
        public static DataSet MapaComparacao(CompraCotacao cotacao, string codigoFilial)
        {
            // Both arguments are checked before anything else, so an empty branch code never
            // reaches the query text.
            if ((cotacao == null) || string.IsNullOrEmpty(codigoFilial)) throw new Exception("Parametros COTAÇÃO e CODIGOFILIAL não podem ser nulos ou em branco.");
            // A PIVOT needs at least one column, so a quotation without suppliers is rejected
            // before the query is built.
            if ((cotacao.Fornecedores == null) || (cotacao.Fornecedores.Count == 0)) throw new Exception("Não foi localizado na cotação fornecedores.");

            // The pivot columns are supplier names, bracket-quoted with "]" doubled. A name must
            // match TRIM(Clifor.Nome) exactly for its column to get values. Two suppliers with the
            // same name would produce a repeated column.
            string nomesFornecedores = string.Join(", ", cotacao.Fornecedores.Select(x => $"[{x.Nome?.Replace("]", "]]")}]").ToList());
            // Doubling apostrophes keeps the branch code inside its string literal.
            string filial = codigoFilial.Replace("'", "''");
            // The inner join with ProdutosFiliais drops products that have no row for this branch.
            // AVG merges repeated proposals for one supplier and product into a single price.
            string query = "" +
$""+
$"SELECT \r\n" +
$"\tProduto,\r\n"  +
$"\tProdutoNome,\r\n" +
$"\tUltimoPrecoEntrada,\r\n" +
$"\tSaldoGeral,\r\n"  +
$"\tSaldoFilial,\r\n" +
$"\t{nomesFornecedores}" +
$"\r\n" +
$"FROM\r\n" +
$"\t(select \r\n" +
$"\t\tTRIM(clifor.Nome) as CliforNome,\r\n" +
$"\t\tTRIM(ComprasColetasPropostas.Produto) AS Produto, \r\n" +
$"\t\tTRIM(Produtos.Nome) as ProdutoNome,\r\n" +
$"\t\tProdutos.UltPrecoEntrada as UltimoPrecoEntrada,\r\n" +
$"\t\tProdutos.Saldo as SaldoGeral,\r\n" +
$"\t\tProdutosFiliais.saldo as SaldoFilial,\r\n" +
$"\t\tPrecoUnit\r\n" +
$"\tfrom ComprasColetasPropostas, Clifor, Produtos, ProdutosFiliais\r\n" +
$"\twhere  \r\n" +
$"\t\tClifor.codigo = ComprasColetasPropostas.Fornecedor\r\n" +
$"\t\tand Produtos.Codigo = ComprasColetasPropostas.Produto\r\n" +
$"\t\tand ProdutosFiliais.Produto = ComprasColetasPropostas.Produto \r\n" +
$"\t\tand ProdutosFiliais.Filial = '{filial}'\r\n" +
$"\t\tand coleta = {cotacao.Id}\r\n" +
$"\t) AS IQ\r\n" +
$"PIVOT\r\n" +
$"(\r\n" +
$"\tAVG(PrecoUnit)\r\n" +
$"\tFOR CliforNome\r\n" +
$"\tIN(\r\n" +
$"\t\t{nomesFornecedores}\r\n" +
$"\t)\r\n" +
$") AS PT\t";

            // The outer SELECT lists Produto, ProdutoNome, UltimoPrecoEntrada, SaldoGeral and
            // SaldoFilial. PIVOT groups on every inner column it does not pivot, and since all
            // five depend on the product, the result has one row per product. For example,
            // suppliers "Alfa" and "Beta]X" produce the columns [Alfa] and [Beta]]X].
            System.Data.DataSet dataSet = new System.Data.DataSet();

            try
            {
                // Proposals from suppliers whose trimmed Clifor name is not in the IN list are
                // ignored by PIVOT. A supplier with no proposal for a product gets null in that
                // cell. The values are averages of PrecoUnit, not of the final unit price.
                Persistencia.Cadastro.PesquisaDAL.Pesquisar(query, dataSet, null);
                return dataSet;
            }
            catch (Exception x)
            {
                throw new Exception("CompraCotacaoDAL - Falha na captura de lista de produtos. \n" + x.Message);
            }
        }
    }
}
