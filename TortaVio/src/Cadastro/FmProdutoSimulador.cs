/*
 * Runs the price and margin simulation of the product form. Simulacao reads the cost base, margin,
 * markup, nine surcharge percentages and a trial price from the screen, and flags rejected fields
 * through CmErro. It then writes the zero-margin price, the margin of each of the four stored sale
 * prices and of the trial price, and the prices suggested by margin and by markup. The
 * quality-rule button, the Simular button and leaving the branch field each refill inputs and then
 * call Simulacao.
 */
using System;
using System.Windows.Forms;
using TortaVio._Util;
using Modelo._Util;
using Modelo.Financeiro;
using TortaVio.Pesquisa;

namespace TortaVio.Cadastro
{
  /// <summary>
  /// Classe para formulário de cadastro de produtos
  /// </summary>
  public partial class FmProdutos : Form
  {
    /// <summary>
    /// Reads the inputs from the form and the stored prices and cost from produto. Every surcharge
    /// and the trial price must pass for any result to be written. A rejected cost base, margin or
    /// markup only gets an error icon and falls back to the average cost, zero and zero.
    /// </summary>
    private void Simulacao(Modelo.Cadastro.Produto produto)
    {
      string erro = "";
      decimal custoBase = produto.CustoMedio;  //Custo médio por padrão quando custo base inválido
      try
      {
        //acertar custo base
        CmErro.SetError(TbCustoBase, "");
        // A non-empty return from Util.ConsistirNum means the text was rejected. Here that leaves
        // custoBase at the average cost without stopping the run.
        if (Util.ConsistirNum(TbCustoBase.Text, 8, 0, 999999999) != "")
        {
          CmErro.SetError(TbCustoBase, "Custo base inválido");
        }
        else
        {
          custoBase = decimal.Parse(TbCustoBase.Text);
        }
        // Example: an entered 0, or a zero average cost, becomes 1, so the margins are computed
        // against a cost of 1.
        if (custoBase <= 0) { custoBase = 1; }  //evitar erro para valor zerado

        //acertar margem
        CmErro.SetError(CmMargem, "");
        // A rejected margin stays 0, so the margin-based suggestion then equals the zero-margin
        // price.
        decimal margem = 0;
        if (Util.ConsistirNum(CmMargem.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmMargem, "Margem sugerida inválida");
        }
        else
        {
          margem = decimal.Parse(CmMargem.Text);
        }

        //acertar Markup
        CmErro.SetError(CmMarkup, "");
        // A rejected markup stays 0, and the markup suggestion then reduces to custoBase / (1 -
        // despesaTotal/100), which is again the zero-margin price.
        decimal markup = 0;
        if (Util.ConsistirNum(CmMarkup.Text, 4, 0, 999999) != "")
        {
          CmErro.SetError(CmMarkup, "Markup sugerido inválido");
        }
        else
        {
          markup = decimal.Parse(CmMarkup.Text);
        }

        //Separados os campos só para visualizar como foi preenchido
        CmErro.SetError(CmDespesa1, "");
        // Each of the nine surcharge checks overwrites erro, so it ends up holding only the last
        // failing caption. erro is only tested for emptiness below and is never displayed.
        if (Util.ConsistirNum(CmDespesa1.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa1, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa1Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa2, "");
        if (Util.ConsistirNum(CmDespesa2.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa2, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa2Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa3, "");
        if (Util.ConsistirNum(CmDespesa3.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa3, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa3Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa4, "");
        if (Util.ConsistirNum(CmDespesa4.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa4, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa4Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa5, "");
        if (Util.ConsistirNum(CmDespesa5.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa5, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa5Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa6, "");
        if (Util.ConsistirNum(CmDespesa6.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa6, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa6Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa7, "");
        if (Util.ConsistirNum(CmDespesa7.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa7, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa7Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa8, "");
        if (Util.ConsistirNum(CmDespesa8.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa8, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa8Texto.Text.Trim() + " inválido";
        }
        CmErro.SetError(CmDespesa9, "");
        if (Util.ConsistirNum(CmDespesa9.Text, 4, 0, 999999.9999M) != "")
        {
          CmErro.SetError(CmDespesa9, "Valor de despesa inválido");
          erro = "Valor de despesa " + CmDespesa9Texto.Text.Trim() + " inválido";
        }

        //Acertar Preço
        CmErro.SetError(CmPrecoX, "");
        if (Util.ConsistirNum(CmPrecoX.Text, 8, 0, 999999999) != "")
        {
          CmErro.SetError(CmPrecoX, "Preço a ser simulado inválido");
          erro = "Preço a ser simulado inválido";
        }
        // A failing surcharge or trial price stops here, before the parses below, and the previous
        // results stay on screen. The error icons on the fields are the only feedback.
        if (erro != "")
        {
          BtSimular.Focus();
          return;
        }

        // These parses rely on every text having passed the checks above. The total is a plain sum
        // of percentages, e.g. 10 + 5 + 5 = 20.
        decimal despesaTotal = decimal.Parse(CmDespesa1.Text) + decimal.Parse(CmDespesa2.Text) + decimal.Parse(CmDespesa3.Text) + decimal.Parse(CmDespesa4.Text) + decimal.Parse(CmDespesa5.Text) +
                               decimal.Parse(CmDespesa6.Text) + decimal.Parse(CmDespesa7.Text) + decimal.Parse(CmDespesa8.Text) + decimal.Parse(CmDespesa9.Text);
        // Example: a total of exactly 100 becomes 99, so a cost of 10 gives a zero-margin price of
        // 10 * (100 / 1) = 1000. The screen then shows 99.
        if (despesaTotal == 100) { despesaTotal = 99; }  //evitar divisão por zero

        CmDespesaTotal.Text = despesaTotal.ToString();

        CmPreco1Simulado.Text = produto.PrecoVenda1.ToString("N4");
        CmPreco2Simulado.Text = produto.PrecoVenda2.ToString("N4");
        CmPreco3Simulado.Text = produto.PrecoVenda3.ToString("N4");
        CmPreco4Simulado.Text = produto.PrecoVenda4.ToString("N4");

        // This is the price at which the surcharges consume everything above cost. Example: cost
        // 10 and surcharges 20 give 10 * (100 / 80) = 12.5; 20% of 12.5 is 2.5, leaving exactly
        // 10.
        decimal preco = custoBase * (100 / (100 - despesaTotal));
        CmPMZ.Text = preco.ToString("N4");

        decimal margemX = 0;
        // Computes the margin percent left after cost and surcharges; a zero price yields 0
        // instead of dividing. Example: price 20, cost 10 and surcharges 20 give ((20 - 10) - 4) /
        // 20 * 100 = 30.
        if (produto.PrecoVenda1 != 0) { margemX = ((produto.PrecoVenda1 - custoBase) - (produto.PrecoVenda1 * despesaTotal / 100)) / produto.PrecoVenda1 * 100; }
        CmMargem1.Text = margemX.ToString("N4");
        // Reset before each price so that a zero price shows 0 rather than the previous result.
        margemX = 0;
        if (produto.PrecoVenda2 != 0) { margemX = ((produto.PrecoVenda2 - custoBase) - (produto.PrecoVenda2 * despesaTotal / 100)) / produto.PrecoVenda2 * 100; }
        CmMargem2.Text = margemX.ToString("N4");
        margemX = 0;
        if (produto.PrecoVenda3 != 0) { margemX = ((produto.PrecoVenda3 - custoBase) - (produto.PrecoVenda3 * despesaTotal / 100)) / produto.PrecoVenda3 * 100; }
        CmMargem3.Text = margemX.ToString("N4");
        margemX = 0;
        if (produto.PrecoVenda4 != 0) { margemX = ((produto.PrecoVenda4 - custoBase) - (produto.PrecoVenda4 * despesaTotal / 100)) / produto.PrecoVenda4 * 100; }
        CmMargem4.Text = margemX.ToString("N4");
        margemX = 0;
        decimal simulaPreco = decimal.Parse(CmPrecoX.Text);
        if (simulaPreco != 0) { margemX = ((simulaPreco - custoBase) - (simulaPreco * despesaTotal / 100)) / simulaPreco * 100; }
        CmMargemX.Text = margemX.ToString("N4");

        // Adds the target margin to the surcharges. Example: cost 10, surcharges 20 and margin 30
        // give 10 * (100 / 50) = 20, and the margin formula above returns 30 for that price.
        decimal margemSugerida = custoBase * (100 / (100 - (despesaTotal + margem)));
        TbSugestaoMargem.Text = margemSugerida.ToString("N4");
        margemSugerida = 0;
        if (1 - (despesaTotal / 100) != 0)
        {
          // Applies the markup on cost, then grosses up for the surcharges. Example: cost 10,
          // markup 50 and surcharges 20 give 10 * 1.5 / 0.8 = 18.75.
          margemSugerida = custoBase * (1 + (markup / 100)) / (1 - (despesaTotal / 100));
        }
        TbSugestaoMarkup.Text = margemSugerida.ToString("N4");

      }
      catch (Exception ex)
      {
        // Any exception thrown during the calculation lands here with its stack trace. Boxes
        // already written keep their new values.
        MessageBox.Show(Name + " Falha na simulação.\n" + ex.Message + "\n" + ex.StackTrace, "Falha",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }


    /// <summary>
    /// Fills the nine surcharges with the percentages of the quality rule that matches the
    /// product, in the order of their captions, and resimulates.
    /// </summary>
    private void BtBuscarQualidade_Click(object sender, EventArgs e)
    {
      try
      {
        // Integrar receives the form's produto field, the same object Simulacao is called with at
        // the end.
        Modelo.Configuracao.RegraQualidade regra = Persistencia.Configuracao.RegraQualidadeDAL.Integrar(produto);
        CmDespesa1.Text = Math.Round(regra.Comissao, 4).ToString();
        CmDespesa2.Text = Math.Round(regra.CustoFixo, 4).ToString();
        CmDespesa3.Text = Math.Round(regra.IPI, 4).ToString();
        CmDespesa4.Text = Math.Round(regra.ICMS, 4).ToString();
        CmDespesa5.Text = Math.Round(regra.ST, 4).ToString();
        CmDespesa6.Text = Math.Round(regra.MVA, 4).ToString();
        CmDespesa7.Text = Math.Round(regra.PIS, 4).ToString();
        CmDespesa8.Text = Math.Round(regra.COFINS, 4).ToString();
        CmDespesa9.Text = Math.Round(regra.Outros, 4).ToString();
      }
      catch (Exception ex)
      {
        MessageBox.Show(Name + " Falha na busca de acréscimos na qualidade.\n" + ex.Message, "Falha",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        // A failure can leave the boxes partly filled; returning here skips the resimulation.
        return;
      }
      Simulacao(produto);
    }

    private void BtSimular_Click(object sender, EventArgs e)
    {
      Simulacao(produto);
    }

    private void BtAnalisePreco_Click(object sender, EventArgs e)
    {
      // Opened modeless with Show, so the product form stays usable alongside it.
      var form = new FmProdutosAnalisePrecos();
      form.Show();
      form.Focus();
    }

    private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
    {
      UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
    }

    private void BtBulaSimulacao_Click(object sender, EventArgs e)
    {
      // The help text lists the same four formulas Simulacao computes, so a change to one should
      // be mirrored in the other.
      string texto = "";
      texto += "Simulação de Preços e Margens " + Environment.NewLine;
      texto += " " + Environment.NewLine;
      texto += "Fórmulas: " + Environment.NewLine;
      texto += "Preço Margem Zero  = " + Environment.NewLine;
      texto += "  CustoBase * (100 / (100 - Acréscimos)) " + Environment.NewLine;
      texto += "Margem = " + Environment.NewLine;
      texto += "  (Preço - CustoBase - (Preço * Acréscimos /100)) / Preço * 100 " + Environment.NewLine;
      texto += "Preço pela Margem = " + Environment.NewLine;
      texto += "  CustoBase * (100 / (100 -(Acréscimos + PercMargem))) " + Environment.NewLine;
      texto += "Preço pela Markup =  " + Environment.NewLine;
      texto += "  CustoBase * (1 + (PercMarkup /100))) / (1 - (Acréscimos /100) " + Environment.NewLine;
      texto += " " + Environment.NewLine;
      texto += "Os fatores que podem ser simulados (fundo mais escuro): " + Environment.NewLine;
      texto += "Custo Base: normalmente o custo calculado da última compra. " + Environment.NewLine;
      texto += "Novo Preço: um novo preço para verificação da margem a ser obtida. " + Environment.NewLine;
      texto += "Percentual de Margem ou MarkDown: para obter a sugestão de preço a partir do custo base. " + Environment.NewLine;
      texto += "Percentual de Markup: para obter a sugestão de preço a partir do custo base. " + Environment.NewLine;
      texto += "Acréscimos ao Custo: Série de percentuais que onerarão o custo base em qualquer simulação. " + Environment.NewLine;

      MessageBox.Show(texto, "*.", MessageBoxButtons.OK, MessageBoxIcon.None);
    }

    /// <summary>
    /// Resets the cost boxes to product-wide values first, so an empty or unknown branch code falls
    /// back to them.
    /// </summary>
    private void TbSimulacaoFilial_Leave(object sender, EventArgs e)
    {
      TbCustoBase.Text = produto.CustoMedio.ToString();
      TbSimulacaoCustoMedio.Text = produto.CustoMedio.ToString();
      TbSimulacaoUltimoCusto.Text = produto.Custo.ToString();
      TbSimulacaoUltPrecoCompra.Text = produto.UltPrecoEntrada.ToString();

      if (TbSimulacaoFilial.Text.Trim().ToUpper() != "")
      {
        // Branch codes are compared trimmed and upper-cased. The loop has no break, so if several
        // entries match, the last one wins. The branch case fills the cost base from Custo, while
        // the default above uses CustoMedio.
        for (int i = 0; i < produto.ProdutosFiliais.Count; i++)
        {
          if (TbSimulacaoFilial.Text.Trim().ToUpper() == produto.ProdutosFiliais[i].CodFilial.Trim().ToUpper())
          {
            TbCustoBase.Text = produto.ProdutosFiliais[i].Custo.ToString();
            TbSimulacaoCustoMedio.Text = produto.ProdutosFiliais[i].CustoMedio.ToString();
            TbSimulacaoUltimoCusto.Text = produto.ProdutosFiliais[i].Custo.ToString();
            TbSimulacaoUltPrecoCompra.Text = produto.ProdutosFiliais[i].UltPrecoEntrada.ToString();
          }
        }
      }
      Simulacao(produto);
    }

    private void TbSimulacaoFilial_KeyDown(object sender, KeyEventArgs e)
    {
      string teclaF = e.KeyCode.ToString().Trim();
      if (teclaF == "F1") //Pesquisar
      {
        // PesquisaColuna1 is a shared static slot that the search dialog writes the chosen code
        // into. Clearing it first means a dialog closed without a choice leaves the branch field
        // unchanged.
        Modelo.Cadastro.Comum.PesquisaColuna1 = "";
        FmFiliaisPesq telaPesq = new FmFiliaisPesq();
        telaPesq.ShowDialog();
        if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
        {
          TbSimulacaoFilial.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
        }
      }
    }
  }
}
