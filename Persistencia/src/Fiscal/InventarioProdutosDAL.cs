/*
 * Reads, stores and assembles fiscal inventory data for products per branch in SQL Server. Ler and
 * Existe query the saved InventarioProdutos snapshot for one date and branch. Incluir replaces one
 * product's snapshot row inside a transaction. GetInventario builds a large ad hoc query that
 * returns current product balances together with sums of movements from MV and MVItens dated after
 * a cutoff. Each method opens its own connection from RegraNegocio.Conexao and rethrows any
 * failure as a new Exception whose message is a class prefix plus the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Configuracao;
using Modelo.Fiscal;
using Persistencia._Util;
using System.Data;

namespace Persistencia.Fiscal
{
    /// <summary>
    /// Holds only static methods and no instance state, so calls share nothing but the connection
    /// string.
    /// </summary>
    public class InventarioProdutosDAL
    {
        /// <summary>
        /// Returns every stored snapshot row whose Data equals the calendar day of the argument's
        /// Data and whose Filial matches exactly; only those two fields of the argument are used.
        /// An empty list means no snapshot exists for that day and branch.
        /// </summary>
        public static List<InventarioProdutos> Ler(InventarioProdutos inventarioProdutos)
        {
            List<InventarioProdutos> lista = [];
            using (SqlConnection conn = new(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {

                    string sql = "";
                    sql += " select  ";
                    sql += "   Produto, ";
                    sql += "   Filial, ";
                    sql += "   Data, ";
                    sql += "   Saldo, ";
                    sql += "   Custo, ";
                    sql += "   CustoMedio ";
                    sql += "   from InventarioProdutos ";
                    sql += "  where Data  = @Data ";
                    sql += "  and Filial  = @Filial ";

                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();

                    // Date drops the time part, so an argument at 14:30 still matches rows stored
                    // at midnight of that day, while rows stored with a time part would not match.
                    cmd.Parameters.Add(new SqlParameter("@Data", inventarioProdutos.Data.Date));
                    cmd.Parameters.Add(new SqlParameter("@Filial", inventarioProdutos.Filial));


                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Each column is read through its string form and parsed back; a
                            // database NULL becomes an empty string, which DateTime.Parse and
                            // decimal.Parse reject, so a NULL in Data, Saldo, Custo or CustoMedio
                            // makes the whole read fail.
                            InventarioProdutos m = new()
                            {
                                CodProduto = dr["Produto"]?.ToString().Trim()??"",
                                Filial = dr["Filial"]?.ToString().Trim()??"",
                                Data = DateTime.Parse(dr["Data"]?.ToString().Trim()??""),
                                Saldo = decimal.Parse(dr["Saldo"]?.ToString().Trim()??""),
                                Custo = decimal.Parse(dr["Custo"]?.ToString().Trim()??""),
                                CustoMedio = decimal.Parse(dr["CustoMedio"]?.ToString().Trim() ?? "")
                            };
                            lista.Add(m);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a parse error above, surfaces as a plain Exception
                    // with this prefix and the original message.
                    throw new Exception("InventarioProdutosDAL - Falha na leitura.\n" + ex.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// True when at least one snapshot row exists for the argument's day and branch; the
        /// product code is not part of the test, and the rows are loaded in full just to be
        /// counted.
        /// </summary>
        public static bool Existe(InventarioProdutos inventarioProdutos)
        {
            List<InventarioProdutos> lista = Ler(inventarioProdutos);
            return lista.Count > 0;
        }

        /// <summary>
        /// Writes one product's snapshot for a date and branch by deleting any row with the same
        /// Data, Filial and Produto and then inserting the new values, both in one transaction so
        /// the pair commits together or not at all. Returns an empty string on success; errors are
        /// rethrown rather than returned.
        /// </summary>
        public static string Incluir(InventarioProdutos inventarioProdutos)
        {
            try
            {
                using (SqlConnection conn = new(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        conn.Open();
                        using SqlTransaction tran = conn.BeginTransaction();
                        // The command must be enlisted explicitly, because SqlClient refuses to
                        // run a command on a connection with a pending transaction unless its
                        // Transaction is set.
                        cmd.Transaction = tran;
                        string sql = "";
                        // Deleting first makes a repeated call for the same key replace the
                        // earlier row instead of adding a second one.
                        sql += " delete from InventarioProdutos where Data = @Data and Filial = @Filial and Produto = @Produto";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();

                        cmd.Parameters.Add(new SqlParameter("@Data", inventarioProdutos.Data));
                        cmd.Parameters.Add(new SqlParameter("@Filial", inventarioProdutos.Filial));
                        cmd.Parameters.Add(new SqlParameter("@Produto", inventarioProdutos.CodProduto));

                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();

                        sql = "";
                        sql += " insert into InventarioProdutos ( ";
                        sql += " Produto, ";
                        sql += " Filial, ";
                        sql += " Data, ";
                        sql += " Saldo, ";
                        sql += " Custo, ";
                        sql += " CustoMedio ";
                        sql += " ) Values ( ";
                        sql += " @Produto, ";
                        sql += " @Filial, ";
                        sql += " @Data, ";
                        sql += " @Saldo, ";
                        sql += " @Custo, ";
                        sql += " @CustoMedio ";
                        sql += ")";

                        cmd.CommandText = sql;
                        // The delete parameters are cleared because the insert uses a different
                        // parameter set and would otherwise receive duplicate names.
                        cmd.Parameters.Clear();

                        cmd.Parameters.Add(new SqlParameter("@Produto", inventarioProdutos.CodProduto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Filial", inventarioProdutos.Filial.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Data", inventarioProdutos.Data));
                        cmd.Parameters.Add(new SqlParameter("@Saldo", inventarioProdutos.Saldo));
                        cmd.Parameters.Add(new SqlParameter("@Custo", inventarioProdutos.Custo));
                        cmd.Parameters.Add(new SqlParameter("@CustoMedio", inventarioProdutos.CustoMedio));

                        cmd.ExecuteNonQuery();
                        // If anything throws before Commit, the using declaration disposes the
                        // transaction uncommitted, which rolls back the delete as well.
                        tran.Commit();
                    }
                    return "";
                }
            }
            catch (Exception ex)
            {
                throw new Exception("InventarioProdutosDAL - Falha na inclusão.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Coleta dos itens de nota consolidados do inventário fiscal.
        /// </summary>
        public static DataTable GetInventario(InventarioProdutos inventarioProdutos)
        {
            // An empty branch is normalised to "*", meaning all branches; this writes back into
            // the caller's object.
            if (inventarioProdutos.Filial.Trim().Equals(""))
            {
                inventarioProdutos.Filial = "*";
            }

            string filtroMV = "";
            string filtroInventarioProdutos = "";
            string filtroProdutosFiliais = "";

            // For a specific branch list, three filter fragments are built from the same value,
            // one per table alias, so movements, saved snapshot rows and per-branch product data
            // are limited to the same branches.
            if (!(inventarioProdutos.Filial.Trim().Equals("*")))
            {
                filtroMV = UtilPersistencia.GetWhere("MV.Filial", inventarioProdutos.Filial);
                filtroInventarioProdutos = UtilPersistencia.GetWhere("InventarioProdutos.Filial", inventarioProdutos.Filial);
                filtroProdutosFiliais = UtilPersistencia.GetWhere("ProdutosFiliais.Filial", inventarioProdutos.Filial);
            }
            try
            {
                // SET DATEFORMAT ymd makes the server read the date literals spliced in below as
                // year, month, day whatever the session language. The leading columns carry the
                // current branch balance and costs taken from ProdutosFiliais and Produtos.
                string sql = 
                @"SET DATEFORMAT ymd;

select distinct 
      Produtos.Codigo as Codigo, 
      Produtos.Nome as Nome, 
      Produtos.Unidade as Unidade, 
      ProdutosFiliais.CustoMedio as CustoMedio, 
      Produtos.NCM as NCM, 
      ProdutosFiliais.Saldo as Saldo, ";
                // TipoApuracao picks the valuation column returned as Custo: M takes the branch
                // average cost, C the branch cost and V the product's PrecoVenda1.
                if (inventarioProdutos.TipoApuracao.Equals("M"))
                {
                    sql += "      ProdutosFiliais.CustoMedio as Custo, ";
                }

                if (inventarioProdutos.TipoApuracao.Equals("C"))
                {
                    sql += "      ProdutosFiliais.Custo as Custo, ";
                }
                if (inventarioProdutos.TipoApuracao.Equals("V"))
                {
                    sql += "      Produtos.PrecoVenda1 as Custo, ";
                }
                // Entradas sums Quantidade times Proporcao over movements with Status N, TipoNota
                // N or R and one of the listed entry Fato codes, dated after the cutoff. Example:
                // two later items of 5 and 3 units with Proporcao 1 give Entradas 8; with none,
                // coalesce returns 0.
                sql += @"     (select coalesce(sum(Quantidade*Proporcao),0)     
        from MV 
             inner join MVItens 
                on MV.Seq = MVItens.SeqNota 
    where MVItens.Produto = Produtos.Codigo ";
                // The branch filter is repeated inside every correlated subquery because each one
                // reads MV on its own, apart from the outer branch join.
                sql += filtroMV.Trim();
                // Movements count only when strictly later than the value Util.DataFimDia returns
                // for Data, formatted with the international date-time layout.
                sql += @"       and MV.DataEntSai > '"+ Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"' 
       and MV.Fato in ('ENT','EIN','ETF')
       and MV.Operacao<>'WMSCFN'
       and mv.TipoNota in ('N', 'R')
       and MV.Status = 'N' 
      ) as Entradas,
     (select coalesce(sum(quantidade*proporcao),0) 
     from mv
         inner join mvitens 
            on mv.seq = MVItens.SeqNota 
     where mvitens.Produto = Produtos.Codigo ";
                // Saidas mirrors Entradas over the listed exit Fato codes with the same cutoff and
                // filters.
                sql += filtroMV.Trim();
                sql += @"     and MV.DataEntSai > '"+ Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"' 
     and MV.Fato in ('SAI','SIN','STF')
     and MV.Operacao <> 'WMSCFN'
     and mv.TipoNota in ('N', 'R')
     and mv.Status = 'N') as Saidas, ";
                // CustoMedioAnterior follows the same TipoApuracao choice on movement items:
                // CustoMedioAtual, Custo or PrecoUnit.
                if (inventarioProdutos.TipoApuracao.Equals("M"))
                    sql += " (select coalesce(min(MVItens.CustoMedioAtual),0) ";
                if (inventarioProdutos.TipoApuracao.Equals("C"))
                    sql += " (select coalesce(min(MVItens.Custo),0) ";
                if (inventarioProdutos.TipoApuracao.Equals("V"))
                    sql += " (select coalesce(min(MVItens.PrecoUnit),0) ";
                sql += @" 
        from mv 
             inner join MVItens 
                on mv.seq = MVItens.SeqNota 
        where mvitens.Produto = Produtos.Codigo ";
                sql += filtroMV.Trim();
                // The item must belong to the entry movement whose DataEntSai is the earliest
                // after the cutoff and, among movements on that date, has the lowest Seq; the
                // minimum cost of that movement's items for the product is returned, or 0 when
                // none exists. Example: later entries on the 3rd with Seq 40 and 41 and on the 5th
                // with Seq 38 resolve to Seq 40.
                sql += @"          and MV.Fato in ('ENT','EIN','ETF')
          and MV.Operacao <> 'WMSCFN'
          and mv.Status = 'N'
          and mv.DataEntSai =  (select coalesce(min(mv2.DataEntSai),0) 
                                  from mv mv2 
                                       inner join mvitens MVItens2 
                                          on mv2.Seq = MVItens2.SeqNota 
                                 where mvitens2.Produto = Produtos.Codigo ";
                sql += filtroMV.Trim();
                sql += @"                                   and mv2.Fato in ('ENT','ETF','EIN') 
                                   and mv2.Status = 'N' 
                                   and mv2.DataEntSai > '" + Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"' 
                              ) 
          and mv.seq =      (select coalesce(min(mv2.seq),0) 
                          from mv mv2 
                          inner join mvitens MVItens2 
                             on mv2.Seq = MVItens2.SeqNota
                     where mvitens2.Produto = Produtos.Codigo ";
                sql += filtroMV.Trim();
                sql += @"                       and mv2.Fato in ('ENT','ETF', 'EIN') 
                       and mv2.Status = 'N' 
                       and mv2.DataEntSai = (select coalesce(min(mv3.DataEntSai),GETDATE()) 
                                               from mv mv3 
                                                    inner join mvitens MVItens3 
                                                       on mv3.Seq = MVItens3.SeqNota
                                              where mvitens3.Produto = Produtos.Codigo ";
                sql += filtroMV.Trim();
                sql += @"                                                and mv3.fato in ('ENT','ETF', 'EIN')                          
                                                and mv3.Status = 'N' 
                                                and mv3.DataEntSai > '" + Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"'
                                             ) 
                      )    
     ) as CustoMedioAnterior,   
     coalesce(InventarioProdutos.Saldo,0) as SaldoInventario,  
     coalesce(InventarioProdutos.Custo,0) as CustoInventario, 
     Produtos.Cest as Cest,  
     Produtos.Tipo as Tipo,  
     Produtos.GTIN as GTIN, 
     coalesce(Produtos.CodServico,'') as CodServico, 
     Produtos.ExtIPI as ExtIPI, 
     coalesce(Unidades.Codigo,Produtos.Unidade) as UnidadeCodigo, 
     coalesce(Unidades.Nome,Produtos.Unidade) as UnidadeNome, ";
                // FlagTerceiro selects how SaldoTerceiro is computed; any value other than P or T
                // yields the constant '0'.
                if ((!inventarioProdutos.FlagTerceiro.Equals("T")) && !(inventarioProdutos.FlagTerceiro.Equals("P")))
                {
                    sql += "'0' as SaldoTerceiro ";
                }

                // P: total of all ProdutosTerceiros balances, minus later entry items and minus
                // later exit items with Propriedade 'T'. Example: balances 10, later entries 3 and
                // later exits 2 give 5.
                if ((inventarioProdutos.FlagTerceiro.Equals("P")))
                {
                    sql += @"     (
        (select coalesce(sum(ProdutosTerceiros.Saldo),0) 
         from ProdutoSTerceiros 
        where ProdutosTerceiros.CodProduto = Produtos.Codigo 
            ) 
        - 
     (select coalesce(sum(Quantidade*Proporcao),0) 
                from MV 
                     inner join MVItens 
                        on MV.Seq = MVItens.SeqNota 
       where MVItens.Produto = Produtos.Codigo ";
                    sql += filtroMV.Trim();
                    sql += @"         and MV.DataEntSai > '" + Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"' 
         and MV.fato in ('ENT','EIN','ETF')
         and mv.TipoNota in ('N', 'R')
         and MV.Status = 'N' 
         and MVItens.Propriedade = 'T'
     )  
     - (select coalesce(sum(Quantidade*Proporcao),0) 
          from MV 
               inner join MVItens 
                  on MV.Seq = MVItens.SeqNota 
          where MVItens.Produto = Produtos.Codigo ";
                    sql += filtroMV.Trim();
                    sql += @"            and MV.DataEntSai > '" + Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"' 
            and MV.Fato in ('SAI','SIN','STF')
            and mv.TipoNota in ('N', 'R')
            and mv.Status = 'N' 
            and MVItens.Propriedade = 'T' )  
     ) as SaldoTerceiro ";
                }
                // T: only negative ProdutosTerceiros balances, plus later items of Fato ENT, minus
                // later items of Fato SAI, both with Propriedade 'T'. Example: balances -4 and 6,
                // later entries 3 and later exits 1 give -4 + 3 - 1 = -2.
                if ((inventarioProdutos.FlagTerceiro.Equals("T")))
                {
                    sql += @"     (
        (select coalesce(sum(ProdutosTerceiros.Saldo),0) 
         from ProdutosTerceiros 
        where ProdutosTerceiros.CodProduto = Produtos.Codigo 
          and Saldo<0)   
     + (select coalesce(sum(Quantidade*Proporcao),0) 
          from MV 
             inner join MVItens 
                on MV.Seq = MVItens.SeqNota 
        where MVItens.Produto = Produtos.Codigo ";
                    sql += filtroMV.Trim();
                    sql += @"        and MV.DataEntSai > '" + Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"' 
        and MV.Fato in ('ENT') 
        and mv.TipoNota in ('N', 'R')
        and MV.Status = 'N' 
        and MVItens.Propriedade = 'T' )  
    - (select coalesce(sum(Quantidade*Proporcao),0) 
         from MV 
              inner join MVItens 
                 on MV.Seq = MVItens.SeqNota 
        where MVItens.Produto = Produtos.Codigo ";
                    sql += filtroMV.Trim();
                    sql += @"          and MV.DataEntSai > '" + Util.DataFimDia(inventarioProdutos.Data).ToString(Util.FormatoDataHoraInternacional()) + @"' 
        and MV.Fato in ('SAI')
        and mv.Tiponota in ('N', 'R')
        and mv.Status = 'N' 
        and MVItens.Propriedade = 'T' ) 
      ) as SaldoTerceiro ";
                }
                // Products join their branch rows, plus optionally their unit and saved snapshot;
                // the left joins keep products without either, and SaldoInventario and
                // CustoInventario then fall back to 0.
                sql += @"    from Produtos 
         inner join ProdutosFiliais on Produtos.Codigo = ProdutosFiliais.Produto
          left join Unidades 
            on Unidades.Codigo = Produtos.Unidade 
          left join InventarioProdutos 
            on InventarioProdutos.Produto = Produtos.Codigo ";
                // The snapshot branch filter and date sit in the ON clause, so they narrow which
                // snapshot rows attach rather than which products are listed.
                sql += filtroInventarioProdutos.Trim();
                // Only the date part is spliced in as yyyyMMdd, a form SQL Server reads the same
                // way under any date setting.
                sql += @"           and InventarioProdutos.Data = '" + inventarioProdutos.Data.ToString("yyyyMMdd") + @"' 
     where Produtos.Status = 'A' ";
                sql += filtroProdutosFiliais.Trim();
                sql += @"       and Produtos.Estocavel = 'S' ";
                // Empty category or product-type lists are also normalised to "*" on the caller's
                // object, and "*" skips that filter.
                if (inventarioProdutos.CategoriaLista.Trim().Equals(""))
                {
                    inventarioProdutos.CategoriaLista = "*";
                }

                if (!inventarioProdutos.CategoriaLista.Trim().Equals("*"))
                {
                    sql += UtilPersistencia.GetWhere("Produtos.Categoria", inventarioProdutos.CategoriaLista);
                }
                if (inventarioProdutos.TipoProdutoLista.Trim().Equals(""))
                {
                    inventarioProdutos.TipoProdutoLista = "*";
                }
                if (!inventarioProdutos.TipoProdutoLista.Trim().Equals("*"))
                {
                    sql += UtilPersistencia.GetWhere("Produtos.Tipo", inventarioProdutos.TipoProdutoLista);
                }

                sql += @"     order by Produtos.Codigo ";
                // SqlDataAdapter.Fill opens and closes a closed connection itself, so no explicit
                // Open is needed; the result is the single table named Pesquisa.
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    DataSet dataSet = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(sql, conn);
                    SqlCommandBuilder cb = new SqlCommandBuilder(da);
                    da.Fill(dataSet, "Pesquisa");
                    return dataSet.Tables[0];
                }
            }
            catch (Exception ex)
            {
                throw new Exception("InventarioProdutoDAL - Falha na coleta de itens de nota do inventário fiscal.\n" + ex.Message);
            }
        }
    }
}
