/*
 * Stores, validates and lists price rules in the RegrasPrecos table, and uses them to price the
 * items of notes and orders. Incluir and Alterar run Consistir, then Existe, then bind every
 * column through Parametrizar before they write the row and log it through LoggDAL. Ler and Existe
 * read single rules, and GetLista, GetCombo and Listar return lists of rules. The note and order
 * overloads of Integrar copy match keys from the document header and from each item's product into
 * a fresh RegraPreco, call the core overload, and copy its prices onto the item. The core overload
 * tries the customer's own price table for the ENT and SAI facts; otherwise it picks the valid
 * rule with the lowest Ordem whose lists contain each key or are '*', and derives the price from
 * the chosen base, correction, margin and range factors. Ler, Existe, LerTabelaPrecoPorCliente,
 * Incluir, Alterar, Excluir, the core Integrar and Listar each open their own connection from
 * RegraNegocio.Conexao.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System.Linq;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// Has only static methods and no fields, so calls share nothing except the RegraPreco, product
    /// and document objects that callers pass in, which several methods change in place.
    /// </summary>
    public class RegraPrecoDAL
    {

        /// <summary>
        /// Loads the rule with regra.Codigo into the same object. It returns an empty string when
        /// found and a message when not found, and it throws only on database or parse failures.
        /// </summary>
        public static string Ler(Modelo.Configuracao.RegraPreco regra)
        {
            // Holds the return value. It stays empty unless the read loop never runs, so an empty
            // string is the success signal callers must test for.
            string erro = "";
            string sql = "";
            // The using block closes the connection on every exit, including when the catch below
            // rethrows.
            using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // Open and CreateCommand come before the try, so a connection failure reaches the
                // caller as the provider's own exception, without the RegraPrecoDAL prefix the
                // catch adds.
                conn.Open();
                Microsoft.Data.SqlClient.SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    // The aliases in this select are the names the reader uses below. TabPrecos is
                    // coalesced so that the NULL Parametrizar stores for an empty table code reads
                    // back as an empty string instead of failing.
                    sql = " select top 1 " +
                         " Codigo, " +
                         " Ordem,  " +
                         " Nome, " +
                         " PrecoBase,  " +
                         " XCorrecao,  " +
                         " XMinimo,  " +
                         " XMinimoBloqueio,  " +
                         " XMaximo,  " +
                         " Decimais,  " +
                         " coalesce(TabPrecos, '') as TabPrecos,  " +
                         " Validade,  " +
                         " Markup, " +
                         "" +
                         " CabComissao, " +
                         " Comissao, " +
                         " CabCustoFixo, " +
                         " CustoFixo, " +
                         " CabIPI, " +
                         " IPI, " +
                         " CabICMS, " +
                         " ICMS, " +
                         " CabST, " +
                         " ST, " +
                         " CabMVA, " +
                         " MVA, " +
                         " CabPIS, " +
                         " PIS, " +
                         " CabCOFINS, " +
                         " COFINS, " +
                         " CabOutros, " +
                         " Outros, " +
                         " Margem, " +
                         "" +
                         " FatoLista, " +
                         " AgenteLista, " +
                         " TipoNotaLista, " +
                         " GrPrecoAgenteLista, " +
                         " NCMLista, " +
                         " UsuarioLista, " +
                         " DestinacaoLista, " +
                         " FilialLista, " +
                         " EstadoOrigemLista, " +
                         " EstadoDestinoLista, " +
                         " OperacaoLista, " +
                         " CategoriaLista, " +
                         " ProdutoLista, " +
                         " NaturezaLista, " +
                         " VendedorLista, " +
                         " TerritorioLista, " +
                         " GrupoPrecoLista, " +
                         " TipoProdutoLista, " +
                         " FornecedorProdutoLista, " +
                         " CodTributacaoLista, " +
                         " GrupoImpostosAgenteLista " +
                         "" +
                         " from RegrasPrecos " +
                       "where Codigo = @Codigo ";                  
                    command.CommandText = sql;
                    // The lookup uses regra.Codigo as it was passed in. That same field is
                    // overwritten with the stored, trimmed code only when a row comes back.
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", regra.Codigo));
                    bool achou = false;
                    using (var reader = command.ExecuteReader())
                    {
                        // top 1 on a key lookup yields zero or one row, so this loop runs at most
                        // once and fills regra in place rather than building a new object.
                        while (reader.Read())
                        {
                            achou = true;
                            // The stored code is trimmed before it replaces the one the caller
                            // passed in.
                            regra.Codigo = (reader["Codigo"].ToString()).Trim();
                            // Numbers and dates are parsed from text with the current culture.
                            // This needs the database's text form to match it.
                            regra.Ordem = Int32.Parse(reader["Ordem"].ToString());
                            regra.Nome = (reader["Nome"].ToString()).Trim();
                            // PrecoBase stays as the text code, such as PVD1 or TAB, that the core
                            // Integrar overload compares against when it picks the base price.
                            regra.PrecoBase = (reader["PrecoBase"].ToString()).Trim();
                            // A NULL numeric or date column becomes an empty string through
                            // ToString, and Parse then throws, so the whole read fails through the
                            // catch below instead of leaving a default value.
                            regra.XCorrecao = decimal.Parse((reader["XCorrecao"].ToString()).Trim());
                            regra.XMinimo = decimal.Parse((reader["XMinimo"].ToString()).Trim());
                            regra.XMinimoBloqueio = decimal.Parse((reader["XMinimoBloqueio"].ToString()).Trim());
                            regra.XMaximo = decimal.Parse((reader["XMaximo"].ToString()).Trim());
                            regra.Decimais = Int32.Parse((reader["Decimais"].ToString()).Trim());
                            // The TabPrecos column fills CodTabPreco. After the coalesce in the
                            // query it is an empty string when the rule has no table.
                            regra.CodTabPreco = (reader["TabPrecos"].ToString()).Trim();
                            regra.Validade = DateTime.Parse((reader["Validade"].ToString()).Trim());
                            regra.Markup = decimal.Parse(reader["Markup"].ToString());

                            // Match lists are copied as stored. Parametrizar saves blank lists as
                            // '*', so a rule saved through this class shows '*' here rather than
                            // an empty list.
                            regra.FatoLista = (reader["FatoLista"].ToString()).Trim();
                            regra.AgenteLista = (reader["AgenteLista"].ToString()).Trim();
                            regra.TipoNotaLista = (reader["TipoNotaLista"].ToString()).Trim();
                            // The column GrPrecoAgenteLista fills the property
                            // GrupoPrecoAgenteLista. The names differ, so renaming either side
                            // means changing this line and Parametrizar together.
                            regra.GrupoPrecoAgenteLista = (reader["GrPrecoAgenteLista"].ToString()).Trim();
                            regra.NCMLista = (reader["NCMLista"].ToString()).Trim();
                            regra.UsuarioLista = (reader["UsuarioLista"].ToString()).Trim();
                            regra.DestinacaoLista = (reader["DestinacaoLista"].ToString()).Trim();
                            regra.FilialLista = (reader["FilialLista"].ToString()).Trim();
                            regra.EstadoOrigemLista = (reader["EstadoOrigemLista"].ToString()).Trim();
                            regra.EstadoDestinoLista = (reader["EstadoDestinoLista"].ToString()).Trim();
                            regra.OperacaoLista = (reader["OperacaoLista"].ToString()).Trim();
                            regra.CategoriaLista = (reader["CategoriaLista"].ToString()).Trim();
                            regra.ProdutoLista = (reader["ProdutoLista"].ToString()).Trim();
                            regra.NaturezaLista = (reader["NaturezaLista"].ToString()).Trim();
                            regra.VendedorLista = (reader["VendedorLista"].ToString()).Trim();
                            regra.TerritorioLista = (reader["TerritorioLista"].ToString()).Trim();
                            regra.GrupoPrecoLista = (reader["GrupoPrecoLista"].ToString()).Trim();
                            regra.TipoProdutoLista = (reader["TipoProdutoLista"].ToString()).Trim();
                            // FornecedorProdutoLista fills FornecedorLista, and
                            // GrupoImpostosAgenteLista just below fills GrupoImpostoLista.
                            // Parametrizar maps them back the same way when writing.
                            regra.FornecedorLista = (reader["FornecedorProdutoLista"].ToString()).Trim();
                            regra.CodTributacaoLista = (reader["CodTributacaoLista"].ToString()).Trim();
                            regra.GrupoImpostoLista = (reader["GrupoImpostosAgenteLista"].ToString()).Trim();
                            // Margem is read after the lists but before the Multiplicador sum
                            // below, which needs it.
                            regra.Margem = decimal.Parse(reader["Margem"].ToString());

                            // Headers are copied without Trim, unlike the other text columns, so
                            // any trailing spaces stored with them are kept.
                            regra.CabComissao = reader["CabComissao"].ToString();
                            // Each percentage is read right after its header. All of them must be
                            // set before the Multiplicador sum runs.
                            regra.Comissao = decimal.Parse(reader["Comissao"].ToString());
                            regra.CabCustoFixo = reader["CabCustoFixo"].ToString();
                            regra.CustoFixo = decimal.Parse(reader["CustoFixo"].ToString());
                            regra.CabIPI = reader["CabIPI"].ToString();
                            regra.IPI = decimal.Parse(reader["IPI"].ToString());
                            regra.CabICMS = reader["CabICMS"].ToString();
                            regra.ICMS = decimal.Parse(reader["ICMS"].ToString());
                            regra.CabST = reader["CabST"].ToString();
                            regra.ST = decimal.Parse(reader["ST"].ToString());
                            regra.CabMVA = reader["CabMVA"].ToString();
                            regra.MVA = decimal.Parse(reader["MVA"].ToString());
                            regra.CabPIS = reader["CabPIS"].ToString();
                            regra.PIS = decimal.Parse(reader["PIS"].ToString());
                            regra.CabCOFINS = reader["CabCOFINS"].ToString();
                            regra.COFINS = decimal.Parse(reader["COFINS"].ToString());
                            regra.CabOutros = reader["CabOutros"].ToString();
                            regra.Outros = decimal.Parse(reader["Outros"].ToString());

                            // Multiplicador is the sum of Margem and all percentage components.
                            // Example: Margem 10, Comissao 5 and ICMS 18 with the rest at 0 give
                            // 33. Markup is not part of the sum.
                            regra.Multiplicador = regra.Margem +
                                                  regra.Comissao +
                                                  regra.CustoFixo +
                                                  regra.IPI +
                                                  regra.ICMS +
                                                  regra.ST +
                                                  regra.MVA +
                                                  regra.PIS +
                                                  regra.COFINS +
                                                  regra.Outros;
                        }
                    }
                    // A missing rule is reported through the return value, not an exception.
                    // Callers must check for an empty string.
                    if (!achou)
                    {
                        // Uses the code as the caller passed it, because regra.Codigo is replaced
                        // only when a row is read.
                        erro = "Não existe A regra de preço " + regra.Codigo;
                    }
                }
                catch (Exception ex)
                {

                    // Every failure inside the try, including a parse error on any column, becomes
                    // a plain Exception whose message is this prefix followed by the original
                    // message.
                    throw new Exception("RegraPrecoDAL - Falha na leitura de regra de preço. " + ex.Message);
                }
                // Returns the empty string when the rule was found or the not-found message when
                // it was not. Exceptions never reach this line.
                return erro;
            }
        }

        /// <summary>
        /// Returns true when at least one rule has this code.
        /// </summary>
        public static bool Existe(string x)
        {
            // Starts true and is cleared only when the count is exactly 0.
            bool m = true;
            using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                Microsoft.Data.SqlClient.SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    // count(*) over the code, so two rows with the same code still give true.
                    // Incluir relies on this check to keep codes from repeating.
                    command.CommandText = "select count(*) from RegrasPrecos where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", x));
                    // count(*) comes back from SQL Server as an int, so the cast to int holds.
                    var resultado = (int)command.ExecuteScalar();
                    if (resultado == 0)
                    {
                        m = false;
                    }
                }
                catch (Exception ex)
                {
                    // Failures after Open are wrapped with this prefix, and a line break separates
                    // it from the original message.
                    throw new Exception("RegraPrecoDAL - Falha em ver se existe de regra de preço. \n" + ex.Message);
                }
                return m;
            }
        }

        /// <summary>
        /// Returns a price table code. First it tries the customer's own table that is still valid,
        /// then the table of a valid rule matching the order. The returned "erro" holds that code,
        /// and an empty string means none was found.
        /// </summary>
        public static string LerTabelaPrecoPorCliente(ParametrosRegrasPreco parametrosRegra)
        {
            // Despite its name, erro carries the price table code that is returned, not an error
            // text.
            string erro = "";
            string sql = "";
            using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                // The command is disposed with its using block and serves both queries in turn.
                using (var command = conn.CreateCommand())
                {
                    command.Connection = conn;
                    try
                    {
                        // The first query looks for a link row for this customer. getdate()
                        // carries the current time of day, so a dataValidade set to today at
                        // midnight no longer passes.
                        sql += " select top 1 TabPrecos from TabPrecosClifor where cliFor = @Clifor and dataValidade >= getdate() ";
                        command.CommandText = sql;
                        // The customer is identified by AgenteCodigo, the same value later bound
                        // as @Agente in the rule query.
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Clifor", parametrosRegra.AgenteCodigo));
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A NULL TabPrecos yields an empty string, because DBNull's
                                // ToString returns an empty string.
                                erro = reader["TabPrecos"]?.ToString() ?? "";
                                // A blank TabPrecos does not end the search. The loop moves on,
                                // and the rule query runs next.
                                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro)) return erro;
                            }
                        }

                        // Unlike the item pricing query, this one checks validity against the
                        // order date and has no ORDER BY, so with several matching rules the one
                        // chosen by top 1 is not fixed.
                        sql = "" + $" select top 1 TabPrecos " +
                              $"  from RegrasPrecos " +
                              $" where validade >= @DataPedido " +
                               " and (@Agente         in (select value from string_split(agentelista, ','))         or (trim(agentelista) = '*')) " +
                              $" and (@Fato           in (select value from string_split(fatolista, ','))           or (trim(fatolista) = '*')) " +
                              $" and (@Filial         in (select value from string_split(FilialLista, ','))         or (RTRIM(FilialLista) = '*')) " +
                              $" and (@UFOrigem       in (select value from string_split(EstadoOrigemLista, ','))   or (RTRIM(EstadoOrigemLista) = '*'))     " +
                              $" and (@UFDestino      in (select value from string_split(EstadoDestinoLista, ','))  or (RTRIM(EstadoDestinoLista) = '*')) " +
                              $" and (@Territorio     in (select value from string_split(TerritorioLista, ','))     or (RTRIM(TerritorioLista) = '*')) " +
                              $" and (@Operacao       in (select value from string_split(OperacaoLista, ','))       or (RTRIM(OperacaoLista) = '*')) " +
                              $" and (@Natureza       in (select value from string_split(NaturezaLista, ','))       or (RTRIM(NaturezaLista) = '*')) " +
                              $" and (@Vendedor       in (select value from string_split(VendedorLista, ','))       or (RTRIM(VendedorLista) = '*')) " +
                              $" and (@TipoProduto    in (select value from string_split(TipoProdutoLista, ','))    or (RTRIM(TipoProdutoLista) = '*')) " +
                              $" and (@GrupoImpostoAgente in (select value from string_split(GrupoImpostosAgenteLista, ','))    or (RTRIM(GrupoImpostosAgenteLista) = '*')) " +
                              $" and (@GrupoPrecoAgente   in (select value from string_split(GrPrecoAgenteLista, ','))    or (RTRIM(GrPrecoAgenteLista) = '*')) ";

                        // The same command is reused, so Clear first drops @Clifor before the
                        // thirteen rule parameters are added.
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        // Validity is checked against the order date rather than today, so a rule
                        // that was valid on the order date still matches even when its validade is
                        // already past.
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@DataPedido", parametrosRegra.DataPedido));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Agente", parametrosRegra.AgenteCodigo));
                        // The destination state comes from the agent and the origin state from the
                        // branch, the same split the note and order pricing paths use.
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@UFDestino", parametrosRegra.AgenteEstado));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Territorio", parametrosRegra.AgenteCodigoTerritorio));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Vendedor", parametrosRegra.AgenteVendedor));

                        // Only header-level lists are filtered. The product, product price group,
                        // NCM, category, user, note type, destination, supplier and tax code lists
                        // play no part in this lookup.
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoImpostoAgente", parametrosRegra.AgenteCodGrupoImposto));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoPrecoAgente", parametrosRegra.AgenteCodigoGrupoPreco));

                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Fato", parametrosRegra.Fato));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", parametrosRegra.FilialCodigo));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@UFOrigem", parametrosRegra.FilialEstado));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Operacao", parametrosRegra.OperacaoCodigo));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Natureza", parametrosRegra.NaturezaCodigo));
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoProduto", parametrosRegra.TipoProdutoCodigo));
                        // Reads at most one row because of top 1.
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Same blank handling as the customer query: a blank code is
                                // passed over and, if nothing better turns up, is returned as is.
                                erro = reader["TabPrecos"]?.ToString() ?? "";
                                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro)) return erro;
                            }
                        }
                        // Reached when neither query produced a non-blank code. erro then holds
                        // the last value read, or the empty string it started with.
                        return erro;
                    }
                    catch (Exception ex)
                    {
                        // Wraps failures after Open with the same prefix Ler uses, so callers see
                        // the same text for both methods.
                        throw new Exception("RegraPrecoDAL - Falha na leitura de regra de preço. " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: validation first, then the duplicate check, then the insert, then the log
        /// entry. Any failure throws, so a successful call returns an empty string.
        /// </summary>
        public static string Incluir(Modelo.Configuracao.RegraPreco regra)
        {
            // Consistir runs every field check first. For a non-empty table code it also checks
            // the price table catalog through TabelaPrecoDAL, so validation already depends on the
            // database.
            string msg = Consistir(regra);
            if (!msg.Equals(""))
            {
                // All messages are reported together, one per line, before anything is written.
                throw new Exception("RegraPrecoDAL - Erros detectados \n" + msg);
            }

            // The existence check and the insert use separate connections, so two inserts of the
            // same code at once can both pass this check.
            if (Existe(regra.Codigo))
            {
                // An existing code is an error here and never turns into an update. Alterar is the
                // path for changing a rule.
                throw new Exception("RegraPrecoDAL - Já existe a regra.");
            }
            // This is a new connection, separate from the ones Consistir and Existe used.
            using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    // Opened before the try, so connection errors are not wrapped in the inclusion
                    // message.
                    conn.Open();
                    try
                    {
                        string sql = "";
                                           // The column list and the values list must keep the
                                           // same order and count. Every @ name used here must be
                                           // one Parametrizar adds, or the insert fails.
                                           sql += " insert into RegrasPrecos ( ";
                                        sql += " Codigo, ";
                                        sql += " Ordem,  ";
                                        sql += " Nome, ";
                                        sql += " PrecoBase,  ";
                                        sql += " XCorrecao,  ";
                                        sql += " XMinimo,  ";
                                        sql += " XMinimoBloqueio,  ";
                                        sql += " XMaximo,  ";
                                        sql += " Decimais,  ";
                                        sql += " TabPrecos,  ";
                                        sql += " Validade,  ";
                                        sql += " Markup, ";
                                        sql += " CabComissao, ";
                                        sql += " Comissao, ";
                                        sql += " CabCustoFixo, ";
                                        sql += " CustoFixo, ";
                                        sql += " CabIPI, ";
                                        sql += " IPI, ";
                                        sql += " CabICMS, ";
                                        sql += " ICMS, ";
                                        sql += " CabST, ";
                                        sql += " ST, ";
                                        sql += " CabMVA, ";
                                        sql += " MVA, ";
                                        sql += " CabPIS, ";
                                        sql += " PIS, ";
                                        sql += " CabCOFINS, ";
                                        sql += " COFINS, ";
                                        sql += " CabOutros, ";
                                        sql += " Outros, ";
                                        sql += " Margem, ";
                                        sql += " FatoLista, ";
                                        sql += " AgenteLista, ";
                                        sql += " TipoNotaLista, ";
                                        sql += " GrPrecoAgenteLista, ";
                                        sql += " NCMLista, ";
                                        sql += " UsuarioLista, ";
                                        sql += " DestinacaoLista, ";
                                        sql += " FilialLista, ";
                                        sql += " EstadoOrigemLista, ";
                                        sql += " EstadoDestinoLista, ";
                                        sql += " OperacaoLista, ";
                                        sql += " CategoriaLista, ";
                                        sql += " ProdutoLista, ";
                                        sql += " NaturezaLista, ";
                                        sql += " VendedorLista, ";
                                        sql += " TerritorioLista, ";
                                        sql += " GrupoPrecoLista, ";
                                        sql += " TipoProdutoLista, ";
                                        sql += " FornecedorProdutoLista, ";
                                        sql += " CodTributacaoLista, ";
                                        sql += " GrupoImpostosAgenteLista ";
                                        sql += " ) values ( ";
                                        sql += " @Codigo, ";
                                        sql += " @Ordem, ";
                                        sql += " @Nome, ";
                                        sql += " @PrecoBase, ";
                                        sql += " @XCorrecao, ";
                                        sql += " @XMinimo, ";
                                        sql += " @XMinimoBloqueio, ";
                                        sql += " @XMaximo, ";
                                        sql += " @Decimais, ";
                                        sql += " @TabPrecos, ";
                                        sql += " @Validade, ";
                                        sql += " @Markup, ";
                                        sql += " @CabComissao, ";
                                        sql += " @Comissao, ";
                                        sql += " @CabCustoFixo, ";
                                        sql += " @CustoFixo, ";
                                        sql += " @CabIPI, ";
                                        sql += " @IPI, ";
                                        sql += " @CabICMS, ";
                                        sql += " @ICMS, ";
                                        sql += " @CabST, ";
                                        sql += " @ST, ";
                                        sql += " @CabMVA, ";
                                        sql += " @MVA, ";
                                        sql += " @CabPIS, ";
                                        sql += " @PIS, ";
                                        sql += " @CabCOFINS, ";
                                        sql += " @COFINS, ";
                                        sql += " @CabOutros, ";
                                        sql += " @Outros, ";
                                        sql += " @Margem, ";
                                        sql += " @FatoLista, ";
                                        sql += " @AgenteLista, ";
                                        sql += " @TipoNotaLista, ";
                                        sql += " @GrPrecoAgenteLista, ";
                                        sql += " @NCMLista, ";
                                        sql += " @UsuarioLista, ";
                                        sql += " @DestinacaoLista, ";
                                        sql += " @FilialLista, ";
                                        sql += " @EstadoOrigemLista, ";
                                        sql += " @EstadoDestinoLista, ";
                                        sql += " @OperacaoLista, ";
                                        sql += " @CategoriaLista, ";
                                        sql += " @ProdutoLista, ";
                                        sql += " @NaturezaLista, ";
                                        sql += " @VendedorLista, ";
                                        sql += " @TerritorioLista, ";
                                        sql += " @GrupoPrecoLista, ";
                                        sql += " @TipoProdutoLista, ";
                                        sql += " @FornecedorProdutoLista, ";
                                        sql += " @CodTributacaoLista, ";
                                        sql += " @GrupoImpostosAgenteLista ";
                                        sql += " ) ";
                        command.CommandText = sql;
                        // Parametrizar replaces blank match lists on regra with '*' before
                        // binding, so once this returns the caller's object matches what is
                        // stored.
                        Parametrizar(command, regra);
                        // The log entry is written only after ExecuteNonQuery returns. An
                        // exception from either step ends up in the catch below.
                        command.ExecuteNonQuery();

                        // Logs under the name RegraPreco with the rule code as the key and INCL as
                        // the action. Alterar and Excluir use ALTE and EXCL.
                        LoggDAL.Incluir("RegraPreco", regra.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        // Wraps insert and log failures, including any error the database reports
                        // for the insert, with the inclusion prefix.
                        throw new Exception("RegraPrecoDAL - Falha na inclusão de regra de preço. " + ex.Message);
                    }
                    // msg is always empty here, because a non-empty result from Consistir threw
                    // before this point.
                    return msg;
                }
            }
        }

        /// <summary>
        /// Same order as Incluir, but the rule must already exist. Codigo is the key and is never
        /// changed.
        /// </summary>
        public static string Alterar(Modelo.Configuracao.RegraPreco regra)
        {
            // Runs the same checks as Incluir, so an update cannot store a rule that Incluir would
            // reject.
            string msg = Consistir(regra);
            if (!msg.Equals(""))
            {
                throw new Exception("RegraPrecoDAL - Erros detectados \n" + msg);
            }

            // The reverse of Incluir's check: a missing code throws instead of inserting a new
            // row.
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraPrecoDAL - Não existe a regra.");
            }
            using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string sql = "";
                        // Codigo appears only in the where clause, and every other stored column
                        // is overwritten. The caller must therefore pass a fully loaded regra,
                        // such as one filled by Ler.
                        sql += " update RegrasPrecos set ";
                        sql += " Ordem = @Ordem, ";
                        sql += " Nome = @Nome, ";
                        sql += " PrecoBase = @PrecoBase, ";
                        sql += " XCorrecao = @XCorrecao, ";
                        sql += " XMinimo = @XMinimo, ";
                        sql += " XMinimoBloqueio = @XMinimoBloqueio, ";
                        sql += " XMaximo = @XMaximo, ";
                        sql += " Decimais = @Decimais, ";

                        sql += " TabPrecos = @TabPrecos, ";

                        sql += " Validade = @Validade, ";
                        sql += " Markup = @Markup, ";
                        sql += " Comissao = @Comissao, ";
                        sql += " CabComissao = @CabComissao, ";
                        sql += " CustoFixo = @CustoFixo, ";
                        sql += " CabCustoFixo = @CabCustoFixo, ";
                        sql += " IPI = @IPI, ";
                        sql += " CabIPI = @CabIPI, ";
                        sql += " ICMS = @ICMS, ";
                        sql += " CabICMS = @CabICMS, ";
                        sql += " ST = @ST, ";
                        sql += " CabST = @CabST, ";
                        sql += " MVA = @MVA, ";
                        sql += " CabMVA = @CabMVA, ";
                        sql += " PIS = @PIS, ";
                        sql += " CabPIS = @CabPIS, ";
                        sql += " COFINS = @COFINS, ";
                        sql += " CabCOFINS = @CabCOFINS, ";
                        sql += " Outros = @Outros, ";
                        sql += " CabOutros = @CabOutros, ";
                        sql += " Margem = @Margem, ";

                        sql += " FatoLista = @FatoLista, ";
                        sql += " AgenteLista = @AgenteLista, ";
                        sql += " TipoNotaLista = @TipoNotaLista, ";
                        sql += " GrPrecoAgenteLista = @GrPrecoAgenteLista, ";
                        sql += " NCMLista = @NCMLista, ";
                        sql += " UsuarioLista = @UsuarioLista, ";
                        sql += " DestinacaoLista = @DestinacaoLista, ";
                        sql += " FilialLista = @FilialLista, ";
                        sql += " EstadoOrigemLista = @EstadoOrigemLista, ";
                        sql += " EstadoDestinoLista = @EstadoDestinoLista, ";
                        sql += " OperacaoLista = @OperacaoLista, ";
                        sql += " CategoriaLista = @CategoriaLista, ";
                        sql += " ProdutoLista = @ProdutoLista, ";
                        sql += " NaturezaLista = @NaturezaLista, ";
                        sql += " VendedorLista = @VendedorLista, ";
                        sql += " TerritorioLista = @TerritorioLista, ";
                        sql += " GrupoPrecoLista = @GrupoPrecoLista, ";
                        sql += " TipoProdutoLista = @TipoProdutoLista, ";
                        sql += " FornecedorProdutoLista = @FornecedorProdutoLista, ";
                        sql += " CodTributacaoLista = @CodTributacaoLista, ";
                        sql += " GrupoImpostosAgenteLista = @GrupoImpostosAgenteLista ";
                        sql += " where Codigo = @Codigo ";
                        command.CommandText = sql;
                        command.Connection = conn;
                        // Parameters bind by name, so their order in Parametrizar need not follow
                        // this SET list. Parametrizar also supplies @Codigo for the where clause.
                        Parametrizar(command, regra);
                        command.ExecuteNonQuery();

                        // Logged as ALTE under the same name and key as inclusions, after the
                        // update returns.
                        LoggDAL.Incluir("RegraPreco", regra.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        // Wraps update and log failures with the alteration prefix.
                        throw new Exception("RegraPrecoDAL - Falha na alteração de regra de preço. " + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Only the code is used. The log entry is written after the delete succeeds.
        /// </summary>
        public static string Excluir(Modelo.Configuracao.RegraPreco regra)
        {
            // Never changes, so a successful delete returns the empty string.
            string msg = "";
            // No field checks run here. Only the code has to exist, so a regra with only Codigo
            // set is enough.
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraPrecoDAL - Não existe a regra.");
            }
            using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        // The parameter name differs from the @Codigo used elsewhere, but it is
                        // the only one bound on this command.
                        command.CommandText = " delete from RegrasPrecos where Codigo = @Codigo1 ";
                        command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo1", regra.Codigo));
                        // Rows are matched on Codigo alone, so every row with that code is
                        // removed.
                        command.ExecuteNonQuery();

                        // Logged as EXCL after the delete returns.
                        LoggDAL.Incluir("RegraPreco", regra.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("RegraPrecoDAL - Falha na exclusão de regra de preço. " + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Runs every check and joins their messages, one per line. An empty result means the rule
        /// is valid. Callers test it with Equals("").
        /// </summary>
        public static string Consistir(Modelo.Configuracao.RegraPreco regra)
        {
            // Messages build up in call order. Every check runs even after one fails, so the
            // caller sees all problems at once.
            string msg = "";
            try
            {
                // ConsistirCodigo and ConsistirTabelaPrecos call Trim or Equals on the text, so a
                // null string property throws here and is wrapped by the catch below instead of
                // producing a message.
                msg += ConsistirCodigo(regra.Codigo);
                msg += ConsistirNome(regra.Nome);
                // Numeric and date fields are turned into text with the current culture before the
                // Util checks see them.
                msg += ConsistirOrdem(regra.Ordem.ToString());
                msg += ConsistirPrecoBase(regra.PrecoBase);
                msg += ConsistirCorrecao(regra.XCorrecao.ToString());
                msg += ConsistirMinimo(regra.XMinimo.ToString());
                // When the blocking factor itself is malformed, this call and the two-argument
                // overload below each add the same line.
                msg += ConsistirBloqueio(regra.XMinimoBloqueio.ToString());
                // Checks that the blocking factor is not below the minimum factor.
                msg += ConsistirBloqueio(regra.XMinimoBloqueio.ToString(), regra.XMinimo.ToString());
                msg += ConsistirMaximo(regra.XMaximo.ToString());
                msg += ConsistirDecimais(regra.Decimais.ToString());
                // Confirms that a given table code exists. The pair check below decides whether a
                // code is needed at all.
                msg += ConsistirTabelaPrecos(regra.CodTabPreco);
                // Checks that a table is given only when PrecoBase is TAB, and that it is given
                // then.
                msg += ConsistirTabelaPrecos(regra.PrecoBase, regra.CodTabPreco);
                // DateTime.ToString gives both date and time text, so ConsistirData receives both.
                msg += ConsistirValidade(regra.Validade.ToString());
                // Markup and Margem share the percentage check with the tax and cost fields.
                msg += ConsistirPercentual(regra.Markup.ToString());

                msg += ConsistirPercentual(regra.Margem.ToString());
                // Each header is checked just before its percentage, in the same pairs that Ler
                // reads.
                msg += ConsistirCabecalho(regra.CabComissao);
                msg += ConsistirPercentual(regra.Comissao.ToString());
                msg += ConsistirCabecalho(regra.CabCustoFixo);
                msg += ConsistirPercentual(regra.CustoFixo.ToString());
                msg += ConsistirCabecalho(regra.CabIPI);
                msg += ConsistirPercentual(regra.IPI.ToString());
                msg += ConsistirCabecalho(regra.CabICMS);
                msg += ConsistirPercentual(regra.ICMS.ToString());
                msg += ConsistirCabecalho(regra.CabST);
                msg += ConsistirPercentual(regra.ST.ToString());
                msg += ConsistirCabecalho(regra.CabMVA);
                msg += ConsistirPercentual(regra.MVA.ToString());
                msg += ConsistirCabecalho(regra.CabPIS);
                msg += ConsistirPercentual(regra.PIS.ToString());
                msg += ConsistirCabecalho(regra.CabCOFINS);
                msg += ConsistirPercentual(regra.COFINS.ToString());
                msg += ConsistirCabecalho(regra.CabOutros);
                msg += ConsistirPercentual(regra.Outros.ToString());
            }
            catch (Exception ex)
            {
                // Only exceptions end up here. Validation failures come back as text and are not
                // thrown.
                throw new Exception("RegraPrecoDAL - Falha na consistência de regra de preço. " + ex.Message);
            }
            return msg;
        }

        /// <summary>
        /// The code must be 1 to 16 uppercase letters or digits after trimming. Lowercase letters
        /// are rejected.
        /// </summary>
        public static string ConsistirCodigo(string x)
        {
            string msg = "";
            // The pattern is anchored at both ends and allows only the digits 0 to 9 and the
            // letters A to Z. Example: "AB12" and " AB12 " pass, "ab12" and "A-1" fail, and a
            // 17-character code fails the length limit.
            if (!Regex.IsMatch(x.Trim(), "(^[0-9A-Z]{1,16}$)"))
            {
                // The message shows the code as it was passed, untrimmed.
                msg = "Código inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Fails whenever Util.ConsistirAlfa returns anything but an empty string. That call is
        /// given the name and 45, and the message shows the trimmed name.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 45).Equals("")) msg = "Nome inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Ordem decides which of several matching rules wins in the pricing query, lowest first.
        /// It is checked with Util.ConsistirNum and the values 0, 0 and 999999.
        /// </summary>
        public static string ConsistirOrdem(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 0, 0, 999999).Equals("")) msg = "Ordem inválida. " + x + Environment.NewLine;
            return msg;
        }

        public static string ConsistirPrecoBase(string x)
        {
            string msg = "";
            // Allowed codes come from RegraPreco.Precoss. The core Integrar overload acts on PVD1
            // to PVD4, CST, CMD, CVD, PENT and TAB.
            if (!Util.ConsistirFaixa(x, RegraPreco.Precoss).Equals("")) msg = "Preço base inválido.  " + x + Environment.NewLine;
            return msg;
        }
         
        /// <summary>
        /// The correction, minimum, blocking and maximum factors all use the same Util.ConsistirNum
        /// call with 8, 0 and 999, and differ only in their message.
        /// </summary>
        public static string ConsistirCorrecao(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 8, 0, 999).Equals("")) msg = "Fator de correção inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// A minimum factor below 0.001 later removes the item's lower price limit altogether.
        /// </summary>
        public static string ConsistirMinimo(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 8, 0, 999).Equals("")) msg = "Fator de mínimo de faixa inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Single-value form. Consistir also calls the two-value overload to compare it with the
        /// minimum.
        /// </summary>
        public static string ConsistirBloqueio(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 8, 0, 999).Equals("")) msg = "Fator de bloqueio de preço inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Checks both factors first, so the parse below cannot fail. Example: minimum 0.90 with
        /// blocking 0.85 is rejected, while 0.95 passes.
        /// </summary>
        public static string ConsistirBloqueio(string bloqueio, string minimo)
        {
            // Returns at the first failing step, so at most one line comes back.
            string msg = "";
            if (!Util.ConsistirNum(bloqueio, 8, 0, 999).Equals(""))
            {
                return "Fator de bloqueio de preço inválido. " + bloqueio + Environment.NewLine;
            }
            else if (!Util.ConsistirNum(minimo, 8, 0, 999).Equals(""))
            {
                return "Fator de bloqueio de preço inválido. " + minimo + Environment.NewLine;
            }
            else if (decimal.Parse(bloqueio) < decimal.Parse(minimo))
            {
                return "Fator de desconto com bloqueio deve ser maior ou igual ao fator de desconto - inválido. " + Environment.NewLine;
            }
            else
            {
                return msg;
            }
        }

        /// <summary>
        /// A maximum factor above 998, such as the 999 default, later removes the item's upper
        /// price limit.
        /// </summary>
        public static string ConsistirMaximo(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 8, 0, 999).Equals("")) msg = "Fator de máximo de faixa inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Allows 0 to 8 decimals. Pricing still raises anything below 2 up to 2.
        /// </summary>
        public static string ConsistirDecimais(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 0, 0, 8).Equals("")) msg = "Número de casas decimais inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// An empty code passes, and the two-argument overload decides whether a table is required.
        /// </summary>
        public static string ConsistirTabelaPrecos(string x)
        {
            // x.Equals throws on null, so CodTabPreco must be set, even if only to an empty
            // string. A code made only of spaces is not empty and is looked up as given.
            string msg = "";
            if (!x.Equals(""))
            {
                // The code must be known to TabelaPrecoDAL.Existe, so this check depends on the
                // database.
                if (!Persistencia.Cadastro.TabelaPrecoDAL.Existe(x)) msg = "Tabela de preço inválida.  " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Example: PVD1 with table T1 is rejected as unneeded. TAB with no table is rejected as
        /// missing.
        /// </summary>
        public static string ConsistirTabelaPrecos(string precoBase, string tabela)
        {
            string msg = "";
            // The comparison is exact and case-sensitive, so "tab" counts as a base that is not a
            // table.
            if (!precoBase.Equals("TAB"))
            {
                if (!tabela.Equals("")) msg = "Tabela de preço desnecessária.  " + tabela + Environment.NewLine;
            }
            // At most one of the two branches can add a message, because their conditions are
            // opposites.
            if (precoBase.Equals("TAB"))
            {
                if (tabela.Equals("")) msg = "Tabela de preço deve ser informada.  " + tabela + Environment.NewLine;
            }
            return msg;
        }

        public static string ConsistirValidade(string x)
        {
            string msg = "";
            // The message shows the trimmed text that was checked.
            if (!Util.ConsistirData(x).Equals("")) msg = "Data de Validade inválida. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Headers go through Util.ConsistirAlfa with 20, where the rule name uses 45.
        /// </summary>
        public static string ConsistirCabecalho(string x)
        {
            string msg = "";
            if (!Util.ConsistirAlfa(x, 20).Equals("")) msg = "Cabeçalho inválido. " + x.Trim() + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Every percentage must lie between 0 and 100. Margem 100 passes here and is then skipped
        /// by the pricing margin step.
        /// </summary>
        public static string ConsistirPercentual(string x)
        {
            string msg = "";
            // Uses Util.ConsistirNum with 4, 0 and 100. The message names a correction percentage
            // whichever field is being checked.
            if (!Util.ConsistirNum(x, 4, 0, 100).Equals("")) msg = "Percentual de correção inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Follows the same pattern as the other checks, with Util.ConsistirNum given 4, 0 and
        /// 999999999.
        /// </summary>
        public static string ConsistirQuantidade(string x)
        {
            string msg = "";
            if (!Util.ConsistirNum(x, 4, 0, 999999999).Equals("")) msg = "Quantidade inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Clears the command first, so it can be reused. It adds every parameter used by both the
        /// insert and the update, Margem included.
        /// </summary>
        public static void Parametrizar(Microsoft.Data.SqlClient.SqlCommand command, RegraPreco regra)
        {
            // Clearing first lets the caller pass a command that already carries parameters. Each
            // name below is then added exactly once.
            command.Parameters.Clear();
            // @Codigo is the inserted value for Incluir and the where key for Alterar.
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Codigo", regra.Codigo));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Ordem", regra.Ordem));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Nome", regra.Nome));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PrecoBase", regra.PrecoBase));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@XCorrecao", regra.XCorrecao));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@XMinimo", regra.XMinimo));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@XMinimoBloqueio", regra.XMinimoBloqueio)); 
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@XMaximo", regra.XMaximo));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Decimais", regra.Decimais));
            // Validade is bound as a DateTime, so it goes in without the culture-dependent text
            // conversion that Ler applies on the way out.
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Validade", regra.Validade));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Markup", regra.Markup));

            // Blank match lists are stored as '*', because the matching queries treat '*' as "any"
            // and an empty list would match nothing. This changes the passed regra as well as the
            // parameters.
            if (regra.FatoLista.Trim().Equals(""))
            {
                // Because of the Trim, a list made only of spaces also becomes '*'. A null list
                // throws at the Trim call.
                regra.FatoLista = "*";
            }
            if (regra.AgenteLista.Trim().Equals(""))
            {
                regra.AgenteLista = "*";
            }
            if (regra.TipoNotaLista.Trim().Equals(""))
            {
                regra.TipoNotaLista = "*";
            }
            if (regra.GrupoPrecoAgenteLista.Trim().Equals(""))
            {
                regra.GrupoPrecoAgenteLista = "*";
            }
            if (regra.NCMLista.Trim().Equals(""))
            {
                regra.NCMLista = "*";
            }
            if (regra.UsuarioLista.Trim().Equals(""))
            {
                regra.UsuarioLista = "*";
            }
            if (regra.DestinacaoLista.Trim().Equals(""))
            {
                regra.DestinacaoLista = "*";
            }
            if (regra.FilialLista.Trim().Equals(""))
            {
                regra.FilialLista = "*";
            }
            if (regra.EstadoDestinoLista.Trim().Equals(""))
            {
                regra.EstadoDestinoLista = "*";
            }
            if (regra.EstadoOrigemLista.Trim().Equals(""))
            {
                regra.EstadoOrigemLista = "*";
            }
            if (regra.OperacaoLista.Trim().Equals(""))
            {
                regra.OperacaoLista = "*";
            }
            if (regra.CategoriaLista.Trim().Equals(""))
            {
                regra.CategoriaLista = "*";
            }
            if (regra.ProdutoLista.Trim().Equals(""))
            {
                regra.ProdutoLista = "*";
            }
            if (regra.NaturezaLista.Trim().Equals(""))
            {
                regra.NaturezaLista = "*";
            }
            if (regra.VendedorLista.Trim().Equals(""))
            {
                regra.VendedorLista = "*";
            }
            if (regra.TerritorioLista.Trim().Equals(""))
            {
                regra.TerritorioLista = "*";
            }
            if (regra.GrupoPrecoLista.Trim().Equals(""))
            {
                regra.GrupoPrecoLista = "*";
            }
            if (regra.TipoProdutoLista.Trim().Equals(""))
            {
                regra.TipoProdutoLista = "*";
            }
            if (regra.CodTributacaoLista.Trim().Equals(""))
            {
                regra.CodTributacaoLista = "*";
            }
            if (regra.FornecedorLista.Trim().Equals(""))
            {
                regra.FornecedorLista = "*";
            }
            if (regra.GrupoImpostoLista.Trim().Equals(""))
            {
                regra.GrupoImpostoLista = "*";
            }

            // Bound after the blank lists are replaced, so these parameters carry '*' wherever the
            // object had blanks.
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@FatoLista", regra.FatoLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@AgenteLista", regra.AgenteLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoNotaLista", regra.TipoNotaLista));
            // The property GrupoPrecoAgenteLista is bound to the column name GrPrecoAgenteLista,
            // the reverse of the mapping in Ler.
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrPrecoAgenteLista", regra.GrupoPrecoAgenteLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NCMLista", regra.NCMLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@UsuarioLista", regra.UsuarioLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@DestinacaoLista", regra.DestinacaoLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@FilialLista", regra.FilialLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoDestinoLista", regra.EstadoDestinoLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoOrigemLista", regra.EstadoOrigemLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@OperacaoLista", regra.OperacaoLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CategoriaLista", regra.CategoriaLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@ProdutoLista", regra.ProdutoLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NaturezaLista", regra.NaturezaLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@VendedorLista", regra.VendedorLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TerritorioLista", regra.TerritorioLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoPrecoLista", regra.GrupoPrecoLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoProdutoLista", regra.TipoProdutoLista));
            // FornecedorLista goes to FornecedorProdutoLista, and GrupoImpostoLista just below
            // goes to GrupoImpostosAgenteLista.
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@FornecedorProdutoLista", regra.FornecedorLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CodTributacaoLista", regra.CodTributacaoLista));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoImpostosAgenteLista", regra.GrupoImpostoLista));

            // Margem has to be present for both statements, because the insert and the update each
            // set it.
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Margem", regra.Margem));

            // Percentages and headers are added in pairs. Their order here does not matter because
            // parameters bind by name.
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Comissao", regra.Comissao));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabComissao", regra.CabComissao));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CustoFixo", regra.CustoFixo));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabCustoFixo", regra.CabCustoFixo));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@IPI", regra.IPI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabIPI", regra.CabIPI));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@ICMS", regra.ICMS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabICMS", regra.CabICMS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@ST", regra.ST));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabST", regra.CabST));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@MVA", regra.MVA));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabMVA", regra.CabMVA));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@PIS", regra.PIS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabPIS", regra.CabPIS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@COFINS", regra.COFINS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabCOFINS", regra.CabCOFINS));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Outros", regra.Outros));
            command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CabOutros", regra.CabOutros));

            // An empty table code is stored as NULL. Ler and the matching query coalesce it back
            // to an empty string.
            if (regra.CodTabPreco.Trim().Equals(""))
            {
                // DBNull.Value is how SqlParameter sends a NULL. A plain null value would leave
                // the parameter without a value.
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TabPrecos", DBNull.Value));
            }
            else
            {
                // The code is stored as given, not trimmed, even though the blank test above trims
                // it.
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TabPrecos", regra.CodTabPreco));
            }
        }

        /// <summary>
        /// Rows for the rule grid, ordered by code.
        /// </summary>
        public static System.Data.DataSet GetLista()
        {
            // PesquisaDAL.Pesquisar runs the query text and fills this DataSet, which goes back to
            // the caller.
            System.Data.DataSet ds = new System.Data.DataSet();
            // rtrim on Ordem turns the number into text for the grid. The aliases Base, Tabela,
            // Correcao, Fato, Filial and Operacao are the column names the caller sees.
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
             " rtrim(Codigo) as Codigo, " +
             " rtrim(Nome) as Nome, " +
             " rtrim(Ordem) as Ordem, " +
             " PrecoBase as Base, " +
             " TabPrecos as Tabela, " +
             " XCorrecao as Correcao, " +
             " FatoLista as Fato, " +
             " FilialLista as Filial, " +
             " OperacaoLista as Operacao " +
             "" +
             " from RegrasPrecos " +
             " order by Codigo ", ds);
            return ds;
        }

        /// <summary>
        /// Code and name only, for selection lists.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            // Same helper as GetLista, with only the trimmed code and name, ordered by code.
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
             " rtrim(Codigo) as Codigo, " +
             " rtrim(Nome) as Nome " +
             "" +
             " from RegrasPrecos " +
             " order by Codigo ", ds);
            return ds;
        }

        /// <summary>
        /// Prices every item of the note in turn. Each item runs its own queries.
        /// </summary>
        public static void Integrar(MV nota)
        {
            // Items are priced one at a time, each with its own connection. An exception on one
            // item stops the loop and leaves the earlier items already priced.
            foreach (MVItem item in nota.Itens)
            {
                Integrar(nota, item);
            }
        }

        /// <summary>
        /// Order counterpart of the note loop, with the same one-item-at-a-time behaviour and the
        /// same stop on the first exception.
        /// </summary>
        public static void Integrar(Pedido pedido)
        {
            foreach (PedidoItem item in pedido.Itens)
            {
                Integrar(pedido, item);
            }
        }

        /// <summary>
        /// Builds the match keys from the note header and the item's product, prices the item, then
        /// copies the truncated prices and the matched rule code onto the item. An empty rule code
        /// means no rule matched.
        /// </summary>
        public static void Integrar(MV nota, MVItem item)
        {
            // A new RegraPreco for each item, so match keys and results never carry over from a
            // previous item.
            RegraPreco regra = new RegraPreco();

            regra.Fato = nota.Fato;
            // Fact ETF is priced as STF, so rules only need to list STF.
            if (regra.Fato == "ETF") regra.Fato = "STF";

            // Agent-based keys (code, price group, destination state, territory and tax group) all
            // come from nota.Agente.
            regra.IdAgente = nota.Agente.Codigo;
            regra.TipoNota = nota.TipoNota;
            regra.IdGrupoPrecoAgente = nota.Agente.CodGrupoPreco;
            // Product-based keys (NCM, category, code, price group, type, supplier and tax code)
            // come from item.Produto, so items of the same note can match different rules.
            regra.IdNCM = item.Produto.NCM.Codigo;
            // The user comes from the note itself, unlike the order path, which uses Comum.
            regra.IdUsuario = nota.CodUsuario;
            regra.Destinacao = nota.Destinacao;
            regra.IdFilial = nota.Filial.Codigo;
            // The origin state is the branch's and the destination state is the agent's.
            regra.EstadoOrigem = nota.Filial.Estado;
            regra.EstadoDestino = nota.Agente.Estado;
            regra.IdOperacao = nota.Operacao.Id;
            regra.IdCategoria = item.Produto.Categoria.Id;
            regra.Data = nota.DataEmissao.Date;
            regra.IdProduto = item.Produto.Codigo;
            regra.IdNatureza = nota.Natureza.Id;
            regra.IdVendedor = nota.Vendedor.Codigo;
            regra.IdTerritorio = nota.Agente.CodTerritorio;
            regra.IdGrupoPreco = item.Produto.GrupoPreco.Id;
            regra.TipoProduto = item.Produto.Tipo;
            regra.IdFornecedor = item.Produto.CodFornecedor;
            regra.CodTributacao = item.Produto.CodTributacao;
            regra.CodGrupoImposto = nota.Agente.CodGrupoImposto;
            
            // The core overload fills PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax and Codigo on
            // regra. For cost bases it also fills branch costs on item.Produto.
            Integrar(regra, item.Produto);

            // The item keeps at most 6 decimals, truncated. Example: 12.3456789 becomes 12.345678.
            // A rule with more Decimais is cut further here.
            item.PrecoUnitTabela = Math.Truncate(regra.PrecoUnitTab * (decimal)Math.Pow(10, 6)) / (decimal)Math.Pow(10, 6);
            item.PrecoUnitTabelaMin = Math.Truncate(regra.PrecoUnitTabMin * (decimal)Math.Pow(10, 6)) / (decimal)Math.Pow(10, 6);
            item.PrecoUnitTabelaMax = Math.Truncate(regra.PrecoUnitTabMax * (decimal)Math.Pow(10, 6)) / (decimal)Math.Pow(10, 6);
            // When the price came from the customer's own table, Codigo keeps its empty default,
            // so the item shows no rule even though it has a price.
            item.CodTabelaPreco = regra.Codigo;
            // An XMinimo below 0.001 means no lower limit, so the minimum becomes 0. The default
            // of exactly 0.001 does not trigger this and keeps price * 0.001.
            if (regra.XMinimo < 0.001m) item.PrecoUnitTabelaMin = 0;
            // An XMaximo above 998 means no upper limit, so the maximum is set to a very large
            // value. This catches the default factor of 999.
            if (regra.XMaximo > 998m) item.PrecoUnitTabelaMax = 999999999m;
        }

        /// <summary>
        /// Order version of the note path. The user comes from Comum instead of the document.
        /// </summary>
        public static void Integrar(Pedido pedido, PedidoItem item)
        {
            // Fresh for each item, as in the note path.
            RegraPreco regra = new RegraPreco();

            regra.Fato = pedido.Fato;
            // For orders, EIN is priced as SIN and ETF as STF.
            if (regra.Fato == "EIN") regra.Fato = "SIN";

            if (regra.Fato == "ETF") regra.Fato = "STF";
             
            regra.IdAgente = pedido.Agente.Codigo;
            // Orders always match rules as note type N.
            regra.TipoNota = "N";
            regra.IdGrupoPrecoAgente = pedido.Agente.CodGrupoPreco;
            regra.IdNCM = item.Produto.NCM.Codigo;
            // The user is Comum.CodUsuario, a value held outside the order, so the same order can
            // match different rules for different users.
            regra.IdUsuario = Comum.CodUsuario;
            regra.Destinacao = pedido.Destinacao;
            regra.IdFilial = pedido.Filial.Codigo;
            regra.EstadoOrigem = pedido.Filial.Estado;
            regra.EstadoDestino = pedido.Agente.Estado;
            regra.IdOperacao = pedido.Operacao.Id;
            regra.IdCategoria = item.Produto.Categoria.Id;
            regra.Data = pedido.DataPedido.Date;
            regra.IdProduto = item.Produto.Codigo;
            regra.IdNatureza = pedido.Natureza.Id;
            regra.IdVendedor = pedido.Vendedor.Codigo;
            regra.IdTerritorio = pedido.Agente.CodTerritorio;
            regra.IdGrupoPreco = item.Produto.GrupoPreco.Id;
            regra.TipoProduto = item.Produto.Tipo;
            regra.IdFornecedor = item.Produto.CodFornecedor;
            regra.CodTributacao = item.Produto.CodTributacao;
            regra.CodGrupoImposto = pedido.Agente.CodGrupoImposto;
            
            Integrar(regra, item.Produto);

            item.PrecoUnitTabela = Math.Truncate(regra.PrecoUnitTab * (decimal)Math.Pow(10, 6)) / (decimal)Math.Pow(10, 6);
            item.PrecoUnitTabelaMin = Math.Truncate(regra.PrecoUnitTabMin * (decimal)Math.Pow(10, 6)) / (decimal)Math.Pow(10, 6);
            // Unlike the note path, orders also keep the blocking price, truncated to 6 decimals.
            item.PrecoUnitTabelaBloqueio = Math.Truncate(regra.PrecoUnitTabBloqueio * (decimal)Math.Pow(10, 6)) / (decimal)Math.Pow(10, 6);
            item.PrecoUnitTabelaMax = Math.Truncate(regra.PrecoUnitTabMax * (decimal)Math.Pow(10, 6)) / (decimal)Math.Pow(10, 6);
            // The rule code goes to CodRegraPreco here, while the note path stores it in
            // CodTabelaPreco.
            item.CodRegraPreco = regra.Codigo;
            // This uses the same sentinels as the note path: a minimum factor below 0.001 gives no
            // minimum, and a maximum factor above 998 gives no maximum.
            if (regra.XMinimo < 0.001m) item.PrecoUnitTabelaMin = 0;
            if (regra.XMaximo > 998m) item.PrecoUnitTabelaMax = 999999999m;
        }

         /// <summary>
         /// Fills PrecoUnitTab, Min, Bloqueio and Max on the given regra, in this order: customer
         /// price table (ENT and SAI only), then the best matching rule or the defaults, then base
         /// price, TAB table, correction, margin, range factors and truncation.
         /// </summary>
         public static void Integrar(Modelo.Configuracao.RegraPreco regra, Produto produto)
        {
            // Only rules whose Validade is today or later are considered. A rule field matches
            // when the value appears in its comma list or the list is exactly '*'. Of the matching
            // rules, the one with the lowest Ordem wins, and Codigo breaks ties.
            string sql = " select top 1 " +
                                  "        Codigo, " +
                                  "        PrecoBase, " +
                                  "        XCorrecao, " +
                                  "        XMinimo, " +
                                  "        XMinimoBloqueio," +
                                  "        XMaximo, " +
                                  "        Decimais, " +
                                  "        coalesce(TabPrecos, '') as TabPrecos, " +
                                  "        Margem " +
                                  "" +
                                  "  from RegrasPrecos " +
                                  " where Validade >= getdate() " +
                                  "" +
                                  "        and (@Fato in (select value from string_split(FatoLista, ','))    or (RTRIM(FatoLista) = '*')) " +
                                  "        and (@GrupoPreco in (select value from string_split(GrupoPrecoLista, ','))    or (RTRIM(GrupoPrecoLista) = '*')) " +
                                  "        and (@Filial in (select value from string_split(FilialLista, ','))    or (RTRIM(FilialLista) = '*')) " +
                                  "        and (@CodTributacao in (select value from string_split(CodTributacaoLista, ','))    or (RTRIM(CodTributacaoLista) = '*')) " +
                                  "        and (@NCM in (select value from string_split(NCMLista, ','))    or (RTRIM(NCMLista) = '*'))  " +
                                  "        and (@Categoria in (select value from string_split(CategoriaLista, ','))    or (RTRIM(CategoriaLista) = '*')) " +
                                  "        and (@Produto in (select value from string_split(ProdutoLista, ','))    or (RTRIM(ProdutoLista) = '*')) " +
                                  "        and (@FornecedorProduto in (select value from string_split(FornecedorProdutoLista, ','))    or (RTRIM(FornecedorProdutoLista) = '*')) " +
                                  "        and (@Agente in (select value from string_split(AgenteLista, ','))    or(RTRIM(AgenteLista) = '*')) " +
                                  "        and (@TipoNota in (select value from string_split(TipoNotaLista, ','))    or(RTRIM(TipoNotaLista) = '*')) " +
                                  "        and (@GrPrecoAgente in (select value from string_split(GrPrecoAgenteLista, ','))    or(RTRIM(GrPrecoAgenteLista) = '*')) " +
                                  "        and (@Usuario in (select value from string_split(UsuarioLista, ','))    or(RTRIM(UsuarioLista) = '*')) " +
                                  "        and (@Destinacao in (select value from string_split(DestinacaoLista, ','))    or(RTRIM(DestinacaoLista) = '*')) " +
                                  "        and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))    or(RTRIM(EstadoOrigemLista) = '*')) " +
                                  "        and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ','))    or(RTRIM(EstadoDestinoLista) = '*')) " +
                                  "        and (@Operacao in (select value from string_split(OperacaoLista, ','))    or(RTRIM(OperacaoLista) = '*')) " +
                                  "        and (@Categoria in (select value from string_split(CategoriaLista, ','))    or(RTRIM(CategoriaLista) = '*')) " +
                                  "        and (@Natureza in (select value from string_split(NaturezaLista, ','))    or(RTRIM(NaturezaLista) = '*')) " +
                                  "        and (@Vendedor in (select value from string_split(VendedorLista, ','))    or(RTRIM(VendedorLista) = '*')) " +
                                  "        and (@Territorio in (select value from string_split(TerritorioLista, ','))    or(RTRIM(TerritorioLista) = '*')) " +
                                  "        and (@TipoProduto in (select value from string_split(TipoProdutoLista, ','))    or(RTRIM(TipoProdutoLista) = '*')) " +
                                  "        and (@FornecedorProduto in (select value from string_split(FornecedorProdutoLista, ','))    or(RTRIM(FornecedorProdutoLista) = '*')) " +
                                  "        and (@CodTributacao in (select value from string_split(CodTributacaoLista, ','))    or(RTRIM(CodTributacaoLista) = '*')) " +
                                  "        and (@GrupoImpostosAgente in (select value from string_split(GrupoImpostosAgenteLista, ','))    or(RTRIM(GrupoImpostosAgenteLista) = '*')) " +
                                  "" +
                                  "order by Ordem, Codigo ";

           // The using block closes the connection on every exit, including the early returns
           // after a table price is found.
           using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
           {
             conn.Open();
             // One command serves up to three queries in turn: the customer table, the rule match
             // and the TAB table. Parameters.Clear runs before each one.
             Microsoft.Data.SqlClient.SqlCommand command = conn.CreateCommand();
             command.Connection = conn;
             try
             {
                // These defaults stand when no rule matches. The base is PrecoVenda1, correction
                // is 1, the range runs from 0.001 to 999 times the price, and there are 8 decimals
                // with no margin. They also reset a RegraPreco that is reused between items.
                regra.Codigo = "";
                regra.PrecoBase = "PVD1";
                regra.XCorrecao = 1;
                regra.XMaximo = 999;
                regra.XMinimo = 0.001m;
                // The default blocking factor equals the default minimum factor, so when no rule
                // matches both limits come out the same.
                regra.XMinimoBloqueio = 0.001m;
                regra.Decimais = 8;
                regra.CodTabPreco = "";
                regra.Margem = 0;
                regra.Markup = 0;
                regra.PrecoUnitTab = 0;
                regra.PrecoUnitTabMin = 0;
                regra.PrecoUnitTabMax = 0;

                // The customer price table is checked only for the ENT and SAI facts. Every other
                // fact goes straight to rule matching.
                if (regra.Fato == "ENT" || regra.Fato == "SAI")
                {
                    // Joins the customer's table links to their product rows. Only the product
                    // row's ValidadeInicio is filtered, the newest row not in the future wins, and
                    // the link row itself has no date filter here.
                    var sqlPrec = " select top 1 coalesce(TabPrecosProdutos.Preco, 0) as Preco,\r\n" +
                                  "              coalesce(TabPrecosProdutos.PrecoMinimo, 0) as PrecoMinimo\r\n" +
                                  "   from TabPrecosClifor, TabPrecosProdutos \r\n" +
                                  "  where TabPrecosClifor.Clifor    = @Clifor \r\n" +
                                  "    and TabPrecosProdutos.Produto  = @Produto \r\n" +
                                  "    and TabPrecosProdutos.TabPreco = TabPrecosClifor.TabPreco \r\n" +
                                  "    and TabPrecosProdutos.ValidadeInicio <= getDate()\r\n" +
                                  " order by TabPrecosProdutos.ValidadeInicio desc";
                    command.CommandText = sqlPrec;
                    command.Parameters.Clear();
                    // IdAgente is the customer key, and IdProduto picks the product row.
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Clifor", regra.IdAgente));
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Produto", regra.IdProduto));
                    bool achouPreco = false;
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achouPreco = true;
                            // Preco is coalesced, so a row with a NULL price reads as 0, still
                            // counts as found, and gives the item a zero price.
                            regra.PrecoUnitTab = decimal.Parse(reader["Preco"].ToString());
                            // These use the default factors set above. Example: price 50 gives a
                            // blocking price of 0.05, a minimum of 0.05 and a maximum of 49950.
                            regra.PrecoUnitTabBloqueio = regra.PrecoUnitTab * regra.XMinimoBloqueio;
                            regra.PrecoUnitTabMin = regra.PrecoUnitTab * regra.XMinimo;
                            regra.PrecoUnitTabMax = regra.PrecoUnitTab * regra.XMaximo;

                            var precoMinimo = decimal.Parse(reader["PrecoMinimo"].ToString());
                            // A stored PrecoMinimo wins only when it is higher than the
                            // factor-based minimum, so the minimum can be raised by it but never
                            // lowered. A PrecoMinimo of 0 from the coalesce never wins.
                            if (precoMinimo > regra.PrecoUnitTabMin)
                            {
                                regra.PrecoUnitTabMin = precoMinimo;
                            }
                        }
                    }
                    // When the customer's own price table has the product, the method returns
                    // here. That price skips the rule query, XCorrecao, Margem and the truncation
                    // to Decimais. Its minimum and maximum come from the defaults set above, with
                    // factors 0.001 and 999.
                    if (achouPreco) return; // Encontrou preço na tab. do fornecedor
                }

                // Rule matching runs when the fact is neither ENT nor SAI, or when the customer
                // table had no row for this product.
                command.CommandText = sql;

                // Clear drops @Clifor and @Produto from the customer query before the rule
                // parameters are bound again.
                command.Parameters.Clear();
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Fato", regra.Fato));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Agente", regra.IdAgente));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoNota", regra.TipoNota));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrPrecoAgente", regra.IdGrupoPrecoAgente));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@NCM", regra.IdNCM));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Usuario", regra.IdUsuario));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Destinacao", regra.Destinacao));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", regra.IdFilial));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoOrigem", regra.EstadoOrigem));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@EstadoDestino", regra.EstadoDestino));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Operacao", regra.IdOperacao));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Categoria", regra.IdCategoria));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Data", regra.Data));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Produto", regra.IdProduto));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Natureza", regra.IdNatureza));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Vendedor", regra.IdVendedor));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Territorio", regra.IdTerritorio));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoPreco", regra.IdGrupoPreco));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TipoProduto", regra.TipoProduto));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@FornecedorProduto", regra.IdFornecedor));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@CodTributacao", regra.CodTributacao));
                command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@GrupoImpostosAgente", regra.CodGrupoImposto));

                bool achou = false;
                using (var reader = command.ExecuteReader())
                {
                    // The order by Ordem, Codigo together with top 1 returns only the single best
                    // rule.
                    while (reader.Read())
                    {
                        achou = true;
                        // The defaults are overwritten only when a row is read. Without one, the
                        // values set before the customer check remain.
                        regra.Codigo = (reader["Codigo"].ToString()).Trim();
                        regra.PrecoBase = (reader["PrecoBase"].ToString()).Trim();
                        regra.XCorrecao = decimal.Parse(reader["XCorrecao"].ToString());
                        regra.XMinimo = decimal.Parse(reader["XMinimo"].ToString());
                        // XMinimoBloqueio read here later scales the final price into
                        // PrecoUnitTabBloqueio.
                        regra.XMinimoBloqueio = decimal.Parse(reader["XMinimoBloqueio"].ToString());
                        regra.XMaximo = decimal.Parse(reader["XMaximo"].ToString());
                        regra.Decimais = Int32.Parse(reader["Decimais"].ToString());
                        // An empty string when the rule has no table, because the query coalesces
                        // TabPrecos.
                        regra.CodTabPreco = (reader["TabPrecos"].ToString()).Trim();
                        regra.Margem = decimal.Parse(reader["Margem"].ToString());
                    }
                }
                // With no matching rule, internal facts (SIN, EIN, STF, ETF) are priced at average
                // cost instead of the PVD1 default. All other facts keep PrecoVenda1.
                if (!achou)
                {
                    if (regra.Fato == "SIN" || regra.Fato == "EIN" || regra.Fato == "STF" || regra.Fato == "ETF")
                    {
                        regra.PrecoBase = "CMD";
                    }
                }

                // A PrecoBase value not listed here, TAB included, leaves PrecoUnitTab at 0 unless
                // a later step sets it.
                if (regra.PrecoBase == "PVD1") regra.PrecoUnitTab = produto.PrecoVenda1;
                if (regra.PrecoBase == "PVD2") regra.PrecoUnitTab = produto.PrecoVenda2;
                if (regra.PrecoBase == "PVD3") regra.PrecoUnitTab = produto.PrecoVenda3;
                if (regra.PrecoBase == "PVD4") regra.PrecoUnitTab = produto.PrecoVenda4;
                if (regra.PrecoBase == "CST") regra.PrecoUnitTab = produto.Custo;
                if (regra.PrecoBase == "CMD") regra.PrecoUnitTab = produto.CustoMedio;
                // CVD and PENT read product fields directly. Only CST and CMD get the branch
                // override below.
                if (regra.PrecoBase == "CVD") regra.PrecoUnitTab = produto.CustoVenda;
                if (regra.PrecoBase == "PENT") regra.PrecoUnitTab = produto.UltPrecoEntrada;
                // For cost bases, the product-wide cost set just above is replaced by the
                // branch-specific cost. This means GetCustoFilial must run before the price is
                // read, and it fills the product passed in.
                if (regra.PrecoBase == "CST" || regra.PrecoBase == "CMD")
                {
                    // Example: base CMD with a branch average cost of 12.50 prices from 12.50,
                    // whatever produto.CustoMedio held before.
                    Persistencia.Cadastro.ProdutoDAL.GetCustoFilial(produto, regra.IdFilial);
                    if (regra.PrecoBase == "CST") regra.PrecoUnitTab = produto.CustoFilial;
                    if (regra.PrecoBase == "CMD") regra.PrecoUnitTab = produto.CustoMedioFilial;
                }

                // TAB uses the newest row of the rule's table whose ValidadeInicio is not in the
                // future. When that row is found, the method returns without XCorrecao, Margem or
                // truncation to Decimais.
                if (regra.PrecoBase == "TAB")
                {

                    // Unlike the customer query, this one filters by the rule's own table code
                    // instead of joining through the customer link.
                    sql = " select top 1 coalesce(TabPrecosProdutos.Preco, 0) as Preco,\r\n" +
                          "              coalesce(TabPrecosProdutos.PrecoMinimo, 0) as PrecoMinimo\r\n" +
                          "   from TabPrecosProdutos \r\n" +
                          "  where TabPrecosProdutos.Produto    = @Produto \r\n" +
                          "    and TabPrecosProdutos.TabPreco   = @TabPrecos \r\n" +
                          "    and TabPrecosProdutos.ValidadeInicio <= getDate()\r\n" +
                          " order by ValidadeInicio desc";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Produto", regra.IdProduto));
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@TabPrecos", regra.CodTabPreco));
                    bool achou2 = false;
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The limits use the matched rule's factors, not the defaults.
                            // Example: table price 40 with XMinimo 0.9 and XMaximo 1.5 gives a
                            // minimum of 36 and a maximum of 60.
                            regra.PrecoUnitTab = decimal.Parse(reader["Preco"].ToString());
                            regra.PrecoUnitTabBloqueio = regra.PrecoUnitTab * regra.XMinimoBloqueio;
                            regra.PrecoUnitTabMin = regra.PrecoUnitTab * regra.XMinimo;
                            regra.PrecoUnitTabMax = regra.PrecoUnitTab * regra.XMaximo;

                            // The stored minimum can raise the factor-based minimum, as in the
                            // customer path. Example: 36 from the factor and a PrecoMinimo of 38
                            // leave 38.
                            var precoMinimo = decimal.Parse(reader["PrecoMinimo"].ToString());
                            if (precoMinimo > regra.PrecoUnitTabMin)
                            {
                                regra.PrecoUnitTabMin = precoMinimo;
                            }
                            achou2 = true;
                        }
                        if (achou2) return;
                        else {

                            // Nao encontrou preco na Tab. passada pelo codRegra, remover valores depec..
                            regra.PrecoUnitTabMax = 0;
                            // With no price in the table, the base stays 0 and XMaximo becomes 0.
                            // The steps below therefore yield a 0 price and a 0 maximum rather
                            // than the 999 sentinel.
                            regra.XMaximo = 0;
                        }
                    }
                }

                // XCorrecao scales the base price before margin and range factors. Example: base
                // 50 with XCorrecao 1.1 gives 55. A factor of 1 is skipped because it would change
                // nothing.
                if (regra.XCorrecao != 1)
                {
                    regra.PrecoUnitTab = regra.PrecoUnitTab * regra.XCorrecao;
                }

                // This runs after the XCorrecao step, so the margin is applied to the corrected
                // price. Swapping the two steps gives the same result only because both are plain
                // multiplications.
                if (regra.Margem != 100)
                {
                    // Marks the price up so that Margem is a share of the selling price, not of
                    // the base. Example: base 80 with Margem 20 gives 80 * (100 / 80) = 100, and
                    // 20 of that 100 is margin. A Margem of exactly 100 is skipped because it
                    // would divide by zero, so the price stays unchanged.
                    regra.PrecoUnitTab = regra.PrecoUnitTab * (100 / (100 - regra.Margem));
                }

                // Minimum, blocking and maximum are all derived from the final corrected price, so
                // they follow XCorrecao and Margem. Example: price 100 with XMinimo 0.9,
                // XMinimoBloqueio 0.95 and XMaximo 1.2 gives 90, 95 and 120.
                regra.PrecoUnitTabMin = regra.PrecoUnitTab * regra.XMinimo;
                regra.PrecoUnitTabBloqueio = regra.PrecoUnitTab * regra.XMinimoBloqueio;
                regra.PrecoUnitTabMax = regra.PrecoUnitTab * regra.XMaximo;

                // Decimais is clamped to the range 2 to 8 before truncating. Example: 3 decimals
                // turn 12.34567 into 12.345. Values are truncated, never rounded.
                if (regra.Decimais < 2)
                {
                    regra.Decimais = 2;
                }
                if (regra.Decimais > 8)
                {
                    regra.Decimais = 8;
                }
                // All four prices go through Util.Truncar with the same clamped Decimais, and the
                // callers then cut them again to 6 decimals.
                regra.PrecoUnitTab = Util.Truncar(regra.PrecoUnitTab, regra.Decimais);
                regra.PrecoUnitTabMin = Util.Truncar(regra.PrecoUnitTabMin, regra.Decimais);
                regra.PrecoUnitTabMax = Util.Truncar(regra.PrecoUnitTabMax, regra.Decimais);
                regra.PrecoUnitTabBloqueio = Util.Truncar(regra.PrecoUnitTabBloqueio, regra.Decimais);
             }
             catch (Exception ex)
             {
                // The message adds the original stack trace as text after a line break.
                throw new Exception("RegraPrecoDAL - Falha na integração de preço. \n" + ex.Message + "\n" + ex.StackTrace);
             }  
            }
        }

        /// <summary>
        /// Lists valid rules for the API, ordered as the matching query is. An empty or null filter
        /// list leaves that filter out of the SQL.
        /// </summary>
        public static List<RegraPrecoAPI> Listar(List<string> listaFiliais = null, List<string> listaFatos = null) 
        {
            // Everything, including building the SQL and opening the connection, is inside the
            // try, so any failure comes back wrapped.
            try
            {
                using (var conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    // Lists are joined with commas. Example: ["01","02"] becomes "01,02", which
                    // the query splits again with string_split.
                    string Filial = listaFiliais != null && listaFiliais.Count > 0 ? string.Join(',', listaFiliais) : "";
                    string Fato = listaFatos != null && listaFatos.Count > 0 ? string.Join(',', listaFatos) : "";

                    // Adds the branch filter only when there is a filter value. A rule passes when
                    // any requested branch is in FilialLista, or when FilialLista is '*'. Example:
                    // "01,02" against "02,05" matches through 02.
                    string whereConcatenadoAux1 = Util.StringVaziaNulaEmBranco(Filial) ? "" : " and (exists (select value from string_split(@Filial, ',') where value in (select value from string_split(FilialLista, ','))) or (RTRIM(FilialLista) = '*'))  ";
                    // Same any-of test for the requested facts against FatoLista.
                    string whereConcatenadoAux2 = Util.StringVaziaNulaEmBranco(Fato)   ? "" : " and (exists (select value from string_split(@Fato, ',') where value in (select value from string_split(FatoLista, ','))) or (RTRIM(FatoLista) = '*')) ";
                    // The aliases come from nameof, so renaming a RegraPrecoAPI property also
                    // renames the column the reader looks up. Only rules whose Validade is at or
                    // after the current date and time are returned, in Ordem then Codigo order.
                    string sql = $"select   \r\n    Codigo as {nameof(RegraPrecoAPI.Codigo)},\r\n    Ordem as {nameof(RegraPrecoAPI.Ordem)},\r\n    Nome as {nameof(RegraPrecoAPI.Nome)},\r\n    PrecoBase as {nameof(RegraPrecoAPI.PrecoBase)},\r\n    XCorrecao as {nameof(RegraPrecoAPI.FatorCorrecaoPreco)},\r\n    XMaximo as {nameof(RegraPrecoAPI.FatorAcrescimoPreco)},\r\n    XMinimo as {nameof(RegraPrecoAPI.FatorDescontoMaximo)},\r\n    coalesce(TabPrecos, '') as {nameof(RegraPrecoAPI.TabelaPrecoCodigo)},\r\n    Validade as {nameof(RegraPrecoAPI.Validade)},\r\n    AgenteLista as {nameof(RegraPrecoAPI.AgenteLista)},\r\n    GrPrecoAgenteLista as {nameof(RegraPrecoAPI.GrupoPrecoAgenteLista)},\r\n    NCMLista as {nameof(RegraPrecoAPI.NCMLista)},\r\n    EstadoDestinoLista as {nameof(RegraPrecoAPI.EstadoDestinoLista)},\r\n    ProdutoLista as {nameof(RegraPrecoAPI.ProdutoLista)},\r\n    VendedorLista as {nameof(RegraPrecoAPI.VendedorLista)},\r\n    TerritorioLista as {nameof(RegraPrecoAPI.TerritorioLista)},\r\n    TipoProdutoLista as {nameof(RegraPrecoAPI.TipoProdutoLista)}\r\nfrom RegrasPrecos\r\nwhere \r\n    Validade >= getdate() \r\n    {whereConcatenadoAux1}\r\n    {whereConcatenadoAux2}                        \r\norder by Ordem, Codigo ";

                    List<RegraPrecoAPI> regras = new List<RegraPrecoAPI>();
                    // A using declaration, so the command is disposed when the enclosing using
                    // block ends.
                    using var command = conn.CreateCommand();
                    command.Connection = conn;
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // Both parameters are always added, even when their filter text is absent from
                    // the SQL.
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Filial", Filial));
                    command.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Fato", Fato));
                    // The connection opens only after the command is fully built.
                    conn.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        // The else returns the empty list when the reader is null.
                        if (reader != null)
                            while (reader.Read())
                            {
                                RegraPrecoAPI regra = new RegraPrecoAPI();
                                // Values are converted through the Util helpers instead of direct
                                // casts.
                                string precoBase =      Util.ConverteParaString(reader[nameof(RegraPrecoAPI.PrecoBase)]);
                                string tabelapreco =    Util.ConverteParaString(reader[nameof(RegraPrecoAPI.TabelaPrecoCodigo)]);

                                // The API uses the short codes PV1 to PV4 for the price bases.
                                // Other bases pass through unchanged.
                                switch (precoBase)
                                {
                                    case "PVD1": precoBase = "PV1"; break;
                                    case "PVD2": precoBase = "PV2"; break;
                                    case "PVD3": precoBase = "PV3"; break;
                                    case "PVD4": precoBase = "PV4"; break;
                                    default: break;
                                }

                                // With no table code, the API reports the price base in its place,
                                // so the field is never blank.
                                tabelapreco = Util.StringVaziaNulaEmBranco(tabelapreco) ? precoBase : tabelapreco;
                                
                                regra.Codigo =                  Util.ConverteParaString(reader[nameof(RegraPrecoAPI.Codigo)]);
                                regra.Ordem =                   Util.ConverteParaInteiro(reader[nameof(RegraPrecoAPI.Ordem)]);
                                regra.Nome=                     Util.ConverteParaString(reader[nameof(RegraPrecoAPI.Nome)]);
                                regra.PrecoBase =               precoBase;
                                // The factors are converted with Util.ConverteParaDecimal and 8.
                                regra.FatorCorrecaoPreco =      Util.ConverteParaDecimal(reader[nameof(RegraPrecoAPI.FatorCorrecaoPreco)], 8);
                                // XMaximo is exposed as the increase factor and XMinimo as the
                                // maximum discount factor.
                                regra.FatorAcrescimoPreco =     Util.ConverteParaDecimal(reader[nameof(RegraPrecoAPI.FatorAcrescimoPreco)], 8);
                                regra.FatorDescontoMaximo =     Util.ConverteParaDecimal(reader[nameof(RegraPrecoAPI.FatorDescontoMaximo)], 8);
                                regra.TabelaPrecoCodigo =       tabelapreco;
                                regra.Validade =                Util.ConverteParaData(reader[nameof(RegraPrecoAPI.Validade)]);
                                regra.AgenteLista =             Util.ConverteParaString(reader[nameof(RegraPrecoAPI.AgenteLista)]);
                                regra.GrupoPrecoAgenteLista =   Util.ConverteParaString(reader[nameof(RegraPrecoAPI.GrupoPrecoAgenteLista)]);
                                regra.NCMLista =                Util.ConverteParaString(reader[nameof(RegraPrecoAPI.NCMLista)]);
                                regra.EstadoDestinoLista =      Util.ConverteParaString(reader[nameof(RegraPrecoAPI.EstadoDestinoLista)]);
                                regra.ProdutoLista =            Util.ConverteParaString(reader[nameof(RegraPrecoAPI.ProdutoLista)]);
                                regra.VendedorLista =           Util.ConverteParaString(reader[nameof(RegraPrecoAPI.VendedorLista)]);
                                regra.TerritorioLista =         Util.ConverteParaString(reader[nameof(RegraPrecoAPI.TerritorioLista)]);
                                regra.TipoProdutoLista =        Util.ConverteParaString(reader[nameof(RegraPrecoAPI.TipoProdutoLista)]);

                                regras.Add(regra);
                            }
                        else return regras;

                    }
                    // Returns the rules in query order, or an empty list when nothing matched.
                    return regras;
                }

            }
            catch (Exception ex)
            {
                // Wraps failures with a line break before the original message.
                throw new Exception("RegraCreditoDAL - Falha Listar RegraPrecoAPI. " + Environment.NewLine + ex.Message);
            }            
        }
     }
}
