/*
 * Edits the lines of the form's order object, pedido, and the delivery fields around them.
 * BtEditar_Click checks each item field and looks up the product. It then applies the price rule
 * and the stock policy, fills a copy of the line through CompletarItem, and adds or replaces it in
 * pedido.Itens before recomputing the order's earliest delivery date and value-weighted quality.
 * BtExcluir_Click removes or cancels lines and recomputes the same quality. The delivery CEP and
 * municipality handlers look up records and can open search dialogs, which hand their choice back
 * through the shared Comum.PesquisaColuna1. The remaining methods toggle a manager login, react to
 * the delivery fee and close the order into a document of one of three kinds.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Comercial;
using Persistencia.Configuracao;
using Util = Modelo._Util.Util;
using Comum = Modelo.Cadastro.Comum;
using TortaVio.Pesquisa;


namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        /// <summary>
        /// Validates the item form, prices and stock-checks the line, then stores it in
        /// pedido.Itens. All field checks run before any return, so every bad field shows its error
        /// mark at once. A failure in the price or stock checks returns with focus on CmItem and
        /// leaves pedido.Itens untouched.
        /// </summary>
        private void BtEditar_Click(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(CmItem, "");

                if (Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 9999999) != "")
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    CmItem.Focus();
                    return;
                }

                int numero = int.Parse(CmItem.Text.Trim());
                bool Existe = false;
                PedidoItem Item = new PedidoItem();
                // Looks for a line with the typed item number. On a match the line is copied, so a
                // failed edit leaves the stored line as it was. The loop does not stop, so the
                // last match wins, the same one FindLastIndex replaces below. With no match, Item
                // stays a fresh PedidoItem and is appended later.
                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    if (pedido.Itens[i].Item == numero)
                    {
                        Item = pedido.Itens[i].Copia();
                        Existe = true;
                    }
                }

                Item.Item = numero;
                bool ok = true;

                CmErro.SetError(CmProduto, "");
                Produto Produto = new Produto();
                Produto.Codigo = CmProduto.Text;
                string Mensagem = ProdutoDAL.Ler(Produto);
                if (Mensagem != "")
                {
                    CmErro.SetError(CmProduto, "Produto inválido.");
                    ok = false;
                }

                CmErro.SetError(CmProdutoNome, "");
                if (PedidoDAL.ConsistirNome(CmProdutoNome.Text) != "")
                {
                    CmErro.SetError(CmProdutoNome, "Nome inválido.");
                    ok = false;
                }

                CmErro.SetError(CbVendedores, "");
                // A fixed seller overrides whatever the user picked in the combo before it is
                // checked.
                if (vendedorFixo != "")
                {
                    CbVendedores.SelectedValue = vendedorFixo;
                }
                Mensagem = PedidoDAL.ConsistirVendedor((CbVendedores.SelectedValue ?? "").ToString());
                if (Mensagem != "")
                {
                    CmErro.SetError(CbVendedores, "Vendedor Inválido.");
                    ok = false;
                }

                CmErro.SetError(CmQuantidade, "");
                if (PedidoDAL.ConsistirQuantidade(CmQuantidade.Text) != "")
                {
                    CmErro.SetError(CmQuantidade, "Quantidade pedida inválida");
                    ok = false;
                }

                CmErro.SetError(CmPreco, "");
                if (PedidoDAL.ConsistirPrecoUnitario(CmPreco.Text) != "")
                {
                    CmErro.SetError(CmPreco, "Valor unitário inválido");
                    ok = false;
                }

                CmErro.SetError(CmCFOPItem, "");
                if (PedidoDAL.ConsistirCFOP(pedido.Fato, (CmCFOPItem.SelectedValue ?? "").ToString(), "N") != "")
                {
                    CmErro.SetError(CmCFOPItem, "CFOP inválido");
                    ok = false;
                }

                CmErro.SetError(CbCCT, "");
                if (PedidoDAL.ConsistirCCT((CbCCT.SelectedValue ?? "").ToString()) != "")
                {
                    CmErro.SetError(CbCCT, "CCT inválido");
                    ok = false;
                }

                CmErro.SetError(CmTipoItem, "");
                if (PedidoDAL.ConsistirTiposPedido((CmTipoItem.SelectedValue ?? "").ToString()) != "")
                {
                    CmErro.SetError(CmTipoItem, "Tipo pedido inválido");
                    ok = false;
                }

                CmErro.SetError(TbObservacaoItem, "");
                if (PedidoDAL.ConsistirTextoItem(TbObservacaoItem.Text) != "")
                {
                    CmErro.SetError(TbObservacaoItem, "Texto de observação inválido");
                    ok = false;
                }

                CmErro.SetError(CbFormaEntrega, "");
                if (PedidoDAL.ConsistirFormaEntrega((CbFormaEntrega.SelectedValue ?? "").ToString()) != "")
                {
                    CmErro.SetError(CbFormaEntrega, "Forma de entrega inválida");
                    ok = false;
                }

                CmErro.SetError(DtEntrega, "");
                // Both dates are passed as strings; DateTime.Parse throws if DtEntrega holds no
                // date, and the catch at the end reports it.
                if (PedidoDAL.ConsistirDataPrevEntrega(DateTime.Now.ToString(), DateTime.Parse(DtEntrega.DateTimeText).ToString()) != "")
                {
                    CmErro.SetError(DtEntrega, "Data de entrega inválida");
                    ok = false;
                }
                // decimal.Parse throws if the quantity or price text is not a number, even when
                // the checks above already flagged it; the catch then shows the failure message
                // instead of the field marks.
                decimal Proporcao = Item.Produto.Secundario.Proporcao;
                decimal QPedida = decimal.Parse(CmQuantidade.Text);
                decimal QReal = decimal.Round(QPedida * Proporcao, (int)Item.Produto.Multiplo);
                decimal QUni = QPedida;

                decimal VReal = decimal.Parse(CmPreco.Text);
                // Line total from the typed unit price, passed through Util.Truncar with two
                // places; divided back by the quantity below, it gives the unit price tested
                // against the rule's limits.
                decimal VTrunc = VReal * QPedida;
                VTrunc = Util.Truncar(VTrunc, 2);

                if (ok)
                {
                    // Filled before RegraPrecoDAL.Integrar is handed the item, so the call gets
                    // the product, seller, quantities and CFOP as typed. When a field failed, the
                    // copy keeps its old data, but the method then returns at the next ok check.
                    Item.Produto = Produto;
                    Item.CodAlternativo = CmProduto.Text.Trim().ToUpper();
                    Item.Nome = Produto.Nome;
                    Item.CodVendedor = (CbVendedores.SelectedValue ?? "").ToString();
                    Item.Categoria = Produto.Categoria.Id;
                    Item.Proporcao = Item.Produto.Secundario.Proporcao;
                    Item.Unidade = Item.Produto.Unidade;

                    Item.QPedida = decimal.Parse(CmQuantidade.Text);
                    Item.QAEntregar = Item.QPedida - Item.QCancelada;
                    Item.QReal = ((Item.QPedida - Item.QCancelada) * Item.Proporcao);
                    Item.VrUnit = Util.Truncar(decimal.Parse(CmPreco.Text), 8);

                    Item.CFOP = new CFOP { Codigo = (CmCFOPItem.SelectedValue ?? "").ToString() };
                    Item.CCT = new CCT { Id = (CbCCT.SelectedValue ?? "").ToString() };

                    Item.Texto = (TbObservacaoItem.Text).Trim();
                    // With no type selected the line is Normal (N); only B and C get other display
                    // names.
                    Item.Tipo = CmTipoItem.SelectedValue?.ToString() ?? "N";
                    Item.TipoNome = "Normal";
                    if (Item.Tipo == "B") Item.TipoNome = "BackOrder";
                    if (Item.Tipo == "C") Item.TipoNome = "Orçamento";

                    Item.FormaEntrega = (CbFormaEntrega.SelectedValue ?? "").ToString();
                    Item.DataPrevEntrega = DateTime.Parse(DtEntrega.DateTimeText);
                }

                RegraPrecoDAL.Integrar(pedido, Item);

                // The table prices on Item are multiplied by the product's secondary proportion: a
                // proportion of 12 and a table price of 2.50 give 30.00. TbPrecoMinimo shows the
                // minimum scaled by 1 + variacao / 100, the same figure as preco_minimo below.
                Item.PrecoUnitTabela = (Item.PrecoUnitTabela * Produto.Secundario.Proporcao);
                Item.PrecoUnitTabelaMin = (Item.PrecoUnitTabelaMin * Produto.Secundario.Proporcao);
                Item.PrecoUnitTabelaMax = (Item.PrecoUnitTabelaMax * Produto.Secundario.Proporcao);
                TbPrecoMinimo.Text = (Item.PrecoUnitTabelaMin * (1 + variacao / 100)).ToString();

                // Only orders with fact SAI reject a typed price under the table price, and only
                // when RegraNegocio.PrecoAlteracao is not S.
                if (pedido.Fato == "SAI")
                {
                    if (VReal < Item.PrecoUnitTabela)
                    {
                        if (RegraNegocio.PrecoAlteracao != "S")
                        {
                            CmErro.SetError(CmPreco, "Preço (" + (VReal) + ") menor que o definido pela tabela (" + (Item.PrecoUnitTabelaMin) + ")");
                            ok = false;
                        }
                    }
                }

                // Both limits are scaled by the same factor, 1 + variacao / 100, so variacao moves
                // the maximum and the minimum in the same direction.
                decimal preco_maximo = Item.PrecoUnitTabelaMax * (1 + variacao / 100);
                decimal preco_minimo = Item.PrecoUnitTabelaMin * (1 + variacao / 100);

                // The zero check keeps the division from throwing on a zero quantity; in that case
                // the limits are not tested at all.
                if (QPedida != 0)
                {
                    decimal calculado = VTrunc / QPedida;
                    if (calculado > preco_maximo)
                    {
                        CmErro.SetError(CmPreco, "Preço " + calculado + " maior que o máximo permitido (" + preco_maximo + ") pela regra de preço: " + Item.CodRegraPreco + " ");
                        ok = false;
                    }

                    if (calculado < preco_minimo)
                    {
                        CmErro.SetError(CmPreco, "Preço " + calculado + " menor que o mínimo permitido (" + preco_minimo + ") pela regra de preço: " + Item.CodRegraPreco + " ");
                        ok = false;
                    }
                }

                // Open quantity of this line: ordered, less cancelled, less shipped. Item.QPedida
                // holds the typed value here whenever the method gets past the next ok check.
                decimal QAEntregar = Item.QPedida - Item.QCancelada - Item.QExpedida;
                // Stock for the product at the chosen branch and cost center, reduced by the open
                // quantity of every other Normal line with the same code. Example: 10 available
                // and another N line with 4 ordered and 1 cancelled leave 7; an open quantity of 8
                // on this line then fails the check below.
                decimal Disponivel = ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, Produto.Codigo, CmFilial.SelectedValue?.ToString(), CmCCustos.SelectedValue?.ToString());
                foreach (PedidoItem varItem in pedido.Itens)
                {
                    if (varItem.Item != Item.Item)
                    {
                        if (varItem.Tipo == "N")
                        {
                            if (Produto.Codigo.Trim() == varItem.CodAlternativo.Trim())
                            {
                                Disponivel = Disponivel - (varItem.QPedida - varItem.QCancelada - varItem.QExpedida);
                            }
                        }
                    }
                }

                if (!ok)
                {
                    CmItem.Focus();
                    return;
                }

                // Stock is checked only for products of natureza M that are stockable (Estocavel
                // S), on orders whose fact starts with S, and never for type C lines.
                if (Item.Produto.Natureza == "M")
                {
                    if (Item.Produto.Estocavel == "S")
                    {
                        if (pedido.Fato.StartsWith("S"))
                        {
                            // Policy N refuses a line whose open quantity is above the available
                            // stock.
                            if (RegraNegocio.PedAceitacao == "N")
                            {
                                if (Item.Tipo != "C")
                                {
                                    CmErro.SetError(CmDisponibilidade, "");
                                    if (Disponivel < QAEntregar)
                                    {
                                        CmErro.SetError(CmDisponibilidade, "Quantidade a entregar maior que a disponilidade.");
                                        ok = false;
                                    }
                                }
                            }

                            // Policy B accepts the line instead, turns it into a backorder,
                            // selects B in CmTipoItem and tells the user; ok stays true.
                            if (RegraNegocio.PedAceitacao == "B")
                            {
                                if (Item.Tipo != "C")
                                {
                                    CmErro.SetError(CmDisponibilidade, "");
                                    if (Disponivel < QAEntregar)
                                    {
                                        Item.Tipo = "B";
                                        Item.TipoNome = "Backorder";
                                        CmTipoItem.SelectedValue = "B";
                                        MessageBox.Show(this.Name + " - Item classificado como Back Order.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                            }
                        }
                    }
                }

                if (!ok)
                {
                    CmItem.Focus();
                    return;
                }

                // Final values. Here QAEntregar also subtracts the shipped quantity, and the
                // quantities are cut to eight places. Tipo is read back from CmTipoItem, which
                // already shows B when the line became a backorder. CompletarItem then prices the
                // line from VrUnit and QAEntregar.
                if (ok)
                {
                    Item.Produto = Produto;
                    Item.CodAlternativo = CmProduto.Text.Trim().ToUpper();
                    Item.Nome = Produto.Nome;
                    Item.CodVendedor = (CbVendedores.SelectedValue ?? "").ToString();
                    Item.Categoria = Produto.Categoria.Id;
                    Item.Proporcao = Item.Produto.Secundario.Proporcao;
                    Item.Unidade = Item.Produto.Unidade;

                    Item.QPedida = decimal.Parse(CmQuantidade.Text);
                    Item.Proporcao = Item.Produto.Secundario.Proporcao;
                    Item.QReal = Util.Truncar((Item.QPedida - Item.QCancelada) * Item.Proporcao, 8);
                    Item.QAEntregar = Util.Truncar(QAEntregar, 8);
                    Item.QDisponivel = Util.Truncar(Disponivel, 8);
                    Item.VrUnit = Util.Truncar(decimal.Parse(CmPreco.Text), 8);

                    Item.CFOP = new CFOP { Codigo = (CmCFOPItem.SelectedValue ?? "").ToString() };
                    Item.CCT = new CCT { Id = (CbCCT.SelectedValue ?? "").ToString() };
                    Item.FormaEntrega = (CbFormaEntrega.SelectedValue ?? "").ToString();

                    Item.Texto = (TbObservacaoItem.Text).Trim();
                    Item.Tipo = CmTipoItem.SelectedValue?.ToString() ?? "N";

                    CompletarItem(Item);
                    CmValor.Text = Item.Valor.ToString();
                    TbPesoUnit.Text = Item.Produto.PesoBruto.ToString("N4");
                    TbVolumeUnit.Text = Item.Produto.Volume.ToString("N4");
                    // Totals are unit weight and volume times the ordered quantity, not the open
                    // quantity.
                    TbPesoTotal.Text = (Item.Produto.PesoBruto * Item.QPedida).ToString("N4");
                    TbVolumeTotal.Text = (Item.Produto.Volume * Item.QPedida).ToString("N4");
                }

                if (ok)
                {
                    // An existing line is edited on a copy, which replaces it only here.
                    if (!Existe) pedido.Itens.Add(Item);
                    else pedido.Itens[pedido.Itens.FindLastIndex(x => x.Item == numero)] = Item;
                }

                MostrarItens();

                // Recomputes order-wide figures over all lines: the earliest delivery date,
                // starting from a date fifty years ahead that any earlier line date replaces, and
                // quality as a value-weighted average. Example: a line worth 100 at quality 80 and
                // one worth 300 at quality 40 give Q = 200 and T = 400, so quality is 50, shown as
                // 50:Q.
                decimal Q = 0;
                decimal T = 0;
                DateTime DataEntrega = DateTime.Now.AddYears(50);
                foreach (PedidoItem varItem in pedido.Itens)
                {
                    Q = Q + (varItem.Qualidade * varItem.Valor / 100);
                    T = T + (varItem.Valor);
                    if (varItem.DataPrevEntrega < DataEntrega) DataEntrega = varItem.DataPrevEntrega;
                }
                pedido.DataPrevEntrega = DataEntrega;
                pedido.Qualidade = 0;
                // An order worth zero gets quality 0 instead of a division by zero.
                if (T != 0)
                {
                    pedido.Qualidade = Q / T * 100;
                }
                LbQualidade.Text = pedido.Qualidade.ToString("N0") + ":Q";
            }
            catch (Exception exc)
            {
                // Any exception, including a failed parse, lands here. This method changes
                // pedido.Itens only at the add-or-replace step, so a throw before it leaves the
                // list as it was.
                MessageBox.Show(this.Name + " - Falha na edição de item.\n" + exc.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }

            CmItem.Focus();
        }

        /// <summary>
        /// What an item gets after its price and CFOP: its value less discount, the whole CFOP and
        /// CCT, the costs and the quality rule. BtEditar and BtIncorporar (kit components) use it.
        /// </summary>
        private void CompletarItem(PedidoItem Item)
        {
            // Example: VrUnit 3.333 and QAEntregar 3 give 9.999. With DescontoParteValor 1 and
            // DescontoPartePerc 10, the discount is 1.9999, truncated to 1.99. The value 8.009
            // then truncates to 8.00, because truncating toward zero never rounds a cent up.
            Item.Valor = Item.VrUnit * Item.QAEntregar;
            Item.Desconto = Item.DescontoParteValor + (Item.Valor * Item.DescontoPartePerc / 100);
            Item.Desconto = decimal.Truncate(Item.Desconto * 100) / 100;
            Item.Valor = Item.Valor - Item.Desconto;
            Item.Valor = decimal.Truncate(Item.Valor * 100) / 100;
            // Item.Destinacao is taken from Item.CFOP after CFOPDAL.Ler has been handed that
            // object, so the read must come first.
            CFOPDAL.Ler(Item.CFOP);
            CCTDAL.Ler(Item.CCT);
            Item.Destinacao = Item.CFOP.Destinacao;
            // All three average-cost fields start from the product's current average cost.
            Item.CustoMedio = Item.Produto.CustoMedio;
            Item.CustoMedioAnterior = Item.Produto.CustoMedio;
            Item.CustoMedioAtual = Item.Produto.CustoMedio;
            Item.Custo = Item.Produto.Custo;
            Item.Cest = Item.Produto.CodCest;
            Item.NomeExtra = Item.Produto.NomeExtra;
            RegraQualidadeDAL.Integrar(pedido, Item);
        }

        /// <summary>
        /// Drops or cancels the line with the typed item number, then recomputes the order's
        /// weighted quality.
        /// </summary>
        private void BtExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(CmItem, "");

                if (Modelo._Util.Util.ConsistirNum(CmItem.Text, 1, 0, 9999999) != "")
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    CmItem.Focus();
                    return;
                }

                int numero = int.Parse(CmItem.Text.Trim());
                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    if (pedido.Itens[i].Item == numero)
                    {
                        // A line with a non-zero Seq is kept: its whole ordered quantity is
                        // cancelled and its real quantity and value are set to zero, so it adds
                        // nothing to the quality totals below. Only lines with Seq 0 are removed
                        // from the list.
                        if (pedido.Itens[i].Seq != 0)
                        {
                            pedido.Itens[i].QCancelada = pedido.Itens[i].QPedida;
                            pedido.Itens[i].QReal = 0;
                            pedido.Itens[i].Valor = 0;
                            string txt = "Este item já foi gravado anteriormente.\n";
                            txt += "Ele não foi excluído.\n";
                            txt += "A sua quantidade pedida foi cancelada.\n";
                            MessageBox.Show(txt, "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            pedido.Itens.RemoveAt(i);
                        }
                    }
                }

                MostrarItens();
            }
            catch
            {
                MessageBox.Show(this.Name + " - Falha na exclusão de item.", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }

            // Runs even after a failure in the block above, so the quality label follows the lines
            // as they now stand.
            CmItem.Focus();
            decimal Q = 0;
            decimal T = 0;
            foreach (PedidoItem varItem in pedido.Itens)
            {
                Q = Q + (varItem.Qualidade * varItem.Valor / 100);
                T = T + (varItem.Valor);
            }
            pedido.Qualidade = 0;
            if (T != 0)
            {
                pedido.Qualidade = Q / T * 100;
            }
            LbQualidade.Text = pedido.Qualidade.ToString("N0") + ":Q";
        }

        private void CbFormaEntrega_Leave(System.Object sender, System.EventArgs e)
        {
            // The delivery form applies to the whole order: leaving the combo copies its value
            // onto every line, overwriting the per-line value BtEditar set.
            string strValue = (CbFormaEntrega.SelectedValue ?? "").ToString();
            foreach (PedidoItem varItem in pedido.Itens)
            {
                varItem.FormaEntrega = strValue;
            }
        }

        /// <summary>
        /// Looks up the typed delivery CEP. If it is unknown, the user may search for one and copy
        /// the address from the chosen CEP. If it is known and differs from the order's stored
        /// delivery CEP, the user may copy the address, and the order takes the new CEP and, when
        /// one is found, its route.
        /// </summary>
        private void TbEntregaCEP_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbEntregaCEP, "");
            Modelo.Cadastro.CEP cep = new Modelo.Cadastro.CEP();
            cep.Id = TbEntregaCEP.Text.Trim();
            string Mens = CEPDAL.Ler(cep);
            if (Mens != "")
            {
                CmErro.SetError(TbEntregaCEP, "CEP Inválido. " + TbEntregaCEP.Text);
                string s = "Não existe cep com este código." + Environment.NewLine + Environment.NewLine;
                s += "Pesquisar por " + TbEntregaCEP.Text.Trim() + " no cadastro de cep?";
                DialogResult r = MessageBox.Show(s, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (r == DialogResult.Yes)
                {
                    // Comum.PesquisaColuna1 carries the search dialog's choice back; it is cleared
                    // first, so an empty value after ShowDialog means nothing was chosen.
                    Comum.PesquisaColuna1 = "";
                    var frm = new FmCEPPesq(TbEntregaCEP.Text.Trim());
                    frm.ShowDialog();
                    if (Comum.PesquisaColuna1 != "")
                    {
                        TbEntregaCEP.Text = Comum.PesquisaColuna1;
                        cep.Id = TbEntregaCEP.Text.Trim();
                        CEPDAL.Ler(cep);
                        r = MessageBox.Show("Atualizar o restante do endereço pelo CEP informado?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (r == DialogResult.Yes)
                        {
                            TbEntregaLogradouro.Text = cep.Logradouro.Trim();
                            TbEntregaBairro.Text = cep.Bairro.Trim();
                            TbEntregaCidade.Text = cep.NomeMunicipio.Trim();
                            TbEntregaEstado.SelectedValue = cep.Estado.Trim();
                            TbEntregaCodMunicipio.Text = cep.CodMunicipio.Trim();
                        }
                    }
                }
            }
            // Mens holds the first lookup's result, so this block runs only for a CEP found as
            // typed, not for one picked in the search above.
            if (Mens == "")
            {
                if (pedido.Agente.EnderecoEntrega.CEP.Trim() != cep.Id.Trim())
                {
                    DialogResult r = MessageBox.Show("Atualizar o restante do endereço pelo CEP informado?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (r == DialogResult.Yes)
                    {
                        TbEntregaLogradouro.Text = cep.Logradouro.Trim();
                        TbEntregaBairro.Text = cep.Bairro.Trim();
                        TbEntregaCidade.Text = cep.NomeMunicipio.Trim();
                        TbEntregaEstado.SelectedValue = cep.Estado.Trim();
                        TbEntregaCodMunicipio.Text = cep.CodMunicipio.Trim();
                    }
                    pedido.Agente.EnderecoEntrega.CEP = cep.Id.Trim();
                    // An empty route leaves CbRota as it was.
                    string rota = RotaDAL.GetRotaCEP(pedido.Agente.EnderecoEntrega.CEP).Trim();
                    if (rota != "")
                    {
                        CbRota.SelectedValue = rota;
                    }
                }
            }
        }

        /// <summary>
        /// F1 opens the CEP search with no filter; any other key only clears Comum.PesquisaColuna1.
        /// </summary>
        private void TbEntregaCEP_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            string tecla = e.KeyCode.ToString().Trim();

            if (tecla == "F1")
            {
                FmCEPPesq fmPesquisa = new FmCEPPesq();
                fmPesquisa.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    TbEntregaCEP.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Validates the municipality code and fills city and state from it. For a non-empty
        /// invalid code, the user may open the municipality search; a chosen code is loaded the
        /// same way and its error mark is cleared.
        /// </summary>
        private void TbEntregaCodigoMunicipio_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(TbEntregaCodMunicipio, "");
            if (EnderecoDAL.ConsistirCodigoMunicipio(TbEntregaCodMunicipio.Text) != "")
            {
                CmErro.SetError(TbEntregaCodMunicipio, "Código de Município Inválido.");
            }
            else
            {
                Municipio municipio = new Municipio();
                municipio.Codigo = TbEntregaCodMunicipio.Text.Trim();
                MunicipioDAL.Ler(municipio);
                TbEntregaCidade.Text = municipio.Nome;
                TbEntregaEstado.SelectedValue = municipio.Estado;
            }

            // The same check is repeated, so the search offer appears only when the first check
            // failed.
            if (EnderecoDAL.ConsistirCodigoMunicipio(TbEntregaCodMunicipio.Text) != "")
            {
                if (TbEntregaCodMunicipio.Text.Trim() != "")
                {
                    string s = "Não existe município com este código." + Environment.NewLine + Environment.NewLine;
                    s += "Pesquisar por " + TbEntregaCodMunicipio.Text.Trim() + " no cadastro de municípios?";
                    DialogResult r = MessageBox.Show(s, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (r == DialogResult.Yes)
                    {
                        Comum.PesquisaColuna1 = "";
                        var frm = new FmMunicipiosPesq(TbEntregaCodMunicipio.Text.Trim());
                        frm.ShowDialog();
                        if (Comum.PesquisaColuna1 != "")
                        {
                            TbEntregaCodMunicipio.Text = Comum.PesquisaColuna1;

                            Municipio municipio = new Municipio();
                            municipio.Codigo = TbEntregaCodMunicipio.Text.Trim();
                            MunicipioDAL.Ler(municipio);
                            TbEntregaCidade.Text = municipio.Nome;
                            TbEntregaEstado.SelectedValue = municipio.Estado;

                            TbEntregaCodMunicipio.Focus();
                            CmErro.SetError(TbEntregaCodMunicipio, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// F1 picks a municipality from the search and fills city and state at once, without the
        /// validation done when the field is left.
        /// </summary>
        private void TbEntregaCodigoMunicipio_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            string tecla = e.KeyCode.ToString().Trim();

            if (tecla == "F1")
            {
                FmMunicipiosPesq fmPesquisa = new FmMunicipiosPesq();
                fmPesquisa.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    TbEntregaCodMunicipio.Text = Comum.PesquisaColuna1;

                    Municipio municipio = new Municipio();
                    municipio.Codigo = TbEntregaCodMunicipio.Text.Trim();
                    MunicipioDAL.Ler(municipio);
                    TbEntregaCidade.Text = municipio.Nome;
                    TbEntregaEstado.SelectedValue = municipio.Estado;
                }
            }
        }

        /// <summary>
        /// A fee that passes the numeric check refreshes the item display through MostrarItens; a
        /// bad fee is only marked.
        /// </summary>
        private void TbTaxaEntrega_Leave(System.Object sender, System.EventArgs e)
        {
            CmErro.SetError(TbTaxaEntrega, "");
            if (Modelo._Util.Util.ConsistirNum(TbTaxaEntrega.Text, 2, 0, 999999999) != "")
            {
                CmErro.SetError(TbTaxaEntrega, "Taxa de entrega inválida.");
            }
            else
            {
                MostrarItens();
            }
        }

        /// <summary>
        /// Toggles manager mode. The gerente field holds the login whose password was accepted;
        /// turning the mode off clears the login, the password and the price-table grid. An unknown
        /// login returns with nothing changed, and a wrong password leaves gerente empty.
        /// </summary>
        private void BtGerente_Click(object sender, System.EventArgs e)
        {
            if (gerente != "")
            {
                gerente = "";
                CmOperador.Text = "";
                CmSenha.Text = "";
                BtGerente.Text = "Habilitar Senha de Gerente";
                GridTabelasPrecos.DataSource = null;
                TbCliente.Focus();
            }
            else
            {
                string Mensagem = "";
                if (!UsuarioDAL.Existe(CmOperador.Text.Trim())) return;
                Servico.Cadastro.UsuarioServico usuarioServico = new();
                // Mensagem gets the service's error text only when the password check fails, so an
                // empty Mensagem means the password was accepted.
                if (!usuarioServico.ConsisteSenha(usuarioServico.Ler(CmOperador.Text.Trim()), CmSenha.Text)) Mensagem = usuarioServico.Notificacoes.ExibeErros;

                if (Mensagem == "")
                {
                    BtGerente.Text = "Desabilitar Senha de Gerente";
                    gerente = CmOperador.Text.Trim();
                    CmSenha.Text = "";
                }
            }
        }

        /// <summary>
        /// FecharCupom, FecharNota and FecharServico close the order into a document of kind NFCE,
        /// NFE or NFSE through FecharNota with a kind argument. The first two clear the form with
        /// Limpeza only when nota.ProtocoloNFe passes Util.ConsistirNum. All three reset TbPedido
        /// to 0.
        /// </summary>
        private void FecharCupom()
        {
            FecharNota("NFCE");
            if (Util.ConsistirNum(nota.ProtocoloNFe) == "") Limpeza();
            TbPedido.Text = 0.ToString();
        }

        private void FecharNota()
        {
            FecharNota("NFE");
            if (Util.ConsistirNum(nota.ProtocoloNFe) == "") Limpeza();
            TbPedido.Text = 0.ToString();
        }

        private void FecharServico()
        {
            // Unlike the other two, no Limpeza call follows.
            FecharNota("NFSE");
            TbPedido.Text = 0.ToString();
        }
    }
}
