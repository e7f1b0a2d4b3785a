/*
 * Reads, validates, creates, updates, approves and deletes quotes across a header table, an item
 * table and a note table, and also loads the purchase requests linked to a quote. Incluir and the
 * SqlCommand overload of Alterar first run Consistir, which concatenates the per-field Consistir*
 * messages, and throw on any message before touching the tables. Each write path opens one
 * connection and transaction, then hands a single SqlCommand to EditarItem, EditarApontamento and
 * other DAL classes, which reset its text and parameters per statement, so all rows commit
 * together or none do. Failures are rethrown as new exceptions whose message is a prefix plus the
 * inner message, so nested calls stack their prefixes.
 */
using System;
using System.Linq;
using System.Data;
using _Util = Modelo._Util.Util;
using Microsoft.Data.SqlClient;
using Modelo.Producao;
using Modelo.Cadastro;
using Modelo.Comercial;
using Persistencia.Cofiguracao;

namespace Persistencia.Producao
{
    /// <summary>
    /// Static data access for quotes. Each public entry point opens its own connection; the
    /// overloads that take a SqlCommand run inside the caller's connection and transaction.
    /// </summary>
    public class PcpOrcamentoDAL
    {

        /// <summary>
        /// Fills the given quote from the database by its Id: header, linked work order, product,
        /// customer, payment condition, layout, input items and linked purchase requests. Any
        /// failure is rethrown with the step's message prepended.
        /// </summary>
        public static string Ler(PcpOrcamento orcamento)
        {
            // Erros stays empty on success; it is set only when no header row matches, and in that
            // case its text is the whole return value.
            string Erros = "";

            // The connection string comes from RegraNegocio.Conexao; the using block disposes the
            // connection on every exit, including the early return for a missing quote and each
            // rethrow from the catches below.
            using (SqlConnection objConecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // Open runs before the try, so a connection failure reaches the caller as the raw
                // exception from SqlClient, without the "Falha na leitura de orçamento" prefix
                // that every later failure gets.
                objConecta.Open();
                // One command serves the header, item and purchase-request queries in turn; each
                // query replaces CommandText and clears Parameters before adding its own, so no
                // parameter from an earlier query is still attached.
                SqlCommand cmdQuery = objConecta.CreateCommand();
                cmdQuery.Connection = objConecta;

                // This outer catch wraps everything below, inner catches included, so a failed
                // item read reaches the caller as "Falha na leitura de orçamento." followed by
                // "Falha na leitura de item de orçamento." and then the original message text.
                try
                {
                    string sqlComando = "";
                    // top 1 limits the reader to one row, so the loop below fills the model at
                    // most once even if Numero were ever repeated in the table.
                    sqlComando += " select top 1 ";
                    sqlComando += "        PcpOrcamentos.Numero, ";
                    sqlComando += "        PcpOrcamentos.Filial, ";
                    sqlComando += "        PcpOrcamentos.Tipo, ";
                    // TipoNome and StatusNome are display labels computed in SQL; a code not
                    // listed falls through the else branch and is shown as the raw code. Example:
                    // Tipo 'M' gives 'Manutenção', while a Tipo of 'X' is returned as 'X'.
                    sqlComando += "        case ";
                    sqlComando += "          when PcpOrcamentos.Tipo = 'P' then 'Padrão' ";
                    sqlComando += "          when PcpOrcamentos.Tipo = 'O' then 'Oficina' ";
                    sqlComando += "          when PcpOrcamentos.Tipo = 'M' then 'Manutenção' ";
                    sqlComando += "          when PcpOrcamentos.Tipo = 'G' then 'Garantia' ";
                    sqlComando += "        else PcpOrcamentos.Tipo ";
                    sqlComando += "        end as TipoNome, ";
                    sqlComando += "        PcpOrcamentos.Produto, ";
                    sqlComando += "        PcpOrcamentos.NomeProduto, ";
                    sqlComando += "        PcpOrcamentos.Quantidade, ";
                    sqlComando += "        PcpOrcamentos.VrUnitario, ";
                    sqlComando += "        PcpOrcamentos.Cliente, ";
                    sqlComando += "        PcpOrcamentos.CCusto, ";
                    sqlComando += "        PcpOrcamentos.Vendedor, ";
                    // Corretor is coalesced to an empty string; ConsistirCorretor treats empty as
                    // "no broker" and skips the lookup.
                    sqlComando += "        coalesce(PcpOrcamentos.Corretor, '') as Corretor, ";
                    sqlComando += "        PcpOrcamentos.Status, ";
                    // Only 'A' and 'F' receive a status label; any other stored status is passed
                    // through unchanged as its own label.
                    sqlComando += "        case ";
                    sqlComando += "          when PcpOrcamentos.Status = 'A' then 'Aberto' ";
                    sqlComando += "          when PcpOrcamentos.Status = 'F' then 'Fechado' ";
                    sqlComando += "        else PcpOrcamentos.Status ";
                    sqlComando += "        end as StatusNome, ";
                    // Nullable link columns are coalesced to zero so the int.Parse calls below get
                    // "0" instead of an empty string, which would throw.
                    sqlComando += "        coalesce(PcpOrcamentos.OS, 0) as NumOS, ";
                    // SeqNota and Pedido are coalesced to the literal '0' while OS uses the number
                    // 0; in every case the value reaches int.Parse as the text 0 and the model
                    // gets 0.
                    sqlComando += "        coalesce(PcpOrcamentos.SeqNota, '0') as SeqNota, ";
                    sqlComando += "        coalesce(PcpOrcamentos.Pedido, '0') as Pedido, ";
                    sqlComando += "        PcpOrcamentos.Descricao, PcpOrcamentos.TextoMotivo, PcpOrcamentos.TextoDiagnostico, PcpOrcamentos.TextoAcao, PcpOrcamentos.Series, ";
                    sqlComando += "        PcpOrcamentos.DataOrcamento, ";
                    sqlComando += "        PcpOrcamentos.DataValidade, ";
                    sqlComando += "        PcpOrcamentos.Acrescimo, ";
                    sqlComando += "        PcpOrcamentos.AcrescimoPerc, ";
                    sqlComando += "        PcpOrcamentos.Desconto, ";
                    sqlComando += "        PcpOrcamentos.DescontoPerc, ";
                    sqlComando += "        PcpOrcamentos.Valor, ";
                    sqlComando += "        PcpOrcamentos.Condicao, ";
                    sqlComando += "        PcpOrcamentos.Modelo ";
                    // The ReadUncommitted hint lets this read run without waiting on writers'
                    // locks, so it may return rows from transactions that are not yet committed.
                    sqlComando += "    from PcpOrcamentos (ReadUncommitted) ";
                    // Without an order by, top 1 over a repeated Numero would return whichever
                    // matching row the server reads first.
                    sqlComando += "  where PcpOrcamentos.Numero = @Numero ";

                    cmdQuery.CommandText = sqlComando;
                    cmdQuery.Parameters.Clear();
                    // The lookup key is the Id the caller placed on the model; the loop then
                    // reassigns Id from the Numero column, which holds the same value.
                    cmdQuery.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                    // existe records whether the header row was found; every later block in this
                    // method is guarded by it.
                    bool existe = false;
                    using (SqlDataReader objReader = cmdQuery.ExecuteReader())
                    {
                        while (objReader.Read()) // Existe?
                        {
                            existe = true;
                            // Every field is parsed from its string form, so a NULL in a column
                            // that is not coalesced makes Parse throw and the whole read fails.
                            orcamento.Id = int.Parse(objReader["Numero"].ToString());
                            orcamento.CodFilial = objReader["Filial"].ToString().Trim();
                            orcamento.Tipo = objReader["Tipo"].ToString().Trim();
                            orcamento.TipoNome = objReader["TipoNome"].ToString().Trim();
                            // Only the product and customer codes are read here; their full
                            // records are loaded further down by ProdutoDAL.Ler and CliforDAL.Ler,
                            // after all plain header columns have been copied.
                            orcamento.Produto.Codigo= objReader["Produto"].ToString().Trim();
                            orcamento.Quantidade= decimal.Parse(objReader["Quantidade"].ToString());
                            orcamento.VrUnitario= decimal.Parse(objReader["VrUnitario"].ToString());
                            orcamento.Cliente.Codigo = objReader["Cliente"].ToString().Trim();
                            orcamento.CodCCusto = objReader["CCusto"].ToString().Trim();
                            orcamento.CodVendedor= objReader["Vendedor"].ToString().Trim();
                            orcamento.CodCorretor= objReader["Corretor"].ToString().Trim();
                            orcamento.OS.Id= int.Parse(objReader["NumOS"].ToString());
                            // The work order is loaded only when the quote links one; zero means
                            // no work order.
                            if (orcamento.OS.Id != 0) PcpOSDAL.Ler(orcamento.OS);
                            // The note and the order keep only their numbers; unlike the work
                            // order, neither is loaded here, so their other fields stay as the
                            // model already held them.
                            orcamento.Nota.Seq= int.Parse(objReader["SeqNota"].ToString());
                            orcamento.Pedido.Id= int.Parse(objReader["Pedido"].ToString());
                            orcamento.Descricao= objReader["Descricao"].ToString().Trim();
                            orcamento.TextoMotivo = objReader["TextoMotivo"].ToString().Trim();
                            orcamento.TextoDiagnostico = objReader["TextoDiagnostico"].ToString().Trim();
                            orcamento.TextoAcao = objReader["TextoAcao"].ToString().Trim();
                            orcamento.Series = objReader["Series"].ToString().Trim();
                            // Dates go out through DateTime.ToString and back through
                            // DateTime.Parse, both in the current culture, so the value survives
                            // the trip, but any precision finer than what that default format
                            // prints, such as milliseconds, is dropped.
                            orcamento.DataOrcamento= DateTime.Parse(objReader["DataOrcamento"].ToString());
                            orcamento.DataValidade= DateTime.Parse(objReader["DataValidade"].ToString());
                            // Decimal columns take the same string round trip; decimal.ToString
                            // and decimal.Parse use the same culture, so a stored 1234.56 comes
                            // back as 1234.56 whatever the decimal separator is.
                            orcamento.Acrescimo= decimal.Parse(objReader["Acrescimo"].ToString());
                            orcamento.AcrescimoPerc= decimal.Parse(objReader["AcrescimoPerc"].ToString());
                            orcamento.Desconto=  decimal.Parse(objReader["Desconto"].ToString());
                            orcamento.DescontoPerc= decimal.Parse(objReader["DescontoPerc"].ToString());
                            orcamento.Valor= decimal.Parse(objReader["Valor"].ToString());
                            orcamento.Status = objReader["Status"].ToString().Trim();
                            orcamento.StatusNome = objReader["StatusNome"].ToString().Trim();
                            // The related records are filled in place on the quote's child objects
                            // while this reader is still open; a failure in any of these loads
                            // aborts the whole read through the outer catch.
                            Persistencia.Cadastro.ProdutoDAL.Ler(orcamento.Produto);
                            Persistencia.Cadastro.CliforDAL.Ler(orcamento.Cliente);
                            // The condition and layout codes are set just before their own Ler
                            // calls, so each load sees the code it needs.
                            orcamento.Condicao.Codigo= objReader["Condicao"].ToString().Trim();
                            Persistencia.Cadastro.CPGDAL.Ler(orcamento.Condicao);
                            orcamento.Modelo.Codigo= objReader["Modelo"].ToString().Trim();
                            Cofiguracao.ModelumDAL.Ler(orcamento.Modelo);
                        }
                    }
                    // A missing quote is reported through the returned message, not by an
                    // exception; callers must check for a non-empty result.
                    if (!existe) return Erros = "Não existe o orçamento. ";


                    // Here existe is always true, since the false case has already returned; the
                    // item block therefore runs for every quote that was found.
                    if (existe)
                    {
                        try
                        {
                            // Items are read with no order by, so they land in Itens in whatever
                            // order the server returns; the Ordem text is stored on each item as
                            // read and does not sort anything.
                            sqlComando = "";
                            sqlComando += " select ";
                            sqlComando += " Produto, ";
                            sqlComando += " NomeProduto, ";
                            sqlComando += " Ordem, ";
                            sqlComando += " Quantidade, ";
                            sqlComando += " QuantidadeTerc, ";
                            sqlComando += " QuantidadeOriginal, ";
                            sqlComando += " VrUnitario ";
                            sqlComando += "   from PcpOrcamentosInsumos (ReadUncommitted) ";
                            sqlComando += "  where Orcamento = @Numero ";

                            cmdQuery.CommandText = sqlComando;
                            cmdQuery.Parameters.Clear();
                            cmdQuery.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                            using (SqlDataReader objReader = cmdQuery.ExecuteReader())
                            {
                                // Subtotals are reset here because the loop below adds to them.
                                orcamento.VrPecas = 0;
                                orcamento.VrServico = 0;
                                while (objReader.Read())
                                {
                                    // Each row builds a fresh item whose Produto object is filled
                                    // below by ProdutoDAL.Ler, which is what makes Natureza and
                                    // PrecoVenda1 available for the price fallback and the
                                    // subtotals.
                                    PcpOrcamentoItem item = new PcpOrcamentoItem();
                                    item.Produto.Codigo= objReader["Produto"].ToString().Trim();
                                    item.ProdutoNome= objReader["NomeProduto"].ToString().Trim();
                                    item.Ordem= objReader["Ordem"].ToString().Trim();
                                    // QuantidadeTerc is the part taken off Quantidade when the
                                    // item value is computed; QuantidadeOriginal is read and kept
                                    // on the item but takes no part in any sum in this method.
                                    item.Quantidade= decimal.Parse(objReader["Quantidade"].ToString());
                                    item.QuantidadeTerc= decimal.Parse(objReader["QuantidadeTerc"].ToString());
                                    item.QuantidadeOriginal= decimal.Parse(objReader["QuantidadeOriginal"].ToString());
                                    // This is the stored item price; the fallback to the product's
                                    // price happens only after the product has been loaded, so the
                                    // check sees the value read from the row.
                                    item.VrUnitario= decimal.Parse(objReader["VrUnitario"].ToString());
                                    // A stored unit price of zero is replaced by the product's
                                    // PrecoVenda1, so the item value below is never computed from
                                    // a zero price unless that field is zero too.
                                    Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);
                                    if (item.VrUnitario == 0) item.VrUnitario = item.Produto.PrecoVenda1;
                                            
                                    // Item value is (Quantidade - QuantidadeTerc) * VrUnitario,
                                    // cut (not rounded) to two decimals. Example: 3 - 1 = 2, and 2
                                    // * 10.5555 = 21.111; times 100 is 2111.1, truncated to 2111,
                                    // divided by 100 gives 21.11.
                                    item.Valor = decimal.Truncate(((item.Quantidade - item.QuantidadeTerc) * item.VrUnitario) * 100) / 100;
                                    // Only natures "M" and "S" feed VrPecas and VrServico; any
                                    // other nature still counts in the item value but in neither
                                    // subtotal.
                                    if (item.Produto.Natureza == "M") orcamento.VrPecas += item.Valor;
                                    if (item.Produto.Natureza == "S") orcamento.VrServico += item.Valor;

                                    // Items are appended to orcamento.Itens without emptying it
                                    // first, so the list ends up holding whatever it held on entry
                                    // plus the rows read here.
                                    orcamento.Itens.Add(item);
                                }
                            }
                        }
                        catch (Exception erro)
                        {
                            // Only erro.Message is carried into the new exception; the inner
                            // exception object and its stack trace are not kept, so the message
                            // text is all the caller has to go on.
                            throw new Exception("PcpOrcamentoDAL - Falha na leitura de item de orçamento. \n" + erro.Message);
                        }

                        try
                        {
                            if (!existe)
                            {
                                sqlComando = "";
                                sqlComando += " select ";
                                sqlComando += " Seq, ";
                                sqlComando += " Data, ";
                                sqlComando += " Responsavel, ";
                                sqlComando += " Observacao ";
                                sqlComando += "   from PcpOrcamentosApontamentos ";
                                sqlComando += "  where Orcamento = @Numero ";
                                sqlComando += " union ";
                                sqlComando += " select ";
                                sqlComando += " Seq, ";
                                sqlComando += " Data, ";
                                sqlComando += " Responsavel, ";
                                sqlComando += " Texto as Observacao ";
                                sqlComando += "   from PcpOSApontamentos ";
                                sqlComando += "  where PcpOSApontamentos.SeqFase in ";
                                sqlComando += "        (select f.Seq  ";
                                sqlComando += "           from PcpOSFases f, PcpOrcamentos p  ";
                                sqlComando += "          where p.Numero = @Numero ";
                                sqlComando += "            and f.OS = p.OS) ";

                                cmdQuery.CommandText = sqlComando;
                                cmdQuery.Parameters.Clear();
                                cmdQuery.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                                using (SqlDataReader objReader = cmdQuery.ExecuteReader())
                                {
                                    while (objReader.Read())
                                    {
                                        PcpOrcamentoApontamento item = new PcpOrcamentoApontamento();
                                        item.Seq= int.Parse(objReader["Seq"].ToString());
                                        item.Data= DateTime.Parse(objReader["Data"].ToString());
                                        item.Responsavel= objReader["Responsavel"].ToString().Trim();
                                        item.Observacao= objReader["Observacao"].ToString().Trim();
                                        orcamento.Apontamentos.Add(item);
                                    }
                                }
                            }
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("PcpOrcamentoDAL - Falha na leitura de apontamentos de orçamento. \n" + erro.Message);
                        }
                    }

                    // Purchase requests have their own catch so their failures carry a distinct
                    // prefix before the outer read prefix is added; the existe guard repeats the
                    // condition already known to be true here.
                    try
                    {
                        if (existe)
                        {

                            //Pesquisar solicitacoes de material
                            //----------------------------------
                            sqlComando = "";
                            sqlComando += " select ";
                            sqlComando += " ComprasSolicitacoes.Numero, ";
                            sqlComando += " ComprasSolicitacoes.CCusto, ";
                            sqlComando += " ComprasSolicitacoes.Produto as CodProduto, ";
                            sqlComando += " ComprasSolicitacoes.ProdutoNome, ";
                            sqlComando += " ComprasSolicitacoes.DataSolicitacao, ";
                            sqlComando += " ComprasSolicitacoes.DataNecessidade, ";
                            sqlComando += " ComprasSolicitacoes.Quantidade, ";
                            // Coleta, PedidoItem, SeqNotaItem and PedidoItemOrigem are coalesced
                            // to zero so the int.Parse calls below accept rows where those columns
                            // are NULL; UsuarioLiberacao becomes an empty string for the same
                            // reason.
                            sqlComando += " coalesce(ComprasSolicitacoes.Coleta, '0') as Coleta, ";
                            sqlComando += " ComprasSolicitacoes.Liberacao, ";
                            // The release label maps S, P and N and passes any other code through
                            // unchanged, including R, which the model later turns into N.
                            sqlComando += " case ";
                            sqlComando += "    when ComprasSolicitacoes.Liberacao = 'S' then 'Liberada' ";
                            sqlComando += "    when ComprasSolicitacoes.Liberacao = 'P' then 'Pendente' ";
                            sqlComando += "    when ComprasSolicitacoes.Liberacao = 'N' then 'Não Liberads' ";
                            sqlComando += "    else ComprasSolicitacoes.Liberacao ";
                            sqlComando += "    end as LiberacaoNome, ";
                            sqlComando += " ComprasSolicitacoes.UsuarioSolicitante, ";
                            sqlComando += " coalesce(ComprasSolicitacoes.UsuarioLiberacao, '') as UsuarioLiberacao, ";
                            sqlComando += " coalesce(ComprasSolicitacoes.PedidoItem, 0) as PedidoItem, ";
                            sqlComando += " coalesce(ComprasSolicitacoes.SeqNotaItem, 0) as SeqNotaItem, ";
                            sqlComando += " ComprasSolicitacoes.Observacao, ";
                            sqlComando += " ComprasSolicitacoes.Destinacao, ";
                            sqlComando += " ComprasSolicitacoes.Unidade, ";
                            sqlComando += " ComprasSolicitacoes.Marca, ";
                            sqlComando += " ComprasSolicitacoes.Origem, ";
                            sqlComando += " ComprasSolicitacoes.IdOrigem, ";
                            sqlComando += " coalesce(ComprasSolicitacoes.PedidoItemOrigem, 0) as PedidoItemOrigem ";
                            sqlComando += "   from ComprasSolicitacoes ";
                            sqlComando += "  where ComprasSolicitacoes.Origem = 'ORC' ";
                            sqlComando += "    and ComprasSolicitacoes.IdOrigem = @IdOrigem ";

                            cmdQuery.CommandText = sqlComando;
                            cmdQuery.Parameters.Clear();
                            // Purchase requests are linked through Origem 'ORC' plus IdOrigem,
                            // which holds the quote number as text, so the parameter is passed as
                            // a string.
                            cmdQuery.Parameters.Add(new SqlParameter("@IdOrigem", orcamento.Id.ToString()));
                            using (SqlDataReader objReader = cmdQuery.ExecuteReader())
                            {
                                while (objReader.Read())
                                {
                                    CompraSolicitacao sol = new CompraSolicitacao();
                                    // Numero is trimmed before parsing, unlike the other integer
                                    // columns, which are parsed from their text as it comes.
                                    sol.Id= int.Parse(objReader["Numero"].ToString().Trim());
                                    // The same cost-centre code is copied into CCustoCod,
                                    // CCusto.Codigo and CCustoNome; only the CCusto object is then
                                    // filled from it by CCustoDAL.Ler below.
                                    sol.CCustoCod= objReader["CCusto"].ToString().Trim();
                                    sol.CCusto.Codigo= objReader["CCusto"].ToString().Trim();
                                    sol.CCustoNome= objReader["CCusto"].ToString().Trim();
                                    sol.ProdutoCod= objReader["CodProduto"].ToString().Trim();
                                    sol.Produto.Codigo= objReader["CodProduto"].ToString().Trim();
                                    sol.ProdutoNome= objReader["ProdutoNome"].ToString().Trim();
                                    sol.DataSolicitacao= DateTime.Parse(objReader["DataSolicitacao"].ToString());
                                    sol.DataNecessidade= DateTime.Parse(objReader["DataNecessidade"].ToString());
                                    sol.Quantidade= decimal.Parse(objReader["Quantidade"].ToString());
                                    // Coleta feeds NumCotacao; a NULL Coleta has already become
                                    // '0' in SQL, so the parse yields 0 rather than throwing.
                                    sol.NumCotacao= int.Parse(objReader["Coleta"].ToString());
                                    // User names and free-text columns are copied untrimmed,
                                    // unlike the code columns, so any trailing blanks stored in
                                    // the table stay on the model.
                                    sol.CodUsuarioSolicitante= objReader["UsuarioSolicitante"].ToString();
                                    sol.Liberacao= objReader["Liberacao"].ToString().Trim();
                                    sol.LiberacaoNome= objReader["LiberacaoNome"].ToString().Trim();
                                    sol.CodUsuarioLiberacao = objReader["UsuarioLiberacao"].ToString();
                                    sol.SeqPedidoItem= int.Parse(objReader["PedidoItem"].ToString());
                                    sol.SeqMVItem= int.Parse(objReader["SeqNotaItem"].ToString());
                                    sol.Observacao= objReader["Observacao"].ToString();
                                    sol.Destinacao = objReader["Destinacao"].ToString();
                                    sol.Unidade= objReader["Unidade"].ToString();
                                    sol.Marca= objReader["Marca"].ToString();
                                    sol.Origem= objReader["Origem"].ToString().Trim();
                                    sol.IdOrigem= objReader["IdOrigem"].ToString();
                                    sol.SeqPedidoItemOrigem= int.Parse(objReader["PedidoItemOrigem"].ToString());
                                    // A stored Liberacao of "R" is exposed as "N" in the model;
                                    // LiberacaoNome has already been computed from the stored
                                    // value.
                                    if (sol.Liberacao == "R") sol.Liberacao = "N";

                                    // Product and cost centre are loaded after every column has
                                    // been copied, so a lookup failure aborts the whole read with
                                    // the purchase-request prefix followed by the outer read
                                    // prefix.
                                    Cadastro.ProdutoDAL.Ler(sol.Produto);
                                    Cadastro.CCustoDAL.Ler(sol.CCusto);
                                    orcamento.Solicitacoes.Add(sol);
                                }

                            }
                        }
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("PcpOrcamentoDAL - Falha na leitura de solicitações de orçamento. \n" + erro.Message);
                    }

                }
                catch (Exception erro)
                {
                    // Every exception leaving Ler after Open starts with this prefix; the
                    // not-found case is a return value and never passes through here.
                    throw new Exception("PcpOrcamentoDAL - Falha na leitura de orçamento. \n" + erro.Message);
                }

                // Reached only after a successful read, so the value returned here is always the
                // empty string.
                return Erros;
            }
        }


        /// <summary>
        /// Returns true when a quote with this number exists. It uses its own connection, so it
        /// does not see uncommitted rows from another connection's open transaction.
        /// </summary>
        public static bool Existe(int numero)
        {
            // retorno starts true and is cleared only for a zero count, so any count above zero, a
            // repeated number included, yields true.
            bool retorno = true;

            using (SqlConnection objConecta = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // Open runs before the try, so a connection failure escapes without the "Falha em
                // ver se existe" prefix.
                objConecta.Open();
                SqlCommand cmdQuery = objConecta.CreateCommand();
                cmdQuery.Connection = objConecta;

                try
                {
                    // count(*) over the Numero filter returns exactly one row and one column,
                    // which is what ExecuteScalar reads; an empty match gives 0 rather than no
                    // row.
                    cmdQuery.CommandText = @"select count(*) from PcpOrcamentos where Numero = @Numero ";

                    cmdQuery.Parameters.Clear();
                    cmdQuery.Parameters.Add(new SqlParameter("@Numero", numero));

                    // count(*) returns an int, so the direct cast holds.
                    int objResult = (int)cmdQuery.ExecuteScalar();
                    if (objResult == 0) retorno = false;

                }
                catch (Exception erro)
                {
                    throw new Exception("PcpOrcamentoDAL - Falha em ver se existe de orçamento. \n" + erro.Message);
                }
                // The connection is disposed when the using block ends, so every call pays for its
                // own open and close; callers such as Incluir and Alterar call this once per
                // write.
                return retorno;
            }
        }


        /// <summary>
        /// Validates, then inserts the header, its items and an "Inclusão" note in one transaction.
        /// Validation and the existence check run beforehand on separate connections, outside that
        /// transaction.
        /// </summary>
        public static string Incluir(PcpOrcamento orcamento)
        {
            // Validation runs before any connection is opened here; a non-empty result aborts with
            // every collected message listed after the prefix, and nothing is written.
            string Erros = Consistir(orcamento);
            if (Erros != "")
            {
                throw new Exception("PcpOrcamentoDAL - Erros detectados.\n" + Erros);
            }
            // The check uses the Id the caller set, which the insert below then replaces with the
            // Numero the database assigns.
            if (Existe(orcamento.Id))
            {
                throw new Exception("PcpOrcamentoDAL - Já existe o orçamento");
            }

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction objTransacao = conexao.BeginTransaction())
                {
                    // SqlClient requires every command on a connection with an open local
                    // transaction to carry that transaction, which is why the helpers below are
                    // given this command instead of creating their own.
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = objTransacao;
                        try
                        {
                            string sqlComando = "";

                            // Totals are recomputed from the items, ignoring any values passed in.
                            orcamento.Valor= 0;
                            orcamento.VrPecas= 0;
                            orcamento.VrServico= 0;
                            // Totals use each item's Valor as it stands on the model; EditarItem
                            // does not recompute it. Example: an item of nature M worth 80 and one
                            // of nature S worth 20 give VrPecas 80, VrServico 20 and Valor 100
                            // before the discount.
                            for (int i = 0; i < orcamento.Itens.Count; i++)
                            {
                                if (orcamento.Itens[i].Produto.Natureza.Equals("M")) orcamento.VrPecas += orcamento.Itens[i].Valor;
                                if (orcamento.Itens[i].Produto.Natureza.Equals("S")) orcamento.VrServico += orcamento.Itens[i].Valor;
                                // Valor adds every item, including natures other than M and S, so
                                // it can exceed VrPecas plus VrServico; Acrescimo and the
                                // percentage fields are written as given and take no part in this
                                // sum.
                                orcamento.Valor += orcamento.Itens[i].Valor;
                            }
                            // The discount is subtracted and the result floored at zero. Example:
                            // items of 100.00 and 50.00 with Desconto 20 give Valor 130.00; a
                            // discount of 200 gives 0.
                            orcamento.Valor -= orcamento.Desconto;
                            if (orcamento.Valor < 0) orcamento.Valor = 0;
                            // Valor is truncated to two decimals.
                            orcamento.Valor = Modelo._Util.Util.Truncar(orcamento.Valor, 2);

                            // The time of day is dropped by formatting to a short date and parsing
                            // it back; both steps use the current culture.
                            orcamento.DataOrcamento= DateTime.Parse(orcamento.DataOrcamento.ToShortDateString());
                            orcamento.DataValidade= DateTime.Parse(orcamento.DataValidade.ToShortDateString());

                            // The insert lists every header column except Numero, which the
                            // database fills; VrPecas and VrServico have no column here and stay
                            // on the model only.
                            sqlComando = "";
                            sqlComando += " insert into PcpOrcamentos ( ";
                            sqlComando += " Filial, ";
                            sqlComando += " Tipo, ";
                            sqlComando += " Produto, ";
                            sqlComando += " NomeProduto, ";
                            sqlComando += " Quantidade, ";
                            sqlComando += " VrUnitario, ";
                            sqlComando += " Cliente, ";
                            sqlComando += " CCusto, ";
                            sqlComando += " Vendedor, ";
                            sqlComando += " Corretor, ";
                            sqlComando += " Status, ";
                            sqlComando += " OS, ";
                            sqlComando += " SeqNota, ";
                            sqlComando += " Pedido, ";
                            sqlComando += " Descricao, TextoMotivo, TextoDiagnostico, TextoAcao, Series, ";
                            sqlComando += " DataOrcamento, ";
                            sqlComando += " DataValidade, ";
                            sqlComando += " Acrescimo, ";
                            sqlComando += " AcrescimoPerc, ";
                            sqlComando += " Desconto, ";
                            sqlComando += " DescontoPerc, ";
                            sqlComando += " Valor, ";
                            sqlComando += " Condicao, ";
                            sqlComando += " Modelo ";
                            sqlComando += "  ) values ( ";
                            sqlComando += " @Filial, ";
                            sqlComando += " @Tipo, ";
                            sqlComando += " @Produto, ";
                            sqlComando += " @NomeProduto, ";
                            sqlComando += " @Quantidade, ";
                            sqlComando += " @VrUnitario, ";
                            sqlComando += " @Cliente, ";
                            sqlComando += " @CCusto, ";
                            sqlComando += " @Vendedor, ";
                            sqlComando += " @Corretor, ";
                            sqlComando += " @Status, ";
                            sqlComando += " @OS, ";
                            sqlComando += " @SeqNota, ";
                            sqlComando += " @Pedido, ";
                            sqlComando += " @Descricao, @TextoMotivo, @TextoDiagnostico, @TextoAcao, @Series, ";
                            sqlComando += " @DataOrcamento, ";
                            sqlComando += " @DataValidade, ";
                            sqlComando += " @Acrescimo, ";
                            sqlComando += " @AcrescimoPerc, ";
                            sqlComando += " @Desconto, ";
                            sqlComando += " @DescontoPerc, ";
                            sqlComando += " @Valor, ";
                            sqlComando += " @Condicao, ";
                            sqlComando += " @Modelo ";
                            // Scope_Identity returns the identity created by this insert in the
                            // current scope, so rows inserted by triggers do not change it; it
                            // comes back as a decimal, which is why Convert.ToInt32 is used rather
                            // than a cast.
                            sqlComando += " ); select Scope_Identity(); ";

                            command.CommandText = sqlComando;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                            // Codes and texts are trimmed before insert so trailing blanks are not
                            // stored; Tipo, Condicao and Modelo are passed exactly as the model
                            // holds them.
                            command.Parameters.Add(new SqlParameter("@Filial", orcamento.CodFilial.Trim()));
                            command.Parameters.Add(new SqlParameter("@Tipo", orcamento.Tipo));
                            command.Parameters.Add(new SqlParameter("@Produto", orcamento.Produto.Codigo.Trim()));
                            command.Parameters.Add(new SqlParameter("@NomeProduto", orcamento.Produto.Nome.Trim()));
                            command.Parameters.Add(new SqlParameter("@Quantidade", orcamento.Quantidade));
                            command.Parameters.Add(new SqlParameter("@VrUnitario", orcamento.VrUnitario));
                            command.Parameters.Add(new SqlParameter("@Cliente", orcamento.Cliente.Codigo.Trim()));
                            command.Parameters.Add(new SqlParameter("@CCusto", orcamento.CodCCusto.Trim()));
                            command.Parameters.Add(new SqlParameter("@Vendedor", orcamento.CodVendedor.Trim()));
                            command.Parameters.Add(new SqlParameter("@Status", orcamento.Status.Trim()));
                            command.Parameters.Add(new SqlParameter("@Descricao", orcamento.Descricao.Trim()));
                            command.Parameters.Add(new SqlParameter("@TextoMotivo", orcamento.TextoMotivo.Trim()));
                            command.Parameters.Add(new SqlParameter("@TextoDiagnostico", orcamento.TextoDiagnostico.Trim()));
                            command.Parameters.Add(new SqlParameter("@TextoAcao", orcamento.TextoAcao.Trim()));
                            command.Parameters.Add(new SqlParameter("@Series", orcamento.Series.Trim()));
                            command.Parameters.Add(new SqlParameter("@DataOrcamento", orcamento.DataOrcamento));
                            command.Parameters.Add(new SqlParameter("@DataValidade", orcamento.DataValidade));
                            command.Parameters.Add(new SqlParameter("@Acrescimo", orcamento.Acrescimo));
                            command.Parameters.Add(new SqlParameter("@AcrescimoPerc", orcamento.AcrescimoPerc));
                            command.Parameters.Add(new SqlParameter("@Desconto", orcamento.Desconto));
                            command.Parameters.Add(new SqlParameter("@DescontoPerc", orcamento.DescontoPerc));
                            command.Parameters.Add(new SqlParameter("@Valor", orcamento.Valor));
                            // The broker, work-order, note and order links go through
                            // Util.GetDBNull, typed to the kind of each column; every other
                            // parameter is passed as a plain value.
                            command.Parameters.Add(new SqlParameter("@Corretor", Modelo._Util.Util.GetDBNull<string>(orcamento.CodCorretor)));
                            command.Parameters.Add(new SqlParameter("@OS", Modelo._Util.Util.GetDBNull<int>(orcamento.OS.Id)));
                            command.Parameters.Add(new SqlParameter("@SeqNota", Modelo._Util.Util.GetDBNull<int>(orcamento.Nota.Seq)));
                            command.Parameters.Add(new SqlParameter("@Pedido", Modelo._Util.Util.GetDBNull<int>(orcamento.Pedido.Id)));
                            command.Parameters.Add(new SqlParameter("@Condicao", orcamento.Condicao.Codigo));
                            command.Parameters.Add(new SqlParameter("@Modelo", orcamento.Modelo.Codigo));

                            //Executar
                            // Numero is assigned by the database, so the insert returns its new
                            // value, stored in the model before the items and the note are written
                            // with it.
                            orcamento.Id = Convert.ToInt32(command.ExecuteScalar());

                            // Items and the note share the command, and therefore the transaction,
                            // so a failure in either leaves no header row either: the transaction
                            // is disposed without Commit and rolls back.
                            EditarItem(orcamento, command);

                            PcpOrcamentoApontamento obj = new PcpOrcamentoApontamento();
                            // The note is stamped with the local time and with the user code held
                            // in Comum.CodUsuario at the moment of the call.
                            obj.Data= DateTime.Now;
                            obj.Responsavel= Modelo.Cadastro.Comum.CodUsuario;
                            obj.Observacao= "Inclusão do orçamento.";

                            // Written after the items, through the same command and therefore the
                            // same transaction, using the new Id already stored on the model.
                            EditarApontamento(orcamento, obj, command);

                            // The log entry is written after the commit, so it is not part of the
                            // transaction.
                            objTransacao.Commit();
                            // If this log call throws, the quote is already committed, yet the
                            // caller still receives the wrapped inclusion failure.
                            Persistencia.Cadastro.LoggDAL.Incluir("PcpOrcamento", orcamento.Id.ToString(), "INCL", "");
                        }
                        catch (Exception er)
                        {
                            // Anything thrown between the start of the try and the Commit,
                            // including the prefixed messages from EditarItem and
                            // EditarApontamento, ends up behind this prefix, while the transaction
                            // rolls back on disposal.
                            throw new Exception("PcpOrcamentoDAL - Falha na inclusão de orçamento. \n" + er.Message);
                        }
                        // Success always returns an empty string; every failure throws instead of
                        // returning a message.
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Runs the update in its own transaction, then writes an "Edição" note and a log entry.
        /// </summary>
        public static string Alterar(PcpOrcamento orcamento)
        {
            string Erros = "";

            // Unlike Incluir, this method has no catch of its own: exceptions from the overload
            // and from the note insert propagate as they are, and leaving the using blocks without
            // Commit rolls the update back.
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction objTransacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = objTransacao;

                        // The overload neither commits nor rolls back; this method owns the
                        // transaction.
                        Erros = Alterar(orcamento, command);
                        
                        // The note is built only after the overload returned, which it does only
                        // with an empty message, so a rejected quote never receives an Edição
                        // note.
                        PcpOrcamentoApontamento obj = new PcpOrcamentoApontamento();
                        obj.Data= DateTime.Now;
                        obj.Responsavel= Modelo.Cadastro.Comum.CodUsuario;
                        obj.Observacao= "Edição do orçamento.";
                        EditarApontamento(orcamento, obj, command);

                        // Header, items and note commit together; the log entry below is written
                        // outside the transaction, so its failure leaves the update in place.
                        objTransacao.Commit();

                        Persistencia.Cadastro.LoggDAL.Incluir("PcpOrcamento", orcamento.Id.ToString(), "ALTE", "");
                        // Erros comes from the overload and is always empty here, since the
                        // overload throws on any validation message.
                        return Erros;
                    }
                }
            }
        }
        /// <summary>
        /// Validates and updates the header, then replaces all items, using the caller's command
        /// and transaction. It does not commit. The existence check runs on a separate connection.
        /// </summary>
        public static string Alterar(PcpOrcamento orcamento, SqlCommand command)
        {
            // Validation and the existence check open their own connections before anything goes
            // through the caller's command, so they see only committed data.
            string Erros = Consistir(orcamento);
            if (Erros != "")
            {
                throw new Exception("PcpOrcamentoDAL - Erros detectados.\n" + Erros);
            }
            if (!Existe(orcamento.Id))
            {
                throw new Exception("PcpOrcamentoDAL - Não existe o orçamento.");
            }

            try
            {
                // The time of day is removed from both dates here as well. Unlike Incluir, Valor is
                // not recomputed from the items; the discount is taken off it, floored at zero, as
                // Incluir does, and the result truncated to two decimals.
                orcamento.DataOrcamento= DateTime.Parse(orcamento.DataOrcamento.ToShortDateString());
                orcamento.DataValidade= DateTime.Parse(orcamento.DataValidade.ToShortDateString());
                // Example: Valor 150.00 with Desconto 20 is stored as 130.00; with Desconto 200
                // the result is floored and stored as 0. The model keeps the reduced Valor after
                // the call.
                orcamento.Valor -= orcamento.Desconto;
                if (orcamento.Valor < 0) orcamento.Valor = 0;
                orcamento.Valor = Modelo._Util.Util.Truncar(orcamento.Valor, 2);

                // Every header column except Numero is overwritten, so any field the caller did
                // not load is written back as whatever the model holds.
                string sqlComando = "";
                sqlComando += " update PcpOrcamentos set ";
                sqlComando += " Tipo = @Tipo, ";
                sqlComando += " Filial = @Filial, ";
                sqlComando += " Produto = @Produto, ";
                sqlComando += " NomeProduto = @NomeProduto, ";
                sqlComando += " Quantidade = @Quantidade, ";
                sqlComando += " VrUnitario = @VrUnitario, ";
                sqlComando += " Cliente = @Cliente, ";
                sqlComando += " CCusto = @CCusto, ";
                sqlComando += " Vendedor = @Vendedor, ";
                sqlComando += " Corretor = @Corretor, ";
                sqlComando += " OS = @OS, ";
                sqlComando += " SeqNota = @SeqNota, ";
                sqlComando += " Pedido = @Pedido, ";
                sqlComando += " Descricao = @Descricao, TextoMotivo = @TextoMotivo, TextoDiagnostico = @TextoDiagnostico, TextoAcao = @TextoAcao, Series = @Series, ";
                sqlComando += " DataOrcamento = @DataOrcamento, ";
                sqlComando += " DataValidade = @DataValidade, ";
                sqlComando += " Acrescimo = @Acrescimo, ";
                sqlComando += " AcrescimoPerc = @AcrescimoPerc, ";
                sqlComando += " Desconto = @Desconto, ";
                sqlComando += " DescontoPerc = @DescontoPerc, ";
                sqlComando += " Valor = @Valor, ";
                sqlComando += " Status = @Status, ";
                sqlComando += " Condicao = @Condicao, ";
                sqlComando += " Modelo = @Modelo ";
                sqlComando += " where Numero = @Numero ";

                command.CommandText = sqlComando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                // Filial, Produto, Cliente, Vendedor and Status are passed untrimmed here, while
                // Incluir trims them; CCusto and the text fields are trimmed in both paths.
                command.Parameters.Add(new SqlParameter("@Filial", orcamento.CodFilial));
                command.Parameters.Add(new SqlParameter("@Tipo", orcamento.Tipo));
                command.Parameters.Add(new SqlParameter("@Produto", orcamento.Produto.Codigo));
                command.Parameters.Add(new SqlParameter("@NomeProduto", orcamento.Produto.Nome));
                command.Parameters.Add(new SqlParameter("@Quantidade", orcamento.Quantidade));
                command.Parameters.Add(new SqlParameter("@VrUnitario", orcamento.VrUnitario));
                command.Parameters.Add(new SqlParameter("@Cliente", orcamento.Cliente.Codigo));
                command.Parameters.Add(new SqlParameter("@CCusto", orcamento.CodCCusto.Trim()));
                command.Parameters.Add(new SqlParameter("@Vendedor", orcamento.CodVendedor));
                command.Parameters.Add(new SqlParameter("@Descricao", orcamento.Descricao.Trim()));
                command.Parameters.Add(new SqlParameter("@TextoMotivo", orcamento.TextoMotivo.Trim()));
                command.Parameters.Add(new SqlParameter("@TextoDiagnostico", orcamento.TextoDiagnostico.Trim()));
                command.Parameters.Add(new SqlParameter("@TextoAcao", orcamento.TextoAcao.Trim()));
                command.Parameters.Add(new SqlParameter("@Series", orcamento.Series.Trim()));
                command.Parameters.Add(new SqlParameter("@DataOrcamento", orcamento.DataOrcamento));
                command.Parameters.Add(new SqlParameter("@DataValidade", orcamento.DataValidade));
                command.Parameters.Add(new SqlParameter("@Acrescimo", orcamento.Acrescimo));
                command.Parameters.Add(new SqlParameter("@AcrescimoPerc", orcamento.AcrescimoPerc));
                command.Parameters.Add(new SqlParameter("@Desconto", orcamento.Desconto));
                command.Parameters.Add(new SqlParameter("@DescontoPerc", orcamento.DescontoPerc));
                command.Parameters.Add(new SqlParameter("@Valor", orcamento.Valor));
                command.Parameters.Add(new SqlParameter("@Status", orcamento.Status));
                command.Parameters.Add(new SqlParameter("@Corretor", Modelo._Util.Util.GetDBNull<string>(orcamento.CodCorretor)));
                command.Parameters.Add(new SqlParameter("@OS", Modelo._Util.Util.GetDBNull<int>(orcamento.OS.Id)));
                command.Parameters.Add(new SqlParameter("@SeqNota", Modelo._Util.Util.GetDBNull<int>(orcamento.Nota.Seq)));
                command.Parameters.Add(new SqlParameter("@Pedido", Modelo._Util.Util.GetDBNull<int>(orcamento.Pedido.Id)));
                command.Parameters.Add(new SqlParameter("@Condicao", orcamento.Condicao.Codigo));
                command.Parameters.Add(new SqlParameter("@Modelo", orcamento.Modelo.Codigo));

                // The count of affected rows that ExecuteNonQuery returns is discarded; the Existe
                // call above is the only step that looks for the row.
                command.ExecuteNonQuery();

                // Items are replaced after the header through the same command, so a failing item
                // insert leaves the header update uncommitted as well.
                EditarItem(orcamento, command);
            }
            catch (Exception er)
            {
                throw new Exception("PcpOrcamentoDAL - Falha na atualização de orçamento. \n" + er.Message);
            }

            return Erros;
        }

        /// <summary>
        /// Replaces the quote's items wholesale: all existing rows are deleted, then one row is
        /// inserted per entry in Itens. With an empty list the quote ends up with no items, which
        /// Excluir relies on.
        /// </summary>
        public static void EditarItem(PcpOrcamento orcamento, SqlCommand command)
        {
            // The delete and the inserts reuse the caller's command; its earlier CommandText and
            // parameters are overwritten, so a caller that reuses the command afterwards must set
            // both again.
            try
            {
                string sqlComando = "";
                // Deleting first makes the stored rows match Itens exactly: an item removed from
                // the list disappears, and an item listed twice becomes two rows.
                sqlComando += "delete from PcpOrcamentosInsumos where Orcamento = @Numero ";
                command.CommandText = sqlComando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                command.ExecuteNonQuery();

                //Inserir Itens ------------------------------------------------------
                foreach (PcpOrcamentoItem item in orcamento.Itens)
                {
                    // Quantities and the unit price are truncated to eight decimals in the model
                    // itself, so the caller sees the stored values.
                    item.VrUnitario = Modelo._Util.Util.Truncar(item.VrUnitario, 8);
                    item.Quantidade= Modelo._Util.Util.Truncar(item.Quantidade, 8);
                    item.QuantidadeTerc= Modelo._Util.Util.Truncar(item.QuantidadeTerc, 8);
                    item.QuantidadeOriginal= Modelo._Util.Util.Truncar(item.QuantidadeOriginal, 8);

                    // The insert text is rebuilt on every pass, and Parameters.Clear is needed
                    // because the same parameter names are added again for each item; without it
                    // the second item would carry two @Numero parameters and the command would
                    // fail.
                    sqlComando = "";
                    sqlComando += " insert into PcpOrcamentosInsumos ( ";
                    sqlComando += " Orcamento, ";
                    sqlComando += " Produto, ";
                    sqlComando += " NomeProduto, ";
                    sqlComando += " Ordem, ";
                    sqlComando += " Quantidade, ";
                    sqlComando += " QuantidadeTerc, ";
                    sqlComando += " QuantidadeOriginal, ";
                    sqlComando += " VrUnitario ";
                    sqlComando += "  ) values ( ";
                    sqlComando += " @Numero, ";
                    sqlComando += " @Produto, ";
                    sqlComando += " @NomeProduto, ";
                    sqlComando += " @Ordem, ";
                    sqlComando += " @Quantidade, ";
                    sqlComando += " @QuantidadeTerc, ";
                    sqlComando += " @QuantidadeOriginal, ";
                    sqlComando += " @VrUnitario ";
                    sqlComando += " ) ";

                    command.CommandText = sqlComando;
                    command.Parameters.Clear();
                    // Each item is inserted under the quote's current Id, which Incluir has
                    // already replaced with the new Numero before it calls this method.
                    command.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                    command.Parameters.Add(new SqlParameter("@Produto", item.Produto.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@NomeProduto", item.ProdutoNome.Trim()));
                    command.Parameters.Add(new SqlParameter("@Ordem", item.Ordem.Trim()));
                    command.Parameters.Add(new SqlParameter("@Quantidade", item.Quantidade));
                    command.Parameters.Add(new SqlParameter("@QuantidadeTerc", item.QuantidadeTerc));
                    command.Parameters.Add(new SqlParameter("@QuantidadeOriginal", item.QuantidadeOriginal));
                    command.Parameters.Add(new SqlParameter("@VrUnitario", item.VrUnitario));

                    command.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
                // Delete and insert failures share this prefix, so the message alone does not tell
                // which statement failed.
                throw new Exception("PcpOrcamentoDAL - Falha na inclusão de item de orçamento. \n" + er.Message);
            }
        }

        /// <summary>
        /// Inserts one note row for the quote through the given command; it joins whatever
        /// transaction the command carries.
        /// </summary>
        public static void EditarApontamento(PcpOrcamento orcamento, PcpOrcamentoApontamento apontamento, SqlCommand command)
        {
            try
            {

                string sqlComando = "";
                sqlComando = "";
                sqlComando += " insert into PcpOrcamentosApontamentos ( ";
                sqlComando += " Orcamento, ";
                sqlComando += " Data, ";
                sqlComando += " Responsavel, ";
                sqlComando += " Observacao ";
                sqlComando += "  ) values ( ";
                sqlComando += " @Numero, ";
                sqlComando += " @Data, ";
                sqlComando += " @Responsavel, ";
                sqlComando += " @Observacao ";
                sqlComando += " ) ";

                // Only Orcamento, Data, Responsavel and Observacao are written; a Seq set on the
                // note model is not sent.
                command.CommandText = sqlComando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                command.Parameters.Add(new SqlParameter("@Data", apontamento.Data));
                // Trim is called on Responsavel and Observacao, so a null in either throws, and
                // that exception is wrapped by the catch below like any failed insert.
                command.Parameters.Add(new SqlParameter("@Responsavel", apontamento.Responsavel.Trim()));
                command.Parameters.Add(new SqlParameter("@Observacao", apontamento.Observacao.Trim()));

                command.ExecuteNonQuery();



            }
            catch (Exception er)
            {
                throw new Exception("PcpOrcamentoDAL - Falha na inclusão de apontamento de orçamento. \n" + er.Message);
            }
        }

        /// <summary>
        /// Approval. Inside one transaction it inserts the customer order, inserts the requisition,
        /// inserts the work order when it is new, updates the requisition with the first phase of
        /// the work order, stores the new order and work-order ids on the quote and records a note.
        /// After the commit it records a log entry.
        /// </summary>
        public static string Autorizacao(PcpOrcamento orcamento)
        {
            // Erros holds the message of the last Editar or Incluir call; each non-empty message
            // throws, so the value returned at the end is always empty.
            string Erros = "";

            // This outer try covers even the existence and cost-centre checks, so a missing quote
            // reaches the caller as the authorization prefix followed by "Orçamento não existe."
            try
            {
                if (!Existe(orcamento.Id))
                {
                    throw new Exception("PcpOrcamentoDAL - Orçamento não existe.");
                }

                // Both cost centres are checked before anything is written, so a bad cost centre
                // fails with no partial records.
                if(!Persistencia.Cadastro.CCustoDAL.Existe(orcamento.Pedido.CodCCusto))
                {
                    throw new Exception("PcpOrcamentoDAL - C de Custo do pedido não existe.");
                }

                if (!Persistencia.Cadastro.CCustoDAL.Existe(orcamento.Requisicao.CodCCusto))
                {
                    throw new Exception("PcpOrcamentoDAL - C de Custo da requisicao não existe.");
                }

                // Opening the connection happens inside the outer try, so connection failures here
                // carry the authorization prefix, unlike in Incluir, where Open sits outside any
                // catch.
                using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    conexao.Open();
                    using (SqlTransaction objTransacao = conexao.BeginTransaction())
                    {
                        using (SqlCommand command = conexao.CreateCommand())
                        {
                            command.Transaction = objTransacao;

                            // Each step has its own catch that adds a step prefix joined directly,
                            // with no separator, to the inner message, then the outer catch adds
                            // the authorization prefix and a newline in front. A failing order
                            // insert therefore reads authorization prefix, order prefix, then the
                            // inner text.
                            try
                            {
                                // Crud "INCL" makes PedidoDAL.Editar insert the order.
                                orcamento.Pedido.Crud = "INCL";
                                // PedidoDAL.Editar receives the shared command, so the order row
                                // joins this transaction; the order's Id stored on the quote
                                // further down is read from orcamento.Pedido.
                                Erros = Persistencia.Cadastro.PedidoDAL.Editar(orcamento.Pedido, command);

                                if (Erros != "")
                                {
                                    throw new Exception("PcpOrcamentoDAL - Erro na gravação de pedido de cliente para faturamento.");
                                }
                            }
                            catch (Exception err)
                            {
                                throw new Exception("PcpOrcamentoDAL - Falha na gravação do pedido do cliente." + err.Message);
                            }

                            try
                            {
                                orcamento.Requisicao.Crud = "INCL";
                                // The requisition is inserted as its own record through the same
                                // Editar call; its phase is filled later, after the work order is
                                // known.
                                Erros = Persistencia.Cadastro.PedidoDAL.Editar(orcamento.Requisicao, command);

                                if (Erros != "")
                                {
                                    throw new Exception("PcpOrcamentoDAL - Erro na gravação de requisição de insumos.");
                                }
                            }
                            catch (Exception err)
                            {
                                throw new Exception("PcpOrcamentoDAL - Falha na gravação de requisição de insumos." + err.Message);
                            }

                            try
                            {
                                //OS
                                // A work order built for the quote has no Id yet; it is written as
                                // a new record and the insert gives it its Id.
                                if (orcamento.OS.Id == 0)
                                {
                                    // PcpOSDAL.Incluir writes through the shared command, so the
                                    // new work order rolls back with everything else if a later
                                    // step fails. When OS.Id is already set, nothing is written
                                    // and the work order's Fases as already held on the model
                                    // supply the phase below.
                                    Erros= Persistencia.Producao.PcpOSDAL.Incluir(orcamento.OS, command);
                                    if (Erros != "")
                                    {
                                        throw new Exception("PcpOrcamentoDAL - Erro na gravação de OS.");
                                    }
                                }

                            }
                            catch (Exception err)
                            {
                                throw new Exception("PcpOrcamentoDAL - Falha na gravação de OS." + err.Message);
                            }

                            try
                            {
                                //Requisição
                                orcamento.Requisicao.Crud= "INCL";
                                // Fases[0] must exist. If the list is empty the index throws, and
                                // because the transaction is never committed, the order and
                                // requisition inserted above are rolled back.
                                orcamento.Requisicao.SeqFase= orcamento.OS.Fases[0].Seq;
                                // The second Editar call on the same requisition runs with "ALTE",
                                // updating the row that was just inserted so it carries SeqFase.
                                orcamento.Requisicao.Crud = "ALTE";
                                Erros = Persistencia.Cadastro.PedidoDAL.Editar(orcamento.Requisicao, command);

                                if (Erros != "")
                                {
                                    throw new Exception("PcpOrcamentoDAL - Falha na gravação de requisição.");
                                }
                            }
                            catch (Exception err)
                            {
                                throw new Exception("PcpOrcamentoDAL - Falha na gravação do pedido do cliente." + err.Message);
                            }

                            //Atualizar Orcamento
                            string sqlComando = @"update PcpOrcamentos set 
      OS = @OS, 
      Pedido = @SeqPedido 
where Numero = @Numero ";

                            // Only the work-order and order links are updated on the quote; the
                            // requisition's Id is not stored in the quote row.
                            command.CommandText = sqlComando;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));
                            // The ids stored here are the ones the inserts above set on the
                            // models.
                            command.Parameters.Add(new SqlParameter("@OS", Modelo._Util.Util.GetDBNull<int>(orcamento.OS.Id)));
                            command.Parameters.Add(new SqlParameter("@SeqPedido", Modelo._Util.Util.GetDBNull<int>(orcamento.Pedido.Id)));

                            command.ExecuteNonQuery();

                            //Gravar apontamento
                            PcpOrcamentoApontamento obj = new PcpOrcamentoApontamento();
                            // The note is written through the same command after the link update,
                            // so it commits only together with the approval.
                            obj.Data = DateTime.Now;
                            obj.Responsavel = Modelo.Cadastro.Comum.CodUsuario;
                            obj.Observacao = "Autorização do orçamento.";
                            EditarApontamento(orcamento, obj, command);

                            // Everything from the order insert to the note commits here at once;
                            // the log entry below uses the code ALTE, the same code Alterar logs,
                            // and is written outside the transaction.
                            objTransacao.Commit();

                            Persistencia.Cadastro.LoggDAL.Incluir("PcpOrcamento", orcamento.Id.ToString(), "ALTE", "");
                            return Erros;
                        }
                    }
                }

            }
            catch (Exception er)
            {
                throw new Exception("PcpOrcamentoDAL - Falha na autorização de orçamento. \n" + er.Message);
            }
        }

        /// <summary>
        /// Deletes the items, then the header, in one transaction. Notes and linked purchase
        /// requests are not touched here.
        /// </summary>
        public static string Excluir(PcpOrcamento orcamento)
        {
            // Erros is never assigned, so the method returns an empty string on success and throws
            // otherwise.
            string Erros = "";

            // Existe runs before the connection opens and outside any try, so its own prefixed
            // exception reaches the caller without the deletion prefix.
            if (!Existe(orcamento.Id))
            {
                throw new Exception("PcpOrcamentoDAL - Não existe o orçamento.");
            }

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlTransaction objTransacao = conexao.BeginTransaction())
                {
                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Transaction = objTransacao;
                        try
                        {
                            // Clearing the list makes EditarItem only delete, so no item rows
                            // remain before the header row is removed.
                            orcamento.Itens.Clear();
                            EditarItem(orcamento, command);

                            // The header is deleted after its items, so no item row is left
                            // referring to a quote number that no longer exists.
                            command.CommandText = " delete from PcpOrcamentos where Numero = @Numero ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Numero", orcamento.Id));

                            command.ExecuteNonQuery();

                            objTransacao.Commit();
                            // The log entry follows the commit; if it throws, the quote is already
                            // gone, yet the caller receives the deletion failure. The caller's
                            // Itens list stays empty afterwards in either case.
                            Persistencia.Cadastro.LoggDAL.Incluir("PcpOrcamento", orcamento.Id.ToString(), "EXCL", "");
                        }
                        catch (Exception er)
                        {
                            throw new Exception("PcpOrcamentoDAL - Falha na exclusão de orçamento. \n" + er.Message);
                        }
                        return Erros;
                    }
                }
            }

        }

        /// <summary>
        /// Returns every validation message joined together, each ending in a newline. An empty
        /// string means the quote is valid. Several checks query the database on their own
        /// connections.
        /// </summary>
        public static string Consistir(PcpOrcamento orcamento)
        {
            // Each Consistir* method returns either empty or one message line, so concatenating
            // them in this fixed order yields the messages in field order, header fields first and
            // then each item in list order.
            string Erros = "";
            // The try catches exceptions thrown by lookups and parsers, not validation failures;
            // those come back as text in the returned string.
            try
            {
                // Numbers and dates are turned into text with ToString in the current culture
                // before checking, so each check receives them in the same format the rest of this
                // class parses.
                Erros += ConsistirNumero(orcamento.Id.ToString());
                Erros += ConsistirFilial(orcamento.CodFilial);
                Erros += ConsistirTipo(orcamento.Tipo);
                Erros += ConsistirProduto(orcamento.Produto.Codigo);
                Erros += ConsistirProdutoNome(orcamento.ProdutoNome);
                Erros += ConsistirQuantidade(orcamento.Quantidade.ToString());
                Erros += ConsistirVrUnitario(orcamento.VrUnitario.ToString());
                Erros += ConsistirCliente(orcamento.Cliente.Codigo);
                Erros += ConsistirCCusto(orcamento.CodCCusto);
                Erros += ConsistirVendedor(orcamento.CodVendedor);
                Erros += ConsistirCorretor(orcamento.CodCorretor);
                Erros += ConsistirNumOS(orcamento.OS.Id.ToString());
                Erros += ConsistirSeqNota(orcamento.Nota.Seq.ToString());
                Erros += ConsistirSeqPedido(orcamento.Pedido.Id.ToString());
                Erros += ConsistirSeqRequisicao(orcamento.Requisicao.Id.ToString());
                Erros += ConsistirTextoMotivo(orcamento.TextoMotivo);
                Erros += ConsistirTextoDiagnostico(orcamento.TextoDiagnostico);
                Erros += ConsistirTextoAcao(orcamento.TextoAcao);
                Erros += ConsistirSeries(orcamento.Series);
                Erros += ConsistirDescricao(orcamento.Descricao);
                Erros += ConsistirDataOrcamento(orcamento.DataOrcamento.ToString());
                Erros += ConsistirDataValidade(orcamento.DataValidade.ToString());
                Erros += ConsistirAcrescimo(orcamento.Acrescimo.ToString());
                Erros += ConsistirAcrescimoPerc(orcamento.AcrescimoPerc.ToString());
                Erros += ConsistirDesconto(orcamento.Desconto.ToString());
                Erros += ConsistirDescontoPerc(orcamento.DescontoPerc.ToString());
                Erros += ConsistirValor(orcamento.Valor.ToString());
                Erros += ConsistirCondicao(orcamento.Condicao.Codigo);
                Erros += ConsistirModelo(orcamento.Modelo.Codigo);

                // Items reuse the header's product, quantity and unit-price checks, so an item's
                // messages carry no item position and read the same as the header's.
                foreach (PcpOrcamentoItem item in orcamento.Itens)
                {
                    Erros += ConsistirProduto(item.Produto.Codigo);
                    Erros += ConsistirProdutoNome(item.ProdutoNome);
                    Erros += ConsistirQuantidade(item.Quantidade.ToString());
                    Erros += ConsistirQuantidadeTerceiros(item.QuantidadeTerc.ToString());
                    Erros += ConsistirQuantidadeOriginal(item.QuantidadeOriginal.ToString());
                    Erros += ConsistirVrUnitario(item.VrUnitario.ToString());
                    Erros += ConsistirOrdem(item.Ordem);
                    // The check that QuantidadeTerc does not exceed Quantidade runs only while no
                    // message has been collected so far for the whole quote, so an earlier error
                    // anywhere hides it.
                    if (Erros == "")
                    {
                        Erros += ConsistirQuantidadeTerceiros(item.Quantidade.ToString(), item.QuantidadeTerc.ToString());
                    }
                }

            }
            catch (Exception er)
            {
                throw new Exception("PcpOrcamentoDAL - Falha na consistência de orçamento. \n" + er.Message);
            }

            return Erros;
        }

        public static string ConsistirFilial(string x)
        {
            string retorno = "";
            // The code is passed to FilialDAL.Existe exactly as given; only the text echoed in the
            // message is trimmed.
            if (!Persistencia.Cadastro.FilialDAL.Existe(x)) retorno = "Filial inválida.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        /// <summary>
        /// numero is the Id as text; ConsistirNum gets 0, 0 and 999999, the same arguments the
        /// work-order number check uses, and any non-empty result becomes one message line.
        /// </summary>
        public static string ConsistirNumero(string numero)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(numero, 0, 0, 999999) != "")
            {
                retorno = "Número inválido. " + numero + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirTipo(string x)
        {
            string retorno = "";
            // ConsistirFaixa compares the code against PcpOrcamento.Tipos; the message echoes x
            // untrimmed, unlike most code checks here.
            if (Modelo._Util.Util.ConsistirFaixa(x, PcpOrcamento.Tipos) != "") retorno = "Tipo inválido.  " + x + Environment.NewLine;
            return retorno;
        }
        /// <summary>
        /// Used for the header product and for every item's product, each call a separate
        /// ProdutoDAL.Existe lookup, so a quote with 4 items makes 5 product lookups during
        /// validation.
        /// </summary>
        public static string ConsistirProduto(string x)
        {
            string retorno = "";
            if (!Persistencia.Cadastro.ProdutoDAL.Existe(x)) retorno = "Código do produto inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirProdutoNome(string x)
        {
            string retorno = "";
            // ConsistirAlfa is given 120 for the name, while the descriptive texts further down
            // use ConsistirAlfaBranco instead.
            if (Modelo._Util.Util.ConsistirAlfa(x, 120) != "") retorno = "Nome do produto inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirQuantidade(string x)
        {
            string retorno = "";
            // Shared by header and item quantities; it passes 8, 0 and 9999999 to ConsistirNum,
            // the same arguments the third-party and original quantity checks use, so the three
            // accept the same values.
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 9999999) != "") retorno = "Quantidade inválida.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirQuantidadeTerceiros(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 9999999) != "") retorno = "Quantidade de terceiros inválida.  " + x + Environment.NewLine;
            return retorno;
        }
        /// <summary>
        /// Compares two quantities only when both pass the numeric check. If either fails, this
        /// returns empty, because the single-field checks report that error.
        /// </summary>
        public static string ConsistirQuantidadeTerceiros(string q, string qt)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(q, 8, 0, 9999999).Equals(""))
            {
                if (Modelo._Util.Util.ConsistirNum(qt, 8, 0, 9999999).Equals(""))
                {
                    // QuantidadeTerc equal to Quantidade is accepted, and gives the item a value
                    // of zero. Example: 5 and 5 pass, 6 and 5 fail.
                    if (decimal.Parse(qt) > decimal.Parse(q))
                    {
                        retorno = "Quantidade de terceiros " + qt + " maior que a quantidade necessária.  " + q + Environment.NewLine;
                    }
                }
            }
            return retorno;
        }
        public static string ConsistirQuantidadeOriginal(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 9999999) != "") retorno = "Quantidade original inválida.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirCliente(string x)
        {
            string retorno = "";
            // Customer and broker codes are both checked through CliforDAL.Existe, so a broker
            // code passes only if it exists in the same register as customers.
            if (!Persistencia.Cadastro.CliforDAL.Existe(x)) retorno = "Código do cliente inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirCCusto(string x)
        {
            string retorno = "";
            if (!Persistencia.Cadastro.CCustoDAL.Existe(x)) retorno = "Código do centro de custo inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirVendedor(string x)
        {
            string retorno = "";
            // VendedorDAL.Existe receives the code untrimmed; only the echoed text in the message
            // is trimmed.
            if (!Persistencia.Cadastro.VendedorDAL.Existe(x)) retorno = "Código do vendedor inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirCorretor(string x)
        {
            string retorno = "";
            // An empty broker code is accepted, meaning no broker.
            if (!x.Equals(""))
            {
                // A code made only of blanks is not equal to the empty string, so it goes to the
                // lookup instead of being accepted as no broker.
                if (!Persistencia.Cadastro.CliforDAL.Existe(x)) retorno = "Código do corretor inválido.  " + x.Trim() + Environment.NewLine;
            }
            return retorno;
        }
        public static string ConsistirNumOS(string x)
        {
            string Erros = "";
            // The empty-string branch never triggers from Consistir, which passes
            // OS.Id.ToString(); from there the numeric check always runs, and int.Parse is reached
            // only after ConsistirNum returned empty.
            if (!x.Equals(""))
            {
                if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999) != "")
                {
                    Erros = "Número de OS inválida. " + x + Environment.NewLine;
                }
                else
                {
                    // Zero means no work order and skips the lookup.
                    if (int.Parse(x) != 0)
                    {
                        if (!Persistencia.Producao.PcpOSDAL.Existe(int.Parse(x)))
                        {
                            Erros = "OS inválida. " + x + Environment.NewLine;
                        }
                    }
                }
            }
            return Erros;
        }
        public static string ConsistirSeqNota(string x)
        {
            string retorno = "";
            if (!x.Equals(""))
            {
                // This two-argument ConsistirNum overload receives only the text and 0, while the
                // work-order check above also passes a lower and an upper value.
                if (Modelo._Util.Util.ConsistirNum(x, 0) != "")
                {
                    retorno = "Nota (Seq) inválida - Não númérica.  " + x.Trim() + Environment.NewLine;
                }
                else
                {
                    // Zero means no note and skips the lookup.
                    if (int.Parse(x) != 0)
                    {
                        if (!Persistencia.Cadastro.MVDAL.Existe(int.Parse(x))) retorno += "Nota (Seq) inválida.  " + x.Trim() + Environment.NewLine;
                    }
                }
            }
            return retorno;
        }
        public static string ConsistirSeqPedido(string x)
        {
            string retorno = "";
                // There is no empty-string guard here, unlike the work-order and note checks; the
                // input comes from int.ToString and is never empty.
                if (Modelo._Util.Util.ConsistirNum(x, 0) != "")
                {
                    retorno = "Número do pedido inválido.  " + x + Environment.NewLine;
                }
                else
                {
                    // Zero means no order yet, which is the state before approval.
                    if (int.Parse(x) != 0)
                    {
                        if (!Persistencia.Cadastro.PedidoDAL.Existe(int.Parse(x))) retorno = "Pedido inválido.  " + x.ToString() + Environment.NewLine;
                    }
                }
            return retorno;
        }
        public static string ConsistirSeqRequisicao(string x)
        {
            string retorno = "";
                if (Modelo._Util.Util.ConsistirNum(x, 0) != "")
                {
                    retorno = "Id da requisição inválida.  " + x + Environment.NewLine;
                }
                else
                {
                    // The requisition id is checked against the same order table as the customer
                    // order.
                    if (int.Parse(x) != 0)
                    {
                        if (!Persistencia.Cadastro.PedidoDAL.Existe(int.Parse(x))) retorno = "requisição inválida.  " + x.ToString() + Environment.NewLine;
                    }
                }
            return retorno;
        }
        public static string ConsistirDescricao(string x)
        {
            string retorno = "";
            // The description, reason, diagnosis, action and series checks all pass 4800 to
            // ConsistirAlfaBranco and differ only in their message text.
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 4800) != "") retorno = "Descrição inválida.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirTextoMotivo(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 4800) != "") retorno = "Texto motivo inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirTextoDiagnostico(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 4800) != "") retorno = "Texto diagnóstico inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirTextoAcao(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 4800) != "") retorno = "Texto ação inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirSeries(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 4800) != "") retorno = "Lista de séries inválida.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirDataOrcamento(string x)
        {
            string retorno = "";
            // The date arrives as DateTime.ToString in the current culture; 3650 and 1 are passed
            // on to ConsistirData, while the validity check passes 3650 twice.
            if (Modelo._Util.Util.ConsistirData(x, 3650, 1) != "") retorno = "Data do orçamento inválida.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirDataValidade(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirData(x, 3650, 3650) != "") retorno = "Data validade inválida.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirVrUnitario(string x)
        {
            string retorno = "";
            // Used for header and item unit prices with 8, 0.01m and 99999999; the quantity checks
            // pass 0 where this one passes 0.01m, so a price of 0 can fail where a quantity of 0
            // passes.
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0.01m, 99999999) != "") retorno = "Valor unitário inválido.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirAcrescimo(string x)
        {
            string retorno = "";
            // Acrescimo, Desconto and Valor all pass 4, 0 and 99999999; the two percentage checks
            // differ from them only in the last argument, 9999 for the surcharge and 100 for the
            // discount.
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 99999999) != "") retorno = "Valor de acréscimo inválido.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirAcrescimoPerc(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 9999) != "") retorno = "Acréscimo percentual inválido.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirDesconto(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 99999999) != "") retorno = "Valor de desconto inválido.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirDescontoPerc(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 100) != "") retorno = "Desconto percentual inválido.  " + x + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirValor(string x)
        {
            string retorno = "";
            // This text overload is the one Consistir calls; it checks only the form of Valor, not
            // whether it agrees with the quantities, surcharge and discount.
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 99999999) != "") retorno = "Valor do orçamento inválido.  " + x + Environment.NewLine;
            return retorno;
        }
        /// <summary>
        /// Checks that Valor matches the computed adjustments. Example: 2 * 50 = 100 gross; +5 and
        /// +10% (10) add 15; -3 and -5% (5) subtract 8; the only accepted Valor is 107. The match
        /// must be exact, with no rounding.
        /// </summary>
        public static string ConsistirValor(decimal quantidade, decimal valorUnitario, decimal valor, decimal acrescimo, decimal acrescimoPerc, decimal desconto, decimal descontoPerc)
        {
            string retorno = "";
            // vlBruto is the single base for both percentages, so they do not compound: with gross
            // 200, +10% adds 20 and -10% removes 20, leaving 200 rather than 198.
            decimal vlBruto = quantidade * valorUnitario;
            decimal vlRevisado = vlBruto + acrescimo + (vlBruto * acrescimoPerc / 100) - desconto - (vlBruto * descontoPerc / 100);
            // The comparison is exact decimal equality, so a Valor of 106.99 against a computed
            // 107 fails; there is no tolerance for rounding.
            if (valor != vlRevisado) retorno = "Valor do orçamento inválido - incoerente com as variações.  " + valor.ToString() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirOrdem(string x)
        {
            string retorno = "";
            // Ordem is checked with 6 passed to ConsistirAlfaBranco; EditarItem later stores the
            // trimmed text.
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 6) != "") retorno = "Ordem inválida.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirCondicao(string x)
        {
            string retorno = "";
            // The condition code is checked through CPGDAL, the same class Ler uses to load
            // Condicao from its code.
            if (!Persistencia.Cadastro.CPGDAL.Existe(x)) retorno = "Condição inválida.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirModelo(string x)
        {
            string retorno = "";
            // The layout code must exist among the "ORCAMENTO" layouts.
            if (!ModelumLayoutDAL.Existe("ORCAMENTO", x)) retorno = "Layout inválido.  " + x.Trim() + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Returns every quote as Nome (its description) and Numero, with no filter, for filling a
        /// selection list.
        /// </summary>
        public static DataSet GetCombo()
        {
            // Pesquisar fills ds from the query text; there is no order by, so the rows come in
            // whatever order the server returns.
            DataSet ds = new DataSet();
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
                                                    " PcpOrcamentos.Descricao as Nome, " +
                                                    " PcpOrcamentos.Numero as Numero " +
                                                    " from PcpOrcamentos ",
                                                    ds, null);
            return ds;
        }

    }
}
