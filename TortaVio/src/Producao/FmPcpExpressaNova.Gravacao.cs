/*
 * Handles the save action of an express production screen. It checks the order, the item, the
 * inputs and the chosen combos, then builds up to three internal notes in lNotas: an entry note
 * for the produced product (index 0), an exit note for the consumed inputs (index 1) and, only
 * when there are returns, an entry note for returned inputs (index 2). The entry item's cost is
 * then recomputed as the input total minus the return total. After that, MVDAL.Incluir and
 * MVDAL.Linkar persist and link the notes. The order can then be updated, and reservations, OS
 * conclusion and operator links follow. The method reads the form fields insumos, retornos,
 * operadores and loteOS, and resets the three lists when it succeeds.
 */
using System;
using System.Collections.Generic;
using Syncfusion.WinForms.DataGrid.Events;
using System.Windows.Forms;
using System.Drawing.Printing;
using Modelo;
using Modelo.Cadastro;

namespace TortaVio.Producao
{
    public partial class FmPcpExpressaNova : Form
    {

        /// <summary>
        /// Validation failures, lot quantity mismatches and cost guards all return before
        /// MVDAL.Incluir is called, so nothing is written in those cases. Later steps run only
        /// after the notes are persisted.
        /// </summary>
        private void CmGravacao_Click(object sender, EventArgs e)
        {
            // Msg collects the text returned by each DAL check; an empty string means every check
            // passed. Results are appended rather than tested one by one, so all problems are
            // shown together in a single message box.
            string Msg = "";
            // ConsistirNum returns "" for valid input. The order number must be numeric in
            // 0..9999999, and 0 skips every order check and every order update below.
            if (Modelo._Util.Util.ConsistirNum(CmPedido.Text, 0, 0, 9999999) != "")
            {
                CmErro.SetError(this.CmPedido, "Número de pedido Inválido.");
                BtSair.Focus();
                return;
            }
            // The item number is range-checked even when the order is 0, although it is only
            // parsed and used inside the order branches.
            if (Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 0, 9999999) != "")
            {
                CmErro.SetError(this.CmItem, "Número de item Inválido.");
                BtSair.Focus();
                return;
            }
            // pedido stays in scope after the checks because its TipoPedido, Status, Posicao and
            // Itens are reused for the appointment record written after the notes are saved.
            Pedido pedido = new Pedido();
            int idPedido = int.Parse(CmPedido.Text);
            if (idPedido > 0)
            {
                pedido.Id = idPedido;
                // The order is read by Id, filial and Fato "SAI". The message from Ler is appended
                // to Msg and is only shown at the combined check further down.
                pedido.Filial.Codigo = CbFilial.SelectedValue?.ToString() ?? "";
                pedido.Fato = "SAI";
                Msg = Msg + Persistencia.Cadastro.PedidoDAL.Ler(pedido);
                // Production is only allowed against an order whose Status is "A".
                if (pedido.Status != "A")
                {
                    CmErro.SetError(this.CmItem, "O pedido não esta aberto.");
                    return;
                }
                // ExisteNroItem is a first filter. The loop below also requires that the matching
                // item carries the same product code as the form, compared after trimming.
                if (!ExisteNroItem(pedido, CmItem.Text))
                {
                    CmErro.SetError(this.CmItem, "Número de item Inválido.");
                    return;
                }
                // st becomes true when an item with this number has the right product. A matching
                // item with a different product returns immediately.
                bool st = false;
                int nroItem = int.Parse(CmItem.Text);
                foreach (PedidoItem it in pedido.Itens)
                {
                    if (it.Item == nroItem)
                    {
                        if (it.Produto.Codigo.Trim() != CmCodigoProduto.Text.Trim())
                        {
                            CmErro.SetError(this.CmItem, "Item não é do mesmo produto.");
                            return;
                        }
                        st = true;
                    }
                }
                if (!st)
                {
                    CmErro.SetError(this.CmItem, "Item não existe no pedido.");
                    return;
                }
            }
            // At least one input must be listed; the retornos list may be empty.
            if (insumos.Count < 1)
            {
                CmErro.SetError(this.BtBuscarInsumos, "Nenhum insumo foi lançado.");
                BtSair.Focus();
                return;
            }
            // The index positions in lNotas are relied on later. Index 0 is the entry note, 1 is
            // the exit note and 2 is the optional returns note; the cost recalculation and the Seq
            // values in the confirmation message read them by position.
            List<MV> lNotas = new List<MV>();
            try
            {
                Modelo.Cadastro.MV mve = new MV();
                Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
                produto.Codigo = CmCodigoProduto.Text.Trim();
                Msg = Msg + Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                Msg = Msg + Persistencia.Cadastro.ProdutoDAL.AgregarSaldos(produto);
                // Both quantity texts are checked here before decimal.Parse is used on the
                // produced quantity further down.
                Msg = Msg + Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
                Msg = Msg + Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQuantProduzida.Text);

                // vrMercadoria first sums CustoPrevisto of every input, including those with zero
                // planned consumption. This gives a provisional value for the entry note; it is
                // reset and rebuilt from the exit items later.
                decimal vrMercadoria = 0;
                for (int n = 0; n < insumos.Count; n++)
                {
                    Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirProduto(insumos[n].Produto.Codigo, CbFilial.SelectedValue?.ToString());
                    Msg = Msg + Persistencia.Cadastro.ProdutoDAL.AgregarSaldos(insumos[n].Produto);
                    string CodFilial = CbFilial.SelectedValue?.ToString() ?? "";
                    // The return value of GetCustoFilial is not used; the running total comes from
                    // CustoPrevisto.
                    Persistencia.Cadastro.ProdutoDAL.GetCustoFilial(insumos[n].Produto, CodFilial);
                    vrMercadoria += insumos[n].CustoPrevisto;
                }
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirCCusto(CmCCustoBaixa.SelectedValue?.ToString());
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirCCusto(CmCCustoEntrada.SelectedValue?.ToString());
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirNatureza(CmNaturezaBaixa.SelectedValue?.ToString());
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirNatureza(CmNaturezaEntrada.SelectedValue?.ToString());
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirOperacao("SIN", CmOperacaoBaixa.SelectedValue?.ToString());
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirOperacao("EIN", CmOperacaoEntrada.SelectedValue?.ToString());
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirCFOP("SIN", CmCFOPBaixa.SelectedValue?.ToString(), "N");
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirCFOP("EIN", CmCFOPEntrada.SelectedValue?.ToString(), "N");
                Msg = Msg + Persistencia.Cadastro.MVDAL.ConsistirObservacao(CmObservacao.Text.Trim());
                // All the checks above are reported together, and the save stops before any note
                // is built.
                if (Msg != "")
                {
                    System.Windows.Forms.MessageBox.Show(this.Name + " - Erro na gravação\n " + Msg, "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                // ENTRADA INTERNA: NOTA PRODUÇÃO
                MV mvEntrada = mve;
                mvEntrada.Fato = "EIN";
                // The date is taken from CmData.Value with the time part dropped. The same date is
                // used for emission and entry/exit on all three notes.
                mvEntrada.DataEmissao = DateTime.Parse(CmData.Value.ToString()).Date;
                mvEntrada.DataEntSai = DateTime.Parse(CmData.Value.ToString()).Date;
                mvEntrada.Filial.Codigo = CbFilial.SelectedValue?.ToString();
                Persistencia.Cadastro.FilialDAL.Ler(mvEntrada.Filial);
                mvEntrada.Serie.Codigo = CmSerieEntrada.SelectedValue?.ToString();
                Persistencia.Cadastro.SerieNotaDAL.Ler(mvEntrada.Serie);
                mvEntrada.EspecieNota = "NFE";
                // Filial and Serie are filled and read on the note before GetProximoNumero is
                // called on it.
                Persistencia.Cadastro.MVDAL.GetProximoNumero(mvEntrada);
                mvEntrada.Operacao.Id = CmOperacaoEntrada.SelectedValue?.ToString();
                Persistencia.Cadastro.OperacaoDAL.Ler(mvEntrada.Operacao);
                // This value is provisional. It is overwritten from the item value a few lines
                // below and again by the final net cost recalculation.
                mvEntrada.Valor = vrMercadoria;
                mvEntrada.Tic = "IN";
                // cc is kept after this block because the returns note reuses it as its Agente.
                CCusto cc = new CCusto();
                cc.Codigo = CmCCustoEntrada.SelectedValue?.ToString();
                Persistencia.Cadastro.CCustoDAL.Ler(cc);
                mvEntrada.Agente = new Agente(cc);
                mvEntrada.CodCCusto = CmCCustoEntrada.SelectedValue?.ToString() ?? "";
                mvEntrada.SeqFase = 0;
                mvEntrada.TipoProducao = "OS";
                mvEntrada.Natureza.Id = CmNaturezaEntrada.SelectedValue?.ToString();
                Persistencia.Cadastro.NaturezaDAL.Ler(mvEntrada.Natureza);
                mvEntrada.Observacao = "Produção expressa - " + CmObservacao.Text.Trim();
                mvEntrada.IdPedido = idPedido;

                // The produced-product item reuses the produto object read during validation and
                // reads it again by code.
                MVItem mvI = new MVItem();
                mvI.Produto = produto;
                mvI.Produto.Codigo = CmCodigoProduto.Text.Trim();
                Persistencia.Cadastro.ProdutoDAL.Ler(mvI.Produto);
                mvI.CodSecundario = CmCodigoProduto.Text.Trim();
                mvI.Nome = produto.Nome;
                mvI.Unidade = produto.Unidade;
                mvI.Proporcao = produto.Secundario.Proporcao;
                // The quantity comes from the produced field, not the planned one, and is
                // truncated to 8 decimals.
                mvI.Quantidade = Modelo._Util.Util.Truncar(decimal.Parse(CmQuantProduzida.Text), 8);
                // QuantidadeReal is Quantidade times the secondary proportion. For example, 10
                // produced with Proporcao 12 gives 120, which is the figure used for weights and
                // reservations.
                mvI.QuantidadeReal = Modelo._Util.Util.Truncar(mvI.Quantidade * produto.Secundario.Proporcao, 8);
                // This is a provisional unit value. For example, inputs of 250.00 over 10 units
                // give 25.00000000; it is replaced later by (inputs minus returns) divided by
                // Quantidade. A zero Quantidade throws DivideByZeroException, which ends in the
                // catch block.
                mvI.VrUnit = Modelo._Util.Util.Truncar(vrMercadoria / mvI.Quantidade, 8);
                // The item value is cut to 2 decimals, so 25.00000000 × 10 gives 250.00. The note
                // header then copies it.
                mvI.Valor = Modelo._Util.Util.Truncar(mvI.VrUnit * mvI.Quantidade, 2);
                mvEntrada.Valor = mvI.Valor;
                mvEntrada.VrMercadoria = mvI.Valor;
                // Weight and volume use QuantidadeReal and are cut to 4 decimals.
                mvI.PesoLiquido = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.Peso, 4);
                mvI.PesoBruto = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.PesoBruto, 4);
                mvI.Volume = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.Volume, 4);
                mvI.CFOP.Codigo = CmCFOPEntrada.SelectedValue?.ToString() ?? "";
                Persistencia.Cadastro.CFOPDAL.Ler(mvI.CFOP);
                // On this internal entry every cost and price field equals the unit value; the
                // final recalculation updates only some of them.
                mvI.CustoVenda = mvI.VrUnit;
                mvI.Custo = mvI.VrUnit;
                mvI.PrecoUnitTabela = mvI.VrUnit;
                mvI.PrecoUnitTabelaMin = mvI.VrUnit;
                mvI.PrecoUnitTabelaMax = mvI.VrUnit;
                mvI.VrUnitCalc = mvI.VrUnit;
                // Lot-controlled products ("S") need lots whose quantities add up exactly to
                // Quantidade.
                if (mvI.Produto.Lote == "S")
                {
                    // When loteOS is set, one lot is preloaded with QuantidadeReal before the
                    // dialog opens.
                    if (loteOS != "")
                    {
                        Modelo.Cadastro.MVLote lote = new MVLote();
                        lote.CodLote = loteOS;
                        lote.Quantidade = mvI.QuantidadeReal;
                        mvI.Lotes.Add(lote);
                    }
                    // Chamar a tela exLotesEntrada com a quantidade da NFI
                    Movimentacao.FmMVLotesEntrada f = new Movimentacao.FmMVLotesEntrada(mvEntrada, mvI);
                    f.ShowDialog();
                    decimal qL = 0;
                    foreach (MVLote l in mvI.Lotes)
                    {
                        qL += l.Quantidade;
                    }
                    // A mismatch aborts the whole save; no note has been written yet.
                    if (mvI.Quantidade != qL)
                    {
                        System.Windows.Forms.MessageBox.Show(this.Name + " - Quantidade do produto diferente da soma das quantidades por lote\n " + Msg, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        BtSair.Focus();
                        return;
                    }
                }
                // The entry note becomes lNotas[0].
                mvEntrada.Itens.Add(mvI);
                lNotas.Add(mvEntrada);

                // SAIDA INTERNA : NOTA DE INSUMOS SELECIONADOS

                MV mve1 = new Modelo.Cadastro.MV();
                // The exit note is a separate object built with the exit (baixa) combos.
                MV mvSaidaInsumos = mve1;
                mvSaidaInsumos.Fato = "SIN";
                mvSaidaInsumos.DataEmissao = DateTime.Parse(CmData.Value.ToString()).Date;
                mvSaidaInsumos.DataEntSai = DateTime.Parse(CmData.Value.ToString()).Date;
                mvSaidaInsumos.Filial.Codigo = CbFilial.SelectedValue?.ToString() ?? "";
                Persistencia.Cadastro.FilialDAL.Ler(mvSaidaInsumos.Filial);
                mvSaidaInsumos.Serie.Codigo = CmSerieBaixa.SelectedValue?.ToString();
                Persistencia.Cadastro.SerieNotaDAL.Ler(mvSaidaInsumos.Serie);
                mvSaidaInsumos.EspecieNota = "NFE";
                Persistencia.Cadastro.MVDAL.GetProximoNumero(mvSaidaInsumos);
                mvSaidaInsumos.Operacao.Id = CmOperacaoBaixa.SelectedValue?.ToString();
                Persistencia.Cadastro.OperacaoDAL.Ler(mvSaidaInsumos.Operacao);
                mvSaidaInsumos.Valor = vrMercadoria;
                mvSaidaInsumos.Tic = "IN";
                CCusto cc1 = new Modelo.Cadastro.CCusto();
                cc1.Codigo = CmCCustoBaixa.SelectedValue?.ToString();
                Persistencia.Cadastro.CCustoDAL.Ler(cc1);
                mvSaidaInsumos.Agente = new Agente(cc1);
                mvSaidaInsumos.CodCCusto = CmCCustoBaixa.SelectedValue?.ToString();
                mvSaidaInsumos.SeqFase = 0;
                mvSaidaInsumos.TipoProducao = "OS";
                mvSaidaInsumos.Natureza.Id = CmNaturezaBaixa.SelectedValue?.ToString();
                Persistencia.Cadastro.NaturezaDAL.Ler(mvSaidaInsumos.Natureza);
                mvSaidaInsumos.Observacao = "Produção expressa - " + CmObservacao.Text.Trim();

                // vrMercadoria is reset here and rebuilt as the sum of exit item values. That sum
                // is used for the returns comparison and for the final entry cost.
                vrMercadoria = 0;
                mvSaidaInsumos.Itens.Clear();
                for (int n = 0; n < insumos.Count; n++)
                {
                    // Inputs with zero or negative planned consumption get no exit item, although
                    // they were counted in the provisional total.
                    if (insumos[n].QuantidadeConsumidaPrevista <= 0) continue;
                    mvI = new MVItem();
                    // A fresh Produto is read per item, so each note item holds its own product
                    // with aggregated balances.
                    produto = new Modelo.Cadastro.Produto();
                    produto.Codigo = insumos[n].Produto.Codigo;
                    Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                    Persistencia.Cadastro.ProdutoDAL.AgregarSaldos(produto);
                    mvI.Produto = produto;
                    mvI.CodSecundario = produto.Codigo;
                    mvI.Nome = produto.Nome;
                    mvI.Unidade = produto.Unidade;
                    mvI.Proporcao = produto.Secundario.Proporcao;
                    mvI.Quantidade = insumos[n].QuantidadeConsumidaPrevista;
                    mvI.QuantidadeReal = Modelo._Util.Util.Truncar(mvI.Quantidade * produto.Secundario.Proporcao, 8);
                    // The unit value divides CustoPrevisto by QuantidadeReal, while Valor
                    // multiplies by Quantidade. For example, CustoPrevisto 60, Quantidade 2 and
                    // Proporcao 1 give VrUnit 30 and Valor 60.00.
                    mvI.VrUnit = Modelo._Util.Util.Truncar(insumos[n].CustoPrevisto / mvI.QuantidadeReal, 8);
                    mvI.Valor = Modelo._Util.Util.Truncar(mvI.VrUnit * mvI.Quantidade, 2);
                    vrMercadoria += mvI.Valor;
                    mvI.PesoLiquido = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.Peso, 4);
                    mvI.PesoBruto = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.PesoBruto, 4);
                    mvI.Volume = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.Volume, 4);
                    mvI.CFOP.Codigo = CmCFOPBaixa.SelectedValue?.ToString();
                    mvI.Texto = insumos[n].Texto.Trim();
                    Persistencia.Cadastro.CFOPDAL.Ler(mvI.CFOP);
                    // i points to the ProdutosFiliais entry of the selected filial. The last match
                    // wins, and index 0 is used when no code matches.
                    int i = 0;
                    string CodFilial = CbFilial.SelectedValue?.ToString() ?? "";
                    for (int j = 0; j < produto.ProdutosFiliais.Count; j++)
                    {
                        if (CodFilial.Trim() == produto.ProdutosFiliais[j].CodFilial.Trim())
                        {
                            i = j;
                        }
                    }
                    // The sale price and average cost come from the filial record rather than from
                    // the unit value.
                    mvI.CustoVenda = produto.ProdutosFiliais[i].CustoVenda;
                    mvI.Custo = produto.ProdutosFiliais[i].CustoMedio;
                    mvI.CustoMedioAnterior = produto.ProdutosFiliais[i].CustoMedio;
                    mvI.CustoMedioAtual = produto.ProdutosFiliais[i].CustoMedio;
                    mvI.PrecoUnitTabela = mvI.VrUnit;
                    mvI.PrecoUnitTabelaMin = mvI.VrUnit;
                    mvI.PrecoUnitTabelaMax = mvI.VrUnit;


                    // Lot-controlled inputs open the exit lot dialog, with the same rule that the
                    // lot sum must equal Quantidade.
                    if (mvI.Produto.Lote == "S")
                    {
                        // Chamar a tela de seleção de lotes para os insumos
                        Movimentacao.FmMVLotesSaida f = new Movimentacao.FmMVLotesSaida(mvSaidaInsumos, mvI);
                        f.ShowDialog();
                        decimal qL = 0;
                        foreach (MVLote l in mvI.Lotes)
                        {
                            qL += l.Quantidade;
                        }
                        if (mvI.Quantidade != qL)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "Quantidade do item " + produto.Codigo.Trim() + " diferente da soma das quantidades por lote\n " + Msg,
                                "Falha",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            BtSair.Focus();
                            return;
                        }
                    }
                    mvSaidaInsumos.Itens.Add(mvI);
                }
                // The exit total is cut to 4 decimals before it is set on the header.
                vrMercadoria = Modelo._Util.Util.Truncar(vrMercadoria, 4);
                mvSaidaInsumos.Valor = vrMercadoria;
                mvSaidaInsumos.VrMercadoria = vrMercadoria;
                // VerificaSaldo checks the exit note, and any text it returns aborts the save
                // before the exit note is added.
                Msg = Msg + Persistencia.Cadastro.MVDAL.VerificaSaldo(mvSaidaInsumos);
                if (Msg != "")
                {
                    System.Windows.Forms.MessageBox.Show(this.Name + " - Erro na gravação\n " + Msg, "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                // The exit note becomes lNotas[1].
                lNotas.Add(mvSaidaInsumos);

                // ENTRADA INTERNA: NOTA DE RETORNO DE INSUMOS
                MV mvRetorno = new MV();
                mvRetorno.Fato = "EIN";
                mvRetorno.DataEmissao = DateTime.Parse(CmData.Value.ToString()).Date;
                mvRetorno.DataEntSai = DateTime.Parse(CmData.Value.ToString()).Date;
                mvRetorno.Filial.Codigo = CbFilial.SelectedValue?.ToString() ?? "";
                Persistencia.Cadastro.FilialDAL.Ler(mvRetorno.Filial);
                mvRetorno.Serie.Codigo = CmSerieEntrada.SelectedValue?.ToString();
                Persistencia.Cadastro.SerieNotaDAL.Ler(mvRetorno.Serie);
                mvRetorno.EspecieNota = "NFE";
                Persistencia.Cadastro.MVDAL.GetProximoNumero(mvRetorno);
                mvRetorno.Operacao.Id = CmOperacaoEntrada.SelectedValue?.ToString();
                Persistencia.Cadastro.OperacaoDAL.Ler(mvRetorno.Operacao);
                // This value is provisional; it is replaced by the truncated return total after
                // the loop.
                mvRetorno.Valor = vrMercadoria;
                mvRetorno.Tic = "IN";
                mvRetorno.Agente = new Agente(cc);
                mvRetorno.CodCCusto = CmCCustoEntrada.SelectedValue?.ToString();
                mvRetorno.SeqFase = 0;
                mvRetorno.TipoProducao = "OS";
                mvRetorno.Natureza.Id = CmNaturezaEntrada.SelectedValue?.ToString();
                Persistencia.Cadastro.NaturezaDAL.Ler(mvRetorno.Natureza);
                mvRetorno.Observacao = "Produção expressa - retornos - " + CmObservacao.Text.Trim();

                decimal valorRetorno = 0;
                mvRetorno.Itens.Clear();
                // Returns are processed exactly like inputs, except that the CFOP comes from the
                // entry combo and the total goes to valorRetorno.
                for (int n = 0; n < retornos.Count; n++)
                {
                    if (retornos[n].QuantidadeConsumidaPrevista <= 0) continue;
                    mvI = new MVItem();
                    produto = new Modelo.Cadastro.Produto();
                    produto.Codigo = retornos[n].Produto.Codigo;
                    Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                    Persistencia.Cadastro.ProdutoDAL.AgregarSaldos(produto);
                    mvI.Produto = produto;
                    mvI.CodSecundario = produto.Codigo;
                    mvI.Nome = produto.Nome;
                    mvI.Unidade = produto.Unidade;
                    mvI.Proporcao = produto.Secundario.Proporcao;
                    mvI.Quantidade = retornos[n].QuantidadeConsumidaPrevista;
                    mvI.QuantidadeReal = Modelo._Util.Util.Truncar(mvI.Quantidade * produto.Secundario.Proporcao, 8);
                    mvI.VrUnit = Modelo._Util.Util.Truncar(retornos[n].CustoPrevisto / mvI.QuantidadeReal, 8);
                    mvI.Valor = Modelo._Util.Util.Truncar(mvI.VrUnit * mvI.Quantidade, 2);
                    valorRetorno += mvI.Valor;
                    mvI.PesoLiquido = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.Peso, 4);
                    mvI.PesoBruto = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.PesoBruto, 4);
                    mvI.Volume = Modelo._Util.Util.Truncar(mvI.QuantidadeReal * produto.Volume, 4);
                    mvI.CFOP.Codigo = CmCFOPEntrada.SelectedValue?.ToString();
                    mvI.Texto = retornos[n].Texto.Trim();
                    Persistencia.Cadastro.CFOPDAL.Ler(mvI.CFOP);
                    int i = 0;
                    string CodFilial = CbFilial.SelectedValue?.ToString() ?? "";
                    for (int j = 0; j < produto.ProdutosFiliais.Count; j++)
                    {
                        if (CodFilial.Trim() == produto.ProdutosFiliais[j].CodFilial.Trim())
                        {
                            i = j;
                        }
                    }
                    mvI.CustoVenda = produto.ProdutosFiliais[i].CustoVenda;
                    mvI.Custo = produto.ProdutosFiliais[i].CustoMedio;
                    mvI.CustoMedioAnterior = produto.ProdutosFiliais[i].CustoMedio;
                    mvI.CustoMedioAtual = produto.ProdutosFiliais[i].CustoMedio;
                    mvI.PrecoUnitTabela = mvI.VrUnit;
                    mvI.PrecoUnitTabelaMin = mvI.VrUnit;
                    mvI.PrecoUnitTabelaMax = mvI.VrUnit;


                    // Lot-controlled returns also use the exit lot dialog, passing the returns
                    // note.
                    if (mvI.Produto.Lote == "S")
                    {
                        // Chamar a tela de seleção de lotes para os retornos
                        Movimentacao.FmMVLotesSaida f = new Movimentacao.FmMVLotesSaida(mvRetorno, mvI);
                        f.ShowDialog();
                        decimal qL = 0;
                        foreach (MVLote l in mvI.Lotes)
                        {
                            qL += l.Quantidade;
                        }
                        if (mvI.Quantidade != qL)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "Quantidade do item " + produto.Codigo.Trim() + " diferente da soma das quantidades por lote\n " + Msg,
                                "Falha",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            BtSair.Focus();
                            return;
                        }
                    }
                    mvRetorno.Itens.Add(mvI);
                }
                valorRetorno = Modelo._Util.Util.Truncar(valorRetorno, 4);
                mvRetorno.Valor = valorRetorno;
                mvRetorno.VrMercadoria = valorRetorno;
                // The returns note is added only when it has items, so lNotas holds either 2 or 3
                // notes.
                if (mvRetorno.Itens.Count > 0)
                {
                    lNotas.Add(mvRetorno);
                }
                // The net cost must be positive. Inputs of 100 with returns of 100 abort here,
                // before anything is saved.
                if (vrMercadoria <= valorRetorno)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "O custo dos insumos está menor ou igual ao custo dos retornos. \n\nCusto dos Insumos: " + vrMercadoria.ToString() + "\nCusto dos Retornos: " + valorRetorno.ToString(),
                        "Alerta",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                //  Recalcular o custo e valor do item da nota de entrada para ser igual ao custo previsto dos insumos 
                //  descontado o custo dos retornos
                lNotas[0].Itens[0].VrUnit = Modelo._Util.Util.Truncar((vrMercadoria - valorRetorno) / lNotas[0].Itens[0].Quantidade, 8);
                lNotas[0].Itens[0].CustoVenda = Modelo._Util.Util.Truncar((vrMercadoria - valorRetorno) / lNotas[0].Itens[0].Quantidade, 8);
                // Example: inputs 300 and returns 50 over Quantidade 10 give VrUnit 25.00000000
                // and Valor 250.00.
                lNotas[0].Itens[0].Valor = Modelo._Util.Util.Truncar(lNotas[0].Itens[0].VrUnit * lNotas[0].Itens[0].Quantidade, 2);
                // Custo receives the whole net amount (250 in the example above), while VrUnit and
                // CustoVenda hold per-unit values.
                lNotas[0].Itens[0].Custo = vrMercadoria - valorRetorno;
                lNotas[0].Itens[0].PrecoUnitTabela = lNotas[0].Itens[0].VrUnit;
                lNotas[0].Itens[0].PrecoUnitTabelaMin = lNotas[0].Itens[0].VrUnit;
                lNotas[0].Itens[0].PrecoUnitTabelaMax = lNotas[0].Itens[0].VrUnit;
                // The entry note header follows its single item.
                lNotas[0].Valor = lNotas[0].Itens[0].Valor;
                lNotas[0].VrMercadoria = lNotas[0].Itens[0].Valor;
                // All notes go to Incluir in one call, and its message replaces Msg.
                Msg = Persistencia.Cadastro.MVDAL.Incluir(lNotas);
                if (Msg != "")
                {
                    System.Windows.Forms.MessageBox.Show(this.Name + " - Erro na gravação das notas\n " + Msg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                // The Seq values are read after Incluir for the confirmation message; e3 stays "0"
                // when there is no returns note.
                string e1 = lNotas[0].Seq.ToString();
                string e2 = lNotas[1].Seq.ToString();
                string e3 = 0.ToString();
                if (mvRetorno.Itens.Count > 0)
                {
                    e3 = lNotas[2].Seq.ToString();
                }
                // Linkar runs only after a successful Incluir, and the link step's message decides
                // whether the order is updated.
                Msg = Persistencia.Cadastro.MVDAL.Linkar(lNotas);
                // A non-empty RetAlteraPedido means an item was promoted. It triggers the order
                // re-read and update, and is appended to the final message.
                string RetAlteraPedido = "";
                if (Msg == "")
                {
                    // The appointment and the promotion happen only when the production is tied to
                    // an order.
                    if (idPedido != 0)
                    {
                        // The appointment copies type, status and position from the order read
                        // during validation and records event "EX".
                        PedidoApontamento lancamento = new PedidoApontamento();
                        lancamento.Numero = 0;
                        lancamento.NumeroPedido = idPedido;
                        lancamento.Data = DateTime.Parse(CmData.Value.ToString());
                        lancamento.CodResponsavel = Modelo.Cadastro.Comum.CodUsuario;
                        lancamento.Tipo = pedido.TipoPedido;
                        lancamento.Status = pedido.Status;
                        lancamento.Evento = "EX";
                        lancamento.Posicao = pedido.Posicao.Id;
                        lancamento.Observacao = "Produção expressa. " + CmObservacao.Text.Trim();
                        Persistencia.Cadastro.PedidoDAL.GravarApontamentos(lancamento);
                        int nroItem = int.Parse(CmItem.Text);
                        foreach (PedidoItem it in pedido.Itens)
                        {
                            if (it.Item == nroItem)
                            {
                                // Only items of Tipo "B" whose requested quantity is covered are
                                // promoted with "P". For example, QPedida 5 with 5 produced is
                                // promoted, and with 4 produced it is not.
                                if (it.Tipo == "B")
                                {
                                    decimal quantProduzir = decimal.Parse(CmQuantProduzida.Text);
                                    if (it.QPedida <= quantProduzir)
                                    {
                                        Persistencia.Cadastro.PedidoDAL.Promover(idPedido, it.Seq, "P", nroItem);
                                        RetAlteraPedido = "Item " + nroItem.ToString() + " do pedido promovido para normal: " + it.CodAlternativo.Trim() + " " + it.Nome.Trim();
                                    }
                                }
                            }
                        }
                        // After a promotion the order is read again and then passed to Alterar,
                        // but only when that read returns no message.
                        if (RetAlteraPedido != "")
                        {
                            pedido.Id = idPedido;
                            Msg = Persistencia.Cadastro.PedidoDAL.Ler(pedido);
                            if (Msg == "")
                            {
                                Persistencia.Cadastro.PedidoDAL.Alterar(pedido);
                            }
                        }



                    }
                }
                // At this point Msg holds the message from Linkar or from the order re-read. The
                // notes are already saved, so returning here skips only the reservations, OS
                // conclusion, operator links and form reset.
                if (Msg != "")
                {
                    System.Windows.Forms.MessageBox.Show(this.Name + " - Erro na gravação das notas\n " + Msg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                // Criar a reserva dos itens da nota de entrada, se os dias de reserva estiverem preenchidos.
                if (Modelo._Util.Util.ConsistirNum(TbDiasReserva.Text, 0) != "")
                {
                    TbDiasReserva.Text = 0.ToString();
                }
                int dias = int.Parse(TbDiasReserva.Text);
                // One reservation is created per entry item, expiring dias days after today's
                // date. For example, dias 3 gives an expiry three days from today.
                if (dias > 0)
                {
                    foreach (MVItem item in mvEntrada.Itens)
                    {
                        ProdutoReserva pRes = new ProdutoReserva();
                        pRes.CodProduto = item.Produto.Codigo;
                        pRes.CodClifor = "";
                        pRes.DataExpiracao = DateTime.Now.AddDays(dias).Date;
                        // The reserved quantity is QuantidadeReal, meaning the produced quantity
                        // times the proportion.
                        pRes.Quantidade = item.QuantidadeReal;
                        pRes.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
                        pRes.Observacao = "Entrada - " + mvEntrada.Operacao.Nome + " Id Nota: " + mvEntrada.Seq.ToString();
                        pRes.DataReserva = DateTime.Now.Date;
                        pRes.CodCCusto = mvEntrada.CodCCusto;
                        Persistencia.Cadastro.ProdutoReservaDAL.Incluir(pRes);
                    }
                }
                // Concluir geral no PcpOS a OS criada
                if (CmOrigemOS.Checked)
                {
                    if (Modelo._Util.Util.ConsistirNum(CmOS.Text, 0) == "")
                    {
                        Modelo.Producao.PcpOS pOS = new Modelo.Producao.PcpOS();
                        pOS.Id = int.Parse(CmOS.Text);
                        Msg = Persistencia.Producao.PcpOSDAL.Ler(pOS);
                        if (Msg == "")
                        {
                            Msg = Persistencia.Producao.PcpOSDAL.ConcluirGeral(pOS);
                        }
                    }
                }
                // Se for definido operador(es) para apontamento de OS
                foreach (Modelo.Producao.PcpOperador operador in operadores)
                {
                    Persistencia.Producao.PcpOperadorDAL.Vincular(operador.Id, mvEntrada.Seq);  //  Vincular o operador a nota de entrada da produção
                }

                // FIM
                System.Windows.Forms.MessageBox.Show(
                    "Atualizado. \n\nId da Nota de Entrada Interna:  " + e1 + "\nId da Nota de Saída Interna: " + e2 + "\nId da Nota de Entrada Interna de Retorno:  " + e3 + "\n" + RetAlteraPedido,
                    "Confirmação",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // The lists are replaced by new empty ones and the grids are rebound, so the next
                // save starts with no inputs, returns or operators. The other form fields keep
                // their values.
                insumos = new List<Modelo.Producao.PcpOSInsumo>();
                retornos = new List<Modelo.Producao.PcpOSInsumo>();
                GridInsumos.DataSource = insumos;
                GridRetornos.DataSource = retornos;
                operadores = new List<Modelo.Producao.PcpOperador>();
                BtSair.Focus();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this.Name + "   -   Falha na gravação. \n " + ex.Message + "\n" + ex.StackTrace, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
                return;
            }
        }
    }

}
