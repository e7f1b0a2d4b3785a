/*
 * Runs the focus and key handlers for the header fields of a sales order form and for choosing the
 * item row to edit. Leaving the order field either starts a blank outbound order or loads an
 * existing one, and fills every control from it. The client, seller, branch, operation and nature
 * handlers each validate one field against its DAL and copy the result into the shared `pedido`
 * and `nota` objects. They also set `cliforAnterior`, `dentro` and the credit boxes, which later
 * handlers rely on. The item handlers find a row in `pedido.Itens` by its number and show it for
 * editing. Because the order handler replaces `pedido` with a new object, any branch, client or
 * item already entered must be entered again after it.
 */
using Modelo;
using Persistencia.Cadastro;
using Servico;
using System;
using System.Drawing;
using System.Windows.Forms;
using TortaVio.Pedidos;
using TortaVio.Pesquisa;
using static Modelo.Cadastro.Comum;
using static Persistencia.Cadastro.PedidoDAL;
using Modelo._Util;

namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        /// <summary>
        /// A number that `ConsistirNum` rejects stops here. Zero starts a new order. Any other
        /// number is loaded and accepted only if it is outbound ("SAI"), belongs to the selected
        /// branch, has no expedited or invoiced item and is not blocked by its position. Only then
        /// are the controls filled. The handler reads `TbPedido`, not a control named after it.
        /// </summary>
        private void CmPedido_Leave(object sender, EventArgs e)
        {
            try
            {

                // Clearing first keeps a stale message from an earlier entry off a now-valid
                // value.
                CmErro.SetError(TbPedido, "");
                // `ConsistirNum` returns an empty string when the text is valid, so any other
                // result is an error and focus moves to the exit button.
                if (Util.ConsistirNum(TbPedido.Text, 0) != "")
                {
                    CmErro.SetError(TbPedido, "Número inválido. ");
                    BtSair.Focus();
                    return;
                }

                // `pedido` is replaced before reading, and the grid is rebound to the new item
                // list, so items of a previously shown order never remain. When the number is
                // zero, this empty object is the new order.
                pedido = new Modelo.Cadastro.Pedido { Fato = "SAI", Itens = new() };
                GridItens.DataSource = pedido.Itens;
                pedido.Id = int.Parse(TbPedido.Text);
                // Zero means a new order, so no lookup is done. Focus goes to the client and the
                // item counter starts at "1".
                if (pedido.Id == 0)
                {
                    TbCliente.Focus();
                    CmItem.Text = "1";
                    return;
                }

                // `Ler` fills `pedido` in place and returns an empty string on success. Any text
                // is treated as "order not found".
                var resp = Ler(pedido);
                if (resp != "")
                {
                    CmErro.SetError(TbPedido, "O pedido não existe. ");
                    return;
                }
                if (resp == "")
                {
                    if (pedido.Fato != "SAI")
                    {
                        CmErro.SetError(TbPedido, "O pedido não é de saída. ");
                        return;
                    }

                    // A null branch selection becomes "", so it matches only an order whose branch
                    // code is also empty.
                    if (pedido.Filial.Codigo != (CmFilial.SelectedValue?.ToString() ?? ""))
                    {
                        CmErro.SetError(TbPedido, "O pedido não é da mesma filial. ");
                        BtSair.Focus();
                        return;
                    }
                    // For each item, the quantity still to deliver is ordered minus cancelled
                    // minus expedited. For example, 10 − 2 − 0 gives 8. The available quantity
                    // comes from the configured balance rule for the product, branch and cost
                    // center. The loop returns at the first item with any expedited or invoiced
                    // quantity, so no controls are filled.
                    for (int j = 0; j < pedido.Itens.Count; j++)
                    {
                        pedido.Itens[j].QAEntregar = pedido.Itens[j].QPedida - pedido.Itens[j].QCancelada - pedido.Itens[j].QExpedida;
                        pedido.Itens[j].QDisponivel = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, pedido.Itens[j].Produto.Codigo, pedido.Filial.Codigo, pedido.CodCCusto);
                        if (pedido.Itens[j].QExpedida != 0 || pedido.Itens[j].QFaturada != 0)
                        {
                            CmErro.SetError(TbPedido, "O pedido já contém item faturado. ");

                            return;
                        }
                    }

                    // A blocked position disables both closing buttons and reports through the
                    // error provider and a message box. The else branch re-enables them, because a
                    // blocked order shown earlier would have left them disabled.
                    if (pedido.Posicao.Bloqueio == "S")
                    {
                        CmFecharPedido.Enabled = false;
                        BtFecharOrcamento.Enabled = false;
                        CmErro.SetError(TbPedido, "Pedido bloqueado pela sua posição: " + pedido.Posicao.Nome);
                        _ = MessageBox.Show(Name + " - pedido bloqueado pela sua posição:" + pedido.Posicao.Nome, "*", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }
                    else
                    {
                        CmFecharPedido.Enabled = true;
                        BtFecharOrcamento.Enabled = true;
                    }

                    CbVendedores.SelectedValue = pedido.Vendedor.Codigo;
                    TbCliente.Text = pedido.Agente.Codigo;
                    // Setting `cliforAnterior` to the order's client means a later client
                    // validation for that same code keeps the delivery address loaded below
                    // instead of replacing it.
                    cliforAnterior = pedido.Agente.Codigo;

                    CmOperacao.SelectedValue = pedido.Operacao.Id;
                    CbCondicao.SelectedValue = pedido.CPG.Codigo;
                    DtEntrega.Value = pedido.DataPrevEntrega;
                    CmDados.Text = pedido.Agente.Nome.Trim() + "  Tipo: " + pedido.Agente.CodPerfil + "  Vendedor: " + pedido.Vendedor.Codigo.Trim();
                    TbObservacaoPedido.Text = pedido.Observacao;

                    // The payment condition is re-read so that its current negotiation percentage
                    // is kept in `variacao`.
                    Persistencia.Cadastro.CPGDAL.Ler(pedido.CPG);
                    variacao = pedido.CPG.PercNegociacao;

                    // The stored delivery address is copied field by field into the delivery tab.
                    TbEntregaLogradouro.Text = pedido.EnderecoEntrega.Logradouro;
                    TbEntregaNumero.Text = pedido.EnderecoEntrega.Numero.ToString();
                    TbEntregaComplemento.Text = pedido.EnderecoEntrega.Complemento;
                    TbEntregaBairro.Text = pedido.EnderecoEntrega.Bairro;
                    TbEntregaCidade.Text = pedido.EnderecoEntrega.Cidade;
                    TbEntregaCEP.Text = pedido.EnderecoEntrega.CEP;
                    TbEntregaEstado.SelectedValue = pedido.EnderecoEntrega.Estado;
                    TbEntregaPontoReferencia.Text = pedido.EnderecoEntrega.PontoReferencia;
                    TbEntregaDistrito.Text = pedido.EnderecoEntrega.Distrito;
                    TbEntregaCodMunicipio.Text = pedido.EnderecoEntrega.CodigoMunicipio;
                    TbEntregaHorarioEntrega.Text = pedido.EnderecoEntrega.HorarioEntrega;
                    TbEntregaContato.Text = pedido.EnderecoEntrega.Contato;
                    TbEntregaTelefone.Text = pedido.EnderecoEntrega.Telefone;
                    TbTaxaEntrega.Text = pedido.EnderecoEntrega.TaxaEntrega.ToString("N2");
                    CbRota.SelectedValue = pedido.EnderecoEntrega.Rota.Id; 
                    CbFormaEntrega.SelectedValue = pedido.FormaEntrega;

                    // The item entry fields are reset so that no product from an earlier order
                    // stays on screen.
                    CmProduto.Text = "";
                    CmProdutoNome.Text = "";
                    CmDisponibilidade.Text = 0.ToString();
                    CmQuantidade.Text = 0.ToString();
                    CmUnidade.Text = "";
                    CmPreco.Text = 0.ToString();
                    CmValor.Text = 0.ToString();
                    CmTipoItem.SelectedValue = "N";
                    TbPesoUnit.Text = 0.ToString();
                    TbVolumeUnit.Text = 0.ToString();
                    TbPesoTotal.Text = 0.ToString();
                    TbVolumeTotal.Text = 0.ToString();
                    TbObservacaoItem.Text = "";
                    TbPrecoMinimo.Text = 0.ToString();

                    // A "FRETE" expense overrides the delivery fee shown above, using default
                    // formatting rather than "N2". If there are several, the last one wins.
                    foreach (Modelo.Cadastro.MVDespesa despesa in pedido.Despesas)
                    {
                        if (despesa.Codigo == "FRETE")
                        {
                            TbTaxaEntrega.Text = despesa.Valor.ToString();
                        }
                    }

                    // The item grid is refreshed only after every check has passed and the header
                    // is filled.
                    MostrarItens();
                }
            }
            catch (Exception ex)
            {
                // Any exception, from parsing, a lookup or a missing related object, is reported
                // and focus moves to the exit button.
                _ = MessageBox.Show(Name + " - Falha na captura de pedido.\n" + ex.Message, "Falha.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
        }

        /// <summary>
        /// F1 opens the order search limited to outbound orders. After the dialog closes, the
        /// shared `PesquisaColuna1` value is copied into the order field. That value is not cleared
        /// here beforehand.
        /// </summary>
        private void CmPedido_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                FmPedidosPesq pesq = new FmPedidosPesq("SAI");
                _ = pesq.ShowDialog();
                TbPedido.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }

        /// <summary>
        /// Looks up the typed client. If it is not found and the field is not empty, the search
        /// opens. When a code is chosen there, it is written back and focus returns to the field,
        /// so the next leave validates it. Otherwise a found client fills the client panel, shows
        /// credit information and may stop on a credit or phone block. The code after that block
        /// always runs, even for an unknown client.
        /// </summary>
        private void CmCliente_Leave(object sender, EventArgs e)
        {
            CmDados.Text = "";
            CmDados.ForeColor = Color.Black;

            bool achou = false;
            
            CmErro.SetError(TbCliente, "");

            Modelo.Cadastro.CliFor cliente = new Modelo.Cadastro.CliFor();
            // The code is trimmed and upper-cased before the lookup, so " abc" and "ABC" find the
            // same record.
            cliente.Codigo = TbCliente.Text.Trim().ToUpper();

            // `Ler` returns an empty string when the client exists and fills `cliente`.
            var resposta = Persistencia.Cadastro.CliforDAL.Ler(cliente);

            if (resposta == "")
            {
                achou = true;
            }

            if (!achou)
            {
                if (TbCliente.Text.Trim() != "")
                {
                    // The search starts from the typed text. An empty `PesquisaColuna1` afterwards
                    // means nothing was chosen.
                    FmCliforPesq pesq = new FmCliforPesq(TbCliente.Text.Trim(), true, true);
                    _ = pesq.ShowDialog();

                    if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                    {
                        TbCliente.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                        TbCliente.Focus();
                        return;
                    }
                }
            }

            // An unknown client is only flagged. Execution still falls through to the shared tail
            // below with the mostly empty `cliente`.
            if (!achou)
            {
                CmErro.SetError(TbCliente, "Cliente inválido.");
            }

            if (achou)
            {
                CmClienteCodigo.Text = cliente.Codigo;
                CmClienteNome.Text = cliente.Nome;
                CmClienteEndereço.Text = cliente.Endereco.Logradouro;
                CmClienteNumero.Text = cliente.Endereco.Numero.ToString();
                CmClienteBairro.Text = cliente.Endereco.Bairro;
                CmClienteCidade.Text = cliente.Endereco.Cidade;
                CmClienteCEP.Text = cliente.Endereco.CEP;

                // The client's loyalty point balance is read into a separate object and shown in
                // its label.
                Modelo.Comercial.BrindePontuacao b = new Modelo.Comercial.BrindePontuacao();
                b.CodClifor = cliente.Codigo;
                Persistencia.Comercial.BrindeDAL.GetPontos(b);
                LbPontuacao.Text = "Pontuação: " + b.PontosSaldo.ToString();

                // A placeholder replaces an empty observation so that the details text always has
                // that part.
                if (cliente.Texto == "")
                    cliente.Texto = "Nenhuma observação sobre o cliente" + Environment.NewLine;

                CmDados.Text = cliente.Nome.Trim() + "  Tipo: " + cliente.CodPerfil + "  Vendedor: " + cliente.Vendedor.Codigo.Trim() + "   CNPJ: " + cliente.CNPJ.Trim() + Environment.NewLine + cliente.Endereco.Cidade.Trim() + " (" + cliente.Endereco.Estado + ")    Observação: " + cliente.Texto.Trim() + Environment.NewLine;
                Persistencia.Cadastro.CliforDAL.LerAnotacoes(cliente);
                foreach (Modelo.Cadastro.CliForAnotacao item in cliente.Anotacoes)
                {
                    CmDados.Text += item.Data.ToString("dd/MM/yyyy") + " " + item.Observacao.Trim() + Environment.NewLine;
                }

                // `AnaliseCredito` fills the credit fields. The debt is then reduced by advances:
                // for example, 1000 minus 300 gives 700.
                Persistencia.Cadastro.CliforDAL.AnaliseCredito(cliente);
                cliente.Debito = cliente.Debito - cliente.Adiantamento;

                // The information box opens when there is any overdue day, when net debt plus open
                // orders exceeds the limit, or when overdue days exceed the allowed count. For
                // example, 700 + 500 against a limit of 1000 triggers it.
                if (cliente.Atraso > 0
                    || cliente.Debito + cliente.VrPedidosAbertos > cliente.LimiteCredito
                    || cliente.Atraso > cliente.AtrasoPendente
                    )
                {
                    string msg = "Situação de Crédito: " + Environment.NewLine + Environment.NewLine;
                    msg += "  Atraso: " + cliente.Atraso.ToString() + " dias" + Environment.NewLine;
                    msg += "  Débito: " + cliente.Debito.ToString("N2") + Environment.NewLine;
                    msg += "  Débito em Atraso: " + cliente.DebitoAtraso.ToString("N2") + Environment.NewLine;
                    msg += "  Pedidos em Aberto: " + cliente.VrPedidosAbertos.ToString("N2") + Environment.NewLine;
                    msg += "  Limite de Crédito: " + cliente.LimiteCredito.ToString("N2") + Environment.NewLine;
                    // The current-account balance is queried separately and listed only when it is
                    // non-zero.
                    var saldo = Persistencia.Financeiro.ContaCorrenteDAL.GetSaldo(cliente.Codigo);
                    if (saldo != 0)
                    {
                        msg += "  Adiantamento: " + saldo.ToString("N2") + Environment.NewLine;
                    }
                    MessageBox.Show(msg, "Verificação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // The two hard blocks return immediately. This skips the phone check, the credit
                // summary, the CFOP load, the agent assignment to `nota` and `pedido`, and the
                // panel refreshes at the end.
                if (cliente.Debito + cliente.VrPedidosAbertos > cliente.LimiteCredito)
                {
                    MessageBox.Show("Cliente bloqueado por limite de crédito definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + cliente.Atraso.ToString() + " dias) pela regra de crédito.");
                    return;
                }
                if (cliente.Atraso > cliente.AtrasoPendente)
                {
                    MessageBox.Show("Cliente bloqueado por atraso definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + cliente.Atraso.ToString() + " dias) pela regra de crédito.");
                    return;
                }

                // Valida Telefone Cliente
                if (Persistencia.Cadastro.CliforDAL.ConsistirTelefonePrincipal(cliente.Endereco.Telefone) != "")
                {
                    // An invalid main phone also stops here, after the credit checks have passed.
                    CmErro.SetError(TbCliente, "Cliente com telefone principal inválido.");
                    return;
                }

                // A one-line credit summary is appended to the details text. Advance and
                // open-order values are included only when they are non-zero or positive.
                string aviso = "Crédito [Atraso: " + cliente.Atraso.ToString() + " dias] [Débito: " + cliente.Debito.ToString("N2");
                aviso += "]  [Limite: " + cliente.LimiteCredito.ToString("N2") + "]  [Em Atraso: " + cliente.DebitoAtraso.ToString("N2") + "]" + Environment.NewLine;
                var temSaldo = Persistencia.Financeiro.ContaCorrenteDAL.GetSaldo(cliente.Codigo);
                if (temSaldo != 0)
                {
                    aviso += "  Adiantamento: " + temSaldo.ToString("N2") + Environment.NewLine;
                }
                if (cliente.VrPedidosAbertos > 0)
                {
                    aviso += "  Pedidos em Aberto: " + cliente.VrPedidosAbertos.ToString("N2") + Environment.NewLine;
                }
                CmDados.Text += aviso + Environment.NewLine;

                MostrarAnotacoes(cliente);

                // An inactive client is flagged but not stopped.
                if (cliente.Status != "A")
                {
                    CmErro.SetError(TbCliente, "Este cliente não está ativo.");
                }

                // Credit analysis runs again before the credit boxes are filled. They show the
                // values left in `cliente` after this call. The available balance is the limit
                // minus debt, floored at zero: 1000 − 1200 gives 0.
                Persistencia.Cadastro.CliforDAL.AnaliseCredito(cliente);
                CmDebitoAberto.Text = cliente.Debito.ToString();
                CmDebitoAtraso.Text = cliente.DebitoAtraso.ToString();
                CmLimiteCredito.Text = cliente.LimiteCredito.ToString();

                decimal saldoCredito = cliente.LimiteCredito - cliente.Debito;

                if (saldoCredito < 0) saldoCredito = 0;

                CmSaldoCredito.Text = saldoCredito.ToString();

            }

            // `CmClienteInicial` keeps the first client entered and is only set while it is blank.
            if (CmClienteInicial.Text.Trim() == "")
            {
                CmClienteInicial.Text = TbCliente.Text;
            }

            // `dentro` becomes "S" when the client and branch states match after trimming and
            // upper-casing. The second, exact comparison resets it to "N" when they differ only in
            // case or spaces ("SP " against "SP"). `CargaCFOP` then loads the CFOPs for that flag.
            dentro = "N";
            if (cliente.Estado.Trim().ToUpper() == nota.Filial.Estado.Trim().ToUpper())
            {
                dentro = "S";
            }
            if (cliente.Estado != nota.Filial.Estado)
            {
                dentro = "N";
            }

            CargaCFOP(dentro);

            // The same client becomes the agent of both `nota` and `pedido`.
            nota.Agente = new Modelo.Cadastro.Agente(cliente);

            string filiConsiste;
            // An invalid or restricted branch is only flagged here; validation continues.
            filiConsiste = MVDAL.ConsistirFilial(CmFilial.SelectedValue?.ToString() ?? "");
            if (filiConsiste != "")
            {
                CmErro.SetError(TbCliente, "Filial inválida ou restrita.");
            }

            pedido.Agente = new Modelo.Cadastro.Agente(cliente);
            CmClienteInicialNome.Text = cliente.Nome.Trim() + " " + cliente.CNPJ;

            // The payment conditions are rebuilt from the credit rule for this order. The order's
            // existing condition is reselected when it has one.
            CbCondicao.DataSource = Persistencia.Configuracao.RegraCreditoDAL.Integrar(pedido).Tables[0];
            CbCondicao.DisplayMember = "Nome";
            CbCondicao.ValueMember = "Codigo";
            if (pedido.CPG.Codigo != "")
                CbCondicao.SelectedValue = pedido.CPG.Codigo;

            // The delivery address is replaced only when the client differs from `cliforAnterior`,
            // so re-validating the client of a loaded order keeps its address. A route found for
            // the delivery postal code overrides the client's route.
            if (cliente.Codigo.Trim().ToUpper() != cliforAnterior.Trim().ToUpper())
            {

                pedido.EnderecoEntrega = pedido.Agente.EnderecoEntrega;
                TbEntregaLogradouro.Text = pedido.EnderecoEntrega.Logradouro;
                TbEntregaNumero.Text = pedido.EnderecoEntrega.Numero.ToString();
                TbEntregaComplemento.Text = pedido.EnderecoEntrega.Complemento;
                TbEntregaBairro.Text = pedido.EnderecoEntrega.Bairro;
                TbEntregaCidade.Text = pedido.EnderecoEntrega.Cidade;
                TbEntregaCEP.Text = pedido.EnderecoEntrega.CEP;
                TbEntregaEstado.SelectedValue = pedido.EnderecoEntrega.Estado;
                TbEntregaPontoReferencia.Text = pedido.EnderecoEntrega.PontoReferencia;
                TbEntregaDistrito.Text = pedido.EnderecoEntrega.Distrito;
                TbEntregaCodMunicipio.Text = pedido.EnderecoEntrega.CodigoMunicipio;
                TbEntregaHorarioEntrega.Text = pedido.EnderecoEntrega.HorarioEntrega;
                TbEntregaContato.Text = pedido.EnderecoEntrega.Contato;
                TbEntregaTelefone.Text = pedido.EnderecoEntrega.Telefone;
                TbTaxaEntrega.Text = pedido.EnderecoEntrega.TaxaEntrega.ToString("N2");
                CbRota.SelectedValue = pedido.EnderecoEntrega.Rota.Id;

                string rotaTrocar = Persistencia.Comercial.RotaDAL.GetRotaCEP(pedido.EnderecoEntrega.CEP).Trim();
                if (rotaTrocar != "")
                {
                    CbRota.SelectedValue = rotaTrocar;
                }
            }

            // Remembering the code lets the next validation tell whether the client changed.
            cliforAnterior = cliente.Codigo.Trim();

            // These final checks compare debt without open orders and only mark the field and turn
            // the details text red. They do not stop the form.
            if (cliente.Debito > cliente.LimiteCredito)
            {
                CmErro.SetError(TbCliente, "Cliente bloqueado por limite de crédito.");
                CmDados.ForeColor = Color.Red;
            }
            if (cliente.Atraso > cliente.AtrasoPendente)
            {
                CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + cliente.Atraso.ToString() + " dias) pela regra de crédito.");
                CmDados.ForeColor = Color.Red;
            }

            // The order, financial and movement panels are refreshed for the current client.
            MostrarPedidos();
            MostrarFinanceiro();
            MostrarMovimentacao();
        }

        /// <summary>
        /// `PesquisaColuna1` is cleared on every key press, so only a value set by this F1 search
        /// is copied into the client field.
        /// </summary>
        private void CmCliente_KeyDown(object sender, KeyEventArgs e)
        {
            string tecla;

            tecla = e.KeyCode.ToString().Trim();

            PesquisaColuna1 = "";
            if (tecla == "F1")
            {
                FmCliforPesq pesq = new FmCliforPesq();
                _ = pesq.ShowDialog();

                if (PesquisaColuna1 != "")
                {
                    TbCliente.Text = PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Leaving the seller first puts the first client entered back into the client field. A
        /// fixed seller, when set, overrides the selection. A valid seller is stored on `nota`
        /// only.
        /// </summary>
        private void TbVendedor_Leave(object sender, EventArgs e)
        {
            TbCliente.Text = CmClienteInicial.Text.Trim();

            if (vendedorFixo != "")
            {
                CbVendedores.SelectedValue = vendedorFixo;
            }
            
            CmErro.SetError(CbVendedores, "");

            Modelo.Cadastro.Vendedor vendedor = new Modelo.Cadastro.Vendedor();

            vendedor.Codigo = CbVendedores.SelectedValue?.ToString() ?? "";

            var resp = Persistencia.Cadastro.VendedorDAL.Ler(vendedor);

            if (resp != "")
            {
                CmErro.SetError(CbVendedores, "Vendedor inválido.");
                return;
            }
            else
            {
                nota.Vendedor = vendedor;
            }
        }

        /// <summary>
        /// Once the order has items, a change of branch is reverted to the order's branch.
        /// Otherwise the selection is copied to both `nota` and `pedido`, the cost centers are
        /// reloaded for it and the product field is cleared.
        /// </summary>
        private void CmFilial_Leave(object sender, EventArgs e)
        {

            CmErro.SetError(CmFilial, "");
            if (MVDAL.ConsistirFilial(CmFilial.SelectedValue?.ToString() ?? "") != "")
            {
                CmErro.SetError(CmFilial, "Filial Inválida ou restrita.");
            }
            else
            {
                string filialAtual = CmFilial.SelectedValue?.ToString() ?? "";

                if (pedido.Itens.Count > 0)
                {
                    if (pedido.Filial.Codigo.Trim() != filialAtual.Trim())
                    {
                        CmErro.SetError(CmFilial, "Filial não pode ser trocada após entrada de item.");
                        CmFilial.SelectedValue = pedido.Filial.Codigo;
                        return;
                    }
                }
                //se não tiver item joga o selecionado no pedido
                nota.Filial.Codigo = filialAtual;
                pedido.Filial.Codigo = filialAtual;

                // With no branch selected, an empty code is passed to the cost-center query.
                CmCCustos.DataSource = CCustoDAL.GetArmazenadores(CmFilial.SelectedIndex == -1 ? "" : CmFilial.SelectedValue?.ToString()).Tables[0];
                CmCCustos.DisplayMember = "Nome";
                CmCCustos.ValueMember = "Codigo";

                CmProduto.Text = "";
            }
        }

        /// <summary>
        /// A valid operation goes to both `nota` and `pedido`. The product field is cleared in
        /// either case, so the product must be entered again.
        /// </summary>
        private void CmOperacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacao, "");

            Modelo.Configuracao.Operacao operacao = new Modelo.Configuracao.Operacao();
            operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";

            var resp = Persistencia.Cadastro.OperacaoDAL.Ler(operacao);
            if (resp != "")
            {
                CmErro.SetError(CmOperacao, "Operação Inválida.");
            }
            else
            {
                nota.Operacao = operacao;
                pedido.Operacao = operacao;
            }
            CmProduto.Text = "";
        }

        /// <summary>
        /// Validity is judged by `natureza.Existe` after the read. A valid nature goes to both
        /// `nota` and `pedido`, and the product field is cleared in either case.
        /// </summary>
        private void CmNatureza_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNatureza, "");

            Modelo.Cadastro.Natureza natureza = new Modelo.Cadastro.Natureza();
            natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";

            bool resp = Persistencia.Cadastro.NaturezaDAL.Ler(natureza);
            if (!natureza.Existe)
            {
                CmErro.SetError(CmNatureza, "Natureza inválida.");
            }
            else
            {
                nota.Natureza = natureza;
                pedido.Natureza = natureza;
            }
            CmProduto.Text = "";
        }

        /// <summary>
        /// Entering the field suggests the next item number: with 3 items it shows "4". It also
        /// resets the similar-product flag.
        /// </summary>
        private void CmItem_Enter(object sender, EventArgs e)
        {
            CmItem.Text = (pedido.Itens.Count + 1).ToString();
            similarPesquisado = false;
        }

        /// <summary>
        /// Validates the item number, then looks it up in `pedido.Itens`. A match switches to edit
        /// mode, with "Cancelar" instead of "Excluir" when the item has a non-zero `Seq`. No match
        /// leaves a blank new item in include mode. The chosen item is then shown in the entry
        /// fields.
        /// </summary>
        private void CmItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmProduto, "");
            CmErro.SetError(CmCFOPItem, "");
            CmErro.SetError(CbCCT, "");
            CmErro.SetError(CmQuantidade, "");
            CmErro.SetError(CmPreco, "");
            CmErro.SetError(CmDisponibilidade, "");

            try
            {
                CmTipoItem.SelectedValue = "N";

                CmErro.SetError(CmItem, "");

                // The number must pass `ConsistirNum` with bounds zero and 9999999. Otherwise no
                // lookup is done.
                if (Util.ConsistirNum(CmItem.Text, 1, decimal.Zero, new decimal(9999999)) != "")
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    return;
                }

                // Delete stays disabled unless an existing item is found below.
                CmExcluir.Enabled = false;

                Modelo.Cadastro.PedidoItem item = new Modelo.Cadastro.PedidoItem();
                item.Item = int.Parse(CmItem.Text);
                bool flg = false;
                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    if (pedido.Itens[i].Item == item.Item)
                    {
                        flg = true;
                        item = pedido.Itens[i];
                        CmEditar.Text = "Editar Item";
                        CmExcluir.Enabled = true;
                        CmExcluir.Text = "Excluir";

                        if (pedido.Itens[i].Seq != 0)
                        {
                            CmExcluir.Text = "Cancelar";
                        }
                    }
                }

                if (!flg)
                {
                    CmItem.Text = item.Item.ToString();
                    CmEditar.Text = "Incluir Item";
                }

                // `salvaProduto` holds the product code only when an existing item is being
                // edited, and is empty for a new one.
                salvaProduto = "";

                if (CmEditar.Text == "Editar Item") salvaProduto =   item.CodAlternativo.Trim();

                // For a new item, these fields show the defaults of a freshly created
                // `PedidoItem`.
                CmProduto.Text = item.CodAlternativo.Trim();
                CmProdutoNome.Text = item.Produto.Nome;
                CmDisponibilidade.Text = item.QDisponivel.ToString();
                CmQuantidade.Text = item.QPedida.ToString();
                CmUnidade.Text = item.Produto.Unidade;
                CmPreco.Text = item.VrUnit.ToString();
                CmValor.Text = item.Valor.ToString();
                CmTipoItem.SelectedValue = item.Tipo;
                TbPesoUnit.Text = item.Produto.PesoBruto.ToString("N4");
                TbVolumeUnit.Text = item.Produto.Volume.ToString("N4");
                // Totals are unit weight or volume times the ordered quantity: 1.5 × 4 gives
                // 6.0000.
                TbPesoTotal.Text = (item.Produto.PesoBruto * item.QPedida).ToString("N4");
                TbVolumeTotal.Text = (item.Produto.Volume * item.QPedida).ToString("N4");
                TbObservacaoItem.Text = item.Texto.Trim();
                CmCFOPItem.SelectedValue = item.CFOP.Codigo;
                CbCCT.SelectedValue = item.CCT.Id;
                TbPrecoMinimo.Text = item.PrecoUnitTabelaMin.ToString();

                // For a neutralized item, the taxes flagged "+" are added into its value and the
                // unit price is scaled by the same ratio. For example, a value of 100, a unit
                // price of 10 and taxes of 12 give 112.00 and 11.2. The controls above were filled
                // before this step.
                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    if (item.Item == pedido.Itens[i].Item)
                    {
                        item = pedido.Itens[i];
                        if (item.VrNeutralizado != 0) // NEUTRALIZACAO
                        {
                            decimal impostos = 0;
                            decimal nvvalor;

                            for (int j = 0; j < item.Impostos.Count; j++)
                            {
                                if (item.Impostos[j].FlagSomaNota == "+")
                                {
                                    impostos = impostos + item.Impostos[j].Valor;
                                }
                            }

                            nvvalor = item.Valor + impostos;

                            // This guard avoids dividing by zero. With a zero value, only the
                            // neutralized amount is reset.
                            if (item.Valor != 0)
                            {
                                item.VrUnit = (nvvalor / item.Valor) * item.VrUnit;
                                item.Valor =  Util.Arredondar(nvvalor, 2) ;
                                item.VrUnit = Util.Truncar(item.VrUnit, 8);
                            }

                            // Zeroing the neutralized amount means leaving the field again does
                            // not add the taxes a second time.
                            item.VrNeutralizado = 0;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure while reading the item is reported and focus moves to the exit
                // button.
                MessageBox.Show(Name + " - Falha na leitura de item.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
        }
    }
}
