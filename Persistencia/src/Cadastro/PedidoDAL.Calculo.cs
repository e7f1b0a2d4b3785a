/*
 * Checks carrier fields and order log entries, recalculates an order's quantities, discounts,
 * weights, taxes and totals, and applies a fiscal note's quantities back to the orders it
 * references. Each Consistir method returns "" when its value passes and otherwise a one-line
 * message ending in a newline, so results can be joined, as ConsistirApontamento does. Calculo
 * makes three passes over pedido.Itens: it sums base values and bonuses, then spreads discounts,
 * then computes weights and taxes through RegraImpostoDAL.Integrar, and finally folds taxes,
 * deductions and expenses into pedido.Valor. Totalizacao re-sums stored item values without
 * recalculating them. Atualizar runs every query through the caller's SqlCommand, reading with
 * Ler, saving with Editar and logging with GravarApontamentos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Base;
using Persistencia.Configuracao;

namespace Persistencia.Cadastro
{
    public partial class PedidoDAL : PersistenciaBase<Pedido>
    {
        #region Consistencias

        /// <summary>
        /// Returns "" when Util.ConsistirAlfaBranco accepts the plate with 12 as its length
        /// argument; otherwise returns a message that quotes the rejected value.
        /// </summary>
        public static string ConsistirTransportadoraPlaca(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 12) != "")
            {
                m = "Placa da transportadora inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        /// <summary>
        /// Same pattern as the plate check, with 40 as the length argument.
        /// </summary>
        public static string ConsistirTransportadoraEndereco(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 40) != "")
            {
                m = "Endereço da transportadora inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static string ConsistirTransportadoraMunicipio(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 40) != "")
            {
                m = "Município da transportadora inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        /// <summary>
        /// Uses the text returned by EstadoDAL.Ler as the failure signal. Any non-empty result is
        /// replaced by a carrier-specific message, so the lookup's own wording never reaches the
        /// caller.
        /// </summary>
        public static string ConsistirTransportadoraEstado(string x)
        {
            Estado e = new Estado();
            e.Sigla = x;
            string m = EstadoDAL.Ler(e);
            if (!m.Equals(""))
            {
                m = "Estado da transportadora inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        /// <summary>
        /// Util.ConsistirFaixa checks the value against Transportadora.ViasTransporteValidas. A
        /// non-empty result means the value was not accepted.
        /// </summary>
        public static string ConsistirTransportadoraVia(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, Transportadora.ViasTransporteValidas) != "")
                m = "Via de transporte inválida.  " + x + Environment.NewLine;
            return m;
        }

        public static string ConsistirTransportadoraTipo(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, Transportadora.TiposFreteValidos) != "")
                m = "Tipo da transportadora inválido.  " + x + Environment.NewLine;
            return m;
        }

        /// <summary>
        /// Only the 14 length argument is passed to ConsistirAlfaBranco. No check-digit test is
        /// made here.
        /// </summary>
        public static string ConsistirTransportadoraCNPJ(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 14) != "")
            {
                m = "CNPJ da transportadora inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static string ConsistirTransportadoraInscricao(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 14) != "")
            {
                m = "Inscrição da transportadora inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        /// <summary>
        /// Concatenates the message from every field check instead of stopping at the first
        /// failure. The result lists each bad field on its own line, and "" means all listed checks
        /// passed.
        /// </summary>
        public static string ConsistirApontamento(PedidoApontamento apontamento)
        {
            string m = "";
            m += ConsistirApontamentoSeqPedido(apontamento.NumeroPedido);
            // The numeric and date fields are turned into strings because the validators take
            // text.
            m += ConsistirApontamentoNumero(apontamento.Numero.ToString());
            m += ConsistirApontamentoData(apontamento.Data.ToString());
            m += ConsistirApontamentoResponsavel(apontamento.CodResponsavel);
            m += ConsistirApontamentoTipo(apontamento.Tipo);
            m += ConsistirApontamentoEvento(apontamento.Evento);
            m += ConsistirApontamentoPosicao(apontamento.Posicao);
            m += ConsistirApontamentoGasto(apontamento.Gasto.ToString());
            m += ConsistirApontamentoObservacao(apontamento.Observacao);
            return m;
        }

        public static string ConsistirApontamentoSeqPedido(int x)
        {
            string m = "";
            // The order number is valid only if an order with that id already exists.
            if (!Existe(x))
            {
                m = "Número do pedido inválido. " + x.ToString() + Environment.NewLine;
            }
            return m;
        }

        public static string ConsistirApontamentoNumero(string x)
        {
            string m = "";
            if (Util.ConsistirNum(x, 0, 0, 99999999) != "")
                m = "Numero da apontamento inválido.  " + x + Environment.NewLine;
            return m;
        }

        public static string ConsistirApontamentoData(string x)
        {
            string m = "";
            if (Util.ConsistirData(x, 72000, 72000) != "")
            {
                m = "Data da apontamento inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        /// <summary>
        /// Same lookup-as-validation pattern as the carrier state check, here against
        /// UsuarioDAL.Ler using the user code.
        /// </summary>
        public static string ConsistirApontamentoResponsavel(string x)
        {
            Usuario u = new Usuario();
            u.Codigo = x;
            string m = UsuarioDAL.Ler(u);
            if (!m.Equals(""))
            {
                m = "Usuário responsável da apontamento inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static string ConsistirApontamentoTipo(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, PedidoApontamento.Tipos) != "")
                m = "Tipo de pedido no apontamento inválido.  " + x + Environment.NewLine;
            return m;
        }

        public static string ConsistirApontamentoStatus(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, PedidoApontamento.Statuss) != "")
                m = "Status de pedido no apontamento inválido.  " + x + Environment.NewLine;
            return m;
        }

        public static string ConsistirApontamentoEvento(string x)
        {
            string m = "";
            if (Util.ConsistirFaixa(x, PedidoApontamento.Eventos) != "")
                m = "Evento de apontamento inválido.  " + x + Environment.NewLine;
            return m;
        }

        /// <summary>
        /// Valid only when PedidoPosicaoDAL.Existe finds the position code.
        /// </summary>
        public static string ConsistirApontamentoPosicao(string x)
        {
            string m = "";
            if (!PedidoPosicaoDAL.Existe(x))
            {
                m = "Posição de apontamento inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static string ConsistirApontamentoGasto(string x)
        {
            string m = "";
            // Uses the same ConsistirNum helper as the record number, but with 2 as the second
            // argument and a larger upper bound.
            if (Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                m = "Gasto da apontamento inválido. " + x + Environment.NewLine;
            }
            return m;
        }

        public static string ConsistirApontamentoObservacao(string x)
        {
            string m = "";
            if (Util.ConsistirAlfaBranco(x, 1800) != "")
            {
                m = "Observação de apontamento inválida. " + x + Environment.NewLine;
            }
            return m;
        }

        #endregion Consistencias

        #region Calculo

        /// <summary>
        /// Runs the full Calculo, then removes the general discount from each item's own discount
        /// fields. Item Desconto and Valor still reflect the full discount afterwards. Only the
        /// inputs DescontoPartePerc and DescontoParteValor lose the general share.
        /// </summary>
        public static string CalculoParcial(Pedido pedido)
        {
            string m = "";
            m = Calculo(pedido);

            for (int i = 0; i < pedido.Itens.Count; i++)
            {
                PedidoItem item = pedido.Itens[i];
                // Calculo adds DescontoGeralPerc to each live item and stores that item's slice of
                // the general discount value in DescontoParteValorGeral. Subtracting both brings
                // these two fields back to what they held before the call.
                item.DescontoPartePerc -= pedido.DescontoGeralPerc;
                item.DescontoParteValor -= item.DescontoParteValorGeral;
            }

            return m;
        }

        /// <summary>
        /// Recomputes every order and item total from VrUnit, the quantities, the discounts and the
        /// tax rules. Fully cancelled items (QCancelada &gt;= QPedida) lose their taxes and add
        /// nothing to any total. Returns "" on success; any exception is rethrown as a new
        /// Exception that carries only the original message.
        /// </summary>
        public static string Calculo(Pedido pedido)
        {
            try
            {

                string m = "";

                decimal peso = 0;
                decimal pesoBruto = 0;
                decimal volume = 0;
                decimal vrServico = 0;
                decimal vrMercadoria = 0;
                decimal desconto = 0;

                // bon collects the entry Valor of items whose CFOP is marked as a bonus. It is
                // subtracted from the order total at the end.
                decimal bon = 0;
                // Remaining general discount still to be spread. It shrinks by each item's share
                // in the second pass.
                decimal descontoGeral = pedido.DescontoGeralValor;

                decimal vrValor = 0;
                decimal vrDesconto = 0;
                // soma is the remaining base value of live items, used as the denominator when
                // spreading the general discount.
                decimal soma = 0;
                // Sum of item value times item quality. It is divided by total at the end to give
                // a weighted order quality.
                decimal qualidade = 0;
                decimal total = 0;

                // II is cleared only here and Simples only at the second reset below. Both resets
                // must run before the per-tax sums begin.
                pedido.IPI = 0;
                pedido.ICMS = 0;
                pedido.ICMR = 0;
                pedido.PIS = 0;
                pedido.COFINS = 0;
                pedido.II = 0;
                pedido.ISS = 0;

                {
                    int i = 0;
                    // First pass: gathers the bonus total and the base sum that the discount split
                    // in the second pass needs.
                    while (i < pedido.Itens.Count)
                    {
                        PedidoItem item = pedido.Itens[i];

                        if (item.QCancelada >= item.QPedida)
                        {
                            item.Impostos.Clear();
                            pedido.Itens[i].Impostos.Clear();
                        }
                        else
                        {
                            // Uses Valor as it stands on entry, before this call recomputes it.
                            if (item.CFOP.Bonificacao == "S") bon += item.Valor;

                            item.Valor = Util.Truncar(item.Valor, 2);
                            // Base value is the unit price times the live quantity, truncated to
                            // cents. Example: 1.239 × 3 = 3.717 becomes 3.71.
                            soma += Util.Truncar(item.VrUnit * (item.QPedida - item.QCancelada), 2);
                        }
                        i++;
                    }
                }

                {
                    int i = 0;
                    // Second pass: undoes any earlier price neutralization, recomputes quantities
                    // and value, and applies the item and general discounts.
                    while (i < pedido.Itens.Count)
                    {
                        PedidoItem item = pedido.Itens[i];
                        decimal valorOrigem = 0;
                        int j;

                        if (item.QCancelada >= item.QPedida)
                        {
                            item.Impostos.Clear();
                            pedido.Itens[i].Impostos.Clear();
                        }
                        else
                        {
                            // A non-zero VrNeutralizado means an earlier Calculo lowered this
                            // price under PrecoNeutralizado. The "+" taxes still on the item are
                            // added back, and VrUnit is scaled by the same ratio. Example: Valor
                            // 90, taxes 10, VrUnit 9 gives vrValor 100, VrUnit 10 and Valor 100.
                            if (item.VrNeutralizado != 0)
                            {
                                valorOrigem = 0;
                                for (j = 0; j < item.Impostos.Count; j++)
                                {
                                    if (item.Impostos[j].FlagSomaNota == "+")
                                    {
                                        valorOrigem += item.Impostos[j].Valor;
                                    }
                                }

                                vrValor = item.Valor + valorOrigem;

                                // Guards the division. With Valor 0 the price is left unchanged,
                                // but VrNeutralizado is still reset.
                                if (item.Valor != 0)
                                {
                                    item.VrUnit = (vrValor / item.Valor) * item.VrUnit;
                                    item.Valor = Util.Arredondar(vrValor, 2);
                                    item.VrUnit = Util.Truncar(item.VrUnit, 8);
                                }

                                item.VrNeutralizado = 0;
                            }

                            // QReal is the live quantity times Proporcao, rounded to
                            // Produto.Multiplo decimal places. Decimal.Round uses banker's
                            // rounding, so 2.5 at 0 places gives 2.
                            item.QReal = Decimal.Round((item.QPedida - item.QCancelada) * item.Proporcao, (int)item.Produto.Multiplo);

                            // Quantities still to deliver and to invoice are clamped at zero when
                            // shipments or invoices exceed the live quantity.
                            item.QAEntregar = item.QPedida - item.QCancelada - item.QExpedida;
                            if (item.QAEntregar < 0)
                            {
                                item.QAEntregar = 0;
                            }

                            item.QAFaturar = item.QPedida - item.QCancelada - item.QFaturada;
                            if (item.QAFaturar < 0)
                            {
                                item.QAFaturar = 0;
                            }

                            // Valor is rebuilt from VrUnit before any discount. ImpostoPresumido
                            // is taken from this gross value.
                            item.Valor = Util.Truncar(item.VrUnit * (item.QPedida - item.QCancelada), 2);
                            item.ImpostoPresumido = item.Valor * item.Produto.NCM.AliquotaImpostoNac;

                            item.DescontoPartePerc += pedido.DescontoGeralPerc;

                            vrDesconto = 0;

                            // Each item gets (remaining discount / remaining base) × its value.
                            // Both remainders shrink after each item, so the last live item takes
                            // whatever is left and absorbs the rounding. Example: 10 over three
                            // items of 10 gives 3.33, then 6.67/20×10 = 3.335, which rounds to
                            // 3.34, then 3.33, for a total of 10.00. If soma is 0, no general
                            // discount is applied.
                            if (soma != 0)
                            {
                                vrDesconto = descontoGeral / soma * item.Valor;
                            }

                            vrDesconto = Decimal.Round(vrDesconto, 2);

                            item.DescontoParteValor += vrDesconto;
                            item.DescontoParteValorGeral = vrDesconto;

                            // Removes this item's base from soma using the same expression as the
                            // first pass.
                            soma -= Util.Truncar(item.VrUnit * (item.QPedida - item.QCancelada), 2);
                            // Quality is weighted by the gross item value, before the discount is
                            // subtracted.
                            qualidade += item.Valor * item.Qualidade;
                            descontoGeral -= vrDesconto;

                            // Item discount = fixed value + percentage of the gross value,
                            // truncated to cents. Example: fixed 5, Valor 200, 2.5% gives 10.00.
                            // Valor 33.33 at 10% gives 3.333, which becomes 3.33.
                            item.Desconto = item.DescontoParteValor + item.Valor * item.DescontoPartePerc / 100;
                            item.Desconto = Decimal.Truncate(item.Desconto * 100) / 100;

                            item.Valor -= item.Desconto;
                            if (item.Valor < 0) item.Valor = 0; //no caso de pedidos inteiramente com desconto

                            // Natureza "S" counts as service. Any other value counts as
                            // merchandise. Both use the value net of discount.
                            if (item.Produto.Natureza == "S") vrServico += item.Valor;
                            else vrMercadoria += item.Valor;

                            // Adds the full item discount even when it exceeded the value and
                            // Valor was clamped to 0.
                            desconto += item.Desconto;
                        }
                        i++;
                    }
                }

                // Clears the order tax totals again, now including Simples, before the per-item
                // tax sums below.
                pedido.IPI = pedido.ICMS
               = pedido.ICMR = pedido.ISS = pedido.PIS
               = pedido.COFINS = pedido.Simples = 0;

                // Third pass: computes weights, attaches taxes, applies neutralization and sums
                // taxes into the order.
                foreach (PedidoItem item in pedido.Itens)
                {
                    if (item.QCancelada >= item.QPedida)
                    {
                        item.Impostos.Clear();
                    }
                    else
                    {
                        // Weights use QPedida times Proporcao times the product's unit weight or
                        // volume.
                        item.PesoLiquido = item.QPedida * item.Proporcao * item.Produto.Peso;
                        item.PesoBruto = item.QPedida * item.Proporcao * item.Produto.PesoBruto;
                        item.Volume = item.QPedida * item.Proporcao * item.Produto.Volume;

                        peso += item.PesoLiquido;
                        pesoBruto += item.PesoBruto;
                        volume += item.Volume;

                        //verificar se existe regra manual definida. Se sim, nao altera

                        bool ach = false;
                        foreach (MVImposto imp in item.Impostos)
                        {
                            if (imp.CodRegra == "MANUAL")
                            {
                                ach = true;
                            }
                        }

                        // Se nao definiu manual - fluxo normal do sistema
                        if (!ach)
                        {
                            /* inserindo impostos do item */
                            RegraImpostoDAL.Integrar(pedido, item);
                        }

                        // Neutralization applies only when the global rule is "S" and the order's
                        // Fato is "SAI". It lowers the price so that price plus "+" taxes stays
                        // near the old price.
                        if (RegraNegocio.PrecoNeutralizado == "S")
                        {
                            if (pedido.Fato == "SAI")
                            {
                                decimal valorIpi = 0;
                                // Sums every tax flagged "+", whatever its code.
                                foreach (MVImposto imp in item.Impostos)
                                {
                                    if (imp.FlagSomaNota == "+")
                                    {
                                        valorIpi += imp.Valor;
                                    }
                                }

                                decimal fatorAumento = 0;
                                if (item.Valor + valorIpi != 0)
                                {
                                    // Example: Valor 100 with 10 of "+" taxes gives fatorAumento
                                    // 100 × (1 − 100/110) ≈ 9.0909. The neutralized value is then
                                    // 100 − 9.0909 ≈ 90.909, which equals Valor² / (Valor +
                                    // taxes).
                                    fatorAumento = 100 * (1 - (item.Valor / (item.Valor + valorIpi)));
                                }

                                decimal neutralizado = item.Valor - (item.Valor * fatorAumento / 100);

                                // VrUnit is rescaled by neutralized/Valor only when Valor × VrUnit
                                // is non-zero, which keeps the division away from zero.
                                if (item.Valor * item.VrUnit != 0)
                                {
                                    item.VrUnit = (neutralizado / item.Valor) * item.VrUnit;
                                }

                                item.Valor = neutralizado;

                                // redistribuindo os custos nos impostos
                                RegraImpostoDAL.Integrar(pedido, item);

                                // Arredondando
                                item.VrUnit = decimal.Round(item.VrUnit, 8);
                                // Rounded only after Integrar has redistributed taxes on the
                                // lowered value.
                                item.Valor = decimal.Round(item.Valor, 2);

                                // Stores the "+" taxes from before the reduction. The next Calculo
                                // sees this non-zero value and restores the price in the second
                                // pass.
                                item.VrNeutralizado = valorIpi;
                            }
                        }

                        // Adds "+" taxes to the matching order total by code and subtracts "-"
                        // taxes. Codes are compared after Trim. Codes other than the eight listed
                        // change no order tax total.
                        foreach (MVImposto imposto1 in item.Impostos)
                        {
                            // Reset on every run so VrDesoneracao only holds the value computed by
                            // this call.
                            imposto1.VrDesoneracao = 0;

                            if (imposto1.FlagSomaNota == "+")
                            {
                                if (imposto1.CodImposto.Trim().ToUpper() == "IPI")
                                    pedido.IPI += imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "ICMS")
                                    pedido.ICMS += imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "ICMR")
                                    pedido.ICMR += imposto1.Valor;
                                if (imposto1.CodImposto.Trim() == "PIS")
                                    pedido.PIS += imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "COFINS")
                                    pedido.COFINS += imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "II")
                                    pedido.II += imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "ISS")
                                    pedido.ISS += imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "SIMPLES")
                                    pedido.Simples += imposto1.Valor;
                            }

                            if (imposto1.FlagSomaNota == "-")
                            {
                                if (imposto1.CodImposto.Trim().ToUpper() == "IPI")
                                    pedido.IPI -= imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "ICMS")
                                    pedido.ICMS -= imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "ICMR")
                                    pedido.ICMR -= imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "PIS")
                                    pedido.PIS -= imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "COFINS")
                                    pedido.COFINS -= imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "II")
                                    pedido.II -= imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "ISS")
                                    pedido.ISS -= imposto1.Valor;
                                if (imposto1.CodImposto.Trim().ToUpper() == "SIMPLES")
                                    pedido.Simples -= imposto1.Valor;

                                // A deducting tax records its value as negative. Example: an ICMS
                                // of 12 flagged "-" lowers pedido.ICMS by 12 and sets
                                // VrDesoneracao to −12.
                                imposto1.VrDesoneracao -= imposto1.Valor;
                            }

                            // FlagSomaRed moves VrRedImposto straight into total, separately from
                            // the FlagSomaNota handling above.
                            if (imposto1.FlagSomaRed == "+")
                                total += imposto1.VrRedImposto;
                            if (imposto1.FlagSomaRed == "-")
                                total -= imposto1.VrRedImposto;
                        }

                        // VrUnitCalc is the net unit price after discount and neutralization.
                        // Example: Valor 10 over 3 units gives 3.333, which becomes 3.33.
                        item.Valor = Util.Truncar(item.Valor, 2);
                        decimal vrUnitCalc = 0;

                        if (item.QPedida - item.QCancelada > 0)
                        {
                            vrUnitCalc = item.Valor / (item.QPedida - item.QCancelada);
                        }

                        item.VrUnitCalc = Util.Truncar(vrUnitCalc, 2);

                        total += item.Valor;
                    }
                }

                // Order tax totals are already net of "-" taxes, so adding them here gives the net
                // tax effect.
                total += pedido.IPI + pedido.ICMS + pedido.ICMR + pedido.ISS + pedido.PIS + pedido.COFINS + pedido.II + pedido.Simples;

                pedido.VrDeducoes = 0;

                // Deductions are summed into VrDeducoes and subtracted from total.
                foreach (MVDeducao rot in pedido.Deducoes)
                {
                    pedido.VrDeducoes += rot.Valor;
                }

                total -= pedido.VrDeducoes;

                pedido.VrDespesaDentro = 0;
                pedido.VrDespesaFora = 0;

                // Only expenses flagged "D" are added to total. Every other flag goes to
                // VrDespesaFora, which is not added.
                foreach (MVDespesa rot in pedido.Despesas)
                {
                    if (rot.FlagDentroFora == "D") pedido.VrDespesaDentro += rot.Valor;
                    if (rot.FlagDentroFora != "D") pedido.VrDespesaFora += rot.Valor;
                }

                total += pedido.VrDespesaDentro;
                total -= bon;

                // Decimal.Truncate cuts toward zero, so money totals drop their fractions of a
                // cent instead of rounding. PesoLiquido keeps 4 places.
                pedido.Valor = Decimal.Truncate(100 * total) / 100;
                pedido.VrMercadoria = Decimal.Truncate(100 * vrMercadoria) / 100;
                pedido.Desconto = Decimal.Truncate(100 * desconto) / 100;
                pedido.VrServico = Decimal.Truncate(100 * vrServico) / 100;
                pedido.PesoLiquido = Decimal.Truncate(10000 * peso) / 10000;
                pedido.PesoBruto = Util.Truncar(pesoBruto, 4);
                pedido.Volume = Util.Truncar(volume, 4);

                // Weighted quality, rounded through the "N2" format and parsed back in the current
                // culture. Example: qualidade 950 over total 1000 gives 0.95. When total is 0, the
                // previous Qualidade is kept.
                if (total != 0)
                    pedido.Qualidade = decimal.Parse((qualidade / total).ToString("N2"));

                return m;
            }
            catch (Exception ex)
            {
                // The new exception keeps only the original message. The original exception is not
                // attached as an inner exception.
                throw new Exception("PedidoDAL - Falha no cálculo - " + ex.Message);
            }
        }

        #endregion Calculo

        #region Totalizacao

        /// <summary>
        /// Rebuilds order weight, value and tax totals from the item Valor and taxes already
        /// stored, without recalculating prices, discounts or tax rules. pedido.Valor, Desconto,
        /// deductions, expenses and QAFaturar are not touched. Returns "" on success, and failures
        /// are rethrown with only the message.
        /// </summary>
        public static string Totalizacao(Pedido pedido)
        {
            try
            {
                string m = "";

                pedido.PesoLiquido = 0;
                pedido.PesoBruto = 0;
                pedido.Volume = 0;

                pedido.VrServico = 0;
                pedido.VrMercadoria = 0;

                pedido.IPI = pedido.ICMS
                    = pedido.ICMR = pedido.ISS = pedido.PIS
                    = pedido.COFINS = pedido.Simples = 0;

                pedido.IPI = 0;
                pedido.ICMS = 0;
                pedido.ICMR = 0;
                pedido.PIS = 0;
                pedido.COFINS = 0;
                pedido.II = 0;
                pedido.ISS = 0;

                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    PedidoItem item = pedido.Itens[i];

                    // Adds item.Valor as stored. After Calculo this is the value net of discount.
                    if (item.Produto.Natureza == "S") pedido.VrServico += item.Valor;
                    else pedido.VrMercadoria += item.Valor;

                    item.QAEntregar = item.QPedida - item.QCancelada - item.QExpedida;
                    if (item.QAEntregar < 0) item.QAEntregar = 0;

                    decimal vrUnitCalc = 0;
                    if (item.QPedida - item.QCancelada > 0)
                        vrUnitCalc = item.Valor / (item.QPedida - item.QCancelada);
                    item.VrUnitCalc = Util.Truncar(vrUnitCalc, 2);

                    // Here weights use the live quantity, QPedida minus QCancelada, times
                    // Proporcao and the product's unit measure.
                    item.PesoLiquido = (item.QPedida - item.QCancelada) * item.Proporcao * item.Produto.Peso;
                    item.PesoBruto = (item.QPedida - item.QCancelada) * item.Proporcao * item.Produto.PesoBruto;
                    item.Volume = (item.QPedida - item.QCancelada) * item.Proporcao * item.Produto.Volume;

                    pedido.PesoLiquido += item.PesoLiquido;
                    pedido.PesoBruto += item.PesoBruto;
                    pedido.Volume += item.Volume;

                    // Uses the same flag and code rules as Calculo but leaves VrDesoneracao and
                    // FlagSomaRed alone.
                    foreach (MVImposto imp in item.Impostos)
                    {
                        if (imp.FlagSomaNota == "+")
                        {
                            if (imp.CodImposto.Trim().ToUpper() == "IPI")
                                pedido.IPI += imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "ICMS")
                                pedido.ICMS += imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "ICMR")
                                pedido.ICMR += imp.Valor;
                            if (imp.CodImposto.Trim() == "PIS")
                                pedido.PIS += imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "COFINS")
                                pedido.COFINS += imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "II")
                                pedido.II += imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "ISS")
                                pedido.ISS += imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "SIMPLES")
                                pedido.Simples += imp.Valor;
                        }

                        if (imp.FlagSomaNota == "-")
                        {
                            if (imp.CodImposto.Trim().ToUpper() == "IPI")
                                pedido.IPI -= imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "ICMS")
                                pedido.ICMS -= imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "ICMR")
                                pedido.ICMR -= imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "PIS")
                                pedido.PIS -= imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "COFINS")
                                pedido.COFINS -= imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "II")
                                pedido.II -= imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "ISS")
                                pedido.ISS -= imp.Valor;
                            if (imp.CodImposto.Trim().ToUpper() == "SIMPLES")
                                pedido.Simples -= imp.Valor;
                        }
                    }
                }

                return m;
            }
            catch (Exception ex)
            {
                throw new Exception("PedidoDAL - Falha na totalização. - " + ex.Message);
            }
        }

        #endregion Totalizacao

        /// <summary>
        /// Applies a fiscal note's item quantities to the orders those items came from. It reloads
        /// each order, adjusts expedited and invoiced quantities and statuses, saves it, and logs
        /// an "FT" entry. All work runs on the caller's command, so it shares that command's
        /// connection and any transaction the caller set on it.
        /// </summary>
        public static string Atualizar(MV nota, SqlCommand command)
        {
            string m = "";

            // Notes with Fato "ETF" change no order.
            if (nota.Fato == "ETF")
                return "";

            // Distinct order ids in the order they are first met.
            IList<int> ped = new List<int>();

            {
                // Declared outside the loop. If the lookup returns no row, the previous item's
                // order id is kept, and it is 0 before any match.
                int seqOutro = 0;

                foreach (MVItem item in nota.Itens)
                {
                    // Note items not linked to an order item are skipped.
                    if (item.SeqPedidoItem == 0) continue;

                    m = "";

                    try
                    {
                        string procuraPedido = @"select top 1 
      PedidosItens.Pedido 
 from PedidosItens 
where PedidosItens.Seq = @SeqItem ";

                        // Replaces the command text and parameters on every item, so any earlier
                        // state of the caller's command is overwritten.
                        command.CommandText = procuraPedido;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@SeqItem", item.SeqPedidoItem));

                        // The reader is disposed before the command is reused. A connection
                        // without MARS cannot run another command while a reader is open.
                        using (SqlDataReader registro = command.ExecuteReader())
                        {
                            while (registro.Read())
                            {
                                seqOutro = int.Parse(registro["Pedido"].ToString());
                            }
                        }

                        //checando repeticao
                        bool achou = false;

                        // Linear duplicate check, so each order is processed once even when
                        // several note lines point to it.
                        foreach (int i in ped)
                        {
                            if (seqOutro.Equals(i)) achou = true;
                        }

                        if (!achou)
                        {
                            ped.Add(seqOutro);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PedidoDAL - Falha na atualização de item de pedido. \n" + ex.Message); ;
                    }
                }
            }

            try
            {
                foreach (int i in ped)
                {

                    // Ler fills the order by Id. A non-empty message skips that order without any
                    // error being raised.
                    Pedido novoPedido = new Pedido(); novoPedido.Id = i;

                    m = Ler(novoPedido, command);

                    if (!m.Equals("")) { continue; }

                    //atualizando as quantidades expedidas e faturadas
                    foreach (PedidoItem it in novoPedido.Itens)
                    {
                        // FecharPedidoAtendido "S" closes every item of the order at its full live
                        // quantity, even items that have no line on this note.
                        if (nota.FecharPedidoAtendido.Equals("S"))
                        {
                            it.QExpedida = it.QPedida - it.QCancelada;
                            it.QFaturada = it.QPedida - it.QCancelada;
                            it.Status = "F";
                        }
                        else
                        {
                            // Every note line whose SeqPedidoItem matches the order item adds its
                            // quantity, so several lines for one item add up.
                            foreach (MVItem mi in nota.Itens)
                            {
                                if (!mi.SeqPedidoItem.Equals(it.Seq)) continue;

                                //faz a equalizacao das unidades de medida
                                if (it.Proporcao == 0)
                                {
                                    // Takes the note line's proportion when the order item has
                                    // none, and falls back to 1. This keeps the division below
                                    // away from zero.
                                    it.Proporcao = mi.Proporcao;
                                    if (it.Proporcao == 0)
                                    {
                                        it.Proporcao = 1;
                                    }
                                }

                                // Converts the note quantity into order units. Example: 24 units
                                // at proportion 1 against an order proportion of 12 gives 2.
                                decimal q = (mi.Quantidade * mi.Proporcao / it.Proporcao);

                                // A note whose Fato differs from the order's counts as a return
                                // and is negated. Excluding or cancelling negates again, so
                                // undoing a return adds the quantity back.
                                if (!novoPedido.Fato.Equals(nota.Fato))
                                {
                                    q *= -1;
                                }

                                if (nota.Crud.Equals("EXCL") || nota.Crud.Equals("CANC"))
                                {
                                    q *= -1;
                                }

                                // TipoNota "N" moves both quantities, "S" only invoiced and "R"
                                // only expedited. Other types change no quantity, though the
                                // status is still recomputed.
                                if (nota.TipoNota.Equals("N"))
                                {
                                    it.QExpedida += q;
                                    it.QFaturada += q;
                                }
                                if (nota.TipoNota.Equals("S"))
                                {
                                    it.QFaturada += q;
                                }
                                if (nota.TipoNota.Equals("R"))
                                {
                                    it.QExpedida += q;
                                }

                                if (it.QExpedida < 0) it.QExpedida = 0;
                                if (it.QFaturada < 0) it.QFaturada = 0;

                                decimal percExpedido = 0, percFaturado = 0;

                                // Percentages count cancelled quantity as done and are truncated
                                // to whole numbers. An item closes only at 100 for both. Example:
                                // ordered 10, invoiced 9.99 gives 99.9, which truncates to 99, so
                                // the item stays open.
                                if (it.QPedida != 0)
                                {
                                    percFaturado = Decimal.Truncate((it.QFaturada + it.QCancelada) / it.QPedida * 100);
                                    percExpedido = Decimal.Truncate((it.QExpedida + it.QCancelada) / it.QPedida * 100);
                                }

                                // Reset for each matching note line, so the item's status comes
                                // from the last line that matched.
                                it.Status = "A";
                                if (percExpedido > 99 && percFaturado > 99)
                                {
                                    // Sets cancelled to exactly what was not invoiced. Example:
                                    // ordered 10, invoiced 9, cancelled 3 gives cancelled 1.
                                    if (it.QFaturada < it.QPedida)
                                    {
                                        it.QCancelada = it.QPedida - it.QFaturada;
                                    }

                                    it.Status = "F";
                                }

                            }
                        }
                    }

                    // Only items with status "A" keep the order open. Any other status, or an
                    // empty item list, closes it.
                    decimal qtdAberto = 0;

                    novoPedido.Status = "A";
                    foreach (PedidoItem it in novoPedido.Itens)
                    {
                        if (it.Status.Equals("A")) qtdAberto++;
                    }
                    if (qtdAberto == 0)
                    {
                        novoPedido.Status = "F";
                    }

                    // Crud "ATUA" is set before Editar saves the order and its items on the same
                    // command.
                    novoPedido.Crud = "ATUA";
                    m = Editar(novoPedido, command);

                    // The log entry takes the note's user, the local current time, event "FT",
                    // position Generico.PosicaoPedido and zero cost.
                    PedidoApontamento pedidoApontamento = new PedidoApontamento();
                    pedidoApontamento.NumeroPedido = novoPedido.Id;
                    pedidoApontamento.Data = DateTime.Now;
                    pedidoApontamento.CodResponsavel = nota.CodUsuario;
                    pedidoApontamento.Tipo = novoPedido.TipoPedido;
                    pedidoApontamento.Status = novoPedido.Status;
                    pedidoApontamento.Evento = "FT";
                    pedidoApontamento.Posicao = Generico.PosicaoPedido;
                    pedidoApontamento.Gasto = 0;
                    // INCL notes are logged as invoicing, or as a return when Fato differs from
                    // the order's. Every other Crud is logged as exclusion or cancellation.
                    if (nota.Crud.Equals("INCL"))
                    {
                        pedidoApontamento.Observacao = "Faturamento. Nota " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString();
                        if (!nota.Fato.Equals(novoPedido.Fato))
                        {
                            pedidoApontamento.Observacao = "Devolução. Nota " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString();
                        }
                    }
                    else
                    {
                        pedidoApontamento.Observacao = "Exclusão / Cancelamento da nota " + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString();
                    }
                    m = GravarApontamentos(pedidoApontamento, command);
                }
            }
            catch (Exception ex) 
            {
                throw new Exception("PedidoDAL - Falha na atualização de pedido. \n" + ex.Message); ;
            }

            // Returns the message from the last step run. That is "" when no order was touched,
            // Ler's message if the last order was skipped, and otherwise the last
            // GravarApontamentos result.
            return m;
        }
    }
}
