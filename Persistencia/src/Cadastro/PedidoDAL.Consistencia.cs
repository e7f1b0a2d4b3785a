/*
 * Writes, deletes, cancels and validates orders and their item taxes and progress notes against
 * SQL Server. Excluir(Pedido) and GravarApontamentos(PedidoApontamento) each open their own
 * connection and transaction. Each passes one SqlCommand to its matching overload, which rewrites
 * CommandText and clears Parameters before every statement. GravarImpostos also works on a command
 * the caller supplies. Cancelar only changes the in-memory order. Consistir runs many field
 * checks, each returning an empty string when the value passes or a message line when it fails,
 * and joins the failures into one report.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo;
using Modelo._Util;
using Modelo.Configuracao;
using Persistencia.Base;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL :  PersistenciaBase<Pedido>  
    {
        #region Salvar Imposto
        /// <summary>
        /// Replaces the stored taxes of every item of the order, using the caller's command, so the
        /// writes belong to whatever transaction that command carries and commit or roll back with
        /// it. For each item, the PedidosImpostos rows keyed by the item's Seq are deleted first
        /// and then one row is inserted per MVImposto. Running it again for the same order
        /// therefore leaves one set of rows, not duplicates, and an item with no taxes ends up with
        /// no stored rows.
        /// </summary>
        public static void GravarImpostos(Pedido pedido, SqlCommand command)
        {
            try
            {
                foreach (PedidoItem pedidoItem in pedido.Itens)
                {
                    // Deleting before inserting makes this a full replacement, so a tax that was
                    // removed from the item in memory also disappears from the table.
                    command.CommandText = " delete from PedidosImpostos where Item = @Numero ";
                    // The command is reused for every statement, so its parameter list is cleared
                    // each time and only this statement's parameters are sent.
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", pedidoItem.Seq));
                    command.ExecuteNonQuery();

                    foreach (MVImposto mvImposto in pedidoItem.Impostos)
                    {
                        string SQL = "";
                        SQL += " insert into PedidosImpostos ( ";
                        SQL += " Item, ";
                        SQL += " Imposto, ";
                        SQL += " VrBase, ";
                        SQL += " Valor, ";
                        SQL += " Aliquota, ";
                        SQL += " PercRedBase, ";
                        SQL += " PercAgregado, ";
                        SQL += " DestacaNF, ";
                        SQL += " FlagSomaNota, ";
                        SQL += " FlagCredDeb, ";
                        SQL += " FlagSomaRed, ";
                        SQL += " VrRedBase, ";
                        SQL += " VrAgregado, ";
                        SQL += " VrRedImposto, ";
                        SQL += " PercAproveitamento, ";
                        SQL += " OrigemFiscal, ";
                        SQL += " CST, ";
                        SQL += " FlagDifal, ";
                        SQL += " FlagFCP, ";
                        SQL += " CodEnquadramentoIPI, ";
                        SQL += " MotivoDesoneraICMS, ";
                        SQL += " VrSTRetidoEntrada, ";
                        SQL += " Regra ";
                        SQL += " ) values ( ";
                        SQL += " @Item, ";
                        SQL += " @Imposto, ";
                        SQL += " @VrBase, ";
                        SQL += " @Valor, ";
                        SQL += " @Aliquota, ";
                        SQL += " @PercRedBase, ";
                        SQL += " @PercAgregado, ";
                        SQL += " @DestacaNF, ";
                        SQL += " @FlagSomaNota, ";
                        SQL += " @FlagCredDeb, ";
                        SQL += " @FlagSomaRed, ";
                        SQL += " @VrRedBase, ";
                        SQL += " @VrAgregado, ";
                        SQL += " @VrRedImposto, ";
                        SQL += " @PercAproveitamento, ";
                        SQL += " @OrigemFiscal, ";
                        SQL += " @CST, ";
                        SQL += " @FlagDifal, ";
                        SQL += " @FlagFCP, ";
                        SQL += " @CodEnquadramentoIPI, ";
                        SQL += " @MotivoDesoneraICMS, ";
                        SQL += " @VrSTRetidoEntrada, ";
                        SQL += " @Regra ";
                        SQL += " ) ";

                        command.CommandText = SQL;
                        command.Parameters.Clear();

                        // Item links the tax row to the item through Seq, the same key the delete
                        // above uses.
                        command.Parameters.Add(new SqlParameter("@Item", pedidoItem.Seq));
                        command.Parameters.Add(new SqlParameter("@Imposto", mvImposto.CodImposto));
                        command.Parameters.Add(new SqlParameter("@VrBase", mvImposto.VrBase));
                        command.Parameters.Add(new SqlParameter("@Valor", mvImposto.Valor));
                        command.Parameters.Add(new SqlParameter("@Aliquota", mvImposto.Aliquota));
                        // Several columns take differently named model fields: PercRedBase from
                        // PercReducao, PercAgregado from MVA, CST from CodCST, MotivoDesoneraICMS
                        // from MotivoDesoneracao and Imposto from CodImposto.
                        command.Parameters.Add(new SqlParameter("@PercRedBase", mvImposto.PercReducao));
                        command.Parameters.Add(new SqlParameter("@PercAgregado", mvImposto.MVA));
                        command.Parameters.Add(new SqlParameter("@DestacaNF", mvImposto.DestacaNF));
                        command.Parameters.Add(new SqlParameter("@FlagSomaNota", mvImposto.FlagSomaNota));
                        command.Parameters.Add(new SqlParameter("@FlagCredDeb", mvImposto.FlagCredDeb));
                        command.Parameters.Add(new SqlParameter("@FlagSomaRed", mvImposto.FlagSomaRed));
                        command.Parameters.Add(new SqlParameter("@VrRedBase", mvImposto.VrRedBase));
                        command.Parameters.Add(new SqlParameter("@VrAgregado", mvImposto.VrAgregado));
                        command.Parameters.Add(new SqlParameter("@VrRedImposto", mvImposto.VrRedImposto));
                        command.Parameters.Add(new SqlParameter("@PercAproveitamento", mvImposto.PercAproveitamento));
                        command.Parameters.Add(new SqlParameter("@OrigemFiscal", mvImposto.OrigemFiscal));
                        command.Parameters.Add(new SqlParameter("@CST", mvImposto.CodCST));
                        command.Parameters.Add(new SqlParameter("@FlagDifal", mvImposto.FlagDifal));
                        command.Parameters.Add(new SqlParameter("@FlagFCP", mvImposto.FlagFCP));
                        command.Parameters.Add(new SqlParameter("@CodEnquadramentoIPI", mvImposto.CodEnquadramentoIPI));
                        command.Parameters.Add(new SqlParameter("@MotivoDesoneraICMS", mvImposto.MotivoDesoneracao));
                        command.Parameters.Add(new SqlParameter("@VrSTRetidoEntrada", mvImposto.VrSTRetidoEntrada));
                        // CodRegra passes through Util.Truncar with a length of 6 before it is
                        // stored in Regra.
                        command.Parameters.Add(new SqlParameter("@Regra", Modelo._Util.Util.Truncar( mvImposto.CodRegra, 6)));

                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the delete or in any insert is rethrown as a plain Exception that
                // carries only the inner message behind this prefix, without the original
                // exception or its stack trace. Rows already written for earlier items stay in the
                // caller's transaction until it is committed or rolled back.
                throw new Exception("PedidoDAL - Falha na inclusão de imposto de pedido. \n" + ex.Message);

            }
        }
        #endregion

        #region Excluir 
        /// <summary>
        /// Deletes an order and all its child rows inside a transaction of its own. The existence
        /// check runs before any connection is opened, so an unknown Id fails with "Pedido não
        /// existe." and touches nothing. The returned string is always empty, and failures surface
        /// only as exceptions.
        /// </summary>
        public static string Excluir(Pedido pedido)
        {
            #region Verifica pedido
            if (!Existe(pedido.Id))
            {
                throw new Exception("PedidoDAL - Pedido não existe.");
            }
            #endregion

            // RegraNegocio.Conexao supplies the connection string. The using blocks dispose the
            // command, the transaction and the connection in reverse order.
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction trans = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // SqlClient will not run a command on a connection with a pending local
                        // transaction unless Command.Transaction is set, so this assignment is
                        // needed before any statement.
                        command.Transaction = trans;

                        #region Exclusão em toda a hierarquia de pedidos e entradas

                        // If the overload throws, Commit is skipped, and disposing the uncommitted
                        // SqlTransaction rolls back every delete already run, so the order is not
                        // left half-deleted.
                        Excluir(pedido, command);
                        trans.Commit();

                        // The log call runs only after the commit and receives neither this
                        // command nor the transaction. A failure here cannot undo the deletion,
                        // but its exception still reaches the caller after the rows are gone.
                        LoggDAL.Incluir("Pedido", pedido.Id.ToString(), "EXCL", "");
                        #endregion
                    }
                }
            }
            return "";
        }




        /// <summary>
        /// Removes the order's rows with the caller's command and transaction, one delete per
        /// table, each keyed by the order Id. Every table keyed by Pedido is emptied before the
        /// Pedidos header row, so no row that refers to the order remains when the header is
        /// deleted. A table with no matching rows is simply unaffected, which is not an error.
        /// </summary>
        public static string Excluir(Pedido pedido, SqlCommand command)
        {
            try
            {                    
                #region Exclui ClForPedido
                command.CommandText = " delete from PedidosClifor where Pedido = @Numero ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                command.ExecuteNonQuery();
                command.ExecuteNonQuery();
                #endregion

                #region Exclui PedidosInternos
                command.CommandText = " delete from PedidosInternos where Pedido = @Numero ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                command.ExecuteNonQuery();
                #endregion

                #region PedidosTransferencias
                command.CommandText = " delete from PedidosTransferencias where Pedido = @Numero ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                command.ExecuteNonQuery();
                #endregion

                #region PedidoDespesa
                command.CommandText = " delete from PedidosDeducoes where Pedido = @Pedido ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Pedido", pedido.Id));
                command.ExecuteNonQuery();
                #endregion

                #region PedidoEncargo
                command.CommandText = " delete from PedidosDespesas where Pedido = @Pedido ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Pedido", pedido.Id));
                command.ExecuteNonQuery();
                #endregion

                #region Exclui PedidoParcela
                command.CommandText = " delete from PedidosParcelas where Pedido = @Numero ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                command.ExecuteNonQuery();
                #endregion

                #region Exclui Apontamentos
                command.CommandText = " delete from PedidosApontamentos where Pedido = @Numero ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", pedido.Id));
                command.ExecuteNonQuery();
                #endregion


                #region Exclui ItemPedido
                // Items are deleted after the other child tables and just before the header.
                command.CommandText = " delete from PedidosItens where Pedido = @Pedido ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Pedido", pedido.Id));
                command.ExecuteNonQuery();
                #endregion

                #region Exclui Pedido
                // The header table is matched on its Numero column with the same Id. This delete
                // must stay last so that every child delete above runs first.
                command.CommandText = " delete from Pedidos where Numero = @Pedido ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Pedido", pedido.Id));
                command.ExecuteNonQuery();
                #endregion


            }
            catch (Exception ex)
            {
                // Any database error from the steps above comes back as a plain Exception with
                // this prefix and the inner message only.
                throw new Exception("PedidoDAL - Falha na exclusão de pedido \n" + ex.Message);
            }
            return "";
        }
        #endregion

        #region Cancelar
        /// <summary>
        /// Marks an order as cancelled in memory only and writes nothing to the database, so the
        /// change is kept only if the caller saves the object afterwards. It refuses when any item
        /// has QFaturada different from QExpedida. Items are processed in order, so items before
        /// the rejected one may already have been changed when the exception is raised.
        /// </summary>
        public static string Cancelar(Pedido pedido)
        {
            try
            {
                foreach (PedidoItem pedidoItem in pedido.Itens)
                {
                    // For example, shipped 5 but invoiced 3 is rejected, while shipped 4 and
                    // invoiced 4 passes, whatever quantity was ordered.
                    if (pedidoItem.QFaturada != pedidoItem.QExpedida)
                    {
                        throw new Exception("PedidoDAL - Pedido não pode ser cancelado. Há pendência a faturar ou a entregar.\n");
                    }
                    // Cancels whatever is still unshipped. For example, ordered 10, shipped 4 and
                    // already cancelled 0 gives a cancelled quantity of 6. Calling this twice gives
                    // the same result, as any earlier cancelled quantity is replaced.
                    pedidoItem.QCancelada = pedidoItem.QPedida - pedidoItem.QExpedida;
                    // Keeps the cancelled quantity within 0 to QPedida. A negative value appears
                    // when more was shipped than ordered: ordered 5 and shipped 7 gives -2, which
                    // is stored as 0.
                    if (pedidoItem.QCancelada < 0)
                    {
                        pedidoItem.QCancelada = 0;
                    }
                    // This is reachable only when QExpedida is negative: ordered 5 and shipped -1
                    // gives 6, which is cut back to 5.
                    if (pedidoItem.QCancelada > pedidoItem.QPedida)
                    {
                        pedidoItem.QCancelada = pedidoItem.QPedida;
                    }
                    // Each item and the header get Status "F" no matter how much was actually
                    // cancelled.
                    pedidoItem.Status = "F";
                }
                pedido.Status = "F";
            }
            catch (Exception ex)
            {
                // The refusal thrown inside the loop is caught here as well, so its message
                // reaches the caller with the cancellation prefix in front of its own.
                throw new Exception("PedidoDAL - Falha no cancelamento de pedido \n" + ex.Message);
            }
            return "";
        }
        #endregion

        #region GravarApontamentos
        /// <summary>
        /// Validates one progress note and stores it in its own transaction. ConsistirApontamento
        /// has to return an empty string. Any text it returns is thrown before a connection is
        /// opened, so an invalid note writes nothing.
        /// </summary>
        public static string GravarApontamentos(PedidoApontamento apontamento)
        {


            string x = "";
            x = ConsistirApontamento(apontamento);


            if (x != "")
            {
                throw new Exception("PedidoDAL - Erros detectados. \n" + x);
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction trans = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = trans;

                        // The overload inserts the note and then updates the order's Posicao. The
                        // commit below makes both visible together, and an exception in either
                        // step skips the commit, so disposal rolls both back.
                        GravarApontamentos(apontamento, command);

                        trans.Commit();

                        // The log entry is written after the commit and is keyed by
                        // apontamento.Numero.
                        LoggDAL.Incluir("PedidoApontamento", apontamento.Numero.ToString(), "INCL", "");
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Inserts the note into PedidosApontamentos, then sets Posicao on the order header to the
        /// note's Posicao, both through the caller's command. After each call the header holds the
        /// position of the note written last. Returns an empty string on success.
        /// </summary>
        public static string GravarApontamentos(PedidoApontamento apontamento, SqlCommand command)
        {
            try
            {
                string SQL = "insert into PedidosApontamentos ( \r\n" +
                    "   Pedido,  \r\n" +
                    "   Data,  \r\n" +
                    "   Tipo, \r\n" +
                    "   Status, \r\n" +
                    "   Evento, \r\n" +
                    "   Posicao, \r\n" +
                    "   Gasto, \r\n" +
                    "   Observacao,  \r\n" +
                    "   Responsavel  \r\n" +
                    ") values ( \r\n" +
                    "   @Pedido,  \r\n" +
                    "   @Data,  \r\n" +
                    "   @Tipo, \r\n" +
                    "   @Status, \r\n" +
                    "   @Evento, \r\n" +
                    "   @Posicao,  \r\n" +
                    "   @Gasto,  \r\n" +
                    "   @Observacao,  \r\n" +
                    "   @Responsavel  \r\n" +
                    ") ";
                // Appends the current local time to the note and changes the object that was
                // passed in, so calling this twice on the same object stores the time twice. For
                // example, Observacao "Entregue" at 14:05 becomes "Entregue às 14:05". A null
                // Observacao becomes " às 14:05", which the Trim below turns into "às 14:05".
                apontamento.Observacao = apontamento.Observacao + " às " + DateTime.Now.ToString("HH:mm");
                command.CommandText = SQL;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Pedido", apontamento.NumeroPedido));
                command.Parameters.Add(new SqlParameter("@Data", apontamento.Data));
                // The parameters are added in a different order from the columns, which is fine
                // because SqlClient binds them by name.
                command.Parameters.Add(new SqlParameter("@Responsavel", apontamento.CodResponsavel));
                command.Parameters.Add(new SqlParameter("@Tipo", apontamento.Tipo));
                command.Parameters.Add(new SqlParameter("@Status", apontamento.Status));
                command.Parameters.Add(new SqlParameter("@Evento", apontamento.Evento));
                command.Parameters.Add(new SqlParameter("@Posicao", apontamento.Posicao));
                command.Parameters.Add(new SqlParameter("@Gasto", apontamento.Gasto));
                command.Parameters.Add(new SqlParameter("@Observacao", apontamento.Observacao.Trim()));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("PedidoDAL - Falha na gravação de apontamento de pedido. \n" + ex.Message);
            }
            // A separate try gives the header update its own message, so the caller can tell
            // whether the note insert or the position update failed.
            try
            {
                string SQL = "update Pedidos set  \r\n" +
               "   Posicao = @Posicao \r\n" +
                "where Numero = @Pedido";
                command.CommandText = SQL;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Pedido", apontamento.NumeroPedido));
                command.Parameters.Add(new SqlParameter("@Posicao", apontamento.Posicao));
                command.ExecuteNonQuery();
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("PedidoDAL - Falha na atualização de apontamento de pedido. \n" + ex.Message);
            }
        }
        #endregion
        #region Consistir


        /// <summary>
        /// Validates a whole order and returns either an empty string or a report that starts with
        /// a header line followed by one line per failed check. Header fields are checked first,
        /// then each item and its taxes. Instalments and sellers are checked only for fatos SAI and
        /// ENT, and freight and carrier data for SAI, ENT and STF. Several checks read the database
        /// through other DAL classes. Validation problems come back as text, and only unexpected
        /// exceptions, such as a null Filial or Operacao, are thrown, wrapped with this method's
        /// prefix.
        /// </summary>
        public static string Consistir(Pedido pedido)
        {
            string x = "";
            try
            {
                x += ConsistirCodigoInterno(pedido.NumeroInterno);
                x += ConsistirCodigoExterno(pedido.NumeroExterno);
                x += ConsistirFato(pedido.Fato);
                x += ConsistirFilial(pedido.Filial.Codigo);
                x += ConsistirTiposPedido(pedido.TipoPedido);
                x += ConsistirOperacao(pedido.Fato, pedido.Operacao.Id);
                x += ConsistirDataPedido(pedido.DataPedido.ToString());
                // DataDigitacao goes through the same rule as DataPedido, so a failure here also
                // reads "Data do pedido inválida".
                x += ConsistirDataPedido(pedido.DataDigitacao.ToString());
                // The order date is passed again because ConsistirDataPrevEntrega checks it first,
                // before comparing the two dates.
                x += ConsistirDataPrevEntrega(pedido.DataPedido.ToString(), pedido.DataPrevEntrega.ToString());
                x += ConsistirStatus(pedido.Status);
                x += ConsistirCPG(pedido.CPG.Codigo);
                x += ConsistirTransportadora(pedido.Transportadora.Codigo);

                x += ConsistirTexto(pedido.TextoFiscal);
                x += ConsistirValor(pedido.Valor.ToString());
                x += ConsistirLiberacao(pedido.Liberacao);
                x += ConsistirLiberacaoData(pedido.LiberacaoData.ToString());
                x += ConsistirLiberacaoUsuario(pedido.LiberacaoUsuario);
                x += ConsistirDestinacao(pedido.Destinacao);
                x += ConsistirNatureza(pedido.Natureza.Id);
                x += ConsistirDesconto(pedido.Valor.ToString(), pedido.Desconto.ToString());

                x += ConsistirDespesaDentro(pedido.VrDespesaDentro.ToString());
                x += ConsistirDespesaFora(pedido.VrDespesaFora.ToString());
                x += ConsistirRazao(pedido.Razao.ToString());
                x += ConsistirTic(pedido.Tic);
                x += ConsistirHorarioEntrega(pedido.HorarioEntrega);
                x += ConsistirCodMunicipioPrestServ(pedido.CodMunicipioPrestServ);
                x += ConsistirSubstitutoTributario(pedido.SubstitutoTributario);
                x += ConsistirObservacao(pedido.Observacao);
                x += ConsistirPosicao(pedido.Posicao.Id);
                x += ConsistirQualidade(pedido.Qualidade.ToString());
                x += ConsistirDespesaComercial(pedido.DespesaComercial.ToString());
                x += ConsistirCCusto(pedido.CodCCusto);
                // The cost centre is checked twice: once on its own and once through the overload
                // that also takes the branch code.
                x += ConsistirCCusto(pedido.CodCCusto, pedido.Filial.Codigo);
                x += ConsistirOrigem(pedido.Origem);
                x += ConsistirCifFob(pedido.CifFob);
                x += ConsistirFlagEnviadoPDV(pedido.FlagEnviadoPDV);
                x += ConsistirPedidoCliente(pedido.SeqPedidoSC);
                x += ConsistirVariante(pedido.Agente.Codigo, pedido.Variante);
                x += ConsistirAgente(pedido.Fato, ((object)pedido.Agente.Codigo).ToString());

                // An order with no items gets this message, and the per-item loop below then has
                // nothing to check.
                if (pedido.Itens.Count < 1)
                {
                    x += "Pedido sem itens";
                }

                foreach (PedidoItem pedidoItem in pedido.Itens)
                {
                    x += ConsistirProduto(pedidoItem.Produto.Codigo);
                    // The detailed item checks run only while the report is still empty. After the
                    // first error of any kind, from the header or an earlier item, later items get
                    // only their product check. For example, a bad Fato on the header means no
                    // quantity, price or tax of any item is checked.
                    if (x == "")
                    {
                        x += ConsistirItemNumero(pedidoItem.Item.ToString());
                        x += ConsistirTiposPedido(pedidoItem.Tipo);
                        x += ConsistirNome(pedidoItem.Nome);
                        x += ConsistirQuantidadePedida(pedidoItem.Produto, pedidoItem.QPedida.ToString());
                        x += ConsistirQuantidadeExpedida(pedidoItem.Produto, pedidoItem.QExpedida.ToString());
                        x += ConsistirQuantidadeFaturada(pedidoItem.Produto, pedidoItem.QFaturada.ToString());
                        x += ConsistirQuantidadeCancelada(pedidoItem.Produto, pedidoItem.QCancelada.ToString());
                        x += ConsistirQuantidade(pedidoItem.Produto, pedidoItem.QPedida.ToString(), pedidoItem.QExpedida.ToString(), pedidoItem.QFaturada.ToString(), pedidoItem.QCancelada.ToString());
                        x += ConsistirUnidade(pedidoItem.Unidade);
                        x += ConsistirPrecoUnitario(pedidoItem.Produto, pedidoItem, pedidoItem.VrUnit.ToString());
                        // The CFOP is checked against the header's Fato with tipoNota fixed at
                        // "N", so a CFOP marked for consignment is always rejected here.
                        x += ConsistirCFOP(pedido.Fato, pedidoItem.CFOP.Codigo, "N");
                        x += ConsistirTextoItem(pedidoItem.Texto);
                        x += ConsistirNumeroExterno(pedidoItem.NumeroExterno);
                        x += ConsistirFormaEntrega(pedidoItem.FormaEntrega);

                        foreach (MVImposto v in pedidoItem.Impostos)
                        {
                            x += ConsistirCodImposto(v.CodImposto);
                            x += ConsistirVrBaseImposto(v.VrBase.ToString());
                            x += ConsistirVrImposto(v.Valor.ToString());
                            x += ConsistirAliquotaImposto(v.Aliquota.ToString());
                            x += ConsistirPercRedBaseImposto(v.PercReducao.ToString());
                            x += ConsistirPercAgregadoImposto(v.MVA.ToString(), v.CodImposto);
                            x += ConsistirFlagSomaNotaImposto(((object)v.FlagSomaNota).ToString());
                            x += ConsistirFlagSomaRedImposto(((object)v.FlagSomaRed).ToString());
                            x += ConsistirFlagCredDebImposto(((object)v.FlagCredDeb).ToString());
                            x += ConsistirPercAproveitamentoImposto(v.PercAproveitamento.ToString());
                            x += ConsistirOrigemFiscal(v.OrigemFiscal);
                            // Whether a CST is valid depends on both the tax code and the order's
                            // Fato.
                            x += ConsistirCST(v.CodImposto, pedido.Fato, v.CodCST);
                        }
                        // After each tax has been checked field by field, the item's tax list as a
                        // whole is checked for duplicates.
                        x += ConsistirDuplicidadeImposto(pedidoItem.Impostos);
                    }
                }

                // Instalments and sellers are checked only for fatos SAI and ENT. Every other fato
                // skips this block.
                if (pedido.Fato == "SAI" || pedido.Fato == "ENT")
                {
                    x += ConsistirIntermediador(pedido.CodIntermediador);
                    x += ConsistirVendedor(pedido.Vendedor.Codigo);

                    foreach (PedidoItem pedidoItem in pedido.Itens)
                    {
                        x += ConsistirVendedor(pedidoItem.CodVendedor);

                    }
                    foreach (Modelo.Financeiro.Conta parcela in pedido.Parcelas)
                    {
                        x += ConsistirParcelaParcela(parcela.Parcela.ToString());
                        x += ConsistirSituacaoParcela(parcela.Situacao);
                        x += ConsistirTaxaParcela(parcela.Taxa.ToString());
                        x += ConsistirValorParcela(parcela.Valor.ToString());
                        x += ConsistirDataVencimentoParcela(parcela.DataVencimento.ToString());
                        x += ConsistirEspecieParcela(((object)parcela.Especie.Codigo).ToString());
                        x += ConsistirNaturezaParcela(((object)pedido.Natureza.Id).ToString());
                        x += ConsistirCarteiraParcela(((object)parcela.CodCarteira).ToString());
                        x += ConsistirTaxaPermanenciaParcela(parcela.PercJuros.ToString());
                        x += ConsistirDiasPermanenciaParcela(parcela.DiasPermanencia.ToString());
                        x += ConsistirTaxaAdministrativaParcela(parcela.TaxaAdminist.ToString());
                        x += ConsistirDescontoIncondicionalParcela(parcela.DescIncondicional.ToString());
                    }
                    x += ConsistirDuplicidadeParcela(pedido.Parcelas);
                    x += ConsistirSomaTaxasParcela(pedido.Parcelas);
                    // The instalment total must match the order Valor, except when the payment
                    // condition's Tipo is "L".
                    if (pedido.CPG.Tipo != "L") x += ConsistirSomaValoresParcela(pedido.Parcelas, pedido.Valor);

                }

                // Freight, weight and carrier fields are checked for SAI, ENT and STF.
                if ((pedido.Fato == "SAI" || pedido.Fato == "ENT") || pedido.Fato == "STF")
                {
                    x += ConsistirCifFob(pedido.CifFob);
                    x += ConsistirIndicadorPresencial(pedido.Presencial);
                    x += ConsistirFrete(pedido.VrFrete.ToString());
                    x += ConsistirPesoLiquido(pedido.PesoLiquido.ToString());
                    x += ConsistirPesoBruto(pedido.PesoBruto.ToString());
                    x += ConsistirTransportadora(pedido.Transportadora.Codigo);
                    x += ConsistirTransportadoraNome(pedido.Transportadora.Nome);
                    x += ConsistirTransportadoraPlaca(pedido.Transportadora.Placa);
                    x += ConsistirTransportadoraEndereco(pedido.Transportadora.Variante.Logradouro);
                    x += ConsistirTransportadoraMunicipio(pedido.Transportadora.Variante.CodigoMunicipio);
                    x += ConsistirTransportadoraEstado(pedido.Transportadora.Variante.Estado);
                    x += ConsistirTransportadoraVia(pedido.Transportadora.Via);
                    x += ConsistirTransportadoraTipo(pedido.Transportadora.TipoFrete);
                }
                // The header line is added only when something failed, so callers can go on
                // treating an empty result as valid.
                if (x != "") { x = "PedidoDAL - Erros detectados na persistência.\n" + x; }
                return x;
            }
            catch (Exception ex)
            {
                // Exceptions raised by any check, such as a null reference while reading the
                // order, are rethrown with this prefix and the inner message only.
                throw new Exception("PedidoDAL - Falha na consistência de pedido. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Accepts x when Util.ConsistirNum returns an empty string for the given arguments.
        /// Otherwise the message repeats the raw input.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string y = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999) != "")
            {
                y = "Id inválido. " + x + Environment.NewLine;
            }
            return y;
        }
        /// <summary>
        /// Checked with Util.ConsistirAlfaBranco and a length of 60, the same rule as the external
        /// code below.
        /// </summary>
        public static string ConsistirCodigoInterno(string x)
        {
            string y = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
            {
                y = "Código interno inválido. " + x + Environment.NewLine;
            }
            return y;
        }
        public static string ConsistirCodigoExterno(string x)
        {
            string y = "";
            if (Util.ConsistirAlfaBranco(x, 60) != "")
            {
                y = "Código externo inválido. " + x + Environment.NewLine;
            }
            return y;
        }
        /// <summary>
        /// Valid values come from Pedido.FatosValidos through Util.ConsistirFaixa. Tipo, status and
        /// liberação below follow the same pattern with their own lists.
        /// </summary>
        public static string ConsistirFato(string x)
        {
            string y = "";
            if (Util.ConsistirFaixa(x, Pedido.FatosValidos) != "") y = "Fato inválido.  " + x + Environment.NewLine;
            return y;
        }
        /// <summary>
        /// Checks the branch in two stages. First, FilialDAL.Ler must find it, and it reports
        /// failure as non-empty text. Then, when Comum.FiliaisRestritasLista is not blank, the
        /// trimmed code must equal one trimmed entry of Comum.FiliaisRestritas. For example, with
        /// entries "01" and " 02 ", code "02" passes and "03" gets "Filial restrita."; with a blank
        /// list every existing branch passes.
        /// </summary>
        public static string ConsistirFilial(string x)
        {
            Filial filial = new Filial();
            filial.Codigo = x;
            string y = FilialDAL.Ler(filial);
            if (y != "")
            {
                y = "Filial inválida. " + x + Environment.NewLine;
            }
            else
            {
                bool z = true;
                if (Comum.FiliaisRestritasLista.Trim() != "")
                {
                    z = false;
                    for (int i = 0; i < Comum.FiliaisRestritas.Length; i++)
                    {
                        if (x.Trim().Equals(Comum.FiliaisRestritas[i].Trim()))
                        {
                            z = true;
                        }
                    }
                }
                if (!z)
                {
                    // y is empty in this branch, so only the restriction message is returned.
                    y = y + "Filial restrita. " + x + Environment.NewLine;
                }
            }
            return y;
        }

        public static string ConsistirTiposPedido(string x)
        {
            string y = "";
            if (Util.ConsistirFaixa(x, Pedido.TiposValidos) != "") y = "Tipo de pedido inválido.  " + x + Environment.NewLine;
            return y;
        }
        /// <summary>
        /// The operation must exist, and its Fato must equal the order's Fato after trimming. For
        /// example, an order with fato "SAI" and an operation whose Fato is "ENT" gets "Operação
        /// não é adequada ao fato."
        /// </summary>
        public static string ConsistirOperacao(string fato, string x)
        {
            Operacao operacao = new Operacao();
            operacao.Id = x.Trim();
            string y = OperacaoDAL.Ler(operacao);
            if (!y.Equals(""))
            {
                y = "Operação inválida. " + x + Environment.NewLine;
            }
            else
            {
                if (fato.Trim() != operacao.Fato.Trim())
                {
                    y = y + "Operação não é adequada ao fato. " + x + Environment.NewLine;
                }
            }
            return y;
        }
        /// <summary>
        /// Accepts the text when Util.ConsistirData, called with 7200 and 1, reports nothing.
        /// Consistir passes the output of DateTime.ToString().
        /// </summary>
        public static string ConsistirDataPedido(string x)
        {
            string y = "";
            if (Modelo._Util.Util.ConsistirData(x, 7200, 1) != "")
            {
                y = "Data do pedido inválida. " + x + Environment.NewLine;
            }
            return y;

        }
        /// <summary>
        /// Checks the expected delivery date. If the order date itself fails, the method returns a
        /// delivery-date error at once. Otherwise the delivery date must pass its own ranged check
        /// and must not fall before the order date.
        /// </summary>
        public static string ConsistirDataPrevEntrega(string dataPedido, string dataEntrega)
        {
            string y = "";
            if (ConsistirDataPedido(dataPedido) != "")
            {
                return "Data prevista de entrega inválida. " + dataEntrega + Environment.NewLine;
            }
            else
            {
                // This is the same call as for the order date except that the last argument is 360
                // instead of 1. The message it produces says the date is more than a year ahead.
                if (Modelo._Util.Util.ConsistirData(dataEntrega, 7200, 360) != "")
                {
                    y = "Data prevista de entrega acima de um ano - inválida. " + dataEntrega + Environment.NewLine;
                }
                else
                {
                    DateTime dpedido;
                    DateTime dentrega;
                    // Both strings are parsed with the current culture, matching the ToString
                    // calls in Consistir, and compared by day only. A delivery on the order day
                    // passes even if its time is earlier, while one day before the order fails.
                    dpedido = DateTime.Parse(dataPedido).Date;
                    dentrega = DateTime.Parse(dataEntrega).Date;
                    if (dentrega.CompareTo(dpedido) < 0)
                    {
                        y = "Data prevista de entrega inválida. Inferior à data do pedido." + dataEntrega + Environment.NewLine;
                    }
                }
                return y;
            }
        }
        public static string ConsistirStatus(string x)
        {
            string y = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Pedido.StatussValidos) != "") y = "Status de pedido inválido.  " + x + Environment.NewLine;
            return y;
        }
        /// <summary>
        /// Only checks that the payment condition exists, through CPGDAL.Existe.
        /// </summary>
        public static string ConsistirCPG(string x)
        {
            string y = "";
            if (!CPGDAL.Existe(x))
            {
                y = "Condição de Pagamento inválida. " + x + Environment.NewLine;
            }
            return y;
        }
        /// <summary>
        /// Free text is checked with ConsistirAlfaBranco and a length of 1800. The message repeats
        /// the trimmed text.
        /// </summary>
        public static string ConsistirTexto(string x)
        {
            string y = "";
            if (Util.ConsistirAlfaBranco(x, 1800) != "") y = "Texto inválido. " + x.Trim() + Environment.NewLine;
            return y;
        }
        public static string ConsistirValor(string x)
        {
            string y = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 99999999999) != "") y = "Valor inválido. " + x + Environment.NewLine;
            return y;
        }
        public static string ConsistirLiberacao(string x)
        {
            string y = "";
            if (Util.ConsistirFaixa(x, Pedido.LiberacoesValidas) != "") y = "Indicador de liberação inválido.  " + x + Environment.NewLine;
            return y;
        }
        /// <summary>
        /// A value that fails the plain ConsistirData check is rejected at once. One that passes
        /// then goes through the ranged check with 72000 and 1.
        /// </summary>
        public static string ConsistirLiberacaoData(string x)
        {
            string y = "";
            if (Util.ConsistirData(x).Equals(""))
            {
                if (!x.Equals(DateTime.Parse("01/01/1900")))
                {
                    if (Util.ConsistirData(x, 72000, 1) != "") y = "Data de liberação inválida. " + x + Environment.NewLine;
                }
            }
            else
            {
                y = "Data de liberação inválida. " + x + Environment.NewLine;
            }
            return y;
        }
        public static string ConsistirLiberacaoUsuario(string x)
        {
            string y = "";
            // The releasing user is checked with ConsistirAlfaBranco and a length of 8.
            if (Util.ConsistirAlfaBranco(x, 8) != "") y = "Usuário de liberação inválido. " + x.Trim() + Environment.NewLine;
            return y;
        }

        /// <summary>
        /// The CFOP must exist, and if the read fails the method returns that message alone.
        /// Otherwise it must suit the fato's direction, and when tipoNota is "N" it must not be a
        /// consignment CFOP. Messages for more than one of these rules can add up in the returned
        /// text.
        /// </summary>
        public static string ConsistirCFOP(string fato, string cfop, string tipoNota)
        {

            CFOP localCFOP = new CFOP();
            localCFOP.Codigo = cfop.Trim();
            string x = CFOPDAL.Ler(localCFOP);
            if (!x.Equals(""))
            {
                return x = "CFOP inválida. " + cfop + Environment.NewLine;
            }
            else
            {
                // A fato starting with "S", which covers both SAI and STF, needs a CFOP whose
                // EntSai is "S", and one starting with "E" needs "E". A trimmed fato cannot start
                // with both letters, so at most one of these two messages is added.
                if (fato.Trim().StartsWith("S") && !localCFOP.EntSai.Equals("S"))
                {
                    x = x + "CFOP " + cfop + " não é adequada ao fato " + fato + Environment.NewLine;
                }
                if (fato.Trim().StartsWith("E") && !localCFOP.EntSai.Equals("E"))
                {
                    x = x + "CFOP " + cfop + " não é adequada ao fato " + fato + Environment.NewLine;
                }
                // Consignment CFOPs are rejected whenever tipoNota is "N", whatever the fato.
                if (tipoNota.Trim().Equals("N") && localCFOP.Consignacao.Equals("S"))
                {
                    x = x + "CFOP " + cfop + " não é adequada a consignação quando o pedido é do tipo " + tipoNota + Environment.NewLine;
                }
                return x;
            }
        }
        #endregion
    }
}
