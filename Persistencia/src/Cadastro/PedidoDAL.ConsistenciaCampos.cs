/*
 * Field-level validators for orders (pedidos), their items, taxes and installments (parcelas).
 * Each method takes one raw value, usually a string, and returns an empty string when it passes or
 * a Portuguese message, mostly ending in Environment.NewLine, when it fails, so callers can
 * concatenate the results and treat any non-empty total as rejection. Format and range checks go
 * to the Util helpers (ConsistirNum, ConsistirFaixa, ConsistirAlfa, ConsistirAlfaBranco,
 * ConsistirData). Reference checks go to other DAL classes, either through a Ler call that returns
 * "" on success and fills the passed object, or through a boolean Existe. A few methods
 * cross-check several values or whole lists, such as CFOP against direction and state, quantities
 * against each other, and installment taxes and values against their totals.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Modelo.Fiscal;
using Modelo.Producao;
using Persistencia.Base;
using System;
using System.Collections.Generic;
using Util = Modelo._Util.Util;
using Persistencia.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using Persistencia.Producao;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : Base.PersistenciaBase<Modelo.Cadastro.Pedido>
    {
        //-----------------------------------------------------------------------------
        public static string ConsistirCFOP(string fato, string cfop, string tipoNota, string dentro)
        {
            // Loads the CFOP record and then checks it against the order's context: fato
            // (direction), tipoNota and whether the operation is inside the state. Unlike the
            // one-argument ConsistirCFOP further down, it trims the code before the lookup.
            CFOP cFOP = new CFOP();
            cFOP.Codigo = cfop.Trim();
            string msg = CFOPDAL.Ler(cFOP);
            // A non-empty result from CFOPDAL.Ler means the code was not found, so the method
            // returns at once. The later checks read cFOP.EntSai, Consignacao and Dentro, which
            // are only meaningful after a successful read.
            if (!msg.Equals(""))
            {
                return msg = "CFOP inválida. " + cfop + Environment.NewLine;
            }
            else
            {

                // msg is "" at this point, so each failed check below appends its own line and a
                // CFOP can collect several messages. A fato starting with "S" needs a CFOP whose
                // EntSai is "S".
                if (fato.Trim().StartsWith("S") && !cFOP.EntSai.Equals("S"))
                {
                    msg = msg + "CFOP " + cfop + " não é adequada ao fato " + fato + Environment.NewLine;
                }

                // The same rule for incoming fatos: a fato starting with "E" needs EntSai "E". A
                // fato starting with neither letter skips both direction checks.
                if (fato.Trim().StartsWith("E") && !cFOP.EntSai.Equals("E"))
                {
                    msg = msg + "CFOP " + cfop + " não é adequada ao fato " + fato + Environment.NewLine;
                }

                // Only tipoNota "N" is restricted here: with it, a CFOP flagged as consignment
                // (Consignacao "S") is rejected. Any other tipoNota accepts both kinds.
                if (tipoNota.Trim().Equals("N") && cFOP.Consignacao.Equals("S"))
                {
                    msg = msg + "CFOP " + cfop + " não é adequada a consignação quando o pedido é do tipo " + tipoNota + Environment.NewLine;
                }

                // This compares dentro with cFOP.Dentro exactly, with no Trim, so padding on
                // either side counts as a mismatch.
                if (dentro != cFOP.Dentro)
                {
                    msg = msg + "CFOP " + cfop + " não é adequada para dentro ou fora do estado. " + dentro + Environment.NewLine;
                }
                return msg;
            }
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDestinacao(string x)
        {
            string m = "";
            // The value must be one of Pedido.DestinacoesValidas, as judged by
            // Util.ConsistirFaixa. The message shows the trimmed value.
            if (Util.ConsistirFaixa(x, Pedido.DestinacoesValidas) != "") m = "Destinação inválida. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirNatureza(string x)
        {
            string m = "";
            // Existence check only, through NaturezaDAL.Existe. ConsistirNaturezaParcela below
            // does the same check with an identical message.
            if (!NaturezaDAL.Existe(x))
            {
                m = "Natureza inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDescontoPerc(string x)
        {
            string m = "";
            // A non-empty string from Util.ConsistirNum marks the value as invalid. Here the
            // helper gets 8, 0 and 99, while ConsistirDescontoValor passes 999999999 as the last
            // argument.
            if (Util.ConsistirNum(x, 8, 0, 99) != "")
            {
                m = "Percentual de desconto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDescontoValor(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Valor de desconto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDesconto(string valor, string desconto)
        {
            string m = "";
            // Both values are checked on their own and the messages are appended, so if both fail
            // the caller gets two lines.
            if (Util.ConsistirNum(valor, 2, 0, 999999999) != "")
            {
                m = m + "Valor do débito inválido. " + valor + Environment.NewLine;
            }

            if (Util.ConsistirNum(desconto, 2, 0, 999999999) != "")
            {
                m = m + "Desconto calculado inválido. " + desconto + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDespesaDentro(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                m = "Valor da despesa dentro inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDespesaFora(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                m = "Valor da despesa fora inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirRazao(string x)
        {
            string m = "";
            // The only numeric check in this group that passes a negative third argument (-999) to
            // Util.ConsistirNum, together with 12 as the second.
            if (Util.ConsistirNum(x, 12, -999, 999) != "")
            {
                m = "Razao inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTic(string x)
        {
            string m = "";
            // Uses Util.ConsistirAlfaBranco with 12, like ConsistirHorarioEntrega. Item names use
            // Util.ConsistirAlfa instead, a different helper.
            if (Util.ConsistirAlfaBranco(x, 12) != "") m = "Tic inválido. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirHorarioEntrega(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 12) != "") m = "Horário de entrega inválido. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCodMunicipioPrestServ(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 7) != "") m = "Código do município de prestação de serviço inválido. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirSubstitutoTributario(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 14) != "") m = "Código do substituto tributário inválido. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirObservacao(string x)
        {
            string m = "";
            // Same pattern with 6000. The trimmed value, which may be long, is placed in full in
            // the message.
            if (Util.ConsistirAlfaBranco(x, 6000) != "") m = "Observação inválida. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPosicao(string x)
        {
            string m = "";
            // Accepted only when PedidoPosicaoDAL.Existe finds the code.
            if (!PedidoPosicaoDAL.Existe(x)) m = "Posição inválida. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirQualidade(string x)
        {
            string m = "";
            // Passes 4 and a symmetric pair, -999999 and 999999, to Util.ConsistirNum.
            if (Util.ConsistirNum(x, 4, -999999, 999999) != "") m = "Qualidade inválida. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDespesaComercial(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 99999999) != "") m = "Despesa comercial inválida. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCCusto(string ccusto)
        {
            // Reads the cost center by its untrimmed code. A failed read replaces the DAL message
            // with this method's own text.
            CCusto ccust = new CCusto();
            ccust.Codigo = ccusto;
            string msg = CCustoDAL.Ler(ccust);
            if (!msg.Equals(""))
            {
                msg = "C Custo inválido. " + ccusto + Environment.NewLine;
            }
            else
            {
                // Only status "A" (after Trim) is accepted for an existing cost center.
                if (!ccust.Status.Trim().Equals("A"))
                {
                    msg = msg + "C Custo não ativo. " + ccusto + Environment.NewLine;
                }
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCCusto(string ccusto, string filial)
        {
            // The same checks as the one-argument overload, plus a check that the cost center
            // belongs to the given filial. Both status and filial messages can appear together.
            CCusto ccust = new CCusto();
            ccust.Codigo = ccusto;
            string msg = CCustoDAL.Ler(ccust);
            if (!msg.Equals(""))
            {
                msg = "C Custo inválido. " + ccusto + Environment.NewLine;
            }
            else
            {
                if (!ccust.Status.Trim().Equals("A"))
                {
                    msg = msg + "C Custo não ativo. " + ccusto + Environment.NewLine;
                }
                // Both sides are trimmed before comparing, so padding on the stored CodFilial or
                // on the argument does not cause a mismatch.
                if (!ccust.CodFilial.Trim().Equals(filial.Trim()))
                {
                    msg = msg + "O C Custo " + ccusto.Trim() + " não é da filial " + filial.Trim() + Environment.NewLine;
                }
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirOrigem(string x)
        {
            string m = "";
            if (!Persistencia.Configuracao.OrigemDAL.Existe(x)) m = "Origem inválida. " + x.Trim() + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirAgente(string fato, string x)
        {
            string m = "";
            // The fato decides what kind of agent x is: "SAI"/"ENT" mean a clifor, "SIN" a cost
            // center and "STF" a destination filial. The comparisons are exact and untrimmed, and
            // any other fato returns "".
            if (fato.Equals("SAI") || fato.Equals("ENT"))
            {
                CliFor cli = new CliFor();
                cli.Codigo = x.Trim();
                // m takes the value returned by CliforDAL.Ler, which is "" on success, so the
                // later checks append to an empty string.
                m = CliforDAL.Ler(cli);
                if (!m.Equals(""))
                {
                    m = "Clifor inválido. " + fato + x + Environment.NewLine;
                }
                else
                {
                    // When Comum.CodClienteRestrito is not blank, only that clifor code is
                    // accepted, even if x exists and is active.
                    if (!Comum.CodClienteRestrito.Trim().Equals(""))
                    {
                        if (!x.Trim().Equals(Comum.CodClienteRestrito.Trim()))
                        {
                            m = m + "Clifor restrito. " + fato + x + Environment.NewLine;
                        }
                    }
                    // Runs even after a restriction failure, so one agent can produce both the
                    // "restrito" and the "inativo" lines.
                    if (!cli.Status.Trim().Equals("A"))
                    {
                        m = m + "Clifor inativo. " + x + Environment.NewLine;
                    }
                }
            }

            if (fato.Equals("SIN"))
            {
                CCusto ccu = new CCusto();
                ccu.Codigo = x.Trim();
                // Same pattern for cost centers: the Ler result becomes m, and a successful read
                // is followed by the status check.
                m = CCustoDAL.Ler(ccu);
                if (!m.Equals(""))
                {
                    m = "Centro de Custo inválido. " + x + Environment.NewLine;
                }
                else
                {
                    if (!ccu.Status.Trim().Equals("A"))
                    {
                        m = m + "Centro de Custo não ativo. " + x + Environment.NewLine;
                    }
                }
            }

            if (fato.Equals("STF"))
            {
                // ConsistirFilial is another member of this partial class. Its result is stored
                // first, and then any non-empty result is replaced by the single "inválida ou
                // restrita" line.
                m = ConsistirFilial(x);
                if (!ConsistirFilial(x).Equals(""))
                {
                    m = "Filial de destino inválida ou restrita. " + x + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirVendedor(string x)
        {
            Modelo.Cadastro.Vendedor vend = new Modelo.Cadastro.Vendedor();
            vend.Codigo = x.Trim();
            // Reads the seller by its trimmed code. Only status "A" passes after a successful
            // read.
            string msg = VendedorDAL.Ler(vend);
            if (!msg.Equals(""))
            {
                msg = "Vendedor inválido. " + x + Environment.NewLine;
            }
            else
            {
                if (!vend.Status.Trim().Equals("A"))
                {
                    msg = msg + "Vendedor não ativo. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirIntermediador(string x)
        {
            string m = "";
            // An empty id means no intermediary and passes. Here IntermediadorDAL.Ler returns a
            // bool rather than a message.
            if (!x.Equals(""))
            {
                Intermediador i = new Intermediador();
                i.Id = x;
                if (!IntermediadorDAL.Ler(i))
                {
                    m = "Intermediador inválido. " + x + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPedidoCliente(int x)
        {
            string m = "";
            // Zero means no referenced order and is accepted. Any other number must exist
            // according to this class's Existe.
            if (x != 0)
            {
                if (!Existe(x)) m = "Pedido referenciado inválido. " + x.ToString() + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirVariante(string codClifor, string x)
        {
            string m = "";
            // An empty variant passes. Otherwise it must be a secondary record of the given
            // clifor, checked with CliforDAL.ExisteSecundario.
            if (x != "")
            {
                if (!CliforDAL.ExisteSecundario(codClifor, x))
                {
                    m = "Variante inválido. " + x + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCifFob(string x)
        {
            string m = "";
            // The accepted codes come from MV.CifFobs.
            if (Util.ConsistirFaixa(x, MV.CifFobs) != "") m = "Código para CIF ou FOB inválido.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirFlagEnviadoPDV(string x)
        {
            string m = "";
            // The accepted flags come from Pedido.FlagEnviadoPDVs.
            if (Util.ConsistirFaixa(x, Pedido.FlagEnviadoPDVs) != "") m = "Flag de enviado ao PDV inválido.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirOS(string x)
        {
            string m = "";
            // An empty OS is accepted. The numeric check comes first so that int.Parse below only
            // sees text that Util.ConsistirNum accepted.
            if (x != "")
            {
                if (Util.ConsistirNum(x, 0, 0, 999999) != "")
                {
                    m = "Número de OS inválida. " + x + Environment.NewLine;
                }
                else
                {
                    if (!PcpOSDAL.Existe(int.Parse(x)))
                    {
                        m = "OS inválida. " + x + Environment.NewLine;
                    }
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirFase(int os, string fase)
        {
            string m = "";
            // Checks the fase against its OS with PcpOSDAL.Existe. The two checks below can
            // overwrite m, and the last one that fires decides the message.
            if (fase != "")
            {
                if (!PcpOSDAL.Existe(os, fase))
                {
                    m = "Fase inválida. " + os.ToString() + " " + fase + Environment.NewLine;
                }
            }

            if (fase != "")
            {
                // Example: os 0 and fase "X". The lookup above fails, but its message is replaced
                // by "OS não informada".
                if (os == 0)
                {
                    m = "OS não informada para a fase " + fase + Environment.NewLine;
                }
            }

            if (fase.Equals(""))
            {
                // An OS without a fase is rejected. With both empty (os 0, fase "") the method
                // returns "".
                if (os != 0)
                {
                    m = "Fase não informada para a OS " + os.ToString() + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirItemNumero(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 0, 1, 99999) != "")
            {
                m = "Número de item inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirQuantidade(Produto prod, string qPedida, string qFaturada, string qExpedida, string qCancelada)
        {
            string m = "";
            // The four quantity messages are concatenated. If any is non-empty, the method returns
            // before the cross-check below.
            m += ConsistirQuantidadePedida(prod, qPedida);
            m += ConsistirQuantidadeExpedida(prod, qExpedida);
            m += ConsistirQuantidadeFaturada(prod, qFaturada);
            m += ConsistirQuantidadeCancelada(prod, qCancelada);
            if (m != "") return m;
            {
                // This block runs only when all four quantities passed their checks, so
                // decimal.Parse gets accepted text. Example: pedida "10", cancelada "12" gives the
                // "maior que" message, while cancelada "10" passes.
                if (decimal.Parse(qCancelada) > decimal.Parse(qPedida)) m += "Quantidade Cancelada maior que quantidade pedida. ";
                return m;
            }
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirProduto(string x)
        {
            Produto p = new Produto();
            p.Codigo = x;
            // A failed read replaces ProdutoDAL's message with "Produto inválido".
            string msg = ProdutoDAL.Ler(p);
            if (msg != "")
            {
                msg = "Produto inválido. " + x + Environment.NewLine;
            }
            else
            {
                if (p.Status.Trim() != "A")
                {
                    // An inactive product, meaning any status other than "A", is still accepted
                    // when RegraNegocio.MovPrInativo is "S".
                    if (Modelo.Configuracao.RegraNegocio.MovPrInativo.Trim() != "S")
                    {
                        msg = msg + "Produto não ativo. " + x + Environment.NewLine;
                    }
                }
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirQuantidadePedida(Produto prod, string x)
        {
            string m = "";
            // Differs from the expedida, faturada and cancelada checks only in passing 0.0001M
            // instead of 0 as the third argument. The prod parameter is not read in any of the
            // four.
            if (Util.ConsistirNum(x, 8, 0.0001M, 999999999) != "")
            {
                m = "Quantidade pedida inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirQuantidadeExpedida(Produto prod, string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Quantidade expedida inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirQuantidadeFaturada(Produto prod, string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Quantidade faturada inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirQuantidadeCancelada(Produto prod, string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Quantidade cancelada inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirQuantidade(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Quantidade inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirMultiplicador(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Multiplicador da quantidade inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirNome(string x)
        {
            string m = "";
            // Uses Util.ConsistirAlfa, not ConsistirAlfaBranco as the other text fields do. The
            // message shows x untrimmed.
            if (Util.ConsistirAlfa(x, 120) != "") m = "Nome do produto no item inválido. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirUnidade(string x)
        {
            string m = "";
            // Accepted only when UnidadeDAL.Existe finds the unit.
            if (!UnidadeDAL.Existe(x)) m = "Unidade inválida. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPrecoUnitario(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0.0001M, 999999999) != "")
            {
                m = "Preço Unitário inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPrecoUnitario(Produto prod, PedidoItem item, string x)
        {
            string m = "";
            // First the same format check as the one-argument overload. The table range below only
            // runs when it passes, so decimal.Parse gets accepted text.
            if (Util.ConsistirNum(x, 8, 0.0001M, 999999999) != "")
            {
                m = "Preço Unitário inválido. " + x + Environment.NewLine;
            }
            else
            {
                // A PrecoUnitTabelaMax of zero turns the table range check off.
                if (item.PrecoUnitTabelaMax != 0)
                {
                    decimal v = decimal.Parse(x);
                    // Both limits are inclusive. Example: min 10, max 12; "12" passes, "12.5" gets
                    // the "fora de faixa" message.
                    if (v > item.PrecoUnitTabelaMax || v < item.PrecoUnitTabelaMin) m = "Preço unitário " + v.ToString() + " fora de faixa de " + item.PrecoUnitTabelaMin.ToString() + " e " + item.PrecoUnitTabelaMax.ToString() + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirNumeroExterno(string x)
        {
            string m = "";
            // Free-text field checked with ConsistirAlfaBranco using 60.
            if (Util.ConsistirAlfaBranco(x, 60) != "") m = "Número externo do pedido do item inválido. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTextoItem(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 500) != "") m = "Texto do item do item inválido. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirProdutoCodigoExterno(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 25) != "") m = "Código externo do produto do item inválido. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirItemExterno(string x)
        {
            string m = "";
            // Passes 0 as the second argument, like ConsistirItemNumero, but 0 instead of 1 as the
            // third, with 99999 as the last.
            if (Util.ConsistirNum(x, 0, 0, 99999) != "") m = "Item do pedido externo do item inválido. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirFormaEntrega(string x)
        {
            FormaEntrega u = new FormaEntrega();
            u.Id = x;
            // Looks up the delivery method by id. The returned message is replaced with this
            // method's own text.
            string msg = FormaEntregaDAL.Ler(u);
            if (msg != "")
            {
                msg = "Forma de entrega inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCFOP(string x)
        {
            CFOP cd = new CFOP();
            cd.Codigo = x;
            // Plain existence check for a CFOP code, without trimming. The four-argument overload
            // above adds the context checks.
            string msg = CFOPDAL.Ler(cd);
            if (msg != "")
            {
                msg = "CFOP inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCCT(string x)
        {
            CCT cd = new CCT();
            cd.Id = x;
            // Same lookup pattern for CCT, keyed by Id.
            string msg = CCTDAL.Ler(cd);
            if (msg != "")
            {
                msg = "CCT inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCodImposto(string x)
        {
            string m = "";
            // The value is trimmed before being compared with Imposto.Tipos. The message shows the
            // raw value.
            if (Util.ConsistirFaixa(x.Trim(), Modelo.Configuracao.Imposto.Tipos) != "") m = "Tipo de imposto inválido.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirVrImposto(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                m = "Valor do imposto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirVrBaseImposto(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                m = "Valor base do imposto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirAliquotaImposto(string x)
        {
            string m = "";
            // The rate and the base reduction percentage (next method) share the same arguments:
            // 2, 0 and 100.
            if (Util.ConsistirNum(x, 2, 0, 100) != "")
            {
                m = "Alíquota do imposto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPercRedBaseImposto(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 100) != "")
            {
                m = "Percentual de redução da base do imposto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPercAgregadoImposto(string perc, string imposto)
        {
            string m = "";
            // The exact code "ICMR" gets 0.0M and 500 as the last two arguments.
            if (imposto.Equals("ICMR"))
            {
                if (!Util.ConsistirNum(perc, 8, 0.0M, 500).Equals(""))
                {
                    m = "Percentual agregado do imposto inválido. " + imposto + " " + perc + Environment.NewLine;
                }
            }
            else
            {
                // Every other tax passes 0.0M and 0, so with these arguments only a zero
                // percentage is expected to pass.
                if (!Util.ConsistirNum(perc, 8, 0.0M, 0).Equals(""))
                {
                    m = "Percentual agregado do imposto inválido. " + imposto + " " + perc + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirFlagSomaNotaImposto(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, Modelo.Configuracao.Imposto.SomasNota) != "") m = "Flag soma nota imposto inválido.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirFlagSomaRedImposto(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, Modelo.Configuracao.Imposto.SomasReducaoValidas) != "") m = "Flag soma redução imposto inválido.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirFlagCredDebImposto(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, Modelo.Configuracao.Imposto.FlagsDebitoCreditoValidos) != "") m = "Flag crédito débito imposto inválido.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirRegraFiscalImposto(string x)
        {
            string m = "";
            // Accepted only when RegraFiscalDAL.Existe finds the rule.
            if (!RegraFiscalDAL.Existe(x))
            {
                m = "Regra fiscal inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPercAproveitamentoImposto(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0.0M, 100) != "")
            {
                m = "Percentual de aproveitamento do imposto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDuplicidadeImposto(List<MVImposto> impostos)
        {
            string m = "";
            // Compares every tax with every tax, itself included, so qtd is at least 1 and qtd > 1
            // means another entry has the same CodImposto. An empty list returns "".
            foreach (MVImposto i in impostos)
            {
                int qtd = 0;
                foreach (MVImposto i2 in impostos)
                {
                    if (i.CodImposto.Equals(i2.CodImposto)) qtd++;
                }
                if (qtd > 1)
                {
                    // The message is assigned, not appended, so any number of duplicates yields a
                    // single line.
                    m = "Imposto em duplicidade. " + Environment.NewLine;
                }
            }
            return m;

        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCST(string imposto, string fato, string cst)
        {
            // ICMR, ISS and II skip the CST lookup. Only "II" is trimmed before comparing; the
            // block below runs for all other taxes.
            if (imposto.Equals("ICMR") || imposto.Equals("ISS") || imposto.Trim().Equals("II")) return "";
            {
                string m = "";
                // The tax, fato and CST are all trimmed before the CSTDAL.Existe lookup.
                if (!CSTDAL.Existe(imposto.Trim(), fato.Trim(), cst.Trim()))
                {
                    m = "  CST " + cst + "de " + imposto + " de " + fato + " inválida. " + Environment.NewLine;
                }
                return m;
            }
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirOrigemFiscal(string x)
        {
            string m = "";
            // Delegates to ProdutoDAL.ConsistirOrigemFiscal and replaces any message it returns
            // with this method's own text.
            if (!ProdutoDAL.ConsistirOrigemFiscal(x).Equals("")) m = "Origem fiscal inválida. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPercRedBaseDest(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 4, 0, 100) != "") m = "Percentual de redução da base no destino inválido. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirParcelaParcela(string x)
        {
            string m = "";
            // Uses the two-argument overload of Util.ConsistirNum, with 0 and no other limits.
            if (Util.ConsistirNum(x, 0) != "") m = "Parcela inválida. " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTaxaParcela(string x)
        {
            string m = "";
            // Installment rate check. The list-level check ConsistirSomaTaxasParcela below also
            // requires the rates to sum to 100.
            if (Util.ConsistirNum(x, 4, 0.01M, 100) != "")
            {
                m = "Taxa da parcela inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirValorParcela(string x)
        {
            string m = "";
            // Installment value check, passing 0.01M and 9999999999 as the limits.
            if (Util.ConsistirNum(x, 2, 0.01M, 9999999999) != "")
            {
                m = "Valor da parcela inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDataVencimentoParcela(string x)
        {
            string m = "";
            // Date check through Util.ConsistirData, passing 7200 for both of its numeric
            // arguments.
            if (Util.ConsistirData(x, 7200, 7200) != "")
            {
                m = "Data de vencimento da parcela inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirSituacaoParcela(string x)
        {
            string m = "";
            // The installment situation must be one of Conta.Situacoes.
            if (Util.ConsistirFaixa(x, Conta.Situacoes) != "") m = "Situação da parcela inválida.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirEspecieParcela(string x)
        {
            string m = "";
            if (!EspecieDAL.Existe(x))
            {
                m = "Espécie inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirNaturezaParcela(string x)
        {
            string m = "";
            if (!NaturezaDAL.Existe(x))
            {
                m = "Natureza inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirCarteiraParcela(string x)
        {
            string m = "";
            // Accepted only when CarteiraDAL.Existe finds the code.
            if (!CarteiraDAL.Existe(x))
            {
                m = "Carteira inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTaxaPermanenciaParcela(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0.0M, 100) != "")
            {
                m = "Taxa da permanência inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDiasPermanenciaParcela(string x)
        {
            string m = "";
            // Shares the pattern of the neighbouring percentage checks but passes 10000 as the
            // last argument.
            if (Util.ConsistirNum(x, 2, 0.0M, 10000) != "")
            {
                m = "Dias de permanência inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTaxaAdministrativaParcela(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0.0M, 100) != "")
            {
                m = "Taxa administrativa inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDescontoIncondicionalParcela(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 99) != "")
            {
                m = "Desconto incondicional inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirVariacaoParcela(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 99999999) != "")
            {
                m = "Variação financeira inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirDuplicidadeParcela(List<Conta> parcelas)
        {
            string m = "";
            // Same all-pairs count as ConsistirDuplicidadeImposto, keyed on Parcela, producing at
            // most one message.
            foreach (Conta i in parcelas)
            {
                int qtd = 0;
                foreach (Conta i2 in parcelas)
                {
                    if (i.Parcela == i2.Parcela) qtd++;
                }
                if (qtd > 1)
                {
                    m = "Parcela em duplicidade. " + Environment.NewLine;
                }
            }
            return m;

        }

        //-----------------------------------------------------------------------------
        public static string ConsistirSomaTaxasParcela(List<Conta> parcelas)
        {
            string m = "";
            decimal tx = 0;
            // An empty list is accepted without a message.
            if (parcelas.Count > 0)
            {
                foreach (Conta p in parcelas)
                {
                    tx = tx + p.Taxa;
                }
                // The sum is rounded to a whole number before comparing, which tolerates small
                // decimal remainders. Example: 33.3 × 3 = 99.9 rounds to 100 and passes; 33 × 3 =
                // 99 fails with "99" in the message.
                tx = Math.Round(tx, 0, MidpointRounding.AwayFromZero);
                if (tx != 100)
                {
                    m = "Soma das taxas das parcelas diferente de 100%. " + tx.ToString() + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirSomaValoresParcela(List<Conta> parcelas, decimal total)
        {
            string m = "";
            decimal vlr = 0;
            // A total of zero or less skips the check entirely.
            if (total > 0)
            {
                foreach (Conta p in parcelas)
                {
                    // Each installment counts its Valor minus its VrVariacao. Example:
                    // installments 60 (variation 0) and 45 (variation 5) give 60 + 40 = 100.
                    vlr = vlr + p.Valor - p.VrVariacao;
                }
                // An exact decimal comparison with no rounding, so the 100 above matches a total
                // of 100 but not 100.01.
                if (vlr != total)
                {
                    m = "Soma das parcelas (" + vlr.ToString() + ") diferente de total do débito (" + total.ToString() + "). " + Environment.NewLine;
                }
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirIndicadorPresencial(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, MV.PresenciaisValidos) != "") m = "Indicador presencial inválido.  " + x + Environment.NewLine;
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirFrete(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                m = "Valor do frete inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPesoLiquido(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Peso líquido inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirPesoBruto(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 8, 0, 999999999) != "")
            {
                m = "Peso bruto inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTransportadora(string x)
        {
            Transportadora t = new Transportadora();
            t.Codigo = x.Trim();
            string msg = TransportadoraDAL.Ler(t);
            if (!msg.Equals(""))
            {
                msg = "Transportadora inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTransportadora(string x, SqlCommand command)
        {
            Transportadora t = new Transportadora();
            t.Codigo = x.Trim();
            // The same check as the one-argument overload, but the lookup goes through
            // TransportadoraDAL.Ler's overload that takes the caller's SqlCommand.
            string msg = TransportadoraDAL.Ler(t, command);
            if (!msg.Equals(""))
            {
                msg = "Transportadora inválida. " + x + Environment.NewLine;
            }
            return msg;
        }

        //-----------------------------------------------------------------------------
        public static string ConsistirTransportadoraNome(string x)
        {
            string m = "";
            // Only the name format is checked here, with ConsistirAlfaBranco and 40; the
            // transporter code is checked by ConsistirTransportadora.
            if (Util.ConsistirAlfaBranco(x, 40) != "")
            {
                m = "Nome da transportadora inválido. " + x + Environment.NewLine;
            }
            return m;
        }
    }
}
