/*
 * Confirmar checks the header of a new "ENT" nota, fills it from the form, and walks it through a
 * chain of dialogs before saving it with MVDAL.Incluir. Every check returns a message string, with
 * "" meaning success. Errors go to CmErro or a MessageBox, and focus moves to CmVoltar. The
 * dialogs work on the shared nota field and report through Comum.Prosseguir, and a stage counter
 * decides which dialog runs next. The Mostrar* helpers redraw grids and lists from that nota,
 * Montagem builds the grid columns, and CmFuncoes dispatches the per-nota functions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    public partial class FmMVEntrada : Form
    {
        private void Confirmar()
        {
            // Any exception thrown by a check, a dialog or the save lands in the catch below,
            // which shows erro.Message and then gives focus to CmVoltar.
            try
            {
                // Holds the text returned by each check. Empty means everything passed, so each
                // test compares it with "".
                String local = "";

                // Each field's error mark is cleared before its check, so a mark left by an
                // earlier failed confirmation disappears once the field passes.
                CmErro.SetError(CmId, "");
                // CmId is checked here because int.Parse reads it further down.
                if (Modelo._Util.Util.ConsistirNum(CmId.Text) != "")
                {
                    CmErro.SetError(CmId, "Nota inválida. ");
                    CmVoltar.Focus(); return;
                }

                CmErro.SetError(CmFilial, "");
                // The filial code is copied into nota before it is checked, and it is copied again
                // after the later checks.
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                local = Persistencia.Cadastro.MVDAL.ConsistirFilial(nota.Filial.Codigo);
                if (local != "")
                {
                    CmErro.SetError(CmFilial, "Filial Inválida.." + local);
                    CmVoltar.Focus(); return;
                }

                CmErro.SetError(CmSeries, "");
                // When no emission type is selected, "P" is passed, the same default FlagEmissao
                // gets further down.
                local = MVDAL.ConsistirSerie(CmFilial.SelectedValue?.ToString() ?? "", CmSeries.SelectedValue?.ToString() ?? "", CmTipoEmissao.SelectedValue?.ToString() ?? "P");
                if (local != "")
                {
                    CmErro.SetError(CmSeries, "Série inválida." + local);
                    CmVoltar.Focus(); return;
                }

                CmErro.SetError(CmNumeracao, "");
                // This stops on a bad CmNumeracao before int.Parse reads it. The same check runs
                // again in the combined block below.
                if (!MVDAL.ConsistirNumero(CmNumeracao.Text.ToString()).Equals(""))
                {
                    CmErro.SetError(CmNumeracao, "Número inválido.. ");
                    CmVoltar.Focus(); return;
                }
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                nota.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "";
                nota.Numero = int.Parse(CmNumeracao.Text);
                nota.Seq = int.Parse(CmId.Text);
                // A nonzero Seq means an existing nota is being looked up, not entered. The method
                // always returns in this branch, so only Seq 0 goes on to be saved.
                if (nota.Seq != 0)
                {
                    local = Persistencia.Cadastro.MVDAL.Ler(nota);
                    if (!local.Equals(""))
                    {
                        CmErro.SetError(CmId, "Número inválido. ");
                        MessageBox.Show(Name + " - Não existe nota com este número.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    CmVoltar.Focus();
                    return;
                }
                // From here the checks append to one string instead of stopping at the first
                // failure, so the user sees every problem in one message.
                local = "";
                local += MVDAL.ConsistirNumero(CmNumeracao.Text);
                local += MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString());
                // Each of the three dates is tested separately against the user's date release.
                // With all three blocked, "Data bloqueada." appears three times in the message.
                if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEmissao.Value.ToString()), Comum.CodUsuario))
                {
                    local += "Data bloqueada.";
                }

                local += MVDAL.ConsistirDataCompetencia(CmDataEmissao.Value.ToString(), DtCompetencia.Value.ToString());
                if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(DtCompetencia.Value.ToString()), Comum.CodUsuario))
                {
                    local += "Data bloqueada.";
                }

                local += MVDAL.ConsistirDataSaida(CmDataEmissao.Value.ToString(), CmDataEntrada.Value.ToString());
                if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEntrada.Value.ToString()), Comum.CodUsuario))
                {
                    local += "Data bloqueada.";
                }
                local += MVDAL.ConsistirAgente("ENT", CmAgente.Text);
                local += MVDAL.ConsistirVendedor(CmCompradores.SelectedValue?.ToString() ?? "");
                local += MVDAL.ConsistirOperacao("ENT", CmOperacao.SelectedValue?.ToString() ?? "");
                local += MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
                // The cost center is checked on its own and then again together with the selected
                // filial.
                local += MVDAL.ConsistirCCusto(TbCCusto.Text);
                local += MVDAL.ConsistirCCusto(TbCCusto.Text, CmFilial.SelectedValue?.ToString() ?? "");
                local += MVDAL.ConsistirTiposNota(CmTipoNota.SelectedValue?.ToString() ?? "");
                local += MVDAL.ConsistirEmissao(CmTipoEmissao.SelectedValue?.ToString() ?? "");
                local += MVDAL.ConsistirTextoFisco(nota.TextoFiscal);
                local += MVDAL.ConsistirObservacao(nota.Observacao);
                local += MVDAL.ConsistirTic(CmTic.Text);
                if (local != "")
                {
                    MessageBox.Show(Name + " - Consistência " + local, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmVoltar.Focus(); return;
                }
                // These fields are copied only after every check has passed. Empty selections fall
                // back to "1" for the series, "N" for TipoNota and "P" for FlagEmissao.
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                nota.Numero = int.Parse(CmNumeracao.Text);
                nota.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "1";
                nota.Agente.Codigo = CmAgente.Text;
                nota.DataEmissao = CmDataEmissao.Value;
                nota.DataCompetencia = DtCompetencia.Value;
                nota.DataEntSai = CmDataEntrada.Value;
                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                nota.Vendedor.Codigo = CmCompradores.SelectedValue?.ToString() ?? "";
                nota.Agente.Vendedor.Codigo = CmCompradores.SelectedValue?.ToString() ?? "";
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.CodCCusto = TbCCusto.Text;
                nota.TipoNota = CmTipoNota.SelectedValue?.ToString() ?? "N";
                nota.FlagEmissao = CmTipoEmissao.SelectedValue?.ToString() ?? "P";
                // The payment condition comes from CmCPGInicial only when the nota has a pedido.
                // Without one, Generico.CPG is used further down.
                if (nota.IdPedido != 0)
                {
                    nota.CPG.Codigo = CmCPGInicial.SelectedValue?.ToString() ?? Generico.CPG;
                }
                // These reads fill the related objects of nota. EspecieNota is then copied from
                // the series that SerieNotaDAL loaded.
                if (!NaturezaDAL.Ler(nota.Natureza))
                    local += "Não existe a natureza: " + nota.Natureza.Id;
                local += OperacaoDAL.Ler(nota.Operacao);
                local += VendedorDAL.Ler(nota.Vendedor);
                local += SerieNotaDAL.Ler(nota.Serie);
                nota.EspecieNota = nota.Serie.Especie;
                if (nota.IdPedido == 0) nota.CPG.Codigo = Generico.CPG;
                nota.Tic = CmTic.Text;
                local += FilialDAL.Ler(nota.Filial);
                // The supplier is read into a CliFor by its code, and nota.Agente is replaced by
                // an Agente built from that record.
                CliFor filtro = new Modelo.Cadastro.CliFor();
                filtro.Codigo = nota.Agente.Codigo;
                local += CliforDAL.Ler(filtro);
                nota.Agente = new Agente(filtro);
                // This is an assignment, not +=. From here, whether to stop depends on the
                // duplicate check alone.
                local = Persistencia.Cadastro.MVDAL.ConsistirDuplicidade(nota);
                if (local != "")
                {
                    MessageBox.Show(Name + " - Consistência - Duplicidade de Nota", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmVoltar.Focus(); return;
                }
                // i is a stage counter: 0 items, 1 FmMVDI, 2 financial, 3 closing, then the final
                // check and save. Setting i = -1 before continue makes the loop's i++ start again
                // at 0, the items stage. Setting i = 9 makes i++ reach 10 and leave the loop. On a
                // pass where every dialog goes on, all stages run in one go because each block
                // raises i for the next block.
                for (int i = 0; i < 9; i++)
                {
                    if (i < 1)
                    {
                        // FmMVItens edits the same nota object, and Seq and Fato are reset before
                        // it opens. The grids are redrawn right after it closes, so whatever it
                        // changed is shown.
                        FmMVItens f = new FmMVItens();
                        nota.Seq = 0;
                        nota.Fato = "ENT";
                        f.nota = nota;
                        f.fato = "ENT";
                        f.ShowDialog();
                        MostrarItens(nota);
                        MostrarImpostos(nota);
                        // Leaving the items dialog abandons the whole confirmation: i = 9 plus i++
                        // exits the loop without saving.
                        if (!Comum.Prosseguir)
                        {
                            i = 9;
                            CmVoltar.Focus(); continue;
                        }
                        // A nota with no items is refused, and i = -1 reopens the items dialog on
                        // the next pass.
                        if (nota.Itens.Count < 1)
                        {
                            MessageBox.Show(Name + " - Nota sem itens.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            i = -1; continue;
                        }
                        else
                        {
                            i = 1;
                        }
                    }
                    if (i < 2)
                    {
                        bool pedidoItemCfop = false;
                        // Only when FlagEmissao is "P" are the items searched for a CFOP starting
                        // with "3". Under the Brazilian CFOP scheme, that digit marks an operation
                        // with a foreign country. The search stops at the first match.
                        if (nota.FlagEmissao == "P")
                        {
                            foreach (var l in nota.Itens)
                            {
                                if (l.CFOP.Codigo.StartsWith("3"))
                                {
                                    pedidoItemCfop = true;
                                    break;
                                }
                            }
                        }
                        if (pedidoItemCfop)
                        {
                            FmMVDI f = new FmMVDI(nota);
                            f.ShowDialog();
                            // Leaving FmMVDI goes back to the items stage, not out of the
                            // confirmation.
                            if (!Comum.Prosseguir)
                            {
                                i = -1; continue;
                            }
                        }
                        i = 2;
                    }
                    if (i < 3)
                    {
                        // When TipoNota is "R", any installments are dropped and the financial
                        // dialog is skipped.
                        if (nota.TipoNota == "R")
                        {
                            nota.Parcelas.Clear();
                        }
                        if (nota.TipoNota != "R")
                        {
                            // The financial dialog opens only when the nota has a positive Valor,
                            // so a nota with Valor 0 gets no installments here. Leaving it returns
                            // to the items stage.
                            if (nota.Valor > 0)
                            {
                                FmMVFinanceiro f = new FmMVFinanceiro(nota);
                                f.ShowDialog();
                                MostrarFinanceiro(nota);
                                if (!Comum.Prosseguir)
                                {
                                    i = -1; continue;
                                }
                            }
                        }
                        i = 3;
                    }
                    if (i < 4)
                    {
                        FmMVFechamento f = new FmMVFechamento(nota);
                        f.ShowDialog();
                        // Leaving the closing dialog sets i = 1. After i++ that becomes 2, so the
                        // next pass reopens the financial stage and skips items and FmMVDI.
                        if (!Comum.Prosseguir)
                        {
                            i = 1; continue;
                        }
                    }

                    // This check runs only after the closing dialog has gone on.
                    String resulado = Persistencia.Cadastro.MVDAL.Consistir(nota);
                    if (resulado != "")
                    {
                        MessageBox.Show(Name + " - Erro detectado na montagem.\n" + resulado, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The body ends here and i++ makes it 0: the next pass reopens the items.
                        i = -1;
                    }
                    else
                    {
                        // i = 9 ends the loop after this pass, whether the save below works or
                        // not.
                        i = 9;
                        // The weights are cut, not rounded, to four decimals. For example,
                        // 12.34567 * 10000 = 123456.7, truncated to 123456, divided by 10000 gives
                        // 12.3456.
                        nota.Transportadora.PesoLiquido = decimal.Truncate(nota.Transportadora.PesoLiquido * 10000) / 10000;
                        nota.Transportadora.PesoBruto = decimal.Truncate(nota.Transportadora.PesoBruto * 10000) / 10000;
                        nota.Transportadora.Cubagem = Modelo._Util.Util.Truncar(nota.Transportadora.Cubagem, 4);
                        // The money totals are cut to two decimals toward zero. For example,
                        // 10.759 becomes 10.75 and -10.759 becomes -10.75.
                        nota.IPI = decimal.Truncate(nota.IPI * 100) / 100;
                        nota.ICMS = decimal.Truncate(nota.ICMS * 100) / 100;
                        nota.ST = decimal.Truncate(nota.ST * 100) / 100;
                        nota.ISS = decimal.Truncate(nota.ISS * 100) / 100;
                        nota.VrMercadoria = decimal.Truncate(nota.VrMercadoria * 100) / 100;
                        nota.VrServico = decimal.Truncate(nota.VrServico * 100) / 100;
                        nota.VrDespesaDentro = decimal.Truncate(nota.VrDespesaDentro * 100) / 100;
                        nota.Desconto = decimal.Truncate(nota.Desconto * 100) / 100;
                        nota.Valor = decimal.Truncate(nota.Valor * 100) / 100;
                        // The text boxes show the truncated values, in the N4 or N2 precision that
                        // was kept. Volumes is formatted but not truncated.
                        CmPesoLiquido.Text = nota.Transportadora.PesoLiquido.ToString("N4");
                        CmPesoBruto.Text = nota.Transportadora.PesoBruto.ToString("N4");
                        CmVolume.Text = nota.Transportadora.Volumes.ToString("N4");
                        CmIPI.Text = nota.IPI.ToString("N2");
                        CmICMS.Text = nota.ICMS.ToString("N2");
                        CmST.Text = nota.ST.ToString("N2");
                        CmISS.Text = nota.ISS.ToString("N2");
                        CmMercadoria.Text = nota.VrMercadoria.ToString("N2");
                        CmServico.Text = nota.VrServico.ToString("N2");
                        CmAcrescimos.Text = nota.VrDespesaDentro.ToString("N2");
                        CmDescontos.Text = nota.Desconto.ToString("N2");
                        CmValorNota.Text = nota.Valor.ToString("N2");
                        // Incluir returns "" on success. Reservations, the summary, the follow-up
                        // screens and the reset of nota all depend on that.
                        local = Persistencia.Cadastro.MVDAL.Incluir(nota);
                        if (local.Equals(""))
                        {
                            // When CmDiasReserva fails ConsistirNum it is replaced with 0, so
                            // int.Parse gets a number and no reservation is made.
                            if (!Modelo._Util.Util.ConsistirNum(CmDiasReserva.Text, 0).Equals(""))
                            {
                                CmDiasReserva.Text = 0.ToString();
                            }
                            int diasReserva = int.Parse(CmDiasReserva.Text);
                            if (diasReserva != 0)
                            {
                                // One reservation is made per item, for its QuantidadeReal, with
                                // no CodClifor. With diasReserva 5, DataExpiracao is the date five
                                // days after today, at midnight.
                                foreach (MVItem mVItem in nota.Itens)
                                {
                                    ProdutoReserva produtoReserva = new ProdutoReserva
                                    {
                                        CodProduto = mVItem.Produto.Codigo,
                                        CodClifor = "",
                                        DataExpiracao = DateTime.Now.AddDays(diasReserva).Date,
                                        Quantidade = mVItem.QuantidadeReal,
                                        CodUsuario = Comum.CodUsuario,
                                        Observacao = "Entrada - "+nota.Operacao.Nome + " Id Nota: "+ nota.Seq.ToString(),
                                        DataReserva = DateTime.Now.Date
                                    };
                                    ProdutoReservaDAL.Incluir(produtoReserva);
                                }
                            }
                            // The confirmation text reads nota.Seq, Filial.Nome and Agente.Nome
                            // after Incluir, as they stand on nota at that moment.
                            string text = "\nId da Nota: " + nota.Seq.ToString();
                            text = text + "\nFato: " + nota.Fato;
                            text = text + "\nFilial: " + nota.Filial.Codigo.Trim() + " " + nota.Filial.Nome;
                            text = text + "\nSérie: " + nota.Serie.Codigo;
                            text = text + "\nNumeração: " + nota.Numero.ToString();
                            text = text + "\nValor: " + nota.Valor.ToString("N2");
                            text = text + "\nFornecedor: " + nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome;
                            MessageBox.Show(text, "Nota Gravada", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            // When the save fails, the method returns before nota is replaced, so
                            // the entered data stays on the form.
                            MessageBox.Show(Name + " - Erro detectado na gravação.\n" + local, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            CmVoltar.Focus(); return;
                        }
                        // The emission screen is offered only for FlagEmissao "P", and only when
                        // CKEmitirNota is ticked.
                        if (nota.FlagEmissao == "P")
                        {
                            if (CKEmitirNota.Checked)
                            {
                                using (var fEmissao = new FmMVEmissao(nota, null)) { fEmissao.ShowDialog(); }
                            }
                        }

                        // The cost-variation and reajuste screens both receive nota.Seq, and they
                        // run in that order after any emission.
                        if (CkVariacaoCusto.Checked)
                        {
                            using (var fVariacoes = new FmVariacoesCusto(nota.Seq))
                            {
                                fVariacoes.ShowDialog();
                            }
                        }
                        if (CkReajuste.Checked)
                        {
                            using (var fReajuste = new TortaVio.Estatisticas.FmReajuste(nota.Seq))
                            {
                                fReajuste.ShowDialog();
                            }
                        }
                        // A fresh MV replaces nota, so the next confirmation does not carry over
                        // items, installments or Seq from the one just saved.
                        nota = new Modelo.Cadastro.MV();
                    }
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - Falha na confirmação de nota.\n" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // This runs on every path that reaches the end, including after the catch. The early
            // returns set the same focus themselves.
            CmVoltar.Focus();
        }

        private void MostrarItens(MV nota)
        {
            // The items are copied one by one into a new list on each call, and that list becomes
            // the grid's DataSource.
            List<MVItem> items = new List<MVItem>();
            for (int l = 0; l < nota.Itens.Count; l++)
            {
                items.Add(nota.Itens[l]);
            }
            CmItensSync.DataSource = items;
        }

        private void MostrarFinanceiro(MV nota)
        {
            // ListView.Clear removes the columns as well as the rows, so the eight headers are
            // rebuilt on every call.
            LvFinanceiro.Items.Clear();
            LvFinanceiro.Clear();
            LvFinanceiro.Columns.Add("Id", 80, HorizontalAlignment.Left);
            LvFinanceiro.Columns.Add("Parcela", 80, HorizontalAlignment.Left);
            LvFinanceiro.Columns.Add("Espécie", 100, HorizontalAlignment.Left);
            LvFinanceiro.Columns.Add("Data", 100, HorizontalAlignment.Left);
            LvFinanceiro.Columns.Add("Valor", 100, HorizontalAlignment.Right);
            LvFinanceiro.Columns.Add("Situação", 100, HorizontalAlignment.Left);
            LvFinanceiro.Columns.Add("Motivo", 100, HorizontalAlignment.Left);
            LvFinanceiro.Columns.Add("Observação", 100, HorizontalAlignment.Left);

            foreach (Modelo.Financeiro.Conta l in nota.Parcelas)
            {
                // Each installment becomes one row: Numero with N0 grouping, the due date in
                // dd/MM/yy form and Valor with two decimals.
                ListViewItem item = new ListViewItem(new string[] {
                    l.Numero.ToString("N0"),
                    l.Parcela.ToString(),
                    l.Especie.Codigo,
                    l.DataVencimento.ToString("dd/MM/yy"),
                    l.Valor.ToString("N2"),
                    l.SituacaoNome,
                    l.MotivoNome,
                    l.Texto
                });
                LvFinanceiro.Items.Add(item);
            }
        }

        private void MostrarImpostos(MV nota)
        {
            List<MVImposto> imp = new List<MVImposto>();
            // This walks the form's nota field, not the nota parameter, and lists every tax of
            // every item in one flat list.
            foreach (var item in this.nota.Itens)
            {
                foreach (var item2 in item.Impostos)
                {
                    // Each tax object is changed in place to carry its item's number, which the
                    // grid's Item column displays.
                    item2.Item = item.Item;
                    imp.Add(item2);
                }
            }
            CmImpostosSync.DataSource = imp;
        }

        private void MostrarDeducoes(MV nota)
        {
            // Clear drops the columns as well, so the three headers are added again on each call.
            LvDeducoes.Clear();
            LvDeducoes.Columns.Add("Deduções e Despesas", 200, HorizontalAlignment.Left);
            LvDeducoes.Columns.Add("Operação", 100, HorizontalAlignment.Left);
            LvDeducoes.Columns.Add("Valor", 100, HorizontalAlignment.Right);
            foreach (MVDeducao mVDeducao in nota.Deducoes)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    mVDeducao.Tipo,
                    mVDeducao.OperacaoNome,
                    mVDeducao.Valor.ToString("N2")
                });
                LvDeducoes.Items.Add(item);
            }
            // The expenses follow the deductions in the same list. They have no operation, so that
            // column is left blank.
            foreach (var mVDespesa in nota.Despesas)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    mVDespesa.Codigo,
                    "",
                    mVDespesa.Valor.ToString("N2")
                });
                LvDeducoes.Items.Add(item);
            }
        }

        private void MostrarLotes(MV nota)
        {
            // Clear drops the columns as well, so the five headers are added again on each call.
            cmLotes.Clear();
            cmLotes.Columns.Add("Item", 50, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Produto", 100, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Nome", 200, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Lote", 100, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Quant", 80, HorizontalAlignment.Right);
            // There is one row per lot within each item, so an item with no lots adds no row and
            // an item with three lots adds three.
            foreach (MVItem mVItem in nota.Itens)
            {
                foreach (MVLote mVLote in mVItem.Lotes)
                {
                    ListViewItem item = new ListViewItem(new string[]
                    {
                        mVItem.Item.ToString(),
                        mVItem.CodSecundario,
                        mVItem.Nome,
                        mVLote.CodLote,
                        mVLote.Quantidade.ToString("N4")
                    });
                    cmLotes.Items.Add(item);
                }
            }
        }

        private void MostrarSeries(MV local)
        {

            // Clear drops the columns as well, so the four headers are added again on each call.
            cmSeriesProdutos.Clear();
            cmSeriesProdutos.Columns.Add("Item", 50, HorizontalAlignment.Left);
            cmSeriesProdutos.Columns.Add("Produto", 100, HorizontalAlignment.Left);
            cmSeriesProdutos.Columns.Add("Nome", 250, HorizontalAlignment.Left);
            cmSeriesProdutos.Columns.Add("Série", 100, HorizontalAlignment.Left);
            // There is one row per serial string within each item, and items with no series add
            // nothing.
            foreach (MVItem item in local.Itens)
            {
                foreach (string serie in item.Series)
                {
                    ListViewItem item2 = new ListViewItem(new string[]
                    {
                        item.Item.ToString(),
                        item.CodSecundario,
                        item.Nome,
                        serie
                    });
                    cmSeriesProdutos.Items.Add(item2);
                }
            }
        }
    

        /// <summary>
        /// Builds the columns of the item and tax grids once, when the form loads. Each
        /// MappingName is a property of MVItem or MVImposto.
        /// </summary>
        private void Montagem()
        {
            // AllowEditing is false on every column, so the items grid is display-only. N4 on
            // quantity, price and item discount values matches the four-decimal detail shown,
            // while Valor uses N2.
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 50, AllowEditing = false, Format = "N0" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodSecundario", HeaderText = "Produto", Width = 110, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 300, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 50, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quant", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrUnit", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoParteValor", HeaderText = "Desc Valor", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoPartePerc", HeaderText = "Desc %", Width = 80, AllowEditing = false, Format = "N4" });
            // MappingName can be a dotted path: the column shows Codigo of each item's CFOP
            // object.
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CFOP.Codigo", HeaderText = "CFOP", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CCT.Id", HeaderText = "CCT", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodVendedor", HeaderText = "Vendedor", Width = 80, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "SeqPedidoItem", HeaderText = "Item Pedido", Width = 80, AllowEditing = false, Format = "N0" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 300, AllowEditing = false });

            // Item here is the owning item's number, which MostrarImpostos copies onto each tax
            // before the list is bound.
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 60, AllowEditing = false, Format = "N0" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodImposto", HeaderText = "Imposto", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrBase", HeaderText = "Base", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PercReducao", HeaderText = "% Reduz", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrRedBase", HeaderText = "$ Reduz", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "MVA", HeaderText = "% MVA", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrAgregado", HeaderText = "$ MVA", Width = 100, AllowEditing = false, Format = "N2" });
            // The three flag columns show the *Nome properties, the display text of the flags
            // rather than the raw codes.
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagCredDebNome", HeaderText = "Déb/Créd", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagSomaNotaNome", HeaderText = "Soma Nota", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagSomaRedNome", HeaderText = "Soma Red", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCFOP", HeaderText = "CFOP", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCST", HeaderText = "CST", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodRegra", HeaderText = "Regra", Width = 80, AllowEditing = false });
        }

        /// <summary>
        /// Opens the screen of the function chosen in CmFuncoes for the invoice on screen, then
        /// puts the combo back on its resting "." entry and reads the invoice again.
        /// </summary>
        private void CmFuncoes_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // With no selection, funcao is "." and the switch reaches default, which does nothing.
            string funcao = CmFuncoes.SelectedValue?.ToString() ?? ".";
            // The combo goes back to "." before anything runs, so it is back on that entry even if
            // the chosen screen throws.
            CmFuncoes.SelectedValue = ".";
            try
            {
                switch (funcao)
                {
                    case "Listar Notas":
                        // This runs the same handler as pressing F1 in CmId, using a built
                        // KeyEventArgs.
                        CmId_KeyDown(sender, new KeyEventArgs(Keys.F1));
                        break;
                    case "Importar XML":
                        using (var fm = new FmMVEntradaXML()) fm.ShowDialog();
                        // Importing XML does not depend on the nota on screen, so it returns
                        // without reading the nota again.
                        return;
                    case "Cancelar":
                        using (var fm = new FmMVCancelamento(nota)) fm.ShowDialog();
                        break;
                    case "Acertar":
                        using (var fm = new FmMVAcertos(nota.Seq)) fm.ShowDialog();
                        break;
                    case "Emitir Nota":
                        using (var fm = new FmMVEmissao(nota)) fm.ShowDialog();
                        break;
                    case "Variação de Custo":
                        using (var fm = new FmVariacoesCusto(nota.Seq)) fm.ShowDialog();
                        break;
                    default:
                        return;
                }
                // After any of the other functions, leaving CmId is simulated so the nota on
                // screen reflects what the function just did.
                CmId_Leave(sender, e);
            }
            catch (Exception erro)
            {
                // The message names the function that failed, taken from the value read before the
                // combo was reset.
                MessageBox.Show(this.Name + " - Falha na função " + funcao + ".\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
