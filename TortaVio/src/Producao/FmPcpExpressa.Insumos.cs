/*
 * Builds and edits this form's insumos and retornos lists of PcpOSInsumo lines. BuscarComposicao
 * fills insumos from the product's composition, scaled to the planned quantity. BuscarOS fills it
 * from an existing order in status "IN", scaled by planned over ordered quantity, keeping only
 * origin "E" items. The Leave, KeyDown and edit-button handlers let the user look up a product,
 * validate quantity and unit cost, then replace or append one line by product code and rebind the
 * grid. Both loaders clear insumos first and report problems through the shared CmErro provider,
 * while Comum.PesquisaColuna1 carries the code picked in the product search dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Producao;
using Persistencia.Cadastro;
using Persistencia.Producao;
using TortaVio.Pesquisa;
using Modelo._Util;

namespace TortaVio.Producao {
    public partial class FmPcpExpressa : Form {

        /// <summary>
        /// Rebuilds insumos from the composition of the product in CmCodigoProduto, scaled to the
        /// planned quantity. An invalid quantity only flags the field, and a zero or negative
        /// quantity returns silently; in both cases insumos is left empty.
        /// </summary>
        private void BuscarComposicao() {
            CmErro.SetError(CmQuantPlanejada, "");
            insumos.Clear();
            // ConsistirQuantidade returns "" when the text is acceptable and any other string
            // counts as an error, so decimal.Parse below only runs on text that passed this check.
            string qtd = PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
            if (qtd != "") {
                CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
            } else {
                decimal quantidade = decimal.Parse(CmQuantPlanejada.Text);
                if (quantidade <= 0) {
                    return;
                }
                if (quantidade == 0) quantidade = 1;
                Produto produto = new Produto();
                produto.Codigo = CmCodigoProduto.Text.Trim();
                // Ler fills the product by code and AgregarComposicao loads its Componentes;
                // neither result is checked, so an unknown code simply yields no components.
                ProdutoDAL.Ler(produto);
                ProdutoDAL.AgregarComposicao(produto);
                if (produto.Componentes.Count > 0) {
                    foreach (ProdutoComposicao componente in produto.Componentes) {
                        PcpOSInsumo item = new PcpOSInsumo();
                        item.Produto.Codigo = componente.CodComponente;
                        var comp = new Produto();
                        comp.Codigo = componente.CodComponente;
                        // Each component is read as a full product so that its Multiplo,
                        // CustoMedio and Peso are available for the figures below.
                        ProdutoDAL.Ler(comp);
                        item.Produto = comp;
                        // The component quantity is given per Batelada of the parent, so it is
                        // scaled by planned/Batelada and then passed to Util.Arredondar with the
                        // component's Multiplo. Example: 2 per batch of 10 with 50 planned gives 2
                        // × 50 / 10 = 10 before rounding.
                        item.QuantidadeConsumidaPrevista = Util.Arredondar((componente.Quantidade * quantidade) / componente.Batelada, comp.Multiplo);
                        item.Produto.CustoMedio = comp.CustoMedio;
                        // Weight is the expected quantity times the unit weight, e.g. 10 × 0.5 =
                        // 5.
                        item.Peso = item.QuantidadeConsumidaPrevista * item.Produto.Peso;
                        // The expected cost starts as the component's average cost × quantity. The
                        // editing handlers later recompute it as unit cost × quantity.
                        item.CustoPrevisto = Util.Truncar(comp.CustoMedio * item.QuantidadeConsumidaPrevista, 8);
                        insumos.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds insumos from the order typed in CmOS and returns "" on success or "ERRO" after
        /// flagging a field. The caller must check the result, because insumos has already been
        /// cleared on every failure path.
        /// </summary>
        private string BuscarOS() {
            CmErro.SetError(CmQuantPlanejada, "");
            insumos.Clear();
            string qtd = PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
            if (qtd != "") {
                CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
                BtSair.Focus();
                return "ERRO";
            }
            string errO = PcpOSDAL.ConsistirNumero(CmOS.Text);
            if (errO != "") {
                CmErro.SetError(CmOS, "OS inválida.");
                BtSair.Focus();
                return "ERRO";
            }
            decimal quantidade = decimal.Parse(CmQuantPlanejada.Text);
            // A zero or negative quantity fails here without setting any field error.
            if (quantidade <= 0) {
                return "ERRO";
            }
            if (quantidade == 0) quantidade = 1;
            PcpOS os = new PcpOS();
            os.Id = Int32.Parse(CmOS.Text);
            // Ler returns "" when the order exists. The Id comes from Int32.Parse, which relies on
            // ConsistirNumero having accepted the text.
            errO = PcpOSDAL.Ler(os);
            if (errO != "") {
                CmErro.SetError(CmOS, "OS não existe.");
                BtSair.Focus();
                return "ERRO";
            }
            // Only orders still in status "IN" can be loaded here.
            if (!os.Status.Equals("IN")) {
                CmErro.SetError(CmOS, "OS não está no status inicial.");
                BtSair.Focus();
                return "ERRO";
            }
            // Guards the division below by treating a zero or negative ordered quantity as 1.
            if (os.Quantidade <= 0) {
                os.Quantidade = 1;
            }
            // Scale factor from the order to the plan, applied to every consumed quantity.
            // Example: an order for 200 with 50 planned gives 0.25.
            decimal fator = Util.Truncar(quantidade / os.Quantidade, 8);
            if (os.Produto.Codigo.Trim() != CmCodigoProduto.Text.Trim()) {
                CmErro.SetError(CmCodigoProduto, "Produto da OS " + os.Produto.Codigo.Trim() + " diferente do produto informado.");
                BtSair.Focus();
                return "ERRO";
            }
            // A differing quantity needs explicit confirmation, and the dialog's default button is
            // No (Button2).
            if (os.Quantidade != quantidade) {
                DialogResult res = MessageBox.Show("Quantidade planejada diferente da prevista na OS. Confirma?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.No) {
                    CmErro.SetError(CmQuantPlanejada, "Quantidade planejada divergente."); BtSair.Focus();
                    return "ERRO"; 
                }
            }
            // loteOS is a form field and is only set once every check above has passed.
            loteOS = os.CodLote;
            // The first pass collects each distinct product code of origin "E" across all phases,
            // in first-seen order, so a product used in several phases yields a single line.
            List<string> insumosList = new List<string>();
            foreach (PcpOSFase fase in os.Fases) {
                foreach (PcpOSInsumo item in fase.Insumos) {
                    bool achei = false;
                    foreach (string il in insumosList) {
                        if (item.Produto.Codigo.Equals(il)) {
                            achei = true;
                            break;
                        }
                    }
                    if (!achei) {
                        if (item.Origem == "E") {
                            insumosList.Add(item.Produto.Codigo);
                        }
                    }
                }
            }
            // The second pass sums, per code, every origin "E" occurrence in every phase,
            // truncating each term separately. Example with fator 0.25 and Proporcao 1: phase
            // quantities 10 and 4 give 2.5 + 1 = 3.5.
            foreach (string cod in insumosList) {
                PcpOSInsumo item = new PcpOSInsumo();
                item.Produto.Codigo = cod;
                ProdutoDAL.Ler(item.Produto);
                decimal qi = 0;
                foreach (PcpOSFase faseI in os.Fases) {
                    foreach (PcpOSInsumo itemI in faseI.Insumos) {
                        if (itemI.Produto.Codigo.Equals(cod)) {
                            if (itemI.Origem == "E") {
                                // Proporcao is read from the order item's own product Secundario,
                                // not from the product read just above into item.Produto.
                                qi += Util.Truncar(itemI.QuantidadeConsumidaPrevista * itemI.Produto.Secundario.Proporcao * fator, 8);
                            }
                        }
                    }
                }
                item.QuantidadeConsumidaPrevista = Util.Truncar(qi, 8);
                // Unlike BuscarComposicao, the expected cost here uses CustoMedioFilial.
                item.CustoPrevisto = Util.Truncar(item.Produto.CustoMedioFilial * item.QuantidadeConsumidaPrevista, 8);
                item.Peso = item.QuantidadeConsumidaPrevista * item.Produto.Peso;
                insumos.Add(item);
            }
            return "";
        }

        /// <summary>
        /// When the insumo code field loses focus, resolves the product and prefills name, quantity
        /// and unit cost. Values from an existing insumos line with the same code take precedence.
        /// </summary>
        private void CmCodInsumo_Leave(object sender, EventArgs e) {
            CmErro.SetError(CmCodInsumo, "");
            // An empty code skips the lookup and moves focus to BtGravar.
            if (CmCodInsumo.Text.Trim() == "") {
                BtGravar.Focus();
                return;
            }
            bool achei = false;
            Produto item = new Produto();
            item.Codigo = CmCodInsumo.Text.Trim();
            string err = ProdutoDAL.Ler(item);
            if (err == "") {
                achei = true;
                CmNomeInsumo.Text = item.Nome;
            }
            if (!achei) {
                if (CmCodInsumo.Text.Trim() != "") {
                    // For an unknown code, opens the product search prefilled with the typed text.
                    // A selection is written back and focus returns to the field, so this handler
                    // runs again on the chosen code when the user leaves it.
                    FmProdutosPesq lkp = new FmProdutosPesq(CmCodInsumo.Text.Trim(), true);
                    lkp.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") {
                        CmCodInsumo.Text = Comum.PesquisaColuna1;
                        CmCodInsumo.Focus();
                        return;
                    }
                }
            }
            // If the code is still unresolved, the field is flagged but the rest still runs,
            // showing the defaults of quantity 1 and the read product's CustoMedio.
            if (!achei) {
                CmErro.SetError(CmCodInsumo, "Produto inválido.");
            }
            CmNomeInsumo.Text = item.Nome;
            CmQuantidadeInsumo.Text = "1";
            TbCustoInsumo.Text = item.CustoMedio.ToString();
            achei = false;
            foreach (PcpOSInsumo il in insumos) {
                if (il.Produto.Codigo == item.Codigo) {
                    CmNomeInsumo.Text = il.Produto.Nome;
                    CmQuantidadeInsumo.Text = il.QuantidadeConsumidaPrevista.ToString();
                    CmTextoInsumo.Text = il.Texto.Trim();
                    // A zero quantity is changed to 1 on the stored line itself, so the unit-cost
                    // division below cannot divide by zero.
                    if (il.QuantidadeConsumidaPrevista == 0) {
                        il.QuantidadeConsumidaPrevista = 1;
                    }
                    // The unit cost is derived back from the stored total, e.g. CustoPrevisto 12
                    // over quantity 4 shows 3.
                    TbCustoInsumo.Text = Util.Truncar(il.CustoPrevisto / il.QuantidadeConsumidaPrevista, 8).ToString();
                    il.Peso = il.QuantidadeConsumidaPrevista * il.Produto.Peso;
                    achei = true;
                }
            }
        }

        /// <summary>
        /// F1 opens the unfiltered product search. Clearing Comum.PesquisaColuna1 first means a
        /// cancelled search leaves the code untouched instead of reusing an earlier pick.
        /// </summary>
        private void CmProdutoInsumo_KeyDown(object sender, KeyEventArgs e) {
            string key = e.KeyCode.ToString().Trim();
            if (key == "F1") {
                Comum.PesquisaColuna1 = "";
                FmProdutosPesq lkp = new FmProdutosPesq();
                lkp.ShowDialog();
                if (Comum.PesquisaColuna1 != "") {
                    CmCodInsumo.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Validates the typed quantity with ConsistirNum(…, 8, 0, 999999999), so zero is accepted;
        /// an empty insumo code skips the check.
        /// </summary>
        private void CmQuantidadeInsumo_Leave(object sender, EventArgs e) {
            CmErro.SetError(CmCodInsumo, "");
            if (CmCodInsumo.Text.Trim() == "") {
                BtGravar.Focus();
                return;
            }
            CmErro.SetError(CmQuantidadeInsumo, "");
            if (Util.ConsistirNum(CmQuantidadeInsumo.Text, 8, 0, 999999999) != "") {
                CmErro.SetError(CmQuantidadeInsumo, "Quantidade de insumo inválida.");
                BtSair.Focus();
                return;
            }
        }

        /// <summary>
        /// Validates quantity and unit cost, builds one insumo line and checks stock. It then
        /// replaces the line with the same code in insumos, or appends it, and rebinds GridInsumos.
        /// </summary>
        private void BtEditarInsumo_Click(object sender, EventArgs e) {
            CmErro.SetError(CmQuantidadeInsumo, "");
            if (Util.ConsistirNum(CmQuantidadeInsumo.Text, 8, 0, 999999999) != "") {
                CmErro.SetError(CmQuantidadeInsumo, "Quantidade de insumo inválida.");
                BtSair.Focus();
                return;
            }
            CmErro.SetError(TbCustoInsumo, "");
            // The cost range starts at 0.00000001, so a zero cost is rejected while a zero
            // quantity is allowed.
            if (Util.ConsistirNum(TbCustoInsumo.Text, 8, 0.00000001M, 999999999M) != "") {
                CmErro.SetError(TbCustoInsumo, "Custo de insumo inválido.");
                BtSair.Focus();
                return;
            }
            try {
                CmErro.SetError(CmCodInsumo, "");
                bool ok = true;
                string erro = ProdutoDAL.ConsistirCodigoAlternativo(CmCodInsumo.Text);
                if (erro != "") {
                    CmErro.SetError(CmCodInsumo, "Produto insumo inválido."); ok = false;
                }
                PcpOSInsumo pcpos = new PcpOSInsumo();
                Produto item = new Produto();
                item.Codigo = CmCodInsumo.Text;
                ProdutoDAL.Ler(item);
                pcpos.Produto = item;
                pcpos.QuantidadeConsumidaPrevista = Util.Truncar(decimal.Parse(CmQuantidadeInsumo.Text), 8);
                // The typed unit cost overwrites CustoMedioFilial on the freshly read product, and
                // CustoPrevisto becomes unit cost × quantity, e.g. 3 × 4 = 12.
                pcpos.Produto.CustoMedioFilial = Util.Truncar(decimal.Parse(TbCustoInsumo.Text), 8);
                pcpos.CustoPrevisto = Util.Truncar(pcpos.Produto.CustoMedioFilial * pcpos.QuantidadeConsumidaPrevista, 8);
                pcpos.Peso = pcpos.QuantidadeConsumidaPrevista * pcpos.Produto.Peso;
                string filial = CbFilial.SelectedValue?.ToString() ?? "";
                string cc = CmCCustoBaixa.SelectedValue?.ToString() ?? "";
                // Stock is checked for the selected filial and cost centre, each passed as "" when
                // its combo has no selection; a non-empty result blocks the edit.
                erro = MVDAL.VerificaSaldoProd(item, pcpos.QuantidadeConsumidaPrevista, filial, cc);
                if (erro != "") {
                    MessageBox.Show("Saldo insuficiente.\n" + erro, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ok = false;
                }
                // Any failed check returns before the list is touched, leaving insumos unchanged.
                if (!ok) {
                    BtSair.Focus();
                    return;
                }

                bool achei = false;
                if (ok) {
                    pcpos.Produto.Codigo = CmCodInsumo.Text;
                    // The match compares the trimmed stored code to the untrimmed field text. On a
                    // match the replacement also takes CmTextoInsumo, while an appended line gets
                    // no text.
                    for (int i = 0; i < insumos.Count; i++) {
                        if (insumos[i].Produto.Codigo.Trim() == pcpos.Produto.Codigo) {
                            // The quantity here is parsed without truncation and overrides the
                            // truncated value set earlier.
                            pcpos.QuantidadeConsumidaPrevista = decimal.Parse(CmQuantidadeInsumo.Text);
                            pcpos.Produto.CustoMedioFilial = Util.Truncar(decimal.Parse(TbCustoInsumo.Text), 8);
                            pcpos.CustoPrevisto = Util.Truncar(pcpos.Produto.CustoMedioFilial * pcpos.QuantidadeConsumidaPrevista, 8);
                            pcpos.Texto = CmTextoInsumo.Text.Trim(); pcpos.Peso = pcpos.QuantidadeConsumidaPrevista * pcpos.Produto.Peso;
                            insumos[i] = pcpos;
                            achei = true;
                            break;
                        }
                    }
                }
                if (!achei) {
                    insumos.Add(pcpos);
                }
                // Copying into a new List and assigning that to DataSource gives the grid a
                // different object, which makes the binding reload its rows.
                IList<PcpOSInsumo> lista = new List<PcpOSInsumo>();
                foreach (PcpOSInsumo il in insumos) {
                    lista.Add(il);
                }
                insumos = new List<PcpOSInsumo>();
                foreach (PcpOSInsumo il in lista) {
                    insumos.Add(il);
                }
                GridInsumos.DataSource = insumos;
                Mostragem();
                // With manual origin the code field is cleared and refocused inside the try;
                // otherwise the same happens after the try, including after an exception.
                if (CmOrigemManual.Checked) {
                    CmCodInsumo.Text = "";
                    CmCodInsumo.Focus();
                    return;
                }
            } catch (Exception exc) {
                // Failures from parsing or the DAL calls end here. If the failure came after the
                // update, insumos may already hold the new line.
                MessageBox.Show(Name + " - Falha na edição de insumo." + "\n" + exc.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
            CmCodInsumo.Text = "";
            CmCodInsumo.Focus();
        }

        /// <summary>
        /// Return-code counterpart of CmCodInsumo_Leave with the same lookup and search flow. Here
        /// the prefill is taken from a matching line in insumos, and no weight is recomputed.
        /// </summary>
        private void CmCodRetorno_Leave(object sender, EventArgs e) {
            CmErro.SetError(CmCodRetorno, "");
            if (CmCodRetorno.Text.Trim() == "") {
                BtGravar.Focus();
                return;
            }
            bool achei = false;
            Produto item = new Produto();
            item.Codigo = CmCodRetorno.Text.Trim();
            string err = ProdutoDAL.Ler(item);
            if (err == "") {
                achei = true;
                CmNomeRetorno.Text = item.Nome;
            }
            if (!achei) {
                if (CmCodRetorno.Text.Trim() != "") {
                    FmProdutosPesq lkp = new FmProdutosPesq(CmCodRetorno.Text.Trim(), true);
                    lkp.ShowDialog();
                    if (Comum.PesquisaColuna1 != "") {
                        CmCodRetorno.Text = Comum.PesquisaColuna1;
                        CmCodRetorno.Focus();
                        return;
                    }
                }
            }
            if (!achei) {
                CmErro.SetError(CmCodRetorno, "Inválido.");
            }
            CmNomeRetorno.Text = item.Nome;
            CmQuantidadeRetorno.Text = "1";
            TbCustoRetorno.Text = item.CustoMedio.ToString();
            achei = false;
            foreach (PcpOSInsumo il in insumos) {
                if (il.Produto.Codigo == item.Codigo) {
                    CmNomeRetorno.Text = il.Produto.Nome;
                    CmQuantidadeRetorno.Text = il.QuantidadeConsumidaPrevista.ToString();
                    CmTextoRetorno.Text = il.Texto.Trim();
                    if (il.QuantidadeConsumidaPrevista == 0) {
                        il.QuantidadeConsumidaPrevista = 1;
                    }
                    TbCustoRetorno.Text = Util.Truncar(il.CustoPrevisto / il.QuantidadeConsumidaPrevista, 8).ToString();
                    achei = true;
                }
            }
        }

        /// <summary>
        /// F1 handler for the return code, using the same reset-and-search pattern as for insumos.
        /// </summary>
        private void CmProdutoRetorno_KeyDown(object sender, KeyEventArgs e) {
            string key = e.KeyCode.ToString().Trim();
            if (key == "F1") {
                Comum.PesquisaColuna1 = "";
                FmProdutosPesq lkp = new FmProdutosPesq();
                lkp.ShowDialog();
                if (Comum.PesquisaColuna1 != "") {
                    CmCodRetorno.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Applies the same quantity rule as for insumos to the return fields, skipping it when the
        /// return code is empty.
        /// </summary>
        private void CmQuantidadeRetorno_Leave(object sender, EventArgs e) {
            CmErro.SetError(CmCodRetorno, "");
            if (CmCodRetorno.Text.Trim() == "") {
                BtGravar.Focus();
                return;
            }
            CmErro.SetError(CmQuantidadeRetorno, "");
            if (Util.ConsistirNum(CmQuantidadeRetorno.Text, 8, 0, 999999999) != "") {
                CmErro.SetError(CmQuantidadeRetorno, "Quantidade inválida.");
                BtSair.Focus();
                return;
            }
        }

        /// <summary>
        /// Builds a return line with the same quantity, cost and replace-or-append rules as
        /// BtEditarInsumo_Click, but without a stock check or weight.
        /// </summary>
        private void BtEditarRetorno_Click(object sender, EventArgs e) {
            CmErro.SetError(CmQuantidadeRetorno, "");
            if (Util.ConsistirNum(CmQuantidadeRetorno.Text, 8, 0, 999999999) != "") {
                CmErro.SetError(CmQuantidadeRetorno, "Quantidade inválida.");
                BtSair.Focus();
                return;
            }
            CmErro.SetError(TbCustoRetorno, "");
            if (Util.ConsistirNum(TbCustoRetorno.Text, 8, 0.00000001M, 999999999M) != "") {
                CmErro.SetError(TbCustoRetorno, "Custo de inválido.");
                BtSair.Focus();
                return;
            }
            try {
                CmErro.SetError(CmCodRetorno, "");
                bool ok = true;
                string erro = ProdutoDAL.ConsistirCodigoAlternativo(CmCodRetorno.Text);
                if (erro != "") {
                    CmErro.SetError(CmCodRetorno, "Produto inválido."); ok = false;
                }
                PcpOSInsumo pcpos = new PcpOSInsumo();
                Produto item = new Produto();
                item.Codigo = CmCodRetorno.Text;
                ProdutoDAL.Ler(item);
                pcpos.Produto = item;
                pcpos.QuantidadeConsumidaPrevista = Util.Truncar(decimal.Parse(CmQuantidadeRetorno.Text), 8);
                pcpos.Produto.CustoMedioFilial = Util.Truncar(decimal.Parse(TbCustoRetorno.Text), 8);
                pcpos.CustoPrevisto = Util.Truncar(pcpos.Produto.CustoMedioFilial * pcpos.QuantidadeConsumidaPrevista, 8);
                // Only the code check can set ok to false here, since returns get no stock check.
                if (!ok) {
                    BtSair.Focus();
                    return;
                }

                bool achei = false;
                if (ok) {
                    pcpos.Produto.Codigo = CmCodRetorno.Text;
                    for (int i = 0; i < retornos.Count; i++) {
                        if (retornos[i].Produto.Codigo.Trim() == pcpos.Produto.Codigo) {
                            pcpos.QuantidadeConsumidaPrevista = decimal.Parse(CmQuantidadeRetorno.Text);
                            pcpos.Produto.CustoMedioFilial = Util.Truncar(decimal.Parse(TbCustoRetorno.Text), 8);
                            pcpos.CustoPrevisto = Util.Truncar(pcpos.Produto.CustoMedioFilial * pcpos.QuantidadeConsumidaPrevista, 8);
                            pcpos.Texto = CmTextoRetorno.Text.Trim();
                            retornos[i] = pcpos;
                            achei = true;
                            break;
                        }
                    }
                }
                if (!achei) {
                    retornos.Add(pcpos);
                }
                IList<PcpOSInsumo> lista = new List<PcpOSInsumo>();
                foreach (PcpOSInsumo il in retornos) {
                    lista.Add(il);
                }
                // Rebuilding drops every line with zero quantity, so saving a return with quantity
                // 0 removes that product's line; changing 5 to 0, for example, deletes it from
                // retornos.
                retornos = new List<PcpOSInsumo>();
                foreach (PcpOSInsumo il in lista) {
                    if (il.QuantidadeConsumidaPrevista > 0)
                        retornos.Add(il);
                }
                GridRetornos.DataSource = retornos;
                Mostragem();
                if (CmOrigemManual.Checked) {
                    CmCodRetorno.Text = "";
                    return;
                }
            } catch (Exception exc) {
                MessageBox.Show(Name + " - Falha na edição de retornos." + "\n" + exc.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
            CmCodInsumo.Text = "";
            CmCodInsumo.Focus();
        }
    }
}
