/*
 * Part of the PedidoDAL class: it writes state changes for orders and order items to SQL Server,
 * and it builds the SQL text for searching orders. Promover and the one-argument Liberar and
 * AtualizarAtendimento each open their own connection and transaction, run their statements
 * through one SqlCommand, commit, and then write a log entry through LoggDAL.Incluir. The
 * overloads that take a SqlCommand run inside the caller's transaction and never commit it
 * themselves. Promover and Liberar also record an order event through GravarApontamentos on the
 * same command, so that event commits or rolls back together with the updates. GetPesq does not
 * run a query: it returns SQL assembled from a Selecao, and as a side effect it writes "*" back
 * into any filter list that was blank.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo;
using Modelo.Configuracao;
using Persistencia;
using Persistencia.Base;
using Persistencia._Util;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : PersistenciaBase<Pedido>
    {
        /// <summary>
        /// numeroItem is the PedidosItens.Seq key used by every update, while item only appears in
        /// the event text for non-cancel codes. "C" cancels the item. "P" sets the item Tipo to
        /// 'N'. "L" does what "P" does and also marks the parent order as pending. "B" sets Tipo to
        /// 'B'. Any other code runs no update but still records an event, commits and logs.
        /// </summary>
        public static void Promover(int numeroPedido, int numeroItem, string operacao, int item)
        {
            // The connection string comes from RegraNegocio.Conexao, and the using blocks dispose
            // the connection, the transaction and the command in reverse order.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                // If anything throws before Commit, disposing the uncommitted SqlTransaction rolls
                // it back, so the item updates and the event are kept or lost together.
                using (SqlTransaction transaction = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        try
                        {
                            // SqlClient refuses to execute a command on a connection that has a
                            // pending local transaction unless the command is bound to that
                            // transaction.
                            command.Transaction = transaction;
                            string sql = "";
                            if (operacao == "C")
                            {
                                // The cancelled quantity is the part not yet invoiced, computed
                                // from the row's own columns. For example, QPedida 10 and
                                // QFaturada 4 store QCancelada 6.
                                sql = "update PedidosItens " +
                                      "   set Tipo = 'C'," +
                                      "       QCancelada = QPedida - QFaturada" +
                                      " where PedidosItens.Seq = @SeqItem ";
                                command.CommandText = sql;
                                // The same command object is reused for every statement, so its
                                // parameters are cleared each time to avoid a duplicate @SeqItem.
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@SeqItem", numeroItem));
                                command.ExecuteNonQuery();
                            }

                            // The non-short-circuit | evaluates both comparisons, which gives the
                            // same result as || here. "L" enters this block and the next one.
                            if (operacao == "P" | operacao == "L")
                            {
                                sql = "update PedidosItens " +
                                      "   set Tipo = 'N'" +
                                      " where PedidosItens.Seq = @SeqItem ";
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@SeqItem", numeroItem));
                                command.ExecuteNonQuery();
                            }
                            if (operacao == "L")
                            {
                                // The order number is found through the item's Seq. GetPesq
                                // displays Liberacao 'P' as 'Pendente' and LiberacaoMotivo '+' as
                                // 'Vários'.
                                sql = "update Pedidos " +
                                      "   set Liberacao = 'P'," +
                                      "       LiberacaoMotivo = '+'" +
                                      " where Pedidos.Numero = (select top 1 Pedido from PedidosItens where Seq = @SeqItem) ";
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@SeqItem", numeroItem));
                                command.ExecuteNonQuery();
                            }


                            if (operacao == "B")
                            {
                                sql = "update PedidosItens " +
                                      "   set Tipo = 'B'" +
                                      " where PedidosItens.Seq = @SeqItem ";
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@SeqItem", numeroItem));
                                command.ExecuteNonQuery();
                            }
                            // The event is built for every operacao value, including codes that
                            // matched no block above. Evento "PR" is the default, and the cancel
                            // branch below replaces it.
                            PedidoApontamento apon = new PedidoApontamento();
                            apon.NumeroPedido = numeroPedido;
                            apon.Data = DateTime.Now;
                            apon.CodResponsavel = Comum.CodUsuario;
                            apon.Evento = "PR";
                            apon.Posicao = Generico.PosicaoPedido;
                            apon.Gasto = 0;
                            // This text uses the item argument, while the cancel text below and
                            // the log entry use numeroItem.
                            apon.Observacao = "Promoção para normal do item " + item.ToString();
                            if (operacao == "C")
                            {
                                apon.Observacao = "Cancelamento do item " + numeroItem.ToString();
                                apon.Evento = "CC";
                            }
                            // GravarApontamentos receives the command that is bound to the
                            // transaction, so the event is written inside the same unit of work.
                            GravarApontamentos(apon, command);


                            // LoggDAL.Incluir runs only after the commit, outside the transaction.
                            // An exception it throws is still caught below and reported as a
                            // promotion failure.
                            transaction.Commit();
                            LoggDAL.Incluir("Pedido", "BK", "ALTE", "Promoção para normal pedido " + numeroPedido.ToString() + " item " + numeroItem.ToString());
                        }

                        catch (Exception ex)
                        {
                            // Only ex.Message is carried into the new exception; the original
                            // exception is not attached as an inner exception.
                            throw new Exception("PedidoDAL - Falha na promoção para normal de item de pedido. \n" + ex.Message);
                        }
                    }
                }
            }


        }
        /// <summary>
        /// This overload owns the connection and the transaction. It has no catch of its own, so
        /// the wrapped exceptions from the overload below reach the caller, and disposal rolls back
        /// the work. On success it always returns an empty string.
        /// </summary>
        public static string Liberar(Pedido pedido)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                using (SqlTransaction transaction = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // The call runs the header update, the item update and the event on this
                        // command before the commit.
                        PedidoDAL.Liberar(pedido, command);
                        transaction.Commit();
                        LoggDAL.Incluir("Pedido", pedido.Id.ToString(), "ALTE", "Liberação");
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// This overload updates the order header, then copies the same liberation status, user and
        /// date onto every item of the order, then records an event. It works on the caller's
        /// command and transaction and does not commit. Liberacao, LiberacaoMotivo,
        /// LiberacaoUsuario and LiberacaoTexto are trimmed, so a null in any of them throws, and
        /// that exception is wrapped.
        /// </summary>
        public static string Liberar(Pedido pedido, SqlCommand command)
        {

            try
            {
                string sql = "";
                // Each step has its own try so the message names the failing step. The outer catch
                // wraps it again, so a header failure surfaces as "Falha na liberação." followed
                // by "Falha na liberação de pedido." and then the driver's message.
                try
                {
                    sql = " update Pedidos set " +
                          "      Pedidos.Liberacao = @Liberacao, " +
                          "      Pedidos.LiberacaoMotivo = @LiberacaoMotivo, " +
                          "      Pedidos.LiberacaoUsuario = @LiberacaoUsuario, " +
                          "      Pedidos.LiberacaoData = @LiberacaoData" +
                          " where Pedidos.Numero = @Numero ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    // Values are trimmed before they are stored, so trailing spaces from
                    // fixed-width fields are not written back.
                    command.Parameters.Add(new SqlParameter("@Liberacao", pedido.Liberacao.Trim()));
                    command.Parameters.Add(new SqlParameter("@LiberacaoMotivo", pedido.LiberacaoMotivo.Trim()));
                    command.Parameters.Add(new SqlParameter("@LiberacaoUsuario", pedido.LiberacaoUsuario.Trim()));
                    command.Parameters.Add(new SqlParameter("@LiberacaoData", pedido.LiberacaoData));
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na liberação de pedido. \n" + ex.Message);
                }
                try
                {
                    // The items are matched by the order number, not by Seq, so every item of the
                    // order receives the header's Liberacao, user and date.
                    sql = "update PedidosItens set " +
                          "   PedidosItens.Liberacao = @Liberacao, " +
                          "   PedidosItens.LiberacaoUsuario = @LiberacaoUsuario, " +
                          "   PedidosItens.LiberacaoData = @LiberacaoData" +
                          " where PedidosItens.Pedido = @Numero  ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                    command.Parameters.Add(new SqlParameter("@Liberacao", pedido.Liberacao.Trim()));
                    command.Parameters.Add(new SqlParameter("@LiberacaoMotivo", pedido.LiberacaoMotivo.Trim()));
                    command.Parameters.Add(new SqlParameter("@LiberacaoUsuario", pedido.LiberacaoUsuario.Trim()));
                    command.Parameters.Add(new SqlParameter("@LiberacaoData", pedido.LiberacaoData));
                    command.ExecuteNonQuery();

                    // The event carries the order's TipoPedido and Status as they are in the
                    // Pedido object, not as they are read back from the database.
                    PedidoApontamento apon;
                    apon = new PedidoApontamento();
                    apon.NumeroPedido = pedido.Id;
                    apon.Data = DateTime.Now;
                    apon.CodResponsavel = Comum.CodUsuario;
                    apon.Tipo = pedido.TipoPedido;
                    apon.Status = pedido.Status;
                    apon.Evento = "AB";
                    apon.Observacao = "Inclusão de Pedido";

                    // These are the values that get saved; the Evento and Observacao set just
                    // above are overwritten before GravarApontamentos runs.
                    apon.Evento = "ED";
                    apon.Observacao = "Liberação de Pedido";

                    // A non-blank LiberacaoTexto replaces the default observation. Text made only
                    // of spaces keeps "Liberação de Pedido".
                    if (!pedido.LiberacaoTexto.Trim().Equals(""))
                    {
                        apon.Observacao = pedido.LiberacaoTexto;
                    }
                    apon.Posicao = Generico.PosicaoPedido;
                    apon.Gasto = 0;
                    PedidoDAL.GravarApontamentos(apon, command);
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoDAL - Falha na liberação de item. " + ex.Message);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("PedidoDAL - Falha na liberação.\n" + ex.Message);
            }
            return "";
        }
        /// <summary>
        /// This overload owns the connection and the transaction, like Liberar, and logs under the
        /// order id with the description "Liberação".
        /// </summary>
        public static string AtualizarAtendimento(Int64 idPedido, string serieNumeroNota)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                using (SqlTransaction transaction = cn.BeginTransaction())
                {
                    using (SqlCommand command = cn.CreateCommand())
                    {
                        command.Transaction = transaction;
                        PedidoDAL.AtualizarAtendimento(idPedido, serieNumeroNota, command);
                        transaction.Commit();
                        LoggDAL.Incluir("Pedido", idPedido.ToString(), "ALTE", "Liberação");
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// The order is marked as sent by storing a prefixed note reference in Tic and setting
        /// FlagEnviadoPDV to 'S'. It uses the caller's command and transaction and does not commit.
        /// serieNumeroNota must not be null because Trim is called on it.
        /// </summary>
        public static string AtualizarAtendimento(Int64 idPedido, string serieNumeroNota, SqlCommand command)
        {
            string sql = "";
            try
            {
                // The \n inside the SQL text is only whitespace to the server.
                sql = " update Pedidos set " +
                      "        Pedidos.Tic = @Tic,\n" +
                      "        Pedidos.FlagEnviadoPDV = 'S' " +
                      " where Pedidos.Numero = @Numero ";
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", idPedido));
                // The value gets a literal "@PDV@" prefix, so " 1-123 " is stored as "@PDV@1-123".
                command.Parameters.Add(new SqlParameter("@Tic", "@PDV@" + serieNumeroNota.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("PedidoDAL - Falha na atualização de atendimento do pedido. \n" + ex.Message);
            }
            return "";
        }
        /// <summary>
        /// The SQL is built in stages: the select list from selecao.Colunas, then the from clause
        /// and joins, then the where filters, then the order by. The caller must execute the text.
        /// Blank list filters are replaced by "*" inside selecao, and "*" means no filter.
        /// </summary>
        public static string GetPesq(Selecao selecao)
        {
            string sql = "";
            try
            {
                sql += " select ";
                // selecao.Top goes in through its string form, so a Top of 100 produces "select
                // top 100  Pedidos.Numero as 'Numero'".
                sql = sql + " top " + selecao.Top + " ";
                // Numero is always the first column. Every column added later starts with a comma
                // so it can follow it.
                sql += " Pedidos.Numero as 'Numero' ";

                // Column names are matched exactly, and the output columns follow the order of
                // Colunas. An unknown name adds nothing, and a name listed twice adds its column
                // twice.
                foreach (string coluna in selecao.Colunas)
                {
                    if (coluna == "Filial") sql += ", (select (rtrim(Filiais.Nome) + ' ' + rtrim(Filiais.Codigo)) from Filiais where Filiais.Codigo = Pedidos.Filial) as Filial ";
                    if (coluna == "Número Interno") sql += ", Pedidos.NumeroInterno as 'Núm Interno' ";
                    if (coluna == "Número Externo") sql += ", Pedidos.NumeroExterno as 'Núm Externo' ";
                    if (coluna == "Fato") sql += ", Pedidos.Fato as 'Fato' ";
                    // The agent comes from a different table depending on Fato: Clifor for SAI and
                    // ENT, CCustos for SIN, and Filiais for STF. Each is shown as the name, a
                    // space and the code, and any other Fato gives ''.
                    if (coluna == "Agente")
                    {
                        sql += ", case ";
                        sql += "   when Pedidos.Fato = 'SAI' then (select (rtrim(Clifor.Nome) + ' ' + rtrim(Clifor.Codigo)) from Clifor, PedidosClifor where Pedido = Pedidos.Numero and Clifor.Codigo = PedidosClifor.Clifor) ";
                        sql += "   when Pedidos.Fato = 'ENT' then (select (rtrim(Clifor.Nome) + ' ' + rtrim(Clifor.Codigo)) from Clifor, PedidosClifor where Pedido = Pedidos.Numero and Clifor.Codigo = PedidosClifor.Clifor) ";
                        sql += "   when Pedidos.Fato = 'SIN' then (select (rtrim(CCustos.Nome) + ' ' + rtrim(CCustos.Codigo))  from CCustos,  PedidosInternos where Pedido = Pedidos.Numero and CCustos.Codigo  = PedidosInternos.CCusto) ";
                        sql += "   when Pedidos.Fato = 'STF' then (select (rtrim(Filiais.Nome) + ' ' + rtrim(Filiais.Codigo))  from Filiais,  PedidosTransferencias where Pedido = Pedidos.Numero and Filiais.Codigo = PedidosTransferencias.Filial) ";
                        sql += " else '' ";
                        sql += " end as 'Agente' ";
                    }
                    // This is the same as Agente but uses NomeReduzido for Clifor and CCustos. STF
                    // still uses Filiais.Nome.
                    if (coluna == "Agente Reduzido")
                    {
                        sql += ", case ";
                        sql += "   when Pedidos.Fato = 'SAI' then (select (rtrim(Clifor.NomeReduzido) + ' ' + rtrim(Clifor.Codigo)) from Clifor, PedidosClifor where Pedido = Pedidos.Numero and Clifor.Codigo = PedidosClifor.Clifor) ";
                        sql += "   when Pedidos.Fato = 'ENT' then (select (rtrim(Clifor.NomeReduzido) + ' ' + rtrim(Clifor.Codigo)) from Clifor, PedidosClifor where Pedido = Pedidos.Numero and Clifor.Codigo = PedidosClifor.Clifor) ";
                        sql += "   when Pedidos.Fato = 'SIN' then (select (rtrim(CCustos.NomeReduzido) + ' ' + rtrim(CCustos.Codigo))  from CCustos,  PedidosInternos where Pedido = Pedidos.Numero and CCustos.Codigo  = PedidosInternos.CCusto) ";
                        sql += "   when Pedidos.Fato = 'STF' then (select (rtrim(Filiais.Nome) + ' ' + rtrim(Filiais.Codigo))  from Filiais,  PedidosTransferencias where Pedido = Pedidos.Numero and Filiais.Codigo = PedidosTransferencias.Filial) ";
                        sql += " else '' ";
                        sql += " end as 'Agente Reduzido' ";
                    }
                    if (coluna == "Operação") sql += ", Pedidos.Operacao as 'Operação' ";
                    if (coluna == "Natureza") sql += ", Pedidos.Natureza as 'Natureza' ";
                    if (coluna == "Cond Pagamento") sql += ", (select rtrim(CPG.Nome) from CPG where Codigo = Pedidos.CPG) as 'CPG' ";
                    // Known codes are turned into labels. Any other code is shown raw through the
                    // else branch.
                    if (coluna == "Tipo Pedido")
                    {
                        sql += ", case ";
                        sql += "   when Pedidos.Tipo = 'N' then 'Normal' ";
                        sql += "   when Pedidos.Tipo = 'C' then 'Orçamento' ";
                        sql += "   when Pedidos.Tipo = 'B' then 'BackOrder' ";
                        sql += " else Pedidos.Tipo ";
                        sql += " end as 'Tipo Pedido' ";
                    }
                    if (coluna == "Data") sql += ", Pedidos.Data as 'Data' ";
                    if (coluna == "Data Prev Entrega") sql += ", Pedidos.DataPrevEntrega as 'Data Prev Ent' ";
                    if (coluna == "Status")
                    {
                        sql += ", case ";
                        sql += "   when Pedidos.Status = 'A' then 'Aberto' ";
                        sql += "   when Pedidos.Status = 'F' then 'Fechado' ";
                        sql += " else Pedidos.Status ";
                        sql += " end as 'Status' ";
                    }
                    if (coluna == "Liberação")
                    {
                        sql += ", case ";
                        sql += "   when Pedidos.Liberacao = 'S' then 'Liberado' ";
                        sql += "   when Pedidos.Liberacao = 'N' then 'Não Lib' ";
                        sql += "   when Pedidos.Liberacao = 'P' then 'Pendente' ";
                        sql += " else Pedidos.Liberacao ";
                        sql += " end as 'Liberação' ";
                    }
                    if (coluna == "Liberação Motivo")
                    {
                        sql += ", case ";
                        sql += "   when Pedidos.LiberacaoMotivo = 'L' then 'Liberado' ";
                        sql += "   when Pedidos.LiberacaoMotivo = 'N' then 'Não Lib' ";
                        sql += "   when Pedidos.LiberacaoMotivo = 'P' then 'Preço' ";
                        sql += "   when Pedidos.LiberacaoMotivo = 'C' then 'Atraso' ";
                        sql += "   when Pedidos.LiberacaoMotivo = 'M' then 'Mínimo' ";
                        sql += "   when Pedidos.LiberacaoMotivo = 'D' then 'Disponível' ";
                        sql += "   when Pedidos.LiberacaoMotivo = '+' then 'Vários' ";
                        sql += " else Pedidos.LiberacaoMotivo ";
                        sql += " end as 'LiberaçãoMotivo' ";
                    }
                    if (coluna == "Valor" || coluna == "Valor do Pedido") sql += ", Pedidos.Valor as 'Vr Pedido' ";
                    if (coluna == "Destinação")
                    {
                        sql += ", case ";
                        sql += "   when Pedidos.Destinacao = 'R' then 'Revenda' ";
                        sql += "   when Pedidos.Destinacao = 'C' then 'Consumo' ";
                        sql += "   when Pedidos.Destinacao = 'I' then 'Industr' ";
                        sql += "   when Pedidos.Destinacao = 'A' then 'Ativo' ";
                        sql += " else Pedidos.Destinacao ";
                        sql += " end as 'Destinação' ";
                    }
                    if (coluna == "Valor Desconto") sql += ", Pedidos.Desconto as 'Desconto' ";
                    if (coluna == "Valor Dedução") sql += ", Pedidos.Deducoes as 'Dedução' ";
                    if (coluna == "Despesa Dentro") sql += ", Pedidos.DespesaDentro as 'Despesa Dentro' ";
                    if (coluna == "Despesa Fora") sql += ", Pedidos.DespesaFora as 'Despesa Fora' ";
                    if (coluna == "C de Custo") sql += ", Pedidos.CCusto as 'C Custo' ";
                    // This subquery reads PedidosClifor from the left join added below, so orders
                    // without a PedidosClifor row get a null Rota.
                    if (coluna == "Rota") sql += ",  (select rtrim(Rotas.Nome) from Rotas where Codigo = PedidosClifor.Rota) as 'Rota' ";


                    if (coluna == "Observação") sql += ", Pedidos.Observacao as 'Observação' ";

                    // In header mode, Vendedor is the name and code of the first vendor found
                    // among the order's items. In item mode, it is each item's raw vendor code.
                    if (!selecao.MostrarItens)
                    {
                        if (coluna == "Vendedor") sql += ", (select top 1 (rtrim(Vendedores.Nome) + ' ' + rtrim(Vendedores.Codigo)) from PedidosItens, Vendedores where PedidosItens.Pedido = Pedidos.Numero and Vendedores.Codigo = PedidosItens.Vendedor) as 'Vendedor' ";
                    }
                    // Item columns are added only when MostrarItens is set; otherwise these names
                    // produce no column.
                    if (selecao.MostrarItens)
                    {
                        if (coluna == "Item") sql += ", PedidosItens.Item as 'Item' ";
                        if (coluna == "Produto") sql += ", rtrim(PedidosItens.Produto) as 'Produto' ";
                        if (coluna == "Nome do Produto") sql += ", rtrim(PedidosItens.Nome) as 'Nome' ";
                        if (coluna == "Nome Extra do Produto") sql += ", rtrim(PedidosItens.NomeExtra) as 'Nome Extra' ";
                        if (coluna == "Q Pedida") sql += ", PedidosItens.QPedida as 'Q Pedida' ";
                        if (coluna == "Q Expedida") sql += ", PedidosItens.QExpedida as 'Q Expedida' ";
                        if (coluna == "Q Faturada") sql += ", PedidosItens.QFaturada as 'Q Faturada' ";
                        if (coluna == "Q Cancelada") sql += ", PedidosItens.QCancelada as 'Q Cancelada' ";
                        if (coluna == "Unidade") sql += ", PedidosItens.Unidade as 'Un.' ";
                        if (coluna == "Proporção") sql += ", PedidosItens.Proporcao as 'Proporção' ";
                        if (coluna == "Tipo Item") sql += ", PedidosItens.Tipo as 'Tipo Item' ";
                        if (coluna == "Status Item") sql += ", PedidosItens.Status as 'Status Item' ";
                        if (coluna == "Texto Item") sql += ", PedidosItens.Texto as 'Texto Item' ";
                        if (coluna == "Entrega Item") sql += ", (select FormasEntregas.Nome from FormasEntregas where Id = PedidosItens.FormaEntrega) as 'Entrega' ";

                        if (coluna == "Preço Unit") sql += ", PedidosItens.PrecoUnit as 'Preço Unit' ";
                        if (coluna == "Preço Tab") sql += ", PedidosItens.PrecoUnitTab as 'Preço Tab' ";
                        if (coluna == "Vr Item") sql += ", PedidosItens.Valor as 'Vr Item' ";
                        if (coluna == "Custo") sql += ", PedidosItens.Custo as 'Custo' ";
                        if (coluna == "Custo Médio") sql += ", PedidosItens.CustoMedio as 'C Médio' ";
                        if (coluna == "Vendedor") sql += ", PedidosItens.Vendedor as 'Vendedor' ";
                        if (coluna == "Destinação Item")
                        {
                            sql += ", case ";
                            sql += "   when PedidosItens.Destinacao = 'R' then 'Revenda' ";
                            sql += "   when PedidosItens.Destinacao = 'C' then 'Consumo' ";
                            sql += "   when PedidosItens.Destinacao = 'I' then 'Industr' ";
                            sql += "   when PedidosItens.Destinacao = 'A' then 'Ativo' ";
                            sql += " else PedidosItens.Destinacao ";
                            sql += " end as 'Dest Item' ";
                        }
                        if (coluna == "Qualidade") sql += ", PedidosItens.Qualidade as 'Qualidade' ";
                    }

                }

                // Item mode lists PedidosItens and Pedidos as a comma join, and the join condition
                // is added in the where clause below. The ReadUncommitted hints read without
                // waiting on locks and can return uncommitted rows.
                if (selecao.MostrarItens)
                {
                    sql += " from PedidosItens (ReadUncommitted), Pedidos (ReadUncommitted) ";
                }
                else
                {
                    sql += " from Pedidos  (ReadUncommitted) ";
                }
                // Left joins keep orders that have no row in PedidosClifor, PedidosTransferencias
                // or PedidosInternos, so agent filters and columns can use whichever table
                // applies.
                sql += "  left join PedidosClifor (ReadUncommitted) ";
                sql += "         on PedidosClifor.Pedido = Pedidos.Numero ";
                sql += " left join PedidosTransferencias (ReadUncommitted) ";
                sql += "        on PedidosTransferencias.Pedido = Pedidos.Numero ";
                sql += " left join PedidosInternos (ReadUncommitted) ";
                sql += "        on PedidosInternos.Pedido = Pedidos.Numero ";
                // This always-present condition lets every later condition be appended with a
                // leading and.
                sql += " where Pedidos.Numero > 0 ";
                // A blank list is written back as "*" before it is tested. Each later list filter
                // follows the same pattern, and ToString would throw if the list were null.
                if (selecao.PedidosLista.ToString().Trim() == "") selecao.PedidosLista = "*";
                if (selecao.PedidosLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.Numero", selecao.PedidosLista);

                if (selecao.MostrarItens)
                {
                    // This is the join condition for the comma join above; without it every item
                    // would pair with every order.
                    sql += "   and PedidosItens.Pedido = Pedidos.Numero ";
                    if (selecao.ProdutoLista.ToString().Trim() == "") selecao.ProdutoLista = "*";
                    if (selecao.ProdutoLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("PedidosItens.Produto", selecao.ProdutoLista.ToString());
                }
                if (selecao.NumeroInternoLista.ToString().Trim() == "") selecao.NumeroInternoLista = "*";
                if (selecao.NumeroInternoLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.NumeroInterno", selecao.NumeroInternoLista.ToString());
                if (selecao.NumeroExternoLista.ToString().Trim() == "") selecao.NumeroExternoLista = "*";
                if (selecao.NumeroExternoLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.NumeroExterno", selecao.NumeroExternoLista.ToString());

                // The Fato filter is always added. Unchecked flags become '' entries, so FatoSAI
                // and FatoENT give in ('SAI', '', '', 'ENT'), and with no flag set only rows whose
                // Fato is '' can match.
                string fatoSAI = "";
                string fatoSIN = "";
                string fatoSTF = "";
                string fatoENT = "";
                if (selecao.FatoSAI) fatoSAI = "SAI";
                if (selecao.FatoSIN) fatoSIN = "SIN";
                if (selecao.FatoSTF) fatoSTF = "STF";
                if (selecao.FatoENT) fatoENT = "ENT";
                sql = sql + " and Pedidos.Fato in ('" + fatoSAI + "', '" + fatoSIN + "', '" + fatoSTF + "', '" + fatoENT + "')  ";

                if (selecao.FilialLista.ToString().Trim() == "") selecao.FilialLista = "*";
                if (selecao.FilialLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.Filial", selecao.FilialLista.ToString());

                // The order type filter works the same way. Only TipoPedidoNormal gives in ('N',
                // '', ''), and with no flag set only a Tipo of '' matches.
                string tpNormal = "";
                string tpColeta = "";
                string tpBackorder = "";
                if (selecao.TipoPedidoNormal) tpNormal = "N";
                if (selecao.TipoPedidoColeta) tpColeta = "C";
                if (selecao.TipoPedidoBackorder) tpBackorder = "B";
                sql = sql + " and Pedidos.Tipo in ('" + tpNormal + "', '" + tpColeta + "', '" + tpBackorder + "')  ";
                // One group is built per Fato family that is enabled, each testing the agent list
                // against that family's own column. With FatoSAI, FatoSTF and agent list X, the
                // clause becomes the SAI/ENT group on PedidosClifor.Clifor, then or, then the STF
                // group on PedidosTransferencias.Filial, all inside one and ( ).
                if (selecao.AgenteLista != "*")
                {
                    string Fato1 = "";
                    string Fato2 = "";
                    string Fato3 = "";
                    if (selecao.FatoSAI || selecao.FatoENT)
                    {
                        Fato1 += " ((Pedidos.Fato = 'SAI' or Pedidos.Fato = 'ENT')  ";
                        if (selecao.AgenteLista.ToString().Trim() == "") selecao.AgenteLista = "*";
                        if (selecao.AgenteLista.ToString().Trim() != "*") Fato1 += UtilPersistencia.GetWhere("PedidosClifor.Clifor", selecao.AgenteLista.ToString());
                        Fato1 += " )  ";
                    }
                    // FatoEIN also enables this group, although the group only tests for Fato
                    // 'SIN'.
                    if (selecao.FatoSIN || selecao.FatoEIN)
                    {
                        // Fato1 is always the first group, so only a later group gets an " or "
                        // prefix, and only when an earlier group is non-empty.
                        if (Fato1 != "" || Fato2 != "") Fato2 += " or ";
                        Fato2 += " (Pedidos.Fato = 'SIN' ";
                        if (selecao.AgenteLista.ToString().Trim() == "") selecao.AgenteLista = "*";
                        if (selecao.AgenteLista.ToString().Trim() != "*") Fato2 += UtilPersistencia.GetWhere("PedidosInternos.CCusto", selecao.AgenteLista.ToString());
                        Fato2 += " )  ";
                    }
                    if (selecao.FatoSTF || selecao.FatoETF)
                    {
                        if (Fato1 != "" || Fato2 != "" || Fato2 != "") Fato3 += " or ";
                        Fato3 += " (Pedidos.Fato = 'STF' ";
                        if (selecao.AgenteLista.ToString().Trim() == "") selecao.AgenteLista = "*";
                        if (selecao.AgenteLista.ToString().Trim() != "*") Fato3 += UtilPersistencia.GetWhere("PedidosTransferencias.Filial", selecao.AgenteLista.ToString());
                        Fato3 += " )  ";
                    }
                    // If no family flag is set, all three groups stay empty and no agent condition
                    // is added.
                    if (Fato1 != "" || Fato2 != "" || Fato3 != "") sql = sql + " and ( " + Fato1 + Fato2 + Fato3 + " ) ";
                }
                if (selecao.OperacaoLista.ToString().Trim() == "") selecao.OperacaoLista = "*";
                if (selecao.OperacaoLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.Operacao", selecao.OperacaoLista.ToString());

                if (selecao.VendedorLista.ToString().Trim() == "") selecao.VendedorLista = "*";
                // A vendor list also restricts the result to SAI and ENT orders, because the
                // vendor is read from PedidosClifor.
                if (selecao.VendedorLista.ToString().Trim() != "*")
                {
                    sql += " and (  ";
                    sql += " ( Pedidos.Fato = 'SAI' or Pedidos.Fato = 'ENT') ";
                    sql += UtilPersistencia.GetWhere("PedidosClifor.Vendedor", selecao.VendedorLista.ToString());
                    sql += " )  ";
                }

                if (selecao.CCustoLista.ToString().Trim() == "") selecao.CCustoLista = "*";
                if (selecao.CCustoLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.CCusto", selecao.CCustoLista.ToString());

                if (selecao.NaturezaLista.ToString().Trim() == "") selecao.NaturezaLista = "*";
                if (selecao.NaturezaLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.Natureza", selecao.NaturezaLista.ToString());

                if (selecao.CFOPLista.ToString().Trim() == "") selecao.CFOPLista = "*";
                // The CFOP list is checked against the item column, so it is applied only in item
                // mode and is ignored for a header-only search.
                if (selecao.CFOPLista.ToString().Trim() != "*")
                {
                    if (selecao.MostrarItens) sql += UtilPersistencia.GetWhere("PedidosItens.CFOP", selecao.CFOPLista.ToString());
                }

                if (selecao.TicLista.ToString().Trim() == "") selecao.TicLista = "*";
                if (selecao.TicLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.Tic", selecao.TicLista.ToString());

                // Both bounds are formatted as yyyyMMdd literals, which drops any time of day, and
                // between includes both ends.
                sql = sql + " and Pedidos.Data between '" + selecao.DataPedidoInf.ToString("yyyyMMdd") + "' and '" + selecao.DataPedidoSup.ToString("yyyyMMdd") + "' ";

                string sitAberto = "";
                string sitFechado = "";
                if (selecao.StatusAberto) sitAberto = "A";
                if (selecao.StatusFechado) sitFechado = "F";
                // Unlike the Fato and Tipo filters, status is only restricted when at least one
                // flag is set; with none set, every status passes.
                if (sitAberto != "" || sitFechado != "")
                {
                    sql = sql + " and Pedidos.Status in ('" + sitAberto + "', '" + sitFechado + "' )  ";
                }

                string sitLiberado = "";
                string sitPendente = "";
                string sitNaoLiberado = "";
                if (selecao.Liberado) sitLiberado = "S";
                if (selecao.Pendente) sitPendente = "P";
                if (selecao.NaoLiberado) sitNaoLiberado = "N";
                // Liberation follows the same rule: with no flag set, no liberation condition is
                // added.
                if (sitLiberado != "" || sitPendente != "" || sitNaoLiberado != "")
                {
                    sql = sql + " and Pedidos.Liberacao in ('" + sitLiberado + "', '" + sitPendente + "', '" + sitNaoLiberado + "')  ";
                }
                if (selecao.DestinacaoLista.ToString().Trim() == "") selecao.DestinacaoLista = "*";
                if (selecao.DestinacaoLista.ToString().Trim() != "*") sql += UtilPersistencia.GetWhere("Pedidos.Destinacao", selecao.DestinacaoLista.ToString());

                // The order by matches the mode, so item rows stay grouped under their order in
                // item sequence.
                if (selecao.MostrarItens)
                {
                    sql += " order by Pedidos.Numero, PedidosItens.Item ";
                }
                else
                {
                    sql += " order by Pedidos.Numero ";
                }

            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept in the wrapped one.
                throw new Exception("PedidoDAL - Falha na seleção de pedidos.\n" + ex.Message);
            }
            // The text is returned whole, with no parameters; every value is already inlined.
            return sql;
        }
    }
}
