/*
 * Reads order data from SQL Server: it loads an order's history entries into the order, answers
 * existence checks by order number, item seq, fact code or external number, lists order numbers
 * from a caller's query, and gathers open order items for a load. Each method opens its own
 * connection from RegraNegocio.Conexao, runs one query, and releases the connection before
 * returning, so no state is shared between calls and any order of calls works. AgregarApontamentos
 * and GetCarga replace the target list on the object passed in rather than returning one. Errors
 * are rethrown as a plain Exception whose text starts with "PedidoDAL - " followed by the original
 * message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Comercial;
using FiscalBr.EFDFiscal;
using Modelo.Financeiro;
using Modelo.Fiscal;
using Modelo.Patrimonio;
using System;
using System.Collections.Generic;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : Base.PersistenciaBase<Modelo.Cadastro.Pedido>
    {
        /// <summary>
        /// Loads every history entry of the order whose number is pedido.Id into
        /// pedido.Apontamentos, newest first. If Situacao is blank, it also fills Situacao from
        /// those entries.
        /// </summary>
        public static void AgregarApontamentos(Pedido pedido)
        {
            // The list is replaced before any query runs, so earlier entries are dropped and an
            // order with no history ends with an empty list rather than null.
            pedido.Apontamentos = new List<PedidoApontamento>();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string query = "";

                    try
                    {
                        // The CASE blocks turn the one- and two-letter codes of Tipo, Status and
                        // Evento into display labels in SQL. Unknown codes fall through unchanged,
                        // so TipoNome, StatusNome and EventoNome always hold some text.
                        // PosicaoNome comes from a subquery on PedidosPosicoes and is NULL when no
                        // position matches.
                        query = "select  \r\n" +
                                "        PedidosApontamentos.Seq,   \r\n" +
                                "        PedidosApontamentos.Pedido,   \r\n" +
                                "        PedidosApontamentos.Data,   \r\n" +
                                "        PedidosApontamentos.Tipo,   \r\n" +
                                "        case   \r\n" +
                                "          when PedidosApontamentos.Tipo = 'N' then 'Normal'   \r\n" +
                                "          when PedidosApontamentos.Tipo = 'C' then 'Coleta'   \r\n" +
                                "          when PedidosApontamentos.Tipo = 'B' then 'BackOrder'   \r\n" +
                                "          else PedidosApontamentos.Tipo   \r\n" +
                                "        end as TipoNome,   \r\n" +
                                "        PedidosApontamentos.Status,   \r\n" +
                                "        case   \r\n" +
                                "          when PedidosApontamentos.Status = 'A' then 'Aberto'   \r\n" +
                                "          when PedidosApontamentos.Status = 'F' then 'Fechado'   \r\n" +
                                "          else PedidosApontamentos.Status   \r\n" +
                                "        end as StatusNome,   \r\n" +
                                "        PedidosApontamentos.Evento,   \r\n" +
                                "        case   \r\n" +
                                "          when PedidosApontamentos.Evento = 'AB' then 'Abertura'   \r\n" +
                                "          when PedidosApontamentos.Evento = 'ED' then 'Edição'   \r\n" +
                                "          when PedidosApontamentos.Evento = 'AP' then 'Aprovação'   \r\n" +
                                "          when PedidosApontamentos.Evento = 'EX' then 'Execução'   \r\n" +
                                "          when PedidosApontamentos.Evento = 'FT' then 'Faturamento'   \r\n" +
                                "          when PedidosApontamentos.Evento = 'FC' then 'Fechamento'   \r\n" +
                                "          when PedidosApontamentos.Evento = 'CC' then 'Cancelamento'   \r\n" +
                                "          when PedidosApontamentos.Evento = 'PR' then 'Promoção'   \r\n" +
                                "          else PedidosApontamentos.Evento   \r\n" +
                                "        end as EventoNome,   \r\n" +
                                "\r\n" +
                                "        PedidosApontamentos.Posicao, \r\n" +
                                "        (select top 1 Nome from PedidosPosicoes where PedidosPosicoes.Codigo = PedidosApontamentos.Posicao) as PosicaoNome, \r\n" +
                                "        PedidosApontamentos.Gasto, \r\n" +
                                "        PedidosApontamentos.Observacao,   \r\n" +
                                "        PedidosApontamentos.Responsavel   \r\n" +
                                "   from PedidosApontamentos   (ReadUncommitted)\r\n" +
                                "  where PedidosApontamentos.Pedido = @Numero \r\n" +
                                "  order by PedidosApontamentos.Data desc";



                        command.CommandText = query;
                        command.Parameters.Clear();
                        // The order number is bound as a parameter, and Parameters.Clear keeps the
                        // command holding only this one value.
                        command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));

                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                PedidoApontamento pedidoApontamento = new PedidoApontamento();
                                // Seq and Pedido are read as text and parsed, so a NULL in either
                                // column yields empty text and int.Parse throws, which aborts the
                                // whole load.
                                pedidoApontamento.Numero = int.Parse(dr["Seq"].ToString().Trim());
                                pedidoApontamento.NumeroPedido = int.Parse(dr["Pedido"].ToString());
                                pedidoApontamento.Data = DateTime.Parse(dr["Data"].ToString());
                                pedidoApontamento.Tipo = dr["Tipo"].ToString().Trim();
                                pedidoApontamento.TipoNome = dr["TipoNome"].ToString().Trim();
                                pedidoApontamento.Status = dr["Status"].ToString().Trim();
                                pedidoApontamento.StatusNome = dr["StatusNome"].ToString().Trim();
                                pedidoApontamento.Evento = dr["Evento"].ToString().Trim();
                                pedidoApontamento.EventoNome = dr["EventoNome"].ToString().Trim();

                                pedidoApontamento.Posicao = dr["Posicao"].ToString().Trim();
                                pedidoApontamento.PosicaoNome = dr["PosicaoNome"].ToString().Trim();
                                // A NULL Gasto also reaches decimal.Parse as empty text and fails.
                                // The text columns instead become empty strings through ToString
                                // and Trim.
                                pedidoApontamento.Gasto = decimal.Parse(dr["Gasto"].ToString());
                                pedidoApontamento.Observacao = dr["Observacao"].ToString().Trim();
                                pedidoApontamento.CodResponsavel = dr["Responsavel"].ToString().Trim();

                                pedido.Apontamentos.Add(pedidoApontamento);
                                // Situacao is checked on every row, so it takes the PosicaoNome of
                                // the first entry in date-descending order whose position name is
                                // not blank. For example, if the newest entry has no matching
                                // position and the next has one, the second entry's name is used.
                                // If Situacao already had a value, it is never changed.
                                if (pedido.Situacao.Trim().Equals(""))
                                {
                                    pedido.Situacao = pedidoApontamento.PosicaoNome;
                                }

                            }

                        }

                    }

                    catch (Exception ex)
                    {
                        // A failure inside the query is wrapped here and then wrapped again by the
                        // outer catch, so the caller sees both prefixes before the database
                        // message.
                        throw new Exception("PedidoDAL - Falha na agregação de apontamento de pedido. \n" + ex.Message);
                    }

                }
                catch (Exception ex)
                {
                    // The outer catch also covers failures while building the command, after the
                    // connection has already opened.
                    throw new Exception(
                        "PedidoDAL - Falha na agregação de apontamentos de pedido. \n" + ex.Message);
                }
            }
        }

        #region [Métodos Auxiliares]

        /// <summary>
        /// Returns true when at least one row in Pedidos has the given Numero, and false when the
        /// count is zero.
        /// </summary>
        public static bool Existe(int numero)
        {
            bool retorno = true;

            using (SqlConnection Cn = new SqlConnection(RegraNegocio.Conexao))
            {
                Cn.Open();
                SqlCommand Cmd = Cn.CreateCommand();
                Cmd.Connection = Cn;
                try
                {
                    Cmd.CommandText = "select count(*) from Pedidos where Numero = @Numero ";
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@Numero", numero));

                    // count(*) comes back from SQL Server as an int, so the unboxing cast matches
                    // the scalar type.
                    int num = (int)Cmd.ExecuteScalar();

                    if (num == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception Ex)
                {
                    throw new Exception(
                        "PedidoDAL - Falha em ver se existe de pedido pelo número. \n" + Ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Same check as Existe, but against PedidosItens.Seq, so the number here is an item
        /// sequence and not an order number.
        /// </summary>
        public static bool ExisteItem(int numero)
        {
            bool retorno = true;

            using (SqlConnection Cn = new SqlConnection(RegraNegocio.Conexao))
            {
                Cn.Open();
                SqlCommand Cmd = Cn.CreateCommand();
                Cmd.Connection = Cn;
                try
                {
                    Cmd.CommandText = "select count(*) from PedidosItens where Seq = @Seq ";
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@Seq", numero));

                    // Any count above zero keeps retorno true. Only an exact zero turns it false.
                    int num = (int)Cmd.ExecuteScalar();

                    if (num == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception Ex)
                {
                    throw new Exception(
                        "PedidoDAL - Falha em ver se existe de item de pedido pelo seq. \n" + Ex.Message);
                }
                finally
                {
                    // Closing in finally and disposal by the using block both end the connection.
                    // A second close on an already closed SqlConnection has no effect.
                    if (Cn != null)
                    {
                        Cn.Close();
                    }
                }

                return retorno;
            }
        }

        /// <summary>
        /// Counts orders that match both the number and the fact code, so an order that exists
        /// under another Fato returns false.
        /// </summary>
        public static bool ExisteFato(string fato, int numero)
        {
            bool retorno = true;

            using (SqlConnection Cn = new SqlConnection(RegraNegocio.Conexao))
            {
                Cn.Open();
                SqlCommand Cmd = Cn.CreateCommand();
                Cmd.Connection = Cn;
                try
                {
                    Cmd.CommandText = "select count(*) from Pedidos where Numero = @Numero and Fato = @Fato ";
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@Numero", numero));
                    // The fact code is trimmed before binding, so padded input such as " SAI "
                    // matches "SAI". A null fato throws here and is reported through the catch.
                    Cmd.Parameters.Add(new SqlParameter("@Fato", fato.Trim()));

                    int num = (int)Cmd.ExecuteScalar();

                    if (num == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception Ex)
                {
                    throw new Exception(
                        "PedidoDAL - Falha em ver se existe de pedido pelo fato e número. \n" + Ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Looks up an order by its external number together with the customer's Cnpj. When a
        /// seller code is given, the seller must match as well. Returns the internal order Numero
        /// of one matching row, or 0 when nothing matches.
        /// </summary>
        public static long ExistePedidoExterno(string numeroInterno, string cnpjCliente, string codigoVendedor = null)
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                SqlCommand Cmd = connection.CreateCommand();
                Cmd.Connection = connection;
                try
                {
                    // The seller condition is spliced into the SQL text only when codigoVendedor
                    // is not blank by StringVaziaNulaEmBranco. The vendor parameter below is added
                    // under the same test, so the placeholder and its value are always present or
                    // absent together.
                    Cmd.CommandText =
                        @"select top 1
    pedidos.Numero 
    from pedidos
    inner join pedidosClifor on pedidosClifor.pedido = pedidos.Numero
    inner join clifor on clifor.Codigo = pedidosClifor.Clifor
    where NumeroInterno = @NumeroInterno 
    " + (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoVendedor) ? "" : " and pedidosClifor.Vendedor = @CodigoVendedor ") + @"
    and clifor.Cnpj = @CnpjCliente";
                    
                    Cmd.Parameters.Clear();
                    Cmd.Parameters.Add(new SqlParameter("@NumeroInterno", numeroInterno));
                    Cmd.Parameters.Add(new SqlParameter("@CnpjCliente", cnpjCliente));
                    
                    // With codigoVendedor null or blank, neither the clause nor the parameter
                    // exists, and any seller of that customer's order matches.
                    if (!Modelo._Util.Util.StringVaziaNulaEmBranco(codigoVendedor)) 
                        Cmd.Parameters.Add(new SqlParameter("@CodigoVendedor", codigoVendedor));
                    
                    

                    // Unlike the other lookups, the connection opens only after the command and
                    // its parameters are fully built.
                    connection.Open();
                    
                    object teste = Cmd.ExecuteScalar();
                    
                    // ExecuteScalar gives null when no row matches, which maps to 0. A found
                    // Numero is unboxed as long.
                    var num = teste == null ? 0 : (long)teste;

                    return num;
                }
                catch (Exception Ex)
                {
                    // The message carries the customer, the external number and the seller, so a
                    // failed lookup can be traced to its inputs.
                    throw new Exception(
                        $"PedidoDAL - Falha em ver se existe de pedido externo. Cliente: {cnpjCliente}. Numero Ext. {numeroInterno}. Vendedor: {codigoVendedor}.{Environment.NewLine}{Ex.Message}");
                }
            }
        }

        #endregion

        #region [Métodos - Get]

        /// <summary>
        /// Runs the caller's SQL text exactly as given and returns the Numero column of every row
        /// in reading order. The query must therefore expose a column named Numero whose text
        /// parses as an int, or the read fails and is wrapped below.
        /// </summary>
        public static IList<int> GetColecao(string query)
        {
            try
            {
                IList<int> listaNumeros = new List<int>();

                using (SqlConnection Cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    Cn.Open();
                    SqlCommand Cmd = Cn.CreateCommand();
                    Cmd.Connection = Cn;
                    // No parameters are set, so all values must already be inside the query text.
                    Cmd.CommandText = query;

                    using (SqlDataReader dr = Cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            int num = int.Parse((dr["Numero"].ToString()));
                            listaNumeros.Add(num);
                        }
                    }

                    return listaNumeros;
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(
                    "PedidoDAL - Falha leitura de coleção.\n" + Ex.Message + "\n");
            }
        }

        /// <summary>
        /// Fills carga.CargaPedidos with one entry per open order item that can still be shipped.
        /// It draws on sales orders and branch transfers inside the emission and expected-delivery
        /// date windows of filtro, leaving out items already assigned to any load.
        /// </summary>
        public static void GetCarga(Carga carga, CargaFiltros filtro)
        {
            try
            {
                // The list is replaced up front, so a filter with no matches leaves an empty list,
                // and an earlier content of the load is discarded.
                carga.CargaPedidos = new List<CargaPedido>();

                // First branch of the union: sales orders. The delivery address and route come
                // from PedidosClifor, and AgenteNome is the customer's name. Volume and Peso are
                // the product's unit values times the item's QReal; for example, a unit Peso of
                // 2.5 with QReal 4 gives 10.
                string query = @"
select 
       Pedidos.Numero as Numero, 
       Pedidos.Data as Data, 
       Pedidos.DataPrevEntrega as DataPrevEntrega, 
       PedidosClifor.Cidade as Cidade,
       PedidosClifor.Bairro as Bairro,
       PedidosClifor.Logradouro as Logradouro,
       (select top 1 Nome from Clifor where Codigo = PedidosClifor.Clifor) as AgenteNome,
       Pedidos.Valor as ValorPedido,
       Pedidos.Filial as Filial,
       (select top 1 Nome from Filiais where Codigo = Pedidos.Filial) as FilialNome,
       (select top 1 Nome from Transportadoras where Codigo = Pedidos.Transportadora) as TransportadoraNome,
       (select top 1 Nome from Rotas where Codigo = PedidosClifor.Rota) as RotaNome,
       Pedidos.Observacao,
       Pedidos.Tic,
       Pedidos.Fato,
       Pedidos.Tipo,
       (select top 1 Nome from CPG where Codigo = Pedidos.CPG) as CPGNome,
       PedidosItens.Valor as ValorItem,

       PedidosItens.Seq as SeqItem,
       ((select top 1 Volume from Produtos where Codigo = PedidosItens.Produto) * PedidosItens.QReal) as Volume,
       ((select top 1 Peso from Produtos where Codigo = PedidosItens.Produto) * PedidosItens.QReal)as Peso,
       PedidosItens.Valor as ValorItem,
       PedidosItens.QReal as QReal,
       PedidosItens.Unidade as Unidade,
       PedidosItens.Produto as ProdutoCod,
       PedidosItens.CodAlternativo as CodAlternativo,
       PedidosItens.Nome as Nome,
       (select top 1 Nome from Produtos where Codigo = PedidosItens.Produto) as ProdutoNome,
       PedidosItens.Tipo as TipoItem,
       case
          when PedidosItens.Tipo = 'N' then 'Normal'
          when PedidosItens.Tipo = 'B' then 'Backorder'
          when PedidosItens.Tipo = 'C' then 'Orçamento'
          else PedidosItens.Tipo
          end as TipoNome

  from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted), PedidosClifor (ReadUncommitted)";

                // Only sales orders (Fato 'SAI') enter this branch. PedidosItens is tied to
                // Pedidos by the item's Pedido column.
                query += @"  where Pedidos.Fato = 'SAI' ";
                query += @"    and PedidosItens.Pedido = Pedidos.Numero ";
                // The lower bound is the bare date, so it means midnight. The upper bound adds
                // 23:59:59, so a range from day D1 to day D2 includes everything emitted on D2.
                query +=
                    @"  and Pedidos.Data between '" + filtro.DataEmissaoInf.ToString("yyyyMMdd") + @"' and '" +
                    filtro.DataEmissaoSup.ToString("yyyyMMdd 23:59:59") + @"' ";
                // The branch, carrier and delivery-method list filters from GetWhere are appended
                // in the same way to both union branches, so each branch sees the same choices.
                query += Persistencia._Util.UtilPersistencia.GetWhere("Pedidos.Filial", filtro.FilialLista.Trim());
                query += Persistencia._Util.UtilPersistencia.GetWhere("Pedidos.Transportadora",
                    filtro.TransportadoraLista.Trim());
                query +=
                    @"    and Pedidos.DataPrevEntrega between '" + filtro.DataEntregaInf.ToString("yyyyMMdd") +
                    @"' and '" + filtro.DataEntregaSup.ToString("yyyyMMdd 23:59:59") + @"' ";
                query += @"    and Pedidos.Status = 'A' ";
                query += @"    and PedidosItens.Pedido = Pedidos.Numero ";
                query += @"    and PedidosItens.Status = 'A' ";
                // An item qualifies only while ordered minus shipped minus cancelled is above
                // zero. For example, 10 ordered, 6 shipped and 4 cancelled leaves 0 and excludes
                // the item. Only types N and B pass, so items of type C are never listed.
                query += @"    and (PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) > 0 ";
                query += @"    and PedidosItens.Tipo  in ('N', 'B') ";
                query += @"    and PedidosItens.QPedida > (PedidosItens.QCancelada + PedidosItens.QExpedida) ";
                query += Persistencia._Util.UtilPersistencia.GetWhere("PedidosItens.FormaEntrega",
                    filtro.FormaEntregaLista.Trim());
                // Any item Seq that already appears in CargasPedidos is skipped. Once an item is
                // placed on a load, later calls no longer offer it.
                query += @"    and PedidosItens.Seq not in (select PedidoItem from CargasPedidos (ReadUncommitted)) ";
                // Only delivery methods whose CifFob is '0' or '3' in FormasEntregas are accepted.
                query += @"    and PedidosItens.FormaEntrega in (select Id from FormasEntregas (ReadUncommitted) where CifFob = '0' or CifFob = '3') ";
                query += @"    and PedidosClifor.Pedido = Pedidos.Numero ";
                // The route filter applies only to sales orders, because transfers have no
                // PedidosClifor row or route.
                query += Persistencia._Util.UtilPersistencia.GetWhere("PedidosClifor.Rota", filtro.RotaLista.Trim());
                // UNION (not UNION ALL) removes rows that are identical in every column, so both
                // branches must keep the same column list in the same order.
                query += @" union ";
                // Second branch: branch transfers. Address and route columns are empty strings.
                // AgenteNome is the name of the branch in PedidosTransferencias, and TipoNome is
                // fixed to 'Normal' even for type B items.
                query += @"
select 
       Pedidos.Numero as Numero, 
       Pedidos.Data as Data, 
       Pedidos.DataPrevEntrega as DataPrevEntrega, 
       '' as Cidade,
       '' as Bairro,
       '' as Logradouro,
       (select top 1 Nome from Filiais where Codigo = PedidosTransferencias.Filial) as AgenteNome,
       Pedidos.Valor as ValorPedido,
       Pedidos.Filial as Filial,
       (select top 1 Nome from Filiais where Codigo = Pedidos.Filial) as FilialNome,
       (select top 1 Nome from Transportadoras where Codigo = Pedidos.Transportadora) as TransportadoraNome,
       '' as RotaNome,
       Pedidos.Observacao,
       Pedidos.Tic,
       Pedidos.Fato,
       Pedidos.Tipo,
       (select top 1 Nome from CPG where Codigo = Pedidos.CPG) as CPGNome,
       PedidosItens.Valor as ValorItem,

       PedidosItens.Seq as SeqItem,
       ((select top 1 Volume from Produtos where Codigo = PedidosItens.Produto) * PedidosItens.QReal) as Volume,
       ((select top 1 Peso from Produtos where Codigo = PedidosItens.Produto) * PedidosItens.QReal)as Peso,
       PedidosItens.Valor as ValorItem,
       PedidosItens.QReal as QReal,
       PedidosItens.Unidade as Unidade,
       PedidosItens.Produto as ProdutoCod,
       PedidosItens.CodAlternativo as CodAlternativo,
       PedidosItens.Nome as Nome,
       (select top 1 Nome from Produtos where Codigo = PedidosItens.Produto) as ProdutoNome,
       PedidosItens.Tipo as TipoItem,
       'Normal' as TipoNome

  from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted), PedidosTransferencias (ReadUncommitted)";

                // Only transfer orders (Fato 'STF') enter this branch. Every other filter repeats
                // the sales branch except the route.
                query += @"  where Pedidos.Fato = 'STF'  ";
                query += @"    and PedidosItens.Pedido = Pedidos.Numero ";
                query +=
                    @"  and Pedidos.Data between '" + filtro.DataEmissaoInf.ToString("yyyyMMdd") + @"' and '" +
                    filtro.DataEmissaoSup.ToString("yyyyMMdd 23:59:59") + @"' ";
                query += Persistencia._Util.UtilPersistencia.GetWhere("Pedidos.Filial", filtro.FilialLista.Trim());
                query += Persistencia._Util.UtilPersistencia.GetWhere("Pedidos.Transportadora",
                    filtro.TransportadoraLista.Trim());
                query +=
                    @"    and Pedidos.DataPrevEntrega between '" + filtro.DataEntregaInf.ToString("yyyyMMdd") +
                    @"' and '" + filtro.DataEntregaSup.ToString("yyyyMMdd 23:59:59") + @"' ";
                query += @"    and Pedidos.Status = 'A' ";
                query += @"    and PedidosItens.Pedido = Pedidos.Numero ";
                query += @"    and PedidosItens.Status = 'A' ";
                query += @"    and (PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) > 0 ";
                query += @"    and PedidosItens.Tipo  in ('N', 'B') ";
                query += @"    and PedidosItens.QPedida > (PedidosItens.QCancelada + PedidosItens.QExpedida) ";
                query += Persistencia._Util.UtilPersistencia.GetWhere("PedidosItens.FormaEntrega",
                    filtro.FormaEntregaLista.Trim());
                query += @"    and PedidosItens.Seq not in (select PedidoItem from CargasPedidos (ReadUncommitted)) ";
                query += @"    and PedidosItens.FormaEntrega in (select Id from FormasEntregas (ReadUncommitted) where CifFob = '0' or CifFob = '3') ";
                // The join to PedidosTransferencias is what makes a transfer order appear at all.
                // A transfer order with no row there is left out.
                query += @"    and PedidosTransferencias.Pedido = Pedidos.Numero ";
                // Sorting by the first column orders the combined rows by order number. Items of
                // the same order therefore sit together, in no set order within the order.
                query += @" order by 1 ";

                using (SqlConnection Cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    Cn.Open();
                    SqlCommand Cmd = Cn.CreateCommand();
                    Cmd.Connection = Cn;
                    Cmd.CommandText = query;

                    using (SqlDataReader dr = Cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // num is parsed again for Pedido.Id below and is not read after this.
                            int num = int.Parse((dr["Numero"].ToString()));
                            CargaPedido cargaPedido = new CargaPedido();
                            // Every entry starts with Entra "N" and Id 0, so the caller receives
                            // items that are not yet flagged or saved as part of the load.
                            cargaPedido.Entra = "N";
                            cargaPedido.Id = 0;
                            cargaPedido.Pedido.Id = int.Parse((dr["Numero"].ToString()));
                            cargaPedido.Pedido.DataPedido = DateTime.Parse(dr["Data"].ToString());
                            cargaPedido.Pedido.DataPrevEntrega = DateTime.Parse(dr["DataPrevEntrega"].ToString());
                            cargaPedido.Pedido.EnderecoEntrega.Cidade = dr["Cidade"].ToString();
                            cargaPedido.Pedido.EnderecoEntrega.Bairro = dr["Bairro"].ToString();
                            cargaPedido.Pedido.EnderecoEntrega.Logradouro = dr["Logradouro"].ToString();
                            cargaPedido.Pedido.EnderecoEntrega.Rota.Nome = dr["RotaNome"].ToString();
                            cargaPedido.Pedido.Agente.Nome = dr["AgenteNome"].ToString();
                            cargaPedido.Pedido.Valor = decimal.Parse(dr["ValorPedido"].ToString());
                            cargaPedido.Pedido.Filial.Nome = dr["FilialNome"].ToString();
                            cargaPedido.Pedido.Transportadora.Nome = dr["TransportadoraNome"].ToString();
                            cargaPedido.PedidoItem.Seq = int.Parse(dr["SeqItem"].ToString());
                            // Quantidade and PedidoItem.QReal both take QReal, the real quantity,
                            // not the remaining balance the filter checked.
                            cargaPedido.Quantidade = decimal.Parse(dr["QReal"].ToString());
                            cargaPedido.Pedido.Observacao = dr["Observacao"].ToString().Trim();
                            cargaPedido.Pedido.Tic = dr["Tic"].ToString().Trim();
                            cargaPedido.Pedido.TipoPedido = dr["Tipo"].ToString().Trim();
                            cargaPedido.Pedido.CPG.Nome = dr["CPGNome"].ToString().Trim();
                            cargaPedido.PedidoItem.Valor = decimal.Parse(dr["ValorItem"].ToString());
                            cargaPedido.PedidoItem.CodAlternativo = dr["CodAlternativo"].ToString();
                            cargaPedido.PedidoItem.Produto.Codigo = dr["ProdutoCod"].ToString();
                            cargaPedido.PedidoItem.Produto.Nome = dr["ProdutoNome"].ToString();
                            cargaPedido.PedidoItem.Nome = dr["Nome"].ToString();
                            cargaPedido.PedidoItem.QReal = decimal.Parse(dr["QReal"].ToString());
                            cargaPedido.PedidoItem.Unidade = dr["Unidade"].ToString();
                            // If the product has no row in Produtos, Volume and Peso come back
                            // NULL. decimal.Parse then gets empty text and the whole load fails
                            // through the catch below.
                            cargaPedido.PedidoItem.Volume = decimal.Parse(dr["Volume"].ToString());
                            cargaPedido.PedidoItem.PesoBruto = decimal.Parse(dr["Peso"].ToString());
                            cargaPedido.PedidoItem.Tipo = dr["TipoItem"].ToString();
                            cargaPedido.PedidoItem.TipoNome = dr["TipoNome"].ToString();

                            carga.CargaPedidos.Add(cargaPedido);
                        }
                    }

                    // Returning here ends the read after the reader and connection are disposed.
                    // The results exist only in carga.CargaPedidos.
                    return;
                }
            }
            catch (Exception Ex)
            {
                // Any failure, whether while building the query, reading rows or parsing values,
                // ends up as this single message. Rows added before the failure stay in
                // carga.CargaPedidos.
                throw new Exception("PedidoDAL - Falha leitura de coleção para carga.\n" + Ex.Message + "\n");
            }
        }

        #endregion
    }
}
