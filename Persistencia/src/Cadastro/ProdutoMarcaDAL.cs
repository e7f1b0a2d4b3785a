/*
 * Reads, validates, inserts, updates and deletes rows of the ProdutosMarcas table, with each
 * public method opening its own SqlConnection from RegraNegocio.Conexao. Write paths first run
 * Consistir and then Existe, both before the writing connection is opened. After the SQL runs they
 * record the action through LoggDAL.Incluir. The batch insert checks each item before writing
 * anything, then inserts them all in one SqlTransaction through the Incluir(marca, command)
 * overload. Failures are rethrown as a plain Exception whose text is a class prefix plus the inner
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    public class ProdutoMarcaDAL
    {
        /// <summary>
        /// Fills the passed object in place from the row whose Codigo equals marca.Id. It returns
        /// "" when the row is found and "Não existe marca " plus the code when it is not, so a
        /// missing brand is reported through the return value rather than by an exception.
        /// </summary>
        public static string Ler(ProdutoMarca marca)
        {
            string msg = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string textoCommand = " select top 1 Codigo, Nome " +
                                          "   from ProdutosMarcas  " +
                                          "  where Codigo = @Codigo ";
                    command.CommandText = textoCommand;

                    command.Parameters.Add(new SqlParameter("@Codigo", marca.Id));

                    bool existe = false;
                    // With top 1 the loop runs at most once; existe records whether any row came
                    // back, since the object's fields alone cannot show it.
                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            existe = true;
                            marca.Id = dr["Codigo"].ToString();
                            marca.Nome = dr["Nome"].ToString();
                        }
                    }
                    if (!existe)
                    {
                        msg = "Não existe marca " + marca.Id;
                    }
                }
                catch (Exception ex)
                {
                    // Only the message text of the original exception is carried into the new one;
                    // its type and stack are not kept.
                    throw new Exception("ProdutoMarcaDAL - Falha na leitura de marca. \n" + ex.Message);
                }
                return msg;
            }
        }


        /// <summary>
        /// Counts matching rows, so the result is true for one or more rows. existe starts as true
        /// and is only set to false when the count is zero.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = "select count(*) from ProdutosMarcas where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back from SQL Server as an int, which is what makes this
                    // direct cast work.
                    int totReg = (int)command.ExecuteScalar();
                    if (totReg == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoMarcaDAL - Falha em ver se existe de marca. \n" + ex.Message);
                }

                return existe;
            }
        }


        /// <summary>
        /// The order is Consistir, then Existe on a separate connection, then the insert and the
        /// log entry. Validation or duplicate errors are thrown before any connection for the
        /// insert is opened.
        /// </summary>
        public static string Incluir(ProdutoMarca marca)
        {
            string msg = Consistir(marca);

            if (!msg.Equals(""))
            {
                throw new Exception("ProdutosMarcaDAL - Erros detectados. \n" + msg);
            }

            if (Existe(marca.Id))
            {
                throw new Exception("ProdutoMarcaDAL - Já existe a marca.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        // The overload sets the insert text and parameters on this command; no
                        // transaction is involved for a single brand.
                        Incluir(marca, command);
                        // The log call is inside the same try, so a logging failure surfaces as
                        // the inclusion error even though the insert has already run.
                        LoggDAL.Incluir("ProdutoMarca", marca.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoMarcaDAL - Falha na inclusão de marca. \n" + ex.Message);
                    }
                    // Success always returns "", because every problem is raised as an exception.
                    return "";
                }
            }
        }

        /// <summary>
        /// The whole list is checked before any write, so one bad item stops the batch with nothing
        /// inserted. For example, with three brands where the second fails Consistir, the exception
        /// is thrown and no row is written. Existe only sees rows already in the table, not other
        /// items of the same list.
        /// </summary>
        public static string Incluir(List<ProdutoMarca> marcas)
        {
            // Primeiro consistir o array
            foreach (var marca in marcas)
            {
                string msg = Consistir(marca);
                if (!msg.Equals(""))
                {
                    throw new Exception("ProdutosMarcaDAL - Erros detectados. \n" + msg);
                }
                if (Existe(marca.Id))
                {
                    throw new Exception("ProdutoMarcaDAL - Já existe a marca.");
                }
            }
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // Binding the shared command to the transaction makes every insert of the
                        // loop part of one unit of work.
                        command.Transaction = trans;
                        try
                        {
                            foreach (var marca in marcas)
                            {
                                Incluir(marca, command);
                            }
                            // One log entry covers the whole batch, with "Coleção" in place of a
                            // single code.
                            LoggDAL.Incluir("ProdutoMarca", "Coleção", "INCL", "");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("ProdutoMarcaDAL - Falha na inclusão coleção de de marcas. \n" + ex.Message);
                        }

                        // Commit is reached only when no insert threw. On an exception the
                        // transaction is disposed uncommitted, and SqlTransaction rolls back on
                        // dispose, so a partial batch is undone.
                        trans.Commit();
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// The caller owns the connection, its open state and any transaction; this method only
        /// sets the insert on the given command and executes it. It always returns "" and reports
        /// failures by throwing.
        /// </summary>
        public static string Incluir(ProdutoMarca marca, SqlCommand command)
        {
            string msg = Consistir(marca);
            try
            {
                string textoCommand = " insert into ProdutosMarcas " +
                                      "  (Codigo, Nome) " +
                                      " Values (@Codigo, @Nome) ";
                command.CommandText = textoCommand;
                // Clearing is needed because the batch loop reuses one command. Without it, the
                // second call would add a second @Codigo and @Nome to the same command.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", marca.Id));
                command.Parameters.Add(new SqlParameter("@Nome", marca.Nome));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoMarcaDAL - Falha na inclusão. \n" + ex.Message);
            }

            return "";
        }


        /// <summary>
        /// Only Nome is updated; Codigo is the key used to find the row. The method needs the brand
        /// to exist already, and it returns msg, which is "" at that point because any non-empty
        /// result has already been thrown.
        /// </summary>
        public static string Alterar(ProdutoMarca marca)
        {
            string msg = Consistir(marca);
            if (!msg.Equals(""))
            {
                throw new Exception("ProdutoMarcaDAL - Erros detectados. \n" + msg);
            }

            if (!Existe(marca.Id))
            {
                throw new Exception("ProdutoMarcaDAL - Não existe a marca.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        command.CommandText = " update ProdutosMarcas set " +
                                              "  Nome = @Nome " +
                                              " where Codigo = @Codigo ";

                        command.Connection = conn;
                        command.Parameters.Add(new SqlParameter("@Codigo", marca.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", marca.Nome));

                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("ProdutoMarca", marca.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoMarcaDAL - Falha na alteração de marca. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Deletion checks only that the code exists; no Consistir validation runs. It logs "EXCL"
        /// after the delete and returns "".
        /// </summary>
        public static string Excluir(ProdutoMarca marca)
        {
            string msg = "";

            if (!Existe(marca.Id))
            {
                throw new Exception("ProdutoMarcaDAL - Não existe a marca.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        command.CommandText = " delete from ProdutosMarcas where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", marca.Id));

                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("ProdutoMarca", marca.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoMarcaDAL - Falha na exclusão de marca. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }



        /// <summary>
        /// Joins the messages of both checks, each ending in a new line, so "" means the brand is
        /// valid. If both code and name fail, the result holds two lines, code first.
        /// </summary>
        public static string Consistir(ProdutoMarca marca)
        {
            string msg = "";
            msg += ConsistirCodigo(marca.Id);
            msg += ConsistirNome(marca.Nome);
            return msg;
        }


        public static string ConsistirCodigo(string x)
        {
            string msg = "";

            // A non-empty result from Util.ConsistirAlfa is treated as failure, and only the fixed
            // text plus the value is kept, not the helper's own message.
            if (Util.ConsistirAlfa(x, 18) != "") msg = "Código inválido. " + x + Environment.NewLine;

            return msg;
        }

        public static string ConsistirNome(string x)
        {
            string msg = "";
            // The cleaned value is checked, but only the local copy changes. The name stored by
            // Incluir or Alterar is still the caller's original marca.Nome.
            x = Util.LimparCaracteres(x);
            if (Util.ConsistirAlfa(x, 40) != "") msg = "NomeInválido. " + x + Environment.NewLine;
            return msg;
        }


        /// <summary>
        /// Returns every brand ordered by Codigo, with a new object for each row. An empty table
        /// gives an empty list, not null.
        /// </summary>
        public static IList<ProdutoMarca> GetTable()
        {
            IList<ProdutoMarca> list = new List<ProdutoMarca>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string textoCommand = "";
                    textoCommand += " select  ";
                    textoCommand += " Codigo,  ";
                    textoCommand += " Nome  ";
                    textoCommand += " from ProdutosMarcas ";
                    textoCommand += " order by Codigo ";

                    command.CommandText = textoCommand;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            var marca = new ProdutoMarca();
                            marca.Id = dr["Codigo"].ToString();
                            marca.Nome = dr["Nome"].ToString();
                            list.Add(marca);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoMarcaDAL - Falha na coleta de Marcas. \n" + ex.Message);
                }
                return list;
            }
        }

        /// <summary>
        /// Runs the same query as GetTable, then turns each brand into a Tupla of Id and Nome in
        /// the same order. An empty table gives a zero-length array.
        /// </summary>
        public static Tupla[] GetArray()
        {
            IList<ProdutoMarca> list = new List<ProdutoMarca>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                Tupla[] list2;
                try
                {
                    string textoCommand = "";
                    textoCommand += " select  ";
                    textoCommand += " Codigo,  ";
                    textoCommand += " Nome  ";
                    textoCommand += " from ProdutosMarcas ";
                    textoCommand += " order by Codigo ";

                    command.CommandText = textoCommand;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            var marca = new ProdutoMarca();
                            marca.Id = dr["Codigo"].ToString();
                            marca.Nome = dr["Nome"].ToString();
                            list.Add(marca);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoMarcaDAL - Falha na coleta de Marcas. \n" + ex.Message);
                }

                // The array is sized only after the reader has finished, when the number of rows
                // is known.
                list2 = new Tupla[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    list2[i] = new Tupla(list[i].Id, list[i].Nome);
                }
                return list2;
            }
        }

        /// <summary>
        /// Builds combo rows whose display text is the trimmed name followed by the trimmed code in
        /// brackets. For example, Nome "Azul  " with Codigo "07 " becomes "Azul [07]", and Codigo
        /// is returned beside it as the value column.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(" select" +
                                  " (rtrim(Nome) + ' [' + rtrim(Codigo) + ']') as Nome," +
                                  "    Codigo as Codigo" +
                                  " from ProdutosMarcas" +
                                  " order by Codigo ", ds, null);
            return ds;
        }
    }
}
