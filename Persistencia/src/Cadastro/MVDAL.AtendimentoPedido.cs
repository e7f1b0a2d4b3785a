/*
 * Database and validation routines for the invoice record (MV) that share an SqlCommand or an
 * order (Pedido) object. Excluir removes one invoice and its dependent rows through a command the
 * caller supplies, so the connection and any transaction belong to the caller. AtenderPedido
 * copies an order into an invoice: it filters and prices the open items, checks stock, then loads
 * expenses, deductions and parcels, and reports skipped items as warnings rather than errors.
 * Consistir runs field-by-field checks over the finished invoice and joins every message into one
 * string, where an empty result means the invoice passed.
 */
using System;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo._Util;
using Persistencia.Financeiro;
using Persistencia._Util;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        #region Exclusão de Nota

        public static void Excluir(MV nota, SqlCommand command)
        {
            try
            {
                command.CommandText = "delete from MVTransportadoras where SeqNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                // Taxes and lots are found through a subquery on MVItens, so both must be deleted
                // before the MVItens delete below; after that the subquery would match nothing and
                // these rows would be left behind.
                command.CommandText = "delete from MVImpostos where SeqItem in (Select Seq from MVItens where SeqNota = @SeqNota )";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText = "delete from MvLotes where SeqItem in (Select Seq from MVItens where SeqNota = @SeqNota )";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText = "delete from CargasNotas where Nota = @SeqNota";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                // Load orders keep their row, and only the link to this invoice is set to null.
                // The load-to-invoice rows in CargasNotas are deleted outright.
                command.CommandText = "update CargasPedidos set Nota = null where Nota = @SeqNota";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText = "delete from MVItens where SeqNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText = "delete from MVDespesas where SeqNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                // References are removed in both directions: rows this invoice owns here, and rows
                // in other invoices that point to this one in the next statement.
                command.CommandText = "delete from MVReferenciadas where SeqNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MVReferenciadas where SeqNotaReferenciada = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MVTransferencias where SeqNota= @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                // Internal movements that name this invoice as their production document lose only
                // that link, before the internal movements owned by this invoice are deleted.
                command.CommandText = "update MVInternos set SeqMVProducao = null where SeqMVProducao = @SeqNota";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MVInternos where SeqNota= @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MVInformacoesAdicionais where SeqNota= @SeqNota";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                // Financial entries (Contas) tied to the invoice are deleted here too. Removing
                // the invoice therefore also removes its receivables or payables.
                command.CommandText = "delete from Contas where SeqNota = @SeqNota";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                // DI additions are deleted before the DI rows they belong to.
                command.CommandText = "delete from MVDIAdicao where SeqNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MVDI where SeqNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MVServicos where IdNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                command.CommandText = "delete from MVImagens where SeqNota = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();

                // The header row goes last, after every dependent table has been emptied.
                command.CommandText = "delete from MV where Seq = @SeqNota ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@SeqNota", nota.Seq));
                command.ExecuteNonQuery();
                // Leaves the shared command with no parameters for the caller's next use.
                command.Parameters.Clear();
            }
            catch (Exception ex)
            {
                throw new Exception("MVDAL - Falha na exclusão interna de nota \n" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        #endregion

        #region Atendimento de Pedido

        /// <summary>
        /// Fills nota from pedido for invoicing. A non-empty return value is a hard error from
        /// reading the order. Item-level rejections go into avisos, and the method still returns
        /// "". taxaCambio multiplies every unit and table price. atendimento, vencimento, saldo and
        /// precoLiquido are single-letter switches whose values are explained at their use below.
        /// Exceptions are rethrown with the message only.
        /// </summary>
        public static string AtenderPedido(MV nota, Pedido pedido, string tipoNota, string atendimento, string vencimento, string saldo, string desdobraKit, decimal taxaCambio, string fechaPedido, string precoLiquido, out List<string> avisos)
        {
            string retorno = "";
            avisos = new List<string>();
            try
            {
                // The order is reread from the database first, so the checks and copies below use
                // stored values rather than whatever the caller's object held.
                retorno = PedidoDAL.Ler(pedido);
                if (retorno != "")
                    return retorno;

                // When the order is not of type "N" or not released, the method returns before any
                // field of nota is assigned. The caller gets "" with a warning and an unchanged
                // invoice.
                if (pedido.TipoPedido != "N")
                {
                    avisos.Add("Este pedido não é do tipo normal. Não foi carregado.");
                    return "";
                }


                if (pedido.Liberacao != "S")
                {
                    avisos.Add("Este pedido não está liberado. Não foi carregado.");
                    return "";
                }

                nota.IdPedido = pedido.Id;
                nota.FecharPedidoAtendido = fechaPedido;
                nota.TipoNota = tipoNota;

                nota.Operacao.Id = pedido.Operacao.Id;
                nota.DataEntSai = DateTime.Now;
                //carrega os textos fiscais
                nota.TextoFiscal = pedido.TextoFiscal;
                nota.CodTextoLivroFiscal = Generico.Texto;
                nota.TextoLivroFiscal = "";

                nota.Observacao = pedido.Observacao;
                // The order id is added to the observation text, for example " (Id Pedido=123) ",
                // so the invoice text shows which order it came from.
                nota.Observacao = nota.Observacao + " (Id Pedido=" + nota.IdPedido.ToString() + ") ";


                nota.Destinacao = pedido.Destinacao;

                nota.Desconto = pedido.Desconto;
                nota.VrDeducoes = pedido.VrDeducoes;
                nota.VrDespesaDentro = pedido.VrDespesaDentro;
                nota.VrDespesaFora = pedido.VrDespesaFora;

                nota.CodCCusto = pedido.CodCCusto;
                nota.Tic = pedido.Tic;
                nota.CodMunicipioPrestServ = pedido.CodMunicipioPrestServ;
                nota.SubstitutoTributario = pedido.SubstitutoTributario;

                nota.Transportadora = pedido.Transportadora;
                nota.CifFob = pedido.CifFob;
                nota.Motivo = "NC";
                nota.Presencial = "1";

                nota.Qualidade = pedido.Qualidade;
                nota.Filial = pedido.Filial;
                nota.Agente = pedido.Agente;
                nota.Operacao = pedido.Operacao;
                nota.CPG = pedido.CPG;
                nota.Natureza = pedido.Natureza;
                nota.CodCCusto = pedido.CodCCusto;
                nota.Vendedor = pedido.Vendedor;
                nota.CodIntermediador = pedido.CodIntermediador;
                nota.EnderecoEntrega = pedido.EnderecoEntrega;
                // A delivery address with a fee above zero becomes a freight expense of type "D"
                // on the invoice.
                if (nota.EnderecoEntrega.TaxaEntrega > 0)
                {
                    MVDespesa despesa = new MVDespesa();
                    despesa.Valor = nota.EnderecoEntrega.TaxaEntrega;
                    despesa.FlagDentroFora = "D";
                    despesa.Codigo = "FRETE";
                    despesa.Texto = "Taxa de entrega";
                    nota.Despesas.Add(despesa);
                }

                // Fato codes choose which extra fields are copied: "SAI"/"ENT" take the seller
                // code, and "SIN"/"EIN" take the production phase and type.
                if (nota.Fato == "SAI" || nota.Fato == "ENT")
                {
                    nota.Vendedor.Codigo = pedido.Vendedor.Codigo;
                }
                if (nota.Fato == "SIN" || nota.Fato == "EIN")
                {
                    nota.SeqFase = pedido.SeqFase;
                    nota.TipoProducao = pedido.TipoProducao;
                }

                int q = 0;
                // Items are rebuilt from scratch, so calling this twice on the same invoice does
                // not duplicate them.
                nota.Itens.Clear();
                foreach (PedidoItem item in pedido.Itens)
                {
                    // Only items with status "A" are considered, and they are skipped silently.
                    // Items of any tipo other than "N" are skipped with a warning.
                    if (item.Status != "A")
                        continue;
                    if (item.Tipo != "N")
                    {
                        avisos.Add("O item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não é do tipo Normal: " + item.TipoNome);
                        continue;
                    }
                    // With atendimento "T", every nature passes. With "M", service items ("S") are
                    // dropped. With "S", merchandise ("M") is dropped. Products with any other
                    // nature pass either filter.
                    if (atendimento != "T")
                    {
                        if (item.Produto.Natureza == "M" && atendimento != "M")
                        {
                            avisos.Add("O item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não é mercadoria: " + item.Produto.Natureza);
                            continue;
                        }
                        if (item.Produto.Natureza == "S" && atendimento != "S")
                        {
                            avisos.Add("O item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não tem é serviço: " + item.Produto.Natureza);
                            continue;
                        }
                    }

                    MVItem i = new MVItem();

                    i.CodSecundario = item.CodAlternativo;
                    i.Produto = item.Produto;
                    // Reloads the product and its balances, because the stock test below compares
                    // against i.Produto.Saldo and the per-branch balances.
                    ProdutoDAL.Ler(i.Produto);
                    ProdutoDAL.AgregarSaldos(i.Produto);

                    i.SeqPedidoItem = item.Seq;
                    i.CFOP = item.CFOP;
                    i.CCT = item.CCT;
                    i.Unidade = item.Unidade;

                    // Finds the product's entry for the invoice branch. If no entry matches, the
                    // index stays 0 and the first branch entry is used for the balance test and
                    // the warning text.
                    int indiceProdutoFilial = 0;

                    for (int y = 0; y < i.Produto.ProdutosFiliais.Count; y++)
                    {
                        if (i.Produto.ProdutosFiliais[y].CodFilial.Equals(nota.Filial.Codigo))
                        {
                            indiceProdutoFilial = y;
                            break;
                        }
                    }

                    #region Quantidade

                    i.Proporcao = item.Proporcao;
                    // Remaining quantity is ordered minus invoiced minus cancelled, for example 10
                    // − 4 − 1 = 5. For TipoNota "R", shipped quantity replaces invoiced, so 10 − 6
                    // − 1 = 3 when 6 were shipped.
                    i.Quantidade = item.QPedida - item.QFaturada - item.QCancelada;

                    if (nota.TipoNota == "R")
                        i.Quantidade = item.QPedida - item.QExpedida - item.QCancelada;

                    // Items with nothing left to serve, or with an inactive product, are skipped
                    // with a warning. They do not use up an item number.
                    if (i.Quantidade <= 0)
                    {
                        avisos.Add("O item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não tem quantidade restante para ser atendido.");
                        continue;
                    }
                    if (i.Produto.Status != "A")
                    {
                        avisos.Add("O produto do item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não está ativo.");
                        continue;
                    }

                    // The quantity is cut to 8 decimal places before the stock comparison and the
                    // value calculation.
                    i.Quantidade = Util.Truncar(i.Quantidade, 8);

                    #endregion

                    #region Teste Negativo

                    // The stock test applies only to outgoing facts (Fato starting with "S"). It
                    // runs when the business rule forbids negative stock or the caller passes
                    // saldo "S". It covers only stockable merchandise on invoices whose TipoNota
                    // is not "S".
                    if (nota.Fato.StartsWith("S"))
                    {
                        if (RegraNegocio.SaldoNegativo == "N" || saldo == "S")
                        {
                            if (i.Produto.Natureza == "M" && i.Produto.Estocavel == "S" && nota.TipoNota != "S")
                            {
                                // SaldoVerificacao picks the balance compared with the quantity:
                                // "G" uses the product total, "F" uses the invoice branch's entry,
                                // and "C" uses the balance of the invoice's cost centre.
                                if (RegraNegocio.SaldoVerificacao == "G")
                                {
                                    if (i.Produto.Saldo < i.Quantidade)
                                    {
                                        avisos.Add("O item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não tem saldo para ser atendido: " + i.Produto.ProdutosFiliais[indiceProdutoFilial].Saldo.ToString());
                                        continue;
                                    }
                                }
                                if (RegraNegocio.SaldoVerificacao == "F")
                                {
                                    if (i.Produto.ProdutosFiliais[indiceProdutoFilial].Saldo < i.Quantidade)
                                    {
                                        avisos.Add("O item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não tem saldo para ser atendido: " + i.Produto.ProdutosFiliais[indiceProdutoFilial].Saldo.ToString());
                                        continue;
                                    }
                                }
                                if (RegraNegocio.SaldoVerificacao == "C")
                                {
                                    // saldoQ starts at 0, so a product with no balance row for the
                                    // invoice's cost centre fails the test for any positive
                                    // quantity. If several rows match after trimming, the last one
                                    // wins.
                                    decimal saldoQ = 0;
                                    ProdutoDAL.AgregarSaldosCCusto(i.Produto);
                                    foreach (ProdutoCCusto pc in i.Produto.ProdutosCCustos)
                                    {
                                        if (pc.CodCCusto.Trim() == nota.CodCCusto.Trim())
                                        {
                                            saldoQ = pc.Saldo;
                                        }
                                    }
                                    if (saldoQ < i.Quantidade)
                                    {
                                        avisos.Add("O item " + item.Item.ToString() + " (" + item.CodAlternativo.Trim() + ") não tem saldo para ser atendido: " + i.Produto.ProdutosFiliais[indiceProdutoFilial].Saldo.ToString());
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    #endregion Teste Negativo

                    // q counts only items that passed every filter, and it becomes the invoice
                    // item number (1, 2, 3…). With NumMaxItensNota 3, the fourth accepted item
                    // makes q 4, which adds one warning and stops the loop. That item and all
                    // later ones are left out.
                    q++;
                    if (q > RegraNegocio.NumMaxItensNota)
                    {
                        avisos.Add("A Quantidade de itens excedeu o máximo permitido pela regra:" + RegraNegocio.NumMaxItensNota.ToString());
                        break;
                    }
                    i.Item = q;

                    i.Nome = item.Nome;

                    // Item text longer than 500 characters is trimmed and cut to 500. Shorter text
                    // is only trimmed.
                    if (item.Texto.Length > 500)
                    {
                        i.Texto = Util.Truncar(item.Texto.Trim(), 500);
                    }
                    else
                    {
                        i.Texto = item.Texto.Trim();
                    }

                    // Prices are converted with the exchange rate. With taxaCambio 5, an order
                    // unit price of 2 becomes 10 on the invoice.
                    i.VrUnit = item.VrUnit * taxaCambio;
                    i.PrecoUnitTabela = item.PrecoUnitTabela * taxaCambio;
                    i.PrecoUnitTabelaMin = item.PrecoUnitTabelaMin * taxaCambio;
                    i.PrecoUnitTabelaMax = item.PrecoUnitTabelaMax * taxaCambio;
                    i.Bonificacao = item.Bonificacao;
                    i.SeqPedidoItem = item.Seq;
                    i.QuantidadeReal = item.QReal;
                    i.QuantidadeReal = Util.Truncar(i.QuantidadeReal, 8);

                    // Weights and volume use the order's real quantity (QReal) times the product's
                    // unit figures, not the remaining quantity computed above. Each result is cut
                    // to 8 decimals.
                    i.PesoBruto = i.QuantidadeReal * i.Produto.PesoBruto;
                    i.PesoBruto = Util.Truncar(i.PesoBruto, 8);

                    i.PesoLiquido = i.QuantidadeReal * i.Produto.Peso;
                    i.PesoLiquido = Util.Truncar(i.PesoLiquido, 8);

                    i.Volume = i.QuantidadeReal * i.Produto.Volume;
                    i.Volume = Util.Truncar(i.Volume, 8);

                    i.CFOP = item.CFOP;
                    i.Destinacao = item.Destinacao;
                    i.Propriedade = item.Propriedade;
                    i.DescontoParteValor = item.DescontoParteValor;
                    i.DescontoPartePerc = item.DescontoPartePerc;
                    i.CodVendedor = pedido.Vendedor.Codigo;
                    i.NomeVendedor = pedido.Vendedor.Nome;
                    i.TipoVendedor = pedido.Vendedor.Tipo;

                    // Gross value is quantity × unit price. The discount is the fixed discount
                    // scaled by the share of the ordered quantity being served, plus the
                    // percentage of the gross value, cut to 2 decimals. Example: QPedida 10,
                    // Quantidade 5, VrUnit 20, DescontoParteValor 10, DescontoPartePerc 5 gives
                    // Valor 100, Desconto 10×0.5 + 5 = 10, and net 90.
                    i.Valor = i.Quantidade * i.VrUnit;
                    i.Desconto = (i.DescontoParteValor * (i.Quantidade / item.QPedida)) + ((i.Valor * i.DescontoPartePerc) / 100);
                    i.Desconto = Util.Truncar(i.Desconto, 2);
                    i.Valor = i.Valor - i.Desconto;
                    // With precoLiquido "S", the discount is folded into the unit price.
                    // Continuing the example, VrUnit becomes 90/5 = 18, all discount fields become
                    // 0, and Valor becomes 18×5 = 90.
                    if (precoLiquido == "S")
                    {
                        if (i.Quantidade != 0)
                        {
                            i.VrUnit = Util.Truncar(i.Valor / i.Quantidade, 8);
                            i.Desconto = 0;
                            i.DescontoPartePerc = 0;
                            i.DescontoParteValor = 0;
                            i.Valor = i.VrUnit * i.Quantidade;
                        }
                    }

                    // The line value is rounded to 2 decimals only after any net-price conversion,
                    // so the cents come from the final unit price.
                    i.Valor = decimal.Round(i.Valor, 2);

                    i.CustoMedioImportado = item.CustoMedioImportado;
                    i.CustoUnitImp = item.CustoMedioImportado;
                    // Previous and current average cost both start at the product's current
                    // average cost, and the imported average cost comes from the order item.
                    i.CustoMedioAnterior = i.Produto.CustoMedio;
                    i.CustoMedioAtual = i.Produto.CustoMedio;
                    i.CustoVenda = i.Produto.CustoVenda;
                    i.Custo = i.Produto.Custo;
                    i.Qualidade = item.Qualidade;
                    i.Saldo = i.Produto.Saldo;
                    i.Saldo = i.Produto.Saldo;
                    i.SeqPedidoItem = item.Seq;
                    // Records which order item line this invoice line serves, next to the order
                    // item's Seq.
                    i.PedidoItemAtendido = item.Item;
                    nota.Itens.Add(i);
                }

                //carrega as despesas
                nota.Despesas.Clear();
                // Expenses and deductions are replaced by the order's lists. The loops add the
                // order's own elements to the invoice lists.
                foreach (MVDespesa despesa in pedido.Despesas)
                {
                    nota.Despesas.Add(despesa);
                }

                //carrega as deduções
                nota.Deducoes.Clear();
                foreach (MVDeducao deducao in pedido.Deducoes)
                {
                    nota.Deducoes.Add(deducao);
                }
                // Runs after items, expenses and deductions are in place and before the parcels
                // are loaded.
                CalculoFinal(nota);
                nota.Parcelas.Clear();
                //acerta vencimentos e carrega parcelas

                foreach (Conta parcela in pedido.Parcelas)
                {
                    // With vencimento "N", each due date moves by the gap between the invoice
                    // emission date and the order date. An order dated the 1st, emitted on the
                    // 11th, with a parcel due the 30th, ends up due on the 40th day (10 days
                    // later). The emission date is whatever the caller already set on nota.
                    if (vencimento == "N")
                    {
                        TimeSpan t = nota.DataEmissao.Subtract(pedido.DataPedido);
                        // Conta is changed through the foreach variable, which C# allows only for
                        // reference types. The shifted date and the paid amount are therefore
                        // written onto the order's own parcel objects.
                        parcela.DataVencimento = parcela.DataVencimento + t;
                    }
                    // Parcels whose situation is not "A" are marked fully paid by copying their
                    // value into VrPago.
                    if (parcela.Situacao != "A")
                    {
                        parcela.VrPago = parcela.Valor;
                    }
                    nota.Parcelas.Add(parcela);
                }
                // At this point retorno is still the empty string from the successful order read.
                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("MVDAL - Falha na captura de pedido para atendimento \n" + ex.Message);
            }
        }

        #endregion

        #region Consistências

        /// <summary>
        /// Checks the whole invoice and returns all messages joined together, or "" when it is
        /// valid. For origin "Calnelio" no check runs at all.
        /// </summary>
        public static string Consistir(MV nota)
        {
            // Messages from every check are appended in order onto this string, so an empty result
            // means every check passed.
            string retorno = "";
            if (Modelo.Cadastro.Comum.Origem.Trim() == "Calnelio")
                return retorno;

            try
            {
                // The header checks run first and always run, before any per-item work. Their
                // messages decide whether the item field checks below run.
                retorno += ConsistirDuplicidadeChaveNFe(nota);

                // Two different overloads are used: one validates the CRUD mode and the other
                // validates the operation id against the fact.
                retorno += ConsistirOperacao(nota.Crud);
                retorno += ConsistirFato(nota.Fato);
                retorno += ConsistirFilial(nota.Filial.Codigo);
                retorno += ConsistirSerie(nota.Filial.Codigo, nota.Serie.Codigo, "");
                retorno += ConsistirNumero(nota.Numero.ToString());
                retorno += ConsistirAgente(nota.Fato.Trim(), nota.Agente.Codigo.ToString());
                retorno += ConsistirVendedor(nota.Vendedor.Codigo);
                retorno += ConsistirOperacao(nota.Fato, nota.Operacao.Id);

                retorno += ConsistirDataEmissao(nota.DataEmissao.ToString());
                // The emission date and the competence date are each checked against the date lock
                // for the current user. A blocked date adds "Data bloqueada." once for each date.
                if (!EmpresaDAL.VerLiberacaoData(nota.DataEmissao, Modelo.Cadastro.Comum.CodUsuario))
                {
                    retorno +=  "Data bloqueada.";
                }
                retorno += ConsistirDataSaida(nota.DataEmissao.ToString(), nota.DataEntSai.ToString());
                retorno += ConsistirDataCompetencia(nota.DataEmissao.ToString(), nota.DataCompetencia.ToString());
                if (!EmpresaDAL.VerLiberacaoData(nota.DataCompetencia, Modelo.Cadastro.Comum.CodUsuario))
                {
                    retorno += "Data bloqueada.";
                }

                retorno += ConsistirTiposNota(nota.TipoNota);
                retorno += ConsistirEmissao(nota.FlagEmissao);
                retorno += ConsistirNatureza(nota.Natureza.Id);
                retorno += ConsistirCCusto(nota.CodCCusto);

                retorno += ConsistirValor(nota.Valor.ToString());
                retorno += ConsistirTexto(nota.CodTextoLivroFiscal);
                retorno += ConsistirTextoLivroFiscal(nota.TextoLivroFiscal);
                retorno += ConsistirTexto(nota.CodTextoFiscal);
                retorno += ConsistirTextoFisco(nota.TextoFiscal);
                retorno += ConsistirObservacao(nota.Observacao);
                retorno += ConsistirTic(nota.Tic);

                // An invoice without items gets a message but continues through the remaining
                // checks.
                if (nota.Itens.Count < 1)
                {
                    retorno += "Nota sem itens";
                }

                foreach (MVItem item in nota.Itens)
                {
                    // The product check is skipped only for an outgoing ("SAI") NFCE invoice that
                    // already has an NFe protocol. In every other case, the product code is
                    // checked against the invoice branch.
                    bool produtoObrigatorio = false;
                    if (nota.ProtocoloNFe.Trim() != "")
                    {
                        if (nota.Fato == "SAI")
                        {
                            if (nota.EspecieNota == "NFCE")
                            {
                                produtoObrigatorio = true;
                            }
                        }
                    }
                    if (!produtoObrigatorio)
                    {
                        retorno += ConsistirProduto(item.CodSecundario, nota.Filial.Codigo);
                    }
                    // Field checks for an item run only while retorno is still empty. Any earlier
                    // message, from the header or a previous item, skips them for this item and
                    // every later one.
                    if (retorno == "")
                    {
                        retorno += ConsistirNome(item.Nome);
                        retorno += ConsistirQuantidade(item.Quantidade.ToString());
                        retorno += ConsistirUnidade(item.Unidade);
                        retorno += ConsistirPrecoUnitario(item.Produto, item, item.VrUnit.ToString());
                        retorno += ConsistirValor(item.Valor.ToString());
                        retorno += ConsistirCFOP(nota.Fato, item.CFOP.Codigo, nota.TipoNota);
                        retorno += ConsistirVendedor(item.CodVendedor);
                        retorno += ConsistirTextoItem(item.Texto);

                        // Tax lines are validated only for "SAI"/"ENT" invoices. Each tax is
                        // checked field by field, and then the item's tax list is checked for
                        // duplicates.
                        if (nota.Fato == "SAI" || nota.Fato == "ENT")
                        {
                            foreach (MVImposto imposto in item.Impostos)
                            {
                                retorno += ConsistirCodImposto(imposto.CodImposto);
                                retorno += ConsistirVrBaseImposto(imposto.VrBase.ToString());
                                retorno += ConsistirVrImposto(imposto.Valor.ToString());
                                retorno += ConsistirAliquotaImposto(imposto.Aliquota.ToString());
                                retorno += ConsistirPercRedBaseImposto(imposto.PercReducao.ToString());
                                retorno += ConsistirPercAgregadoImposto(imposto.MVA.ToString(), imposto.CodImposto);
                                retorno += ConsistirFlagSomaNotaImposto(imposto.FlagSomaNota.ToString());
                                retorno += ConsistirFlagSomaRedImposto(imposto.FlagSomaRed.ToString());
                                retorno += ConsistirFlagCredDebImposto(imposto.FlagCredDeb.ToString());
                                retorno += ConsistirRegraFiscalImposto(imposto.CodRegraFiscal.ToString());
                                retorno += ConsistirPercAproveitamentoImposto(imposto.PercAproveitamento.ToString());
                                retorno += ConsistirOrigemFiscal(imposto.OrigemFiscal);
                                retorno += ConsistirCST(imposto.CodImposto, nota.Fato, imposto.CodCST);
                            }
                            retorno += ConsistirDuplicidadeImposto(item.Impostos);
                        }

                        // Lot checks are skipped when TipoNota is "S". For each lot, code,
                        // quantity and the NFe flag are always checked.
                        if (nota.TipoNota != "S")
                        {
                            foreach (MVLote lote in item.Lotes)
                            {
                                retorno += ConsistirLoteCodigo(item.Produto.Codigo, lote.CodLote);
                                retorno += ConsistirLoteQuantidade(lote.Quantidade.ToString());
                                retorno += ConsistirLoteVaiParaNFe(lote.VaiParaNFe);
                                // Stock adjustment movements ("EIN" with ACERTOENTRADA, "SIN" with
                                // ACERTOSAIDA) skip the lot balance test. Other outgoing facts
                                // check each lot's balance.
                                if (nota.Fato == "EIN")
                                {
                                    if (nota.Operacao.Transacao.ToUpper() == "ACERTOENTRADA")
                                    {
                                        continue;
                                    }
                                }
                                if (nota.Fato == "SIN")
                                {
                                    if (nota.Operacao.Transacao.ToUpper() == "ACERTOSAIDA")
                                    {
                                        continue;
                                    }
                                }
                                if (nota.Fato.StartsWith("S"))
                                {
                                    retorno += ConsistirLoteSaldo(item.Produto.Codigo, lote.CodLote, lote);
                                }
                            }
                            // After the lots are checked one by one, the item's lot quantities are
                            // checked as a total.
                            retorno += ConsistirLoteSomaQuantidade(nota, item);
                        }
                    }
                }

                // Parcels are validated only for "SAI"/"ENT". The check that parcel values add up
                // to the invoice value is skipped when the payment condition type is "L".
                if (nota.Fato == "SAI" || nota.Fato == "ENT")
                {
                    foreach (Conta parc in nota.Parcelas)
                    {
                        retorno += ConsistirParcelaParcela(parc.Parcela.ToString());
                        retorno += ConsistirTaxaParcela(parc.Taxa.ToString());
                        retorno += ConsistirValorParcela(parc.Valor.ToString());
                        retorno += ConsistirDataVencimentoParcela(parc.DataVencimento.ToString());
                        retorno += ConsistirEspecieParcela(parc.Especie.Codigo);
                        retorno += ConsistirNaturezaParcela(nota.Natureza.Id);
                        retorno += ConsistirCarteiraParcela(parc.CodCarteira.ToString());
                        retorno += ConsistirTaxaPermanenciaParcela(parc.PercJuros.ToString());
                        retorno += ConsistirDiasPermanenciaParcela(parc.DiasPermanencia.ToString());
                        retorno += ConsistirTaxaAdministrativaParcela(parc.TaxaAdminist.ToString());
                        retorno += ConsistirDescontoIncondicionalParcela(parc.DescIncondicional.ToString());
                    }
                    retorno += ConsistirDuplicidadeParcela(nota.Parcelas);
                    if (nota.CPG.Tipo != "L")
                    {
                        retorno += ConsistirSomaValoresParcela(nota.Parcelas, nota.Valor);
                    }
                }

                // These emission-level checks apply to every fact.
                retorno += ConsistirCifob(nota.CifFob);

                retorno += ConsistirTipoEmissao(nota.FlagEmissao);
                retorno += ConsistirFormaEmissao(nota.NFeFormaEmissao);
                retorno += ConsistirFinalidade(nota.NFeFinalidade);
                retorno += ConsistirIndicadorPresencial(nota.Presencial);

                // Carrier data is validated for "SAI", "ENT" and "STF" invoices, field by field,
                // including the carrier's address variant.
                if (nota.Fato == "SAI" || nota.Fato == "ENT" || nota.Fato == "STF")
                {
                    retorno += ConsistirTransportadora(nota.Transportadora.Codigo);
                    retorno += ConsistirTransportadoraNome(nota.Transportadora.Nome);
                    retorno += ConsistirTransportadoraPlaca(nota.Transportadora.Placa);
                    retorno += ConsistirTransportadoraEndereco(nota.Transportadora.Variante.Logradouro);
                    retorno += ConsistirTransportadoraEstado(nota.Transportadora.Variante.Estado);
                    retorno += ConsistirTransportadoraVia(nota.Transportadora.Via);
                    retorno += ConsistirTransportadoraTipo(nota.Transportadora.TipoFrete);
                    retorno += ConsistirTransportadoraCNPJ(nota.Transportadora.CNPJ);
                    retorno += ConsistirTransportadoraInscricao(nota.Transportadora.InscEst);
                    retorno += ConsistirTransportadoraPesoLiquido(nota.Transportadora.PesoLiquido.ToString());
                    retorno += ConsistirTransportadoraPesoBruto(nota.Transportadora.PesoBruto.ToString());
                    retorno += ConsistirTransportadoraCubagem(nota.Transportadora.Cubagem.ToString());
                    retorno += ConsistirTransportadoraMarca(nota.Transportadora.MarcaVolume);
                    retorno += ConsistirTransportadoraNumeracao(nota.Transportadora.NumeracaoVolume);
                    retorno += ConsistirTransportadoraVolumes(nota.Transportadora.Volumes.ToString());
                    retorno += ConsistirTransportadoraEspecieVolume(nota.Transportadora.EspecieVolume);
                }

            }
            catch (Exception ex)
            {
                // Any exception inside the checks is rethrown with the message only, so the caller
                // receives an exception instead of the messages gathered so far.
                throw new Exception("MVDAL - Falha na consistência de nota \n" + ex.Message);
            }

            return retorno;
        }


        #endregion
    }
}
