/*
 * Validates one item line from the input fields, prices it, checks stock and price-table limits,
 * and collects lots and series in child dialogs. The finished line is then written into nota.Itens
 * by its item number. Other handlers delete a line, edit expense and deduction grid rows, and
 * rebuild nota.Despesas and nota.Deducoes from those grids. Totals come from MVDAL.CalculoParcial
 * on demand and from CalculoFinal when advancing. The shared flag Modelo.Cadastro.Comum.Prosseguir
 * carries the outcome: it is read after each child dialog closes, CmVoltar sets it false, and a
 * finished Avanco sets it true before closing.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Configuracao;
using Microsoft.Data.SqlClient;
using Persistencia._Util;
using FiscalBr.EFDFiscal;
using Spire.Barcode;
using ComboBox = System.Windows.Forms.ComboBox;
using QRCoder;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;


namespace TortaVio.Movimentacao
{
    public partial class FmMVItens : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds or rebuilds the line whose number is in CmItem. Most checks mark their field and
        /// clear serr1, so every error shows at once. The item number check, the CFOP check and a
        /// cancelled lot or series dialog return at once instead. nota.Itens changes only when
        /// serr1 is still true at the end.
        /// </summary>
        private void Editar()

        {
            // Committing an item change makes the shown total stale, so the calculate button goes
            // back to its label until CmCalcular_Click writes a new total into it.
            CmCalcular.Text = "Cálculo Parcial";
            try
            {
                // Each check first clears its field's error, so a value fixed since the last
                // attempt no longer shows the old message. A non-empty result from a Consistir
                // call means the value failed.
                CmErro.SetError(CmItem, "");
                if (Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 9999999) != "")
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    CmItem.Focus();
                    return;
                }


                Modelo.Cadastro.MVItem p = new MVItem();
                // ConsistirNum accepted the text just above, and this Parse relies on that.
                p.Item = Int32.Parse(CmItem.Text);
                // If the number matches an existing line, a copy of it is edited below and replaces
                // the line only when every check passes. A new MVItem is created only for unused numbers.
                for (int k = 0; k < nota.Itens.Count; k++)
                    if (p.Item == nota.Itens[k].Item)
                    {
                        // Switching the caption and enabling delete marks that an existing line is
                        // being edited. Both stay as set even if later checks reject the line.
                        CmEditar.Text = "Editar Item";
                        CmExcluir.Enabled = true;
                        p = nota.Itens[k].Copia();
                    }
                // serr1 collects the result of all field checks and is never set back to true, so
                // a single failure keeps the line out of nota.Itens.
                bool serr1 = true;
                CmErro.SetError(CmProduto, "");
                Modelo.Cadastro.Produto produtos = new Modelo.Cadastro.Produto();
                produtos.Codigo = CmProduto.Text;
                // Ler looks the product up by Codigo and returns an empty string on success. The
                // filled product supplies the name, unit, proportion, costs and the lot and series
                // flags used below.
                string serr6 = Persistencia.Cadastro.ProdutoDAL.Ler(produtos);
                if (serr6 != "")
                {
                    CmErro.SetError(CmProduto, "Produto inválido.");
                    serr1 = false;
                }

                CmErro.SetError(CmProdutoNome, "");
                if (Persistencia.Cadastro.MVDAL.ConsistirNome(CmProdutoNome.Text) != "")
                {
                    CmErro.SetError(CmProdutoNome, "Nome inválido.");
                    serr1 = false;
                }

                CmErro.SetError(CmQuantidade, "");
                if (Persistencia.Cadastro.MVDAL.ConsistirQuantidade(CmQuantidade.Text) != "")
                {
                    CmErro.SetError(CmQuantidade, "Quantidade inválida");
                    serr1 = false;
                }

                CmErro.SetError(CmVrUnitario, "");
                if (Persistencia.Cadastro.MVDAL.ConsistirPrecoUnitario(CmVrUnitario.Text) != "")
                {
                    CmErro.SetError(CmVrUnitario, "Valor unitário inválido");
                    serr1 = false;
                }

                CmErro.SetError(CmDescontoPerc, "");
                if (Persistencia.Cadastro.MVDAL.ConsistirDescontoPerc(CmDescontoPerc.Text) != "")
                {
                    CmErro.SetError(CmDescontoPerc, "Desconto em percentual inválido");
                    serr1 = false;
                }

                CmErro.SetError(CmDescontoValor, "");
                if (Persistencia.Cadastro.MVDAL.ConsistirDescontoValor(CmDescontoValor.Text) != "")
                {
                    CmErro.SetError(CmDescontoValor, "Desconto em valor inválido");
                    serr1 = false;
                }

                CmErro.SetError(CmCFOP, "");
                // With no selection the code is an empty string, and it goes to ConsistirCFOP as
                // such, together with nota.Fato and dentro.
                string scodCFOP = CmCFOP.SelectedValue?.ToString() ?? "";

                // Unlike the other checks, a CFOP failure returns at once. The CCT and text checks
                // after it don't run and show no error on that attempt.
                if (Persistencia.Cadastro.MVDAL.ConsistirCFOP(nota.Fato, scodCFOP, dentro) != "")
                {
                    CmErro.SetError(CmCFOP, "CFOP inválido");
                    CmCFOP.Focus();
                    serr1 = false;
                    return;
                }


                CmErro.SetError(CbCCT, "");
                string sCCT = CbCCT.SelectedValue?.ToString() ?? "";
                if (Persistencia.Cadastro.MVDAL.ConsistirCCT(sCCT) != "")
                {
                    CmErro.SetError(CbCCT, "CCT inválido");
                    serr1 = false;
                }




                CmErro.SetError(CmTexto, "");
                if (Persistencia.Cadastro.MVDAL.ConsistirTextoItem(CmTexto.Text) != "")
                {
                    CmErro.SetError(CmTexto, "Texto inválido");
                    serr1 = false;
                }

                // Values are copied into p only when every field check passed, so each Parse below
                // works on text that was already accepted.
                if (serr1)
                {
                    p.CodSecundario = CmProduto.Text.Trim().ToUpper();
                    p.Produto = produtos;
                    p.Nome = CmProdutoNome.Text.Trim();
                    // With ProdutoNomeEditavel set to N, the typed name is replaced by the
                    // registered product name.
                    if (Modelo.Configuracao.RegraNegocio.ProdutoNomeEditavel == "N")
                        p.Nome = p.Produto.Nome;
                    p.CodVendedor = nota.Vendedor.Codigo;
                    p.Proporcao = p.Produto.Secundario.Proporcao;
                    p.Quantidade = decimal.Parse(CmQuantidade.Text);
                    p.Proporcao = p.Produto.Secundario.Proporcao;
                    // QuantidadeReal is the entered quantity in base units, truncated to 8 places.
                    // For example, 2 boxes with a proportion of 12 give 24.
                    p.QuantidadeReal = Modelo._Util.Util.Truncar(p.Quantidade * p.Proporcao, 8);
                    p.Unidade = produtos.Unidade;
                    p.VrUnit = Modelo._Util.Util.Truncar(decimal.Parse(CmVrUnitario.Text), 8);
                    p.DescontoPartePerc = decimal.Parse(CmDescontoPerc.Text);
                    p.DescontoParteValor = decimal.Parse(CmDescontoValor.Text);
                    p.CFOP = new Modelo.Cadastro.CFOP { Codigo = CmCFOP.SelectedValue?.ToString() ?? "" };
                    p.CCT = new Modelo.Cadastro.CCT { Id = CbCCT.SelectedValue?.ToString() ?? "" };
                    p.Texto = CmTexto.Text.Trim();

                    // Valor is first the gross amount, then the net one. The discount joins the
                    // fixed part and the percentage of the gross, and it is truncated (not
                    // rounded) to cents before being subtracted. For example, 3 × 10.50 = 31.50; a
                    // fixed 1.00 plus 10% gives 1.00 + 3.15 = 4.15 and a net of 27.35. Likewise,
                    // 3.333% of 31.50 is 1.0499, which becomes 1.04.
                    p.Valor = p.VrUnit * p.Quantidade;
                    p.Desconto = p.DescontoParteValor + (p.Valor * p.DescontoPartePerc / 100);
                    p.Desconto = decimal.Truncate(p.Desconto * 100) / 100;
                    p.Valor = p.Valor - p.Desconto;
                    p.Valor = decimal.Truncate(p.Valor * 100) / 100;

                    // The net value is shown at once, even if a later check rejects the line.
                    CmValor.Text = p.Valor.ToString();
                    decimal n = 0;
                    // Only products with Natureza M get a balance. For any other product, n stays
                    // 0, and that is what p.Saldo and the display receive.
                    if (produtos.Natureza == "M")
                    {
                        n = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, p.Produto.Codigo, nota.Filial.Codigo, nota.CodCCusto);
                        // Quantities already on other lines of this document for the same trimmed
                        // product code are taken from the balance. The line with the same item
                        // number is skipped, so editing a line doesn't count its old quantity
                        // against itself: 100 available and another line holding 30 leave 70.
                        foreach (var itemTemp in nota.Itens)
                        {
                            if (itemTemp.Item == p.Item) continue;
                            if (produtos.Codigo.Trim() == itemTemp.Produto.Codigo.Trim()) {
                                n -= itemTemp.QuantidadeReal;
                            }
                        }
                    }
                    // The availability check runs only when Fato starts with S, the product is
                    // stockable, negative balances are not allowed and TipoNota is not S. In every
                    // other case, any quantity passes.
                    if (nota.Fato.StartsWith("S"))
                    {
                        if (p.Produto.Estocavel == "S")
                        {
                            if (Modelo.Configuracao.RegraNegocio.SaldoNegativo != "S")
                            {
                                if (nota.TipoNota != "S")
                                {
                                    CmErro.SetError(CmDisponibilidade, "");
                                    // The check compares the balance, which is in base units after
                                    // QuantidadeReal was subtracted for the other lines, with this
                                    // item's QuantidadeReal, so both sides are in base units.
                                    if (n < p.QuantidadeReal)
                                    {
                                        CmErro.SetError(CmDisponibilidade, "Quantidade maior que a disponibilidade.");
                                        serr1 = false;
                                    }
                                }
                            }
                        }
                    }

                    // The balance is kept on the line and shown with four decimals whether or not
                    // the availability check passed.
                    p.Saldo = n;
                    CmDisponibilidade.Text = n.ToString("N4");


                    // The price checks below read PrecoUnitTabela, its minimum and maximum, and
                    // CodTabelaPreco from p after this call. It therefore comes after VrUnit,
                    // Quantidade and Valor are set and before those checks.
                    Persistencia.Configuracao.RegraPrecoDAL.Integrar(nota, p);

                    // This minimum applies only when Fato is exactly SAI, and it is waived when
                    // PrecoAlteracao is S. The limit is the table price times the proportion, e.g.
                    // 5.00 × 12 = 60.00 for a box of 12.
                    if (nota.Fato == "SAI")
                    {
                        if (p.VrUnit < p.PrecoUnitTabela * produtos.Secundario.Proporcao)
                        {
                            if (Modelo.Configuracao.RegraNegocio.PrecoAlteracao != "S")
                            {
                                CmErro.SetError(CmVrUnitario, "Preço não pode ser menor que o definido pela tabela " + (p.PrecoUnitTabela * produtos.Secundario.Proporcao));
                                serr1 = false;
                            }
                        }
                    }


                    // Table prices are scaled by the secondary proportion only after the "SAI"
                    // minimum-price check. That check therefore scales the table price itself,
                    // while the tolerance checks below use the scaled values.
                    p.PrecoUnitTabela = p.PrecoUnitTabela * produtos.Secundario.Proporcao;
                    p.PrecoUnitTabelaMin = p.PrecoUnitTabelaMin * produtos.Secundario.Proporcao;
                    p.PrecoUnitTabelaMax = p.PrecoUnitTabelaMax * produtos.Secundario.Proporcao;
                    // A zero quantity skips the tolerance checks, which divide by the quantity.
                    if (p.Quantidade != 0)
                    {
                        if (nota.Fato.StartsWith("S"))
                        {
                            // vrprec is the net price per unit after discount, so a discount can
                            // push it below the minimum. The band is 5% on each side: a maximum of
                            // 10.00 allows up to 10.50, and a minimum of 8.00 allows down to 7.60.
                            decimal vrprec = p.Valor / p.Quantidade;
                            if (vrprec > p.PrecoUnitTabelaMax * 1.05m)
                            {
                                CmErro.SetError(CmVrUnitario, "Preço " + vrprec + " maior que o máximo permitido (" + p.PrecoUnitTabelaMax + ") pela tabela de preço: " + p.CodTabelaPreco + " ");
                                serr1 = false;
                            }

                            if (vrprec < p.PrecoUnitTabelaMin * 0.95m)
                            {
                                CmErro.SetError(CmVrUnitario, "Preço " + vrprec + " menor que o mínimo permitido (" + p.PrecoUnitTabelaMin + ") pela tabela de preço: " + p.CodTabelaPreco + " ");
                                serr1 = false;
                            }
                        }

                        if (nota.Fato.StartsWith("E"))
                        {
                            // For entries, the band is checked only when the table gives a
                            // positive maximum. Without one, any price is accepted.
                            if (p.PrecoUnitTabelaMax > 0)
                            {
                                decimal vrprec = p.Valor / p.Quantidade;
                                if (vrprec > p.PrecoUnitTabelaMax * 1.05m || vrprec < p.PrecoUnitTabelaMin * 0.95m)
                                {
                                    CmErro.SetError(CmVrUnitario, "Preço " + vrprec + " fora do intervalo de tolerância. (" + p.PrecoUnitTabelaMin + " a " + p.PrecoUnitTabelaMax + ") pela tabela de preço: " + p.CodTabelaPreco + " ");
                                    serr1 = false;
                                }
                            }
                        }
                    }

                    // CFOP and CCT were created holding only their code and id. Ler fills the
                    // rest, so Destinacao and MatTerceiros are read after these calls.
                    Persistencia.Cadastro.CFOPDAL.Ler(p.CFOP);
                    Persistencia.Cadastro.CCTDAL.Ler(p.CCT);
                    p.Destinacao = p.CFOP.Destinacao;
                    // The product's average cost goes into all three average-cost fields, so the
                    // line starts with the previous and current average cost equal.
                    p.CustoMedio = p.Produto.CustoMedio;
                    p.CustoMedioAnterior = p.Produto.CustoMedio;
                    p.CustoMedioAtual = p.Produto.CustoMedio;
                    p.Custo = p.Produto.Custo;
                    p.Cest = p.Produto.CodCest;
                    p.NomeExtra = p.Produto.NomeExtra;

                    // Ownership defaults to P and becomes T when the CFOP marks third-party
                    // material.
                    p.Propriedade = "P";
                    if (p.CFOP.MatTerceiros == "S") p.Propriedade = "T";
                    p.Destinacao = p.CFOP.Destinacao;

                    // Lots and series are collected only when TipoNota is not S. The dialogs
                    // receive nota and the copy p, so anything they record on p is stored only if
                    // the line is accepted.
                    if (nota.TipoNota != "S")
                    {
                        if (p.Produto.Lote == "S")
                        {
                            // Documents whose Fato starts with S open the output lot dialog; all
                            // others open the input one.
                            if (nota.Fato.StartsWith("S"))
                            {
                                FmMVLotesSaida frmitemlote = new FmMVLotesSaida(nota, p);
                                frmitemlote.ShowDialog();
                            }
                            else
                            {
                                FmMVLotesEntrada frm = new FmMVLotesEntrada(nota, p);
                                frm.ShowDialog();
                            }

                            // Prosseguir is read after the dialog closes. When it is false,
                            // nothing is stored and focus goes to the back button.
                            if (!Modelo.Cadastro.Comum.Prosseguir)
                            {
                                CmVoltar.Focus();
                                serr1 = false;
                                return;
                            }
                        }

                        if (p.Produto.Serie == "S")
                        {
                            // Both branches open FmMVSeries with the same arguments, whatever the
                            // Fato.
                            if (nota.Fato.StartsWith("S"))
                            {
                                FmMVSeries frm = new FmMVSeries(nota, p);
                                frm.ShowDialog();
                            }
                            else
                            {
                                FmMVSeries frm = new FmMVSeries(nota, p);
                                frm.ShowDialog();
                            }
                            if (!Modelo.Cadastro.Comum.Prosseguir)
                            {
                                CmVoltar.Focus();
                                serr1 = false;
                                return;
                            }
                        }
                    }
                }

                // serr1 is still true here only when every check passed and no dialog was
                // cancelled.
                if (serr1)
                {
                    // Quality rules are applied to p before it is stored.
                    Persistencia.Configuracao.RegraQualidadeDAL.Integrar(nota, p);

                    bool serdup = false;
                    // An existing line with the same number is replaced by the edited copy;
                    // otherwise p is appended. This path therefore never gives a number a second
                    // line.
                    for (int k = 0; k < nota.Itens.Count; k++)
                        if (p.Item == nota.Itens[k].Item)
                        {
                            nota.Itens[k] = p;
                            serdup = true;
                            break;
                        }

                    if (!serdup)
                    {
                        nota.Itens.Add(p);
                    }
                }
                // The item grid is refreshed whether or not the line was stored, but not after an
                // exception.
                MostrarItens();
            }
            catch (Exception exc)
            {
                // Any exception in the steps above is shown with its message. Focus then goes to
                // the back button and afterwards, as on every path without an early return, to the
                // item field.
                MessageBox.Show(Name + " - Falha na inserção de item.\n" + exc.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
            }
            CmItem.Focus();
        }

        /// <summary>
        /// Removes the first line whose number equals CmItem. An unused number changes nothing but
        /// still refreshes the grid.
        /// </summary>
        private void CmExcluir_Click(object sender, EventArgs e)
        {
            CmCalcular.Text = "Cálculo Parcial";
            try
            {
                CmErro.SetError(CmItem, "");
                if (Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 999999) != "")
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    CmItem.Focus();
                    return;
                }
                int num = int.Parse(CmItem.Text);
                for (int k = 0; k < nota.Itens.Count; k++)
                {
                    if (num == nota.Itens[k].Item)
                    {
                        nota.Itens.RemoveAt(k);
                        break;
                    }
                }
                MostrarItens();
            }
            catch
            {
                MessageBox.Show(Name + " - Falha na exclusão de item.", "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
                return;
            }
            CmItem.Focus();
        }

        /// <summary>
        /// This handler is empty. When it is attached to the grid's DataError event, the grid shows
        /// no default error dialog for bad cell values, and the error is dropped.
        /// </summary>
        private void CmTabela_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// On leaving the field, an invalid percentage is marked and replaced by 0, so
        /// PegarDespesasEDeducoes can parse it later. Focus then moves to the advance button.
        /// </summary>
        private void CmDescontoPercGeral_Leave(object sender, EventArgs e)
        {
            CmCalcular.Text = "Cálculo Parcial";
            CmErro.SetError(CmDescontoPercGeral, "");
            if (!Modelo._Util.Util.ConsistirNum(CmDescontoPercGeral.Text, 4, 0, 100).Equals(""))
            {
                CmErro.SetError(CmDescontoPercGeral, "Percentual de desconto geral inválido");
                CmDescontoPercGeral.Text = (0).ToString();
                CmAvancar.Focus();
            }
        }

        /// <summary>
        /// This is the same rule for the fixed general discount: invalid text is marked and reset
        /// to 0.
        /// </summary>
        private void CmDescontoValorGeral_Leave(object sender, EventArgs e)
        {
            CmCalcular.Text = "Cálculo Parcial";
            CmErro.SetError(CmDescontoValorGeral, "");
            if (!Modelo._Util.Util.ConsistirNum(CmDescontoValorGeral.Text, 2, 0, 999999999).Equals(""))
            {
                CmErro.SetError(CmDescontoValorGeral, "Valor de desconto geral inválido");
                CmDescontoValorGeral.Text = (0).ToString();
                CmAvancar.Focus();
            }
        }

        /// <summary>
        /// Updates every expense row whose Codigo equals the selected code. A code with no row
        /// changes nothing, since no row is added here. nota.Despesas is only rebuilt from this
        /// grid by PegarDespesasEDeducoes.
        /// </summary>
        private void CmDespesaEditar_Click(object sender, EventArgs e)
        {
            CmCalcular.Text = "Cálculo Parcial";
            try
            {
                CmErro.SetError(CmDespesaValor, "");
                if (!Modelo._Util.Util.ConsistirNum(CmDespesaValor.Text, 2, 0, 9999999).Equals(""))
                {
                    CmErro.SetError(CmDespesaValor, "Valor da despesa inválido.");
                    CmDespesaCodigo.Focus();
                    return;
                }

                CmErro.SetError(CmDespesaTexto, "");
                if (!Modelo._Util.Util.ConsistirAlfaBranco(CmDespesaTexto.Text, 60).Equals(""))
                {
                    CmErro.SetError(CmDespesaTexto, "Text da despesa inválido.");
                    CmDespesaCodigo.Focus();
                    return;
                }

                for (int k = 0; k < CmDespesas.Rows.Count; k++)
                {
                    // Both sides default to an empty string and are trimmed, so a null cell
                    // matches only when nothing is selected.
                    if ((CmDespesas.Rows[k].Cells["Codigo"].Value?.ToString() ?? "").Trim().Equals((((ListControl)CmDespesaCodigo).SelectedValue?.ToString() ?? "").Trim()))
                    {
                        CmDespesas.Rows[k].Cells["Valor"].Value = decimal.Parse(CmDespesaValor.Text);
                        CmDespesas.Rows[k].Cells["DentroFora"].Value = (((ListControl)CmDespesaDentroFora).SelectedValue?.ToString() ?? "").Trim();
                        CmDespesas.Rows[k].Cells["Texto"].Value = CmDespesaTexto.Text.Trim();
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Name + " - Falha na edição de despesa.\n" + exc.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
            }
            CmDespesaCodigo.Focus();
        }

        /// <summary>
        /// Fills the deduction value when its field gets focus, as base × rate / 100 truncated to
        /// cents. For example, 1000 at 2.5 gives 25, and 333.33 at 1.5 gives 4.99995, shown as
        /// 4.99. Invalid input marks its field, sends focus back to the code field and leaves the
        /// value as it was.
        /// </summary>
        private void CmDeducaoValor_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmDeducaoBase, "");
            if (!Modelo._Util.Util.ConsistirNum(CmDeducaoBase.Text, 2, 0, 9999999).Equals(""))
            {
                CmErro.SetError(CmDeducaoBase, "Valor da base de dedução inválido.");
                CmDeducaoCodigo.Focus();
            }
            else
            {
                CmErro.SetError(CmDeducaoAliquota, "");
                if (!Modelo._Util.Util.ConsistirNum(CmDeducaoAliquota.Text, 2, 0, 100).Equals(""))
                {
                    CmErro.SetError(CmDeducaoAliquota, "Valor da alíquota de dedução inválido.");
                    CmDeducaoCodigo.Focus();
                }
                else
                    CmDeducaoValor.Text = (Decimal.Truncate(decimal.Parse(CmDeducaoBase.Text) * decimal.Parse(CmDeducaoAliquota.Text) / 100 * 100) / 100).ToString();
            }
        }

        /// <summary>
        /// Checks base, rate and value, then writes them with the operation and revenue type into
        /// every deduction row with the selected code. The value is checked on its own, so a number
        /// typed over the computed one is kept.
        /// </summary>
        private void CmDeducoesEditar_Click(object sender, EventArgs e)
        {
            CmCalcular.Text = "Cálculo Parcial";
            try
            {
                CmErro.SetError(CmDeducaoBase, "");
                if (!Modelo._Util.Util.ConsistirNum(CmDeducaoBase.Text, 2, 0, 9999999).Equals(""))
                {
                    CmErro.SetError(CmDeducaoBase, "Valor da base de dedução inválido.");
                    CmDeducaoCodigo.Focus();
                    return;
                }

                CmErro.SetError(CmDeducaoAliquota, "");
                if (!Modelo._Util.Util.ConsistirNum(CmDeducaoAliquota.Text, 2, 0, 100).Equals(""))
                {
                    CmErro.SetError(CmDeducaoAliquota, "Valor da alíquota de dedução inválido.");
                    CmDeducaoCodigo.Focus();
                    return;
                }

                CmErro.SetError(CmDeducaoValor, "");
                if (!Modelo._Util.Util.ConsistirNum(CmDeducaoValor.Text, 2, 0, 9999999).Equals(""))
                {
                    CmErro.SetError(CmDeducaoValor, "Valor da dedução inválido.");
                    CmDeducaoCodigo.Focus();
                    return;
                }

                for (int k = 0; k < CmDeducoes.Rows.Count; k++)
                {
                    if ((CmDeducoes.Rows[k].Cells["Codigo"].Value?.ToString() ?? "").Trim().Equals((((ListControl)CmDeducaoCodigo).SelectedValue?.ToString() ?? "").Trim()))
                    {
                        CmDeducoes.Rows[k].Cells["Base"].Value = decimal.Parse(CmDeducaoBase.Text);
                        CmDeducoes.Rows[k].Cells["Aliquota"].Value = decimal.Parse(CmDeducaoAliquota.Text);
                        CmDeducoes.Rows[k].Cells["Valor"].Value = decimal.Parse(CmDeducaoValor.Text);
                        CmDeducoes.Rows[k].Cells["Operacao"].Value = (((ListControl)CmDeducaoOperacao).SelectedValue?.ToString() ?? "").Trim();
                        CmDeducoes.Rows[k].Cells["Tipo"].Value = (((ListControl)CmDeducaoTipoReceita).SelectedValue?.ToString() ?? "").Trim();
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Name + " - Falha na edição de dedução.\n" + exc.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
            }
            CmDeducaoCodigo.Focus();
        }

        /// <summary>
        /// Rebuilds nota.Despesas and nota.Deducoes from the grids and copies the general discounts
        /// into nota. Both lists are cleared first, so repeated calls don't duplicate entries.
        /// Returns false when any grid cell fails; an invalid general discount is reset to 0 and
        /// doesn't affect the result.
        /// </summary>
        private Boolean PegarDespesasEDeducoes()
        {
            Boolean serr = true;

            CmErro.SetError(CmDescontoValorGeral, "");
            if (!Modelo._Util.Util.ConsistirNum(CmDescontoValorGeral.Text, 2, 0, 999999999).Equals(""))
            {
                CmErro.SetError(CmDescontoValorGeral, "Valor de desconto geral inválido");
                CmDescontoValorGeral.Text = (0).ToString();
            }

            CmErro.SetError(CmDescontoPercGeral, "");
            if (!Modelo._Util.Util.ConsistirNum(CmDescontoPercGeral.Text, 4, 0, 100).Equals(""))
            {
                CmErro.SetError(CmDescontoPercGeral, "Percentual de desconto geral inválido");
                CmDescontoPercGeral.Text = (0).ToString();
            }

            nota.DescontoGeralValor = decimal.Parse(CmDescontoValorGeral.Text);
            nota.DescontoGeralPerc = decimal.Parse(CmDescontoPercGeral.Text);
            nota.Despesas.Clear();
            // An invalid expense row is marked and skipped. Rows whose value is zero are also left
            // out of nota.Despesas.
            for (int k = 0; k < CmDespesas.Rows.Count; k++)
            {
                string wvalor = (CmDespesas.Rows[k].Cells["Valor"].Value?.ToString() ?? "").Trim();
                if (!Persistencia.Cadastro.MVDAL.ConsistirDescontoValor(wvalor).Equals(""))
                {
                    CmDespesas.Rows[k].Cells["Valor"].ErrorText = "Valor da despesa inválido";
                    serr = false;
                    continue;
                }

                if (decimal.Parse(CmDespesas.Rows[k].Cells["Valor"].Value?.ToString() ?? "") != decimal.Zero)
                {
                    MVDespesa desp = new MVDespesa();
                    desp.Codigo = (CmDespesas.Rows[k].Cells["Codigo"].Value?.ToString() ?? "").Trim();
                    desp.Valor = decimal.Parse(CmDespesas.Rows[k].Cells["Valor"].Value?.ToString() ?? "");
                    desp.FlagDentroFora = (CmDespesas.Rows[k].Cells["DentroFora"].Value?.ToString() ?? "").Trim();
                    desp.Texto = (CmDespesas.Rows[k].Cells["Texto"].Value?.ToString() ?? "").Trim();
                    nota.Despesas.Add(desp);
                }
            }

            nota.Deducoes.Clear();
            // Each deduction row checks all three numbers, so every bad cell gets its error text.
            // serr is shared by all rows: once one row fails, neither it nor any later row is
            // added, while rows before it stay in the list.
            for (int k = 0; k < CmDeducoes.Rows.Count; k++)
            {
                string wval = (CmDeducoes.Rows[k].Cells["Base"].Value?.ToString() ?? "").Trim();
                if (!Persistencia.Cadastro.MVDAL.ConsistirDescontoValor(wval).Equals(""))
                {
                    CmDeducoes.Rows[k].Cells["Base"].ErrorText = "Valor base da dedução inválido";
                    serr = false;
                }

                wval = (CmDeducoes.Rows[k].Cells["Aliquota"].Value?.ToString() ?? "").Trim();
                if (!Persistencia.Cadastro.MVDAL.ConsistirDescontoPerc(wval).Equals(""))
                {
                    CmDeducoes.Rows[k].Cells["Aliquota"].ErrorText = "Alíquota da dedução inválido";
                    serr = false;
                }

                wval = (CmDeducoes.Rows[k].Cells["Valor"].Value?.ToString() ?? "").Trim();
                if (!Persistencia.Cadastro.MVDAL.ConsistirDescontoValor(wval).Equals(""))
                {
                    CmDeducoes.Rows[k].Cells["Valor"].ErrorText = "Valor da dedução inválido";
                    serr = false;
                }

                if (serr)
                {
                    MVDeducao dedu = new MVDeducao();
                    dedu.Tipo = (CmDeducoes.Rows[k].Cells["Codigo"].Value?.ToString() ?? "").Trim();
                    dedu.Operacao = (CmDeducoes.Rows[k].Cells["Operacao"].Value?.ToString() ?? "").Trim();
                    dedu.VrBase = decimal.Parse(CmDeducoes.Rows[k].Cells["Base"].Value?.ToString() ?? "");
                    dedu.Aliquota = decimal.Parse(CmDeducoes.Rows[k].Cells["Aliquota"].Value?.ToString() ?? "");
                    dedu.Valor = decimal.Parse(CmDeducoes.Rows[k].Cells["Valor"].Value?.ToString() ?? "");
                    dedu.TipoReceita = CmDeducoes.Rows[k].Cells["Tipo"].Value.ToString()?.Trim() ?? "";
                    nota.Deducoes.Add(dedu);
                }
            }
            return serr;
        }

        /// <summary>
        /// Sets the shared flag to false before closing; Avanco sets the same flag to true when it
        /// finishes.
        /// </summary>
        private void CmVoltar_Click(object sender, EventArgs e)
        {
            Modelo.Cadastro.Comum.Prosseguir = false;
            Close();
        }

        /// <summary>
        /// Shows an interim total. It rebuilds the lists and ignores their result, runs
        /// CalculoParcial on nota, and writes nota.Valor with two decimals into the button caption
        /// before refreshing the panels.
        /// </summary>
        private void CmCalcular_Click(object sender, EventArgs e)
        {
            PegarDespesasEDeducoes();
            Persistencia.Cadastro.MVDAL.CalculoParcial(nota);
            CmCalcular.Text = nota.Valor.ToString("N2");
            MostrarTotais(nota);
            MostrarImpostos();
            MostrarDeducoes();
            MostrarLotes();
            MostrarSeries();
        }

        /// <summary>
        /// Both buttons run Avanco; ajusteImpostos decides whether the tax adjustment dialog opens
        /// between the partial and final calculations.
        /// </summary>
        private void CmAvancar_Click(object sender, EventArgs e)
        {
            ajusteImpostos = false;
            Avanco();
        }

        private void CmAjustar_Click(object sender, EventArgs e)
        {
            ajusteImpostos = true;
            Avanco();
        }

        /// <summary>
        /// Stops with a message if the grids hold errors. Otherwise it checks lots, calculates,
        /// optionally adjusts taxes and calculates the final values, then closes with Prosseguir
        /// set to true.
        /// </summary>
        private void Avanco()
        {
            if (!PegarDespesasEDeducoes())
            {
                MessageBox.Show(Name + " - Erros na captação de despesas e deduções nos itens.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
            }
            else
            {
                // For TipoNota other than S, any lot-controlled item whose lot quantities don't
                // add up to QuantidadeReal reopens its lot dialog; for example, lots of 10 and 12
                // against 24 base units. Cancelling there returns without calculating or closing.
                if (nota.TipoNota != "S")
                    foreach (var item in nota.Itens)
                    {
                        if (item.Produto.Lote == "S")
                        {
                            decimal qtotlote = 0;
                            foreach (var nlote in item.Lotes)
                                qtotlote += nlote.Quantidade;
                            if (qtotlote != item.QuantidadeReal)
                            {
                                if (nota.Fato.StartsWith("S"))
                                {
                                    FmMVLotesSaida frmitemlote = new FmMVLotesSaida(nota, item);
                                    frmitemlote.ShowDialog();
                                }
                                else
                                {
                                    FmMVLotesEntrada frm = new FmMVLotesEntrada(nota, item);
                                    frm.ShowDialog();
                                }
                                if (!Modelo.Cadastro.Comum.Prosseguir)
                                {
                                    CmVoltar.Focus();
                                    return;
                                }
                            }
                        }
                    }

                // The partial calculation runs first, so nota holds current values when the tax
                // dialog receives it.
                Persistencia.Cadastro.MVDAL.CalculoParcial(nota);
                if (ajusteImpostos)
                {
                    FmMVImpostos2 frm = new FmMVImpostos2((object)nota);
                    frm.ShowDialog();
                }
                // The lists are rebuilt from the grids again right before the final calculation,
                // after the tax dialog; its return value is not checked here.
                PegarDespesasEDeducoes();
                Persistencia.Cadastro.MVDAL.CalculoFinal(nota);
                // The general discount fields are zeroed only after CalculoFinal has used the
                // values already copied into nota.
                CmDescontoPercGeral.Text = (0).ToString();
                CmDescontoValorGeral.Text = (0).ToString();
                CmCalcular.Text = nota.Valor.ToString();
                Modelo.Cadastro.Comum.Prosseguir = true;
                Close();
            }
        }

    }
}
