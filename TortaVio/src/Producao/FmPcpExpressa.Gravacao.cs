/*
 * Records an express production run as stock notes, driven by the form's record button. The
 * handler first checks the order and item fields and requires at least one launched input. It then
 * builds a list of notes in a fixed order: an entry note for the produced item at index 0, an exit
 * note that consumes the inputs at index 1, and an optional return entry note at index 2. Later
 * code depends on these positions when it re-prices the produced item and reads the note ids. The
 * notes are saved with MVDAL.Incluir and linked with MVDAL.Linkar, and only then does the handler
 * update the order, reservations, service order and operators. It reads and finally resets the
 * form fields insumos, retornos, operadores and loteOS.
 */
using Modelo.Cadastro;
using Modelo.Fiscal;
using Modelo.Producao;
using Modelo._Util;
using Persistencia._Util;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using Persistencia.Producao;
using Relatorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortaVio.Movimentacao;

namespace TortaVio.Producao
{
    public partial class FmPcpExpressa : Form
    {

        /// <summary>
        /// Each validation failure marks a control or shows a message and returns before anything
        /// is saved, because nothing is written until MVDAL.Incluir runs near the end. The later
        /// steps run one after another on the same local notes, so they must stay in this order.
        /// </summary>
        private void CmGravacao_Click(object sender, EventArgs e)
        {
            string msgErro = "";
            // ConsistirNum returns an empty string when the text is a number from 0 to 9999999.
            // This check is what keeps the int.Parse of CmPedido below from throwing on bad input.
            if (Util.ConsistirNum(CmPedido.Text, 0, 0, 9999999) != "")
            {
                CmErro.SetError(CmPedido, "Número de pedido Inválido.");
                BtSair.Focus();
                return;
            }
            if (Util.ConsistirNum(CmItem.Text, 0, 0, 9999999) != "")
            {
                CmErro.SetError(CmItem, "Número de item Inválido.");
                BtSair.Focus();
                return;
            }
            // The Pedido object is created even when no order is given. It is filled only when the
            // number is positive, and the order update near the end reads it only when the number
            // is not zero.
            Pedido pedido = new Pedido();
            Int32 nroPedido = int.Parse(CmPedido.Text);
            // An order number of 0 means the run is not tied to an order, so the status and item
            // checks are skipped.
            if (nroPedido > 0)
            {
                pedido.Id = nroPedido;
                pedido.Filial.Codigo = CbFilial.SelectedValue?.ToString() ?? "";
                pedido.Fato = "SAI";
                // The order is looked up by Id, branch and Fato "SAI". Any message from the read
                // is added to msgErro, which is shown together with the other checks further down.
                msgErro += PedidoDAL.Ler(pedido);
                // Only an order whose Status is "A" is accepted, and a failure here returns at
                // once.
                if (pedido.Status != "A")
                {
                    CmErro.SetError(CmItem, "O pedido não esta aberto.");
                    return;
                }
                if (!ExisteNroItem(pedido, CmItem.Text))
                {
                    CmErro.SetError(CmItem, "Número de item Inválido.");
                    return;
                }
                Boolean encontrou = false;
                Int32 nroItem = int.Parse(CmItem.Text);
                // The loop does not stop at the first match. If the item number appears more than
                // once, every match must carry the product typed in CmCodigoProduto.
                foreach (PedidoItem item in pedido.Itens)
                {
                    if (item.Item == nroItem)
                    {
                        if (item.Produto.Codigo.Trim() != CmCodigoProduto.Text.Trim())
                        {
                            CmErro.SetError(CmItem, "Item não é do mesmo produto.");
                            return;
                        }
                        encontrou = true;
                    }
                }
                if (!encontrou)
                {
                    CmErro.SetError(CmItem, "Item não existe no pedido.");
                    return;
                }
            }
            // The entry note's value is the sum of the inputs' planned costs, so at least one
            // input has to be launched.
            if (insumos.Count < 1)
            {
                CmErro.SetError(BtBuscarInsumos, "Nenhum insumo foi lançado.");
                BtSair.Focus();
                return;
            }
            List<MV> entradas;
            entradas = new List<MV>();
            try
            {
                MV saida = new MV();
                Produto produto = new Produto();
                produto.Codigo = CmCodigoProduto.Text.Trim();
                // The Consistir and read calls collect their messages in msgErro instead of
                // returning early. That way all problems with the product, quantities, cost
                // centers, natures, operations, CFOPs and note text are reported together in one
                // message.
                msgErro += Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                msgErro += ProdutoDAL.AgregarSaldos(produto);
                msgErro += PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
                msgErro += PedidoDAL.ConsistirQuantidade(CmQuantProduzida.Text);
                // ****** NOTA DE ENTRADA .*******
                decimal valorNota = 0;
                // Adds up the planned cost of every input, including any that are skipped later on
                // the exit note because of their quantity. For example, inputs costing 30 and 12.5
                // give valorNota = 42.5, which becomes the starting value of the produced item.
                for (int i = 0; i < insumos.Count; i++)
                {
                    msgErro += MVDAL.ConsistirProduto(insumos[i].Produto.Codigo, CbFilial.SelectedValue?.ToString());
                    msgErro += ProdutoDAL.AgregarSaldos(insumos[i].Produto);
                    string codFilial = CbFilial.SelectedValue?.ToString() ?? "";
                    ProdutoDAL.GetCustoFilial(insumos[i].Produto, codFilial);
                    valorNota += insumos[i].CustoPrevisto;
                }
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirCCusto(CmCCustoBaixa.SelectedValue?.ToString());
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirCCusto(CmCCustoEntrada.SelectedValue?.ToString());
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirNatureza(CmNaturezaBaixa.SelectedValue?.ToString());
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirNatureza(CmNaturezaEntrada.SelectedValue?.ToString());
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirOperacao("SIN", CmOperacaoBaixa.SelectedValue?.ToString());
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirOperacao("EIN", CmOperacaoEntrada.SelectedValue?.ToString());
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirCFOP("SIN", CmCFOPBaixa.SelectedValue?.ToString(), "N");
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirCFOP("EIN", CmCFOPEntrada.SelectedValue?.ToString(), "N");
                msgErro += Persistencia.Cadastro.MVDAL.ConsistirObservacao(CmObservacao.Text.Trim());
                // This is the last point where a failed check leaves nothing created. All gathered
                // messages are shown at once.
                if (msgErro != "")
                {
                    MessageBox.Show(Name + " - Erro na gravação\n " + msgErro, "Alerta", MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                // This is the entry note for the produced product. Its dates use only the date
                // part of CmData. GetProximoNumero is called after Filial and Serie are loaded, so
                // the number is drawn with those already set on the note.
                MV nota = new MV();
                nota.Fato = "EIN";
                nota.DataEmissao = DateTime.Parse(CmData.Value.ToString()).Date;
                nota.DataEntSai = DateTime.Parse(CmData.Value.ToString()).Date;
                nota.Filial.Codigo = CbFilial.SelectedValue?.ToString();
                FilialDAL.Ler(nota.Filial);
                nota.Serie.Codigo = CmSerieEntrada.SelectedValue?.ToString();
                SerieNotaDAL.Ler(nota.Serie);
                nota.EspecieNota = "NFE";
                MVDAL.GetProximoNumero(nota);
                nota.Operacao.Id = CmOperacaoEntrada.SelectedValue?.ToString();
                OperacaoDAL.Ler(nota.Operacao);
                nota.Valor = valorNota;
                nota.Tic = "IN";
                CCusto ccusto = new CCusto();
                ccusto.Codigo = CmCCustoEntrada.SelectedValue?.ToString();
                CCustoDAL.Ler(ccusto);
                // The note's agent is built from the entry cost center that was just read. The
                // return note further down uses the same object.
                nota.Agente = new Agente(ccusto);
                nota.CodCCusto = CmCCustoEntrada.SelectedValue?.ToString() ?? "";
                nota.SeqFase = 0;
                nota.TipoProducao = "OS";
                nota.Natureza.Id = CmNaturezaEntrada.SelectedValue?.ToString();
                NaturezaDAL.Ler(nota.Natureza);
                nota.Observacao = "Produção expressa - " + CmObservacao.Text.Trim();
                nota.IdPedido = nroPedido;
                // The item reuses the Produto object already read and summed above, and reads it
                // again into that same instance.
                MVItem item = new MVItem();
                item.Produto = produto;
                item.Produto.Codigo = CmCodigoProduto.Text.Trim();
                ProdutoDAL.Ler(item.Produto);
                item.CodSecundario = CmCodigoProduto.Text.Trim();
                item.Nome = produto.Nome;
                item.Unidade = produto.Unidade;
                item.Proporcao = produto.Secundario.Proporcao;
                // Quantidade is truncated to 8 decimals, and VrUnit is the total cost divided by
                // that quantity. For example, 100 / 3 gives 33.33333333, and times 3 that is
                // 99.99999999, truncated to 2 decimals as 99.99. A zero quantity reaching this
                // division throws, and the catch below reports it.
                item.Quantidade = Util.Truncar(decimal.Parse(CmQuantProduzida.Text), 8);
                item.QuantidadeReal = Util.Truncar(item.Quantidade * produto.Secundario.Proporcao, 8);
                item.VrUnit = Util.Truncar(valorNota / item.Quantidade, 8);
                item.Valor = Util.Truncar(item.VrUnit * item.Quantidade, 2);
                // The note value is overwritten with the truncated item value, replacing
                // valorNota. That item value is then recomputed after the return costs are known.
                nota.Valor = item.Valor;
                nota.VrMercadoria = item.Valor;
                item.PesoLiquido = Util.Truncar(item.QuantidadeReal * produto.Peso, 4);
                item.PesoBruto = Util.Truncar(item.QuantidadeReal * produto.PesoBruto, 4);
                item.Volume = Util.Truncar(item.QuantidadeReal * produto.Volume, 4);
                item.CFOP.Codigo = CmCFOPEntrada.SelectedValue?.ToString() ?? "";
                CFOPDAL.Ler(item.CFOP);
                item.CustoVenda = item.VrUnit;
                item.Custo = item.VrUnit;
                item.PrecoUnitTabela = item.VrUnit;
                item.PrecoUnitTabelaMin = item.VrUnit;
                item.PrecoUnitTabelaMax = item.VrUnit;
                item.VrUnitCalc = item.VrUnit;

                // For a lot-controlled product, the lot stored in loteOS is pre-filled with
                // QuantidadeReal before the dialog lets the user edit the lots. Afterwards the lot
                // quantities must add up to item.Quantidade. For example, a quantity of 10 passes
                // with lots of 6 and 4, but stops the save with lots of 6 and 3.
                if (item.Produto.Lote == "S")
                {
                    if (loteOS != "")
                    {
                        MVLote lote = new MVLote();
                        lote.CodLote = loteOS;
                        lote.Quantidade = item.QuantidadeReal;
                        item.Lotes.Add(lote);
                    }
                    FmMVLotesEntrada tela_lote = new FmMVLotesEntrada(nota, item);
                    tela_lote.ShowDialog();
                    decimal qtdLote = 0;
                    foreach (MVLote lote in item.Lotes)
                    {
                        qtdLote += lote.Quantidade;
                    }
                    if (item.Quantidade != qtdLote)
                    {
                        MessageBox.Show(Name + " - Quantidade do produto diferente da soma das quantidades por lote\n " + msgErro, "Falha", MessageBoxButtons.OK,
                                                                MessageBoxIcon.Error);
                        BtSair.Focus();
                        return;
                    }
                }
                // The entry note goes first in entradas, and the re-pricing and id reading further
                // down rely on it being at index 0.
                nota.Itens.Add(item);
                entradas.Add(nota);
                // ****** NOTA DE SAIDA .*******
                saida = new MV();
                saida.Fato = "SIN";
                saida.DataEmissao = DateTime.Parse(CmData.Value.ToString()).Date;
                saida.DataEntSai = DateTime.Parse(CmData.Value.ToString()).Date;
                saida.Filial.Codigo = CbFilial.SelectedValue?.ToString() ?? "";
                FilialDAL.Ler(saida.Filial);
                saida.Serie.Codigo = CmSerieBaixa.SelectedValue?.ToString();
                SerieNotaDAL.Ler(saida.Serie);
                saida.EspecieNota = "NFE";
                MVDAL.GetProximoNumero(saida);
                saida.Operacao.Id = CmOperacaoBaixa.SelectedValue?.ToString();
                OperacaoDAL.Ler(saida.Operacao);
                saida.Valor = valorNota;
                saida.Tic = "IN";
                CCusto ccustoBaixa = new CCusto();
                ccustoBaixa.Codigo = CmCCustoBaixa.SelectedValue?.ToString();
                CCustoDAL.Ler(ccustoBaixa);
                saida.Agente = new Agente(ccustoBaixa);
                saida.CodCCusto = CmCCustoBaixa.SelectedValue?.ToString();
                saida.SeqFase = 0;
                saida.TipoProducao = "OS";
                saida.Natureza.Id = CmNaturezaBaixa.SelectedValue?.ToString();
                NaturezaDAL.Ler(saida.Natureza);
                saida.Observacao = "Produção expressa - " + CmObservacao.Text.Trim();

                // valorNota now holds the total of the exit note's items. That new meaning is what
                // the comparison with the returns and the final re-pricing use.
                valorNota = 0;
                saida.Itens.Clear();
                for (int i = 0; i < insumos.Count; i++)
                {
                    // Inputs with a planned consumption of zero or less get no exit item.
                    if (insumos[i].QuantidadeConsumidaPrevista <= 0)
                    {
                        continue;
                    }

                    item = new MVItem();
                    produto = new Produto();
                    produto.Codigo = insumos[i].Produto.Codigo;

                    ProdutoDAL.Ler(produto);
                    ProdutoDAL.AgregarSaldos(produto);
                    item.Produto = produto;
                    item.CodSecundario = produto.Codigo;
                    item.Nome = produto.Nome;
                    item.Unidade = produto.Unidade;
                    item.Proporcao = produto.Secundario.Proporcao;
                    item.Quantidade = insumos[i].QuantidadeConsumidaPrevista;
                    item.QuantidadeReal = Util.Truncar(item.Quantidade * produto.Secundario.Proporcao, 8);
                    // The unit value is the planned cost divided by QuantidadeReal, and the item
                    // value is that unit value times Quantidade, truncated to 2 decimals. For
                    // example, with a proportion of 1, a cost of 30 and a quantity of 4, VrUnit is
                    // 7.5 and Valor is 30.00.
                    item.VrUnit = Util.Truncar(insumos[i].CustoPrevisto / item.QuantidadeReal, 8);
                    item.Valor = Util.Truncar(item.VrUnit * item.Quantidade, 2);
                    valorNota += item.Valor;
                    item.PesoLiquido = Util.Truncar(item.QuantidadeReal * produto.Peso, 4);
                    item.PesoBruto = Util.Truncar(item.QuantidadeReal * produto.PesoBruto, 4);
                    item.Volume = Util.Truncar(item.QuantidadeReal * produto.Volume, 4);
                    item.CFOP.Codigo = CmCFOPBaixa.SelectedValue?.ToString();
                    item.Texto = insumos[i].Texto.Trim();
                    CFOPDAL.Ler(item.CFOP);
                    // Looks for the branch's row in ProdutosFiliais. If several rows match, the
                    // last one wins. If none match, the row at index 0 is used. If the list is
                    // empty, the indexing throws and the catch below reports it.
                    int ponteiroProdutosFiliais = 0;
                    string codFilial = CbFilial.SelectedValue?.ToString() ?? "";
                    for (int f = 0; f < produto.ProdutosFiliais.Count; f++)
                    {
                        if (codFilial.Trim() == produto.ProdutosFiliais[f].CodFilial.Trim())
                        {
                            ponteiroProdutosFiliais = f;
                        }
                    }
                    item.CustoVenda = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoVenda;
                    item.Custo = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoMedio;
                    item.CustoMedioAnterior = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoMedio;
                    item.CustoMedioAtual = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoMedio;
                    item.PrecoUnitTabela = item.VrUnit;
                    item.PrecoUnitTabelaMin = item.VrUnit;
                    item.PrecoUnitTabelaMax = item.VrUnit;
                    // A lot-controlled input opens the exit lot dialog. The save stops unless the
                    // chosen lots add up exactly to the item quantity.
                    if (item.Produto.Lote == "S")
                    {
                        FmMVLotesSaida tela_lote = new FmMVLotesSaida(saida, item);
                        tela_lote.ShowDialog();
                        decimal qtdLote = 0;
                        foreach (MVLote lote in item.Lotes)
                        {
                            qtdLote += lote.Quantidade;
                        };
                        if (item.Quantidade != qtdLote)
                        {
                            MessageBox.Show("Quantidade do item " + produto.Codigo.Trim() + " diferente da soma das quantidades por lote\n " + msgErro, "Falha", MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Error);
                            BtSair.Focus();
                            return;
                        }
                    }
                    saida.Itens.Add(item);
                }
                // The exit total is truncated to 4 decimals and becomes both the value and the
                // goods value of the exit note.
                valorNota = Util.Truncar(valorNota, 4);
                saida.Valor = valorNota;
                saida.VrMercadoria = valorNota;
                // verifica se tem saldo
                msgErro += MVDAL.VerificaSaldo(saida);
                if (msgErro != "")
                {
                    MessageBox.Show(Name + " - Erro na gravação\n " + msgErro, "Alerta", MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                // The exit note is at index 1, and its Seq is later reported as the exit id.
                entradas.Add(saida);
                // ****** NOTA DE ENTRADA DE RETORNO .*******
                MV entradaRetornoServico = new MV();
                entradaRetornoServico.Fato = "EIN";
                entradaRetornoServico.DataEmissao = DateTime.Parse(CmData.Value.ToString()).Date;
                entradaRetornoServico.DataEntSai = DateTime.Parse(CmData.Value.ToString()).Date;
                entradaRetornoServico.Filial.Codigo = CbFilial.SelectedValue?.ToString() ?? "";
                FilialDAL.Ler(entradaRetornoServico.Filial);
                entradaRetornoServico.Serie.Codigo = CmSerieEntrada.SelectedValue?.ToString();
                SerieNotaDAL.Ler(entradaRetornoServico.Serie);
                entradaRetornoServico.EspecieNota = "NFE";
                MVDAL.GetProximoNumero(entradaRetornoServico);
                entradaRetornoServico.Operacao.Id = CmOperacaoEntrada.SelectedValue?.ToString();
                OperacaoDAL.Ler(entradaRetornoServico.Operacao);
                entradaRetornoServico.Valor = valorNota;
                entradaRetornoServico.Tic = "IN";
                entradaRetornoServico.Agente = new Agente(ccusto);
                entradaRetornoServico.CodCCusto = CmCCustoEntrada.SelectedValue?.ToString();
                entradaRetornoServico.SeqFase = 0;
                entradaRetornoServico.TipoProducao = "OS";
                entradaRetornoServico.Natureza.Id = CmNaturezaEntrada.SelectedValue?.ToString();
                NaturezaDAL.Ler(entradaRetornoServico.Natureza);
                entradaRetornoServico.Observacao = "Produção expressa - retornos - " + CmObservacao.Text.Trim();
                decimal valorRetornoServico = 0;
                entradaRetornoServico.Itens.Clear();
                // Returns are valued the same way as the exit items: planned cost divided by
                // QuantidadeReal, and value equal to unit value times quantity. Entries with a
                // quantity of zero or less are skipped.
                for (int i = 0; i < retornos.Count; i++)
                {
                    if (retornos[i].QuantidadeConsumidaPrevista <= 0)
                    {
                        continue;
                    }
                    item = new MVItem();
                    produto = new Produto();
                    produto.Codigo = retornos[i].Produto.Codigo;

                    ProdutoDAL.Ler(produto);
                    ProdutoDAL.AgregarSaldos(produto);
                    item.Produto = produto;
                    item.CodSecundario = produto.Codigo;
                    item.Nome = produto.Nome;
                    item.Unidade = produto.Unidade;
                    item.Proporcao = produto.Secundario.Proporcao;
                    item.Quantidade = retornos[i].QuantidadeConsumidaPrevista;
                    item.QuantidadeReal = Util.Truncar(item.Quantidade * produto.Secundario.Proporcao, 8);
                    item.VrUnit = Util.Truncar(retornos[i].CustoPrevisto / item.QuantidadeReal, 8);
                    item.Valor = Util.Truncar(item.VrUnit * item.Quantidade, 2);
                    valorRetornoServico += item.Valor;
                    item.PesoLiquido = Util.Truncar(item.QuantidadeReal * produto.Peso, 4);
                    item.PesoBruto = Util.Truncar(item.QuantidadeReal * produto.PesoBruto, 4);
                    item.Volume = Util.Truncar(item.QuantidadeReal * produto.Volume, 4);
                    item.CFOP.Codigo = CmCFOPEntrada.SelectedValue?.ToString();
                    item.Texto = retornos[i].Texto.Trim();
                    CFOPDAL.Ler(item.CFOP);
                    int ponteiroProdutosFiliais = 0;
                    string codFilial = CbFilial.SelectedValue?.ToString() ?? "";
                    for (int f = 0; f < produto.ProdutosFiliais.Count; f++)
                    {
                        if (codFilial.Trim() == produto.ProdutosFiliais[f].CodFilial.Trim())
                        {
                            ponteiroProdutosFiliais = f;
                        }
                    }
                    item.CustoVenda = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoVenda;
                    item.Custo = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoMedio;
                    item.CustoMedioAnterior = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoMedio;
                    item.CustoMedioAtual = produto.ProdutosFiliais[ponteiroProdutosFiliais].CustoMedio;
                    item.PrecoUnitTabela = item.VrUnit;
                    item.PrecoUnitTabelaMin = item.VrUnit;
                    item.PrecoUnitTabelaMax = item.VrUnit;
                    if (item.Produto.Lote == "S")
                    {
                        FmMVLotesSaida tela_lote = new FmMVLotesSaida(entradaRetornoServico, item);
                        tela_lote.ShowDialog();
                        decimal qtdLote;
                        qtdLote = 0;
                        foreach (MVLote lote in item.Lotes)
                        {
                            qtdLote += lote.Quantidade;
                        };
                        if (item.Quantidade != qtdLote)
                        {
                            MessageBox.Show("Quantidade do item " + produto.Codigo.Trim() + " diferente da soma das quantidades por lote\n " + msgErro, "Falha", MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Error);
                            BtSair.Focus();
                            return;
                        }
                    }
                    entradaRetornoServico.Itens.Add(item);
                }
                valorRetornoServico = Util.Truncar(valorRetornoServico, 4);
                entradaRetornoServico.Valor = valorRetornoServico;
                entradaRetornoServico.VrMercadoria = valorRetornoServico;
                // The return note is added only when it has items, so entradas holds either two or
                // three notes.
                if (entradaRetornoServico.Itens.Count > 0)
                {
                    entradas.Add(entradaRetornoServico);
                }
                // The inputs must cost more than the returns, because the produced item is valued
                // at the difference. For example, 42.5 against 42.5 stops the save, and the same
                // happens when the returns cost more.
                if (valorNota <= valorRetornoServico)
                {
                    MessageBox.Show("O custo dos insumos está menor ou igual ao custo dos retornos. \n\n" +
                                    "Custo dos Insumos: " + valorNota.ToString() + "\n" + "Custo dos Retornos: " + valorRetornoServico.ToString(), "Alerta", MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                    return;
                }
                // ajustar o valor da nota de entrada
                entradas[0].Itens[0].VrUnit = Util.Truncar((valorNota - valorRetornoServico) / entradas[0].Itens[0].Quantidade, 8);
                entradas[0].Itens[0].CustoVenda = Util.Truncar((valorNota - valorRetornoServico) / entradas[0].Itens[0].Quantidade, 8);
                entradas[0].Itens[0].Valor = Util.Truncar(entradas[0].Itens[0].VrUnit * entradas[0].Itens[0].Quantidade, 2);
                entradas[0].Itens[0].Custo = valorNota - valorRetornoServico;
                entradas[0].Itens[0].PrecoUnitTabela = entradas[0].Itens[0].VrUnit;
                entradas[0].Itens[0].PrecoUnitTabelaMin = entradas[0].Itens[0].VrUnit;
                entradas[0].Itens[0].PrecoUnitTabelaMax = entradas[0].Itens[0].VrUnit;
                entradas[0].Valor = entradas[0].Itens[0].Valor;
                entradas[0].VrMercadoria = entradas[0].Itens[0].Valor;
                // All two or three notes are saved in a single call. The Seq ids shown to the user
                // are read only after this returns without a message.
                msgErro = MVDAL.Incluir(entradas);
                if (msgErro != "")
                {
                    MessageBox.Show(Name + " - Erro na gravação das notas\n " + msgErro, "Erro", MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                string idEntrada = entradas[0].Seq.ToString();
                string idSaida = entradas[1].Seq.ToString();
                // When no return note was created, its id is reported as 0.
                string idEntradaRetorno = 0.ToString();
                if (entradaRetornoServico.Itens.Count > 0)
                {
                    idEntradaRetorno = entradas[2].Seq.ToString();
                }
                // Linkar runs only after a successful Incluir, and its result decides the order
                // update below.
                msgErro = MVDAL.Linkar(entradas);
                string atualizacaoPedido = "";
                if (msgErro == "")
                {
                    // atualizar o pedido
                    if (nroPedido != 0)
                    {
                        // The entry is recorded with Numero 0 and event "EX". Its type, status and
                        // position are copied from the order as it was read at the start.
                        PedidoApontamento pedidoApontamento = new PedidoApontamento();
                        pedidoApontamento.Numero = 0;
                        pedidoApontamento.NumeroPedido = nroPedido;
                        pedidoApontamento.Data = DateTime.Parse(CmData.Value.ToString());
                        pedidoApontamento.CodResponsavel = Comum.CodUsuario;
                        pedidoApontamento.Tipo = pedido.TipoPedido;
                        pedidoApontamento.Status = pedido.Status;
                        pedidoApontamento.Evento = "EX";
                        pedidoApontamento.Posicao = pedido.Posicao.Id;
                        pedidoApontamento.Observacao = "Produção expressa. " + CmObservacao.Text.Trim();
                        PedidoDAL.GravarApontamentos(pedidoApontamento);
                        // promover o item caso existam promoções em aberto
                        int nroItem = int.Parse(CmItem.Text);
                        // An item of Tipo "B" is promoted with "P" when the quantity produced is
                        // at least the quantity ordered. For example, an order for 10 is promoted
                        // after producing 10, but not after producing 9.5.
                        foreach (PedidoItem itemPedido in pedido.Itens)
                        {
                            if (itemPedido.Item == nroItem)
                            {
                                if (itemPedido.Tipo == "B")
                                {
                                    decimal qtdProduzida = decimal.Parse(CmQuantProduzida.Text);
                                    if (itemPedido.QPedida <= qtdProduzida)
                                    {
                                        PedidoDAL.Promover(nroPedido, itemPedido.Seq, "P", nroItem);
                                        atualizacaoPedido = "Item " + nroItem.ToString() + " do pedido promovido para normal: " + itemPedido.CodAlternativo.Trim() + " " + itemPedido.Nome.Trim();
                                    }
                                }
                            }
                        }
                        // The order is read again only after a promotion, so that Alterar works on
                        // the state left by Promover.
                        if (atualizacaoPedido != "") 
                        {
                            pedido.Id = nroPedido;
                            msgErro = PedidoDAL.Ler(pedido);
                            if (msgErro == "")
                            {
                                PedidoDAL.Alterar(pedido);
                            }
                        }
                    }
                }
                // msgErro here comes from Linkar or from the order read again. The notes are
                // already saved at this point, so returning skips the reservations, the service
                // order, the operator links and the form reset.
                if (msgErro != "")
                {
                    MessageBox.Show(Name + " - Erro na gravação das notas\n " + msgErro, "Erro", MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                // atualizar os dias reservados
                if (Util.ConsistirNum(TbDiasReserva.Text, 0) != "")
                {
                    TbDiasReserva.Text = 0.ToString();
                }

                int dias_reservados = int.Parse(TbDiasReserva.Text);
                if (dias_reservados > 0)
                {
                    // Creates one reservation for each item of the entry note, using its
                    // QuantidadeReal. The reservation expires the given number of days after today
                    // and refers to the note by its Seq.
                    foreach (MVItem mem in nota.Itens)
                    {
                        //incluir reserva
                        var produtoReserva = new ProdutoReserva
                        {
                            CodProduto = mem.Produto.Codigo,
                            CodClifor = "",
                            DataExpiracao = DateTime.Now.AddDays(dias_reservados).Date,
                            Quantidade = mem.QuantidadeReal,
                            CodUsuario = Comum.CodUsuario,
                            Observacao = "Entrada - " + nota.Operacao.Nome + " Id Nota: " + nota.Seq.ToString(),
                            DataReserva = DateTime.Now.Date,
                            CodCCusto = nota.CodCCusto
                        };
                        ProdutoReservaDAL.Incluir(produtoReserva);
                    }
                }
                // se foi gerada por OS conclui a OS
                if (CmOrigemOS.Checked)
                {
                    // The service order is concluded only when the box is checked and the number
                    // is valid, and ConcluirGeral runs only when the read returns no message.
                    if (Util.ConsistirNum(CmOS.Text, 0) == "")
                    {
                        PcpOS os = new PcpOS();
                        os.Id = int.Parse(CmOS.Text);
                        msgErro = PcpOSDAL.Ler(os);
                        if (msgErro == "")
                        {
                            msgErro = PcpOSDAL.ConcluirGeral(os);
                        }
                    }
                }
                // grava os operadores que produziram o item
                foreach (PcpOperador item_operador in operadores)
                {
                    PcpOperadorDAL.Vincular(item_operador.Id, nota.Seq);
                }
                MessageBox.Show("Atualizado. \n\n" +
                                "Id da Nota de Entrada Interna:  " + idEntrada + "\n" +
                                "Id da Nota de Saída Interna: " + idSaida + "\n" +
                                "Id da Nota de Entrada Interna de Retorno:  " + idEntradaRetorno + "\n" +
                                atualizacaoPedido, "Confirmação", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                // The shared lists are replaced and the grids bound to them again, so the next run
                // starts with no inputs, returns or operators.
                insumos = new List<PcpOSInsumo>();
                retornos = new List<PcpOSInsumo>();
                GridInsumos.DataSource = insumos;
                GridRetornos.DataSource = retornos;
                operadores = new List<PcpOperador>();
                BtSair.Focus();
            }
            catch (Exception ex)
            {
                // Catches any exception thrown in the block, such as a failed parse, a division by
                // zero or a bad index, and shows its message and stack trace. Nothing here
                // reverses notes that were already saved.
                MessageBox.Show(Name + "   -   Falha na gravação. \n " + ex.Message + "\n" + ex.StackTrace, "Falha", MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                BtSair.Focus();
            }
        }
    }
}
