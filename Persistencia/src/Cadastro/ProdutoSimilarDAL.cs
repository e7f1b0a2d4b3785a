/*
 * Keeps the ProdutosSimilares table of product-pair links, each with a Proporcao and a Tipo, in
 * SQL Server. Lookups treat a link as undirected: reading, existence checks, updates and deletes
 * all match the pair in either column order, while the stored row keeps one orientation. Adding a
 * link validates it with Consistir, then uses GetSimilares and Ler to gather the products already
 * linked to either end, and inserts derived links between group members that are not yet linked,
 * all through one command. GetTable loads a product's links into its Similares list and turns each
 * row so that product comes first. Most methods open their own connection and wrap failures in a
 * new Exception whose message starts with the class name.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and hold no state. The two methods that take a SqlCommand work on a
    /// connection the caller already owns.
    /// </summary>
    public class ProdutoSimilarDAL
    {
        /// <summary>
        /// Looks up the link between similar.CodOriginal and similar.CodSimilar in either stored
        /// order and copies the row into similar, taking names from ProdutosCodigos. Returns ""
        /// when found or a message when not, and wraps any exception. The fields are overwritten
        /// from the row, so a pair stored reversed comes back swapped: asking for (A, B) when the
        /// row is (B, A) leaves CodOriginal = B, which Relacao in Incluir relies on.
        /// </summary>
        public static string Ler(ProdutoSimilar similar)
        {
            string msgErro = "";
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand dCmd = cnn.CreateCommand();
                dCmd.Connection = cnn;
                try
                {
                    string dSql = "";
                    dSql += " select top 1 ";
                    dSql += "   ProdutosSimilares.Produto as CodOriginal, ";
                    dSql += "   A1.Nome as NomeOriginal, ";
                    dSql += "   ProdutosSimilares.ProdutoSimilar as CodSimilar, ";
                    dSql += "   A2.Nome as NomeSimilar, ";
                    dSql += "   ProdutosSimilares.Proporcao, ";
                    dSql += "   ProdutosSimilares.Tipo ";
                    // Each alias of ProdutosCodigos supplies the name of one side, so a link whose
                    // code has no row there is not returned and reads as missing.
                    dSql += "   from ProdutosSimilares, ProdutosCodigos A1, ProdutosCodigos A2 ";
                    dSql += " where ";
                    dSql += "   ((ProdutosSimilares.Produto = @CodOriginal and ProdutosSimilares.ProdutoSimilar = @CodSimilar) ";
                    dSql += "   or (ProdutosSimilares.Produto = @CodSimilar and ProdutosSimilares.ProdutoSimilar = @CodOriginal)) ";
                    dSql += "   and A1.Codigo = ProdutosSimilares.Produto ";
                    dSql += "   and A2.Codigo = ProdutosSimilares.ProdutoSimilar ";
                    dCmd.CommandText = dSql;
                    dCmd.Parameters.Clear();
                    dCmd.Parameters.Add(new SqlParameter("@CodOriginal", similar.CodOriginal));
                    dCmd.Parameters.Add(new SqlParameter("@CodSimilar", similar.CodSimilar));
                    bool temOPedido = false;
                    using (SqlDataReader dr = dCmd.ExecuteReader())
                    {
                        // Because of top 1 this runs at most once; when no row comes back, similar
                        // keeps the values the caller passed.
                        while (dr.Read())
                        {
                            temOPedido = true;
                            similar.CodOriginal = dr["CodOriginal"].ToString();
                            similar.NomeOriginal = dr["NomeOriginal"].ToString();
                            similar.CodSimilar = dr["CodSimilar"].ToString();
                            similar.NomeSimilar = dr["NomeSimilar"].ToString();
                            similar.Proporcao = decimal.Parse(dr["Proporcao"].ToString());
                            similar.Tipo = dr["Tipo"].ToString();
                        }
                    }
                    if (!temOPedido)
                    {
                        msgErro = "ProdutoSimilarDAL - Não existe o similar. " + similar.CodOriginal.Trim() + " e " + similar.CodSimilar;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSimilarDAL - Falha na leitura de similar de produto. \n" + ex.Message);
                }
                return msgErro;
            }
        }
        /// <summary>
        /// Returns whether any row links the two codes in either column order, found by counting
        /// matches, so (A, B) and (B, A) give the same answer. It opens its own connection, so it
        /// sees rows already committed elsewhere, including inserts made earlier in Incluir's loop.
        /// </summary>
        public static bool Existe(string codigo, string codigoSimilar)
        {
            bool existe = true;
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand dCmd = cnn.CreateCommand();
                dCmd.Connection = cnn;
                try
                {
                    string dSql = "";
                    dSql += " select count(*) from ProdutosSimilares ";
                    dSql += " where (Produto = @CodOriginal and ProdutoSimilar = @CodSimilar) ";
                    dSql += "    or (Produto = @CodSimilar and ProdutoSimilar = @CodOriginal) ";
                    dCmd.CommandText = dSql;
                    dCmd.Parameters.Clear();
                    dCmd.Parameters.Add(new SqlParameter("@CodOriginal", codigo));
                    dCmd.Parameters.Add(new SqlParameter("@CodSimilar", codigoSimilar));
                    // count(*) comes back from ExecuteScalar as a boxed int, so the direct cast
                    // holds; any count above zero leaves existe true.
                    int qtd = (int)dCmd.ExecuteScalar();
                    if (qtd == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSimilarDAL - Falha em ver se existe de similar de produto. \n" + ex.Message);
                }
                return existe;
            }
        }
        /// <summary>
        /// Adds the link and then links the whole group: every product directly linked to either
        /// end is collected, and each ordered pair of members with no link yet gets one, with
        /// Proporcao and Tipo derived through CodOriginal. Validation errors are thrown rather than
        /// returned, and the method returns "" on success.
        /// </summary>
        public static string Incluir(ProdutoSimilar similar)
        {
            string msgErro = Consistir(similar);
            if (msgErro != "")
            {
                throw new Exception("ProdutoSimilarDAL - Erros detectados. \n" + msgErro);
            }
            // An existing link in either direction makes the call a silent no-op: nothing is
            // updated and no derived links are added.
            if (Existe(similar.CodOriginal, similar.CodSimilar))
            {
                return "";
            }
            // Primeiro preciso saber o universo de todos os similares que poderão se relacionar.
            IList<string> similares = new List<string>();
            // GetSimilares looks only one hop out from each end and appends both columns of every
            // row, so the list holds duplicates and the two ends themselves; the loop below relies
            // on Existe and the item1 != item2 test to skip these.
            GetSimilares(similares, similar.CodOriginal, similar.CodSimilar);
            // The two ends are added explicitly because GetSimilares returns nothing for them when
            // neither has links yet.
            similares.Add(similar.CodOriginal);
            similares.Add(similar.CodSimilar);
            // Proporcao (units per one CodOriginal) and Tipo of a code of the group, from its link
            // to CodOriginal or else through CodSimilar; an 'A' (both) link takes the other's type.
            (decimal Proporcao, string Tipo) Relacao(string codigo)
            {
                // The reference code itself gets factor 1 and type 'A', so that in a pair the
                // other code's type is taken.
                if (codigo.Trim() == similar.CodOriginal.Trim()) return (1, "A");
                if (codigo.Trim() == similar.CodSimilar.Trim()) return (similar.Proporcao, similar.Tipo);
                ProdutoSimilar ligacao = new ProdutoSimilar { CodOriginal = similar.CodOriginal, CodSimilar = codigo };
                // Ler returns a non-empty message when the code has no link to CodOriginal. In
                // that case the code must be one of CodSimilar's neighbours, so its link to
                // CodSimilar is read instead; the second Ler's message is not checked.
                bool peloSimilar = Ler(ligacao) != "";
                if (peloSimilar) Ler(ligacao = new ProdutoSimilar { CodOriginal = similar.CodSimilar, CodSimilar = codigo });
                // After Ler, ligacao holds the stored orientation, and if codigo is the stored
                // Produto the factor is inverted. Example: row (C, A, 4) with CodOriginal A gives
                // 1 / 4 = 0.25 for C.
                decimal proporcao = ligacao.CodOriginal.Trim() == codigo.Trim() ? 1 / ligacao.Proporcao : ligacao.Proporcao;
                // Going through CodSimilar, the factors multiply: with the new link A→B at 2 and
                // the row (B, D, 3), D gets 2 * 3 = 6. The type is the new link's type unless that
                // is 'A', in which case the B–D link's type is used.
                return peloSimilar ? (similar.Proporcao * proporcao, similar.Tipo == "A" ? ligacao.Tipo.Trim() : similar.Tipo) : (proporcao, ligacao.Tipo.Trim());
            }

            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand dCmd = cnn.CreateCommand())
                {
                    cnn.Open();
                    try
                    {
                        // Mantenho o registro de pesagem original.
                        Incluir(similar, dCmd);
                        // Only the requested link is logged; the derived links inserted below get
                        // no log entry.
                        LoggDAL.Incluir("Similar", similar.CodOriginal, "INCL", similar.CodSimilar);
                        // Agora faço todas as outras relações possíveis.
                        foreach (var item1 in similares)
                        {
                            foreach (var item2 in similares)
                            {
                                // Ordered pairs mean both (B, C) and (C, B) are visited. The first
                                // insert is committed as it runs, so Existe skips the second.
                                if (item1 != item2)
                                {
                                    // The extra links take Proporcao and Tipo derived from the
                                    // links of both codes to CodOriginal (see Relacao).
                                    ProdutoSimilar similar2 = new ProdutoSimilar();
                                    similar2.CodOriginal = item1;
                                    similar2.CodSimilar = item2;
                                    // Existe is checked again for every pair because duplicate
                                    // entries and the reverse order would otherwise insert the
                                    // same link twice.
                                    if (!Existe(item1, item2))
                                    {
                                        var (relacao1, relacao2) = (Relacao(item1), Relacao(item2));
                                        // Example: A→B at 2 with type M, and C stored as (C, A, 4)
                                        // with type F. For (B, C), relacao1 = (2, M) and relacao2
                                        // = (0.25, F), so Proporcao = 0.25 / 2 = 0.125 and Tipo is
                                        // M. Had (C, B) come first, it would get 2 / 0.25 = 8 and
                                        // Tipo F.
                                        similar2.Proporcao = relacao2.Proporcao / relacao1.Proporcao;
                                        similar2.Tipo = relacao1.Tipo == "A" ? relacao2.Tipo : relacao1.Tipo;
                                        // Every insert shares dCmd and its connection with no
                                        // transaction, so each row is committed at once, which is
                                        // what lets Existe on its own connection see it.
                                        Incluir(similar2, dCmd);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoSimilarDAL - Falha na inclusão de similar de produto. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }
        /// <summary>
        /// Inserts one row exactly as given, on a command whose connection the caller has already
        /// opened. No validation or existence check happens here, so callers must do both. Returns
        /// "" on success.
        /// </summary>
        public static string Incluir(ProdutoSimilar similar, SqlCommand command)
        {
            try
            {
                string dSql = "";
                dSql += " insert into ProdutosSimilares ( ";
                dSql += " Produto, ";
                dSql += " ProdutoSimilar, ";
                dSql += " Proporcao, ";
                dSql += " Tipo ";
                dSql += " ) Values ( ";
                dSql += " @CodOriginal, ";
                dSql += " @CodSimilar, ";
                dSql += " @Proporcao, ";
                dSql += " @Tipo ";
                dSql += ")";
                command.CommandText = dSql;
                // Parametrizar clears the parameters first, which lets Incluir reuse one command
                // for many inserts without duplicate parameter names.
                Parametrizar(command, similar);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoSimilarDAL - Falha na inclusão interna de similar de produto. \n" + ex.Message);
            }
            return "";
        }
        /// <summary>
        /// Updates the pair's row after the same validation as Incluir and a check that the link
        /// exists. Only this row changes; derived links created by Incluir keep their old Proporcao
        /// and Tipo.
        /// </summary>
        public static string Alterar(ProdutoSimilar similar)
        {
            string msgErro = Consistir(similar);
            if (!msgErro.Equals(""))
            {
                throw new Exception("ProdutoSimilarDAL - Erros detectados. \n" + msgErro);
            }
            if (!Existe(similar.CodOriginal, similar.CodSimilar))
            {
                throw new Exception("Não existe o similar " + similar.CodSimilar.Trim() + " do produto " + similar.CodOriginal.Trim());
            }
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand dCmd = cnn.CreateCommand())
                {
                    cnn.Open();
                    try
                    {
                        string dSql = "";
                        // Produto and ProdutoSimilar are rewritten from the parameters, so a row
                        // stored as (B, A) becomes (A, B) with the new Proporcao, and the stored
                        // orientation follows the caller's.
                        dSql += " update ProdutosSimilares set ";
                        dSql += " Produto = @CodOriginal, ";
                        dSql += " ProdutoSimilar = @CodSimilar, ";
                        dSql += " Proporcao = @Proporcao, ";
                        dSql += " Tipo = @Tipo ";
                        dSql += " where (Produto = @CodOriginal and ProdutoSimilar = @CodSimilar) ";
                        dSql += "    or (Produto = @CodSimilar and ProdutoSimilar = @CodOriginal) ";
                        dCmd.CommandText = dSql;
                        dCmd.Connection = cnn;
                        Parametrizar(dCmd, similar);
                        dCmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Similar", similar.CodOriginal, "ALTE", similar.CodSimilar);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoSimilarDAL - Falha na alteração de similar de produto. \n" + ex.Message);
                    }
                    // msgErro is "" here, because any non-empty validation result has already
                    // thrown.
                    return msgErro;
                }
            }
        }
        /// <summary>
        /// Deletes the pair in whichever order it is stored, throwing first if no such link exists;
        /// links to third products made by Incluir remain.
        /// </summary>
        public static string Excluir(ProdutoSimilar similar)
        {
            string msgErro = "";
            if (!Existe(similar.CodOriginal, similar.CodSimilar))
            {
                throw new Exception("Não existe o similar " + similar.CodSimilar.Trim() + " do produto " + similar.CodOriginal.Trim());
            }
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand dCmd = cnn.CreateCommand())
                {
                    cnn.Open();
                    try
                    {
                        string dSql = "";
                        dSql += " delete from ProdutosSimilares ";
                        dSql += " where (Produto = @CodOriginal and ProdutoSimilar = @CodSimilar) ";
                        dSql += "    or (Produto = @CodSimilar and ProdutoSimilar = @CodOriginal) ";
                        dCmd.CommandText = dSql;
                        dCmd.Parameters.Clear();
                        dCmd.Parameters.Add(new SqlParameter("@CodOriginal", similar.CodOriginal));
                        dCmd.Parameters.Add(new SqlParameter("@CodSimilar", similar.CodSimilar));
                        dCmd.ExecuteNonQuery();
                        // The log key joins both codes with a space, whereas Incluir and Alterar
                        // key the entry by CodOriginal.
                        LoggDAL.Incluir("Similar", similar.CodOriginal + " " + similar.CodSimilar, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoSimilarDAL - Falha na exclusão de similar de produto. \n" + ex.Message);
                    }
                    return msgErro;
                }
            }
        }
        /// <summary>
        /// Deletes every link in which the product appears in either column, with no existence
        /// check, so a product without links deletes nothing; one log entry is written either way.
        /// </summary>
        public static string Limpar(Produto produto)
        {
            string msgErro = "";
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand dCmd = cnn.CreateCommand())
                {
                    cnn.Open();
                    try
                    {
                        string dSql = "";
                        dSql += " delete from ProdutosSimilares ";
                        dSql += " where Produto = @CodOriginal  or ProdutoSimilar = @CodOriginal ";
                        dCmd.CommandText = dSql;
                        dCmd.Parameters.Clear();
                        dCmd.Parameters.Add(new SqlParameter("@CodOriginal", produto.Codigo));
                        dCmd.ExecuteNonQuery();
                        LoggDAL.Incluir("Similar", produto.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoSimilarDAL - Falha na limpeza de similar de produto. \n" + ex.Message);
                    }
                    return msgErro;
                }
            }
        }
        /// <summary>
        /// Concatenates the messages of the four checks, each ending in a newline. An empty result
        /// means the link is valid, and Incluir and Alterar throw on anything else.
        /// </summary>
        public static string Consistir(ProdutoSimilar similar)
        {
            string msgErro = "";
            msgErro += ConsistirCodigoOriginal(similar.CodOriginal);
            msgErro += ConsistirCodigoSimilar(similar.CodSimilar);
            msgErro += ConsistirProporcao(similar.Proporcao.ToString());
            msgErro += ConsistirTipo(similar.Tipo);
            return msgErro;
        }
        /// <summary>
        /// Valid only when ProdutoDAL.Existe finds the trimmed code; returns "" or the message with
        /// a newline.
        /// </summary>
        public static string ConsistirCodigoOriginal(string x)
        {
            string msgErro = "";
            if (!ProdutoDAL.Existe(x.Trim()))
            {
                return msgErro = "Código original do produto inválido. " + x.Trim() + Environment.NewLine;
            }
            return msgErro;
        }
        /// <summary>
        /// Applies the same ProdutoDAL.Existe test as ConsistirCodigoOriginal to the similar code.
        /// </summary>
        public static string ConsistirCodigoSimilar(string x)
        {
            string msgErro = "";
            if (!ProdutoDAL.Existe(x.Trim()))
            {
                return msgErro = "Código original do produto inválido. " + x.Trim() + Environment.NewLine;
            }
            return msgErro;
        }
        public static string ConsistirTipo(string x) // Padrão String F-Fiscal, M-Material, A-Ambos
        {
            string msgErro = "";
            // Any non-empty result from Util.ConsistirFaixa against ProdutoSimilar.TiposValidos
            // marks the type invalid.
            if (!Modelo._Util.Util.ConsistirFaixa(x, ProdutoSimilar.TiposValidos).Equals("")) msgErro = "Tipo de similaridade inválido. " + x.Trim() + Environment.NewLine;
            return msgErro;
        }
        public static string ConsistirProporcao(string x)
        {
            string msgErro = "";
            // The proportion is checked in its string form; any non-empty result from
            // Util.ConsistirNum marks it invalid.
            if (!Modelo._Util.Util.ConsistirNum(x, 8, 0.0001M, 2000).Equals("")) msgErro = "Proporção inválida. " + x.Trim() + Environment.NewLine;
            return msgErro;
        }
        /// <summary>
        /// Clearing first lets this be called repeatedly on one command. The four names match the
        /// placeholders in both the insert and the update.
        /// </summary>
        public static void Parametrizar(SqlCommand command, ProdutoSimilar similar)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@CodOriginal", similar.CodOriginal));
            command.Parameters.Add(new SqlParameter("@CodSimilar", similar.CodSimilar));
            command.Parameters.Add(new SqlParameter("@Proporcao", similar.Proporcao));
            command.Parameters.Add(new SqlParameter("@Tipo", similar.Tipo));
        }
        /// <summary>
        /// Replaces produto.Similares with every link that involves produto.Codigo, with names from
        /// Produtos, a readable TipoNome and the other product's Saldo, and turns each row so that
        /// produto is CodOriginal. Rows are ordered by the stored ProdutoSimilar code, before any
        /// flip.
        /// </summary>
        public static void GetTable(Produto produto)
        {
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand dCmd = cnn.CreateCommand();
                dCmd.Connection = cnn;
                string dSql = "";

                dSql = "";
                dSql += " select ";
                dSql += "      ProdutosSimilares.Produto as CodOriginal, ";
                dSql += "      P1.Nome as NomeOriginal, ";
                dSql += "      ProdutosSimilares.ProdutoSimilar as CodSimilar, ";
                dSql += "      P2.Nome as NomeSimilar, ";
                dSql += "      ProdutosSimilares.Proporcao, ";
                dSql += "      ProdutosSimilares.Tipo as Tipo, ";
                dSql += "      case ";
                dSql += "         when ProdutosSimilares.Tipo = 'A' then 'Ambos' ";
                dSql += "         when ProdutosSimilares.Tipo = 'M' then 'Material' ";
                dSql += "         when ProdutosSimilares.Tipo = 'F' then 'Fiscal' ";
                dSql += "       else ProdutosSimilares.Tipo ";
                dSql += "       end as TipoNome, ";
                // Saldo is the stock of whichever stored column is not this product. After a row is
                // flipped below it is the balance of the product that ends up as CodSimilar, which
                // is the other product.
                dSql += "       (select top 1 coalesce(Produtos.Saldo, 0) from Produtos where Produtos.Codigo = case when ProdutosSimilares.ProdutoSimilar = @Codigo then ProdutosSimilares.Produto else ProdutosSimilares.ProdutoSimilar end) as Saldo  ";
                // A link whose code has no Produtos row drops out of this join.
                dSql += "  from ProdutosSimilares, Produtos P1, Produtos P2 ";
                dSql += " where (ProdutosSimilares.Produto = @Codigo or ProdutosSimilares.ProdutoSimilar = @Codigo) ";
                dSql += "   and P1.Codigo = ProdutosSimilares.Produto ";
                dSql += "   and P2.Codigo = ProdutosSimilares.ProdutoSimilar ";
                dSql += " order by P2.Codigo ";
                try
                {
                    dCmd.CommandText = dSql;
                    dCmd.Parameters.Clear();
                    dCmd.Parameters.Add(new SqlParameter("@Codigo", produto.Codigo));
                    using (SqlDataReader dr = dCmd.ExecuteReader())
                    {
                        // The list is cleared only after ExecuteReader succeeds, so a query that
                        // fails there leaves the old entries.
                        produto.Similares.Clear();
                        while (dr.Read())
                        {
                            ProdutoSimilar similar = new ProdutoSimilar();
                            similar.CodOriginal = dr["CodOriginal"].ToString().Trim();
                            similar.NomeOriginal = dr["NomeOriginal"].ToString().Trim();
                            similar.CodSimilar = dr["CodSimilar"].ToString().Trim();
                            similar.NomeSimilar = dr["NomeSimilar"].ToString().Trim();
                            similar.Proporcao = decimal.Parse(dr["Proporcao"].ToString());
                            similar.Tipo = dr["Tipo"].ToString().Trim();
                            similar.TipoNome = dr["TipoNome"].ToString().Trim();
                            similar.Saldo = decimal.Parse(dr["Saldo"].ToString());
                            // Faz a inversão inversão para o nosso código ser sempre o primeiro
                            if (similar.CodSimilar == produto.Codigo)
                            {
                                string x = similar.CodSimilar;
                                similar.CodSimilar = similar.CodOriginal;
                                similar.CodOriginal = x;
                                x = similar.NomeSimilar;
                                similar.NomeSimilar = similar.NomeOriginal;
                                similar.NomeOriginal = x;
                                // Example: row (X, P, 4) loaded for P becomes (P, X, 0.25). A zero
                                // Proporcao stays zero instead of being divided. Tipo and Saldo
                                // are left as read.
                                if (similar.Proporcao != 0)
                                {
                                    similar.Proporcao = ((decimal)1.000) / similar.Proporcao;
                                }
                            }
                            produto.Similares.Add(similar);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSimilarDAL - Falha na leitura da tabela de similares de produto. \n" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Appends to similares, without clearing it, both codes of every link touching
        /// codOriginal, then of every link touching codSimilar. The two queries run one after
        /// another on one command, and the first reader is closed before the second starts. Only
        /// direct links are found, not links of links.
        /// </summary>
        public static void GetSimilares(IList<string> similares, string codOriginal, string codSimilar)
        {
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand dCmd = cnn.CreateCommand();
                dCmd.Connection = cnn;

                string dSql = "";
                dSql += " select ";
                dSql += "      ProdutosSimilares.Produto as CodOriginal, ";
                dSql += "      ProdutosSimilares.ProdutoSimilar as CodSimilar ";
                dSql += "  from ProdutosSimilares ";
                dSql += " where (ProdutosSimilares.Produto = @Codigo or ProdutosSimilares.ProdutoSimilar = @Codigo) ";
                try
                {
                    dCmd.CommandText = dSql;
                    dCmd.Parameters.Clear();
                    dCmd.Parameters.Add(new SqlParameter("@Codigo", codOriginal));
                    using (SqlDataReader dr = dCmd.ExecuteReader())
                    {

                        while (dr.Read())
                        {
                            // Both columns are added because the searched code may sit in either
                            // one, so the searched code itself is added once per row.
                            similares.Add(dr["CodOriginal"].ToString().Trim());
                            similares.Add(dr["CodSimilar"].ToString().Trim());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSimilarDAL - Falha na leitura da similares de outros similares - Parte 1. \n" + ex.Message);
                }
                // Same query as the first part with @Codigo rebound to codSimilar; clearing the
                // parameters keeps a single @Codigo.
                dSql = "";
                dSql += " select ";
                dSql += "      ProdutosSimilares.Produto as CodOriginal, ";
                dSql += "      ProdutosSimilares.ProdutoSimilar as CodSimilar ";
                dSql += "  from ProdutosSimilares ";
                dSql += " where (ProdutosSimilares.Produto = @Codigo or ProdutosSimilares.ProdutoSimilar = @Codigo) ";
                try
                {
                    dCmd.CommandText = dSql;
                    dCmd.Parameters.Clear();
                    dCmd.Parameters.Add(new SqlParameter("@Codigo", codSimilar));
                    using (SqlDataReader dr = dCmd.ExecuteReader())
                    {

                        while (dr.Read())
                        {
                            similares.Add(dr["CodOriginal"].ToString().Trim());
                            similares.Add(dr["CodSimilar"].ToString().Trim());
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSimilarDAL - Falha na leitura da similares de outros similares - Parte 2. \n" + ex.Message);
                }
            }
        }
    }
}
