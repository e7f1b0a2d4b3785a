/*
 * Validates and saves a sales order from the FmExpresso form, and fills the form's panels with
 * product, customer history and order data. FecharPedido checks every input through DAL calls that
 * return an empty string when valid, copies the fields into the form-level `pedido` and `nota`
 * objects, computes totals and installments, and runs a credit check. It then saves with Incluir
 * or Alterar, reports the result and clears the form. MostrarPedidos stores the customer's order
 * history in UltimasVendas, which MostrarProduto later filters for past prices of the shown
 * product. Problems are reported through MessageBox or CmErro rather than thrown to the caller.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Configuracao.Enums;
using Modelo.Financeiro;
using TortaVio.Configuracao;
using Persistencia.Cofiguracao;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Transactions;
using System.Windows.Forms;
using TortaVio._Util;
using Syncfusion.WinForms.DataGrid;
using SF = System.Windows.Forms;
using Servico;


namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        /// <summary>
        /// Runs the whole close-out of an order in a fixed order: validate inputs, fill `pedido`,
        /// recalculate, check credit, run a final consistency check, save, then report and reset.
        /// Each failing step shows a message and returns at once, so nothing is saved unless every
        /// earlier step passed.
        /// </summary>
        void FecharPedido()
        {
            // A non-empty result from ConsistirNum means the order id is not a whole number from 0
            // to 9999999. Zero marks a new order further down.
            if (Util.ConsistirNum( TbPedido.Text, 0, 0, 9999999 ) != "")
            {
                MessageBox.Show(Name + " - Id de pedido inválido ","Erro.",MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                string    nErro   = "";

                // Every order closed here is an outgoing one, so Fato is fixed to "SAI" before any
                // other field is filled.
                pedido.Fato = "SAI";

                // The filial error mark is cleared first, so a mark left by an earlier attempt
                // does not stay once the filial is valid.
                CmErro.SetError(CmFilial, "");
                string   vFilial = CmFilial.SelectedValue?.ToString() ?? "";
                // The filial is checked alone and returns early. All the checks below are gathered
                // into one message instead.
                nErro = Persistencia.Cadastro.PedidoDAL.ConsistirFilial( vFilial );
                if (nErro != "")
                {
                    CmErro.SetError(CmFilial, "Filial inválida." + nErro );
                    return;
                }

                CliFor cliente    = new CliFor();
                cliente.Codigo  = TbCliente.Text;
                // Each check adds its error text to nErro, so one message lists every problem. The
                // `cliente` read here is used again later to build the order's agent and to run
                // the credit analysis.
                nErro = nErro + Persistencia.Cadastro.CliforDAL.Ler(cliente);

                nErro = nErro  + Persistencia.Cadastro.PedidoDAL.ConsistirVendedor(CbVendedores.SelectedValue?.ToString() ?? "");
                nErro = nErro  + Persistencia.Cadastro.PedidoDAL.ConsistirOperacao("SAI", CmOperacao.SelectedValue?.ToString() ?? "");
                nErro = nErro  + Persistencia.Cadastro.PedidoDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
                nErro = nErro  + Persistencia.Cadastro.PedidoDAL.ConsistirCCusto(CmCCustos.SelectedValue?.ToString() ?? "");
                nErro = nErro  + Persistencia.Cadastro.PedidoDAL.ConsistirObservacao(TbObservacaoPedido.Text);
                // The planned delivery date is checked against today's date, and both are passed
                // as text.
                nErro = nErro  + Persistencia.Cadastro.PedidoDAL.ConsistirDataPrevEntrega(DateTime.Now.Date.ToString(), DtEntrega.Value.ToString());

                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirLogradouro( TbEntregaLogradouro.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirNumero( TbEntregaNumero.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirComplemento( TbEntregaComplemento.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirBairro( TbEntregaBairro.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirCidade( TbEntregaCidade.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirCEP( TbEntregaCEP.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirEstado( TbEntregaEstado.SelectedValue?.ToString() ?? "" );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirPontoReferencia( TbEntregaPontoReferencia.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirDistrito( TbEntregaDistrito.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirCodigoMunicipio( TbEntregaCodMunicipio.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirHorarioEntrega( TbEntregaHorarioEntrega.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirContato( TbEntregaContato.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirTelefone( TbEntregaTelefone.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirTaxaEntrega( TbTaxaEntrega.Text.Trim() );
                nErro = nErro + Persistencia.Cadastro.EnderecoDAL.ConsistirRota( CbRota.SelectedValue?.ToString() ?? "" );

                

                // The form is left unchanged when any header or address check fails. The user
                // fixes the fields and tries again.
                if (nErro != "")
                {
                    MessageBox.Show(Name + " - Consistência " + nErro, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

 
                // For an existing order, the stored record is read back so the saved filial is
                // kept, whatever the combo now shows. If that read fails, the filial already in
                // `pedido` stays.
                if (pedido.Id != 0)
                {
                    Pedido pedidoLer = new Pedido();
                    pedidoLer.Id = pedido.Id;
                    nErro = Persistencia.Cadastro.PedidoDAL.Ler(pedidoLer);
                    if (nErro == "")
                    {
                        pedido.Filial = pedidoLer.Filial;
                    }
                }

                // Only a new order takes its filial from the combo and its origin from the first
                // row of the origin list. Only then are new agents built from the customer for
                // both `pedido` and `nota`.
                if (pedido.Id == 0)
                {
                    pedido.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                    pedido.Origem = Persistencia.Configuracao.OrigemDAL.GetCombo().Tables[0].Rows[0]["Codigo"].ToString();

                    pedido.Agente    = new Agente(cliente);
                    nota.Agente      = new Agente(cliente);
                }


                pedido.Operacao.Id    = CmOperacao.SelectedValue?.ToString() ?? "";

                // When vendedorFixo is set, it overrides whatever seller the user picked before
                // the seller code is read.
                if (vendedorFixo != "")
                { 
                    CbVendedores.SelectedValue = vendedorFixo;
                }
                
                pedido.Vendedor.Codigo = CbVendedores.SelectedValue?.ToString() ?? "";

                // The same seller code goes to both the order and its agent.
                pedido.Agente.Vendedor.Codigo    = CbVendedores.SelectedValue?.ToString() ?? "";
                pedido.Natureza.Id    = CmNatureza.SelectedValue?.ToString() ?? "";
                pedido.CodCCusto      = CmCCustos.SelectedValue?.ToString() ?? "";
                pedido.Observacao     = TbObservacaoPedido.Text.Trim();
              
                pedido.DataPrevEntrega = DateTime.Parse(  DtEntrega.Value.ToString() );

                // The payment condition is loaded only when the id field is 0, that is for a new
                // order. An existing order keeps the condition it already has.
                if (Util.ConsistirNum(TbPedido.Text) == "")    
                {
                    if (int.Parse(TbPedido.Text) == 0)
                    {
                        nota.CPG.Codigo = CbCondicao.SelectedValue?.ToString() ?? "";
                        Persistencia.Cadastro.CPGDAL.Ler(nota.CPG);
                        pedido.CPG.Codigo = CbCondicao.SelectedValue?.ToString() ?? "";
                        Persistencia.Cadastro.CPGDAL.Ler(pedido.CPG);
                    }

                }

                // Natureza, operação and vendedor are read in full, so the calculation below works
                // with their stored settings and not only their codes.
                Persistencia.Cadastro.NaturezaDAL.Ler(pedido.Natureza);
                Persistencia.Cadastro.OperacaoDAL.Ler(pedido.Operacao);
                Persistencia.Cadastro.VendedorDAL.Ler(pedido.Vendedor);


                // INCL marks an insert and ALTE an update. The same Id test picks Incluir or
                // Alterar further down.
                pedido.Crud        = "INCL";
                if (pedido.Id != 0)
                {
                    pedido.Crud = "ALTE";
                }

                pedido.EnderecoEntrega.Logradouro           = TbEntregaLogradouro.Text.Trim();
                // Number and fee are parsed without a check. Text that does not parse throws, the
                // handler at the end shows the failure, and the order is not saved.
                pedido.EnderecoEntrega.Numero               = int.Parse( TbEntregaNumero.Text );
                pedido.EnderecoEntrega.Complemento          = TbEntregaComplemento.Text.Trim();
                pedido.EnderecoEntrega.Bairro               = TbEntregaBairro.Text.Trim();
                pedido.EnderecoEntrega.Cidade               = TbEntregaCidade.Text.Trim();
                pedido.EnderecoEntrega.CEP                  = TbEntregaCEP.Text.Trim();
                pedido.EnderecoEntrega.Estado               = TbEntregaEstado.SelectedValue?.ToString() ?? "".Trim();
                pedido.EnderecoEntrega.PontoReferencia      = TbEntregaPontoReferencia.Text.Trim();
                pedido.EnderecoEntrega.Distrito             = TbEntregaDistrito.Text.Trim();
                pedido.EnderecoEntrega.CodigoMunicipio      = TbEntregaCodMunicipio.Text.Trim();
                pedido.EnderecoEntrega.HorarioEntrega       = TbEntregaHorarioEntrega.Text.Trim();
                pedido.EnderecoEntrega.Contato              = TbEntregaContato.Text.Trim();
                pedido.EnderecoEntrega.Telefone             = TbEntregaTelefone.Text.Trim();
                pedido.EnderecoEntrega.TaxaEntrega          = decimal.Parse( TbTaxaEntrega.Text);
                pedido.EnderecoEntrega.Rota.Id              = CbRota.SelectedValue?.ToString() ?? "".Trim();
                pedido.EnderecoEntrega.Rota.Nome            = CbRota.Text.Trim();

                // Every item gets the one delivery method chosen on the form.
                for (int x=0;x<pedido.Itens.Count;x++)
                {
                    pedido.Itens[x].FormaEntrega = CbFormaEntrega.SelectedValue?.ToString() ?? "";
                }
                // The order's freight terms are those of its delivery method.
                FormaEntrega formaEntrega = new FormaEntrega { Id = CbFormaEntrega.SelectedValue?.ToString() ?? "" };
                Persistencia.Configuracao.FormaEntregaDAL.Ler(formaEntrega);
                pedido.CifFob = formaEntrega.CifFob;

                // Expense entries coded FRETE are removed here. One is added again below from the
                // current fee, so saving an order more than once does not build up freight
                // charges.
                for(int x=0; x<pedido.Despesas.Count; x++)   // tira despesa que já existe
                {
                    if (pedido.Despesas[x].Codigo  == "FRETE") 
                    {
                        pedido.Despesas.RemoveAt(x);
                    }
                }

                // A fee of zero or less adds no freight expense. A positive fee is added as an
                // inside ("D") expense, so the calculation below counts it.
                if (pedido.EnderecoEntrega.TaxaEntrega > 0)  // bota a despesa de frete 
                {
                    MVDespesa despesa = new MVDespesa();
                    despesa.Valor            = pedido.EnderecoEntrega.TaxaEntrega;
                    despesa.FlagDentroFora   = "D";
                    despesa.Codigo   = "FRETE";
                    despesa.Texto    = "Taxa de entrega";
                    pedido.Despesas.Add(despesa);
                }

                // Totals come from Calculo and then CalcularFinanceiro("PED"). The credit check
                // below reads pedido.Parcelas after both calls have run.
                Persistencia.Cadastro.PedidoDAL.Calculo(pedido);
                CalcularFinanceiro("PED");
 
                // Weights and volume are cut to four decimals and money to two, by truncation, not
                // rounding. For example 12.34567 becomes 12.3456, and 10.999 becomes 10.99.
                pedido.PesoLiquido    = (Math.Truncate( pedido.PesoLiquido * 10000     )) / 10000;
                pedido.PesoBruto      = (Math.Truncate( pedido.PesoBruto   * 10000     )) / 10000;
                pedido.Volume         = (Math.Truncate( pedido.Volume      * 10000     )) / 10000;
                pedido.IPI            = (Math.Truncate( pedido.IPI         * 100       )) / 100;
                pedido.ICMS           = (Math.Truncate( pedido.ICMS        * 100       )) / 100;
                pedido.ICMR           = (Math.Truncate( pedido.ICMR        * 100       )) / 100;
                pedido.ISS            = (Math.Truncate( pedido.ISS         * 100       )) / 100;
                pedido.VrMercadoria   = (Math.Truncate( pedido.VrMercadoria * 100      )) / 100;
                pedido.VrServico      = (Math.Truncate( pedido.VrServico  * 100        )) / 100;
                pedido.VrDespesaDentro= (Math.Truncate( pedido.VrDespesaDentro * 100   )) / 100;
                pedido.Desconto       = (Math.Truncate( pedido.Desconto    * 100        )) / 100;
                pedido.Valor          = (Math.Truncate( pedido.Valor       * 100        )) / 100;

                // The debt, advance, open-order, limit and delay values compared below are read
                // from `cliente` after this call.
                Persistencia.Cadastro.CliforDAL.AnaliseCredito(cliente);
                decimal vrParcelasAVista = 0;
                // Adds up the open ("A") installments due more days ahead than
                // RegraNegocio.PrazoAVista. For example, with PrazoAVista at 7, an open
                // installment due in 30 days counts and one due in 5 days does not.
                foreach (Conta parcela in pedido.Parcelas)
                {
                    DateTime vDataRef = parcela.DataVencimento;
                    TimeSpan vRef     = vDataRef.Subtract(DateTime.Now.Date);
                    int      vDias    = (int)vRef.TotalDays;
                    if (vDias > RegraNegocio.PrazoAVista)
                    {
                        if (parcela.Situacao == "A")
                        {
                            vrParcelasAVista += parcela.Valor;
                        }
                    }

                }

                // When no installment qualifies, both the limit check and the delay check are
                // skipped.
                if (vrParcelasAVista > 0)
                {

                    // Projected debt = current debt + these installments − advance + other open
                    // orders. For example 500 + 300 − 100 + 200 = 900, which blocks a customer
                    // whose limit is 800.
                    cliente.Debito = cliente.Debito + vrParcelasAVista - cliente.Adiantamento + cliente.VrPedidosAbertos;
                    if (cliente.Debito > cliente.LimiteCredito)
                    {
                        CmErro.SetError(TbCliente, "Cliente bloqueado por limite definido na categoria de crédito.");
                        MessageBox.Show("Cliente bloqueado por limite de crédito definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        TbCliente.Focus();
                        return;
                    }
                    // The customer is also blocked when the current delay in days is greater than
                    // the delay the credit category allows.
                    if (cliente.Atraso > cliente.AtrasoPendente)
                    {
                        CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + cliente.Atraso.ToString() + " dias) definido na categoria de crédito.");
                        MessageBox.Show("Cliente bloqueado por atraso definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        TbCliente.Focus();
                        return;
                    }
                }


                // A last consistency check runs on the fully built order. Nothing has been written
                // to the database before this point.
                nErro = Persistencia.Cadastro.PedidoDAL.Consistir(pedido);
                if (nErro != "")
                {
                    MessageBox.Show(Name + " - Erros detectados antes da gravação. " + nErro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // An id of 0 inserts a new order. Any other id updates the stored one.
                if (pedido.Id == 0)
                {
                    nErro = Persistencia.Cadastro.PedidoDAL.Incluir(pedido);
                }
                else
                {
                    // Tipo "C" marks a budget item. Only the update path looks for such items, and
                    // it does so only when closing with tipoFechamento "P".
                    bool vOrcamento = false;
                    foreach (PedidoItem item in pedido.Itens)
                    {
                        if (item.Tipo == "C")
                        {
                            vOrcamento = true;
                        }
                    }

                    bool vHouveBackorder = false;
                    if (vOrcamento)
                    {
                        if (tipoFechamento == "P")
                        {
                            string nItensOrcamento = "Há itens de orçamento neste pedido.\n\n";
                            nItensOrcamento += "Promovê-los para NORMAL?";
                            DialogResult disse = MessageBox.Show(nItensOrcamento, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (disse == DialogResult.Yes)
                            {
                                int vQBackorder = 0;
                                int vQNormal = 0;
                                foreach (Modelo.Cadastro.PedidoItem r in pedido.Itens)
                                {
                                    decimal vEstoque = 999999999;
                                    if (r.Produto.Natureza == "M")
                                    {
                                        vEstoque = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, r.Produto.Codigo, CmFilial.SelectedValue?.ToString(), CmCCustos.SelectedValue?.ToString() );
                                    }
                                    if (r.Tipo == "C")
                                    {
                                        // For example, 5 ordered with 3 available turns the item
                                        // into backorder "B", while 3 ordered with 3 available
                                        // turns it into normal "N". Items that are not budget
                                        // items keep their type.
                                        if (r.QPedida <= vEstoque)
                                        {
                                            r.Tipo = "N";
                                            vQNormal ++;
                                        }
                                        else
                                        {
                                            r.Tipo = "B";
                                            vQBackorder ++;
                                        }
                                    }
                                }
                                // The user is told how many items became backorder for lack of
                                // stock.
                                if (vQBackorder > 0)
                                {
                                    nItensOrcamento = vQBackorder.ToString() + " item(s) foram promovido(s) para BackOrder por falta de estoque.";
                                    MessageBox.Show(nItensOrcamento, "ALERTA.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                // vHouveBackorder is set when at least one item became normal. In
                                // that case the order and base dates below are moved to today.
                                if (vQNormal > 0)
                                {
                                    vHouveBackorder = true;
                                }
                            }
                        }
                    }


                    if (vHouveBackorder)
                    {
                        pedido.DataPedido = DateTime.Now.Date;
                        pedido.DataBase   = DateTime.Now.Date;
                    }
                    nErro = Persistencia.Cadastro.PedidoDAL.Alterar(pedido);
                }

                // An empty nErro from Incluir or Alterar means the save worked. On success the id
                // is taken from `pedido` for the message.
                if (nErro == "")
                {
                    string txMensagem = "Pedido Gravado: " + pedido.Id.ToString() + Environment.NewLine + Environment.NewLine;
                    txMensagem = txMensagem + "Fato: " + pedido.Fato + Environment.NewLine;
                    txMensagem = txMensagem + "Filial: " + pedido.Filial.Codigo.Trim() + " " + pedido.Filial.Nome + Environment.NewLine;
                    string nMsg = "Normal";
                    // TipoPedido "C" is shown as Orçamento and "B" as Backorder. Any other value
                    // is shown as Normal.
                    if (pedido.TipoPedido == "C")
                    {
                        nMsg = "Orçamento";
                    }
                    if (pedido.TipoPedido == "B")
                    {
                        nMsg = "Backorder";
                    }
                    txMensagem = txMensagem + "Tipo: " + nMsg + Environment.NewLine;
                    txMensagem = txMensagem + "Valor: " + pedido.Valor.ToString("N2") + Environment.NewLine;
                    if (pedido.EnderecoEntrega.TaxaEntrega > 0)
                    {
                        txMensagem = txMensagem + "Taxa de Entrega: " + pedido.EnderecoEntrega.TaxaEntrega.ToString("N2") + Environment.NewLine;
                    }
                    txMensagem = txMensagem + "Cliente: " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome + Environment.NewLine;
                    txMensagem = txMensagem + "C Custo: " + pedido.CCusto.Codigo.Trim() + " " + pedido.CCusto.Nome + Environment.NewLine + Environment.NewLine;
                    MessageBox.Show( txMensagem, "Pedido Gravado", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Items and installments are added to the text after the dialog has already
                    // been shown. They appear only in TbUltimoPedido, as a record of the last
                    // order.
                    foreach (Modelo.Cadastro.PedidoItem item in pedido.Itens)
                    {
                        txMensagem = txMensagem + item.Produto.Codigo.Trim() + " " + item.Produto.Nome.Trim() + " " + item.QPedida.ToString("N2") + Environment.NewLine;
                    }

                    txMensagem = txMensagem + Environment.NewLine;
                    foreach (Conta conta in pedido.Parcelas)
                    {
                        txMensagem = txMensagem + conta.Parcela.ToString() + " " + conta.DataVencimento.ToString("dd/MM/yy") + " " + conta.Valor.ToString() + Environment.NewLine;
                    }

                    TbUltimoPedido.Text = txMensagem;

                    // The order document is opened only when the print box is checked. It is shown
                    // in a modal window, so Limpeza waits until it closes.
                    if (CmEmitirPedido.Checked)
                    {
                        using (FmModelunsSelecao tela = new FmModelunsSelecao(pedido, EnumGeracaoFastReport.EXIBICAO, true))
                        {
                            tela.ShowDialog();
                        }
                    }
                    // Limpeza resets the form only after a successful save. A failed save keeps
                    // the entered data for another try.
                    Limpeza();

                }
                else
                {
                    MessageBox.Show(Name + " - Erro detectado na gravação de pedido.\n" + nErro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The items tab is selected after every save attempt, successful or not, but not
                // after the validation returns above.
                CmTab.SelectedTab = TabAbaItens;
            }
            catch (Exception es)
            {
                // Any exception in the process, such as a parse failure, ends here. The message
                // and stack trace are shown and nothing further is done.
                MessageBox.Show(Name + " - Falha na gravação de pedido.\n" + es.Message + "\n" + es.StackTrace, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recalculates each item's open quantity and writes the total label, then rebinds the
        /// items grid. Only the item types whose "Somar" box is checked are counted.
        /// </summary>
        void MostrarItens()
        {
            decimal vVrDentro = 0;
            // The delivery fee is added to the total only when it is a valid number from 0 to
            // 999999999 with up to two decimals. Otherwise it counts as zero.
            if (Util.ConsistirNum( TbTaxaEntrega.Text, 2, 0, 999999999) == "")
            {
                vVrDentro = decimal.Parse( TbTaxaEntrega.Text );
            }
            decimal vTotalMercadoria = 0;
            decimal vTotalItens = 0;
            for (int i = 0; i < pedido.Itens.Count; i++)
            {
                // Open quantity = ordered − cancelled. Fully cancelled items (0 or less) are left
                // out of every total.
                pedido.Itens[i].QAEntregar = pedido.Itens[i].QPedida - pedido.Itens[i].QCancelada;
                if (pedido.Itens[i].QAEntregar > 0)
                {
                    // Each type N, B and C is counted only when its checkbox is checked. Items
                    // with any other Tipo are never counted.
                    if (pedido.Itens[i].Tipo == "N")
                    {
                        if (CkSomarNormal.Checked)
                        { 
                            vTotalItens += pedido.Itens[i].Valor;
                            vTotalMercadoria += pedido.Itens[i].PrecoUnitTabela * pedido.Itens[i].QPedida;
                        }
                    }
                    if (pedido.Itens[i].Tipo == "B")
                    {
                        if (CkSomarBackOrder.Checked)
                        { 
                            vTotalItens += pedido.Itens[i].Valor;
                            vTotalMercadoria += pedido.Itens[i].PrecoUnitTabela * pedido.Itens[i].QPedida;
                        }
                    }
                    if (pedido.Itens[i].Tipo == "C")
                    {
                        if (CkSomarOrcamento.Checked)
                        { 
                            vTotalItens += pedido.Itens[i].Valor;
                            vTotalMercadoria += pedido.Itens[i].PrecoUnitTabela * pedido.Itens[i].QPedida;
                        }
                    }
                }
            }
            // The label shows list value, the difference to the actual item values, and the fee.
            // For example, list 100, items 90 and fee 5 give "100.00 -  10.00 + 5.00 = 95.00" in
            // the current culture's number format.
            decimal vVrDescontos = vTotalItens - vTotalMercadoria;
            string vTxSoma = vTotalMercadoria.ToString("N2");
            if (vVrDescontos != 0)
            {
                if (vVrDescontos > 0)
                {
                    vTxSoma = vTxSoma + " + " + vVrDescontos.ToString("N2");
                } 
                if (vVrDescontos < 0)
                {
                    vTxSoma = vTxSoma + " -  " + (-vVrDescontos).ToString("N2");
                } 
            }
            if (vVrDentro != 0)
            {
                vTxSoma = vTxSoma + " + " + vVrDentro.ToString("N2");
            }
            if (vVrDescontos != 0 || vVrDentro != 0)
            {
                vTxSoma = vTxSoma + " = " + (vTotalMercadoria + vVrDescontos + vVrDentro).ToString("N2");
            }
            TbTotal.Text = "Total: " + vTxSoma;
            // The grid is rebound after the open quantities above are updated, so it shows the new
            // values.
            GridItens.DataSource = GetItens();
        }

        /// <summary>
        /// Fills the product panel: main picture, stock per filial and per cost center, description
        /// fields, similar products, weights, past sale prices and, for managers, price tables.
        /// </summary>
        void MostrarProduto(Produto produto)
        {
            // Each listed image is read in full, but only the one flagged as principal is drawn,
            // as a 100 by 150 thumbnail.
            Persistencia.Cadastro.ProdutoDAL.AgregarImagens(produto);
            ImProdutoMenor.Image = null;
            for (int x = 0; x < produto.Imagens.Count; x++)
            {
                Modelo.Configuracao.Imagem imagem = new Modelo.Configuracao.Imagem();
                imagem.Id = int.Parse(produto.Imagens[x].Imagem.Id.ToString());
                string txRetorno = Persistencia.Cofiguracao.ImagemDAL.Ler(imagem);

                // Only the image marked as principal is shown. The picture is cleared first,
                // so a product without a principal image shows nothing.
                if (produto.Imagens[x].FlagPrincipal)
                { 
                    TortaVio._Util.UtilTortaVio.CarregaImagemPictureBox(ImProdutoMenor, imagem.RenderizaMiniatura(100, 150), null, SF.PictureBoxSizeMode.StretchImage);
                }
            }

            // Available and reserved amounts are computed only for products with Natureza "M". For
            // other products both totals stay 0, and the filial fields are not updated.
            Persistencia.Cadastro.ProdutoDAL.AgregarSaldos(produto);
            decimal vDisponivelTotal = 0;
            decimal vReservadoTotal = 0;
            string  vFilialSelecionada  = CmFilial.SelectedValue?.ToString() ?? "";
            foreach (ProdutoFilial filial in produto.ProdutosFiliais)
            {
                if (produto.Natureza == "M")
                {
                    filial.Disponivel   = Persistencia.Cadastro.ProdutoDAL.GetDisponivel("F", produto.Codigo, filial.CodFilial, CmCCustos.SelectedValue?.ToString() ?? "" );
                    // The reserved amount is whatever part of the balance is not available. For
                    // example, a balance of 10 with 7 available gives 3 reserved.
                    filial.Reserva      = filial.Saldo - filial.Disponivel;
                    vDisponivelTotal    = vDisponivelTotal + filial.Disponivel;
                    vReservadoTotal     = vReservadoTotal  + filial.Reserva;
                    // Balance and locations are shown only for the filial picked on the form.
                    // Codes are trimmed before they are compared.
                    if (filial.CodFilial.Trim() == vFilialSelecionada.Trim())
                    {
                        CmProdutoSaldoFilial.Text = filial.Saldo.ToString("N4");
                        CmProdutoLocalizacao.Text = filial.Endereco;
                        CmProdutoLocalizacaoDeposito.Text = filial.EnderecoDeposito;
                    }
                }
            }

            GridEstoqueFilial.DataSource = produto.ProdutosFiliais;

            // Cost-center balances are loaded separately from the filial balances and bound to
            // their own grid.
            Persistencia.Cadastro.ProdutoDAL.AgregarSaldosCCusto(produto);
            GridEstoqueCCusto.DataSource = produto.ProdutosCCustos;

            CmProdutoCodigo.Text = produto.Codigo;
            CmProdutoNome2.Text = produto.Nome;
            CmProdutoNomeExtra.Text = produto.NomeExtra;
            CmProdutoSaldoGeral.Text  = produto.Saldo.ToString("N4");
            CmProdutoMarca.Text = produto.CodMarca;
            CmProdutoSaldoDisponivel.Text = vDisponivelTotal.ToString("N4");
            CmProdutoReservado.Text = vReservadoTotal.ToString("N4");
            CmProdutoCodigoFornecedor.Text = produto.CodFornecedor;
            CmProdutoTexto.Text = produto.Texto;
            

            Persistencia.Cadastro.ProdutoSimilarDAL.GetTable(produto);
            GridSimilares.DataSource = produto.Similares;

            // The unit and total fields start from one unit's gross weight and volume.
            TbPesoUnit.Text = produto.PesoBruto.ToString();
            TbPesoTotal.Text = produto.PesoBruto.ToString();
            TbVolumeUnit.Text = produto.Volume.ToString();
            TbVolumeTotal.Text = produto.Volume.ToString();

            // Builds a small table of date, price and payment condition from UltimasVendas,
            // keeping only rows for this product. UltimasVendas holds the rows last loaded by
            // MostrarPedidos.
            DataTable nCompras = new DataTable();
            nCompras.Columns.Add("Data", typeof(string));
            nCompras.Columns.Add("Preco", typeof(string));
            nCompras.Columns.Add("CPG", typeof(string));
            for (int x = 0; x < UltimasVendas.Rows.Count; x++)
            {
                DataRow dr = UltimasVendas.Rows[x];
                if (dr["Produto"].ToString().Trim() == produto.Codigo.Trim())
                {
                    nCompras.Rows.Add(dr["Data"].ToString(), dr["PrecoUnit"].ToString(), dr["CPG"].ToString().Trim());
                }
            }

            GridUltimasVendas.DataSource = nCompras;

            try
            {
                // The price grid is emptied first and filled only when `gerente` is not empty. A
                // failure while loading prices shows a message but does not stop the rest of the
                // panel.
                GridTabelasPrecos.DataSource = null;
                if (gerente != "")
                {
                    GridTabelasPrecos.DataSource = Persistencia.Cadastro.ProdutoDAL.AgregarTabelasPrecos(produto);
                }
            }
            catch (Exception errot)
            { 
                MessageBox.Show(Name + " - Falha na agregação de tabelas de preços" + errot.Message , "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Clears the list and reloads the customer's notes, one row per note with the date as
        /// dd/MM/yyyy.
        /// </summary>
        void MostrarAnotacoes(CliFor cliente)
        {
            CmAnotacoes.Items.Clear();
            Persistencia.Cadastro.CliforDAL.LerAnotacoes(cliente);
            foreach (CliForAnotacao anot in cliente.Anotacoes)
            {
                ListViewItem lin = new ListViewItem(new string[] { anot.Data.ToString("dd/MM/yyyy"), anot.Observacao });
                CmAnotacoes.Items.Add(lin);
            }
        }

        /// <summary>
        /// Binds the customer's account record, taken from the "Pesquisa" table of the result,
        /// straight to the financial grid.
        /// </summary>
        void MostrarFinanceiro()
        {
            DataSet resultset = Persistencia.Cadastro.CliforDAL.GetFicha( TbCliente.Text.Trim() );
            DataTable result = resultset.Tables["Pesquisa"];
            GridFinanceiro.DataSource = result;
        }

        /// <summary>
        /// Rebuilds the purchase list from the customer's movements over the last three years, with
        /// 1000 passed as the last argument. The order of the subitems decides which column each
        /// value fills.
        /// </summary>
        void MostrarMovimentacao()
        {
            CmCompras.Items.Clear();
            DataTable dtResult = null;

            DataSet resultset = Persistencia.Cadastro.CliforDAL.LerExtratoMovimentacao( TbCliente.Text.Trim(), DateTime.Now.AddYears(-3), 1000 );
            dtResult = resultset.Tables["Pesquisa"];

            for (int x = 0; x < dtResult.Rows.Count; x++)
            {
                DataRow dr = dtResult.Rows[x];

                // The first column joins fact, series and number, trimmed and separated by spaces.
                string cabecalho = dr["Fato"].ToString().Trim() + " " + dr["Serie"].ToString().Trim() + " " + dr["Numero"].ToString();
                ListViewItem lin = new ListViewItem(cabecalho);
                lin.SubItems.Add(dr["DataEmissaoEditada"].ToString());
                lin.SubItems.Add(dr["PrevEnt"].ToString());
                lin.SubItems.Add(dr["Vendedor"].ToString());
                lin.SubItems.Add(dr["Conta"].ToString());
                lin.SubItems.Add(dr["CPG"].ToString().Trim());

                lin.SubItems.Add(dr["Produto"].ToString().Trim());
                lin.SubItems.Add(dr["Nome"].ToString().Trim());
                lin.SubItems.Add(dr["Quantidade"].ToString());
                lin.SubItems.Add(dr["PrecoUnit"].ToString());
                lin.SubItems.Add(dr["Valor"].ToString());
                lin.SubItems.Add(dr["Status"].ToString());
                lin.SubItems.Add(dr["Destinacao"].ToString());
                lin.SubItems.Add(dr["TipoNota"].ToString());
                lin.SubItems.Add(dr["Pedido"].ToString());
                lin.SubItems.Add(dr["Transportadora"].ToString());
                CmCompras.Items.Add(lin);
            }
        }

        /// <summary>
        /// Loads the customer's orders from the last three years into the grid. It also keeps the
        /// same table in UltimasVendas for MostrarProduto.
        /// </summary>
        void MostrarPedidos()
        {
            DataTable dtResult = null;
            DataSet resultset = Persistencia.Cadastro.CliforDAL.LerExtratoPedidos( TbCliente.Text.Trim(), DateTime.Now.AddYears(-3), 1000 );
            dtResult = resultset.Tables["Pesquisa"];
            GridPedidos.DataSource = dtResult;
            UltimasVendas = dtResult;


            // Stops at the first row with status "A" and shows a single notice when the customer
            // has any open order or budget.
            bool encontrou = false;
            for (int x = 0; x < dtResult.Rows.Count; x++)
            {
                DataRow dr = dtResult.Rows[x];

                string vStatus = dr["Status"].ToString().Trim();
                if (vStatus == "A")
                {
                    encontrou = true;
                    break;
                }
            }
            if (encontrou)
            {
                MessageBox.Show("Este cliente tem pedido ou orçamento em aberto.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
    }
}
