/*
 * Saves an order, which is a header plus its child rows, through one SqlCommand that the caller
 * supplies. It first checks the order and, for sales, works out the release flags from the
 * customer's credit and the item prices. It then derives the status and type of each item and of
 * the order. Next it inserts or updates the header and, on an edit, deletes the child rows and
 * writes them again. Existing items are updated and new ones inserted, with history entries
 * written by comparing against pedidoVelho. Every step resets CommandText and Parameters on the
 * shared command, and every child insert relies on pedido.Id already holding the header key.
 */
using System;
using Modelo;
using Modelo.Financeiro;
using Modelo.Configuracao;
using Modelo.Cadastro;
using Persistencia.Base;
using Microsoft.Data.SqlClient;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL: PersistenciaBase<Pedido>
    {

      /// <summary>
      /// Writes the whole order through the given command and returns an empty string on success.
      /// Every failure is reported by throwing, so a caller only needs to watch for exceptions. The
      /// order's fields, its items' Seq and Status, and its totals are changed in place. The caller
      /// therefore sees the rounded values, the generated keys and the derived flags after the
      /// call.
      /// </summary>
      public static string Editar(Pedido pedido, SqlCommand command)
        {
            // Collects the text that Consistir returns. Any non-empty value stops the save before
            // the database is touched.
            string mensagem = "";
            
            //Consistência
            if (pedido.Crud == "ATUA"){
                // Orders marked ATUA skip Consistir entirely. From here on they follow exactly the
                // same path as an ALTE edit, including the header update and the
                // delete-and-reinsert of child rows.
                pedido.Crud = "ALTE";
            }
            else {
                // Used for INCL, ALTE and any other Crud value that is not ATUA.
                mensagem = Consistir(pedido);
            }
            // This check and the empty-items check below sit outside the outer try. Their messages
            // therefore reach the caller without the "Falha na inclusão de pedido" prefix that the
            // outer catch adds.
            if (mensagem != "") {
                throw new Exception("PedidoDAL - Erros no pedido a ser gravado.\n" +  mensagem);
            }
            // An order must have at least one item. The message appended here is always empty,
            // because a non-empty one would already have thrown above.
            if (pedido.Itens.Count < 1){
                throw new Exception("PedidoDAL - Pedido sem itens.\n" + mensagem);
            }
         
            // The outer catch wraps every exception thrown inside this block, including the
            // section-specific ones. Their text ends up nested after this prefix.
            try{
               string comando = ""; 

               //Liberação
               bool reprovadoCredito = false;
               // Used only when sales release mode is C: credit and price failures are tracked
               // separately so that the reason code can tell them apart.
               bool reprovadoPreco = false;
               // The default is released with reason L. This holds for Fato values other than ENT
               // and SAI, which never reach the release rules below.
               pedido.Liberacao = "S";
               pedido.LiberacaoMotivo = "L";
               // Purchase orders take the configured purchase release value. When that value,
               // trimmed, is P, the reason becomes +.
               if (pedido.Fato == "ENT"){
                   pedido.Liberacao = RegraNegocio.PedLiberacaoCompra;
                   // The comparison trims the value but the assignment above does not. A
                   // configured "P " is therefore stored with its trailing space while the reason
                   // still becomes +.
                   if (RegraNegocio.PedLiberacaoCompra.Trim() == "P"){
                        pedido.LiberacaoMotivo = "+";
                   }
               }
               //Liberação
               if (pedido.Fato == "SAI"){
                    // Sales start from the configured sales release value, trimmed. The credit
                    // checks below may then lower it to N.
                    pedido.Liberacao = RegraNegocio.PedidoVendaLiberacao.Trim();
                    if (pedido.Liberacao == "P"){
                        pedido.LiberacaoMotivo = "+";
                    }
                    // A fresh CliFor is loaded by the order agent's code on the same command. Its
                    // credit analysis then fills in the debt, the limits and the lateness figures
                    // used below.
                    CliFor clifor = new CliFor();
                    clifor.Codigo = pedido.Agente.Codigo;
                    CliforDAL.Ler(clifor,command);
                    CliforDAL.AnaliseCredito(clifor,command);
                    // Adds up the value of the order's own instalments that are open (Situacao A)
                    // and whose due date is more than AtrasoMaximo days after today.
                    decimal valoratraso = 0;
                    foreach (Conta conta in pedido.Parcelas){
                        // A due date in the future gives a positive number of days. For example,
                        // with a maximum of 30, an instalment due in 45 days counts and one due 10
                        // days ago (-10) does not.
                        TimeSpan t = conta.DataVencimento.Subtract(DateTime.Now.Date);
                        // Casting TotalDays truncates toward zero. If the due date carries a time
                        // of day, 45.6 days becomes 45.
                        int atraso =  (int) t.TotalDays;
                        if (atraso > clifor.AtrasoMaximo){
                            if (conta.Situacao == "A"){
                                valoratraso += conta.Valor; 
                            }
                        }
                    }
                    // Adds the counted instalments to the existing debt, net of any advance. For
                    // example, debt 1000, counted 500 and advance 200 give 1300. The net can lower
                    // the debt when the advance is larger.
                    clifor.Debito = clifor.Debito + (valoratraso - clifor.Adiantamento);  
                    // The debt and lateness checks can refuse the order only when at least one
                    // instalment was counted above. With nothing counted, the configured value
                    // stays as it is.
                    if (valoratraso > 0){
                        // Either condition alone sets N. Both compare values loaded by the credit
                        // analysis.
                        if (clifor.Atraso > clifor.AtrasoPendente){
                            pedido.Liberacao = "N";
                        }
                        // Uses the debt just adjusted in the line above, not the figure that was
                        // loaded.
                        if (clifor.Debito > clifor.LimiteCredito){
                            pedido.Liberacao = "N";
                        }
                    }
                          
                    // Mode C replaces whatever the lines above decided. The order starts as
                    // pending with reason +, and the checks below pick the reason or release it.
                    if (RegraNegocio.PedidoVendaLiberacao.Trim() == "C"){
                        pedido.Liberacao = "P";
                        pedido.LiberacaoMotivo = "+";
                        // A credit failure needs both conditions: the customer's lateness beyond
                        // the maximum and a non-zero counted value.
                        if (clifor.Atraso > clifor.AtrasoMaximo){
                            if (valoratraso > 0){
                                reprovadoCredito = true;
                            }
                        }
                        // Any single item below the blocking price marks the whole order as
                        // failing on price.
                        foreach (PedidoItem item in pedido.Itens){
                            if (item.QReal > 0){
                                // The actual unit price is Valor divided by QReal, and the QReal >
                                // 0 guard avoids dividing by zero. For example, 90 / 10 = 9
                                // against a blocking price of 10 fails. Items with QReal of zero
                                // or less are never checked.
                                if ((item.Valor / item.QReal) < item.PrecoUnitTabelaBloqueio ){
                                    reprovadoPreco = true;
                                }
                            }
                        }
                        // Exactly one of the next three conditions can match when there is any
                        // failure. Credit only gives C, price only gives P, and both give +.
                        if (reprovadoCredito && !reprovadoPreco) {
                            pedido.LiberacaoMotivo = "C";
                        }
                        if (!reprovadoCredito & reprovadoPreco){
                            pedido.LiberacaoMotivo = "P";    
                        }
                        if (reprovadoCredito & reprovadoPreco){
                            pedido.LiberacaoMotivo = "+";
                        }
                        // Release needs no credit failure, no price failure and the adjusted debt
                        // within the limit. If the debt is over the limit with no other failure,
                        // the order stays pending with reason +.
                        if ((!reprovadoCredito) && (!reprovadoPreco) && (clifor.Debito <= clifor.LimiteCredito )){
                            pedido.LiberacaoMotivo = "L";
                            pedido.Liberacao = "S";
                        }
                        // Runs last, so a minimum-value hold always wins over the release above.
                        // It compares the order value with the payment condition's minimum.
                        if (pedido.Valor < pedido.CPG.ValorMinimo){
                            pedido.Liberacao = "P";
                            pedido.LiberacaoMotivo = "M";
                        }
                    }
               }
                //Analisa higidez dos itens
                int qtdnormal = 0;
                // Only qtdnormal, qtdbonif, qtdcasada, qtdItensAtivos, qtdfat and qtdcanc feed the
                // decisions below.
                int qtdcasada = 0;
                int qtdbonif = 0;
                int qtdorc = 0;
                int qtdexp = 0;
                int qtdfat = 0;
                int qtdcanc = 0;
                int qtdItensAtivos = 0;

                // Every item is first reset to A, so whatever status it arrived with is recomputed
                // from its quantities here.
                foreach (PedidoItem item in pedido.Itens){
                    item.Status = "A";
                    // An item is closed once its cancelled quantity covers the ordered quantity.
                    // For example, 10 ordered and 10 cancelled gives F.
                    if (item.QCancelada >= item.QPedida)
                    {
                        item.Status = "F";
                    }

                    // An item is also closed when both shipped plus cancelled and invoiced plus
                    // cancelled cover the order. For example, 10 ordered, 2 cancelled, 8 shipped
                    // and 7 invoiced gives 10 and 9, so the item stays A.
                    if (((item.QExpedida + item.QCancelada )>= item.QPedida)
                    && ((item.QFaturada + item.QCancelada) >= item.QPedida))
                    {
                       item.Status = "F";
                    }
                }

                // Counts only the open items by their Tipo. Types other than N, B and C still add
                // to the open total.
                foreach (PedidoItem item in pedido.Itens){
                    if (item.Status == "A"){
                        qtdItensAtivos++;

                        if (item.Tipo == "N"){
                            qtdnormal++;
                        }
                        if (item.Tipo == "B"){
                            qtdbonif++;
                        }
                        if (item.Tipo == "C"){
                            qtdcasada++;
                        }
                    }
                 }
                // With no open items the order type stays N.
                pedido.TipoPedido = "N";
                if (qtdItensAtivos > 0){
                    // The checks run in order and the last one that matches wins. For example, 3
                    // open items (1 B, 2 C) give B. All C also passes the B+C test, but then ends
                    // as C.
                    if (qtdbonif == qtdItensAtivos){
                        pedido.TipoPedido = "B";
                    }
                    // This test already covers the all-B case above, so the first check never
                    // changes the outcome on its own.
                    if ((qtdbonif + qtdcasada) == qtdItensAtivos){
                        pedido.TipoPedido = "B";
                    }
                    // If any open item has a type other than B or C, none of these checks match
                    // and the type stays N.
                    if (qtdcasada == qtdItensAtivos){
                        pedido.TipoPedido = "C";
                    }
                }
                // Reused to count every item, open or closed, as the denominator for the order
                // status.
                qtdItensAtivos = 0;
                foreach (PedidoItem item in pedido.Itens){
                    qtdItensAtivos++;
                    if (item.Status == "A"){qtdorc ++;}
                    if (item.Status == "C"){qtdcanc++;}
                    if (item.Status == "F"){qtdfat++;}
                }
                // The loop at the top leaves every item as A or F. The order is therefore closed
                // exactly when every item is F, and stays A as long as one item is open.
                pedido.Status = "A";
                if (qtdcanc == qtdItensAtivos){pedido.Status = "F";}
                if (qtdfat == qtdItensAtivos){pedido.Status = "F";}
                if ((qtdfat+qtdcanc) >= qtdItensAtivos){pedido.Status = "F";}
               
                
                //Truncagens
                pedido.Razao = Util.Truncar(pedido.Razao,8);
                // These three fields are passed through Util.Truncar with the lengths shown before
                // either the insert or the update reads them.
                pedido.Qualidade = Util.Truncar(pedido.Qualidade,4);
                pedido.Desconto = Util.Truncar(pedido.Desconto,2);

               
               //-------------------------------------------------------------------------------
               // Pedido de Compra e Venda
               //-------------------------------------------------------------------------------
               if (pedido.Crud == "INCL"){
                   // A new header is inserted only when Crud is INCL. The generated key it returns
                   // is what every child row written below is attached to.
                   try{
                       //Tratamento para resolver problema de comparação de data
                       pedido.DataPedido = pedido.DataPedido.Date;
                       pedido.DataPrevEntrega =   pedido.DataPrevEntrega.Date;
                       pedido.LiberacaoData = pedido.LiberacaoData.Date;
                       // Keeps two decimal places by cutting, not rounding. For example, 123.456
                       // becomes 12345.6, is truncated to 12345 and gives 123.45.
                       pedido.Valor = Decimal.Truncate(pedido.Valor * 100) / 100;
                       // Runs after the value has been truncated and before the parameters are
                       // built, so both see the same Valor.
                       CalculoRazao(pedido);

                       // The insert lists 36 columns. Each one must have a matching parameter from
                       // Parametrizar, or the statement fails and is reported as a header insert
                       // failure.
                       comando = " insert into Pedidos (\n" +
                                 "      Pedidos.NumeroInterno,      \n" +
                                 "      Pedidos.NumeroExterno,      \n" +
                                 "      Pedidos.Fato,      \n" +
                                 "      Pedidos.Filial,      \n" +
                                 "      Pedidos.Tipo,      \n" +
                                 "      Pedidos.Operacao,      \n" +
                                 "      Pedidos.Data,      \n" +
                                 "      Pedidos.DataPrevEntrega,      \n" +
                                 "      Pedidos.Status,      \n" +
                                 "      Pedidos.CPG,      \n" +
                                 "      Pedidos.Transportadora,      \n" +
                                 "      Pedidos.TextoFiscal,      \n" +
                                 "      Pedidos.Valor,      \n" +
                                 "      Pedidos.Liberacao,      \n" +
                                 "      Pedidos.LiberacaoMotivo,      \n" +
                                 "      Pedidos.LiberacaoUsuario,      \n" +
                                 "      Pedidos.LiberacaoData,      \n" +
                                 "      Pedidos.Destinacao,      \n" +
                                 "      Pedidos.Natureza,      \n" +
                                 "      Pedidos.Desconto,      \n" +
                                 "      Pedidos.Deducoes,      \n" +
                                 "      Pedidos.DespesaDentro,      \n" +
                                 "      Pedidos.DespesaFora,      \n" +
                                 "      Pedidos.Razao,      \n" +
                                 "      Pedidos.Tic,      \n" +
                                 "      Pedidos.HorarioEntrega,      \n" +
                                 "      Pedidos.CodMunicPrestServ,      \n" +
                                 "      Pedidos.SubstitutoTributario,      \n" +
                                 "      Pedidos.Observacao,      \n" +
                                 "      Pedidos.Posicao,      \n" +
                                 "      Pedidos.Qualidade,      \n" +
                                 "      Pedidos.DespesaComercial,      \n" +
                                 "      Pedidos.CCusto,      \n" +
                                 "      Pedidos.Origem,      \n" +
                                 "      Pedidos.Cifob,\n" +
                                 "      Pedidos.FlagEnviadoPDV\n" +
                                 " ) values (      \n" +
                                 "      @NumeroInterno,      \n" +
                                 "      @NumeroExterno,      \n" +
                                 "      @Fato,      \n" +
                                 "      @Filial,      \n" +
                                 "      @Tipo,      \n" +
                                 "      @Operacao,      \n" +
                                 "      @Data,      \n" +
                                 "      @DataPrevEntrega,      \n" +
                                 "      @Status,      \n" +
                                 "      @CPG,      \n" +
                                 "      @Transportadora,      \n" +
                                 "      @TextoFiscal,      \n" +
                                 "      @Valor,      \n" +
                                 "      @Liberacao,      \n" +
                                 "      @LiberacaoMotivo,      \n" +
                                 "      @LiberacaoUsuario,      \n" +
                                 "      @LiberacaoData,      \n" +
                                 "      @Destinacao,      \n" +
                                 "      @Natureza,      \n" +
                                 "      @Desconto,      \n" +
                                 "      @Deducoes,      \n" +
                                 "      @DespesaDentro,      \n" +
                                 "      @DespesaFora,      \n" +
                                 "      @Razao,      \n" +
                                 "      @Tic,      \n" +
                                 "      @HorarioEntrega,      \n" +
                                 "      @CodMunicPrestServ,      \n" +
                                 "      @SubstitutoTributario,      \n" +
                                 "      @Observacao,      \n" +
                                 "      @Posicao,      \n" +
                                 "      @Qualidade,      \n" +
                                 "      @DespesaComercial,      \n" +
                                 "      @CCusto,      \n" +
                                 "      @Origem,      \n" +
                                 "      @Cifob,\n" +
                                 "      @FlagEnviadoPDV\n" +
                                 ") ";
                       // Appending Scope_Identity makes the same batch return the identity
                       // generated by this insert, so ExecuteScalar can read the new key.
                       command.CommandText = comando + " select Scope_Identity(); ";
                       Parametrizar(command,pedido);
                       // Sets pedido.Id from the identity value. The clifor, internal, transfer,
                       // deduction, expense, item, parcel and history rows all use this id.
                       pedido.Id = Convert.ToInt32(command.ExecuteScalar());
                   }
                   catch (Exception ex){
                       // Only the inner message is kept. The outer catch then prefixes it again.
                       throw new Exception("PedidoDAL - Falha na inclusão de cabeçalho de pedido. \n" + ex.Message);            
                   }
               }

               // Edits (ALTE, or ATUA renamed earlier) rewrite the header row in place. Crud
               // values other than INCL and ALTE skip both header statements but still write the
               // child sections below.
               if (pedido.Crud == "ALTE"){
                   try{
                       // Formatting with the current culture's short date and parsing it back
                       // drops the time of day. Unlike the insert path, LiberacaoData and Valor
                       // are not normalised here.
                       pedido.DataPedido = DateTime.Parse(pedido.DataPedido.ToShortDateString());
                       pedido.DataPrevEntrega = DateTime.Parse(pedido.DataPrevEntrega.ToShortDateString());
                       CalculoRazao(pedido);
                       // Filial and the other columns are all overwritten from the in-memory
                       // order. Fato is absent from the update list, so it is never changed by an
                       // edit.
                       comando = " update Pedidos set\n" +
                                 "      Pedidos.Filial = @Filial,\n" +
                                 "      Pedidos.NumeroInterno = @NumeroInterno,      \n" +
                                 "      Pedidos.NumeroExterno = @NumeroExterno,      \n" +
                                 "      Pedidos.Tipo = @Tipo,      \n" +
                                 "      Pedidos.Operacao = @Operacao,      \n" +
                                 "      Pedidos.Data = @Data,      \n" +
                                 "      Pedidos.DataPrevEntrega = @DataPrevEntrega,      \n" +
                                 "      Pedidos.Status = @Status,      \n" +
                                 "      Pedidos.CPG = @CPG,      \n" +
                                 "      Pedidos.Transportadora = @Transportadora,      \n" +
                                 "      Pedidos.TextoFiscal = @TextoFiscal,      \n" +
                                 "      Pedidos.Valor = @Valor,      \n" +
                                 "      Pedidos.Liberacao = @Liberacao,      \n" +
                                 "      Pedidos.LiberacaoMotivo = @LiberacaoMotivo,      \n" +
                                 "      Pedidos.LiberacaoUsuario = @LiberacaoUsuario,      \n" +
                                 "      Pedidos.LiberacaoData = @LiberacaoData,      \n" +
                                 "      Pedidos.Destinacao = @Destinacao,      \n" +
                                 "      Pedidos.Natureza = @Natureza,      \n" +
                                 "      Pedidos.Desconto = @Desconto,      \n" +
                                 "      Pedidos.Deducoes = @Deducoes,      \n" +
                                 "      Pedidos.DespesaDentro = @DespesaDentro,      \n" +
                                 "      Pedidos.DespesaFora = @DespesaFora,      \n" +
                                 "      Pedidos.Razao = @Razao,      \n" +
                                 "      Pedidos.Tic = @Tic,      \n" +
                                 "      Pedidos.HorarioEntrega = @HorarioEntrega,      \n" +
                                 "      Pedidos.CodMunicPrestServ = @CodMunicPrestServ,      \n" +
                                 "      Pedidos.SubstitutoTributario = @SubstitutoTributario,      \n" +
                                 "      Pedidos.Observacao = @Observacao,      \n" +
                                 "      Pedidos.Posicao = @Posicao,      \n" +
                                 "      Pedidos.Qualidade = @Qualidade,      \n" +
                                 "      Pedidos.DespesaComercial = @DespesaComercial,      \n" +
                                 "      Pedidos.CCusto = @CCusto,      \n" +
                                 "      Pedidos.Origem = @Origem,      \n" +
                                 "      Pedidos.Cifob = @Cifob,\n" +
                                 "      Pedidos.FlagEnviadoPDV = @FlagEnviadoPDV\n" +
                                 "where Pedidos.Numero = @Numero ";
                       // The header update runs without Scope_Identity because pedido.Id already
                       // holds the key.
                       command.CommandText = comando;
                       Parametrizar(command,pedido);
                       command.ExecuteNonQuery();
                   }
                   catch (Exception ex){
                       // A zero-row update raises no error here. Only exceptions from the command
                       // reach this catch.
                       throw new Exception("PedidoDAL - Falha na alteração de cabeçalho de pedido. \n" + ex.Message);            
                   }  
               }

               //-------------------------------------------------------------------------------
               // Clifor 
               //-------------------------------------------------------------------------------
               try{
                    // On an edit, the clifor, internal and transfer rows are deleted first. Only
                    // the one that matches the current Fato is written back, so a change of Fato
                    // removes the old row.
                    comando = "";
                    if (pedido.Crud == "ALTE"){
                        command.CommandText = " delete from PedidosClifor where Pedido = @Numero ";
                        // Parameters are cleared before each statement because the command is
                        // shared. Otherwise parameters left over from the header would collide
                        // with @Numero.
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Numero",pedido.Id));
                        command.ExecuteNonQuery();
                        command.ExecuteNonQuery();

                        command.CommandText = " delete from PedidosInternos where Pedido = @Numero ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Numero",pedido.Id));
                        command.ExecuteNonQuery();

                        command.CommandText = " delete from PedidosTransferencias where Pedido = @Numero ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Numero",pedido.Id));
                        command.ExecuteNonQuery();

                    }
                    // Purchases and sales store the agent, the seller and a copy of the delivery
                    // address in PedidosClifor.
                    if ((pedido.Fato == "SAI") || (pedido.Fato == "ENT")){
                        comando = " ";
                        comando += " insert  into PedidosClifor ( ";
                        comando += " Pedido, ";
                        comando += " Clifor, ";
                        comando += " Variante, ";
                        comando += " Vendedor, ";
                        comando += " Intermediador, ";
                        comando += " Logradouro, ";
                        comando += " Numero, ";
                        comando += " Complemento, ";
                        comando += " Bairro, ";
                        comando += " Cidade, ";
                        comando += " CEP, ";
                        comando += " Estado, ";
                        comando += " Pais, ";
                        comando += " PontoReferencia, ";
                        comando += " Distrito, ";
                        comando += " CodigoMunicipio, ";
                        comando += " HorarioEntrega, ";
                        comando += " Contato, ";
                        comando += " Telefone, ";
                        comando += " TaxaEntrega, ";
                        comando += " Rota ";
                        comando += " ) values (  ";
                        comando += " @Pedido, ";
                        comando += " @Clifor, ";
                        comando += " @Variante, ";
                        comando += " @Vendedor, ";
                        comando += " @Intermediador, ";
                        comando += " @Logradouro, ";
                        comando += " @Numero, ";
                        comando += " @Complemento, ";
                        comando += " @Bairro, ";
                        comando += " @Cidade, ";
                        comando += " @CEP, ";
                        comando += " @Estado, ";
                        comando += " @Pais, ";
                        comando += " @PontoReferencia, ";
                        comando += " @Distrito, ";
                        comando += " @CodigoMunicipio, ";
                        comando += " @HorarioEntrega, ";
                        comando += " @Contato, ";
                        comando += " @Telefone, ";
                        comando += " @TaxaEntrega, ";
                        comando += " @Rota ";
                        comando += " ) ";
                        command.CommandText = comando;
                        command.Parameters.Clear();
                        // Uses the key set by the header insert or carried in by an edit.
                        command.Parameters.Add(new SqlParameter("@Pedido",pedido.Id));
                        command.Parameters.Add(new SqlParameter("@Clifor",pedido.Agente.Codigo));
                        command.Parameters.Add(new SqlParameter("@Vendedor",pedido.Vendedor.Codigo));
                        // Optional codes go through Util.GetDBNull before being bound. The address
                        // fields below are bound directly.
                        command.Parameters.Add(new SqlParameter("@Variante",Util.GetDBNull(pedido.Variante)));
                        //Nota_Profissionais tem o mesmo código do Clifor. Por isso não dá erro se os códigos
                        //de intermediador for de Nota_Profissionais
                        command.Parameters.Add(new SqlParameter("@Intermediador",Util.GetDBNull(pedido.CodIntermediador)));
                        command.Parameters.Add(new SqlParameter("@Logradouro",pedido.EnderecoEntrega.Logradouro));
                        command.Parameters.Add(new SqlParameter("@Numero",pedido.EnderecoEntrega.Numero));
                        command.Parameters.Add(new SqlParameter("@Complemento",pedido.EnderecoEntrega.Complemento));
                        command.Parameters.Add(new SqlParameter("@Bairro",pedido.EnderecoEntrega.Bairro));
                        command.Parameters.Add(new SqlParameter("@Cidade",pedido.EnderecoEntrega.Cidade));
                        command.Parameters.Add(new SqlParameter("@CEP",pedido.EnderecoEntrega.CEP));
                        command.Parameters.Add(new SqlParameter("@Estado",pedido.EnderecoEntrega.Estado));
                        command.Parameters.Add(new SqlParameter("@Pais",pedido.EnderecoEntrega.Pais));
                        command.Parameters.Add(new SqlParameter("@PontoReferencia",pedido.EnderecoEntrega.PontoReferencia));
                        command.Parameters.Add(new SqlParameter("@Distrito",pedido.EnderecoEntrega.Distrito));
                        command.Parameters.Add(new SqlParameter("@CodigoMunicipio",pedido.EnderecoEntrega.CodigoMunicipio));
                        command.Parameters.Add(new SqlParameter("@HorarioEntrega",pedido.EnderecoEntrega.HorarioEntrega));
                        command.Parameters.Add(new SqlParameter("@Contato",pedido.EnderecoEntrega.Contato));
                        command.Parameters.Add(new SqlParameter("@Telefone",pedido.EnderecoEntrega.Telefone));
                        command.Parameters.Add(new SqlParameter("@TaxaEntrega",pedido.EnderecoEntrega.TaxaEntrega));
                        // Reads EnderecoEntrega.Rota.Id, so sales and purchases need a route
                        // object on the delivery address.
                        command.Parameters.Add(new SqlParameter("@Rota",pedido.EnderecoEntrega.Rota.Id));
                        command.ExecuteNonQuery();
                    }
               }
               catch (Exception ex){
                   // The message includes the order id but no separator before the inner message.
                   throw new Exception("PedidoDAL - Falha na inclusão de clifor de pedido. \nPedido Número: " + pedido.Id.ToString() +   ex.Message);            
               }
                //-------------------------------------------------------------------------------
               // Interno
               //-------------------------------------------------------------------------------
               try{
                   comando = "";
                   // Internal orders (Fato SIN) store their cost centre and production links in
                   // PedidosInternos.
                   if (pedido.Fato == "SIN"){
                        comando += " insert into PedidosInternos  ( ";
                        comando += " Pedido,   ";
                        comando += " CCusto,   ";
                        comando += " SeqFase,  ";
                        comando += " PedidoSC,  ";
                        comando += " TipoProducao  ";
                        comando += " ) values ( ";
                        comando += " @Pedido,   ";
                        comando += " @CCusto,   ";
                        comando += " @SeqFase,  ";
                        comando += " @PedidoSC,  ";
                        comando += " @TipoProducao  ";
                        comando += " )   ";
                        command.CommandText = comando;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Pedido",pedido.Id));
                        // CCusto is bound directly, while the other three values go through
                        // Util.GetDBNull.
                        command.Parameters.Add(new SqlParameter("@CCusto",pedido.CodCCusto));
                        command.Parameters.Add(new SqlParameter("@PedidoSC",Util.GetDBNull(pedido.SeqPedidoSC)));
                        command.Parameters.Add(new SqlParameter("@TipoProducao",Util.GetDBNull(pedido.TipoProducao)));
                        command.Parameters.Add(new SqlParameter("@SeqFase",Util.GetDBNull(pedido.SeqFase)));
                        command.ExecuteNonQuery();
                    }
               }catch (Exception ex){
                   throw new Exception("PedidoDAL - Falha na inclusão de interno de pedido. \n" + ex.Message);            
               }
                //-------------------------------------------------------------------------------
               // Transferência de Estoque
               //-------------------------------------------------------------------------------
               try{
                     comando = "";
                     // Transfers (Fato STF) store the destination in PedidosTransferencias.
                     if ( pedido.Fato == "STF"){
                        comando += " insert into PedidosTransferencias ( ";
                        comando += " Pedido,   ";
                        comando += " Filial,   ";
                        comando += " Rota   ";
                        comando += " ) values ( ";
                        comando += " @Pedido,   ";
                        comando += " @Filial, ";
                        comando += " @Rota ";
                        comando += " ) ";
                        command.CommandText = comando;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Pedido",pedido.Id));
                        // The agent's code is written into the Filial column for transfers.
                        command.Parameters.Add(new SqlParameter("@Filial",pedido.Agente.Codigo));
                        command.Parameters.Add(new SqlParameter("@Rota",pedido.EnderecoEntrega.Rota.Id));
                        command.ExecuteNonQuery();
                    }
               }catch (Exception ex){
                   throw new Exception("PedidoDAL - Falha na inclusão de transferência de pedido. \n" + ex.Message);            
               }
                //-------------------------------------------------------------------------------
               // Deducoes
               //-------------------------------------------------------------------------------
               try{
                   // On an edit, both deductions and expenses are deleted here. The expense
                   // section below depends on this and only inserts, so both tables are rebuilt
                   // from the in-memory lists.
                   if (pedido.Crud.Equals("ALTE")){
                       command.CommandText = " delete from PedidosDeducoes where Pedido = @Pedido ";
                       command.Parameters.Clear();
                       command.Parameters.Add( new SqlParameter("@Pedido", pedido.Id));
                       command.ExecuteNonQuery();
                       // Must run before the expense inserts below, or edited orders would keep
                       // the old expenses alongside the new ones.
                       command.CommandText = " delete from PedidosDespesas where Pedido = @Pedido ";
                       command.Parameters.Clear();
                       command.Parameters.Add( new SqlParameter("@Pedido", pedido.Id));
                       command.ExecuteNonQuery();
                   }
                   comando = "";
                   // One insert per deduction, with the same seven columns and parameters each
                   // time. An empty list writes nothing.
                   foreach (MVDeducao deducao in pedido.Deducoes){
                        comando = " ";
                        comando += " insert into PedidosDeducoes ( ";
                        comando += " Pedido,  ";
                        comando += " Tipo,  ";
                        comando += " Valor,  ";
                        comando += " Operacao,  ";
                        comando += " Base, ";
                        comando += " Aliquota, ";
                        comando += " TipoReceita ";
                        comando += " ) values ( ";
                        comando += " @Pedido,  ";
                        comando += " @Tipo,  ";
                        comando += " @Valor,  ";
                        comando += " @Operacao,  ";
                        comando += " @Base, ";
                        comando += " @Aliquota, ";
                        comando += " @TipoReceita ";
                        comando += " ) ";
                        command.CommandText = comando;

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Pedido",pedido.Id));
                        command.Parameters.Add(new SqlParameter("@Tipo",deducao.Tipo));
                        command.Parameters.Add(new SqlParameter("@Valor",deducao.Valor));
                        command.Parameters.Add(new SqlParameter("@Operacao",deducao.Operacao));
                        command.Parameters.Add(new SqlParameter("@Base",deducao.VrBase));
                        command.Parameters.Add(new SqlParameter("@Aliquota",deducao.Aliquota));
                        command.Parameters.Add(new SqlParameter("@TipoReceita",deducao.TipoReceita));
                        command.ExecuteNonQuery();
                    }
               }catch (Exception ex){
                   throw new Exception("PedidoDAL - Falha na inclusão de dedução de pedido. \n" + ex.Message);            
               }
               //-------------------------------------------------------------------------------
               // Despesas
               //-------------------------------------------------------------------------------
               try{
                   comando = "";
                   // One insert per expense. On an edit the old rows were already removed in the
                   // deduction section.
                   foreach (MVDespesa despesa in pedido.Despesas){
                        comando = " ";
                        comando += "  insert  into PedidosDespesas ( ";
                        comando += "  Pedido,  ";
                        comando += "  Codigo,  ";
                        comando += "  Valor,  ";
                        comando += "  FlagDentroFora,  ";
                        comando += "  Texto,  ";
                        comando += "  Fornecedor,  ";
                        comando += "  FlagComercial  ";
                        comando += "  ) values (  ";
                        comando += "  @Pedido,  ";
                        comando += "  @Codigo,  ";
                        comando += "  @Valor,  ";
                        comando += "  @FlagDentroFora,  ";
                        comando += "  @Texto,  ";
                        comando += "  @Fornecedor,   ";
                        comando += "  @FlagComercial  ";
                        comando += " ) ";
                        command.CommandText = comando;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Pedido",pedido.Id));
                        command.Parameters.Add(new SqlParameter("@Codigo",despesa.Codigo));
                        command.Parameters.Add(new SqlParameter("@Valor",despesa.Valor));
                        command.Parameters.Add(new SqlParameter("@FlagDentroFora",despesa.FlagDentroFora));
                        command.Parameters.Add(new SqlParameter("@Texto",despesa.Texto));
                        // A blank or whitespace-only supplier code is stored as NULL, not as an
                        // empty string.
                        if (despesa.CodFornecedor.Trim().Equals("")){
                            command.Parameters.Add(new SqlParameter("@Fornecedor",DBNull.Value));
                        }
                        else
                        {
                            command.Parameters.Add(new SqlParameter("@Fornecedor",despesa.CodFornecedor));
                        }
                        command.Parameters.Add(new SqlParameter("@FlagComercial",despesa.FlagComercial));
                        command.ExecuteNonQuery();
                    }
               }catch (Exception ex){
                   throw new Exception("PedidoDAL - Falha na inclusão de despesa de pedido. \n" + ex.Message);            
               }
               //-------------------------------------------------------------------------------
               // Itens
               //-------------------------------------------------------------------------------
               foreach (PedidoItem item in pedido.Itens){
                   // Items with a non-zero Seq already have a row and are updated in place. Items
                   // with Seq 0 are inserted further down.
                   if (item.Seq != 0){
                        try{
                            //Truncagens
                            item.VrUnit = Math.Round(item.VrUnit * 100000000) / 100000000;
                            // With two decimals, 12.345 becomes 1234.5 and rounds to even, giving
                            // 1234 and 12.34.
                            item.Valor = Math.Round(item.Valor * 100) / 100;
                            item.Custo = Math.Round(item.Custo * 10000) / 10000;
                            item.CustoVenda = Math.Round(item.CustoVenda * 10000) / 10000;
                            item.CustoMedio = Math.Round(item.CustoMedio * 10000) / 10000;
                            item.Qualidade = Math.Round(item.Qualidade*10000) / 10000;
                            item.DescontoParteValor = Math.Round(item.DescontoParteValor *100) / 100;
                            item.DescontoPartePerc = Math.Round(item.DescontoPartePerc*100000000)/100000000;
                            item.Desconto = (Math.Round(item.Desconto*100))/100;
                            item.DescontoCred = Math.Round((item.DescontoCred*100))/100;
                            item.QPedida = Math.Round(item.QPedida * 100000000)/ 100000000;
                            item.QExpedida = Math.Round(item.QExpedida * 100000000)/ 100000000;
                            item.QFaturada = Math.Round(item.QFaturada * 100000000)/ 100000000;
                            item.QCancelada = Math.Round(item.QCancelada * 100000000)/ 100000000;
                            item.QReal = Math.Round(item.QReal * 100000000)/ 100000000;
                            item.PrecoUnitTabela = Math.Round(item.PrecoUnitTabela * 100000000)/ 100000000;
                            item.PrecoUnitTabelaMin = Math.Round(item.PrecoUnitTabelaMin *100000000)/ 100000000;
                            item.PrecoUnitTabelaMax = Math.Round(item.PrecoUnitTabelaMax *100000000)/ 100000000;
                            // Here the cap is applied after rounding. On the insert path it is
                            // applied before truncating.
                            if (item.PrecoUnitTabelaMax > 99999999){
                                item.PrecoUnitTabelaMax = 99999999;
                            }
                            // Ordem is rounded to a whole number, and a midpoint goes to the even
                            // value.
                            item.Ordem = Math.Round(item.Ordem);
                            // Drops the time of day through the current culture's short date round
                            // trip.
                            item.DataPrevEntrega = DateTime.Parse(item.DataPrevEntrega.ToShortDateString());
                            comando = "update PedidosItens set   \n" +              
                                         "   PedidosItens.Item = @Item,   \n"+
                                         "   PedidosItens.Produto = @Produto,   \n"+
                                         "   PedidosItens.CodAlternativo = @CodAlternativo,   \n"+
                                         "   PedidosItens.Nome = @Nome,   \n"+
                                         "   PedidosItens.Unidade = @Unidade,   \n"+
                                         "   PedidosItens.Proporcao = @Proporcao,   \n"+
                                         "   PedidosItens.DataPrevEntrega = @DataPrevEntrega,   \n"+
                                         "   PedidosItens.Status = @Status,   \n"+
                                         "   PedidosItens.QPedida = @QPedida,   \n"+
                                         "   PedidosItens.QExpedida = @QExpedida,   \n"+
                                         "   PedidosItens.QFaturada = @QFaturada,   \n"+
                                         "   PedidosItens.QCancelada = @QCancelada,   \n"+
                                         "   PedidosItens.QReal = @QReal,   \n"+
                                         "   PedidosItens.MotivoCancelamento = @MotivoCancelamento,   \n"+
                                         "   PedidosItens.PrecoUnit = @PrecoUnit,   \n"+
                                         "   PedidosItens.PrecoUnitTab = @PrecoUnitTab,   \n"+
                                         "   PedidosItens.PrecoUnitTabMin = @PrecoUnitTabMin,   \n"+
                                         "   PedidosItens.PrecoUnitTabMax = @PrecoUnitTabMax,   \n" +
                                         "   PedidosItens.VrNeutralizado = @VrNeutralizado,\n" +
                                         "   PedidosItens.Bonificacao = @Bonificacao,   \n"+
                                         "   PedidosItens.Texto = @Texto,   \n"+
                                         "   PedidosItens.Valor = @Valor,   \n"+
                                         "   PedidosItens.Liberacao = @Liberacao,   \n"+
                                         "   PedidosItens.LiberacaoUsuario = @LiberacaoUsuario,   \n"+
                                         "   PedidosItens.LiberacaoData = @LiberacaoData,   \n"+
                                         "   PedidosItens.CFOP = @CFOP,   \n"+
                                         "   PedidosItens.CCT = @CCT,   \n"+
                                         "   PedidosItens.Destinacao = @Destinacao,   \n"+
                                         "   PedidosItens.Propriedade = @Propriedade,   \n"+
                                         "   PedidosItens.Desconto = @Desconto,   \n"+
                                         "   PedidosItens.DescontoPartePerc = @DescontoPartePerc,   \n"+
                                         "   PedidosItens.DescontoParteValor = @DescontoParteValor,   \n"+
                                         "   PedidosItens.DescontoCred = @DescontoCred,   \n"+
                                         "   PedidosItens.Ordem = @Ordem,   \n"+
                                         "   PedidosItens.Vendedor = @Vendedor,   \n"+
                                         "   PedidosItens.NomeExtra = @NomeExtra,   \n"+
                                         "   PedidosItens.Custo = @Custo,   \n"+
                                         "   PedidosItens.CustoVenda = @CustoVenda,   \n"+
                                         "   PedidosItens.CustoMedio = @CustoMedio,   \n"+
                                         "   PedidosItens.Qualidade = @Qualidade,   \n"+
                                         "   PedidosItens.Tipo = @Tipo,   \n"+
                                         "   PedidosItens.CodigoExternoProduto = @CodigoExterno,   \n"+
                                         "   PedidosItens.Cest = @Cest,   \n"+
                                         "   PedidosItens.NumeroExterno = @NumeroExterno,\n" +
                                         "   PedidosItens.FormaEntrega = @FormaEntrega\n" +
                                         "where PedidosItens.Seq = @Seq  ";
                            command.CommandText = comando;
                            // Runs after the rounding above, so the stored values match the
                            // rounded fields on the item object.
                            ParametrizarItem(command,pedido,item);
                            command.ExecuteNonQuery(); 
                        }catch (Exception ex){
                           // Names the item number. The outer catch adds its own prefix on top of
                           // this message.
                           throw new Exception("PedidoDAL - Falha na alteração de item. " + item.Item.ToString() + "\n" + ex.Message);            
                        }
                   }
               }
                        //foreach do percurso de itens no pedido que está chegando (item)
               foreach (PedidoItem item in pedido.Itens){
                   // Set to true when an item in pedidoVelho has the same Seq. When no match is
                   // found, the item gets an "Inclusão de Item" history entry.
                   bool itemNovo = false;
                   //Percorre os itens do pedidoVelho e compara com o item do pedido
                   foreach (PedidoItem itempedidoantesdalteracao in pedidoVelho.Itens){
                       // This loop runs before the new items are inserted, so new items still have
                       // Seq 0. They only match an entry in pedidoVelho that also has Seq 0.
                       if (item.Seq == itempedidoantesdalteracao.Seq){
                           //-----------
                           //Existe e é um item antigo
                           //-----------
                           itemNovo = true;
                           
                           //Valor ou quantidade foi alterado
                           if ((item.VrUnit != itempedidoantesdalteracao.VrUnit) || (item.QPedida != itempedidoantesdalteracao.QPedida)){
                                // A change in unit price or ordered quantity writes one "ED"
                                // entry. Both sides are compared after the rounding above.
                                PedidoApontamento apontamento = new PedidoApontamento();
                                apontamento.NumeroPedido = pedido.Id;
                                apontamento.Data = DateTime.Now;
                                apontamento.CodResponsavel = Comum.CodUsuario; 
                                apontamento.Tipo = pedido.TipoPedido;
                                apontamento.Status = pedido.Status;
                                apontamento.Evento = "ED";
                                // Values are formatted with N4, so the current culture decides the
                                // separators and four decimals are shown.
                                apontamento.Observacao = "Edição do Item " + item.Item.ToString() + ":  Preço anterior: " + itempedidoantesdalteracao.VrUnit.ToString("N4") + "  Preço atual: " + item.VrUnit.ToString("N4") + "  Quant anterior: " + itempedidoantesdalteracao.QPedida.ToString("N4")  + "  Quant atual: " + item.QPedida.ToString("N4");
                                apontamento.Posicao = pedido.Posicao.Id;
                                apontamento.Gasto = 0;
                                GravarApontamentos(apontamento,command);
                           }
                           //CFOP alterado . 
                           if (item.CFOP.Codigo.Trim() != itempedidoantesdalteracao.CFOP.Codigo.Trim()){
                                // A CFOP change compares trimmed codes and writes a separate "ED"
                                // entry. One item can therefore log two entries.
                                PedidoApontamento apontamento = new PedidoApontamento();
                                apontamento.NumeroPedido = pedido.Id;
                                apontamento.Data = DateTime.Now;
                                apontamento.CodResponsavel = Comum.CodUsuario; 
                                apontamento.Tipo = pedido.TipoPedido;
                                apontamento.Status = pedido.Status;
                                apontamento.Evento = "ED";
                                apontamento.Observacao = "Edição do Item " + item.Item.ToString() + ":  CFOP anterior: " + itempedidoantesdalteracao.CFOP.Codigo  + "  CFOP atual: " + item.CFOP.Codigo;
                                apontamento.Posicao = pedido.Posicao.Id;
                                apontamento.Gasto =0;
                                GravarApontamentos(apontamento,command);
                           }
                       }
                   }
                   // All three item entries use pedido.Posicao.Id. The order-level entries at the
                   // end use Generico.PosicaoPedido instead.
                   if (!itemNovo){
                        PedidoApontamento apontamento = new PedidoApontamento();
                        apontamento.NumeroPedido = pedido.Id;
                        apontamento.Data = DateTime.Now;
                        apontamento.CodResponsavel = Comum.CodUsuario; 
                        apontamento.Tipo = pedido.TipoPedido;
                        apontamento.Status = pedido.Status;
                        apontamento.Evento = "ED";
                        apontamento.Observacao = "Inclusão de Item " + item.Item.ToString() + ":  Produto: " + item.Produto.Codigo.Trim() +  item.Produto.Nome.Trim() + "  Quant: " +  item.QPedida.ToString("N4")  + "  Preço Unit: " + item.VrUnit.ToString("N4");
                        apontamento.Posicao = pedido.Posicao.Id;
                        apontamento.Gasto = 0;
                        GravarApontamentos(apontamento,command);
                   }
               }
               // Runs after the change log, so new items are inserted only once their "Inclusão de
               // Item" entries are written.
               foreach (PedidoItem item in pedido.Itens){
                   if (item.Seq == 0) {
                        try{
                            // New items are truncated, not rounded. For example, VrUnit
                            // 1.123456789 is cut to 1.12345678.
                            item.VrUnit = Decimal.Truncate(item.VrUnit * 100000000) / 100000000;
                            item.VrUnitCalc = Decimal.Truncate(item.VrUnitCalc * 100000000) / 100000000;
                            // Valor 12.349 becomes 1234.9, is truncated to 1234 and gives 12.34.
                            item.Valor = Decimal.Truncate(item.Valor  * 100) / 100;
                            item.Custo = Decimal.Truncate(item.Custo  * 10000) / 10000;
                            item.CustoVenda = Decimal.Truncate(item.CustoVenda * 10000) / 10000;
                            item.CustoMedio = Decimal.Truncate(item.CustoMedio * 10000) / 10000;
                            item.Qualidade  =  Decimal.Truncate(item.Qualidade * 10000) / 10000;
                            item.DescontoParteValor = Decimal.Truncate(item.DescontoParteValor * 100) / 100;
                            item.DescontoPartePerc = Decimal.Truncate(item.DescontoPartePerc * 100000000) / 100000000;
                            item.Desconto = Decimal.Truncate(item.Desconto * 100) / 100;
                            item.DescontoCred = Decimal.Truncate(item.DescontoCred * 100) / 100;
                            item.QPedida = Decimal.Truncate(item.QPedida * 100000000) / 100000000;
                            item.QExpedida = Decimal.Truncate(item.QExpedida * 100000000) / 100000000;
                            item.QFaturada = Decimal.Truncate(item.QFaturada * 100000000) / 100000000;
                            item.QCancelada =  Decimal.Truncate(item.QCancelada * 100000000) / 100000000;
                            item.QReal = Decimal.Truncate(item.QReal * 100000000) / 100000000;
                            item.PrecoUnitTabela = Decimal.Truncate(item.PrecoUnitTabela * 100000000) / 100000000;
                            item.PrecoUnitTabelaMin = Decimal.Truncate(item.PrecoUnitTabelaMin * 100000000) / 100000000;
                            // Here the cap comes before truncating. A value above 99999999 is
                            // stored as exactly 99999999.
                            if (item.PrecoUnitTabelaMax > 99999999){
                                item.PrecoUnitTabelaMax = 99999999;
                            }
                            item.PrecoUnitTabelaMax = Decimal.Truncate(item.PrecoUnitTabelaMax * 100000000) / 100000000;
                            // Ordem keeps only its whole part. For example, 3.9 becomes 3.
                            item.Ordem = Decimal.Truncate(item.Ordem);
                            item.DataPrevEntrega = DateTime.Parse(item.DataPrevEntrega.ToShortDateString());
                            // New items also have LiberacaoData stripped of its time. The update
                            // path leaves that field alone.
                            item.LiberacaoData = DateTime.Parse(item.LiberacaoData.ToShortDateString());
                            comando = "insert into PedidosItens  (   \n" +
                                         "   PedidosItens.Pedido,   \n"+
                                         "   PedidosItens.Item,   \n"+
                                         "   PedidosItens.Produto,   \n"+
                                         "   PedidosItens.CodAlternativo,   \n"+
                                         "   PedidosItens.Nome,   \n"+
                                         "   PedidosItens.Unidade,   \n"+
                                         "   PedidosItens.Proporcao,   \n"+
                                         "   PedidosItens.DataPrevEntrega,   \n"+
                                         "   PedidosItens.Status,   \n"+
                                         "   PedidosItens.QPedida,   \n"+
                                         "   PedidosItens.QExpedida,   \n"+
                                         "   PedidosItens.QFaturada,   \n"+
                                         "   PedidosItens.QCancelada,   \n"+
                                         "   PedidosItens.QReal,   \n"+
                                         "   PedidosItens.MotivoCancelamento,   \n"+
                                         "   PedidosItens.PrecoUnit,   \n"+
                                         "   PedidosItens.PrecoUnitTab,   \n"+
                                         "   PedidosItens.PrecoUnitTabMin,   \n"+
                                         "   PedidosItens.PrecoUnitTabMax, \n" +
                                         "   PedidosItens.VrNeutralizado,\n" +
                                         "   PedidosItens.Bonificacao,   \n"+
                                         "   PedidosItens.Texto,   \n"+
                                         "   PedidosItens.Valor,   \n"+
                                         "   PedidosItens.Liberacao,   \n"+
                                         "   PedidosItens.LiberacaoUsuario,   \n"+
                                         "   PedidosItens.LiberacaoData,   \n"+
                                         "   PedidosItens.CFOP, \n" +
                                         "   PedidosItens.CCT,\n" +
                                         "   PedidosItens.Destinacao,   \n"+
                                         "   PedidosItens.Propriedade,   \n"+
                                         "   PedidosItens.Desconto,   \n"+
                                         "   PedidosItens.DescontoPartePerc,   \n"+
                                         "   PedidosItens.DescontoParteValor,   \n"+
                                         "   PedidosItens.DescontoCred,   \n"+
                                         "   PedidosItens.Ordem,   \n"+
                                         "   PedidosItens.Vendedor,   \n"+
                                         "   PedidosItens.NomeExtra,   \n"+
                                         "   PedidosItens.Custo,   \n"+
                                         "   PedidosItens.CustoVenda,   \n"+
                                         "   PedidosItens.CustoMedio,   \n"+
                                         "   PedidosItens.Qualidade,   \n"+
                                         "   PedidosItens.Tipo,   \n"+
                                         "   PedidosItens.CodigoExternoProduto,   \n"+
                                         "   PedidosItens.Cest,   \n"+
                                         "   PedidosItens.NumeroExterno,\n"+
                                         "   PedidosItens.FormaEntrega\n"+
                                         ") values (   \n"+
                                         "   @Pedido,   \n"+
                                         "   @Item,   \n"+
                                         "   @Produto,   \n"+
                                         "   @CodAlternativo,   \n"+
                                         "   @Nome,   \n"+
                                         "   @Unidade,   \n"+
                                         "   @Proporcao,   \n"+
                                         "   @DataPrevEntrega,   \n"+
                                         "   @Status,   \n"+
                                         "   @QPedida,   \n"+
                                         "   @QExpedida,   \n"+
                                         "   @QFaturada,   \n"+
                                         "   @QCancelada,   \n"+
                                         "   @QReal,   \n"+
                                         "   @MotivoCancelamento,   \n"+
                                         "   @PrecoUnit,   \n"+
                                         "   @PrecoUnitTab,   \n"+
                                         "   @PrecoUnitTabMin,   \n"+
                                         "   @PrecoUnitTabMax,   \n" +
                                         "   @VrNeutralizado,\n" +
                                         "   @Bonificacao,   \n"+
                                         "   @Texto,   \n"+
                                         "   @Valor,   \n"+
                                         "   @Liberacao,   \n"+
                                         "   @LiberacaoUsuario,   \n"+
                                         "   @LiberacaoData,   \n"+
                                         "   @CFOP,   \n"+
                                         "   @CCT,\n" +
                                         "   @Destinacao,   \n"+
                                         "   @Propriedade,   \n"+
                                         "   @Desconto,   \n"+
                                         "   @DescontoPartePerc,   \n"+
                                         "   @DescontoParteValor,   \n"+
                                         "   @DescontoCred,   \n"+
                                         "   @Ordem,   \n"+
                                         "   @Vendedor,   \n"+
                                         "   @NomeExtra,   \n"+
                                         "   @Custo,   \n"+
                                         "   @CustoVenda,   \n"+
                                         "   @CustoMedio,   \n"+
                                         "   @Qualidade,   \n"+
                                         "   @Tipo,   \n"+
                                         "   @CodigoExterno,   \n"+
                                         "   @Cest,   \n"+
                                         "   @NumeroExterno,\n" +
                                         "   @FormaEntrega\n" +
                                         ")  ";
                            command.CommandText = comando + " select Scope_Identity(); ";
                            ParametrizarItem(command,pedido,item);
                            // Writes the new identity back into item.Seq. A second save of the
                            // same object would therefore take the update path for this item.
                            item.Seq = Convert.ToInt32(command.ExecuteScalar());
                        }catch (Exception ex){
                           throw new Exception("PedidoDAL - Falha na inclusão do item " + item.Item.ToString() + " Produto: " + item.CodAlternativo + System.Environment.NewLine + ex.Message);            
                        }
                   }
               }
               
               //-------------------------------------------------------------------------------
               // Parcelas
               //-------------------------------------------------------------------------------
               try{
                   // On an edit, all parcels are deleted and the in-memory list is written back,
                   // so removed parcels disappear.
                   if (pedido.Crud == "ALTE"){
                       command.CommandText = " delete from PedidosParcelas where Pedido = @Numero ";
                       command.Parameters.Clear();
                       command.Parameters.Add(new SqlParameter("@Numero",pedido.Id));
                       command.ExecuteNonQuery();
                   }
                   // The release rules at the top already read these parcels before their dates
                   // were normalised here.
                   foreach (Conta parcela in pedido.Parcelas){
                       // Drops the time of day before the date is bound as @DataVenc.
                       parcela.DataVencimento = DateTime.Parse(parcela.DataVencimento.ToShortDateString());
                       comando = "";
                       comando += " insert into PedidosParcelas ( ";
                       comando += " PedidosParcelas.Pedido, ";
                       comando += " PedidosParcelas.Parcela, ";
                       comando += " PedidosParcelas.Valor, ";
                       comando += " PedidosParcelas.DataVenc, ";
                       comando += " PedidosParcelas.Natureza, ";
                       comando += " PedidosParcelas.Carteira, ";
                       comando += " PedidosParcelas.Especie, ";
                       comando += " PedidosParcelas.DescIncond, ";
                       comando += " PedidosParcelas.Situacao, ";
                       comando += " PedidosParcelas.XComissao, ";
                       comando += " PedidosParcelas.TaxaPermanencia, ";
                       comando += " PedidosParcelas.DiasPermanencia, ";
                       comando += " PedidosParcelas.TaxaAdminist, ";
                       comando += " PedidosParcelas.VrVariacao, ";
                       comando += " PedidosParcelas.FormaReajuste, ";
                       comando += " PedidosParcelas.Indice, ";
                       comando += " PedidosParcelas.VrIndexado, ";
                       comando += " PedidosParcelas.VrDespesas, ";
                       comando += " PedidosParcelas.PercMulta ";
                       comando += " ) values ( ";
                       comando += " @Pedido, ";
                       comando += " @Parcela, ";
                       comando += " @Valor, ";
                       comando += " @DataVenc, ";
                       comando += " @Natureza, ";
                       comando += " @Carteira, ";
                       comando += " @Especie, ";
                       comando += " @DescIncond, ";
                       comando += " @Situacao, ";
                       comando += " @XComissao, ";
                       comando += " @TaxaPermanencia, ";
                       comando += " @DiasPermanencia, ";
                       comando += " @TaxaAdminist, ";
                       comando += " @VrVariacao, ";
                       comando += " @FormaReajuste, ";
                       comando += " @Indice, ";
                       comando += " @VrIndexado, ";
                       comando += " @VrDespesas, ";
                       comando += " @PercMulta ";
                       comando += " ) ";
                       command.CommandText = comando;
                       command.Parameters.Clear();
                       command.Parameters.Add(new SqlParameter("@Pedido",pedido.Id));
                       // The parcel number is padded to three digits. For example, 7 becomes
                       // "007", and numbers of three or more digits stay as they are.
                       command.Parameters.Add(new SqlParameter("@Parcela",parcela.Parcela.ToString().PadLeft(3,'0')));
                       command.Parameters.Add(new SqlParameter("@Valor",parcela.Valor));
                       command.Parameters.Add(new SqlParameter("@DataVenc",parcela.DataVencimento));
                       command.Parameters.Add(new SqlParameter("@Natureza",parcela.Natureza.Id));
                       command.Parameters.Add(new SqlParameter("@Carteira",parcela.CodCarteira));
                       command.Parameters.Add(new SqlParameter("@Especie",parcela.Especie.Codigo));
                       command.Parameters.Add(new SqlParameter("@DescIncond",parcela.DescIncondicional));
                       command.Parameters.Add(new SqlParameter("@Situacao",parcela.Situacao));
                       command.Parameters.Add(new SqlParameter("@XComissao",parcela.XComissao));
                       command.Parameters.Add(new SqlParameter("@TaxaPermanencia",parcela.PercJuros));
                       command.Parameters.Add(new SqlParameter("@DiasPermanencia",parcela.DiasPermanencia));
                       command.Parameters.Add(new SqlParameter("@TaxaAdminist",parcela.TaxaAdminist));
                       command.Parameters.Add(new SqlParameter("@VrVariacao",parcela.VrVariacao));
                       command.Parameters.Add(new SqlParameter("@FormaReajuste",parcela.FormaReajuste));
                       command.Parameters.Add(new SqlParameter("@VrIndexado",parcela.VrIndexado));
                       command.Parameters.Add(new SqlParameter("@VrDespesas",parcela.VrDespesas));
                       command.Parameters.Add(new SqlParameter("@PercMulta",parcela.PercMulta));
                       // A blank Indice is stored as NULL. This parameter is added last, but its
                       // position does not matter because it is bound by name.
                       if (parcela.Indice.Trim().Equals("")){
                            command.Parameters.Add(new SqlParameter("@Indice",DBNull.Value));
                       }
                        else
                       {
                            command.Parameters.Add(new SqlParameter("@Indice",parcela.Indice));
                       }
                       command.ExecuteNonQuery();
                    }
               }catch (Exception ex){
                   throw new Exception("PedidoDAL - Falha na inclusão de parcela de pedido. \n" + ex.Message);            
               }
               //-------------------------------------------------------------------------------
               // Impostos
               //-------------------------------------------------------------------------------
               
               
               GravarImpostos(pedido,command);
               
               
               //-------------------------------------------------------------------------------
               // Apontamentos
               //-------------------------------------------------------------------------------
               
               PedidoApontamento apontamentoPedido = new PedidoApontamento();
               // Every save ends with one order-level history entry, written on the same command
               // after the taxes.
               apontamentoPedido.NumeroPedido = pedido.Id;
               apontamentoPedido.Data = DateTime.Now;
               apontamentoPedido.CodResponsavel = Comum.CodUsuario; 
               apontamentoPedido.Tipo = pedido.TipoPedido;
               apontamentoPedido.Status = pedido.Status;
               // The default is the opening event with "Inclusão de Pedido". INCL and any other
               // non-ALTE Crud keep it.
               apontamentoPedido.Evento = "AB";
               apontamentoPedido.Observacao = "Inclusão de Pedido";
               // An edit logs "ED". A non-blank LiberacaoTexto replaces the default observation.
               if (pedido.Crud.Equals("ALTE")){
                    apontamentoPedido.Evento = "ED";
                    apontamentoPedido.Observacao = "Edição de Pedido";
                    if (pedido.LiberacaoTexto.Trim() != ""){
                        apontamentoPedido.Observacao = pedido.LiberacaoTexto;
                    }
               }
               // Order-level entries use Generico.PosicaoPedido, not the order's own Posicao.
               apontamentoPedido.Posicao = Generico.PosicaoPedido;
               apontamentoPedido.Gasto = 0;
               GravarApontamentos(apontamentoPedido,command);

                // Moving from type C in pedidoVelho to N now writes an extra entry. Only ALTE sets
                // its event and text. For other Crud values those two fields keep the new object's
                // defaults.
                if ((pedidoVelho.TipoPedido == "C") && (pedido.TipoPedido == "N")){
                    PedidoApontamento apontamentoPromocao = new PedidoApontamento();

                    apontamentoPromocao.NumeroPedido = pedido.Id;
                    apontamentoPromocao.Data = DateTime.Now;
                    apontamentoPromocao.CodResponsavel = Comum.CodUsuario;
                    apontamentoPromocao.Tipo = pedido.TipoPedido;
                    apontamentoPromocao.Status = pedido.Status;
                    // As with the edit entry above, a non-blank LiberacaoTexto replaces the
                    // default promotion text.
                    if (pedido.Crud == "ALTE"){
                        apontamentoPromocao.Evento = "PR";
                        apontamentoPromocao.Observacao = "Promoção de orçamento em pedido normal";
                        if (pedido.LiberacaoTexto.Trim() != ""){
                            apontamentoPromocao.Observacao = pedido.LiberacaoTexto;
                        }
                    }
                    // Uses the same position as the order-level entry above.
                    apontamentoPromocao.Posicao = Generico.PosicaoPedido;
                    apontamentoPromocao.Gasto = 0;
                    GravarApontamentos(apontamentoPromocao, command);
                }

            }
           catch (Exception ex){
               // Every failure inside the main try reaches the caller with this prefix before its
               // own message.
               throw new Exception("PedidoDAL - Falha na inclusão de pedido \n" +  ex.Message);            
           }
           
           // On success the result is always an empty string. Errors are never returned as text.
           return "";
        }
    }
}
