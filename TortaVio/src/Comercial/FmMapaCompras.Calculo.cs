/*
 * Builds a stock replenishment map for purchasing and turns it into purchase requests. Calculo
 * checks the three curve correction factors and turns the filter text boxes into SQL fragments. It
 * runs one query returning per-product stock, turnover, open order quantities and limits, and maps
 * each row into a ProdutoGiro. It can then merge similar products and derives daily turnover,
 * availability, quantity to replenish and excess. It fills the fields reposicoes (bound to
 * GridReposicao), solicitacoes (rows with positive ARepor, bound to CmSolicitacoes) and dias.
 * CmGerarSolicitacoes_Click works from the solicitacoes list Calculo last built, so Calculo must
 * run first.
 */
using Persistencia._Util;
using Persistencia.Cadastro;
using Persistencia.Comercial;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo._Util;
using Persistencia.Financeiro;

namespace TortaVio.Comercial;

public partial class FmMapaCompras : Form
{
    /// <summary>
    /// Runs the whole calculation and binds the results to both grids. Nothing is returned; the
    /// outcome is the rebuilt reposicoes and solicitacoes fields, or an error provider mark or
    /// message box when input or the query fails.
    /// </summary>
    private void Calculo()
    {
        // A blank filter list is replaced by "*", which the checks further down read as no filter,
        // so an empty box never produces a SQL fragment.
        if (TbFiliaisLista.Text.Trim() == "")
        {
            TbFiliaisLista.Text = "*";
        }
        if (TbCategoriasLista.Text.Trim() == "")
        {
            TbCategoriasLista.Text = "*";
        }
        if (TbTiposLista.Text.Trim() == "")
        {
            TbTiposLista.Text = "*";
        }
        if (TbFatosLista.Text.Trim() == "")
        {
            TbFatosLista.Text = "*";
        }

        // The factors are checked in order A, B, C and each error mark is cleared before its
        // check. Only the first invalid factor gets marked, and the calculation stops there with
        // focus moved to BtSair. A non-empty result from Util.ConsistirNum is taken as the error.
        CmErro.SetError(TbFatorA, "");
        if ((Util.ConsistirNum(TbFatorA.Text, 2, 0, 999) != ""))
        {
            CmErro.SetError(TbFatorA, "Fator de correção para a curva A inválido.");
            BtSair.Focus();
        }
        else
        {
            CmErro.SetError(TbFatorB, "");
            if ((Util.ConsistirNum(TbFatorB.Text, 2, 0, 999) != ""))
            {
                CmErro.SetError(TbFatorB, "Fator de correção para a curva B inválido.");
                BtSair.Focus();
            }
            else
            {
                CmErro.SetError(TbFatorC, "");
                if ((Util.ConsistirNum(TbFatorC.Text, 2, 0, 999) != ""))
                {
                    CmErro.SetError(TbFatorC, "Fator de correção para a curva C inválido.");
                    BtSair.Focus();
                }
                else
                {
                    // Parsing is reached only after all three factors passed Util.ConsistirNum.
                    // Each factor is a percentage applied later as 1 + factor / 100.
                    decimal fatorA = decimal.Parse(TbFatorA.Text);
                    decimal fatorB = decimal.Parse(TbFatorB.Text);
                    decimal fatorC = decimal.Parse(TbFatorC.Text);
                    // Each fragment starts empty, so an unused filter adds nothing to the query
                    // text. Separate fragments exist per table alias because the same filter list
                    // is applied to MV, Pedidos and ProdutosFiliais subqueries under different
                    // column names.
                    string stringFiliais1 = "";
                    string stringFiliais2 = "";
                    string stringFiliais3 = "";
                    string stringCategorias = "";
                    string stringTipos = "";
                    string stringFatos1 = "";
                    string stringFatos2 = "";
                    string stringEnderecos = "";
                    // Each fragment from UtilPersistencia.GetWhere is appended directly after an
                    // existing condition in the query text. Its result therefore has to continue a
                    // where clause rather than start one.
                    if (TbCategoriasLista.Text != "*")
                    {
                        stringCategorias = UtilPersistencia.GetWhere("Produtos.Categoria", TbCategoriasLista.Text);
                    }
                    if (TbTiposLista.Text != "*")
                    {
                        stringTipos = UtilPersistencia.GetWhere("Produtos.Tipo", TbTiposLista.Text);
                    }
                    if (TbFatosLista.Text != "*")
                    {
                        stringFatos1 = UtilPersistencia.GetWhere("MV.Fato", TbFatosLista.Text);
                        stringFatos2 = UtilPersistencia.GetWhere("Pedidos.Fato", TbFatosLista.Text);
                    }
                    if (TbEnderecosLista.Text != "*")
                    {
                        stringEnderecos = UtilPersistencia.GetWhere("ProdutosFiliais.Endereco", TbEnderecosLista.Text);
                    }
                    // The branch list feeds three fragments. MV.Filial restricts the turnover
                    // subquery, Pedidos.Filial restricts the three open order subqueries, and
                    // ProdutosFiliais.Filial restricts the stock, minimum and maximum sums.
                    if (TbFiliaisLista.Text.Trim() != "*")
                    {
                        stringFiliais1 += UtilPersistencia.GetWhere("MV.Filial", TbFiliaisLista.Text);
                        stringFiliais2 += UtilPersistencia.GetWhere("Pedidos.Filial", TbFiliaisLista.Text);
                        stringFiliais3 += UtilPersistencia.GetWhere("ProdutosFiliais.Filial", TbFiliaisLista.Text);
                    }
                    string querySQL = "";
                    try
                    {
                        // TimeSpan.Days counts whole days between the two pickers. For example,
                        // the 1st to the 31st gives 30. The same date or a reversed range gives 0
                        // or less and is raised to 1, so the later Giro / dias division never
                        // divides by zero.
                        TimeSpan ts = CmDataSup.Value.Subtract(CmDataInf.Value);
                        dias = ts.Days;
                        if (dias < 1) dias = 1;

                        // One row per product. Every figure comes from a correlated subquery on
                        // Produtos.Codigo wrapped in coalesce, so a product with no matching rows
                        // gets 0 instead of null. The (ReadUncommitted) table hints let the reads
                        // proceed without waiting on locks.
                        querySQL += " select ";
                        // Valor is the average cost times the summed branch stock, using the same
                        // branch filter as Saldo below. A negative stock therefore yields a
                        // negative Valor, which the row mapping clamps to zero.
                        querySQL += " (Produtos.CustoMedio  * ";
                        querySQL += " (select coalesce(sum(ProdutosFiliais.Saldo), 0) ";
                        querySQL += "    from ProdutosFiliais (ReadUncommitted) ";
                        querySQL += "   where ProdutosFiliais.Produto = Produtos.Codigo ";
                        querySQL += stringFiliais3;
                        querySQL += "   )) as Valor,  ";
                        querySQL += " Produtos.Codigo as Codigo, ";
                        querySQL += " Produtos.Nome as ProdutoNome, ";
                        querySQL += " Produtos.CustoMedio as Custo, ";
                        querySQL += " Produtos.CurvaABC as CurvaABC, ";
                        querySQL += " (select coalesce(sum(ProdutosFiliais.Saldo), 0) ";
                        querySQL += "    from ProdutosFiliais (ReadUncommitted) ";
                        querySQL += "   where ProdutosFiliais.Produto = Produtos.Codigo ";
                        querySQL += stringFiliais3;
                        querySQL += "   ) as Saldo,  ";
                        querySQL += " Produtos.Fornecedor as Fornecedor, ";
                        querySQL += " (select top 1 ProdutosCategorias.Nome from ProdutosCategorias where ProdutosCategorias.Codigo = Produtos.Categoria) as Categoria,  ";
                        querySQL += " (select top 1 Clifor.Nome from Clifor (ReadUncommitted) where Clifor.Codigo = Produtos.Fornecedor) as FornecedorNome,  ";
                        querySQL += " case ";
                        querySQL += "     when Status = 'A' then 'Ativo' ";
                        querySQL += "     when Status = 'I' then 'Inativo' ";
                        querySQL += "     else Produtos.Status ";
                        querySQL += "     end as Status, ";
                        querySQL += " Produtos.PrazoEntrega as PrazoEntrega, ";
                        // Giro sums quantity times Proporcao over invoice items with the literal
                        // status and type codes shown. The emission date must fall between the two
                        // pickers, and between includes both end dates. The fact and branch
                        // filters also apply.
                        querySQL += " (select coalesce(sum(MVItens.Quantidade * MVItens.Proporcao), 0) ";
                        querySQL += "    from MV (ReadUncommitted), MVItens (ReadUncommitted) ";
                        querySQL += "   where Produtos.Codigo = MVItens.Produto ";
                        querySQL += "     and MVItens.SeqNota = MV.Seq ";
                        querySQL += "     and MV.Status       = 'N' ";
                        querySQL += "     and MV.TipoNota     <> 'S' ";
                        querySQL += "     and MV.DataEmissao between '" + CmDataInf.Value.ToString("yyyyMMdd") + "' and '" + CmDataSup.Value.ToString("yyyyMMdd") + "' ";
                        querySQL += stringFatos1;
                        querySQL += stringFiliais1;
                        querySQL += " ) as Giro, ";
                        // ASair is the still-open quantity (ordered minus shipped minus cancelled,
                        // times Proporcao) of open orders with the SAI or SIN facts. Only orders
                        // dated on or after CmDataAnterior count. It alone among the order
                        // subqueries also takes the fact filter.
                        querySQL += " (select coalesce(sum((PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) * PedidosItens.Proporcao), 0) ";
                        querySQL += "    from Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                        querySQL += "   where Produtos.Codigo = PedidosItens.Produto ";
                        querySQL += "     and PedidosItens.Pedido    = Pedidos.Numero ";
                        querySQL += "     and PedidosItens.Tipo      in ('N', 'B') ";
                        querySQL += "     and Pedidos.Status         = 'A' ";
                        querySQL += "     and Pedidos.Fato           in ('SAI', 'SIN') ";
                        querySQL += "     and Pedidos.Data           >= '" + CmDataAnterior.Value.ToString("yyyyMMdd") + "'  ";
                        querySQL += stringFatos2;
                        querySQL += stringFiliais2;
                        querySQL += " ) as ASair, ";
                        // AChegar and AAbastecer use the same open-quantity formula for the ENT
                        // and STF facts. They have no date bound and no fact filter, only the
                        // branch filter.
                        querySQL += " (select coalesce(sum((PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) * PedidosItens.Proporcao), 0) ";
                        querySQL += "    from Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                        querySQL += "   where Produtos.Codigo        = PedidosItens.Produto ";
                        querySQL += "     and PedidosItens.Pedido    = Pedidos.Numero ";
                        querySQL += "     and PedidosItens.Tipo      = 'N' ";
                        querySQL += "     and Pedidos.Status         = 'A' ";
                        querySQL += "     and Pedidos.Fato           = 'ENT' ";
                        querySQL += stringFiliais2;
                        querySQL += " ) as AChegar, ";
                        querySQL += " (select coalesce(sum((PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) * PedidosItens.Proporcao), 0) ";
                        querySQL += "    from Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                        querySQL += "   where Produtos.Codigo        = PedidosItens.Produto ";
                        querySQL += "     and PedidosItens.Pedido    = Pedidos.Numero ";
                        querySQL += "     and PedidosItens.Tipo      = 'N' ";
                        querySQL += "     and Pedidos.Status         = 'A' ";
                        querySQL += "     and Pedidos.Fato           = 'STF' ";
                        querySQL += stringFiliais2;
                        querySQL += " ) as AAbastecer, ";
                        querySQL += " (select coalesce(sum(ProdutosFiliais.QMinima), 0) ";
                        querySQL += "    from ProdutosFiliais (ReadUncommitted) ";
                        querySQL += "   where Produtos.Codigo = ProdutosFiliais.Produto ";
                        querySQL += stringFiliais3;
                        querySQL += " ) as Minimo, ";
                        // nullif turns a zero total into null so coalesce substitutes 999999999. A
                        // product with no maximum set, or maxima summing to 0, is effectively
                        // uncapped when ARepor is limited by Maximo.
                        querySQL += " (select coalesce(nullif(sum(ProdutosFiliais.QMaxima), 0), 999999999) ";
                        querySQL += "    from ProdutosFiliais (ReadUncommitted) ";
                        querySQL += "   where Produtos.Codigo = ProdutosFiliais.Produto ";
                        querySQL += stringFiliais3;
                        querySQL += " ) as Maximo, ";
                        // JaSolicitado counts purchase request quantities not yet tied to an order
                        // item (PedidoItem is null). This sum has no branch filter.
                        querySQL += " (select coalesce(sum(ComprasSolicitacoes.Quantidade), 0) ";
                        querySQL += "    from ComprasSolicitacoes (ReadUncommitted) ";
                        querySQL += "   where ComprasSolicitacoes.Produto = Produtos.Codigo ";
                        querySQL += "     and ComprasSolicitacoes.PedidoItem is null ";
                        querySQL += " ) as JaSolicitado, ";
                        // Similar counts links in either direction with Tipo M or A. Only a count
                        // above zero makes the similar-merge step look the product up.
                        querySQL += " (select count(*)  ";
                        querySQL += "    from ProdutosSimilares (ReadUncommitted) ";
                        querySQL += "   where (ProdutosSimilares.Produto = Produtos.Codigo or ";
                        querySQL += "         ProdutosSimilares.ProdutoSimilar = Produtos.Codigo) ";
                        querySQL += "     and (ProdutosSimilares.Tipo = 'M' or ProdutosSimilares.Tipo = 'A') ";
                        querySQL += " ) as Similar, ";
                        // The address is read from the single branch selected in CbFilialCD.
                        // Quotes are doubled so the value stays one SQL string literal. With
                        // nothing selected the comparison is against an empty string, and a
                        // product with no match gets a null Endereco.
                        querySQL += " (select top 1 coalesce(ProdutosFiliais.Endereco, '') ";
                        querySQL += "    from ProdutosFiliais (ReadUncommitted) ";
                        querySQL += "   where Produtos.Codigo = ProdutosFiliais.Produto ";
                        querySQL += "     and ProdutosFiliais.Filial = '" + (CbFilialCD.SelectedValue?.ToString() ?? "".Trim()).Replace("'", "''") + "' ";
                        querySQL += stringEnderecos;
                        querySQL += " ) as Endereco ";
                        querySQL += " from Produtos (ReadUncommitted) ";
                        // Only products with Natureza M and Status A are listed, so the Status
                        // case expression above always sees A for the rows returned. Category and
                        // type fragments narrow the outer query, and order by Codigo fixes the
                        // list order the similar merge relies on.
                        querySQL += " where Produtos.Natureza = 'M' ";
                        querySQL += "   and Produtos.Status = 'A' ";
                        querySQL += stringCategorias;
                        querySQL += stringTipos;
                        querySQL += " order by Produtos.Codigo ";
                        DataSet ds = new DataSet();
                        ds.Clear();
                        PesquisaDAL.Pesquisar(querySQL, ds);

                        // The list is rebuilt on every run, so earlier results and merges never
                        // carry over.
                        reposicoes = new List<ProdutoGiro>();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            ProdutoGiro item = new();
                            // ProdutoDAL.Ler has to run before the Kg figures below, because
                            // SaldoKg, AChegarKg and ASairKg multiply by Produto.Peso loaded here.
                            // Each row also triggers a separate CliforDAL.Ler for the supplier.
                            item.Produto.Codigo = dr["Codigo"]?.ToString() ?? "".Trim();
                            ProdutoDAL.Ler(item.Produto);

                            item.Custo = Util.Truncar(decimal.Parse(dr["Custo"]?.ToString() ?? "0"), 8);
                            item.Saldo = Util.Truncar(decimal.Parse(dr["Saldo"]?.ToString() ?? "0"), 8);
                            item.SaldoKg = Util.Truncar(item.Saldo * item.Produto.Peso, 8);
                            item.Valor = Util.Truncar(decimal.Parse(dr["Valor"]?.ToString() ?? "0"), 8);
                            item.Fornecedor.Codigo = dr["Fornecedor"]?.ToString() ?? "";
                            CliforDAL.Ler(item.Fornecedor);
                            item.Status = dr["Status"]?.ToString() ?? "";
                            // Column values are read through ToString and parsed. The fallbacks
                            // after ?? only apply if the indexer yields null, and the query's
                            // coalesce calls already keep the numeric sums from coming back empty.
                            item.CurvaABC = dr["CurvaABC"]?.ToString() ?? "A";
                            item.Endereco = (dr["Endereco"]?.ToString() ?? "").Trim();
                            item.PrazoEntrega = int.Parse(dr["PrazoEntrega"]?.ToString() ?? "0");
                            item.Giro = Util.Truncar(decimal.Parse(dr["Giro"]?.ToString() ?? "0"), 8);
                            item.AChegar = Util.Truncar(decimal.Parse(dr["AChegar"]?.ToString() ?? "0"), 8);
                            item.AChegarKg = Util.Truncar(item.AChegar * item.Produto.Peso, 8);
                            item.AAbastecer = Util.Truncar(decimal.Parse(dr["AAbastecer"]?.ToString() ?? "0"), 8);
                            item.ASair = Util.Truncar(decimal.Parse(dr["ASair"]?.ToString() ?? "0"), 8);
                            item.ASairKg = Util.Truncar(item.ASair * item.Produto.Peso, 8);
                            item.Minimo = Util.Truncar(decimal.Parse(dr["Minimo"]?.ToString() ?? "0"), 8);
                            item.Maximo = Util.Truncar(decimal.Parse(dr["Maximo"]?.ToString() ?? "999999999"), 8);
                            item.JaSolicitado = Util.Truncar(decimal.Parse(dr["JaSolicitado"]?.ToString() ?? "0"), 8);
                            item.IdCategoria = dr["Categoria"]?.ToString() ?? "";
                            item.Similar = int.Parse(dr["Similar"]?.ToString() ?? "0");
                            // Negative stock gives a negative Valor, which is shown as zero
                            // instead.
                            if (item.Valor < 0)
                            {
                                item.Valor = 0;
                            }
                            // With CmPrazoPadrao checked, the day count in CmDias replaces every
                            // product's own lead time, but only when it passes Util.ConsistirNum.
                            // Otherwise the product's PrazoEntrega stays. Either way the lead time
                            // is raised to at least 1.
                            if (CmPrazoPadrao.Checked)
                            {
                                if (Util.ConsistirNum(CmDias.Text, 0) == "")
                                {
                                    item.PrazoEntrega = int.Parse(CmDias.Text);
                                }
                            }
                            if (item.PrazoEntrega < 1)
                            {
                                item.PrazoEntrega = 1;
                            }
                            reposicoes.Add(item);
                        }

                        // Merge of similar products. For each unmerged row i with links, its
                        // similar codes are loaded and matched against rows after it. Each
                        // matching row k adds its stock, turnover, open quantities, value, minimum
                        // and maximum into row i and is marked Assimilado "S". Only rows later in
                        // code order are absorbed, and a row already absorbed cannot absorb or be
                        // absorbed again.
                        if (CkSimilares.Checked)
                        {
                            bool chk = false;
                            for (int i = 0; i < reposicoes.Count; i++)
                            {
                                if (reposicoes[i].Similar > 0 && reposicoes[i].Assimilado != "S")
                                {
                                    ProdutoSimilarDAL.GetTable(reposicoes[i].Produto);
                                    for (int j = 0; j < reposicoes[i].Produto.Similares.Count; j++)
                                    {
                                        for (int k = i + 1; k < reposicoes.Count; k++)
                                        {
                                            if (reposicoes[i].Produto.Similares[j].CodSimilar == reposicoes[k].Produto.Codigo && reposicoes[k].Assimilado != "S")
                                            {
                                                reposicoes[i].Saldo += reposicoes[k].Saldo;
                                                reposicoes[i].SaldoKg += reposicoes[k].Saldo * reposicoes[k].Produto.Peso;
                                                reposicoes[i].Disponivel += reposicoes[k].Disponivel;
                                                reposicoes[i].DisponivelKg += reposicoes[k].Disponivel * reposicoes[k].Produto.Peso;
                                                reposicoes[i].Giro += reposicoes[k].Giro;
                                                reposicoes[i].AChegar += reposicoes[k].AChegar;
                                                reposicoes[i].AChegarKg += reposicoes[k].AChegar * reposicoes[k].Produto.Peso;
                                                reposicoes[i].ASair += reposicoes[k].ASair;
                                                reposicoes[i].ASairKg += reposicoes[k].ASair * reposicoes[k].Produto.Peso;
                                                reposicoes[i].Valor += reposicoes[k].Valor;
                                                reposicoes[i].Minimo += reposicoes[k].Minimo;
                                                // Because Maximo is summed too, a merged row whose
                                                // members have no maximum ends up with a multiple of
                                                // 999999999 as its cap.
                                                reposicoes[i].Maximo += reposicoes[k].Maximo;
                                                reposicoes[k].Assimilado = "S";
                                                chk = true;
                                            }
                                        }
                                    }
                                }
                            }
                            // Absorbed rows are dropped only when at least one merge happened, by
                            // copying the survivors into a fresh list in their existing order.
                            if (chk)
                            {
                                IList<ProdutoGiro> col = new List<ProdutoGiro>();
                                for (int i = 0; i < reposicoes.Count; i++)
                                {
                                    if (reposicoes[i].Assimilado != "S")
                                    {
                                        col.Add(reposicoes[i]);
                                    }
                                }
                                reposicoes = new List<ProdutoGiro>();
                                for (int i = 0; i < col.Count; i++)
                                {
                                    reposicoes.Add(col[i]);
                                }
                            }
                        }
                        // Derived figures for every kept row, computed after merging so they use
                        // the summed quantities. Example: Giro 300 over 30 days gives GiroDiario
                        // 10. A lead time of 7 gives gp 70, the quantity expected to move while an
                        // order is in transit.
                        for (int i = 0; i < reposicoes.Count; i++)
                        {
                            reposicoes[i].GiroDiario = Util.Truncar(reposicoes[i].Giro / dias, 8);
                            reposicoes[i].Duracao = reposicoes[i].GiroDiario * reposicoes[i].PrazoEntrega;
                            // Availability is stock plus incoming minus committed to leave. For
                            // example, Saldo 20, AChegar 10 and ASair 5 give 25.
                            reposicoes[i].Disponivel = Util.Truncar(reposicoes[i].Saldo + reposicoes[i].AChegar - reposicoes[i].ASair, 8);
                            reposicoes[i].DisponivelKg = Util.Truncar(reposicoes[i].Disponivel * reposicoes[i].Produto.Peso, 8);
                            reposicoes[i].GiroPrazo = Util.Truncar(reposicoes[i].GiroDiario * reposicoes[i].PrazoEntrega, 8);
                            decimal gp = Util.Truncar(reposicoes[i].GiroDiario * reposicoes[i].PrazoEntrega, 8);

                            // The three options adjust the minimum in this order. CmMaiorMinimo
                            // raises it to gp when gp is larger. CmGiroPeriodo then replaces it
                            // with gp outright, overriding the previous option. CmQuantidadePedida
                            // finally raises it to ASair when the pending outgoing quantity is
                            // larger.
                            if (CmMaiorMinimo.Checked)
                            {
                                if (gp > reposicoes[i].Minimo) reposicoes[i].Minimo = gp;
                            }
                            if (CmGiroPeriodo.Checked)
                            {
                                reposicoes[i].Minimo = gp;
                            }
                            if (CmQuantidadePedida.Checked)
                            {
                                if (reposicoes[i].ASair > reposicoes[i].Minimo)
                                {
                                    reposicoes[i].Minimo = reposicoes[i].ASair;
                                }
                            }
                            // ARepor starts from the minimum and is scaled by the factor of the
                            // product's ABC curve. For example, Minimo 70 with curve A and factor
                            // 10 gives 70 × 1.10 = 77. A curve other than A, B or C leaves it
                            // unscaled. The result is capped at Maximo before availability is
                            // subtracted.
                            reposicoes[i].ARepor = reposicoes[i].Minimo;
                            if (reposicoes[i].CurvaABC.Trim() == "A")
                            {
                                reposicoes[i].ARepor *= 1 + (fatorA / 100);
                            }
                            if (reposicoes[i].CurvaABC.Trim() == "B")
                            {
                                reposicoes[i].ARepor *= 1 + (fatorB / 100);
                            }
                            if (reposicoes[i].CurvaABC.Trim() == "C")
                            {
                                reposicoes[i].ARepor *= 1 + (fatorC / 100);
                            }
                            if (reposicoes[i].ARepor > reposicoes[i].Maximo)
                            {
                                reposicoes[i].ARepor = reposicoes[i].Maximo;
                            }
                            // Subtracting availability gives the shortfall. With 77 needed and 25
                            // available, ARepor is 52. With 100 available it would be -23, so
                            // Excesso becomes 23 and ARepor and AReporKg drop to 0.
                            reposicoes[i].ARepor -= reposicoes[i].Disponivel;
                            if (reposicoes[i].ARepor < 0)
                            {
                                reposicoes[i].Excesso = -reposicoes[i].ARepor;
                                reposicoes[i].ARepor = 0;
                                reposicoes[i].AReporKg = 0;
                            }
                            // The final figures are passed through Util.Truncar with 4, and
                            // AReporKg is derived from the already processed ARepor so the weight
                            // matches the quantity shown.
                            reposicoes[i].ARepor = Util.Truncar(reposicoes[i].ARepor, 4);
                            reposicoes[i].AReporKg = reposicoes[i].ARepor * reposicoes[i].Produto.Peso;
                            reposicoes[i].AReporKg = Util.Truncar(reposicoes[i].AReporKg, 4);
                            reposicoes[i].Excesso = Util.Truncar(reposicoes[i].Excesso, 4);
                        }
                        GridReposicao.DataSource = reposicoes;

                        // Only products that still need replenishment go to the request grid.
                        // These are the same objects as in reposicoes, so changes made through one
                        // grid show in the other.
                        solicitacoes = new List<ProdutoGiro>();
                        for (int i = 0; i < reposicoes.Count; i++)
                        {
                            if (reposicoes[i].ARepor > 0)
                            {
                                solicitacoes.Add(reposicoes[i]);
                            }
                        }
                        CmSolicitacoes.DataSource = solicitacoes;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Name + " - Falha no cálculo de reposição.\n" + ex.Message,
                            "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes one purchase request per row of solicitacoes with a positive quantity, then reports
    /// how many were written. It uses the list from the last Calculo run.
    /// </summary>
    private void CmGerarSolicitacoes_Click(object sender, EventArgs e)
    {
        int j = 0;
        try
        {
            // Every row is checked before any is written. The CompraSolicitacaoDAL checks return
            // message text, and a non-empty concatenation for any row shows that text and returns
            // without inserting anything.
            for (int i = 0; i < solicitacoes.Count; i++)
            {
                string stringMsg = "";
                stringMsg += CompraSolicitacaoDAL.ConsistirProduto(solicitacoes[i].Produto.Codigo);
                stringMsg += CompraSolicitacaoDAL.ConsistirQuantidade(solicitacoes[i].Quantidade.ToString());
                stringMsg += CompraSolicitacaoDAL.ConsistirProdutoNome(solicitacoes[i].Produto.Nome);
                stringMsg += CompraSolicitacaoDAL.ConsistirUnidade(solicitacoes[i].Produto.Unidade);
                stringMsg += CompraSolicitacaoDAL.ConsistirObservacao(solicitacoes[i].Observacao);
                if (stringMsg != "")
                {
                    MessageBox.Show(Name + " - Erros detectados na grade de solicitações gravadas: " + stringMsg,
                        "Erro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            for (int i = 0; i < solicitacoes.Count; i++)
            {
                CompraSolicitacao solicitacao = new();
                // With CKSolicitacaoEmPeso checked, the request is in KG using AReporKg. Otherwise
                // it uses ARepor in the product's own unit. A row whose chosen quantity is 0 after
                // Util.Truncar is skipped and not counted.
                if (CKSolicitacaoEmPeso.Checked)
                {
                    solicitacao.Quantidade = Util.Truncar(solicitacoes[i].AReporKg, 4);
                    solicitacao.Unidade = "KG";
                }
                else
                {
                    solicitacao.Quantidade = Util.Truncar(solicitacoes[i].ARepor, 4);
                    solicitacao.Unidade = solicitacoes[i].Produto.Unidade.Trim();
                }
                if (solicitacao.Quantidade > 0)
                {
                    // Each request is created with the fixed Liberacao, Destinacao and Origem
                    // codes shown, Id 0 and an empty IdOrigem, and is passed to
                    // CompraSolicitacaoDAL.Incluir one at a time.
                    solicitacao.Liberacao = "P";
                    solicitacao.Destinacao = "E";
                    solicitacao.Id = 0;
                    solicitacao.ProdutoCod = solicitacoes[i].Produto.Codigo.Trim();
                    solicitacao.ProdutoNome = solicitacoes[i].Produto.Nome.Trim();
                    solicitacao.Observacao = solicitacoes[i].Observacao.Trim();
                    solicitacao.Origem = "REP";
                    solicitacao.IdOrigem = "";
                    CompraSolicitacaoDAL.Incluir(solicitacao);
                    j++;
                }
            }
            MessageBox.Show(Name + " - Solicitações gravadas: " + j.ToString(), "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Name + " - Falha na gravação de solicitação de compras.\n" + ex.Message,
                "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
