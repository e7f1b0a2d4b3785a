/*
 * Handles the header fields of the purchase negotiation form and a reverse price calculation. On
 * exit, the chosen filters and option codes are saved per user and per form before the form
 * closes. Leave handlers check each field through data-access consistency calls and report
 * failures on the shared CmErro provider, clearing that field's error first. F1 in the supplier or
 * carrier box opens a search dialog whose choice comes back through the static
 * Comum.PesquisaColuna1. CalculoReverso, run by the CmInverso button, turns a sale price and
 * percentage factors into a purchase price and two margin figures.
 */
using System;
using System.Windows.Forms;
using TortaVio._Util;

namespace TortaVio.Comercial
{
    public partial class FmComprasNegociacao : Form
    {
        private void CmSair_Click(object sender, EventArgs e)
        {
            // Memory is keyed by the current user code and this form's Name, and each Tupla pairs
            // a key (C1) with a value (C2). A combo with no selection is stored as "" rather than
            // null.
            Modelo.Cadastro.Memoria Mem = new Modelo.Cadastro.Memoria(Modelo.Cadastro.Comum.CodUsuario, this.Name);

            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Filial", C2 = CmFilial.SelectedValue?.ToString() ?? "" });
            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Fornecedor", C2 = CmFornecedorPedido.Text });
            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Operacao", C2 = CmTransacao.SelectedValue?.ToString() ?? "" });
            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Comprador", C2 = CmCompradores.SelectedValue?.ToString() ?? "" });
            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Transportadora", C2 = CmTransportadora.Text });
            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "CFOP", C2 = CmCFOP.SelectedValue?.ToString() ?? "" });
            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Natureza", C2 = CmNaturezas.SelectedValue?.ToString() ?? "" });

            // The checks run in order and each later match overrides the earlier one. If none is
            // checked, "MM" is kept; if both SomatorioMix and QuantidadePedida are checked, "QP"
            // wins.
            String StTipo = "MM";

            if (CmGiroPeriodo.Checked)
                StTipo = "GP";

            if (CmSomatorioMix.Checked)
                StTipo = "SM";

            if (CmQuantidadePedida.Checked)
                StTipo = "QP";

            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Minimo", C2 = StTipo });

            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Valor", C2 = StTipo });

            // StTipo is reused for the term setting: "PPR" by default, "PPA" when CmPrazoPadrao is
            // checked.
            StTipo = "PPR";

            if (CmPrazoPadrao.Checked)
                StTipo = "PPA";

            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "Prazo", C2 = StTipo });

            Mem.Memorias.Add(new Modelo.Cadastro.Tupla { C1 = "PrazoPadrao", C2 = CmDias.Text.Trim() });

            // Gravar runs before Close, so if Gravar throws, the form stays open.
            Persistencia.Cadastro.MemoriaDAL.Gravar(Mem);

            this.Close();
        }

        private void CmFornecedorPedido_KeyDown(object sender, KeyEventArgs e)
        {
            // PesquisaColuna1 is static and shared with the search forms. Clearing it on every
            // keystroke keeps an earlier search result from being read as a new one.
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";

            string Tecla = e.KeyCode.ToString().Trim();

            if (Tecla == "F1")
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";

                TortaVio.Pesquisa.FmCliforPesq P = new TortaVio.Pesquisa.FmCliforPesq();

                P.ShowDialog();

                // An empty value means the dialog closed without a choice, so the typed code is
                // left as it was.
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmFornecedorPedido.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void cmAgente_Leave(object sender, EventArgs e)
        {
            // The name label and the error are cleared first, so a failed check leaves no name
            // from a previous supplier on screen.
            CmDados.Text = "";

            CmErro.SetError(CmFornecedorPedido, "");

            if (!Persistencia.Cadastro.CliforDAL.Existe(CmFornecedorPedido.Text.Trim()))
            {
                CmErro.SetError(CmFornecedorPedido, "Fornecedor Inválido.");
            }
            else
            {
                Modelo.Cadastro.CliFor Linha = new Modelo.Cadastro.CliFor();
                Linha.Codigo = CmFornecedorPedido.Text;
                // Ler fills the CliFor passed in, using Codigo as the key; the label then shows
                // the trimmed name and the CNPJ.
                Persistencia.Cadastro.CliforDAL.Ler(Linha);

                CmDados.Text = Linha.Nome.Trim() + " - " + Linha.CNPJ;
            }
        }

        private void cmVendedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCompradores, "");
            // The consistency call returns a message, and an empty string means valid. Only the
            // fixed text is shown; the returned message is discarded.
            string Result = Persistencia.Cadastro.PedidoDAL.ConsistirVendedor(CmCompradores.SelectedValue?.ToString() ?? "");
            if (!Result.Equals(""))
            {
                CmErro.SetError(CmCompradores, "Comprador Inválido.");
            }
        }

        private void CmCCustos_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCCustos, "");
            // When nothing is selected, "" is passed, and the result decides whether the field is
            // flagged.
            if (!Persistencia.Cadastro.CCustoDAL.Existe(CmCCustos.SelectedValue?.ToString() ?? ""))
            {
                CmErro.SetError(CmCCustos, "C Custo Inválido.");
            }
        }

        private void CmOperacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTransacao, "");
            if (!Persistencia.Cadastro.OperacaoDAL.Existe(CmTransacao.SelectedValue?.ToString() ?? ""))
            {
                CmErro.SetError(CmTransacao, "Operação Inválida.");
            }
        }

        private void cmCFOP_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCFOP, "");
            if (!Persistencia.Cadastro.CFOPDAL.Existe(CmCFOP.SelectedValue?.ToString() ?? ""))
            {
                CmErro.SetError(CmCFOP, "CFOP Inválida.");
            }
        }

        private void CmData_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmData, "");
            // The date goes in as DateTime.ToString() text, so its format follows the current
            // culture.
            if (!Persistencia.Cadastro.PedidoDAL.ConsistirDataPedido(CmData.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmData, "Data do pedido inválida.");
            }
        }

        private void CmDataEntrega_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataEntrega, "");
            // The order date is passed along with the delivery date so the check can relate the
            // two. Any error is shown only on the delivery field.
            if (!Persistencia.Cadastro.PedidoDAL.ConsistirDataPrevEntrega(CmData.Value.ToString(), CmDataEntrega.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmDataEntrega, "Data prevista de entrega inválida.");
            }
        }

        private void cmNatureza_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNaturezas, "");
            string Result = Persistencia.Cadastro.PedidoDAL.ConsistirNatureza(CmNaturezas.SelectedValue?.ToString() ?? "");
            if (!Result.Equals(""))
            {
                CmErro.SetError(CmNaturezas, "Natureza Inválida.");
            }
        }

        private void CmTransportadora_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTransportadora, "");

            // The carrier is checked through PedidoDAL. Only on success is the record read to fill
            // the name label with name and CNPJ.
            string Result = Persistencia.Cadastro.PedidoDAL.ConsistirTransportadora(CmTransportadora.Text.Trim());

            if (!Result.Equals(""))
            {
                CmErro.SetError(CmTransportadora, "Transportadora Inválida.");
            }
            else
            {
                Modelo.Cadastro.Transportadora Linha = new Modelo.Cadastro.Transportadora();

                Linha.Codigo = CmTransportadora.Text;
                Persistencia.Cadastro.TransportadoraDAL.Ler(Linha);

                CmTransportadoraNome.Text = Linha.Nome.Trim() + " - " + Linha.CNPJ;
            }
        }

        private void CmTransportadora_KeyDown(object sender, KeyEventArgs e)
        {
            string Tecla = e.KeyCode.ToString().Trim();

            if (Tecla == "F1")
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";

                TortaVio.Pesquisa.FmTransportadorasPesq P = new TortaVio.Pesquisa.FmTransportadorasPesq();

                P.ShowDialog();

                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    // The code chosen in FmTransportadorasPesq replaces the box text. Leave then
                    // checks it when focus moves on.
                    CmTransportadora.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CalculoReverso()
        {
            // Each check appends its message and returns "" for a valid field. Any non-empty total
            // means at least one of the 16 inputs failed.
            string Erros = "";

            Modelo.Configuracao.RegraQualidade Custeio = new Modelo.Configuracao.RegraQualidade();

            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmMargemLiquida2.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmMarkup.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmComissao.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmCustoFixo.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmIPI.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmICMS.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmST.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmMVA.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmPIS.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmCOFINS.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmOutros.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmImpostoCredito.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmImpostoDebito.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmAcrescimos.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirPercentual(CmDescontos.Text);
            Erros += Persistencia.Configuracao.RegraQualidadeDAL.ConsistirValor(CmPrecoVenda.Text);

            // The factors start at zero, so when validation fails the formulas below still run on
            // zeros. They then show margem bruta 0.0000, margem líquida 1.0000 and preço de compra
            // 0.0000, while the error icon stays on CmPrecoCompra.
            Custeio.Margem = 0;
            Custeio.Markup = 0;
            Custeio.Comissao = 0;
            Custeio.CustoFixo = 0;
            Custeio.IPI = 0;
            Custeio.ICMS = 0;
            Custeio.ST = 0;
            Custeio.MVA = 0;
            Custeio.PIS = 0;
            Custeio.COFINS = 0;
            Custeio.Outros = 0;
            Decimal CmCreditoImposto = 0;
            Decimal CmDebitoImpsoto = 0;
            Decimal CmAcrescimo = 0;
            Decimal CmDesconto = 0;
            Decimal CmPVenda = 0;


            CmErro.SetError(CmPrecoCompra, "");

            if (!Erros.Equals(""))
            {
                CmErro.SetError(CmPrecoCompra, "Fatores informados para cálculo inválidos.\n" + Erros);
            }
            else
            {
                // Parsing happens only when every check returned "". Decimal.Parse uses the
                // current culture.
                Custeio.Margem = Decimal.Parse(CmMargemLiquida2.Text);
                Custeio.Markup = Decimal.Parse(CmMarkup.Text);
                Custeio.Comissao = Decimal.Parse(CmComissao.Text);
                Custeio.CustoFixo = Decimal.Parse(CmCustoFixo.Text);
                Custeio.IPI = Decimal.Parse(CmIPI.Text);
                Custeio.ICMS = Decimal.Parse(CmICMS.Text);
                Custeio.ST = Decimal.Parse(CmST.Text);
                Custeio.MVA = Decimal.Parse(CmMVA.Text);
                Custeio.PIS = Decimal.Parse(CmPIS.Text);
                Custeio.COFINS = Decimal.Parse(CmCOFINS.Text);
                Custeio.Outros = Decimal.Parse(CmOutros.Text);
                CmCreditoImposto = Decimal.Parse(CmImpostoCredito.Text);
                CmDebitoImpsoto = Decimal.Parse(CmImpostoDebito.Text);
                CmAcrescimo = Decimal.Parse(CmAcrescimos.Text);
                CmDesconto = Decimal.Parse(CmDescontos.Text);
                CmPVenda = Decimal.Parse(CmPrecoVenda.Text);
            }

            const decimal HUNDRED = 100.0m;
            const decimal TWO = 2.0m;

            // The sale-side cost percentages are summed, without the margin. Example: commission 5
            // + fixed cost 5 + ICMS 10, with the rest 0, gives 20.
            decimal custosVendaPercent = Custeio.Comissao + Custeio.CustoFixo + Custeio.IPI +
                                         Custeio.ICMS + Custeio.ST + Custeio.MVA + Custeio.PIS +
                                         Custeio.COFINS + Custeio.Outros;

            decimal custosDecimal = custosVendaPercent / HUNDRED;

            // When the sum is exactly 100, the result is 2. Otherwise it is 100 / (100 − sum/100);
            // a sum of 20 gives 100 / 99.8 ≈ 1.0020.
            decimal divisor1 = TWO;
            if (custosVendaPercent != HUNDRED)
            {
                divisor1 = HUNDRED / (HUNDRED - custosDecimal);
            }

            // Costs plus the net margin give the gross margin figure. Example: 20 + 10 = 30, so
            // divisor2 = 100 / (100 − 30) ≈ 1.4286; at exactly 100 it falls back to 2.
            decimal margemBrutaNumerator = custosVendaPercent + Custeio.Margem;

            decimal divisor2 = TWO;
            if (margemBrutaNumerator != HUNDRED)
            {
                divisor2 = HUNDRED / (HUNDRED - margemBrutaNumerator);
            }

            // Adds the four factors together as one fraction. Example: (2 + 3 + 1 + 1) / 100 = 0.07,
            // so a price of 100 becomes 100 / 0.93 ≈ 107.53.
            decimal creditosPercent = (CmCreditoImposto + CmDebitoImpsoto + CmAcrescimo + CmDesconto) / HUNDRED;

            // The result starts from the sale price and keeps it unchanged when the four factors
            // sum to exactly 100%.
            decimal valor = CmPVenda;

            // Skips the division when the sum is exactly 1, because 1 - 1 would divide by
            // zero.
            if (creditosPercent != 1)
            {
                valor = CmPVenda / (1 - creditosPercent);
            }

            if (divisor2 != 0)
            {
                // Continuing the example, a sale price of 100 with factors totalling 7 gives
                // ≈107.53. Divided by ≈1.4286, the purchase price is ≈75.27.
                valor = valor / divisor2;
            }

            // The gross margin box shows the summed percentage (30.0000 in the example), and the
            // net margin box shows divisor1 (≈1.0020). N4 uses culture group and decimal
            // separators with four decimals.
            CmMargemBruta.Text = margemBrutaNumerator.ToString("N4");
            CmMargemLiquida.Text = divisor1.ToString("N4");
            CmPrecoCompra.Text = valor.ToString("N4");
        }

        private void CmInverso_Click(object sender, EventArgs e)
        {
            // The calculation runs only when this button is clicked; none of the handlers shown
            // here start it when a field changes.
            this.CalculoReverso();
        }

        /// <summary>
        /// While this handler is attached to the grid's DataError event, the DataGridView does not
        /// show its default error dialog. Formatting and parsing errors in cells are then silently
        /// ignored.
        /// </summary>
        private void CmProdutos_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            // The sender and event data are not passed on; the shared utility is called with no
            // arguments.
            UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }
    }
}
