/*
 * Validates an incoming purchase note read from an NF-e or CT-e XML, confirms it through a chain
 * of modal dialogs, and saves it with its item reservations and source XML. Avancar first copies
 * grid values into the shared `nota` items and links them to the chosen order. It then checks the
 * header fields and each item's lots, units and prices, and only after that updates last entry
 * prices. Next it runs AjusteFinal, truncates totals and opens the tax, financial and closing
 * dialogs, before MVDAL.Incluir and GravaMVXML store the result. The dialogs report back through
 * the shared flag Modelo.Cadastro.Comum.Prosseguir.
 */
using System;
using System.Linq;
using Microsoft.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Persistencia.Cadastro;
using TortaVio.Estatisticas;
namespace TortaVio.Movimentacao
{
    public partial class FmMVEntradaXML : Form
    {
        /// <summary>
        /// Runs the whole confirmation in one try block, so any parse failure or data-layer
        /// exception ends the attempt with the message in the catch below. Each early `return`
        /// leaves `nota` partly updated and saves nothing.
        /// </summary>
        private void Avancar()
        {
            // Holds the result of each check; the calls below treat an empty string as success and
            // any text as the error to show.
            var msg = "";
            try
            {
           

                // Runs the per-item tax checks before any grid value is copied into the items.
                ConsisteImpostosItens(nota);
                // Starts from no order, so a rejected order number does not leave an old id on the
                // note.
                nota.IdPedido = 0;
                // A non-empty result means the text is not a whole number from 0 to 9999999.
                if (Modelo._Util.Util.ConsistirNum(CmPedido.Text, 0, 0, 9999999) != "")
                {
                    MessageBox.Show(Name + " - Número de pedido inválido", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                nota.IdPedido = int.Parse(CmPedido.Text);

                //Atualizando o custo na nota antes de prosseguir...
                int linha = 0;
                // One slot per note item, filled in the loop below and applied only after every
                // warning has been accepted.
                decimal?[] novosPrecos = new decimal?[nota.Itens.Count];
                foreach (Modelo.Cadastro.MVItem item in nota.Itens)
                {
                    // Grid rows are read by the item's position, so GridItens must list its rows
                    // in the same order as nota.Itens.
                    item.UnidadeOriginal = GridItens.Rows[linha].Cells["UnidadeFornec"].Value?.ToString();
                    // Only rows whose CodInterno cell equals the item's CodSecundario get CFOP,
                    // CCT, value and new price; other rows only get UnidadeOriginal.
                    if (item.CodSecundario == GridItens.Rows[linha].Cells["CodInterno"].Value?.ToString())
                    {
                        Modelo.Cadastro.CFOP cfop = new Modelo.Cadastro.CFOP();
                        cfop.Codigo = GridItens.Rows[linha].Cells["CFOP"].Value?.ToString();
                        CFOPDAL.Ler(cfop);
                        item.CFOP = cfop;

                        Modelo.Cadastro.CCT cct = new Modelo.Cadastro.CCT();
                        cct.Id = GridItens.Rows[linha].Cells["CCT"].Value?.ToString();
                        // A blank or null CCT cell falls back to the code "000001" before it is
                        // loaded.
                        if (cct.Id == "" || cct.Id == null)
                        {
                            cct.Id = "000001";
                        }
                        msg = CCTDAL.Ler(cct);
                        item.CCT = cct;

                        // A null cell becomes an empty string, which decimal.Parse rejects, so a
                        // missing total ends the attempt through the catch.
                        item.Valor = decimal.Parse(GridItens.Rows[linha].Cells["PrecoTotal"].Value?.ToString() ?? "");
                        // Keeps the price per stock unit, for example VrUnit 120 with Proporcao
                        // 12 gives 10, to be stored as the last entry price after the price
                        // warnings below; a Proporcao of 0 keeps the last entry price.
                        if (item.Proporcao != 0)
                            novosPrecos[linha] = item.VrUnit / item.Proporcao;

                        // The order sequence is taken from the CmPedidos row with the same index
                        // as the item, and only when an order number other than 0 was given.
                        if (nota.IdPedido != 0)
                        {
                            if (!string.IsNullOrEmpty(CmPedidos.Rows[linha].Cells["PitSeq"].Value?.ToString() ?? ""))
                                item.SeqPedido = int.Parse(CmPedidos.Rows[linha].Cells["PitSeq"].Value?.ToString() ?? "");
                        }
                    }
                    linha++;

                }

                // The same check as above passes here, so the order is always reloaded to map its
                // items.
                if (Modelo._Util.Util.ConsistirNum(CmPedido.Text, 0, 0, 9999999) == "")
                {
                    Modelo.Cadastro.Pedido vp = new Modelo.Cadastro.Pedido();
                    vp.Id = int.Parse(CmPedido.Text);
                    msg = Persistencia.Cadastro.PedidoDAL.Ler(vp);
                    if (msg == "")
                    {
                        // Relaciona nota com Pedido...
                        for (int v = 0; v < nota.Itens.Count; v++)
                        {
                            for (int p = 0; p < vp.Itens.Count; p++)
                            {
                                // Swaps the order item number stored on the note item for that
                                // order item's Seq, for example SeqPedidoItem 3 becomes 57 when
                                // the order item with Item 3 has Seq 57.
                                if (nota.Itens[v].SeqPedidoItem == vp.Itens[p].Item)
                                {
                                    nota.Itens[v].SeqPedidoItem = vp.Itens[p].Seq;
                                }
                            }
                        }
                    }
                }


                // Clears any text left by the order lookup so it is not reported with the header
                // errors.
                msg = "";
                // Checks the outside expense field with 2 decimals from 0 to 999999999;
                // AjusteFinal parses this same field later.
                if (Modelo._Util.Util.ConsistirNum(TbDespesaFora.Text, 2, 0, 999999999) != "")
                {
                    CmErro.SetError(TbDespesaFora, "Despesa fora inválida.");
                    return;
                }
                // An unparsable discount throws here and is reported by the catch.
                nota.Desconto = decimal.Parse(CmDescontos.Text);


                CmErro.SetError(CmOperacao, "");
                Modelo.Configuracao.Operacao ope = new Modelo.Configuracao.Operacao();
                ope.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                // OperacaoDAL.Ler fills `ope` and returns text when the id is unknown.
                msg = OperacaoDAL.Ler(ope);
                if (msg != "")
                {
                    CmErro.SetError(CmOperacao, "Operação Inválida.");
                    return;
                }
                // Only operations whose Fato is "ENT" can be used to record an incoming note.
                if (ope.Fato != "ENT")
                {
                    CmErro.SetError(CmOperacao, "Operação não é uma entrada.");
                    return;
                }


                CmErro.SetError(CmFilial, "");
                // The selected branch code is trimmed before the check; it is set again untrimmed
                // further on.
                nota.Filial.Codigo = (CmFilial.SelectedValue?.ToString() ?? "").Trim();
                msg = Persistencia.Cadastro.MVDAL.ConsistirFilial(nota.Filial.Codigo);
                if (msg != "")
                {
                    CmErro.SetError(CmFilial, "Filial Inválida.." + msg);
                    return;
                }

                CmErro.SetError(CmSerie, "");
                if (Persistencia.Cadastro.MVDAL.ConsistirSerie(CmFilial.SelectedValue?.ToString() ?? "", CmSerie.Text?.ToString() ?? "", "") != "")
                {
                    CmErro.SetError(CmSerie, "Série inválida.");
                    return;
                }

                string cnpjFilialDestinatariaNota = "";
                string filialDestinatariaNota = "";
                // Works out which branch the document was addressed to, so a change of branch on
                // screen can be confirmed.
                if (nfe != null)
                {
                    // For an NF-e the recipient's CPF is used when present, otherwise the CNPJ,
                    // and the branch list is searched by that number; no match gives "".
                    cnpjFilialDestinatariaNota = nfe.infNFe.dest.CPF ?? nfe.infNFe.dest.CNPJ;
                    filialDestinatariaNota = Modelo.Cadastro.Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjFilialDestinatariaNota)?.Codigo??"";
                }
                else
                {
                    // For a CT-e the recipient's CNPJ is tried before the CPF, and "" is used when
                    // the CT-e or its recipient is missing.
                    cnpjFilialDestinatariaNota = cte?.CTe?.infCte?.dest?.CNPJ ?? cte?.CTe?.infCte?.dest?.CPF ?? "";
                    filialDestinatariaNota = Modelo.Cadastro.Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjFilialDestinatariaNota)?.Codigo ?? "";

                    //Se regra acima não funcionar, tentar com o remetente do CTE
                    if(Modelo._Util.Util.StringVaziaNulaEmBranco(filialDestinatariaNota))
                    {
                        // When the recipient is not one of the branches, the sender of the CT-e is
                        // tried the same way.
                        cnpjFilialDestinatariaNota = cte.CTe?.infCte?.rem?.CNPJ ?? cte.CTe?.infCte?.rem?.CPF ?? "";
                        filialDestinatariaNota = Modelo.Cadastro.Comum.ListaCodigoCNPJNomeFiliais.FirstOrDefault(x => x.CNPJ == cnpjFilialDestinatariaNota)?.Codigo ?? "";
                    }
                }


                // When the detected branch differs from the selected one, including when none was
                // detected, the user must answer Yes to go on.
                if (filialDestinatariaNota != (CmFilial.SelectedValue?.ToString()) 
                    && TortaVio._Util.UtilTortaVio.Confirmacao($"A Filial para quem a nota foi emitida foi alterada - de {filialDestinatariaNota} para {CmFilial.SelectedValue?.ToString()}. Deseja continuar?", "Confirme", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // Number and series are set before ConsistirDuplicidade, which checks the note
                // against these values.
                nota.Filial.Codigo = (CmFilial.SelectedValue?.ToString() ?? "");
                nota.Numero = int.Parse(CmNumero.Text);
                nota.Serie.Codigo = CmSerie.Text?.ToString() ?? "";
                CmErro.SetError(CmNumero, "");
                // Stops when the data layer reports the note as already recorded; focus goes to
                // the exit button.
                msg = Persistencia.Cadastro.MVDAL.ConsistirDuplicidade(nota);
                if (msg != "")
                {
                    MessageBox.Show(Name + " - Consistência - " + msg, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                msg = "";
                // Each check below appends its own message, so one dialog can list every header
                // problem found.
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirAgente(nota.Fato.Trim(), nota.Agente.Codigo);
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString());
                // VerLiberacaoData returning false for the user means the date is blocked; the
                // emission, competence and entry dates are each checked this way.
                if (Persistencia.Cadastro.EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEmissao.Value.ToString()), Modelo.Cadastro.Comum.CodUsuario) == false) msg += "Data bloqueada.";
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirDataCompetencia(CmDataEmissao.Value.ToString(), DtCompetencia.Value.ToString());
                if (Persistencia.Cadastro.EmpresaDAL.VerLiberacaoData(DateTime.Parse(DtCompetencia.Value.ToString()), Modelo.Cadastro.Comum.CodUsuario) == false) msg += "Data bloqueada.";
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirDataSaida(CmDataEmissao.Value.ToString(), CmDataEntrada.Value.ToString());
                if (Persistencia.Cadastro.EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEntrada.Value.ToString()), Modelo.Cadastro.Comum.CodUsuario) == false) msg += "Data bloqueada.";
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirCCusto(CmCCustos.SelectedValue?.ToString() ?? "");
                // The cost centre is checked twice, once alone and once for the selected branch.
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirCCusto(CmCCustos.SelectedValue?.ToString() ?? "", CmFilial.SelectedValue?.ToString() ?? "");
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirOperacao(fato, CmOperacao.SelectedValue?.ToString() ?? "");
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirTiposNota(CmTipoNota.SelectedValue?.ToString() ?? "");
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirEmissao(CmTipoEmissao.SelectedValue?.ToString() ?? "");
                msg = msg + Persistencia.Cadastro.MVDAL.ConsistirTextoLivroFiscal(CmFornecedorTexto.Text.Trim());
                // The natureza, operation and seller are loaded only when every earlier check
                // passed, so a failed lookup is not added to those errors.
                if (msg == "")
                {
                    nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                    nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                    nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                    nota.CodCCusto = CmCCustos.SelectedValue?.ToString() ?? "";
                    // NaturezaDAL.Ler reports failure as false, unlike the other readers, which
                    // return message text.
                    if (Persistencia.Cadastro.NaturezaDAL.Ler(nota.Natureza) == false) msg = msg + "Não existe a natureza: " + nota.Natureza.Id;
                    msg = msg + Persistencia.Cadastro.OperacaoDAL.Ler(nota.Operacao);
                    msg = msg + Persistencia.Cadastro.VendedorDAL.Ler(nota.Vendedor);
                }

                if (msg != "")
                {
                    MessageBox.Show("Consistência " + msg, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmNumero.Focus();
                    return;
                }


                // Per-item pass: product present, lots chosen, then the optional warnings; any
                // refusal stops before anything is saved.
                for (int i = 0; i < nota.Itens.Count; i++)
                {
                    // An empty product code means the item could not be matched to a registered
                    // product; the message counts items from 1.
                    if (nota.Itens[i].Produto.Codigo == "")
                    {
                        MessageBox.Show(Name + " - Produto não Cadastrado! Item:  " + (i + 1).ToString(), "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (nota.Itens[i].Produto.Lote == "S")
                    {
                        // Notes whose Fato starts with "S" use the outgoing-lot dialog; all others
                        // use the incoming-lot dialog.
                        if (nota.Fato.StartsWith("S"))
                        {
                            using (FmMVLotesSaida evento = new FmMVLotesSaida(nota, nota.Itens[i]))
                            {
                                evento.ShowDialog();
                            }
                        }
                        else
                        {
                            using (FmMVLotesEntrada evento = new FmMVLotesEntrada(nota, nota.Itens[i]))
                            {
                                evento.ShowDialog();
                            }
                        }
                        // The lot dialog sets the shared Comum.Prosseguir flag as it closes: true
                        // when the lots were confirmed, false when it was left.
                        if (Modelo.Cadastro.Comum.Prosseguir == false)
                        {
                            CmSair.Focus();
                            return;
                        }
                    }
                    // Items whose product has Lote "N" drop any lots; values other than "S" or "N"
                    // keep theirs untouched.
                    if (nota.Itens[i].Produto.Lote == "N")
                    {
                        nota.Itens[i].Lotes.Clear();
                    }
                    // Refreshes the lots display after every item so it follows the dialogs above.
                    MostrarLotes(nota);

                    if (CkAdvertencias.Checked)
                    {
                        // Warns when the note and product units differ while the proportion is
                        // exactly 1.
                        if (nota.Itens[i].Produto.Unidade != nota.Itens[i].UnidadeOriginal)
                        {
                            if (nota.Itens[i].Proporcao == 1)
                            {
                                string pergunta = "Atenção:" + Environment.NewLine + "Item: " + nota.Itens[i].Item.ToString() + Environment.NewLine + "Unidade diferente da nota " + nota.Itens[i].Unidade + " e do produto " + nota.Itens[i].Produto.Unidade + " com proporção igual." + Environment.NewLine + "Pode ser um erro." + Environment.NewLine + Environment.NewLine + "Continuar?.";
                                DialogResult r = MessageBox.Show(pergunta, "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (r == DialogResult.No)
                                {
                                    return;
                                }
                            }
                        }
                        // Warns when the units match but the proportion is not 1, shown with 8
                        // decimals.
                        if (nota.Itens[i].Proporcao != 1)
                        {
                            if (nota.Itens[i].Produto.Unidade == nota.Itens[i].UnidadeOriginal)
                            {
                                string pergunta = "Atenção:" + Environment.NewLine + "Item: " + nota.Itens[i].Item.ToString() + Environment.NewLine + "A mesma unidade " + nota.Itens[i].Unidade + " foi usada para proporção diferente " + nota.Itens[i].Proporcao.ToString("N8") + " de 1." + Environment.NewLine + "Pode ser um erro." + Environment.NewLine + Environment.NewLine + "Continuar?.";
                                DialogResult r = MessageBox.Show(pergunta, "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (r == DialogResult.No)
                                {
                                    return;
                                }
                            }
                        }
                        // Compares the price per stock unit with the product's last entry price,
                        // which is still the old one because novosPrecos is applied only after
                        // this loop.
                        decimal vru = nota.Itens[i].VrUnit;
                        if (nota.Itens[i].Proporcao != 0)
                        {
                            // Truncated to 8 decimals, for example 100 / 3 gives 33.33333333.
                            vru = Modelo._Util.Util.Truncar(nota.Itens[i].VrUnit / nota.Itens[i].Proporcao, 8);
                        }
                        // Out of range means more than three times or less than a third of the
                        // last price; with a last price of 10, 35 or 2 warn and 20 does not.
                        if (vru > nota.Itens[i].Produto.UltPrecoEntrada * 3 || vru < nota.Itens[i].Produto.UltPrecoEntrada / 3)
                        {
                            // A last price of 0 means no earlier entry to compare with, so no
                            // warning is shown.
                            if (nota.Itens[i].Produto.UltPrecoEntrada != 0)
                            {
                                string pergunta = "Atenção:" + Environment.NewLine + "Item: " + nota.Itens[i].Item.ToString() + Environment.NewLine + "Preço unitário " + vru.ToString("N4") + " com alta variação em relação à última entrada " + nota.Itens[i].Produto.UltPrecoEntrada.ToString("N4") + Environment.NewLine + "Pode ser um erro - Por favor, confira." + Environment.NewLine + Environment.NewLine + "Continuar?";
                                DialogResult r = MessageBox.Show(pergunta, "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (r == DialogResult.No)
                                {
                                    return;
                                }
                            }
                        }
                    }

                }

                // Reached only when every item passed its checks, so a refused warning leaves all
                // products' last prices as they were.
                for (int i = 0; i < nota.Itens.Count; i++)
                    if (novosPrecos[i].HasValue) nota.Itens[i].Produto.UltPrecoEntrada = novosPrecos[i].Value;
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                // Reloads the branch so its name is available for the confirmation message.
                Persistencia.Cadastro.FilialDAL.Ler(nota.Filial);
                nota.Numero = int.Parse(CmNumero.Text);
                nota.Serie.Codigo = CmSerie.Text?.ToString() ?? "";
                nota.DataEmissao = CmDataEmissao.Value;
                nota.DataCompetencia = DtCompetencia.Value;
                nota.DataEntSai = CmDataEntrada.Value;
                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                nota.Agente.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.TipoNota = (CmTipoNota.SelectedValue?.ToString() ?? "").Trim();
                nota.FlagEmissao = (CmTipoEmissao.SelectedValue?.ToString() ?? "").Trim();
                // The fiscal book text is cut to 180 characters.
                nota.TextoLivroFiscal = Modelo._Util.Util.Truncar(CmFornecedorTexto.Text.Trim(), 180);
                // Reset so that a false left over from an earlier dialog does not stop this step;
                // after MostrarImpostos a false ends the attempt.
                Modelo.Cadastro.Comum.Prosseguir = true;

                nota.Crud = "INCL";
                FmMVItens evento1 = new FmMVItens();

                nota.Numero = int.Parse(CmNumero.Text);
                // The note is forced to an entry before taxes and totals are shown.
                nota.Fato = "ENT";
                MostrarImpostos(nota);
                if (Modelo.Cadastro.Comum.Prosseguir == false)
                {
                    CmSair.Focus();
                    return;
                }

                // The tax adjustment dialog edits the same `nota` object in place.
                if (CkAjustarImpostos.Checked)
                {
                    FmMVImpostos2 evento2 = new FmMVImpostos2(nota);
                    evento2.ShowDialog();
                }

                // Quantities, deductions and expenses are recomputed after the dialogs that can
                // change them and before the totals are truncated.
                AjusteFinal(nota);

                //Operações aritiméticas podem jogar dígitos a mais (maior que 2) no valor a ser gravado no banco apesar da máscara de exibição. Erro percebido na verificação de confiabilidade.
                nota.IPI = decimal.Truncate(nota.IPI * 100) / 100;
                // Truncation drops extra digits instead of rounding, for example 12.349 becomes
                // 1234.9, then 1234, then 12.34.
                nota.ICMS = decimal.Truncate(nota.ICMS * 100) / 100;
                nota.ST = decimal.Truncate(nota.ST * 100) / 100;
                nota.ISS = decimal.Truncate(nota.ISS * 100) / 100;
                nota.VrMercadoria = decimal.Truncate(nota.VrMercadoria * 100) / 100;
                nota.VrServico = decimal.Truncate(nota.VrServico * 100) / 100;
                nota.VrDespesaDentro = decimal.Truncate(nota.VrDespesaDentro * 100) / 100;
                nota.Desconto = decimal.Truncate(nota.Desconto * 100) / 100;
                nota.Valor = decimal.Truncate(nota.Valor * 100) / 100;


                // The fields show the truncated values, so what is displayed matches what is
                // saved.
                CmVolume.Text = nota.Transportadora.Volumes.ToString("N4");
                CmIPI.Text = nota.IPI.ToString("N2");
                CmICMS.Text = nota.ICMS.ToString("N2");
                CmST.Text = nota.ST.ToString("N2");
                CmISS.Text = nota.ISS.ToString("N2");
                CmMercadoria.Text = nota.VrMercadoria.ToString("N2");
                CmServico.Text = nota.VrServico.ToString("N2");
                CmImposto.Text = nota.ImpostoADebito.ToString("N2");
                CmAcrescimos.Text = nota.VrDespesaDentro.ToString("N2");
                CmDescontos.Text = nota.Desconto.ToString("N2");
                CmValorNota.Text = nota.Valor.ToString("N2");
                // Notes with TipoNota "R" skip the financial dialog; for others a false flag after
                // it ends the attempt.
                if (nota.TipoNota != "R")
                {

                    Modelo.Cadastro.Comum.Prosseguir = true;
                    FmMVFinanceiro evento3 = new FmMVFinanceiro(nota);
                    evento3.mv = nota;
                    evento3.ShowDialog();
                    MostrarFinanceiro(nota);
                    if (Modelo.Cadastro.Comum.Prosseguir == false)
                    {
                        CmSair.Focus();
                        return;
                    }
                }

                Modelo.Cadastro.Comum.Prosseguir = true;
                // The closing dialog is always shown; when it is left, taxes are shown again and
                // nothing is saved.
                FmMVFechamento evento4 = new FmMVFechamento(nota);
                evento4.ShowDialog();
                if (Modelo.Cadastro.Comum.Prosseguir == false)
                {
                    MostrarImpostos(nota);
                    CmSair.Focus();
                    return;
                }

                // Weights are truncated to 4 decimals, matching the N4 display.
                nota.Transportadora.PesoLiquido = decimal.Truncate(nota.Transportadora.PesoLiquido * 10000) / 10000;
                nota.Transportadora.PesoBruto = decimal.Truncate(nota.Transportadora.PesoBruto * 10000) / 10000;
                CmPesoLiquido.Text = nota.Transportadora.PesoLiquido.ToString("N4");
                CmPesoBruto.Text = nota.Transportadora.PesoBruto.ToString("N4");
                CmVolume.Text = nota.Transportadora.Volumes.ToString("N4");

                // Saves the note; an empty return means success, and the steps that follow use
                // nota.Seq as the note id.
                msg = Persistencia.Cadastro.MVDAL.Incluir(nota);
                if (msg == "")
                {
                    // An invalid days value is replaced by 0, which turns reservations off.
                    if (Modelo._Util.Util.ConsistirNum(CmDiasReserva.Text, 0) != "")
                    {
                        CmDiasReserva.Text = 0.ToString();
                    }
                    int dias = int.Parse(CmDiasReserva.Text);
                    if (dias != 0)
                    {
                        foreach (Modelo.Cadastro.MVItem item in nota.Itens)
                        {
                            Modelo.Cadastro.ProdutoReserva vl = new Modelo.Cadastro.ProdutoReserva();
                            vl.CodProduto = item.Produto.Codigo;
                            vl.CodClifor = "";
                            // The expiry is today plus the given days at midnight, for example 5
                            // days gives the start of the fifth day from today.
                            vl.DataExpiracao = DateTime.Now.AddDays(dias).Date;
                            // Each item reserves its quantity in stock units, as computed by
                            // AjusteFinal.
                            vl.Quantidade = item.QuantidadeReal;
                            vl.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
                            vl.Observacao = "Entrada - " + nota.Operacao.Nome + " Id Nota: " + nota.Seq;
                            vl.DataReserva = DateTime.Now.Date;
                            Persistencia.Cadastro.ProdutoReservaDAL.Incluir(vl);
                        }
                    }


                    // Runs only after a successful save.
                    GravarCodigoFornecedor(nota);

                    string msg2;
                    msg2 = "Nota Gravada.\n";
                    msg2 += "\nId: " + nota.Seq;
                    msg2 += "\nFato: " + nota.Fato;
                    msg2 += "\nFilial: " + nota.Filial.Codigo.Trim() + " " + nota.Filial.Nome;
                    msg2 += "\nSérie: " + nota.Serie.Codigo;
                    msg2 += "\nNúmero: " + nota.Numero;
                    msg2 += "\nValor: " + nota.Valor.ToString("N2");
                    msg2 += "\nAgente: " + nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome;
                    MessageBox.Show(msg2, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Marks the note as saved before the XML copy, so a failure in GravaMVXML does
                    // not change this flag.
                    sucessoGravacao = true;

                    // Stores the source XML linked to the new note id.
                    GravaMVXML();

                    // When the product data on the note differs from the register, the user may
                    // open the product update screen.
                    if(informacoesDivergentesCadastro)
                    {
                        if (TortaVio._Util.UtilTortaVio.Confirmacao("Há divergências entre seu cadastro de produtos e os dados informados na nota do fornecedor. Deseja visualizar?", "Confirme", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            using (FmMVEntradaXMLAtualizaCadProdutos evento7 = new FmMVEntradaXMLAtualizaCadProdutos(nfe, nota))
                            {
                                evento7.ShowDialog();
                            }
                        }
                    }

                    if (CKImprimirEtiqueta.Checked)
                    {
                        FmMVEtiquetaEmissao evento5 = new FmMVEtiquetaEmissao(nota, false);
                        evento5.ShowDialog();
                    }


                    if (CkReajuste.Checked)
                    {
                        FmReajuste evento6 = new FmReajuste(nota.Seq);
                        evento6.ShowDialog();
                    }
                }
                else
                {
                    MessageBox.Show(Name + " - Erro na gravação.\n" + msg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    sucessoGravacao = false;
                }

                // The cost variation screen opens whenever it is checked, also after a failed
                // save.
                if (CmVariacaoCusto.Checked)
                {
                    using (FmVariacoesCusto evento = new FmVariacoesCusto(nota.Seq))
                    {
                        evento.ShowDialog();
                    }
                }
                CmId.Focus();

            }
            catch (Exception ex)
            {
                // Any exception in the steps above ends here; nothing after the failing step runs.
                MessageBox.Show(Name + " - Falha na confirmação de nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

       

        /// <summary>
        /// Recomputes item and header amounts that depend on proportions, deductions and expenses;
        /// it changes `nota` in place and reads TbDespesaFora, which Avancar has already checked.
        /// </summary>
        private void AjusteFinal(Modelo.Cadastro.MV nota)
        {

            foreach (Modelo.Cadastro.MVItem item in nota.Itens)
            {
                // Real quantity is the note quantity times the proportion, rounded to the
                // product's Multiplo decimals, for example 3 × 0.3333 with Multiplo 2 gives
                // 0.9999, rounded to 1.00.
                item.QuantidadeReal = decimal.Round(item.Quantidade * item.Proporcao, (int)item.Produto.Multiplo);
                item.Desconto = item.DescontoParteValor;
                // Negative item values are set to 0.
                if (item.Valor < 0) item.Valor = 0;
            }
            // The overall discount is cleared; each item keeps its share of it in Desconto
            // instead.
            nota.DescontoGeralPerc = 0;
            nota.DescontoGeralValor = 0;
            // Deductions are summed from scratch, so calling this again does not add them twice.
            nota.VrDeducoes = 0;

            foreach (Modelo.Cadastro.MVDeducao ded in nota.Deducoes)
            {
                nota.VrDeducoes += ded.Valor;
            }

            // Only expenses flagged "D" count as inside the note; the outside expense comes from
            // the screen field instead.
            nota.VrDespesaDentro = 0;
            nota.VrDespesaFora = decimal.Parse(TbDespesaFora.Text);

            foreach (Modelo.Cadastro.MVDespesa des in nota.Despesas)
            {
                if (des.FlagDentroFora == "D") nota.VrDespesaDentro += des.Valor;
            }
        }




        /// <summary>
        /// Saves the XML received for the note and links it to nota.Seq; it is called only after
        /// the note was stored.
        /// </summary>
        private void GravaMVXML()
        {
            // Without XML content there is nothing to keep.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(conteudoXMLPassado)) return;


            try
            {

                Servico.Fiscal.MVXMLServico servicoMWXML = new Servico.Fiscal.MVXMLServico("MVXML");
                // An existing record is looked up by the NF-e key only when the note has one;
                // otherwise none is searched for.
                Modelo.Cadastro.MVXML mvXML = Modelo._Util.Util.StringVaziaNulaEmBranco(nota.ChaveNFE) ? null : servicoMWXML.LerPorChave(nota.ChaveNFE, "XML");
                // The XML is converted every time, even when an existing record will be used, so
                // conversion errors stop the save in both cases.
                Modelo.Cadastro.MVXML mvXMLNova = servicoMWXML.ConverteXMLParaMVXML(conteudoXMLPassado, nota.Filial.Codigo, 0, 0,
                "XML", "", "");
                bool retorno = false;

                if (servicoMWXML.TemErros())
                {
                    TortaVio._Util.UtilTortaVio.ExibeErro(servicoMWXML.ExibeErros(), "Erro!");
                    return;
                }

                // An existing record for the key is re-linked to the new note and saved instead of
                // the converted copy.
                if(mvXML!=null)
                {
                    mvXML.IdNota = nota.Seq;
                    retorno = servicoMWXML.Grava(mvXML, true);
                }
                else
                {
                    mvXMLNova.IdNota = nota.Seq;
                    retorno = servicoMWXML.Grava(mvXMLNova, true);
                }

                // A failed save shows the service's errors; the note itself stays recorded.
                if (!retorno)
                    TortaVio._Util.UtilTortaVio.ExibeErro(servicoMWXML.ExibeErros(), "Erro!");

            }
            catch (Exception ex)
            {
                // Errors here are only shown and do not undo the saved note.
                MessageBox.Show(Name + " - Falha ao gravar XML no banco de dados.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }

        }
    }
}
