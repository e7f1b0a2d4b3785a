/*
 * Builds and runs the search behind a grid of movement records from the mv table, turning each
 * result row into an MVGrid. ListagemGrid creates a command and passes it to MontaQueryMVGrid.
 * That method writes the SELECT with optional side-table joins, then appends WHERE filters one by
 * one from the ParametrosPesquisaMVGrid values, and ends with the ORDER BY. Only after the text is
 * complete is the connection opened and the reader consumed. The Fato flags decide which side
 * tables are joined and also which filters refer to them, so the two must be changed together.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia._Util;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro {
    public partial class MVDAL {

        /// <summary>
        /// Fills command.CommandText in one fixed order (SELECT with joins, base WHERE, optional
        /// filters, ORDER BY) and returns the same command object it received; it never opens a
        /// connection or adds anything the caller must undo.
        /// </summary>
        private static Microsoft.Data.SqlClient.SqlCommand MontaQueryMVGrid(Modelo.Pesquisa.ParametrosPesquisaMVGrid parametros, Microsoft.Data.SqlClient.SqlCommand command) {
            String Join = "";
            String Campos_CliforCodigo = "";
            String Campos_CliforNome = "";
            String Campos_VendComp = "";
            String Campos_VendCompNome = "";
            // True when the STF or ETF flag is set; it adds the mvtransferencias and filiais joins
            // and the CASE branches that show a branch (filial) as the counterpart for those
            // fatos.
            Boolean bolFirma = Util.ConverteParaBool(parametros.FatoSTF) ||
                               Util.ConverteParaBool(parametros.FatoETF);
            Boolean bolClifor = Util.ConverteParaBool(parametros.FatoSIN) ||
                                Util.ConverteParaBool(parametros.FatoEIN);
            // If SAI or ENT is set, the first two terms make this true. If neither is set, the AND
            // is false and its negation is true. So, as written, the flag is true for every
            // combination of flags, and the mvclifor, clifor and vendedores joins are always
            // present.
            Boolean bolCCusto = (Util.ConverteParaBool(parametros.FatoSAI) ||
                                 Util.ConverteParaBool(parametros.FatoENT) ||
                                 !(Util.ConverteParaBool(parametros.FatoSAI) &&
                                   Util.ConverteParaBool(parametros.FatoENT) &&
                                   Util.ConverteParaBool(parametros.FatoSTF) &&
                                   Util.ConverteParaBool(parametros.FatoETF)));
            if (bolCCusto) {
                // LEFT JOINs keep rows whose fato has no matching side record; those columns come
                // back NULL instead of removing the movement from the grid.
                Join += "        LEFT JOIN mvclifor  ON mvclifor.seqnota = mv.seq " +
                        "        LEFT JOIN clifor  ON clifor.codigo = mvclifor.clifor " +
                        "        LEFT JOIN vendedores ON vendedores.codigo = mvclifor.vendedor ";
                // Each block contributes WHEN branches keyed on mv.fato, so a row whose fato has
                // no branch gets NULL in that column. VendComp and VendCompNome only ever receive
                // the SAI/ENT branch.
                Campos_CliforCodigo += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN mvclifor.clifor ";
                Campos_CliforNome += "            WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN clifor.nome ";
                Campos_VendComp += "        WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN vendedores.codigo ";
                Campos_VendCompNome += "          WHEN mv.fato IN ( 'SAI', 'ENT' ) THEN vendedores.nome ";
            }
            if (bolFirma) {
                Join += "        LEFT JOIN mvtransferencias  ON mvtransferencias.seqnota = mv.seq " +
                        "        LEFT JOIN filiais filiaistransf ON filiaistransf.codigo = mvtransferencias.filial ";
                Campos_CliforCodigo += "          WHEN mv.fato IN ( 'STF', 'ETF' ) THEN mvtransferencias.filial ";
                Campos_CliforNome += "            WHEN mv.fato IN ( 'STF', 'ETF' ) THEN filiaistransf.nome ";
            }
            if (bolClifor) {
                Join += "        LEFT JOIN mvinternos ON mvinternos.seqnota = mv.seq " +
                        "        LEFT JOIN ccustos ON ccustos.codigo = mvinternos.ccusto ";
                Campos_CliforCodigo += "          WHEN mv.fato IN ( 'SIN', 'EIN' ) THEN mvinternos.ccusto ";
                Campos_CliforNome += "            WHEN mv.fato IN ( 'SIN', 'EIN' ) THEN ccustos.nome ";
            }
            // Example: with all three blocks active, CliforCodigo becomes CASE WHEN SAI/ENT THEN
            // mvclifor.clifor WHEN STF/ETF THEN mvtransferencias.filial WHEN SIN/EIN THEN
            // mvinternos.ccusto END. An empty accumulator yields a constant empty-string column
            // instead, which keeps the SELECT list syntactically complete.
            Campos_CliforCodigo = Util.StringVaziaNulaEmBranco(Campos_CliforCodigo) ? " '' AS Codigo, " : " CASE " + Campos_CliforCodigo + " END AS CliforCodigo, ";
            Campos_CliforNome = Util.StringVaziaNulaEmBranco(Campos_CliforNome) ? " ''  AS Nome, " : " CASE " + Campos_CliforNome + " END AS CliforNome, ";
            Campos_VendComp = Util.StringVaziaNulaEmBranco(Campos_VendComp) ? " ''  AS VendComp, " : " CASE " + Campos_VendComp + " END AS VendComp, ";
            Campos_VendCompNome = Util.StringVaziaNulaEmBranco(Campos_VendCompNome) ? " ''  AS VendCompNome, " : " CASE " + Campos_VendCompNome + " END AS VendCompNome, ";

            // SET DATEFORMAT ymd makes SQL Server read date literals in the batch as
            // year-month-day, which matches the date filters appended later. The INNER JOIN to
            // mvitens yields one row per item and drops notes without items; DISTINCT folds those
            // rows back to one per note. The fixed WHERE mv.Seq > 0 gives every later filter an
            // existing condition to attach to.
            string strSQL = $@"SET DATEFORMAT ymd;
SELECT DISTINCT
       mv.seq                                  AS Seq,
       mv.fato                                 AS Fato,
       mv.operacao                             AS Operacao,
       mv.serie                                AS Serie,
       mv.numero                               AS Numero,
       mv.dataemissao                          AS DattaEmissao,
       mv.cpg                                  AS Cpg,
       mv.dataentsai                           AS DattaSaida,
       mv.status                               AS Estatus,
       mv.comissaoperc                         AS ComissaoPerc,
       mv.valor                                AS Valor,
       mv.vrmercadoria                         AS VrMercadoria,
       mv.vrservico                            AS VrServico,
       mv.destinacao                           AS Destinacao,
       mv.tiponota                             AS TipoNota,
       mv.tic                                  AS Tic,
       mv.observacao                           AS Observacao,
       mv.natureza                             AS Natureza,
       naturezas.Nome                          AS NaturezaNome,
       mv.desconto                             AS DescontoCalc,
       {Campos_CliforCodigo}
       {Campos_CliforNome}
       {Campos_VendComp}
       {Campos_VendCompNome}                
       filiais.nome                            AS FilialNome,
       filiais.codigo                          AS FilialCodigo
FROM   filiais
       INNER JOIN mv ON mv.filial = filiais.codigo
       INNER JOIN mvitens ON mv.seq = mvitens.SeqNota
       LEFT JOIN naturezas on naturezas.Id = mv.natureza
       {Join}
WHERE mv.Seq > 0";
            // The base text is assigned here, and every statement below only appends to it, so the
            // ORDER BY must stay last.
            command.CommandText = strSQL;
            // The counterpart filter is applied only when SAI or ENT is selected. It is grouped as
            // ( 1 = 0 or ... ): the false seed gives the first "or" term something to follow, and
            // the group stays false unless one of the LIKE terms matches.
            if (!Util.StringVaziaNulaEmBranco(parametros.CliFor)) {
                if ((Util.ConverteParaBool(parametros.FatoSAI) ||
                     Util.ConverteParaBool(parametros.FatoENT))) {
                    command.CommandText += " and  ( 1 = 0 ";
                    UtilPersistencia.FiltraQuery("MVClifor.Clifor", new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Like), command, "or");
                    // These extra terms refer to mvinternos and mvtransferencias, so they are
                    // added only under the same flags that added those joins above.
                    if (bolClifor)
                        UtilPersistencia.FiltraQuery("MVInternos.CCusto", new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Like), command, "or");
                    if (bolFirma)
                        UtilPersistencia.FiltraQuery("MVTransferencias.Filial", new ValorClausulaSQL(parametros.CliFor, EnumSQLClausulaOperador.Like), command, "or");
                    command.CommandText += " )  ";
                }


            }


            List<String> ListaCompare;


            // Each list is rebuilt from its checkboxes and becomes an IN filter. For example,
            // StatusNormal alone gives MV.Status IN ('N'), and both flags give IN ('N','C').
            ListaCompare = new List<String>();

            if (Util.ConverteParaBool(parametros.StatusNormal)) ListaCompare.Add("N");
            if (Util.ConverteParaBool(parametros.StatusCancelado)) ListaCompare.Add("C");
            UtilPersistencia.FiltraQuery("MV.Status", new ValorClausulaSQL(ListaCompare, EnumSQLClausulaOperador.In), command, "and");


            ListaCompare = new List<String>();
            if (Util.ConverteParaBool(parametros.TipoNormal)) ListaCompare.Add("N");
            if (Util.ConverteParaBool(parametros.TipoRemessa)) ListaCompare.Add("R");
            if (Util.ConverteParaBool(parametros.TipoSimbolica)) ListaCompare.Add("S");
            UtilPersistencia.FiltraQuery("MV.TipoNota", new ValorClausulaSQL(ListaCompare, EnumSQLClausulaOperador.In), command, "and");

            ListaCompare = new List<String>();
            if (Util.ConverteParaBool(parametros.DestinacaoConsumo)) ListaCompare.Add("C");
            if (Util.ConverteParaBool(parametros.DestinacaoIndustrializacao)) ListaCompare.Add("I");
            if (Util.ConverteParaBool(parametros.DestinacaoRevenda)) ListaCompare.Add("R");
            UtilPersistencia.FiltraQuery("MV.Destinacao", new ValorClausulaSQL(ListaCompare, EnumSQLClausulaOperador.In), command, "and");

            // Uses the same six Fato flags that chose the joins, so the listed fatos and the
            // tables available for their counterpart columns match.
            ListaCompare = new List<String>();
            if (Util.ConverteParaBool(parametros.FatoSAI)) ListaCompare.Add("SAI");
            if (Util.ConverteParaBool(parametros.FatoSIN)) ListaCompare.Add("SIN");
            if (Util.ConverteParaBool(parametros.FatoSTF)) ListaCompare.Add("STF");
            if (Util.ConverteParaBool(parametros.FatoENT)) ListaCompare.Add("ENT");
            if (Util.ConverteParaBool(parametros.FatoEIN)) ListaCompare.Add("EIN");
            if (Util.ConverteParaBool(parametros.FatoETF)) ListaCompare.Add("ETF");
            UtilPersistencia.FiltraQuery("MV.Fato", new ValorClausulaSQL(ListaCompare, EnumSQLClausulaOperador.In), command, "and");

            // Both dates are range (Between) filters. The exit/entry date passes an explicit
            // date-time format so its literals agree with SET DATEFORMAT ymd.
            UtilPersistencia.FiltraQuery("MV.DataEmissao", new ValorClausulaSQL(parametros.DataEmissao, EnumSQLClausulaOperador.Between), command, "and");
            UtilPersistencia.FiltraQuery("MV.dataentsai", new ValorClausulaSQL(parametros.DataEntradaSaida, EnumSQLClausulaOperador.Between, "", Util.FormatoDataHoraInternacionalSemTraco()), command, "and");
            // Filters on item columns (Produto here, Vendedor below) work because mvitens is
            // joined per item; a note matches if any one of its items matches, and DISTINCT keeps
            // it once.
            UtilPersistencia.FiltraQuery("MVItens.Produto", new ValorClausulaSQL(parametros.Produto, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.Tic", new ValorClausulaSQL(parametros.TIC, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.Filial", new ValorClausulaSQL(parametros.Filial, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.CCusto", new ValorClausulaSQL(parametros.CentroCusto, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.CPG", new ValorClausulaSQL(parametros.CPG, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.Natureza", new ValorClausulaSQL(parametros.Natureza, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.Serie", new ValorClausulaSQL(parametros.Serie, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.Numero", new ValorClausulaSQL(parametros.Numero, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MVItens.Vendedor", new ValorClausulaSQL(parametros.VendedorComprador, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.Operacao", new ValorClausulaSQL(parametros.Operacao, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.EspecieNota", new ValorClausulaSQL(parametros.EspecieNota, EnumSQLClausulaOperador.Like), command, "and");
            UtilPersistencia.FiltraQuery("MV.Seq", new ValorClausulaSQL(parametros.Id, EnumSQLClausulaOperador.Like), command, "and");

            // Ordering by emission date, then seq, gives a repeatable order because seq breaks
            // ties. Under SELECT DISTINCT, SQL Server requires ORDER BY columns to appear in the
            // select list, and both are selected.
            command.CommandText += $@"ORDER BY
    mv.dataemissao,
    mv.seq";
            return command;
        }

        /// <summary>
        /// Runs the search and returns one MVGrid per distinct note row; the list is empty, not
        /// null, when nothing matches. Any failure is rethrown as a plain Exception that keeps only
        /// the inner message text.
        /// </summary>
        public static List<MVGrid> ListagemGrid(Modelo.Pesquisa.ParametrosPesquisaMVGrid parametros) {

            List<MVGrid> Lista = new List<MVGrid>();
            try {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                    using (SqlCommand command = conn.CreateCommand()) {
                        // The command text is finished before the connection opens, so a failure
                        // while building never leaves an open connection.
                        MontaQueryMVGrid(parametros, command);
                        conn.Open();
                        // Timeout in seconds, well above the ADO.NET default of 30, because the
                        // query joins several tables and may scan wide date ranges.
                        command.CommandTimeout = 220;
                        using (SqlDataReader tabela = command.ExecuteReader()) {
                            if (tabela != null) {
                                while (tabela.Read()) {
                                    MVGrid item = new MVGrid();


                                    // Columns are read by the aliases given in the SELECT, so
                                    // renaming an alias there requires the same change here. For
                                    // example, DattaSaida feeds DataPrevistaEntrega.
                                    item.Id = Util.ConverteParaString(tabela["Seq"]);
                                    item.Fato = Util.ConverteParaString(tabela["Fato"]);
                                    item.Operacao = Util.ConverteParaString(tabela["Operacao"]);
                                    item.Serie = Util.ConverteParaString(tabela["Serie"]);
                                    item.Numero = Util.ConverteParaString(tabela["Numero"]);                                    
                                    item.DataEmissao = Util.ConverteParaData(tabela["DattaEmissao"]);
                                    item.DataPrevistaEntrega = Util.ConverteParaData(tabela["DattaSaida"]);
                                    item.Status = Util.ConverteParaString(tabela["Estatus"]);
                                    item.Valor = Util.ConverteParaDecimal(tabela["Valor"]);
                                    item.ValorMercadoria = Util.ConverteParaDecimal(tabela["VrMercadoria"]);
                                    item.ValorServico = Util.ConverteParaDecimal(tabela["VrServico"]);
                                    item.Destinacao = Util.ConverteParaString(tabela["Destinacao"]);
                                    item.TipoNota = Util.ConverteParaString(tabela["TipoNota"]);
                                    item.Tic = Util.ConverteParaString(tabela["Tic"]);
                                    item.NaturezaCodigo = Util.ConverteParaString(tabela["Natureza"]);
                                    item.NaturezaNome = Util.ConverteParaString(tabela["NaturezaNome"]);                                    
                                    item.FilialNome = Util.ConverteParaString(tabela["FilialNome"]);                                    
                                    item.FilialCodigo = Util.ConverteParaString(tabela["FilialCodigo"]);
                                    item.CliforCodigo = Util.ConverteParaString(tabela["CliforCodigo"]);
                                    item.CliforNome = Util.ConverteParaString(tabela["CliforNome"]);
                                    item.VendedorCompradorCodigo = Util.ConverteParaString(tabela["VendComp"]);
                                    item.VendedorCompradorNome = Util.ConverteParaString(tabela["VendCompNome"]);
                                    Lista.Add(item);
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // The inner exception object and stack are not attached; only its message is
                // appended after a fixed prefix.
                throw new Exception("MVDAL - Falha ao executar LS." + Environment.NewLine + ex.Message);
            }

            return Lista;
        }

    }
}
