/*
 * Validates and saves a new sale (SAI) invoice, and redraws its parts on the screen. Confirmar
 * checks the header fields in a fixed order and fills the form's nota field. It then passes that
 * one object through the item, financial, service and closing dialogs in a step loop. Each dialog
 * reports a cancel through Comum.Prosseguir, which the loop reads after it closes. A final check
 * and a credit check follow, then the insert and the optional invoice and boleto emission. The
 * Mostrar methods rebuild grids and list views from a note, Montagem defines the columns of the
 * two Syncfusion grids they fill, and CmFuncoes opens per-invoice functions and then reads the
 * invoice again.
 */
using DFe.Utils;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Persistencia;
using Persistencia.Cadastro;
using Relatorio;
using Servico;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System.Numerics;


namespace TortaVio.Movimentacao
{
    public partial class FmMVSaida : Form
    {

        /// <summary>
/// Realiza as validações dos campos da tela, monta o objeto nota, executa a pré-consistência,
/// calcula e grava o financeiro, e emite documento fiscal e boleto quando indicados.
/// </summary>
/// <remarks>
/// Efeitos colaterais: atualiza controles da UI (CmNumero, CmErro, campos de data e exibição
/// de totais), persiste a nota no banco de dados via Persistencia.Cadastro.MVDAL.Incluir,
/// gera mensagens de erro/sucesso em MessageBox, emite NF-e/boleto conforme opções, e cria
/// instâncias auxiliares (FmMVItens, FmMVFinanceiro, FmMVServico, FmMVFechamento, FmMVEmissao).
/// Após gravação reinicia o objeto nota e reseta o foco em CmVoltar.
/// </remarks>
private async void Confirmar()  
        {                                            
            // The catch below only shows a message. An exception from any step lands there,
            // including int.Parse on the id or number text and any data-layer call.
            try
            {                                               
                //codigo Digitado
                string retorno = "";
                // Each field's error marker is cleared before its check, so a marker left from an
                // earlier attempt disappears once the field passes.
                CmErro.SetError(CmId, "");
                // A non-empty string from a Consistir call means the value failed, and the string
                // carries the reason. An empty string means it passed, and every check below is
                // tested the same way.
                if (Util.ConsistirNum(CmId.Text, 0) != "")
                {
                    // retorno is still empty at this point, so the marker reads only "Nota
                    // inválida.".
                    CmErro.SetError(CmId, "Nota inválida." + retorno);
                    return;
                }                                              
                // Filiais
                CmErro.SetError(CmFilial, "");
                // A combo with no selection gives an empty code, and ConsistirFilial decides
                // whether that is accepted.
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                retorno = MVDAL.ConsistirFilial(nota.Filial.Codigo);
                if (retorno != "")
                {
                    CmErro.SetError(CmFilial, "Filial Inválida.." + retorno);
                    return;
                }

                // A note tied to an order must use the order's branch. A note with IdPedido 0
                // skips the order read entirely.
                if (nota.IdPedido != 0)
                {
                    Pedido pedido = new Pedido();
                    pedido.Id = nota.IdPedido;
                    PedidoDAL.Ler(pedido);

                    // Example: an order from branch 01 and branch 02 chosen on the screen stops
                    // here with the marker on CmFilial.
                    if (pedido.Filial.Codigo != nota.Filial.Codigo)
                    {
                        CmErro.SetError(CmFilial, "Filial diferente da filial do pedido - inválida.." + retorno);
                        return;
                    }
                }


                // Séries
                CmErro.SetError(CmSeries, "");                    
                // The series is checked twice, first on its own with an empty emission type and
                // then together with the chosen emission type. So the two failures give different
                // texts.
                if (MVDAL.ConsistirSerie(CmFilial.SelectedValue?.ToString() ?? "", CmSeries.SelectedValue?.ToString() ?? "", "") != "")
                {
                    CmErro.SetError(CmSeries, "Série inválida.. ");
                    return;
                }
                CmErro.SetError(CmSeries, "");
                // When no emission type is selected, "P" is used for this check.
                string retornoSerie = MVDAL.ConsistirSerie(CmFilial.SelectedValue?.ToString() ?? "", CmSeries.SelectedValue?.ToString() ?? "", CmTipoEmissao.SelectedValue?.ToString() ?? "P");
                if (retornoSerie != "")
                {
                    CmErro.SetError(CmSeries, "Série inválida." + retornoSerie);
                    return;
                }

                //[Número
                CmErro.SetError(CmNumero, "");
                // The number is checked before any int.Parse on it below.
                if (MVDAL.ConsistirNumero(CmNumero.Text.ToString()) != "")
                {
                    CmErro.SetError(CmNumero, "Número inválido.. ");
                    return;
                }
                //]Número                  

                //[Monta ao objeto nota
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                nota.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "";
                // int.Parse throws on text that is not an integer. That case ends in the Falha
                // message of the catch rather than in a field marker.
                nota.Numero = int.Parse(CmNumero.Text);
                //[Duplicidade
                nota.Seq = int.Parse(CmId.Text);
                // A non-zero id means an existing note. It is only read back and the method
                // returns, so this routine saves nothing for a note that already has an id.
                if (nota.Seq != 0)
                {
                    retorno = MVDAL.Ler(nota);
                    if (retorno != "")
                    {
                        // The message appears only when Ler reports a problem. In both cases focus
                        // moves to CmVoltar and nothing is saved.
                        MessageBox.Show("Não existe nota.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    CmVoltar.Focus();
                    return;
                }
                else
                {
                    // From here the checks no longer stop at the first failure. Each result is
                    // appended to retorno, so one message box lists every problem in call order.
                    // Example: a blocked date and an unknown salesperson show both texts together.
                    retorno = "";
                    retorno += MVDAL.ConsistirNumero(CmNumero.Text);
                    retorno += MVDAL.ConsistirDataEmissao(CmDataEmissao.Value.ToString());
                    // The date is formatted as text and parsed back under the current culture
                    // before asking whether the current user may post on that day. A false answer
                    // adds "Data bloqueada.".
                    if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(CmDataEmissao.Value.ToString()), Comum.CodUsuario))
                    {
                        retorno += "Data bloqueada.";
                    }
                    retorno += MVDAL.ConsistirAgente("SAI", CmAgente.Text);
                    retorno += MVDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
                    retorno += MVDAL.ConsistirOperacao("SAI", CmOperacao.SelectedValue?.ToString() ?? "");
                    retorno += MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
                    // The cost center is checked once on its own and once against the chosen
                    // branch.
                    retorno += MVDAL.ConsistirCCusto(TbCCusto.Text);
                    retorno += MVDAL.ConsistirCCusto(TbCCusto.Text, CmFilial.SelectedValue?.ToString() ?? "");
                    retorno += MVDAL.ConsistirTiposNota(CmTipoNota.SelectedValue?.ToString() ?? "");
                    retorno += MVDAL.ConsistirEmissao(CmTipoEmissao.SelectedValue?.ToString() ?? "");
                    // The text codes and the observation are read from nota as it already stands.
                    // The screen does not set them in this method.
                    retorno += MVDAL.ConsistirTexto(nota.CodTextoFiscal);
                    retorno += MVDAL.ConsistirTextoFisco(nota.CodTextoFiscal);
                    retorno += MVDAL.ConsistirObservacao(nota.Observacao);
                    // The duplicate check below needs branch, number and series on the note, so
                    // they are set again first.
                    nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                    nota.Numero = int.Parse(CmNumero.Text);
                    nota.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "";
                    retorno += MVDAL.ConsistirDuplicidade(nota);
                    // Reading the series supplies its Especie, which the note copies next. A
                    // failed read adds its text to the same message.
                    retorno += SerieNotaDAL.Ler(nota.Serie);
                    nota.EspecieNota = nota.Serie.Especie;

                    if (retorno != "" )                        
                    {
                        // All collected problems are shown in one box, and the method stops
                        // without building the note further.
                        MessageBox.Show(this.Name + " - Consistência \n" + retorno, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        CmVoltar.Focus();
                        return;
                    }
                                      
                    nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                    nota.Numero = int.Parse(CmNumero.Text);
                    nota.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "";
                    nota.DataEmissao = CmDataEmissao.Value;
                    nota.DataCompetencia = DtCompetencia.Value;
                    nota.DataEntSai = CmDataSaida.Value;
                    // When the exit-date picker is unchecked, the note stores 1 Jan 1900 instead
                    // of the picker's value.
                    if (!CmDataSaida.Checked)
                    {
                        nota.DataEntSai = new DateTime(1900, 01, 01);
                    }

                    nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                    nota.Agente.Codigo = CmAgente.Text.Trim().ToUpper();
                    nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                    // The salesperson is set both on the note and on its agent. The agent is
                    // replaced a few lines below.
                    nota.Agente.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
                    nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                    nota.CodCCusto = TbCCusto.Text;                                        
                    nota.TipoNota = CmTipoNota.SelectedValue?.ToString() ?? "";
                    nota.FlagEmissao = CmTipoEmissao.SelectedValue?.ToString() ?? "";
                    // A payment condition already on the note is kept. Only a blank one takes the
                    // combo value, or Generico.CPG when the combo has no selection.
                    if (nota.CPG.Codigo.Trim() == "")
                    {
                        nota.CPG.Codigo = CmCPGInicial.SelectedValue?.ToString() ?? Generico.CPG;
                    }
                    
                    // Duplicity is checked again now that every field is set. retorno is assigned
                    // here, not appended, so it holds only this result.
                    retorno = MVDAL.ConsistirDuplicidade(nota);
                    if (retorno != "")
                    {
                        MessageBox.Show(this.Name + " - Consistência - Duplicidade de Nota", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        CmVoltar.Focus();
                        return;
                    }
                    retorno += FilialDAL.Ler(nota.Filial);
                    // The agent is rebuilt from the full client record, and the delivery address
                    // comes from it. The same cliente object is later passed to the credit
                    // analysis.
                    CliFor cliente = new CliFor();
                    
                    cliente.Codigo = nota.Agente.Codigo;
                    CliforDAL.Ler(cliente);
                    nota.Agente = new Agente(cliente);
                    nota.EnderecoEntrega = nota.Agente.EnderecoEntrega;
                    // Nature, operation, salesperson and payment condition are loaded from their
                    // codes. Later steps such as the VendaServ test read the loaded values.
                    NaturezaDAL.Ler(nota.Natureza);
                    OperacaoDAL.Ler(nota.Operacao);
                    VendedorDAL.Ler(nota.Vendedor);
                    CPGDAL.Ler(nota.CPG);
                    // A bad main phone stops here, after the note is built but before any dialog
                    // opens.
                    if (CliforDAL.ConsistirTelefonePrincipal(cliente.Endereco.Telefone) != "")
                    {
                        CmErro.SetError(CmAgente, "Cliente com telefone principal inválido.");
                        return;
                    }
                    //]Duplicidade
                    //]Monta ao objeto nota

                    //[Montagem Final
                    nota.Crud = "INCL";
                    // opcao picks the step to run. A step jumps by setting opcao one below its
                    // target and calling continue, because the for increment then adds one. -1
                    // reruns step 0, 0 reruns step 1, and 9 makes the next value 10, which leaves
                    // the loop with nothing saved. Values 5 to 8 have no case and are never
                    // reached, because step 4 always returns.
                    for (int opcao = 0; opcao <= 8; opcao++)
                    {
                        switch (opcao)
                        {
                            #region 0 - Itens
                            case 0:
                                FmMVItens fmItens = new FmMVItens();
                                // Seq 0 and fact SAI are set each time the item step runs, so the
                                // item dialog always receives a new sale.
                                nota.Seq = 0;
                                nota.Fato = "SAI";
                                fmItens.nota = nota;
                                fmItens.fato = "SAI";
                                fmItens.ShowDialog();
                                // The item and tax grids are refreshed even after a cancel, so the
                                // screen shows what the dialog left on the note.
                                MostrarItens(nota);
                                MostrarImpostos(nota);
                                // Cancelling the item dialog abandons the whole confirmation.
                                if (!Comum.Prosseguir)
                                {
                                    opcao = 9;
                                    CmVoltar.Focus();
                                    continue;
                                }
                                // A note with no items shows a message and reopens the item
                                // dialog. Only a cancel there leaves this step without items.
                                if (nota.Itens.Count < 1)
                                {
                                    MessageBox.Show(this.Name + " - Nota sem itens.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    opcao = -1;
                                    continue;
                                }
                                break;
                            #endregion

                            #region 1 - Financeiro
                            case 1:
                                // Notes of type R carry no installments. Any installments are
                                // cleared and the financial dialog is skipped.
                                if (nota.TipoNota == "R")
                                {
                                    nota.Parcelas.Clear();
                                }

                                if (nota.TipoNota != "R")
                                {
                                    // A note with value 0 also skips the financial dialog and
                                    // keeps its installments as they are.
                                    if (nota.Valor > 0)
                                    {
                                        FmMVFinanceiro fmIntegraCPG = new FmMVFinanceiro(nota);
                                        fmIntegraCPG.ShowDialog();
                                        MostrarFinanceiro(nota);
                                        if (!Comum.Prosseguir)
                                        {
                                            // Cancelling the financial dialog goes back to the
                                            // item step, not to the step before.
                                            opcao = -1;
                                            continue;
                                        }

                                    }
                                }
                                break;
                            #endregion

                            #region 2 - Serviços
                            case 2:
                                // The service dialog runs only for operation VendaServ, compared
                                // after trimming. Other operations pass straight to closing.
                                if (nota.Operacao.Id.Trim() == "VendaServ")
                                {
                                    FmMVServico fmNfse = new FmMVServico(nota);
                                    fmNfse.ShowDialog();
                                    if (!Comum.Prosseguir)
                                    {
                                        opcao = -1;
                                        continue;
                                    }
                                }
                                break;
                            #endregion

                            #region 3 - Fechamento
                            case 3:
                                FmMVFechamento fmMVFechamento = new FmMVFechamento(nota);
                                fmMVFechamento.ShowDialog();
                                if (!Comum.Prosseguir)
                                {
                                    // Cancelling the closing dialog goes back to the financial
                                    // step (0 plus the increment gives 1), not to the items.
                                    opcao = 0;
                                    continue;
                                }
                                break;
                            #endregion

                            #region 4 - Última Consistência
                            case 4:
                                // Whole-note check after all dialogs. A failure ends the method
                                // with nothing saved.
                                string mensagemErro = MVDAL.Consistir(nota);
                                if (mensagemErro != "")
                                {
                                    MessageBox.Show(this.Name + " - Erro detectado na pré-consistência geral de nota.\n" + mensagemErro.ToString(),
                                        "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    CmVoltar.Focus();
                                    return;
                                }
                                else
                                {
                                    opcao = 9;
                                }
                                //Analisar valores ou prazos fora da politica do cliente
                                CliforDAL.AnaliseCredito(cliente);
                                decimal valorAPrazo = 0;
                                foreach (Conta parc in nota.Parcelas)
                                {
                                    DateTime dataVenc = parc.DataVencimento;
                                    // Days are counted from today's date at midnight, and the cast
                                    // drops any fraction. Example: a parcel due 30 days from today
                                    // gives dias 30. It adds to the credit sum only if 30 is
                                    // greater than RegraNegocio.PrazoAVista and its situation is
                                    // A.
                                    TimeSpan lapso = dataVenc.Subtract(DateTime.Now.Date);
                                    int dias = (int)lapso.TotalDays;

                                    if (dias> RegraNegocio.PrazoAVista)
                                    {
                                        if (parc.Situacao == "A")
                                        {
                                            valorAPrazo += parc.Valor;
                                        }
                                    }
                                }
                                if (valorAPrazo > 0)
                                {
                                    // Example: Debito 1000, credit sum 500 and Adiantamento 200
                                    // give Debito 1300, which is blocked when LimiteCredito is
                                    // 1200. The advance is subtracted only when something is sold
                                    // on credit.
                                    cliente.Debito += valorAPrazo - cliente.Adiantamento;
                                    if (cliente.Debito > cliente.LimiteCredito)
                                    {
                                        MessageBox.Show("Cliente bloqueado por limite de crédito definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return;
                                    }
                                    // The delay block is also inside this branch. A sale whose
                                    // parcels all fall within PrazoAVista skips both blocks.
                                    if (cliente.Atraso > cliente.AtrasoPendente)
                                    {
                                        MessageBox.Show("Cliente bloqueado por atraso definido na sua categoria.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return;
                                    }
                                }

                                // The totals panel is refreshed just before the insert, so it
                                // shows the note as it is saved.
                                MostrarTotais(nota);
                                // Incluir returns an empty string on success. Any other text is
                                // its error, shown in the else branch.
                                retorno = MVDAL.Incluir(nota);
                                #region Mensagem de sucesso - retorno é vazio
                                if (retorno == "")
                                {
                                    string mensagem = "Última Nota " + nota.Seq.ToString() + Environment.NewLine + Environment.NewLine;
                                    mensagem = mensagem + "Fato: " + nota.Fato + Environment.NewLine;
                                    mensagem = mensagem + "Filial: " + nota.Filial.Codigo.Trim() + " " + nota.Filial.Nome + Environment.NewLine;
                                    mensagem = mensagem + "Série: " + nota.Serie.Codigo + Environment.NewLine;
                                    mensagem = mensagem + "Número: " + nota.Numero.ToString() + Environment.NewLine;
                                    mensagem = mensagem + "Valor: " + nota.Valor.ToString("N2") + Environment.NewLine;
                                    mensagem = mensagem + "Cliente: " + nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome + Environment.NewLine + Environment.NewLine;
                                    mensagem = mensagem + "Pedido: " + nota.IdPedido.ToString() + Environment.NewLine + Environment.NewLine;
                                    // The box shows only the header built so far. The lines after
                                    // it extend mensagem with items and parcels for TbUltimoPedido
                                    // only.
                                    MessageBox.Show(mensagem, "Nota Gravada", MessageBoxButtons.OK, MessageBoxIcon.Information);                                   

                                    mensagem = mensagem + "Itens: Código, Nome, Quantidade, Preço e Valor" + Environment.NewLine;
                                    foreach (MVItem it in nota.Itens)
                                        mensagem = mensagem + it.Produto.Codigo.Trim() + " " + it.Produto.Nome.Trim() + " " + it.Quantidade.ToString("N2") + " " + it.VrUnit.ToString("N4") + " " + it.Valor.ToString("N2") + Environment.NewLine;
                                    mensagem += Environment.NewLine;
                                    mensagem = mensagem + "Parcelas: Parcela, Vencimento, valor e  Situacao" + Environment.NewLine;
                                    foreach (Conta conta in nota.Parcelas)
                                        mensagem = mensagem + conta.Parcela.ToString() + " " + conta.DataVencimento.ToString("dd/MM/yy") + " " + conta.Valor.ToString() + " " + conta.SituacaoNome + Environment.NewLine;
                                    TbUltimoPedido.Text = mensagem;

                                    // Emito a nota
                                    if (nota.FlagEmissao == "P")
                                    {
                                        // The emission screen opens only for emission flag P with
                                        // CmEmitirNota checked.
                                        if (CmEmitirNota.Checked)
                                        {
                                            using (var fm = new FmMVEmissao(nota))
                                            {
                                                fm.ShowDialog();
                                                // If the emission screen already showed the boleto,
                                                // the checkbox is cleared so the boleto step below
                                                // is skipped for this note. The cleared checkbox
                                                // stays that way for the next note too.
                                                if (fm.boletoExibido) CmEmitirBoleto.Checked = false;
                                            }
                                        }
                                    }


                                    // Montando lista de contas
                                    if (CmEmitirBoleto.Checked && nota.Parcelas.Count > 0)
                                    {

                                        // The boleto screen receives every parcel's account number
                                        // but only the first parcel's carteira.
                                        List<int> listaNumerosContas = nota.Parcelas.Select(x => x.Numero).ToList();

                                        using (var tela = new TortaVio.Ferramentas.FmCarregandoBoleto(listaNumerosContas, nota.Parcelas[0].CodCarteira))
                                        {
                                            tela.ShowDialog();
                                        }
                                    }

                                    // The form's nota is replaced by an empty MV, so the next
                                    // confirmation starts from a new object. Screen fields are not
                                    // cleared here.
                                    nota = new MV();
                                   
                                }
                                #endregion

                                #region Mensagem de erro
                                else
                                {
                                    // On a failed insert the note object is kept as it is, and the
                                    // text from Incluir is shown.
                                    MessageBox.Show(this.Name + " - Erros na gravação.\n" + retorno, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                                #endregion
                                CmVoltar.Focus();
                                return;
                            #endregion
                        }
                    }
                }
                //]Montagem Final
            }
            catch (Exception erro)
            {
                // Any exception from the steps above ends here. Only its message text is shown.
                MessageBox.Show(this.Name + " - Falha na gravação.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        private void MostrarItens(MV nota)
        {
            // The items are copied into a new list on each call, and that list, not nota.Itens
            // itself, becomes the grid's data source.
            var listaItens = new List<MVItem>();            
            for (int i = 0; i < nota.Itens.Count; i++)
            {
                listaItens.Add(nota.Itens[i]);
            }            
            CmItensSync.DataSource = listaItens;
        }
        private void MostrarTotais(MV nota) 
        {
            // All values come from the form's nota field and are shown with two decimals.
            CmPesoLiquido.Text = this.nota.Transportadora.PesoLiquido.ToString("N2");
            CmPesoBruto.Text = this.nota.Transportadora.PesoBruto.ToString("N2");
            CmVolume.Text = this.nota.Transportadora.Volumes.ToString("N2");
            CmIPI.Text = this.nota.IPI.ToString("N2");
            CmICMS.Text = this.nota.ICMS.ToString("N2");
            CmST.Text = this.nota.ST.ToString("N2");
            CmISS.Text = this.nota.ISS.ToString("N2");
            CmPIS.Text = this.nota.PIS.ToString("N2");
            CmCOFINS.Text = this.nota.COFINS.ToString("N2");
            CmFCP.Text = this.nota.FCP.ToString("N2");
            CmDifal.Text = this.nota.Difal.ToString("N2");
            CmMercadoria.Text = this.nota.VrMercadoria.ToString("N2");
            CmServico.Text = this.nota.VrServico.ToString("N2");
            CmImpostoACredito.Text = this.nota.ImpostoACredito.ToString("N2");
            CmImpostoADebito.Text = this.nota.ImpostoADebito.ToString("N2");
            CmDescontos.Text = this.nota.Desconto.ToString("N2");
            // Acréscimos is the sum of internal and external expenses. Example: 10 and 5 show as
            // 15 with two decimals.
            CmAcrescimos.Text = (this.nota.VrDespesaDentro + this.nota.VrDespesaFora).ToString("N2");
            CmValorNota.Text = this.nota.Valor.ToString("N2");
            CmUsuario.Text = this.nota.CodUsuario.Trim();
        }
        private void MostrarFinanceiro(MV nota)
        {
            // Clear removes the columns as well as the rows, so the columns are added again on
            // every call.
            CmFinanceiro.Clear();
            CmFinanceiro.Items.Clear();
            CmFinanceiro.Columns.Add("Id", 100, HorizontalAlignment.Center);
            CmFinanceiro.Columns.Add("Parcela", 100, HorizontalAlignment.Center);
            CmFinanceiro.Columns.Add("Espécie", 80, HorizontalAlignment.Left);
            CmFinanceiro.Columns.Add("Data", 80, HorizontalAlignment.Left);
            CmFinanceiro.Columns.Add("Valor", 100, HorizontalAlignment.Center);
            CmFinanceiro.Columns.Add("Situação", 80, HorizontalAlignment.Left);
            CmFinanceiro.Columns.Add("Motivo", 80, HorizontalAlignment.Left);
            CmFinanceiro.Items.Clear();
            foreach (Conta parc in nota.Parcelas)
            {
                // The values must stay in the same order as the columns added above.
                ListViewItem i = new ListViewItem(new[] { parc.Numero.ToString(), parc.Parcela.ToString(), parc.Especie.Nome, parc.DataVencimento.ToString("dd/MM/yyyy"), 
                    parc.Valor.ToString("N2"), parc.SituacaoNome, parc.MotivoNome});
                CmFinanceiro.Items.Add(i);
            }

        }
        private void MostrarImpostos (MV nota)
        {
            // Taxes of all items are flattened into one list for the tax grid.
            IList<MVImposto> imposto = new List<MVImposto>();
            foreach (var imp in nota.Itens)
            {
                foreach (MVImposto imps in imp.Impostos)
                {
                    // Each tax is stamped with its item's number so the flat list shows which item
                    // it belongs to. This writes into the item's own tax objects.
                    imps.Item = imp.Item;
                    imposto.Add(imps);
                }
            }
            CmImpostosSync.DataSource = imposto;
        }
        private void MostrarDeducoes(MV nota)
        {
            // Deductions are listed first and expenses after them. Expense rows leave the Operação
            // column empty.
            LvDeducoes.Clear();
            LvDeducoes.Columns.Add("Deduções e Despesas" , 200, HorizontalAlignment.Left );
            LvDeducoes.Columns.Add("Operação" , 100, HorizontalAlignment.Left );
            LvDeducoes.Columns.Add("Valor" , 100, HorizontalAlignment.Center );
            foreach (MVDeducao ded in nota.Deducoes)
            {
                ListViewItem i = new ListViewItem(new[] { ded.Tipo, ded.OperacaoNome, ded.Valor.ToString("N2") });
                LvDeducoes.Items.Add(i);
            }
            foreach (MVDespesa desp in nota.Despesas)
            {
                ListViewItem i = new ListViewItem(new[] { desp.Codigo, "", desp.Valor.ToString("N2") });
                LvDeducoes.Items.Add(i);
            }
        }
        private void MostrarLotes(MV nota)
        {
            // One row per lot of each item. Items without lots produce no row, and quantities show
            // four decimals.
            cmLotes.Clear();
            cmLotes.Columns.Add("Item", 50, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Produto", 80, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Nome", 200, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Lote", 80, HorizontalAlignment.Left);
            cmLotes.Columns.Add("Quant", 100, HorizontalAlignment.Center);
            foreach (MVItem item in nota.Itens)
            {
                foreach(MVLote lote in item.Lotes )
                { 
                    ListViewItem i = new ListViewItem(new[] { item.Item.ToString(), item.CodSecundario, item.Nome, lote.CodLote,lote.Quantidade.ToString("N4")  });
                    cmLotes.Items.Add(i);
                }
            }
        }
        private void MostrarSeries(MV nota)
        {
            // One row per serial string of each item. Items without serials produce no row.
            cmSeriesProdutos.Clear();
            cmSeriesProdutos.Columns.Add("Item", 50, HorizontalAlignment.Left);
            cmSeriesProdutos.Columns.Add("Produto", 100, HorizontalAlignment.Left);
            cmSeriesProdutos.Columns.Add("Nome", 250, HorizontalAlignment.Left);
            cmSeriesProdutos.Columns.Add("Série" , 150, HorizontalAlignment.Left);
            foreach (MVItem item in nota.Itens)
            {
                foreach (string serie in item.Series)
                {
                    ListViewItem i = new ListViewItem(new[] { item.Item.ToString(), item.CodSecundario, item.Nome, serie });
                    cmSeriesProdutos.Items.Add(i);
                }
            }
        }
        private void MostrarDinamica(int seq)
        {
            CmDinamica.Clear();
            CmDinamica.Columns.Add("Número", 80, HorizontalAlignment.Center);
            CmDinamica.Columns.Add("Data", 80, HorizontalAlignment.Left);
            CmDinamica.Columns.Add("Tipo", 80, HorizontalAlignment.Left);
            CmDinamica.Columns.Add("Status", 80, HorizontalAlignment.Left);
            CmDinamica.Columns.Add("Evento", 80, HorizontalAlignment.Left);
            CmDinamica.Columns.Add("Posição", 80, HorizontalAlignment.Left);
            CmDinamica.Columns.Add("Responsável", 100, HorizontalAlignment.Left);
            CmDinamica.Columns.Add("Observação", 500, HorizontalAlignment.Left);
            Pedido pedido = new Pedido();
            pedido.Id = seq;
            // The order is read by the given seq and its apontamentos are added before the loop
            // lists them, one row each.
            PedidoDAL.Ler(pedido);
            PedidoDAL.AgregarApontamentos(pedido);
            foreach (PedidoApontamento apont in pedido.Apontamentos)
            {
                ListViewItem i = new ListViewItem(new[] { apont.Numero.ToString(), apont.Data.ToString("dd/MM/yyyy"), apont.TipoNome, apont.StatusNome, apont.EventoNome, apont.PosicaoNome, apont.CodResponsavel , apont.Observacao });
                CmDinamica.Items.Add(i);
                pedido.Situacao = apont.PosicaoNome;
            }
        }
    

        /// <summary>
        /// Builds the columns of the item and tax grids once, when the form loads. Each
        /// MappingName is a property of MVItem or MVImposto.
        /// </summary>
        private void Montagem()
        {
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 50, AllowEditing = false, Format = "N0" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodSecundario", HeaderText = "Produto", Width = 110, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 300, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Unidade", HeaderText = "Unid", Width = 50, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quant", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrUnit", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoParteValor", HeaderText = "Desc Valor", Width = 100, AllowEditing = false, Format = "N4" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "DescontoPartePerc", HeaderText = "Desc %", Width = 80, AllowEditing = false, Format = "N4" });
            // A dotted MappingName binds to a property of a nested object, here the item's CFOP
            // code.
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CFOP.Codigo", HeaderText = "CFOP", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CCT.Id", HeaderText = "CCT", Width = 70, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodVendedor", HeaderText = "Vendedor", Width = 80, AllowEditing = false });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "SeqPedidoItem", HeaderText = "Item Pedido", Width = 80, AllowEditing = false, Format = "N0" });
            CmItensSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 300, AllowEditing = false });

            // This column shows the item number that MostrarImpostos stamps onto each tax.
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Item", HeaderText = "Item", Width = 60, AllowEditing = false, Format = "N0" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodImposto", HeaderText = "Imposto", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrBase", HeaderText = "Base", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PercReducao", HeaderText = "% Reduz", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrRedBase", HeaderText = "$ Reduz", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "MVA", HeaderText = "% MVA", Width = 80, AllowEditing = false, Format = "N2" });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrAgregado", HeaderText = "$ MVA", Width = 100, AllowEditing = false, Format = "N2" });
            // The flag columns bind to the text (Nome) form of each flag, not to the raw flag
            // value.
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagCredDebNome", HeaderText = "Déb/Créd", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagSomaNotaNome", HeaderText = "Soma Nota", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FlagSomaRedNome", HeaderText = "Soma Red", Width = 100, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCFOP", HeaderText = "CFOP", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodCST", HeaderText = "CST", Width = 80, AllowEditing = false });
            CmImpostosSync.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CodRegra", HeaderText = "Regra", Width = 80, AllowEditing = false });
        }

        /// <summary>
        /// Enter in the id moves on as Tab does, so the id's Leave reads the invoice.
        /// </summary>
        private void CmId_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives in KeyPress as '\r'.
            if (e.KeyChar == '\r')
            {
                // Handled keeps the Enter from reaching the box. The Tab sent next moves focus on,
                // which fires the id's Leave.
                e.Handled = true;
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Opens the screen of the function chosen in CmFuncoes for the invoice on screen, then
        /// puts the combo back on its resting "." entry.
        /// </summary>
        private void CmFuncoes_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string funcao = CmFuncoes.SelectedValue?.ToString() ?? ".";
            // The combo goes back to "." before the screen opens, so choosing the same function
            // again is a new change and fires this event.
            CmFuncoes.SelectedValue = ".";
            try
            {
                switch (funcao)
                {
                    case "Importar XML":
                        using (var fm = new FmMVEntradaXML()) fm.ShowDialog();
                        // The import does not act on the invoice on screen, so it returns without
                        // reading it again.
                        return;
                    case "Acertar Nota":
                        using (var fm = new FmMVAcertos(nota.Seq)) fm.ShowDialog();
                        break;
                    case "Cancelar Nota":
                        using (var fm = new FmMVCancelamento(nota)) fm.ShowDialog();
                        break;
                    case "Emitir Nota":
                        using (var fm = new FmMVEmissao(nota)) fm.ShowDialog();
                        break;
                    default:
                        // "." and any other unlisted value do nothing.
                        return;
                }
                // The invoice is read again, so the screen shows what the function changed.
                CmNota_Leave(sender, e);
            }
            catch (Exception erro)
            {
                // The message names the function that failed, and the combo has already gone back
                // to ".".
                MessageBox.Show(this.Name + " - Falha na função " + funcao + ".\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
