/*
 * Recomputes the weighted average cost of stocked products from a starting note onward, and counts
 * and purges notes older than a date. The recalculation first reads through one connection and one
 * reused command. It rebuilds the stock each product and branch held before the starting note,
 * then replays that branch's later note items in date order into in-memory tables of item costs,
 * branch results and product totals. Only after every read succeeds does a second connection write
 * those tables back in one transaction: branches, then note items, then products, whose average
 * SQL derives from the just-updated branch rows. Contar and Limpar use the same cutoff, emission
 * strictly before the given day.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        /// <summary>
        /// Runs in two phases: a read phase that fills the DataTables below, then a write phase
        /// inside a single transaction. Any failure in the read phase throws before anything is
        /// written. Each catch wraps the error in a new exception that carries only the message
        /// text, so messages nest as the error passes outward.
        /// </summary>
        public static void ReCalculoCustoMedio(string produtoLista, MV notaInicial, bool CalculaCusto)
        {
            // Product code plus the stock rebuilt to before notaInicial, clamped at zero; drives
            // the per-product loop that reads branch rows.
            DataTable dtConfSaldo = new DataTable();
            dtConfSaldo.Columns.Add("Produto", typeof(string));
            dtConfSaldo.Columns.Add("Saldo", typeof(decimal));

            // One row per product, flushed whenever the product changes while walking branch rows.
            // The write phase reads only Produto and Custo from it.
            DataTable dtCustoMedioTotal = new DataTable();
            dtCustoMedioTotal.Columns.Add("Produto", typeof(string));
            dtCustoMedioTotal.Columns.Add("CustoMedio", typeof(decimal));
            dtCustoMedioTotal.Columns.Add("Custo", typeof(decimal));

            // Raw branch rows for every product: stored CustoMedio and Custo plus the branch stock
            // rebuilt to before notaInicial. Rows arrive grouped by product, since they are
            // appended product by product.
            DataTable dtCustoProdFiliais = new DataTable();
            dtCustoProdFiliais.Columns.Add("Produto", typeof(string));
            dtCustoProdFiliais.Columns.Add("Filial", typeof(string));
            dtCustoProdFiliais.Columns.Add("CustoMedio", typeof(decimal));
            dtCustoProdFiliais.Columns.Add("Custo", typeof(decimal));
            dtCustoProdFiliais.Columns.Add("Saldo", typeof(decimal));

            // Result per product and branch: the last computed average (or the stored one when no
            // item was replayed) and the last item cost. It is written to ProdutosFiliais.
            DataTable dtCustoMedioProdFiliais = new DataTable();
            dtCustoMedioProdFiliais.Columns.Add("Produto", typeof(string));
            dtCustoMedioProdFiliais.Columns.Add("Filial", typeof(string));
            dtCustoMedioProdFiliais.Columns.Add("CustoMedio", typeof(decimal));
            dtCustoMedioProdFiliais.Columns.Add("Custo", typeof(decimal));

            // Item Seqs of one product in one branch, in replay order; cleared before each branch
            // is read.
            DataTable dtItens = new DataTable();
            dtItens.Columns.Add("Seq", typeof(int));

            // Each replayed item's cost and its average before and after, written back to MVItens.
            DataTable dtCustoItens = new DataTable();
            dtCustoItens.Columns.Add("Seq", typeof(int));
            dtCustoItens.Columns.Add("Custo", typeof(decimal));
            dtCustoItens.Columns.Add("CustoMedioAnterior", typeof(decimal));
            dtCustoItens.Columns.Add("CustoMedioAtual", typeof(decimal));

            // These accumulators span all branches of a product and are reset only when the
            // product changes, so later branches overwrite values from earlier ones.
            Decimal custoMedioFinalTotProd = 0;
            Decimal custoFinalTotProd = 0;
            Decimal custoItem = 0;
            // Date of the latest entry seen for the current product; an entry only replaces
            // custoFinalTotProd when it is strictly later, so on a date tie the first one wins.
            DateTime ultimaData = DateTime.MinValue;

            try
            {
                // The read connection is separate from the write connection below. Reads use
                // ReadUncommitted table hints and are not part of the update transaction.
                using (var conTotalProd = new SqlConnection(RegraNegocio.Conexao))
                {
                    conTotalProd.Open();
                    // busca todos os produtos no estoque
                    using (var cmdTotalProd = conTotalProd.CreateCommand())
                    {
                        String sql = "";

                        // The query yields one row per active, stockable product with Natureza
                        // 'M'. Saldo is the current stock minus quantities of entry facts plus
                        // quantities of exit facts, taken over qualifying notes whose Seq is at or
                        // above notaInicial.Seq. Example: stock 50, later entries 30, later exits
                        // 12, giving 50 - 30 + 12 = 32.
                        try
                        {
                            // calcula o estoque em qualquer data
                            sql += " select " +
                              "  Produtos.Codigo, " +
                              "  (Produtos.Saldo  - " +
                              "  ( select coalesce(sum(QuantidadeReal), 0)  " +
                              "      from MVItens (ReadUncommitted), MV (ReadUncommitted)" +
                              "     where MVItens.Produto   = Produtos.Codigo " +
                              "       and MVItens.SeqNota   >= @NotaInicial " +
                              "       and MV.Seq            = MVItens.SeqNota " +
                              "       and MV.TipoNota       <> 'S' " +
                              "       and MV.Status         = 'N' " +
                              "       and MV.Fato           in ('ENT', 'ETF', 'EIN') " +
                              "   ) + " +
                              "   ( select coalesce(sum(QuantidadeReal), 0) " +
                              "      from MVItens (ReadUncommitted), MV (ReadUncommitted)" +
                              "     where MVItens.Produto   = Produtos.Codigo " +
                              "       and MVItens.SeqNota   >= @NotaInicial " +
                              "       and MV.Seq            = MVItens.SeqNota " +
                              "       and MV.TipoNota       <> 'S' " +
                              "       and MV.Status         = 'N' " +
                              "       and MV.Fato           in ('SAI', 'STF', 'SIN') " +
                              "    )) as Saldo " +
                              "  from Produtos (ReadUncommitted)\n" +
                              " where Produtos.Status = 'A' \n" +
                              "   and Produtos.Estocavel = 'S'  \n" +
                              "   and Produtos.Natureza = 'M'  ";
                            // Appends whatever filter Util.GetWhere builds for Produtos.Codigo
                            // from produtoLista, using the value as received.
                            sql += Util.GetWhere("Produtos.Codigo", produtoLista);
                            sql += " order by Produtos.Codigo ";

                            cmdTotalProd.CommandText = sql;
                            cmdTotalProd.Parameters.Clear();
                            // notaInicial must be non-null; only its Seq is used, as the lower
                            // bound of every note range in this method.
                            cmdTotalProd.Parameters.Add(new SqlParameter("@NotaInicial", notaInicial.Seq));

                            using (var reader = cmdTotalProd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    String Codigo = reader["Codigo"].ToString();
                                    Decimal Saldo = Decimal.Parse(reader["Saldo"].ToString());
                                    // A rebuilt negative stock is treated as zero, so the replay
                                    // never starts from a negative quantity.
                                    if (Saldo < 0) { Saldo = 0; }

                                    dtConfSaldo.Rows.Add(new object[] { Codigo, Saldo });
                                }
                            }
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("MVDAL - Falha na leitura inicial de produto para recálculo de custo médio. \n" + erro.Message);
                        }

                        // These locals outlive the loops: after the branch-reading loop, codigo
                        // holds the last product read, which matters for the first product-change
                        // check and the final flush.
                        String codigo = "";
                        String filial = "";
                        Decimal saldo = 0;
                        // The branch table is cleared once, before the loop, and then accumulates
                        // branches for all products.
                        dtCustoProdFiliais.Rows.Clear();

                        // Issues one branch query per product, reusing the same command and
                        // replacing its text and parameters each time.
                        foreach (DataRow rowTotalProd in dtConfSaldo.Rows)
                        {
                            codigo = rowTotalProd["Produto"].ToString();
                            ultimaData = DateTime.MinValue;

                            try
                            {
                                // calcula o saldo de cada filial em qualquer data
                                sql = " select " +
                                  "  Produtos.Codigo, \r\n" +
                                  "  ProdutosFiliais.Filial, " +
                                  "  ProdutosFiliais.CustoMedio, " +
                                  "  ProdutosFiliais.Custo, " +
                                  "  (ProdutosFiliais.Saldo  - " +
                                  "  ( select coalesce(sum(QuantidadeReal), 0)  " +
                                  "      from MVItens (ReadUncommitted), MV (ReadUncommitted) " +
                                  "     where MVItens.Produto   = Produtos.Codigo " +
                                  "       and MVItens.SeqNota   >= @NotaInicial " +
                                  "       and MV.Seq            = MVItens.SeqNota " +
                                  "       and MV.Filial         = ProdutosFiliais.Filial " +
                                  "       and MV.TipoNota       <> 'S' " +
                                  "       and MV.Status         = 'N' " +
                                  "       and MV.Fato           in ('ENT', 'ETF', 'EIN') " +
                                  "   ) + " +
                                  "   ( select coalesce(sum(QuantidadeReal), 0) " +
                                  "      from MVItens (ReadUncommitted), MV (ReadUncommitted) " +
                                  "     where MVItens.Produto   = Produtos.Codigo " +
                                  "       and MVItens.SeqNota   >= @NotaInicial " +
                                  "       and MV.Seq            = MVItens.SeqNota " +
                                  "       and MV.Filial         = ProdutosFiliais.Filial " +
                                  "       and MV.TipoNota      <> 'S' " +
                                  "       and MV.Status        = 'N' " +
                                  "       and MV.Fato          in ('SAI', 'STF', 'SIN') " +
                                  "    )) as Saldo " +
                                  "  from ProdutosFiliais (ReadUncommitted), Produtos  (ReadUncommitted)\n" +
                                  " where Produtos.Status = 'A' \n" +
                                  "   and Produtos.Codigo = @Produto \n" +
                                  "   and Produtos.Codigo = ProdutosFiliais.Produto \n" +
                                  "   and Produtos.Estocavel = 'S'  ";
                                // An empty list is normalised to "*" and this change persists for
                                // later iterations. "*" means no extra filter is added, since
                                // @Produto already restricts the query to one product.
                                if (produtoLista == "") { produtoLista = "*"; }
                                if (produtoLista != "*") { sql += Util.GetWhere("Produtos.Codigo", produtoLista); }
                                // Ordering by Filial fixes the order in which branches are
                                // replayed and, with it, which branch's values the product
                                // accumulators end with.
                                sql += " order by ProdutosFiliais.Filial ";

                                cmdTotalProd.CommandText = sql;
                                cmdTotalProd.Parameters.Clear();
                                cmdTotalProd.Parameters.Add(new SqlParameter("@NotaInicial", notaInicial.Seq));
                                // The same rebuild of stock as in the product query, but
                                // restricted to notes of this branch through MV.Filial.
                                cmdTotalProd.Parameters.Add(new SqlParameter("@Produto", codigo));

                                using (var reader = cmdTotalProd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        String codigoPF = reader["Codigo"].ToString();
                                        dtCustoProdFiliais.Rows.Add(new object[] {
                                            codigoPF,
                                            reader["Filial"].ToString(),
                                            Decimal.Parse(reader["CustoMedio"].ToString()),
                                            Decimal.Parse(reader["Custo"].ToString()),
                                            Decimal.Parse(reader["Saldo"].ToString())
                                        });
                                    }
                                }
                            }
                            catch (Exception erro)
                            {
                                throw new Exception("MVDAL - Falha na leitura inicial de produto filiais para recálculo de custo médio. \n" + erro.Message);
                            }
                        }

                        // Walks branch rows in product-then-branch order, replaying each branch's
                        // notes to compute its new average.
                        foreach (DataRow row in dtCustoProdFiliais.Rows)
                        {
                            // When the product changes, this flushes the totals of the product
                            // just finished, which codigo still names. The index check skips the
                            // first row, where codigo is only left over from the earlier loop and
                            // nothing has accumulated yet.
                            if (dtCustoProdFiliais.Rows.IndexOf(row) > 0 && codigo != row["Produto"].ToString().Trim())
                            {
                                dtCustoMedioTotal.Rows.Add(new object[] { codigo, custoMedioFinalTotProd, custoFinalTotProd });
                                custoMedioFinalTotProd = 0;
                                custoFinalTotProd = 0;
                                ultimaData = DateTime.MinValue;
                            }
                            // While zerar is true, no entry has been replayed in this branch yet,
                            // and non-entry items are ignored.
                            Boolean zerar = true;
                            // Seeded from the first replayed entry's stored CustoMedioAnterior,
                            // not from the branch's CustoMedio, and then carried from item to
                            // item.
                            Decimal custoMedioAnterior = 0;
                            String fato = "ENT";

                            sql = "";

                            codigo = row["Produto"].ToString().Trim();
                            filial = row["Filial"].ToString().Trim();
                            // Running stock for this branch, starting from the rebuilt stock:
                            // entries raise it, exits lower it.
                            saldo = Decimal.Parse(row["Saldo"].ToString());
                            if (saldo < 0) { saldo = 0; }
                            Decimal custoMedio = 0;
                            // The stored branch average is kept as the starting value only when
                            // there is stock to carry it. With zero stock it starts at 0.
                            if (saldo > 0)
                            {
                                custoMedio = Decimal.Parse(row["CustoMedio"].ToString());
                            }
                            Decimal custo = 0;
                            // Default result for the branch when no item is replayed: the stored
                            // CustoMedio, whatever the stock.
                            custoItem = Decimal.Parse(row["CustoMedio"].ToString());
                            dtItens.Rows.Clear();
                            // Stays 0 when the branch has no entry items, which makes every item
                            // with a positive Seq be skipped below.
                            int seqMaiorEntrada = 0;

                            // Lists the product's items in this branch from notaInicial on,
                            // ordered by day, then Fato text, then item Seq. On the same day, Fato
                            // values starting with E sort before those starting with S, so entries
                            // are replayed before exits.
                            try
                            {
                                // buscar todas as notas do produto na Filial
                                sql = " select MVItens.Seq, MV.Fato\n" +
                                      "   from MV (ReadUncommitted), MVItens (ReadUncommitted)\n" +
                                      "  where MVItens.Produto = @Produto \n" +
                                      "    and MV.Seq          = MVItens.SeqNota \n" +
                                      "    and MVItens.SeqNota >= @NotaInicial \n" +
                                      "    and MV.Filial       = @Filial \n" +
                                      "    and MV.TipoNota     <> 'S' \n" +
                                      "    and MV.Status       = 'N' \n" +
                                      "  order by convert(Date, MV.DataEntSai), MV.Fato, MVItens.Seq ";

                                cmdTotalProd.CommandText = sql;
                                cmdTotalProd.Parameters.Clear();
                                cmdTotalProd.Parameters.Add(new SqlParameter("@Produto", codigo));
                                cmdTotalProd.Parameters.Add(new SqlParameter("@NotaInicial", notaInicial.Seq));
                                cmdTotalProd.Parameters.Add(new SqlParameter("@Filial", filial));

                                using (var reader = cmdTotalProd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        String FatoNota = reader["Fato"].ToString().Trim();
                                        // The value is overwritten on each entry row, so it ends
                                        // as the Seq of the last entry in replay order, not
                                        // necessarily the largest Seq.
                                        if (FatoNota.StartsWith("E"))
                                        {
                                            seqMaiorEntrada = int.Parse(reader["Seq"].ToString());
                                        }
                                        dtItens.Rows.Add(new object[] {
                                            int.Parse(reader["Seq"].ToString())
                                        });
                                    }
                                }
                            }
                            catch (Exception erro)
                            {
                                throw new Exception("MVDAL - Falha na leitura inicial de notas para recálculo de custo médio. \n" + erro.Message);
                            }

                            // Reset per branch, so a branch with no replayed item records a Custo
                            // of 0.
                            custo = 0;

                            foreach (DataRow rowNotas in dtItens.Rows)
                            {
                                int itemVerificando = (int)rowNotas["Seq"];
                                // Items whose Seq is above the last entry's Seq are skipped
                                // whatever their position, so trailing exits after the last entry
                                // are not replayed.
                                Boolean lido = false;

                                // Dados do item com base no maior sequencial das notas de entrada - desconsidera o que está acima do sequencial
                                if (itemVerificando > seqMaiorEntrada) { continue; }

                                // captura os dados do item
                                sql = " select top 1 \r\n" +
                                      "   MV.Fato, \r\n" +
                                      "   MV.DataEntSai, \r\n" +
                                      "   MVItens.Bonificacao, \r\n" +
                                      "   MVItens.CustoMedioAnterior as CustoMedioAnterior, \r\n" +
                                      "   MVItens.QuantidadeReal as Quantidade, \r\n" +
                                      "\r\n" +
                                      " ((MVItens.Valor * MV.Razao)  " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'PIS'    and mvimp.FlagCredDeb = 'C'),0)  " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'COFINS' and mvimp.FlagCredDeb = 'C'),0)   " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'IPI'    and mvimp.FlagCredDeb = 'C'),0)  " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMS'   and mvimp.FlagCredDeb = 'C'),0)   " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMR'   and mvimp.FlagCredDeb = 'C'),0)   " +
                                      "\r\n" +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'PIS'    and mvimp.FlagCredDeb = 'D'),0)  " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'COFINS' and mvimp.FlagCredDeb = 'D'),0)   " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'IPI'    and mvimp.FlagCredDeb = 'D'),0)  " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMS'   and mvimp.FlagCredDeb = 'D'),0)   " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMR'   and mvimp.FlagCredDeb = 'D'),0)   " +
                                      "\r\n" +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'PIS'    and mvimp.FlagCredDeb = 'N' and mvimp.FlagSomaNota = '-'),0)  " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'COFINS' and mvimp.FlagCredDeb = 'N' and mvimp.FlagSomaNota = '-'),0)   " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'IPI'    and mvimp.FlagCredDeb = 'N' and mvimp.FlagSomaNota = '-'),0)  " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMS'   and mvimp.FlagCredDeb = 'N' and mvimp.FlagSomaNota = '-'),0)   " +
                                      "    - coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMR'   and mvimp.FlagCredDeb = 'N' and mvimp.FlagSomaNota = '-'),0)   " +
                                      "\r\n" +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'PIS'    and mvimp.FlagSomaNota = '+'),0)  " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'COFINS' and mvimp.FlagSomaNota = '+'),0)   " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'IPI'    and mvimp.FlagSomaNota = '+'),0)  " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMS'   and mvimp.FlagSomaNota = '+'),0)   " +
                                      "    + coalesce((select mvimp.Valor from MVImpostos mvimp where mvimp.SeqItem = MVItens.Seq and mvimp.Imposto = 'ICMR'   and mvimp.FlagSomaNota = '+'),0)   " +
                                      "                                                                \r\n" +
                                      "   ) / MVItens.QuantidadeReal  as Custo, \r\n" +
                                      "\r\n" +
                                      "    coalesce((select top 1 coalesce(mvtsc.CustoMedioAtual, 0) \r\n" +
                                      "                from MVItensReferenciados mvref (ReadUncommitted), MVItens mvtsc (ReadUncommitted) \r\n" +
                                      "               where mvref.Item = MVItens.Seq \r\n" +
                                      "                 and mvtsc.Seq  = mvref.ItemReferenciado \r\n" +
                                      "    ), 0) as CustoMedioRef \r\n" +
                                      "\r\n" +
                                      " from MV (ReadUncommitted), MVItens (ReadUncommitted) \n" +
                                      "where MVItens.Seq = @Item \n" +
                                      "  and MV.Seq      = MVItens.SeqNota \n" +
                                      "  and MV.VrMercadoria <> 0  ";

                                // Reads one item; notes with VrMercadoria = 0 return no row, and
                                // the item is then skipped. Custo is the unit cost: (Valor ×
                                // Razao) minus credit taxes, plus debit taxes, minus 'N' taxes
                                // flagged '-', plus taxes flagged '+', divided by QuantidadeReal.
                                // Example: Valor 100, Razao 1, ICMS credit 12, IPI '+' 5, quantity
                                // 10 gives (100 - 12 + 5) / 10 = 9.3. CustoMedioRef is the
                                // CustoMedioAtual of a referenced item, or 0.
                                cmdTotalProd.CommandText = sql;
                                cmdTotalProd.Parameters.Clear();
                                cmdTotalProd.Parameters.Add(new SqlParameter("@Item", itemVerificando));
                                cmdTotalProd.Parameters.Add(new SqlParameter("@ItemMaior", seqMaiorEntrada));

                                using (var reader = cmdTotalProd.ExecuteReader())
                                {
                                    if (reader != null)
                                    {
                                        while (reader.Read())
                                        {
                                            fato = reader["Fato"].ToString().Trim();
                                            DateTime dataMov = DateTime.Parse(reader["DataEntSai"].ToString());
                                            String bonificacao = reader["Bonificacao"].ToString();

                                            // Before the first entry, exits leave lido false, so
                                            // they neither change the stock nor get written. The
                                            // first entry seeds custoMedioAnterior from its own
                                            // stored value and clears custoItem.
                                            if (zerar)
                                            {
                                                if (!fato.StartsWith("E"))
                                                {
                                                    continue;
                                                }

                                                custoMedioAnterior = Decimal.Parse(reader["CustoMedioAnterior"].ToString());
                                                custoItem = 0;
                                                zerar = false;
                                            }
                                            lido = true;

                                            if (fato.StartsWith("E"))
                                            {
                                                // Only entries take their own cost; exits keep the
                                                // cost of the last entry unless a referenced item
                                                // overrides it below.
                                                custo = Decimal.Parse(reader["Custo"].ToString());
                                            }
                                            Decimal quantidade = Decimal.Parse(reader["Quantidade"].ToString());
                                            Decimal custoMedioRef = Decimal.Parse(reader["CustoMedioRef"].ToString());
                                            // A non-zero average from a referenced item replaces
                                            // the cost for any kind of item, entry or exit.
                                            if (custoMedioRef != 0) { custo = custoMedioRef; }

                                            if (fato.StartsWith("E"))
                                            {
                                                // The average is recomputed only while the new stock
                                                // is positive. Otherwise custoMedio keeps its
                                                // previous value but the stock still moves.
                                                Decimal saldoAtual = saldo + quantidade;

                                                if (saldoAtual > 0)
                                                {
                                                    if (bonificacao != "S")
                                                    {
                                                        // Weighted average of the old stock and the new
                                                        // entry. Example: stock 10 at 5 and entry of 10 at 8
                                                        // give (50 + 80) / 20 = 6.5.
                                                        custoMedio = ((custoMedioAnterior * saldo) + (custo * quantidade)) / saldoAtual;
                                                        // When the old stock's value is negative, only the
                                                        // new entry is averaged over the new stock. Example:
                                                        // value -10, entry of 10 at 8, new stock 8 gives 80
                                                        // / 8 = 10.
                                                        if ((custoMedioAnterior * saldo) < 0)
                                                        {
                                                            custoMedio = ((custo * quantidade) / saldoAtual);
                                                        }

                                                    }
                                                    if (bonificacao == "S")
                                                    {
                                                        // A bonus entry adds quantity but no value, so it
                                                        // dilutes the average: stock 10 at 5 plus 10 bonus
                                                        // units gives 50 / 20 = 2.5.
                                                        custoMedio = (custoMedioAnterior * saldo) / saldoAtual;
                                                    }
                                                }
                                                saldo = saldoAtual;

                                                // Tracks the entry with the latest date across all
                                                // branches of the product to pick the product's
                                                // Custo. ultimaData is reset only on a product
                                                // change.
                                                if (dataMov > ultimaData)
                                                {
                                                    ultimaData = dataMov;
                                                    custoMedioFinalTotProd = custoMedio;
                                                    custoFinalTotProd = custo;
                                                }

                                            }

                                            if (!fato.StartsWith("E"))
                                            {
                                                // Exits only reduce stock and leave the average
                                                // unchanged, so their recorded before and after
                                                // averages are equal.
                                                saldo = saldo - quantidade;
                                            }
                                        }
                                    }
                                }

                                // Items that produced no row, or were ignored before the first
                                // entry, are not written back and do not advance the average.
                                if (!lido) { continue; }

                                // Records the average before and after this item; the after value
                                // becomes the next item's before value.
                                dtCustoItens.Rows.Add(
                                    new object[] { itemVerificando, custo, custoMedioAnterior, custoMedio }
                                );
                                custoMedioAnterior = custoMedio;
                                custoItem = custoMedio;
                                // Overwritten after every replayed item, so the product's average
                                // total ends as the last replayed item of the last branch that had
                                // one.
                                custoMedioFinalTotProd = custoMedio;
                            }

                            // Saves the branch result: the last average (or the stored one) and
                            // the last item cost (0 when nothing was replayed).
                            dtCustoMedioProdFiliais.Rows.Add(new object[] { codigo, filial, custoItem, custo });
                        }
                        // Flushes the last product, which the product-change check never reaches.
                        // With no branch rows at all, it adds a row for whatever codigo holds,
                        // with zero totals.
                        dtCustoMedioTotal.Rows.Add(new object[] { codigo, custoMedioFinalTotProd, custoFinalTotProd });
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception("MVDAL - Falha na captura de notas para recálculo de custo médio. \n" + erro.Message);
            }

            #region atualiza produtos e notas com o novo custo médio

            // Writes happen in one transaction. If any update throws, Commit is skipped, and
            // disposing the transaction rolls everything back.
            try
            {
                using (var conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            // The command must be enlisted in the transaction, because a command
                            // on a connection with an open transaction cannot run outside it.
                            cmd.Transaction = transaction;

                            String cmdText = "";

                            // atualiza os custos nas filiais
                            foreach (DataRow rowFiliais in dtCustoMedioProdFiliais.Rows)
                            {
                                // Branch rows are written first because the product update below
                                // derives its average from ProdutosFiliais.CustoMedio within this
                                // same transaction.
                                String codigo = rowFiliais["Produto"].ToString().Trim();
                                String filial = rowFiliais["Filial"].ToString().Trim();
                                Decimal custoMedio = Decimal.Parse(rowFiliais["CustoMedio"].ToString());
                                Decimal custo = Decimal.Parse(rowFiliais["Custo"].ToString());

                                try
                                {
                                    cmdText = "";
                                    cmdText += " update ProdutosFiliais set ";
                                    cmdText += " CustoMedio =  @CustoMedio,  ";
                                    cmdText += " Custo =  @Custo  ";
                                    cmdText += " where Produto =  @Produto ";
                                    cmdText += "   and Filial =  @Filial ";

                                    cmd.CommandText = cmdText;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@Produto", codigo));
                                    cmd.Parameters.Add(new SqlParameter("@Filial", filial));
                                    cmd.Parameters.Add(new SqlParameter("@CustoMedio", custoMedio));
                                    cmd.Parameters.Add(new SqlParameter("@Custo", custo));
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception erro)
                                {
                                    throw new Exception("MVDAL - Falha na atualização de filiais com custo médio recalculado. \n" + erro.Message);
                                }
                            }

                            // atualiza os custos nas notas
                            foreach (DataRow rowNotas in dtCustoItens.Rows)
                            {
                                // Updates each replayed item by its Seq with its recomputed cost
                                // and its before and after averages.
                                int item = int.Parse(rowNotas["Seq"].ToString());
                                Decimal custo = Decimal.Parse(rowNotas["Custo"].ToString());
                                Decimal custoAtual = Decimal.Parse(rowNotas["CustoMedioAtual"].ToString());
                                Decimal custoAnterior = Decimal.Parse(rowNotas["CustoMedioAnterior"].ToString());

                                try
                                {
                                    cmdText = "";
                                    cmdText += " update MVItens set ";
                                    cmdText += "   CustoMedioAtual    = @CustoMedioAtual, ";
                                    cmdText += "   CustomedioAnterior = @CustoMedioAnterior, ";
                                    cmdText += "   Custo              = @Custo ";
                                    cmdText += " where MVItens.Seq    = @Item ";

                                    cmd.CommandText = cmdText;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@Item", item));
                                    cmd.Parameters.Add(new SqlParameter("@CustoMedioAtual", custoAtual));
                                    cmd.Parameters.Add(new SqlParameter("@CustoMedioAnterior", custoAnterior));
                                    cmd.Parameters.Add(new SqlParameter("@Custo", custo));
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception erro)
                                {
                                    throw new Exception("MVDAL - Falha na atualização de item de nota com custo médio recalculado. \n" + erro.Message);
                                }
                            }

                            // atualiza o custo médio no produto e calculando o custo a partir das filiais
                            foreach (DataRow rowTotal in dtCustoMedioTotal.Rows)
                            {
                                ultimaData = DateTime.MinValue;

                                try
                                {
                                    String codigo = rowTotal["Produto"].ToString();
                                    Decimal custo = Decimal.Parse(rowTotal["Custo"].ToString());

                                    // The product's CustoMedio is the stock-weighted mean of its
                                    // branches. Example: branch A at 10 units × 6 and branch B at
                                    // 30 units × 4 give (60 + 120) / 40 = 4.5. When Produtos.Saldo
                                    // is 0, both subqueries match no rows, so 0 is divided by 1
                                    // and the average becomes 0. Custo comes from the product's
                                    // latest-dated entry.
                                    cmdText = "update Produtos set \r\n" +
                                              " Custo = @Custo,  \r\n" +
                                              " CustoMedio = coalesce(((select coalesce(sum(pf.Saldo * pf.CustoMedio), 0)   \r\n" +
                                              "                           from ProdutosFiliais pf    \r\n" +
                                              "                          where pf.Produto = Produtos.Codigo   \r\n" +
                                              "                            and Produtos.Saldo <> 0   \r\n" +
                                              "                         ))  \r\n" +
                                              "                       /  \r\n" +
                                              "                       ((select coalesce(sum(pf.Saldo), 1)   \r\n" +
                                              "                           from ProdutosFiliais pf    \r\n" +
                                              "                          where pf.Produto = Produtos.Codigo   \r\n" +
                                              "                            and Produtos.Saldo <> 0   \r\n" +
                                              "                       )), 0) \r\n" +
                                              " where Codigo = @Produto ";
                                    cmd.CommandText = cmdText;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.Add(new SqlParameter("@Produto", codigo));
                                    cmd.Parameters.Add(new SqlParameter("@Custo", custo));
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception erro)
                                {
                                    throw new Exception("MVDAL - Falha na atualização de custo médio recalculado no produto. \n" + erro.Message);
                                }
                            }
                        }
                        // Commit is reached only when every branch, item and product update has
                        // succeeded.
                        transaction.Commit();
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception("MVDAL - Falha na atualização de custo médio recalculado. \n" + erro.Message);
            }
            #endregion
        }

        /// <summary>
        /// Counts notes whose DataEmissao is strictly before the given day.
        /// </summary>
        public static int Contar(DateTime data)
        {
            int qte = 0;

            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        cmd.CommandText = " select count(*) from MV " +
                                            " where DataEmissao  < @Data ";
                        cmd.Parameters.Clear();
                        // Only the date part is sent, so a note issued at any time on that day is
                        // not counted.
                        cmd.Parameters.Add(new SqlParameter("@Data", data.Date));
                        // count(*) returns a SQL int, so the unboxing cast to int matches.
                        qte = (int)cmd.ExecuteScalar();
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("MVDAL - Falha na contagem de notas. \n" + erro.Message);
                    }
                    return qte;
                }
            }
        }

        /// <summary>
        /// Purges every note issued strictly before the given day, refusing if any of them has
        /// settled titles.
        /// </summary>
        public static void Limpar(DateTime data)
        {
            // Seqs are collected first so that all checks finish before any deletion starts.
            var lstSeq = new List<int>();
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cmd = conn.CreateCommand())
                {
                    String cmdText = "select MV.Seq as Seq\n" +
                                     " from MV\n" +
                                     "where MV.DataEmissao < @Data\n" +
                                     "order by Seq";

                    cmd.CommandText = cmdText;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Data", data.Date));

                    conn.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                // Each note is checked while the list is being built; one positive
                                // count throws before anything is deleted.
                                var Seq = int.Parse(reader["Seq"]?.ToString() ?? "0");

                                if (MVDAL.GetQteTitulosLiquidados(Seq) > 0) throw new Exception("MVDAL - Existem títulos liquidados para a nota " + Seq.ToString());

                                lstSeq.Add(Seq);
                            }
                        }
                    }
                }
            }

            // Deletion runs on a new connection after the reader above has closed, inside one
            // transaction.
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = transaction;
                            foreach (int Seq in lstSeq)
                            {
                                // Excluir receives a note carrying only its Seq plus the enlisted
                                // command, so every deletion runs in this transaction.
                                var nota = new MV();
                                nota.Seq = Seq;
                                Excluir(nota, cmd);
                            }
                            // The success log entry is written only after the commit.
                            transaction.Commit();

                            LoggDAL.Incluir("MV", "Coleção", "LIMPEZA", "Limpeza de notas anteriores a " + data.ToString("dd/MM/yyyy"));
                        }
                        catch (Exception erro)
                        {
                            // A failure is logged before being rethrown; the uncommitted
                            // transaction is rolled back when disposed.
                            LoggDAL.Incluir("MV", "Coleção", "FALHA", "Falha na limpeza de notas anteriores a " + data.ToString("dd/MM/yyyy") + " " + erro.Message.Trim());
                            throw new Exception("MVDAL - Falha na limpeza de notas. \n" + erro.Message);
                        }
                    }
                }
            }
        }
    }
}
