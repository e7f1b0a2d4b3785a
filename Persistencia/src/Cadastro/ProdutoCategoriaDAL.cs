/*
 * Data access for product categories in the ProdutosCategorias table: reading one category,
 * checking existence, inserting, renaming, deleting, validating, listing for combos and arrays,
 * and moving products from one category to another. Most methods open their own connection from
 * RegraNegocio.Conexao. ReadCategoryWithCommand and Incluir(categoria, command) instead run on a
 * command the caller supplies, so they join the caller's connection and transaction. Single-row
 * writes run Consistir and then Existe before writing, and the single insert, update and delete
 * are then recorded through LoggDAL.Incluir. A dotted code such as "01.02.003" is split into
 * Grupo, Subgrupo and Familia whenever categories are read back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Static helpers only; the class keeps no state, so each call depends only on its arguments
    /// and the configured connection string.
    /// </summary>
    public class ProdutoCategoriaDAL
    {

        #region Métodos de Ler


        /// <summary>
        /// Fills the given categoria in place from the row whose Codigo equals categoria.Id. It
        /// returns an empty string when the row is found and a not-found message otherwise. Any
        /// exception is rethrown as a new Exception carrying the original message.
        /// </summary>
        public static string ReadCategory(ProdutoCategoria categoria)
        {
            string msg = "";

            // The connection is disposed when this block ends, including when the catch below
            // rethrows.
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();
                SqlCommand command = Conn.CreateCommand();
                command.Connection = Conn;

                try
                {
                    string textCommand = "";
                    textCommand += " select top 1 Codigo, Nome ";
                    textCommand += "   from ProdutosCategorias ";
                    textCommand += "  where Codigo = @Codigo ";

                    command.CommandText = textCommand;

                    command.Parameters.Clear();
                    // The parameter type is inferred from the runtime value of categoria.Id.
                    command.Parameters.Add(new SqlParameter("@Codigo", categoria.Id));

                    bool registroEncontrado = false;

                    using (var dataReaderBanco = command.ExecuteReader())
                    {
                        // Because of "top 1", this loop body runs at most once.
                        while (dataReaderBanco.Read())
                        {
                            registroEncontrado = true;

                            categoria.Id = dataReaderBanco["Codigo"].ToString();
                            categoria.Nome = dataReaderBanco["Nome"].ToString();
                           
                            // Example: "01.02.003" gives Grupo "01", Subgrupo "02", Familia "003",
                            // while "01.02" sets only Grupo and Subgrupo and leaves Familia with
                            // whatever value categoria already held. Split always returns at least
                            // one element, so Grupo is always set.
                            string[] codigo = categoria.Id.Split('.');
                            if (codigo.Length > 0) categoria.Grupo = codigo[0].Trim();
                            if (codigo.Length > 1) categoria.Subgrupo = codigo[1].Trim();
                            if (codigo.Length > 2) categoria.Familia = codigo[2].Trim();
                        }
                    }

                    // No row was read, so categoria.Id is still the code the caller asked for.
                    if (!registroEncontrado) msg = "Não existe a categoria de produto " + categoria.Id;
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoCategoriaDAL - Falha na leitura de categoria de produto. \n" + ex.Message);
                }

                return msg;
            }
        }


        /// <summary>
        /// Same lookup as ReadCategory, but on the caller's command, so the caller must have opened
        /// its connection and set any transaction. The command's CommandText and parameters are
        /// overwritten and left in that state after the call.
        /// </summary>
        public static string ReadCategoryWithCommand(ProdutoCategoria categoria, SqlCommand command)
        {
            string msg = "";

            try
            {
                string textCommand = "";
                textCommand += " select top 1 Codigo, Nome ";
                textCommand += "   from ProdutosCategorias ";
                textCommand += "  where Codigo = @Codigo ";

                command.CommandText = textCommand;

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", categoria.Id));

                bool registroEncontrado = false;

                using (var dataReaderBanco = command.ExecuteReader())
                {
                    while (dataReaderBanco.Read())
                    {
                        registroEncontrado = true;

                        categoria.Id = dataReaderBanco["Codigo"].ToString();
                        categoria.Nome = dataReaderBanco["Nome"].ToString();

                        string[] codigo = categoria.Id.Split('.');
                        if (codigo.Length > 0) categoria.Grupo = codigo[0].Trim();
                        if (codigo.Length > 1) categoria.Subgrupo = codigo[1].Trim();
                        if (codigo.Length > 2) categoria.Familia = codigo[2].Trim();
                    }
                }

                if (!registroEncontrado) msg = "Não existe a categoria de produto " + categoria.Id;
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoCategoriaDAL - Falha na leitura de categoria de produto. \n" + ex.Message);
            }

            return msg;
        }

        #endregion


        #region Métodos de Verificação de existencia

        /// <summary>
        /// Returns false only when the count is zero; any other count, including more than one row,
        /// gives true.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool resposta = true;
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {

                Conn.Open();

                SqlCommand command = Conn.CreateCommand();
                command.Connection = Conn;

                try
                {
                    command.CommandText = "select count(*) from ProdutosCategorias where Codigo = @Codigo ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // count(*) comes back from ExecuteScalar as a boxed int, so this cast matches
                    // it.
                    int conta = (int)command.ExecuteScalar();
                    if (conta == 0) resposta = false;
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoCategoriaDAL - Falha em ver se existe de categoria de produto. \n" + ex.Message);
                }
                return resposta;
            }
        }


        #endregion


        #region Métodos de Inclusão, Alteração, Exclusão e Consistência



        /// <summary>
        /// Validates, rejects codes already in the table, inserts through the command-based
        /// overload and then logs "INCL". The Existe check runs on its own connection before this
        /// method opens the connection used for the insert.
        /// </summary>
        public static string Incluir(ProdutoCategoria categoria)
        {
            string msg = Consistir(categoria);
            if (!msg.Equals(""))
            {
                throw new Exception("ProdutoCategoriaDAL - Erros detectados. \n" + msg);
            }

            if (Existe(categoria.Id))
            {
                // The message formats categoria through its ToString.
                throw new Exception($"ProdutoCategoriaDAL - Já existe a categoria {categoria}.");
            }


            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conn.CreateCommand())
                {
                    Conn.Open();

                    try
                    {
                        Incluir(categoria, command);
                        // Reached only after the insert returned without an exception.
                        LoggDAL.Incluir("ProdutoCategoria", categoria.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"ProdutoCategoriaDAL - Falha na inclusão da categoria {categoria}. {Environment.NewLine}{ex.Message}");
                    }

                    return "";
                }
            }

        }

        /// <summary>
        /// Checks every category before any insert, so a validation failure or an existing code
        /// stops the batch with nothing written. Codes are checked only against rows already in the
        /// table, not against the other entries in the list. This batch writes no log entries.
        /// </summary>
        public static string Incluir(List<ProdutoCategoria> categorias)
        {

            #region Consistisões e Erros
            foreach (ProdutoCategoria categoria in categorias)
            {
                string msg = Consistir(categoria);
                if (!msg.Equals(""))
                {
                    throw new Exception("ProdutoCategoriaDAL - Erros detectados. \n" + msg);
                }

                if (Existe(categoria.Id))
                {
                    throw new Exception("ProdutoCategoriaDAL - Já existe a categoria.");
                }
            }
            #endregion

            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();

                // The inserts share one transaction. If any insert throws, control leaves these
                // using blocks before Commit, and disposing the uncommitted SqlTransaction rolls
                // back the inserts already made.
                using (SqlTransaction trans = Conn.BeginTransaction())
                {
                    using (SqlCommand command = Conn.CreateCommand())
                    {
                        // The command must be tied to the transaction, or SqlClient refuses to run
                        // it on a connection that has one pending.
                        command.Transaction = trans;

                        try
                        {
                            foreach (ProdutoCategoria categoria in categorias)
                            {
                                Incluir(categoria, command);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("ProdutoCategoriaDAL - Falha na inclusão de coleção de categorias. \n" + ex.Message);
                        }

                        trans.Commit();

                        return "";
                    }
                }
            }

        }

        /// <summary>
        /// Inserts one row on the caller's command. The caller owns the connection, the transaction
        /// and the order of calls. It does no validation or existence check of its own.
        /// </summary>
        public static string Incluir(ProdutoCategoria categoria, SqlCommand command)
        {
            try
            {
                string textCommand = "insert into ProdutosCategorias ( \r\n" +

                                     "    Codigo, \r\n" +
                                     "    Nome \r\n" +

                                     ") values ( \r\n" +

                                     "    @Codigo, \r\n" +
                                     "    @Nome \r\n" +

                                     ") ";

                command.CommandText = textCommand;

                command.Parameters.Clear();

                // The code is stored trimmed and upper-cased, so " ab.01 " becomes "AB.01". The
                // name is stored exactly as given.
                command.Parameters.Add(new SqlParameter("@Codigo", categoria.Id.Trim().ToUpper()));

                command.Parameters.Add(new SqlParameter("@Nome", categoria.Nome));

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoCategoriaDAL - Falha na inclusão de categoria de produto. \n" + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Changes only Nome. Codigo is the key and is passed through without the trim and
        /// upper-casing that the insert applies. The returned msg is always empty here, because a
        /// non-empty result from Consistir has already thrown.
        /// </summary>
        public static string Alterar(ProdutoCategoria categoria)
        {

            string msg = Consistir(categoria);
            if (!msg.Equals(""))
            {
                throw new Exception("ProdutoCategoriaDAL - Erros detectados. \n" + msg);
            }

            if (!Existe(categoria.Id))
            {
                throw new Exception("ProdutoCategoriaDAL - Não existe a categoria.");
            }

            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conn.CreateCommand())
                {
                    Conn.Open();

                    try
                    {
                        string textCommand = "";

                        textCommand += " update ProdutosCategorias set ";

                        textCommand += " Nome = @Nome ";

                        textCommand += " where Codigo = @Codigo ";

                        command.CommandText = textCommand;

                        // The command was created from Conn, so this assignment leaves the
                        // connection unchanged.
                        command.Connection = Conn;

                        command.Parameters.Clear();

                        command.Parameters.Add(new SqlParameter("@Codigo", categoria.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", categoria.Nome));

                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("ProdutoCategoria", categoria.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoCategoriaDAL - Falha na alteração de categoria de produto. \n" + ex.Message);
                    }

                    return msg;
                }
            }

        }

        /// <summary>
        /// Deletes by code after confirming the code exists, then logs "EXCL". Unlike the insert
        /// and update, it does not run Consistir first.
        /// </summary>
        public static string Excluir(ProdutoCategoria categoria)
        {
            string msg = "";

            if (!Existe(categoria.Id))
            {
                throw new Exception("ProdutoCategoriaDAL - Não existe a categoria.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {

                    conn.Open();
                    try
                    {
                        command.CommandText = " delete from ProdutosCategorias where Codigo = @Codigo; ";

                        // The command is new, so there is nothing to clear before adding this
                        // parameter.
                        command.Parameters.Add(new SqlParameter("@Codigo", categoria.Id));

                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("ProdutoCategoria", categoria.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoCategoriaDAL - Falha na exclusão de categoria de produto. \n" + ex.Message);
                    }

                    return msg;
                }
            }
        }

        /// <summary>
        /// Concatenates the code and name messages. An empty result means both passed, and each
        /// failing check adds one line.
        /// </summary>
        public static string Consistir(ProdutoCategoria categoria)
        {
            string resposta = "";
            resposta += ConsistirCodigo(categoria.Id);
            resposta += ConsistirNome(categoria.Nome);
            return resposta;
        }

        public static string ConsistirCodigo(string x)
        {
            string resposta = "";
            // After trimming, the code must be 1 to 16 characters, all letters, digits or dots.
            // Example: "01.A2" passes, while "01-02" and an all-blank code fail. A null code
            // throws at Trim.
            if (!System.Text.RegularExpressions.Regex.IsMatch(x.Trim(), "(^[0-9a-zA-Z.]{1,16}$)"))
            {
                resposta = "Código inválido. " + x + Environment.NewLine;
            }
            return resposta;
        }

        public static string ConsistirNome(string x)
        {
            string resposta = "";
            // The message shows the name as returned by Util.LimparCaracteres, not the raw input.
            x = Util.LimparCaracteres(x);
            // Any non-empty result from Util.ConsistirAlfa with a limit of 40 counts as invalid.
            if (!Util.ConsistirAlfa(x, 40).Equals("")) resposta = "Nome inválido " + x + Environment.NewLine;

            return resposta;
        }

        #endregion


        #region Métodos de get combo e get table
        /// <summary>
        /// Builds a DataSet with Nome and Codigo columns for a combo list, sorted by name. Running
        /// the query is handed to PesquisaDAL.Pesquisar.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            string textCommand = "";

            textCommand += " select ";
            textCommand += " Nome as Nome,  ";
            textCommand += " Codigo as Codigo ";
            textCommand += " from ProdutosCategorias ";
            textCommand += " order by Nome ";

            PesquisaDAL.Pesquisar(textCommand, ds, null);

            return ds;
        }

        public static System.Data.DataSet GetComboComposto()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            string textCommand = "";

            textCommand += " select ";
            // Shows each entry as name plus bracketed code, e.g. "Tintas [01.02]". The trims
            // remove trailing padding before the pieces are joined.
            textCommand += " (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome,  ";
            textCommand += " Codigo as Codigo ";
            textCommand += " from ProdutosCategorias ";
            textCommand += " order by Nome ";

            PesquisaDAL.Pesquisar(textCommand, ds, null);

            return ds;
        }

        /// <summary>
        /// Loads every category in code order into new objects. Each object gets its Grupo,
        /// Subgrupo and Familia from the dotted code, as in ReadCategory.
        /// </summary>
        public static IList<ProdutoCategoria> GetTable()
        {
            IList<ProdutoCategoria> categorias = new List<ProdutoCategoria>();

            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {

                Conn.Open();

                SqlCommand command = Conn.CreateCommand();
                command.Connection = Conn;

                try
                {


                    string textCommand = "";

                    textCommand += " select  ";
                    textCommand += " Codigo as Codigo,  ";
                    textCommand += " Nome  ";
                    textCommand += " from ProdutosCategorias ";
                    textCommand += " order by Codigo ";

                    command.CommandText = textCommand;

                    using (var dataReaderBanco = command.ExecuteReader())
                    {
                        while (dataReaderBanco.Read())
                        {
                            ProdutoCategoria categoria = new ProdutoCategoria();

                            categoria.Id = Util.ConverteParaString(dataReaderBanco["Codigo"]);
                            categoria.Nome = Util.ConverteParaString(dataReaderBanco["Nome"]);

                            // A code with fewer than three parts leaves the remaining properties
                            // at the defaults of a new ProdutoCategoria.
                            string[] c = categoria.Id.Split('.');
                            if (c.Length > 0) categoria.Grupo = c[0].Trim();
                            if (c.Length > 1) categoria.Subgrupo = c[1].Trim();
                            if (c.Length > 2) categoria.Familia = c[2].Trim();

                            categorias.Add(categoria);
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoCategoriaDAL - Falha na coleta de categorias de produto. \n" + ex.Message);
                }

                return categorias;
            }
        }


        /// <summary>
        /// Runs the same query as GetTable and then reduces each category to a Tupla of code and
        /// name, keeping the code order.
        /// </summary>
        public static Tupla[] GetArray()
        {
            IList<ProdutoCategoria> categorias = new List<ProdutoCategoria>();

            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {

                Conn.Open();

                SqlCommand command = Conn.CreateCommand();
                command.Connection = Conn;

                try
                {


                    string textCommand = "";

                    textCommand += " select  ";
                    textCommand += " Codigo as Codigo,  ";
                    textCommand += " Nome  ";
                    textCommand += " from ProdutosCategorias ";
                    textCommand += " order by Codigo ";

                    command.CommandText = textCommand;

                    using (var dataReaderBanco = command.ExecuteReader())
                    {
                        while (dataReaderBanco.Read())
                        {
                            ProdutoCategoria categoria = new ProdutoCategoria();

                            categoria.Id = Util.ConverteParaString(dataReaderBanco["Codigo"]);
                            categoria.Nome = Util.ConverteParaString(dataReaderBanco["Nome"]);

                            string[] c = categoria.Id.Split('.');
                            if (c.Length > 0) categoria.Grupo = c[0].Trim();
                            if (c.Length > 1) categoria.Subgrupo = c[1].Trim();
                            if (c.Length > 2) categoria.Familia = c[2].Trim();

                            categorias.Add(categoria);
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoCategoriaDAL - Falha na coleta de categorias de produto. \n" + ex.Message);
                }
                // The array is built after the reader is closed, and its size is the number of
                // rows read.
                Tupla[] retorno = new Tupla[categorias.Count];
                for (int i = 0; i < categorias.Count; i++)
                {
                    retorno[i] = new Tupla(categorias[i].Id, categorias[i].Nome);
                }

                return retorno;
            }
        }
        #endregion

        /// <summary>
        /// Moves every product in category antiga to category nova and can then delete antiga. Only
        /// nova is checked for existence. The two statements run without a transaction, so the
        /// product update is already written if the later delete fails.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {

            if (!Existe(nova))
            {
                throw new Exception("ProdutoCategoriaDAL - Nova categoria inválida");
            }

            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conn.CreateCommand())
                {
                    Conn.Open();
                    command.Connection = Conn;

                    // Holds the table being changed when an error occurs, so the exception message
                    // tells whether the update or the delete failed.
                    string texto = "";
                    try
                    {
                        texto = "Produtos";
                        command.CommandText = "update Produtos set Categoria = @Nova where Categoria = @Antiga ";

                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        // Products are matched on the trimmed old code as given, while the new
                        // code is written trimmed and upper-cased.
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));

                        command.ExecuteNonQuery();

                        // The delete is skipped when both codes are equal ignoring case and
                        // surrounding spaces, so "ab.01" replaced by "AB.01" does not delete the
                        // category the products were just moved to.
                        if (excluir && !antiga.Trim().Equals(nova.Trim(), StringComparison.OrdinalIgnoreCase))
                        {
                            texto = "ProdutosCategorias";
                            
                            command.CommandText = "delete from ProdutosCategorias where Codigo = @Antiga ";

                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));

                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoCategoriaDAL - Falha na substituição  de categoria de produto. \n"+ texto+"\n" + ex.Message);
                    }

                    return "";
                }
            }
        }
    }
}
