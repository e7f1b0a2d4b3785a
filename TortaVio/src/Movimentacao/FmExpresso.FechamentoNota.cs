/*
 * FecharNota turns the order held in the form's pedido field into an outgoing note (Fato "SAI") of
 * the given species, then saves it. It runs these steps in order: check the branch and the user's
 * cashier access, load the customer, validate every header and delivery field into one accumulated
 * message, copy the order items, ask for lots, copy the delivery address and fee, then run the
 * partial, final and financial calculations. Next it sets the series and next number by species,
 * truncates totals, checks the customer's credit and calls MVDAL.Incluir. A save shows a summary
 * and may open emission and boleto screens. Any failed step returns early, and any exception is
 * reported by the outer catch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using TortaVio.Ferramentas;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo._Util;
using Persistencia.Cadastro;
using QRCoder;
using Servico;
using Microsoft.Data.SqlClient;
using TortaVio.Movimentacao;
using Spire.Barcode;

namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        /// <summary>
        /// especieNota is compared against "NFSE", "NFE" and "NFCE" below to choose the series, the
        /// numbering and whether emission opens on its own. The method reads and writes form fields
        /// (pedido, nota, vendedorFixo) and the shared Comum.Prosseguir flag.
        /// </summary>
        private void FecharNota(string especieNota)
        {
            try
            {
            // retorno collects error texts from the Consistir and Ler calls; an empty string means
            // every check passed.
            string retorno = "";
            MV nota = new MV();
            nota.Fato = "SAI";

            CmErro.SetError(CmFilial, "");
            nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
            // The branch is checked on its own, before anything else, so a bad branch stops the
            // method before the customer is loaded.
            retorno = MVDAL.ConsistirFilial(nota.Filial.Codigo);
            if (retorno != "")
            {
                CmErro.SetError(CmFilial, "Filial Inválida.." + retorno);
                CmErro.SetError(TbCliente, "Filial Inválida.." + retorno);
                return;
            }

            CmErro.SetError(CbCaixaInicial, "");
            CmErro.SetError(CbCondicao, "");
            // retorno is always empty here, since a branch error has already returned, so the
            // appended text adds nothing to these messages.
            if (!UsuarioCaixaDAL.Existe(Comum.CodUsuario, CbCaixaInicial.SelectedValue?.ToString() ?? ""))
            {
                CmErro.SetError(CbCondicao, "Este usuário não tem acesso ao caixa especificado na memória." + retorno);
                CmErro.SetError(CbCaixaInicial, "Este usuário não tem acesso ao caixa especificado na memória." + retorno);
                return;
            }


            // The customer is read by the code typed in TbCliente; the same Agente is given to
            // both the new note and the form's pedido.
            CliFor cliente = new CliFor();
            cliente.Codigo = TbCliente.Text;
            // A failed read is reported with the field checks below.
            retorno += CliforDAL.Ler(cliente);
            nota.Agente = new Agente(cliente);
            pedido.Agente = new Agente(cliente);

            //Consistir.
            retorno += MVDAL.ConsistirVendedor(CbVendedores.SelectedValue?.ToString() ?? "");
            retorno += MVDAL.ConsistirOperacao("SAI", CmOperacao.SelectedValue?.ToString() ?? "");
            retorno += MVDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "");
            retorno += MVDAL.ConsistirCCusto(CmCCustos.SelectedValue?.ToString() ?? "");
            retorno += MVDAL.ConsistirCondicao(CbCondicao.SelectedValue?.ToString() ?? "");
            retorno += MVDAL.ConsistirObservacao(TbObservacaoPedido.Text);
            retorno += EnderecoDAL.ConsistirLogradouro(TbEntregaLogradouro.Text.Trim());
            retorno += EnderecoDAL.ConsistirNumero(TbEntregaNumero.Text.Trim());
            retorno += EnderecoDAL.ConsistirComplemento(TbEntregaComplemento.Text.Trim());
            retorno += EnderecoDAL.ConsistirBairro(TbEntregaBairro.Text.Trim());
            retorno += EnderecoDAL.ConsistirCidade(TbEntregaCidade.Text.Trim());
            retorno += EnderecoDAL.ConsistirEstado(TbEntregaEstado.SelectedValue?.ToString() ?? "");
            retorno += EnderecoDAL.ConsistirPontoReferencia(TbEntregaPontoReferencia.Text.Trim());
            retorno += EnderecoDAL.ConsistirDistrito(TbEntregaDistrito.Text.Trim());
            retorno += EnderecoDAL.ConsistirCodigoMunicipio(TbEntregaCodMunicipio.Text.Trim());
            retorno += EnderecoDAL.ConsistirHorarioEntrega(TbEntregaHorarioEntrega.Text.Trim());
            retorno += EnderecoDAL.ConsistirContato(TbEntregaContato.Text.Trim());
            retorno += EnderecoDAL.ConsistirTelefone(TbEntregaTelefone.Text.Trim());
            retorno += EnderecoDAL.ConsistirTaxaEntrega(TbTaxaEntrega.Text.Trim());
            // Every validation above runs even after one fails, so the message box lists all
            // problems at once and nothing is saved.
            if (retorno != "")
            {
                MessageBox.Show(this.Name+" - Consistência " + retorno, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                // A fixed seller overrides the combo, and it also changes the visible selection
                // before the code is read from it.
                if (vendedorFixo != "")
                {
                    CbVendedores.SelectedValue = vendedorFixo;
                }
                nota.Vendedor.Codigo = CbVendedores.SelectedValue?.ToString() ?? "";
                nota.Agente.Vendedor.Codigo = CbVendedores.SelectedValue?.ToString() ?? "";
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.CodCCusto = CmCCustos.SelectedValue?.ToString() ?? "";
                nota.CPG.Codigo = CbCondicao.SelectedValue?.ToString() ?? "";
                nota.EspecieNota = especieNota;
                nota.DataEntSai = DateTime.Now.Date;
                nota.Observacao = TbObservacaoPedido.Text.Trim();

                // The condition is read in full only when TbPedido holds a number equal to zero;
                // non-numeric text skips this block, leaving nota.CPG with just the code set
                // earlier.
                if (Util.ConsistirNum(TbPedido.Text) == "")
                {
                    if (int.Parse(TbPedido.Text) == 0)
                    {
                        //Aquisição Definitiva. PEGAR DO  PEDIDO NA CPG. 
                        nota.CPG.Codigo = CbCondicao.SelectedValue?.ToString() ?? "";
                        CPGDAL.Ler(nota.CPG);
                        //Mando a condição de pagamento do formulario para o pedido.
                        pedido.CPG.Codigo = CbCondicao.SelectedValue?.ToString() ?? "";
                        CPGDAL.Ler(pedido.CPG);
                    }
                }

                // These reads fill the referenced objects in place from the codes set above; their
                // returned texts are not checked here.
                FilialDAL.Ler(nota.Filial);
                NaturezaDAL.Ler(nota.Natureza);
                OperacaoDAL.Ler(nota.Operacao);
                VendedorDAL.Ler(nota.Vendedor);
                // "INCL" marks the note for insertion when MVDAL.Incluir runs.
                nota.Crud = "INCL";

                //ITENS.
                nota.Itens.Clear();
                // One note item per order item, in the same order, numbered from 1 in item.Item.
                for (int linha = 0; linha < pedido.Itens.Count; linha++)
                {
                    MVItem item = new MVItem();
                    item.Item = linha + 1;
                    item.Produto = pedido.Itens[linha].Produto;
                    item.CodSecundario = pedido.Itens[linha].CodAlternativo;
                    item.Nome = pedido.Itens[linha].Nome;
                    // VrUnit is truncated to 8 decimals; the Valor set here is replaced further
                    // down by a value computed from the real quantity.
                    item.Quantidade = pedido.Itens[linha].QPedida;
                    item.VrUnit = Util.Truncar(pedido.Itens[linha].VrUnit, 8);
                    item.Valor = Util.Truncar(pedido.Itens[linha].Valor, 8);
                    item.PrecoUnitTabela = pedido.Itens[linha].PrecoUnitTabela;
                    item.PrecoUnitTabelaMin = pedido.Itens[linha].PrecoUnitTabelaMin;
                    item.PrecoUnitTabelaMax = pedido.Itens[linha].PrecoUnitTabelaMax;
                    item.Unidade = pedido.Itens[linha].Unidade;
                    item.DescontoPartePerc = pedido.Itens[linha].DescontoPartePerc;
                    item.DescontoParteValor = pedido.Itens[linha].DescontoParteValor;
                    item.Desconto = pedido.Itens[linha].Desconto;
                    item.Texto = pedido.Itens[linha].Texto;
                    item.CFOP = pedido.Itens[linha].CFOP;
                    item.CCT = pedido.Itens[linha].CCT;
                    if (vendedorFixo != "")
                    {
                        CbVendedores.SelectedValue = vendedorFixo;
                    }

                    item.CodVendedor = CbVendedores.SelectedValue?.ToString() ?? "";
                    item.SeqPedidoItem = pedido.Itens[linha].Seq;
                    item.Proporcao = pedido.Itens[linha].Proporcao;
                    // The real quantity is the ordered quantity times the item's proportion, e.g.
                    // 3 units with proportion 12 give 36.
                    item.QuantidadeReal = item.Quantidade * item.Proporcao;
                    item.QuantidadeReal = Util.Truncar(item.QuantidadeReal, 8);
                    item.Saldo = item.Produto.Saldo;
                    // Valor is truncated, not rounded, to 2 decimals: VrUnit 0.3333 times 36 gives
                    // 11.9988, stored as 11.99.
                    item.Valor = Util.Truncar(item.VrUnit * item.QuantidadeReal, 2);
                    item.Destinacao = item.CFOP.Destinacao;
                    item.CustoMedio = item.Produto.CustoMedio;
                    item.CustoMedioAnterior = item.Produto.CustoMedio;
                    item.CustoMedioAtual = item.Produto.CustoMedio;
                    item.Custo = item.Produto.Custo;
                    item.Cest = item.Produto.CodCest;
                    item.NomeExtra = item.Produto.NomeExtra;

                    // Property defaults to "P" and becomes "T" only when the item's CFOP has
                    // MatTerceiros "S".
                    item.Propriedade = "P";
                    if (item.CFOP.MatTerceiros == "S") item.Propriedade = "T";
                    item.Destinacao = item.CFOP.Destinacao;
                    // These truncated assignments overwrite the costs set a few lines above, so
                    // the stored costs keep at most 8 decimals.
                    item.CustoMedio = Util.Truncar(item.Produto.CustoMedio, 8);
                    item.CustoMedioAnterior = Util.Truncar(item.Produto.CustoMedio, 8);
                    item.CustoMedioAtual = Util.Truncar(item.Produto.CustoMedio, 8);
                    item.Custo = Util.Truncar(item.Produto.Custo, 8);
                    item.Cest = item.Produto.CodCest;
                    item.NomeExtra = item.Produto.NomeExtra;


                    //Converto este item para item de MV.
                    nota.Itens.Add(item);
                }

                //Lotes.
                foreach (MVItem item in nota.Itens)
                {
                    // Only products flagged Lote "S" open the lot dialog, which receives both the
                    // note and the item.
                    if (item.Produto.Lote == "S")
                    {
                        FmMVLotesSaida fmLote = new FmMVLotesSaida(nota, item);
                        fmLote.ShowDialog();
                    }

                    // Prosseguir is checked after every item, including items with no lot dialog,
                    // so for those the value left by earlier code decides; false stops the whole
                    // closing with the note unsaved.
                    if (Comum.Prosseguir == false)
                    {
                        CmItem.Focus();
                        //Esta variável 'Prosseguir' é importante no cálculo final.
                        return;
                    }
                }

                //PUXAR ENDERECO DE ENTREGA PARA NOTA DE ENTREGA E ID DETERMINADO.
                // LOGRADOURO.
                nota.EnderecoEntrega.Logradouro = TbEntregaLogradouro.Text.Trim();
                // NUMERO.
                nota.EnderecoEntrega.Numero = int.Parse(TbEntregaNumero.Text);
                // COMPLEMENTO.
                nota.EnderecoEntrega.Complemento = TbEntregaComplemento.Text.Trim();
                // BAIRRO.
                nota.EnderecoEntrega.Bairro = TbEntregaBairro.Text.Trim();
                // CIDADE.
                nota.EnderecoEntrega.Cidade = TbEntregaCidade.Text.Trim();
                // CEP.
                nota.EnderecoEntrega.CEP = TbEntregaCEP.Text.Trim();
                // ESTADO.
                nota.EnderecoEntrega.Estado = TbEntregaEstado.SelectedValue?.ToString() ?? "".Trim();
                // PONTO DE REFERENCIA.
                nota.EnderecoEntrega.PontoReferencia = TbEntregaPontoReferencia.Text.Trim();
                // DISTRITO.
                nota.EnderecoEntrega.Distrito = TbEntregaDistrito.Text.Trim();
                // CODIGO DO MUNICIPIO.
                nota.EnderecoEntrega.CodigoMunicipio = TbEntregaCodMunicipio.Text.Trim();
                // HORÁRIO DE ENTREGA.
                nota.EnderecoEntrega.HorarioEntrega = TbEntregaHorarioEntrega.Text.Trim();
                // CONTATO.
                nota.EnderecoEntrega.Contato = TbEntregaContato.Text.Trim();
                // TELEFONE.
                nota.EnderecoEntrega.Telefone = TbEntregaTelefone.Text.Trim();
                //TAXA DE ENTREGA
                nota.EnderecoEntrega.TaxaEntrega = decimal.Parse(TbTaxaEntrega.Text);
                // The number and fee above are parsed with int.Parse and decimal.Parse, so text
                // they cannot parse throws and reaches the outer catch as a save failure. The
                // route id is empty when nothing is selected in CbRota.
                nota.EnderecoEntrega.Rota.Id = CbRota.SelectedValue?.ToString() ?? "".Trim();
                //ADICIONAR FRETE NAS DESPESAS.
                if (nota.EnderecoEntrega.TaxaEntrega > 0)
                {
                    // A positive delivery fee becomes a note expense with code "FRETE" and flag
                    // "D"; a zero fee adds nothing.
                    MVDespesa frete = new MVDespesa();
                    frete.Valor = nota.EnderecoEntrega.TaxaEntrega;
                    frete.FlagDentroFora = "D";
                    frete.Codigo = "FRETE";
                    frete.Texto = "Taxa de entrega";
                    nota.Despesas.Add(frete);
                }
                //Cálculo final.
                MVDAL.CalculoParcial(nota);
                // The final calculation runs after the partial one and after items and expenses
                // are in place, so the totals include the freight expense.
                MVDAL.CalculoFinal(nota);
                // The form's nota field holds this note from here on, even when a later check
                // returns without saving.
                this.nota = nota;

                // A false result from the financial calculation ends the method before any series,
                // numbering or save.
                if (!CalcularFinanceiro("MV")) return;

                // The series defaults to the NFe combo, or "1" when it has no selection; NFSE
                // switches to the NFSe combo with default "A".
                nota.Serie.Codigo = CmSerieNFe.SelectedValue?.ToString() ?? "1";
                if (nota.EspecieNota == "NFSE")
                {
                    nota.Serie.Codigo = CmSerieNFSe.SelectedValue?.ToString() ?? "A";
                }
                if (nota.EspecieNota == "NFE")
                {
                    nota.Serie.Codigo = CmSerieNFe.SelectedValue?.ToString() ?? "1";
                }

                nota.Transportadora.Codigo = CmTransportadora.SelectedValue?.ToString() ?? "";
                // The carrier is loaded for every species; for NFCE and NFE it is read again below
                // and its error text is checked.
                TransportadoraDAL.Ler(nota.Transportadora);

                if (nota.EspecieNota == "NFCE")
                {
                    // NFCE and NFE set the same flags, Presencial "1", CifFob "9" and FlagEmissao
                    // "P", and take their next number before saving; NFSE gets no number here.
                    nota.Serie.Codigo = CmSerieNFCe.SelectedValue?.ToString() ?? "1";
                    nota.Presencial = "1";
                    nota.CifFob = "9";
                    nota.FlagEmissao = "P";
                    MVDAL.GetProximoNumero(nota);
                    //Carregar transportadora.
                    string retTransp = TransportadoraDAL.Ler(nota.Transportadora);
                    if (retTransp != "")
                    {
                        // A carrier that fails to load stops the closing after the number was
                        // requested but before the note is saved.
                        MessageBox.Show(this.Name+" - Erro - Transportadora não existe.\n" + retTransp, "Erro na gravação", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TbCliente.Focus();
                        return;
                    }
                }

                if (nota.EspecieNota == "NFE")
                {
                    nota.Serie.Codigo = CmSerieNFe.SelectedValue?.ToString() ?? "1";
                    nota.Presencial = "1";
                    nota.CifFob = "9";
                    nota.FlagEmissao = "P";
                    MVDAL.GetProximoNumero(nota);
                    //Carregar transportadora.
                    string retTransp = TransportadoraDAL.Ler(nota.Transportadora);
                    if (retTransp != "")
                    {
                        MessageBox.Show(this.Name+" - Erro na leitura de transportadora com fechamento sem tabulação.\n" + retTransp, "Erro", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        TbCliente.Focus();
                        return;
                    }
                }

                //Truncar para ficar idêntico aos valores armazenados no banco, assim permitindo gerar a nota com o mesmo valor que foi aprovado.
                nota.Transportadora.PesoLiquido =
                    Decimal.Truncate(nota.Transportadora.PesoLiquido * 10000) / 10000;
                // Weights keep 4 decimals by multiplying by 10000, truncating and dividing:
                // 12.34567 becomes 12.3456.
                nota.Transportadora.PesoBruto =
                    Decimal.Truncate(nota.Transportadora.PesoBruto * 10000) / 10000;
                nota.Transportadora.Cubagem = Util.Truncar(nota.Transportadora.Cubagem, 4);
                // Taxes and totals are cut to 2 decimals the same way, so 10.239 becomes 10.23;
                // this never rounds up.
                nota.IPI =
                    Decimal.Truncate(nota.IPI * 100) / 100;
                nota.ICMS =
                    Decimal.Truncate(nota.ICMS * 100) / 100;
                nota.ST =
                    Decimal.Truncate(nota.ST * 100) / 100;
                nota.ISS =
                    Decimal.Truncate(nota.ISS * 100) / 100;
                nota.VrMercadoria =
                    Decimal.Truncate(nota.VrMercadoria * 100) / 100;
                nota.VrServico =
                    Decimal.Truncate(nota.VrServico * 100) / 100;
                nota.VrDespesaDentro = Util.Truncar(nota.VrDespesaDentro, 2);
                nota.Desconto = Util.Truncar(nota.Desconto, 2);
                nota.Valor = Util.Truncar(nota.Valor, 2);

                // The approximate tax text is appended to any fiscal text already present, after a
                // space.
                nota.TextoFiscal += " " + MVDAL.GetImpostoAproximado(nota);
                //Verifica limite do cliente.
                CliforDAL.AnaliseCredito(cliente);
                // valorAPrazo sums the open parcels (Situacao "A") that fall due more than
                // RegraNegocio.PrazoAVista days from today. For example, with a limit of 3, a
                // parcel due in 30 days counts and one due tomorrow does not.
                decimal valorAPrazo;
                valorAPrazo = 0;
                foreach (Conta parc in nota.Parcelas)
                {
                    // The day count is the whole-day part of TotalDays, so a time of day in
                    // DataVencimento can shorten it by one.
                    TimeSpan lapso = parc.DataVencimento.Subtract(DateTime.Now.Date);
                    int dias = (int)lapso.TotalDays;
                    if (dias > RegraNegocio.PrazoAVista)
                    {
                        if (parc.Situacao == "A")
                        {
                            //É aberta.
                            valorAPrazo += parc.Valor;
                        }
                    }
                }

                // The credit checks run only when the note has an open term value; a note paid
                // entirely within the cash term skips them.
                if (valorAPrazo > 0)
                {
                    // The customer's debt is raised in memory only: current debt plus the new term
                    // value minus the advance, e.g. 1000 + 500 - 200 = 1300, which is blocked when
                    // the limit is 1200.
                    cliente.Debito = cliente.Debito + valorAPrazo - cliente.Adiantamento;
                    if (cliente.Debito > cliente.LimiteCredito)
                    {
                        CmErro.SetError(TbCliente, "Cliente bloqueado por limite definido na categoria de crédito.");
                        MessageBox.Show("Cliente bloqueado por limite de crédito definido na sua categoria.", "Erro", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        TbCliente.Focus();
                        return;
                    }

                    // The delay check runs only after the limit check passes, and blocks when the
                    // customer's delay exceeds the allowed pending delay.
                    if (cliente.Atraso > cliente.AtrasoPendente)
                    {
                        CmErro.SetError(TbCliente, "Cliente bloqueado por atraso (" + cliente.Atraso + " dias) definido na categoria de crédito.");
                        MessageBox.Show("Cliente bloqueado por atraso definido na sua categoria.", "Erro", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        TbCliente.Focus();
                        return;
                    }
                }

                // An empty return means the note was saved; any text is shown as the save error
                // and the method stops.
                retorno = MVDAL.Incluir(nota);
                if (retorno == "")
                {
                    string mensagem = "Nota Gravada: " + nota.Seq + Environment.NewLine + Environment.NewLine;
                    mensagem += "Fato: " + nota.Fato + Environment.NewLine;
                    mensagem += "Filial: " + nota.Filial.Codigo.Trim() + " " + nota.Filial.Nome + Environment.NewLine;
                    mensagem += "Série: " + nota.Serie.Codigo + Environment.NewLine;
                    mensagem += "Número: " + nota.Numero + Environment.NewLine;
                    mensagem += "Valor: " + nota.Valor.ToString("N2") + Environment.NewLine;
                    mensagem += "C Custo: " + nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome + Environment.NewLine + Environment.NewLine;
                    // The message box shows only the header; the item and parcel lines appended
                    // after it appear only in TbUltimoPedido.
                    MessageBox.Show(mensagem, "Nota Gravada", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    mensagem += "Itens: Código, Nome, Quantidade, Preço e Valor" + Environment.NewLine;
                    foreach (MVItem it in nota.Itens)
                        mensagem += it.Produto.Codigo.Trim() + " " + it.Produto.Nome.Trim() + " " + it.Quantidade.ToString("N2") + " " + it.VrUnit.ToString("N2") + " " + it.Valor.ToString("N2") + Environment.NewLine;
                    mensagem += Environment.NewLine;
                    mensagem += "Parcelas: Parcela, Id, Vencimento, Valor e  Situacao" + Environment.NewLine;
                    foreach (Conta conta in nota.Parcelas)
                        mensagem += conta.Parcela + " [" + conta.Numero + "]  " + conta.DataVencimento.ToString("dd/MM/yy") + " " + conta.Valor + " " + conta.SituacaoNome + Environment.NewLine;
                    TbUltimoPedido.Text = mensagem;

                    // Limpeza runs after a save, while the local nota is still used below for
                    // emission and boletos.
                    Limpeza();
                }
                else
                {
                    MessageBox.Show(this.Name+" - Erro detectado na gravação da nota.\n" + retorno, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                CmTab.SelectedTab = TabAbaItens;
                // Emission opens when the checkbox is ticked, and always for NFCE; if that screen
                // already showed the boleto, the boleto checkbox is cleared so the boleto screen
                // below does not open.
                if ((CmEmitirNota.Checked) || (nota.EspecieNota == "NFCE"))
                {
                    using (FmMVEmissao fm = new FmMVEmissao(nota))
                    {
                        fm.ShowDialog();
                        if (fm.boletoExibido) CmEmitirBoleto.Checked = false;
                    }
                }


                if (CmEmitirBoleto.Checked)
                {
                    List<int> listaNumerosContas = nota.Parcelas.Select(x => x.Numero).ToList();

                    // All parcel numbers go to the boleto screen together, with the carteira taken
                    // from the first parcel; a note with no parcels makes that index throw into
                    // the outer catch.
                    using (var tela = new TortaVio.Ferramentas.FmCarregandoBoleto(listaNumerosContas, nota.Parcelas[0].CodCarteira))
                    {
                        tela.ShowDialog();
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // Any exception from the whole closing, including parse errors, ends here with its
                // message and stack trace in a box.
                MessageBox.Show(this.Name + " - Falha na gravação da nota.\n" + ex.Message + "\n" + ex.StackTrace, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
