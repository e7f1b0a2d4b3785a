/*
 * Builds and runs the query for a printable listing of movement notes. MontaQueryLS turns a
 * ParametrosPesquisaMVLS selection into one SQL Server statement and writes it into a command.
 * LoadPrintListing runs that command and maps each row to an MVListagemImpressao. The result has
 * one row per note item per joined tax row, so one note spans several consecutive rows. The fact
 * flags in the selection decide which counterpart tables are joined, which Codigo/Nome CASE
 * branches exist and which CliFor and fact filters apply.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia._Util;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        #region LoadPrintListing
        /// <summary>
        /// Returns the rows in query order, or an empty list when nothing matches. The connection
        /// is opened only after MontaQueryLS has filled the command, since building the text needs
        /// no open connection. The using blocks dispose the reader, command and connection even
        /// when mapping throws.
        /// </summary>
        public static List<MVListagemImpressao> LoadPrintListing(ParametrosPesquisaMVLS selecao)
        {
            List<MVListagemImpressao> retorno = new List<MVListagemImpressao>();
            try
            {
                using (var conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var comm = conn.CreateCommand())
                    {
                        MontaQueryLS(selecao, comm);
                        conn.Open();
                        // Gives the query up to 220 seconds instead of the SqlCommand default of
                        // 30. It must be set before ExecuteReader, which is when the timeout is
                        // used.
                        comm.CommandTimeout = 220;
                        using (SqlDataReader drd = comm.ExecuteReader())
                        {
                            if (drd is not null)
                            {
                                while (drd.Read())
                                {
                                    MVListagemImpressao item = new();

                                    // A SQL NULL arrives as DBNull.Value, whose ToString returns
                                    // an empty string, so NULL and blank text columns both end up
                                    // as "". Every column name read here must match an alias in
                                    // the SELECT built by MontaQueryLS, or the reader's indexer
                                    // throws for the unknown name.
                                    item.Seq = drd["Seq"]?.ToString().Trim() ?? "";
                                    item.Fato = drd["Fato"]?.ToString().Trim() ?? "";
                                    item.Operacao = drd["Operacao"]?.ToString().Trim() ?? "";
                                    item.Serie = drd["Serie"]?.ToString().Trim() ?? "";
                                    item.Numero = drd["Numero"]?.ToString().Trim() ?? "";
                                    // Dates are turned into trimmed text before
                                    // Util.ConverteParaData sees them, so a NULL date reaches it
                                    // as "".
                                    item.DattaEmissao = Util.ConverteParaData(drd["DattaEmissao"]?.ToString().Trim() ?? "");
                                    item.Cpg = drd["Cpg"]?.ToString().Trim() ?? "";
                                    item.DattaSaida = Util.ConverteParaData(drd["DattaSaida"]?.ToString().Trim() ?? "");
                                    item.Estatus = drd["Estatus"]?.ToString().Trim() ?? "";
                                    item.ComissaoPerc = drd["ComissaoPerc"]?.ToString().Trim() ?? "";
                                    // Numeric columns reach Util.ConverteParaDecimal as raw
                                    // objects, DBNull.Value included.
                                    item.Valor = Util.ConverteParaDecimal(drd["Valor"]);
                                    item.VrMercadoria = Util.ConverteParaDecimal(drd["VrMercadoria"]);
                                    item.VrServico = Util.ConverteParaDecimal(drd["VrServico"]);
                                    item.Destinacao = drd["Destinacao"]?.ToString().Trim() ?? "";
                                    item.TipoNota = drd["TipoNota"]?.ToString().Trim() ?? "";
                                    item.Tic = drd["Tic"]?.ToString().Trim() ?? "";
                                    item.Observacao = drd["Observacao"]?.ToString().Trim() ?? "";
                                    item.Natureza = drd["Natureza"]?.ToString().Trim() ?? "";
                                    item.Razao = Util.ConverteParaDecimal(drd["Razao"]);
                                    item.Deducoes = Util.ConverteParaDecimal(drd["Deducoes"]);
                                    item.DespesaDentro = Util.ConverteParaDecimal(drd["DespesaDentro"]);
                                    item.DespesaFora = Util.ConverteParaDecimal(drd["DespesaFora"]);
                                    item.DescontoCalc = Util.ConverteParaDecimal(drd["DescontoCalc"]);
                                    item.FilialNome = drd["FilialNome"]?.ToString().Trim() ?? "";
                                    item.FilialCodigo = drd["FilialCodigo"]?.ToString().Trim() ?? "";
                                    item.Codigo = drd["Codigo"]?.ToString().Trim() ?? "";
                                    item.Nome = drd["Nome"]?.ToString().Trim() ?? "";
                                    item.VendComp = drd["VendComp"]?.ToString().Trim() ?? "";
                                    // The Lotes alias holds the lot summary built by the lotes
                                    // subquery, for example " L1 (2.00); L2 (3.50)". It is '' when
                                    // the item has no MVLotes rows with VaiParaNFe = 'S'.
                                    item.ItemLotes = Util.ConverteParaString(drd["Lotes"]);
                                    // In the query, ItemAlternativo and ItemSeqProduto are both
                                    // taken from mvitens.produto, so they carry the same value.
                                    item.ItemAlternativo = drd["ItemAlternativo"]?.ToString().Trim() ?? "";
                                    item.ItemNome = drd["ItemNome"]?.ToString().Trim() ?? "";
                                    item.ItemUnidade = drd["ItemUnidade"]?.ToString().Trim() ?? "";
                                    item.ItemProporcao = Util.ConverteParaDecimal(drd["ItemProporcao"]);
                                    item.ItemQuantidade = Util.ConverteParaDecimal(drd["ItemQuantidade"]);
                                    item.ItemQuantidadeReal = Util.ConverteParaDecimal(drd["ItemQuantidadeReal"]);
                                    item.ItemPrecoUnitario = Util.ConverteParaDecimal(drd["ItemPrecoUnitario"]);
                                    item.ItemValor = Util.ConverteParaDecimal(drd["ItemValor"]);
                                    item.ItemDescontoValor = Util.ConverteParaDecimal(drd["ItemDescontoValor"]);
                                    item.ItemSeqProduto = drd["ItemSeqProduto"]?.ToString().Trim() ?? "";
                                    item.ItemTipo = drd["ItemTipo"]?.ToString().Trim() ?? "";
                                    item.PedidoCodigo = drd["PedidoCodigo"]?.ToString().Trim() ?? "";
                                    item.ItemCfop = drd["ItemCfop"]?.ToString().Trim() ?? "";
                                    item.ItemDestinacao = drd["ItemDestinacao"]?.ToString().Trim() ?? "";
                                    item.ItemPropriedade = drd["ItemPropriedade"]?.ToString().Trim() ?? "";
                                    item.ItemVendedor = drd["ItemVendedor"]?.ToString().Trim() ?? "";
                                    // Because mvimpostos is left-joined per item, each row carries
                                    // at most one tax: Imposto names it and ImpostoValor holds its
                                    // amount. An item with no tax rows still yields one row, where
                                    // Imposto reads as "" and ImpostoValor is whatever the decimal
                                    // conversion makes of DBNull.
                                    item.ImpostoValor = Util.ConverteParaDecimal(drd["ImpostoValor"]);
                                    item.Imposto = drd["Imposto"]?.ToString().Trim() ?? "";
                                    item.FlagSomaNota = drd["FlagSomaNota"]?.ToString().Trim() ?? "";
                                    item.Item = Util.ConverteParaDecimal(drd["Item"]);
                                    // Only the total whose tax name equals Imposto exactly (C#
                                    // string == is ordinal and case-sensitive) receives
                                    // ImpostoValor; the others have 0 added. For example, Imposto
                                    // "ICMS" with ImpostoValor 12.50 adds 12.50 to TotalICMS and 0
                                    // to TotalICMR, TotalIPI, TotalISS, TotalCOFINS and TotalPIS.
                                    // A name outside these six, or "", adds nothing anywhere.
                                    item.TotalICMR += "ICMR" == item.Imposto ? (item.ImpostoValor) : 0;
                                    item.TotalICMS += "ICMS" == item.Imposto ? (item.ImpostoValor) : 0;
                                    item.TotalIPI += "IPI" == item.Imposto ? (item.ImpostoValor) : 0;
                                    item.TotalISS += "ISS" == item.Imposto ? (item.ImpostoValor) : 0;
                                    item.TotalCOFINS += "COFINS" == item.Imposto ? (item.ImpostoValor) : 0;
                                    item.TotalPIS += "PIS" == item.Imposto ? (item.ImpostoValor) : 0;
                                    retorno.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in building, connecting, reading or mapping becomes a new Exception
                // with this prefix, a line break and the original message. An error raised in
                // MontaQueryLS therefore shows both prefixes.
                throw new Exception("MVDAL - Falha ao executar LS." + Environment.NewLine + e.Message);
            }
            return retorno;
        }
        /// <summary>
        /// Fills command.CommandText and returns the same command. The text is built in a fixed
        /// order: the SELECT list with joins, the base WHERE, the optional CliFor group, the
        /// FiltraQuery filters, and finally ORDER BY. Changing this order would put filters after
        /// ORDER BY or detach them from the WHERE.
        /// </summary>
        private static SqlCommand MontaQueryLS(ParametrosPesquisaMVLS parametros, SqlCommand command)
        {
            try
            {
                // These three strings collect, for each family of facts, a join pair and one WHEN
                // branch for the Codigo and Nome columns. They are spliced into the SELECT list
                // and the FROM clause below.
                string joins = "";
                string case_codigo = "";
                string case_nome = "";

                // This condition is false only if both negated parts are false. That would need
                // SAI and ENT both unset while SAI, ENT, STF and ETF are all set, which no
                // combination of flags allows. So the mvclifor and clifor joins and the SAI/ENT
                // branches are added for every selection. The SELECT's mvclifor.vendedor and the
                // Clifor.Territorio and Clifor.Centralizadora filters depend on these joins.
                if (
                !((parametros.FatoSAI == false) && (parametros.FatoENT == false))
                ||
                !((parametros.FatoSAI == true) && (parametros.FatoENT == true) && (parametros.FatoSTF == true) && (parametros.FatoETF == true))
                )
                {
                    // Every fragment starts with spaces because the pieces are concatenated
                    // without a separator. A fragment starting directly with a keyword would fuse
                    // with the previous token.
                    joins += "        LEFT JOIN mvclifor                ON mvclifor.seqnota = mv.seq " +
                        "        LEFT JOIN clifor                ON clifor.codigo = mvclifor.clifor ";

                    case_codigo += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN mvclifor.clifor ";
                    case_nome += "                    WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN clifor.nome ";
                }

                if ((parametros.FatoSTF == true) || (parametros.FatoETF == true))
                {
                    // Transfer notes take their counterpart branch from mvtransferencias. Its name
                    // comes from filiais under the alias filiaistransf, which keeps it apart from
                    // the filiais table already in the FROM list.
                    joins += "        LEFT JOIN mvtransferencias                ON mvtransferencias.seqnota = mv.seq " +
                        "        LEFT JOIN filiais filiaistransf                ON filiaistransf.codigo = mvtransferencias.filial ";

                    case_codigo += "          WHEN mv.fato IN ( 'STF', 'ETF' ) THEN mvtransferencias.filial ";
                    case_nome += "                    WHEN mv.fato IN ( 'STF', 'ETF' ) THEN filiaistransf.nome ";
                }

                if ((parametros.FatoSIN == true) || (parametros.FatoEIN == true))
                {
                    // Internal notes take their counterpart cost centre from mvinternos and its
                    // name from ccustos.
                    joins += "        LEFT JOIN mvinternos                ON mvinternos.seqnota = mv.seq " +
                        "        LEFT JOIN ccustos                ON ccustos.codigo = mvinternos.ccusto ";

                    case_codigo += "          WHEN mv.fato IN ( 'SIN', 'EIN' ) THEN mvinternos.ccusto ";
                    case_nome += "                    WHEN mv.fato IN ( 'SIN', 'EIN' ) THEN ccustos.nome ";
                }

                // With no branches the column is a constant ''; otherwise the branches are wrapped
                // in CASE ... END. For example, with STF set, Codigo reads CASE WHEN mv.fato IN
                // ('SAI','ENT') THEN mvclifor.clifor WHEN mv.fato IN ('STF','ETF') THEN
                // mvtransferencias.filial END. A row whose fact matches no branch gets NULL, which
                // LoadPrintListing reads as "".
                case_codigo = Util.StringVaziaNulaEmBranco(case_codigo) ? " '' AS Codigo, " : " CASE " + case_codigo + " END AS Codigo, ";
                case_nome = Util.StringVaziaNulaEmBranco(case_nome) ? " ''  AS Nome, " : " CASE " + case_nome + " END AS Nome, ";


                // Each matching MVLotes row of the item adds '; ' + lot + ' (' + quantity in
                // format N2 + ')'. FOR XML PATH('') joins these pieces and STUFF deletes the first
                // character, the semicolon. Lots L1 with 2 and L2 with 3.5 give " L1 (2.00); L2
                // (3.50)", with a leading space and the decimal mark depending on the session
                // language. An item with no such lots yields NULL, which coalesce turns into ''.
                // FOR XML also escapes XML characters, so & becomes &amp;.
                string lotes = "    coalesce( "+
                    "(SELECT \r\n" +
                    "    STUFF((SELECT '; ' + MVLotes.Lote + ' (' + format(MVLotes.Quantidade, 'N2') + ')'\r\n" +
                    "        FROM MVLotes\r\n" +
                    "                where MVLotes.SeqItem = MVItens.Seq\r\n" +
                    "                and MVLotes.VaiParaNFe = 'S'\r\n" +
                    "        FOR XML PATH('')), 1, 1, '')), '')";
                // SET DATEFORMAT ymd makes the session read date strings as year-month-day. The
                // inner joins to mvitens, produtosCodigos and produtos drop notes without items
                // and items whose code has no produtosCodigos row. The left joins to mvimpostos
                // and MVTransportadoras repeat an item once per matching row.
                string select =
                    "SET DATEFORMAT ymd; " +
                    "  SELECT mv.seq                                  AS Seq, " +
                    "        mv.fato                                 AS Fato, " +
                    "        mv.operacao                             AS Operacao, " +
                    "        mv.serie                                AS Serie, " +
                    "        mv.numero                               AS Numero, " +
                    "        mv.dataemissao                          AS DattaEmissao, " +
                    "        mv.cpg                                  AS Cpg, " +
                    "        mv.dataentsai                           AS DattaSaida, " +
                    "        mv.status                               AS Estatus, " +
                    "        mv.comissaoperc                         AS ComissaoPerc, " +
                    "        mv.valor                                AS Valor, " +
                    "        mv.vrmercadoria                         AS VrMercadoria, " +
                    "        mv.vrservico                            AS VrServico, " +
                    "        mv.destinacao                           AS Destinacao, " +
                    "        mv.tiponota                             AS TipoNota, " +
                    "        mv.tic                                  AS Tic, " +
                    "        mv.observacao                           AS Observacao, " +
                    "        mv.natureza                             AS Natureza, " +
                    "        mv.razao                                AS Razao, " +
                    "        mv.deducoes                             AS Deducoes, " +
                    "        mv.despesadentro                        AS DespesaDentro, " +
                    "        mv.despesafora                          AS DespesaFora, " +
                    "        mv.desconto                             AS DescontoCalc, " +
                    "        coalesce(pedidos.numero,'')             AS PedidoNumero, " +
                    "        filiais.nome                            AS FilialNome, " +
                    "        filiais.codigo                          AS FilialCodigo, "
                    + case_codigo + "                                     "
                    + case_nome + "                                      " +
                     "        mvclifor.vendedor                       AS VendComp, " +
                     "        mvitens.produto                         AS ItemAlternativo, " +
                     "        mvitens.nome                            AS ItemNome, " +
                     "        mvitens.unidade                         AS ItemUnidade, " +
                     "        mvitens.proporcao                       AS ItemProporcao, " +
                     "        mvitens.quantidade                      AS ItemQuantidade, " +
                     "        mvitens.quantidadeReal                  AS ItemQuantidadeReal, " +
                     "        mvitens.precounit                       AS ItemPrecoUnitario, " +
                     "        mvitens.valor                           AS ItemValor, " +
                     "        mvitens.desconto                        AS ItemDescontoValor, " +
                     "        mvitens.produto                         AS ItemSeqProduto, " +
                     "        produtos.tipo                           AS ItemTipo, " +
                     "        coalesce(pedidos.numero,'')             AS PedidoCodigo, " +
                     "        mvitens.cfop                            AS ItemCfop, " +
                     "        mvitens.destinacao                      AS ItemDestinacao, " +
                     "        mvitens.propriedade                     AS ItemPropriedade, " +
                     "        mvitens.vendedor                        AS ItemVendedor, " +
                     "        mvimpostos.valor                        AS ImpostoValor, " +
                     "        mvimpostos.imposto                      AS Imposto, " +
                     "        mvimpostos.flagSomaNota                 AS FlagSomaNota, " +
                     "        mvitens.item                            AS Item, "
                     + lotes + "                            AS Lotes " +
                    "  FROM   filiais" +
                    "         INNER JOIN mv" +
                    "                 ON mv.filial = filiais.codigo" +
                    "         INNER JOIN mvitens" +
                    "                 ON mv.seq = mvitens.SeqNota" +
                    "         LEFT JOIN MVTransportadoras " +
                    "                   ON MVTransportadoras.SeqNota = mv.seq" +
                    "        INNER JOIN produtosCodigos" +
                    "                   ON produtosCodigos.codigo = mvitens.produto" +
                    "         INNER JOIN produtos" +
                    "                 ON produtos.codigo = produtosCodigos.codigoPrincipal" +
                    "         LEFT JOIN mvimpostos " +
                    "                ON mvimpostos.seqitem = mvitens.seq" +
                    "         LEFT JOIN pedidositens " +
                    "                ON pedidositens.seq = mvitens.pedidoitem" +
                    "         LEFT JOIN pedidos " +
                    "                ON pedidos.numero = pedidositens.pedido"
                    + joins +
                    " ";


                // Opens the WHERE clause with a condition on MV.Seq. Every later filter can then
                // begin with "and" without checking whether it comes first.
                select += " where MV.Seq > 0 ";

                // The CliFor value is compared with the counterpart column of each selected fact
                // family. The resulting conditions are ORed together inside one parenthesised
                // group.
                if (!Util.StringVaziaNulaEmBranco(parametros.CliFor))
                {
                    string filtroCliFor = "";
                    string filtroCentroCusto = "";
                    string filtroFilial = "";
                    // EntSai
                    if ((parametros.FatoSAI == true) || (parametros.FatoENT == true))
                    {
                        // These calls differ only in the column and in the second argument, which
                        // is empty here and "or" in the later calls. That lets the later fragments
                        // follow this one inside the OR group.
                        filtroCliFor += new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Equals)
                          .GeraQueryCampo("MVClifor.Clifor", "", "", "or");
                    }
                    // Entrada Saída Interna
                    if ((parametros.FatoSIN == true) || (parametros.FatoEIN == true))
                    {
                        // The cost-centre fragment is built only when the SAI/ENT fragment exists.
                        // With SIN or EIN checked but neither SAI nor ENT, no CliFor condition is
                        // added for internal notes.
                        if (!filtroCliFor.Equals(""))
                            filtroCentroCusto += new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Equals)
                             .GeraQueryCampo("MVInternos.CCusto", "or", "", "or");
                    }
                    // Entrada Saída Transferência
                    if ((parametros.FatoSTF == true) || (parametros.FatoETF == true))
                    {
                        // The first two tests are identical, so the transfer fragment is added
                        // when either earlier fragment is non-empty. Since the cost-centre
                        // fragment itself requires the SAI/ENT fragment, this comes down to SAI or
                        // ENT being checked.
                        if (!filtroCliFor.Equals("") || !(filtroCliFor.Equals("")) || !filtroCentroCusto.Equals(""))

                            filtroFilial += new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Equals)
                             .GeraQueryCampo("MVTransferencias.Filial", "or", "", "or");


                    }

                    // The group is appended only when at least one fragment exists, so an empty
                    // "and ()" is never produced. With SAI and STF checked, the group holds the
                    // MVClifor.Clifor and MVTransferencias.Filial conditions joined by or.
                    if ((!filtroCliFor.Equals("")) || (!filtroCentroCusto.Equals("")) || (!filtroFilial.Equals("")))
                    {
                        select += " and  (" + filtroCliFor + filtroCentroCusto + filtroFilial + ")  ";
                    }
                }

                // The base text must be on the command before the FiltraQuery calls, because they
                // receive the command, not the select string. Each call passes "and" so its
                // condition follows the WHERE opened above.
                command.CommandText = select;

                // Emission date uses Between on the DataEmissao value. The entry/exit date filter
                // below uses the same operator but also passes a date-time format from Util.
                UtilPersistencia.FiltraQuery(
                    $"MV.DataEmissao",
                    new ValorClausulaSQL(parametros.DataEmissao, EnumSQLClausulaOperador.Between),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.dataentsai",
                    new ValorClausulaSQL(parametros.DataEntradaSaida, EnumSQLClausulaOperador.Between, "", Util.FormatoDataHoraInternacionalSemTraco()),
                    command,
                    "and");

                // Each call from here on filters one column by equality with the matching
                // selection field.
                UtilPersistencia.FiltraQuery(
                    $"MVItens.Produto",
                    new ValorClausulaSQL(parametros.Produto, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.Tic",
                    new ValorClausulaSQL(parametros.TIC, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.Filial",
                    new ValorClausulaSQL(parametros.Filial, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.CCusto",
                    new ValorClausulaSQL(parametros.CentroCusto, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MVItens.CFOP",
                    new ValorClausulaSQL(parametros.CFOP, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.CPG",
                    new ValorClausulaSQL(parametros.CPG, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                // This filter uses the joined Pedidos.Numero, not the coalesced alias, so items
                // without an order have NULL there and fail an equality test.
                UtilPersistencia.FiltraQuery(
                    $"Pedidos.Numero",
                    new ValorClausulaSQL(parametros.Pedido, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");


                UtilPersistencia.FiltraQuery(
                    $"MV.Natureza",
                    new ValorClausulaSQL(parametros.Natureza, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.Serie",
                    new ValorClausulaSQL(parametros.Serie, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                     $"MV.Numero",
                     new ValorClausulaSQL(parametros.Numero, EnumSQLClausulaOperador.Equals),
                     command,
                     "and");



                // Clifor columns come from left joins, so rows whose note has no mvclifor record
                // hold NULL and never equal a territory or centralizer value.
                UtilPersistencia.FiltraQuery(
                    $"Clifor.Territorio",
                    new ValorClausulaSQL(parametros.Territorio, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MVItens.Vendedor",
                    new ValorClausulaSQL(parametros.VendedorComprador, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"Clifor.Centralizadora",
                    new ValorClausulaSQL(parametros.Centralizadora, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.Operacao",
                    new ValorClausulaSQL(parametros.Operacao, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.EspecieNota",
                    new ValorClausulaSQL(parametros.EspecieNota, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                // MVTransportadoras is left-joined only for this filter and returns no column in
                // the SELECT.
                UtilPersistencia.FiltraQuery(
                    $"MVTransportadoras.Codigo",
                    new ValorClausulaSQL(parametros.Transportadora, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");

                UtilPersistencia.FiltraQuery(
                    $"MV.Seq",
                    new ValorClausulaSQL(parametros.SeqNota, EnumSQLClausulaOperador.Equals),
                    command,
                    "and");


                // The checked status boxes become a code list filtered with In. For example,
                // StatusNormal and StatusCancelado both checked give MV.Status in N and C.
                var status = new List<string>();
                if (parametros.StatusNormal) status.Add("N");
                if (parametros.StatusCancelado) status.Add("C");
                UtilPersistencia.FiltraQuery(
                     $"MV.Status",
                     new ValorClausulaSQL(status, EnumSQLClausulaOperador.In),
                     command,
                     "and");

                // Note type works the same way: Normal adds N, Remessa adds R, Simbolica adds S.
                var tipo = new List<string>();
                if (parametros.TipoNormal) tipo.Add("N");
                if (parametros.TipoRemessa) tipo.Add("R");
                if (parametros.TipoSimbolica) tipo.Add("S");
                UtilPersistencia.FiltraQuery(
                     $"MV.TipoNota",
                     new ValorClausulaSQL(tipo, EnumSQLClausulaOperador.In),
                     command,
                     "and");

                var destinacao = new List<string>();
                if (parametros.DestinacaoConsumo) destinacao.Add("C");
                if (parametros.DestinacaoIndustrializacao) destinacao.Add("I");
                if (parametros.DestinacaoRevenda) destinacao.Add("R");
                UtilPersistencia.FiltraQuery(
                     $"MV.Destinacao",
                     new ValorClausulaSQL(destinacao, EnumSQLClausulaOperador.In),
                     command,
                     "and");

                // Fact codes come from the same flags that chose the joins and CASE branches
                // above. Checking SIN, for example, both adds 'SIN' here and adds the mvinternos
                // and ccustos joins.
                var fatos = new List<string>();
                if (parametros.FatoSAI) fatos.Add("SAI");
                if (parametros.FatoSIN) fatos.Add("SIN");
                if (parametros.FatoSTF) fatos.Add("STF");
                if (parametros.FatoENT) fatos.Add("ENT");
                if (parametros.FatoEIN) fatos.Add("EIN");
                if (parametros.FatoETF) fatos.Add("ETF");
                UtilPersistencia.FiltraQuery(
                    $"MV.Fato",
                    new ValorClausulaSQL(fatos, EnumSQLClausulaOperador.In),
                    command,
                    "and");
                // Appended after every filter so that ORDER BY ends the statement. Rows come
                // grouped by branch code, emission date, note sequence and item number. The tax
                // rows of one item are adjacent but have no set order among themselves.
                command.CommandText +=
                    " ORDER  BY filiais.codigo, " +
                    "           mv.dataemissao, " +
                    "           mv.seq, " +
                    "           mvitens.item " +
                    " ";


                return command;
            }
            catch (Exception erro)
            {
                // Errors while building the query are rethrown with this prefix. LoadPrintListing
                // then wraps them again in its own exception.
                throw new Exception("MVDAL - Erro ao executar MontaQuery." + Environment.NewLine + erro.Message);
            }

        }
        #endregion
    }
}
