/*
 * Checks the fields of a movement record (MV) and reports what is wrong: its lots, installments,
 * service data and carrier data, plus two entry points into a shared calculation. Every Consistir
 * method returns an empty string when the value passes and a message ending in a newline when it
 * fails, so callers can join several results and test the total for emptiness. Format and range
 * checks go to Modelo._Util.Util helpers, where any non-empty reply counts as failure. Existence
 * checks go to the DAL classes' Existe or Ler. Lot checks look up each lot through ProdutoLoteDAL
 * and compare requested quantities with the stored balance and the released quantity.
 */
using Microsoft.Data.SqlClient;
using Microsoft.VisualBasic;
using Modelo.Cadastro;
using Modelo.Financeiro;
using System;
using System.Collections.Generic;



namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        #region Metodos de Consistencia
        /// <summary>
        /// Checks one lot of one product against its stored record; callers supply the quantity
        /// through mvLote and the identifying codes separately.
        /// </summary>
        public static string ConsistirLoteSaldo(string codProduto, string codLote, Modelo.Cadastro.MVLote mvLote)
        {
            string erro = "";

            // The code "AUTOMATICO" skips the lookup entirely, so an automatic lot always passes
            // here whatever its quantity.
            if (!codLote.Equals("AUTOMATICO"))
            {
                Modelo.Cadastro.ProdutoLote opLp = new Modelo.Cadastro.ProdutoLote();
                opLp.CodProduto = codProduto;
                opLp.CodLote = codLote;

                // Ler returns an empty string when the lot is found; a non-empty reply is passed
                // back as the error and the balance comparisons are skipped.
                erro = ProdutoLoteDAL.Ler(opLp);

                //Lote consistido
                if (erro.Equals(""))
                {
                    // The comparisons read Saldo and QDisponivel from opLp after the lookup, so
                    // they must stay inside the success branch.
                    if (mvLote.Quantidade > opLp.Saldo)
                        erro = "Lote " + codLote.Trim() + " do produto " + codProduto.Trim() + " com saldo " + opLp.Saldo.ToString() + " insuficiente." + Environment.NewLine;

                    // This assignment overwrites the previous one, so when both limits are
                    // exceeded only the released-balance message survives. Example: quantity 10,
                    // Saldo 8, QDisponivel 5 gives the "saldo liberado 5" message.
                    if (mvLote.Quantidade > opLp.QDisponivel)
                        erro = "Lote " + codLote.Trim() + " do produto " + codProduto.Trim() + " com saldo liberado " + opLp.QDisponivel.ToString() + " insuficiente." + Environment.NewLine;
                }
            }
            return erro;
        }

        /// <summary>
        /// Checks lots whose product appears in more than one item of the note, summing each lot's
        /// quantity across those items before comparing with the stored balance. A product that
        /// appears in only one item is not checked by this method.
        /// </summary>
        public static string ConsistirLoteSaldoTotal(Modelo.Cadastro.MV nota)
        {
            string errosLote = "";

            // Stock adjustment movements are exempt: fact "EIN" with transaction ACERTOENTRADA, or
            // "SIN" with ACERTOSAIDA. The transaction is upper-cased before comparing, but Fato
            // must match exactly.
            if (nota.Fato.Equals("EIN"))
            {
                if (nota.Operacao.Transacao.ToUpper().Equals("ACERTOENTRADA"))
                {
                    return "";
                }
            }
            if (nota.Fato.Equals("SIN"))
            {
                if (nota.Operacao.Transacao.ToUpper().Equals("ACERTOSAIDA"))
                {
                    return "";
                }
            }

            // The first two loops select items that share a product code with at least one other
            // item. The inner lot work repeats once for each such partner item and yields the same
            // totals each time, so the returned message is the same.
            foreach (Modelo.Cadastro.MVItem item in nota.Itens)
            {
                foreach (Modelo.Cadastro.MVItem item2 in nota.Itens)
                {
                    // Comparing references with != excludes the item from pairing with itself,
                    // while two distinct items holding the same product still match.
                    if ((item.Produto.Codigo.Equals(item2.Produto.Codigo)) && (item != item2))
                    {
                        foreach (Modelo.Cadastro.MVLote lote1 in item.Lotes)
                        {
                            // The running total starts with this lot's own quantity and adds the
                            // same lot from every other item of the same product. For example, 4
                            // units here and 3 there give 7, checked against the stored balance.
                            decimal quantLoteTotal = lote1.Quantidade;

                            // Collects the same lot code from every other item of this product;
                            // lots inside the current item are not added here, only lote1 itself.
                            foreach (Modelo.Cadastro.MVItem item3 in nota.Itens)
                            {
                                if ((item3.Produto.Codigo.Equals(item.Produto.Codigo)) && (item3 != item))
                                {
                                    foreach (Modelo.Cadastro.MVLote lote2 in item3.Lotes)
                                    {
                                        if (lote1.CodLote.Equals(lote2.CodLote))
                                            quantLoteTotal += lote2.Quantidade;
                                    }
                                }
                            }

                            // As in the single-lot check, automatic lots are counted into totals
                            // but never looked up or compared.
                            if (!lote1.CodLote.Equals("AUTOMATICO"))
                            {
                                Modelo.Cadastro.ProdutoLote opLp = new Modelo.Cadastro.ProdutoLote();
                                opLp.CodProduto = item.Produto.Codigo;
                                opLp.CodLote = lote1.CodLote;

                                // A lookup failure message replaces any earlier lot error. Only
                                // the most recent lot error is returned, not an accumulated list.
                                string erroLeitura = ProdutoLoteDAL.Ler(opLp);
                                if (!erroLeitura.Equals(""))
                                    errosLote = erroLeitura;

                                //Lote consistido
                                if (erroLeitura.Equals(""))
                                {
                                    // The totals are compared with the same two limits as the
                                    // single-lot check, and again the released-balance message
                                    // wins when both are exceeded.
                                    if (quantLoteTotal > opLp.Saldo)
                                        errosLote = "(Nota) Lote " + lote1.CodLote.Trim() + " do produto " + item.Produto.Codigo.Trim() + " com saldo insuficiente." + Environment.NewLine;

                                    if (quantLoteTotal > opLp.QDisponivel)
                                        errosLote = "(Nota) Lote " + lote1.CodLote.Trim() + " do produto " + item.Produto.Codigo.Trim() + " com saldo liberado insuficiente." + Environment.NewLine;
                                }
                            }
                        }
                    }
                }
            }
            // Empty when every shared lot fits its balance; otherwise only the last message set
            // during the loops.
            return errosLote;
        }


        /// <summary>
        /// Flags a lot code that appears more than once within a single item's lot list.
        /// </summary>
        public static string ConsistirDuplicidadeLote(Modelo.Cadastro.MVItem item)
        {
            string errosLote = "";

            foreach (Modelo.Cadastro.MVLote lote1 in item.Lotes)
            {
                // Each lot is counted against the whole list, itself included, so a unique code
                // gives 1 and only a count above 1 means duplication. Example: lots A, B, A give A
                // a count of 2.
                int i = 0;

                foreach (Modelo.Cadastro.MVLote lote2 in item.Lotes)
                {
                    if (lote1.CodLote.Equals(lote2.CodLote))
                        i++;
                }

                if (i > 1)
                {
                    // A later duplicate replaces an earlier message, so with two duplicated codes
                    // only the last one found is reported.
                    errosLote = "Lote " + lote1.CodLote.Trim() + " em duplicidade para o produto " + item.Produto.Codigo.Trim() + Environment.NewLine;
                }
            }
            return errosLote;
        }

        /// <summary>
        /// Payment condition codes are valid only if CPGDAL reports them as existing; the code
        /// itself is appended to the message.
        /// </summary>
        public static string ConsistirCondicao(string x)
        {
            string s = "";
            if (!CPGDAL.Existe(x))
            {
                s = "Condição de pagamento inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirParcelaParcela(string x)
        {
            string s = "";
            // Delegates to Util.ConsistirAlfa with 3 as the extra argument; the helper's own
            // message is discarded and replaced with this one.
            if (Modelo._Util.Util.ConsistirAlfa(x, 3) != "") s = "Parcela inválida. " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirTaxaParcela(string x)
        {
            string s = "";
            // Installment rate, permanence rate and administrative rate all use the same
            // ConsistirNum arguments, so they accept exactly the same inputs.
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 100) != "")
            {
                s = "Taxa da parcela inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirValorParcela(string x)
        {
            string s = "";
            // Same numeric check as the rates but with 9999999999 as the last argument.
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 9999999999) != "")
            {
                s = "Valor da parcela inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirDataVencimentoParcela(string x)
        {
            string s = "";
            // Both due dates and delivery dates use ConsistirData with 7200 for both extra
            // arguments.
            if (Modelo._Util.Util.ConsistirData(x, 7200, 7200) != "")
            {
                s = "Data de vencimento da parcela inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirSituacaoParcela(string x)
        {
            string s = "";
            // The allowed set is given inline as "A|L", in the same pipe-separated form as the MV
            // and MVServico constant lists used by the other ConsistirFaixa calls.
            if (Modelo._Util.Util.ConsistirFaixa(x, "A|L") != "") s = "Situação da parcela inválida.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirEspecieParcela(string x)
        {
            string s = "";
            // Species, nature and wallet codes are all checked only for existence through their
            // own DAL.
            if (!EspecieDAL.Existe(x))
            {
                s = "Espécie inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirNaturezaParcela(string x)
        {
            string s = "";
            if (!NaturezaDAL.Existe(x))
            {
                s = "Natureza inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirCarteiraParcela(string x)
        {
            string s = "";
            if (!CarteiraDAL.Existe(x))
            {
                s = "Carteira inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTaxaPermanenciaParcela(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 100) != "")
            {
                s = "Taxa da permanência inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirDiasPermanenciaParcela(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 10000) != "")
            {
                s = "Dias de permanência inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTaxaAdministrativaParcela(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 100) != "")
            {
                s = "Taxa administrativa inválida. " + x + Environment.NewLine;
            }

            return s;
        }
        public static string ConsistirDescontoIncondicionalParcela(string x)
        {
            string s = "";
            // The discount check differs from the rate checks only in its last argument, 99
            // instead of 100.
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 99) != "")
            {
                s = "Desconto incondicional inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        /// <summary>
        /// Flags installments sharing the same Parcela value; the message does not say which number
        /// repeats.
        /// </summary>
        public static string ConsistirDuplicidadeParcela(List<Modelo.Financeiro.Conta> parcelas)
        {
            string s = "";
            foreach (Modelo.Financeiro.Conta parc1 in parcelas)
            {
                // As in the lot duplicate check, the count includes the installment itself, so
                // only a count above 1 means a repeat.
                int x = 0;

                foreach (Modelo.Financeiro.Conta parc2 in parcelas)
                {
                    // Parcela is compared with ==, so the match depends on that member's type and
                    // its equality.
                    if (parc1.Parcela == parc2.Parcela)
                        x++;
                }

                if (x > 1)
                {
                    s = "Parcela em duplicidade. " + Environment.NewLine;
                }
            }

            return s;
        }

        /// <summary>
        /// Requires the installment rates to add up to exactly 100; an empty list passes without
        /// checking.
        /// </summary>
        public static string ConsistirSomaTaxasParcela(List<Modelo.Financeiro.Conta> parcelas)
        {
            string s = "";
            if (parcelas.Count > 0)
            {
                decimal somaParcela = 0;

                foreach (Modelo.Financeiro.Conta parc in parcelas)
                {
                    somaParcela += parc.Taxa;
                }

                // The comparison is exact decimal equality, so three rates of 33.33 sum to 99.99
                // and fail, while 33.33, 33.33 and 33.34 pass.
                if (somaParcela != 100)
                {
                    s = "MVDAL - Soma das taxas das parcelas diferente de 100%. " + somaParcela.ToString() + Environment.NewLine;
                }
            }

            return s;
        }

        /// <summary>
        /// Requires the installment values, each less its variation, to equal the given total; an
        /// empty list passes whatever the total.
        /// </summary>
        public static string ConsistirSomaValoresParcela(List<Modelo.Financeiro.Conta> parcelas, decimal total)
        {
            string s = "";
            if (parcelas.Count > 0)
            {
                decimal somaParcela = 0;

                foreach (Modelo.Financeiro.Conta parc in parcelas)
                {
                    // Each installment contributes Valor minus VrVariacao. Example: Valor 105 with
                    // VrVariacao 5 adds 100.
                    somaParcela += parc.Valor - parc.VrVariacao;
                }

                // Exact equality again: installments of 33.33 three times against a total of 100
                // give 99.99 and fail.
                if (somaParcela != total)
                {
                    s = "MVDAL - Soma das parcelas (" + somaParcela.ToString() + ") diferente de total do débito (" + total.ToString() + "). " + Environment.NewLine;
                }
            }

            return s;
        }

        public static string ConsistirCifob(string x)
        {
            string s = "";
            // CIF/FOB, emission type, emission form, purpose and presence indicator are all
            // membership checks against lists held as static members of MV.
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MV.CifFobs) != "") s = "Código para CIF ou FOB inválido.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirTipoEmissao(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MV.EmissoesValidas) != "") s = "Tipo de emissão (Própria ou Terceiros)  inválido.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirFormaEmissao(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MV.EmissoesNFEValidas) != "") s = "Forma de emissão inválida.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirChaveNFe(string x)
        {
            string s = "";
            // The key is trimmed before the check, so surrounding spaces are tolerated, but the
            // message shows the untrimmed value. x must not be null, since Trim is called on it.
            if (Modelo._Util.Util.ConsistirAlfaBranco(x.Trim(), 44) != "") s = "Chave NFe inválida.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirChaveNFSe(string x)
        {
            string s = "";
            // Same pattern as the NFe key, with 50 as the argument instead of 44.
            if (Modelo._Util.Util.ConsistirAlfaBranco(x.Trim(), 50) != "") s = "Chave NFSe inválida.  " + x + Environment.NewLine;
            return s;
        }


        public static string ConsistirFinalidade(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MV.FinalidadesNotasValidas) != "") s = "Finalidade da emissão inválida.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirIndicadorPresencial(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MV.PresenciaisValidos) != "") s = "Indicador presencial inválido.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirImpostoPresumido(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                s = "Valor do imposto presumido inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        /// <summary>
        /// Validates service-invoice data, and only for operations whose Id, after trimming, is
        /// exactly "VendaServ"; every other operation passes at once.
        /// </summary>
        public static string ConsistirServico(Modelo.Cadastro.MV nota)
        {
            string s = "";

            if (nota.Operacao.Id.Trim() != "VendaServ") return s;

            // A missing service block returns a message without the trailing newline that the
            // other messages carry.
            if (nota.Servico == null) return "MVServico não definido.";

            // Unlike the lot checks, every field message is concatenated here, so several service
            // errors are reported together.
            s += ConsistirServicoSerie(nota.Servico.SerieRPS);
            // The RPS number is converted to text so it can go through the same string-based
            // numeric check as the other fields.
            s += ConsistirServicoNumeroRPS(nota.Servico.NumeroRPS.ToString());
            s += ConsistirServicoMunicipio(nota.Servico.MunicipioPrestacaoServico);
            s += ConsistirServicoDescricao(nota.Servico.Descricao);
            s += ConsistirServicoCodMunicipal(nota.Servico.CodServicoMunicipal);
            s += ConsistirServicoCodNacional(nota.Servico.CodServicoNacional);
            s += ConsistirServicoRegime(nota.Servico.RegimeTributario);
            s += ConsistirServicoNatureza(nota.Servico.NaturezaOperacao);
            s += ConsistirServicoIncentivador(nota.Servico.IncentivadorCultural);
            s += ConsistirServicoStatus(nota.Servico.Status);
            s += ConsistirServicoCNAE(nota.Servico.CNAE);
            return s;
        }

        public static string ConsistirServicoSerie(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 3) != "")
            {
                s = "Série de serviço inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoNumeroRPS(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999) != "")
            {
                s = "Número do RPS inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoMunicipio(string x)
        {
            string s = "";
            if (!MunicipioDAL.Existe(x))
            {
                s = "Município de prestação de serviço inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoDescricao(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 6000) != "")
            {
                s = "Descricção de serviço inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoCodMunicipal(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 20) != "")
            {
                s = "Código de serviço municipal inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoCodNacional(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 6) != "")
            {
                s = "Código de serviço nacional inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoRegime(string x)
        {
            string s = "";
            // The tax regime is optional: null, empty or blank values pass before the list check.
            // The other service list checks have no such early exit.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(x)) return "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MVServico.RegimesValidos) != "")
            {
                s = "Código de regime tributário municipal inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoNatureza(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MVServico.NaturezasValidas) != "")
            {
                s = "Natureza de operação municipal inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoIncentivador(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MVServico.IncentivadoresValidos) != "")
            {
                s = "Incentivador municipal inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoStatus(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MVServico.StatusValidos) != "")
            {
                s = "Status de serviço inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirServicoCNAE(string x)
        {
            string s = "";
            // CNAE uses ConsistirAlfaBranco rather than ConsistirAlfa, as the NFe keys, carrier
            // plate and volume fields do.
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 9) != "")
            {
                s = "CNAE de serviço inválido. " + x + Environment.NewLine;
            }

            return s;
        }


        public static string ConsistirTransportadoraFrete(string x)
        {
            string s = "";
            // Freight value, weights and cubage share the upper argument 999999999; freight uses 2
            // as its second argument and the three measures use 4.
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999) != "")
            {
                s = "Valor do frete inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraPesoLiquido(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 999999999) != "")
            {
                s = "Peso líquido inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraPesoBruto(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 999999999) != "")
            {
                s = "Peso bruto inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraCubagem(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 999999999) != "")
            {
                s = "Cubagem inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraDataEntrega(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirData(x, 7200, 7200) != "")
            {
                s = "Data de entrega inválida. " + x + Environment.NewLine;
            }

            return s;
        }


        public static string ConsistirTransportadoraMarca(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 20) != "")
            {
                s = "Marca dos volumes inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraNumeracao(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 20) != "")
            {
                s = "Numeração dos volumes inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraNumeroVolumes(string x)
        {
            string s = "";
            // This check and ConsistirTransportadoraVolumes run the same test and produce the same
            // message.
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999) != "")
            {
                s = "Número de volumes inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraVolumes(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999) != "")
            {
                s = "Número de volumes inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraEspecieVolume(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 20) != "")
            {
                s = "Espécie de volumes inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadora(string x)
        {
            string s = "";
            // Only checks that the carrier code exists; the carrier's name, address and other
            // fields are validated by their own methods.
            if (!TransportadoraDAL.Existe(x))
            {
                s = "Transportadora inválida. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraNome(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 60) != "")
            {
                s = "Nome da transportadora inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraPlaca(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 10) != "")
            {
                s = "Placa da transportadora inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraEndereco(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 60) != "")
            {
                s = "Endereço da transportadora inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraMunicipio(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 60) != "")
            {
                s = "Município da transportadora inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        /// <summary>
        /// Validates a state abbreviation by trying to read it rather than calling an Existe
        /// method.
        /// </summary>
        public static string ConsistirTransportadoraEstado(string x)
        {
            Estado e = new Estado();
            e.Sigla = x;

            // The reply from EstadoDAL.Ler serves only as a found/not-found flag: an empty reply
            // is returned as success, and any other reply is replaced by this method's own
            // message.
            string erro = EstadoDAL.Ler(e);
            if (!erro.Equals(""))
            {
                erro = "Estado da transportadora inválido. " + x + Environment.NewLine;
            }

            return erro;
        }

        public static string ConsistirTransportadoraVia(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Transportadora.ViasTransporteValidas) != "") s = "Via de transporte inválida.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirTransportadoraTipo(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Transportadora.TiposFreteValidos) != "") s = "Tipo da transportadora inválido.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirTransportadoraCNPJ(string x)
        {
            string s = "";
            // A document passes if it is either a valid CNPJ or a valid CPF; the message names
            // CNPJ even though both forms were tried.
            if (Modelo._Util.Util.IsCnpj(x) == false && Modelo._Util.Util.IsCpf(x) == false)
            {
                s = "CNPJ da transportadora inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraInscricao(string x)
        {
            string s = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 14) != "")
            {
                s = "Inscrição da transportadora inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        public static string ConsistirTransportadoraVrFrete(string x)
        {
            string s = "";
            // The carrier freight value check differs from ConsistirTransportadoraFrete only in
            // its upper argument, 99999999 against 999999999.
            if (Modelo._Util.Util.ConsistirNum(x, 2, 0, 99999999) != "")
            {
                s = "Valor do frete da transportadora inválido. " + x + Environment.NewLine;
            }

            return s;
        }

        #endregion

        #region Calculos

        /// <summary>
        /// Runs the shared calculation in mode "P", then removes the general share from each item's
        /// part discounts.
        /// </summary>
        public static string CalculoParcial(Modelo.Cadastro.MV nota)
        {
            string erros = "";

            // Calculo must run first, because the subtraction below works on the values Calculo
            // leaves in each item.
            erros = Calculo(nota, "P");

            // The adjustment runs even when Calculo returned errors, and those errors are passed
            // back unchanged.
            for (int i = 0; i < nota.Itens.Count; i++)
            {
                Modelo.Cadastro.MVItem item = nota.Itens[i];

                // Each item keeps its part discount minus the general part. Example:
                // DescontoParteValor 15 with DescontoParteValorGeral 5 leaves 10. The percentage
                // is adjusted the same way.
                item.DescontoPartePerc -= item.DescontoPartePercGeral;
                item.DescontoParteValor -= item.DescontoParteValorGeral;
            }

            return erros;
        }

        /// <summary>
        /// Runs the shared calculation in mode "F" with no item adjustment afterwards, returning
        /// Calculo's messages directly.
        /// </summary>
        public static string CalculoFinal(Modelo.Cadastro.MV nota)
        {
            return Calculo(nota, "F");
        }

        #endregion
    }
}
