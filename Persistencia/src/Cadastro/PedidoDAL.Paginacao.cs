/*
 * Reads one page of orders from the Pedidos table, sorted by Numero, and turns each row into a
 * fully loaded Pedido. Each order gets its header columns first. Then, depending on Fato, it gets
 * its client or supplier, its transfer branch or its internal cost center. After that come its
 * installments, deductions, expenses, and items with their taxes and pieces, and last the related
 * header records. All queries share one SqlConnection that is opened once per call. The header
 * reader stays open while each order's extra commands run on that same connection, so the
 * connection string has to allow multiple active result sets. Each section rethrows any failure
 * with a label, and a single failing order aborts the whole page.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Persistencia.Base;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : PersistenciaBase<Modelo.Cadastro.Pedido>
    {


        /// <summary>
        /// Returns page pagina of size itensPorPagina, sorted by Numero; for example pagina 3 with
        /// 10 per page skips 20 rows and returns rows 21 to 30. Both values are written into the
        /// SQL text, not sent as parameters. A page past the last row gives an empty list. pagina
        /// below 1 makes the OFFSET negative, and itensPorPagina 0 makes FETCH NEXT ask for zero
        /// rows; SQL Server rejects both, and the error surfaces through the outer catch. For each
        /// order the method runs up to seven more queries, plus the Ler calls of the related DAL
        /// classes.
        /// </summary>
        public static List<Pedido> Listar(int pagina = 1, int itensPorPagina = 10)
        {
            // Filled in the same Numero order as the page query. An order is added only after
            // every one of its sections has loaded.
            List<Pedido> Lista = new List<Pedido>();
            // The reader variables are declared here so that each section's using block can reuse
            // them; dri and drip each serve two different sections in turn.
            SqlDataReader drp;
            SqlDataReader drc;
            SqlDataReader drt;
            SqlDataReader drd;
            SqlDataReader drs;
            SqlDataReader dri;
            SqlDataReader drip;
            SqlDataReader dr;
            // Shared by every section: each section overwrites it with its own query before
            // building its command.
            String? sql = "";


            try
            {
                // One connection per call, disposed when the using ends, and it holds every
                // command below. The header reader is still open when the nested commands execute,
                // and SqlClient only allows that when multiple active result sets are enabled on
                // the connection.
                using (SqlConnection conexaoAux = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdBuscarAux = conexaoAux.CreateCommand())
                    {
                        // The text starts with two T-SQL variables so that the OFFSET/FETCH clause
                        // below can compute the skip count from the page number and the page size.
                        sql = " ";

                        sql += " DECLARE @PageNumber AS INT ";

                        sql += " DECLARE @RowsOfPage AS INT ";

                        // The interpolation formats the int, so only digits and an optional minus
                        // sign can reach the SQL text.
                        sql += $" SET @PageNumber={pagina} ";

                        sql += $" SET @RowsOfPage={itensPorPagina} ";

                        // The CASE expressions below add display labels next to the raw codes. A
                        // code with no matching branch is passed through unchanged as its own
                        // label, so FatoNome, TipoNome, StatusNome and DestinacaoNome are never
                        // null while the code column has a value.
                        sql += "  select ";
                        sql += "  Pedidos.Numero,   ";
                        sql += "  Pedidos.NumeroInterno,   ";
                        sql += "  Pedidos.NumeroExterno,   ";
                        sql += "  Pedidos.Fato,   ";
                        sql += "  case   ";
                        sql += "    when Pedidos.Fato = 'SAI' then 'Saída'   ";
                        sql += "    when Pedidos.Fato = 'SIN' then 'Interno'   ";
                        sql += "    when Pedidos.Fato = 'STF' then 'Transferência'   ";
                        sql += "    when Pedidos.Fato = 'ENT' then 'Entrada'   ";
                        sql += "    else Pedidos.Fato   ";
                        sql += "  end as FatoNome,   ";
                        sql += "  Pedidos.Filial,   ";
                        sql += "  Pedidos.Tipo,   ";
                        sql += "  case   ";
                        sql += "    when Pedidos.Tipo = 'N' then 'Normal'   ";
                        sql += "    when Pedidos.Tipo = 'C' then 'Orçamento'   ";
                        sql += "    when Pedidos.Tipo = 'B' then 'BackOrder'   ";
                        sql += "    else Pedidos.Tipo   ";
                        sql += "  end as TipoNome,   ";
                        sql += "  Pedidos.Operacao, ";
                        sql += "  Pedidos.Data,   ";
                        sql += "  Pedidos.DataPrevEntrega,   ";
                        sql += "  Pedidos.Status,   ";
                        sql += "  case   ";
                        sql += "    when Pedidos.Status = 'A' then 'Aberto'   ";
                        sql += "    when Pedidos.Status = 'F' then 'Fechado'   ";
                        sql += "    else Pedidos.Status   ";
                        sql += "  end as StatusNome,   ";
                        sql += "  Pedidos.CPG, ";
                        sql += "  Pedidos.Transportadora, ";
                        sql += "  Pedidos.TextoFiscal,   ";
                        sql += "  Pedidos.Valor,   ";
                        sql += "  Pedidos.Liberacao,   ";
                        sql += "  Pedidos.LiberacaoUsuario,   ";
                        // LiberacaoData is coalesced to 1900-01-01 because the DateTime.Parse
                        // further down would throw on an empty string. A null release date
                        // therefore shows up on the object as that date, not as an empty value.
                        sql += "  coalesce(Pedidos.LiberacaoData, '1900-01-01') as LiberacaoData,   ";
                        sql += "  Pedidos.Destinacao,   ";
                        sql += "  case   ";
                        sql += "    when Pedidos.Destinacao = 'C' then 'Consumo'   ";
                        sql += "    when Pedidos.Destinacao = 'R' then 'Revenda'   ";
                        sql += "    when Pedidos.Destinacao = 'I' then 'Industrialização'   ";
                        sql += "    when Pedidos.Destinacao = 'A' then 'Ativo'   ";
                        sql += "    else Pedidos.Destinacao   ";
                        sql += "  end as DestinacaoNome,   ";
                        sql += "  Pedidos.Natureza,   ";
                        sql += "  Pedidos.Desconto,   ";
                        sql += "  Pedidos.Deducoes,   ";
                        sql += "  Pedidos.DespesaDentro,   ";
                        sql += "  Pedidos.DespesaFora,   ";
                        sql += "  Pedidos.Razao,   ";
                        sql += "  Pedidos.Tic,   ";
                        sql += "  Pedidos.HorarioEntrega,   ";
                        // Coalesced so that a missing municipality code reads as an empty string,
                        // the same as any other null text column read below.
                        sql += "  coalesce(Pedidos.CodMunicPrestServ, '') as CodMunicPrestServ,   ";
                        sql += "  Pedidos.SubstitutoTributario,   ";
                        sql += "  Pedidos.Observacao,   ";
                        sql += "  Pedidos.Posicao,   ";
                        sql += "  Pedidos.Qualidade,   ";
                        sql += "  Pedidos.DespesaComercial,   ";
                        sql += "  Pedidos.CCusto,   ";
                        sql += "  Pedidos.Origem,   ";
                        sql += "  Pedidos.CiFob  ";

                        // The READUNCOMMITTED table hint reads without waiting on locks and can
                        // see rows from uncommitted transactions. Every sub-query below uses it,
                        // except the one on PedidosPecas.
                        sql += " from Pedidos (ReadUncommitted) ";

                        // OFFSET/FETCH needs an ORDER BY. Sorting by Numero keeps the pages stable
                        // while no rows are inserted or deleted between calls.
                        sql += " order by Numero  ";

                        // Skips (page-1)*rows rows, for example (2-1)*10 = 10 for the second page
                        // of ten.
                        sql += " OFFSET (@PageNumber-1)*@RowsOfPage ROWS ";

                        sql += " FETCH NEXT @RowsOfPage ROWS ONLY ";


                        cmdBuscarAux.CommandText = sql;

                        // The header query has no parameters because the page values are already
                        // in the text. Clearing just makes sure the command is sent with an empty
                        // collection.
                        cmdBuscarAux.Parameters.Clear();

                        // Opened through the command's connection, which is conexaoAux. Every
                        // later CreateCommand in this method uses this same open connection.
                        cmdBuscarAux.Connection.Open();

                        using (dr = cmdBuscarAux.ExecuteReader())
                        {
                            // One Pedido is built per header row. All of its sub-queries run
                            // before the next header row is read, so the order's sections are
                            // loaded one after another.
                            while (dr.Read())
                            {
                                Pedido o = new Pedido();
                                // Numero becomes the order's Id, and o.Id is the value bound to
                                // @Numero in every sub-query below.
                                o.Id = Util.ConverteParaInteiro(dr["Numero"]);
                                // The indexer returns DBNull.Value, not null, for a database null,
                                // and DBNull.ToString() is an empty string. So null text columns
                                // become "", and the ?. and ?? only cover a null reference.
                                o.NumeroInterno = dr["NumeroInterno"]?.ToString()?.Trim() ?? "";
                                o.NumeroExterno = dr["NumeroExterno"]?.ToString()?.Trim() ?? "";
                                o.Fato = dr["Fato"]?.ToString()?.Trim() ?? "";
                                o.FatoNome = dr["FatoNome"]?.ToString()?.Trim() ?? "";
                                // The ! only silences the nullable warning. These nested
                                // assignments need Pedido's constructor to have created Filial,
                                // Operacao, CPG, Transportadora, Natureza and Posicao already.
                                o.Filial!.Codigo = dr["Filial"]?.ToString()?.Trim() ?? "";
                                o.TipoPedido = dr["Tipo"]?.ToString()?.Trim() ?? "";
                                o.Operacao!.Id = dr["Operacao"]?.ToString()?.Trim() ?? "";
                                // DateTime.Parse reads the value as text formatted in the current
                                // culture and parses it back in that same culture. A null Data
                                // becomes "" and makes Parse throw.
                                o.DataPedido = DateTime.Parse(dr["Data"]?.ToString()?.Trim() ?? "");
                                o.DataPrevEntrega = DateTime.Parse(dr["DataPrevEntrega"]?.ToString()?.Trim() ?? "");
                                o.Status = dr["Status"]?.ToString()?.Trim() ?? "";
                                o.StatusNome = dr["StatusNome"]?.ToString()?.Trim() ?? "";
                                o.CPG!.Codigo = dr["CPG"]?.ToString()?.Trim() ?? "";
                                o.Transportadora!.Codigo = dr["Transportadora"]?.ToString()?.Trim() ?? "";
                                o.TextoFiscal = dr["TextoFiscal"]?.ToString()?.Trim() ?? "";
                                // Decimal.Parse of a null column gets "" and throws a
                                // FormatException. The outer catch reports that as a header read
                                // failure.
                                o.Valor = Decimal.Parse(dr["Valor"]?.ToString()?.Trim() ?? "");
                                o.Liberacao = dr["Liberacao"]?.ToString()?.Trim() ?? "";
                                o.LiberacaoUsuario = dr["LiberacaoUsuario"]?.ToString()?.Trim() ?? "";
                                o.LiberacaoData = DateTime.Parse(dr["LiberacaoData"]?.ToString()?.Trim() ?? "");
                                o.Destinacao = dr["Destinacao"]?.ToString()?.Trim() ?? "";
                                o.DestinacaoNome = dr["DestinacaoNome"]?.ToString()?.Trim() ?? "";
                                o.Natureza!.Id = dr["Natureza"]?.ToString()?.Trim() ?? "";
                                o.Desconto = Decimal.Parse(dr["Desconto"]?.ToString()?.Trim() ?? "");
                                o.VrDeducoes = Decimal.Parse(dr["Deducoes"]?.ToString()?.Trim() ?? "");
                                o.VrDespesaDentro = Decimal.Parse(dr["DespesaDentro"]?.ToString()?.Trim() ?? "");
                                o.VrDespesaFora = Decimal.Parse(dr["DespesaFora"]?.ToString()?.Trim() ?? "");
                                o.Razao = Decimal.Parse(dr["Razao"]?.ToString()?.Trim() ?? "");
                                o.Tic = dr["Tic"]?.ToString()?.Trim() ?? "";
                                o.HorarioEntrega = dr["HorarioEntrega"]?.ToString()?.Trim() ?? "";
                                o.CodMunicipioPrestServ = dr["CodMunicPrestServ"]?.ToString()?.Trim() ?? "";
                                o.SubstitutoTributario = dr["SubstitutoTributario"]?.ToString()?.Trim() ?? "";
                                o.Observacao = dr["Observacao"]?.ToString()?.Trim() ?? "";
                                o.Posicao!.Id = dr["Posicao"]?.ToString()?.Trim() ?? "";
                                o.Qualidade = Decimal.Parse(dr["Qualidade"]?.ToString()?.Trim() ?? "");
                                o.DespesaComercial = Decimal.Parse(dr["DespesaComercial"]?.ToString()?.Trim() ?? "");
                                o.CodCCusto = dr["CCusto"]?.ToString()?.Trim() ?? "";
                                o.Origem = dr["Origem"]?.ToString()?.Trim() ?? "";
                                // The column is selected as CiFob. The lookup by name in
                                // SqlDataReader falls back to a case-insensitive match, so "Cifob"
                                // finds it.
                                o.CifFob = dr["Cifob"]?.ToString()?.Trim() ?? "";

                                // Loads the position referenced by o.Posicao.Id through
                                // PedidoPosicaoDAL. This call gets no command from this method.
                                PedidoPosicaoDAL.Ler(o.Posicao);

                                //PEGA CLIENTE OU FORNECEDOR
                                try
                                {
                                    // Fato was trimmed above, and the comparison is ordinal and
                                    // case-sensitive. Only the exact codes SAI and ENT load a
                                    // client or supplier, and at most one of the three Fato
                                    // branches runs for an order.
                                    if (o.Fato.Equals("SAI") || o.Fato.Equals("ENT"))
                                    {
                                        // Starts with a blank CliFor. If PedidosClifor has no row
                                        // for the order, its Codigo stays at whatever the
                                        // constructor set, and CliforDAL.Ler is still called with
                                        // it.
                                        CliFor c = new CliFor();

                                        sql = "";
                                        sql += "  select ";
                                        sql += "  PedidosClifor.Clifor,    ";
                                        sql += "  coalesce (PedidosClifor.Variante, '') as Variante, ";
                                        sql += "  PedidosClifor.Vendedor,   ";
                                        sql += "  PedidosClifor.Intermediador   ";
                                        sql += "  from PedidosClifor (ReadUncommitted) ";
                                        sql += "  where PedidosClifor.Pedido = @Numero ";

                                        using (SqlCommand cmdBuscarClifor = conexaoAux.CreateCommand())
                                        {

                                            // CreateCommand already binds the command to
                                            // conexaoAux; this assignment names the same
                                            // connection again.
                                            cmdBuscarClifor.Connection = conexaoAux;

                                            cmdBuscarClifor.CommandText = sql;

                                            cmdBuscarClifor.Parameters.Clear();

                                            cmdBuscarClifor.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                            using (drc = cmdBuscarClifor.ExecuteReader())
                                            {
                                                // If several rows match, each one overwrites the
                                                // values set by the previous one, so the last row
                                                // read wins for Clifor, Vendedor, Intermediador and
                                                // Variante.
                                                while (drc.Read())
                                                {
                                                    c.Codigo = drc["Clifor"]?.ToString()?.Trim() ?? "";
                                                    o.Vendedor!.Codigo = drc["Vendedor"]?.ToString()?.Trim() ?? "";
                                                    o.CodIntermediador = drc["Intermediador"]?.ToString()?.Trim() ?? "";
                                                    o.Variante = drc["Variante"]?.ToString()?.Trim() ?? "";
                                                }
                                            }

                                            // The using above has already closed drc, so the
                                            // command is free again when it is handed to
                                            // CliforDAL.Ler together with the CliFor to fill.
                                            CliforDAL.Ler(c, cmdBuscarClifor);

                                            // The order's Agente wraps the client or supplier once
                                            // Ler has filled it. For SAI and ENT this is the only
                                            // place Agente is set in this method.
                                            o.Agente = new Agente(c);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Only the Message of the caught exception is kept in the new
                                    // one, so its type and stack trace do not reach the caller.
                                    throw new Exception("PedidoDAL - Falha na leitura de clifor de pedido. \n" + ex.Message);
                                }

                                //PEGA DADOS DE TRANSFERÊNCIA
                                try
                                {
                                    // A transfer order (STF) takes its counterpart from
                                    // PedidosTransferencias. The variable c is a Filial here, not
                                    // a CliFor.
                                    if (o.Fato.Equals("STF"))
                                    {
                                        Filial c = new Filial();

                                        sql = "";
                                        sql += "  select ";
                                        sql += "  PedidosTransferencias.Filial   ";
                                        sql += "  from PedidosTransferencias (ReadUncommitted) ";
                                        sql += "  where PedidosTransferencias.Pedido = @Numero ";

                                        using (SqlCommand cmdBuscarTransf = conexaoAux.CreateCommand())
                                        {

                                            cmdBuscarTransf.Connection = conexaoAux;

                                            cmdBuscarTransf.CommandText = sql;

                                            cmdBuscarTransf.Parameters.Clear();

                                            cmdBuscarTransf.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                            using (drt = cmdBuscarTransf.ExecuteReader())
                                            {
                                                while (drt.Read())
                                                {
                                                    // As above, the last matching row decides the
                                                    // destination branch code. With no row, the Filial
                                                    // keeps its constructor default.
                                                    c.Codigo = drt["Filial"]?.ToString()?.Trim() ?? "";
                                                }
                                            }

                                            // The transfer reader is closed at this point, so
                                            // FilialDAL.Ler receives the command with no open
                                            // result set on it.
                                            FilialDAL.Ler(c, cmdBuscarTransf);

                                            o.Agente = new Agente(c);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("PedidoDAL - Falha na leitura de transferência de pedido. \n" + ex.Message);
                                }

                                //PEGA INTERNO
                                try
                                {
                                    // An internal order (SIN) uses a cost center as its Agente and
                                    // also fills the production-phase fields from PedidosInternos.
                                    if (o.Fato.Equals("SIN"))
                                    {
                                        CCusto c = new CCusto();

                                        // A null SeqFase comes back as 0, with CodFase '' and IdOS
                                        // '0', so the int parses below never see an empty string.
                                        // Otherwise the first PcpOSFases row with that Seq
                                        // supplies Codigo and OS. TipoProducao falls back to NEN
                                        // when it is null.
                                        sql = "select \r\n      PedidosInternos.CCusto, \r\n      coalesce(PedidosInternos.SeqFase, 0) as SeqFase, \r\n      case \r\n          when PedidosInternos.SeqFase is null then ''\r\n          else (select top 1 Codigo from PcpOSFases where Seq = PedidosInternos.SeqFase)\r\n      end as CodFase, \r\n      case \r\n          when PedidosInternos.SeqFase is null then '0'\r\n          else (select top 1 OS from PcpOSFases where Seq = PedidosInternos.SeqFase)\r\n      end as IdOS, \r\n      coalesce(PedidosInternos.PedidoSC, '') as PedidoSC, \r\n      coalesce(PedidosInternos.TipoProducao, 'NEN') as TipoProducao \r\n from PedidosInternos (ReadUncommitted) \r\nwhere PedidosInternos.Pedido = @Numero ";

                                        using (SqlCommand cmdBuscarInt = conexaoAux.CreateCommand())
                                        {

                                            cmdBuscarInt.Connection = conexaoAux;

                                            cmdBuscarInt.CommandText = sql;

                                            cmdBuscarInt.Parameters.Clear();

                                            cmdBuscarInt.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                            using (dri = cmdBuscarInt.ExecuteReader())
                                            {
                                                while (dri.Read())
                                                {
                                                    c.Codigo = dri["CCusto"]?.ToString()?.Trim() ?? "";
                                                    // Agente is set here for every row read and again
                                                    // after CCustoDAL.Ler below. The one set after Ler
                                                    // is what the order keeps.
                                                    o.Agente = new Agente(c);
                                                    // CCusto fills both the Agente's cost center and
                                                    // o.CodCCusto, which replaces the CCusto value taken
                                                    // from the header row earlier.
                                                    o.CodCCusto = dri["CCusto"]?.ToString()?.Trim() ?? "";
                                                    o.SeqFase = Int32.Parse(dri["SeqFase"]?.ToString()?.Trim() ?? "");
                                                    o.CodFase = dri["CodFase"]?.ToString()?.Trim() ?? "";
                                                    // IdOS has no null guard of its own because the
                                                    // query above always returns a value for it. That
                                                    // value is '0' when there is no phase, and a null OS
                                                    // from PcpOSFases would become "" and make the parse
                                                    // throw.
                                                    o.IdOS = Int32.Parse(dri["IdOS"].ToString().Trim());
                                                    o.TipoProducao = dri["TipoProducao"]?.ToString()?.Trim() ?? "";
                                                }
                                            }

                                            // Fills the cost center whose Codigo was read above.
                                            // If no PedidosInternos row exists, Codigo keeps its
                                            // constructor default.
                                            CCustoDAL.Ler(c, cmdBuscarInt);

                                            o.Agente = new Agente(c);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("PedidoDAL - Falha na leitura de interno de pedido. \n" + ex.Message);
                                }

                                //PEGA PARCELAS
                                try
                                {
                                    // The collections are cleared before they are filled, so
                                    // nothing the Pedido constructor put in them ends up mixed
                                    // with the rows read from the database.
                                    o.Parcelas.Clear();

                                    sql = "";
                                    sql += "  select ";
                                    sql += "  Parcela, ";
                                    sql += "  DataVenc, ";
                                    sql += "  Valor, ";
                                    sql += "  Natureza,    ";
                                    sql += "  Carteira, ";
                                    sql += "  Especie, ";
                                    sql += "  DescIncond, ";
                                    sql += "  Situacao, ";
                                    sql += "  XComissao, ";
                                    sql += "  TaxaPermanencia, ";
                                    sql += "  DiasPermanencia, ";
                                    sql += "  TaxaAdminist, ";
                                    sql += "  VrVariacao, ";
                                    sql += "  FormaReajuste, ";
                                    sql += "  coalesce(Indice, '') as Indice, ";
                                    sql += "  coalesce(VrIndexado, 0) as VrIndexado, ";
                                    sql += "  coalesce(VrDespesas, 0) as VrDespesas, ";
                                    // Indice, VrIndexado, VrDespesas and PercMulta are coalesced,
                                    // so they can be null in the table. All the other columns are
                                    // parsed directly and must not be null.
                                    sql += "  coalesce(PercMulta, 0) as PercMulta ";
                                    sql += "  from PedidosParcelas (ReadUncommitted) ";
                                    sql += "  where PedidosParcelas.Pedido = @Numero ";

                                    using (SqlCommand cmdBuscarParc = conexaoAux.CreateCommand())
                                    {

                                        cmdBuscarParc.Connection = conexaoAux;

                                        cmdBuscarParc.CommandText = sql;

                                        cmdBuscarParc.Parameters.Clear();

                                        cmdBuscarParc.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                        using (drp = cmdBuscarParc.ExecuteReader())
                                        {
                                            // Accumulates the Valor of each installment so that
                                            // each installment's share of the total can be worked
                                            // out after the loop.
                                            decimal somaParcelas = 0;
                                            while (drp.Read())
                                            {
                                                Conta conta = new Conta();
                                                conta.Parcela = Int32.Parse(drp["Parcela"]?.ToString()?.Trim() ?? "");
                                                conta.Valor = Decimal.Parse(drp["Valor"]?.ToString()?.Trim() ?? "");
                                                conta.DataVencimento = DateTime.Parse(drp["DataVenc"]?.ToString()?.Trim() ?? "");
                                                conta.Natureza!.Id = drp["Natureza"]?.ToString()?.Trim() ?? "";
                                                conta.CodCarteira = drp["Carteira"]?.ToString()?.Trim() ?? "";
                                                conta.Especie!.Codigo = drp["Especie"]?.ToString()?.Trim() ?? "";
                                                conta.DescIncondicional = Decimal.Parse(drp["DescIncond"]?.ToString()?.Trim() ?? "");
                                                conta.Situacao = drp["Situacao"]?.ToString()?.Trim() ?? "";
                                                conta.XComissao = Decimal.Parse(drp["XComissao"]?.ToString()?.Trim() ?? "");
                                                // The TaxaPermanencia column goes into PercJuros,
                                                // and DiasPermanencia is parsed as a decimal, not as
                                                // an int.
                                                conta.PercJuros = Decimal.Parse(drp["TaxaPermanencia"]?.ToString()?.Trim() ?? "");
                                                conta.DiasPermanencia = Decimal.Parse(drp["DiasPermanencia"]?.ToString()?.Trim() ?? "");
                                                conta.TaxaAdminist = Decimal.Parse(drp["TaxaAdminist"]?.ToString()?.Trim() ?? "");
                                                conta.VrVariacao = Decimal.Parse(drp["VrVariacao"]?.ToString()?.Trim() ?? "");
                                                conta.FormaReajuste = drp["FormaReajuste"]?.ToString()?.Trim() ?? "";
                                                conta.Indice = drp["Indice"]?.ToString()?.Trim() ?? "";
                                                conta.VrIndexado = Decimal.Parse(drp["VrIndexado"]?.ToString()?.Trim() ?? "");
                                                conta.VrDespesas = Decimal.Parse(drp["VrDespesas"]?.ToString()?.Trim() ?? "");
                                                conta.PercMulta = Decimal.Parse(drp["PercMulta"]?.ToString()?.Trim() ?? "");
                                                // Gross value is the installment value plus its
                                                // variation; for example Valor 100 and VrVariacao 5
                                                // give ValorBruto 105.
                                                conta.ValorBruto = conta.Valor + conta.VrVariacao;

                                                o.Parcelas.Add(conta);

                                                somaParcelas += conta.Valor;
                                            }

                                            // Skipped when there are no installments or their
                                            // values add up to zero, which also avoids dividing by
                                            // zero below. When it runs, o.Parcelas has at least
                                            // one entry, so index 0 exists.
                                            if (somaParcelas > 0)
                                            {
                                                decimal somaTaxa = 0;

                                                foreach (Conta parc in o.Parcelas)
                                                {
                                                    // Each installment's percentage of the total,
                                                    // truncated to four decimals. For example, three
                                                    // installments of 100 give 100/300*100 = 33.33333…,
                                                    // and 333333.33 truncated and divided by 10000 gives
                                                    // 33.3333.
                                                    parc.Taxa = (Decimal.Truncate((parc.Valor / somaParcelas) * 100 * 10000)) / 10000;
                                                    somaTaxa += parc.Taxa;
                                                }

                                                // Truncation can leave the sum a little off from
                                                // 100, and the difference is put on the first
                                                // installment. In the three-way split the sum is
                                                // 99.9999, so the second test adds 0.0001 and the
                                                // first installment ends at 33.3334. The first test
                                                // applies when some values are negative and the
                                                // truncated shares add up to more than 100.
                                                if (somaTaxa > 100)
                                                    o.Parcelas[0].Taxa -= (somaTaxa - 100);

                                                if (somaTaxa < 100)
                                                    o.Parcelas[0].Taxa += (100 - somaTaxa);

                                            }
                                        }

                                    }

                                }
                                catch (Exception ex)
                                {
                                    // An installment failure stops this order and, through the
                                    // outer catch, the whole page. The order is never added to
                                    // Lista.
                                    throw new Exception("PedidoDAL - Falha na leitura de parcelas de pedido. \n" + ex.Message);
                                }

                                //PEGA DEDUCOES
                                try
                                {
                                    // Deductions come from PedidosDeducoes, one MVDeducao per row.
                                    // All five columns are parsed directly, so a null Valor, Base
                                    // or Aliquota throws.
                                    o.Deducoes.Clear();

                                    sql = "";
                                    sql += "  select ";
                                    sql += "  Tipo,    ";
                                    sql += "  Valor,    ";
                                    sql += "  Operacao,    ";
                                    sql += "  Base,    ";
                                    sql += "  Aliquota    ";
                                    sql += "  from PedidosDeducoes (ReadUncommitted) ";
                                    sql += "  where PedidosDeducoes.Pedido = @Numero ";

                                    using (SqlCommand cmdBuscarDeduc = conexaoAux.CreateCommand())
                                    {

                                        cmdBuscarDeduc.Connection = conexaoAux;

                                        cmdBuscarDeduc.CommandText = sql;

                                        cmdBuscarDeduc.Parameters.Clear();

                                        cmdBuscarDeduc.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                        using (drd = cmdBuscarDeduc.ExecuteReader())
                                        {
                                            while (drd.Read())
                                            {
                                                MVDeducao c = new MVDeducao();
                                                c.Tipo = drd["Tipo"]?.ToString()?.Trim() ?? "";
                                                c.Operacao = drd["Operacao"]?.ToString()?.Trim() ?? "";
                                                // The Base column is stored in VrBase.
                                                c.Valor = Decimal.Parse(drd["Valor"]?.ToString()?.Trim() ?? "");
                                                c.VrBase = Decimal.Parse(drd["Base"]?.ToString()?.Trim() ?? "");
                                                c.Aliquota = Decimal.Parse(drd["Aliquota"]?.ToString()?.Trim() ?? "");
                                                o.Deducoes.Add(c);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("PedidoDAL - Falha na leitura de dedução de pedido. \n" + ex.Message);
                                }

                                //PEGA DESPESAS
                                try
                                {
                                    // Expenses come from PedidosDespesas. Only Fornecedor is
                                    // coalesced, so a null Valor fails the parse below.
                                    o.Despesas.Clear();

                                    sql = "";
                                    sql += "  select ";
                                    sql += "  Codigo,    ";
                                    sql += "  Valor,    ";
                                    sql += "  FlagDentroFora,    ";
                                    sql += "  Texto,    ";
                                    sql += "  coalesce(Fornecedor, '') as Fornecedor,   ";
                                    sql += "  FlagComercial   ";
                                    sql += "  from PedidosDespesas (ReadUncommitted) ";
                                    sql += "  where PedidosDespesas.Pedido = @Numero ";

                                    using (SqlCommand cmdBuscarDesp = conexaoAux.CreateCommand())
                                    {

                                        cmdBuscarDesp.Connection = conexaoAux;

                                        cmdBuscarDesp.CommandText = sql;

                                        cmdBuscarDesp.Parameters.Clear();

                                        cmdBuscarDesp.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                        using (drs = cmdBuscarDesp.ExecuteReader())
                                        {
                                            while (drs.Read())
                                            {
                                                MVDespesa c = new MVDespesa();
                                                c.Codigo = drs["Codigo"]?.ToString()?.Trim() ?? "";
                                                c.Valor = Decimal.Parse(drs["Valor"]?.ToString()?.Trim() ?? "");
                                                c.FlagDentroFora = drs["FlagDentroFora"]?.ToString()?.Trim() ?? "";
                                                c.Texto = drs["Texto"]?.ToString()?.Trim() ?? "";
                                                // A missing supplier reads as an empty code because
                                                // of the coalesce in the query.
                                                c.CodFornecedor = drs["Fornecedor"]?.ToString()?.Trim() ?? "";
                                                c.FlagComercial = drs["FlagComercial"]?.ToString()?.Trim() ?? "";
                                                o.Despesas.Add(c);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("PedidoDAL - Falha na leitura de despesa de pedido. \n" + ex.Message);
                                }

                                //PEGA ITENS E RELACIONAMENTOS
                                try
                                {
                                    // Items are loaded before taxes and pieces because those two
                                    // sections attach their rows to the entries of o.Itens by Seq.
                                    o.Itens.Clear();

                                    sql = "";
                                    sql += "  select  ";
                                    sql += "  Seq,  ";
                                    sql += "  Pedido,  ";
                                    sql += "  Item,  ";
                                    sql += "  Produto,  ";
                                    sql += "  Nome,  ";
                                    sql += "  Unidade,  ";
                                    sql += "  Proporcao,  ";
                                    sql += "  DataPrevEntrega,  ";
                                    sql += "  Status,  ";
                                    sql += "  case  ";
                                    sql += "    when Status = 'F' then 'Fechado'  ";
                                    sql += "    when Status = 'A' then 'Aberto'  ";
                                    sql += "    else Status  ";
                                    sql += "  end as StatusNome, ";
                                    sql += "  QPedida, ";
                                    sql += "  QExpedida, ";
                                    sql += "  QFaturada, ";
                                    sql += "  QCancelada, ";
                                    sql += "  QReal, ";
                                    sql += "  MotivoCancelamento, ";
                                    sql += "  PrecoUnit,  ";
                                    sql += "  PrecoUnitTab,  ";
                                    sql += "  PrecoUnitTabMin,  ";
                                    sql += "  PrecoUnitTabMax,  ";
                                    sql += "  Bonificacao,  ";
                                    sql += "  Valor,  ";
                                    sql += "  Liberacao,  ";
                                    sql += "  LiberacaoUsuario,  ";
                                    sql += "  coalesce(LiberacaoData, '1900-01-01') as LiberacaoData, ";
                                    sql += "  CFOP,  ";
                                    sql += "  Destinacao,  ";
                                    sql += "  Propriedade,  ";
                                    sql += "  Desconto,  ";
                                    sql += "  DescontoPartePerc,  ";
                                    sql += "  DescontoParteValor,  ";
                                    sql += "  DescontoCred,  ";
                                    sql += "  Ordem,  ";
                                    sql += "  Vendedor,  ";
                                    sql += "  NomeExtra,  ";
                                    sql += "  Custo,  ";
                                    sql += "  CustoVenda,  ";
                                    sql += "  CustoMedio,  ";
                                    sql += "  Qualidade,  ";
                                    sql += "  Texto,  ";
                                    sql += "  Tipo,  ";
                                    sql += "  case   ";
                                    sql += "    when Tipo = 'N' then 'Normal'   ";
                                    sql += "    when Tipo = 'C' then 'Coleta'   ";
                                    sql += "    when Tipo = 'B' then 'BackOrder'   ";
                                    sql += "    else Tipo   ";
                                    sql += "  end as TipoNome,   ";
                                    sql += "  CodigoExternoProduto,  ";
                                    sql += "  Cest,  ";
                                    // Nota is the Seq of the first MV record linked through
                                    // MVItens.PedidoItem to this item, or 0 when no note exists
                                    // yet. With no ORDER BY, "first" is whichever row SQL Server
                                    // returns first.
                                    sql += "  coalesce((select top 1 MV.Seq from MV, MVItens where MVItens.PedidoItem = PedidosItens.Seq and MV.Seq = MVItens.SeqNota), 0) as Nota, ";
                                    // Builds a bracketed "[Serie Numero]" label from the same kind
                                    // of MV lookup. The number is converted to char(6) and
                                    // trimmed, so Serie 1 and Numero 123 give "[1 123]". With no
                                    // note the label is an empty string.
                                    sql += "  coalesce((select top 1 ('[' + trim(MV.Serie) + ' ' + trim(convert(char(6), MV.Numero)) + ']') from MV, MVItens where MVItens.PedidoItem = PedidosItens.Seq and MV.Seq = MVItens.SeqNota), '') as NotaCompleta, ";
                                    sql += "  NumeroExterno, ";
                                    sql += "  FormaEntrega ";

                                    sql += " from PedidosItens (ReadUncommitted) ";

                                    sql += " where Pedido = @Numero ";

                                    using (SqlCommand cmdBuscarItens = conexaoAux.CreateCommand())
                                    {

                                        cmdBuscarItens.Connection = conexaoAux;

                                        cmdBuscarItens.CommandText = sql;

                                        cmdBuscarItens.Parameters.Clear();

                                        cmdBuscarItens.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                        // This reuses dri, which the internal-order section used
                                        // earlier. That section's reader was already disposed by
                                        // its own using.
                                        using (dri = cmdBuscarItens.ExecuteReader())
                                        {
                                            while (dri.Read())
                                            {
                                                PedidoItem c = new PedidoItem();
                                                c.Seq = Int32.Parse(dri["Seq"]?.ToString()?.Trim() ?? "");
                                                c.Item = Int32.Parse(dri["Item"]?.ToString()?.Trim() ?? "");
                                                // Produto fills both CodAlternativo and the Produto
                                                // code, so the two start out equal.
                                                c.CodAlternativo = dri["Produto"]?.ToString()?.Trim() ?? "";
                                                c.Produto!.Codigo = dri["Produto"]?.ToString()?.Trim() ?? "";
                                                c.Nome = dri["Nome"]?.ToString()?.Trim() ?? "";
                                                c.Unidade = dri["Unidade"]?.ToString()?.Trim() ?? "";
                                                c.Proporcao = Decimal.Parse(dri["Proporcao"]?.ToString()?.Trim() ?? "");
                                                c.DataPrevEntrega = DateTime.Parse(dri["DataPrevEntrega"]?.ToString()?.Trim() ?? "");
                                                c.Status = dri["Status"]?.ToString()?.Trim() ?? "";
                                                c.StatusNome = dri["StatusNome"]?.ToString()?.Trim() ?? "";
                                                c.QPedida = Decimal.Parse(dri["QPedida"]?.ToString()?.Trim() ?? "");
                                                c.QExpedida = Decimal.Parse(dri["QExpedida"]?.ToString()?.Trim() ?? "");
                                                c.QFaturada = Decimal.Parse(dri["QFaturada"]?.ToString()?.Trim() ?? "");
                                                c.QCancelada = Decimal.Parse(dri["QCancelada"]?.ToString()?.Trim() ?? "");
                                                c.QReal = Decimal.Parse(dri["QReal"]?.ToString()?.Trim() ?? "");
                                                c.CodMotivoCancelamento = dri["MotivoCancelamento"]?.ToString()?.Trim() ?? "";
                                                c.VrUnit = Decimal.Parse(dri["PrecoUnit"]?.ToString()?.Trim() ?? "");
                                                c.PrecoUnitTabela = Decimal.Parse(dri["PrecoUnitTab"]?.ToString()?.Trim() ?? "");
                                                c.PrecoUnitTabelaMin = Decimal.Parse(dri["PrecoUnitTabMin"]?.ToString()?.Trim() ?? "");
                                                c.PrecoUnitTabelaMax = Decimal.Parse(dri["PrecoUnitTabMax"]?.ToString()?.Trim() ?? "");
                                                c.Bonificacao = dri["Bonificacao"]?.ToString()?.Trim() ?? "";
                                                c.Valor = Decimal.Parse(dri["Valor"]?.ToString()?.Trim() ?? "");
                                                c.Liberacao = dri["Liberacao"]?.ToString()?.Trim() ?? "";
                                                c.LiberacaoUsuario = dri["LiberacaoUsuario"]?.ToString()?.Trim() ?? "";
                                                c.LiberacaoData = DateTime.Parse(dri["LiberacaoData"]?.ToString()?.Trim() ?? "");
                                                c.CFOP!.Codigo = dri["CFOP"]?.ToString()?.Trim() ?? "";
                                                c.Destinacao = dri["Destinacao"]?.ToString()?.Trim() ?? "";
                                                c.Propriedade = dri["Propriedade"]?.ToString()?.Trim() ?? "";
                                                c.Desconto = Decimal.Parse(dri["Desconto"]?.ToString()?.Trim() ?? "");
                                                // DescontoParteValor and DescontoPartePerc are
                                                // assigned in a different order than they are
                                                // selected; columns are looked up by name, so the
                                                // order makes no difference.
                                                c.DescontoParteValor = Decimal.Parse(dri["DescontoParteValor"]?.ToString()?.Trim() ?? "");
                                                c.DescontoPartePerc = Decimal.Parse(dri["DescontoPartePerc"]?.ToString()?.Trim() ?? "");
                                                c.DescontoCred = Decimal.Parse(dri["DescontoCred"]?.ToString()?.Trim() ?? "");
                                                c.Ordem = Decimal.Parse(dri["Ordem"]?.ToString()?.Trim() ?? "");
                                                c.CodVendedor = dri["Vendedor"]?.ToString()?.Trim() ?? "";
                                                c.NomeExtra = dri["NomeExtra"]?.ToString()?.Trim() ?? "";
                                                c.Custo = Decimal.Parse(dri["Custo"]?.ToString()?.Trim() ?? "");
                                                c.CustoVenda = Decimal.Parse(dri["CustoVenda"]?.ToString()?.Trim() ?? "");
                                                c.CustoMedio = Decimal.Parse(dri["CustoMedio"]?.ToString()?.Trim() ?? "");
                                                c.Qualidade = Decimal.Parse(dri["Qualidade"]?.ToString()?.Trim() ?? "");
                                                c.Texto = dri["Texto"]?.ToString()?.Trim() ?? "";
                                                c.Tipo = dri["Tipo"]?.ToString()?.Trim() ?? "";
                                                c.TipoNome = dri["TipoNome"]?.ToString()?.Trim() ?? "";
                                                c.CodExternoProduto = dri["CodigoExternoProduto"]?.ToString()?.Trim() ?? "";
                                                c.Cest = dri["Cest"]?.ToString()?.Trim() ?? "";
                                                c.NumeroExterno = dri["NumeroExterno"]?.ToString()?.Trim() ?? "";
                                                c.FormaEntrega = dri["FormaEntrega"]?.ToString()?.Trim() ?? "";
                                                c.Nota = Int32.Parse(dri["Nota"]?.ToString()?.Trim() ?? "");
                                                c.NotaCompleta = dri["NotaCompleta"]?.ToString()?.Trim() ?? "";

                                                // Quantity still to deliver, in the unit scaled by
                                                // Proporcao. For example QPedida 10, QExpedida 4,
                                                // QCancelada 1 and Proporcao 2 give (10-4-1)*2 = 10.
                                                c.QAEntregar = (c.QPedida - c.QExpedida - c.QCancelada) * c.Proporcao;

                                                // Over-delivery would give a negative value. For
                                                // example QExpedida 12 in the case above gives -6,
                                                // which is clamped to 0.
                                                if (c.QAEntregar < 0)
                                                {
                                                    c.QAEntregar = 0;
                                                }

                                                // Works the same way as QAEntregar but subtracts the
                                                // invoiced quantity instead of the shipped one, and
                                                // is also clamped to 0.
                                                c.QAFaturar = (c.QPedida - c.QFaturada - c.QCancelada) * c.Proporcao;

                                                if (c.QAFaturar < 0)
                                                {
                                                    c.QAFaturar = 0;
                                                }

                                                o.Itens.Add(c);

                                            }
                                        }

                                        // Runs only after the item reader is closed, so
                                        // ProdutoDAL.Ler can be given cmdBuscarItens without
                                        // another result set open on it. CFOPDAL.Ler receives no
                                        // command.
                                        foreach (PedidoItem c in o.Itens)
                                        {
                                            ProdutoDAL.Ler(c.Produto, cmdBuscarItens);
                                            CFOPDAL.Ler(c.CFOP);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("PedidoDAL - Falha na leitura de item de pedido. \n" + ex.Message);
                                }

                                //PEGA IMPOSTOS
                                try
                                {
                                    sql = "";
                                    sql += "  select  ";
                                    sql += "  Seq,    ";
                                    sql += "  Item, ";
                                    sql += "  Imposto,    ";
                                    sql += "  VrBase,    ";
                                    sql += "  Valor,    ";
                                    sql += "  Aliquota,    ";
                                    sql += "  PercRedBase,    ";
                                    sql += "  PercAgregado,    ";
                                    sql += "  DestacaNF,    ";
                                    sql += "  case    ";
                                    sql += "    when DestacaNF = 'N' then 'Não'    ";
                                    sql += "    when DestacaNF = 'S' then 'Sim'    ";
                                    sql += "  else DestacaNF    ";
                                    sql += "  end as DestacaNFNome,  ";
                                    sql += "  FlagSomaNota,    ";
                                    sql += "  FlagCredDeb,    ";
                                    sql += "  FlagSomaRed,    ";
                                    sql += "  VrRedBase,    ";
                                    sql += "  VrAgregado,    ";
                                    sql += "  VrRedImposto,    ";
                                    sql += "  PercAproveitamento,    ";
                                    sql += "  OrigemFiscal,    ";
                                    sql += "  CST,    ";
                                    sql += "  FlagDifal,    ";
                                    sql += "  FlagFCP,    ";
                                    sql += "  CodEnquadramentoIPI,    ";
                                    sql += "  MotivoDesoneraICMS,    ";
                                    sql += "  VrSTRetidoEntrada,    ";
                                    sql += "  Regra   ";
                                    sql += "  from PedidosImpostos (ReadUncommitted) ";
                                    // Taxes for all items of the order are fetched in one query
                                    // through a subquery on PedidosItens, and each row is then
                                    // matched to its item in memory.
                                    sql += "  where PedidosImpostos.Item in (select Seq from PedidosItens (ReadUncommitted) where Pedido = @Numero) ";

                                    using (SqlCommand cmdBuscarImp = conexaoAux.CreateCommand())
                                    {

                                        cmdBuscarImp.Connection = conexaoAux;

                                        cmdBuscarImp.CommandText = sql;

                                        cmdBuscarImp.Parameters.Clear();

                                        cmdBuscarImp.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                        using (drip = cmdBuscarImp.ExecuteReader())
                                        {
                                            while (drip.Read())
                                            {
                                                MVImposto imp = new MVImposto();
                                                // Imposto rows carry their own Seq and the item's
                                                // Seq in the Item column. SeqItem is the value
                                                // matched against PedidoItem.Seq below.
                                                imp.Seq = Int32.Parse(drip["Seq"]?.ToString()?.Trim() ?? "");
                                                imp.SeqItem = Int32.Parse(drip["Item"]?.ToString()?.Trim() ?? "");
                                                imp.CodImposto = drip["Imposto"]?.ToString()?.Trim() ?? "";
                                                imp.VrBase = Decimal.Parse(drip["VrBase"]?.ToString()?.Trim() ?? "");
                                                imp.Valor = Decimal.Parse(drip["Valor"]?.ToString()?.Trim() ?? "");
                                                imp.Aliquota = Decimal.Parse(drip["Aliquota"]?.ToString()?.Trim() ?? "");
                                                // The query returns PercRedBase, and the
                                                // case-insensitive name lookup of the reader finds
                                                // it under "PercRedbase".
                                                imp.PercReducao = Decimal.Parse(drip["PercRedbase"]?.ToString()?.Trim() ?? "");
                                                imp.MVA = Decimal.Parse(drip["PercAgregado"]?.ToString()?.Trim() ?? "");
                                                imp.DestacaNF = drip["DestacaNF"]?.ToString()?.Trim() ?? "";
                                                imp.DestacaNFNome = drip["DestacaNFNome"]?.ToString()?.Trim() ?? "";
                                                imp.FlagSomaNota = drip["FlagSomaNota"]?.ToString()?.Trim() ?? "";
                                                imp.FlagCredDeb = drip["FlagCredDeb"]?.ToString()?.Trim() ?? "";
                                                imp.FlagSomaRed = drip["FlagSomaRed"]?.ToString()?.Trim() ?? "";
                                                imp.VrRedBase = Decimal.Parse(drip["VrRedBase"]?.ToString()?.Trim() ?? "");
                                                imp.VrAgregado = Decimal.Parse(drip["VrAgregado"]?.ToString()?.Trim() ?? "");
                                                imp.VrRedImposto = Decimal.Parse(drip["VrRedImposto"]?.ToString()?.Trim() ?? "");
                                                // CodRegraFiscal is always set to an empty string
                                                // here, while the Regra column goes into CodRegra
                                                // below.
                                                imp.CodRegraFiscal = "";
                                                imp.PercAproveitamento = Decimal.Parse(drip["PercAproveitamento"]?.ToString()?.Trim() ?? "");
                                                imp.OrigemFiscal = drip["OrigemFiscal"]?.ToString()?.Trim() ?? "";
                                                imp.CodCST = drip["CST"]?.ToString()?.Trim() ?? "";
                                                imp.FlagDifal = drip["FlagDifal"]?.ToString()?.Trim() ?? "";
                                                imp.FlagFCP = drip["FlagFCP"]?.ToString()?.Trim() ?? "";
                                                imp.CodEnquadramentoIPI = drip["CodEnquadramentoIPI"]?.ToString()?.Trim() ?? "";
                                                imp.MotivoDesoneracao = drip["MotivoDesoneraICMS"]?.ToString()?.Trim() ?? "";
                                                imp.VrSTRetidoEntrada = Decimal.Parse(drip["VrSTRetidoEntrada"]?.ToString()?.Trim() ?? "");
                                                imp.CodRegra = drip["Regra"]?.ToString()?.Trim() ?? "";

                                                // Every item whose Seq equals SeqItem receives the
                                                // same MVImposto instance. A tax whose item is not
                                                // in o.Itens is read and then dropped.
                                                for (int x = 0; x < o.Itens.Count; x++)
                                                {
                                                    if (o.Itens[x].Seq.Equals(imp.SeqItem))
                                                        (o.Itens[x].Impostos).Add(imp);
                                                }

                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("PedidoDAL - Falha na leitura de imposto de pedido. \n" + ex.Message);
                                }

                                //PEGA PEÇAS
                                try
                                {
                                    sql = "";
                                    sql += "  select ";
                                    sql += "  Item, ";
                                    sql += "  Medida1, ";
                                    sql += "  Medida2, ";
                                    sql += "  Medida3, ";
                                    sql += "  Quantidade ";
                                    sql += "  from PedidosPecas ";
                                    // Unlike the other queries, this one and its subquery carry no
                                    // READUNCOMMITTED hint, so they read under the connection's
                                    // default isolation level.
                                    sql += "  where PedidosPecas.Item in (select Seq from PedidosItens where Pedido = @Numero) ";

                                    using (SqlCommand cmdBuscarPecas = conexaoAux.CreateCommand())
                                    {

                                        cmdBuscarPecas.Connection = conexaoAux;

                                        cmdBuscarPecas.CommandText = sql;

                                        cmdBuscarPecas.Parameters.Clear();

                                        cmdBuscarPecas.Parameters.Add(new SqlParameter("@Numero", o.Id));

                                        // drip is reused from the tax section, whose reader was
                                        // disposed when its using block ended.
                                        using (drip = cmdBuscarPecas.ExecuteReader())
                                        {
                                            while (drip.Read())
                                            {
                                                MVPeca peca = new MVPeca();
                                                // SeqItem is kept as trimmed text. The match below
                                                // therefore compares it with Seq.ToString(), which
                                                // only succeeds while the database text of Item
                                                // matches the int's own formatting, for example "15"
                                                // and not "15.0".
                                                peca.SeqItem = drip["Item"]?.ToString()?.Trim() ?? "";
                                                peca.Medida1 = Decimal.Parse(drip["Medida1"]?.ToString()?.Trim() ?? "");
                                                peca.Medida2 = Decimal.Parse(drip["Medida2"]?.ToString()?.Trim() ?? "");
                                                peca.Medida3 = Decimal.Parse(drip["Medida3"]?.ToString()?.Trim() ?? "");
                                                peca.Quantidade = Decimal.Parse(drip["Quantidade"]?.ToString()?.Trim() ?? "");

                                                // Same as the taxes: each matching item receives the
                                                // piece, and a piece whose item is not loaded is
                                                // dropped.
                                                for (int x = 0; x < o.Itens.Count; x++)
                                                {
                                                    if (o.Itens[x].Seq.ToString().Equals(peca.SeqItem))
                                                        (o.Itens[x].Pecas).Add(peca);
                                                }

                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("PedidoDAL - Falha na leitura de peça de pedido. \n" + ex.Message);
                                }

                                //TENDO VALIDADO TUDO, PEGA SUBDADOS DE RELACIONAMENTO
                                FilialDAL.Ler(o.Filial);
                                // These Ler calls come after every sub-read has succeeded. They
                                // fill the Filial, Operacao, CPG, Natureza and Transportadora
                                // objects whose codes or Ids were set from the header row.
                                OperacaoDAL.Ler(o.Operacao);
                                CPGDAL.Ler(o.CPG);
                                NaturezaDAL.Ler(o.Natureza);
                                TransportadoraDAL.Ler(o.Transportadora);

                                // The order joins the result only here. Any exception above skips
                                // this line and leaves the loop.
                                Lista.Add(o);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every section's labelled exception ends up here and gets wrapped once more. The
                // caller sees the header message followed by the section message and the original
                // error text, and Lista is discarded.
                throw new Exception("PedidoDAL - Falha na leitura de cabeçalho de pedido. \n" + ex.Message);
            }

            // Returns the orders of the requested page in Numero order, or an empty list when the
            // page holds no rows.
            return Lista;
        }
    
    }
}
