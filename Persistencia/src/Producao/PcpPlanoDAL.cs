/*
 * Reads, saves, deletes and validates production plans stored as one PcpPlanos header row plus
 * PcpPlanosItens line rows keyed by the plan's Seq. Ler fills a caller-supplied plan and its
 * items, also loading each item's product and its ASair figure. Editar runs Consistir first and
 * then, in one transaction, updates or inserts the header and replaces all item rows. Excluir
 * removes items and header together in a transaction. Both write paths log through LoggDAL only
 * after Commit. Each method opens its own connection from RegraNegocio.Conexao, so calls share no
 * state.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient ;
using Modelo;
using Persistencia;
using Persistencia.Cadastro;

namespace Persistencia.Producao
{
    /// <summary>
    /// All members are static, so callers use the class without creating an instance.
    /// </summary>
    public class PcpPlanoDAL
    {
        #region Leitura

        /// <summary>
        /// Uses plano.Seq as the lookup key and overwrites the plan's fields in place. Returns the
        /// empty string on success, or "Não existe o plano. " when no header row matches, in which
        /// case the item query never runs. Database and parse failures are thrown rather than
        /// returned.
        /// </summary>
        public static String Ler(Modelo.Producao.PcpPlano plano )
        {
            String retorno = "";
            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
               db.Open();
               SqlCommand cmd = db.CreateCommand();
               cmd.Connection = db;
               try
               {
                   string q = "";
                   q = q + " select top 1 ";
                   q = q + " Seq, ";
                   q = q + " Descricao, ";
                   q = q + " Status, ";
                   // When the stored CCusto is null, the first code SQL Server yields from CCustos
                   // is put in its place, so plano.CCusto.Codigo is filled whenever that table has
                   // rows. The subquery has no order by, so which code that is can vary.
                   q = q + " coalesce(CCusto, (select top 1 Codigo from CCustos)) as CCusto ";
                   q = q + "   from PcpPlanos ";
                   q = q + "  where Seq = @Seq ";
                   cmd.CommandText = q;
                   cmd.Parameters.Clear();
                   cmd.Parameters.Add(new SqlParameter("@Seq", plano.Seq ));
                   Boolean opa = false;
                   using (SqlDataReader dr = cmd.ExecuteReader())
                   {
                       while (dr.Read())
                       {
                            opa = true;
                            plano.Seq = Int32.Parse( dr["Seq"].ToString()) ;
                            plano.Descricao = dr["Descricao"].ToString() ;
                            plano.Status = dr["Status"].ToString() ;
                            plano.CCusto.Codigo = dr["CCusto"].ToString() ;
                            // Completes the cost-centre object through CCustoDAL using the code
                            // just copied; this runs while the header reader is still open on this
                            // connection.
                            Cadastro.CCustoDAL.Ler( plano.CCusto );

                       }

                   }
                   if (!opa) { return retorno = "Não existe o plano. ";}

                   // Item errors are wrapped here and then wrapped again by the outer catch. An
                   // item failure therefore reaches the caller as the "Falha na leitura de
                   // programação de produção." text, followed by the item-level text, followed by
                   // the original message.
                   try
                    {
                       q = "";
                       q = q + " select ";
                       q = q + " PcpPlanosItens.Seq, ";
                       q = q + " PcpPlanosItens.Plano, ";
                       q = q + " PcpPlanosItens.Produto, ";
                       q = q + " PcpPlanosItens.Quantidade, ";
					   q = q + " PcpPlanosItens.Ordem, ";
					   q = q + " PcpPlanosItens.Data ";
                       q = q + "   from PcpPlanosItens ";
                       q = q + "  where Plano = @SeqPlano ";
                       cmd.CommandText = q;
                       cmd.Parameters.Clear();
                       cmd.Parameters.Add(new SqlParameter("@SeqPlano", plano.Seq));
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Rows are appended to plano.Itens as it already stands, because
                                // Ler never clears that list, so a second Ler on the same object
                                // adds the items again.
                                Modelo.Producao.PcpPlanoItem item = new Modelo.Producao.PcpPlanoItem();

                                item.Produto.Codigo = dr["Produto"].ToString();
                                // A NULL Quantidade or Data becomes an empty string and makes
                                // Parse throw, which aborts the whole read with the wrapped
                                // message.
                                item.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
                                item.Ordem = dr["Ordem"].ToString();
                                item.Data = DateTime.Parse(dr["Data"].ToString());
                                ProdutoDAL.Ler(item.Produto);
                                // ASair is fetched per item from PedidoDAL using the product code,
                                // so each item line costs one extra database call here plus the
                                // ProdutoDAL read above.
                                item.ASair = PedidoDAL.GetASair( item.Produto.Codigo );

                                plano.Itens.Add(item);
                            }
                       }
                    }
                    catch (Exception ex)
                    {
                       throw new Exception("PcpPlanoDAL - Falha na leitura de item de programação de produção. \n" + ex.Message);
                    }
               }
               catch (Exception ex)
               {
                   throw new Exception("PcpPlanoDAL - Falha na leitura de programação de produção. \n" + ex.Message);
               }

               return retorno;

           }
        }
        #endregion Leitura

        #region Validação
        /// <summary>
        /// Counts PcpPlanos rows with this Seq and returns true for one or more, false for none.
        /// Callers pass the int Seq, which converts implicitly to this decimal parameter.
        /// </summary>
        public static Boolean Existe(decimal x)
        {
            Boolean retorno = true;
            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                db.Open();
                SqlCommand cmd = db.CreateCommand();
                cmd.Connection = db;

                try
                {
                    cmd.CommandText = "select count(*) from PcpPlanos where Seq = @Seq ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Seq", x));
                    // count(*) comes back from SQL Server as int, so this unboxing cast matches
                    // the scalar's type.
                    int i = (int)cmd.ExecuteScalar();
                    if (i == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpPlanoDAL - Falha em ver se existe de plano de produção. \n" + ex.Message);

                }

                return retorno;
            }
        }

        #endregion Validação

        #region Alteração

        /// <summary>
        /// Returns the empty string on success. Any messages collected by Consistir are thrown
        /// instead, before a connection is opened, so an invalid plan never touches the database.
        /// </summary>
        public static String Editar(Modelo.Producao.PcpPlano plano)
        {
            String retorno = Consistir(plano);
            string acao = "INCL";
            if (!retorno.Equals(""))
            {
                throw new Exception("PcpPlanoDAL - Erros detectados.\n" + retorno);
            }

            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                db.Open();
               // Header and item statements share this transaction. The command must carry it,
               // because a SqlConnection with a pending local transaction rejects commands that
               // lack it. An exception before Commit leaves the transaction uncommitted, and
               // disposing it rolls every statement back.
               using (SqlTransaction tran = db.BeginTransaction())
               {
               using (SqlCommand cmd = db.CreateCommand())
               {
               cmd.Transaction = tran;
               // Truncates plano.Data to midnight by round-tripping through the short date string.
               // Neither statement below writes this field.
               plano.Data = DateTime.Parse(plano.Data.ToShortDateString());
               // Seq 0 marks a new plan. For example, Seq 0 takes the insert branch and acao stays
               // INCL, while Seq 12 updates row 12 and logs ALTE. An update whose Seq matches no
               // row changes nothing and raises no error.
               if (plano.Seq != 0)
               {
                   try
                   {
                       acao = "ALTE";
                       string q = "";
                       q = q + " update PcpPlanos set ";
                       q = q + " Descricao = @Descricao, ";
                       q = q + " Status = @Status, ";
                       q = q + " CCusto = @CCusto ";
                       q = q + " where Seq = @Seq ";
                        cmd.Connection = db;
                        cmd.CommandText = q;
                        cmd.Parameters.Add(new SqlParameter("@Seq", plano.Seq));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", plano.Descricao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Status", plano.Status));
                        cmd.Parameters.Add(new SqlParameter("@CCusto", plano.CCusto.Codigo));
                        cmd.ExecuteNonQuery();
                   }
                   catch (Exception ex)
                   {
                       throw new Exception("PcpPlanoDAL - Falha na atualização de plano de produção. \n" + ex.Message);
                   }
                }
               else
               {
                    try
                    {
                        acao = "INCL";
                        string q = "";
                       q = "";
                       q = q + " insert into PcpPlanos ( ";
                       q = q + " Descricao, ";
                       q = q + " Status, ";
                       q = q + " CCusto ";
                       q = q + "  ) values ( ";
                       q = q + " @Descricao, ";
                       q = q + " @Status, ";
                       q = q + " @CCusto ";
                       q = q + " ); select Scope_Identity(); ";
                        cmd.CommandText = q;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Descricao", plano.Descricao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Status", plano.Status));
                        cmd.Parameters.Add(new SqlParameter("@CCusto", plano.CCusto.Codigo ));

                        // Reads the identity of this insert and writes it back to
                        // plano.Seq, so the line inserts and the log below use the new key.
                        plano.Seq = Convert.ToInt32(cmd.ExecuteScalar());

                   }
                   catch (Exception ex)
                   {
                       throw new Exception("PcpPlanoDAL - Falha na edição de plano de produção. \n" + ex.Message);
                   }
                }
                // Items are replaced wholesale. Every stored line for the plan is deleted and each
                // entry of plano.Itens is inserted again, so an empty Itens list leaves the plan
                // with no lines.
                try
                {
                   string q = "";
                   q = q + "delete from PcpPlanosItens where Plano = @SeqPlano ";
                   cmd.CommandText = q;
                   cmd.Parameters.Clear();
                   cmd.Parameters.Add(new SqlParameter("@SeqPlano", plano.Seq));
                   cmd.ExecuteNonQuery();
                   foreach(Modelo.Producao.PcpPlanoItem item in plano.Itens)
                   {
                       q = "";
                       q = q + " insert into PcpPlanosItens ( ";
                       q = q + " Plano, ";
                       q = q + " Produto, ";
                       q = q + " Quantidade, ";
                       q = q + " Ordem, ";
                       q = q + " Data ";
                       q = q + "  ) values ( ";
                       q = q + " @SeqPlano, ";
                       q = q + " @Produto, ";
                       q = q + " @Quantidade, ";
                       q = q + " @Ordem, ";
                       q = q + " @Data ";
                       q = q + " ) ";
                       cmd.CommandText = q;
                       cmd.Parameters.Clear();
                       cmd.Parameters.Add(new SqlParameter("@SeqPlano", plano.Seq));
                       // Produto.Codigo and Ordem are trimmed before storing, so both must be
                       // non-null here. The Consistir checks ran on the untrimmed values.
                       cmd.Parameters.Add(new SqlParameter("@Produto", item.Produto.Codigo.Trim()));
                       cmd.Parameters.Add(new SqlParameter("@Quantidade", item.Quantidade ));
                       cmd.Parameters.Add(new SqlParameter("@Ordem", item.Ordem.Trim() ));
                       cmd.Parameters.Add(new SqlParameter("@Data", item.Data ));
                       cmd.ExecuteNonQuery();
                    }

                }
                catch (Exception ex)
                {
                   throw new Exception("PcpPlanoDAL - Falha na inclusão de item de plano de produção. \n" + ex.Message);
                }

                // The log call follows Commit, outside the transaction. If LoggDAL.Incluir fails,
                // the saved plan stays in place and the exception still reaches the caller.
                tran.Commit();
                LoggDAL.Incluir("PcpPlano", plano.Seq.ToString(), acao, "");
               }
               }
               }

            return retorno;

        }


        #endregion Alteração

        #region Excluir

        /// <summary>
        /// Checks existence over a separate connection first and throws when the plan is missing,
        /// so the deletes only run for a Seq that existed at that moment.
        /// </summary>
        public static String Excluir(Modelo.Producao.PcpPlano plano)
        {
            String retorno = "";
            if (!Existe(plano.Seq))
            {
                throw new Exception("PcpPlanoDAL - Não existe o plano.");
            }

            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                db.Open();
                using (SqlTransaction tran = db.BeginTransaction())
                {
                    using (SqlCommand cmd = db.CreateCommand())
                    {
                        cmd.Transaction = tran;
                        try
                        {
                            // Item rows are deleted before the header, so no PcpPlanosItens row is
                            // left referring to a removed Seq. Both deletes commit together or not
                            // at all.
                            string q = "";
                            q = q + "delete from PcpPlanosItens where Plano = @SeqPlano ";
                            cmd.CommandText = q;
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@SeqPlano", plano.Seq) );
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = " delete from PcpPlanos where Seq = @Seq ";
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@Seq", plano.Seq) );
                            cmd.ExecuteNonQuery();
                            tran.Commit();
                            // The log call sits inside the try after Commit. A logging error is
                            // therefore reported with the exclusion message even though the rows
                            // are already deleted.
                            LoggDAL.Incluir("PcpPlano", plano.Seq.ToString(), "EXCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("PcpPlanoDAL - Falha na exclusão de plano de produção. \n" + ex.Message);
                        }
                    return retorno;
                    }
                }
            }
        }
        #endregion Excluir
        #region Consistência
        /// <summary>
        /// Concatenates every field message rather than stopping at the first one; an empty result
        /// means all checks passed. For example, a bad Status plus one item with an unknown product
        /// yields two newline-terminated lines. Each item triggers a database lookup through
        /// ConsistirProduto.
        /// </summary>
        public static String Consistir(Modelo.Producao.PcpPlano plano)
        {
            String retorno = "";
            try
            {
                // A new plan reaches this check with Seq 0.
                retorno = retorno + ConsistirCodigo(plano.Seq.ToString() );
                retorno = retorno + ConsistirDescricao(plano.Descricao);
                retorno = retorno + ConsistirStatus(plano.Status);
                foreach ( Modelo.Producao.PcpPlanoItem item in plano.Itens )
                {
                    retorno = retorno + ConsistirProduto(item.Produto.Codigo);
                    retorno = retorno + ConsistirQuantidade(item.Quantidade.ToString());
                    retorno = retorno + ConsistirOrdem(item.Ordem);
                    retorno = retorno + ConsistirDataPrevista(item.Data.ToString());
                }
            }
            catch (Exception ex)
            {
                throw new Exception("PcpPlanoDAL - Falha na consistência de plano de produção. \n" + ex.Message);
            }
            return retorno;
        }
        /// <summary>
        /// Each ConsistirX method returns the empty string when its Util or DAL check passes.
        /// Otherwise it returns one line naming the field and echoing the value.
        /// </summary>
        public static String ConsistirCodigo(String x)
        {
            String retorno = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999999).Equals("")) retorno = "Código (Seq) inválido.  " + x.Trim()+ Environment.NewLine;
            return retorno;
        }
        public static String ConsistirDescricao(String x)
        {
            String retorno = "";
            if (!Modelo._Util.Util.ConsistirAlfa(x, 240).Equals("")) retorno = "Descrição inválida.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static String ConsistirProduto(String x)
        {
            String retorno = "";
            // Unlike the other checks, this one queries the database through ProdutoDAL.Existe on
            // every call.
            if (!ProdutoDAL.Existe(x)) retorno = "Código do produto inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static String ConsistirQuantidade(String x)
        {
            String retorno = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 8, 0, 9999999m  ).Equals("")) retorno = "Quantidade inválida.  " + x  + Environment.NewLine;
            return retorno;
        }
        public static String ConsistirOrdem(String x)
        {
            String retorno = "";
            if (!Modelo._Util.Util.ConsistirAlfaBranco(x, 6).Equals("")) retorno = "Ordem inválida.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static String ConsistirDataPrevista(String x)
        {
            String retorno = "";
            if (!Modelo._Util.Util.ConsistirData(x, 3650, 3650).Equals("")) retorno = "Data prevista inválida.  " + x  + Environment.NewLine;
            return retorno;
        }
        public static String ConsistirStatus( string x )
        {
            String retorno = "";
            // The accepted values come from PcpPlano.Statuss and are matched by
            // Util.ConsistirFaixa.
            if (!Modelo._Util.Util.ConsistirFaixa( x, Modelo.Producao.PcpPlano.Statuss ).Equals("")) retorno = "Status inválido.  " + x  + Environment.NewLine;
            return retorno;
        }

            #endregion Consistência

        #region Pesquisar_Combo
        /// <summary>
        /// Descricao is aliased as Nome beside Seq. The query has no order by, so row order is
        /// whatever the server returns, and PesquisaDAL fills ds.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar( " select " +
                                   " PcpPlanos.Descricao as Nome, " +
                                   " PcpPlanos.Seq as Seq " +
                                   " from PcpPlanos ", ds, null );
            return ds;
        }

        #endregion Pesquisar_Combo
    }
}
