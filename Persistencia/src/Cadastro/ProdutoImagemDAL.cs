/*
 * Reads and writes the images linked to products, using the ProdutosImagens table joined to
 * Imagens, where each image's content is stored compressed and is unpacked by SQL Server's
 * DECOMPRESS and cast back to nvarchar text. The read methods build ProdutoImagem objects, and
 * each row's position in the result becomes the index given to both the Imagem and the
 * ProdutoImagem constructors. Saving replaces a product's whole gallery: it deletes every link for
 * the product, then inserts the list again sorted by Ordem. The overloads that take a SqlCommand
 * run on the caller's connection and transaction, while the other overloads open their own
 * connection and, for writes, commit and then log the change in Logg.
 * ListarCodigosProdutosAPartirLogg reads those Logg entries back to find which products changed
 * after a given log number, and FiltraQuery adds optional filters and ordering to any command
 * whose text is already set.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util;
using Persistencia._Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Stateless: every member is static and each call either opens its own SqlConnection or works
    /// on the command it is given, so nothing is shared between calls except the database.
    /// </summary>
    public class ProdutoImagemDAL
    {
        /// <summary>
        /// Search by optional filters: the base query has no WHERE of its own, so the rows that
        /// come back depend only on what FiltraQuery adds from parametros; with null parametros
        /// every product image link is read.
        /// </summary>
        public static List<ProdutoImagem> LerImagensProduto(ParametrosPesquisaProdutoImagem parametros)
        {
            // Criando a lista de produto
            List<ProdutoImagem> listaProdutosImagens = new List<ProdutoImagem>();
            // Variavel de recuperação de dados.
            SqlDataReader leitor = null;
            
            // Criando a query de pesquisa dos dados das imagens do produto.
            string query =
                $@" SELECT 
                	ProdutosImagens.Produto,
                	ProdutosImagens.Imagem,
                    ProdutosImagens.FlagPrincipal,
                    ProdutosImagens.FlagEcommerce,
                    Imagens.Nome,
                    Imagens.Descricao,
                    ProdutosImagens.Ordem,
                    cast(decompress(Imagens.Conteudo) AS nvarchar(MAX)) AS Conteudo
                 FROM ProdutosImagens
                 INNER JOIN Imagens ON Imagens.Id = ProdutosImagens.Imagem";

            // The connection is disposed when the using block ends, including when the catch below
            // rethrows.
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    //Abrindo a conexao com o banco de dados.
                    conexao.Open();

                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        // Setando a conexao
                        command.Connection = conexao;

                        // Setando os parametros do comando sql.
                        command.CommandText = query;

                        // Must run after CommandText is set, because FiltraQuery works on the text
                        // already in the command and appends the order by clause at the end of it.
                        FiltraQuery(command, parametros);

                        // Executando o comando sql preenchendo o leitor com os dados retornado do select.
                        using (leitor = command.ExecuteReader())
                        {
                            // i counts rows as they are read, so the first row gets 0, the second
                            // 1 and so on; it follows the reader's order, not the Ordem column.
                            int i = 0;
                            if (leitor == null)
                            {
                                return new List<ProdutoImagem>();
                            }

                            // Lendo os dados das imagens do produto.
                            while (leitor.Read())
                            {
                                // Both objects receive the same i, so the image and its link share
                                // one position index.
                                Imagem imagem = new Imagem(
                                    leitor["Imagem"].ConverteParaInteiro(),
                                    leitor["Nome"].ConverteParaString(),
                                    leitor["Descricao"].ConverteParaString(),
                                    leitor["Conteudo"].ConverteParaString(),
                                    i);

                                ProdutoImagem produtoImagem = new ProdutoImagem(
                                    leitor["Produto"].ConverteParaString(),
                                    imagem,
                                    leitor["FlagPrincipal"].ConverteParaString(),
                                    leitor["FlagEcommerce"].ConverteParaString(),
                                    i);

                                listaProdutosImagens.Add(produtoImagem);
                                // Incremented only after Add, so each index matches the item's
                                // position in listaProdutosImagens.
                                i++;
                            }
                        }
                    }

                    // With no matching rows the list is returned empty, not null.
                    return listaProdutosImagens;
                }
                catch (Exception ex)
                {
                    // Any failure, from opening the connection through reading the rows, is
                    // rethrown as a plain Exception whose message is this prefix followed by the
                    // original message.
                    throw new Exception("ProdutoImagemDAL - Falha na leitura de LerGaleriaProduto. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns one image for the product, or null when the product has no image links.
        /// </summary>
        public static ProdutoImagem LerImagePrincipalProduto(string codigoProduto)
        {
            // top 1 with ORDER BY FlagPrincipal DESC puts a link flagged S ahead of one flagged N,
            // so the main image is chosen when there is one and some other image otherwise.
            string query =
                @"SELECT top 1 ProdutosImagens.Produto,
                       ProdutosImagens.Imagem,
                       ProdutosImagens.FlagPrincipal,
                       ProdutosImagens.FlagEcommerce,
                       Imagens.Nome,
                       Imagens.Descricao,
                       ProdutosImagens.Ordem,
                       cast(decompress(Imagens.Conteudo) AS nvarchar(MAX)) AS Conteudo
            FROM ProdutosImagens
            INNER JOIN Imagens ON Imagens.Id = ProdutosImagens.Imagem
            WHERE ProdutosImagens.Produto = @Codigo
            ORDER BY FlagPrincipal DESC";

            // Criando a conexão com o banco de dados.
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // Criando a lista de produto.
                ProdutoImagem produtoImagem = null;

                try
                {
                    connection.Open();

                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Setando os parametros do comando sql.
                        command.Connection = connection;
                        command.CommandText = query;

                        // Setando os parametros de pesquisa do comando sql.
                        command.Parameters.Clear();
                        // The product code is bound as a parameter, not concatenated, so its value
                        // never changes the SQL text.
                        command.Parameters.Add(new SqlParameter("@Codigo", codigoProduto));

                        // Executando o comando sql preenchendo o leitor com os dados retornado do select.
                        using (var leitor = command.ExecuteReader())
                        {
                            if (leitor == null)
                            {
                                return null;
                            }

                            // The loop runs at most once because of top 1, so i stays 0 and the
                            // result always carries index 0.
                            int i = 0;

                            // Lendo os dados dos campos descritos na query.
                            while (leitor.Read())
                            {
                                Imagem imagem = new Imagem(
                                    leitor["Imagem"].ConverteParaInteiro(),
                                    leitor["Nome"].ConverteParaString(),
                                    leitor["Descricao"].ConverteParaString(),
                                    leitor["Conteudo"].ConverteParaString(),
                                    i);

                                // Overwrites produtoImagem on each row; with top 1 there is at
                                // most one, and null is kept when there are none.
                                produtoImagem = new ProdutoImagem(
                                    leitor["Produto"].ConverteParaString(),
                                    imagem,
                                    leitor["FlagPrincipal"].ConverteParaString(),
                                    leitor["FlagEcommerce"].ConverteParaString(),
                                    i);
                            }
                        }
                    }

                    // Reaching here without any row read returns null, so callers must check for
                    // it.
                    return produtoImagem;
                }
                catch (Exception ex)
                {
                    throw new Exception(
                        "ProdutoImagemDAL - Falha na leitura de LerGaleriaProduto. \n" + ex.Message);
                }
            }
        }

        
        /// <summary>
        /// Gallery of one product in Ordem order; the Produto column is not selected, so the
        /// ProdutoImagem constructor used here takes no product code.
        /// </summary>
        public static List<ProdutoImagem> LerImagensProduto(string codigoProduto)
        {
            // Trimming before the check means a code made only of spaces counts as empty, and the
            // trimmed value is the one sent to the query.
            codigoProduto = codigoProduto?.Trim();
            if (String.IsNullOrEmpty(codigoProduto))
            {
                // Empty or null codes return an empty list without opening any connection.
                return new List<ProdutoImagem>();
            }

            List<ProdutoImagem> listaProdutosImagens = new List<ProdutoImagem>();

            // ORDER BY p.Ordem makes the index i follow the stored order, for example Ordem values
            // 3, 5 and 9 become indexes 0, 1 and 2.
            string query =
                @"SELECT p.Imagem,
                    p.FlagPrincipal,
                    p.FlagEcommerce,
                    i.Nome,
                    i.Descricao,
                    p.Ordem,
                    cast(decompress(i.Conteudo) AS nvarchar(MAX)) AS Conteudo
                FROM ProdutosImagens p
                INNER JOIN Imagens i ON i.Id = p.Imagem
                WHERE Produto = @Codigo
                ORDER BY p.Ordem";
            // Criando a conexão com o banco de dados.
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {

                    connection.Open();


                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Setando os parametros do comando sql.
                        command.Connection = connection;
                        command.CommandText = query;

                        // Setando os parametros de pesquisa do comando sql.
                        command.Parameters.Clear();
                        // Parameters.Clear on a command just created by CreateCommand leaves it
                        // empty; the single @Codigo parameter is all the query uses.
                        command.Parameters.Add(new SqlParameter("@Codigo", codigoProduto));

                        // Executando o comando sql preenchendo o leitor com os dados retornado do select.
                        using (var leitor = command.ExecuteReader())
                        {
                            int i = 0;
                            if (leitor == null)
                            {
                                return new List<ProdutoImagem>();
                            }

                            // Lendo os dados dos campos descritos na query.
                            while (leitor.Read())
                            {
                                ProdutoImagem produtoImagem = new ProdutoImagem(
                                             new Imagem(
                                             leitor["Imagem"].ConverteParaInteiro(),
                                             leitor["Nome"].ConverteParaString(),
                                             leitor["Descricao"].ConverteParaString(),
                                             leitor["Conteudo"].ConverteParaString(),
                                             i),
                                             leitor["FlagPrincipal"].ConverteParaString(),
                                             leitor["FlagEcommerce"].ConverteParaString(),
                                             i);


                                listaProdutosImagens.Add(produtoImagem);
                                i++;
                            }
                        }
                    }

                    // Empty list when the product has no linked images.
                    return listaProdutosImagens;
                }
                catch (Exception ex)
                {
                    // Same wrapping as the other readers, with the same message prefix.
                    throw new Exception("ProdutoImagemDAL - Falha na leitura de LerGaleriaProduto. \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same query and result as LerImagensProduto(string) but runs on a command supplied by the
        /// caller, so it shares that command's connection and transaction; the command must already
        /// have an open connection.
        /// </summary>
        public static List<ProdutoImagem> LerGaleriaProduto(string codigoProduto, SqlCommand command)
        {
            // A blank or null code returns an empty list before the command is touched, so its
            // text and parameters stay as the caller left them.
            codigoProduto = codigoProduto?.Trim();
            if (String.IsNullOrEmpty(codigoProduto))
            {
                return new List<ProdutoImagem>();
            }

            List<ProdutoImagem> listaProdutosImagens = new List<ProdutoImagem>();

            string query =
                @"
                select
                p.Imagem,
                p.FlagPrincipal,
                p.FlagEcommerce,
                i.Nome,
                i.Descricao,
                p.Ordem,
                cast(decompress(i.Conteudo) as nvarchar(max)) as Conteudo
                from ProdutosImagens p
                inner join Imagens i on i.Id = p.Imagem
                where Produto = @Codigo
                order by p.Ordem";
            try
            {
                // The caller's CommandText is replaced, so the command cannot be reused for its
                // previous statement without setting it again.
                command.CommandText = query;

                //Limpando  regua de parametros do objeto command.
                command.Parameters.Clear();

                // Setando os parametros do comando sql.
                command.Parameters.Add(new SqlParameter("@Codigo", codigoProduto));
                // Executando o comando sql preenchendo o leitor com os dados retornado do select.
                using (var leitor = command.ExecuteReader())
                {
                    // Same position index as the other readers: row order from ORDER BY p.Ordem,
                    // counted from 0.
                    int i = 0;
                    if (leitor == null)
                    {
                        return new List<ProdutoImagem>();
                    }

                    // Lendo os dados dos campos descritos na query.
                    while (leitor.Read())
                    {
                        // Values are converted with Convert.ToInt32 and ToString instead of the
                        // Util extension methods; Convert.ToInt32 throws on a DBNull Imagem, which
                        // then surfaces as the wrapped exception below.
                        ProdutoImagem produtoImagem = new ProdutoImagem(
                            new Imagem(
                            Convert.ToInt32(leitor["Imagem"]),
                            leitor["Nome"].ToString(),
                            leitor["Descricao"].ToString(),
                            leitor["Conteudo"].ToString(),
                            i),
                            leitor["FlagPrincipal"].ToString(),
                            leitor["FlagEcommerce"].ToString(),
                            i);

                        listaProdutosImagens.Add(produtoImagem);
                        i++;
                    }
                }

                return listaProdutosImagens;
            }
            catch (Exception ex)
            {
                // The message names this overload's signature to tell it apart from the
                // LerImagensProduto(string) failure text.
                throw new Exception("ProdutoImagemDAL - Falha na leitura de LerGaleriaProduto(string codigoProduto, SqlCommand command). \n" + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the stored gallery of one product with listaImagens on the caller's command;
        /// the command must have an open connection and, for an all-or-nothing save, a transaction,
        /// since the delete and each insert run as separate statements.
        /// </summary>
        public static string Gravar(string codigoProduto, List<ProdutoImagem> listaImagens, SqlCommand command)
        {
            // Nothing ever assigns retorno, so a successful save returns an empty string and any
            // failure is thrown instead.
            string retorno = "";

            try
            {
                string query = "";
                // Every existing link for the product is deleted first, so images absent from
                // listaImagens are removed and the inserts below cannot collide with old rows.
                query += " delete from ProdutosImagens where Produto = @Codigo ";

                command.CommandText = query;
                // Limpando regua de parametros do objeto command.
                command.Parameters.Clear();

                // Setando os parametros do comando sql.
                command.Parameters.Add(new SqlParameter("@Codigo", codigoProduto));
                command.ExecuteNonQuery();

                //Ordenar lista pela ordem
                listaImagens = listaImagens.OrderBy(x => x.Ordem).ToList();

                // An empty list inserts nothing, leaving the product with no images after the
                // delete.
                for (int i = 0; i < listaImagens.Count; i++)
                {
                    // Each item becomes one insert, in ascending Ordem.
                    ProdutoImagem produtoGaleria = listaImagens[i];
                    query = "";
                    query += " insert into ProdutosImagens ( ";
                    query += " Produto,  ";
                    query += " Imagem, ";
                    query += " FlagPrincipal, ";
                    query += " FlagECommerce, ";
                    query += " Ordem ";
                    query += " ) values ( ";
                    query += " @Produto,  ";
                    query += " @Imagem, ";
                    query += " @FlagPrincipal, ";
                    query += " @FlagECommerce, ";
                    query += " @Ordem ";
                    query += ") ";

                    // The same command is reused for every row, so parameters must be cleared each
                    // time or the previous row's names would be added twice.
                    command.CommandText = query;
                    // Limpando regua de parametros do objeto command.
                    command.Parameters.Clear();

                    // Setando os parametros do comando sql.
                    command.Parameters.Add(new SqlParameter("@Produto", codigoProduto));
                    // Only the image Id is stored; the image content itself is not written by this
                    // method.
                    command.Parameters.Add(new SqlParameter("@Imagem", produtoGaleria.Imagem.Id));
                    // The flags are stored through their string forms, which the readers load back
                    // from FlagPrincipal and FlagEcommerce as text.
                    command.Parameters.Add(new SqlParameter("@FlagPrincipal", produtoGaleria.StringFlagPrincipal));
                    command.Parameters.Add(new SqlParameter("@FlagECommerce", produtoGaleria.StringFlagECommerce));
                    // The item's own Ordem is stored, not its position after sorting, so gaps such
                    // as 1, 4, 10 are kept.
                    command.Parameters.Add(new SqlParameter("@Ordem", produtoGaleria.Ordem));
                    command.ExecuteNonQuery();
                }

                return retorno;
            }
            catch (Exception ex)
            {
                // The delete and the inserts share this message, so it does not tell which
                // statement failed.
                throw new Exception("ProdutoImagemDAL - Falha na gravação de GaleriaProduto. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Opens its own connection and transaction around the command-based Gravar, commits, then
        /// logs the change.
        /// </summary>
        public static string Gravar(string codigoProduto, List<ProdutoImagem> listaImagens)
        {
            // Erro a ser retornado por esse método
            string erro = "";

            // The checks add up, so with both arguments invalid the returned text holds both
            // messages one after the other.
            if (String.IsNullOrEmpty(codigoProduto))
            {
                erro += "Parametro codigoProduto não pode ser nulo ou em branco.";
            }
            // A null list is rejected here, while an empty list is accepted and clears the
            // product's gallery.
            if (listaImagens == null)
            {
                erro += "Parametro listaImagens não pode ser nulo.";
            }
            if (!String.IsNullOrEmpty(erro))
            {
                // Validation errors are returned as text, not thrown, and nothing reaches the
                // database in that case.
                return erro;
            }
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                // If Gravar throws, Commit is skipped and disposing the SqlTransaction rolls back
                // the uncommitted delete and inserts; the exception then reaches the caller.
                using (var transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Adcionando informação de transaction ao command.
                        command.Transaction = transaction;

                        // The command is created on the connection and given the transaction
                        // before the inner Gravar runs, which every statement there depends on.
                        erro = Gravar(codigoProduto, listaImagens, command);
                        command.Transaction.Commit();
                        // The log entry is written only after a successful commit, with table
                        // GaleriaProduto and operation INCL, which matches the filter in
                        // ListarCodigosProdutosAPartirLogg.
                        LoggDAL.Incluir("GaleriaProduto", codigoProduto, "INCL", "");
                    }
                }
            }

            return erro;
        }

        /// <summary>
        /// Deletes every image link of the product on the caller's command; the Imagens rows
        /// themselves are not deleted.
        /// </summary>
        public static string Remover(string codigoProduto, SqlCommand command)
        {
            // As in Gravar, success returns an empty string and failures are thrown.
            string retorno = "";

            try
            {
                string query = "";
                query += " delete from ProdutosImagens where Produto = @Codigo ";

                command.CommandText = query;
                // Limpando regua de parametros do objeto command.
                command.Parameters.Clear();

                // Setando os parametros do comando sql.
                command.Parameters.Add(new SqlParameter("@Codigo", codigoProduto));
                // A product with no links deletes zero rows and still counts as success.
                command.ExecuteNonQuery();
                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoImagemDAL - Falha na gravação de GaleriaProduto. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Opens its own connection and transaction around the command-based Remover, commits, then
        /// logs the removal.
        /// </summary>
        public static string Remover(string codigoProduto)
        {
            // Erro a ser retornado por esse método
            string erro = "";

            // Only null or empty codes are rejected; unlike the readers, the code is not trimmed
            // here.
            if (String.IsNullOrEmpty(codigoProduto))
            {
                erro += "Parametro codigoProduto não pode ser nulo ou em branco.";
            }

            if (!String.IsNullOrEmpty(erro))
            {
                return erro;
            }
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (var transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Adcionando informação de transaction ao command.
                        command.Transaction = transaction;

                        // An exception from Remover skips Commit, and the transaction is rolled
                        // back when disposed.
                        erro = Remover(codigoProduto, command);
                        command.Transaction.Commit();
                        // Logged as EXCL under GaleriaProduto only after the delete has been
                        // committed.
                        LoggDAL.Incluir("GaleriaProduto", codigoProduto, "EXCL", "");
                    }
                }
            }

            return erro;
        }

        /// <summary>
        /// Finds products whose galleries were logged as changed after ultimoNumeroProcessado and
        /// reports through ultimoNumeroAtualizar the highest log number seen, for the caller to
        /// save as the next starting point.
        /// </summary>
        public static List<string> ListarCodigosProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoImagem filtros)
        {
            // An out parameter must be assigned before the method returns, so it starts as the
            // value passed in.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            // Variaveis para armazenar retorno do método.
            SqlDataReader leitor = null;
            // DISTINCT in the query means each product code appears once, however many log entries
            // it has.
            List<string> codigosProdutos = new List<string>();

            // Criando a query com os campos a serem retornados.
            string query =
                @"select  DISTINCT 
                    Logg.Codigo AS Codigo 
                from  
                    Logg 
                    INNER JOIN ProdutosImagens ON ProdutosImagens.Produto = Logg.Codigo 
                    INNER JOIN Imagens ON Imagens.Id = ProdutosImagens.Imagem
                where   
                    Logg.Numero > @UltimoNumeroProcessado  
                    and Logg.Codigo  <> ''  
                    and Logg.Codigo is not null  
                    and lower(trim(Logg.Tabela)) in ('GaleriaProduto')  
                    and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')";

            // The max is read before the list so that no entry is lost: one logged between the two
            // queries has a number above this max and is picked up again on the next run, while
            // entries above ultimoNumeroProcessado are still listed now; for example, with 100
            // processed and max 120, entries 101 to 120 are listed and 120 is returned.
            string queryMax =
                @"select  
                    Max(Logg.Numero) as Numero 
                from Logg ";

            //Aberturoa da conexão com o banco de dados.
            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        //Criando a query para descobrir o último numero da tabela Logg.
                        command.Connection = conexao;
                        // queryMax has no @UltimoNumeroProcessado placeholder, so the parameter
                        // added for it has no effect on the scalar result.
                        command.CommandText = queryMax;
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));


                        //Abrindo a conexao com o banco de dados.
                        conexao.Open();
                        //Atribuido  ao parametro de saida, o item retornado pelo select de pesquisa do último número da Logg.
                        ultimoNumeroAtualizar = Util.ConverteParaInteiro(command.ExecuteScalar());


                        
                        
                        // The inner joins keep only products that still have at least one image
                        // link, so a product whose links were all removed does not appear even
                        // when its log entry matches.
                        command.CommandText = query;
                        // Clearing first drops the parameter added for queryMax, so
                        // @UltimoNumeroProcessado is not declared twice when it is added again
                        // below.
                        command.Parameters.Clear();
                        // Filters are appended after the WHERE of query, and any order by comes at
                        // the very end of the text.
                        FiltraQuery(command, filtros);
                        // Setando os parametros de pesquisa do comando sql.
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));

                        using (leitor = command.ExecuteReader())
                        {
                            while (leitor.Read())
                            {
                                // Adicionando os dados recuperados na instania do objeto e na lista de itens de nota.
                                codigosProdutos.Add(
                                    leitor["Codigo"].ConverteParaString()
                                );
                            }
                        }
                    }
                }

                // Returns an empty list when no matching log entry exists, with
                // ultimoNumeroAtualizar still set from queryMax.
                return codigosProdutos;
            }
            catch (Exception ex)
            {
                // Failures from either query are wrapped, with a message prefix naming ProdutoDAL.
                throw new Exception("ProdutoDAL - Falha na leitura de ListarCodigosProdutosAPartirLogg.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Appends the optional conditions from parametros to the command's existing text and
        /// parameters and returns the same command; the text must already be set, since the order
        /// by is added with +=.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaProdutoImagem parametros)
        {
            // With no parameters the command is returned untouched, with no filters and no
            // ordering.
            if (parametros == null)
            {
                return command;
            }

            // Each field is passed to UtilPersistencia.FiltraQuery with the connector and and the
            // full table-qualified column name, which the caller's query must join for the
            // condition to resolve.
            UtilPersistencia.FiltraQuery("ProdutosImagens.Imagem", parametros.IDImagem, command, "and", "");
            UtilPersistencia.FiltraQuery("ProdutosImagens.Produto", parametros.CodigoProduto, command, "and", "");
            UtilPersistencia.FiltraQuery("Imagens.Nome", parametros.NomeImagem, command, "and", "");
            UtilPersistencia.FiltraQuery("Imagens.Descricao", parametros.DescricaoImagem, command, "and", "");

            // Principal is a boolean, so only true filters on FlagPrincipal = S; false adds no
            // condition.
            if (parametros.Principal)
            {
                UtilPersistencia.FiltraQuery("ProdutosImagens.FlagPrincipal", new ValorClausulaSQL("S", Modelo._Util.Enums.EnumSQLClausulaOperador.Equals), command, "and", "");
            }

            // Whenever Ecommerce is non-null, the added condition is FlagEcommerce = S.
            if (parametros.Ecommerce != null)
            {
                UtilPersistencia.FiltraQuery("ProdutosImagens.FlagEcommerce", new ValorClausulaSQL("S", Modelo._Util.Enums.EnumSQLClausulaOperador.Equals), command, "and", "");
            }

            // CampoOrdenacao is concatenated into the SQL text, not bound as a parameter, so it is
            // accepted only as a comma-separated list of column names (letters, digits, underscores,
            // dots and square brackets), each optionally followed by asc or desc. Any other value is
            // silently ignored and no ordering is added.
            if (!Util.StringVaziaNulaEmBranco(parametros.CampoOrdenacao)
                && Regex.IsMatch(parametros.CampoOrdenacao, @"^\s*[\w\.\[\]]+(\s+(asc|desc))?(\s*,\s*[\w\.\[\]]+(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase))
            {
                // Because this is appended last, it follows every condition added above; for
                // example, CampoOrdenacao of Ordem desc, Imagens.Nome yields order by Ordem desc,
                // Imagens.Nome.
                command.CommandText += $" order by {parametros.CampoOrdenacao} ";
            }

            // The same command instance is returned, so a caller may ignore the result or chain on
            // it.
            return command;
        }
    }
}
