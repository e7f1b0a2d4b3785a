/*
 * Checks and applies edits to the lines of an order on a Windows Forms screen, showing each
 * problem through the shared error provider CmErro. The Leave handlers check one field as focus
 * departs. Editar runs all of those checks again, works out quantities, totals, price tolerance
 * and stock availability on a copy of the line, and only then adds or replaces the line in
 * pedido.Itens. CmExcluir_Click removes lines whose Seq is zero. BtCalculoParcial_Click first
 * loads discounts, expenses and deductions into pedido through PegarDespesasEDeducoes, then has
 * PedidoDAL compute partial totals and refreshes the grids. The F1 lookups pass the chosen code
 * back through the static Modelo.Cadastro.Comum.PesquisaColuna1.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Modelo;
using Persistencia;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosItens : Form
    {
        /// <summary>
        /// The error is cleared before the check, so a corrected value loses its old mark. Focus is
        /// not held on a bad value; Editar repeats the check and is what blocks the save.
        /// </summary>
        private void CmDescontoPerc_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDescontoPerc, "");
            if (Persistencia.Cadastro.PedidoDAL.ConsistirDescontoPerc(CmDescontoPerc.Text) != "")
            {
                CmErro.SetError(CmDescontoPerc, "Desconto percentual inválido");
            }
        }

        /// <summary>
        /// The error is cleared first, so only the current text decides the mark. Editar reads this
        /// field with decimal.Parse and does not call ConsistirDescontoValor on it, so text that
        /// does not parse ends in Editar's catch block and its failure message.
        /// </summary>
        private void CmDescontoValor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDescontoValor, "");
            if (Persistencia.Cadastro.PedidoDAL.ConsistirDescontoValor(CmDescontoValor.Text) != "")
            {
                CmErro.SetError(CmDescontoValor, "Desconto em valor inválido");
            }
        }        

        private void CmCFOP_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCFOP, "");
            // SelectedValue is null when no entry is chosen, and the null-conditional then yields
            // an empty code. ConsistirCFOP judges the code together with the order's Fato and the
            // form's dentro value, so the same CFOP can pass for one order and fail for another.
            string SCfop = CmCFOP.SelectedValue?.ToString() ?? "";
            if (Persistencia.Cadastro.PedidoDAL.ConsistirCFOP(pedido.Fato,SCfop,dentro) != "")
            {
                CmErro.SetError(CmCFOP, "CFOP inválido");
            }
        }

        /// <summary>
        /// Only F1 opens the CFOP lookup; the key name is compared as text after
        /// KeyCode.ToString(), and every other key passes through untouched.
        /// </summary>
        private void CmCFOP_KeyDown(object sender, KeyEventArgs e)
        {
            string keyname = e.KeyCode.ToString().Trim();
            if (keyname == "F1")
            {
                // The shared static is emptied before the dialog opens, so a code left by an
                // earlier lookup is not applied when the user closes this one without choosing.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pesquisa.FmCFOPPesq form = new Pesquisa.FmCFOPPesq();
                form.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmCFOP.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CbCCT_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CbCCT, "");

            // A null selection becomes an empty code, and CCTDAL.Existe then decides whether it is
            // accepted.
            if (!Persistencia.Cadastro.CCTDAL.Existe(CbCCT.SelectedValue?.ToString() ?? ""))
            {
                CmErro.SetError(CbCCT, "CCT inválido");
            }            
        }

        /// <summary>
        /// This follows the same pattern as the CFOP lookup, but the code it returns is written to
        /// the CbCCT combo.
        /// </summary>
        private void CmCCT_KeyDown(object sender, KeyEventArgs e)
        {
            string keyname = e.KeyCode.ToString().Trim();
            if (keyname == "F1")
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Configuracao.FmCCTPesq form = new Configuracao.FmCCTPesq();
                form.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CbCCT.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CmTipoPedido_Leave(object sender, EventArgs e)
        {
            string TipoPedido;

            CmErro.SetError(CmTipoPedido, "");
            TipoPedido = CmTipoPedido.SelectedValue?.ToString() ?? "";
            // There are two checks. First the type must be valid on its own. Then, when the
            // order's own TipoPedido is not "N", the line type must equal it. For example, an
            // order of type "C" rejects a line of type "N", while an order of type "N" accepts any
            // valid line type.
            if (Persistencia.Cadastro.PedidoDAL.ConsistirTiposPedido(TipoPedido) != "")
            {
                CmErro.SetError(CmTipoPedido, "Tipo pedido inválido");
            }
            else
            {
                if (pedido.TipoPedido != "N")
                {
                    if ((CmTipoPedido.SelectedValue?.ToString() ?? "") != pedido.TipoPedido)
                    {
                        CmErro.SetError(CmTipoPedido, "Tipo do item diferente do tipo do pedido - inválido.");
                    }
                }
            }
        }

        private void CmObservacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbObservacao, "");
            // This handler checks the box with ConsistirTextoItem, while Editar checks the same
            // box with ConsistirObservacao.
            if (Persistencia.Cadastro.PedidoDAL.ConsistirTextoItem(TbObservacao.Text) != "")
            {
                CmErro.SetError(TbObservacao, "Texto de observação inválido");
            }
        }

        private void CmNumeroExterno_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPedidoExterno, "");
            if (Persistencia.Cadastro.PedidoDAL.ConsistirNumeroExterno(CmPedidoExterno.Text) != "")
            {
                CmErro.SetError(CmPedidoExterno, "Número externo de pedido inválido");
            }
        }

        private void CmEditar_Enter(object sender, EventArgs e)
        {
            // The text is validated before int.Parse runs, because this handler has no try block
            // and a non-numeric item number would otherwise throw.
            if (Modelo._Util.Util.ConsistirNum(TbItem.Text, 0, 0, 9999999) != "")
            {
                CmErro.SetError(TbItem, "Número de item inválido.");
                TbItem.Focus();
                return;
            }
            // Leaving the item field onto the edit button only triggers an automatic edit when the
            // number is beyond the current line count; a mouse click leaves the edit to its Click.
            if (int.Parse(TbItem.Text) > pedido.Itens.Count && MouseButtons == MouseButtons.None)
            {
                Editar();
            }
        }

        private void CmEditar_Click(object sender, EventArgs e)
        {
            Editar();
        }

        /// <summary>
        /// Works on a copy of the matching line, or on a new line, and collects every failed check
        /// in ok rather than stopping at the first. It derives quantities and values from the form,
        /// applies the price, quality and availability rules, and touches pedido.Itens only when ok
        /// is still true at the end. The item grid is refreshed after a normal finish or an
        /// exception, but not after the early return for a bad item number.
        /// </summary>
        private void Editar()
        {
            decimal aux_disponivel;
            // aux_disponivel keeps the value zero and is added to the availability computed
            // further down.
            aux_disponivel = 0;
            try
            {
                CmErro.SetError(TbItem, "");
                if (Modelo._Util.Util.ConsistirNum(TbItem.Text, 0, 0, 9999999) != "")
                {
                    CmErro.SetError(TbItem, "Número de item inválido.");
                    TbItem.Focus();
                    return;
                }
                // When no existing line has the typed number, i_aux stays -1 and the new item is
                // appended at the end of pedido.Itens.
                Modelo.Cadastro.PedidoItem item = new Modelo.Cadastro.PedidoItem();
                item.Item = int.Parse(TbItem.Text);
                int i_aux = -1;
                // When the number matches, item becomes a copy of the line in the list, which
                // replaces that line only when every check passes.
                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    if (item.Item == pedido.Itens[i].Item)
                    {
                        i_aux = i;
                        item = pedido.Itens[i].Copia();
                    }
                }
                // ok only goes from true to false. This lets every invalid field get its own mark
                // in a single pass.
                bool ok = true;

                CmErro.SetError(TbProduto, "");
                Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
                produto.Codigo = TbProduto.Text;
                // A failed read only clears ok. The later steps still use whatever fields the
                // produto object holds.
                string Resultado = Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                if (Resultado != "")
                {
                    CmErro.SetError(TbProduto, "Produto inválido.");
                    ok = false;
                }
                CmErro.SetError(TbProdutoNome, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirNome(TbProdutoNome.Text) != "")
                {
                    CmErro.SetError(TbProdutoNome, "Nome inválido.");
                    ok = false;
                }
                CmErro.SetError(CmQuantidade, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQuantidade.Text) != "")
                {
                    CmErro.SetError(CmQuantidade, "Quantidade pedida inválida");
                    ok = false;
                }
                CmErro.SetError(CmQCancelada, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQCancelada.Text) != "")
                {
                    CmErro.SetError(CmQCancelada, "Quantidade cancelada inválida");
                    ok = false;
                }
                CmErro.SetError(CmPreco, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirPrecoUnitario(CmPreco.Text) != "")
                {
                    CmErro.SetError(CmPreco, "Preço inválido");
                    ok = false;
                }
                CmErro.SetError(CmValor, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirValor(CmValor.Text) != "")
                {
                    CmErro.SetError(CmPreco, "Valor inválido");
                    ok = false;
                }
                CmErro.SetError(CmDescontoPerc, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirDescontoPerc(CmDescontoPerc.Text) != "")
                {
                    CmErro.SetError(CmDescontoPerc, "Desconto percentual inválido");
                    ok = false;
                }
                CmErro.SetError(CmCFOP, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirCFOP(pedido.Fato,CmCFOP.SelectedValue?.ToString() ?? "",dentro) != "")
                {
                    CmErro.SetError(CmCFOP, "CFOP inválido");
                    ok = false;
                }
                CmErro.SetError(CmTipoPedido, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirTiposPedido(CmTipoPedido.SelectedValue?.ToString() ?? "") != "")
                {
                    CmErro.SetError(CmTipoPedido, "Tipo pedido inválido");
                    ok = false;
                }
                else
                {
                    if (pedido.TipoPedido != "N")
                    {
                        if ((CmTipoPedido.SelectedValue?.ToString() ?? "") != pedido.TipoPedido)
                        {
                            CmErro.SetError(CmTipoPedido, "Tipo do item diferente do tipo do pedido - inválido.");
                            ok = false;
                        }
                    }
                }
                CmErro.SetError(TbObservacao, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirObservacao(TbObservacao.Text) != "")
                {
                    CmErro.SetError(TbObservacao, "Texto de observação inválido");
                    ok = false;
                }
                CmErro.SetError(CmPedidoExterno, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirNumeroExterno(CmPedidoExterno.Text) != "")
                {
                    CmErro.SetError(CmPedidoExterno, "Número externo de pedido inválido");
                    CmErro.SetError(CmEditar, "Número externo de pedido inválido");
                    ok = false;
                }
                CmErro.SetError(CmProdutoExterno, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirProdutoCodigoExterno(CmProdutoExterno.Text) != "")
                {
                    CmErro.SetError(CmProdutoExterno, "Código externo do produto do item do pedido inválido");
                    CmErro.SetError(CmEditar, "Código externo do produto do item do pedido inválido");
                    ok = false;
                }
                CmErro.SetError(CmItemExterno, "");
                if (Persistencia.Cadastro.PedidoDAL.ConsistirItemExterno(CmItemExterno.Text) != "")
                {
                    CmErro.SetError(CmItemExterno, "Item do pedido externo inválido");
                    CmErro.SetError(CmEditar, "Item do pedido externo inválido");
                    ok = false;
                }

                // Proportion and Multiplo here come from the product just read, which is only
                // assigned to the item further down.
                decimal qtdade_proporcao = produto.Secundario.Proporcao;
                // These parses run even when checks above have failed. Text that does not parse
                // throws into the catch block, which shows the failure message and moves focus to
                // CmVoltar.
                decimal qped = decimal.Parse(CmQuantidade.Text);
                decimal qcanc = decimal.Parse(CmQCancelada.Text);
                // Decimal.Round defaults to banker's rounding. For example, ordered 10, cancelled
                // 2, Proporcao 0.333 and Multiplo 2 give 8 × 0.333 = 2.664, which rounds to 2.66.
                decimal qreal = Decimal.Round(((qped - qcanc) * qtdade_proporcao), (int)produto.Multiplo);
                decimal qaentregar = qped - qcanc - item.QExpedida;
                decimal preco = decimal.Parse(CmPreco.Text);
                decimal dppercent = decimal.Parse(CmDescontoPerc.Text);
                decimal dpvalor = decimal.Parse(CmDescontoValor.Text);
                decimal vrtotal = preco * (qped - qcanc);
                // The discount is the fixed amount plus a percentage of the gross value. For
                // example, price 12.50, ordered 10 and cancelled 2 give a gross of 100.00; 5
                // percent plus 3.00 makes a discount of 8.00, leaving a value of 92.00.
                decimal desconto = Modelo._Util.Util.Truncar((dpvalor + vrtotal * dppercent / 100),2);
                vrtotal = vrtotal - desconto;
                vrtotal = Modelo._Util.Util.Truncar(vrtotal,2);

                // The product must be set on the item before RegraPrecoDAL.Integrar runs, because
                // the checks that follow read the table prices from the item.
                item.Produto = produto;
                
                // Lines whose rule code is "MANUALFORNECEDOR" skip the price-rule step and keep
                // the table prices they already carry.
                if (item.CodRegraPreco != "MANUALFORNECEDOR")
                {
                    Persistencia.Configuracao.RegraPrecoDAL.Integrar(pedido, item);
                }

                // On orders whose Fato is "SAI", a price below the table price is rejected unless
                // RegraNegocio.PrecoAlteracao is "S".
                if (pedido.Fato == "SAI")
                {
                    if (preco < item.PrecoUnitTabela)
                    {
                        if (Modelo.Configuracao.RegraNegocio.PrecoAlteracao != "S")
                        {
                            CmErro.SetError(CmPreco, "Preço não pode ser menor que o definido pela tabela " + item.PrecoUnitTabela.ToString());
                            ok = false;
                        }
                    }
                }
                
                // The net unit price, value divided by real quantity, must lie between 0.991 × the
                // minimum and 1.009 × the maximum table price. For example, a minimum of 10 and a
                // maximum of 12 accept 9.91 to 12.108. The check is skipped when the real quantity
                // is zero, which also avoids dividing by zero, and when no maximum is set.
                if (qreal != 0)
                {
                    if (item.PrecoUnitTabelaMax != 0)
                    {
                        decimal precoint = Modelo._Util.Util.Truncar((vrtotal / qreal),8);
                        if (precoint > item.PrecoUnitTabelaMax * (1009M / 1000M) ||
                            precoint < item.PrecoUnitTabelaMin * (991M / 1000M))
                        {
                            CmErro.SetError(CmPreco, "Preço " + precoint.ToString() + " fora do intervalo de tolerância. (" +
                                item.PrecoUnitTabelaMin.ToString() + " a " + item.PrecoUnitTabelaMax.ToString() + ")");
                            ok = false;
                        }
                    }
                }

                // From here on the fields are written to item, which is still a copy, so a failure
                // leaves the stored line unchanged.
                if (ok)
                {
                    item.Produto.Codigo = produto.Codigo;
                    item.CodAlternativo = TbProduto.Text.Trim();
                    if (Modelo.Configuracao.RegraNegocio.ProdutoNomeEditavel == "N")
                    {
                        TbProdutoNome.Text = item.Produto.Nome;
                    }
                    if (Modelo.Configuracao.RegraNegocio.ProdutoNomeEditavel == "N")
                    {
                        TbProdutoNome.Text = item.Produto.Nome;
                    }
                    item.Nome = TbProdutoNome.Text.Trim();
                    item.CodVendedor = pedido.Vendedor.Codigo;
                    item.Categoria = produto.Categoria.Id;
                    item.Proporcao = item.Produto.Secundario.Proporcao;
                    item.Unidade = item.Produto.Unidade;
                    item.QPedida = decimal.Parse(CmQuantidade.Text);
                    item.QCancelada = decimal.Parse(CmQCancelada.Text);
                    // This repeats the rounding used for qreal above, but reads the proportion
                    // stored on the item.
                    item.QReal = Decimal.Round(((item.QPedida - item.QCancelada) * item.Proporcao),
                        (int)item.Produto.Multiplo);
                    item.QAEntregar = item.QPedida - item.QCancelada - item.QExpedida;
                    item.VrUnit = decimal.Parse(CmPreco.Text);
                    item.DescontoPartePerc = decimal.Parse(CmDescontoPerc.Text);
                    item.DescontoParteValor = decimal.Parse(CmDescontoValor.Text);
                    item.CFOP = new Modelo.Cadastro.CFOP { Codigo = CmCFOP.SelectedValue?.ToString() ?? "" };
                    item.CCT = new Modelo.Cadastro.CCT { Id = CbCCT.SelectedValue?.ToString() ?? "" };
                    item.Texto = TbObservacao.Text.Trim();
                    item.NumeroExterno = CmPedidoExterno.Text.Trim();
                    // Ordem comes from int.Parse, so a non-integer external item number throws
                    // into the catch block.
                    item.Ordem = (decimal)(int.Parse( CmItemExterno.Text));
                    item.CodExternoProduto = CmProdutoExterno.Text.Trim();
                    // This repeats the gross-minus-discount calculation on the item's own fields.
                    // The result is written back to CmValor, so the form shows the net value that
                    // will be kept.
                    item.Valor = item.VrUnit * (item.QPedida - item.QCancelada);
                    item.Desconto = Modelo._Util.Util.Truncar((item.DescontoParteValor + (item.Valor * item.DescontoPartePerc / 100)),2);
                    item.Valor = item.Valor - item.Desconto;
                    item.Valor = Modelo._Util.Util.Truncar(item.Valor, 2);
                    CmValor.Text = item.Valor.ToString();
                    // Weight and volume are multiplied by the ordered quantity, not by the
                    // quantity net of cancellations.
                    TbPeso.Text = (item.Produto.PesoBruto * item.QPedida).ToString("N4");
                    TbVolume.Text = (item.Produto.Volume * item.QPedida).ToString("N4");
                    CmErro.SetError(CmFormaEntrega, "");
                    // An empty delivery option clears ok here. That is why ok is tested a second
                    // time before the list changes.
                    item.FormaEntrega = CmFormaEntrega.SelectedValue?.ToString() ?? "";
                    if (item.FormaEntrega == "")
                    {
                        CmErro.SetError(CmFormaEntrega, "Forma de Entrega Inválida.");
                        ok = false;
                    }
                    // The type falls back to "N" when nothing is selected. Only "C" and "B" get
                    // their own display names; any other code shows as "Normal".
                    item.Tipo = CmTipoPedido.SelectedValue?.ToString() ?? "N";
                    item.TipoNome = "Normal";
                    if (item.Tipo == "C") { item.TipoNome = "Orçamento"; }
                    if (item.Tipo == "B") { item.TipoNome = "BackOrder"; }
                    // Availability from stock is reduced by the open quantity (ordered minus
                    // cancelled minus shipped) of every other type "N" line that has the same
                    // product code. For example, 50 in stock and another line with 20 ordered, 5
                    // cancelled and 10 shipped leave 45. Lines of type "C" or "B" are not
                    // subtracted.
                    item.QDisponivel = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, item.Produto.Codigo, pedido.Filial.Codigo, pedido.CodCCusto) + aux_disponivel;

                    //retira itens com este codigo
                    foreach (Modelo.Cadastro.PedidoItem it in pedido.Itens)
                    {
                        // The line being edited is matched by item number and skipped, so its own
                        // quantities are not subtracted from the availability.
                        if (it.Item == item.Item) { continue; }
                        if (it.Tipo == "N")
                        {
                            if (produto.Codigo.Trim() == it.CodAlternativo.Trim())
                            {
                                item.QDisponivel -= (it.QPedida - it.QCancelada - it.QExpedida);
                            }
                        }
                    }

                    // The figure is displayed before it is clamped, so the user can see a negative
                    // shortage while the item stores zero.
                    CmDisponibilidade.Text = item.QDisponivel.ToString();
                    if (item.QDisponivel < 0) { item.QDisponivel = 0; }

                    CmErro.SetError(CmQCancelada, "");
                    if (item.QReal < 0)
                    {
                        CmErro.SetError(CmQCancelada, "Quantidade real inválida.");
                        ok = false;
                    }
                    CmErro.SetError(CmQCancelada, "");
                    if (item.QAEntregar < 0)
                    {
                        CmErro.SetError(CmQCancelada, "Quantidade a entregar inválida.");
                        ok = false;
                    }

                    // Availability is enforced only for goods with Natureza "M" and Estocavel "S"
                    // on orders whose Fato starts with "S", and never for quote lines of type "C".
                    // PedAceitacao "N" rejects a shortage. "B" turns the line into a back order
                    // and keeps ok unchanged. Any other setting checks nothing.
                    if (item.Produto.Natureza == "M")
                    {
                        if (item.Produto.Estocavel == "S")
                        {
                            if (pedido.Fato.StartsWith("S"))
                            {
                                if (Modelo.Configuracao.RegraNegocio.PedAceitacao == "N")
                                {
                                    if (item.Tipo != "C")
                                    {
                                        CmErro.SetError(CmDisponibilidade, "");
                                        if (item.QDisponivel < item.QAEntregar)
                                        {
                                            CmErro.SetError(CmDisponibilidade,"Quantidade a entregar maior que a disponilidade.");
                                            ok = false;
                                        }
                                    }
                                }
                                if (Modelo.Configuracao.RegraNegocio.PedAceitacao == "B")
                                {
                                    if (item.Tipo != "C")
                                    {
                                        CmErro.SetError(CmDisponibilidade, "");
                                        if (item.QDisponivel < item.QAEntregar)
                                        {
                                            // Only Tipo changes here. The line is still saved, and
                                            // TipoNome keeps the value set above.
                                            item.Tipo = "B";
                                            MessageBox.Show(Name + " - Item classificado como Back Order.\n" +
                                                "Qte disponível:" + item.QDisponivel.ToString() +
                                                " - Qte a entregar:" + item.QAEntregar.ToString(),
                                                "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The CFOP and CCT objects were built from their codes alone. Reading them
                    // here fills in the fields used next, such as Destinacao and MatTerceiros.
                    Persistencia.Cadastro.CFOPDAL.Ler(item.CFOP);
                    Persistencia.Cadastro.CCTDAL.Ler(item.CCT);

                    item.Destinacao = item.CFOP.Destinacao;
                    item.CustoMedio = item.Produto.CustoMedio;
                    item.CustoMedioAnterior = item.Produto.CustoMedio;
                    item.CustoMedioAtual = item.Produto.CustoMedio;
                    item.Custo = item.Produto.Custo;
                    item.Cest = item.Produto.CodCest;

                    item.NomeExtra = item.Produto.NomeExtra;

                    // The net unit price is left as it was when the ordered quantity is zero,
                    // which avoids dividing by zero.
                    if (item.QPedida != 0)
                        item.PrecoLiquido = item.Valor / item.QPedida;

                    item.Propriedade = "P";
                    // The line is marked as third-party property ("T") when the CFOP's
                    // MatTerceiros flag is "S", and as own property ("P") otherwise.
                    if (item.CFOP.MatTerceiros == "S") item.Propriedade = "T";

                    item.Destinacao = item.CFOP.Destinacao;
                }

                // ok is tested again because the delivery, quantity and availability checks inside
                // the block above can still clear it.
                if (ok)
                {
                    // The quality rules run on the finished copy. The neutralized fields then
                    // start from the current price and value, with a neutralized amount of zero.
                    Persistencia.Configuracao.RegraQualidadeDAL.Integrar(pedido, item);
                    item.VrNeutralizado = 0;
                    item.VrNeutralizadoPreco = item.VrUnit;
                    item.VrNeutralizadoValor = item.Valor;
                    // A line number that was not found is appended. A found one has its slot
                    // replaced by the edited copy.
                    if (i_aux < 0)
                    {
                        pedido.Itens.Add(item);
                    }
                    else
                    {
                        pedido.Itens[i_aux] = item;
                    }
                }
            }
            catch
            {
                // Any exception in the steps above, whether from parsing or a data call, ends
                // here. Because the list is written last, it keeps its previous contents.
                MessageBox.Show(Name + " - Falha na inserção de item.", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
            }

            CmItensSync.DataSource = GetItens();
            TbItem.Focus();
        }

        private void CmExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(TbItem, "");
                // Unlike Editar, this check requires the item number to be at least 1.
                if (Modelo._Util.Util.ConsistirNum(TbItem.Text, 0,1, 9999999) != "")
                {
                    CmErro.SetError(TbItem, "Número de item inválido.");
                    TbItem.Focus();
                    return;
                }
                Modelo.Cadastro.PedidoItem item = new Modelo.Cadastro.PedidoItem();
                item.Item = int.Parse(TbItem.Text);
                int i_aux = -1;

                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    if (item.Item == pedido.Itens[i].Item)
                    {
                        i_aux = i; item = pedido.Itens[i];
                    }
                }
                if (i_aux < 0)
                {
                    CmErro.SetError(TbItem, "Número de item inválido.");
                    TbItem.Focus();
                    return;
                }
                item = pedido.Itens[i_aux];
                // A nonzero Seq marks the line as already stored, so it cannot be removed. The
                // message suggests cancelling its quantity instead.
                if (item.Seq != 0)
                {
                    CmErro.SetError(TbItem, "Este item não pode ser excluído. \nEle já foi gravado.\nExperimente cancelar a quantidade.");
                    TbItem.Focus();
                }
                else
                {
                    pedido.Itens.RemoveAt(i_aux);
                }
            }
            catch
            {
                MessageBox.Show(Name + " - Falha na exclusão de item.", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
            }

            CmItensSync.DataSource = GetItens();
            TbItem.Focus();            
        }

        /// <summary>
        /// Handling DataError with an empty body stops the DataGridView from showing its default
        /// error dialog for cell values it cannot format or parse.
        /// </summary>
        private void CmTabela_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void CmDescontoPercGeral_Leave(object sender, EventArgs e)
        {
            // Any change to the general discount resets the partial-total caption and the quality
            // label, so figures from an earlier calculation are not left on screen.
            BtCalculoParcial.Text = "Cálculo" + System.Environment.NewLine + "Parcial";
            LbQualidade.Text = "Q:?";
            CmErro.SetError(CmDescontoPercGeral, "");
            // A bad value is reset to 0 rather than kept, and focus moves on to BtAvancar.
            if (Modelo._Util.Util.ConsistirNum(CmDescontoPercGeral.Text, 4, 0,100) != "")
            {
                CmErro.SetError(CmDescontoPercGeral, "Percentual de desconto geral inválido");
                CmDescontoPercGeral.Text = 0.ToString();
                BtAvancar.Focus();
            }
        }

        private void CmDescontoValorGeral_Leave(object sender, EventArgs e)
        {
            BtCalculoParcial.Text = "Cálculo" + System.Environment.NewLine + "Parcial";
            LbQualidade.Text = "Q:?";
            CmErro.SetError(CmDescontoValorGeral, "");
            if (Modelo._Util.Util.ConsistirNum(CmDescontoValorGeral.Text, 2, 0,999999999) != "")
            {
                CmErro.SetError(CmDescontoValorGeral, "Valor de desconto geral inválido");
                CmDescontoValorGeral.Text = 0.ToString();
                BtAvancar.Focus();
            }
        }

        private void CmVoltar_Click(object sender, EventArgs e)
        {
            // Clears the shared Prosseguir flag before the form closes.
            Modelo.Cadastro.Comum.Prosseguir = false;
            Close();
        }

        private void BtCalculoParcial_Click(object sender, EventArgs e)
        {
            // This must run before CalculoParcial so that pedido carries the discounts, expenses
            // and deductions now on the form. The calculation runs whatever value it returns.
            PegarDespesasEDeducoes();
            Persistencia.Cadastro.PedidoDAL.CalculoParcial(pedido);
            // After a calculation, the button caption shows the order total with two decimals, and
            // the label shows the quality score.
            BtCalculoParcial.Text = pedido.Valor.ToString("N2");
            LbQualidade.Text = "Q:" + pedido.Qualidade.ToString("N0");
            MostrarTotais();
            CmImpostosSync.DataSource = GetImpostos();
            MostrarDeducoes();
            MostrarLotes();
            CmItensSync.DataSource = GetItens();
        }

        /// <summary>
        /// Copies the general discounts, expenses and deductions from the form into pedido. It
        /// returns false when any expense or deduction entry fails its check. Invalid general
        /// discounts are reset to 0 and do not affect the result.
        /// </summary>
        private bool PegarDespesasEDeducoes()
        {
            bool OkGeral = true;

            //DESCONTO FATURAMENTO
            CmErro.SetError(CmDescontoValorGeral, "");
            if (Modelo._Util.Util.ConsistirNum(CmDescontoValorGeral.Text, 2, 0,999999999) != "")
            {
                CmErro.SetError(CmDescontoValorGeral, "Valor de desconto geral inválido");
                CmDescontoValorGeral.Text = 0.ToString();
            }
            CmErro.SetError(CmDescontoPercGeral, "");
            if (Modelo._Util.Util.ConsistirNum(CmDescontoPercGeral.Text, 4, 0,100) != "")
            {
                CmErro.SetError(CmDescontoPercGeral, "Percentual de desconto geral inválido");
                CmDescontoPercGeral.Text = 0.ToString();
            }
            pedido.DescontoGeralValor = decimal.Parse(CmDescontoValorGeral.Text);
            pedido.DescontoGeralPerc = decimal.Parse(CmDescontoPercGeral.Text);
            // A general discount and line discounts cannot both apply. If any line has its own
            // value or percent discount, both general fields are reset to zero, in pedido and on
            // the form.
            for (int i = 0; i < pedido.Itens.Count; i++)
            {
                if (pedido.Itens[i].DescontoParteValor != 0 || pedido.Itens[i].DescontoPartePerc != 0)
                {
                    pedido.DescontoGeralValor = 0;
                    pedido.DescontoGeralPerc = 0;
                    CmDescontoValorGeral.Text = 0.ToString();
                    CmDescontoPercGeral.Text = 0.ToString();
                }
            }

            //DESPESAS
            pedido.Despesas.Clear();
            CmErro.SetError(BtAvancar, "");
            for (int i = 0; i < despesas.Count; i++)
            {
                if (Persistencia.Cadastro.PedidoDAL.ConsistirDescontoValor(despesas[i].Valor.ToString()) != "")
                {
                    CmErro.SetError(BtAvancar, "Valor de despesa inválido");
                    OkGeral = false;
                }
                else
                {
                    if (despesas[i].Valor != 0)
                    {
                        Modelo.Cadastro.MVDespesa de = new Modelo.Cadastro.MVDespesa();
                        de.Codigo = despesas[i].Codigo.Trim();
                        de.Valor = despesas[i].Valor;
                        de.FlagDentroFora = despesas[i].FlagDentroFora.Trim();
                        de.Texto = despesas[i].Texto.Trim();
                        pedido.Despesas.Add(de);
                    }
                }
            }

            //DEDUÇÕES
            pedido.Deducoes.Clear();
            CmErro.SetError(BtAvancar, "");
            for (int i = 0; i < deducoes.Count; i++)
            {
                if (Persistencia.Cadastro.PedidoDAL.ConsistirDescontoValor(deducoes[i].Base.ToString()) != "")
                {
                    CmErro.SetError(BtAvancar, "Valor base da dedução inválido");
                    OkGeral = false;
                }
                if (Persistencia.Cadastro.PedidoDAL.ConsistirDescontoValor(deducoes[i].Aliquota.ToString()) != "")
                {
                    CmErro.SetError(BtAvancar, "Alíquota da dedução inválida");
                    OkGeral = false;
                }
                if (Persistencia.Cadastro.PedidoDAL.ConsistirDescontoValor(deducoes[i].Valor.ToString()) != "")
                {
                    CmErro.SetError(BtAvancar, "Valor da dedução inválido");
                    OkGeral = false;
                }
                // OkGeral is shared with the expense loop. After any invalid expense or deduction,
                // no later deduction is computed or added.
                if (OkGeral)
                {
                    // The entered value is checked but then replaced by base × rate / 100 to two
                    // decimals. For example, a base of 1000 at 3.65 gives 36.50. Only positive
                    // results are added to the order.
                    deducoes[i].Valor = Modelo._Util.Util.Truncar(deducoes[i].Base * deducoes[i].Aliquota / 100,2);
                    if (deducoes[i].Valor > 0)
                    {
                        Modelo.Cadastro.MVDeducao de = new Modelo.Cadastro.MVDeducao();
                        de.Tipo = deducoes[i].Codigo;
                        de.Operacao = deducoes[i].Operacao;
                        de.VrBase = deducoes[i].Base;
                        de.Aliquota = deducoes[i].Aliquota;
                        de.Valor = deducoes[i].Valor;
                        de.TipoReceita = deducoes[i].TipoReceita;
                        pedido.Deducoes.Add(de);
                    }
                }
            }
            return OkGeral;
        }
    }
}
