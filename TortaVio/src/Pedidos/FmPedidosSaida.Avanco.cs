/*
 * Runs the order entry form. Leave handlers check each field as focus moves and mark bad ones on
 * the CmErro provider. The client handler also loads client details, shows a credit summary and
 * blocks clients over their credit or delay limits. Avancar checks every field again, copies the
 * controls into a Pedido and steps through modal dialogs for items, financial terms and closing,
 * with Comum.Prosseguir deciding whether to move on or step back. After a final consistency and
 * credit check it saves through PedidoDAL.Editar, writes a summary into TbUltimoPedido and can
 * open the print dialog, while the form field pedido carries an unfinished new order between runs.
 */
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Financeiro;
using System;
using System.Windows.Forms;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosSaida : Form
    {
        /// <summary>
        /// Checks the typed client code when focus leaves the box. An unknown, non-blank code opens
        /// the client search; a picked code replaces the text and focus returns to the box, so this
        /// handler runs again on the next Leave and checks the picked code. A known code shows
        /// client details and may preset the seller. It then runs, in order, the warning summary,
        /// the credit limit block, the delay block and the phone check, and only when all pass does
        /// it fill the loyalty points label.
        /// </summary>
        private void TbCliente_Leave(object sender, EventArgs e)
        {
            try
            {
                // Clears the details text and the error marker first, so a corrected code leaves
                // no stale message behind.
                CmDados.Text = "";
                CmErro.SetError(TbCliente, "");

                var existsCliente = Persistencia.Cadastro.CliforDAL.Existe(TbCliente.Text);

                if (!existsCliente && TbCliente.Text.Trim() != "")
                {
                    var pesquisa = new Pesquisa.FmCliforPesq(TbCliente.Text.Trim(), true, true);
                    pesquisa.ShowDialog();
                    // An empty result means nothing was picked; the code then falls through and
                    // the client is marked invalid below.
                    if (Comum.PesquisaColuna1 != "")
                    {
                        TbCliente.Text = Comum.PesquisaColuna1;
                        TbCliente.Focus();
                        return;
                    }
                }

                // Reached for a blank code or when the search returned nothing. The handler does
                // not return here, but the block for known clients is skipped.
                if (!existsCliente)
                {
                    CmErro.SetError(TbCliente, "Cliente inválido.");
                }

                if (existsCliente)
                {
                    // The code is upper-cased and trimmed for the read, while Existe above
                    // received the raw text.
                    var cliente = new CliFor
                    {
                        Codigo = TbCliente.Text.ToUpper().Trim()
                    };

                    Persistencia.Cadastro.CliforDAL.Ler(cliente);
                    CmDados.Text = cliente.Nome.Trim() + "  Tipo: " + cliente.CodPerfil + "  Vendedor: " + cliente.Vendedor.Codigo.Trim() + "   CNPJ: " + cliente.CNPJ.Trim() + Environment.NewLine +
                                   cliente.Secundario.Cidade.Trim() + " (" + cliente.Secundario.Estado + ")    Observação: " + cliente.Texto.Trim();

                    var p = new Pedido
                    {
                        Fato = fato,
                        Agente = new Agente(cliente)
                    };

                    // An Id of "0" is a new order, so the seller list follows the client's own
                    // seller; an existing order keeps the seller already chosen.
                    if (CmId.Text == Convert.ToString(0))
                    {
                        CmVendedores.SelectedValue = cliente.Vendedor.Codigo;
                    }

                    // Every later limit test uses the balance reduced by the advance. Example:
                    // Debito 800 with Adiantamento 300 becomes 500, and with 400 in open orders
                    // the total of 900 stays under a limit of 1000.
                    Persistencia.Cadastro.CliforDAL.AnaliseCredito(cliente);
                    cliente.Debito -= cliente.Adiantamento;

                    // The summary box only informs. It also appears for any delay above zero days,
                    // even when neither block below applies.
                    if (cliente.Atraso > 0 || cliente.Debito + cliente.VrPedidosAbertos > cliente.LimiteCredito || cliente.Atraso > cliente.AtrasoPendente)
                    {
                        var msgCredito = "Situação de Crédito: " + Environment.NewLine + Environment.NewLine;
                        msgCredito += "  Atraso: " + cliente.Atraso.ToString() + " dias" + Environment.NewLine;
                        msgCredito += "  Débito: " + cliente.Debito.ToString("N2") + Environment.NewLine;
                        msgCredito += "  Débito em Atraso: " + cliente.DebitoAtraso.ToString("N2") + Environment.NewLine;
                        msgCredito += "  Pedidos em Aberto: " + cliente.VrPedidosAbertos.ToString("N2") + Environment.NewLine;
                        msgCredito += "  Limite de Crédito: " + cliente.LimiteCredito.ToString("N2") + Environment.NewLine;
                        // The current-account balance is read separately and listed only when it
                        // is not zero.
                        var adto = Persistencia.Financeiro.ContaCorrenteDAL.GetSaldo(cliente.Codigo);

                        if (adto != 0)
                        {
                            msgCredito += "  Adiantamento: " + adto.ToString("N2") + Environment.NewLine;
                        }

                        MessageBox.Show(msgCredito, "Verificação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Unlike the warning, a block marks the box with an error and returns, so the
                    // phone check and the points label are skipped.
                    if (cliente.Debito + cliente.VrPedidosAbertos > cliente.LimiteCredito)
                    {
                        MessageBox.Show("Cliente bloqueado por limite de crédito definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + cliente.Atraso.ToString() + " dias) pela regra de crédito.");
                        return;
                    }

                    // Days late are compared with the category tolerance AtrasoPendente: 10 days
                    // against 7 blocks, and 7 against 7 passes.
                    if (cliente.Atraso > cliente.AtrasoPendente)
                    {
                        MessageBox.Show("Cliente bloqueado por atraso definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + cliente.Atraso.ToString() + " dias) pela regra de crédito.");
                        return;
                    }

                    // ConsistirTelefonePrincipal returns an empty string for a valid phone, like
                    // the other Consistir calls in this form.
                    if (Persistencia.Cadastro.CliforDAL.ConsistirTelefonePrincipal(cliente.Endereco.Telefone) != "")
                    {
                        CmErro.SetError(TbCliente, "Cliente com telefone principal inválido.");
                        return;
                    }

                    // Points are looked up by client code, and only the balance is shown.
                    var pontos = new BrindePontuacao
                    {
                        CodClifor = cliente.Codigo
                    };

                    Persistencia.Comercial.BrindeDAL.GetPontos(pontos);
                    LbPontuacao.Text = "Pontuação: " + pontos.PontosSaldo.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookups or while building the details text lands here, and
                // focus moves to BTVoltar.
                MessageBox.Show(Name + " - Falha na captura de cliente.\n" + ex.Message, "Falha.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                BTVoltar.Focus();
            }
        }

        /// <summary>
        /// Each Leave handler below clears its control's marker and calls a check that returns an
        /// empty string when the value is valid. Otherwise it sets a fixed marker text, and the
        /// check's own message is not shown. A combo with no selection is checked as an empty
        /// string.
        /// </summary>
        private void TbVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedores, "");
            string consistir = Persistencia.Cadastro.PedidoDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
            if (!consistir.Equals(""))
            {
                CmErro.SetError(CmVendedores, "Vendedor Inválido.");
            }
        }

        private void TbOperacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacao, "");
            // Here the operation is only tested for existence; Avancar later checks it with
            // ConsistirOperacao together with fato.
            if (!Persistencia.Cadastro.OperacaoDAL.Existe(CmOperacao.SelectedValue?.ToString() ?? ""))
            {
                CmErro.SetError(CmOperacao, "Operação Inválida.");
            }
        }

        private void TbData_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmData, "");
            // Dates are passed to the checks as their default string form.
            if (Persistencia.Cadastro.PedidoDAL.ConsistirDataPedido(CmData.Value.ToString()) != "")
            {
                CmErro.SetError(CmData, "Data do pedido inválida.");
            }
        }

        private void CmDataEntrega_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataEntrega, "");
            // The delivery date is checked against the order date, so changing only the order date
            // does not re-mark this field until this field is left again.
            if (Persistencia.Cadastro.PedidoDAL.ConsistirDataPrevEntrega(CmData.Value.ToString(), CmDataEntrega.Value.ToString()) != "")
            {
                CmErro.SetError(CmDataEntrega, "Data prevista de entrega inválida.");
            }
        }

        private void cmNatureza_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNatureza, "");
            string consistir = Persistencia.Cadastro.PedidoDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
            if (!consistir.Equals(""))
            {
                CmErro.SetError(CmNatureza, "Natureza Inválida.");
            }
        }

        private void cmTexto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTextoFiscal, "");
            if (Persistencia.Cadastro.PedidoDAL.ConsistirTexto(CmTextoFiscal.Text) != "")
            {
                CmErro.SetError(CmTextoFiscal, "Texto inválido.");
            }
        }

        private void CmObservacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmObservacao, "");
            if (Persistencia.Cadastro.PedidoDAL.ConsistirObservacao(CmObservacao.Text) != "")
            {
                CmErro.SetError(CmObservacao, "Observaçaõ inválida.");
            }
        }

        private void TbCCusto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCCusto, "");
            var cc = new CCusto
            {
                Codigo = CmCCusto.Text
            };

            // Ler returns a message when the code is not valid. The label takes cc.Nome whether or
            // not the read succeeded.
            string msg = Persistencia.Cadastro.CCustoDAL.Ler(cc);
            if (msg != "")
            {
                CmErro.SetError(CmCCusto, "C de Custo inválido.");
            }
            LbCCusto.Text = cc.Nome;
        }

        private void TbCCusto_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens the cost-center search. The shared result is cleared before the dialog, so
            // if the dialog leaves it empty the box receives an empty code instead of an older
            // result.
            var key = e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                Comum.PesquisaColuna1 = "";
                var pesquisa = new Pesquisa.FmCCustosPesq();
                pesquisa.ShowDialog();
                CmCCusto.Text = Comum.PesquisaColuna1;
            }
        }

        private void CmAvancar_Click(object sender, EventArgs e)
        {
            // All the work is in Avancar.
            Avancar();
        }

        /// <summary>
        /// Saves the order shown on the form. It resolves the Id to an existing order (Crud ALTE)
        /// or, for Id 0, a new one (INCL), requires status A and runs every field check. It then
        /// copies the controls into the Pedido, rereads related records and steps through the item,
        /// financial and closing dialogs before the final credit check and the save. The summary
        /// and the print step follow the loop.
        /// </summary>
        private void Avancar()
        {
            var msg = "";
            try
            {
                CmErro.SetError(CmId, "");
                // A non-numeric Id stops here, before the int.Parse below could throw.
                if (Modelo._Util.Util.ConsistirNum(CmId.Text) != "")
                {
                    CmErro.SetError(CmId, "Pedido inválido. ");
                    BTVoltar.Focus();
                    return;
                }

                var pedido = new Pedido();
                var msgErro = "";
                pedido.Id = int.Parse(CmId.Text);
                pedido.Fato = fato;

                CmErro.SetError(CmId, "");

                // Ler returns an empty string when it found and filled the order. A failed read
                // with a non-zero Id means the order does not exist; with Id 0 the read starts an
                // insert.
                msgErro = Persistencia.Cadastro.PedidoDAL.Ler(pedido);
                if (msgErro == "")
                {
                    pedido.Crud = "ALTE";
                }
                else
                {
                    if (pedido.Id != 0)
                    {
                        CmErro.SetError(CmId, "Pedido não existe. ");
                        BTVoltar.Focus();
                        return;
                    }
                    else
                    {
                        pedido.Crud = "INCL";
                    }
                }

                // This test applies to new and existing orders alike; only status A continues.
                if (pedido.Status != "A")
                {
                    CmErro.SetError(CmId, "O pedido não está aberto. ");
                    BTVoltar.Focus();
                    return;
                }

                // Each check returns an empty string when valid, so joining the results collects
                // every error into one message instead of stopping at the first. The cost center
                // is checked twice, once alone and once against the chosen filial.
                msgErro = "";
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirFilial(CmFilial.SelectedValue?.ToString() ?? "");
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirCodigoInterno(CmNumeroInterno.Text.Trim());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirCodigoExterno(CmNumeroExterno.Text.Trim());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirAgente(fato, TbCliente.Text.Trim());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirCCusto(CmCCusto.Text);
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirCCusto(CmCCusto.Text, CmFilial.SelectedValue?.ToString() ?? "");
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirDataPedido(CmData.Value.ToString());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirDataPrevEntrega(CmData.Value.ToString(), CmDataEntrega.Value.ToString());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirOperacao(fato, CmOperacao.SelectedValue?.ToString() ?? "");
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirOrigem(CmOrigem.SelectedValue?.ToString() ?? "");
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirTiposPedido(CmTipoPedido.SelectedValue?.ToString() ?? "");
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirTransportadora(CmTransportadoraInicial.Text.Trim());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirTexto(CmTextoFiscal.Text.Trim());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirObservacao(CmObservacao.Text.Trim());
                msgErro += Persistencia.Cadastro.PedidoDAL.ConsistirTic(CmTic.Text.Trim());

                // The order position is read only when all field checks passed. A position with
                // Bloqueio S adds the blocking text.
                if (msgErro == "")
                {
                    msgErro += Persistencia.Cadastro.PedidoPosicaoDAL.Ler(pedido.Posicao);
                    if (msgErro == "")
                    {
                        if (pedido.Posicao.Bloqueio == "S")
                        {
                            msgErro += "Este pedido está em posição de bloqueio.\n";
                            msgErro += "Posição: " + pedido.Posicao.Id.Trim() + " " + pedido.Posicao.Nome.Trim() + "\n";
                            msgErro += "Deve ser desbloqueado antes desta evolução.";
                        }
                    }
                }

                if (msgErro != "")
                {
                    // All collected errors are shown together and nothing is saved.
                    MessageBox.Show(Name + " - Consistência.\n" + msgErro, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    BTVoltar.Focus();
                    return;
                }

                // With no selection, the order's stored type is used. Only a change to type C asks
                // for confirmation. No puts the old type back in the combo, and the copy into the
                // Pedido below reads that value; Yes sets C on every loaded item.
                var vTipoPedidoSel = (CmTipoPedido.SelectedValue?.ToString() ?? pedido.TipoPedido).Trim();
                if (vTipoPedidoSel == "C")
                {
                    if (pedido.TipoPedido != vTipoPedidoSel)
                    {
                        msg = "O tipo do pedido está sendo mudado para orçamento" + Environment.NewLine;
                        msg += Environment.NewLine;
                        msg += "Confirma?";
                        var ret = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (ret == DialogResult.No)
                        {
                            CmTipoPedido.SelectedValue = pedido.TipoPedido;
                        }

                        if (ret == DialogResult.Yes)
                        {
                            for (int ind = 0; ind < pedido.Itens.Count; ind++)
                            {
                                pedido.Itens[ind].Tipo = vTipoPedidoSel;
                            }
                        }
                    }
                }

                // From here the controls are copied into the order, overwriting what Ler loaded,
                // so the saved order reflects the form.
                pedido.Id = int.Parse(CmId.Text);
                pedido.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                pedido.NumeroInterno = CmNumeroInterno.Text.Trim();
                pedido.NumeroExterno = CmNumeroExterno.Text.Trim();
                pedido.Agente.Codigo = TbCliente.Text.Trim();
                pedido.CodCCusto = CmCCusto.Text.Trim();
                pedido.DataPedido = CmData.Value;
                pedido.DataPrevEntrega = CmDataEntrega.Value;
                pedido.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                pedido.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                pedido.Agente.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                pedido.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                pedido.Origem = CmOrigem.SelectedValue?.ToString() ?? "";
                pedido.TipoPedido = CmTipoPedido.SelectedValue?.ToString() ?? "";
                pedido.TextoFiscal = CmTextoFiscal.Text.Trim();
                pedido.Observacao = CmObservacao.Text.Trim();
                pedido.Tic = CmTic.Text.Trim();

                // The related records are reread by the codes just set, filling the data that the
                // dialogs and the final checks use.
                Persistencia.Cadastro.NaturezaDAL.Ler(pedido.Natureza);
                Persistencia.Cadastro.CPGDAL.Ler(pedido.CPG);
                Persistencia.Cadastro.FilialDAL.Ler(pedido.Filial);
                Persistencia.Cadastro.OperacaoDAL.Ler(pedido.Operacao);
                Persistencia.Cadastro.VendedorDAL.Ler(pedido.Vendedor);

                // The client is read and credit-analysed again, and the order's agent is rebuilt
                // from it, which replaces the agent whose code was set above.
                var clifor = new CliFor
                {
                    Codigo = TbCliente.Text.Trim()
                };
                Persistencia.Cadastro.CliforDAL.Ler(clifor);
                Persistencia.Cadastro.CliforDAL.AnaliseCredito(clifor);
                pedido.Agente = new Agente(clifor);

                // Only a new order takes the initial payment terms, the initial carrier and the
                // client's address as delivery address. Generico.CPG is used when no term is
                // selected. An edited order keeps the values it already had.
                if (pedido.Crud == "INCL")
                {
                    pedido.CPG.Codigo = CmCPGInicial.SelectedValue?.ToString() ?? Generico.CPG;
                    Persistencia.Cadastro.CPGDAL.Ler(pedido.CPG);
                    pedido.Transportadora.Codigo = CmTransportadoraInicial.Text.Trim();
                    pedido.EnderecoEntrega = clifor.Endereco;
                }

                if (pedido.Filial.Codigo.Trim() != (CmFilial.SelectedValue?.ToString() ?? "").Trim())
                {
                    msg = "A filial do pedido foi alterada." + Environment.NewLine;
                    msg = msg + "   Filial original: " + pedido.Filial.Codigo.Trim() + Environment.NewLine;
                    msg = msg + "   Nova Filial: " + (CmFilial.SelectedValue?.ToString() ?? "").Trim() + Environment.NewLine;
                    msg += "Confirma a mudança?";
                    var ret = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (ret == DialogResult.No)
                    {
                        CmFilial.Focus();
                        return;
                    }
                }

                // The phone rule is enforced again at save time, independent of the client box's
                // Leave handler.
                if (Persistencia.Cadastro.CliforDAL.ConsistirTelefonePrincipal(clifor.Endereco.Telefone) != "")
                {
                    CmErro.SetError(TbCliente, "Cliente com telefone principal inválido.");
                    TbCliente.Focus();
                    return;
                }

                pedido.Fato = fato;

                // avancarInt is a stage counter: 0 items, 1 financial terms, 2 closing, 3 final
                // checks and save, 9 done. After each dialog, Comum.Prosseguir decides whether to
                // move forward or set the counter back and continue. For example, cancelling the
                // closing dialog reruns the financial stage, and cancelling that reruns the items
                // stage.
                int avancarInt = 0;
                while (avancarInt < 9)
                {
                    if (avancarInt < 1)
                    {
                        pedido.Fato = fato;
                        // For a new order, items and parcels kept in the form's pedido field from
                        // an earlier unfinished pass are carried over, so the user resumes instead
                        // of starting empty.
                        if (int.Parse(CmId.Text) == 0)
                        {
                            if (this.pedido.Itens.Count > 0)
                            {
                                pedido.Itens = this.pedido.Itens;
                                pedido.Parcelas = this.pedido.Parcelas;
                            }
                        }

                        var itens = new FmPedidosItens(pedido);
                        // The flag is set to true before the items dialog and is the only signal
                        // read back from it; false abandons the save.
                        Comum.Prosseguir = true;
                        itens.ShowDialog();

                        MostrarItens(pedido);
                        MostrarImpostos(pedido);
                        // The form keeps this order so that a later Avancar on a new order can
                        // resume it.
                        this.pedido = pedido;

                        if (!Comum.Prosseguir)
                        {
                            BTVoltar.Focus();
                            avancarInt = 9;
                            return;
                        }
                        avancarInt = 1;
                    }

                    // Calculo runs on every pass, so totals reflect item changes made after
                    // stepping back.
                    Persistencia.Cadastro.PedidoDAL.Calculo(pedido);

                    if (avancarInt < 2)
                    {
                        // A zero or negative value skips the financial dialog, and the flag left
                        // by the previous dialog then decides.
                        if (pedido.Valor > 0)
                        {
                            var finan = new Movimentacao.FmMVFinanceiro(pedido);
                            finan.ShowDialog();
                        }
                        MostrarFinanceiro(pedido);

                        if (!Comum.Prosseguir)
                        {
                            this.pedido = pedido;
                            avancarInt = 0;
                            continue;
                        }
                        avancarInt = 2;
                    }

                    if (avancarInt < 3)
                    {
                        var fechamento = new FmPedidosFechamento();
                        fechamento.pedido = pedido;
                        fechamento.ShowDialog();

                        if (!Comum.Prosseguir)
                        {
                            this.pedido = pedido;
                            avancarInt = 1;
                            continue;
                        }
                        avancarInt = 3;
                    }

                    // A consistency error sends the user back to the financial stage, not to the
                    // items.
                    var vMsg = Persistencia.Cadastro.PedidoDAL.Consistir(pedido);
                    if (vMsg != "")
                    {
                        MessageBox.Show(Name + " - Erro detectado na montagem.\n" + vMsg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        avancarInt = 1;
                        continue;
                    }

                    // Setting 9 here ends the loop after this pass, whether the save below
                    // succeeds or fails.
                    avancarInt = 9;
                    Persistencia.Cadastro.CliforDAL.AnaliseCredito(clifor);

                    // Sums open parcels (Situacao A) due more than PrazoAVista days from today.
                    // With a limit of 5 days, a parcel due in 30 days counts and one due in 3 does
                    // not.
                    decimal vSomaR = 0;
                    foreach (var p in pedido.Parcelas)
                    {
                        var diasPedido = (int)p.DataVencimento.Subtract(DateTime.Now.Date).TotalDays;
                        if (diasPedido > Modelo.Configuracao.RegraNegocio.PrazoAVista)
                        {
                            if (p.Situacao == "A") vSomaR += p.Valor;
                        }
                    }

                    // The credit block runs only when that sum is positive and the liberation rule
                    // is not C. Example: Debito 1000 plus a sum of 500, less Adiantamento 200,
                    // plus open orders of 300 gives 1600, which blocks against a limit of 1500. A
                    // block returns before the save and before the summary is written.
                    if (vSomaR > 0)
                    {
                        if (Modelo.Configuracao.RegraNegocio.PedidoVendaLiberacao != "C")
                        {
                            clifor.Debito += (vSomaR - clifor.Adiantamento);
                            clifor.Debito += clifor.VrPedidosAbertos;
                            if (clifor.Debito > clifor.LimiteCredito)
                            {
                                CmErro.SetError(TbCliente, "Cliente bloqueado por limite definido na categoria de crédito.");
                                MessageBox.Show("Cliente bloqueado por limite de crédito definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                TbCliente.Focus();
                                return;
                            }

                            if (clifor.Atraso > clifor.AtrasoPendente)
                            {
                                CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + clifor.Atraso.ToString() + " dias) definido na categoria de crédito.");
                                MessageBox.Show("Cliente bloqueado por atraso definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                TbCliente.Focus();
                                return;
                            }
                        }
                    }

                    // Values are cut, not rounded: weights and volume to four decimals and money
                    // to two, so 12.349 becomes 12.34.
                    pedido.PesoLiquido = Math.Truncate(pedido.PesoLiquido * 10000) / 10000;
                    pedido.PesoBruto = Math.Truncate(pedido.PesoBruto * 10000) / 10000;
                    pedido.Volume = Math.Truncate(pedido.Volume * 10000) / 10000;
                    pedido.VrMercadoria = Math.Truncate(pedido.VrMercadoria * 100) / 100;
                    pedido.VrServico = Math.Truncate(pedido.VrServico * 100) / 100;
                    pedido.VrDespesaDentro = Math.Truncate(pedido.VrDespesaDentro * 100) / 100;
                    pedido.Desconto = Math.Truncate(pedido.Desconto * 100) / 100;
                    pedido.Valor = Math.Truncate(pedido.Valor * 100) / 100;

                    // The form's totals show the truncated values that are about to be saved.
                    CmPesoLiquido.Text = pedido.PesoLiquido.ToString("N4");
                    CmPesoBruto.Text = pedido.PesoBruto.ToString("N4");
                    CmVolume.Text = pedido.Volume.ToString("N4");
                    CmIPI.Text = pedido.IPI.ToString("N2");
                    CmICMS.Text = pedido.ICMS.ToString("N2");
                    CmST.Text = pedido.ICMR.ToString("N2");
                    CmISS.Text = pedido.ISS.ToString("N2");
                    CmMercadoria.Text = pedido.VrMercadoria.ToString("N2");
                    CmServico.Text = pedido.VrServico.ToString("N2");
                    CmAcrescimos.Text = pedido.VrDespesaDentro.ToString("N2");
                    CmDescontos.Text = pedido.Desconto.ToString("N2");
                    CmVrPedido.Text = pedido.Valor.ToString("N2");

                    // Editar returns an empty string on success. Any other result is shown and
                    // stays in msgErro, which later skips printing and keeps the form's pedido.
                    msgErro = Persistencia.Cadastro.PedidoDAL.Editar(pedido);
                    if (msgErro == "")
                    {
                        msg = "";
                        if (pedido.Crud == "INCL") msg = "Pedido Gravado.\n";
                        if (pedido.Crud == "ALTE") msg = "Pedido Editado.\n";
                        msg = msg + "\n\nId do Pedido: " + pedido.Id.ToString();
                        msg = msg + "\n\nFato: " + pedido.Fato + " Pedido de Cliente";
                        msg = msg + "\nFilial: " + pedido.Filial.Codigo.Trim() + " " + pedido.Filial.Nome;
                        msg = msg + "\nValor: " + pedido.Valor.ToString("N2");
                        msg = msg + "\nCliente: " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome;
                        // Liberacao P means pending, with a reason from LiberacaoMotivo (P price,
                        // C delay, + various). N means not released, and any other value reads as
                        // released.
                        var vNomeLib = "Liberado";
                        if (pedido.Liberacao == "P")
                        {
                            vNomeLib = "Pendente de Liberação";
                            if (pedido.LiberacaoMotivo == "P") vNomeLib += " - Preço";
                            if (pedido.LiberacaoMotivo == "C") vNomeLib += " - Atraso";
                            if (pedido.LiberacaoMotivo == "+") vNomeLib += " - Diversos";
                        }
                        if (pedido.Liberacao == "N") vNomeLib = "Não Liberado";
                        msg = msg + "\n\nLiberação: " + vNomeLib;
                        MessageBox.Show(msg, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Name + " - Erros detectados na gravação.\n" + msgErro, "Erros", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }

                // The summary goes to TbUltimoPedido after the loop, even when the save reported
                // errors. It lists the type (C orçamento, B backorder, otherwise normal), the
                // delivery fee when positive, each item's quantity and each parcel's due date and
                // value.
                msg = "Pedido Gravado: " + pedido.Id.ToString() + Environment.NewLine + Environment.NewLine;
                msg = msg + "Fato: " + pedido.Fato + Environment.NewLine;
                msg = msg + "Filial: " + pedido.Filial.Codigo.Trim() + " " + pedido.Filial.Nome + Environment.NewLine;
                var vLoyaltyType = "Normal";
                if (pedido.TipoPedido == "C") vLoyaltyType = "Orçamento";
                if (pedido.TipoPedido == "B") vLoyaltyType = "Backorder";
                msg = msg + "Tipo: " + vLoyaltyType + Environment.NewLine;
                msg = msg + "Valor: " + pedido.Valor.ToString("N2") + Environment.NewLine;
                if (pedido.EnderecoEntrega.TaxaEntrega > 0)
                {
                    msg = msg + "Taxa de Entrega: " + pedido.EnderecoEntrega.TaxaEntrega.ToString("N2") + Environment.NewLine;
                }
                msg = msg + "Cliente: " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome + Environment.NewLine;
                msg = msg + "C Custo: " + pedido.CCusto.Codigo.Trim() + " " + pedido.CCusto.Nome + Environment.NewLine + Environment.NewLine;
                foreach (var it in pedido.Itens)
                {
                    msg = msg + it.Produto.Codigo.Trim() + " " + it.Produto.Nome.Trim() + " " + it.QPedida.ToString("N2") + Environment.NewLine;
                }

                msg += Environment.NewLine;
                foreach (var fin in pedido.Parcelas)
                {
                    msg = msg + fin.Parcela.ToString() + " " + fin.DataVencimento.ToString("dd/MM/yy") + " " + fin.Valor.ToString() + Environment.NewLine;
                }
                TbUltimoPedido.Text = msg;

                // Printing and clearing the carried order happen only after a successful save; the
                // print dialog is disposed when it closes.
                if (msgErro == "")
                {
                    if (CmImprimir.Checked)
                    {
                        using (var picking = new FmPedidosEmissao(pedido))
                        {
                            picking.ShowDialog();
                        }
                    }
                    this.pedido = new Pedido();
                }

                BTVoltar.Focus();
            }
            catch (Exception ex)
            {
                // Any exception, including from int.Parse or the DAL calls, ends the save with
                // this message, and focus is not moved.
                MessageBox.Show(Name + " - Falha na gravação de pedido.\n " + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
