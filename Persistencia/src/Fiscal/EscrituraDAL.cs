/*
 * Computes the fiscal bookkeeping totals for a single invoice item and hands them to the SPED,
 * Sintegra and note-level callers. Each public static entry point creates a fresh EscrituraDAL, so
 * the deduction fields always start at zero. EscrituraItem first calls CarregaDespesas to load the
 * note's deductions into those fields. It then reads the item's taxes and fills the item's ICMS,
 * IPI, ICMR, ISS, PIS, COFINS and SIMPLES slots, using either the tax's own CST or the fiscal-rule
 * lines behind each tax. The SPED and Sintegra wrappers then copy the item's taxes into named
 * slots, and AgrupaImpostos rolls item totals into per-CFOP summaries on the note.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Fiscal;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Persistencia.Cadastro;

namespace Persistencia.Fiscal
{
    /// <summary>
    /// Holds the per-item bookkeeping computation. The deduction fields below are per-instance
    /// state that CarregaDespesas fills and EscrituraItem reads, so an instance must load
    /// deductions before rules are applied; each static entry point uses a fresh instance for that
    /// reason.
    /// </summary>
    public class EscrituraDAL
    {
        /// <summary>
        /// Prepares a Sintegra record for one item: it computes the item's bookkeeping, then copies
        /// each of the item's taxes into the matching named slot, so the layout builder can read
        /// sintegra.ICMS, sintegra.IPI and so on without searching the list.
        /// </summary>
        public static void EscrituraSintegra(Sintegra sintegra)
        {
            /// ESPELHO DO OBJETO
            /// SUA FINALIDADE É FACILITAR NA MONTAGEM
            /// DO LAYOUT
            ///
            sintegra.IPI = new MVImposto();
            // Every slot is reset to an empty MVImposto first, so a tax the item does not carry
            // reads as an empty object rather than null or a value left over from a previous item.
            sintegra.ICMS = new MVImposto();
            sintegra.ICMR = new MVImposto();
            sintegra.ISS = new MVImposto();
            sintegra.PIS = new MVImposto();
            sintegra.COFINS = new MVImposto();
            sintegra.II = new MVImposto();
            sintegra.FCP = new MVImposto();
            sintegra.DIFAL = new MVImposto();
            sintegra.SIMPLES = new MVImposto();

            // Only SeqItem is set before computing, so rule lines that read the item's Valor see
            // whatever EscrituracaoItem defaults to; the computed escItem is local to this method.
            EscrituracaoItem escItem = new EscrituracaoItem();
            escItem.SeqItem = sintegra.Item.Seq;
            EscrituraDAL escDAL = new EscrituraDAL();
            escDAL.EscrituraItem(escItem);

            // Codes are upper-cased and trimmed before comparison, so " icms" matches ICMS; codes
            // outside the ten listed are ignored, and if the list holds the same code twice the
            // later entry replaces the earlier one.
            foreach (MVImposto imposto in sintegra.Item.Impostos)
            {
                if (imposto.CodImposto.ToUpper().Trim().Equals("IPI"))
                {
                    sintegra.IPI = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("ICMS"))
                {
                    sintegra.ICMS = imposto;
                    // The operation value is the taxed base plus the reduced portion, e.g. VrBase
                    // 100 and VrRedBase 20 give VrOperacaoICMS 120.
                    sintegra.VrOperacaoICMS = imposto.VrBase + imposto.VrRedBase;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("ICMR"))
                {
                    sintegra.ICMR = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("ISS"))
                {
                    sintegra.ISS = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("PIS"))
                {
                    sintegra.PIS = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("COFINS"))
                {
                    sintegra.COFINS = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("II"))
                {
                    sintegra.II = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("FCP"))
                {
                    sintegra.FCP = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("DIFAL"))
                {
                    sintegra.DIFAL = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("SIMPLES"))
                {
                    sintegra.SIMPLES = imposto;
                }
            }
        }

        /// <summary>
        /// Same slot mapping as the Sintegra version, but it also passes the item's value into the
        /// computation and keeps the computed item on the SPED object for later records.
        /// </summary>
        public static void EscrituraSped(SpedFiscal sped)
        {
            /// ESPELHO DO OBJETO
            /// SUA FINALIDADE É FACILITAR NA MONTAGEM
            /// DO LAYOUT
            ///
            sped.IPI = new MVImposto();
            sped.ICMS = new MVImposto();
            sped.ICMR = new MVImposto();
            sped.ISS = new MVImposto();
            sped.PIS = new MVImposto();
            sped.COFINS = new MVImposto();
            sped.II = new MVImposto();
            sped.FCP = new MVImposto();
            sped.DIFAL = new MVImposto();
            sped.SIMPLES = new MVImposto();

            // A fresh EscrituracaoItem is built here, so totals never carry over from a previous
            // call.
            EscrituracaoItem escItem = new EscrituracaoItem();
            escItem.SeqItem = sped.Item.Seq;
            EscrituraDAL escDAL = new EscrituraDAL();
            // Valor must be set before EscrituraItem runs, because the NOTA, MERCAD and SERVICO
            // rule lines take their amount from item.Valor.
            escItem.Valor = sped.Item.Valor;
            escDAL.EscrituraItem(escItem);
            // Stored after the computation, so ItemEscriturado already holds the computed ICMS,
            // IPI, PIS and other totals.
            sped.ItemEscriturado = escItem;

            // Case-insensitive, trimmed matching as in the Sintegra version; later duplicates
            // overwrite earlier ones.
            foreach (MVImposto imposto in sped.Item.Impostos)
            {
                if (imposto.CodImposto.ToUpper().Trim().Equals("IPI"))
                {
                    sped.IPI = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("ICMS"))
                {
                    sped.ICMS = imposto;
                    // VrOperacaoICMS is VrBase plus VrRedBase of the ICMS entry, left unset when
                    // the item has no ICMS.
                    sped.VrOperacaoICMS = imposto.VrBase + imposto.VrRedBase;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("ICMR"))
                {
                    sped.ICMR = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("ISS"))
                {
                    sped.ISS = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("PIS"))
                {
                    sped.PIS = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("COFINS"))
                {
                    sped.COFINS = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("II"))
                {
                    sped.II = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("FCP"))
                {
                    sped.FCP = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("DIFAL"))
                {
                    sped.DIFAL = imposto;
                }
                else if (imposto.CodImposto.ToUpper().Trim().Equals("SIMPLES"))
                {
                    sped.SIMPLES = imposto;
                }
            }
        }

        /// <summary>
        /// Variant for the PIS/COFINS SPED: it computes and stores the item like the SpedFiscal
        /// overload, but derives the operation value from PIS instead of ICMS.
        /// </summary>
        public static void EscrituraSped(SpedContribuicao sped)
        {
            /// ESPELHO DO OBJETO
            /// SUA FINALIDADE É FACILITAR NA MONTAGEM
            /// DO LAYOUT
            ///
            sped.IPI = new MVImposto();
            sped.ICMS = new MVImposto();
            sped.ICMR = new MVImposto();
            sped.ISS = new MVImposto();
            sped.PIS = new MVImposto();
            sped.COFINS = new MVImposto();
            sped.II = new MVImposto();
            sped.FCP = new MVImposto();
            sped.DIFAL = new MVImposto();
            sped.SIMPLES = new MVImposto();

            EscrituracaoItem escItem = new EscrituracaoItem();
            escItem.SeqItem = sped.Item.Seq;
            EscrituraDAL escDAL = new EscrituraDAL();
            escItem.Valor = sped.Item.Valor;
            escDAL.EscrituraItem(escItem);
            sped.ItemEscriturado = escItem;

            foreach (MVImposto imposto in sped.Item.Impostos)
            {
                if (imposto.CodImposto.ToUpper().Trim().Equals("IPI"))
                {
                    sped.IPI = imposto;
                }
                else
                {
                    // The ICMS test here is a separate if, so an ICMS code is afterwards also run
                    // through the ICMR chain below, where it matches none of the branches.
                    if (imposto.CodImposto.ToUpper().Trim().Equals("ICMS"))
                    {
                        sped.ICMS = imposto;
                    }
                    if (imposto.CodImposto.ToUpper().Trim().Equals("ICMR"))
                    {
                        sped.ICMR = imposto;
                    }
                    else if (imposto.CodImposto.ToUpper().Trim().Equals("ISS"))
                    {
                        sped.ISS = imposto;
                    }
                    else if (imposto.CodImposto.ToUpper().Trim().Equals("PIS"))
                    {
                        sped.PIS = imposto;
                        // VrOperacaoPIS is VrBase plus VrRedBase of the PIS entry, e.g. 200 + 0 =
                        // 200.
                        sped.VrOperacaoPIS = imposto.VrBase + imposto.VrRedBase;
                    }
                    else if (imposto.CodImposto.ToUpper().Trim().Equals("COFINS"))
                    {
                        sped.COFINS = imposto;
                    }
                    else if (imposto.CodImposto.ToUpper().Trim().Equals("II"))
                    {
                        sped.II = imposto;
                    }
                    else if (imposto.CodImposto.ToUpper().Trim().Equals("FCP"))
                    {
                        sped.FCP = imposto;
                    }
                    else if (imposto.CodImposto.ToUpper().Trim().Equals("DIFAL"))
                    {
                        sped.DIFAL = imposto;
                    }
                    else if (imposto.CodImposto.ToUpper().Trim().Equals("SIMPLES"))
                    {
                        sped.SIMPLES = imposto;
                    }
                }
            }
        }

        /// <summary>
        /// Computes the item's bookkeeping in place; the caller reads the results from escItem
        /// afterwards.
        /// </summary>
        public static void EscrituraNota(Modelo.Fiscal.EscrituracaoItem escItem)
        {
            EscrituraDAL escDAL = new EscrituraDAL();
            escDAL.EscrituraItem(escItem);
        }
        /// <summary>
        /// Computes the item, then folds it into the note's summaries; the order matters because
        /// AgrupaImpostos reads the totals EscrituraItem has just written.
        /// </summary>
        public static void EscrituraNota(Modelo.Fiscal.EscrituracaoItem escItem, Modelo.Fiscal.EscrituracaoNota escNota)
        {
            EscrituraDAL escDAL = new EscrituraDAL();
            escDAL.EscrituraItem(escItem);
            escDAL.AgrupaImpostos(escItem, escNota);
        }


        /// <summary>
        /// Returns false only when the table has no rows; the first row reached raises an exception
        /// instead.
        /// </summary>
        private static bool VerificaImposto(DataTable Impostos, string chave)
        {
            foreach (DataRow IMP in Impostos.Rows)
            {
                throw new Exception("Test - VERIFICAR O PQ");
            }
            return false;

        }

        /// <summary>
        /// Merges one computed item into the note's summary lists. ICMS and IPI are grouped by CFOP
        /// and rate, ICMR by CFOP alone, so two items with the same CFOP and an 18 rate, with bases
        /// 100 and 200, become one ICMS entry with base 300. escNota's three lists and the item's
        /// ICMS, IPI and ICMR objects must not be null.
        /// </summary>
        public void AgrupaImpostos(EscrituracaoItem escItem, EscrituracaoNota escNota)
        {
            int index;

            #region ICMS
            // List.FindIndex returns -1 when no entry matches, which selects the branch that
            // creates a new group.
            index = escNota.EscrituracaoIcms.FindIndex(delegate (ICMS x) { return x.CFOP == escItem.CFOP && x.Aliquota == escItem.ICMS.Aliquota; });

            // A new group copies base, rate, tax, exempt and other amounts from the item;
            // VrContabil is not carried into the summary.
            if (index < 0)
            {
                Modelo.Fiscal.ICMS ICMS = new ICMS();
                ICMS.CFOP = escItem.CFOP;
                ICMS.BaseCalculo = escItem.ICMS.BaseCalculo;
                ICMS.Aliquota = escItem.ICMS.Aliquota;
                ICMS.VrImposto = escItem.ICMS.VrImposto;
                ICMS.Isento = escItem.ICMS.Isento;
                ICMS.Outros = escItem.ICMS.Outros;

                escNota.EscrituracaoIcms.Add(ICMS);

            }
            else
            {
                // An existing group only accumulates the four amounts; the rate and CFOP already
                // match by construction of the search.
                escNota.EscrituracaoIcms[index].BaseCalculo += escItem.ICMS.BaseCalculo;
                escNota.EscrituracaoIcms[index].VrImposto += escItem.ICMS.VrImposto;
                escNota.EscrituracaoIcms[index].Isento += escItem.ICMS.Isento;
                escNota.EscrituracaoIcms[index].Outros += escItem.ICMS.Outros;
            }
            #endregion

            #region IPI

            // IPI is grouped exactly like ICMS, by CFOP and rate.
            index = escNota.EscrituracaoIpi.FindIndex(delegate (IPI x) { return x.CFOP == escItem.CFOP && x.Aliquota == escItem.IPI.Aliquota; });

            if (index < 0)
            {
                IPI IPI = new IPI();
                IPI.CFOP = escItem.CFOP;
                IPI.BaseCalculo = escItem.IPI.BaseCalculo;
                IPI.Aliquota = escItem.IPI.Aliquota;
                IPI.VrImposto = escItem.IPI.VrImposto;
                IPI.Isento = escItem.IPI.Isento;
                IPI.Outros = escItem.IPI.Outros;

                escNota.EscrituracaoIpi.Add(IPI);

            }
            else
            {
                escNota.EscrituracaoIpi[index].BaseCalculo += escItem.IPI.BaseCalculo;
                escNota.EscrituracaoIpi[index].VrImposto += escItem.IPI.VrImposto;
                escNota.EscrituracaoIpi[index].Isento += escItem.IPI.Isento;
                escNota.EscrituracaoIpi[index].Outros += escItem.IPI.Outros;
            }

            #endregion

            #region ICMR

            // ICMR groups by CFOP only, so items with different ICMR rates under one CFOP share a
            // group.
            index = escNota.EscrituracaoIcmr.FindIndex(delegate (ICMR x) { return x.CFOP == escItem.CFOP;});

            if (index < 0)
            {
                ICMR ICMR = new ICMR();
                ICMR.CFOP = escItem.CFOP;
                ICMR.BaseCalculo = escItem.ICMR.BaseCalculo;
                // Because the match ignores rate, the group keeps the rate of the first item
                // added, and later items only add to the amounts.
                ICMR.Aliquota = escItem.ICMR.Aliquota;
                ICMR.VrImposto = escItem.ICMR.VrImposto;
                ICMR.Isento = escItem.ICMR.Isento;
                ICMR.Outros = escItem.ICMR.Outros;

                escNota.EscrituracaoIcmr.Add(ICMR);
            }
            else
            {
                // Later items under the same CFOP add their amounts without changing the stored
                // rate.
                escNota.EscrituracaoIcmr[index].BaseCalculo += escItem.ICMR.BaseCalculo;
                escNota.EscrituracaoIcmr[index].VrImposto += escItem.ICMR.VrImposto;
                escNota.EscrituracaoIcmr[index].Isento += escItem.ICMR.Isento;
                escNota.EscrituracaoIcmr[index].Outros += escItem.ICMR.Outros;
            }
            #endregion
        }
        /// <summary>
        /// Fills the item's tax slots from the taxes stored for item.SeqItem. PIS, COFINS and
        /// SIMPLES are set directly from the tax and skip the rule step; every other code,
        /// including ISS, runs through the lines of its fiscal rule, each of which picks a source
        /// amount and adds it to one column. The final step recomputes some VrContabil totals.
        /// Totals use +=, so the item's slots are expected to start empty.
        /// </summary>
        public void EscrituraItem(EscrituracaoItem item)
        {
            /// Item IPI, ICMS, ICMR, ISS, 
            /// 

            decimal Soma;
            //Verifica se tem ICMS
            bool contICMS = false;
            bool contIPI = false;
            // Deductions must be loaded before the rule lines run, since the DED* cases read the
            // fields this call sets; it sits outside the try, so its own wrapped message is not
            // wrapped a second time.
            CarregaDespesas(item.SeqItem);
            try
            {
                /// Verifica Impostos
                /// 

                List<Modelo.Cadastro.MVImposto> Impostos = new List<Modelo.Cadastro.MVImposto>();
                // The empty list created above is replaced by the list read for this item.
                Impostos = MVDAL.LerImpostoItem(item.SeqItem);


                // True only if some code equals "ICMS" exactly, with no trimming or case change,
                // unlike the trimmed switch below.
                bool TemICMS = false;

                foreach(Modelo.Cadastro.MVImposto ZZ in Impostos)
                {
                    if(ZZ.CodImposto == "ICMS")
                    {
                        TemICMS = true;
                        break; }
                }

                foreach (Modelo.Cadastro.MVImposto mVImposto in Impostos)
                {
                    // Codes are trimmed here, so "PIS " reaches the PIS case.
                    switch (mVImposto.CodImposto.Trim())
                    {
                        case "PIS":
                            // Contábil accumulates base plus reduced base while the rate, tax
                            // value and CST are overwritten, so with two PIS entries the last
                            // one's rate and value win.
                            item.PIS.VrContabil += mVImposto.VrBase + mVImposto.VrRedBase;
                            item.PIS.BaseCalculo += mVImposto.VrBase;
                            item.PIS.Aliquota = mVImposto.Aliquota;
                            item.PIS.VrImposto = mVImposto.Valor;
                            item.PIS.CST = mVImposto.CodCST;

                            item.PIS.Isento += 0;
                            item.PIS.Outros += 0;
                            // CST 07 or 71 moves the tax amount into Isento, e.g. Valor 1.65 makes
                            // Isento 1.65; VrImposto still holds the same 1.65.
                            if (item.PIS.CST.Equals("07") || item.PIS.CST.Equals("71"))
                            {
                                item.PIS.VrImposto += 0;
                                item.PIS.Isento += mVImposto.Valor;
                                item.PIS.Outros += 0;
                            }
                            // These CSTs move the amount into Outros instead; any other CST leaves
                            // both Isento and Outros unchanged.
                            if (item.PIS.CST.Equals("08") || item.PIS.CST.Equals("09") ||
                                item.PIS.CST.Equals("49") || item.PIS.CST.Equals("67") ||
                                item.PIS.CST.Equals("72") || item.PIS.CST.Equals("74") ||
                                item.PIS.CST.Equals("75") || item.PIS.CST.Equals("98"))
                            {
                                item.PIS.VrImposto += 0;
                                item.PIS.Isento += 0;
                                item.PIS.Outros += mVImposto.Valor;

                            }

                            // continue skips the rule step, so PIS totals come only from the
                            // stored tax, never from rule lines.
                            continue;

                        // COFINS follows the same CST rules as PIS, with the same two code groups.
                        case "COFINS":
                            item.COFINS.VrContabil += mVImposto.VrBase + mVImposto.VrRedBase;
                            item.COFINS.BaseCalculo += mVImposto.VrBase;
                            item.COFINS.Aliquota = mVImposto.Aliquota;
                            item.COFINS.VrImposto = mVImposto.Valor;
                            item.COFINS.CST = mVImposto.CodCST;

                            item.COFINS.Isento += 0;
                            item.COFINS.Outros += 0;

                            if (item.COFINS.CST.Equals("07") || item.COFINS.CST.Equals("71"))
                            {
                                item.COFINS.VrImposto += 0;
                                item.COFINS.Isento += mVImposto.Valor;
                                item.COFINS.Outros += 0;
                            }
                            if (item.COFINS.CST.Equals("08") || item.COFINS.CST.Equals("09") ||
                                item.COFINS.CST.Equals("49") || item.COFINS.CST.Equals("67") ||
                                item.COFINS.CST.Equals("72") || item.COFINS.CST.Equals("74") ||
                                item.COFINS.CST.Equals("75") || item.COFINS.CST.Equals("98"))
                            {
                                item.COFINS.VrImposto += 0;
                                item.COFINS.Isento += 0;
                                item.COFINS.Outros += mVImposto.Valor;

                            }
                            // COFINS also skips the rule step.
                            continue;


                        case "SIMPLES":

                            // SIMPLES is used only when the item has no exact "ICMS" entry;
                            // otherwise the case does nothing and the tax is skipped.
                            if (!TemICMS)
                            {
                                /// Valida se tem outros Impostos : ICMR, IPI - Soma valor - Outros

                                item.SIMPLES.BaseCalculo = 0;
                                item.SIMPLES.Aliquota = 0;
                                item.SIMPLES.VrImposto = 0;
                                item.SIMPLES.CST = mVImposto.CodCST;

                                item.SIMPLES.Isento = 0;
                                // Outros starts from base plus reduced base, e.g. 80 + 20 = 100.
                                item.SIMPLES.Outros += mVImposto.VrBase + mVImposto.VrRedBase;
                                



                                MVImposto Aux = new MVImposto();
                                // BuscaImpostos returns an empty MVImposto when the code is
                                // missing, so the flag test below just fails instead of throwing
                                // on null.
                                Aux = BuscaImpostos(Impostos, "ICMR");
                                // Only taxes flagged "+" as added to the note total count, e.g.
                                // ICMR 10 with "+" and IPI with "-" give Outros 110 in the example
                                // above.
                                if (Aux.FlagSomaNota == "+")
                                    item.SIMPLES.Outros += Aux.Valor;

                                Aux = BuscaImpostos(Impostos, "IPI");
                                if (Aux.FlagSomaNota == "+")
                                    item.SIMPLES.Outros += Aux.Valor;

                                // The finished Outros amount is added to VrContabil, giving a
                                // total that is all "other" with zero base, rate and tax.
                                item.SIMPLES.VrContabil += item.SIMPLES.Outros; 

                                item.SIMPLES.CFOP = item.CFOP;
                                item.SIMPLES.CST = mVImposto.CodCST;

                                // The SIMPLES figures become the item's ICMS figures, so later
                                // consumers that read ICMS see them.
                                item.ICMS = item.SIMPLES;
                            }
                            // continue skips the rule step for SIMPLES as well.
                            continue;
                        // For ICMS, IPI and ICMR the values printed on the invoice are kept in the
                        // Destacada fields, apart from the rule-built columns; break, not
                        // continue, lets the rule step run afterwards.
                        case "ICMS":
                            item.ICMS.BaseCalculoDestacada = mVImposto.VrBase;
                            item.ICMS.AliquotaDestacada = mVImposto.Aliquota;
                            item.ICMS.VrImpostoDestacado = mVImposto.Valor;
                            item.ICMS.RegraFiscal = mVImposto.CodRegraFiscal;
                            item.ICMS.DC = mVImposto.FlagCredDeb;
                            break;
                        case "IPI":
                            item.IPI.BaseCalculoDestacada = mVImposto.VrBase;
                            item.IPI.AliquotaDestacada = mVImposto.Aliquota;
                            item.IPI.VrImpostoDestacado = mVImposto.Valor;
                            item.IPI.RegraFiscal = mVImposto.CodRegraFiscal;
                            item.IPI.DC = mVImposto.FlagCredDeb;
                            break;
                        case "ICMR":
                            item.ICMR.BaseCalculoDestacada = mVImposto.VrBase;
                            item.ICMR.AliquotaDestacada = mVImposto.Aliquota;
                            item.ICMR.VrImpostoDestacado = mVImposto.Valor;
                            item.ICMR.RegraFiscal = mVImposto.CodRegraFiscal;
                            item.ICMR.DC = mVImposto.FlagCredDeb;
                            break;
                        // ISS and unknown codes record nothing here but still go on to the rule
                        // step.
                        default:
                            break;

                    }



                    /// Regra Fiscal - Cálculo
                    /// 
                    /// 
                    /// Regra Fiscal do Imposto
                    /// Regra Fiscal do Item
                    ///       
                    RegraFiscal regraCalculo = new RegraFiscal();
                    // The tax's own rule code selects which rule lines apply to it.
                    regraCalculo.Codigo = mVImposto.CodRegraFiscal;

                    // VrOperacao takes the ICMS base; with several ICMS entries the last one wins.
                    if(mVImposto.CodImposto.Trim().Equals("ICMS"))
                        item.VrOperacao = mVImposto.VrBase;
                    // RegraFiscalDAL.Ler fills regraCalculo.Itens for the given code.
                    RegraFiscalDAL.Ler(regraCalculo);

                    // A tax without rule lines adds nothing further to the item.
                    if (regraCalculo.Itens.Count == 0)
                        continue;

                    foreach (RegraFiscaItem Regra in regraCalculo.Itens)
                    {
                        // Soma is reset for every rule line, so a TipoValor not listed below
                        // contributes zero.
                        Soma = 0;
                        MVImposto Aux = new MVImposto();
                        // TipoValor picks the source amount; tax-based types read the first
                        // matching tax through BuscaImpostos, which gives an empty MVImposto when
                        // the item lacks that tax.
                        switch (Regra.TipoValor.ToString().Trim())
                        {
                            // NOTA takes the full item value and marks that a NOTA line fed ICMS
                            // or IPI; contICMS controls the final recomputation of VrContabil.
                            case "NOTA":
                                Soma = item.Valor;

                                // This comparison is untrimmed, so a code with trailing spaces
                                // reaches the rule step but does not set the flag.
                                switch(mVImposto.CodImposto)
                                {
                                    case "ICMS": contICMS = true; break;
                                    case "IPI": contIPI = true; break;
                                }
                                break;
                            // MERCAD counts the item value only for goods (Natureza "M"); SERVICO
                            // only for services ("S"); otherwise Soma stays zero.
                            case "MERCAD":
                                if (item.Natureza.Trim().Equals("M")) 
                                { Soma = item.Valor; 
                                }
                                break;
                            case "SERVICO":
                                if (item.Natureza.Trim().Equals("S"))
                                    Soma = item.Valor;
                                break;
                            // DESPESA contributes zero.
                            case "DESPESA":
                                break;
                            // DESCONTO takes the item's discount, usually paired with a "-" flag
                            // so it reduces the column.
                            case "DESCONTO":
                                Soma = item.VrDesconto; break;
                            case "BISS":
                                Aux = BuscaImpostos(Impostos, "ISS");
                                Soma = Aux.VrBase;
                                break;
                            case "ISS":
                                Aux = BuscaImpostos(Impostos, "ISS");
                                Soma = Aux.Valor;
                                break;
                            case "RISS":
                                Aux = BuscaImpostos(Impostos, "ISS");
                                Soma = Aux.VrRedBase;
                                break;
                            case "RVRISS":
                                Aux = BuscaImpostos(Impostos, "ISS");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "BICMS":
                                Aux = BuscaImpostos(Impostos, "ICMS");
                                Soma = Aux.VrBase;
                                break;
                            case "ICMS": //Valor do ICMS, ou Base, Aliquota, Redução
                                Aux = BuscaImpostos(Impostos, "ICMS");
                                Soma = Aux.Valor;
                                break;
                            case "RICMS":
                                Aux = BuscaImpostos(Impostos, "ICMS");
                                Soma = Aux.VrRedBase;
                                break;
                            case "RVRICMS":
                                Aux = BuscaImpostos(Impostos, "ICMS");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "DESICMS":
                                Aux = BuscaImpostos(Impostos, "ICMS");
                                Soma = Aux.VrAgregado;
                                break;
                            case "BICMR":
                                Aux = BuscaImpostos(Impostos, "ICMR");
                                Soma = Aux.VrBase;
                                break;
                            case "ICMR":
                                Aux = BuscaImpostos(Impostos, "ICMR");
                                Soma = Aux.Valor;
                                break;
                            case "RICMR":
                                Aux = BuscaImpostos(Impostos, "ICMR");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "RVRICMR":
                                Aux = BuscaImpostos(Impostos, "ICMR");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "AICMR":
                                Aux = BuscaImpostos(Impostos, "ICMR");
                                Soma = Aux.VrAgregado;
                                break;
                            case "FCPST":
                                Aux = BuscaImpostos(Impostos, "ICM");
                                Soma =0;
                                break;
                            case "BIPI":
                                Aux = BuscaImpostos(Impostos, "IPI");
                                Soma = Aux.VrBase;
                                break;
                            case "IPI": //Valor do IPI, ou Base, Aliquota, Redução
                                Aux = BuscaImpostos(Impostos, "IPI");
                                Soma = Aux.Valor;
                                break;
                            case "RIPI":
                                Aux = BuscaImpostos(Impostos, "IPI");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "RVRIPI":
                                Aux = BuscaImpostos(Impostos, "IPI");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "BPIS":
                                Aux = BuscaImpostos(Impostos, "PIS");
                                Soma = Aux.VrBase;
                                break;
                            case "PIS": //Valor do PIS, ou Base, Aliquota, Redução
                                Aux = BuscaImpostos(Impostos, "PIS");
                                Soma = Aux.Valor;
                                break;
                            case "RPIS":
                                Aux = BuscaImpostos(Impostos, "PIS");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "RVRPIS":
                                Aux = BuscaImpostos(Impostos, "PIS");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "BCOF":
                                Aux = BuscaImpostos(Impostos, "COFINS");
                                Soma = Aux.VrBase;
                                break;
                            case "COF": //Valor do COFINS, ou Base, Aliquota, Redução
                                Aux = BuscaImpostos(Impostos, "COFINS");
                                Soma = Aux.Valor;
                                break;
                            case "RCOF":
                                Aux = BuscaImpostos(Impostos, "COFINS");
                                Soma = Aux.VrRedImposto;
                                break;
                            case "RVRCOF":
                                Aux = BuscaImpostos(Impostos, "COFINS");
                                Soma = Aux.VrRedImposto;
                                break;
                            // The DED* types read the deduction fields CarregaDespesas set for
                            // this item's note, or zero when the note has no row of that type.
                            case "DEDAPESP":
                                Soma = DedAPESP;
                                break;
                            case "DEDIR":
                                Soma = DedIR;
                                break;
                            case "DEDOUTRO":
                                Soma = DedOUTROS;
                                break;
                            case "DEDPREV":
                                Soma = DedPREV;
                                break;
                            case "DEDSEST":
                                Soma = DedSEST;
                                break;
                            case "DEDPIS":
                                Soma = DedCOFINS;
                                break;
                        }

                        // A "-" flag negates the amount, e.g. a DESCONTO of 50 becomes -50, so
                        // item value 500 on PCONT less that discount leaves 450.
                        if (Regra.FlagSoma.ToString().Trim().Equals("-"))
                        { 
                            Soma = Soma * (decimal)(-1);
                        }
                        // The tax being processed, not the TipoValor, decides which slot receives
                        // the amount.
                        switch (mVImposto.CodImposto.Trim())
                        {
                            case "ICMS":
                                switch (Regra.Coluna.Trim())
                                {
                                    // Coluna picks the column: PCONT contábil, PBASE base, PTRIB
                                    // tax, PISEN exempt, POUT other; unknown columns add nothing.
                                    case "PCONT":
                                        item.ICMS.VrContabil += Soma;
                                        break;
                                    case "PBASE":
                                        item.ICMS.BaseCalculo += Soma;
                                        // Each PBASE line also sets the rate from the current tax,
                                        // so the last PBASE line processed determines it.
                                        item.ICMS.Aliquota = mVImposto.Aliquota;
                                        break;
                                    case "PTRIB":
                                        item.ICMS.VrImposto += Soma;
                                        break;
                                    case "PISEN":
                                        item.ICMS.Isento += Soma;
                                        break;
                                    case "POUT":
                                        item.ICMS.Outros += Soma;
                                        break;
                                    default:
                                        break;
                                }
                                // CFOP and CST are copied after every line, whatever column it
                                // hit.
                                item.ICMS.CFOP = item.CFOP;
                                item.ICMS.CST = mVImposto.CodCST;
                            break;
                            case "IPI":
                                switch (Regra.Coluna.Trim())
                                {
                                    case "PCONT":
                                        item.IPI.VrContabil += Soma;
                                        break;
                                    case "PBASE":
                                        item.IPI.BaseCalculo += Soma;
                                        item.IPI.Aliquota = mVImposto.Aliquota;
                                        break;
                                    case "PTRIB":
                                        item.IPI.VrImposto += Soma;
                                        break;
                                    case "PISEN":
                                        item.IPI.Isento += Soma;
                                        break;
                                    case "POUT":
                                        item.IPI.Outros += Soma;
                                        break;
                                    default:
                                        break;
                                }
                                item.IPI.CFOP = item.CFOP;
                                item.IPI.CST = mVImposto.CodCST;
                                // The three checks run in order and the last true one wins:
                                // contábil 100 with base 100 gives "1"; any exempt amount gives
                                // "3". They are rerun after each line, so the final value reflects
                                // the totals after the last line.
                                if(item.IPI.VrContabil > 0)
                                {
                                    item.IPI.Tributacao = "0";
                                }
                                if(item.IPI.VrImposto > 0 || item.IPI.BaseCalculo > 0)
                                {
                                    item.IPI.Tributacao = "1";
                                }
                                if (item.IPI.Isento > 0)
                                {
                                    item.IPI.Tributacao = "3";
                                }
                                break;
                            // ICMR and ISS lines fill the columns the same way, but set no CFOP,
                            // CST or Tributacao here.
                            case "ICMR":
                                switch (Regra.Coluna.Trim())
                                {
                                    case "PCONT":
                                        item.ICMR.VrContabil += Soma;
                                        break;
                                    case "PBASE":
                                        item.ICMR.BaseCalculo += Soma;
                                        item.ICMR.Aliquota = mVImposto.Aliquota;
                                        break;
                                    case "PTRIB":
                                        item.ICMR.VrImposto += Soma;
                                        break;
                                    case "PISEN":
                                        item.ICMR.Isento += Soma;
                                        break;
                                    case "POUT":
                                        item.ICMR.Outros += Soma;
                                        break;
                                    default:
                                        break;
                                }

                                break;
                            case "ISS":
                                switch (Regra.Coluna.Trim())
                                {
                                    case "PCONT":
                                        item.ISS.VrContabil += Soma;
                                        break;
                                    case "PBASE":
                                        item.ISS.BaseCalculo += Soma;
                                        item.ISS.Aliquota = mVImposto.Aliquota;
                                        break;
                                    case "PTRIB":
                                        item.ISS.VrImposto += Soma;
                                        break;
                                    case "PISEN":
                                        item.ISS.Isento += Soma;
                                        break;
                                    case "POUT":
                                        item.ISS.Outros += Soma;
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }

                    }
                }
                // Runs only when a NOTA line fed ICMS and produced a positive contábil.
                if (contICMS)
                {
                    if (item.ICMS.VrContabil > 0)
                    {
                        // ICMS contábil is rebuilt from its parts, e.g. base 400, exempt 0, other
                        // 50 gives 450, replacing whatever the PCONT lines summed.
                        item.ICMS.VrContabil = item.ICMS.BaseCalculo + item.ICMS.Isento + item.ICMS.Outros;
                        // IPI contábil is rebuilt in the same pass and also includes the IPI tax
                        // value, e.g. base 400 plus tax 40 gives 440.
                        item.IPI.VrContabil  = item.IPI.BaseCalculo  + item.IPI.Isento  + item.IPI.Outros + item.IPI.VrImposto;
                    }

                }
                // An item left with zero ICMS contábil falls back to the SIMPLES figures when
                // those are positive.
                if(item.ICMS.VrContabil == 0)
                {

                    if (item.SIMPLES.VrContabil > 0)
                    {
                        item.ICMS = item.SIMPLES;
                    }

                }

                //Equiparar ICMR
                if(item.ICMR.VrContabil > 0)
                {
                    // ICMR, PIS and COFINS contábil, when positive, are reset to base plus exempt
                    // plus other; for PIS with base 100, CST 07 and Valor 1.65 this gives 101.65.
                    item.ICMR.VrContabil = item.ICMR.BaseCalculo + item.ICMR.Isento + item.ICMR.Outros;
                }


                //Equiparar PIS
                if (item.PIS.VrContabil > 0)
                {
                    item.PIS.VrContabil = item.PIS.BaseCalculo + item.PIS.Isento + item.PIS.Outros;
                }
                //Equiparar COFINS
                if (item.COFINS.VrContabil > 0)
                {
                    item.COFINS.VrContabil = item.COFINS.BaseCalculo + item.COFINS.Isento + item.COFINS.Outros;
                }

            }
            catch (Exception error)
            {
                // Only the inner message survives, prefixed with the class name; the original
                // exception is not attached as InnerException.
                throw new Exception("EscrituraDAL - Falha no cálculo.\n" + error.Message);
            }
        }
        /// <summary>
        /// Returns the first tax whose code equals atual exactly, case and spaces included, or a
        /// new empty MVImposto when none matches, so callers never get null.
        /// </summary>
        static MVImposto BuscaImpostos(List<MVImposto> Impostos, string atual)
        {
            
            MVImposto Retorna = new MVImposto();
            foreach(MVImposto zz in Impostos)
            {
                if(atual == zz.CodImposto)
                {
                    Retorna = zz;
                    return Retorna;
                }
            }

            // Reached only when no code matched.
            return Retorna;

        }
        /// <summary>
        /// Deduction amounts for the current item's note, set by CarregaDespesas and read by the
        /// DED* rule types; they start at zero on each new instance.
        /// </summary>
        decimal DedAPESP = 0;
        decimal DedIR = 0;
        decimal DedOUTROS = 0;
        decimal DedPREV = 0;
        decimal DedSEST = 0;
        decimal DedCOFINS = 0;
        /// <summary>
        /// Loads the deductions of the note that contains item Seq into the Ded* fields. Types
        /// without a row keep their current value, zero on a fresh instance.
        /// </summary>
        void CarregaDespesas(int Seq)
        {
            try
            {

                string Aux = "";

                using (DataSet Qry = new DataSet())
                {

                    // The join goes through SEQNOTA, so every item of the same note sees the same
                    // deductions.
                    Aux = Aux + " SELECT DED.TIPO, DED.VALOR, DED.OPERACAO " +
                                " FROM MVDEDUCOES DED " +
                                " INNER JOIN MVITENS IT ON IT.SEQNOTA = DED.SEQNOTA " +
                                " WHERE IT.SEQ = " + Seq.ToString() + " " + "";

                    Qry.Clear();
                    PesquisaDAL.Pesquisar(Aux, Qry);
                    DataTable tb;

                    // Only the first result table is read; PesquisaDAL.Pesquisar is expected to
                    // have filled it.
                    tb = Qry.Tables[0];

                    for (int i = 0; i < tb.Rows.Count; i++)
                    {
                        DataRow linha = tb.Rows[i];
                        // Each known TIPO overwrites its field, so when a type appears twice the
                        // later row wins; unknown types are ignored.
                        switch (linha["TIPO"].ToString())
                        {
                            case "APESP":
                                // decimal.Parse uses the current culture and throws on an empty or
                                // non-numeric value, which the catch below rewraps.
                                DedAPESP = decimal.Parse(linha["VALOR"].ToString());
                                break;
                            case "IR":
                                DedIR = decimal.Parse(linha["VALOR"].ToString());
                                break;
                            case "OUTROS":
                                DedOUTROS = decimal.Parse(linha["VALOR"].ToString());
                                break;
                            case "PREV":
                                DedPREV = decimal.Parse(linha["VALOR"].ToString());
                                break;
                            case "SEST":
                                DedSEST = decimal.Parse(linha["VALOR"].ToString());
                                break;
                            case "COFINS":
                                DedCOFINS = decimal.Parse(linha["VALOR"].ToString());
                                break;
                        }

                    }
                }
            }
            catch(Exception error)
            {
                throw new Exception("EscrituraDAl - CarregaDespesas - Falha no cálculo.\n" + error.Message);
            }
        }

    }

}
