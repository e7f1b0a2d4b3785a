/*
 * Keeps per-cost-center stock balances in ProdutosCCustos and builds the stock distribution list
 * for a WMS address. Every balance change goes through the overload taking a cost center, product,
 * signed quantity and a caller-supplied SqlCommand, which reads the row, creates it at zero if
 * missing and then adds the quantity. The transfer overload and the movement overloads only decide
 * which cost center gets which signed quantity. Those overloads either open their own connection
 * and transaction and commit once all changes succeed, or reuse the caller's command so the caller
 * owns the transaction. Distribuicao is a separate read-only query.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.WMS;
using Modelo.Configuracao;
using Modelo.Cadastro;

namespace Persistencia.WMS {

    public class WCCDAL {

        /// <summary>
        /// Moves a quantity of one product from the origin cost center to the destination inside
        /// one transaction. If either call throws, Commit is never reached and disposing the
        /// transaction rolls back both changes. For example, moving 4 units from A to B raises B by
        /// 4 and lowers A by 4, or changes neither.
        /// </summary>
        public static void Deslocamento(WCCDeslocamento deslocamento) {
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao)) {
                conexao.Open();
                using (SqlTransaction transacao = conexao.BeginTransaction())  {
                    using (SqlCommand command = conexao.CreateCommand())  {
                        // Both calls below reuse this command, so they share the transaction. The
                        // callee clears and reloads its parameters before each statement.
                        command.Transaction = transacao;

                        // Entra no destino.
                        //
                        Deslocamento(deslocamento.Destino.Codigo,
                                     deslocamento.Produto.Codigo,
                                     deslocamento.Quantidade,
                                     command);

                        // Dar saida na origem.
                        //
                        Deslocamento(deslocamento.Origem.Codigo,
                                     deslocamento.Produto.Codigo,
                                     decimal.Negate(deslocamento.Quantidade),
                                     command);

                        // Commit is reached only after both the entry and the exit have run
                        // without an exception.
                        transacao.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a signed quantity to the balance of one product in one cost center, using the
        /// caller's command and whatever transaction it carries. Positive values are entries and
        /// negative values are exits. A missing row is created first, so the first movement for a
        /// pair starts from zero. For example, with no row and quantity -2, a row is inserted with
        /// 0 and the update leaves it at -2. Product and cost center codes are trimmed in every
        /// statement, so padded codes match the stored keys.
        /// </summary>
        public static void Deslocamento(string ccusto, string produto, decimal quantidade, SqlCommand command) {
            decimal saldo = 0;

            try {
                // Le o saldo atual.
                string comandoSql;
                comandoSql = "select top 1 \r\n" +
                             "      Saldo  \r\n" +
                             " from ProdutosCCustos \r\n" +
                             "where Produto = @Produto \r\n" +
                             "  and CCusto = @CCusto ";

                command.CommandText = comandoSql;
                // The command is shared with earlier statements and calls, so old parameters must
                // be cleared before new ones are added.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Trim()));
                command.Parameters.Add(new SqlParameter("@CCusto", ccusto.Trim()));
                bool existe = false;

                using (SqlDataReader reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        existe = true;
                        // The balance is converted from its string form. With "top 1" the loop
                        // runs at most once, and existe records whether a row was found.
                        saldo = decimal.Parse(reader["Saldo"].ToString());
                    }
                }

                // Se n achar crio com zero saldo.
                //
                if (!existe) {
                    // The zero literal inserted here and the update below together make a new row
                    // end up holding exactly the quantity passed in.
                    saldo = 0;
                    comandoSql = "insert into ProdutosCCustos ( \r\n" +
                                 "  Produto, \r\n" +
                                 "  CCusto, \r\n" +
                                 "  Saldo \r\n" +
                                 ") values ( \r\n" +
                                 "  @Produto, \r\n" +
                                 "  @CCusto, \r\n" +
                                 "  '0' \r\n" +
                                 ") ";

                    command.CommandText = comandoSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto.Trim()));
                    command.Parameters.Add(new SqlParameter("@CCusto", ccusto.Trim()));
                    command.ExecuteNonQuery();
                }

                // The quantity is added to the stored balance by the database itself. For
                // example, with balance 10 and quantity -3, Saldo becomes 7.
                saldo += quantidade;

                comandoSql = "update ProdutosCCustos set \r\n" +
                             "      Saldo = Saldo + @Quantidade \r\n" +
                             "where Produto = @Produto \r\n" +
                             "  and CCusto = @CCusto ";

                command.CommandText = comandoSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Trim()));
                command.Parameters.Add(new SqlParameter("@CCusto", ccusto.Trim()));
                command.Parameters.Add(new SqlParameter("@Quantidade", quantidade));
                // This update runs whether or not the row existed before, so every call ends with
                // exactly one addition to Saldo.
                command.ExecuteNonQuery();

            } catch (Exception e) {
                // Any database or parse error is rethrown with this prefix plus the inner message.
                // The enclosing transaction is left for the caller to roll back.
                throw new Exception("WCCDAL - Falha no deslocamento por c custo. \n" + e.Message);
            }
        }

        /// <summary>
        /// Deslocamento operacional por CCusto, so existe 
        /// entra/sai.
        /// </summary>
        public static void Deslocamento(MV mv) {
            // Se for nota de de serviço não faz
            // a administração de estoque por CCusto.
            //
            if (mv.TipoNota.Equals("S")) {
                // For a service note no balance changes, and no connection is opened.
                return;
            }

            try {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao)) {
                    conexao.Open();
                    using (SqlTransaction transacao = conexao.BeginTransaction()) {
                        using (SqlCommand command = conexao.CreateCommand()) {
                            // All items of the movement share this transaction, so one failing
                            // item rolls back the changes already made for earlier items.
                            command.Transaction = transacao;

                            // Atualiza item por item.
                            //
                            foreach (MVItem itemIn in mv.Itens) {
                                // Deslocamento apenas para mateirial de consumo.
                                //
                                if (itemIn.Produto.Natureza.Equals("M")) {
                                    // Estas movimentações entram
                                    //
                                    if (mv.Fato.StartsWith("E")) {
                                        // For a movement whose Fato starts with "E", the item's
                                        // real quantity is added to the note's cost center.
                                        Deslocamento(mv.CodCCusto, itemIn.Produto.Codigo, itemIn.QuantidadeReal, command);
                                    }

                                    if (mv.Fato.StartsWith("S")) {
                                        // For a movement whose Fato starts with "S", the real
                                        // quantity is negated and subtracted. A Fato starting with
                                        // neither letter leaves the item's balance untouched.
                                        Deslocamento(mv.CodCCusto, itemIn.Produto.Codigo, decimal.Negate(itemIn.QuantidadeReal), command);
                                    }
                                }
                            }

                            // The commit happens only after every consumable item has been
                            // applied.
                            transacao.Commit();
                        }
                    }
                }
            } catch (Exception e) {
                // Errors raised here already carry the prefix from the per-item method, so the
                // message ends up nested under this second prefix.
                throw new Exception("WCCDAL - Falha no deslocamento transacional por movomentação. \n" + e.Message);
            }
        }

        /// <summary>
        /// Applies the same rules as the self-contained movement overload, but on the caller's
        /// command. It neither opens a connection nor commits, so the caller must commit or roll
        /// back the surrounding transaction.
        /// </summary>
        public static void Deslocamento(MV mv, SqlCommand command) {
            try {
                // Se for nota de de serviço não faz
                // a administração de estoque por CCusto.
                //
                if (mv.TipoNota.Equals("S")) {
                    return;
                }

                // Only items whose product Natureza is "M" change a cost-center balance. Other
                // natures are skipped silently.
                foreach (MVItem itemIn in mv.Itens) {
                    // Deslocamento apenas para mateirial de consumo.
                    //
                    if (itemIn.Produto.Natureza.Equals("M")) {
                        // Estas movimentações entram
                        //
                        if (mv.Fato.StartsWith("E")) {
                            Deslocamento(mv.CodCCusto, itemIn.Produto.Codigo, itemIn.QuantidadeReal, command);
                        }

                        if (mv.Fato.StartsWith("S")) {
                            Deslocamento(mv.CodCCusto, itemIn.Produto.Codigo, decimal.Negate(itemIn.QuantidadeReal), command);
                        }
                    }
                }

            } catch (Exception e) {
                throw new Exception("WCCDAL - Falha no deslocamento transacional por movomentação. \n" + e.Message);
            }
        }


        /// <summary>
        /// Lists what is still free to distribute at one address, one WMSMV per product, or per
        /// product and lot for lot-controlled products. Each free quantity is the stored balance
        /// minus the quantities on open maps ('A'). For example, a balance of 50 with open map
        /// items of 20 and 10 yields 20. Pairs that come out zero or negative are dropped by the
        /// repeated expression in the where clause.
        /// </summary>
        public static List<WMSMV> Distribuicao(WMSEndereco endereco) {
            string sql = "";

            List<WMSMV> lista = new List <WMSMV>();
            SqlDataReader dr = null;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao)) {
                conexao.Open();
                using (SqlCommand command = conexao.CreateCommand()) {
                    try {
                        sql = "";
                        // The first branch covers products without lot control (Lote = 'N'). It
                        // subtracts open maps whose flow is NV, CC, SP or AR and whose header
                        // address is this address, and returns an empty Lote so both branches
                        // share a column layout.
                        sql += " select WMSEnderecosProdutos.Endereco, ";
                        sql += " Produtos.Codigo, ";
                        sql += " Produtos.Nome,  ";
                        sql += " '' as Lote, ";
                        sql += " WMSEnderecosProdutos.Saldo - ";
                        sql += "\t  (select coalesce(sum(WMSmapasItens.Quantidade), 0) ";
                        sql += "       from WMSMapasItens, WMSMapas  ";
                        sql += "      where WMSMapas.Status =  'A'  ";
                        sql += "        and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        sql += "\t\t  and WMSMapas.Fluxo in ('NV','CC','SP', 'AR') ";
                        sql += "        and WMSMapasItens.Produto = Produtos.Codigo ";
                        sql += "        and WMSMapas.Endereco = WMSEnderecosProdutos.Endereco ";
                        sql += "     )  as Saldo ";
                        sql += "  from WMSEnderecosProdutos, Produtos ";
                        sql += " where WMSEnderecosProdutos.Endereco = @Endereco ";
                        sql += "   and WMSEnderecosProdutos.Saldo - ";
                        sql += "\t     (select coalesce(sum(WMSmapasItens.Quantidade), 0) ";
                        sql += "          from WMSMapasItens, WMSMapas  ";
                        sql += "         where WMSMapas.Status =  'A'  ";
                        sql += "           and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        sql += "\t\t     and WMSMapas.Fluxo in ('NV','CC','SP', 'AR') ";
                        sql += "           and WMSMapasItens.Produto = Produtos.Codigo ";
                        sql += "           and WMSMapas.Endereco = WMSEnderecosProdutos.Endereco ";
                        sql += "        )  > 0 ";
                        sql += "  and Produtos.Codigo = WMSEnderecosProdutos.Produto ";
                        sql += "  and Produtos.Lote   = 'N' ";
                        sql += " ";
                        sql += " union all ";
                        sql += " ";
                        // The second branch covers lot-controlled products (Lote = 'S'). It
                        // subtracts open map items for the same lot, matched by the item's
                        // address, and counts only maps whose flow is outside EX, CC, SP and AR.
                        sql += " select WMSEnderecosLotes.Endereco, ";
                        sql += " Produtos.Codigo, ";
                        sql += " Produtos.Nome,  ";
                        sql += " WMSEnderecosLotes.Lote, ";
                        sql += " WMSEnderecosLotes.Saldo  -  ";
                        sql += "\t    (select coalesce(sum(WMSMapasItens.Quantidade), 0) ";
                        sql += "         from WMSMapasItens, WMSMapas ";
                        sql += "        where WMSMapas.Status =  'A' ";
                        sql += "          and WMSMapas.Fluxo not in ('EX','CC', 'SP', 'AR') ";
                        sql += "          and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        sql += "          and WMSMapasItens.Produto = Produtos.Codigo ";
                        sql += "          and WMSMapasItens.Lote =  WMSEnderecosLotes.Lote ";
                        sql += "          and WMSMapasItens.Endereco = WMSEnderecosLotes.Endereco ";
                        sql += " )  as Saldo ";
                        sql += " from WMSEnderecosLotes, Produtos ";
                        sql += " where WMSEnderecosLotes.Endereco = @Endereco ";
                        sql += "   and WMSEnderecosLotes.Saldo  -  ";
                        sql += "\t      (select coalesce(sum(WMSMapasItens.Quantidade), 0) ";
                        sql += "           from WMSMapasItens, WMSMapas ";
                        sql += "          where WMSMapas.Status =  'A' ";
                        sql += "            and WMSMapas.Fluxo not in ('EX','CC', 'SP', 'AR') ";
                        sql += "            and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        sql += "            and WMSMapasItens.Produto = Produtos.Codigo ";
                        sql += "            and WMSMapasItens.Lote =  WMSEnderecosLotes.Lote ";
                        sql += "            and WMSMapasItens.Endereco = WMSEnderecosLotes.Endereco ";
                        sql += "        )  > 0 ";
                        sql += " and Produtos.Codigo = WMSEnderecosLotes.Produto ";
                        sql += " and Produtos.Lote   = 'S' ";
                        sql += " ";
                        // The rows are sorted by column position: product code first, then lot.
                        sql += " order by 2, 4 ";

                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));

                        // The reader is also closed in finally, so it is released when reading or
                        // parsing throws partway through.
                        dr = command.ExecuteReader();
                        while (dr.Read()) {
                            WMSMV mv = new WMSMV();
                            mv.Data = DateTime.Now;
                            // The requested address is used as the exit address and the row's
                            // address as the entry address. The query filters on the requested
                            // address, so both name the same place, although only the parameter
                            // value is trimmed.
                            mv.EnderecoSaida.Codigo = endereco.Codigo;
                            mv.EnderecoEntrada.Codigo = dr["Endereco"].ToString();
                            mv.Produto.Codigo = dr["Codigo"].ToString();
                            mv.Produto.Nome = dr["Nome"].ToString();
                            mv.Lote.CodLote = dr["Lote"].ToString();
                            mv.Lote.CodProduto = mv.Produto.Codigo;
                            // The free quantity computed by the query becomes the movement
                            // quantity. The date is the moment of reading, not anything stored.
                            mv.Quantidade = decimal.Parse(dr["Saldo"].ToString());
                            lista.Add(mv);
                        }
                        dr.Close();

                    } catch (Exception e) {
                        throw new Exception("WMSDAL - Falha na captura para distribuição do WMS. \n" + e.Message);
                    } finally {
                        if (dr != null) dr.Close();
                    }
                    return lista;
                }
            }
        }
    }
}
