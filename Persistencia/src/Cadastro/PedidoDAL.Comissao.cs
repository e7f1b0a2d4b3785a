/*
 * Builds and runs a SQL Server query that lists order items along with their order header,
 * recipient, seller or buyer, taxes and expenses, and then works out a commission for each item.
 * MontaCommandComissaoSimplificada writes the SELECT text into a command supplied by the caller
 * and appends the filter clauses to it. ComissaoSimplificada creates the connection and command,
 * has that method fill the command, executes it and maps each row into a
 * ComissaoSimplificadaPedido. While doing so it prices each item's commission from the seller list
 * passed in and adds that amount to the matching entry, so the caller's list comes back holding
 * running totals.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Comissao;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia._Util;
using Persistencia.Base;
using Persistencia.Financeiro;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL: PersistenciaBase<Pedido>
    {
        #region Definições
        /// <summary>
        /// Static and created once when the type initializes, so every caller of this partial class
        /// shares this single Pedido instance.
        /// </summary>
        private static Pedido pedidoVelho = new Pedido();
        #endregion

        #region Comissão Simplificada
        /// <summary>
        /// Builds the commission query on the given command and appends one AND clause per filter.
        /// Returns the same command, or throws if building fails, so the caller below needs no check
        /// of the return value.
        /// </summary>
        public static SqlCommand MontaCommandComissaoSimplificada(ParametrosPesquisaComissaoSimplificadaPedidos parametros, SqlCommand command)
        {
            // SET DATEFORMAT ymd makes SQL Server read date literals as year-month-day. The CASE
            // blocks choose the recipient and seller or buyer by fato. SAI/ENT use the client or
            // supplier and the vendor. SIN/EIN use the cost center and the releasing user. STF/ETF
            // use the destination branch and the releasing user. Any other fato yields NULL. The
            // vendedores join condition is picked in C#: the client's registered vendor when
            // UtilizarVendedorCadastro is true, otherwise the vendor stored on the order. The
            // ReadUncommitted hints read without shared locks, so rows can reflect uncommitted
            // changes.
            string query = @"SET DATEFORMAT ymd;

SELECT pedidos.numero Numero,
       pedidos.fato Fato,
       pedidos.operacao Operacao,
       pedidos.filial Filial,
       pedidos.tipo Tipo,
       pedidos.TIC TIC,
       pedidos.Data DataEmissao,
       pedidos.cpg CPG,
       ccustos.codigo CentroCusto,
       pedidos.status Status,
       pedidos.valor Valor,
       pedidos.desconto Desconto,
       pedidosClifor.taxaEntrega TaxaEntrega,
       CASE
           WHEN pedidos.fato IN ('SAI',
                                 'ENT') THEN pedidosClifor.clifor
           WHEN pedidos.fato IN ('SIN',
                                 'EIN') THEN pedidos.ccusto
           WHEN pedidos.fato IN ('STF',
                                 'ETF') THEN pedidosTransferencias.filial
       END AS DestinatarioCodigo,
       CASE
           WHEN pedidos.fato IN ('SAI',
                                 'ENT') THEN cliFor.nome
           WHEN pedidos.fato IN ('SIN',
                                 'EIN') THEN ccustos.nome
           WHEN pedidos.fato IN ('STF',
                                 'ETF') THEN Cast(FiliaisTR.nome AS CHAR(40))
       END AS DestinatarioNome,
       CASE
           WHEN pedidos.fato IN ('SAI',
                                 'ENT') THEN vendedores.codigo
           WHEN pedidos.fato IN ('SIN',
                                 'EIN') THEN usuarios.codigo
           WHEN pedidos.fato IN ('STF',
                                 'ETF') THEN usuarios.codigo
       END AS VendedorComprador,
       CASE
           WHEN pedidos.fato IN ('SAI',
                                 'ENT') THEN vendedores.nome
           WHEN pedidos.fato IN ('SIN',
                                 'EIN') THEN usuarios.nome
           WHEN pedidos.fato IN ('STF',
                                 'ETF') THEN usuarios.nome
       END AS VendedorCompradorNome,
       produtos.codigo ItemProdutoCodigo,
       produtos.natureza ItemProdutoNatureza,
       pedidositens.seq AS ItemSeq,
       pedidositens.item AS ItemOrdem,
       pedidositens.nome ItemProdutoNome,
       pedidositens.unidade ItemUnidade,
       pedidositens.proporcao AS ItemProporcao,
       pedidositens.cfop ItemCFOP,
       pedidositens.destinacao ItemDestinacao,
       pedidositens.propriedade ItemPropriedade,
       pedidositens.vendedor ItemVendedor,
       pedidositens.qpedida ItemQuantidadePedida,
       pedidositens.qcancelada ItemQuantidadeCancelada,
       pedidositens.qfaturada ItemQuantidadeFaturada,
	   (pedidositens.qpedida - pedidositens.qcancelada) as ItemQuantidadeCalculada,
       pedidositens.precounit ItemPrecoUnitario,
       pedidositens.valor ItemValor,
	   pedidositens.DescontoPartePerc as ItemDescontoPercentual,
       pedidositens.desconto ItemDesconto,
  (SELECT Sum(valor)
   FROM pedidosimpostos (ReadUncommitted)
   WHERE pedidosimpostos.item = pedidositens.seq
     AND pedidosimpostos.flagsomanota = '+') AS ItemImposto,
  (SELECT SUM(valor)
   FROM pedidosDespesas (ReadUncommitted)
   WHERE pedidosDespesas.Pedido = pedidos.Numero
     AND FlagDentroFora = 'D') AS Despesas,
       CASE
           WHEN pedidos.fato = 'SAI' THEN COALESCE(
                                                     (SELECT ped.numero
                                                      FROM pedidos ped (ReadUncommitted)
                                                      INNER JOIN pedidosinternos pin (ReadUncommitted) ON pin.pedido = ped.numero
                                                      WHERE pin.pedidoSC = pedidositens.seq), ' ')
           WHEN pedidos.fato = 'SIN' THEN COALESCE(
                                                     (SELECT ped.numero
                                                      FROM pedidos ped (ReadUncommitted)
                                                      INNER JOIN pedidositens pit ON pit.pedido = ped.numero
                                                      WHERE pit.seq = pedidosinternos.pedidoSC), ' ')
           ELSE ' '
       END AS PedidoAssociado
FROM (pedidos (ReadUncommitted)
    INNER JOIN pedidosItens (ReadUncommitted) ON pedidosItens.pedido = pedidos.numero)
INNER JOIN produtosCodigos (ReadUncommitted) ON produtosCodigos.codigo = pedidosItens.produto
INNER JOIN produtos (ReadUncommitted) ON produtos.codigo = produtosCodigos.codigoPrincipal
LEFT JOIN pedidosClifor (ReadUncommitted) ON pedidosClifor.pedido = pedidos.numero
LEFT JOIN cliFor (ReadUncommitted) ON cliFor.codigo = pedidosClifor.cliFor
LEFT JOIN ccustos (ReadUncommitted) Ccustospr ON Ccustospr.codigo = pedidos.ccusto
LEFT JOIN pedidosTransferencias (ReadUncommitted) ON pedidosTransferencias.pedido = pedidos.numero
LEFT JOIN filiais (ReadUncommitted) ON filiais.codigo = pedidos.filial
LEFT JOIN filiais (ReadUncommitted) FiliaisTR ON FiliaisTr.codigo = pedidosTransferencias.filial
LEFT JOIN pedidosinternos (ReadUncommitted) ON pedidosinternos.pedido = pedidos.numero
LEFT JOIN ccustos (ReadUncommitted) ON ccustos.codigo = pedidos.ccusto
LEFT JOIN usuarios (ReadUncommitted) ON usuarios.codigo = pedidos.liberacaoUsuario
LEFT JOIN vendedores on " + (parametros.UtilizarVendedorCadastro ? "vendedores.codigo = cliFor.vendedor" : "vendedores.codigo = pedidosClifor.vendedor") + @"
WHERE 1 = 1";

            // Any exception from the lists or filter calls below is caught and rethrown with a
            // message that names this method.
            try
            {
                // Each Destinacao flag that is true adds its code (I, C or R) to the IN list for
                // pedidos.destinacao. A null flag is treated the same as false. The status, item
                // status, type and fato lists below are built the same way.
                List<string> destinations = new List<string>();
                if (parametros.DestinacaoIndustrializacao.HasValue && parametros.DestinacaoIndustrializacao.Value)
                    destinations.Add("I");
                if (parametros.DestinacaoConsumo.HasValue && parametros.DestinacaoConsumo.Value)
                    destinations.Add("C");
                if (parametros.DestinacaoRevenda.HasValue && parametros.DestinacaoRevenda.Value)
                    destinations.Add("R");

                // The order-level status codes are kept apart from the item-level codes below
                // because they filter different columns.
                List<string> status = new List<string>();
                if (parametros.StatusAberto.HasValue && parametros.StatusAberto.Value)
                    status.Add("A");
                if (parametros.StatusFechado.HasValue && parametros.StatusFechado.Value)
                    status.Add("F");

                List<string> statusItem = new List<string>();
                if (parametros.StatusItemAberto.HasValue && parametros.StatusItemAberto.Value)
                    statusItem.Add("A");
                if (parametros.StatusItemFechado.HasValue && parametros.StatusItemFechado.Value)
                    statusItem.Add("F");

                // B, C and N map to the TipoBackOrder, TipoColeta and TipoNormal flags, in that
                // order.
                List<string> types = new List<string>();
                if (parametros.TipoBackOrder.HasValue && parametros.TipoBackOrder.Value)
                    types.Add("B");
                if (parametros.TipoColeta.HasValue && parametros.TipoColeta.Value)
                    types.Add("C");
                if (parametros.TipoNormal.HasValue && parametros.TipoNormal.Value)
                    types.Add("N");

                // Only SAI and ENT can be chosen here, even though the query's CASE blocks also
                // handle the internal and transfer fatos.
                List<string> fatos = new List<string>();
                if (parametros.FatoSAI.HasValue && parametros.FatoSAI.Value)
                    fatos.Add("SAI");
                if (parametros.FatoENT.HasValue && parametros.FatoENT.Value)
                    fatos.Add("ENT");

                // The text must be set before anything is appended to it. It ends in WHERE 1 = 1
                // so that each added clause can start with "and" whether or not an earlier filter
                // was written.
                command.CommandText = query;

                // The three date filters use Between with the range objects taken from the
                // parameters.
                UtilPersistencia.FiltraQuery($"pedidos.data", new ValorClausulaSQL(parametros.DataEmissao, EnumSQLClausulaOperador.Between), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.dataPrevEntrega", new ValorClausulaSQL(parametros.DataEntrega, EnumSQLClausulaOperador.Between), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.liberacaoData", new ValorClausulaSQL(parametros.DataLiberacao, EnumSQLClausulaOperador.Between), command, "and");
                // The single-value filters from here through VendedorComprador compare with
                // Equals. Each uses a column of the joined tables, such as pedidosClifor or
                // clifor, rather than a SELECT alias.
                UtilPersistencia.FiltraQuery($"pedidos.cCusto", new ValorClausulaSQL(parametros.CentroCusto, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidosClifor.cliFor", new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.cpg", new ValorClausulaSQL(parametros.CPG, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.filial", new ValorClausulaSQL(parametros.Filial, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.natureza", new ValorClausulaSQL(parametros.Natureza, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.liberacaoUsuario", new ValorClausulaSQL(parametros.Operador, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.numero", new ValorClausulaSQL(parametros.Pedido, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidosItens.produto", new ValorClausulaSQL(parametros.Produto, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"clifor.territorio", new ValorClausulaSQL(parametros.Territorio, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.tic", new ValorClausulaSQL(parametros.Tic, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.Origem", new ValorClausulaSQL(parametros.Origem, EnumSQLClausulaOperador.Equals), command, "and");
                UtilPersistencia.FiltraQuery($"pedidosClifor.vendedor", new ValorClausulaSQL(parametros.VendedorComprador, EnumSQLClausulaOperador.Equals), command, "and");
                // The lists built above are passed with the In operator, one clause per column.
                UtilPersistencia.FiltraQuery($"pedidos.destinacao", new ValorClausulaSQL(destinations, EnumSQLClausulaOperador.In), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.status", new ValorClausulaSQL(status, EnumSQLClausulaOperador.In), command, "and");
                UtilPersistencia.FiltraQuery($"pedidosItens.status", new ValorClausulaSQL(statusItem, EnumSQLClausulaOperador.In), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.tipo", new ValorClausulaSQL(types, EnumSQLClausulaOperador.In), command, "and");
                UtilPersistencia.FiltraQuery($"pedidos.fato", new ValorClausulaSQL(fatos, EnumSQLClausulaOperador.In), command, "and");

                // A null StatusItemCancelado counts as false. When false, only items with a positive
                // remaining quantity (ordered minus cancelled) are kept, so fully cancelled items
                // are dropped.
                if (!(parametros.StatusItemCancelado.HasValue && parametros.StatusItemCancelado.Value))
                {
                    command.CommandText += " and pedidosItens.QPedida - pedidosItens.QCancelada > 0 ";
                }

                // The same command instance is returned, now holding the full text.
                return command;
            }
            catch (Exception ex)
            {
                // Only the inner message is carried over, so the original exception type and stack
                // trace are lost.
                throw new Exception($"PedidoDAL - Erro ao montar ComissaoSimplificada.{Environment.NewLine}{ex.Message}");
            }
        }

        /// <summary>
        /// Returns one entry per order-item row, or an empty list if no row matches. It adds each
        /// item's commission to the Comissao of the matching entry in listaConfiguracoesVendedores
        /// without resetting it first, so calling it twice with the same list doubles the totals.
        /// </summary>
        public static List<ComissaoSimplificadaPedido> ComissaoSimplificada(ParametrosPesquisaComissaoSimplificadaPedidos parametros, List<ComissaoVendedorSimplificada> listaConfiguracoesVendedores)
        {
            List<ComissaoSimplificadaPedido> itensPedido = new List<ComissaoSimplificadaPedido>();

            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // The return value is ignored because the command is filled in place.
                        MontaCommandComissaoSimplificada(parametros, command);
                        // The connection is opened only after the command is built, so a failure
                        // while building never opens a connection.
                        connection.Open();

                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            if (dataReader != null)
                            {
                                while (dataReader.Read())
                                {
                                    var item = new ComissaoSimplificadaPedido();
                                    // The reader returns DBNull.Value for a SQL NULL, and
                                    // DBNull.ToString() gives an empty string. NULL text columns
                                    // therefore end up as "" through ToString, not through the ??
                                    // fallback.
                                    item.Numero = dataReader["Numero"]?.ToString().Trim() ?? "";
                                    item.Fato = dataReader["Fato"]?.ToString().Trim() ?? "";
                                    item.Operacao = dataReader["Operacao"]?.ToString().Trim() ?? "";
                                    item.Filial = dataReader["Filial"]?.ToString().Trim() ?? "";
                                    item.Tipo = dataReader["Tipo"]?.ToString().Trim() ?? "";
                                    item.TIC = dataReader["TIC"]?.ToString().Trim() ?? "";
                                    item.DataEmissao = Util.ConverteParaData(dataReader["DataEmissao"]?.ToString().Trim() ?? "");
                                    item.CPG = dataReader["CPG"]?.ToString().Trim() ?? "";
                                    item.CentroCusto = dataReader["CentroCusto"]?.ToString().Trim() ?? "";
                                    item.Status = dataReader["Status"]?.ToString().Trim() ?? "";
                                    item.Valor = Util.ConverteParaDecimal(dataReader["Valor"]?.ToString().Trim() ?? "");
                                    item.Desconto = Util.ConverteParaDecimal(dataReader["Desconto"]?.ToString().Trim() ?? "");
                                    // These two are passed as raw column objects, not trimmed
                                    // strings. Despesas is NULL when the order has no 'D' expense,
                                    // because SUM over zero rows is NULL. TaxaEntrega is NULL when
                                    // the order has no pedidosClifor row. In both cases the
                                    // conversion receives DBNull.Value.
                                    item.TaxaEntrega = Util.ConverteParaDecimal(dataReader["TaxaEntrega"]);
                                    item.Despesas = Util.ConverteParaDecimal(dataReader["Despesas"]);
                                    item.DestinatarioCodigo = dataReader["DestinatarioCodigo"]?.ToString().Trim() ?? "";
                                    item.DestinatarioNome = dataReader["DestinatarioNome"]?.ToString().Trim() ?? "";
                                    // This trimmed code is the key used to look up the seller
                                    // configuration further down.
                                    item.VendedorComprador = dataReader["VendedorComprador"]?.ToString().Trim() ?? "";
                                    item.VendedorCompradorNome = dataReader["VendedorCompradorNome"]?.ToString().Trim() ?? "";
                                    item.ItemProdutoCodigo = dataReader["ItemProdutoCodigo"]?.ToString().Trim() ?? "";
                                    item.ItemProdutoNatureza = dataReader["ItemProdutoNatureza"]?.ToString().Trim() ?? "";
                                    item.ItemOrdem = Util.ConverteParaInteiro(dataReader["ItemOrdem"]?.ToString().Trim() ?? "");
                                    item.ItemProdutoNome = dataReader["ItemProdutoNome"]?.ToString().Trim() ?? "";
                                    item.ItemUnidade = dataReader["ItemUnidade"]?.ToString().Trim() ?? "";
                                    item.ItemProporcao = Util.ConverteParaDecimal(dataReader["ItemProporcao"]?.ToString().Trim() ?? "");
                                    item.ItemSeq = dataReader["ItemSeq"]?.ToString().Trim() ?? "";
                                    item.ItemCFOP = dataReader["ItemCFOP"]?.ToString().Trim() ?? "";
                                    item.ItemDestinacao = dataReader["ItemDestinacao"]?.ToString().Trim() ?? "";
                                    item.ItemPropriedade = dataReader["ItemPropriedade"]?.ToString().Trim() ?? "";
                                    item.ItemVendedor = dataReader["ItemVendedor"]?.ToString().Trim() ?? "";
                                    item.ItemQuantidadePedida = Util.ConverteParaDecimal(dataReader["ItemQuantidadePedida"]?.ToString().Trim() ?? "");
                                    item.ItemQuantidadeFaturada = Util.ConverteParaDecimal(dataReader["ItemQuantidadeFaturada"]?.ToString().Trim() ?? "");
                                    item.ItemQuantidadeCancelada = Util.ConverteParaDecimal(dataReader["ItemQuantidadeCancelada"]?.ToString().Trim() ?? "");
                                    // The SQL computes this as qpedida minus qcancelada. For
                                    // example, 10 ordered and 4 cancelled gives 6.
                                    item.ItemQuantidadeCalculada = Util.ConverteParaDecimal(dataReader["ItemQuantidadeCalculada"]?.ToString().Trim() ?? "");
                                    item.ItemPrecoUnitario = Util.ConverteParaDecimal(dataReader["ItemPrecoUnitario"]?.ToString().Trim() ?? "");
                                    item.ItemValor = Util.ConverteParaDecimal(dataReader["ItemValor"]?.ToString().Trim() ?? "");
                                    item.ItemDesconto = Util.ConverteParaDecimal(dataReader["ItemDesconto"]?.ToString().Trim() ?? "");
                                    item.ItemDescontoPercentual = Util.ConverteParaDecimal(dataReader["ItemDescontoPercentual"]?.ToString().Trim() ?? "");
                                    // This is NULL, read as "", when the item has no tax rows
                                    // flagged '+'.
                                    item.ItemImposto = Util.ConverteParaDecimal(dataReader["ItemImposto"]?.ToString().Trim() ?? "");
                                    // This holds a single space for fatos other than SAI and SIN,
                                    // or when no linked order exists. Trim turns that space into
                                    // "".
                                    item.PedidoAssociado = dataReader["PedidoAssociado"]?.ToString().Trim() ?? "";

                                    // The match is an exact, case-sensitive string comparison
                                    // against the trimmed code. If the list holds the same code
                                    // more than once, only the first entry supplies the percentage
                                    // and receives the total.
                                    var configuracaoVendedor = listaConfiguracoesVendedores.FirstOrDefault(x => x.Codigo == item.VendedorComprador);
                                    // A seller with no configuration gets 0 percent, but the item
                                    // is still added to the result.
                                    decimal porcentagemComissao = (configuracaoVendedor?.Porcentagem) ?? 0;
                                    // The commission base starts at the item value and is then
                                    // adjusted by the two switches below.
                                    decimal totalParaComissao = item.ItemValor;

                                    // Taxes are added back unless SubtrairImpostos is set, and
                                    // only when they are positive. Take ItemValor 100, ItemImposto
                                    // 10 and ItemDesconto 5 with SubtrairImpostos false and
                                    // SomarDescontos true. The base becomes 100 + 10 + 5 = 115,
                                    // and 115 goes to CalculaPorcentagem with the seller's
                                    // percentage.
                                    if (!parametros.SubtrairImpostos && item.ItemImposto > 0)
                                        totalParaComissao += item.ItemImposto;
                                    // When SomarDescontos is set, the item discount is added to
                                    // the base.
                                    if (parametros.SomarDescontos)
                                        totalParaComissao += item.ItemDesconto;

                                    item.ComissaoPercentual = porcentagemComissao;
                                    item.ComissaoValor = Util.CalculaPorcentagem(totalParaComissao, porcentagemComissao);
                                    // This changes the caller's configuration object, so after the
                                    // loop each seller's Comissao holds the sum over all of its
                                    // rows.
                                    if (configuracaoVendedor != null)
                                        configuracaoVendedor.Comissao += item.ComissaoValor;
                                    // Order-level values such as Valor and Despesas repeat on
                                    // every item row of the same order.
                                    itensPedido.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one while building the command, is rethrown as a general
                // Exception carrying only the message text. The original stack trace is not kept.
                throw new Exception($"PedidoDAL - Erro ao executar ComissaoSimplificada.{Environment.NewLine}{ex.Message}");
            }

            // The list is returned after the reader, command and connection have been disposed by
            // their using blocks.
            return itensPedido;
        }
        #endregion
    }
}
