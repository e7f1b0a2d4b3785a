/*
 * Handles the header fields of the outgoing-invoice form. F1 handlers open search dialogs, which
 * hand the chosen code back through the shared Comum.PesquisaColuna1 field. Leave handlers check
 * each field against the data layer and mark problems on the CmErro provider without holding
 * focus. Copying an existing invoice reads it into a fresh MV and lets FmMVCopia adjust it. It
 * then resets the invoice to a new normal outgoing note, rereads its related records and redraws
 * every tab. The branch and number handlers propose the next invoice number while the form's Id is
 * zero, and saving is handed to Confirmar.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Persistencia;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using Persistencia.Financeiro;
using TortaVio.Configuracao;
using TortaVio.Pedidos;
using TortaVio.Pesquisa;
namespace TortaVio.Movimentacao;

public partial class FmMVSaida : Form
{
    /// <summary>
    /// Clears the shared search result before opening the order search, so a dialog closed without
    /// a choice leaves CmPedido unchanged; "SAI" is passed to limit the search to outgoing orders.
    /// </summary>
    private void CmPedido_KeyDown(object? sender, KeyEventArgs e)
    {
        // Compares the key's name as text, which matches the same key as Keys.F1.
        if (e.KeyCode.ToString().Trim().Equals("F1"))
        {
            Comum.PesquisaColuna1 = "";
            using FmPedidosPesq fmPedidosPesq = new FmPedidosPesq("SAI");
            fmPedidosPesq.ShowDialog();
            if (!Comum.PesquisaColuna1.Equals(""))
            {
                CmPedido.Text = Comum.PesquisaColuna1;
            }
        }
    }

    /// <summary>
    /// Both CmCopiada and CmPedido must pass ConsistirNum before int.Parse runs, since a
    /// non-numeric text would make the parse throw. Copying and using an order exclude each other:
    /// copy 15 with order 0 goes on, while copy 15 with order 7 is rejected. On any error, focus
    /// moves to CmVoltar.
    /// </summary>
    private void CmCopiada_Leave(object sender, EventArgs e)
    {
        CmErro.SetError(CmCopiada, "");
        if (!Util.ConsistirNum(CmCopiada.Text).Equals(""))
        {
            CmErro.SetError(CmCopiada, "Id da nota a ser copiada invalido. ");
            CmVoltar.Focus();
            return;
        }
        if (!Util.ConsistirNum(CmPedido.Text).Equals(""))
        {
            CmErro.SetError(CmPedido, "Id de pedido inválido. ");
            CmVoltar.Focus();
            return;
        }
        if (int.Parse(CmCopiada.Text) != 0 && int.Parse(CmPedido.Text) != 0)
        {
            CmErro.SetError(CmCopiada, "Não é possível copiar nota e usar pedido simultaneamente. ");
            CmVoltar.Focus();
            return;
        }
        int num = int.Parse(CmCopiada.Text);
        // Zero or a negative Id means nothing to copy, so the current note is left alone.
        if (num <= 0)
        {
            return;
        }
        // Reads into a separate object, so a failed read leaves the form's current invoice as it
        // is.
        MV copia = new MV();
        copia.Seq = num;
        // Ler signals success with an empty string; any other text is taken as "note not found".
        string text = MVDAL.Ler(copia);
        if (text != "")
        {
            CmErro.SetError(CmCopiada, "Não existe a nota a ser copiada");
            CmVoltar.Focus();
            return;
        }
        // The form's note is replaced only after the read succeeded.
        nota = copia;
        nota.Fato = "SAI";
        using (FmMVCopia frm = new FmMVCopia(nota))
        {
            frm.ShowDialog();
        }
        // Set after the copy dialog returns, so whatever the dialog did, the copy becomes an
        // unsaved note (Seq 0) of type "SAI" with normal status.
        nota.Seq = 0;
        nota.Fato = "SAI";
        nota.Status = "N";
        nota.StatusNome = "Normal";
        // The combos are set from the copied codes first, and the related records are reread from
        // the database after that.
        CmFilial.SelectedValue = nota.Filial.Codigo;
        cmSituacaoNome.Text = nota.StatusNome.Trim();
        CmAgente.Text = nota.Agente.Codigo;
        CmVendedores.SelectedValue = nota.Vendedor.Codigo;
        CmOperacao.SelectedValue = nota.Operacao.Id;
        CmNatureza.SelectedValue = nota.Natureza.Id;
        CmTipoNota.SelectedValue = nota.TipoNota.Trim();
        CmTipoEmissao.SelectedValue = nota.FlagEmissao;
        FilialDAL.Ler(nota.Filial);
        VendedorDAL.Ler(nota.Vendedor);
        OperacaoDAL.Ler(nota.Operacao);
        NaturezaDAL.Ler(nota.Natureza);
        // The agent is reread as a full CliFor and wrapped again, so the note carries current
        // client data rather than what was stored with the source note.
        CliFor cliFor = new CliFor();
        cliFor.Codigo = nota.Agente.Codigo;
        CliforDAL.Ler(cliFor);
        nota.Agente = new Agente(cliFor);
        nota.StatusNome = nota.StatusNome.Trim();
        nota.TipoNota = nota.TipoNota.Trim();
        nota.FlagEmissao = nota.FlagEmissao;
        // Clears each item's own sequence and its order links so no copied item stays tied to the
        // source note or its order. The CFOP rule is then reapplied per item against the copy's
        // operation and nature.
        for (int i = 0; i < nota.Itens.Count; i++)
        {
            nota.Itens[i].Seq = 0;
            nota.Itens[i].SeqPedido = 0;
            nota.Itens[i].SeqPedidoItem = 0;
            RegraCFOPDAL.Integrar(nota, nota.Itens[i]);
        }
        // Redraws every tab of the form from the copied note.
        MostrarTotais(nota);
        MostrarItens(nota);
        MostrarFinanceiro(nota);
        MostrarImpostos(nota);
        MostrarDeducoes(nota);
        MostrarLotes(nota);
        MostrarSeries(nota);
    }

    private void CmCopiada_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.F1)
        {
            // FatoSAI limits the note search to outgoing notes.
            Selecao selecao = new Selecao();
            selecao.FatoSAI = true;
            FmMVPesq fmMVPesq = new FmMVPesq(selecao, false);
            fmMVPesq.ShowDialog();
            // The search dialog clears the search field as it opens, so a value left from an
            // earlier search is not copied in.
            if (!Comum.PesquisaColuna1.Equals(""))
            {
                CmCopiada.Text = Comum.PesquisaColuna1;
            }
        }
    }

    /// <summary>
    /// Checks run in order and each failure stops the rest: the branch read into nota.Filial, the
    /// series list rebuild, ConsistirFilial (whose message is shown as is), then the Id check and
    /// number proposal.
    /// </summary>
    private void CmFilial_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmFilial, "");
        nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
        string text = FilialDAL.Ler(nota.Filial);
        if (!text.Equals(""))
        {
            CmErro.SetError(CmFilial, "Filial Inválida.");
            return;
        }
        using DataSet dataSet = SerieNotaDAL.GetCombo();
        // Rebuilds the series list on every leave, showing Codigo and using Nome as the value, and
        // preselects the series held in CmSeriesInicial.
        CmSeries.DataSource = dataSet.Tables[0];
        CmSeries.DisplayMember = "Codigo";
        CmSeries.ValueMember = "Nome";
        CmSeries.SelectedValue = CmSeriesInicial.SelectedValue?.ToString() ?? "";
        text = MVDAL.ConsistirFilial(nota.Filial.Codigo);
        if (text != "")
        {
            CmErro.SetError(CmFilial, text);
            return;
        }
        CmErro.SetError(CmId, "");
        // Checks CmId before it is parsed below.
        if (!Util.ConsistirNum(CmId.Text).Equals(""))
        {
            CmErro.SetError(CmId, "Id inválido. ");
            return;
        }
        int num = int.Parse(CmId.Text);
        // Id 0 marks a note not yet saved, so GetProximoNumero fills Numero for this branch,
        // series and "SAI". An Id such as 5 keeps the number already on screen.
        if (num == 0)
        {
            MV mV = new MV();
            mV.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
            mV.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "";
            mV.Fato = "SAI";
            mV.Numero = 0;
            MVDAL.GetProximoNumero(mV);
            CmNumero.Text = mV.Numero.ToString();
        }
    }

    private void CmSerie_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmSeries, "");
        if (!MVDAL.ConsistirSerie(CmFilial.SelectedValue?.ToString() ?? "", CmSeries.SelectedValue?.ToString() ?? "", "").Equals(""))
        {
            CmErro.SetError(CmSeries, "Série inválida. ");
        }
    }

    /// <summary>
    /// Repeats the numbering step on entering the number field, so a proposal made before the
    /// series changed is refreshed. While Id is 0, this overwrites any number typed earlier.
    /// </summary>
    private void CmNumeracao_Enter(object? sender, EventArgs e)
    {
        CmErro.SetError(CmId, "");
        if (!Util.ConsistirNum(CmId.Text).Equals(""))
        {
            CmErro.SetError(CmId, "Número inválido. ");
            CmVoltar.Focus();
            return;
        }
        int num = int.Parse(CmId.Text);
        if (num == 0)
        {
            MV mV = new MV();
            mV.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
            mV.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "";
            mV.Fato = "SAI";
            mV.Numero = 0;
            MVDAL.GetProximoNumero(mV);
            CmNumero.Text = mV.Numero.ToString();
        }
    }

    private void CmNumeracao_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmNumero, "");
        if (!Util.ConsistirNum(CmNumero.Text, 0).Equals(""))
        {
            CmErro.SetError(CmNumero, "Número inválido. ");
        }
    }

    private void CmAgente_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode.ToString().Trim() == "F1")
        {
            Comum.PesquisaColuna1 = "";
            using FmCliforPesq frm = new FmCliforPesq();
            frm.ShowDialog();
            if (Comum.PesquisaColuna1 != "")
            {
                CmAgente.Text = Comum.PesquisaColuna1;
            }
        }
    }

    /// <summary>
    /// An unknown non-blank code opens the client search prefilled with the text. If a client is
    /// chosen, the code is replaced and focus goes back to the field, so this handler runs again
    /// for the new code. If nothing is chosen, no further checks run.
    /// </summary>
    private void CmAgente_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmAgente, "");
        bool flag = false;
        if (CliforDAL.Existe(CmAgente.Text))
        {
            flag = true;
        }
        if (!flag && CmAgente.Text.Trim() != "")
        {
            using (FmCliforPesq frm = new FmCliforPesq(CmAgente.Text.Trim(), true, true))
            {
                frm.ShowDialog();
            }
            if (Comum.PesquisaColuna1 != "")
            {
                CmAgente.Text = Comum.PesquisaColuna1;
                CmAgente.Focus();
                return;
            }
        }
        if (flag)
        {
            CliFor cliFor = new CliFor();
            cliFor.Codigo = CmAgente.Text;
            CliforDAL.Ler(cliFor);
            // Shows name and CNPJ on one line and city with state on the next, then the client's
            // free text.
            CmDados.Text = "Nome: " + cliFor.Nome.Trim() + " CNPJ: " + cliFor.CNPJ.Trim() + Environment.NewLine + cliFor.Secundario.Cidade.Trim() + " (" + cliFor.Secundario.Estado + ")";
            CmDados.Text = CmDados.Text + Environment.NewLine + cliFor.Texto.Trim();
            nota.Agente = new Agente(cliFor);
            // The client's salesperson is filled in only while the order field reads exactly "0".
            if (CmPedido.Text.Equals(0.ToString()))
            {
                CmVendedores.SelectedValue = cliFor.Vendedor.Codigo;
            }
            CliforDAL.AnaliseCredito(cliFor);
            // The credit summary pops up whenever the client has any days overdue; for example,
            // Atraso 3 shows it even if AtrasoMaximo is larger.
            if (cliFor.Atraso > 0 || cliFor.Atraso > cliFor.AtrasoMaximo)
            {
                string text = "Situação de crédito:" + Environment.NewLine + Environment.NewLine;
                text = text + "  Com atraso de " + cliFor.Atraso + " dias" + Environment.NewLine;
                text = text + "  Valor do débito: " + cliFor.Debito.ToString("N2") + Environment.NewLine;
                text = text + "  Valor do débito em atraso: " + cliFor.DebitoAtraso.ToString("N2") + Environment.NewLine;
                text = text + "  Limite de Crédito: " + cliFor.LimiteCredito.ToString("N2") + Environment.NewLine;
                decimal saldo = ContaCorrenteDAL.GetSaldo(cliFor.Codigo);
                // The advance line appears only when the client's account balance is non-zero.
                if (saldo != decimal.Zero)
                {
                    text = text + "  Adiantamento: " + saldo.ToString("N2") + Environment.NewLine;
                }
                MessageBox.Show(text, "Verificação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Blocking checks run in priority order and only the first failing one is marked.
            // Atraso 10 with AtrasoPendente 5 shows the overdue error even when the debt is also
            // over the limit. These are error markers only and do not stop leaving the field.
            if (cliFor.Atraso > cliFor.AtrasoPendente)
            {
                CmErro.SetError(CmAgente, "Cliente bloqueada por atraso (" + cliFor.Atraso + " dias) pela regra de crédito..");
            }
            else if (cliFor.Debito > cliFor.LimiteCredito)
            {
                CmErro.SetError(CmAgente, "Cliente bloqueada pelo limite de crédito pela regra de crédito.");
            }
            else if (CliforDAL.ConsistirTelefonePrincipal(cliFor.Endereco.Telefone) != "")
            {
                CmErro.SetError(CmAgente, "Cliente com telefone principal inválido.");
            }
        }
    }

    private void cmVendedor_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmVendedores, "");
        // ConsistirVendedor's own message is replaced by a fixed text.
        string text = MVDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
        if (!text.Equals(""))
        {
            CmErro.SetError(CmVendedores, "Vendedor Inválido.");
        }
    }

    private void CmVendedor_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode.ToString().Trim() == "F1")
        {
            Comum.PesquisaColuna1 = "";
            using FmVendedoresPesq frm = new FmVendedoresPesq();
            frm.ShowDialog();
            if (Comum.PesquisaColuna1 != "")
            {
                // The code from the search is applied as the combo's selected value.
                CmVendedores.SelectedValue = Comum.PesquisaColuna1;
            }
        }
    }

    private void CmOperacao_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmOperacao, "");
        if (!OperacaoDAL.Existe(CmOperacao.SelectedValue?.ToString() ?? ""))
        {
            CmErro.SetError(CmOperacao, "Operação Inválida.");
        }
    }

    private void CmOperacao_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode.ToString().Trim() == "F1")
        {
            Comum.PesquisaColuna1 = "";
            using FmOperacoesPesq frm = new FmOperacoesPesq();
            frm.ShowDialog();
            if (Comum.PesquisaColuna1 != "")
            {
                CmOperacao.SelectedValue = Comum.PesquisaColuna1;
            }
        }
    }

    private void cmNatureza_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmNatureza, "");
        string text = MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
        if (!text.Equals(""))
        {
            CmErro.SetError(CmNatureza, "Natureza Inválida.");
        }
    }

    private void CmNatureza_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode.ToString().Trim() == "F1")
        {
            Comum.PesquisaColuna1 = "";
            using FmNaturezasPesq frm = new FmNaturezasPesq();
            frm.ShowDialog();
            if (Comum.PesquisaColuna1 != "")
            {
                CmNatureza.SelectedValue = Comum.PesquisaColuna1;
            }
        }
    }

    /// <summary>
    /// Same search as CmNatureza_KeyDown, opened from another control, and it fills CmNatureza.
    /// </summary>
    private void TbNatureza_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode.ToString().Trim() == "F1")
        {
            Comum.PesquisaColuna1 = "";
            using FmNaturezasPesq frm = new FmNaturezasPesq();
            frm.ShowDialog();
            if (Comum.PesquisaColuna1 != "")
            {
                CmNatureza.SelectedValue = Comum.PesquisaColuna1;
            }
        }
    }

    private void CmEmissao_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmDataEmissao, "");
        // The format check runs first, and DateTime.Parse on the same text is reached only when
        // that check passed. The release check is done per logged-in user.
        if (!MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString()).Equals(""))
        {
            CmErro.SetError(CmDataEmissao, "Data de emissão inválida.");
        }
        else if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEmissao.Value.ToString()), Comum.CodUsuario))
        {
            CmErro.SetError(CmDataEmissao, "Data bloqueada.");
        }
    }

    private void DtCompetencia_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(DtCompetencia, "");
        // Competence is checked against the emission date, then against the same per-user date
        // release as emission.
        if (!MVDAL.ConsistirDataCompetencia(CmDataEmissao.Value.ToString(), DtCompetencia.Value.ToString()).Equals(""))
        {
            CmErro.SetError(DtCompetencia, "Data de competência inválida.");
        }
        else if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(DtCompetencia.Value.ToString()), Comum.CodUsuario))
        {
            CmErro.SetError(DtCompetencia, "Data bloqueada.");
        }
    }

    private void CmSaida_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(CmDataSaida, "");
        // An unchecked exit-date picker means no exit date, so it is only checked when ticked.
        if (CmDataSaida.Checked && !MVDAL.ConsistirDataSaida(CmDataEmissao.Value.ToString(), CmDataSaida.Value.ToString()).Equals(""))
        {
            CmErro.SetError(CmDataSaida, "Data de saída inválida.");
        }
    }

    private void TbCCusto_Leave(object? sender, EventArgs e)
    {
        CmErro.SetError(TbCCusto, "");
        CCusto cCusto = new CCusto();
        cCusto.Codigo = TbCCusto.Text;
        // The label takes cCusto.Nome even when the read fails, so it shows whatever the failed
        // read left in that field.
        string text = CCustoDAL.Ler(cCusto);
        if (text != "")
        {
            CmErro.SetError(TbCCusto, "C de Custo inválido.");
        }
        LbCCusto.Text = cCusto.Nome;
    }

    private void CmCCusto_KeyDown(object? sender, KeyEventArgs e)
    {
        if (e.KeyCode.ToString().Trim() == "F1")
        {
            Comum.PesquisaColuna1 = "";
            using FmCCustosPesq frm = new FmCCustosPesq();
            frm.ShowDialog();
            if (Comum.PesquisaColuna1 != "")
            {
                TbCCusto.Text = Comum.PesquisaColuna1;
            }
        }
    }

    /// <summary>
    /// All saving is handed to Confirmar.
    /// </summary>
    private void CmGravar_Click(object? sender, EventArgs e)
    {
        Confirmar();
    }
}
