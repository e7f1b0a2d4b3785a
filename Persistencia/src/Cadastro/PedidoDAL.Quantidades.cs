/*
 * Builds SQL Server command parameters for order headers and order lines, and reads quantity
 * totals for a product from the order and purchase-request tables. Parametrizar and
 * ParametrizarItem only fill an existing SqlCommand; the caller supplies the SQL text and runs it.
 * The query methods each open their own connection from RegraNegocio.Conexao and run one
 * parameterised statement. They turn any failure into a plain Exception with a fixed prefix. The
 * sums return the still-open quantity (ordered minus shipped minus cancelled) of open orders,
 * split by direction (outgoing SAI/SIN or incoming ENT) and by line type.
 */
using Persistencia.Base;
using System;
using Modelo;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : PersistenciaBase<Pedido>
    {

        /// <summary>
        /// Copies the header fields of an order onto the command's parameters, keyed by the names
        /// the caller's SQL must use. Every string property, and each nested object read here
        /// (Filial, Operacao, CPG, Transportadora, Natureza, Posicao), must be non-null, because
        /// Trim and member access run without null checks. A null value throws a
        /// NullReferenceException before any SQL runs.
        /// </summary>
        private static void Parametrizar(SqlCommand command, Pedido pedido)
        {
                // Clearing first lets one command object be reused across several calls without
                // duplicate parameter names piling up.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                command.Parameters.Add(new SqlParameter("@NumeroInterno", pedido.NumeroInterno.Trim()));
                command.Parameters.Add(new SqlParameter("@NumeroExterno", pedido.NumeroExterno.Trim()));
                command.Parameters.Add(new SqlParameter("@Fato", pedido.Fato.Trim()));
                // Related entities are stored by code or Id only, trimmed, rather than as whole
                // objects.
                command.Parameters.Add(new SqlParameter("@Filial", pedido.Filial.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Tipo", pedido.TipoPedido.Trim()));
                command.Parameters.Add(new SqlParameter("@Operacao", pedido.Operacao.Id.Trim()));
                // Dates and numeric values are passed untrimmed, with the provider inferring the
                // SQL type from the .NET value.
                command.Parameters.Add(new SqlParameter("@Data", pedido.DataPedido));
                command.Parameters.Add(new SqlParameter("@DataPrevEntrega", pedido.DataPrevEntrega));
                command.Parameters.Add(new SqlParameter("@Status", pedido.Status.Trim()));
                command.Parameters.Add(new SqlParameter("@CPG", pedido.CPG.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Transportadora", pedido.Transportadora.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@TextoFiscal", pedido.TextoFiscal.Trim()));
                command.Parameters.Add(new SqlParameter("@Valor", pedido.Valor));
                command.Parameters.Add(new SqlParameter("@Liberacao", pedido.Liberacao.Trim()));
                command.Parameters.Add(new SqlParameter("@LiberacaoMotivo", pedido.LiberacaoMotivo.Trim()));
                command.Parameters.Add(new SqlParameter("@LiberacaoUsuario", pedido.LiberacaoUsuario.Trim()));
                command.Parameters.Add(new SqlParameter("@LiberacaoData", pedido.LiberacaoData));
                command.Parameters.Add(new SqlParameter("@Destinacao", pedido.Destinacao.Trim()));
                command.Parameters.Add(new SqlParameter("@Natureza", pedido.Natureza.Id.Trim()));
                command.Parameters.Add(new SqlParameter("@Desconto", pedido.Desconto));
                command.Parameters.Add(new SqlParameter("@Deducoes", pedido.VrDeducoes));
                command.Parameters.Add(new SqlParameter("@DespesaDentro", pedido.VrDespesaDentro));
                command.Parameters.Add(new SqlParameter("@DespesaFora", pedido.VrDespesaFora));
                command.Parameters.Add(new SqlParameter("@Razao", pedido.Razao));
                command.Parameters.Add(new SqlParameter("@Tic", pedido.Tic.Trim()));
                command.Parameters.Add(new SqlParameter("@HorarioEntrega", pedido.HorarioEntrega.Trim()));
                command.Parameters.Add(new SqlParameter("@SubstitutoTributario", pedido.SubstitutoTributario.Trim()));
                command.Parameters.Add(new SqlParameter("@Observacao", pedido.Observacao.Trim()));
                command.Parameters.Add(new SqlParameter("@Posicao", pedido.Posicao.Id.Trim()));
                command.Parameters.Add(new SqlParameter("@Qualidade", pedido.Qualidade));
                command.Parameters.Add(new SqlParameter("@DespesaComercial", pedido.DespesaComercial));
                command.Parameters.Add(new SqlParameter("@CCusto", pedido.CodCCusto.Trim()));
                command.Parameters.Add(new SqlParameter("@Origem", pedido.Origem.Trim()));
                command.Parameters.Add(new SqlParameter("@Cifob", pedido.CifFob.Trim()));
                command.Parameters.Add(new SqlParameter("@FlagEnviadoPDV", pedido.FlagEnviadoPDV.Trim()));
                // This is the only header value passed through Util.GetDBNull, and it is trimmed
                // before the call.
                command.Parameters.Add(new SqlParameter("@CodMunicPrestServ", Util.GetDBNull<string>(pedido.CodMunicipioPrestServ.Trim())));
        }

        private static void ParametrizarItem(SqlCommand command, Pedido pedido, PedidoItem item)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Seq", item.Seq));
            command.Parameters.Add(new SqlParameter("@Pedido", pedido.Id));
            command.Parameters.Add(new SqlParameter("@Item", item.Item));
            command.Parameters.Add(new SqlParameter("@Produto", item.Produto.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@CodAlternativo", item.CodAlternativo.Trim()));
            command.Parameters.Add(new SqlParameter("@Nome", item.Nome.Trim()));
            command.Parameters.Add(new SqlParameter("@Unidade", item.Unidade.Trim()));
            command.Parameters.Add(new SqlParameter("@Proporcao", item.Proporcao));
            command.Parameters.Add(new SqlParameter("@DataPrevEntrega", item.DataPrevEntrega));
            command.Parameters.Add(new SqlParameter("@Status", item.Status.Trim()));
            command.Parameters.Add(new SqlParameter("@QPedida", item.QPedida));
            command.Parameters.Add(new SqlParameter("@QExpedida", item.QExpedida));
            command.Parameters.Add(new SqlParameter("@QFaturada", item.QFaturada));
            command.Parameters.Add(new SqlParameter("@QCancelada", item.QCancelada));
            command.Parameters.Add(new SqlParameter("@QReal", item.QReal));
            command.Parameters.Add(new SqlParameter("@MotivoCancelamento", item.CodMotivoCancelamento.Trim()));
            command.Parameters.Add(new SqlParameter("@PrecoUnit", item.VrUnit));
            command.Parameters.Add(new SqlParameter("@PrecoUnitTab", item.PrecoUnitTabela));
            command.Parameters.Add(new SqlParameter("@PrecoUnitTabMin", item.PrecoUnitTabelaMin));
            // Caps the table maximum price at 99999999 before it is sent. For example, 150000000
            // is stored as 99999999, while 250.75 passes through unchanged.
            command.Parameters.Add(new SqlParameter("@PrecoUnitTabMax", item.PrecoUnitTabelaMax > 99999999 ? 99999999 : item.PrecoUnitTabelaMax));
            command.Parameters.Add(new SqlParameter("@VrNeutralizado", item.VrNeutralizado));
            command.Parameters.Add(new SqlParameter("@Bonificacao", item.Bonificacao.Trim()));
            command.Parameters.Add(new SqlParameter("@Texto", item.Texto.Trim()));
            command.Parameters.Add(new SqlParameter("@Valor", item.Valor));
            command.Parameters.Add(new SqlParameter("@Liberacao", item.Liberacao.Trim()));
            command.Parameters.Add(new SqlParameter("@LiberacaoUsuario", item.LiberacaoUsuario.Trim()));
            command.Parameters.Add(new SqlParameter("@LiberacaoData", item.LiberacaoData));
            command.Parameters.Add(new SqlParameter("@CFOP", item.CFOP.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@CCT", item.CCT.Id.Trim()));
            command.Parameters.Add(new SqlParameter("@Destinacao", item.Destinacao.Trim()));
            command.Parameters.Add(new SqlParameter("@Propriedade", item.Propriedade.Trim()));
            command.Parameters.Add(new SqlParameter("@Desconto", item.Desconto));
            command.Parameters.Add(new SqlParameter("@DescontoParteValor", item.DescontoParteValor));
            command.Parameters.Add(new SqlParameter("@DescontoPartePerc", item.DescontoPartePerc));
            command.Parameters.Add(new SqlParameter("@DescontoCred", item.DescontoCred));
            command.Parameters.Add(new SqlParameter("@Ordem", item.Ordem));
            // The extra name and the three cost figures come from the line's Produto object, so
            // the product's values at save time are written onto the line.
            command.Parameters.Add(new SqlParameter("@NomeExtra", item.Produto.NomeExtra.Trim()));
            command.Parameters.Add(new SqlParameter("@Custo", item.Produto.Custo));
            command.Parameters.Add(new SqlParameter("@CustoVenda", item.Produto.CustoVenda));
            command.Parameters.Add(new SqlParameter("@CustoMedio", item.Produto.CustoMedio));
            command.Parameters.Add(new SqlParameter("@Qualidade", item.Qualidade));
            command.Parameters.Add(new SqlParameter("@Tipo", item.Tipo.Trim()));
            command.Parameters.Add(new SqlParameter("@CodigoExterno", item.CodExternoProduto.Trim()));
            command.Parameters.Add(new SqlParameter("@NumeroExterno", item.NumeroExterno.Trim()));
            command.Parameters.Add(new SqlParameter("@Cest", item.Cest.Trim()));
            // The seller comes from the order header, not the line, so every line of one order
            // gets the same @Vendedor. Unlike the other strings, it is not trimmed before
            // Util.GetDBNull.
            command.Parameters.Add(new SqlParameter("@Vendedor", Util.GetDBNull<string>(pedido.Vendedor.Codigo)));
            command.Parameters.Add(new SqlParameter("@FormaEntrega", item.FormaEntrega.Trim()));
        }

        /// <summary>
        /// Looks up the external number and sort order of one order line by its Seq. It returns the
        /// pair as a tuple.
        /// </summary>
        public static (string numeroExterno, int ordem) GetNumeroExterno(int seqPedidoItem)
        {
            // These defaults are what the caller gets when no line has that Seq: an empty string
            // and 0.
            string numeroExterno = string.Empty;
            int ordem = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string Sql = "select NumeroExterno, Ordem From PedidosItens ";
                    Sql += "where Seq = @SeqPedidoItem";

                    command.CommandText = Sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@SeqPedidoItem", seqPedidoItem));

                    // Retorna um reader
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Each row read overwrites both values, so if several rows matched, the
                        // last one read would be returned.
                        while (reader.Read())
                        {
                            numeroExterno = reader["NumeroExterno"].ToString().Trim();
                            // Ordem must hold an integer value. An empty or non-numeric value
                            // makes int.Parse throw, and the catch below rewraps that error.
                            ordem = int.Parse(reader["Ordem"].ToString().Trim());

                        } // while (reader.Read())
                    }
                }
                catch (Exception ex)
                {
                    // Callers get a plain Exception whose message is this prefix followed by the
                    // original message text.
                    throw new Exception("PedidoDAL - Falha na busca do numero externo do pedido \n" + ex.Message);
                }
                finally
                {
                    // Close runs whether the read succeeds or throws; the enclosing using also
                    // disposes the connection afterwards.
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }
            }

            return (numeroExterno, ordem);
        }

        /// <summary>
        /// Returns how much of a product is still to be delivered on open outgoing orders, across
        /// all branches and cost centres. It counts only lines of type 'N'; lines of type 'B' are
        /// summed by GetBackOrder instead.
        /// </summary>
        public static decimal GetASair(string codigo)
        {
            decimal ASair = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string Sql = "";
                    // Each matching line adds its open remainder. For example, ordered 10, shipped
                    // 4 and cancelled 1 contributes 5.
                    Sql += " select coalesce(SUM(QPedida - QExpedida - QCancelada), 0) ";
                    // The ReadUncommitted hints read without taking shared locks. The total may
                    // therefore include rows from transactions that have not committed yet.
                    Sql += "    from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted), Produtos (ReadUncommitted) ";
                    Sql += "   where Produtos.Codigo = @Codigo ";
                    Sql += "     and PedidosItens.Produto = Produtos.Codigo ";
                    Sql += "     and Pedidos.Numero = PedidosItens.Pedido ";
                    // Only orders with Status 'A' and Tipo other than 'C' whose Fato is SAI or SIN
                    // are counted, so incoming orders (ENT) are left to GetAChegar.
                    Sql += "     and Pedidos.Status          = 'A' ";
                    Sql += "     and Pedidos.Tipo            <> 'C' ";
                    Sql += "     and Pedidos.Fato            in ('SAI', 'SIN') ";
                    // Lines whose shipped plus cancelled amount already reaches the ordered amount
                    // are skipped. A line with ordered 10, shipped 8 and cancelled 3 therefore
                    // adds nothing instead of subtracting 1.
                    Sql += "     and PedidosItens.QPedida    > (QExpedida + QCancelada) ";
                    Sql += "     and PedidosItens.Tipo       = 'N' ";

                    command.CommandText = Sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // The coalesce turns an empty match into 0 instead of DBNull. The unboxing
                    // cast needs the sum to come back as a SQL decimal or numeric value.
                    ASair = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na busca de quantidade a entregar por produto \n" + ex.Message);
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }

            }

            return ASair;
        }

        /// <summary>
        /// Same outgoing open-quantity total as the single-argument overload, restricted to orders
        /// of one branch.
        /// </summary>
        public static decimal GetASair(string codigo, string codFilial)
        {
            decimal ASair = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string Sql = "";
                    Sql += " select coalesce(SUM(QPedida - QExpedida - QCancelada), 0) ";
                    Sql += "    from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted), Produtos (ReadUncommitted) ";
                    Sql += "   where Produtos.Codigo = @Codigo ";
                    Sql += "     and PedidosItens.Produto = Produtos.Codigo ";
                    Sql += "     and Pedidos.Numero = PedidosItens.Pedido ";
                    // The branch is matched on the order header, not on the line.
                    Sql += "     and Pedidos.Filial = @CodFilial ";
                    Sql += "     and Pedidos.Status          = 'A' ";
                    Sql += "     and Pedidos.Tipo            <> 'C' ";
                    Sql += "     and Pedidos.Fato            in ('SAI', 'SIN') ";
                    Sql += "     and PedidosItens.QPedida    > (QExpedida + QCancelada) ";
                    // Like the overload without a branch and the one with a cost centre, this
                    // overload keeps only lines with Tipo = 'N'.
                    Sql += "     and PedidosItens.Tipo       = 'N' ";

                    command.CommandText = Sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    command.Parameters.Add(new SqlParameter("@CodFilial", codFilial));

                    ASair = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na busca de quantidade a entregar por produto por filial\n" + ex.Message);
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }

            }

            return ASair;
        }

        /// <summary>
        /// Same outgoing open-quantity total, restricted to orders of one branch and one cost
        /// centre. Both filters must match.
        /// </summary>
        public static decimal GetASair(string codigo, string codFilial, string codCCusto)
        {
            decimal ASair = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string Sql = "";
                    Sql += " select coalesce(SUM(QPedida - QExpedida - QCancelada), 0) ";
                    Sql += "    from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted), Produtos (ReadUncommitted) ";
                    Sql += "   where Produtos.Codigo = @Codigo ";
                    Sql += "     and PedidosItens.Produto = Produtos.Codigo ";
                    Sql += "     and Pedidos.Numero = PedidosItens.Pedido ";
                    Sql += "     and Pedidos.Filial = @CodFilial ";
                    // The cost centre is compared with the header's CCusto column, which
                    // Parametrizar fills from pedido.CodCCusto.
                    Sql += "     and Pedidos.CCusto = @CodCCusto ";
                    Sql += "     and Pedidos.Status          = 'A' ";
                    Sql += "     and Pedidos.Tipo            <> 'C' ";
                    Sql += "     and Pedidos.Fato            in ('SAI', 'SIN') ";
                    Sql += "     and PedidosItens.QPedida    > (QExpedida + QCancelada) ";
                    Sql += "     and PedidosItens.Tipo       = 'N' ";

                    command.CommandText = Sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    command.Parameters.Add(new SqlParameter("@CodFilial", codFilial));
                    command.Parameters.Add(new SqlParameter("@CodCCusto", codCCusto));

                    ASair = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na busca de quantidade a entregar por produto por c custo\n" + ex.Message);
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }

            }

            return ASair;
        }

        /// <summary>
        /// Returns the open quantity of a product on outgoing orders, counting only lines of type
        /// 'B'. It uses the same header filters and remainder rule as GetASair, so any one line
        /// adds to at most one of the two totals.
        /// </summary>
        public static decimal GetBackOrder(string codigo)
        {
            decimal backOrder = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string Sql = "";
                    Sql += " select coalesce(SUM(QPedida - QExpedida - QCancelada), 0) ";
                    Sql += "    from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted), Produtos (ReadUncommitted) ";
                    Sql += "   where Produtos.Codigo = @Codigo ";
                    // This join compares against Produtos.Codigo, as every other total in this
                    // class does.
                    Sql += "     and PedidosItens.Produto = Produtos.Codigo ";
                    Sql += "     and Pedidos.Numero = PedidosItens.Pedido ";
                    Sql += "     and Pedidos.Status          = 'A' ";
                    Sql += "     and Pedidos.Tipo            <> 'C' ";
                    Sql += "     and Pedidos.Fato            in ('SAI', 'SIN') ";
                    Sql += "     and PedidosItens.QPedida    > (QExpedida + QCancelada) ";
                    // This line-type filter is the only difference from the single-argument
                    // GetASair query.
                    Sql += "     and PedidosItens.Tipo       = 'B' ";

                    command.CommandText = Sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    backOrder = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na busca de quantidade a entregar em BackOrder por produto \n" + ex.Message);
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }

            }

            return backOrder;
        }

        /// <summary>
        /// Returns the open quantity of a product still expected on incoming orders. It uses the
        /// same remainder formula and open-status rule as the outgoing totals.
        /// </summary>
        public static decimal GetAChegar(string codigo)
        {
            decimal AChegar = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string Sql = "";
                    Sql += " select coalesce(SUM(QPedida - QExpedida - QCancelada), 0) ";
                    Sql += "    from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted), Produtos (ReadUncommitted) ";
                    Sql += "   where Produtos.Codigo = @Codigo ";
                    Sql += "     and PedidosItens.Produto = Produtos.Codigo ";
                    Sql += "     and Pedidos.Numero = PedidosItens.Pedido ";
                    Sql += "     and Pedidos.Status          = 'A' ";
                    Sql += "     and Pedidos.Tipo            <> 'C' ";
                    // Only ENT orders are counted, the counterpart of the SAI/SIN filter used by
                    // GetASair and GetBackOrder.
                    Sql += "     and Pedidos.Fato            = 'ENT' ";
                    Sql += "     and PedidosItens.QPedida    > (QExpedida + QCancelada) ";
                    // Unlike the outgoing totals, every line type except 'C' is counted here, so
                    // both 'N' and 'B' lines add to the incoming quantity.
                    Sql += "     and PedidosItens.Tipo       <> 'C' ";

                    command.CommandText = Sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    AChegar = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na busca de quantidade a chegar por produto \n" + ex.Message);
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }

            }

            return AChegar;
        }

        /// <summary>
        /// Returns the total quantity of a product on released purchase requests that have not yet
        /// been tied to an order line or a note line. It reads ComprasSolicitacoes and does not
        /// read the order tables.
        /// </summary>
        public static decimal GetSolicitada(string codigo)
        {
            decimal solicitada = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string Sql = "";
                    // The whole requested Quantidade is summed; there is no shipped or cancelled
                    // part to subtract, as there is for order lines.
                    Sql += " select coalesce(SUM(Quantidade), 0) ";
                    Sql += "    from Produtos (ReadUncommitted), ComprasSolicitacoes (ReadUncommitted) ";
                    Sql += "   where Produtos.Codigo = @Codigo ";
                    Sql += "     and ComprasSolicitacoes.Produto = Produtos.Codigo ";
                    // A request drops out of this total once either link is filled, so one that
                    // has become an order line is counted by GetAChegar instead, provided that
                    // order is an open incoming one.
                    Sql += "     and ComprasSolicitacoes.PedidoItem is null ";
                    Sql += "     and ComprasSolicitacoes.SeqNotaItem is null ";
                    // Only requests whose Liberacao is 'S' are counted; requests with any other
                    // value are left out, however large.
                    Sql += "     and ComprasSolicitacoes.Liberacao =  'S' ";

                    command.CommandText = Sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // As in the other totals, the coalesce makes a product with no matching
                    // requests return 0.
                    solicitada = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na busca de quantidade solicitada por produto \n" + ex.Message);
                }
            }

            // There is no finally block here; the using block alone closes the connection.
            return solicitada;
        }
    }
}
