/*
 * These handlers edit the phases of the order held in the form's `os` object, along with each
 * phase's insumos, operations and phase models, and they fill the requisitions grid. Every edit
 * follows the same path: validators return an empty string when a field is good and message text
 * when it is not, the matching object is found by its trimmed code, the lists in `os.Fases` are
 * changed in place, and `Mostragem(os)` redraws the form. A phase must already be in `os.Fases`
 * before its insumos, operations or models can be edited, because those handlers stop when the
 * phase code is not found. The field `ccustoInicial` is written when a phase is saved and read
 * when an insumo is built.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Modelo;
using Modelo._Util;
using TortaVio._Util;

using Persistencia.Cadastro;
using Persistencia.Producao;
using Modelo.Producao;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.Input.Enums;
using Syncfusion.WinForms.DataGrid;

using QRCoder;

namespace TortaVio.Producao
{
    public partial class FmPcpOS : Form
    {
        /// <summary>
        /// Validates the phase fields, then either updates the phase whose trimmed code matches or
        /// appends a new one, and redraws the form. When validation fails, the early returns leave
        /// focus on `CmSair`; focus moves back to the code field only after a save or a caught
        /// failure.
        /// </summary>
        private void CmFaseEditar_Click(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(CmFaseCodigo, "");

                // The code is checked on its own first so that a bad code is flagged on its field
                // and the method stops before the combined message. Once this check has passed,
                // the same call below adds nothing to `erro`.
                if (!PcpOSDAL.ConsistirCodigoFase(CmFaseCodigo.Text).Equals(""))
                {
                    CmErro.SetError(CmFaseCodigo, "Código de fase inválido.");
                    CmSair.Focus();
                    return;
                }

                // The texts from all checks are joined, so every problem appears together in one
                // message box rather than one at a time.
                string erro = "";

                erro += PcpOSDAL.ConsistirCodigoFase(CmFaseCodigo.Text);
                erro += PcpOSDAL.ConsistirFaseNome(CmFaseNome.Text);
                erro += PcpOSDAL.ConsistirProduto(CmFaseProduto.Text);
                erro += PcpOSDAL.ConsistirQuantidadeZero(CmFaseQuantidade.Text);
                // If nothing is selected, `SelectedValue` is null and `ToString()` throws. That
                // lands in the catch, which shows the failure box instead of the error list.
                erro += PcpOSDAL.ConsistirCCusto(CmFaseCCustos.SelectedValue.ToString());
                erro += PcpOSDAL.ConsistirDestino(CmFaseDestino.SelectedValue.ToString());

                if (!erro.Equals(""))
                {
                    MessageBox.Show(Name + " - Erros detectados\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // This new object is kept only when no phase matches. Otherwise it is replaced by
                // the reference to the listed phase, so the assignments below change that phase in
                // place.
                PcpOSFase fase = new PcpOSFase();
                fase.CodFase = CmFaseCodigo.Text.Trim();
                bool existe = false;

                // The first phase whose trimmed code equals the trimmed input is used. The loop
                // breaks there, so later phases with the same code are never touched.
                for (int i = 0; i < os.Fases.Count; i++)
                {
                    if (os.Fases[i].CodFase.Trim().Equals(fase.CodFase))
                    {
                        fase = os.Fases[i];
                        existe = true;
                        break;
                    }
                }

                fase.Nome = CmFaseNome.Text.Trim();
                fase.Produto.Codigo = CmFaseProduto.Text.Trim();
                // The product name is copied from the form's name box. It is not read again from
                // the product catalogue.
                fase.Produto.Nome = CmFaseProdutoNome.Text.Trim();
                // `decimal.Parse` uses the current culture. If it rejects the text, the exception
                // goes to the catch, and on an existing phase the name and product set above are
                // already changed.
                fase.Quantidade = decimal.Parse(CmFaseQuantidade.Text);
                fase.CodCCusto = CmFaseCCustos.SelectedValue.ToString();
                // Kept for `CmInsumoEditar_Click`, which uses it as the starting cost center of an
                // insumo it builds.
                ccustoInicial = fase.CodCCusto;
                fase.Destino = CmFaseDestino.SelectedValue.ToString();
                // Example: product "P100" with name "Farinha" gives the description "P100
                // Farinha".
                fase.Descricao = CmFaseProduto.Text.Trim() + " " + CmFaseProdutoNome.Text.Trim();

                // Only a phase that did not match is appended; a matched phase was already changed
                // through its reference.
                if (!existe)
                {
                    os.Fases.Add(fase);
                }

                Mostragem(os);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na edição de fase.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }

            CmFaseCodigo.Focus();
        }

        /// <summary>
        /// Removes the first phase whose trimmed code matches the trimmed input, and its insumos
        /// and operations go with it because they live inside the phase object. There is no
        /// validation: if nothing matches, the list is unchanged but the form is still redrawn.
        /// </summary>
        private void CmFaseExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                PcpOSFase fase = new PcpOSFase();
                fase.CodFase = CmFaseCodigo.Text.Trim();

                for (int i = 0; i < os.Fases.Count; i++)
                {
                    if (os.Fases[i].CodFase.Trim().Equals(fase.CodFase))
                    {
                        os.Fases.RemoveAt(i);
                        // Stopping after the first removal means the shift of later indexes after
                        // `RemoveAt` does not matter.
                        break;
                    }
                }

                Mostragem(os);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + "- Falha na exclusão de fase\n" + ex.Message + Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks that the typed code names a phase and shows that phase's name. The loop has no
        /// break, so if codes repeat, the name of the last match is shown. When no phase matches,
        /// the name box keeps its earlier text and only the error icon is set.
        /// </summary>
        private void CmInsumoFase_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmInsumoFase, "");
            bool fase = false;

            foreach (PcpOSFase ff in os.Fases)
            {
                if (CmInsumoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                {
                    fase = true;
                    CmInsumoFaseNome.Text = ff.Nome;
                }
            }

            if (!fase)
            {
                CmErro.SetError(CmInsumoFase, "Não existe a fase.");
                CmSair.Focus();
            }
        }

        /// <summary>
        /// Once the phase exists, this looks up the insumo with the typed order number in that
        /// phase and fills the insumo fields from it. If there is none, the fields are filled from
        /// a fresh `PcpOSInsumo`, and the edit button switches between "Incluir" and "Editar".
        /// </summary>
        private void CmInsumoOrdem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmInsumoFase, "");
            bool fase = false;
            PcpOSInsumo ins;

            foreach (PcpOSFase ff in os.Fases)
            {
                if (CmInsumoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                {
                    fase = true;
                    CmInsumoFaseNome.Text = ff.Nome;
                }
            }

            if (!fase)
            {
                CmErro.SetError(CmInsumoFase, "Não existe a fase.");
                CmSair.Focus();
                return;
            }
            else
            {
                // The flag is reused here to mean "an insumo with this order was found in the
                // phase".
                fase = false;
                CmInsumoExcluir.Enabled = false;

                /* LER INSUMO E PRÉ-PREENCHER COM O QUE FOI ENCONTRADO */
                ins = new PcpOSInsumo();
                ins.CodFase = CmInsumoFase.Text.Trim();
                ins.Ordem = CmInsumoOrdem.Text.Trim();

                // No loop breaks, so when several insumos share the order number, the last one
                // found fills the form.
                foreach (PcpOSFase ff in os.Fases)
                {
                    if (CmInsumoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                    {
                        foreach (PcpOSInsumo ic in ff.Insumos)
                        {
                            if (CmInsumoOrdem.Text.Trim().Equals(ic.Ordem.Trim()))
                            {
                                fase = true;
                                ins = ic;
                                CmInsumoExcluir.Enabled = true;
                            }
                        }
                    }
                }

                CmInsumoProduto.Text = ins.Produto.Codigo;
                CmInsumoProdutoNome.Text = ins.Produto.Nome;
                // The quantity shown is passed through `Util.Truncar` with the product's
                // `Multiplo`, so it can differ from the stored `QuantidadeConsumidaPrevista`.
                CmInsumoQuantidade.Text = Util.Truncar(ins.QuantidadeConsumidaPrevista, ins.Produto.Multiplo).ToString();
                CmInsumoUnidade.Text = ins.Produto.Unidade;
                CmInsumoOrigem.SelectedValue = ins.Origem;

                // The final button state is decided here from the flag alone, which overrides the
                // enabling done inside the loop.
                CmInsumoEditar.Text = "Incluir Insumo";
                CmInsumoExcluir.Enabled = false;

                if (fase)
                {
                    CmInsumoEditar.Text = "Editar Insumo";
                    CmInsumoExcluir.Enabled = true;
                }
            }
        }

        /// <summary>
        /// When the code passes the engineering product check, `ProdutoDAL.Ler` fills `pro` and
        /// returns an empty string on success. Only then are the name and unit boxes updated; on
        /// any failure they keep their earlier text. The code is passed to `Ler` untrimmed.
        /// </summary>
        private void CmInsumoProduto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmInsumoProduto, "");
            
            if (!PcpEngenhariaDAL.ConsistirProduto(CmInsumoProduto.Text).Equals(""))
            {
                CmErro.SetError(CmInsumoProduto, "Produto usado na fase inválido");
            }
            else
            {
                Produto pro = new Produto();
                pro.Codigo = CmInsumoProduto.Text;

                string erro = ProdutoDAL.Ler(pro);

                if (erro.Equals(""))
                {
                    CmInsumoProdutoNome.Text = pro.Nome;
                    CmInsumoUnidade.Text = pro.Unidade;
                }
            }
        }

        /// <summary>
        /// F1 opens the product search dialog modally, and the chosen code comes back through the
        /// shared static `Comum.PesquisaColuna1`. The value is cleared before the dialog opens so
        /// that a code left by an earlier search is not taken as a choice. If the dialog closes
        /// with it still empty, the field is left alone.
        /// </summary>
        private void CmInsumoProduto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmProdutosPesq tela = new TortaVio.Pesquisa.FmProdutosPesq();
                tela.ShowDialog();

                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    // Setting `Text` does not fill the name and unit; that happens in
                    // `CmInsumoProduto_Leave` when focus leaves the field.
                    CmInsumoProduto.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Only sets or clears the error icon; nothing is blocked here, and the save handler runs
        /// the same check again.
        /// </summary>
        private void CmInsumoQuantidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmInsumoQuantidade, "");
            if (!PcpEngenhariaDAL.ConsistirInsumoQuantidade(CmInsumoQuantidade.Text).Equals(""))
            {
                CmErro.SetError(CmInsumoQuantidade, "Quantidade usada inválida");
            }
        }

        /// <summary>
        /// Validates the insumo, then builds a new `PcpOSInsumo` and puts it in the phase. It
        /// replaces an existing insumo only when both the order number and the product code match;
        /// otherwise it appends. Example: with order "1" holding product "A", saving order "1" with
        /// product "B" leaves two insumos with order "1".
        /// </summary>
        private void CmInsumoEditar_Click(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(CmInsumoFase, "");
                bool fase = false;

                foreach (PcpOSFase ff in os.Fases)
                {
                    if (CmInsumoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                    {
                        fase = true;
                        CmInsumoFaseNome.Text = ff.Nome;
                    }
                }

                if (!fase)
                {
                    CmErro.SetError(CmInsumoFase, "Não existe a fase.");
                    CmSair.Focus();
                    return;
                }

                string erro = "";

                erro += PcpEngenhariaDAL.ConsistirCodigoFase(CmInsumoFase.Text);
                erro += PcpEngenhariaDAL.ConsistirOrdem(CmInsumoOrdem.Text);
                erro += PcpEngenhariaDAL.ConsistirProduto(CmInsumoProduto.Text);
                erro += PcpEngenhariaDAL.ConsistirInsumoQuantidade(CmInsumoQuantidade.Text);
                // As with the phase form, an empty origin selection makes `ToString()` throw into
                // the catch.
                erro += PcpEngenhariaDAL.ConsistirOrigem(CmInsumoOrigem.SelectedValue.ToString());

                if (!erro.Equals(""))
                {
                    MessageBox.Show(Name + " - Erros detectados no insumo\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // Only a placeholder; it is replaced by the matching phase in the loop below.
                PcpOSFase ff1 = new PcpOSFase();
                PcpOSInsumo ins = new PcpOSInsumo();

                ins.CodFase = CmInsumoFase.Text.Trim();
                ins.Ordem = CmInsumoOrdem.Text.Trim();
                ins.Produto.Codigo = CmInsumoProduto.Text.Trim();
                ins.Produto.Nome = CmInsumoProdutoNome.Text.Trim();
                ins.QuantidadeConsumidaPrevista = decimal.Parse(CmInsumoQuantidade.Text);
                ins.Origem = CmInsumoOrigem.SelectedValue.ToString();
                // Overwritten below with the cost center of the phase the insumo is put in.
                ins.CodCCusto = ccustoInicial;

                // The flag is reused here to mean "an existing insumo was replaced".
                fase = false;

                // There is no break, so if phase codes repeat, the same insumo object is placed in
                // each matching phase.
                foreach (PcpOSFase ff in os.Fases)
                {
                    if (CmInsumoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                    {
                        ff1 = ff;

                        // QUANDO SE TRATAR DE SUBSTITUIÇÃO DE INSUMO DEVE-SE BUSCAR PELO PRODUTO
                        // BUSCAR O PRODUTO
                        for (int j = 0; j < ff1.Insumos.Count; j++)
                        {
                            if (CmInsumoOrdem.Text.Trim().Equals(ff1.Insumos[j].Ordem.Trim()))
                            {
                                if(CmInsumoProduto.Text.Trim().Equals(ff1.Insumos[j].Produto.Codigo.Trim()))
                                {
                                    fase = true;
                                    // The whole object is swapped in, so values set on the old
                                    // insumo but not on this form are not kept; the cost center is
                                    // that of its own phase.
                                    ins.CodCCusto = ff1.CodCCusto;
                                    ff1.Insumos[j] = ins;
                                }
                            }
                        }

                        if (!fase)
                        {
                            // An appended insumo also takes the cost center of the phase it joins.
                            ins.CodCCusto = ff1.CodCCusto;
                            ff1.Insumos.Add(ins);
                        }
                    }
                }

                Mostragem(os);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na edição de insumo.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }

            CmInsumoFase.Focus();
        }

        /// <summary>
        /// Removes the first insumo whose trimmed order number matches in each phase with the typed
        /// code. The product is not compared, so when two insumos share an order number, the
        /// earlier one in the list goes. The break ends only the inner loop, so the search carries
        /// on through the remaining phases.
        /// </summary>
        private void CmInsumoExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                PcpOSInsumo ie = new PcpOSInsumo();
                ie.CodFase = CmInsumoFase.Text.Trim();
                ie.Ordem = CmInsumoOrdem.Text.Trim();

                for (int i = 0; i < os.Fases.Count; i++)
                {
                    if (os.Fases[i].CodFase.Trim().Equals(ie.CodFase))
                    {
                        for (int i1 = 0; i1 < os.Fases[i].Insumos.Count; i1++)
                        {
                            if (os.Fases[i].Insumos[i1].Ordem.Trim().Equals(ie.Ordem))
                            {
                                os.Fases[i].Insumos.RemoveAt(i1);
                                break;
                            }
                        }
                    }
                }

                Mostragem(os);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + "- Falha na exclusão de insumo de fase\n" + ex.Message + Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same check as for the insumo phase field, here for the operation phase field: it shows
        /// the name of the last matching phase or flags a missing one.
        /// </summary>
        private void CmOperacaoFase_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacaoFase, "");
            bool fase = false;

            foreach (PcpOSFase ff in os.Fases)
            {
                if (CmOperacaoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                {
                    fase = true;
                    CmOperacaoFaseNome.Text = ff.Nome;
                }
            }

            if (!fase)
            {
                CmErro.SetError(CmOperacaoFase, "Não existe a fase.");
                CmSair.Focus();
            }
        }

        /// <summary>
        /// Looks up the operation whose `Codigo` equals the typed order text in the phase. It fills
        /// minutes and description from that operation or from a fresh `PcpOSOperacao`, and sets
        /// the button to "Incluir" or "Editar". As with insumos, the last match wins.
        /// </summary>
        private void CmOperacaoOrdem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacaoFase, "");
            bool fase = false;
            PcpOSOperacao ins;

            foreach (PcpOSFase ff in os.Fases)
            {
                if (CmOperacaoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                {
                    fase = true;
                    CmOperacaoFaseNome.Text = ff.Nome;
                }
            }

            if (!fase)
            {
                CmErro.SetError(CmOperacaoFase, "Não existe a fase.");
                CmSair.Focus();
                return;
            }
            else
            {
                fase = false;
                CmOperacaoExcluir.Enabled = false;

                /* LER OPERAÇÃO E PRÉ-PREENCHER COM O QUE FOI ENCONTRADO */
                ins = new PcpOSOperacao();
                ins.CodFase = CmOperacaoFase.Text.Trim();
                ins.Codigo = CmOperacaoOrdem.Text.Trim();

                foreach (PcpOSFase ff in os.Fases)
                {
                    if (CmOperacaoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                    {
                        foreach (PcpOSOperacao ic in ff.Operacoes)
                        {
                            if (CmOperacaoOrdem.Text.Trim().Equals(ic.Codigo.Trim()))
                            {
                                fase = true;
                                ins = ic;
                                CmOperacaoExcluir.Enabled = true;
                            }
                        }
                    }
                }

                CmOperacaoMinutos.Text = ins.Minutos.ToString();
                CmOperacaoDescricao.Text = ins.Descricao.Trim();

                // The button state is set from the flag here, whatever was enabled inside the
                // loop.
                CmOperacaoEditar.Text = "Incluir Operacao";
                CmOperacaoExcluir.Enabled = false;

                if (fase)
                {
                    CmOperacaoEditar.Text = "Editar Operacao";
                    CmOperacaoExcluir.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Only flags the field; `CmOperacaoEditar_Click` checks the minutes again before saving.
        /// </summary>
        private void CmOperacaoMinutos_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacaoMinutos, "");
            if (!PcpEngenhariaDAL.ConsistirMinutos(CmOperacaoMinutos.Text).Equals(""))
            {
                CmErro.SetError(CmOperacaoMinutos, "Quantidade de minutos inválida");
            }
        }

        private void CmOperacaoDescricao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOperacaoDescricao, "");
            if (!PcpEngenhariaDAL.ConsistirDescricaoOperacao(CmOperacaoDescricao.Text).Equals(""))
            {
                CmErro.SetError(CmOperacaoDescricao, "Descrição inválida");
            }
        }

        /// <summary>
        /// Validates the operation, then builds a new `PcpOSOperacao`. Unlike insumos, an operation
        /// is matched by its code alone. Every operation with that code is replaced by the same new
        /// object, and one is appended only when none matched.
        /// </summary>
        private void CmOperacaoEditar_Click(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(CmOperacaoFase, "");
                bool fase = false;

                foreach (PcpOSFase ff in os.Fases)
                {
                    if (CmOperacaoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                    {
                        fase = true;
                        CmOperacaoFaseNome.Text = ff.Nome;
                    }
                }

                if (!fase)
                {
                    CmErro.SetError(CmOperacaoFase, "Não existe a fase.");
                    CmSair.Focus();
                    return;
                }

                string erro = "";

                erro += PcpEngenhariaDAL.ConsistirCodigoFase(CmOperacaoFase.Text);
                erro += PcpEngenhariaDAL.ConsistirOrdem(CmOperacaoOrdem.Text);
                erro += PcpEngenhariaDAL.ConsistirMinutos(CmOperacaoMinutos.Text);
                erro += PcpEngenhariaDAL.ConsistirDescricaoOperacao(CmOperacaoDescricao.Text);

                if (!erro.Equals(""))
                {
                    MessageBox.Show(Name + " - Erros detectados na operação\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                PcpOSFase ff1 = new PcpOSFase();
                PcpOSOperacao ins = new PcpOSOperacao();

                ins.CodFase = CmOperacaoFase.Text.Trim();
                ins.Codigo = CmOperacaoOrdem.Text.Trim();
                // `int.Parse` throws on text it cannot read, and the catch then shows the failure
                // box.
                ins.Minutos = int.Parse(CmOperacaoMinutos.Text);
                ins.Descricao = CmOperacaoDescricao.Text.Trim();

                fase = false;

                foreach (PcpOSFase ff in os.Fases)
                {
                    if (CmOperacaoFase.Text.Trim().Equals(ff.CodFase.Trim()))
                    {
                        ff1 = ff;

                        for (int j = 0; j < ff1.Operacoes.Count; j++)
                        {
                            if (CmOperacaoOrdem.Text.Trim().Equals(ff1.Operacoes[j].Codigo.Trim()))
                            {
                                fase = true;
                                ff1.Operacoes[j] = ins;
                            }
                        }

                        if (!fase)
                        {
                            ff1.Operacoes.Add(ins);
                        }
                    }
                }

                Mostragem(os);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na edição de operação.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }

            CmOperacaoFase.Focus();
        }

        /// <summary>
        /// Removes at most one operation with the matching code in each phase with the typed code,
        /// then redraws the form. Nothing is validated first, and an unmatched code leaves the
        /// lists unchanged.
        /// </summary>
        private void CmOperacaoExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                PcpEngenhariaOperacao ie = new PcpEngenhariaOperacao();
                ie.CodFase = CmOperacaoFase.Text.Trim();
                ie.Codigo = CmOperacaoOrdem.Text.Trim();

                for (int i = 0; i < os.Fases.Count; i++)
                {
                    if (os.Fases[i].CodFase.Equals(ie.CodFase))
                    {
                        for (int i1 = 0; i1 < os.Fases[i].Operacoes.Count; i1++)
                        {
                            if (os.Fases[i].Operacoes[i1].Codigo.Equals(ie.Codigo))
                            {
                                os.Fases[i].Operacoes.RemoveAt(i1);
                                break;
                            }
                        }
                    }
                }

                Mostragem(os);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + "- Falha na exclusão de operação de fase\n" + ex.Message + Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns whether the model's phase code names a phase in `os.Fases` and sets the error
        /// icon when it does not. On a match it also shows the phase name; with repeated codes, the
        /// last match's name is shown.
        /// </summary>
        private bool ValidaFaseModelo()
        {
            CmErro.SetError(CmCodigoFaseModelo, "");
            bool fase = false;

            foreach (PcpOSFase ff in os.Fases)
            {
                if (CmCodigoFaseModelo.Text.Trim().Equals(ff.CodFase.Trim()))
                {
                    CmModeloFaseNome.Text = ff.Nome;
                    fase = true;
                }
            }

            if (!fase)
            {
                CmErro.SetError(CmCodigoFaseModelo, "Não existe a fase.");
            }

            return fase;
        }

        /// <summary>
        /// The result is not used here; leaving the field only updates the name and the error icon.
        /// </summary>
        private void CmModeloFase_Leave(object sender, EventArgs e)
        {
            ValidaFaseModelo();
        }

        /// <summary>
        /// A null model leaves the form as it is. Otherwise the form switches to edit mode and
        /// every model field is filled from `modelo`.
        /// </summary>
        private void CarregaModeloFase(PcpOSFaseModelo? modelo)
        {
            if (modelo == null)
                return;

            CmModeloEditar.Text = "Editar modelo";
            CmModeloExcluir.Enabled = true;

            // Setting `SelectedValue` selects the combo item whose value equals the model code.
            CmModeloFase.SelectedValue = modelo.Modelo;
            CmCodigoFaseModelo.Text = modelo.CodigoFase;
            CmModeloFaseNome.Text = modelo.NomeFase;
            CmModeloTitulo.Text = modelo.Titulo;
            CmPrimeiroTexto.Text = modelo.PrimeiroTexto;
            CmSegundoTexto.Text = modelo.SegundoTexto;
            CmTerceiroTexto.Text = modelo.TerceiroTexto;
        }

        /// <summary>
        /// Returns the model whose trimmed `Modelo` equals the trimmed `codigoModelo`, looking only
        /// in the first phase whose trimmed code equals `codigoFase`. `codigoFase` itself is not
        /// trimmed, so callers pass it trimmed. The search stops at that first phase even when it
        /// has no match, and the result is then null. A model with a null `Modelo` never matches.
        /// </summary>
        private PcpOSFaseModelo? RetornaModeloFaseSelecionado(string codigoFase, string codigoModelo)
        {
            PcpOSFaseModelo? modelo = null;

            foreach (PcpOSFase fase in os.Fases)
            {
                if (codigoFase.Equals(fase.CodFase.Trim()))
                {
                    foreach (PcpOSFaseModelo mod in fase.ListaFaseModelos)
                    {
                        if (codigoModelo.Trim().Equals(mod.Modelo?.Trim()))
                        {
                            modelo = mod;
                            break;
                        }
                    }

                    break;
                }
            }

            return modelo;
        }
        /// <summary>
        /// Fills the requisitions grid with the DAL list for `osId`, then adds the rows read for
        /// the order's phases. If the list comes back null, the grid is left untouched.
        /// </summary>
        private void CarregaListaRequisicoes(string osId)
        {
            try
            {
                List<PcpOsRequisicoesGrid> requisicoes = PcpOSDAL.ListaRequisicoesOS(osId);

                if (requisicoes == null)
                    return;
                // The requisitions written for the order's phases (a quote's authorisation writes
                // one for the first phase) are listed with the notes.
                foreach (System.Data.DataRow linha in PcpOSDAL.GetRequisicoes(os).Tables[0].Rows)
                    requisicoes.Add(new PcpOsRequisicoesGrid { FaseId = linha["Fase"].ToString(), PedidoId = linha["Pedido"].ToString(), ProdutoOrdem = Util.ConverteParaInteiro(linha["Item"]),
                        ProdutoCodigo = linha["Produto"].ToString(), ProdutoNome = linha["Nome do Produto"].ToString(), ProdutoQuantidade = Util.ConverteParaDecimal(linha["Quantidade"]) });
                
                // The grid is unbound first, so binding again builds fresh columns from the
                // properties of `PcpOsRequisicoesGrid`.
                GridRequisicoes.DataSource = null;
                GridRequisicoes.AutoGenerateColumns = true;
                GridRequisicoes.DataSource = requisicoes;
                // This must come after binding, because the columns it renames exist only once
                // they have been generated.
                FormataGridRequisicoes();

                UtilTortaVio.AjustaColunasGridAuto(GridRequisicoes);
                UtilTortaVio.AlternaCorLinhasGrid(GridRequisicoes);
            }
            catch (Exception ex)
            {
                // Any error here, including one raised while formatting the columns, is shown in a
                // message rather than passed to the caller.
                UtilTortaVio.ExibeErro($"{Name} - Erro a carregar lista de requisições da os {osId}.{Environment.NewLine}{ex.Message}", "Erro!");
            }
        }
        /// <summary>
        /// Renames the generated columns and hides two of them, addressing each column by its
        /// property name. Every name used here must match a property of `PcpOsRequisicoesGrid`.
        /// </summary>
        private void FormataGridRequisicoes()
        {
            GridRequisicoes.Columns["FaseId"].HeaderText = "Fase";
            GridRequisicoes.Columns["MVId"].HeaderText = "Nota";
            GridRequisicoes.Columns["MVNumero"].HeaderText = "Num.";
            GridRequisicoes.Columns["MVSerie"].HeaderText = "Série";
            GridRequisicoes.Columns["MVFilial"].HeaderText = "Filial";
            GridRequisicoes.Columns["MVFato"].HeaderText = "Fato";
            GridRequisicoes.Columns["MVCentroCusto"].HeaderText = "C. Custo";
            GridRequisicoes.Columns["ProdutoCodigo"].HeaderText = "Código";
            GridRequisicoes.Columns["ProdutoNome"].HeaderText = "Nome";
            GridRequisicoes.Columns["ProdutoQuantidade"].HeaderText = "Quant.";
            GridRequisicoes.Columns["ProdutoPrecoUnitario"].HeaderText = "Preço Unit.";
            GridRequisicoes.Columns["ProdutoValor"].HeaderText = "Valor";
            GridRequisicoes.Columns["PedidoId"].HeaderText = "Pedido";
            GridRequisicoes.Columns["Lote"].HeaderText = "Lote";

            // The rows added from `GetRequisicoes` fill `ProdutoOrdem`, but this column is still
            // kept out of view.
            GridRequisicoes.Columns["FaseNome"].Visible = false;
            GridRequisicoes.Columns["ProdutoOrdem"].Visible = false;
        }
    }
}
