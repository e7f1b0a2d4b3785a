/*
 * Keeps per-location stock balances for products and lots in SQL Server, recording each stock
 * movement and applying it as signed balance adjustments. Deslocamento(mv) checks the movement
 * with Consistir, opens a connection and transaction, and passes one SqlCommand to
 * Deslocamento(mv, command). That overload inserts the movement header and its lot rows, then
 * calls DeslocamentoProduto and DeslocamentoLote with a negative amount for the source and a
 * positive amount for the destination. CargaInicial and Atualizar build movements from branch
 * balances or from invoice items and send them through the same overload. Distribuicao only reads
 * available balances. Each helper overwrites CommandText and clears Parameters on the shared
 * command before every statement, so the command keeps no useful state between calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.WMS;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;

namespace Persistencia.WMS
{
    /// <summary>
    /// Holds no state. The methods that write either open their own connection and transaction or
    /// work through a SqlCommand the caller has already bound to a connection, and to a transaction
    /// where one is needed.
    /// </summary>
    public class WMSDAL
    {
        /// <summary>
        /// Adds a signed quantidade to the balance of one product at one location. If no row exists
        /// yet, it first inserts one with balance zero, so the update always has a row to change.
        /// Example: no row exists and quantidade is -5, so a row with 0 is inserted and then
        /// becomes -5. No check here stops a balance from going negative.
        /// </summary>
        public static void DeslocamentoProduto(WMSEndereco endereco, Produto produto, decimal quantidade, SqlCommand command)
        {
            SqlDataReader reader = null;
            string q = "";
            try
            {
                q += " select top 1 ";
                q += " WMSEnderecosProdutos.Saldo  ";
                q += " from WMSEnderecosProdutos ";
                q += "  where Produto = @Produto ";
                q += "    and Endereco = @Endereco ";

                // The command is shared with the caller and the other helpers, so parameters left
                // from the previous statement must be cleared before the same names are added
                // again.
                command.CommandText = q;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));

                reader = command.ExecuteReader();
                bool achou = false;
                // "top 1" returns at most one row; the loop only records whether that row came
                // back, and the balance value itself is never read.
                while (reader.Read())
                {
                    achou = true;
                }
                // The reader must be closed before the insert or update runs on the same
                // connection, because SqlConnection does not accept a new command while a reader
                // is open unless MARS is enabled.
                if (reader != null) reader.Close();

                if (achou == false)
                {

                    q = "";
                    q += " insert into WMSEnderecosProdutos ( ";
                    q += "  Produto, ";
                    q += "  Endereco, ";
                    q += "  Saldo ";
                    q += "  ) values ( ";
                    q += "  @Produto, ";
                    q += "  @Endereco, ";
                    // The balance is seeded with the literal '0', which SQL Server converts to the
                    // column type. The update below then adds the real amount, so a new row ends
                    // up holding exactly quantidade.
                    q += "  '0' ";
                    q += ") ";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo));
                    command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo));

                    command.ExecuteNonQuery();
                }

                // Runs in both cases, found or just inserted. The change is relative, e.g. a
                // balance of 10 with quantidade -3 becomes 7.
                q = "";
                q += " update WMSEnderecosProdutos set ";
                q += "  Saldo = Saldo + @Saldo ";
                q += "  where Produto = @Produto ";
                q += "    and Endereco = @Endereco ";

                command.CommandText = q;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Saldo", quantidade));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Only the message of the caught exception is carried into the new one; it is not
                // attached as the inner exception, so its stack trace is lost.
                throw new Exception("WMSEnderecoDAL - Falha no deslocamento de produto. \n" + ex.Message);
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }
        /// <summary>
        /// Same find-or-insert-then-add pattern as DeslocamentoProduto, but the row is keyed by
        /// product, lot and location in WMSEnderecosLotes. The product code comes from the lot
        /// itself (lote.CodProduto).
        /// </summary>
        public static void DeslocamentoLote(WMSEndereco endereco, ProdutoLote lote, decimal quantidade, SqlCommand command)
        {
            SqlDataReader reader = null;
            string q = "";
            try
            {
                q += " select top 1 ";
                q += " WMSEnderecosLotes.Saldo  ";
                q += " from WMSEnderecosLotes ";
                q += "  where Produto = @Produto ";
                q += "    and Lote = @Lote ";
                q += "    and Endereco = @Endereco ";

                command.CommandText = q;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));

                reader = command.ExecuteReader();
                bool achou = false;
                while (reader.Read())
                {
                    achou = true;
                }
                if (reader != null) reader.Close();

                if (achou == false)
                {
                    q = "";
                    q += " insert into WMSEnderecosLotes ( ";
                    q += "  Produto, ";
                    q += "  Lote, ";
                    q += "  Endereco, ";
                    q += "  Saldo ";
                    q += "  ) values ( ";
                    q += "  @Produto, ";
                    q += "  @Lote, ";
                    q += "  @Endereco, ";
                    q += "  '0' ";
                    q += ") ";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto.Trim()));
                    command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote.Trim()));
                    command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo));

                    command.ExecuteNonQuery();
                }
                // The reader was already closed after the existence check; clearing the reference
                // keeps the finally block from closing it a second time.
                reader = null;


                q = "";
                q += " update WMSEnderecosLotes set ";
                q += "  Saldo = Saldo + @Saldo ";
                q += "  where Produto = @Produto ";
                q += "    and Lote = @Lote ";
                q += "    and Endereco = @Endereco ";

                command.CommandText = q;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Saldo", quantidade));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("WMSEnderecoDAL - Falha no deslocamento de lote.\n" + ex.Message);
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }
        /// <summary>
        /// Validation runs before any connection is opened, and every problem found is reported in
        /// one exception. If the inner Deslocamento throws, Commit is skipped and disposing the
        /// uncommitted SqlTransaction rolls back the header, the lot rows and all balance changes
        /// together.
        /// </summary>
        public static void Deslocamento(WMSMV mv)
        {
            // Consistir signals success with an empty string; any text at all counts as an error.
            string erros = Consistir(mv);
            if (!erros.Equals(""))
            {
                throw new Exception("WMSEnderecoDAL - Erros detectados no deslocamento.\n" + erros);
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = tran;
                        Deslocamento(mv, command);
                        tran.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// Records one movement and applies it to the balances, all on the caller's command and
        /// transaction. This overload does no validation itself; only the connection-opening
        /// overload runs Consistir first. Example: Quantidade 4 from location A to location B
        /// inserts the header, takes 4 from A's product balance and adds 4 to B's. Each lot then
        /// gets its own row and the same pair of lot-balance changes. It returns an empty string on
        /// success; any failure is thrown.
        /// </summary>
        public static string Deslocamento(WMSMV mv, SqlCommand command)
        {
            try
            {

                string q = "";
                q += " insert into WMSMV ( ";
                q += "  Data, ";
                q += "  EnderecoSaida, ";
                q += "  EnderecoEntrada, ";
                q += "  Produto, ";
                q += "  Quantidade ";
                q += "  ) values ( ";
                q += "  @Data, ";
                q += "  @EnderecoSaida, ";
                q += "  @EnderecoEntrada, ";
                q += "  @Produto, ";
                q += "  @Quantidade ";
                // The insert and the select are sent as one batch. The insert produces no result
                // set, so ExecuteScalar receives the identity from SCOPE_IDENTITY(), which SQL
                // Server returns as a numeric value; it is converted to int below.
                q += "); select Scope_Identity(); ";

                command.CommandText = q;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Data", mv.Data));

                // An empty location code is stored as NULL, so a movement can be an entry only or
                // an exit only. Codigo must not be null, because calling Equals on a null string
                // throws NullReferenceException.
                if (mv.EnderecoSaida.Codigo.Equals(""))
                {
                    command.Parameters.Add(new SqlParameter("@EnderecoSaida", DBNull.Value));
                }
                else
                {
                    command.Parameters.Add(new SqlParameter("@EnderecoSaida", mv.EnderecoSaida.Codigo));
                }

                if (mv.EnderecoEntrada.Codigo.Equals(""))
                {
                    command.Parameters.Add(new SqlParameter("@EnderecoEntrada", DBNull.Value));
                }
                else
                {
                    command.Parameters.Add(new SqlParameter("@EnderecoEntrada", mv.EnderecoEntrada.Codigo));
                }

                command.Parameters.Add(new SqlParameter("@Produto", mv.Produto.Codigo));
                command.Parameters.Add(new SqlParameter("@Quantidade", mv.Quantidade));

                // Reads the identity of this WMSMV insert so each batch row inserted below can
                // carry the same movement number.
                mv.Numero = Convert.ToInt32(command.ExecuteScalar());

                // Holds the signed amount for the next balance call: negative for the source,
                // positive for the destination.
                decimal s = new decimal();

                // Source and destination are adjusted independently. Because a side is skipped
                // when its code is empty, an entry-only movement raises one balance and changes
                // nothing else.
                if (!mv.EnderecoSaida.Codigo.Equals(""))
                {
                    s = -mv.Quantidade;
                    DeslocamentoProduto(mv.EnderecoSaida, mv.Produto, s, command);
                }

                if (!mv.EnderecoEntrada.Codigo.Equals(""))
                {
                    s = mv.Quantidade;
                    DeslocamentoProduto(mv.EnderecoEntrada, mv.Produto, s, command);
                }

                for (int i = 0; i < mv.Lotes.Count; i++)
                {
                    WMSMVLote lote = mv.Lotes[i];

                    q = "";
                    q += " insert into WMSMVLotes ( ";
                    q += "  Numero, ";
                    q += "  Produto, ";
                    q += "  Lote, ";
                    q += "  Quantidade ";
                    q += "  ) values ( ";
                    q += "  @Numero, ";
                    q += "  @Produto, ";
                    q += "  @Lote, ";
                    q += "  @Quantidade ";
                    q += ") ";

                    command.CommandText = q;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", mv.Numero));
                    // The lot row stores mv.Produto.CodigoPrincipal, which is a different property
                    // from the Produto.Codigo written to the header row.
                    command.Parameters.Add(new SqlParameter("@Produto", mv.Produto.CodigoPrincipal));
                    command.Parameters.Add(new SqlParameter("@Lote", lote.Lote.CodLote));
                    command.Parameters.Add(new SqlParameter("@Quantidade", lote.Quantidade));

                    command.ExecuteNonQuery();


                    // Lot balances follow the same sign rule as the product balance, but use each
                    // lot's own quantity. A movement with an empty Lotes list changes product
                    // balances only.
                    if (!mv.EnderecoSaida.Codigo.Equals(""))
                    {
                        s = -lote.Quantidade;
                        DeslocamentoLote(mv.EnderecoSaida, lote.Lote, s, command);
                    }

                    if (!mv.EnderecoEntrada.Codigo.Equals(""))
                    {
                        s = lote.Quantidade;
                        DeslocamentoLote(mv.EnderecoEntrada, lote.Lote, s, command);
                    }


                }
            }
            catch (Exception ex)
            {
                throw new Exception("WMSEnderecoDAL - Falha no deslocamento. \n" + ex.Message);
            }

            return "";
        }
        /// <summary>
        /// Collects every validation message into one string instead of stopping at the first
        /// problem. Each message helper returns either an empty string or one line that ends with a
        /// newline. An empty result means the movement passed all checks.
        /// </summary>
        public static string Consistir(WMSMV mv)
        {
            string erros = "";
            try
            {
                // An empty location code is not checked, so a movement may have only a source or
                // only a destination.
                if (!mv.EnderecoSaida.Codigo.Equals("")) erros += ConsistirEnderecoSaida(mv.EnderecoSaida.Codigo);
                if (!mv.EnderecoEntrada.Codigo.Equals("")) erros += ConsistirEnderecoEntrada(mv.EnderecoEntrada.Codigo);
                erros += ConsistirProduto(mv.Produto.Codigo);
                // The decimal is turned into text in the current culture before
                // ConsistirQuantidade checks it as a string.
                erros += ConsistirQuantidade(mv.Quantidade.ToString());
                for (int i = 0; i < mv.Lotes.Count; i++)
                {
                    erros += ProdutoLoteDAL.Existe(mv.Lotes[i].Lote.CodProduto, mv.Lotes[i].Lote.CodLote).ToString();
                    erros += ConsistirQuantidade(mv.Lotes[i].Quantidade.ToString());
                }

                return erros;
            }
            catch (Exception ex)
            {
                throw new Exception("WMSDAL - Falha na consistência. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Each Consistir helper below wraps one existence or format check. It returns an empty
        /// string when the check passes, and otherwise a message with the offending value and a
        /// trailing newline that can be appended to the error list.
        /// </summary>
        public static String ConsistirCCusto(string x)
        {
            string erros = "";

            if (!CCustoDAL.Existe(x)) return "C de Custo inválido. " + x + System.Environment.NewLine;

            return erros;
        }
        public static String ConsistirProduto(string x)
        {
            string erros = "";

            if (!ProdutoDAL.Existe(x)) return "Produto inválido. " + x + System.Environment.NewLine;

            return erros;
        }
        /// <summary>
        /// Entry and exit location checks differ only in their message text; both ask
        /// WMSEnderecoDAL.VerSeExiste.
        /// </summary>
        public static String ConsistirEnderecoEntrada(string x)
        {
            String erro = "";

            if (!WMSEnderecoDAL.VerSeExiste(x)) erro = "Endereço de entrada inválido.  " + x + System.Environment.NewLine;

            return erro;
        }
        public static String ConsistirEnderecoSaida(string x)
        {
            String erro = "";
            if (!WMSEnderecoDAL.VerSeExiste(x)) erro = "Endereço de saida inválido.  " + x + System.Environment.NewLine;

            return erro;
        }

        /// <summary>
        /// ConsistirNum receives 8 and the bounds 0.0001 and 99999999. Any non-empty result from it
        /// becomes a "Quantidade inválida" line that carries the original text.
        /// </summary>
        public static String ConsistirQuantidade(string x)
        {
            String erro = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 8, (decimal)0.0001, (decimal)99999999).Equals("")) erro = "Quantidade inválida.  " + x + System.Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Rebuilds every location balance from scratch inside one transaction. It zeroes all
        /// product and lot balances, then creates one entry movement into the dock entrance
        /// location for each positive branch balance of products flagged WMS 'S' with Natureza 'M'.
        /// The join matches docks only by branch, so a branch with several dock rows gets one
        /// movement per dock for the same stock. These movements have no lots, so lot balances stay
        /// at zero afterwards.
        /// </summary>
        public static void CargaInicial()
        {
            string q = "";
            List<WMSMV> lst = new List<WMSMV>();
            SqlDataReader reader = null;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = tran;
                        try
                        {
                            q = "";
                            // Existing rows are kept and set to zero rather than deleted;
                            // Deslocamento then adds onto them or creates new ones.
                            q += " update WMSEnderecosProdutos set Saldo = 0 ";
                            command.CommandText = q;
                            command.ExecuteNonQuery();

                            q = "";
                            q += " update WMSEnderecosLotes set Saldo = 0 ";
                            command.CommandText = q;
                            command.ExecuteNonQuery();

                            q = "";
                            q += " select  ";
                            q += " ProdutosFiliais.Filial, ";
                            q += " ProdutosFiliais.Produto, ";
                            q += " ProdutosFiliais.Saldo, ";
                            q += " WMSDocas.EnderecoEntrada ";
                            q += " from ProdutosFiliais, Produtos, WMSDocas ";
                            q += "  where Produtos.WMS = 'S' ";
                            q += "    and Produtos.Natureza = 'M' ";
                            q += "    and ProdutosFiliais.Produto = Produtos.Codigo";
                            q += "    and ProdutosFiliais.Saldo > 0 ";
                            q += "    and WMSDocas.Filial = ProdutosFiliais.Filial ";

                            command.CommandText = q;
                            reader = command.ExecuteReader();
                            while (reader.Read())
                            {
                                WMSMV mv = new WMSMV();
                                mv.Data = DateTime.Now;
                                mv.EnderecoEntrada.Codigo = reader["EnderecoEntrada"].ToString();
                                mv.Produto.Codigo = reader["Produto"].ToString();
                                mv.Quantidade = decimal.Parse(reader["Saldo"].ToString());
                                lst.Add(mv);
                            }
                            reader.Close();

                            // All rows are read into lst and the reader is closed before any
                            // movement is written, because the same connection cannot run
                            // Deslocamento's statements while the reader is open.
                            for (int i = 0; i < lst.Count; i++)
                            {
                                WMSMV mv = lst[i];
                                Deslocamento(mv, command);
                            }

                            // Commit is reached only when every movement succeeds. Any exception
                            // skips it, and disposing the transaction rolls back the zeroing along
                            // with the partial rebuild.
                            tran.Commit();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("WMSDAL - Falha na carga inicial de saldos do WMS. \n" + ex.Message);
                        }
                        finally
                        {
                            if (reader != null) reader.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns an invoice into WMS movements on the caller's command, so the caller's transaction
        /// decides whether they persist. A TipoNota of "S" and a branch whose dock cannot be read
        /// both end the method quietly, with no movement and no error. Each item whose product has
        /// WMS "S" and Natureza "M" becomes one movement, using CodSecundario as the product code
        /// and QuantidadeReal as the quantity.
        /// </summary>
        public static void Atualizar(Modelo.Cadastro.MV mv, SqlCommand command)
        {
            try
            {
                if (mv.TipoNota.Equals("S"))
                {
                    return;
                }

                WMSDoca doca = new WMSDoca();
                doca.Filial = mv.Filial;
                // Ler receives a WMSDoca with only Filial set, and the dock's entry and exit
                // locations are used below. A non-empty message from it means the invoice skips
                // WMS entirely.
                string msg = WMSDocaDAL.Ler(doca);

                if (!msg.Equals(""))
                {
                    return;
                }

                foreach (MVItem itn in mv.Itens)
                {
                    WMSMV mvm = new WMSMV();
                    if (!itn.Produto.WMS.Equals("S"))
                    {
                        continue;
                    }
                    if (!itn.Produto.Natureza.Equals("M"))
                    {
                        continue;
                    }

                    mvm.Data = System.DateTime.Now;

                    // Only the first letter of Fato matters: "E..." moves the stock into the dock
                    // entrance. Anything else, including an empty Fato, moves it out of the dock
                    // exit.
                    if (mv.Fato.StartsWith("E"))
                    {
                        mvm.EnderecoEntrada = doca.EnderecoEntrada;
                    }
                    else
                    {
                        mvm.EnderecoSaida = doca.EnderecoSaida;
                    }

                    mvm.Produto.Codigo = itn.CodSecundario;
                    mvm.Quantidade = itn.QuantidadeReal;

                    Deslocamento(mvm, command);

                }
            }
            catch (Exception ex)
            {
                throw new Exception("WMSDAL - Falha na atualização de saldos do WMS  a partir de nota. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Lists the stock still available at one location as movements that start from that
        /// location. Available means the stored balance minus the quantities on open maps (Status
        /// 'A'), and only positive results are returned. Example: a balance of 10 with 4 on open
        /// map items gives a row of 6; 10 with 10 gives no row. The list is built on its own
        /// connection without a transaction and may be empty.
        /// </summary>
        public static List<WMSMV> Distribuicao(WMSEndereco endereco)
        {
            string q = "";
            List<WMSMV> lst = new List<WMSMV>();
            SqlDataReader reader = null;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlCommand command = conn.CreateCommand())
                {
                    try
                    {
                        q = "";
                        q += " select WMSEnderecosProdutos.Endereco, ";
                        q += " Produtos.Codigo, ";
                        q += " Produtos.Nome,  ";
                        // Products without lots get an empty lot column so both halves of the
                        // UNION ALL line up. Products with Lote 'S' come only from the second
                        // half.
                        q += " '' as Lote, ";
                        q += " WMSEnderecosProdutos.Saldo - ";
                        q += "\t  (select coalesce(sum(WMSmapasItens.Quantidade), 0) ";
                        q += "       from WMSMapasItens, WMSMapas  ";
                        q += "      where WMSMapas.Status =  'A'  ";
                        q += "        and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        q += "\t\t  and WMSMapas.Fluxo in ('NV','CC','SP', 'AR') ";
                        q += "        and WMSMapasItens.Produto = Produtos.Codigo ";
                        q += "        and WMSMapas.Endereco = WMSEnderecosProdutos.Endereco ";
                        q += "     )  as Saldo ";
                        q += "  from WMSEnderecosProdutos, Produtos ";
                        q += " where WMSEnderecosProdutos.Endereco = @Endereco ";
                        q += "   and WMSEnderecosProdutos.Saldo - ";
                        q += "\t     (select coalesce(sum(WMSmapasItens.Quantidade), 0) ";
                        q += "          from WMSMapasItens, WMSMapas  ";
                        q += "         where WMSMapas.Status =  'A'  ";
                        q += "           and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        q += "\t\t     and WMSMapas.Fluxo in ('NV','CC','SP', 'AR') ";
                        q += "           and WMSMapasItens.Produto = Produtos.Codigo ";
                        q += "           and WMSMapas.Endereco = WMSEnderecosProdutos.Endereco ";
                        q += "        )  > 0 ";
                        q += "  and Produtos.Codigo = WMSEnderecosProdutos.Produto ";
                        q += "  and Produtos.Lote   = 'N' ";
                        q += " ";
                        q += " union all ";
                        q += " ";
                        q += " select WMSEnderecosLotes.Endereco, ";
                        q += " Produtos.Codigo, ";
                        q += " Produtos.Nome,  ";
                        q += " WMSEnderecosLotes.Lote, ";
                        q += " WMSEnderecosLotes.Saldo  -  ";
                        q += "\t    (select coalesce(sum(WMSMapasItens.Quantidade), 0) ";
                        q += "         from WMSMapasItens, WMSMapas ";
                        q += "        where WMSMapas.Status =  'A' ";
                        // The lot half subtracts maps whose Fluxo is not in EX, CC, SP or AR and
                        // matches the location on WMSMapasItens.Endereco. The product half instead
                        // subtracts maps whose Fluxo is in NV, CC, SP or AR and matches the
                        // location on WMSMapas.Endereco.
                        q += "          and WMSMapas.Fluxo not in ('EX','CC', 'SP', 'AR') ";
                        q += "          and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        q += "          and WMSMapasItens.Produto = Produtos.Codigo ";
                        q += "          and WMSMapasItens.Lote =  WMSEnderecosLotes.Lote ";
                        q += "          and WMSMapasItens.Endereco = WMSEnderecosLotes.Endereco ";
                        q += " )  as Saldo ";
                        q += " from WMSEnderecosLotes, Produtos ";
                        q += " where WMSEnderecosLotes.Endereco = @Endereco ";
                        q += "   and WMSEnderecosLotes.Saldo  -  ";
                        q += "\t      (select coalesce(sum(WMSMapasItens.Quantidade), 0) ";
                        q += "           from WMSMapasItens, WMSMapas ";
                        q += "          where WMSMapas.Status =  'A' ";
                        q += "            and WMSMapas.Fluxo not in ('EX','CC', 'SP', 'AR') ";
                        q += "            and WMSMapas.Numero = WMSMapasItens.Mapa ";
                        q += "            and WMSMapasItens.Produto = Produtos.Codigo ";
                        q += "            and WMSMapasItens.Lote =  WMSEnderecosLotes.Lote ";
                        q += "            and WMSMapasItens.Endereco = WMSEnderecosLotes.Endereco ";
                        q += "        )  > 0 ";
                        q += " and Produtos.Codigo = WMSEnderecosLotes.Produto ";
                        q += " and Produtos.Lote   = 'S' ";
                        q += " ";
                        // Sorts by column position, product code then lot, so a product's lots
                        // come out together.
                        q += " order by 2, 4 ";

                        command.CommandText = q;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));

                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // Quantidade carries the available amount, not the stored balance, and
                            // Lote.CodLote is empty for products without lots.
                            WMSMV mv = new WMSMV();
                            mv.Data = DateTime.Now;
                            mv.EnderecoSaida.Codigo = endereco.Codigo;
                            mv.EnderecoEntrada.Codigo = reader["Endereco"].ToString();
                            mv.Produto.Codigo = reader["Codigo"].ToString();
                            mv.Produto.Nome = reader["Nome"].ToString();
                            mv.Lote.CodLote = reader["Lote"].ToString();
                            mv.Lote.CodProduto = mv.Produto.Codigo;
                            mv.Quantidade = decimal.Parse(reader["Saldo"].ToString());
                            lst.Add(mv);
                        }
                        reader.Close();

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSDAL - Falha na captura para distribuição do WMS. \n" + ex.Message);
                    }
                    finally
                    {
                        if (reader != null) reader.Close();
                    }

                    return lst;
                }
            }
        }
    }
}
