/*
 * Reads order listings from SQL Server into flat row objects, one for a printable listing and one
 * for a grid. ListagemGrid calls MontaCommandListagemGrid. That method takes the fixed text from
 * QueryListagemGrid, adds one filter per search parameter, and hands the command back.
 * ListagemGrid then opens the connection, executes the command and maps each row. Listagem follows
 * the same steps but builds its command with MontaCommandLS and reads a wider set of item,
 * quantity and tax columns. The two methods share no state apart from the configured connection
 * string, and both rethrow any failure as a new Exception with their own message prefix.
 */
using Persistencia.Base;
using Modelo.Cadastro;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System;
using Modelo._Util.Enums;
using Modelo.Pesquisa;
using Persistencia._Util;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : PersistenciaBase<Pedido>
    {
        /// <summary>
        /// Returns one PedidoListagemImpressao per result row, in the order the reader yields them,
        /// and an empty list when nothing matches. The command text and filters come from
        /// MontaCommandLS, so every column name read below must appear in that command's result
        /// set. SqlDataReader's name indexer throws IndexOutOfRangeException for an unknown column,
        /// and that exception ends up in the catch below.
        /// </summary>
        public static List<PedidoListagemImpressao> Listagem(ParametrosPesquisaPedidoLS parametros)
        {

            // Created before the try so it can be returned after the using blocks close. If any
            // row fails, the exception abandons the rows already gathered.
            List<PedidoListagemImpressao> lista = new List<PedidoListagemImpressao>();
            try
            {
                // Each call gets a new connection from the configured connection string. The
                // nested using blocks dispose the reader, the command and the connection in
                // reverse order, even when mapping throws.
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // The command is filled before the connection opens, so a failure while
                        // building it never opens a connection.
                        MontaCommandLS(parametros, command);
                        conn.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader is not null)
                            {
                                while (reader.Read())
                                {
                                    PedidoListagemImpressao item = new PedidoListagemImpressao();
                                    // SQL NULL arrives as DBNull.Value, not a C# null, and
                                    // DBNull.ToString() gives an empty string, so a null column
                                    // becomes "" here. Trim strips padding from fixed-width
                                    // values, e.g. a stored 'SAI' followed by trailing spaces
                                    // becomes 'SAI'.
                                    item.Numero = reader["Numero"]?.ToString().Trim() ?? "";
                                    item.Fato = reader["Fato"]?.ToString().Trim() ?? "";
                                    item.Operacao = reader["Operacao"]?.ToString().Trim() ?? "";
                                    item.Filial = reader["Filial"]?.ToString().Trim() ?? "";
                                    item.Tipo = reader["Tipo"]?.ToString().Trim() ?? "";
                                    item.TIC = reader["TIC"]?.ToString().Trim() ?? "";
                                    // Dates are passed to the converter as trimmed text, so the
                                    // parse follows the string form the provider produces for the
                                    // column's type.
                                    item.DataEmissao = Util.ConverteParaData(reader["DataEmissao"]?.ToString().Trim() ?? "");
                                    item.CPG = reader["CPG"]?.ToString().Trim() ?? "";
                                    item.CentroCusto = reader["CentroCusto"]?.ToString().Trim() ?? "";
                                    item.Status = reader["Status"]?.ToString().Trim() ?? "";
                                    // Decimals are likewise converted from trimmed text, so a NULL
                                    // Valor reaches the converter as "".
                                    item.Valor = Util.ConverteParaDecimal(reader["Valor"]?.ToString().Trim() ?? "");
                                    item.Desconto = Util.ConverteParaDecimal(reader["Desconto"]?.ToString().Trim() ?? "");
                                    // Unlike the neighbouring columns, TaxaEntrega and Despesas
                                    // pass the raw reader value, DBNull included, to the
                                    // object-taking overload of ConverteParaDecimal instead of
                                    // going through text.
                                    item.TaxaEntrega = Util.ConverteParaDecimal(reader["TaxaEntrega"]);
                                    item.Despesas = Util.ConverteParaDecimal(reader["Despesas"]);
                                    item.DestinatarioCodigo = reader["DestinatarioCodigo"]?.ToString().Trim() ?? "";
                                    item.DestinatarioNome = reader["DestinatarioNome"]?.ToString().Trim() ?? "";
                                    item.VendedorComprador = reader["VendedorComprador"]?.ToString().Trim() ?? "";
                                    item.VendedorCompradorNome = reader["VendedorCompradorNome"]?.ToString().Trim() ?? "";
                                    item.ItemProdutoCodigo = reader["ItemProdutoCodigo"]?.ToString().Trim() ?? "";
                                    item.ItemProdutoNatureza = reader["ItemProdutoNatureza"]?.ToString().Trim() ?? "";
                                    // ItemOrdem is the only integer column, and it is parsed from
                                    // trimmed text the same way as the decimals.
                                    item.ItemOrdem = Util.ConverteParaInteiro(reader["ItemOrdem"]?.ToString().Trim() ?? "");
                                    item.ItemProdutoNome = reader["ItemProdutoNome"]?.ToString().Trim() ?? "";
                                    item.ItemUnidade = reader["ItemUnidade"]?.ToString().Trim() ?? "";
                                    item.ItemProporcao = Util.ConverteParaDecimal(reader["ItemProporcao"]?.ToString().Trim() ?? "");
                                    item.ItemSeq = reader["ItemSeq"]?.ToString().Trim() ?? "";
                                    item.ItemCFOP = reader["ItemCFOP"]?.ToString().Trim() ?? "";
                                    item.ItemDestinacao = reader["ItemDestinacao"]?.ToString().Trim() ?? "";
                                    item.ItemPropriedade = reader["ItemPropriedade"]?.ToString().Trim() ?? "";
                                    item.ItemVendedor = reader["ItemVendedor"]?.ToString().Trim() ?? "";
                                    item.ItemQuantidadePedida = Util.ConverteParaDecimal(reader["ItemQuantidadePedida"]?.ToString().Trim() ?? "");
                                    item.ItemQuantidadeExpedida = Util.ConverteParaDecimal(reader["ItemQuantidadeExpedida"]?.ToString().Trim() ?? "");
                                    item.ItemQuantidadeFaturada = Util.ConverteParaDecimal(reader["ItemQuantidadeFaturada"]?.ToString().Trim() ?? "");
                                    item.ItemQuantidadeCancelada = Util.ConverteParaDecimal(reader["ItemQuantidadeCancelada"]?.ToString().Trim() ?? "");
                                    item.ItemPrecoUnitario = Util.ConverteParaDecimal(reader["ItemPrecoUnitario"]?.ToString().Trim() ?? "");
                                    item.ItemValor = Util.ConverteParaDecimal(reader["ItemValor"]?.ToString().Trim() ?? "");
                                    item.ItemDesconto = Util.ConverteParaDecimal(reader["ItemDesconto"]?.ToString().Trim() ?? "");
                                    item.ItemDataPrev = Util.ConverteParaData(reader["ItemDataPrev"]?.ToString().Trim() ?? "");
                                    // Each tax is a separate column for the item on this row. A
                                    // tax with no value for the item arrives as DBNull and
                                    // therefore reaches the converter as "".
                                    item.COFINS = Util.ConverteParaDecimal(reader["COFINS"]?.ToString().Trim() ?? "");
                                    item.ICMS = Util.ConverteParaDecimal(reader["ICMS"]?.ToString().Trim() ?? "");
                                    item.II = Util.ConverteParaDecimal(reader["II"]?.ToString().Trim() ?? "");
                                    item.IPI = Util.ConverteParaDecimal(reader["IPI"]?.ToString().Trim() ?? "");
                                    item.PIS = Util.ConverteParaDecimal(reader["PIS"]?.ToString().Trim() ?? "");
                                    // In QueryListagemGrid, the VALOR_IMP alias is the sum of the
                                    // item's tax values whose flagsomanota is '+', so it need not
                                    // equal the sum of the five tax columns read above.
                                    item.VALOR_IMP = Util.ConverteParaDecimal(reader["VALOR_IMP"]?.ToString().Trim() ?? "");
                                    // When the value is a single space, as QueryListagemGrid
                                    // produces for no associated order, Trim turns it into "".
                                    item.PedidoAssociado = reader["PedidoAssociado"]?.ToString().Trim() ?? "";
                                    lista.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure from building, opening, executing or mapping is rethrown as a
                // plain Exception whose message is this prefix, a newline and the original
                // message. Callers can tell the source from the prefix, but they get no
                // InnerException and not the original exception type.
                throw new Exception("PedidoDAL - Erro ao executar LS." + Environment.NewLine + ex.Message);
            }
            // Reached only when everything succeeded. An empty list means the query returned no
            // rows.
            return lista;
        }

        /// <summary>
        /// Returns the fixed base text for the grid, before DISTINCT one row per order item, joined
        /// with counterparty, cost centre, transfer, branch, internal-order, releasing-user and
        /// seller tables. The inner join with pedidosItens drops orders that have no items, and
        /// every other join is LEFT, so a missing related row yields NULL columns. Each
        /// (ReadUncommitted) hint reads without shared locks, so results may include uncommitted
        /// changes. The text ends in WHERE 1 = 1 so that MontaCommandListagemGrid can append every
        /// filter with "and".
        /// </summary>
        public static string QueryListagemGrid()
        {
            // SET DATEFORMAT ymd makes the batch read date strings as year-month-day, whatever the
            // login's language. DISTINCT compares all selected columns, including the per-item tax
            // and PedidoAssociado subqueries, so an order with several items yields one row per
            // distinct set of item values. The CASE columns choose the counterparty by fato pair:
            // SAI/ENT use pedidosClifor and cliFor, SIN/EIN the cost centre, STF/ETF the transfer
            // branch, and any other fato gives NULL. Each single-value tax subquery must find at
            // most one row per item and tax, or SQL Server raises an error.
            string query = "SET DATEFORMAT ymd;" + Environment.NewLine + Environment.NewLine +

                            "SELECT distinct" + Environment.NewLine +
                            "       pedidos.numero Numero," + Environment.NewLine +
                            "       pedidos.fato Fato," + Environment.NewLine +
                            "       pedidos.operacao Operacao," + Environment.NewLine +
                            "       pedidos.filial Filial," + Environment.NewLine +
                            "       pedidos.tipo Tipo," + Environment.NewLine +
                            "       pedidos.TIC TIC," + Environment.NewLine +
                            "       pedidos.Data DataEmissao," + Environment.NewLine +
                            "       pedidos.cpg CPG," + Environment.NewLine +
                            "       ccustos.codigo CentroCusto," + Environment.NewLine +
                            "       pedidos.status Status," + Environment.NewLine +
                            "       pedidos.valor Valor," + Environment.NewLine +
                            "       pedidos.desconto Desconto," + Environment.NewLine +
                            "       pedidosClifor.taxaEntrega TaxaEntrega," + Environment.NewLine +
                            "       CASE" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SAI'," + Environment.NewLine +
                            "                                 'ENT') THEN pedidosClifor.clifor" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SIN'," + Environment.NewLine +
                            "                                 'EIN') THEN pedidos.ccusto" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('STF'," + Environment.NewLine +
                            "                                 'ETF') THEN pedidosTransferencias.filial" + Environment.NewLine +
                            "       END AS DestinatarioCodigo," + Environment.NewLine +
                            "       CASE" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SAI'," + Environment.NewLine +
                            "                                 'ENT') THEN cliFor.nome" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SIN'," + Environment.NewLine +
                            "                                 'EIN') THEN ccustos.nome" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('STF'," + Environment.NewLine +
                            "                                 'ETF') THEN Cast(FiliaisTR.nome AS CHAR(40))" + Environment.NewLine +
                            "       END AS DestinatarioNome," + Environment.NewLine +
                            "       CASE" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SAI'," + Environment.NewLine +
                            "                                 'ENT') THEN pedidosClifor.vendedor" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SIN'," + Environment.NewLine +
                            "                                 'EIN') THEN usuarios.codigo" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('STF'," + Environment.NewLine +
                            "                                 'ETF') THEN usuarios.codigo" + Environment.NewLine +
                            "       END AS VendedorComprador," + Environment.NewLine +
                            "       CASE" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SAI'," + Environment.NewLine +
                            "                                 'ENT') THEN vendedores.nome" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('SIN'," + Environment.NewLine +
                            "                                 'EIN') THEN usuarios.nome" + Environment.NewLine +
                            "           WHEN pedidos.fato IN ('STF'," + Environment.NewLine +
                            "                                 'ETF') THEN usuarios.nome" + Environment.NewLine +
                            "       END AS VendedorCompradorNome," + Environment.NewLine + Environment.NewLine +

                            "  (SELECT SUM(valor)" + Environment.NewLine +
                            "   FROM pedidosDespesas (ReadUncommitted)" + Environment.NewLine +
                            "   WHERE pedidosDespesas.Pedido = pedidos.Numero" + Environment.NewLine +
                            "     AND FlagDentroFora = 'D') AS Despesas," + Environment.NewLine + Environment.NewLine +

                            "  (SELECT valor" + Environment.NewLine +
                            "   FROM pedidosimpostos (ReadUncommitted)" + Environment.NewLine +
                            "   WHERE pedidosimpostos.item = pedidositens.seq" + Environment.NewLine +
                            "     AND pedidosimpostos.imposto = 'COFINS') AS COFINS," + Environment.NewLine + Environment.NewLine +

                            "  (SELECT valor" + Environment.NewLine +
                            "   FROM pedidosimpostos (ReadUncommitted)" + Environment.NewLine +
                            "   WHERE pedidosimpostos.item = pedidositens.seq" + Environment.NewLine +
                            "     AND pedidosimpostos.imposto = 'ICMS') AS ICMS," + Environment.NewLine + Environment.NewLine +

                            "  (SELECT valor" + Environment.NewLine +
                            "   FROM pedidosimpostos (ReadUncommitted)" + Environment.NewLine +
                            "   WHERE pedidosimpostos.item = pedidositens.seq" + Environment.NewLine +
                            "     AND pedidosimpostos.imposto = 'II') AS II," + Environment.NewLine + Environment.NewLine +

                            "  (SELECT valor" + Environment.NewLine +
                            "   FROM pedidosimpostos (ReadUncommitted)" + Environment.NewLine +
                            "   WHERE pedidosimpostos.item = pedidositens.seq" + Environment.NewLine +
                            "     AND pedidosimpostos.imposto = 'IPI') AS IPI," + Environment.NewLine + Environment.NewLine +

                            "  (SELECT valor" + Environment.NewLine +
                            "   FROM pedidosimpostos (ReadUncommitted)" + Environment.NewLine +
                            "   WHERE pedidosimpostos.item = pedidositens.seq" + Environment.NewLine +
                            "     AND pedidosimpostos.imposto = 'PIS') AS PIS," + Environment.NewLine + Environment.NewLine +

                            "  (SELECT Sum(valor)" + Environment.NewLine +
                            "   FROM pedidosimpostos (ReadUncommitted)" + Environment.NewLine +
                            "   WHERE pedidosimpostos.item = pedidositens.seq" + Environment.NewLine +
                            "     AND pedidosimpostos.flagsomanota = '+') AS VALOR_IMP," + Environment.NewLine +
                            "       CASE" + Environment.NewLine +
                            "           WHEN pedidos.fato = 'SAI' THEN COALESCE(" + Environment.NewLine +
                            "                                                     (SELECT ped.numero" + Environment.NewLine +
                            "                                                      FROM pedidos ped (ReadUncommitted)" + Environment.NewLine +
                            "                                                      INNER JOIN pedidosinternos pin (ReadUncommitted) ON pin.pedido = ped.numero" + Environment.NewLine +
                            "                                                      WHERE pin.pedidoSC = pedidositens.seq), ' ')" + Environment.NewLine +
                            "           WHEN pedidos.fato = 'SIN' THEN COALESCE(" + Environment.NewLine +
                            "                                                     (SELECT ped.numero" + Environment.NewLine +
                            "                                                      FROM pedidos ped (ReadUncommitted)" + Environment.NewLine +
                            "                                                      INNER JOIN pedidositens pit ON pit.pedido = ped.numero" + Environment.NewLine +
                            "                                                      WHERE pit.seq = pedidosinternos.pedidoSC), ' ')" + Environment.NewLine +
                            "           ELSE ' '" + Environment.NewLine +
                            "       END AS PedidoAssociado" + Environment.NewLine +
                            "FROM (pedidos (ReadUncommitted)" + Environment.NewLine +
                            "      INNER JOIN pedidosItens (ReadUncommitted)ON pedidosItens.pedido = pedidos.numero)" + Environment.NewLine +
                            "LEFT JOIN pedidosClifor (ReadUncommitted) ON pedidosClifor.pedido = pedidos.numero" + Environment.NewLine +
                            "LEFT JOIN cliFor (ReadUncommitted) ON cliFor.codigo = pedidosClifor.cliFor" + Environment.NewLine +
                            "LEFT JOIN ccustos (ReadUncommitted) Ccustospr ON Ccustospr.codigo = pedidos.ccusto" + Environment.NewLine +
                            "LEFT JOIN pedidosTransferencias (ReadUncommitted) ON pedidosTransferencias.pedido = pedidos.numero" + Environment.NewLine +
                            "LEFT JOIN filiais (ReadUncommitted) ON filiais.codigo = pedidos.filial" + Environment.NewLine +
                            "LEFT JOIN filiais (ReadUncommitted) FiliaisTR ON FiliaisTr.codigo = pedidosTransferencias.filial" + Environment.NewLine +
                            "LEFT JOIN pedidosinternos (ReadUncommitted) ON pedidosinternos.pedido = pedidos.numero" + Environment.NewLine +
                            "LEFT JOIN ccustos (ReadUncommitted) ON ccustos.codigo = pedidos.ccusto" + Environment.NewLine +
                            "LEFT JOIN usuarios (ReadUncommitted) ON usuarios.codigo = pedidos.liberacaoUsuario" + Environment.NewLine +
                            "LEFT JOIN vendedores (ReadUncommitted) ON vendedores.codigo = pedidosClifor.vendedor" + Environment.NewLine +
                            "WHERE 1 = 1";

            // For a SAI item, PedidoAssociado is the order whose pedidosinternos.pedidoSC equals
            // the item's seq. For SIN, it is the order owning the item whose seq equals this
            // order's pedidoSC. Otherwise, or when nothing matches, it is a single space. Despesas
            // sums only expenses with FlagDentroFora 'D' and is NULL when there are none.
            return query;
        }

        /// <summary>
        /// Fills the given command with the grid query and its filters, then returns that same
        /// instance. Each group of boolean parameters becomes a list of codes filtered with IN, and
        /// only a flag equal to true adds its code. Example: with StatusAberto and StatusFechado
        /// true and StatusCancelado false, statuss is ["A", "F"] and goes to FiltraQuery on
        /// pedidos.status with the In operator.
        /// </summary>
        public static SqlCommand MontaCommandListagemGrid(ParametrosPesquisaPedidoLS parametros, SqlCommand command)
        {
            // Any failure while building the command is thrown, so a partly filtered command
            // text is never executed.
            try
            {
                // DestinacaoIndustrializacao maps to I, DestinacaoConsumo to C and
                // DestinacaoRevenda to R. Letters repeat across groups, C being a destination, a
                // status and a tipo, so each list must go only to its own column.
                List<string> destinacoes = new List<string>();
                if (parametros.DestinacaoIndustrializacao == true) destinacoes.Add("I");
                if (parametros.DestinacaoConsumo == true) destinacoes.Add("C");
                if (parametros.DestinacaoRevenda == true) destinacoes.Add("R");

                List<string> statuss = new List<string>();
                if (parametros.StatusAberto == true) statuss.Add("A");
                if (parametros.StatusCancelado == true) statuss.Add("C");
                if (parametros.StatusFechado == true) statuss.Add("F");

                List<string> statusitens = new List<string>();
                if (parametros.StatusItemAberto == true) statusitens.Add("A");
                if (parametros.StatusItemCancelado == true) statusitens.Add("C");
                if (parametros.StatusItemFechado == true) statusitens.Add("F");

                // TipoBackOrder maps to B, TipoColeta to C and TipoNormal to N, and these codes
                // are matched against pedidos.tipo.
                List<string> tipos = new List<string>();
                if (parametros.TipoBackOrder == true) tipos.Add("B");
                if (parametros.TipoColeta == true) tipos.Add("C");
                if (parametros.TipoNormal == true) tipos.Add("N");

                // The fato codes here must match the literals that the query's CASE columns test.
                // A fato outside the six pairs would still be listed but with NULL counterparty
                // and seller columns.
                List<string> fatos = new List<string>();
                if (parametros.FatoSAI == true) fatos.Add("SAI");
                if (parametros.FatoSIN == true) fatos.Add("SIN");
                if (parametros.FatoSTF == true) fatos.Add("STF");
                if (parametros.FatoENT == true) fatos.Add("ENT");
                if (parametros.FatoEIN == true) fatos.Add("EIN");
                if (parametros.FatoETF == true) fatos.Add("ETF");

                // The base text is assigned first, so each FiltraQuery call below receives this
                // command with the text ending in WHERE 1 = 1 and "and" as its connector. Setting
                // CommandText after them would overwrite the text they were given.
                command.CommandText = QueryListagemGrid();
                // Single-value filters wrap each parameter in ValorClausulaSQL with its default
                // operator. Each column name is qualified by a table or alias from the base query,
                // e.g. pedidosClifor.cliFor rather than cliFor, so it stays unambiguous across the
                // joins.
                UtilPersistencia.FiltraQuery("pedidos.data", new ValorClausulaSQL(parametros.DataEmissao), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.dataPrevEntrega", new ValorClausulaSQL(parametros.DataEntrega), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.liberacaoData", new ValorClausulaSQL(parametros.DataLiberacao), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.cCusto", new ValorClausulaSQL(parametros.CentroCusto), command, "and");
                UtilPersistencia.FiltraQuery("pedidosClifor.cliFor", new ValorClausulaSQL(parametros.CliFor), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.cpg", new ValorClausulaSQL(parametros.CPG), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.filial", new ValorClausulaSQL(parametros.Filial), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.natureza", new ValorClausulaSQL(parametros.Natureza), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.liberacaoUsuario", new ValorClausulaSQL(parametros.Operador), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.numero", new ValorClausulaSQL(parametros.Pedido), command, "and");
                UtilPersistencia.FiltraQuery("pedidosItens.produto", new ValorClausulaSQL(parametros.Produto), command, "and");
                UtilPersistencia.FiltraQuery("clifor.territorio", new ValorClausulaSQL(parametros.Territorio), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.tic", new ValorClausulaSQL(parametros.Tic), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.Origem", new ValorClausulaSQL(parametros.Origem), command, "and");
                UtilPersistencia.FiltraQuery("pedidosClifor.vendedor", new ValorClausulaSQL(parametros.VendedorComprador), command, "and");
                // List filters pass the code lists built above with EnumSQLClausulaOperador.In,
                // one call per column.
                UtilPersistencia.FiltraQuery("pedidos.destinacao", new ValorClausulaSQL(destinacoes, EnumSQLClausulaOperador.In), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.status", new ValorClausulaSQL(statuss, EnumSQLClausulaOperador.In), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.tipo", new ValorClausulaSQL(tipos, EnumSQLClausulaOperador.In), command, "and");
                UtilPersistencia.FiltraQuery("pedidos.fato", new ValorClausulaSQL(fatos, EnumSQLClausulaOperador.In), command, "and");


                // Returns the same command that was passed in, now holding the text and filters.
                return command;

            }
            catch (Exception ex)
            {

                // The try covers only building the command, so this prefix marks failures in
                // assembling the query text and filters, not in running it.
                throw new Exception("PedidoDAL - Erro ao montar Listagem para Grid." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Runs the command built by MontaCommandListagemGrid and maps only the order-level columns
        /// into PedidoListagemGrid. The query's per-item tax and PedidoAssociado columns are not
        /// read here, but they still take part in DISTINCT and so can repeat an order.
        /// </summary>
        public static List<PedidoListagemGrid> ListagemGrid(ParametrosPesquisaPedidoLS parametros)
        {

            List<PedidoListagemGrid> lista = new List<PedidoListagemGrid>();
            try
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // Building throws when it fails, so the return value needs no check.
                        MontaCommandListagemGrid(parametros, command);
                        conn.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader is not null)
                            {
                                while (reader.Read())
                                {
                                    PedidoListagemGrid item = new PedidoListagemGrid();
                                    // Text columns pass the raw value, DBNull included, to
                                    // ConverteParaString, while dates and decimals below keep the
                                    // trimmed-text path used in Listagem.
                                    item.Numero = Util.ConverteParaString(reader["Numero"]);
                                    item.Fato = Util.ConverteParaString(reader["Fato"]);
                                    item.Operacao = Util.ConverteParaString(reader["Operacao"]);
                                    item.Filial = Util.ConverteParaString(reader["Filial"]);
                                    item.Tipo = Util.ConverteParaString(reader["Tipo"]);
                                    item.TIC = Util.ConverteParaString(reader["TIC"]);
                                    item.DataEmissao = Util.ConverteParaData(reader["DataEmissao"]?.ToString().Trim() ?? "");
                                    item.CPG = Util.ConverteParaString(reader["CPG"]);
                                    item.CentroCusto = Util.ConverteParaString(reader["CentroCusto"]);
                                    item.Status = Util.ConverteParaString(reader["Status"]);
                                    item.Valor = Util.ConverteParaDecimal(reader["Valor"]?.ToString().Trim() ?? "");
                                    item.Desconto = Util.ConverteParaDecimal(reader["Desconto"]?.ToString().Trim() ?? "");
                                    // TaxaEntrega comes from the LEFT-joined pedidosClifor and
                                    // Despesas from a SUM subquery, so either can be NULL, e.g.
                                    // for an order with no pedidosClifor row or no 'D' expenses.
                                    // The raw value goes to the object-taking overload.
                                    item.TaxaEntrega = Util.ConverteParaDecimal(reader["TaxaEntrega"]);
                                    item.Despesas = Util.ConverteParaDecimal(reader["Despesas"]);
                                    item.DestinatarioCodigo = Util.ConverteParaString(reader["DestinatarioCodigo"]);
                                    item.DestinatarioNome = Util.ConverteParaString(reader["DestinatarioNome"]);
                                    // The query alias VendedorComprador feeds the property
                                    // VendedorCompradorCodigo. Reader keys must match the aliases
                                    // in QueryListagemGrid exactly, and renaming only one side
                                    // makes the indexer throw.
                                    item.VendedorCompradorCodigo = Util.ConverteParaString(reader["VendedorComprador"]);
                                    item.VendedorCompradorNome = Util.ConverteParaString(reader["VendedorCompradorNome"]);
                                    lista.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This also catches the exception already wrapped by MontaCommandListagemGrid, so
                // a building failure surfaces with both prefixes in its message.
                throw new Exception("PedidoDAL - Erro ao executar Listagem para Grid." + Environment.NewLine + ex.Message);
            }
            // An empty list means no row matched the filters.
            return lista;
        }
    }
}
