/*
 * Drives the express sales screen, where one sale is kept both as an order (pedido) and as a
 * fiscal document (nota), which share the branch, payment condition and delivery address. Changes
 * to operation, nature, seller or branch call RecargaCondicoes, which rebuilds the list of allowed
 * payment conditions for the current order. Changing the negotiation reprices every item through
 * the stored variation. CalcularFinanceiro builds the instalments for whichever of the two
 * documents is passed as origin. Other handlers save the screen's defaults per user, expand kits
 * into order items and build every grid's columns once on load.
 */
#pragma warning restore IDE1006

using System.Data;
using Modelo.Cadastro;


namespace TortaVio.Movimentacao;

/// <summary>
/// Classe FmExpresso.
/// </summary>
public partial class FmExpresso : System.Windows.Forms.Form
{
    private void CkEditarCfop_CheckedChanged(object sender, EventArgs e)
    {
        // The item CFOP combo is editable only while this box is ticked, and is locked again when
        // it is cleared.
        if (CkEditarCfop.Checked)
            CmCFOPItem.Enabled = true;
        else
            CmCFOPItem.Enabled = false;
    }

    private void CargaCFOP(string dentro)
    {
        // Loads the outgoing ("SAI") CFOP list filtered by the argument.
        DataSet ds = Persistencia.Cadastro.CFOPDAL.GetCombo("SAI", dentro);
        CmCFOPItem.DataSource = ds.Tables[0];
        CmCFOPItem.DisplayMember = "Nome";
        CmCFOPItem.ValueMember = "Codigo";
        // The first row becomes the selection. The table therefore needs at least one row, because
        // an empty one makes Rows[0] throw.
        CmCFOPItem.SelectedValue = ds.Tables[0].Rows[0]["Codigo"].ToString();
        CmCFOPItem.Text = ds.Tables[0].Rows[0]["Nome"].ToString();
        // The combo still holds the DataTable as its source after the DataSet is disposed.
        ds.Dispose();
    }

    private void Limpeza()
    {
        // The branch read when the screen opened stays: the client's leave compares its state.
        nota = new MV { Filial = nota.Filial };
        // The new order starts as an outgoing document with an empty item list, so later code can
        // add to Itens and read Count without a null check.
        pedido = new Pedido { Fato = "SAI", Itens = new(), Filial = nota.Filial };
        // Unbinding the grid clears the rows of the discarded order from view.
        GridItens.DataSource = null;
        TbObservacaoPedido.Text = "";
        // Delivery form and seller go back to the defaults chosen in the "initial" combos. An
        // empty default clears the selection.
        CbFormaEntrega.SelectedValue = CbFormaEntregaInicial.SelectedValue?.ToString() ?? "";
        CbVendedores.SelectedValue = CbVendedoresInicial.SelectedValue?.ToString() ?? "";
    }

    private void CmProdutoCodigo_Leave(object sender, EventArgs e)
    {
        // The error mark is cleared first, so a valid code typed after an invalid one removes the
        // old warning.
        CmErro.SetError(CmProdutoCodigo, "");
        Produto item = new();
        // The code is upper-cased and trimmed before the lookup, so " abc " and "ABC" find the
        // same product.
        item.Codigo = CmProdutoCodigo.Text.ToUpper().Trim();
        // An empty return string means the product was read into item. Any other text is treated
        // as failure.
        string retorno = Persistencia.Cadastro.ProdutoDAL.Ler(item);
        if (retorno != "")
            CmErro.SetError(CmProdutoCodigo, "Produto inválido.");
        else
            MostrarProduto(item);
    }

    private void BtSair_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void BtGravarMemoria_Click(object sender, EventArgs e)
    {
        // With no default client typed, the client on the current sale becomes the saved default.
        if (CmClienteInicial.Text.Trim() == "")
            CmClienteInicial.Text = TbCliente.Text;

        // Each checkbox is saved as "S" when ticked and "N" when not, so every flag is stored as
        // text like the combo values.
        string x1 = "N";
        if (CmEmitirNota.Checked)
            x1 = "S";
        string x2 = "N";
        if (CmEmitirPedido.Checked)
            x2 = "S";
        string x3 = "N";
        if (CmEmitirBoleto.Checked)
            x3 = "S";
        string x4 = "N";
        if (CkTabularPreco.Checked)
            x4 = "S";
        string x5 = "N";
        if (CkMostrarSimilares.Checked)
            x5 = "S";
        string x6 = "N";
        if (CkFechamento.Checked)
            x6 = "S";
        string x9 = "N";
        if (CkSomarBackOrder.Checked)
            x9 = "S";
        string x10 = "N";
        if (CkSomarOrcamento.Checked)
            x10 = "S";

        // Memories are keyed by the current user's code and by this form's Name, so each user gets
        // their own defaults for this screen.
        Memoria MV = new Memoria(Comum.CodUsuario, Name);
        // Combos with nothing selected are saved as an empty string rather than skipped, so every
        // key is written on each save.
        MV.Memorias.Add(new Tupla { C1 = "Filial", C2 = CmFilial.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "Clifor", C2 = CmClienteInicial.Text.Trim() });
        MV.Memorias.Add(new Tupla { C1 = "Vendedor", C2 = CbVendedoresInicial.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "Operacao", C2 = CmOperacao.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "Natureza", C2 = CmNatureza.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "CCusto", C2 = CmCCustos.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "SerieNFe", C2 = CmSerieNFe.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "SerieNFCe", C2 = CmSerieNFCe.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "SerieNFSe", C2 = CmSerieNFSe.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "Transportadora", C2 = CmTransportadora.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "Negociacao", C2 = CmCondicaoInicial.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "EmitirNota", C2 = x1 });
        MV.Memorias.Add(new Tupla { C1 = "EmitirPedido", C2 = x2 });
        MV.Memorias.Add(new Tupla { C1 = "EmitirBoleto", C2 = x3 });
        MV.Memorias.Add(new Tupla { C1 = "Fechamento", C2 = x6 });
        MV.Memorias.Add(new Tupla { C1 = "TabularPreco", C2 = x4 });
        MV.Memorias.Add(new Tupla { C1 = "Similar", C2 = x5 });
        MV.Memorias.Add(new Tupla { C1 = "Caixa", C2 = CbCaixaInicial.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "CaixaPIX", C2 = CbCaixaPIX.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "CaixaCartao", C2 = CbCaixaCartao.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "FormaEntrega", C2 = CbFormaEntregaInicial.SelectedValue?.ToString() ?? "" });
        MV.Memorias.Add(new Tupla { C1 = "SomarBackOrder", C2 = x9 });
        MV.Memorias.Add(new Tupla { C1 = "SomarOrcamento", C2 = x10 });

        // Nothing above reads the screen back. The whole set is written in one call with the
        // values as they stand now.
        Persistencia.Cadastro.MemoriaDAL.Gravar(MV);
    }

    private void CmClienteInicial_Leave(object sender, EventArgs e)
    {
        CliFor item = new();
        // The return of Ler is ignored, so the label shows whatever name and CNPJ the item holds
        // after the call, joined by a space.
        item.Codigo = CmClienteInicial.Text;
        Persistencia.Cadastro.CliforDAL.Ler(item);
        CmClienteInicialNome.Text = item.Nome.Trim() + " " + item.CNPJ;
    }

    private void CmNegociacao_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The previous variation is kept so the items are repriced only when the new condition
        // really changes it.
        decimal variacaoAtual = variacao;
        LerVariacao();
        if (variacao != variacaoAtual)
        {
            for (int k = 0; k < pedido.Itens.Count; k++)
            {
                // Prices are rebuilt from the table price, not from the current price, so
                // switching conditions back and forth never compounds. With a table price of
                // 10.00, a variation of 5 and QReal 3, VrUnit is 10.50 and Valor is 31.50. A
                // variation of -2 gives 9.80.
                pedido.Itens[k].VrUnit = pedido.Itens[k].PrecoUnitTabela * (1 + (variacao / 100));
                pedido.Itens[k].Valor = pedido.Itens[k].VrUnit * pedido.Itens[k].QReal;
            }
        }
        // The grid is redrawn whether or not any price changed.
        MostrarItens();
    }

    private void LerVariacao()
    {
        // With no condition selected, the variation of condition "001" is used.
        string codCondicao = CbCondicao.SelectedValue?.ToString() ?? "001";
        variacao = Persistencia.Cadastro.CPGDAL.GetVariacao(codCondicao);
    }

    private bool CalcularFinanceiro(string origem)
    {

        try
        {
            CondicaoPagamento cpg = new CondicaoPagamento();
            // A missing selection becomes an empty code, which the lookup below is expected to
            // reject.
            cpg.Codigo = CbCondicao.SelectedValue?.ToString() ?? "";
            string retorno = Persistencia.Cadastro.CPGDAL.Ler(cpg);
            if (retorno != "")
            {
                MessageBox.Show(Name + " - A negociação não é um condição de pagamento válida.\n", "*", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
                return false;
            }
            // Conditions of type "E" exist but are refused here. The user is sent to the exit
            // button, as with an unknown code.
            if (cpg.Tipo == "E")
            {
                MessageBox.Show(Name + " - A negociação não é um condição de pagamento válida neste contexto.\n", "*", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
                return false;
            }

            cpg.ValorDebito = 0;
            // Instalments are calculated from today's date at midnight, with the debit left at
            // zero unless an origin below fills it.
            cpg.DataBase = DateTime.Now.Date;

            // Only "MV" (the nota) and "PED" (the order) fill values and instalments. Any other
            // origin skips both blocks and the dialog and still returns true.
            if (origem == "MV")
            {
                cpg.ValorDebito = nota.Valor;
                // The credit rule fills nota.Parcelas from the debit and condition. The same
                // CondicaoPagamento object is then shared by nota and order, so a later change
                // through one is seen by both.
                Persistencia.Configuracao.RegraCreditoDAL.Calcular(cpg, nota.Parcelas);
                nota.CPG = cpg;
                pedido.CPG = cpg;

                foreach (var item in nota.Parcelas)
                {
                    // Each instalment takes the document's nature and is then reloaded, so its
                    // nature and species fields are complete before the cash rules below read
                    // MeioPagamento.
                    item.Natureza.Id = nota.Natureza.Id;
                    Persistencia.Cadastro.NaturezaDAL.Ler(item.Natureza);
                    Persistencia.Cadastro.EspecieDAL.Ler(item.Especie);
                    item.Caixa.Codigo = CbCaixaInicial.SelectedValue?.ToString() ?? "";
                    // Origin and destination cash boxes both start as the default box.
                    item.CaixaDestino.Codigo = CbCaixaInicial.SelectedValue?.ToString() ?? "";
                    // Only instalments with situation "L" are redirected. Means 17 or 20 go to the
                    // box in CbCaixaPIX, and 03 or 04 go to the box in CbCaixaCartao, both taken
                    // from the combo text.
                    if (item.Situacao == "L")
                    {
                        if (item.Especie.MeioPagamento == "17" || item.Especie.MeioPagamento == "20")
                            item.CaixaDestino.Codigo = CbCaixaPIX.Text;
                        if (item.Especie.MeioPagamento == "03" || item.Especie.MeioPagamento == "04")
                            item.CaixaDestino.Codigo = CbCaixaCartao.Text;
                    }
                    // Both cash boxes are read after the codes are settled, so the loaded data
                    // matches the final destination.
                    Persistencia.Financeiro.CaixaDAL.Ler(item.Caixa);
                    Persistencia.Financeiro.CaixaDAL.Ler(item.CaixaDestino);
                }
            }

            if (origem == "PED")
            {
                // Same steps as the "MV" branch, but driven by the order's value and instalments.
                // The order's nature is copied to each instalment.
                cpg.ValorDebito = pedido.Valor;
                Persistencia.Configuracao.RegraCreditoDAL.Calcular(cpg, pedido.Parcelas);
                pedido.CPG = cpg;
                nota.CPG = cpg;

                foreach (var item in pedido.Parcelas)
                {
                    item.Natureza.Id = pedido.Natureza.Id;
                    Persistencia.Cadastro.NaturezaDAL.Ler(item.Natureza);
                    Persistencia.Cadastro.EspecieDAL.Ler(item.Especie);
                    item.Caixa.Codigo = CbCaixaInicial.SelectedValue?.ToString() ?? "";
                    item.CaixaDestino.Codigo = CbCaixaInicial.SelectedValue?.ToString() ?? "";
                    if (item.Situacao == "L")
                    {
                        if (item.Especie.MeioPagamento == "17" || item.Especie.MeioPagamento == "20")
                            item.CaixaDestino.Codigo = CbCaixaPIX.Text;
                        if (item.Especie.MeioPagamento == "03" || item.Especie.MeioPagamento == "04")
                            item.CaixaDestino.Codigo = CbCaixaCartao.Text;
                    }
                    Persistencia.Financeiro.CaixaDAL.Ler(item.Caixa);
                    Persistencia.Financeiro.CaixaDAL.Ler(item.CaixaDestino);
                }

            }

            // The financial review dialog opens only when this business rule is "S" and the chosen
            // document has a positive value. It is modal, so the method returns true only after
            // the user closes it.
            if (Modelo.Configuracao.RegraNegocio.PedExpressoFinanceiro.Trim() == "S")
            {
                if (origem == "PED")
                {
                    if (pedido.Valor > 0)
                    {
                        TortaVio.Movimentacao.FmMVFinanceiro f = new FmMVFinanceiro(pedido);
                        f.ShowDialog();
                    }
                }

                if (origem == "MV")
                {
                    if (nota.Valor > 0)
                    {
                        TortaVio.Movimentacao.FmMVFinanceiro f = new FmMVFinanceiro(nota);
                        f.ShowDialog();
                    }
                }
            }
        }
        catch (Exception erro)
        {
            // Any exception in the steps above, from the database or the dialog, is shown with its
            // message and reported as false.
            MessageBox.Show(Name + " - Falha no cálculo da condição de pagamento.\n " + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        return true;
    }

    private void RecargaCondicoes()
    {
        // A null selection keeps the order's current value, so an empty combo never blanks the
        // operation, seller or nature.
        pedido.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? pedido.Operacao.Id;
        pedido.Vendedor.Codigo = CbVendedores.SelectedValue?.ToString() ?? pedido.Vendedor.Codigo;
        pedido.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? pedido.Natureza.Id;

        // The credit rule returns the conditions allowed for this order. They replace the whole
        // list in CmCondicaoInicial.
        DataSet ds = Persistencia.Configuracao.RegraCreditoDAL.Integrar(pedido);
        CmCondicaoInicial.DataSource = ds.Tables[0];
        CmCondicaoInicial.DisplayMember = "Nome";
        CmCondicaoInicial.ValueMember = "Codigo";
        ds.Dispose();
    }

    private void CmOperacao_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The operation is locked once the order has items. Picking another one restores the
        // order's operation and skips the reload.
        string lixo = CmOperacao.SelectedValue?.ToString() ?? "";
        if (pedido.Itens.Count > 0)
        {
            // Ids are compared trimmed, so padding differences do not count as a change.
            if (pedido.Operacao.Id.Trim() != lixo.Trim())
            {
                CmErro.SetError(CmOperacao, "Operação não pode ser trocada após entrada de item.");
                CmOperacao.SelectedValue = pedido.Operacao.Id;
                return;
            }
        }
        RecargaCondicoes();
    }

    private void CmNatureza_SelectedIndexChanged(object sender, EventArgs e)
    {
        RecargaCondicoes();
    }

    private void CmVendedores_SelectedIndexChanged(object sender, EventArgs e)
    {
        // When a fixed seller is set, any choice is overridden by it before the conditions are
        // reloaded.
        if (vendedorFixo != "")
            CbVendedores.SelectedValue = vendedorFixo;
        RecargaCondicoes();
    }

    private void CmFilial_SelectedIndexChanged(object sender, EventArgs e)
    {
        Filial item = new();
        item.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
        string retorno = Persistencia.Cadastro.FilialDAL.Ler(item);
        if (retorno == "")
        {
            // The background resets to the default first, so an unknown colour code leaves the
            // plain colour. A failed branch read leaves the colour unchanged.
            BackColor = System.Windows.Forms.Control.DefaultBackColor;
            if (item.Cor == "AZ")
                BackColor = Color.LightBlue;
            if (item.Cor == "AM")
                BackColor = Color.LightYellow;
            if (item.Cor == "CH")
                BackColor = Color.Chocolate;
            if (item.Cor == "LA")
                BackColor = Color.Orange;
        }
        // The conditions are reloaded even when the branch read fails.
        RecargaCondicoes();
    }

    private List<PedidoItem> GetItens()
    {
        // Returns a new list holding the same item objects. Adding to or removing from it leaves
        // pedido.Itens untouched, but edits to an item show in both.
        List<PedidoItem> retorno = new();
        foreach (PedidoItem pitem in pedido.Itens)
        {
            retorno.Add(pitem);
        }
        return retorno;
    }

    private void BtUltimasEntregas_Click(object sender, EventArgs e)
    {
        // The search dialog reports its choice through this shared field, so it is cleared first.
        // A cancelled dialog then leaves it empty and nothing is changed.
        Comum.PesquisaColuna1 = "";
        Pesquisa.FmEnderecosPesq f = new(TbCliente.Text);
        f.ShowDialog();

        if (Comum.PesquisaColuna1 != "")
        {
            // The selected value must be a whole number from 1 to 999999999 before it is parsed as
            // an order id. Otherwise the handler quietly stops.
            if (Modelo._Util.Util.ConsistirNum(Comum.PesquisaColuna1, 0, 1, 999999999) != "")
                return;
            Pedido item2 = new();
            item2.Id = int.Parse(Comum.PesquisaColuna1);
            string retorno2 = Persistencia.Cadastro.PedidoDAL.Ler(item2);
            if (retorno2 == "")
            {
                // The address from the past order is assigned to both the order and the nota. Both
                // then refer to the same address object.
                pedido.EnderecoEntrega = item2.EnderecoEntrega;
                nota.EnderecoEntrega = item2.EnderecoEntrega;

                TbEntregaLogradouro.Text = pedido.EnderecoEntrega.Logradouro;
                TbEntregaNumero.Text = pedido.EnderecoEntrega.Numero.ToString();
                TbEntregaComplemento.Text = pedido.EnderecoEntrega.Complemento;
                TbEntregaBairro.Text = pedido.EnderecoEntrega.Bairro;
                TbEntregaCidade.Text = pedido.EnderecoEntrega.Cidade;
                TbEntregaCEP.Text = pedido.EnderecoEntrega.CEP;
                // The state is picked through the combo's value, and the delivery fee is shown
                // with two decimals.
                TbEntregaEstado.SelectedValue = pedido.EnderecoEntrega.Estado;

                TbEntregaPontoReferencia.Text = pedido.EnderecoEntrega.PontoReferencia;
                TbEntregaDistrito.Text = pedido.EnderecoEntrega.Distrito;
                TbEntregaCodMunicipio.Text = pedido.EnderecoEntrega.CodigoMunicipio;
                TbEntregaHorarioEntrega.Text = pedido.EnderecoEntrega.HorarioEntrega;
                TbEntregaContato.Text = pedido.EnderecoEntrega.Contato;
                TbEntregaTelefone.Text = pedido.EnderecoEntrega.Telefone;
                TbTaxaEntrega.Text = pedido.EnderecoEntrega.TaxaEntrega.ToString("N2");
                CbRota.SelectedValue = pedido.EnderecoEntrega.Rota.Id.Trim();
            }
        }
    }

    private void BtIncorporar_Click(object sender, EventArgs e)
    {
        Produto item = new();
        // The product is read from the code as typed, without trimming or upper-casing. An unknown
        // code ends the handler with no message.
        item.Codigo = CmProduto.Text;
        string retorno = Persistencia.Cadastro.ProdutoDAL.Ler(item);
        if (retorno != "")
            return;


        // Loads the product's components. Each component becomes a separate order line, and the
        // kit itself is not added.
        Persistencia.Cadastro.ProdutoDAL.AgregarComposicao(item);

        for (int r = 0; r < item.Componentes.Count; r++)
        {
            PedidoItem itemPedido = new();
            ProdutoComposicao itemProduto = item.Componentes[r];

            itemPedido.Produto.Codigo = itemProduto.CodComponente;
            Persistencia.Cadastro.ProdutoDAL.Ler(itemPedido.Produto);

            // Items are numbered from the current count, so the components follow any lines
            // already in the order (3 existing lines make the first component item 4).
            itemPedido.Item = pedido.Itens.Count + 1;
            itemPedido.CodAlternativo = itemProduto.CodComponente;
            itemPedido.Nome = itemPedido.Produto.Nome;
            itemPedido.Categoria = itemPedido.Produto.Categoria.Id;
            itemPedido.Proporcao = itemPedido.Produto.Secundario.Proporcao;
            itemPedido.QPedida = itemProduto.Quantidade;
            // The real quantity is the asked quantity times the secondary unit's proportion. For
            // example, 2 with a proportion of 12 gives 24.
            itemPedido.QReal = itemPedido.QPedida * itemPedido.Proporcao;
            itemPedido.FormaEntrega = CbFormaEntrega.SelectedValue?.ToString() ?? "";

            decimal saldox = 0;


            // Stock is checked only for products of nature "M". All others get an available
            // quantity of zero.
            if (itemPedido.Produto.Natureza == "M")
                saldox = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, itemPedido.Produto.Codigo,
                    CmFilial.SelectedValue?.ToString(), CmCCustos.SelectedValue?.ToString());
            itemPedido.QDisponivel = saldox;

            // The price rule must run first because it fills PrecoUnitTabela. The unit price is
            // then scaled by the same proportion used for the quantity.
            Persistencia.Configuracao.RegraPrecoDAL.Integrar(pedido, itemPedido);
            itemPedido.VrUnit = itemPedido.PrecoUnitTabela * itemPedido.Produto.Secundario.Proporcao;
            Persistencia.Configuracao.RegraCFOPDAL.Integrar(pedido, itemPedido);
            itemPedido.QAEntregar = itemPedido.QPedida;
            // The NCM is loaded so that its CCT id can be copied to the item before CompletarItem
            // finishes it and the line is added.
            Persistencia.Cadastro.NCMDAL.Ler(itemPedido.Produto.NCM);
            itemPedido.CCT.Id = itemPedido.Produto.NCM.CCT.Id;
            CompletarItem(itemPedido);

            pedido.Itens.Add(itemPedido);
        }

        MostrarItens();
        // After the components are added, the view switches to the items tab.
        CmTab.SelectedTab = TabAbaItens;

    }

    private void BtPesquisarKits_Click(object sender, EventArgs e)
    {
        Comum.PesquisaColuna1 = "";
        Producao.FmPcpComposicoesPesq f = new();
        f.ShowDialog();
        if (Comum.PesquisaColuna1 != "")
        {
            // The chosen kit code is also placed in CmProduto, so the incorporate button can
            // expand the same kit afterwards.
            CmProduto.Text = Comum.PesquisaColuna1;

            Produto item = new();
            item.Codigo = Comum.PesquisaColuna1;
            Persistencia.Cadastro.ProdutoDAL.Ler(item);

            Persistencia.Cadastro.ProdutoDAL.AgregarComposicao(item);
            // The grid is bound to the component list itself, so the balance and price set in the
            // loop below show in the same rows.
            GrKit.DataSource = item.Componentes;

            decimal valorTotal = 0;
            for (int u = 0; u < item.Componentes.Count; u++)
            {
                // The kit total adds up each component's own Valor. The table prices fetched below
                // do not change it.
                valorTotal += item.Componentes[u].Valor;
                // The balance and the price are looked up for the row's component.
                PedidoItem pedidoItem = new();
                pedidoItem.Produto.Codigo = item.Componentes[u].CodComponente;
                Persistencia.Cadastro.ProdutoDAL.Ler(pedidoItem.Produto);
                if (pedidoItem.Produto.Natureza == "M")
                    item.Componentes[u].Saldo = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, pedidoItem.Produto.Codigo, CmFilial.SelectedValue?.ToString(), CmCCustos.SelectedValue?.ToString());

                // A throwaway order item is priced against the current order only to read its
                // table price. That price is stored in CustoMedio, the column the kit grid shows
                // as "Preço".
                Persistencia.Configuracao.RegraPrecoDAL.Integrar(pedido, pedidoItem);
                item.Componentes[u].CustoMedio = pedidoItem.PrecoUnitTabela;
            }

            // The kit total is shown with four decimals.
            TbValorKit.Text = valorTotal.ToString("N4");
        }
    }

    private void ImProdutoMenor_Click(object sender, EventArgs e)
    {
        try
        {
            // Opens a non-modal viewer on the product picture. Any failure is ignored and the form
            // stays as it was.
            Image imagemOriginal = ImProdutoMenor.Image;
            var exibir = new Ferramentas.FmExibeImagem(imagemOriginal, null);
            exibir.Show();
        }
        catch
        {
        }
    }

    private void CkSomarBackOrder_CheckedChanged(object sender, EventArgs e)
    {
        // Only redraws the items. Any effect of the box on the totals depends on how MostrarItens
        // reads it.
        MostrarItens();
    }

    /// <summary>
    /// Builds the columns of every grid once, when the form loads; the grids generate none of
    /// their own, and each MappingName is a property or column of the rows bound to the grid.
    /// </summary>
    private void Montagem()
    {
        // Itens do pedido
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 50, AllowEditing = false, Format = "N0" });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodAlternativo", HeaderText = "Produto", Width = 110, AllowEditing = false });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 300, AllowEditing = false });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 50, AllowEditing = false });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QPedida", HeaderText = "Quant", Width = 100, AllowEditing = false, Format = "N4" });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrUnit", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoParteValor", HeaderText = "Desc Valor", Width = 100, AllowEditing = false, Format = "N4" });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoPartePerc", HeaderText = "Desc %", Width = 80, AllowEditing = false, Format = "N4" });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoUnitTabela", HeaderText = "Pr Tabela", Width = 100, AllowEditing = false, Format = "N4" });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "TipoNome", HeaderText = "Tipo", Width = 70, AllowEditing = false });
        // Dotted names such as CFOP.Codigo and CCT.Id bind a property of a nested object on each
        // item.
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CFOP.Codigo", HeaderText = "CFOP", Width = 70, AllowEditing = false });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CCT.Id", HeaderText = "CCT", Width = 70, AllowEditing = false });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodVendedor", HeaderText = "Vendedor", Width = 80, AllowEditing = false });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataPrevEntrega", HeaderText = "Entrega", Width = 90, AllowEditing = false });
        GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Texto", HeaderText = "Observação", Width = 300, AllowEditing = false });

        // Financeiro do cliente (CliforDAL.GetFicha)
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "RP", HeaderText = "R/P", Width = 40, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Numero", HeaderText = "Número", Width = 90, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Especie", HeaderText = "Espécie", Width = 100, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Situacao", HeaderText = "Situação", Width = 70, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Motivo", HeaderText = "Motivo", Width = 90, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Posicao", HeaderText = "Posição", Width = 70, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "DataVenc", HeaderText = "Vencimento", Width = 90, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "DataPag", HeaderText = "Pagamento", Width = 90, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Atraso", HeaderText = "Atraso", Width = 60, AllowEditing = false, Format = "N0" });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Carteira", HeaderText = "Carteira", Width = 80, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Natureza", HeaderText = "Natureza", Width = 80, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Vendedor", HeaderText = "Vendedor", Width = 120, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nota", HeaderText = "Nota", Width = 70, AllowEditing = false });
        GridFinanceiro.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 300, AllowEditing = false });

        // Pedidos do cliente (CliforDAL.LerExtratoPedidos)
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Numero", HeaderText = "Pedido", Width = 70, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "Data", HeaderText = "Data", Width = 90, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Status", HeaderText = "Status", Width = 50, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Tipo", HeaderText = "Tipo", Width = 80, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Filial", HeaderText = "Filial", Width = 100, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "ValorPedido", HeaderText = "Valor Pedido", Width = 100, AllowEditing = false, Format = "N2" });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CPG", HeaderText = "Condição", Width = 100, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Vendedor", HeaderText = "Vendedor", Width = 100, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 50, AllowEditing = false, Format = "N0" });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Produto", HeaderText = "Produto", Width = 100, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 250, AllowEditing = false });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quant", Width = 90, AllowEditing = false, Format = "N4" });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoUnit", HeaderText = "Preço", Width = 90, AllowEditing = false, Format = "N4" });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
        GridPedidos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "TaxaEntrega", HeaderText = "Taxa Entrega", Width = 90, AllowEditing = false, Format = "N2" });

        // Últimas vendas do produto ao cliente
        GridUltimasVendas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Data", HeaderText = "Data", Width = 90, AllowEditing = false });
        GridUltimasVendas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Preco", HeaderText = "Preço", Width = 90, AllowEditing = false });
        GridUltimasVendas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CPG", HeaderText = "Condição", Width = 120, AllowEditing = false });

        // Estoque por filial e por centro de custo
        GridEstoqueFilial.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodFilial", HeaderText = "Filial", Width = 60, AllowEditing = false });
        GridEstoqueFilial.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FilialNome", HeaderText = "Nome", Width = 150, AllowEditing = false });
        GridEstoqueFilial.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Saldo", HeaderText = "Saldo", Width = 90, AllowEditing = false, Format = "N4" });
        GridEstoqueFilial.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Disponivel", HeaderText = "Disponível", Width = 90, AllowEditing = false, Format = "N4" });
        GridEstoqueFilial.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Reserva", HeaderText = "Reservado", Width = 90, AllowEditing = false, Format = "N4" });
        GridEstoqueFilial.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Endereco", HeaderText = "Endereço", Width = 100, AllowEditing = false });
        GridEstoqueFilial.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "EnderecoDeposito", HeaderText = "Depósito", Width = 100, AllowEditing = false });
        GridEstoqueCCusto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCCusto", HeaderText = "C Custo", Width = 80, AllowEditing = false });
        GridEstoqueCCusto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CCustoNome", HeaderText = "Nome", Width = 200, AllowEditing = false });
        GridEstoqueCCusto.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Saldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4" });

        // Similares e tabelas de preços do produto
        GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodSimilar", HeaderText = "Similar", Width = 100, AllowEditing = false });
        GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NomeSimilar", HeaderText = "Nome", Width = 250, AllowEditing = false });
        GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Marca", HeaderText = "Marca", Width = 100, AllowEditing = false });
        GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Preco", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
        GridSimilares.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Saldo", HeaderText = "Saldo", Width = 100, AllowEditing = false, Format = "N4" });
        GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Id", HeaderText = "Tabela", Width = 90, AllowEditing = false });
        GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 170, AllowEditing = false });
        GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Preco", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
        GridTabelasPrecos.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PrecoMinimo", HeaderText = "Mínimo", Width = 100, AllowEditing = false, Format = "N4" });

        // Componentes do kit
        GrKit.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodComponente", HeaderText = "Componente", Width = 100, AllowEditing = false });
        GrKit.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NomeComponente", HeaderText = "Nome", Width = 250, AllowEditing = false });
        GrKit.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 50, AllowEditing = false });
        GrKit.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quant", Width = 90, AllowEditing = false, Format = "N4" });
        // In the kit grid, CustoMedio and Saldo are filled by BtPesquisarKits_Click with the
        // component's table price and available stock.
        GrKit.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "CustoMedio", HeaderText = "Preço", Width = 90, AllowEditing = false, Format = "N4" });
        GrKit.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N4" });
        GrKit.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Saldo", HeaderText = "Saldo", Width = 90, AllowEditing = false, Format = "N4" });
    }
}
