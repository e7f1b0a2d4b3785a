/*
 * Reads, validates and writes warehouse maps (WMSMapas) with their item rows (WMSMapasItens) in
 * SQL Server through static methods. Ler, Existe, Incluir, Alterar and Excluir each open their own
 * connection from RegraNegocio.Conexao. Incluir, Alterar and Excluir run their statements in one
 * transaction per call and log the action through LoggDAL after committing. Incluir and Alterar
 * first run Consistir, which chains the field validators and joins their messages, and then call
 * Existe. Alterar also loads the stored map with Ler, both to choose between insert, update and
 * delete for each item and to check the flow change with the two-argument ConsistirFluxo. Failures
 * are rethrown as a plain Exception that carries a class prefix and the inner message.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.WMS
{
    /// <summary>
    /// Holds no fields, so every call works only on the map object passed in and on the database.
    /// </summary>
    public class WMSMapaDAL
    {
        #region public static string Ler(
        /// <summary>
        /// Fills the given map from the row whose Numero equals mapa.Id, then appends its item
        /// rows, handing the order, products and lots to their own DAL Ler methods. Returns empty
        /// when the row is found and a message when none matches; SQL and parse errors are thrown.
        /// Items are added to mapa.Itens without clearing it, so a map that already holds items
        /// ends with both sets; Alterar passes a freshly created object.
        /// </summary>
        public static string Ler(Modelo.WMS.WMSMapa mapa)
        {
            // retorna "" se ler
            string retorno = "";
            string q = "";
            // Declared outside the try so the finally block can close a reader that an exception
            // left open.
            SqlDataReader reader = null;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // Opened before the try, so a failure to connect propagates without the WMSMapaDAL
                // prefix.
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The status and flow codes are also turned into display names in StatusNome
                    // and FluxoNome, but the loop below reads only the raw codes.
                    q += "select top 1 \n";
                    q += "      WMSMapas.Numero,  \n";
                    q += "      WMSMapas.Fato, \n";
                    q += "      WMSMapas.Status, \n";
                    q += "      case \n";
                    q += "         when WMSMapas.Status = 'A' then 'Aberto' \n";
                    q += "         when WMSMapas.Status = 'F' then 'Fechado' \n";
                    q += "         else WMSMapas.Status \n";
                    q += "      end as StatusNome, \n";
                    q += "      WMSMapas.Fluxo, \n";
                    q += "      case \n";
                    q += "         when WMSMapas.Fluxo = 'NV' then 'Novo' \n";
                    q += "         when WMSMapas.Fluxo = 'EM' then 'Em Separação' \n";
                    q += "         when WMSMapas.Fluxo = 'SP' then 'Separado' \n";
                    q += "         when WMSMapas.Fluxo = 'EA' then 'Em Armazenamento' \n";
                    q += "         when WMSMapas.Fluxo = 'AR' then 'Armazenado' \n";
                    q += "         when WMSMapas.Fluxo = 'EX' then 'Expedido' \n";
                    q += "         when WMSMapas.Fluxo = 'CC' then 'Cancelado' \n";
                    q += "         else WMSMapas.Fluxo \n";
                    q += "      end as FluxoNome, \n";
                    q += "      WMSMapas.Data, \n";
                    // A null Pedido comes back as 0, the same value that Incluir and Alterar write
                    // as NULL, so a mapa.Pedido.Id of 0 means the map has no order.
                    q += "      coalesce(Pedido, 0) as Pedido, \n";
                    q += "      WMSMapas.Endereco as Endereco \n";
                    q += " from WMSMapas \n";
                    q += "where WMSMapas.Numero = @Numero \n";
                    command.CommandText = q;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", mapa.Id));
                    reader = command.ExecuteReader();
                    bool teve = false;
                    // Because the query uses top 1 on Numero, this loop runs at most once; teve
                    // records whether a row was found.
                    while (reader.Read())
                    {
                        teve = true;
                        mapa.Id = int.Parse(reader["Numero"].ToString());
                        mapa.Fato = reader["Fato"].ToString().Trim();
                        mapa.Status = reader["Status"].ToString().Trim();
                        mapa.Fluxo = reader["Fluxo"].ToString().Trim();
                        mapa.Data = DateTime.Parse(reader["Data"].ToString());
                        // The order's Id is assigned first and the order object is then handed to
                        // PedidoDAL.Ler, which happens even when the Id is 0.
                        mapa.Pedido.Id = int.Parse(reader["Pedido"].ToString());
                        Persistencia.Cadastro.PedidoDAL.Ler(mapa.Pedido);
                        mapa.CodEndereco = reader["Endereco"].ToString();
                    }
                    // Closed before the item query because the same connection runs the next
                    // reader; SqlClient allows only one open reader per connection unless MARS is
                    // enabled.
                    reader.Close();

                    // Items are read only when the header row was found, keyed by the mapa.Id just
                    // taken from that row.
                    if (teve)
                    {
                        q = "";
                        q += "select \n";
                        q += "      WMSMapasItens.Numero,  \n";
                        q += "      WMSMapasItens.Endereco, \n";
                        q += "      WMSMapasItens.Produto, \n";
                        // A null lot comes back as an empty string, which matches the inserts
                        // storing an empty CodLote as NULL and ConsistirLote accepting an empty
                        // lot.
                        q += "      coalesce(WMSMapasItens.Lote, '') as Lote, \n";
                        q += "      WMSMapasItens.Quantidade \n";
                        q += " from WMSMapasItens \n";
                        q += "where WMSMapasItens.Mapa = @Numero \n";
                        command.CommandText = q;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Numero", mapa.Id));
                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            Modelo.WMS.WMSMapaItem item = new Modelo.WMS.WMSMapaItem();
                            item.Numero = int.Parse(reader["Numero"].ToString());
                            item.Endereco.Codigo = reader["Endereco"].ToString().Trim();
                            item.Produto.Codigo = reader["Produto"].ToString().Trim();
                            // The lot is keyed by the item's product code plus the lot code, and
                            // both are set before ProdutoLoteDAL.Ler receives it.
                            item.Lote.CodProduto = item.Produto.Codigo;
                            item.Lote.CodLote = reader["Lote"].ToString().Trim();
                            item.Quantidade = decimal.Parse(reader["Quantidade"].ToString());
                            Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);
                            Persistencia.Cadastro.ProdutoLoteDAL.Ler(item.Lote);
                            mapa.Itens.Add(item);
                        }
                    }

                    if (!teve) retorno = "Não existe o mapa. ";
                
                }
                catch (Exception ex)
                {
                    // Any failure inside the try, including a column that fails to parse, is
                    // rethrown with this prefix; the original exception is not attached as
                    // InnerException.
                    throw new Exception("WMSMapaDAL - Falha na leitura de mapa. \n" + ex.Message);
                }
                finally
                {
                    // Closes a reader that an exception left open partway through a loop.
                    if (reader != null)
                        reader.Close();
                }
            }

            return retorno;
        }
        #endregion

        #region public static bool Existe(
        /// <summary>
        /// Returns true when at least one WMSMapas row has this Numero; SQL Server returns count(*)
        /// as int, which the cast relies on. Incluir, Alterar and Excluir call it on its own
        /// connection before opening their transactions.
        /// </summary>
        public static bool Existe(int numero)
        {
            bool retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = "select count(*) from WMSMapas where Numero = @Numero ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", numero));
                    int conta = (int)command.ExecuteScalar();
                    if (conta == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("WMSMapaDAL - Falha em ver se existe o mapa de WMS. \n" + ex.Message);
                }

                return retorno;
            }
        }
        #endregion

        #region public static string Incluir(
        /// <summary>
        /// Validates the map, refuses it when a map with mapa.Id already exists, and then inserts
        /// the header and every item in one transaction. Returns empty on success; validation
        /// messages, an existing Id and SQL errors are all thrown rather than returned. Numero is
        /// not in the insert column list, and the value read back after the insert replaces
        /// mapa.Id.
        /// </summary>
        public static string Incluir(Modelo.WMS.WMSMapa mapa)
        {
            string retorno = Consistir(mapa);
            if (!retorno.Equals(""))
            {
                throw new Exception("WMSMapaDAL - Erros detectados.\n" + retorno);
            }

            // For a new map whose Id is still 0, this asks whether a map numbered 0 exists.
            if (Existe(mapa.Id))
            {
                throw new Exception("WMSMapaDAL - Já existe o mapa.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // If an exception leaves this block before Commit, disposing the transaction rolls
                // back the header and any items already inserted.
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = tran;
                        try
                        {
                            string q = "";

                            q += " insert into WMSMapas ( \n";
                            q += "  Fato, \n";
                            q += "  Status, \n";
                            q += "  Fluxo, \n";
                            q += "  Data, \n";
                            q += "  Pedido,  \n";
                            q += "  Endereco  \n";
                            q += "  ) values ( \n";
                            q += "  @Fato, \n";
                            q += "  @Status, \n";
                            q += "  @Fluxo, \n";
                            q += "  @Data, \n";
                            q += "  @Pedido,  \n";
                            q += "  @Endereco  \n";
                            q += "); select Scope_Identity(); \n";

                            command.CommandText = q;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Fato", mapa.Fato));
                            command.Parameters.Add(new SqlParameter("@Status", mapa.Status));
                            command.Parameters.Add(new SqlParameter("@Fluxo", mapa.Fluxo));
                            command.Parameters.Add(new SqlParameter("@Data", mapa.Data));
                            // A Pedido.Id of 0 is written as NULL, and Ler reads that back as 0.
                            if (mapa.Pedido.Id == 0)
                            {
                                command.Parameters.Add(new SqlParameter("@Pedido", DBNull.Value));
                            }
                            else
                            {
                                command.Parameters.Add(new SqlParameter("@Pedido", mapa.Pedido.Id));
                            }
                            command.Parameters.Add(new SqlParameter("@Endereco", mapa.CodEndereco));

                            // Reads the identity of this WMSMapas insert, so
                            // the item rows below point at the map that was just inserted. The new
                            // value also overwrites mapa.Id, which the caller sees after return.
                            mapa.Id = System.Convert.ToInt32(command.ExecuteScalar());

                            // Every item reuses the same command inside the transaction, clearing
                            // its parameters each time; item Numero is not sent, only the map Id,
                            // address, product, lot and quantity.
                            for (int i = 0; i < mapa.Itens.Count; i++)
                            {
                                Modelo.WMS.WMSMapaItem item = new Modelo.WMS.WMSMapaItem();
                                item = mapa.Itens[i];

                                q = "";

                                q += " insert into WMSMapasItens ( \n";
                                q += "  Mapa, \n";
                                q += "  Endereco, \n";
                                q += "  Produto, \n";
                                q += "  Lote, \n";
                                q += "  Quantidade  \n";
                                q += "  ) values ( \n";
                                q += "  @Mapa, \n";
                                q += "  @Endereco, \n";
                                q += "  @Produto, \n";
                                q += "  @Lote, \n";
                                q += "  @Quantidade  \n";
                                q += "  ) \n";

                                command.CommandText = q;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Mapa", mapa.Id));
                                command.Parameters.Add(new SqlParameter("@Endereco", item.Endereco.Codigo));
                                command.Parameters.Add(new SqlParameter("@Produto", item.Produto.Codigo));
                                // An empty lot code is stored as NULL, and Ler's coalesce turns it
                                // back into an empty string.
                                if (item.Lote.CodLote.Equals(""))
                                {
                                    command.Parameters.Add(new SqlParameter("@Lote", DBNull.Value));
                                }
                                else
                                {
                                    command.Parameters.Add(new SqlParameter("@Lote", item.Lote.CodLote));
                                }
                                command.Parameters.Add(new SqlParameter("@Quantidade", item.Quantidade));
                                command.ExecuteNonQuery();
                            }

                            tran.Commit();

                            // Logging runs after Commit, so an exception thrown here is reported
                            // as an inclusion failure even though the rows are already saved.
                            Persistencia.Cadastro.LoggDAL.Incluir("WMSMapa", mapa.Id.ToString(), "INCL", "");

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("WMSMapaDAL - Falha na inclusão de mapa. \n" + ex.Message);
                        }

                        return "";
                    }
                }
            }
        }
        #endregion

        #region public static string Alterar(
        /// <summary>
        /// Validates the new state, requires the map to exist, and loads the stored map into a
        /// separate object, ma. It rejects the update when the move from ma.Fluxo to mapa.Fluxo is
        /// not allowed. It then updates the header and syncs the items in one transaction: items
        /// are matched on Numero, matched ones are updated, unmatched incoming ones are inserted,
        /// and stored ones missing from mapa.Itens are deleted.
        /// </summary>
        public static string Alterar(Modelo.WMS.WMSMapa mapa)
        {
            string retorno = Consistir(mapa);
            if (!retorno.Equals(""))
            {
                throw new Exception("WMSMapaDAL - Erros detectados.\n" + retorno);
            }

            if (!Existe(mapa.Id))
            {
                throw new Exception("WMSMapaDAL - Não existe o mapa.");
            }

            Modelo.WMS.WMSMapa ma = new Modelo.WMS.WMSMapa();
            ma.Id = mapa.Id;
            // The stored state is read on its own connection before the transaction opens; its
            // flow and item numbers drive the flow check and the item sync below.
            Ler(ma);

            // Compares the stored flow with the requested one. For example, stored NV with
            // requested SP passes, while stored AR with requested NV fails.
            retorno = ConsistirFluxo(ma.Fluxo, mapa.Fluxo);
            if (!retorno.Equals(""))
            {
                throw new Exception("WMSMapaDAL - Erros detectados.\n" + retorno);
            }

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


                            string q = "";

                            q += " update WMSMapas set \n";
                            q += "  Fato = @Fato, \n";
                            q += "  Status = @Status, \n";
                            q += "  Fluxo = @Fluxo, \n";
                            q += "  Data = @Data, \n";
                            q += "  Pedido = @Pedido,  \n";
                            q += "  Endereco = @Endereco  \n";
                            q += " where Numero = @Numero \n";

                            command.CommandText = q;
                            command.Connection = conn;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", mapa.Id));
                            command.Parameters.Add(new SqlParameter("@Fato", mapa.Fato));
                            command.Parameters.Add(new SqlParameter("@Fluxo", mapa.Fluxo));
                            command.Parameters.Add(new SqlParameter("@Status", mapa.Status));
                            command.Parameters.Add(new SqlParameter("@Data", mapa.Data));
                            if (mapa.Pedido.Id == 0)
                            {
                                command.Parameters.Add(new SqlParameter("@Pedido", DBNull.Value));
                            }
                            else
                            {
                                command.Parameters.Add(new SqlParameter("@Pedido", mapa.Pedido.Id));
                            }
                            command.Parameters.Add(new SqlParameter("@Endereco", mapa.CodEndereco));
                            command.ExecuteNonQuery();

                            // exclusão/alteração dos ítens
                            for (int i = 0; i < mapa.Itens.Count; i++)
                            {
                                Modelo.WMS.WMSMapaItem item = new Modelo.WMS.WMSMapaItem();
                                item = mapa.Itens[i];

                                bool novo = true;
                                // Example: with stored items 10, 11 and 12, and incoming items 11,
                                // 12 plus a new one with Numero 0, items 11 and 12 are updated,
                                // the new one is inserted because no stored item has Numero 0, and
                                // the deletion pass below removes 10.
                                for (int j = 0; j < ma.Itens.Count; j++)
                                {
                                    if (ma.Itens[j].Numero == mapa.Itens[i].Numero)
                                    {
                                        novo = false;
                                        break;
                                    }
                                }

                                q = "";

                                if (novo)
                                {
                                    q += " insert into WMSMapasItens ( \n";
                                    q += "  Mapa, \n";
                                    q += "  Endereco, \n";
                                    q += "  Produto, \n";
                                    q += "  Lote, \n";
                                    q += "  Quantidade  \n";
                                    q += "  ) values ( \n";
                                    q += "  @Mapa, \n";
                                    q += "  @Endereco, \n";
                                    q += "  @Produto, \n";
                                    q += "  @Lote, \n";
                                    q += "  @Quantidade \n";
                                    q += ") \n";
                                }
                                else
                                {
                                    q += " update WMSMapasItens set  \n";
                                    q += "  Endereco = @Endereco, \n";
                                    q += "  Produto = @Produto, \n";
                                    q += "  Lote = @Lote, \n";
                                    q += "  Quantidade = @Quantidade \n";
                                    q += " where Numero = @NumeroItem \n";
                                }

                                command.CommandText = q;
                                command.Parameters.Clear();
                                // Both @NumeroItem and @Mapa are always added; the insert text
                                // uses only @Mapa and the update text only @NumeroItem.
                                command.Parameters.Add(new SqlParameter("@NumeroItem", item.Numero));
                                command.Parameters.Add(new SqlParameter("@Mapa", mapa.Id));
                                command.Parameters.Add(new SqlParameter("@Endereco", item.Endereco.Codigo));
                                command.Parameters.Add(new SqlParameter("@Produto", item.Produto.Codigo));
                                if (item.Lote.CodLote.Equals(""))
                                {
                                    command.Parameters.Add(new SqlParameter("@Lote", DBNull.Value));
                                }
                                else
                                {
                                    command.Parameters.Add(new SqlParameter("@Lote", item.Lote.CodLote));
                                }
                                command.Parameters.Add(new SqlParameter("@Quantidade", item.Quantidade));

                                command.ExecuteNonQuery();
                            }
                            // Deletes stored items that are missing from mapa.Itens; retirado ends
                            // true when the stored item's Numero is found among the incoming ones,
                            // and only then is the row kept.
                            for (int i = 0; i < ma.Itens.Count; i++)
                            {
                                bool retirado = false;
                                for (int j = 0; j < mapa.Itens.Count; j++)
                                {
                                    if (ma.Itens[i].Numero == mapa.Itens[j].Numero)
                                    {
                                        retirado = true;
                                        break;
                                    }
                                }
                                if (!retirado)
                                {
                                    // This runs after the insert and update pass; items inserted
                                    // above are not in ma.Itens, so this pass never reaches them.
                                    q = " delete from WMSMapasItens where Numero = @NumeroItem ";
                                    command.CommandText = q;
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@NumeroItem", ma.Itens[i].Numero));
                                    command.ExecuteNonQuery();
                                }
                            }

                            tran.Commit();

                            // As in Incluir, logging runs after Commit, so a failure here is
                            // reported while the changes stay saved.
                            Persistencia.Cadastro.LoggDAL.Incluir("WMSMapa", mapa.Id.ToString(), "ALTE", "");

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("WMSMapaDAL - Falha na alteração de mapa. \n" + ex.Message);
                        }

                        // retorno is empty at this point, since every validation message was
                        // thrown earlier.
                        return retorno;
                    }
                }
            }
        }
        #endregion

        #region public static string Excluir(
        /// <summary>
        /// Deletes a map and all its items in one transaction after checking that the map exists;
        /// only mapa.Id is used and no validation runs. Returns empty or throws.
        /// </summary>
        public static string Excluir(Modelo.WMS.WMSMapa mapa)
        {
            string retorno = "";

            if (!Existe(mapa.Id))
            {
                throw new Exception("WMSMapaDAL - Não existe o mapa.");
            }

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
                            // Item rows are deleted before the header row that their Mapa column
                            // refers to.
                            command.CommandText = " delete from WMSMapasItens where Mapa = @Numero ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", mapa.Id));
                            command.ExecuteNonQuery();

                            command.CommandText = " delete from WMSMapas where Numero = @Numero ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", mapa.Id));
                            command.ExecuteNonQuery();

                            tran.Commit();

                            Persistencia.Cadastro.LoggDAL.Incluir("WMSMapa", mapa.Id.ToString(), "EXCL", "");

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("WMSMapaDAL - Falha na exclusão de mapa. \n" + ex.Message);
                        }

                        return retorno;
                    }
                }
            }
        }
        #endregion

        #region Consistencia

        /// <summary>
        /// Runs every field check and appends the messages. Each check returns either empty or one
        /// line ending in NewLine, so an empty result means the whole map passed. Example: an
        /// invalid Fato plus one item with a bad quantity gives two lines, the Fato line first. The
        /// product, lot and address checks query the database through other DALs once per item.
        /// Fluxo is checked here only against the list of valid values.
        /// </summary>
        public static string Consistir(Modelo.WMS.WMSMapa mapa)
        {
            string retorno = "";

            try
            {
                // mapa.Id goes through the same ConsistirNumero as each item's Numero, so both
                // face the same Util.ConsistirNum arguments.
                retorno += ConsistirNumero(mapa.Id.ToString());
                retorno += ConsistirFato(mapa.Fato);
                retorno += ConsistirStatus(mapa.Status);
                retorno += ConsistirFluxo(mapa.Fluxo);
                retorno += ConsistirData(mapa.Data.ToString());
                retorno += ConsistirPedido(mapa.Pedido.Id.ToString());
                retorno += ConsistirEndereco(mapa.CodEndereco);

                for (int i = 0; i < mapa.Itens.Count; i++)
                {
                    retorno += ConsistirNumero(mapa.Itens[i].Numero.ToString());
                    retorno += ConsistirProduto(mapa.Itens[i].Produto.Codigo);
                    // The lot is checked against the item's product code, not against the lot's
                    // own CodProduto.
                    retorno += ConsistirLote(mapa.Itens[i].Produto.Codigo, mapa.Itens[i].Lote.CodLote);
                    retorno += ConsistirQuantidade(mapa.Itens[i].Quantidade.ToString());
                    retorno += ConsistirEndereco(mapa.Itens[i].Endereco.Codigo);
                }

                return retorno;

            }
            catch (Exception ex)
            {
                throw new Exception("WMSMapaDAL - Falha na consistência de mapa. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Hands the text to Util.ConsistirNum with the arguments 0, 0 and 999999; any non-empty
        /// answer becomes the message, with the value appended.
        /// </summary>
        public static string ConsistirNumero(string numero)
        {
            // retorna "" se tem sucesso
            string retorno = "";

            if (!Modelo._Util.Util.ConsistirNum(numero, 0, 0, 999999).Equals(""))
                retorno = "Número inválido. " + numero + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The value must pass Util.ConsistirFaixa against MV.Fatos; any non-empty result from that
        /// call rejects it.
        /// </summary>
        public static string ConsistirFato(string fato)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirFaixa(fato, Modelo.Cadastro.MV.Fatos) != "")
                retorno = "Fato inválido. " + fato + Environment.NewLine;

            return retorno;
        }

        public static string ConsistirStatus(string status)
        {
            string retorno = "";
            if (!Modelo._Util.Util.ConsistirFaixa(status, Modelo.WMS.WMSMapa.StatussValidos).Equals(""))
                retorno = "Status inválido. " + status + Environment.NewLine;

            return retorno;
        }

        public static string ConsistirFluxo(string fluxo)
        {
            string retorno = "";
            if (!Modelo._Util.Util.ConsistirFaixa(fluxo, Modelo.WMS.WMSMapa.FluxosValidos).Equals(""))
                retorno = "Fluxo inválido.  " + fluxo + Environment.NewLine;

            return retorno;
        }

        /// <summary>
        /// Decides whether the flow may move from anterior to atual, returning empty when allowed
        /// or one message naming both codes. An unchanged flow always passes, and moving to NV from
        /// any other value fails. ES and EA require NV before them; EX requires SP; SP requires ES
        /// or NV; AR requires EA or NV. A target with no branch here, such as CC, is accepted from
        /// any previous value.
        /// </summary>
        public static string ConsistirFluxo(string anterior, string atual)
        {
            string retorno = "";

            if (anterior.Equals(atual))
                return retorno;

            if (atual.Equals("NV")) // novo
            {
                retorno = "Fluxo inválido.  " + anterior + " => " + atual + Environment.NewLine;
                return retorno;
            }

            if (atual.Equals("ES"))
            {
                if (!anterior.Equals("NV"))
                {
                    retorno = "Fluxo inválido.  " + anterior + " => " + atual + Environment.NewLine;
                    return retorno;
                }
            }

            if (atual.Equals("EA")) // em armazenamento
            {
                if (!anterior.Equals("NV"))
                {
                    retorno = "Fluxo inválido.  " + anterior + " => " + atual + Environment.NewLine;
                    return retorno;
                }
            }

            if (atual.Equals("EX")) // expedido
            {
                if (!anterior.Equals("SP"))
                {
                    retorno = "Fluxo inválido.  " + anterior + " => " + atual + Environment.NewLine;
                    return retorno;
                }
            }

            if (atual.Equals("SP")) // separado
            {
                // Example: anterior EA with atual SP matches neither ES nor NV, so the result is
                // "Fluxo inválido.  EA => SP".
                if (!(anterior.Equals("ES") || anterior.Equals("NV")))
                {
                    retorno = "Fluxo inválido.  " + anterior + " => " + atual + Environment.NewLine;
                    return retorno;
                }
            }

            if (atual.Equals("AR")) // armazenado
            {
                if (!(anterior.Equals("EA") || anterior.Equals("NV")))
                {
                    retorno = "Fluxo inválido.  " + anterior + " => " + atual + Environment.NewLine;
                    return retorno;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Receives the date already formatted by DateTime.ToString in Consistir and hands it to
        /// Util.ConsistirData with 7200 and 7200.
        /// </summary>
        public static string ConsistirData(string data)
        {
            string retorno = "";
            if (!Modelo._Util.Util.ConsistirData(data, 7200, 7200).Equals(""))
                retorno = "Data inválida.  " + data + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// A value of 0 means no order and passes without a database lookup. Any other number must
        /// first be accepted by Util.ConsistirNum and then exist according to PedidoDAL.Existe.
        /// int.Parse runs only after ConsistirNum returned empty. Example: "12" with no order 12
        /// returns "Pedido inválido. 12".
        /// </summary>
        public static string ConsistirPedido(string pedido)
        {
            string retorno = "";
            if (!Modelo._Util.Util.ConsistirNum(pedido, 0).Equals(""))
            {
                return "Número de pedido inválido. " + pedido + Environment.NewLine;
            }
            else
            {
                if (int.Parse(pedido) != 0)
                {
                    if (!Persistencia.Cadastro.PedidoDAL.Existe(int.Parse(pedido)))
                    {
                        return "Pedido inválido. " + pedido + Environment.NewLine;
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Every address, whether the map's or an item's, is looked up through
        /// WMSEnderecoDAL.VerSeExiste; no value, empty or not, skips the lookup.
        /// </summary>
        public static string ConsistirEndereco(string endereco)
        {
            string retorno = "";
            
            if (!Persistencia.WMS.WMSEnderecoDAL.VerSeExiste(endereco))
                retorno = "Endereço inválido.  " + endereco + Environment.NewLine;

            return retorno;
        }

        public static string ConsistirProduto(string produto)
        {
            string retorno = "";

            if (!Persistencia.Cadastro.ProdutoDAL.Existe(produto))
            {
                return "Produto inválido. " + produto + Environment.NewLine;
            }

            return retorno;
        }

        /// <summary>
        /// An empty lot means the item has no lot and passes; otherwise the product and lot pair
        /// must exist according to ProdutoLoteDAL.Existe.
        /// </summary>
        public static string ConsistirLote(string produto, string lote)
        {
            string retorno = "";

            if (!lote.Equals(""))
            {
                if (!Persistencia.Cadastro.ProdutoLoteDAL.Existe(produto, lote))
                    return "Lote inválido. " + produto + " " + lote + Environment.NewLine;
            }

            return retorno;
        }

        /// <summary>
        /// Receives the decimal quantity formatted by ToString and hands it to Util.ConsistirNum
        /// with the arguments 8, 0.0001M and 99999999.
        /// </summary>
        public static string ConsistirQuantidade(string quantidade)
        {
            string retorno = "";
            if (!Modelo._Util.Util.ConsistirNum(quantidade, 8, 0.0001M, 99999999).Equals(""))
                retorno = "Quantidade inválida.  " + quantidade + Environment.NewLine;
            return retorno;
        }

        #endregion

    }
}
