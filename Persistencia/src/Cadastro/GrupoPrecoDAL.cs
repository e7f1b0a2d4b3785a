/*
 * Reads, validates, creates, updates and deletes price-group rows in the PrecosGrupos table,
 * opening a fresh SqlConnection from RegraNegocio.Conexao in each database method. Writes run
 * Consistir first and then Existe, which returns an empty string when the code is present and "Não
 * Existe" otherwise, so callers test for "" to mean found. Single-row writes add an entry through
 * LoggDAL.Incluir after their statement runs. A second Alterar overload moves Clifor and Produtos
 * references from one group code to another inside one transaction, optionally deleting the old
 * group. GetTable, GetArray and GetCombo return the group list in three shapes.
 */
namespace Persistencia.Cadastro
{
    using Microsoft.Data.SqlClient;
    using Modelo.Cadastro;
    using Modelo.Configuracao;
    using Modelo._Util;
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Every member is static and there are no fields, so no state is shared and methods can be
    /// called in any order; each database method opens and disposes its own connection.
    /// </summary>
    public class GrupoPrecoDAL
    {
        /// <summary>
        /// Le o grupo de preco e retorna uma string vazia caso exista
        /// </summary>
        /// <param name="grupo"></param>
        /// <returns> uma string vazia caso seja bem sucedido</returns>
        public static string Ler(GrupoPreco grupo)
        {
            // Stays empty when the row is found; only the not-found message is ever assigned to
            // it.
            string strRetorno = "";

            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.Connection = (SqlConnection)connection;
                    try
                    {
                        string sql = "";
                        sql += " select top 1 Codigo, Nome ";
                        sql += "   from PrecosGrupos ";
                        sql += "  where Codigo = @Codigo ";
                        command.CommandText = sql;
                        // grupo.Id is the lookup key on input and is overwritten with the stored
                        // Codigo when a row comes back.
                        command.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));
                        // Because of top 1 the loop runs at most once; reg records whether it ran,
                        // since the reader gives no row count up front.
                        bool reg = false;
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                reg = true;
                                grupo.Id = reader["Codigo"].ToString();
                                grupo.Nome = reader["Nome"].ToString();
                            }
                        }
                        // A missing group is reported through the return value, not an exception,
                        // and grupo keeps its previous Nome in that case.
                        if (!reg)
                        {
                            strRetorno = "Não existe grupo de preço " + grupo.Id;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Database failures are rethrown as a plain Exception carrying only the
                        // inner message, so the original exception type is not kept.
                        throw new Exception("GrupoPrecoDAL - Falha na leitura de grupo de preço. \n" + ex.Message);
                    }
                    return strRetorno;
                }
            }
        }
        /// <summary>
        /// Returns "" when at least one PrecosGrupos row has this Codigo and "Não Existe" when the
        /// count is zero; Incluir, Alterar and Excluir use it as their presence test.
        /// </summary>
        public static string Existe(string codigo)
        {
            string strRetorno = "";

            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.Connection = (SqlConnection)connection;

                    try
                    {
                        command.CommandText = "select count(*) from PrecosGrupos where Codigo = @Codigo  ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                        int qtd = (int)command.ExecuteScalar();
                        if (qtd == 0)
                        {
                            strRetorno = "Não Existe";
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoPrecoDAL - Falha na leitura rápida de grupo de preço. \n" + ex.Message);
                    }
                    return strRetorno;
                }
            }
        }
        /// <summary>
        /// Inclui o grupo de preço e retorna uma string vazia caso seja bem sucedido
        /// </summary>
        /// <param name="local"></param>
        /// <returns> uma string vazia caso seja bem sucedido</returns>
        public static string Incluir(GrupoPreco local)
        {
            // Validation runs before any connection is opened, and all messages from Consistir are
            // joined into the exception text.
            string strRetorno = Consistir(local);
            if (!strRetorno.Equals(""))
            {
                throw new Exception("GrupoPrecoDAL - Erros detectados. \n" + strRetorno);
            }
            // A "" from Existe means the code is already stored, so a duplicate is refused before
            // the insert is attempted.
            if (Existe(local.Id).Equals(""))
                throw new Exception("GrupoPrecoDAL - Já existe o grupo.");
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        string sql = "";
                        sql += " insert into PrecosGrupos (";
                        sql += " Codigo, ";
                        sql += " Nome ";
                        sql += " ) values ( ";
                        sql += " @Codigo, ";
                        sql += " @Nome ";
                        sql += " )";
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        // The code is stored upper-cased, while Nome is stored as given.
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Id.ToUpper()));
                        command.Parameters.Add(new SqlParameter("@Nome", local.Nome));

                        command.ExecuteNonQuery();
                        // The log call sits inside the try, so a logging failure surfaces as an
                        // inclusion failure even though the insert has already run outside any
                        // transaction.
                        LoggDAL.Incluir("PrecoGrupo", local.Id, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoPrecoDAL - Falha na inclusão de grupo de preço. \n" + ex.Message);
                    }
                    // Reaching this line means success; every failure path throws instead.
                    return "";
                }
            }
        }
        /// <summary>
        /// Altera o grupo de preço e retorna uma string vazia caso seja bem sucedido
        /// </summary>
        /// <param name="local"></param>
        /// <returns> uma string vazia caso seja bem sucedido</returns>
        public static string Alterar(GrupoPreco local)
        {
            // Same order as Incluir: field validation first, then the presence check, which here
            // must find the group.
            string strRetorno = Consistir(local);
            if (!strRetorno.Equals(""))
            {
                throw new Exception("GrupoPrecoDAL - Erros detectados. \n" + strRetorno);
            }
            // A non-empty result from Existe means no row has this code, so there is nothing to
            // update.
            if (!Existe(local.Id).Equals(""))
                throw new Exception("GrupoPrecoDAL - Não existe o grupo.");
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        command.CommandText = " update PrecosGrupos set " +
                        " Nome = @Nome " +
                        " where Codigo = @Codigo ";
                        command.Connection = (SqlConnection)connection;
                        // Only Nome is updated and Codigo is the key, so this overload cannot move
                        // a group to another code.
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", local.Nome));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("PrecoGrupo", local.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        strRetorno = "Falha";
                        throw new Exception("GrupoPrecoDAL - Falha na alteração de grupo de preço. \n" + ex.Message);
                    }
                    // On success this is the empty string Consistir returned.
                    return strRetorno;
                }
            }
        }
        /// <summary>
        /// Altera globalmente o grupo de preço em cadastroscom a opção de excluir o grupo antigo
        /// </summary>
        /// <param name="antiga"></param>
        /// <param name="nova"></param>
        /// <param name="excluir"></param>
        /// <returns></returns>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // The ConsistirCodigo result is not tested here; it becomes the return value, so a
            // caller sees any code message only after the references have been moved.
            string strRetorno = ConsistirCodigo(nova);
            // The target group must already exist in PrecosGrupos; antiga is not checked, and if
            // no row carries it the updates change nothing.
            if (!Existe(nova).Equals(""))
                throw new Exception("GrupoPrecoDAL - Novo grupo de preço inválido");
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.Connection = (SqlConnection)connection;
                    // One transaction covers both reference updates and the optional delete, so
                    // they commit together, or Commit is never reached when a step throws.
                    var trans = connection.BeginTransaction();
                    command.Transaction = trans;
                    // origem names the step in progress so the wrapped exception says which table
                    // failed, e.g. "produto" when the Produtos update throws.
                    string origem = "";
                    try
                    {
                        // origem

                        origem = "Clifor";
                        command.CommandText = "update Clifor set GrupoPrecos = @Nova where GrupoPrecos = @Antiga ";
                        command.Parameters.Clear();
                        // The new code is upper-cased and trimmed, while the old code is only
                        // trimmed, so matching on antiga depends on the stored case.
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();


                        // origem

                        origem = "produto";
                        command.CommandText = "update Produtos set GrupoPrecos = @Nova where GrupoPrecos = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // The old group row is deleted only after both reference updates, so rows
                        // that matched antiga already point at the new code when it goes.
                        if (excluir)
                        {
                            // origem
                            origem = "GruposPrecos";
                            command.CommandText = "delete from PrecosGrupos where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoPrecoDAL - Falha na alteração global de grupo de preços. \n" + origem + "\n" + ex.Message);
                    }
                    return strRetorno;
                }
            }
        }
        /// <summary>
        /// Exclui a grupo de preço e retorna uma string vazia caso seja bem sucedido
        /// </summary>
        /// <param name="local"></param>
        /// <returns> uma string vazia caso seja bem sucedido</returns>
        public static string Excluir(GrupoPreco local)
        {
            string strRetorno = "";
            // The group must exist; unlike the global Alterar, no Clifor or Produtos references
            // are moved first.
            if (!Existe(local.Id).Equals(""))
                throw new Exception("GrupoPrecoDAL - Não existe o grupo.");
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        command.CommandText = ""
                            + " delete from PrecosGrupos where Codigo = @Codigo; ";
                        command.Parameters.Add(new SqlParameter("@Codigo", local.Id));
                        command.ExecuteNonQuery();
                        // Logged after the delete, which runs outside any transaction.
                        LoggDAL.Incluir("PrecoGrupo", local.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoPrecoDAL - Falha na exclusão de grupo de preço. \n" + ex.Message);
                    }
                    return strRetorno;
                }
            }
        }
        /// <summary>
        /// Consiste o grupo de preco e retorna uma string vazia caso seja consistente
        /// </summary>
        /// <param name="grupo"></param>
        /// <returns> uma string vazia caso seja bem consistente</returns>
        public static string Consistir(GrupoPreco grupo)
        {
            // Messages are concatenated, each ending with a newline, so an empty result means both
            // the code and the name passed.
            string strRetorno = "";
            strRetorno += ConsistirCodigo(grupo.Id);
            strRetorno += ConsistirNome(grupo.Nome);
            return strRetorno;
        }
        /// <summary>
        /// Consiste o código do grupo de preco e retorna uma string vazia caso seja consistente
        /// </summary>
        /// <param name="x"></param>
        /// <returns> uma string vazia caso seja bem consistente</returns>
        public static string ConsistirCodigo(string x)
        {
            string strRetorno = "";
            // Any non-empty answer from Util.ConsistirAlfa called with 16 marks the code invalid;
            // its text is replaced by this message, which echoes the input.
            if (Util.ConsistirAlfa(x, 16) != "")
                strRetorno = "Código inválido. " + x + Environment.NewLine;
            return strRetorno;
        }
        /// <summary>
        /// Conssiste o nome do grupo de preco e retorna uma string vazia caso seja consistente
        /// </summary>
        /// <param name="x"></param>
        /// <returns> uma string vazia caso seja bem consistente</returns>
        public static string ConsistirNome(string x)
        {
            string strRetorno = "";
            // Same pattern as ConsistirCodigo, calling Util.ConsistirAlfa with 40.
            if (Util.ConsistirAlfa(x, 40) != "")
                strRetorno = "Nome inválido. " + x + Environment.NewLine;
            return strRetorno;
        }
        /// <summary>
        /// Returns every group as a new GrupoPreco, ordered by Codigo; an empty table yields an
        /// empty list.
        /// </summary>
        public static IList<GrupoPreco> GetTable()
        {
            IList<GrupoPreco> listaGrupos = new List<GrupoPreco>();

            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.Connection = (SqlConnection)connection;

                    try
                    {
                        string sql = "";
                        sql += " select  ";
                        sql += " Codigo,  ";
                        sql += " Nome  ";
                        sql += " from PrecosGrupos ";
                        sql += " order by Codigo ";

                        command.CommandText = sql;

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                GrupoPreco grupo = new GrupoPreco();
                                grupo.Id = reader["Codigo"].ToString();
                                grupo.Nome = reader["Nome"].ToString();
                                listaGrupos.Add(grupo);
                            }

                        }

                        // Returning inside the try means read failures are the ones that reach the
                        // catch.
                        return listaGrupos;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoPrecoDAL - Falha na coleta de GrupoPrecos. \n" + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// coletar a tabela de grupos para combo
        /// </summary>
        /// <returns></returns>
        public static DataTable GetCombo()
        {
            DataSet data = new DataSet();
            // The display text joins the right-trimmed name and code, e.g. Nome "Atacado  " and
            // Codigo "A1" give "Atacado [A1]"; rows sort by that text, not by the code.
            PesquisaDAL.Pesquisar("select (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome, Codigo from PrecosGrupos order by Nome ", data, null);
            // Reads the first table of the DataSet that PesquisaDAL.Pesquisar filled.
            return data.Tables[0];
        }
        /// <summary>
        /// Same query and ordering as GetTable, returned as Tupla pairs of code and name.
        /// </summary>
        public static Tupla[] GetArray()
        {
            IList<GrupoPreco> listaGrupos = new List<GrupoPreco>();

            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.Connection = (SqlConnection)connection;

                    try
                    {
                        string sql = "";
                        sql += " select  ";
                        sql += " Codigo,  ";
                        sql += " Nome  ";
                        sql += " from PrecosGrupos ";
                        sql += " order by Codigo ";

                        command.CommandText = sql;

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                GrupoPreco grupo = new GrupoPreco();
                                grupo.Id = reader["Codigo"].ToString();
                                grupo.Nome = reader["Nome"].ToString();
                                listaGrupos.Add(grupo);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoPrecoDAL - Falha na coleta de GrupoPrecos. \n" + ex.Message);
                    }

                    // The array is sized after the reader is disposed, so it holds one Tupla per
                    // row read; no rows give a zero-length array.
                    Tupla[] o = new Tupla[listaGrupos.Count];
                    for (int i = 0; i < listaGrupos.Count; i++)
                    {
                        o[i] = new Tupla(listaGrupos[i].Id, listaGrupos[i].Nome);

                    }
                    return o;
                }
            }
        }
    }
}
