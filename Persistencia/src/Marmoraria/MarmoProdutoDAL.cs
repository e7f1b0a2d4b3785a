/*
 * Reads, lists, inserts, updates and deletes rows of the MarmoProdutos table through ADO.NET, and
 * each public method opens its own SqlConnection from the configured connection string. Reads map
 * each row into a MarmoProduto by column name, then fill its nested Produto through
 * Cadastro.ProdutoDAL.Ler. Incluir and Alterar run in the same order: Consistir gathers per-field
 * error lines, Existe checks presence, Parametrizar binds the values, and Cadastro.LoggDAL.Incluir
 * records the action. Database failures are rethrown as a new Exception whose message is the class
 * name, a short description and the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Marmoraria;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Persistencia.Marmoraria
{
    /// <summary>
    /// Holds no fields or instance state, so every call stands alone and shares nothing but the
    /// connection string read from Modelo.Configuracao.RegraNegocio.
    /// </summary>
    public class MarmoProdutoDAL
    {
        /// <summary>
        /// Fills the passed object in place from the row whose Id equals produto.Id. It returns an
        /// empty string when the row is found and a "not exists" message when it is not, so a
        /// missing row is reported by the return value, not by an exception.
        /// </summary>
        public static string Ler(MarmoProduto produto)
        {
            string msg = "";
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    // The CASE expressions turn stored codes into display names and fall back to
                    // the raw code when no branch matches; for example Tipo 'A' yields
                    // 'Acessório', while an unlisted Tipo 'Z' comes back as 'Z'.
                    string sql =
@"select top 1 
     Id, 
     Produto,
     Nome, 
     Preco,
     Tipo, 
     case
         when Tipo = 'S' then 'Serviço'
         when Tipo = 'A' then 'Acessório'
         when Tipo = 'P' then 'Peça'
     else Tipo
     end as TipoNome,
     FlagExpedivel, 
     TipoMedida,
     case
         when TipoMedida = 'M' then 'Metro Linear'
         when TipoMedida = 'M2' then 'Metro Quadrado'
         when TipoMedida = 'M2' then 'Metro Cúbico'
         when TipoMedida = 'X' then 'Outra'
      else TipoMedida
      end as TipoMedidaNome,
      Status,
      case
         when Status = 'A' then 'Ativo'
         when Status = 'I' then 'Inativo'
      else Status
      end as StatusNome
 from MarmoProdutos 
where Id = @Id ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", produto.Id));
                    // The reader gives no row count up front, so this flag records whether Read
                    // returned at least one row.
                    bool flagObjetoEncontrado = false;
                    using (SqlDataReader registro = command.ExecuteReader())
                    {
                        // *********************************************
                        // Verifica se passou por algum registro (objeto)
                        // ********************************************* 
                        while (registro.Read())
                        {
                            flagObjetoEncontrado = true;
                            // Id and Tipo are copied untrimmed, while the other text columns are
                            // trimmed before they are stored on the object.
                            produto.Id = registro["Id"].ToString();
                            produto.Produto.Codigo = registro["Produto"].ToString();
                            produto.Nome = registro["Nome"].ToString().Trim();
                            // Preco goes through its string form, so a null column becomes an
                            // empty string that decimal.Parse rejects, and the catch below rewraps
                            // that failure.
                            produto.Preco = decimal.Parse(registro["Preco"].ToString());
                            produto.Tipo = registro["Tipo"].ToString();
                            produto.TipoNome = registro["TipoNome"].ToString().Trim();
                            produto.FlagExpedivel = registro["FlagExpedivel"].ToString().Trim();
                            produto.TipoMedida = registro["Tipomedida"].ToString().Trim();
                            produto.Status = registro["Status"].ToString().Trim();
                            produto.TipoMedidaNome = registro["TipoMedidaNome"].ToString().Trim();
                            // Loads the nested product using the code just read, and it runs
                            // inside the loop while this reader is still open. produto.Produto
                            // must already be non-null, because it is dereferenced above.
                            Cadastro.ProdutoDAL.Ler(produto.Produto);
                        }
                    }
                    // msg stays empty on success, so callers treat "" as found.
                    if (!flagObjetoEncontrado)
                    {
                        msg = "Não existe o produto " + produto.Id;
                    }
                }
                catch (Exception erro)
                {
                    // The new exception carries only the inner message text, prefixed with the
                    // class name and a newline.
                    throw new Exception("MarmoProdutoDAL - Falha na leitura de produto. \n" + erro.Message);
                }
                return msg;
            }
        }

        /// <summary>
        /// Returns true when at least one row has this Id. Any database error is rewrapped instead
        /// of returning false.
        /// </summary>
        public static bool Existe(string id)
        {
            bool flagSituacao = true;
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    command.CommandText = "select count(*) from MarmoProdutos where Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));
                    // count(*) yields a SQL int, which ExecuteScalar returns as a boxed Int32, so
                    // the direct cast holds.
                    int i = (int)command.ExecuteScalar();
                    if (i == 0)
                    {
                        flagSituacao = false;
                    }
                    return flagSituacao;
                }
                catch (Exception erro)
                {
                    throw new Exception("MarmoProdutoDAL - Falha em ver se existe de produto. \n" + erro.Message);
                }
            }
        }

        /// <summary>
        /// Returns one new MarmoProduto per row of the table. An empty table gives an empty list
        /// rather than null, and any failure along the way is rewrapped by the outer catch.
        /// </summary>
        public static List<MarmoProduto> Listar()
        {
            // *********************************************
            // Modelo: NÃO EXCLUIR ESTE CÓDIGO.
            // - Regra de acesso as colunas(campos) do banco DEVE SER POR NOME
            // ********************************************* 
            try
            {
                List<MarmoProduto> lista = new List<MarmoProduto>();
                using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    // The where 1 = 1 clause lets further conditions be appended, each starting
                    // with "and", without checking whether a where already exists.
                    string sql =
@" select
     Id, 
     Produto,
     Nome, 
     Preco,
     Tipo, 
     case
         when Tipo = 'S' then 'Serviço'
         when Tipo = 'A' then 'Acessório'
         when Tipo = 'P' then 'Peça'
     else Tipo
     end as TipoNome,
     FlagExpedivel, 
     TipoMedida,
     case
         when TipoMedida = 'M' then 'Metro Linear'
         when TipoMedida = 'M2' then 'Metro Quadrado'
         when TipoMedida = 'M2' then 'Metro Cúbico'
         when TipoMedida = 'X' then 'Outra'
      else TipoMedida
      end as TipoMedidaNome,
      Status,
      case
         when Status = 'A' then 'Ativo'
         when Status = 'I' then 'Inativo'
      else Status
      end as StatusNome
 from MarmoProdutos 
where 1 = 1 ";
                    using (var command = conn.CreateCommand())
                    {
                        command.Connection = conn;
                        command.CommandText = sql;
                        // The connection is opened only after the command is set up, but before
                        // ExecuteReader, which needs an open connection.
                        conn.Open();
                        using (var registro = command.ExecuteReader())
                        {
                            // *********************************************
                            // Verifica se passou por algum registro (objeto)
                            // ********************************************* 
                            while (registro.Read())
                            {
                                MarmoProduto produto = new MarmoProduto();
                                produto.Id = registro["Id"].ToString();
                                produto.Produto.Codigo = registro["Produto"].ToString();
                                produto.Nome = registro["Nome"].ToString().Trim();
                                produto.Preco = decimal.Parse(registro["Preco"].ToString());
                                produto.Tipo = registro["Tipo"].ToString();
                                produto.TipoNome = registro["TipoNome"].ToString().Trim();
                                produto.FlagExpedivel = registro["FlagExpedivel"].ToString().Trim();
                                produto.TipoMedida = registro["Tipomedida"].ToString().Trim();
                                produto.Status = registro["Status"].ToString().Trim();
                                produto.TipoMedidaNome = registro["TipoMedidaNome"].ToString().Trim();
                                // Each row triggers one further ProdutoDAL.Ler, so listing N rows
                                // makes N extra lookups for the nested products.
                                Cadastro.ProdutoDAL.Ler(produto.Produto);
                                lista.Add(produto);
                            }
                        }
                    }
                }
                return lista;
            }
            catch (Exception erro)
            {
                throw new Exception("MarmoProdutoDAL - Falha na lista de produtos. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Validates, rejects an Id that is already stored, inserts the row, then logs it. It
        /// returns "" on success, and every failure path throws instead of returning a message.
        /// </summary>
        public static string Incluir(MarmoProduto produto)
        {
            // *********************************************
            // Consiste
            // ********************************************* 
            string msgErro = Consistir(produto);
            // Consistir returns "" when all fields pass; any other text holds one line per failing
            // field.
            if (!msgErro.Equals(""))
            {
                throw new Exception("MarmoProdutoDAL - Erros detectados. \n" + msgErro);
            }
            // *********************************************
            // Verificar se já existe o produto
            // ********************************************* 
            if (Existe(produto.Id))
            {
                throw new Exception("MarmoProdutoDAL - Já existe o responsável.");
            }

            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string sql =
@" insert into MarmoProdutos ( 
     Id, 
     Produto,
     Nome, 
     Preco,
     Status,
     Tipo, 
     FlagExpedivel, 
     TipoMedida
) Values ( 
     @Id, 
     @Produto,
     @Nome, 
     @Preco,
     @Status,
     @Tipo, 
     @FlagExpedivel, 
     @TipoMedida
)";
                        command.CommandText = sql;
                        // Parametrizar supplies all eight parameters, and the insert text uses
                        // every one of them.
                        Parametrizar(command, produto);
                        command.ExecuteNonQuery();
                        // Writes the log entry with action code "INCL" only after ExecuteNonQuery
                        // returns. An exception here is wrapped the same way as an insert failure.
                        Cadastro.LoggDAL.Incluir("MarmoProduto", produto.Id.ToString(), "INCL", "");

                    }
                    catch (Exception erro)
                    {
                        throw new Exception("MarmoProdutoDAL - Falha na inclusão de produto. \n" + erro.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Follows the same order as Incluir but requires the Id to exist already. It rewrites
        /// every column except Id, matching the row on Id.
        /// </summary>
        public static string Alterar(MarmoProduto produto)
        {
            // *********************************************
            // Consiste
            // ********************************************* 
            string msgErro = Consistir(produto);
            if (!msgErro.Equals(""))
            {
                throw new Exception("MarmoProdutoDAL - Erros detectados. \n" + msgErro);
            }
            // *********************************************
            // Verificar se já existe o produto
            // ********************************************* 
            if (!Existe(produto.Id))
            {
                throw new Exception("MarmoProdutoDAL - Não existe o responsável.");
            }

            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string sql =
@"update MarmoProdutos set 
     Produto = @Produto,
     Nome = @Nome, 
     Preco = @Preco,
     Status = @Status,
     Tipo = @Tipo, 
     FlagExpedivel = @FlagExpedivel, 
     TipoMedida = @TipoMedida
where Id = @Id ";
                        command.CommandText = sql;
                        command.Connection = conn;
                        // The @Id parameter bound here is the one used only in the where clause,
                        // since Id itself is not updated.
                        Parametrizar(command, produto);
                        command.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("MarmoProduto", produto.Id.ToString(), "ALTE", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("MarmoProdutoDAL - Falha na alteração de produto. \n" + erro.Message);
                    }
                    // msgErro is always "" at this point, because a non-empty value would have
                    // thrown above.
                    return msgErro;
                }
            }
        }

        /// <summary>
        /// Deletes without running Consistir; only the existence check guards it, and it returns ""
        /// on success.
        /// </summary>
        public static string Excluir(MarmoProduto produto)
        {
            string msgErro = "";
            if (!Existe(produto.Id))
            {
                throw new Exception("MarmoProdutoDAL - Não existe o produto.");
            }

            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        command.CommandText = " delete from MarmoProdutos where Id = @Id ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", produto.Id));
                        command.ExecuteNonQuery();
                        // Logged with action code "EXCL" after the delete succeeds.
                        Cadastro.LoggDAL.Incluir("MarmoProduto", produto.Id.ToString(), "EXCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("MarmoProdutoDAL - Falha na exclusão de produto. \n" + erro.Message);
                    }
                    return msgErro;
                }
            }
        }

        /// <summary>
        /// Runs every field check even after one fails and concatenates their messages, each ending
        /// in a newline, so the caller sees all bad fields at once. For example, an Id of "ab" and
        /// a bad price give two lines. Checking the product code queries the database.
        /// </summary>
        public static string Consistir(Modelo.Marmoraria.MarmoProduto produto)
        {
            string msg = "";
            // Calling ToString on a string Id returns the same value, so a null Id throws here
            // rather than in ConsistirId.
            msg += ConsistirId(produto.Id.ToString());
            msg += ConsistirNome(produto.Nome);
            msg += ConsistirProduto(produto.Produto.Codigo);
            // The decimal is turned into text with the current culture before the numeric check.
            msg += ConsistirPreco(produto.Preco.ToString());
            msg += ConsistirStatus(produto.Status);
            msg += ConsistirTipo(produto.Tipo);
            msg += ConsistirFlagExpedivel(produto.FlagExpedivel);
            msg += ConsistirTipoMedida(produto.TipoMedida);
            return msg;
        }

        /// <summary>
        /// Requires the trimmed code to be 1 to 25 characters of digits or uppercase A to Z. For
        /// example, "AB1" passes, while "ab1" and "" fail; the message shows the untrimmed input.
        /// </summary>
        public static string ConsistirId(string codigo)
        {
            string msg = "";
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,25}$)"))
            {
                msg = "Código inválido. " + codigo + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Unlike the other checks, this one consults the database through ProdutoDAL.Existe for
        /// the nested product code.
        /// </summary>
        public static string ConsistirProduto(string codigo)
        {
            string msg = "";
            if (!Cadastro.ProdutoDAL.Existe(codigo))
            {
                msg = "Produto principal não existe. " + codigo + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Delegates to Util.ConsistirAlfa with a limit argument of 60; any non-empty result counts
        /// as a failure.
        /// </summary>
        public static string ConsistirNome(string nome)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirAlfa(nome, 60).Equals(""))
            {
                msg = "Nome inválido" + nome + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Delegates to Util.ConsistirNum with the arguments 8, 0 and 99999999; any non-empty
        /// result counts as a failure.
        /// </summary>
        public static string ConsistirPreco(string preco)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirNum(preco, 8, 0, 99999999).Equals(""))
            {
                msg = "Preço inválido. " + preco + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Checks the value against the list MarmoProduto.StatussValidos through ConsistirFaixa; a
        /// non-empty result means the value is rejected.
        /// </summary>
        public static string ConsistirStatus(string status)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(status, MarmoProduto.StatussValidos).Equals(""))
            {
                msg = "Status inválido. " + status + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Same pattern as ConsistirStatus, using MarmoProduto.TiposValidos.
        /// </summary>
        public static string ConsistirTipo(string tipo)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(tipo, MarmoProduto.TiposValidos).Equals(""))
            {
                msg = "Tipo inválido. " + tipo + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Same pattern, using MarmoProduto.ExpediveisValidos.
        /// </summary>
        public static string ConsistirFlagExpedivel(string flagExpedivel)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(flagExpedivel, MarmoProduto.ExpediveisValidos).Equals(""))
            {
                msg = "Flag expedível inválido. " + flagExpedivel + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Same pattern, using MarmoProduto.MedidasValidas.
        /// </summary>
        public static string ConsistirTipoMedida(string tipoMedida)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(tipoMedida, MarmoProduto.MedidasValidas).Equals(""))
            {
                msg = "Tipo de medida inválida. " + tipoMedida + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Appends parameters without clearing first, so the command must arrive with none; Incluir
        /// and Alterar each pass a freshly created command. The names must match the placeholders
        /// in both the insert and update texts. Every string is trimmed except Id and Status.
        /// </summary>
        private static void Parametrizar(SqlCommand command, MarmoProduto produto)
        {
            command.Parameters.Add(new SqlParameter("@Id", produto.Id));
            command.Parameters.Add(new SqlParameter("@Nome", produto.Nome.Trim()));
            command.Parameters.Add(new SqlParameter("@Produto", produto.Produto.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Preco", produto.Preco));
            command.Parameters.Add(new SqlParameter("@Status", produto.Status));
            command.Parameters.Add(new SqlParameter("@Tipo", produto.Tipo.Trim()));
            command.Parameters.Add(new SqlParameter("@FlagExpedivel", produto.FlagExpedivel.Trim()));
            command.Parameters.Add(new SqlParameter("@TipoMedida", produto.TipoMedida.Trim()));
        }

    }
}
