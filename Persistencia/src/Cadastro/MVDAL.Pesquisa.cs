/*
 * Recalculates a note's totals in memory and builds the SQL text for its search grid. Calculo
 * walks the note's items twice. The first pass fixes rounded item values and their sum. The second
 * spreads the general discount, gathers weights and the merchandise/service split, and totals each
 * item's taxes into the note. It then fills PIS, COFINS, CSLL and ISS deduction entries when the
 * agent's flags allow, adds inside expenses, and writes the final Valor and transport weights back
 * onto the note. GetPesq reads a Selecao and concatenates a select with one column per chosen
 * display name, joins that depend on the chosen Fato flags, and a where filter for each
 * non-wildcard list, then returns the text for the caller to run.
 */
using System;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Changes the note in place and returns erroRetornar, which no path here assigns, so it
        /// comes back as it was initialised. Every item needs Produto, Produto.NCM and CFOP, every
        /// tax and deduction needs a non-null code, and nota.Agente and nota.Transportadora must be
        /// set, since all are dereferenced without checks. formaCalculo "P" is the only value that
        /// triggers the automatic tax rules.
        /// </summary>
        public static string Calculo(Modelo.Cadastro.MV nota, string formaCalculo)
        {
            string erroRetornar = "";

            decimal peso = 0;
            decimal pesoBruto = 0;
            decimal volume = 0;

            // The ISS, PIS and COFINS sums add VrDedutivel as well as Valor, so they hold the
            // whole tax whether or not it was already moved to the deductible part; the Base sums
            // feed the deduction entries.
            decimal  valorTotalISS = 0;
            decimal  valorTotalISSBase = 0;

            decimal valorTotalPIS = 0;
            decimal valorTotalPISBase = 0;
            
            decimal valorTotalCOFINS = 0;
            decimal valorTotalCOFINSBase = 0;
            
            decimal bonificacao = 0;
            decimal valorTotalItens = 0;
            decimal cumulativoItens = 0;

            // vrTotal collects the note total: discounted item values, reduced-tax adjustments,
            // note-level taxes and inside expenses, minus deductions and bonus-CFOP items.
            decimal vrTotal = 0;

            decimal vrServico = 0;
            decimal vrMercadoria = 0;

            // Note tax totals and the discount are reset so a repeated call rebuilds them from the
            // items instead of adding onto earlier results.
            nota.IPI = 0;
            nota.ICMS = 0;
            nota.ST = 0;
            nota.PIS = 0;
            nota.COFINS = 0;
            nota.ISS = 0;
            nota.II = 0;
            nota.Desconto = 0;
            decimal notaValorAux = 0;

            // Working copy of the general discount value; the second loop subtracts each item's
            // share, so the last item receives whatever truncation left over.
            decimal notaDescontoGeralValor_Inc = nota.DescontoGeralValor;

            // First pass: notaValorAux ends as the sum of the rounded, undiscounted item values,
            // the denominator for spreading the general discount.
            for (int i = 0; i < nota.Itens.Count; i++)
            {
                Modelo.Cadastro.MVItem item = nota.Itens[i];
                // Example: Quantidade 3 and Proporcao 0.3333 give 0.9999, which rounds to 1.00
                // when Produto.Multiplo is 2. Math.Round without a mode rounds midpoints to even.
                item.QuantidadeReal = Math.Round(item.Quantidade * item.Proporcao, (int)item.Produto.Multiplo);
                item.Valor = item.VrUnit * item.Quantidade;
                item.Valor = Math.Round(item.Valor, 2);

                // The sum uses the rounded value, so the split below divides by the same amounts
                // it later subtracts.
                notaValorAux += item.Valor;
            }

            //Calcular Impostos
            //Ajustar o desconto da nota por item proporcionalmente
            foreach (Modelo.Cadastro.MVItem item in nota.Itens)
            {
                // The value is rebuilt from VrUnit and Quantidade, so each item enters this pass
                // undiscounted.
                item.Valor = Math.Round(item.VrUnit * item.Quantidade, 2);

                // Presumed tax is the undiscounted item value times the NCM's AliquotaImpostoNac.
                item.ImpostoPresumido = item.Valor * item.Produto.NCM.AliquotaImpostoNac;
                cumulativoItens = item.ImpostoPresumido;

                item.DescontoPartePercGeral = nota.DescontoGeralPerc;
                // The share is this item's fraction of the value still unassigned, times the
                // discount still unassigned, truncated to cents. Example: three items of 1.00 and
                // a 1.00 discount give 1/3 × 1 = 0.333 → 0.33, then 1/2 × 0.67 = 0.335 → 0.33,
                // then 1/1 × 0.34 = 0.34, so the shares add to exactly 1.00. When no value
                // remains, the share is left unchanged.
                if (notaValorAux != 0)
                {
                    item.DescontoParteValorGeral = item.Valor / notaValorAux * notaDescontoGeralValor_Inc;
                    item.DescontoParteValorGeral = Math.Truncate(item.DescontoParteValorGeral * 100) / 100;
                }

                // The general percent and value are added to the item's own percent and value
                // parts, so the item discount combines both.
                item.DescontoPartePerc = item.DescontoPartePerc + item.DescontoPartePercGeral;
                item.DescontoParteValor = item.DescontoParteValor + item.DescontoParteValorGeral;

                // Example: Valor 200.00, DescontoParteValor 5.00 and DescontoPartePerc 10 give 5 +
                // 200 × 10 / 100 = 25.00.
                item.Desconto = item.DescontoParteValor + item.Valor * item.DescontoPartePerc / 100;

                // Both running amounts drop before the next item. notaValorAux must lose the value
                // before the discount is taken off below, matching how the first pass summed it.
                notaDescontoGeralValor_Inc -= item.DescontoParteValorGeral;
                notaValorAux -= item.Valor;

                // Truncation, not rounding, keeps a discount from rising by a cent; nota.Desconto
                // is the sum of these truncated values.
                item.Desconto = Math.Truncate(item.Desconto * 100) / 100;
                item.Valor = item.Valor - item.Desconto;

                nota.Desconto += item.Desconto;

                // A discount larger than the value leaves a negative amount. It is clamped to zero
                // after the full discount has already been added to nota.Desconto.
                if (item.Valor < 0) item.Valor = 0;

                // Natureza "S" counts as service; any other value, including null, counts as
                // merchandise.
                if (item.Produto.Natureza == "S")
                    vrServico += item.Valor;
                else
                    vrMercadoria += item.Valor;

                // Weights and volume use Quantidade scaled by Proporcao and the product's factors,
                // and stay unrounded until the transport totals at the end.
                item.PesoLiquido = item.Quantidade * item.Proporcao * item.Produto.Peso;
                item.PesoBruto = item.Quantidade * item.Proporcao * item.Produto.PesoBruto;
                item.Volume = item.Quantidade * item.Proporcao * item.Produto.Volume;
                peso += item.PesoLiquido;
                pesoBruto += item.PesoBruto;
                volume += item.Volume;

                if (item.Propriedade == "T" || item.Propriedade == "C")
                    bonificacao += item.Valor;

                // Items whose CFOP has Bonificacao "S" are summed here and subtracted from the
                // note total at the end, after their value has been added to vrTotal.
                if (item.CFOP.Bonificacao == "S")
                    valorTotalItens += item.Valor;

                //CASO SEJA AUTOMATICO, CALCULA OS IMPOSTOS
                if (formaCalculo == "P")
                {
                    // Runs once per item and receives the whole note. This item's Impostos are
                    // read only after it returns, so any taxes it sets are totalled below.
                    Persistencia.Configuracao.RegraImpostoDAL.Integrar(nota);
                }

                //TOTALIZAR OS IMPOSTOS
                foreach (Modelo.Cadastro.MVImposto imposto in item.Impostos)
                {
                    // Codes are trimmed before comparison, so codes padded with spaces still
                    // match; a null CodImposto would throw.
                    if (imposto.CodImposto.Trim() == "ISS")
                    {
                        valorTotalISS += imposto.Valor;
                        valorTotalISS += imposto.VrDedutivel;
                        valorTotalISSBase += imposto.VrBase;

                    }
                    if (imposto.CodImposto.Trim() == "PIS")
                    {
                        valorTotalPIS += imposto.Valor;
                        valorTotalPIS += imposto.VrDedutivel;
                        valorTotalPISBase += imposto.VrBase;
                    }
                    if (imposto.CodImposto.Trim() == "COFINS")
                    {
                        valorTotalCOFINS += imposto.Valor;
                        valorTotalCOFINS += imposto.VrDedutivel;
                        valorTotalCOFINSBase += imposto.VrBase;
                    }

                    // FlagSomaNota decides how a tax counts toward the note. "+" adds its Valor to
                    // the matching note total and "-" subtracts it. Any other flag leaves the note
                    // totals untouched, while the ISS, PIS and COFINS sums above still include the
                    // tax. Code ICMR feeds nota.ST.
                    if (imposto.FlagSomaNota == "+")
                    {
                        if (imposto.CodImposto.Trim() == "IPI")
                            nota.IPI += imposto.Valor;
                        if (imposto.CodImposto.Trim() == "ICMS")
                            nota.ICMS += imposto.Valor;
                        if (imposto.CodImposto.Trim() == "ICMR")
                            nota.ST += imposto.Valor;
                        if (imposto.CodImposto.Trim() == "ISS")
                            nota.ISS += imposto.Valor;
                        if (imposto.CodImposto.Trim() == "PIS")
                            nota.PIS += imposto.Valor;
                        if (imposto.CodImposto.Trim() == "COFINS")
                            nota.COFINS += imposto.Valor;
                        if (imposto.CodImposto.Trim() == "II")
                            nota.II += imposto.Valor;

                    }

                    if (imposto.FlagSomaNota == "-")
                    {
                        if (imposto.CodImposto.Trim() == "IPI")
                            nota.IPI -= imposto.Valor;
                        if (imposto.CodImposto.Trim() == "ICMS")
                            nota.ICMS -= imposto.Valor;
                        if (imposto.CodImposto.Trim() == "ICMR")
                            nota.ST -= imposto.Valor;
                        if (imposto.CodImposto.Trim() == "ISS")
                            nota.ISS -= imposto.Valor;
                        if (imposto.CodImposto.Trim() == "PIS")
                            nota.PIS -= imposto.Valor;
                        if (imposto.CodImposto.Trim() == "COFINS")
                            nota.COFINS -= imposto.Valor;
                        if (imposto.CodImposto.Trim() == "II")
                            nota.II -= imposto.Valor;

                        // A subtracted tax is also taken off VrDesoneracao, once on each call.
                        imposto.VrDesoneracao -= imposto.Valor;
                    }

                    // FlagSomaRed adds or subtracts the tax's VrRedImposto from the note total,
                    // independently of FlagSomaNota.
                    if (imposto.FlagSomaRed == "+")
                        vrTotal += imposto.VrRedImposto;

                    if (imposto.FlagSomaRed == "-")
                        vrTotal -= imposto.VrRedImposto;

                }
                // After truncation the item value is already in cents; the rounding keeps vrTotal
                // a sum of two-decimal amounts.
                item.Valor = Math.Round(item.Valor, 2);
                // The discounted item value enters the note total once, after its tax adjustments.
                vrTotal += item.Valor;
            }


            //DEDUZIR PIS COFINS
            if (nota.Agente.FlagDeducaoPISCOFINS == "S" && valorTotalISSBase >= Modelo.Configuracao.RegraNegocio.VrLimiteDeducao)
            {
                // Each matched entry gets its amount, its base and an effective rate of Valor /
                // VrBase × 100, falling back to 1 when the base is zero. Example: PIS 6.50 on a
                // base of 1000.00 gives 0.65.
                for (int i = 0; i < nota.Deducoes.Count; i++)
                {
                    switch (nota.Deducoes[i].Tipo.Trim())
                    {
                        case "PIS":
                            nota.Deducoes[i].Valor = valorTotalPIS;
                            nota.Deducoes[i].VrBase = valorTotalPISBase;
                            nota.Deducoes[i].Aliquota = 1;
                            if (nota.Deducoes[i].VrBase != 0)
                            {
                                nota.Deducoes[i].Aliquota = nota.Deducoes[i].Valor / nota.Deducoes[i].VrBase * 100;
                            }
                            nota.Deducoes[i].Operacao = "-";
                            nota.Deducoes[i].OperacaoNome = "Subtrai";

                            break;

                        case "COFINS":
                            nota.Deducoes[i].Valor = valorTotalCOFINS;
                            nota.Deducoes[i].VrBase = valorTotalCOFINSBase;
                            nota.Deducoes[i].Aliquota = 1;
                            if (nota.Deducoes[i].VrBase != 0)
                            {
                                nota.Deducoes[i].Aliquota = nota.Deducoes[i].Valor / nota.Deducoes[i].VrBase * 100;
                            }
                            nota.Deducoes[i].Operacao = "-";
                            nota.Deducoes[i].OperacaoNome = "Subtrai";

                            break;

                        // CSLL comes from the ISS base and not from any item tax. Example: a base
                        // of 1000.00 gives 10.00 at a rate of 1.
                        case "CSLL":
                            nota.Deducoes[i].Valor = valorTotalISSBase * 0.01m;
                            nota.Deducoes[i].VrBase = valorTotalISSBase;
                            nota.Deducoes[i].Aliquota = 1;
                            if (nota.Deducoes[i].VrBase != 0)
                            {
                                nota.Deducoes[i].Aliquota = nota.Deducoes[i].Valor / nota.Deducoes[i].VrBase * 100;
                            }
                            nota.Deducoes[i].Operacao = "-";
                            nota.Deducoes[i].OperacaoNome = "subtrai";
                            break;

                    }
                }

                //Mover o PIS COFINS alocado no item para o VrDedutivel
                foreach (Modelo.Cadastro.MVItem item in nota.Itens)
                {
                    foreach (Modelo.Cadastro.MVImposto imposto in item.Impostos)
                    {
                        if (imposto.CodImposto.Trim() == "PIS" || imposto.CodImposto.Trim() == "COFINS")
                        {
                            imposto.VrDedutivel += imposto.Valor;
                            imposto.Valor = 0;
                        }
                    }
                }
            }


            //DEDUZIR ISS
            if (nota.Agente.FlagDeducaoISS == "S")
            {
                for (int i = 0; i < nota.Deducoes.Count; i++)
                {
                    switch (nota.Deducoes[i].Tipo.Trim())
                    {
                        case "ISS":
                            nota.Deducoes[i].Valor = valorTotalISS;
                            nota.Deducoes[i].VrBase = valorTotalISSBase;
                            nota.Deducoes[i].Aliquota = 1;
                            if (nota.Deducoes[i].VrBase != 0)
                            {
                                nota.Deducoes[i].Aliquota = nota.Deducoes[i].Valor / nota.Deducoes[i].VrBase * 100;
                            }
                            nota.Deducoes[i].Operacao = "-";
                            nota.Deducoes[i].OperacaoNome = "Subtrai";
                            
                            break;
                    }
                }

                //Mover o ISS alocado no item para o VrDedutivel
                foreach (Modelo.Cadastro.MVItem item in nota.Itens)
                {
                    foreach (Modelo.Cadastro.MVImposto imposto in item.Impostos)
                    {
                        if (imposto.CodImposto.Trim() == "ISS")
                        {
                            imposto.VrDedutivel += imposto.Valor;
                            imposto.Valor = 0;
                        }
                    }
                }


            }
            // Note-level tax totals are added once, after the item loop, so taxes flagged "-"
            // lower the total.
            vrTotal += nota.IPI + nota.ICMS + nota.ST + nota.ISS + nota.PIS + nota.COFINS + nota.II;

            //ZERAR O DESCONTO PARA NÃO AFETAR O DESCONTO DOS ITENS
            nota.DescontoGeralPerc = 0;
            nota.DescontoGeralValor = 0;

            // Every deduction entry is summed, including ones whose Tipo no switch handles; those
            // keep whatever Valor they already held.
            nota.VrDeducoes = 0;
            foreach (Modelo.Cadastro.MVDeducao deducao in nota.Deducoes)
            {
                nota.VrDeducoes += deducao.Valor;
            }
            vrTotal -= nota.VrDeducoes;

            //DESPESAS
            nota.VrDespesaDentro = 0;
            nota.VrDespesaFora = 0;
            // FlagDentroFora "D" marks an expense inside the note, which is added to the total.
            // Any other value, including null, goes to VrDespesaFora, which is stored but not
            // added.
            foreach (Modelo.Cadastro.MVDespesa despesa in nota.Despesas)
            {
                if (despesa.FlagDentroFora == "D")
                    nota.VrDespesaDentro += despesa.Valor;

                if (despesa.FlagDentroFora != "D")
                    nota.VrDespesaFora += despesa.Valor;
            }
            vrTotal += nota.VrDespesaDentro;

            // Bonus-CFOP items come back out here, so their value counts in VrMercadoria or
            // VrServico but not in Valor.
            vrTotal -= valorTotalItens;

            // The total is clamped at zero before rounding, e.g. when deductions exceed the items.
            if (vrTotal < 0)
            {
                vrTotal = 0;
            }

            // Merchandise and service totals are rounded separately and need not add up to Valor,
            // which also carries taxes, expenses and deductions.
            nota.Valor = Math.Round(vrTotal, 2);
            nota.VrMercadoria = Math.Round(vrMercadoria, 2);
            nota.VrServico = Math.Round(vrServico, 2);

            // Weights are truncated to four decimals, e.g. 12.345678 becomes 12.3456; volume goes
            // through Util.Truncar with 4 as its second argument.
            nota.Transportadora.PesoLiquido = Math.Truncate(peso * 10000) / 10000;
            nota.Transportadora.PesoBruto = Math.Truncate(pesoBruto * 10000) / 10000;
            nota.Transportadora.Cubagem = Modelo._Util.Util.Truncar(volume, 4);
            return erroRetornar;
        }

        /// <summary>
        /// Builds the grid query from selecao and writes "*" back into any of its filter lists that
        /// was blank. With MostrarItens each note gives one row per item; without it, one row per
        /// note. Selection values are concatenated directly into the text.
        /// </summary>
        public static string GetPesq(Modelo.Cadastro.Selecao selecao)
        {
            string query = "";
            query += " select ";

            // Top caps the number of rows returned.
            query += " top " + selecao.Top.ToString() + " ";

            // Id always comes first, so every optional column can start with a comma. Names in
            // Colunas must match the display labels exactly: an unknown name adds nothing, and a
            // repeated name adds its column twice.
            query += " MV.Seq as 'Id' ";
            foreach (string coluna in selecao.Colunas)
            {
                if (coluna == "Filial")
                {
                    query += ", MV.Filial as Filial ";
                }
                if (coluna == "Série")
                {
                    query += ", MV.Serie as 'Série' ";
                }
                if (coluna == "Subsérie")
                {
                    query += ", MV.Subserie as 'Subsérie' ";
                }
                if (coluna == "Número")
                {
                    query += ", MV.Numero as 'Número' ";
                }
                if (coluna == "Fato")
                {
                    query += ", MV.Fato as 'Fato' ";
                }
                if (coluna == "Agente")
                {
                    // The agent code comes from a table chosen by Fato: MVClifor for SAI/ENT,
                    // MVInternos for SIN/EIN and MVTransferencias for STF/ETF. Other Fato values
                    // and missing rows give ''. These subqueries run per row and do not rely on
                    // the joins added later.
                    query += ", case ";
                    query += "   when MV.Fato = 'SAI' or MV.Fato = 'ENT' then coalesce((select Clifor from MVClifor where MVClifor.SeqNota = MV.Seq), '') ";
                    query += "   when MV.Fato = 'SIN' or MV.Fato = 'EIN' then coalesce((select CCusto  from MVInternos where MVInternos.SeqNota = MV.Seq), '') ";
                    query += "   when MV.Fato = 'STF' or MV.Fato = 'ETF' then coalesce((select Filial  from MVTransferencias where MVTransferencias.SeqNota   = MV.Seq), '') ";
                    query += " else '' ";
                    query += " end as Agente ";
                }
                if (coluna == "Nome do Agente")
                {
                    // Name and city use the same Fato branches, looking up Clifor, CCustos or
                    // Filiais through the matching link table.
                    query += ", case ";
                    query += "   when MV.Fato = 'SAI' or MV.Fato = 'ENT' then coalesce((select Clifor.NomeReduzido from Clifor, MVClifor where SeqNota = MV.Seq and Clifor.Codigo = MVClifor.Clifor), '') ";
                    query += "   when MV.Fato = 'SIN' or MV.Fato = 'EIN' then coalesce((select CCustos.NomeReduzido  from CCustos,  MVInternos where SeqNota = MV.Seq and CCustos.Codigo  = MVInternos.CCusto), '') ";
                    query += "   when MV.Fato = 'STF' or MV.Fato = 'ETF' then coalesce((select Filiais.Nome          from Filiais,  MVTransferencias where SeqNota = MV.Seq and Filiais.Codigo = MVTransferencias.Filial), '') ";
                    query += " else '' ";
                    query += " end as 'Nome do Agente' ";
                }
                if (coluna == "Cidade")
                {
                    query += ", case ";
                    query += "   when MV.Fato = 'SAI' or MV.Fato = 'ENT' then coalesce((select Clifor.Cidade from Clifor, MVClifor where SeqNota = MV.Seq and Clifor.Codigo = MVClifor.Clifor), '') ";
                    query += "   when MV.Fato = 'SIN' or MV.Fato = 'EIN' then coalesce((select CCustos.Cidade  from CCustos,  MVInternos where SeqNota = MV.Seq and CCustos.Codigo  = MVInternos.CCusto), '') ";
                    query += "   when MV.Fato = 'STF' or MV.Fato = 'ETF' then coalesce((select Filiais.Cidade          from Filiais,  MVTransferencias where SeqNota = MV.Seq and Filiais.Codigo = MVTransferencias.Filial), '') ";
                    query += " else '' ";
                    query += " end as 'Cidade' ";
                }
                if (coluna.Equals("Operação"))
                {
                    query += ", MV.Operacao as 'Operação' ";
                }
                if (coluna.Equals("Natureza"))
                {
                    query += ", MV.Natureza as 'Natureza' ";
                }
                if (coluna.Equals("Tipo Nota"))
                {
                    // Single-letter codes are shown as words; an unknown code passes through
                    // unchanged.
                    query += ", case ";
                    query += "   when MV.TipoNota = 'N' then 'Normal' ";
                    query += "   when MV.TipoNota = 'R' then 'Remessa' ";
                    query += "   when MV.TipoNota = 'S' then 'Simbólica' ";
                    query += " else MV.TipoNota ";
                    query += " end as 'Tipo Nota' ";
                }
                if (coluna.Equals("Data de Emissão"))
                {
                    // Style 103 formats the date as dd/mm/yyyy text.
                    query += ", convert(char(10), MV.DataEmissao, 103) as 'Data Emissão' ";
                }
                if (coluna.Equals("Data de Entrada ou Saída"))
                {
                    query += ", convert(char(10), MV.DataEntSai, 103) as 'Data Ent Saída' ";
                }
                if (coluna.Equals("Status"))
                {
                    query += ", case ";
                    query += "   when MV.Status = 'N' then 'Normal' ";
                    query += "   when MV.Status = 'C' then 'Cancelado' ";
                    query += " else MV.Status ";
                    query += " end as 'Status' ";
                }
                if (coluna.Equals("Tipo Emissão"))
                {
                    query += ", case "; 
                    query += "   when MV.FlagEmissao = 'P' then 'Própria' ";
                    query += "   when MV.FlagEmissao = 'T' then 'Terceiro' ";
                    query += " else MV.FlagEmissao ";
                    query += " end as 'Emissão' ";
                }
                if (coluna.Equals("Valor da Nota"))
                {
                    query += ", MV.Valor as 'Vr Nota' ";
                }
                if (coluna.Equals("Valor da Mercadoria"))
                {
                    query += ", MV.VrMercadoria as 'Vr Merc' ";
                }
                if (coluna.Equals("Valor do Serviço"))
                {
                    query += ", MV.VrServico as 'Vr Serv' ";
                }
                if (coluna.Equals("Destinação"))
                {
                    query += ", case ";
                    query += "   when MV.Destinacao = 'R' then 'Revenda' ";
                    query += "   when MV.Destinacao = 'C' then 'Consumo' ";
                    query += "   when MV.Destinacao = 'I' then 'Industr' ";
                    query += "   when MV.Destinacao = 'A' then 'Ativo' ";
                    query += " else MV.Destinacao ";
                    query += " end as 'Destinação' ";
                }
                if (coluna.Equals("Base da Comissão"))
                {
                    query += ", MV.ComissaoBase as 'Base Comissão' ";
                }
                if (coluna.Equals("Valor da Comissão"))
                {
                    query += ", MV.ComissaoVr as 'Vr Comissão' ";
                }
                if (coluna.Equals("Percentual da Comissão"))
                {
                    query += ", MV.ComissaoPerc as '% Comissão' ";
                }
                if (coluna.Equals("Valor Desconto"))
                {
                    query += ", MV.Desconto as 'Desconto' ";
                }
                if (coluna.Equals("Valor Dedução"))
                {
                    query += ", MV.Deducao as 'Dedução' ";
                }
                if (coluna.Equals("Despesa Dentro"))
                {
                    query += ", MV.DespesaDentro as 'Despesa Dentro' ";
                }
                if (coluna.Equals("Despesa Fora"))
                {
                    query += ", MV.DespesaFora as 'Despesa Fora' ";
                }
                if (coluna.Equals("C de Custo"))
                {
                    query += ", MV.CCusto as 'C Custo' ";
                }
                if (coluna.Equals("Protocolo NFe"))
                {
                    query += ", MV.ProtocoloNFe as 'Protocolo NFe' ";
                }
                if (coluna.Equals("Chave NFe"))
                {
                    query += ", MV.ChaveNFe as 'Chave NFe' ";
                }
                if (coluna.Equals("Motivo NFe"))
                {
                    query += ", MV.NFeMotivo as 'Motivo NFe' ";
                }
                if (coluna.Equals("Forma Emissão NFe"))
                {
                    query += ", MV.NFeFormaEmissao as 'Forma Emissão NFe' ";
                }
                if (coluna.Equals("Motivo"))
                {
                    query += ", MV.Motivo as 'Motivo' ";
                }
                // Without item rows, Vendedor comes from one item chosen by top 1 with no order
                // by. With item rows, each row shows its own item's Vendedor.
                if (!selecao.MostrarItens)
                {
                    if (coluna.Equals("Vendedor"))
                    {
                        query += ", (select top 1 MVItens.Vendedor from MVItens where MVItens.SeqNota = MV.Seq) as 'Vendedor' ";
                    }
                }

                if (selecao.MostrarItens)
                {
                    if (coluna.Equals("Item"))
                    {
                        query += ", MVItens.Item as 'Item' ";
                    }
                    if (coluna.Equals("Produto"))
                    {
                        query += ", MVItens.Produto as 'Produto' ";
                    }
                    if (coluna.Equals("Nome do Produto"))
                    {
                        query += ", MVItens.Nome as 'Nome' ";
                    }
                    if (coluna.Equals("Quantidade"))
                    {
                        query += ", MVItens.Quantidade as 'Quantidade' ";
                    }
                    if (coluna.Equals("Unidade"))
                    {
                        query += ", MVItens.Unidade as 'Un.' ";
                    }
                    if (coluna.Equals("Proporção"))
                    {
                        query += ", MVItens.Proporcao as 'Proporção' ";
                    }
                    if (coluna.Equals("Preço Unit"))
                    {
                        query += ", MVItens.PrecoUnit as 'Preço Unit' ";
                    }
                    if (coluna.Equals("Vr Item"))
                    {
                        query += ", MVItens.Valor as 'Vr Item' ";
                    }
                    if (coluna.Equals("Custo"))
                    {
                        query += ", MVItens.Custo as 'Custo' ";
                    }
                    if (coluna.Equals("Custo Médio"))
                    {
                        query += ", MVItens.CustoMedioAtual as 'C Médio' ";
                    }
                    if (coluna.Equals("Vendedor"))
                    {
                        query += ", MVItens.Vendedor as 'Vendedor' ";
                    }
                    if (coluna.Equals("CFOP"))
                    {
                        query += ", MVItens.CFOP as 'CFOP' ";
                    }
                    if (coluna.Equals("Destinação Item"))
                    {
                        query += ", case ";
                        query += "   when MVItens.Destinacao = 'R' then 'Revenda' ";
                        query += "   when MVItens.Destinacao = 'C' then 'Consumo' ";
                        query += "   when MVItens.Destinacao = 'I' then 'Industr' ";
                        query += "   when MVItens.Destinacao = 'A' then 'Ativo' ";
                        query += " else MVItens.Destinacao ";
                        query += " end as 'Dest Item' ";
                    }
                    if (coluna.Equals("Qualidade"))
                    {
                        query += ", MVItens.Qualidade as 'Qualidade' ";
                    }
                    
                }
            }
            

            //from ---------------------------------------------------
            if (selecao.MostrarItens)
            {
                // MVItens and MV are combined as a plain comma join, and the MVItens.SeqNota =
                // MV.Seq condition in the where clause pairs them. The ReadUncommitted hints read
                // without waiting for locks and may see uncommitted rows.
                query += " from MVItens (ReadUncommitted), MV (ReadUncommitted) ";
            }
            else
            {
                query += " from MV (ReadUncommitted) ";
            }

            // Link tables are left joined only when a matching Fato is selected, because the agent
            // and vendor filters below use their columns.
            if (selecao.FatoSAI || selecao.FatoENT)
            {
                query += "  left join MVClifor (ReadUncommitted) ";
                query += "         on MVClifor.SeqNota = MV.Seq ";
            }
            if (selecao.FatoETF || selecao.FatoSTF)
            {
                query += " left join MVTransferencias (ReadUncommitted) ";
                query += "        on MVTransferencias.SeqNota = MV.Seq ";
            }
            if (selecao.FatoEIN || selecao.FatoSIN)
            {
                query += " left join MVInternos (ReadUncommitted) ";
                query += "        on MVInternos.SeqNota = MV.Seq ";
            }

            // where ---------------------------------------------------
            query += " where MV.Seq > 0 ";

            //NOTA LISTA
            if (selecao.NotaLista.ToString().Trim().Equals(""))
            {
                selecao.NotaLista = "*";
            }

            // A blank list is normalised to "*" inside selecao itself, and "*" means no filter.
            // Any other value goes to GetWhere, whose text is appended after the fixed where
            // MV.Seq > 0 condition. The same pattern repeats for each list below.
            if (!selecao.NotaLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.Seq", selecao.NotaLista);
            }

            //NUMERACAO LISTA
            if (selecao.NumeracaoLista.ToString().Trim().Equals(""))
            {
                selecao.NumeracaoLista = "*";
            }

            if (!selecao.NumeracaoLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.Numero", selecao.NumeracaoLista);
            }

            //PRODUTO LISTA
            if (selecao.MostrarItens)
            {
                // This condition is added only with item rows, matching the comma join in from.
                query += "   and MVItens.SeqNota = MV.Seq ";

                if (selecao.ProdutoLista.ToString().Trim().Equals(""))
                {
                    selecao.ProdutoLista = "*";
                }

                if (!selecao.ProdutoLista.ToString().Trim().Equals("*"))
                {
                    query += Persistencia._Util.UtilPersistencia.GetWhere("MVItens.Produto", "" + selecao.ProdutoLista);
                }
            }

            //FATO ...
            string fatoEntradaN = "";
            string fatoSaidaN = "";
            string fatoSaidaT = "";
            string fatoEntradaT = "";
            string fatoEntradaC = "";
            string fatoSaidaC = "";
            
            // An unselected Fato flag leaves an empty string in the in list, and that slot matches
            // only rows whose Fato is ''. Example: with only FatoSAI and FatoENT set, the list is
            // in ('SAI', '', '', 'ENT', '', ''). With no flag set, only rows with Fato '' pass.
            if (selecao.FatoSAI) fatoEntradaN = "SAI";
            if (selecao.FatoSIN) fatoSaidaN = "SIN";
            if (selecao.FatoSTF) fatoSaidaT = "STF";
            if (selecao.FatoENT) fatoEntradaT = "ENT";
            if (selecao.FatoEIN) fatoEntradaC = "EIN";
            if (selecao.FatoETF) fatoSaidaC = "ETF";
            
            query += " and MV.Fato in ('" + fatoEntradaN + "', '" + fatoSaidaN + "', '" + fatoSaidaT + "', '" + fatoEntradaT + "', '" + fatoEntradaC + "', '" + fatoSaidaC + "')  ";
            
            //FILIAL LISTA
            if (selecao.FilialLista.ToString().Trim().Equals(""))
            {
                selecao.FilialLista = "*";
            }

            if (!selecao.FilialLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.Filial", "" + selecao.FilialLista);
            }

            //SERIE LISTA
            if (selecao.SerieLista.ToString().Trim().Equals(""))
            {
                selecao.SerieLista = "*";
            }

            if (!selecao.SerieLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.Serie", "" + selecao.SerieLista);
            }

            //SUBSERIE LISTA
            if (selecao.SubSerieLista.ToString().Trim().Equals(""))
            {
                selecao.SubSerieLista = "*";
            }

            if (!selecao.SubSerieLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.SubSerie", "" + selecao.SubSerieLista);
            }

            // Builds one parenthesised group for each selected Fato family. Each group restricts
            // that family's agent column (MVClifor.Clifor, MVInternos.CCusto or
            // MVTransferencias.Filial) through GetWhere, and the groups are joined with or, so a
            // note passes when its own family's agent matches. A blank AgenteLista becomes "*"
            // before it is passed on.
            if (selecao.AgenteLista != "" || selecao.AgenteLista != "*")
            {
                //ANEXAR AOS ITENS DO WHERE EM TODOS OS FATOS O FILTRO POR AGENTE (COD POR SE, CLIFOR, CCUSTOS, ETC)
                string whereAgenteSaida = "";
                string whereAgenteInterno = "";
                string whereAgenteTransferencia = "";

                if (selecao.AgenteLista.ToString().Trim() == "")
                {
                    selecao.AgenteLista = "*";
                }

                if (selecao.FatoSAI || selecao.FatoENT)
                {
                    whereAgenteSaida += " ( (MV.Fato = 'SAI' or MV.Fato = 'ENT') ";
                    whereAgenteSaida += Persistencia._Util.UtilPersistencia.GetWhere("MVClifor.Clifor", "" + selecao.AgenteLista);
                    whereAgenteSaida += " )  ";
                }

                if (selecao.FatoSIN || selecao.FatoEIN)
                {
                    // "or" is prepended only when an earlier group was built, so the first group
                    // never starts with it.
                    if (!whereAgenteSaida.Equals("") || !whereAgenteSaida.Equals("")) whereAgenteInterno += " or ";

                    whereAgenteInterno += " ( (MV.Fato = 'SIN' or MV.Fato = 'EIN') ";
                    whereAgenteInterno += Persistencia._Util.UtilPersistencia.GetWhere("MVInternos.CCusto", "" + selecao.AgenteLista);
                    whereAgenteInterno += " )  ";
                }

                if (selecao.FatoSTF || selecao.FatoETF)
                {
                    if (!whereAgenteSaida.Equals("") || !whereAgenteSaida.Equals("") || !whereAgenteInterno.Equals("")) whereAgenteTransferencia += " or ";

                    whereAgenteTransferencia += " ( (MV.Fato = 'STF' or MV.Fato = 'ETF') ";
                    whereAgenteTransferencia += Persistencia._Util.UtilPersistencia.GetWhere("MVTransferencias.Filial", "" + selecao.AgenteLista);
                    whereAgenteTransferencia += " )  ";
                }

                // The combined group is added only when at least one Fato family was selected.
                if (!whereAgenteSaida.Equals("") || !whereAgenteInterno.Equals("") || !whereAgenteTransferencia.Equals(""))
                {
                    query += " and ( " + whereAgenteSaida + whereAgenteInterno + whereAgenteTransferencia + " ) ";
                }
            }


            //OPERACAO LISTA
            if (selecao.OperacaoLista.ToString().Trim().Equals(""))
            {
                selecao.OperacaoLista = "*";
            }

            if (!selecao.OperacaoLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.Operacao", "" + selecao.OperacaoLista);
            }

            //VENDEDOR LISTA
            if (selecao.VendedorLista.ToString().Trim().Equals(""))
            {
                selecao.VendedorLista = "*";
            }

            // Vendor filtering applies to SAI/ENT notes through MVClifor.Vendedor, so it needs the
            // MVClifor join, which only FatoSAI or FatoENT adds. Notes with other Fato values fail
            // this condition.
            if (!selecao.VendedorLista.ToString().Trim().Equals("*"))
            {
                query += " and (  ";
                query += " ( MV.Fato = 'SAI' or MV.Fato = 'ENT') " + Persistencia._Util.UtilPersistencia.GetWhere("MVClifor.Vendedor",  "" + selecao.VendedorLista);
                
                query += " )  ";
            }

            //CC LISTA
            if (selecao.CCustoLista.ToString().Trim().Equals(""))
            {
                selecao.CCustoLista = "*";
            }

            if (!selecao.CCustoLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.CCUsto", "" + selecao.CCustoLista);
            }

            //NATUREZA
            if (selecao.NaturezaLista.ToString().Trim().Equals(""))
            {
                selecao.NaturezaLista = "*";
            }

            if (!selecao.NaturezaLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.Natureza", "" + selecao.NaturezaLista);
            }

            //CFOP
            if (selecao.MostrarItens)
            {

                // CFOP is an item column, so its filter applies only when item rows are selected.
                if (selecao.CFOPLista.ToString().Trim().Equals(""))
                {
                    selecao.CFOPLista = "*";
                }

                if (!selecao.CFOPLista.ToString().Trim().Equals("*"))
                {
                    query += Persistencia._Util.UtilPersistencia.GetWhere("MVItens.CFOP", "" + selecao.CFOPLista);
                }
            }
            // Both date ranges always apply. The upper bounds carry 23:59:59 so notes from the
            // last day are included, and dates are written as yyyyMMdd text for the server to
            // convert.
            query += " and MV.DataEmissao between '" + selecao.DataEmissaoInf.ToString("yyyyMMdd") + "' and '" + selecao.DataEmissaoSup.ToString("yyyyMMdd 23:59:59") + "' ";
            query += " and MV.DataEntSai between '" + selecao.DataEntSaiInf.ToString("yyyyMMdd") + "' and '" + selecao.DataEntSaiSup.ToString("yyyyMMdd 23:59:59") + "' ";

            //STATUS ...
            string statusAtiva = "";
            string statusCancelada = "";
            
            // Status follows the same empty-slot pattern as Fato; with neither flag set, only rows
            // with Status '' match.
            if (selecao.StatusNormal) statusAtiva = "N";
            if (selecao.StatusCancelado) statusCancelada = "C";
            
            query += " and MV.Status in ('" + statusAtiva + "', '" + statusCancelada + "')  ";


            //DESTINACAO LISTA
            if (selecao.DestinacaoLista.ToString().Trim().Equals(""))
            {
                selecao.DestinacaoLista = "*";
            }

            if (!selecao.DestinacaoLista.ToString().Trim().Equals("*"))
            {
                query += Persistencia._Util.UtilPersistencia.GetWhere("MV.Destinacao",  "" + selecao.DestinacaoLista);
            }

            //ORDEM
            if (selecao.MostrarItens)
            {
                // Ordering by note and then, with item rows, by item number keeps each note's
                // items together.
                query += " order by MV.Seq, MVItens.Item ";
            }
            else
            {
                query += " order by MV.Seq ";
            }

            return query;
        }
    }
}
